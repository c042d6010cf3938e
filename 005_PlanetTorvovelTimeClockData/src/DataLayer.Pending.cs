using System;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// The DataLayer members not written yet, each with the signature its callers use. Each area
    /// moves its members from here into its own DataLayer.&lt;Area&gt;.cs as it writes them.
    /// </summary>
    public partial class DataLayer
    {
        #region Organisation

        public bool CanDeleteCentre(int centreId)
        {
            throw new NotImplementedException("DataLayer.CanDeleteCentre is not written yet");
        }

        public bool CanDeleteSubCentre(int subCentreId)
        {
            throw new NotImplementedException("DataLayer.CanDeleteSubCentre is not written yet");
        }

        public void DeleteCentre(int centreId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.DeleteCentre is not written yet");
        }

        public void DeleteDepartment(long recordId)
        {
            throw new NotImplementedException("DataLayer.DeleteDepartment is not written yet");
        }

        public void DeleteSubCentre(int subCentreId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.DeleteSubCentre is not written yet");
        }

        public Centre GetCentre(int centreId)
        {
            throw new NotImplementedException("DataLayer.GetCentre is not written yet");
        }

        public Department GetDepartment(int departmentId)
        {
            throw new NotImplementedException("DataLayer.GetDepartment is not written yet");
        }

        public decimal? GetGstPercentBySiteId(int siteId, DateTime date)
        {
            throw new NotImplementedException("DataLayer.GetGstPercentBySiteId is not written yet");
        }

        public MicroCentre GetMicroCentre(int microCentreId)
        {
            throw new NotImplementedException("DataLayer.GetMicroCentre is not written yet");
        }

        public RosterCentre GetRosterCentre(int rosterCentreId)
        {
            throw new NotImplementedException("DataLayer.GetRosterCentre is not written yet");
        }

        public RosterCentre GetRosterCentreByCentreId(int centreId)
        {
            throw new NotImplementedException("DataLayer.GetRosterCentreByCentreId is not written yet");
        }

        public int? GetSiteGeneralManagerID(int siteId)
        {
            throw new NotImplementedException("DataLayer.GetSiteGeneralManagerID is not written yet");
        }

        public decimal GetSiteOnCostPercent(int siteId)
        {
            throw new NotImplementedException("DataLayer.GetSiteOnCostPercent is not written yet");
        }

        public SiteStructure GetSiteStructure(int siteId, int? centreId, int? subCentreId)
        {
            throw new NotImplementedException("DataLayer.GetSiteStructure is not written yet");
        }

        public SubCentre GetSubCentre(int subCentreId)
        {
            throw new NotImplementedException("DataLayer.GetSubCentre is not written yet");
        }

        public void InsertSiteDepartments(int siteID, string currentUser)
        {
            throw new NotImplementedException("DataLayer.InsertSiteDepartments is not written yet");
        }

        public List<Centre> ListCentre(int rosterCentreId)
        {
            throw new NotImplementedException("DataLayer.ListCentre is not written yet");
        }

        public List<CentreServiceEntity> ListCentre(int organisationId, int? siteId, int? departmentId, int? rosterCentreId, int? arg5, int arg6, bool arg7, bool arg8, bool? hasWageOp)
        {
            throw new NotImplementedException("DataLayer.ListCentre is not written yet");
        }

        public List<Centre> ListCentre(int? rosterCentreId, int? siteId, bool? showLegacy, int? employeeId, int? departmentId, bool? showWithKpi, bool? showBudgeting, int? kpiDataTypeID, int? centreTypeGroupId, bool? hasWageOp)
        {
            throw new NotImplementedException("DataLayer.ListCentre is not written yet");
        }

        public List<CentreServiceEntity> ListCentreByRosterCentre(int rosterCentreId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListCentreByRosterCentre is not written yet");
        }

        public List<Centre> ListCentreByRosterCentre(int rosterCentreId, bool? showLegacy, bool arg3)
        {
            throw new NotImplementedException("DataLayer.ListCentreByRosterCentre is not written yet");
        }

        public List<Centre> ListCentreByRosterCentre(int rosterCentreId, bool arg2, bool showCentreWithKPI, int? siteId, int? kpiDataTypeId)
        {
            throw new NotImplementedException("DataLayer.ListCentreByRosterCentre is not written yet");
        }

        public List<CentreType> ListCentreType()
        {
            throw new NotImplementedException("DataLayer.ListCentreType is not written yet");
        }

        public List<CentreTypeGroup> ListCentreTypeGroups()
        {
            throw new NotImplementedException("DataLayer.ListCentreTypeGroups is not written yet");
        }

        public List<CentreTypeServiceEntity> ListCentreTypeSeviceEntity()
        {
            throw new NotImplementedException("DataLayer.ListCentreTypeSeviceEntity is not written yet");
        }

        public List<DCExtraInfoRC> ListDCExtraInfoRosterCentre(int organisationId, int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCExtraInfoRosterCentre is not written yet");
        }

        public List<DCForecastRC> ListDCForecastRosterCentre(int organisationId, int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastRosterCentre is not written yet");
        }

        public List<Department> ListDepartment(int organisationId, int siteId, int? arg3, bool arg4, int? arg5, bool arg6)
        {
            throw new NotImplementedException("DataLayer.ListDepartment is not written yet");
        }

        public List<Department> ListDepartment(int? organisationId, int? siteId, int? employeeId, bool? showLegacy, bool? showBudgeting, bool? showRostering, int? budgetTypeId)
        {
            throw new NotImplementedException("DataLayer.ListDepartment is not written yet");
        }

        public List<DepartmentBusinessArea> ListDepartmentBusinessArea()
        {
            throw new NotImplementedException("DataLayer.ListDepartmentBusinessArea is not written yet");
        }

        public List<Department> ListDepartmentByOrganisationId(int organisationId)
        {
            throw new NotImplementedException("DataLayer.ListDepartmentByOrganisationId is not written yet");
        }

        public List<Department> ListDepartmentByOrganisationId(int organisationId, bool showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListDepartmentByOrganisationId is not written yet");
        }

        public List<Department> ListDepartmentByRostering(int? siteId, bool? showLegacy, bool showRostering)
        {
            throw new NotImplementedException("DataLayer.ListDepartmentByRostering is not written yet");
        }

        public List<DepartmentGroup> ListDepartmentGroup()
        {
            throw new NotImplementedException("DataLayer.ListDepartmentGroup is not written yet");
        }

        public List<DepartmentLabel> ListDepartmentLabel(int? departmentId)
        {
            throw new NotImplementedException("DataLayer.ListDepartmentLabel is not written yet");
        }

        public List<Centre> ListFeedbackCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, int? centreId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListFeedbackCentre is not written yet");
        }

        public List<RosterCentre> ListFeedbackRosterCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListFeedbackRosterCentre is not written yet");
        }

        public List<SubCentre> ListFeedbackSubCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, int? centreId, int? subCentreId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListFeedbackSubCentre is not written yet");
        }

        public List<MicroCentre> ListMicroCentre(int? microCentreId, int? id, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListMicroCentre is not written yet");
        }

        public List<Organisation> ListOrganisation()
        {
            throw new NotImplementedException("DataLayer.ListOrganisation is not written yet");
        }

        public List<RosterCentre> ListRosterCentre(int? siteId, int? departmentId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListRosterCentre is not written yet");
        }

        public List<RosterCentreServiceEntity> ListRosterCentre(int? organisationId, int? siteId, int? departmentId, bool arg4)
        {
            throw new NotImplementedException("DataLayer.ListRosterCentre is not written yet");
        }

        public List<RosterCentreServiceEntity> ListRosterCentreByCentreType(int? organisationId, int? siteId, int? departmentId, int arg4)
        {
            throw new NotImplementedException("DataLayer.ListRosterCentreByCentreType is not written yet");
        }

        public List<RosterCentre> ListRosterCentrePms(bool arg1)
        {
            throw new NotImplementedException("DataLayer.ListRosterCentrePms is not written yet");
        }

        public List<Site> ListSite(int? organisationId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListSite is not written yet");
        }

        public List<SiteServiceEntity> ListSite(int? organisationId, bool arg2, int? siteId, bool listSites, bool arg5)
        {
            throw new NotImplementedException("DataLayer.ListSite is not written yet");
        }

        public List<Site> ListSiteBySiteGroup(int? siteGroupId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListSiteBySiteGroup is not written yet");
        }

        public List<SiteDepartment> ListSiteDepartment(int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListSiteDepartment is not written yet");
        }

        public List<SiteGroup> ListSiteGroup(int? orgId, int? siteGroupId)
        {
            throw new NotImplementedException("DataLayer.ListSiteGroup is not written yet");
        }

        public List<SiteGroupSite> ListSiteGroupSite(int? siteGroupId, int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListSiteGroupSite is not written yet");
        }

        public List<SubCentre> ListSubCentre()
        {
            throw new NotImplementedException("DataLayer.ListSubCentre is not written yet");
        }

        public List<SubCentre> ListSubCentre(int rosterCentreId, int siteId)
        {
            throw new NotImplementedException("DataLayer.ListSubCentre is not written yet");
        }

        public List<SubCentreServiceEntity> ListSubCentre(int? centreId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListSubCentre is not written yet");
        }

        public List<SubCentre> ListSubCentre(int? centreId, bool? showLegacy, bool? showSubCentreWithKPI, int? siteId, int? kpiDataTypeId)
        {
            throw new NotImplementedException("DataLayer.ListSubCentre is not written yet");
        }

        public List<SubCentre> ListSubCentre(int centreId, bool arg2, bool showSubCentreWithKPI, int? siteId, int? kpiDataTypeId, bool hasAccommodationCode)
        {
            throw new NotImplementedException("DataLayer.ListSubCentre is not written yet");
        }

        public Guid MergeCentres(int sourceCentreID, int destinationCentreID, int keepSaleData, int keepForecastData, bool useDestinationWageOptimisation)
        {
            throw new NotImplementedException("DataLayer.MergeCentres is not written yet");
        }

        public void MergeRosterCentres(int sourceRosterCentreID, int destinationRosterCentreID, bool useDestinationWageOptimisation)
        {
            throw new NotImplementedException("DataLayer.MergeRosterCentres is not written yet");
        }

        public void MoveCentre(int sourceCentreID, int destinationRosterCentreID)
        {
            throw new NotImplementedException("DataLayer.MoveCentre is not written yet");
        }

        public void MoveMicroCentre(int sourceMicroCentreId, int destinationSubCentreId)
        {
            throw new NotImplementedException("DataLayer.MoveMicroCentre is not written yet");
        }

        public void MoveRosterCentre(int sourceRosterCentreID, int destinationDepartmentID)
        {
            throw new NotImplementedException("DataLayer.MoveRosterCentre is not written yet");
        }

        public void MoveSubCentre(int sourceSubCentreID, int destinationCentreID)
        {
            throw new NotImplementedException("DataLayer.MoveSubCentre is not written yet");
        }

        public void SaveCentreType(CentreTypeServiceEntity item, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveCentreType is not written yet");
        }

        public void UpdateCentreDisplayIndex(int sourceCentreID, int displayIndex)
        {
            throw new NotImplementedException("DataLayer.UpdateCentreDisplayIndex is not written yet");
        }

        public void UpdateDepartmentDisplayIndex(int departmentId, int displayIndex)
        {
            throw new NotImplementedException("DataLayer.UpdateDepartmentDisplayIndex is not written yet");
        }

        public void UpdateRosterCentreDisplayIndex(int sourceRosterCentreID, int displayIndex)
        {
            throw new NotImplementedException("DataLayer.UpdateRosterCentreDisplayIndex is not written yet");
        }

        public void UpdateSubCentreDisplayIndex(int sourceSubCentreID, int displayIndex)
        {
            throw new NotImplementedException("DataLayer.UpdateSubCentreDisplayIndex is not written yet");
        }

        #endregion

        #region Employees

        public bool AuthorisationCodeExists(int? organisationId, string authorisationCode)
        {
            throw new NotImplementedException("DataLayer.AuthorisationCodeExists is not written yet");
        }

        public void DeleteAspRole(AspRole record)
        {
            throw new NotImplementedException("DataLayer.DeleteAspRole is not written yet");
        }

        public void DeleteEmployeePerformanceReview(int id)
        {
            throw new NotImplementedException("DataLayer.DeleteEmployeePerformanceReview is not written yet");
        }

        public void DeletePerformanceReviewTraining(int performanceReviewTrainingNeedId)
        {
            throw new NotImplementedException("DataLayer.DeletePerformanceReviewTraining is not written yet");
        }

        public int? DeleteUserUserRoleAuth(Guid userId)
        {
            throw new NotImplementedException("DataLayer.DeleteUserUserRoleAuth is not written yet");
        }

        public Employee GetEmployee(int employeeId)
        {
            throw new NotImplementedException("DataLayer.GetEmployee is not written yet");
        }

        public EmployeeBonusServiceEntity GetEmployeeBonusServiceEntity(int employeeId)
        {
            throw new NotImplementedException("DataLayer.GetEmployeeBonusServiceEntity is not written yet");
        }

        public EmployeeDetails GetEmployeeDetails(int employeeId)
        {
            throw new NotImplementedException("DataLayer.GetEmployeeDetails is not written yet");
        }

        public EmployeeNote GetEmployeeNote(int employeeNoteId)
        {
            throw new NotImplementedException("DataLayer.GetEmployeeNote is not written yet");
        }

        public EmployeePayment GetEmployeePayment(int employeeId)
        {
            throw new NotImplementedException("DataLayer.GetEmployeePayment is not written yet");
        }

        public EmployeePerformanceReviewServiceEntity GetEmployeePerformanceReviewServiceEntity(int employeeId)
        {
            throw new NotImplementedException("DataLayer.GetEmployeePerformanceReviewServiceEntity is not written yet");
        }

        public EmployeePositionDescription GetEmployeePositionDescription(int employeeId)
        {
            throw new NotImplementedException("DataLayer.GetEmployeePositionDescription is not written yet");
        }

        public EmployeeSatisfaction GetEmployeeSatisfactionByMonth(int employeeId, int month, int year)
        {
            throw new NotImplementedException("DataLayer.GetEmployeeSatisfactionByMonth is not written yet");
        }

        public EmployeeTrainingServiceEntity GetEmployeeTrainingServiceEntity(int employeeId)
        {
            throw new NotImplementedException("DataLayer.GetEmployeeTrainingServiceEntity is not written yet");
        }

        public JobRole GetJobRole(int jobRoleId)
        {
            throw new NotImplementedException("DataLayer.GetJobRole is not written yet");
        }

        public int? GetOrganisationIdForEmployee(Guid userId)
        {
            throw new NotImplementedException("DataLayer.GetOrganisationIdForEmployee is not written yet");
        }

        public PerformanceReviewServiceEntity GetPerformanceReviewServiceEntity(int? employeePerformanceReviewId)
        {
            throw new NotImplementedException("DataLayer.GetPerformanceReviewServiceEntity is not written yet");
        }

        public List<AspRole> ListAspRole(Guid? roleId, bool? isCustom)
        {
            throw new NotImplementedException("DataLayer.ListAspRole is not written yet");
        }

        public List<Centre> ListCentreByEmployeeId(int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListCentreByEmployeeId is not written yet");
        }

        public List<Centre> ListCentreOfDM(int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListCentreOfDM is not written yet");
        }

        public List<Component> ListComponent(int? componentId)
        {
            throw new NotImplementedException("DataLayer.ListComponent is not written yet");
        }

        public List<DepartmentLabel> ListDepartmentLabelOfDM(int siteId, Guid userId)
        {
            throw new NotImplementedException("DataLayer.ListDepartmentLabelOfDM is not written yet");
        }

        public List<DepartmentManagerInfo> ListDepartmentManagerPhoto(int? orgId, string siteIds, Guid? userId, int? departmentId, int? centreId, bool loadPhoto, bool loadGMOnly)
        {
            throw new NotImplementedException("DataLayer.ListDepartmentManagerPhoto is not written yet");
        }

        public List<Employee> ListEmployee(int? orgId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, bool? isLegacy, bool loadCentreId)
        {
            throw new NotImplementedException("DataLayer.ListEmployee is not written yet");
        }

        public List<Employee> ListEmployeeAndDetails(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, bool? isLegacy)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeAndDetails is not written yet");
        }

        public List<EmployeeBonus> ListEmployeeBonus(int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeBonus is not written yet");
        }

        public List<Recipient> ListEmployeeCentreManager(int siteId, int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeCentreManager is not written yet");
        }

        public List<int> ListEmployeeDepartmentId(Guid userId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeDepartmentId is not written yet");
        }

        public List<EmployeeNote> ListEmployeeNote(int employeeId, Guid userId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeNote is not written yet");
        }

        public List<EmployeePerformanceReview> ListEmployeePerformanceReview(int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeePerformanceReview is not written yet");
        }

        public List<EmployeePositionApproval> ListEmployeePositionApproval(int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeePositionApproval is not written yet");
        }

        public List<Employee> ListEmployeeReport(Guid? userId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, bool showLegacy, bool showAllOption)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeReport is not written yet");
        }

        public List<EmployeeSatisfaction> ListEmployeeSatisfactionByCentre(int siteId, string centreIds, DateTime dateStart, DateTime dateEnd, int? belowRating)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeSatisfactionByCentre is not written yet");
        }

        public List<EmployeeServiceEntity> ListEmployeeServiceEntity(int? siteId, int? departmentId, int? rosterCentreId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeServiceEntity is not written yet");
        }

        public List<SubCentre> ListEmployeeSubCentre(int employeeId, int? centreID, bool? isLegacy)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeSubCentre is not written yet");
        }

        public List<EmployeeTraining> ListEmployeeTraining(int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeTraining is not written yet");
        }

        public List<EmployeeTraining> ListEmployeeTrainingUsedForPerformanceReview(int employeeId, int performanceReviewTrainingNeedId)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeTrainingUsedForPerformanceReview is not written yet");
        }

        public List<EmployeeType> ListEmployeeType()
        {
            throw new NotImplementedException("DataLayer.ListEmployeeType is not written yet");
        }

        public List<HRReportItem> ListHRReportBonusAndTraning(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            throw new NotImplementedException("DataLayer.ListHRReportBonusAndTraning is not written yet");
        }

        public List<HRReportItem> ListHRReportStaffAbsentee(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            throw new NotImplementedException("DataLayer.ListHRReportStaffAbsentee is not written yet");
        }

        public List<HRReportItem> ListHRReportTurnoverRate(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            throw new NotImplementedException("DataLayer.ListHRReportTurnoverRate is not written yet");
        }

        public List<JobRole> ListJobRole()
        {
            throw new NotImplementedException("DataLayer.ListJobRole is not written yet");
        }

        public List<EmployeeJobRole> ListJobRoleEmployee(int jobRoleId)
        {
            throw new NotImplementedException("DataLayer.ListJobRoleEmployee is not written yet");
        }

        public List<Centre> ListPayrollCentreOfDM(int siteId, Guid userId)
        {
            throw new NotImplementedException("DataLayer.ListPayrollCentreOfDM is not written yet");
        }

        public List<PerformanceReviewTrainingNeed> ListPerformanceReviewTrainingNeed(int employeeId, int? employeePerformanceReviewId, bool? isCompleted)
        {
            throw new NotImplementedException("DataLayer.ListPerformanceReviewTrainingNeed is not written yet");
        }

        public List<UserListReportItem> ListReportUserPasswords(int? organisationId, int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListReportUserPasswords is not written yet");
        }

        public List<RoleComponentPermission> ListRoleComponentPermission(Guid? roleId, int? componentId)
        {
            throw new NotImplementedException("DataLayer.ListRoleComponentPermission is not written yet");
        }

        public List<Recipient> ListSiteCentreManager(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListSiteCentreManager is not written yet");
        }

        public List<string> ListUserName(string applicationName, int? orgId, string startsWith)
        {
            throw new NotImplementedException("DataLayer.ListUserName is not written yet");
        }

        public List<UserRole> ListUserRole(string appName)
        {
            throw new NotImplementedException("DataLayer.ListUserRole is not written yet");
        }

        public void SaveAspRole(string applicationName, AspRole record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveAspRole is not written yet");
        }

        public void SaveEmployee(Employee employee)
        {
            throw new NotImplementedException("DataLayer.SaveEmployee is not written yet");
        }

        public void SaveEmployeeNote(EmployeeNote record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveEmployeeNote is not written yet");
        }

        public void SaveEmployeePositionDescription(EmployeePositionDescription record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveEmployeePositionDescription is not written yet");
        }

        public void SaveJobRole(JobRole record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveJobRole is not written yet");
        }

        public void SaveUserPhoto(UserPhoto record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveUserPhoto is not written yet");
        }

        public int? UpdateMemberhipUserName(string applicationName, string userName, string newUserName)
        {
            throw new NotImplementedException("DataLayer.UpdateMemberhipUserName is not written yet");
        }

        #endregion

        #region Rosters

        public void DeleteAward(int awardId)
        {
            throw new NotImplementedException("DataLayer.DeleteAward is not written yet");
        }

        public void DeleteOvertimeRule(int overtimeRuleId)
        {
            throw new NotImplementedException("DataLayer.DeleteOvertimeRule is not written yet");
        }

        public void DeletePublicHoliday(int publicHolidayId)
        {
            throw new NotImplementedException("DataLayer.DeletePublicHoliday is not written yet");
        }

        public void DeleteShift(int shiftId)
        {
            throw new NotImplementedException("DataLayer.DeleteShift is not written yet");
        }

        public Award GetAward(int awardId)
        {
            throw new NotImplementedException("DataLayer.GetAward is not written yet");
        }

        public EmployeeRate GetEmployeeRate(int employeeId, int departmentId)
        {
            throw new NotImplementedException("DataLayer.GetEmployeeRate is not written yet");
        }

        public ArchivedRoster GetExistingArchivedRoster(long recordId)
        {
            throw new NotImplementedException("DataLayer.GetExistingArchivedRoster is not written yet");
        }

        public ArchivedTimeCard GetExistingArchivedTimeCard(long timeCardId)
        {
            throw new NotImplementedException("DataLayer.GetExistingArchivedTimeCard is not written yet");
        }

        public PublicHolidayLoading GetPublicHolidayLoading(int publicHolidayId, int loadingCategoryId)
        {
            throw new NotImplementedException("DataLayer.GetPublicHolidayLoading is not written yet");
        }

        public Roster GetRoster(long recordId)
        {
            throw new NotImplementedException("DataLayer.GetRoster is not written yet");
        }

        public Shift GetShift(int shiftId)
        {
            throw new NotImplementedException("DataLayer.GetShift is not written yet");
        }

        public ShiftLoading GetShiftLoading(int shiftId, int loadingCategoryId)
        {
            throw new NotImplementedException("DataLayer.GetShiftLoading is not written yet");
        }

        public TimeCard GetTimeCard(int employeeId)
        {
            throw new NotImplementedException("DataLayer.GetTimeCard is not written yet");
        }

        public TimeCard GetTimeCard(int employeeId, DateTime createdDate)
        {
            throw new NotImplementedException("DataLayer.GetTimeCard is not written yet");
        }

        public TimeCardShift GetTimeCardShift(long timeCardId)
        {
            throw new NotImplementedException("DataLayer.GetTimeCardShift is not written yet");
        }

        public TimeCardShift GetTimeCardShiftNotEnded(long timeCardId)
        {
            throw new NotImplementedException("DataLayer.GetTimeCardShiftNotEnded is not written yet");
        }

        public void InitEmployeeRate(int employeeId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.InitEmployeeRate is not written yet");
        }

        public List<Award> ListAward(int organisationId)
        {
            throw new NotImplementedException("DataLayer.ListAward is not written yet");
        }

        public List<AwardOvertime> ListAwardOvertimeRule(int arg1)
        {
            throw new NotImplementedException("DataLayer.ListAwardOvertimeRule is not written yet");
        }

        public List<AwardPayLevel> ListAwardPayLevel(int? awardId)
        {
            throw new NotImplementedException("DataLayer.ListAwardPayLevel is not written yet");
        }

        public List<AwardShift> ListAwardShift(int awardId)
        {
            throw new NotImplementedException("DataLayer.ListAwardShift is not written yet");
        }

        public List<CompleteEmployeeRate> ListCompleteEmployeeRate(int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListCompleteEmployeeRate is not written yet");
        }

        public List<ArchivedRoster> ListEmployeeArchivedRosterShift(int employeeId, int centreId, DateTime dateWeekending)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeArchivedRosterShift is not written yet");
        }

        public List<EmployeeRosterShift> ListEmployeeRosterShift(int? siteId, int? centreId, int? employeeId, DateTime dateWeekEnding, bool showLegacy, bool isActual)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeRosterShift is not written yet");
        }

        public List<EmployeeRosterShift> ListEmployeeRosterShiftByDate(int? siteId, int? centreId, int? employeeId, DateTime date)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeRosterShiftByDate is not written yet");
        }

        public List<ArchivedRosterShift> ListExistingArchivedRosterShift(long rosterId)
        {
            throw new NotImplementedException("DataLayer.ListExistingArchivedRosterShift is not written yet");
        }

        public List<LoadingCategory> ListLoadingCategory(int organisationId)
        {
            throw new NotImplementedException("DataLayer.ListLoadingCategory is not written yet");
        }

        public List<WageOptimisationReport> ListNonNormalRosterDetails(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateWeekStarting1, DateTime dateWeekEnding2)
        {
            throw new NotImplementedException("DataLayer.ListNonNormalRosterDetails is not written yet");
        }

        public List<OvertimeLoading> ListOvertimeLoading(int arg1)
        {
            throw new NotImplementedException("DataLayer.ListOvertimeLoading is not written yet");
        }

        public List<OvertimeRule> ListOvertimeRule(int? organisationId, int? siteId, bool showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListOvertimeRule is not written yet");
        }

        public List<PayLevel> ListPayLevels(int? orgId, int? siteId, bool showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListPayLevels is not written yet");
        }

        public List<PayrollAnalysis> ListPayrollAnalysis(Guid? userId, int componentId, int siteId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            throw new NotImplementedException("DataLayer.ListPayrollAnalysis is not written yet");
        }

        public List<PayrollAnalysisCostCentre> ListPayrollAnalysisByCostCentre(Guid userId, int componentId, int siteId, string centreIds, int? subcentreId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            throw new NotImplementedException("DataLayer.ListPayrollAnalysisByCostCentre is not written yet");
        }

        public List<PublicHoliday> ListPublicHoliday(int? organisationId, int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListPublicHoliday is not written yet");
        }

        public List<PublicHolidayLoading> ListPublicHolidayLoading(int parentId)
        {
            throw new NotImplementedException("DataLayer.ListPublicHolidayLoading is not written yet");
        }

        public List<RosterVarianceDetailed> ListReportRoster(int? employeeId, DateTime? date)
        {
            throw new NotImplementedException("DataLayer.ListReportRoster is not written yet");
        }

        public List<RosterPayrollAnalysis> ListReportRosterPayrollAnalysis(Guid userId, int componentId, int siteId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            throw new NotImplementedException("DataLayer.ListReportRosterPayrollAnalysis is not written yet");
        }

        public List<RosterVarianceReportItem> ListReportRosterVariance(Guid userId, int componentId, int? siteId, string rosterCentreIds, DateTime? startDate, DateTime? endDate)
        {
            throw new NotImplementedException("DataLayer.ListReportRosterVariance is not written yet");
        }

        public List<RosterVarianceDetailed> ListReportTimeCard(int? employeeId, DateTime? date)
        {
            throw new NotImplementedException("DataLayer.ListReportTimeCard is not written yet");
        }

        public List<TimesheetReportItem> ListReportTimeSheets(Guid userId, int componentID, int siteId, string departmentIds, string rosterCentreIds, string employeeIds, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException("DataLayer.ListReportTimeSheets is not written yet");
        }

        public List<Roster> ListRoster(int? siteId, int? departmentId, int? arg3, int? centreId, int? employeeId, DateTime? dateWeekEnding, DateTime? startDate, DateTime? endDate)
        {
            throw new NotImplementedException("DataLayer.ListRoster is not written yet");
        }

        public List<RosterRoomData> ListRosterRoomData(int? rosterCentreId, int? employeeId, DateTime dateWeekEnding)
        {
            throw new NotImplementedException("DataLayer.ListRosterRoomData is not written yet");
        }

        public List<RosterShift> ListRosterShift(long rosterId)
        {
            throw new NotImplementedException("DataLayer.ListRosterShift is not written yet");
        }

        public List<RosterShift> ListRosterShift(int recordId)
        {
            throw new NotImplementedException("DataLayer.ListRosterShift is not written yet");
        }

        public List<RosterShiftStatus> ListRosterShiftStatus()
        {
            throw new NotImplementedException("DataLayer.ListRosterShiftStatus is not written yet");
        }

        public List<RosterShiftSummaryReport> ListRosterShiftSummaryReport(Guid userId, int componentId, int organisationId, int? siteId, string rosterCentreIds, string centreIds, DateTime dateWeekEnding, bool isOriginal)
        {
            throw new NotImplementedException("DataLayer.ListRosterShiftSummaryReport is not written yet");
        }

        public List<Shift> ListShift(int organisationId, bool showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListShift is not written yet");
        }

        public List<Shift> ListShiftForSite(int siteId, bool arg2)
        {
            throw new NotImplementedException("DataLayer.ListShiftForSite is not written yet");
        }

        public List<ShiftLoading> ListShiftLoading(int shiftId)
        {
            throw new NotImplementedException("DataLayer.ListShiftLoading is not written yet");
        }

        public List<SiteAward> ListSiteAward(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListSiteAward is not written yet");
        }

        public List<SitePublicHoliday> ListSitePublicHoliday(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListSitePublicHoliday is not written yet");
        }

        public List<TimeCard> ListTimeCard(int siteId, int? departmentId, int? employeeId, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException("DataLayer.ListTimeCard is not written yet");
        }

        public List<TimeCardShift> ListTimeCardShift(int recordId)
        {
            throw new NotImplementedException("DataLayer.ListTimeCardShift is not written yet");
        }

        public List<TimeCardShift> ListTimeCardShift(long arg1)
        {
            throw new NotImplementedException("DataLayer.ListTimeCardShift is not written yet");
        }

        public List<TimeCardShift> ListTimeCardShift(long timeCardId, bool ended)
        {
            throw new NotImplementedException("DataLayer.ListTimeCardShift is not written yet");
        }

        public List<TimeType> ListTimeType()
        {
            throw new NotImplementedException("DataLayer.ListTimeType is not written yet");
        }

        public List<RosterShift> ListTinyRosterShift(DateTime dateWeekEnding, string employeeIds, bool isActual)
        {
            throw new NotImplementedException("DataLayer.ListTinyRosterShift is not written yet");
        }

        public List<TotalRosterRoomData> ListTotalRosterRoomData(int? siteId, int? rosterCentreId, DateTime dateWeekEnding)
        {
            throw new NotImplementedException("DataLayer.ListTotalRosterRoomData is not written yet");
        }

        public List<RosterVarianceDetailed> ReportRosterVarianceDetailed(Guid userId, int componentId, int siteId, string rosterCentreIds, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ReportRosterVarianceDetailed is not written yet");
        }

        #endregion

        #region RevenuePickup

        public void DeleteBooking(string propertyCode, int bookingNumer, DateTime eventDate)
        {
            throw new NotImplementedException("DataLayer.DeleteBooking is not written yet");
        }

        public void DeleteDisplacementAnalysisResultByName(int siteId, string saveName)
        {
            throw new NotImplementedException("DataLayer.DeleteDisplacementAnalysisResultByName is not written yet");
        }

        public void DeleteMicroCentrePmsProfile(int? microCentrePmsProfileId, int? pmsId, int? microCentreId)
        {
            throw new NotImplementedException("DataLayer.DeleteMicroCentrePmsProfile is not written yet");
        }

        public void DeletePMSDistributionChannel(int? centreId, int? subCentreId)
        {
            throw new NotImplementedException("DataLayer.DeletePMSDistributionChannel is not written yet");
        }

        public MicroCentrePmsProfile GetMicroCentrePmsProfile(int? microCentrePmsProfileId, int? id, int? arg3)
        {
            throw new NotImplementedException("DataLayer.GetMicroCentrePmsProfile is not written yet");
        }

        public DateTime GetSiteLastPMSRateUpdateDate(int siteId)
        {
            throw new NotImplementedException("DataLayer.GetSiteLastPMSRateUpdateDate is not written yet");
        }

        public void InsertDayMarkerJustification(int pmsDayMarkerId, string justification, decimal? oldRate, decimal? newRate, string updateStatus, decimal? recommendedRate, decimal? revPAR, string currentUser)
        {
            throw new NotImplementedException("DataLayer.InsertDayMarkerJustification is not written yet");
        }

        public List<Booking> ListBookingByBookDate(int siteId, DateTime bookDateStart, DateTime bookDateEnd)
        {
            throw new NotImplementedException("DataLayer.ListBookingByBookDate is not written yet");
        }

        public List<Booking> ListBookingInfo(int siteId, DateTime eventDate, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListBookingInfo is not written yet");
        }

        public List<BookingRoomSold> ListBookingRoomSoldByDate(string propCode, DateTime startDate, DateTime endDate, DateTime lastRateUpdateDate, int limitNumber, bool isWithinPeriod)
        {
            throw new NotImplementedException("DataLayer.ListBookingRoomSoldByDate is not written yet");
        }

        public List<BookingRule> ListBookingRule(int? siteId, int? bookingRule, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListBookingRule is not written yet");
        }

        public List<Booking> ListBookings(int siteId, DateTime dfEnd, DateTime dateStart, DateTime dtEnd)
        {
            throw new NotImplementedException("DataLayer.ListBookings is not written yet");
        }

        public List<Booking> ListCancelledBookings(int siteId, DateTime dateEnd, DateTime dateStart, DateTime dateEntry)
        {
            throw new NotImplementedException("DataLayer.ListCancelledBookings is not written yet");
        }

        public List<Booking> ListCancelledBookingsPeriod(int siteID, DateTime minDate, DateTime maxDate)
        {
            throw new NotImplementedException("DataLayer.ListCancelledBookingsPeriod is not written yet");
        }

        public IEnumerable<CentreRevenuePayroll> ListCentreRevenueAndPayroll(int organisationId, int siteId, Guid userId, int centreId, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            throw new NotImplementedException("DataLayer.ListCentreRevenueAndPayroll is not written yet");
        }

        public List<CentreRevenuePayroll> ListCentreRevenueAndPayrollDefault(int organisationId, int siteId, Guid userId, string centerIdList, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListCentreRevenueAndPayrollDefault is not written yet");
        }

        public List<DayMarkerJustification> ListDayMarkerJustification(int siteId, DateTime dateStart, DateTime dateEnd, DateTime? dateFrom)
        {
            throw new NotImplementedException("DataLayer.ListDayMarkerJustification is not written yet");
        }

        public List<DisplacementAnalysisItem> ListDisplacementAnalysis(int pmsId, int siteId, bool isMinimumThreshold, DateTime startDate, DateTime endDate, string saveName)
        {
            throw new NotImplementedException("DataLayer.ListDisplacementAnalysis is not written yet");
        }

        public List<DisplacementAnalysisResult> ListDisplacementAnalysisResult(int siteId, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException("DataLayer.ListDisplacementAnalysisResult is not written yet");
        }

        public List<DisplacementAnalysisResult> ListDisplacementAnalysisResultByName(int siteId, string saveName)
        {
            throw new NotImplementedException("DataLayer.ListDisplacementAnalysisResultByName is not written yet");
        }

        public List<string> ListDisplacementAnalysisResultName(int? siteId, string saveName)
        {
            throw new NotImplementedException("DataLayer.ListDisplacementAnalysisResultName is not written yet");
        }

        public List<DistributionChannel> ListDistributionChannel()
        {
            throw new NotImplementedException("DataLayer.ListDistributionChannel is not written yet");
        }

        public List<DistributionChannel> ListDistributionChannelByRateCode()
        {
            throw new NotImplementedException("DataLayer.ListDistributionChannelByRateCode is not written yet");
        }

        public List<RosterCentreServiceEntity> ListDistributionChannelBySite(int? orgId, int? siteId, bool showLegacy, bool showBalance)
        {
            throw new NotImplementedException("DataLayer.ListDistributionChannelBySite is not written yet");
        }

        public List<SiteDemandCurve> ListHistoricalAverageCurve(int? siteId, int? demandLevelId)
        {
            throw new NotImplementedException("DataLayer.ListHistoricalAverageCurve is not written yet");
        }

        public List<HistoricalPickup> ListHistoricalPickup(int siteID, DateTime date, DateTime date2)
        {
            throw new NotImplementedException("DataLayer.ListHistoricalPickup is not written yet");
        }

        public List<Booking> ListHoldingsByRevenueStream(int siteId, int? arg2, DateTime dateEnd, DateTime dateStart, DateTime dateEntry)
        {
            throw new NotImplementedException("DataLayer.ListHoldingsByRevenueStream is not written yet");
        }

        public List<Booking> ListHoldingsByRoomType(int siteId, int? arg2, DateTime dateEnd, DateTime dateStart, DateTime dateEntry)
        {
            throw new NotImplementedException("DataLayer.ListHoldingsByRoomType is not written yet");
        }

        public List<Booking> ListHoldingsByYieldLevel(int siteId, DateTime dateStart, DateTime dateEnd, bool showRateCode)
        {
            throw new NotImplementedException("DataLayer.ListHoldingsByYieldLevel is not written yet");
        }

        public List<Booking> ListLatestBookings(string propCode, int numberReturn)
        {
            throw new NotImplementedException("DataLayer.ListLatestBookings is not written yet");
        }

        public List<Booking> ListLatestBookingsWithAvgRateOfDate(int organisationId, int siteId, string dateSep, string dateString, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListLatestBookingsWithAvgRateOfDate is not written yet");
        }

        public List<Market> ListMarket(int? siteId, DateTime dateStart, DateTime dateEnd, int distributionChannelId, string salesPersonDisplayName)
        {
            throw new NotImplementedException("DataLayer.ListMarket is not written yet");
        }

        public List<Materialisation> ListMaterialisation(int? siteId, DateTime dateStart, DateTime dateEnd, int? distributionChannelId, int? agentId, int? companyId, int reportTypeId)
        {
            throw new NotImplementedException("DataLayer.ListMaterialisation is not written yet");
        }

        public List<MaterialisationUngrouped> ListMaterialisationUngrouped(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListMaterialisationUngrouped is not written yet");
        }

        public List<MicroCentrePmsProfile> ListMicroCentrePmsProfile(int? microCentrePmsProfileId, int? microCentreId, int? pmsId)
        {
            throw new NotImplementedException("DataLayer.ListMicroCentrePmsProfile is not written yet");
        }

        public List<PMS> ListPMS()
        {
            throw new NotImplementedException("DataLayer.ListPMS is not written yet");
        }

        public List<PMSDistributionChannel> ListPMSDistributionChannel(int? pmsDistributionChannelId, int? siteId, int? centreId, int? subCentreId, int? pmsId)
        {
            throw new NotImplementedException("DataLayer.ListPMSDistributionChannel is not written yet");
        }

        public List<PickupPMS> ListPMSHoldings(int siteID, DateTime dateStart, DateTime dateEnd, string lowYieldGroup, string organisation)
        {
            throw new NotImplementedException("DataLayer.ListPMSHoldings is not written yet");
        }

        public List<PickupPMS> ListPMSHoldingsSubstituted(int siteID, DateTime dateStart, DateTime dateEnd, string lowYieldGroup, string publicRateGroup)
        {
            throw new NotImplementedException("DataLayer.ListPMSHoldingsSubstituted is not written yet");
        }

        public List<Pickup> ListPickupDefault(int organisationID, int siteID, DateTime dateStart, DateTime dateEnd, bool noOffset)
        {
            throw new NotImplementedException("DataLayer.ListPickupDefault is not written yet");
        }

        public List<PickupForecastBudget> ListPickupForecastBudget(int siteID, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListPickupForecastBudget is not written yet");
        }

        public List<PickupMomentum> ListPickupMomentum(int siteId, DateTime dateEnd, int historicalYear, int daysOut)
        {
            throw new NotImplementedException("DataLayer.ListPickupMomentum is not written yet");
        }

        public List<PickupYieldEvent> ListPickupYieldEvent(int siteID, DateTime dateStart, DateTime dateEnd, int historicalYear)
        {
            throw new NotImplementedException("DataLayer.ListPickupYieldEvent is not written yet");
        }

        public List<PmsDayMarker> ListPmsDayMarker(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListPmsDayMarker is not written yet");
        }

        public List<PmsRoomType> ListPmsRoomType()
        {
            throw new NotImplementedException("DataLayer.ListPmsRoomType is not written yet");
        }

        public List<RevenueStreamBrand> ListRevenueStreamBrand(int? orgId, int? rosterCentreId, string brand, int? revenueStreamBrandId)
        {
            throw new NotImplementedException("DataLayer.ListRevenueStreamBrand is not written yet");
        }

        public List<RevenueStreamProfile> ListRevenueStreamProfile(int? orgId, int? rosterCentreId, int? profileId, int? revenueStreamProfileId)
        {
            throw new NotImplementedException("DataLayer.ListRevenueStreamProfile is not written yet");
        }

        public List<SiteDayMarker> ListSiteDayMarker(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListSiteDayMarker is not written yet");
        }

        public List<Site> ListSitePMS(int? organisationId, int? pmsId, bool? showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListSitePMS is not written yet");
        }

        public List<SitePMS> ListSitePMSBySiteId(int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListSitePMSBySiteId is not written yet");
        }

        public void SaveBookingCancellation(int bookingNumber, int siteId, DateTime cancellationDate, DateTime eventDate, DateTime eventDate2, int rmNt, string rateCodeDetail, decimal? price, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveBookingCancellation is not written yet");
        }

        public void SaveBookings(int bookingNumber, DateTime eventDate, string arg3, string arg4, int? groupNumber, string arg6, string arg7, string arg8, string arg9, string arg10, DateTime? arrDate, DateTime? depDate, string lastName, string firstname, string propCode, string roomType, string arg17, int? rmNt, DateTime bookDate, string arg20, string arg21, decimal? price, string arg23, decimal? totalRevenue, decimal? accomRevenue, decimal? fbRevenue, decimal? otherRevenue, string arg28, string arg29, int? groupRmNt, string arg31, string arg32, string arg33, string arg34, string arg35, string reservationist, string arg37, string arg38, string arg39, string arg40, string arg41, string arg42, string arg43, string arg44, string rateCodeDetail, string rateCodeGroup, int? distributionChannelId, string distributionChannelByRateCode, string departureTime, string arg50, int? siteId, decimal? gstPercent, int organisationId, string yieldLevelCode, string arg55, string market, string arg57, string sourceName)
        {
            throw new NotImplementedException("DataLayer.SaveBookings is not written yet");
        }

        public void SaveDayMarker(string propCode, DateTime date, decimal rate)
        {
            throw new NotImplementedException("DataLayer.SaveDayMarker is not written yet");
        }

        public void SaveDisplacementAnalysis(int pmsId, int siteId, DateTime startDate, DateTime endDate, decimal? fOCRooms, decimal? rate, decimal? rooms, decimal? fBRevenue, decimal? roomsRevenue, decimal? otherSpend, decimal? extraProfit, bool isMinimumThreshold, string saveName, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveDisplacementAnalysis is not written yet");
        }

        public void SaveDisplacementAnalysisResult(int siteId, DateTime startDate, DateTime endDate, decimal? fOCRooms, decimal? revenueDelivered, decimal? fandBRevenueDelivered, decimal? otherRevenueDelivered, decimal? roomsDisplaced, decimal? revenueDisplaced, decimal? calculation, string saveName, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveDisplacementAnalysisResult is not written yet");
        }

        public void SavePmsDayMarker(PmsDayMarker pmsDayMarker, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SavePmsDayMarker is not written yet");
        }

        public List<LookupItem> SelectDistributionChannelCompanyOrAgent()
        {
            throw new NotImplementedException("DataLayer.SelectDistributionChannelCompanyOrAgent is not written yet");
        }

        public void UpdateBookingRevenueStream(int organisationId)
        {
            throw new NotImplementedException("DataLayer.UpdateBookingRevenueStream is not written yet");
        }

        public void UpdatePmsDayMarkerJustification(int pmsDayMarkerId, string justification)
        {
            throw new NotImplementedException("DataLayer.UpdatePmsDayMarkerJustification is not written yet");
        }

        #endregion

        #region RevenueYield

        public void DeleteSiteEvent(SiteEvent item)
        {
            throw new NotImplementedException("DataLayer.DeleteSiteEvent is not written yet");
        }

        public void DeleteYieldProfileRate(YieldProfileRate yieldItem)
        {
            throw new NotImplementedException("DataLayer.DeleteYieldProfileRate is not written yet");
        }

        public RoomRate GetRoomRate(int siteId, DateTime date)
        {
            throw new NotImplementedException("DataLayer.GetRoomRate is not written yet");
        }

        public SiteAvailability GetSiteAvailability(int siteId, DateTime date)
        {
            throw new NotImplementedException("DataLayer.GetSiteAvailability is not written yet");
        }

        public string GetSiteCompetitionPropname(int siteId)
        {
            throw new NotImplementedException("DataLayer.GetSiteCompetitionPropname is not written yet");
        }

        public DemandLevel GetSiteDemandLevel(int siteId, DateTime endDate)
        {
            throw new NotImplementedException("DataLayer.GetSiteDemandLevel is not written yet");
        }

        public int? GetSiteIdByPropCode(string propCode)
        {
            throw new NotImplementedException("DataLayer.GetSiteIdByPropCode is not written yet");
        }

        public DateTime GetSiteMaxCompetitorRateDate(string propName)
        {
            throw new NotImplementedException("DataLayer.GetSiteMaxCompetitorRateDate is not written yet");
        }

        public DateTime GetSiteMinCompetitorRateDate(string propName)
        {
            throw new NotImplementedException("DataLayer.GetSiteMinCompetitorRateDate is not written yet");
        }

        public string GetSitePropCode(int? organisationId, int siteId, DateTime currentDate)
        {
            throw new NotImplementedException("DataLayer.GetSitePropCode is not written yet");
        }

        public void ImportDefaultDataForSiteSeason(bool? isLegacy, decimal? recommendedSeasonLevel, decimal? totalLowYield, string currentUser)
        {
            throw new NotImplementedException("DataLayer.ImportDefaultDataForSiteSeason is not written yet");
        }

        public void InsertSiteDemandLevelHistory(int siteDemandLevelId, string description, int? oldDemandLevelId, int? newDemandLevelId, string updateStatus, int? recommendedDemandLevelId, string createdBy)
        {
            throw new NotImplementedException("DataLayer.InsertSiteDemandLevelHistory is not written yet");
        }

        public List<AccommodationAvailability> ListAccommodationAvailability(int siteId, int? accommodationCodeId, bool? isLegacy, DateTime? priorDate)
        {
            throw new NotImplementedException("DataLayer.ListAccommodationAvailability is not written yet");
        }

        public List<AccommodationCode> ListAccommodationCode(int? accommodationCodeId, int? siteId, bool? includeLegacy)
        {
            throw new NotImplementedException("DataLayer.ListAccommodationCode is not written yet");
        }

        public List<AccommodationType> ListAccommodationType(int? accommodationTypeId, bool? includeLegacy)
        {
            throw new NotImplementedException("DataLayer.ListAccommodationType is not written yet");
        }

        public List<AverageSeasonRate> ListAverageSeasonRate(int siteID, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListAverageSeasonRate is not written yet");
        }

        public List<CompetitiveSet> ListCompetitiveSets()
        {
            throw new NotImplementedException("DataLayer.ListCompetitiveSets is not written yet");
        }

        public List<CompetitorSummary> ListCompetitorSummary(int organisationId, int siteId, DateTime dateStart)
        {
            throw new NotImplementedException("DataLayer.ListCompetitorSummary is not written yet");
        }

        public List<DemandLevel> ListDemandLevel()
        {
            throw new NotImplementedException("DataLayer.ListDemandLevel is not written yet");
        }

        public List<SiteEvent> ListDistinctSiteEvent(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListDistinctSiteEvent is not written yet");
        }

        public List<RateAvailType> ListRateAvailType()
        {
            throw new NotImplementedException("DataLayer.ListRateAvailType is not written yet");
        }

        public List<RateAvailability> ListRateAvailability(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListRateAvailability is not written yet");
        }

        public List<RateCode> ListRateCode(int? siteId, int? arg2, int? arg3, bool loadLegacy)
        {
            throw new NotImplementedException("DataLayer.ListRateCode is not written yet");
        }

        public List<RateCode> ListRateCodeByCode(int arg1, string rateCode)
        {
            throw new NotImplementedException("DataLayer.ListRateCodeByCode is not written yet");
        }

        public List<RateCodeRoomType> ListRateCodeRoomType(int orgId, int? siteId, int? arg3, bool loadLegacy)
        {
            throw new NotImplementedException("DataLayer.ListRateCodeRoomType is not written yet");
        }

        public List<RateGroup> ListRateGroup(int? siteId, int? arg2, bool loadLegacy)
        {
            throw new NotImplementedException("DataLayer.ListRateGroup is not written yet");
        }

        public List<RoomRate> ListRoomRate(int siteId, DateTime? dateStart, DateTime? dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListRoomRate is not written yet");
        }

        public List<SiteBuch> ListSiteBuch(int organisationId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListSiteBuch is not written yet");
        }

        public List<SiteCompetitorAverageRate> ListSiteCompetitorAverageRate(int siteID, int? sourceId, string currencyCode, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListSiteCompetitorAverageRate is not written yet");
        }

        public List<SiteCompetitorStatistics> ListSiteCompetitorStatistics(int siteId, int compSetId, int startMonth, int startYear, int endMonth, int endYear)
        {
            throw new NotImplementedException("DataLayer.ListSiteCompetitorStatistics is not written yet");
        }

        public List<SiteDemand> ListSiteDemand(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListSiteDemand is not written yet");
        }

        public List<SiteDemandCurve> ListSiteDemandCurve(int? siteID, int? demandLevelId)
        {
            throw new NotImplementedException("DataLayer.ListSiteDemandCurve is not written yet");
        }

        public List<SiteDemandCurveOptions> ListSiteDemandCurveOptions(int? siteId, int? demandLevelId)
        {
            throw new NotImplementedException("DataLayer.ListSiteDemandCurveOptions is not written yet");
        }

        public List<SiteDemandLevel> ListSiteDemandLevel(int? siteId, DateTime date)
        {
            throw new NotImplementedException("DataLayer.ListSiteDemandLevel is not written yet");
        }

        public List<SiteDemandLevelHistory> ListSiteDemandLevelHistory(int siteId, DateTime dateStart, DateTime dateEnd, DateTime? dateFrom)
        {
            throw new NotImplementedException("DataLayer.ListSiteDemandLevelHistory is not written yet");
        }

        public List<SiteDemandLevel> ListSiteDemandLevelInPeriod(int siteID, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListSiteDemandLevelInPeriod is not written yet");
        }

        public List<SiteEvent> ListSiteEvent(int siteId, DateTime dateWeekEnding)
        {
            throw new NotImplementedException("DataLayer.ListSiteEvent is not written yet");
        }

        public List<SiteEvent> ListSiteEventInRange(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListSiteEventInRange is not written yet");
        }

        public List<SiteSeason> ListSiteSeason(int? siteId, int? demandLevelId)
        {
            throw new NotImplementedException("DataLayer.ListSiteSeason is not written yet");
        }

        public List<SiteYieldLevel> ListSiteYieldLevel(int? siteId, bool loadLegacy)
        {
            throw new NotImplementedException("DataLayer.ListSiteYieldLevel is not written yet");
        }

        public List<YieldAllocation> ListYieldAllocation(int siteId, DateTime date, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode)
        {
            throw new NotImplementedException("DataLayer.ListYieldAllocation is not written yet");
        }

        public List<YieldAllocationTemplate> ListYieldAllocationTemplate(int siteId, int? ypDemandLevelId, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListYieldAllocationTemplate is not written yet");
        }

        public List<YieldEvent> ListYieldEvent(int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListYieldEvent is not written yet");
        }

        public List<YieldProfile> ListYieldProfile()
        {
            throw new NotImplementedException("DataLayer.ListYieldProfile is not written yet");
        }

        public List<YieldProfileRate> ListYieldProfileRate(int siteId, int? demandLevelId, int? yieldProfileId)
        {
            throw new NotImplementedException("DataLayer.ListYieldProfileRate is not written yet");
        }

        public List<RateAvailability> ListYieldSummary(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime dateStart, DateTime? dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListYieldSummary is not written yet");
        }

        public void RevertSiteDemandLevel(int siteId, DateTime dateStart, DateTime dateEnd, string demandLevelIds, bool toAutomated, string reason, string currentUser)
        {
            throw new NotImplementedException("DataLayer.RevertSiteDemandLevel is not written yet");
        }

        public void SaveAccommodationAvailability(AccommodationEntry entry)
        {
            throw new NotImplementedException("DataLayer.SaveAccommodationAvailability is not written yet");
        }

        public void SaveRoomRate(RoomRate roomRate)
        {
            throw new NotImplementedException("DataLayer.SaveRoomRate is not written yet");
        }

        public void SaveSiteCompetitionPropname(int siteId, string compPropName, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSiteCompetitionPropname is not written yet");
        }

        public void SaveSiteCompetitorStatistics(int arg1, int arg2, int arg3, int arg4, decimal? occupancy, decimal? occupancyCompetitiveSet, string occupancyRank, decimal? adr, decimal? adrCompetitiveSet, string adrRank, string revParRank, string revParGrowthRank, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSiteCompetitorStatistics is not written yet");
        }

        public void SaveSiteEvent(SiteEvent item)
        {
            throw new NotImplementedException("DataLayer.SaveSiteEvent is not written yet");
        }

        public void SaveYieldProfileRate(YieldProfileRate yieldItem, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveYieldProfileRate is not written yet");
        }

        public SiteAvailability SelectSiteAvailability(int siteId, DateTime date)
        {
            throw new NotImplementedException("DataLayer.SelectSiteAvailability is not written yet");
        }

        public void UpdateYieldAllocationWithNewDM(int siteId, DateTime date, decimal rate, string currentUser)
        {
            throw new NotImplementedException("DataLayer.UpdateYieldAllocationWithNewDM is not written yet");
        }

        public void UpdateYieldAllocationWithNewSeason(int siteId, DateTime date, int demandLevelId, string updatedBy)
        {
            throw new NotImplementedException("DataLayer.UpdateYieldAllocationWithNewSeason is not written yet");
        }

        public void UpdateYieldAllocationWithTemplateChange(int siteId, int yieldProfileDemandLevelId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.UpdateYieldAllocationWithTemplateChange is not written yet");
        }

        public void UpdateYieldEventFlag()
        {
            throw new NotImplementedException("DataLayer.UpdateYieldEventFlag is not written yet");
        }

        #endregion

        #region CustomersEnergy

        public void DeleteSales(int siteId, int centreId, int? subCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd)
        {
            throw new NotImplementedException("DataLayer.DeleteSales is not written yet");
        }

        public void DeleteSiteCustomer(int siteCustomerId)
        {
            throw new NotImplementedException("DataLayer.DeleteSiteCustomer is not written yet");
        }

        public Customer GetCustomer(int organisationId, int customerId)
        {
            throw new NotImplementedException("DataLayer.GetCustomer is not written yet");
        }

        public Sale GetSale(long arg1, int siteId)
        {
            throw new NotImplementedException("DataLayer.GetSale is not written yet");
        }

        public Sale GetSaleByCentre(int siteId, int centreId, int? subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            throw new NotImplementedException("DataLayer.GetSaleByCentre is not written yet");
        }

        public Sale GetSaleBySubCentre(int siteId, int subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            throw new NotImplementedException("DataLayer.GetSaleBySubCentre is not written yet");
        }

        public Sale GetSaleTotal(int siteId, int centreId, string subCentres, DateTime currentDateStart, DateTime currentDateEnd)
        {
            throw new NotImplementedException("DataLayer.GetSaleTotal is not written yet");
        }

        public double GetSiteSales(int siteId, DateTime dateStart, DateTime dateEnd, bool centreLevelOnly, int budgetTypeId)
        {
            throw new NotImplementedException("DataLayer.GetSiteSales is not written yet");
        }

        public List<BanquetReservation> ListBanquetReservationDetail(int siteId, int? subCentreId, DateTime dateStart, DateTime dateEnd, DateTime? bookedDateFrom, string status)
        {
            throw new NotImplementedException("DataLayer.ListBanquetReservationDetail is not written yet");
        }

        public List<CompanyDivisionItem> ListCompanyDivision()
        {
            throw new NotImplementedException("DataLayer.ListCompanyDivision is not written yet");
        }

        public List<Customer> ListCustomer(int organisationId, int? siteId, int? customerId, bool includeLegacy, bool includeUnlinked)
        {
            throw new NotImplementedException("DataLayer.ListCustomer is not written yet");
        }

        public List<CustomerActivity> ListCustomerActivity(int? orgId, int? siteId, DateTime dateStart, DateTime dateEnd, int priorityType, int? salesPersonId, int? customerId, bool? isUnAssignedOrOthers)
        {
            throw new NotImplementedException("DataLayer.ListCustomerActivity is not written yet");
        }

        public List<int?> ListCustomerAssociation(int? nullableRecordId, int? arg2)
        {
            throw new NotImplementedException("DataLayer.ListCustomerAssociation is not written yet");
        }

        public List<CustomerServiceEntity> ListCustomerServiceEntity()
        {
            throw new NotImplementedException("DataLayer.ListCustomerServiceEntity is not written yet");
        }

        public List<FunctionQuote> ListFunctionQuote(int? siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListFunctionQuote is not written yet");
        }

        public List<FunctionRoom> ListFunctionRoomDetail(int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListFunctionRoomDetail is not written yet");
        }

        public List<GuestFeedback> ListGuestFeedback(Guid userId, int componentId, int siteId, string rosterCentreIds, string centreIds, int? subCentreId, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException("DataLayer.ListGuestFeedback is not written yet");
        }

        public List<Invoice> ListInvoice(int? invoiceId, int? siteId, int? customerId, int? centreId, DateTime? date, DateTime? dateWeekEnding, bool? isCredited)
        {
            throw new NotImplementedException("DataLayer.ListInvoice is not written yet");
        }

        public List<InvoiceDetail> ListInvoiceDetail(int? invoiceId, int? siteId, int? customerId, int? centreId, DateTime? date, DateTime? dateWeekEnding, bool? isCredited)
        {
            throw new NotImplementedException("DataLayer.ListInvoiceDetail is not written yet");
        }

        public List<CustomerOrdinateCache> ListMissingGeocodeProfile()
        {
            throw new NotImplementedException("DataLayer.ListMissingGeocodeProfile is not written yet");
        }

        public List<NextActivitySetup> ListNextActivitySetup()
        {
            throw new NotImplementedException("DataLayer.ListNextActivitySetup is not written yet");
        }

        public List<AspUser> ListOrgAdminAndSalesPerson(int orgId, int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListOrgAdminAndSalesPerson is not written yet");
        }

        public List<PerformersSales> ListPerformersSales(int siteId, int isAgentCompany, bool isHoldings, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListPerformersSales is not written yet");
        }

        public List<Profile> ListProfiles(int? profileId, int? profileTypeId, string searchText, bool showLegacy)
        {
            throw new NotImplementedException("DataLayer.ListProfiles is not written yet");
        }

        public List<Sale> ListSale(int siteId, int rosterCentreId, DateTime dateStart, DateTime dateEnd, bool getRange, bool getFinancials)
        {
            throw new NotImplementedException("DataLayer.ListSale is not written yet");
        }

        public List<Sale> ListSaleBySubCentre(int siteId, int centreId, DateTime dateStart, DateTime dateEnd, bool getRange, bool getFinancials)
        {
            throw new NotImplementedException("DataLayer.ListSaleBySubCentre is not written yet");
        }

        public List<SalesCompanyAgentForecast> ListSalesForecastCompanyAgent(int? siteId, int year, int mode, PeriodType periodType)
        {
            throw new NotImplementedException("DataLayer.ListSalesForecastCompanyAgent is not written yet");
        }

        public List<SalesForecastSource> ListSalesForecastSource()
        {
            throw new NotImplementedException("DataLayer.ListSalesForecastSource is not written yet");
        }

        public List<SalesForecastType> ListSalesForecastType()
        {
            throw new NotImplementedException("DataLayer.ListSalesForecastType is not written yet");
        }

        public List<SalesPerson> ListSalesPerson(bool selectSalesPersonWithSaleOnly)
        {
            throw new NotImplementedException("DataLayer.ListSalesPerson is not written yet");
        }

        public List<SalesPersonForecast> ListSalesPersonForecast(int organisationId, int? siteId, DateTime dateStart, string periodType, bool arg5)
        {
            throw new NotImplementedException("DataLayer.ListSalesPersonForecast is not written yet");
        }

        public List<NamedSale> ListSalesTotal2(int siteId, int? rosterCentreId, int? centreId, string subCentreIDList, DateTime dateOfSaleStart, DateTime dateOfSaleEnd, bool getFinancials)
        {
            throw new NotImplementedException("DataLayer.ListSalesTotal2 is not written yet");
        }

        public IEnumerable<NamedSale> ListSalesTotalAtCentre(int siteId, string centreIdList, DateTime dateStart, DateTime dateEnd, bool arg5, bool arg6, string transactionTypeIds)
        {
            throw new NotImplementedException("DataLayer.ListSalesTotalAtCentre is not written yet");
        }

        public IEnumerable<NamedSale> ListSalesTotalAtSubCentre(int siteId, string subCentreIdList, DateTime dateStart, DateTime dateEnd, string transactionTypeIds)
        {
            throw new NotImplementedException("DataLayer.ListSalesTotalAtSubCentre is not written yet");
        }

        public List<Service> ListService(int? organisationId, int? customerId, int? serviceId, int? centreId, bool arg5)
        {
            throw new NotImplementedException("DataLayer.ListService is not written yet");
        }

        public List<Service> ListServiceByCentreIds(int? organisationId, int? customerId, int? serviceId, string centreIds, bool arg5)
        {
            throw new NotImplementedException("DataLayer.ListServiceByCentreIds is not written yet");
        }

        public List<ServiceReportItem> ListServiceReportItem(Guid userId, int componentId, int siteId, string centreIds, int? customerId, DateTime startDate, DateTime endDate, bool invoiced)
        {
            throw new NotImplementedException("DataLayer.ListServiceReportItem is not written yet");
        }

        public List<SiteCustomer> ListSiteCustomer(int organisationId, int? siteId, int? customerId)
        {
            throw new NotImplementedException("DataLayer.ListSiteCustomer is not written yet");
        }

        public void SaveNextActivitySetup(string classification, int nextMeetingDurationInDay)
        {
            throw new NotImplementedException("DataLayer.SaveNextActivitySetup is not written yet");
        }

        public void SaveSalesPersonForecast(int organisationId, int? siteId, int employeeId, DateTime startDate, DateTime endDate, decimal roomCount, decimal rate, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSalesPersonForecast is not written yet");
        }

        public void SaveSalesTotal(int siteId, int centreId, int? subCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd, double quantityAvg, double costPerItem, double totalAvg, int totalTypeId, string updatedBy)
        {
            throw new NotImplementedException("DataLayer.SaveSalesTotal is not written yet");
        }

        public List<CompanyProfile> SelectCompanyProfile(int orgId, int? siteId, int? salesPersonId, PriorityType priorityType)
        {
            throw new NotImplementedException("DataLayer.SelectCompanyProfile is not written yet");
        }

        public List<CustomerSalesByPeriod> SelectCustomerSalesByPeriod(int organisationId, int? siteId, DateTime dateStart, DateTime dateEnd, PriorityType priorityType, PeriodType periodType, int? salesPersonId, int? customerId, bool? isOthersOrUnAssigned)
        {
            throw new NotImplementedException("DataLayer.SelectCustomerSalesByPeriod is not written yet");
        }

        public List<SalesBySalesPerson> SelectSalesPersonActualsVsOther(int organisationId, int siteId, DateTime dateStart, DateTime dateEnd, PriorityType priorityType, PeriodType periodType, int salesPersonId)
        {
            throw new NotImplementedException("DataLayer.SelectSalesPersonActualsVsOther is not written yet");
        }

        public List<SalesPersonStatistics> SelectSalesPersonStatistics(int siteId, DateTime startDate, DateTime endDate, PriorityType reportType)
        {
            throw new NotImplementedException("DataLayer.SelectSalesPersonStatistics is not written yet");
        }

        public void DeleteEmployeeService(int employeeId, int siteId, string roomNumber, int centreId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.DeleteEmployeeService is not written yet");
        }

        public int GetServiceTotalMinutes(int employeeId, int siteId)
        {
            throw new NotImplementedException("DataLayer.GetServiceTotalMinutes is not written yet");
        }

        public void ImportRoomBySite(int organisationId, int siteId, DateTime date)
        {
            throw new NotImplementedException("DataLayer.ImportRoomBySite is not written yet");
        }

        public List<Room> ListAvailableRoom(int siteId, bool showVacant, DateTime date)
        {
            throw new NotImplementedException("DataLayer.ListAvailableRoom is not written yet");
        }

        public List<Room> ListAvailableRoomForEmployee(int siteId, int centreId, DateTime date, int employeeId, int sortType)
        {
            throw new NotImplementedException("DataLayer.ListAvailableRoomForEmployee is not written yet");
        }

        public List<CentreServiceEntity> ListCentreByRoomAttendant(int organisationId, int? siteId, int? arg3, int? arg4, int? arg5, int arg6, bool arg7, bool arg8)
        {
            throw new NotImplementedException("DataLayer.ListCentreByRoomAttendant is not written yet");
        }

        public List<Centre> ListCentreProductivity(int? siteId, int? customerId, DateTime? startDate, DateTime? endDate)
        {
            throw new NotImplementedException("DataLayer.ListCentreProductivity is not written yet");
        }

        public List<CleanStatus> ListCleanStatus()
        {
            throw new NotImplementedException("DataLayer.ListCleanStatus is not written yet");
        }

        public List<EmployeeProductivity> ListEmployeeProductivity(int siteId, int centreId, string employeeIds)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeProductivity is not written yet");
        }

        public List<Service> ListEmployeeService(int employeeId, int siteId, string roomNumber, int? organisationId, int? centreId, bool arg6)
        {
            throw new NotImplementedException("DataLayer.ListEmployeeService is not written yet");
        }

        public IEnumerable<Centre> ListEmsCentre(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListEmsCentre is not written yet");
        }

        public List<NamedSale> ListEmsSalesTotalAtSubCentre(int siteId, string subCentreIdList, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            throw new NotImplementedException("DataLayer.ListEmsSalesTotalAtSubCentre is not written yet");
        }

        public IEnumerable<SubCentre> ListEmsSubCentre(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListEmsSubCentre is not written yet");
        }

        public List<Productivity> ListProductivity(int? productivityId, int? siteId, int? departmentCentreId, int? centreId, int? employeeId, int? serviceId, DateTime? date, DateTime? dateWeekEnding)
        {
            throw new NotImplementedException("DataLayer.ListProductivity is not written yet");
        }

        public List<Productivity> ListProductivityAllEmployees(int? productivityId, int? siteId, int? departmentCentreId, int? centreId, int? customerId, int? arg6, DateTime? dateWeekEnding)
        {
            throw new NotImplementedException("DataLayer.ListProductivityAllEmployees is not written yet");
        }

        public List<Productivity> ListProductivityAllEmployeesForProductivityReport(int siteId, DateTime startDate, DateTime endDate, Guid userId, int componentId, string centreIds)
        {
            throw new NotImplementedException("DataLayer.ListProductivityAllEmployeesForProductivityReport is not written yet");
        }

        public List<Productivity> ListProductivityByCustomer(int? siteId, int? departmentCentreId, int? centreId, DateTime? dateofService, int? customerId)
        {
            throw new NotImplementedException("DataLayer.ListProductivityByCustomer is not written yet");
        }

        public List<ProductivityLock> ListProductivityLock(int? productivityLockId, int? siteId, int? centreId, int? customerId, DateTime? dateWeekEnding)
        {
            throw new NotImplementedException("DataLayer.ListProductivityLock is not written yet");
        }

        public List<ProductivityReport> ListProductivityReport(Guid userId, int componentId, int siteId, string centreIds, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException("DataLayer.ListProductivityReport is not written yet");
        }

        public List<Room> ListRoom(int siteId, bool includeContracted)
        {
            throw new NotImplementedException("DataLayer.ListRoom is not written yet");
        }

        public List<RoomAttendant> ListRoomAttendant(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListRoomAttendant is not written yet");
        }

        public List<RoomStatus> ListRoomStatus(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListRoomStatus is not written yet");
        }

        public List<RoomType> ListRoomType(int orgId, int? siteId, int? roomTypeId, bool loadLegacy)
        {
            throw new NotImplementedException("DataLayer.ListRoomType is not written yet");
        }

        public List<RoomType> ListRoomTypeServiceDefault(int siteId, int roomStatusId)
        {
            throw new NotImplementedException("DataLayer.ListRoomTypeServiceDefault is not written yet");
        }

        public List<RoomAttendant> ListRosteredRoomAttendant(int siteId, int centreId)
        {
            throw new NotImplementedException("DataLayer.ListRosteredRoomAttendant is not written yet");
        }

        public bool SaveEmployeeService(int employeeId, int serviceId, int siteId, string roomNumber, int centreId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveEmployeeService is not written yet");
        }

        public void SaveRoomAttendantPriority(int employeeId, int serviceId, int siteId, string roomNumber, DateTime eventDate, int serviceOrder)
        {
            throw new NotImplementedException("DataLayer.SaveRoomAttendantPriority is not written yet");
        }

        public void SaveRoomCleanStatus(int roomId, int siteId, int serviceId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveRoomCleanStatus is not written yet");
        }

        public void SaveRoomServiceDefault(int roomStatusId, int serviceId, int siteId, int? roomTypeId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveRoomServiceDefault is not written yet");
        }

        public List<SiteStructure> SelectEmsSiteStructure(int siteId)
        {
            throw new NotImplementedException("DataLayer.SelectEmsSiteStructure is not written yet");
        }

        public List<DateValueItem> SelectEnergyDelivered(int siteId, DateTime dateStartUtc, DateTime dateEndUtc, int dateGroupType)
        {
            throw new NotImplementedException("DataLayer.SelectEnergyDelivered is not written yet");
        }

        #endregion

        #region Messaging

        public bool CheckEmailSent(string content, string emailAddress, DateTime lastRateUpdateDate)
        {
            throw new NotImplementedException("DataLayer.CheckEmailSent is not written yet");
        }

        public bool CheckSMSSent(string content, string phoneNumber, DateTime? lastCheckedDate)
        {
            throw new NotImplementedException("DataLayer.CheckSMSSent is not written yet");
        }

        public void DeleteOldRosterSMS()
        {
            throw new NotImplementedException("DataLayer.DeleteOldRosterSMS is not written yet");
        }

        public void DeleteSMSCompetitorRate()
        {
            throw new NotImplementedException("DataLayer.DeleteSMSCompetitorRate is not written yet");
        }

        public void DeleteSMSRuleRecipients(int sMSRuleId, Guid userId)
        {
            throw new NotImplementedException("DataLayer.DeleteSMSRuleRecipients is not written yet");
        }

        public MailSettings GetMailSettings(int? organisationId, int? siteId)
        {
            throw new NotImplementedException("DataLayer.GetMailSettings is not written yet");
        }

        public MailTemplate GetMailTemplate(int siteId, int mailTemplateTypeId)
        {
            throw new NotImplementedException("DataLayer.GetMailTemplate is not written yet");
        }

        public int GetNumberEmailSent(int smsRuleTypeId, int recurringType, int siteId)
        {
            throw new NotImplementedException("DataLayer.GetNumberEmailSent is not written yet");
        }

        public List<SMSRuleType> GetSMSRuleType(int? smsRuleTypeId)
        {
            throw new NotImplementedException("DataLayer.GetSMSRuleType is not written yet");
        }

        public bool GetSiteSMSActivation(int siteId)
        {
            throw new NotImplementedException("DataLayer.GetSiteSMSActivation is not written yet");
        }

        public List<Email> ListEmailContractExpiry()
        {
            throw new NotImplementedException("DataLayer.ListEmailContractExpiry is not written yet");
        }

        public List<Email> ListEmailNextReviewPastTime()
        {
            throw new NotImplementedException("DataLayer.ListEmailNextReviewPastTime is not written yet");
        }

        public List<Email> ListEmailNextReviewPriorTime()
        {
            throw new NotImplementedException("DataLayer.ListEmailNextReviewPriorTime is not written yet");
        }

        public List<Email> ListEmailRoster()
        {
            throw new NotImplementedException("DataLayer.ListEmailRoster is not written yet");
        }

        public List<AspUser> ListExtraNotifiedPerson(int orgId, int? siteId, int? smsRuleTypeId)
        {
            throw new NotImplementedException("DataLayer.ListExtraNotifiedPerson is not written yet");
        }

        public List<MailTemplate> ListMailTemplate(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListMailTemplate is not written yet");
        }

        public List<MailTemplateType> ListMailTemplateType()
        {
            throw new NotImplementedException("DataLayer.ListMailTemplateType is not written yet");
        }

        public List<Recipient> ListNotificationRecipient(int? smsRuleId, bool constraintDepartment)
        {
            throw new NotImplementedException("DataLayer.ListNotificationRecipient is not written yet");
        }

        public List<NotificationRole> ListNotificationRole(int? orgId, Guid? roleId, int? smsRuleTypeID)
        {
            throw new NotImplementedException("DataLayer.ListNotificationRole is not written yet");
        }

        public List<OvertimeNotification> ListOvertimeNotification(DateTime fromDate, DateTime toDate)
        {
            throw new NotImplementedException("DataLayer.ListOvertimeNotification is not written yet");
        }

        public List<SMS> ListSMSCompetitorRate()
        {
            throw new NotImplementedException("DataLayer.ListSMSCompetitorRate is not written yet");
        }

        public List<SMS> ListSMSContractExpiry()
        {
            throw new NotImplementedException("DataLayer.ListSMSContractExpiry is not written yet");
        }

        public List<SMS> ListSMSLastReview()
        {
            throw new NotImplementedException("DataLayer.ListSMSLastReview is not written yet");
        }

        public List<SMS> ListSMSNextReviewPastTime()
        {
            throw new NotImplementedException("DataLayer.ListSMSNextReviewPastTime is not written yet");
        }

        public List<SMS> ListSMSNextReviewPriorTime()
        {
            throw new NotImplementedException("DataLayer.ListSMSNextReviewPriorTime is not written yet");
        }

        public List<SMS> ListSMSRoomAttendant(int siteId, DateTime eventDate, int employeeId)
        {
            throw new NotImplementedException("DataLayer.ListSMSRoomAttendant is not written yet");
        }

        public List<SMS> ListSMSRoster()
        {
            throw new NotImplementedException("DataLayer.ListSMSRoster is not written yet");
        }

        public List<SMSRule> ListSMSRule(int siteId, int? smsRuleTypeId)
        {
            throw new NotImplementedException("DataLayer.ListSMSRule is not written yet");
        }

        public List<AspUser> ListSMSRuleRecipients(int sMSRuleId)
        {
            throw new NotImplementedException("DataLayer.ListSMSRuleRecipients is not written yet");
        }

        public List<SampleMailTemplate> ListSampleMailTemplate(string mailType, int mailTypeId)
        {
            throw new NotImplementedException("DataLayer.ListSampleMailTemplate is not written yet");
        }

        public void SaveArchivedEmail(string content, string emailAddress, int smsRuleTypeId, int recurringType, int siteId)
        {
            throw new NotImplementedException("DataLayer.SaveArchivedEmail is not written yet");
        }

        public void SaveArchivedSMS(string content, string phoneNumber)
        {
            throw new NotImplementedException("DataLayer.SaveArchivedSMS is not written yet");
        }

        public void SaveDepartmentSMSActivation(int departmentId, bool activated, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveDepartmentSMSActivation is not written yet");
        }

        public void SaveMailSettings(MailSettings mailSettings, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveMailSettings is not written yet");
        }

        public void SaveMailTemplate(MailTemplate template, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveMailTemplate is not written yet");
        }

        public void SaveRosterSMS(RosterSMS rosterSMS)
        {
            throw new NotImplementedException("DataLayer.SaveRosterSMS is not written yet");
        }

        public void SaveSMSCompetitorRateChangeTmp(int sMSRuleId, int sMSRuleTypeId, int siteId, string sMSUsername, string sMSPassword, int roles, string content, string departmentIds)
        {
            throw new NotImplementedException("DataLayer.SaveSMSCompetitorRateChangeTmp is not written yet");
        }

        public void SaveSMSRule(SMSRule smsRule, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSMSRule is not written yet");
        }

        public void SaveSMSRuleActivation(int siteId, int smsRuleTypeId, bool activated, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSMSRuleActivation is not written yet");
        }

        public void SaveSMSRuleRecipients(int sMSRuleId, Guid userId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSMSRuleRecipients is not written yet");
        }

        public void SaveSMSSettings(int siteId, string smsUsername, string smsPassword, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSMSSettings is not written yet");
        }

        public void SaveSiteSMSActivation(int siteId, bool smsActivated, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSiteSMSActivation is not written yet");
        }

        #endregion

        #region Reference

        public void DeleteCachedResults(int parameterSetValueId)
        {
            throw new NotImplementedException("DataLayer.DeleteCachedResults is not written yet");
        }

        public bool DeleteDashboardConfig(int dashboardConfigId)
        {
            throw new NotImplementedException("DataLayer.DeleteDashboardConfig is not written yet");
        }

        public void DeleteRuleDecision(int? siteId, int arg2, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode)
        {
            throw new NotImplementedException("DataLayer.DeleteRuleDecision is not written yet");
        }

        public void DeleteSitePublisher(int sitePublisherId)
        {
            throw new NotImplementedException("DataLayer.DeleteSitePublisher is not written yet");
        }

        public BatchJob GetBatchJob(int batchJobId)
        {
            throw new NotImplementedException("DataLayer.GetBatchJob is not written yet");
        }

        public ContactInformation GetContactInformation(int contactInformationId)
        {
            throw new NotImplementedException("DataLayer.GetContactInformation is not written yet");
        }

        public Country GetCountry(int countryId)
        {
            throw new NotImplementedException("DataLayer.GetCountry is not written yet");
        }

        public DashboardConfig GetDashboardConfig(int dashboardConfigId)
        {
            throw new NotImplementedException("DataLayer.GetDashboardConfig is not written yet");
        }

        public DashboardConfig GetDashboardConfig(string userName, DashboardType dashboardType)
        {
            throw new NotImplementedException("DataLayer.GetDashboardConfig is not written yet");
        }

        public Publisher GetPublisherByName(string publisherName)
        {
            throw new NotImplementedException("DataLayer.GetPublisherByName is not written yet");
        }

        public void ImportCachedResultsFBByPeriod(int orgId, int siteId, int centreId, DateTime dateStart, DateTime dateEnd, bool showProjection, bool adjustForConferences)
        {
            throw new NotImplementedException("DataLayer.ImportCachedResultsFBByPeriod is not written yet");
        }

        public void InitParameterSetValues(int siteId)
        {
            throw new NotImplementedException("DataLayer.InitParameterSetValues is not written yet");
        }

        public Guid InsertReportParam(string name, string paramString, string currentUser)
        {
            throw new NotImplementedException("DataLayer.InsertReportParam is not written yet");
        }

        public List<Publisher> ListActivePublisher()
        {
            throw new NotImplementedException("DataLayer.ListActivePublisher is not written yet");
        }

        public List<BatchJob> ListBatchJob(DateTime dateStart, DateTime? dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListBatchJob is not written yet");
        }

        public List<Country> ListCountry()
        {
            throw new NotImplementedException("DataLayer.ListCountry is not written yet");
        }

        public List<Culture> ListCulture()
        {
            throw new NotImplementedException("DataLayer.ListCulture is not written yet");
        }

        public List<DecisionBatch> ListDecisionBatchForPublisher(int? decisionTypeId)
        {
            throw new NotImplementedException("DataLayer.ListDecisionBatchForPublisher is not written yet");
        }

        public List<DecisionDate> ListDecisionDateForPublisher(int? decisionTypeId, int? arg2)
        {
            throw new NotImplementedException("DataLayer.ListDecisionDateForPublisher is not written yet");
        }

        public List<Decision> ListDecisionForPublisher(int? decisionTypeId, int? arg2)
        {
            throw new NotImplementedException("DataLayer.ListDecisionForPublisher is not written yet");
        }

        public List<DashboardConfig> ListDefaultDashboardConfig(DashboardType type)
        {
            throw new NotImplementedException("DataLayer.ListDefaultDashboardConfig is not written yet");
        }

        public List<Language> ListLanguage()
        {
            throw new NotImplementedException("DataLayer.ListLanguage is not written yet");
        }

        public List<LookupType> ListLookupType(int? lookupTypeId)
        {
            throw new NotImplementedException("DataLayer.ListLookupType is not written yet");
        }

        public List<LookupValue> ListLookupValue(int i, int? orgId, int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListLookupValue is not written yet");
        }

        public List<MetaDataType> ListMetaDataType()
        {
            throw new NotImplementedException("DataLayer.ListMetaDataType is not written yet");
        }

        public List<MetaDataTypeGroup> ListMetaDataTypeGroup()
        {
            throw new NotImplementedException("DataLayer.ListMetaDataTypeGroup is not written yet");
        }

        public List<ParameterSetType> ListParameterSetType()
        {
            throw new NotImplementedException("DataLayer.ListParameterSetType is not written yet");
        }

        public List<ParameterSetValues> ListParameterSetValues(int? siteId, int? pmsIntervalParameterSetID)
        {
            throw new NotImplementedException("DataLayer.ListParameterSetValues is not written yet");
        }

        public List<ParameterSetValues> ListParameterSetValuesByKey(string dashboardParamKey)
        {
            throw new NotImplementedException("DataLayer.ListParameterSetValuesByKey is not written yet");
        }

        public List<Publisher> ListPublisher()
        {
            throw new NotImplementedException("DataLayer.ListPublisher is not written yet");
        }

        public List<RuleDecision> ListRuleDecisionForPublisher(int? decisionTypeId)
        {
            throw new NotImplementedException("DataLayer.ListRuleDecisionForPublisher is not written yet");
        }

        public List<SiteMetaData> ListSiteMetaData(int? siteId, int? metaDataTypeId, int? metaDataTypeGroup, DateTime? dateStart)
        {
            throw new NotImplementedException("DataLayer.ListSiteMetaData is not written yet");
        }

        public List<SitePublisher> ListSitePublisher(int? organisationId)
        {
            throw new NotImplementedException("DataLayer.ListSitePublisher is not written yet");
        }

        public List<SitePublisher> ListSitePublisherByPublisherId(int publisherId)
        {
            throw new NotImplementedException("DataLayer.ListSitePublisherByPublisherId is not written yet");
        }

        public List<SitePublisherParameter> ListSitePublisherParameter(int publisherId, int organisationId, int? siteId)
        {
            throw new NotImplementedException("DataLayer.ListSitePublisherParameter is not written yet");
        }

        public List<State> ListState(int? countryId)
        {
            throw new NotImplementedException("DataLayer.ListState is not written yet");
        }

        public List<Weekday> ListWeekday()
        {
            throw new NotImplementedException("DataLayer.ListWeekday is not written yet");
        }

        public void MyobSiteSpecificImport(int siteId)
        {
            throw new NotImplementedException("DataLayer.MyobSiteSpecificImport is not written yet");
        }

        public void SaveBatchHistoricalAverageCurveCachedResults(int parameterSetValuesId, List<SiteDemandCurve> hacList, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveBatchHistoricalAverageCurveCachedResults is not written yet");
        }

        public void SaveBatchPickupCachedResults(int parameterSetValuesId, List<Pickup> pickupList, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveBatchPickupCachedResults is not written yet");
        }

        public void SaveBatchYieldDashboardCachedResults(int parameterSetValuesId, List<CentreRevenuePayroll> crpList, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveBatchYieldDashboardCachedResults is not written yet");
        }

        public DashboardConfig SaveDashboardConfig(int? dashboardConfigId, int? orgId, int? siteId, int? siteGroupId, int? departmentId, Guid? roleId, string userName, DashboardType dashboardType, string layoutXml, bool isDefault, string description, int? priority, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveDashboardConfig is not written yet");
        }

        public void SaveDecision(int siteId, string sitePropCode, DateTime date, int? daymarker, string yieldLevelCode, int? yLAllocation, string rateGroupCode, int? rGAllocation, string rateCode, int? rCAllocation, string roomTypeCode, int? rTAllocation, decimal? rate, int? arg14, bool? isOpened, string updatedBy)
        {
            throw new NotImplementedException("DataLayer.SaveDecision is not written yet");
        }

        public void SaveDecisionIsPublished(int decisionBatchId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveDecisionIsPublished is not written yet");
        }

        public void SaveOrganisationCultureSettings(int organisationId, int lcidGeneral, int lcidNumberFormat, int lcidDateFormat, string dateFormatMY, int layoutLevel, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveOrganisationCultureSettings is not written yet");
        }

        public void SavePickupCachedResults(int parameterSetValuesId, Pickup pickupItem, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SavePickupCachedResults is not written yet");
        }

        public void SaveProtelRestrictions(string propCode, string yieldLevelCode, string rateCodeDetail, string roomTypeCode, DateTime startDate, DateTime endDate, int rateAvailTypeId, int? param1, int? param2, string data, int? del)
        {
            throw new NotImplementedException("DataLayer.SaveProtelRestrictions is not written yet");
        }

        public void SavePublisher(Publisher publisher)
        {
            throw new NotImplementedException("DataLayer.SavePublisher is not written yet");
        }

        public void SavePublisherParameter(int publisherId, string parameterName)
        {
            throw new NotImplementedException("DataLayer.SavePublisherParameter is not written yet");
        }

        public void SaveRuleDecision(int? ruleDecisionId, int? siteId, string sitePropCode, int decisionTypeId, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode, int rateAvailTypeId, DateTime dateStart, DateTime? dateEnd, string rssCode, int? param1, int? param2, decimal? rate, bool isPublished, DateTime? datePublished, string updatedBy)
        {
            throw new NotImplementedException("DataLayer.SaveRuleDecision is not written yet");
        }

        public void SaveSiteCultureSettings(int siteId, int lcidGeneral, int lcidNumberFormat, int lcidDateFormat, string dateFormatMY, int layoutLevel, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveSiteCultureSettings is not written yet");
        }

        public void SaveSiteMetaData(SiteMetaData entry)
        {
            throw new NotImplementedException("DataLayer.SaveSiteMetaData is not written yet");
        }

        public void SaveSitePublisher(SitePublisher record)
        {
            throw new NotImplementedException("DataLayer.SaveSitePublisher is not written yet");
        }

        public void SaveSitePublisherParameter(SitePublisherParameter record)
        {
            throw new NotImplementedException("DataLayer.SaveSitePublisherParameter is not written yet");
        }

        #endregion

        #region Core

        public void SaveRecord(EmployeeDetails record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveRecord is not written yet");
        }

        public void SaveRecord(EmployeePayment record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveRecord is not written yet");
        }

        public void SaveRecord(EmployeeBonusServiceEntity record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveRecord is not written yet");
        }

        public void SaveRecord(EmployeePerformanceReviewServiceEntity record, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveRecord is not written yet");
        }

        public void SaveRecord(TimeCardShiftServiceEntity record, string arg2)
        {
            throw new NotImplementedException("DataLayer.SaveRecord is not written yet");
        }

        #endregion
    }
}
