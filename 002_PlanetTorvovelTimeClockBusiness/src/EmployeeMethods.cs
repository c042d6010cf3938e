using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    [DataObject]
    public static class EmployeeMethods
    {
        /// <summary>
        /// Builds department manager entries for the dashboard. Label and centre lists are loaded
        /// only for managers whose photo record has a site, because both lookups need the site id
        /// as a plain int.
        /// </summary>
        public static List<DepartmentManagerInfo> ListDepartmentManagerInfo(int? orgId, string siteIds, int? departmentId, int? centreId, bool loadPhoto, bool loadDepartmentLabel, bool loadCentres, bool loadGMOnly)
        {
            var dataLayer = new Data.DataLayer();
            var departmentManagers = dataLayer.ListDepartmentManagerPhoto(orgId, siteIds, null, departmentId, centreId, loadPhoto, loadGMOnly);

            //Load list of department Label based on a department manager
            foreach (var dm in departmentManagers)
            {
                // A manager with no site keeps DepartmentLabelList and Centres as the data layer
                // returned them, even when loadDepartmentLabel or loadCentres is true.
                if (dm.UserPhoto.SiteId != null)
                {
                    if (loadDepartmentLabel == true)
                    {
                        // This runs one query per manager, so each enabled flag adds a round trip
                        // for every row in the list.
                        dm.DepartmentLabelList = dataLayer.ListDepartmentLabelOfDM((int)dm.UserPhoto.SiteId, dm.UserPhoto.UserId);
                    }

                    if (loadCentres == true)
                    {
                        dm.Centres = dataLayer.ListPayrollCentreOfDM((int)dm.UserPhoto.SiteId, dm.UserPhoto.UserId);
                    }
                }
            }

            return departmentManagers;
        }

        public static List<DepartmentLabel> ListDepartmentLabel(int? departmentId)
        {
            var dataLayer = new Data.DataLayer();
            var departmentLabels = dataLayer.ListDepartmentLabel(departmentId);

            return departmentLabels;
        }

        /// <summary>
        /// Each label is deleted, saved or left alone. A null list does nothing.
        /// </summary>
        public static void SaveDepartmentLabel(List<DepartmentLabel> departmentLabelList)
        {
            if (departmentLabelList != null)
            {
                foreach (var label in departmentLabelList)
                {
                    // Only labels that already exist in the database are deleted. A label with
                    // IsDeleted set and no record id goes to the else branch, so it is still saved
                    // if IsChanged is true.
                    if (label.IsDeleted == true && label.NullableRecordId != null)
                    {
                        General.DeleteRecord(label);
                    }
                    else
                    {
                        // Labels that are not deleted and not changed are skipped, so untouched
                        // rows cause no writes.
                        if (label.IsChanged == true)
                        {
                            General.SaveRecord(label);
                        }
                    }
                }
            }
        }


        public static List<CentreRevenuePayroll> ListCentreRevenueAndPayroll(int organisationId, int siteId, Guid userId,
            List<int> centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            var dataLayer = new Data.DataLayer();

            return InitCentreRevenuePayrolls(dataLayer, organisationId, siteId, userId, centreIds, dateStart, dateEnd,
                                      dateGroupType);
        }

        /// <summary>
        /// Builds one manager's dashboard: photo and role, revenue and payroll per centre, and, for
        /// general or assistant general managers, competitor summaries and pickups.
        /// </summary>
        public static DepartmentManagerInfo GetDepartmentManagerInfo(int organisationId, int siteId, Guid userId,
            List<int> centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            var dataLayer = new Data.DataLayer();
            var dmInfo = new DepartmentManagerInfo();

            // Filters on this one user at this one site. If no match is found, dmInfo stays as a
            // new DepartmentManagerInfo with a null UserPhoto, so the manager-only sections below
            // are skipped.
            var dms = dataLayer.ListDepartmentManagerPhoto(organisationId, siteId.ToString(), userId, null, null, true, false);
            if (dms != null && dms.Count > 0)
            {
                dmInfo = dms.First();
            }

            // When no centres are passed, every payroll centre linked to this manager at the site
            // is used, so an empty list means "all my centres" and not "none".
            if (centreIds == null || centreIds.Count == 0)
                centreIds =
                    dataLayer.ListPayrollCentreOfDM(siteId, userId).Select(c => c.CentreId).ToList();

            //implement sql reports based on the date ranges
            bool dateRangedAvailable = false;
            // Takes the first value set for parameter set 3 at this site. Date01 and Date02 bound
            // the period that the default SQL report covers.
            var dateAndRangedPlanConfigs = DataContractMethods.ListParameterSetValues(siteId, 3);

            if (dateAndRangedPlanConfigs != null && dateAndRangedPlanConfigs.Count > 0)
            {
                var dateAndRangedPlanConfig = dateAndRangedPlanConfigs[0];
                // The whole requested range must lie inside Date01..Date02, ends included. A range
                // that only partly overlaps goes to the per-centre path below.
                if (dateStart >= dateAndRangedPlanConfig.Date01 && dateStart <= dateAndRangedPlanConfig.Date02 &&
                    dateEnd >= dateAndRangedPlanConfig.Date01 && dateEnd <= dateAndRangedPlanConfig.Date02)
                {
                    // Joins the centre ids into a comma list for the SQL report. For example, [4,
                    // 7, 9] gives "4,7,9". The trailing comma is cut, and an empty list stays "".
                    string centerIdList = string.Empty;
                    foreach (var cnt in centreIds)
                    {
                        centerIdList += cnt + ",";
                    }
                    if (centerIdList.Length > 0)
                        centerIdList = centerIdList.Substring(0, centerIdList.Length - 1);
                    dmInfo.CentreRevenuePayrolls = dataLayer.ListCentreRevenueAndPayrollDefault(organisationId, siteId, userId,
                            centerIdList, dateStart, dateEnd);
                    // Marks that the ranged report was used, so the per-centre fallback does not
                    // overwrite CentreRevenuePayrolls.
                    dateRangedAvailable = true;
                }
            }

            // Runs when there is no parameter set or when the range falls outside the configured
            // dates.
            if (!dateRangedAvailable)
               dmInfo.CentreRevenuePayrolls = InitCentreRevenuePayrolls(dataLayer, organisationId, siteId, userId, centreIds, dateStart, dateEnd,
                                             dateGroupType);


            // Competitor and pickup data are loaded only when a manager record was found, and only
            // for general or assistant general managers.
            if (dmInfo.UserPhoto != null)
            {
                if (dmInfo.IsGeneralManager || dmInfo.IsAssistantGeneralManager)
                {
                    // For whole-month ranges the summary is keyed on the day after the range. For
                    // example, 1 Mar to 31 Mar uses 1 Apr. Any other range uses its own start
                    // date.
                    if (Utilities.IsFullMonths(dateStart, dateEnd))
                    {
                        dmInfo.CompetitorSummaries = dataLayer.ListCompetitorSummary(organisationId, siteId, dateEnd.AddDays(1));
                    }
                    else
                    {
                        dmInfo.CompetitorSummaries = dataLayer.ListCompetitorSummary(organisationId, siteId, dateStart);
                    }

                    // Pickup Summaries display upcoming and pass pick up dates within 3 months time
                    DateTime weekStartingDate = Utilities.GetWeekStartingDate(DateTime.Today);
                    // The pickup window runs from the start of the current week to the end of the
                    // week three months ahead. It is based on today's date, not on the requested
                    // range.
                    DateTime weekEndingDate = Utilities.GetWeekEndingDate(DateTime.Today.AddMonths(3));
                    dmInfo.Pickups = DataContractMethods.ListPickupDefault(organisationId, siteId, (int)PeriodType.Weekly, false, weekStartingDate, weekEndingDate, false);
                }
            }

            return dmInfo;
        }

        /// <summary>
        /// Collects revenue and payroll rows one centre at a time. A row whose KPI level, level id,
        /// site and date repeat across centres is divided by the number of repeats, so summing the
        /// copies gives the original value once.
        /// </summary>
        private static List<CentreRevenuePayroll> InitCentreRevenuePayrolls(Data.DataLayer dataLayer, int organisationId,
            int siteId, Guid userId, List<int> centreIds, DateTime dateStart, DateTime dateEnd,
            int dateGroupType)
        {
            List<CentreRevenuePayroll> result = new List<CentreRevenuePayroll>();
            // A null or empty centre list returns an empty list, and no queries are made.
            if (centreIds != null && centreIds.Count > 0)
            {
                foreach (int centreId in centreIds)
                {
                    result.AddRange(dataLayer.ListCentreRevenueAndPayroll(organisationId, siteId, userId, centreId,
                                                                          dateStart, dateEnd, dateGroupType));
                }

                // Counts how many rows share each KPI level, level id, site and date key. A key
                // from a single centre has a count of 1.
                var crpsGroups = from crp in result
                                 group crp by new
                                              {
                                                  crp.KpiLevel,
                                                  crp.KpiLevelId,
                                                  crp.KpiSiteId,
                                                  crp.Date
                                              }
                                     into crps
                                     select new
                                                {
                                                    crps.Key.KpiLevel,
                                                    crps.Key.KpiLevelId,
                                                    crps.Key.KpiSiteId,
                                                    crps.Key.Date,
                                                    cnt = crps.Count()
                                                };

                // The grouped query is deferred, so the grouping is re-evaluated on every First
                // call here. Because the rows are divided inside this same loop, the keys must not
                // change or First will throw.
                foreach (var crp in result)
                {
                    var crpsGroup =
                        crpsGroups.First(
                            c =>
                            c.KpiLevel == crp.KpiLevel && c.KpiLevelId == crp.KpiLevelId &&
                            c.KpiSiteId == crp.KpiSiteId && c.Date == crp.Date);
                    // Rows with a count of 1 are unique to one centre and keep their full values.
                    if (crpsGroup.cnt != 1)
                    {
                        InitCentreRevenueAndPayrollGroupValue(crpsGroup.cnt, crp);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Divides every revenue, profit, budget and forecast figure by the group size. For
        /// example, a site-level row returned for 3 centres with ActualRevenue 900 becomes 300 on
        /// each copy, and the three copies sum to 900. The row is changed in place.
        /// </summary>
        private static void InitCentreRevenueAndPayrollGroupValue(int groupCount, CentreRevenuePayroll crp)
        {
            crp.ActualRevenue = crp.ActualRevenue / groupCount;
            crp.ActualProfit = crp.ActualProfit / groupCount;
            crp.EstimateRevenue = crp.EstimateRevenue / groupCount;
            crp.EstimateProfit = crp.EstimateProfit / groupCount;
            crp.ActualLastRevenue = crp.ActualLastRevenue / groupCount;
            crp.ActualLastProfit = crp.ActualLastProfit / groupCount;
            crp.EstimateLastRevenue = crp.EstimateLastRevenue / groupCount;
            crp.EstimateLastProfit = crp.EstimateLastProfit / groupCount;
            crp.BudgetRevenue = crp.BudgetRevenue / groupCount;
            crp.BudgetProfit = crp.BudgetProfit / groupCount;
            crp.DMForecastRevenue = crp.DMForecastRevenue / groupCount;
            crp.GMForecastRevenue = crp.GMForecastRevenue / groupCount;
            crp.ForecastProfit = crp.ForecastProfit / groupCount;
        }

        public static List<Centre> ListCentreOfDM(int employeeId)
        {
            var dataLayer = new Data.DataLayer();
            var centres = dataLayer.ListCentreOfDM(employeeId);

            return centres;
        }

        public static List<Centre> ListCentre(int employeeId)
        {
            var dataLayer = new Data.DataLayer();
            var centres = dataLayer.ListCentreByEmployeeId(employeeId);

            return centres;
        }

        /// <summary>
        /// Returns a list of employees that match the filtering information supplied
        /// </summary>
        /// <param name="orgId">orgId (if any; can be null)</param>
        /// <param name="siteId">siteId (if any; can be null)</param>
        /// <param name="departmentId">departmentId (if any; can be null)</param>
        /// <param name="isLegacy">is legacy or not (if any; can be null)</param>
        public static List<Employee> ListEmployee(int? orgId, int? siteId, int? departmentId,int? rosterCentreId, int? centreId, bool? isLegacy, bool loadCentreId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListEmployee(orgId, siteId, departmentId, rosterCentreId, centreId, isLegacy, loadCentreId);
        }

        /// <summary>
        /// Returns a single employee record specified by its id
        /// </summary>
        /// <param name="employeeId">the id for the record</param>
        /// <returns>single record</returns>
        public static Employee GetEmployee(int employeeId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.GetEmployee(employeeId);
        }

        /// <summary>
        /// Returns a single employee details record specified by its id
        /// </summary>
        /// <param name="employeeId">the id for the record</param>
        /// <returns>single record</returns>
        public static EmployeeDetails GetEmployeeDetails(int employeeId)
        {
            // The record is decrypted before it is returned, so callers get plain values. A null
            // result from the data layer would throw inside DecryptEmployeeDetails.
            var dataLayer = new Data.DataLayer();

            //Decrypt the data
            EmployeeDetails employeeDetails = dataLayer.GetEmployeeDetails(employeeId);
            DecryptEmployeeDetails(employeeDetails);

            return employeeDetails;
        }

        #region Encrypt and Decrypt functions

        /// <summary>
        /// Encrypt the EmployeeDetails record
        /// </summary>
        /// <param name="record">The EmployeeDetails record being encrypted</param>
        private static void EncryptEmployeeDetails(EmployeeDetails record)
        {
            // After this call the caller's object holds ciphertext. Saving the same object again
            // would encrypt the fields a second time.
            if (!string.IsNullOrEmpty(record.TaxFileNumber))
            {
                record.TaxFileNumber = SecurityMethods.EncryptString(record.TaxFileNumber);
            }
            if (!string.IsNullOrEmpty(record.BSB))
            {
                record.BSB = SecurityMethods.EncryptString(record.BSB);
            }
            if (!string.IsNullOrEmpty(record.BankAccountNumber))
            {
                record.BankAccountNumber = SecurityMethods.EncryptString(record.BankAccountNumber);
            }
            if (!string.IsNullOrEmpty(record.SuperannuationFund))
            {
                record.SuperannuationFund = SecurityMethods.EncryptString(record.SuperannuationFund);
            }
            if (!string.IsNullOrEmpty(record.SuperannuationFundNumber))
            {
                record.SuperannuationFundNumber = SecurityMethods.EncryptString(record.SuperannuationFundNumber);
            }
        }

        /// <summary>
        /// Decrypt the EmployeeDetails record
        /// </summary>
        /// <param name="record">The EmployeeDetails record being decrypted</param>
        private static void DecryptEmployeeDetails(EmployeeDetails record)
        {
            if (!string.IsNullOrEmpty(record.TaxFileNumber))
            {
                record.TaxFileNumber = SecurityMethods.DecryptString(record.TaxFileNumber);
            }
            if (!string.IsNullOrEmpty(record.BSB))
            {
                record.BSB = SecurityMethods.DecryptString(record.BSB);
            }
            if (!string.IsNullOrEmpty(record.BankAccountNumber))
            {
                record.BankAccountNumber = SecurityMethods.DecryptString(record.BankAccountNumber);
            }
            if (!string.IsNullOrEmpty(record.SuperannuationFund))
            {
                record.SuperannuationFund = SecurityMethods.DecryptString(record.SuperannuationFund);
            }
            if (!string.IsNullOrEmpty(record.SuperannuationFundNumber))
            {
                record.SuperannuationFundNumber = SecurityMethods.DecryptString(record.SuperannuationFundNumber);
            }
        }

        #endregion

        /// <summary>
        /// Returns a single user photo record specified by its id
        /// </summary>
        /// <param name="userPhotoId">the id for the record</param>
        /// <returns>single record</returns>
        public static UserPhoto GetUserPhoto(int? userPhotoId, Guid? userId, int? employeeId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.GetUserPhoto(userPhotoId, userId, employeeId);
        }

        /// <summary>
        /// Returns the employee id by user id
        /// </summary>
        /// <param name="userId">userId</param>
        /// <returns>employee id</returns>
        public static int? GetEmployeeId(object userId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.GetEmployeeId(userId);
        }

        public static EmployeeRate GetEmployeeRate(int employeeId, int departmentId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.GetEmployeeRate(employeeId, departmentId);
        }

        /// <summary>
        /// Returns a single dashboard config record specified by its id
        /// </summary>
        /// <param name="dashboardConfigId">the id for the record</param>
        /// <returns>single record</returns>
        public static DashboardConfig GetDashboardConfig(int dashboardConfigId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.GetDashboardConfig(dashboardConfigId);
        }

        /// <summary>
        /// Returns a single dashboard config record specified by the user name and dashboard type
        /// </summary>
        /// <param name="userName">userName</param>
        /// <param name="dashboardType">dashboardType</param>
        /// <returns>single record</returns>
        public static DashboardConfig GetDashboardConfig(string userName, DashboardType dashboardType)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.GetDashboardConfig(userName, dashboardType);
        }

        /// <summary>
        /// Deleting a dashboard config
        /// </summary>
        /// <param name="dashboardConfigId">Dashboard config id</param>
        /// <returns>succeeded or not</returns>
        public static bool DeleteDashboardConfig(int dashboardConfigId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.DeleteDashboardConfig(dashboardConfigId);
        }

        /// <summary>
        /// Returns the list of records that match the filter given
        /// </summary>
        /// <param name="employeeId">The employee id</param>
        /// <returns>list of records that matched the filter given</returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<CompleteEmployeeRate> SelectRate(int employeeId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListCompleteEmployeeRate(employeeId);
        }

        #region SaveRecord

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        public static void SaveRecord(Employee record)
        {
            // New records, which have no record id, are audited with CreatedBy. Existing records
            // are audited with UpdatedBy.
            var dataLayer = new Data.DataLayer();

            //update audit
            dataLayer.SaveRecord(record, (record.NullableRecordId == null) ? record.CreatedBy : record.UpdatedBy);
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser">the current user</param>
        public static void SaveRecord(EmployeeDetails record, string currentUser)
        {
            //Encrypt the data
            EncryptEmployeeDetails(record);

            var dataLayer = new Data.DataLayer();
            dataLayer.SaveRecord(record, currentUser);
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser">the current user</param>
        public static void SaveUserPhoto(UserPhoto record, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            dataLayer.SaveUserPhoto(record, currentUser);
        }


        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveRecord(CompleteEmployeeRate employeeRate)
        {
            // Copies the display row into a plain EmployeeRate for the generic save.
            // EmployeeTypeId.Value throws if the type is null, so a rate must have an employee
            // type before it can be saved.
            var record = new EmployeeRate()
                             {
                                 RecordId = employeeRate.RecordId,
                                 CreatedBy = employeeRate.CreatedBy,
                                 UpdatedBy = employeeRate.UpdatedBy,
                                 EmployeeId = employeeRate.EmployeeId,
                                 DepartmentId = employeeRate.DepartmentId,
                                 HourlyRate = employeeRate.HourlyRate,
                                 PayLevelID = employeeRate.PayLevelID,
                                 EmployeeTypeId = employeeRate.EmployeeTypeId.Value
                             };

            //save in database
            General.SaveRecord(record);
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record save a particular department to an existing record
        /// </summary>
        /// <param name="Record"></param>
        public static void SaveEmployee(Employee employee)
        {
            var dataLayer = new Data.DataLayer();

            // SaveEmployee must run first, because the rate setup below reads employee.RecordId.
            // That value must be set after this call, or the int cast fails.
            dataLayer.SaveEmployee(employee);

            //Initialise Employee Rate
            InitEmployeeRate((int)employee.RecordId, !string.IsNullOrEmpty(employee.UpdatedBy) ? employee.UpdatedBy : employee.CreatedBy);
        }

        /// <summary>
        /// Save a dashboard config
        /// </summary>
        /// <returns>dashboard record</returns>
        public static DashboardConfig SaveDashboardConfig(int? dashboardConfigId, int? orgId, int? siteId, int? siteGroupId, int? departmentId, Guid? roleId,
            string userName, DashboardType dashboardType, string layoutXml, bool isDefault, string description, int? priority, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            return dataLayer.SaveDashboardConfig(dashboardConfigId, orgId, siteId, siteGroupId, departmentId, roleId,
                userName, dashboardType, layoutXml, isDefault, description, priority, currentUser);
        }

        /// <summary>
        /// Return the default dashboard config
        /// </summary>
        /// <returns>dashboard record</returns>
        public static List<DashboardConfig> ListDefaultDashboardConfig(DashboardType type)
        {
            var dataLayer = new Data.DataLayer();
            return dataLayer.ListDefaultDashboardConfig(type);
        }

        /// <summary>
        /// Initialise Employee Rate for New Employee
        /// called by SaveEmployee
        /// </summary>
        /// <param name="employeeId">employeeId</param>
        /// <param name="currentUser">currentUser</param>
        public static void InitEmployeeRate(int employeeId, string currentUser)
        {
            var dataLayer = new Data.DataLayer();

            dataLayer.InitEmployeeRate(employeeId, currentUser);
        }

        /// <summary>
        /// Return a list of user roles
        /// </summary>
        /// <param name="appName">appName</param>
        /// <returns>user roles</returns>
        public static List<UserRole> ListUserRole(string appName)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListUserRole(appName);
        }

        #endregion

        /// <summary>
        /// Returns a list of employees that match the filtering information supplied for group of employees
        /// </summary>
        /// <The filters>various filtering clasues are based on the parameters</The>
        /// <returns>list of employees</returns>
        public static List<Employee> ListEmployeeReport(Guid? userId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, bool showLegacy, bool showAllOption)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListEmployeeReport(userId, siteId, departmentId, rosterCentreId, centreId,showLegacy,showAllOption);
        }

        /// <summary>
        /// List payroll analysis 
        /// </summary>
        /// <param name="userId">userId</param>
        /// <param name="componentId">component Id (timeentryId, rosterId)</param>
        /// <param name="siteId">siteId</param>
        /// <param name="employeeIds">employeeIds</param>
        /// <param name="startDate">start date</param>
        /// <param name="endDate">end date</param>
        /// <returns>a list of payroll analysises</returns>
        public static List<PayrollAnalysis> ListPayrollAnalysis(Guid? userId, int componentId, int siteId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListPayrollAnalysis(userId, componentId, siteId, employeeIds, startDate, endDate);
        }

        /// <summary>
        /// List payroll analysis 
        /// </summary>
        /// <param name="userId">userId</param>
        /// <param name="componentId">component Id (timeentryId, rosterId)</param>
        /// <param name="siteId">siteId</param>
        /// <param name="centreIds">centreIds</param>
        /// <param name="subcentreId">subcentreId</param>
        /// <param name="employeeIds">employeeIds</param>
        /// <param name="startDate">start date</param>
        /// <param name="endDate">end date</param>
        /// <returns>a list of payroll analysises</returns>
        public static List<PayrollAnalysisCostCentre> ListPayrollAnalysisByCostCentre(Guid userId, int componentId, int siteId, string centreIds, int? subcentreId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListPayrollAnalysisByCostCentre(userId, componentId, siteId, centreIds, subcentreId, employeeIds, startDate, endDate);
        }

        public static List<TimesheetReportItem> ListReportTimeSheets(Guid userId, int componentID, int siteId, string departmentIds,
            string rosterCentreIds, string employeeIds, DateTime startDate, DateTime endDate)
        {
            var dataLayer = new Data.DataLayer();
            return dataLayer.ListReportTimeSheets(userId, componentID, siteId, departmentIds, rosterCentreIds, employeeIds, startDate, endDate);
        }

        /// <summary>
        /// List employee service entity
        /// </summary>
        /// <param name="siteId">siteId</param>
        /// <param name="departmentId">departmentId</param>
        /// <param name="rosterCentreId">rosterCentreId</param>
        /// <returns>a list of employee service entity</returns>
        public static List<EmployeeServiceEntity> ListEmployeeServiceEntity(int? siteId, int? departmentId, int? rosterCentreId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListEmployeeServiceEntity(siteId, departmentId, rosterCentreId);
        }


        /// <summary>
        /// List roster variance detailed
        /// </summary>
        /// <param name="userId">userId</param>
        /// <param name="componentId">componentId</param>
        /// <param name="siteId">siteId</param>
        /// <param name="rosterCentreIds">rosterCentreIds</param>
        /// <param name="dateStart">dateStart</param>
        /// <param name="dateEnd">dateEnd</param>
        /// <returns>a list of roster variance detailed</returns>
        public static List<RosterVarianceDetailed> ReportRosterVarianceDetailed(Guid userId, int componentId, int siteId, string rosterCentreIds, DateTime dateStart, DateTime dateEnd)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ReportRosterVarianceDetailed(userId, componentId, siteId, rosterCentreIds, dateStart, dateEnd);
        }

        /// <summary>
        /// List roster payroll analysis 
        /// </summary>
        /// <param name="userId">userId</param>
        /// <param name="componentId">component Id (timeentryId, rosterId)</param>
        /// <param name="siteId">siteId</param>
        /// <param name="employeeIds">employeeIds</param>
        /// <param name="startDate">start date</param>
        /// <param name="endDate">end date</param>
        /// <returns>a list of roster payroll analysises</returns>
        public static List<RosterPayrollAnalysis> ListReportRosterPayrollAnalysis(Guid userId, int componentId, int siteId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListReportRosterPayrollAnalysis(userId, componentId, siteId, employeeIds, startDate, endDate);
        }

        /// <summary>
        /// List a employee and details
        /// </summary>
        /// <returns>lis tof employee and details</returns>
        public static List<Employee> ListEmployeeAndDetails(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds,
            string rosterCentreIds, string centreIds,bool? isLegacy)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListEmployeeAndDetails(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, isLegacy);
        }

        /// <summary>
        /// List the items for report HR Bonus and Traning
        /// </summary>
        /// <returns>list of HR report item records</returns>
        public static List<HRReportItem> ListHRReportBonusAndTraning(Guid userId, int componentId, int? orgId, int? siteId,
            string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            var dataLayer = new Data.DataLayer();
            return dataLayer.ListHRReportBonusAndTraning(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart,
                dateEnd, dateGroupType, isLegacy);
        }

        /// <summary>
        /// List the items for report Staff absentee Report
        /// </summary>
        /// <returns>list of HR report item records</returns>
        public static List<HRReportItem> ListHRReportStaffAbsentee(Guid userId, int componentId, int? orgId, int? siteId,
            string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            var dataLayer = new Data.DataLayer();
            return dataLayer.ListHRReportStaffAbsentee(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart,
                dateEnd, dateGroupType, isLegacy);
        }

        /// <summary>
        /// List the items for report Turnover Rate Report
        /// </summary>
        /// <returns>list of HR report item records</returns>
        public static List<HRReportItem> ListHRReportTurnoverRate(Guid userId, int componentId, int? orgId, int? siteId,
            string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            var dataLayer = new Data.DataLayer();
            return dataLayer.ListHRReportTurnoverRate(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart,
                dateEnd, dateGroupType);
        }

        /// <summary>
        /// Return an employee payment details
        /// </summary>
        /// <param name="employeeId"></param>
        public static EmployeePayment GetEmployeePayment(int employeeId)
        {
            var dataLayer = new Data.DataLayer();

            //Decrypt the data
            EmployeePayment employeePayment = dataLayer.GetEmployeePayment(employeeId);
            // As with employee details, the record is decrypted in place. A null payment record
            // would throw.
            DecryptEmployeePayment(employeePayment);

            return employeePayment;
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeePayment(EmployeePayment record, string currentUser)
        {
            //Encrypt the data
            EncryptEmployeePayment(record);

            var dataLayer = new Data.DataLayer();
            dataLayer.SaveRecord(record, currentUser);
        }

        /// <summary>
        /// Encrypt a the EmployeePayment record
        /// </summary>
        /// <param name="record">The EmployeePayment record being encrypted</param>
        private static void EncryptEmployeePayment(EmployeePayment record)
        {
            if (!string.IsNullOrEmpty(record.TaxFileNumber))
            {
                record.TaxFileNumber = SecurityMethods.EncryptString(record.TaxFileNumber);
            }
            if (!string.IsNullOrEmpty(record.BSB))
            {
                record.BSB = SecurityMethods.EncryptString(record.BSB);
            }
            if (!string.IsNullOrEmpty(record.BankAccountNumber))
            {
                record.BankAccountNumber = SecurityMethods.EncryptString(record.BankAccountNumber);
            }
            if (!string.IsNullOrEmpty(record.SuperannuationFund))
            {
                record.SuperannuationFund = SecurityMethods.EncryptString(record.SuperannuationFund);
            }
            if (!string.IsNullOrEmpty(record.SuperannuationFundNumber))
            {
                record.SuperannuationFundNumber = SecurityMethods.EncryptString(record.SuperannuationFundNumber);
            }
        }

        /// <summary>
        /// Decrypt a the EmployeePayment record
        /// </summary>
        /// <param name="record">The EmployeePayment record being decrypted</param>
        private static void DecryptEmployeePayment(EmployeePayment record)
        {
            if (!string.IsNullOrEmpty(record.TaxFileNumber))
            {
                record.TaxFileNumber = SecurityMethods.DecryptString(record.TaxFileNumber);
            }
            if (!string.IsNullOrEmpty(record.BSB))
            {
                record.BSB = SecurityMethods.DecryptString(record.BSB);
            }
            if (!string.IsNullOrEmpty(record.BankAccountNumber))
            {
                record.BankAccountNumber = SecurityMethods.DecryptString(record.BankAccountNumber);
            }
            if (!string.IsNullOrEmpty(record.SuperannuationFund))
            {
                record.SuperannuationFund = SecurityMethods.DecryptString(record.SuperannuationFund);
            }
            if (!string.IsNullOrEmpty(record.SuperannuationFundNumber))
            {
                record.SuperannuationFundNumber = SecurityMethods.DecryptString(record.SuperannuationFundNumber);
            }
        }

        /// <summary>
        /// Return an employee bonus service entity
        /// </summary>
        /// <param name="employeeId"></param>
        public static EmployeeBonusServiceEntity GetEmployeeBonusServiceEntity(int employeeId)
        {
            var dataLayer = new Data.DataLayer();

            // The bonus list is attached to the service entity, so the entity must not be null for
            // this employee, or the assignment throws.
            EmployeeBonusServiceEntity bonusService = dataLayer.GetEmployeeBonusServiceEntity(employeeId);
            List<EmployeeBonus> bonusPayments = dataLayer.ListEmployeeBonus(employeeId);
            bonusService.BonusPayments = bonusPayments;

            return bonusService;
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeeBonusServiceEntity(EmployeeBonusServiceEntity record, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            dataLayer.SaveRecord(record, currentUser);
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeeBonus(EmployeeBonus record, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            dataLayer.SaveRecord(record, currentUser);
        }

        /// <summary>
        /// Return an employee bonus service entity
        /// </summary>
        /// <param name="employeeId"></param>
        public static EmployeeTrainingServiceEntity GetEmployeeTrainingServiceEntity(int employeeId)
        {
            var dataLayer = new Data.DataLayer();

            // Same pattern as the bonus entity. The training list is loaded separately and
            // attached.
            EmployeeTrainingServiceEntity trainingService = dataLayer.GetEmployeeTrainingServiceEntity(employeeId);
            List<EmployeeTraining> trainingUndertaken = dataLayer.ListEmployeeTraining(employeeId);
            trainingService.TrainingUndertaken = trainingUndertaken;

            return trainingService;
        }

        /// <summary>
        /// List employee training entity
        /// </summary>
        public static List<EmployeeTraining> ListEmployeeTraining(int employeeId)
        {
            var dataLayer = new Data.DataLayer();

            List<EmployeeTraining> trainingUndertaken = dataLayer.ListEmployeeTraining(employeeId);

            return trainingUndertaken;
        }

        /// <summary>
        /// List employee training entity
        /// </summary>
        public static List<EmployeeTraining> ListEmployeeTrainingUsedForPerformanceReview(int employeeId, int performanceReviewTrainingNeedId)
        {
            var dataLayer = new Data.DataLayer();

            List<EmployeeTraining> trainingUndertakenList = dataLayer.ListEmployeeTrainingUsedForPerformanceReview(employeeId, performanceReviewTrainingNeedId);

            return trainingUndertakenList;
        }

        /// <summary>
        /// Save a single record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeeTrainingServiceEntity(List<EmployeeTraining> trainingUndertakenList, List<int> deletedItemsId,
            List<PerformanceReviewTrainingNeed> trainingNeedList, string currentUser)
        {
            // Deletions run first, then saves for the remaining rows, then training needs. None of
            // the three lists may be null, because each is enumerated directly.
            var dataLayer = new Data.DataLayer();
            //Delete record in the database first
            foreach (int id in deletedItemsId)
            {
                General.DeleteRecord(id, typeof(EmployeeTraining));
            }


            //Save other record in database
            foreach (EmployeeTraining item in trainingUndertakenList)
            {
                SaveEmployeeTraining(item, currentUser);
            }

            //If this employee has been rated then save TrainingNeed as well
            foreach (PerformanceReviewTrainingNeed savedTrainingNeed in trainingNeedList)
            {
                // Builds a fresh need record. The record id is copied only when it is positive, so
                // an id of 0 or below is inserted as a new row.
                PerformanceReviewTrainingNeed saveNeed = new PerformanceReviewTrainingNeed();
                if (savedTrainingNeed.PerformanceReviewTrainingNeedId > 0)
                {
                    saveNeed.RecordId = savedTrainingNeed.PerformanceReviewTrainingNeedId;
                }
                saveNeed.EmployeePerformanceReviewId = savedTrainingNeed.EmployeePerformanceReviewId;
                saveNeed.TrainingNeedTitle = savedTrainingNeed.TrainingNeedTitle;
                saveNeed.IsCompleted = savedTrainingNeed.IsCompleted;
                saveNeed.EmployeeTrainingId = savedTrainingNeed.EmployeeTrainingId;
                // Both audit fields are set to the current user. The data layer decides which one
                // applies on insert or update.
                saveNeed.UpdatedBy = currentUser;
                saveNeed.CreatedBy = currentUser;
                General.SaveRecord(saveNeed);
            }
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeeTraining(EmployeeTraining record, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            dataLayer.SaveRecord(record, currentUser);
        }

        /// <summary>
        /// List employee notes
        /// </summary>
        public static List<EmployeeNote> ListEmployeeNote(int employeeId, Guid userId)
        {
            var dataLayer = new Data.DataLayer();

            List<EmployeeNote> employeeNoteList = dataLayer.ListEmployeeNote(employeeId, userId);

            return employeeNoteList;
        }

        /// <summary>
        /// Save a single record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeeNoteList(List<int> deletedItemsId, string currentUser)
        {
            // Only deletes the listed notes. Notes are saved one at a time through
            // SaveEmployeeNote.
            var dataLayer = new Data.DataLayer();
            //Delete record in the database first
            foreach (int id in deletedItemsId)
            {
                General.DeleteRecord(id, typeof(EmployeeNote));
            }
        }

        /// <summary>
        /// GetEmployeeNote
        /// </summary>
        public static EmployeeNote GetEmployeeNote(int employeeNoteId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.GetEmployeeNote(employeeNoteId);
        }

        public static void SaveEmployeeNote(EmployeeNote record, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            dataLayer.SaveEmployeeNote(record, currentUser);
        }

        /// <summary>
        /// Return an employee position description
        /// </summary>
        /// <param name="employeeId"></param>
        public static EmployeePositionDescription GetEmployeePositionDescription(int employeeId)
        {
            var dataLayer = new Data.DataLayer();

            // The approval list is attached to the description, so a null description for this
            // employee would throw here.
            EmployeePositionDescription positionDescription = dataLayer.GetEmployeePositionDescription(employeeId);
            var positionApproval = dataLayer.ListEmployeePositionApproval(employeeId);
            positionDescription.PositionApproval = positionApproval;

            return positionDescription;
        }

        /// <summary>
        /// Save a single record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeePositionDescription(EmployeePositionDescription record, List<int> deletedItemsId, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            // The description is saved before its approvals. The listed approvals are then
            // deleted, and every approval still in record.PositionApproval is saved, so that list
            // must not be null.
            dataLayer.SaveEmployeePositionDescription(record, currentUser);

            //Delete record in the database first
            foreach (int id in deletedItemsId)
            {
                General.DeleteRecord(id, typeof(EmployeePositionApproval));
            }

            //Save other record in database
            foreach (EmployeePositionApproval item in record.PositionApproval)
            {
                SaveEmployeePositionApproval(item, currentUser);
            }
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeePositionApproval(EmployeePositionApproval record, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            dataLayer.SaveRecord(record, currentUser);
        }

        /// <summary>
        /// Save a single record. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeeSatisfaction(EmployeeSatisfaction record, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            dataLayer.SaveRecord(record, currentUser);
        }

        /// <summary>
        /// Gets the employee satisfaction for given employeeId, month and year.
        /// </summary>
        /// <param name="employeeId">Identifier for the employee.</param>
        /// <param name="month">The month.</param>
        /// <param name="year">The year.</param>
        /// <returns></returns>
        public static EmployeeSatisfaction GetEmployeeSatisfactionByMonth(int employeeId, int month, int year)
        {
            var dataLayer = new Data.DataLayer();
            var result = dataLayer.GetEmployeeSatisfactionByMonth(employeeId, month, year);
            return result;
        }

        /// <summary>
        /// Lists the employee satisfaction by centre.
        /// </summary>
        /// <param name="siteId">Identifier for the site.</param>
        /// <param name="centreIds">The centre identifiers.</param>
        /// <param name="dateStart">The date start.</param>
        /// <param name="dateEnd">The date end.</param>
        /// <param name="belowRating">The below rating.</param>
        /// <returns></returns>
        public static List<EmployeeSatisfaction> ListEmployeeSatisfactionByCentre(int siteId, string centreIds, DateTime dateStart, DateTime dateEnd, int? belowRating)
        {
            var dataLayer = new Data.DataLayer();
            var result = dataLayer.ListEmployeeSatisfactionByCentre(siteId, centreIds, dateStart, dateEnd, belowRating);
            return result;
        }

        /// <summary>
        /// Gets the site's General Manager ID.
        /// </summary>
        /// <param name="siteId">Identifier for the site.</param>
        /// <returns></returns>
        public static int? GetSiteGeneralManagerID(int siteId)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.GetSiteGeneralManagerID(siteId);
        }

        /// <summary>
        /// Return an employee performance review entity
        /// </summary>
        /// <param name="employeeId"></param>
        public static EmployeePerformanceReviewServiceEntity GetEmployeePerformanceReviewServiceEntity(int employeeId)
        {
            var dataLayer = new Data.DataLayer();

            // Rebuilds each review as a new object that carries only id, employee, date, outcome,
            // comments and an outcome label.
            EmployeePerformanceReviewServiceEntity performanceReviewService = dataLayer.GetEmployeePerformanceReviewServiceEntity(employeeId);

            List<EmployeePerformanceReview> performanceReviewHistory = dataLayer.ListEmployeePerformanceReview(employeeId);

            List<EmployeePerformanceReview> performanceReviewList = new List<EmployeePerformanceReview>();
            EmployeePerformanceReview address;
            foreach (EmployeePerformanceReview row in performanceReviewHistory)
            {
                address = new EmployeePerformanceReview();
                address.EmployeePerformanceReviewId = row.EmployeePerformanceReviewId;
                address.EmployeeId = row.EmployeeId;
                address.ReviewDate = row.ReviewDate;
                address.Outcome = row.Outcome;
                address.Comments = row.Comments;

                // Only the three known outcomes get a label. Any other outcome value leaves
                // OutcomeLabel at its default.
                if (row.Outcome == (int)TrainingOutcome.Unsusccessful)
                {
                    address.OutcomeLabel = TrainingOutcome.Unsusccessful.ToString();
                }
                if (row.Outcome == (int)TrainingOutcome.ReviewAgain)
                {
                    address.OutcomeLabel = TrainingOutcome.ReviewAgain.ToString();
                }
                if (row.Outcome == (int)TrainingOutcome.Successful)
                {
                    address.OutcomeLabel = TrainingOutcome.Successful.ToString();
                }
                performanceReviewList.Add(address);
            }
            performanceReviewService.PerformanceReviewHistory = performanceReviewList;

            return performanceReviewService;
        }

        /// <summary>
        /// Save a single record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeePerformanceReviewServiceEntity(EmployeePerformanceReviewServiceEntity record, List<int> deletedItemsId, string currentUser)
        {
            var dataLayer = new Data.DataLayer();
            // The review entity is saved first, and the listed reviews are deleted after it, each
            // through its own data layer instance.
            dataLayer.SaveRecord(record, currentUser);

            //Delete record in the database first
            foreach (int id in deletedItemsId)
            {
                new Data.DataLayer().DeleteEmployeePerformanceReview(id);
            }
        }

        /// <summary>
        /// Return an performance review and training need
        /// </summary>
        /// <param name="employeeId"></param>
        public static PerformanceReviewServiceEntity GetPerformanceReviewServiceEntity(int employeeId, int? employeePerformanceReviewId, bool? isCompleted)
        {
            var dataLayer = new Data.DataLayer();
            // Loads the review header, then its training needs, filtered by review and completion
            // when those values are given.
            PerformanceReviewServiceEntity performanceReviewService = dataLayer.GetPerformanceReviewServiceEntity(employeePerformanceReviewId);

            List<PerformanceReviewTrainingNeed> performanceReviewTrainingNeedHistory = dataLayer.ListPerformanceReviewTrainingNeed(employeeId, employeePerformanceReviewId, isCompleted);

            List<PerformanceReviewTrainingServiceEntity> performanceReviewTrainingNeedList = new List<PerformanceReviewTrainingServiceEntity>();
            PerformanceReviewTrainingServiceEntity address;
            foreach (PerformanceReviewTrainingNeed row in performanceReviewTrainingNeedHistory)
            {
                address = new PerformanceReviewTrainingServiceEntity();
                address.PerformanceReviewTrainingNeedId = row.PerformanceReviewTrainingNeedId;
                address.EmployeePerformanceReviewId = row.EmployeePerformanceReviewId;
                address.TrainingNeedTitle = row.TrainingNeedTitle;
                address.IsCompleted = row.IsCompleted;
                address.EmployeeTrainingId = row.EmployeeTrainingId;
                performanceReviewTrainingNeedList.Add(address);
            }
            performanceReviewService.PerformanceReviewTrainingNeed = performanceReviewTrainingNeedList;

            return performanceReviewService;
        }

        /// <summary>
        /// List performance review training need entity
        /// </summary>
        public static List<PerformanceReviewTrainingNeed> ListPerformanceReviewTrainingNeed(int employeeId, int? employeePerformanceReviewId, bool? isCompleted)
        {
            var dataLayer = new Data.DataLayer();
            List<PerformanceReviewTrainingNeed> performanceReviewTrainingNeedList = dataLayer.ListPerformanceReviewTrainingNeed(employeeId, employeePerformanceReviewId, isCompleted);

            return performanceReviewTrainingNeedList;
        }

        /// <summary>
        /// Save a single record.
        /// </summary>
        /// <param name="Record"></param>
        /// <param name="currentUser"></param>
        public static void SaveEmployeePerformanceReview(List<PerformanceReviewTrainingServiceEntity> trainingNeedList,
            EmployeePerformanceReview performanceReview, string currentUser)
        {
            // The review must be saved first, because each need below takes
            // performanceReview.RecordId.Value as its parent id. A review without an id after
            // saving would throw there.
            new Data.DataLayer().SaveRecord(performanceReview, currentUser);

            //Save other record in database
            foreach (PerformanceReviewTrainingServiceEntity trainingNeed in trainingNeedList)
            {
                // Needs flagged as deleted are removed by id and are not saved.
                if (trainingNeed.IsDeleted)
                {
                    new Data.DataLayer().DeletePerformanceReviewTraining(trainingNeed.PerformanceReviewTrainingNeedId);
                }
                else
                {
                    var saveNeed = new PerformanceReviewTrainingNeed();
                    // A need id of 0 or below is treated as new, so the record id is left unset
                    // and the need is inserted.
                    if (trainingNeed.PerformanceReviewTrainingNeedId > 0)
                    {
                        saveNeed.RecordId = trainingNeed.PerformanceReviewTrainingNeedId;
                    }
                    saveNeed.EmployeePerformanceReviewId = (int)performanceReview.RecordId.Value;
                    saveNeed.TrainingNeedTitle = trainingNeed.TrainingNeedTitle;
                    saveNeed.IsCompleted = trainingNeed.IsCompleted;
                    saveNeed.EmployeeTrainingId = trainingNeed.EmployeeTrainingId;
                    saveNeed.UpdatedBy = currentUser;
                    saveNeed.CreatedBy = currentUser;

                    General.SaveRecord(saveNeed);
                }
            }
        }

        /// <summary>
        /// Returns a list of roster/shift records for any particular employee week filtered by the given parameters
        /// </summary>
        /// <param name="siteId">site id</param>
        /// <param name="centreId">centre id</param>
        /// <param name="employeeId">employee id</param>
        /// <param name="dateWeekEnding">starting from which week</param>
        /// <param name="showLegacy">flag that tells if we want to display the inactive employees or not</param>
        /// <param name="isActual">flag that tells if the entry type is a roster or is a time sheet</param>
        /// <returns>list of roster/shift records for any particular employee week filtered by the given parameters</returns>
        public static List<EmployeeRosterShift> ListEmployeeRosterShift(int? siteId, int? centreId, int? employeeId, DateTime dateWeekEnding, bool showLegacy, bool isActual)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListEmployeeRosterShift(siteId, centreId, employeeId, dateWeekEnding, showLegacy,isActual);
        }

        /// <summary>
        /// Returns a list of roster/shift records for any particular employee date filtered by the given parameters
        /// </summary>
        /// <param name="siteId">site id</param>
        /// <param name="centreId">centre id</param>
        /// <param name="employeeId">employee id</param>
        /// <param name="date">roster date</param>
        /// <returns>list of roster/shift records for any particular employee date filtered by the given parameters</returns>
        public static List<EmployeeRosterShift> ListEmployeeRosterShiftByDate(int? siteId, int? centreId, int? employeeId, DateTime date)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListEmployeeRosterShiftByDate(siteId, centreId, employeeId, date);
        }

        /// <summary>
        /// Save roster and shift record for a particular employee week. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record
        /// </summary>
        /// <param name="shift">the roster/shift object</param>
        public static EmployeeRosterShift SaveEmployeeRosterShift(EmployeeRosterShift shift, string currentUser)
        {
            // Saves one employee's week. Nothing is done when there are no rosters, and the method
            // always returns null.
            if (shift.Rosters == null || !shift.Rosters.Any())
                return null;
            // Only the first roster's week-ending date is checked. It must already be a
            // week-ending date, so a roster dated in mid-week rejects the whole save.
            DateTime firstRosterWeekEnding = shift.Rosters[0].DateWeekEnding;
            // Rosters/Shifts must be fall within a specific week: Sunday -> Saturday
            if (firstRosterWeekEnding != Utilities.GetWeekEndingDate(firstRosterWeekEnding))
                return null;

            var loadingMethods = new LoadingMethods();

            //update the loadings; the overtime pass runs once the week is saved, below
            List<int> employeeIds = new List<int>();
            loadingMethods.UpdateShiftLoadings(shift.Rosters, shift.SiteId, null, shift.DateWeekEnding, null, null, shift.UseLatestEmployeeRateAndType, true, false, false, ref employeeIds);

            // Iterate through the rosters list, saving each to database
            Data.DataLayer dl = new Data.DataLayer();
            // Holds the full type name so it can be cut down to the short name that DeleteRecord
            // expects.
            string shiftStatusValue = null;
            shift.Rosters.ForEach((Roster r) =>
                  {
                      // Update/Save roster shifts embeded into roster
                      r.RosterShifts.ForEach(rs =>
                                                 {
                                                     // Specially treatment when the roster object is new (i.e. just saved to DB)
                                                     // So that we can associate its RosterShift
                                                     if (r.NullableRecordId == null)
                                                     {
                                                         // A new roster is written the first time one of its
                                                         // shifts is processed, so that the shift can take
                                                         // the roster's id. A roster with no shifts is never
                                                         // written here.
                                                         dl.SaveRecord(r, currentUser);
                                                         r.DateCreated = DateTime.Now;
                                                         rs.RosterId = (long)r.RecordId;
                                                     }
                                                     // Don't save roster shift which date shift starts is the same as date shift ends) = leave date
                                                     if (rs.DateShiftStarts != rs.DateShiftEnds || rs.DateShiftStarts == rs.DateShiftEnds && rs.RosterShiftStatusId != (int)RosterShiftStatus.Cancelled)
                                                     {
                                                         // New shifts get the parent roster id and a creation
                                                         // time. Existing shifts only get DateUpdated
                                                         // refreshed.
                                                         if (rs.NullableRecordId == null)
                                                         {
                                                             rs.RosterId = (long)r.RecordId;
                                                             rs.DateCreated = DateTime.Now;
                                                         }
                                                         rs.DateUpdated = DateTime.Now;
                                                         dl.SaveRecord(rs, currentUser);
                                                     }
                                                     // If roster shift has just been updated where date shift starts = date shift ends and roster id <> null, then delete it.
                                                     else if (rs.NullableRecordId != null && rs.DateShiftStarts == rs.DateShiftEnds)
                                                     {
                                                         // A zero-length cancelled shift that already exists
                                                         // is deleted, and its id is cleared so the roster
                                                         // check below no longer counts it.
                                                         shiftStatusValue = rs.GetType().ToString();
                                                         // Cuts the short type name after the last dot. For
                                                         // example, "A.B.RosterShift" gives "RosterShift".
                                                         dl.DeleteRecord((long)rs.RecordId, shiftStatusValue.Substring(shiftStatusValue.LastIndexOf(".") + 1, shiftStatusValue.Length - (shiftStatusValue.LastIndexOf(".") + 1)));
                                                         rs.RecordId = null;
                                                     }
                                                 });

                      // Delete the roster if all associated shifts to that roster have been deleted.
                      // Note, don't delete the roster item if it contains shifts that were added then deleted by user locally on screen
                      // but has not yet been saved to DB i.e. don't include such shifts in deletion logic
                      if (r.NullableRecordId != null && !r.RosterShifts.Any(rs => rs.NullableRecordId != null))
                      {
                          shiftStatusValue = r.GetType().ToString();
                          dl.DeleteRecord((long)r.RecordId, shiftStatusValue.Substring(shiftStatusValue.LastIndexOf(".") + 1, shiftStatusValue.Length - (shiftStatusValue.LastIndexOf(".") + 1)));
                      }

                  });
            // The overtime pass reads the employee's rosters as just saved and saves their shifts
            // with their overtime.
            loadingMethods.UpdateOvertime(shift.SiteId, shift.EmployeeId, shift.DateWeekEnding.AddDays(-7), shift.DateWeekEnding, true, false);
            // Lock the roster week till the end of the pay period on Sunday 4.00pm 
            RosterMethods.ArchiveEmployeeRoster(shift.EmployeeId, shift.CentreId, shift.DateWeekEnding, shift.Rosters);
            return null;
        }

        /// <summary>
        /// Save roster and shift record for a particular employee week. This method encapsulates all the logic necessary to add a new record 
        /// or update an existing record
        /// </summary>
        /// <param name="shift">the roster/shift object</param>
        public static int SaveEmployeeRosterShiftList(List<EmployeeRosterShift> employeeShiftList,
            string currentUser)
        {
            // Iterate through each active employee list, saving the changes to each employee
            foreach (var shift in employeeShiftList)
            {
                DateTime firstRosterWeekEnding;
                // An entry with no rosters, or with a first roster that is not on a week-ending
                // date, is skipped. It is not saved here, but it is still passed to the batch
                // job below.
                if (shift.Rosters == null || !shift.Rosters.Any())
                    continue;
                firstRosterWeekEnding = shift.Rosters[0].DateWeekEnding;
                // Rosters/Shifts must be fall within a specific week: Sunday -> Saturday
                if (firstRosterWeekEnding != Utilities.GetWeekEndingDate(firstRosterWeekEnding))
                    continue;


                // Iterate through the rosters list, saving each to database
                Data.DataLayer dl = new Data.DataLayer();
                
          
                
                // The save and delete rules are the same as in SaveEmployeeRosterShift. Loadings
                // are not recalculated before this save. The batch job does that afterwards.
                shift.Rosters.ForEach((Roster r) =>
                {
                    // Update/Save roster shifts embeded into roster
                    r.RosterShifts.ForEach(rs =>
                    {
                        // Specially treatment when the roster object is new (i.e. just saved to DB)
                        // So that we can associate its RosterShift
                        if (r.NullableRecordId == null)
                        {
                            dl.SaveRecord(r, currentUser);
                            r.DateCreated = DateTime.Now;
                            rs.RosterId = (long)r.RecordId;
                        }
                        // Don't save roster shift which date shift starts is the same as date shift ends) = leave date
                        if (rs.DateShiftStarts != rs.DateShiftEnds || rs.DateShiftStarts == rs.DateShiftEnds && rs.RosterShiftStatusId != (int)RosterShiftStatus.Cancelled)
                        {
                            if (rs.NullableRecordId == null)
                            {
                                rs.RosterId = (long)r.RecordId;
                                rs.DateCreated = DateTime.Now;
                            }
                            rs.DateUpdated = DateTime.Now;
                            dl.SaveRecord(rs, currentUser);
                        }
                        // If roster shift has just been updated where date shift starts = date shift ends and roster id <> null, then delete it.
                        else if (rs.NullableRecordId != null && rs.DateShiftStarts == rs.DateShiftEnds)
                        {
                            var shiftStatusValue = rs.GetType().ToString();
                            dl.DeleteRecord((long)rs.RecordId, shiftStatusValue.Substring(shiftStatusValue.LastIndexOf(".") + 1, shiftStatusValue.Length - (shiftStatusValue.LastIndexOf(".") + 1)));
                            rs.RecordId = null;
                        }
                    });

                    // Delete the roster if all associated shifts to that roster have been deleted.
                    // Note, don't delete the roster item if it contains shifts that were added then deleted by user locally on screen
                    // but has not yet been saved to DB i.e. don't include such shifts in deletion logic
                    if (r.NullableRecordId != null && !r.RosterShifts.Any(rs => rs.NullableRecordId != null))
                    {
                        var statusValue = r.GetType().ToString();
                        dl.DeleteRecord((long)r.RecordId, statusValue.Substring(statusValue.LastIndexOf(".") + 1, statusValue.Length - (statusValue.LastIndexOf(".") + 1)));
                    }

                });
                // Lock the roster week till the end of the pay period on Sunday 4.00pm 
                RosterMethods.ArchiveEmployeeRoster(shift.EmployeeId, shift.CentreId, shift.DateWeekEnding, shift.Rosters);
                
            }



            // The job description is built from the same list that is handed to the job.
            string rosterBatchJobParams = BuildBatchJobEmployeeRosterParams(employeeShiftList);
            return General.CreateBatchJob(new Func<List<EmployeeRosterShift>, int>(UpdateLoadingsForEmployeeRosterShift), currentUser,
                                                      rosterBatchJobParams, employeeShiftList);
        }

        /// <summary>
        /// Builds a readable job description: the site name and week ending from the first entry,
        /// then up to four quoted names. For 6 entries it gives the site, the week, the first four
        /// names and then ",...". An empty list gives "".
        /// </summary>
        public static string BuildBatchJobEmployeeRosterParams(List<EmployeeRosterShift> employeeShiftList)
        {
            string result = string.Empty;
            if (employeeShiftList.Count > 0)
            {
                // The site and week are taken from the first entry only, so every entry is
                // expected to share them.
                Site site = SiteMethods.GetSite(employeeShiftList[0].SiteId);
                result = "Update Loadings : " + site.Name + ", Week Ending " +
                         employeeShiftList[0].DateWeekEnding.ToString("dd-MMM-yyyy");
                for (int i = 0; i < employeeShiftList.Count; i++)
                {
                    result += ", \"" + employeeShiftList[i].FullName + "\"";
                    // The check runs after the name is added, so the cut happens after the fourth
                    // name. With exactly four entries, ",..." is still appended.
                    if (i > 2)
                    {
                        result += ",...";
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Batch job body. It recalculates loadings for each entry with the final flag set to true,
        /// and always returns 0.
        /// </summary>
        public static int UpdateLoadingsForEmployeeRosterShift(List<EmployeeRosterShift> employeeShiftList)
        {
            var loadingMethods = new LoadingMethods();

            foreach (var shift in employeeShiftList)
            {
                //update the loadings
                loadingMethods.UpdateRosterLoadings(shift.SiteId, shift.EmployeeId, shift.Rosters, shift.DateWeekEnding,shift.UseLatestEmployeeRateAndType, true);
            }

            return 0;
        }

        /// <summary>
        /// ListNotificationRecipient
        /// </summary>
        /// <param name="smsRuleId"></param>
        /// <param name="constraintDepartment"></param>
        /// <returns></returns>
        public static List<Recipient> ListNotificationRecipient(int? smsRuleId, bool constraintDepartment)
        {
            var result = new Data.DataLayer().ListNotificationRecipient(smsRuleId, constraintDepartment);
            return result;
        }

        /// <summary>
        /// Lists the room attendant.
        /// </summary>
        /// <param name="siteId">Identifier for the site.</param>
        /// <returns></returns>
        public static List<RoomAttendant> ListRoomAttendant(int siteId)
        {
            return new Data.DataLayer().ListRoomAttendant(siteId);
        }

        public static List<RoomAttendant> ListRosteredRoomAttendant(int siteId, int centreId)
        {
            return new Data.DataLayer().ListRosteredRoomAttendant(siteId, centreId);
        }

        /// <summary>
        /// List tiny roster shift information based on the roster week and employee ids
        /// </summary>
        /// <param name="dateWeekEnding">roster week</param>
        /// <param name="employeeIds">employee ids</param>
        /// <returns>a list of roster shift</returns>
        public static List<RosterShift> ListTinyRosterShift(DateTime dateWeekEnding, string employeeIds, bool isActual)
        {
            var dataLayer = new Data.DataLayer();

            return dataLayer.ListTinyRosterShift(dateWeekEnding, employeeIds, isActual);
        }

        /// <summary>
        /// Lists the employee productivity.
        /// </summary>
        /// <param name="siteId">site id</param>
        /// <param name="centreId">centre id</param>
        /// <param name="employeeIds">employee ids</param>
        /// <returns></returns>
        public static List<EmployeeProductivity> ListEmployeeProductivity(int siteId, int centreId, string employeeIds)
        {
            var dataLayer = new Data.DataLayer();
            return dataLayer.ListEmployeeProductivity(siteId, centreId, employeeIds);
        }

        /// <summary>
        /// Lists all the PayLevels by OrgId and SiteId
        /// </summary>
        /// <param name="orgId">Optional organisation ID</param>
        /// <param name="siteId">Optional site ID</param>
        /// <returns>List of PayLevels</returns>
        public static List<PayLevel> ListPayLevels(int? orgId, int? siteId, bool showLegacy)
        {
            var dataLayer = new Data.DataLayer();
            return dataLayer.ListPayLevels(orgId, siteId, showLegacy);
        }

        /// <summary>
        /// Update PayLevels
        /// </summary>
        /// <param name="saveList">List of pay levels to be updated</param>
        /// <param name="currentUser">current user that is updating the database</param>
        public static void SavePayLevels(List<PayLevel> saveList, string currentUser)
        {
            // A null or empty list does nothing, so no data layer is created.
            if (saveList != null && saveList.Count > 0)
            {
                var dataLayer = new Data.DataLayer();

                //delete and insert
                foreach (var payLevel in saveList)
                {
                    // Only pay levels that already exist in the database are deleted. A deleted
                    // item with no record id falls to the else branch and is saved if IsChanged is
                    // true.
                    if (payLevel.IsDeleted == true && payLevel.NullableRecordId != null)
                    {
                        General.DeleteRecord(payLevel);
                    }
                    else
                    {
                        if (payLevel.IsChanged == true)
                        {
                            General.SaveRecord(payLevel);
                        }
                    }
                }
            }
        }

    }
}
