/*
 * Exposes upkeep of the organisation hierarchy as WCF operations: organisations, departments, site
 * departments, roster centres, centres, sub centres and micro centres. It also covers account-code
 * checks, notification roles, culture settings and report parameters. Nearly every operation is a
 * single call into a static business class such as OrganisationMethods, DepartmentMethods,
 * RevenueMethods, BudgetMethods, TimeCardMethods, General or ProductivityMethods. Several
 * operations take the acting user or the organisation from Role on the server rather than from
 * their arguments. The department, roster centre, centre and sub centre saves return the record as
 * read back by its RecordId after saving.
 */
namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    using Planet.Torvovel.TimeClock.Business;
    using Planet.Torvovel.TimeClock.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Activation;

    /// <summary>
    /// Allowed permits hosting with or without ASP.NET compatibility mode. The contract namespace
    /// is the same one used by the mail and SMS services.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common"), AspNetCompatibilityRequirements(RequirementsMode=AspNetCompatibilityRequirementsMode.Allowed)]
    public class OrganisationService
    {
        [OperationContract]
        public Organisation GetOrganisation(int organisationId)
        {
            return OrganisationMethods.GetOrganisation(organisationId);
        }

        [OperationContract]
        public List<Organisation> ListOrganisation(Guid? roleId)
        {
            return OrganisationMethods.ListOrganisation(roleId);
        }

        /// <summary>
        /// The whole list is saved in one call, and no acting user is passed, unlike the department
        /// and centre saves.
        /// </summary>
        [OperationContract]
        public void SaveOrganisation(List<Organisation> organisations)
        {
            OrganisationMethods.SaveOrganisations(organisations);
        }

        /// <summary>
        /// Despite its name, this calls the site-only overload of DepartmentMethods.ListDepartment.
        /// ListDepartment below uses the seven-filter overload.
        /// </summary>
        [OperationContract]
        public List<Department> SelectDepartments(int siteId)
        {
            return DepartmentMethods.ListDepartment(siteId);
        }

        [OperationContract]
        public List<Department> ListDepartmentAndChilds(int organisationId, bool loadAllChilds, bool showLegacy)
        {
            return OrganisationMethods.ListDepartment(organisationId, loadAllChilds, showLegacy);
        }

        [OperationContract]
        public List<Department> ListDepartmentByRostering(int? siteId, bool? showLegacy, bool showRostering)
        {
            return OrganisationMethods.ListDepartmentByRostering(siteId, showLegacy, showRostering);
        }

        /// <summary>
        /// This check is separate from DeleteCentre, which does not call it, so a caller that needs
        /// the guard must ask first.
        /// </summary>
        [OperationContract]
        public bool CanDeleteCentre(int centreId)
        {
            return OrganisationMethods.CanDeleteCentre(centreId);
        }

        /// <summary>
        /// Likewise separate from DeleteSubCentre, which does not consult it.
        /// </summary>
        [OperationContract]
        public bool CanDeleteSubCentre(int subCentreId)
        {
            return OrganisationMethods.CanDeleteSubCentre(subCentreId);
        }

        [OperationContract]
        public List<Department> ListDepartment(int? organisationId, int? siteId, int? employeeId, bool? showLegacy, bool? showBudgeting, bool? showRostering, int? budgetTypeId)
        {
            return DepartmentMethods.ListDepartment(organisationId, siteId, employeeId, showLegacy, showBudgeting, showRostering, budgetTypeId);
        }

        [OperationContract]
        public List<Department> ListDepartmentWithBudgetType(int? siteId, int? employeeId, bool showLegacy, bool? showBudgeting, bool? showRostering, int? budgetTypeId)
        {
            // The organisation is not a parameter; it comes from Role.UserOrganisationId, so
            // callers cannot choose it. The value is rewrapped as int? because the business method
            // takes a nullable organisation.
            return DepartmentMethods.ListDepartmentWithBudgetType(new int?(Role.UserOrganisationId.Value), siteId, employeeId, showLegacy, showBudgeting, showRostering, budgetTypeId);
        }

        [OperationContract]
        public Department SaveDepartment(Department department, bool saveRosterCentres, bool showLegacy)
        {
            // Saves with the server-side current user, then re-reads the department by RecordId so
            // the client receives the stored state rather than its own copy. A new department
            // comes back only if the save has filled RecordId in. Convert.ToInt32 throws
            // OverflowException for an id outside the int range.
            OrganisationMethods.SaveDepartment(department, saveRosterCentres, showLegacy, Role.CurrentUser);
            department = DepartmentMethods.GetDepartment(Convert.ToInt32(department.RecordId.Value));
            return department;
        }

        [OperationContract]
        public void DeleteDepartment(Department department)
        {
            OrganisationMethods.DeleteDepartment(department);
        }

        [OperationContract]
        public List<SiteDepartment> ListSiteDepartment(int? siteId)
        {
            return DepartmentMethods.ListSiteDepartment(siteId);
        }

        [OperationContract]
        public void SaveSiteDepartment(SiteDepartment siteDepartment)
        {
            // Persists through the generic General.SaveRecord, and no acting user is recorded.
            General.SaveRecord(siteDepartment);
        }

        [OperationContract]
        public void InsertSiteDepartments(int siteID, string currentUser)
        {
            // The acting user comes from the caller, not from Role.CurrentUser.
            OrganisationMethods.InsertSiteDepartments(siteID, currentUser);
        }

        [OperationContract]
        public void DeleteSiteDepartment(SiteDepartment siteDepartment)
        {
            // Deletes through the generic DepartmentMethods.DeleteRecord rather than an
            // OrganisationMethods delete.
            DepartmentMethods.DeleteRecord(siteDepartment);
        }

        [OperationContract]
        public RosterCentre SaveRosterCentre(RosterCentre rosterCentre, bool saveCentres, bool showLegacy)
        {
            // Follows the same save-then-reload steps as SaveDepartment, reading the record back
            // through OrganisationMethods.GetRosterCentre.
            OrganisationMethods.SaveRosterCentre(rosterCentre, saveCentres, showLegacy, Role.CurrentUser);
            rosterCentre = OrganisationMethods.GetRosterCentre(Convert.ToInt32(rosterCentre.RecordId.Value));
            return rosterCentre;
        }

        [OperationContract]
        public void DeleteRosterCentre(RosterCentre rosterCentre)
        {
            OrganisationMethods.DeleteRosterCentre(rosterCentre);
        }

        [OperationContract]
        public List<RosterCentre> ListRosterCentreByDepartment(int departmentId, bool showLegacy, List<int> includedCentreTypeGroups)
        {
            return OrganisationMethods.ListRosterCentreByDepartment(departmentId, showLegacy, includedCentreTypeGroups);
        }

        [OperationContract]
        public List<Centre> ListCentreByRosterCentreWithLegacy(int rosterCentreId, bool? showLegacy, List<int> includedCentreTypeGroups)
        {
            return OrganisationMethods.ListCentreByRosterCentre(rosterCentreId, showLegacy, includedCentreTypeGroups);
        }

        [OperationContract]
        public List<CentreServiceEntity> ListCentreByRosterCentre(int rosterCentreId, bool? showLegacy)
        {
            // Despite the operation's name, this returns CentreServiceEntity items from
            // ListCentreServiceEntityByRosterCentre and applies no centre-type-group filter.
            return OrganisationMethods.ListCentreServiceEntityByRosterCentre(rosterCentreId, showLegacy);
        }

        [OperationContract]
        public List<CentreServiceEntity> ListCentreByRoomAttendant(int? siteId)
        {
            // The organisation is fixed from Role on the server, so the caller chooses only the
            // site.
            int organisationId = Role.UserOrganisationId.Value;
            return OrganisationMethods.ListCentreServiceEntityPayrollByRoomAttendant(organisationId, siteId);
        }

        [OperationContract]
        public List<CentreServiceEntity> ListCentreByPayroll(int? siteId, int? departmentId, int? rosterCentreId, bool? hasWageOp)
        {
            // As above, the organisation comes from Role, and the other four filters are passed
            // through as given.
            int organisationId = Role.UserOrganisationId.Value;
            return OrganisationMethods.ListCentreServiceEntityPayroll(organisationId, siteId, departmentId, rosterCentreId, hasWageOp);
        }

        [OperationContract]
        public List<Centre> ListCentreProductivity(int? siteId, int? customerId, DateTime? startDate, DateTime? endDate)
        {
            // Both ends of the date range are nullable and are passed through unchanged.
            return ProductivityMethods.ListCentreProductivity(siteId, customerId, startDate, endDate);

        }

        [OperationContract]
        public List<CentreTypeServiceEntity> ListCentreTypeSeviceEntity()
        {
            return OrganisationMethods.ListCentreTypeSeviceEntity();
        }

        [OperationContract]
        public List<CentreTypeGroup> ListCentreTypeGroups()
        {
            return OrganisationMethods.ListCentreTypeGroups();
        }

        [OperationContract]
        public void SaveCentreType(List<CentreTypeServiceEntity> entityList)
        {
            // The centre types are saved as one list, together with the server-side current user.
            OrganisationMethods.SaveCentreType(entityList, Role.CurrentUser);
        }

        [OperationContract]
        public List<SubCentreServiceEntity> ListSubCentre(int? centreId, bool? showLegacy)
        {
            return OrganisationMethods.ListSubCentre(centreId, showLegacy);
        }

        [OperationContract]
        public List<SubCentre> ListFeedbackSubCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, int? centreId, int? subCentreId, bool? showLegacy)
        {
            return OrganisationMethods.ListFeedbackSubCentre(orgId, siteId, deptId, rosterCentreId, centreId, subCentreId, showLegacy);
        }

        [OperationContract]
        public Centre SaveCentre(Centre centre, bool saveSubCentres, bool showLegacy)
        {
            // Follows the same save-then-reload steps. saveSubCentres and showLegacy are passed
            // through unchanged.
            OrganisationMethods.SaveCentre(centre, saveSubCentres, showLegacy, Role.CurrentUser);
            centre = OrganisationMethods.GetCentre(Convert.ToInt32(centre.RecordId.Value));
            return centre;
        }

        [OperationContract]
        public void DeleteCentre(Centre centre)
        {
            OrganisationMethods.DeleteCentre(centre);
        }

        [OperationContract]
        public void RenameDCCentre(DistributionChannelDataItem centre)
        {
            BudgetMethods.RenameDCCentre(centre, Role.CurrentUser);
        }

        [OperationContract]
        public void DeleteSubCentre(SubCentre subCentre)
        {
            // Sub centres are deleted through the generic RevenueMethods.DeleteRecord, not through
            // an OrganisationMethods delete as centres are.
            RevenueMethods.DeleteRecord(subCentre);
        }

        [OperationContract]
        public List<SubCentreServiceEntity> ListEmployeeSubCentre(int employeeId, int? centreId, bool? isLegacy)
        {
            List<SubCentre> subCentres = TimeCardMethods.ListEmployeeSubCentre(employeeId, centreId, isLegacy);
            // Projects each SubCentre into a smaller entity that carries only the id, name and
            // display index; all other fields are dropped. For example, RecordId 42, Name "Bar"
            // and DisplayIndex 3 become SubCentreId 42, Name "Bar" and DisplayIndex 3. An empty
            // source list gives an empty result.
            List<SubCentreServiceEntity> entities = subCentres.Select<SubCentre, SubCentreServiceEntity>(sc => new SubCentreServiceEntity()
            {
                SubCentreId = (int)sc.RecordId.Value,
                Name = sc.Name,
                DisplayIndex = sc.DisplayIndex
            }).ToList<SubCentreServiceEntity>();
            return entities;
        }

        [OperationContract]
        public List<SubCentreHierarchy> FindAccountCode(int organisationId, string searchValue)
        {
            return RevenueMethods.FindAccountCode(organisationId, searchValue);
        }

        [OperationContract]
        public string FindNextAccountCode(int organisationId, string accountCode)
        {
            return RevenueMethods.FindNextAccountCode(organisationId, accountCode);
        }

        [OperationContract]
        public List<string> CheckValidAccountCodes(int organisationId, string subCentreIds, string accountCodes, bool isAccountCode2)
        {
            // The result is positional: index 0 holds the removed codes, 1 the changed codes and 2
            // the codes that have a budget. Each entry is exactly what RevenueMethods returned
            // through the matching out parameter.
            List<string> codesInUse = new List<string>(3);
            string codesRemoved, codesChanged, codesHasBudget;
            RevenueMethods.CheckValidAccountCodes(organisationId, subCentreIds, accountCodes, isAccountCode2, out codesRemoved, out codesChanged, out codesHasBudget);

            codesInUse.Add(codesRemoved);
            codesInUse.Add(codesChanged);
            codesInUse.Add(codesHasBudget);

            return codesInUse;
        }

        [OperationContract]
        public List<Centre> ListCentres(int? rosterCentreId, int? siteId, bool? showLegacy, int? employeeId, int? departmentId, bool? showWithKpi, bool? showBudgeting, int? kpiDataTypeID, int? centreTypeGroupId, bool? hasWageOp)
        {
            return OrganisationMethods.ListCentre(rosterCentreId, siteId, showLegacy, employeeId, departmentId, showWithKpi, showBudgeting, kpiDataTypeID, centreTypeGroupId, hasWageOp);
        }

        [OperationContract]
        public List<Centre> ListCentresByCentreTypes(int? siteId, bool? showLegacy, bool? showBudgeting, List<int> includedCentreTypes)
        {
            // Calls the four-argument ListCentre overload, which filters by a list of centre types
            // and takes no roster centre, employee or department.
            return OrganisationMethods.ListCentre(siteId, showLegacy, showBudgeting, includedCentreTypes);
        }

        [OperationContract]
        public List<Centre> ListFeedbackCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, int? centreId, bool? showLegacy)
        {
            return OrganisationMethods.ListFeedbackCentre(orgId, siteId, deptId, rosterCentreId, centreId, showLegacy);
        }

        [OperationContract]
        public List<RosterCentre> ListRosterCentres(int? siteId, int? departmentId, bool? showLegacy)
        {
            return OrganisationMethods.ListRosterCentre(siteId, departmentId, showLegacy);
        }

        [OperationContract]
        public List<RosterCentre> ListFeedbackRosterCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, bool? showLegacy)
        {
            return OrganisationMethods.ListFeedbackRosterCentre(orgId, siteId, deptId, rosterCentreId, showLegacy);
        }

        [OperationContract]
        public DistributionChannelDataItem SaveDCSubCentre(SubCentre subCentre, CompanyDivisionItem sourceDataItem)
        {
            // Returns the DistributionChannelDataItem built by BudgetMethods, which also receives
            // the server-side current user.
            return BudgetMethods.SaveDCSubCentre(subCentre, sourceDataItem, Role.CurrentUser);
        }

        [OperationContract]
        public void RenameDCSubCentre(DistributionChannelDataItem subCentre)
        {
            BudgetMethods.RenameDCSubCentre(subCentre, Role.CurrentUser);
        }

        [OperationContract]
        public List<SubCentre> ListSubCentreByCentreId(int? centreId, bool? showLegacy, bool? showSubCentreWithKPI, int? siteId, int? kpiDataTypeId)
        {
            return RevenueMethods.ListSubCentre(centreId, showLegacy, showSubCentreWithKPI, siteId, kpiDataTypeId);
        }

        [OperationContract]
        public SubCentre SaveSubCentre(SubCentre subCentre)
        {
            // Saves through the generic RevenueMethods.SaveRecord, which takes no user, and
            // reloads the sub centre through TimeCardMethods.GetSubCentre.
            RevenueMethods.SaveRecord(subCentre);
            subCentre = TimeCardMethods.GetSubCentre(Convert.ToInt32(subCentre.RecordId.Value));
            return subCentre;
        }

        [OperationContract]
        public void MoveMicroCentre(int sourceMicroCentreId, int destinationSubCentreId)
        {
            // No acting user is passed for a move.
            BudgetMethods.MoveMicroCentre(sourceMicroCentreId, destinationSubCentreId);
        }

        [OperationContract]
        public void RenameDCMicroCentre(DistributionChannelDataItem microCentre)
        {
            BudgetMethods.RenameDCMicroCentre(microCentre, Role.CurrentUser);
        }

        [OperationContract]
        public List<DistributionChannelDataItem> ListDCMicroCentre(int subCentreId)
        {
            return BudgetMethods.ListDCMicroCentre(subCentreId);
        }

        [OperationContract]
        public DistributionChannelDataItem SaveDCMicroCentre(MicroCentre microCentre, CompanyDivisionItem sourceDataItem)
        {
            return BudgetMethods.SaveDCMicroCentre(microCentre, sourceDataItem, Role.CurrentUser);
        }

        [OperationContract]
        public MicroCentre SaveMicroCentre(MicroCentre microCentre)
        {
            // Unlike the other saves, there is no reload: the instance that was received is
            // returned after BudgetMethods.SaveMicroCentre runs.
            BudgetMethods.SaveMicroCentre(microCentre, Role.CurrentUser);
            return microCentre;
        }

        [OperationContract]
        public void DeleteMicroCentre(MicroCentre microCentre)
        {
            BudgetMethods.DeleteMicroCentre(microCentre);
        }

        [OperationContract]
        public MicroCentre GetMicroCentre(int microCentreId)
        {
            return BudgetMethods.GetMicroCentre(microCentreId);
        }

        [OperationContract]
        public List<MicroCentre> ListMicroCentre(int subCentreId)
        {
            // Only the sub centre filter is supplied; the first and third arguments are null.
            return BudgetMethods.ListMicroCentre(null, subCentreId, null);
        }

        [OperationContract]
        public void UpdateDepartmentDisplayIndex(int departmentId, int displayIndex)
        {
            // Each of the four display-index updates passes an id and its new index straight
            // through, with no user recorded.
            OrganisationMethods.UpdateDepartmentDisplayIndex(departmentId, displayIndex);
        }

        [OperationContract]
        public void UpdateCentreDisplayIndex(int centreId, int displayIndex)
        {
            OrganisationMethods.UpdateCentreDisplayIndex(centreId, displayIndex);
        }

        [OperationContract]
        public void UpdateRosterCentreDisplayIndex(int rosterCentreId, int displayIndex)
        {
            OrganisationMethods.UpdateRosterCentreDisplayIndex(rosterCentreId, displayIndex);
        }

        [OperationContract]
        public void UpdateSubCentreDisplayIndex(int subCentreId, int displayIndex)
        {
            OrganisationMethods.UpdateSubCentreDisplayIndex(subCentreId, displayIndex);
        }

        [OperationContract]
        public void SaveNotificationRole(List<NotificationRole> saveList)
        {
            General.SaveNotificationRole(saveList);
        }

        [OperationContract]
        public List<NotificationRole> ListNotificationRole(int? orgId, Guid? roleId, int? smsRuleTypeID)
        {
            return General.ListNotificationRole(orgId, roleId, smsRuleTypeID);
        }

        [OperationContract]
        public void SaveOrganisationCultureSettings(int organisationId, int lcidGeneral, int lcidNumberFormat, int lcidDateFormat, string dateFormatMY, int layoutLevel, string currentUser)
        {
            // The acting user and every culture value are taken from the caller as given.
            OrganisationMethods.SaveOrganisationCultureSettings(organisationId, lcidGeneral, lcidNumberFormat, lcidDateFormat, dateFormatMY, layoutLevel, currentUser);
        }

        [OperationContract]
        public List<DepartmentBusinessArea> ListDepartmentBusinessArea()
        {
            return OrganisationMethods.ListDepartmentBusinessArea();
        }

        [OperationContract]
        public Guid InsertReportParam(string name, string paramString, string currentUser)
        {
            // Returns the Guid produced by General.InsertReportParam. The user is supplied by the
            // caller.
            return General.InsertReportParam(name, paramString, currentUser);
        }
    }
}
