/*
 * Exposes a WCF service whose operations serve a browser client. Nearly every operation passes its
 * arguments unchanged to a business-layer class (DataContractMethods, BudgetMethods,
 * RevenueMethods, EmployeeMethods and others) and returns that result as is. A few operations do
 * more: returning the session id, keeping a once-per-session check flag, writing an uploaded image
 * into a temp folder after a path check, flattening roster centres for guest feedback, building an
 * invoice with productivity locks and detail lines, and gathering pickup momentum one day at a
 * time. The class holds no fields, so shared state comes only from the logged-in user's Role and
 * the ASP.NET session.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Web;
using System.Web.Security;

using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common.Enums;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    /// <summary>
    /// Stateless service class: every operation reads what it needs from its parameters, from Role,
    /// or from HttpContext. The compatibility attribute only allows ASP.NET mode, so the
    /// Membership, HttpContext and Session calls below work only when the host turns that mode on.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(Namespace = "")]
    public class TimeClockDataService
    {        
        #region Pickup
        /// <summary>
        /// The organisation comes from the current user's Role, not from the client. The Nullable
        /// .Value throws InvalidOperationException when the role has no organisation. All other
        /// parameters are passed on in the same order.
        /// </summary>
        [OperationContract]
        public List<Pickup> SelectPickupData(int siteId, int periodType, int periodCountOverride, bool useDefinedPeriods, DateTime dateFrom, DateTime dateStart,
                                                  DateTime dateEnd, decimal washPercent, decimal adjustPickup, int historicalYear, string lowYieldGroup, decimal adjustDayMarker, bool loadHoldingsYieldLevel, bool noOffset)
        {
            return DataContractMethods.ListPickup(Role.UserOrganisationId.Value, siteId, periodType, periodCountOverride, useDefinedPeriods, dateFrom, dateStart, dateEnd, washPercent, adjustPickup, historicalYear, lowYieldGroup, adjustDayMarker, loadHoldingsYieldLevel, noOffset);
        }
      
        /// <summary>
        /// The business call gets Role.UserOrganisationId.Value as the organisation, so it throws
        /// for a user with no organisation, just like SelectPickupData.
        /// </summary>
        [OperationContract]
        public List<Pickup> ListPickupDefault(int organisationID, int siteID, int periodType, bool useDefinedPeriods, DateTime dateStart, DateTime dateEnd, bool noOffset)
        {
            return DataContractMethods.ListPickupDefault(Role.UserOrganisationId.Value, siteID, periodType, useDefinedPeriods, dateStart, dateEnd, noOffset);
        }
        /// <summary>
        /// Passes site, date range and the rate-code flag unchanged and returns the business list
        /// as is.
        /// </summary>
        [OperationContract]
        public List<Booking> ListHoldingsByYieldLevel(int siteId, DateTime dateStart, DateTime dateEnd, bool showRateCode)
        {
            return DataContractMethods.ListHoldingsByYieldLevel(siteId, dateStart, dateEnd, showRateCode);
        }
        /// <summary>
        /// Returns momentum for one end date. ListPickupMomentumBatch calls the same business
        /// method once per day across a range.
        /// </summary>
        [OperationContract]
        public List<PickupMomentum> ListPickupMomentum(int siteId, DateTime dateEnd, int historicalYear, int daysOut, bool listBookings, bool listCancelledBookings, bool listHoldingReveneStream, bool listHoldingRoomType)
        {
            return DataContractMethods.ListPickupMomentum(siteId, dateEnd, historicalYear, daysOut, listBookings, listCancelledBookings, listHoldingReveneStream, listHoldingRoomType);
        }
        /// <summary>
        /// Plain pass-through of site and date range.
        /// </summary>
        [OperationContract]
        public List<SiteDayMarker> ListSiteDayMarker(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return DataContractMethods.ListSiteDayMarker(siteId, dateStart, dateEnd);
        }
        /// <summary>
        /// A null dateFrom is passed on as null; this wrapper sets no default.
        /// </summary>
        [OperationContract]
        public SitePKMInfo GetSitePickupMomentumInfo(int siteId, DateTime dateStart, DateTime dateEnd, DateTime? dateFrom)
        {
            return DataContractMethods.GetSitePickupMomentumInfo(siteId, dateStart, dateEnd, dateFrom);
        }

        /// <summary>
        /// The user name is supplied by the caller here, whereas some other save operations in this
        /// class read Role.CurrentUser. Null rates are passed through as null.
        /// </summary>
        [OperationContract]
        public void InsertDayMarkerJustification(int pmsDayMarkerId, string justification, decimal? oldRate, decimal? newRate, string updateStatus, decimal? recommendedRate, decimal? revPAR, string currentUser)
        {
            DataContractMethods.InsertDayMarkerJustification(pmsDayMarkerId, justification, oldRate, newRate, updateStatus, recommendedRate, revPAR, currentUser);
        }

        /// <summary>
        /// Only the id and text are sent on; this wrapper records no user with the update.
        /// </summary>
        [OperationContract]
        public void UpdatePmsDayMarkerJustification(int pmsDayMarkerId, string justification)
        {
            DataContractMethods.UpdatePmsDayMarkerJustification(pmsDayMarkerId, justification);
        }

        #endregion

        #region WageOptimisationReport
        /// <summary>
        /// Uses the role's organisation like the pickup calls. A null dateEnd is passed through
        /// unchanged.
        /// </summary>
        [OperationContract]
        public List<DCSummary> ListDCForecastSummaryForGM(int siteId, bool useDefinedPeriods, int periodType, DateTime dateStart, DateTime? dateEnd)
        {
            return BudgetMethods.ListDCForecastSummaryForGM(Role.UserOrganisationId.Value, siteId, useDefinedPeriods, periodType, dateStart, dateEnd);
        }
        #endregion

        #region SessionID
        /// <summary>
        /// Returns the ASP.NET session id for a logged-in member and an empty string for anyone
        /// else.
        /// </summary>
        [OperationContract]
        public string SelectSessionId()
        {
            // Membership.GetUser() with no arguments returns the currently authenticated user, or
            // null when the request is anonymous.
            var membershipUser = Membership.GetUser();
            // Anonymous callers get string.Empty and never touch the session. A logged-in caller
            // needs HttpContext.Current and its Session to be available, which depends on ASP.NET
            // compatibility and session state being on.
            var sessionId = membershipUser == null ? string.Empty : HttpContext.Current.Session.SessionID;

            return sessionId;
        }
        #endregion

        #region Energy
        /// <summary>
        /// Returns sales points for an energy selection; the structure level arrives as an int and
        /// is converted before the business call.
        /// </summary>
        [OperationContract]
        public List<DateValueItem> SelectEnergySales(int siteId, DateTime dateStart, DateTime dateEnd, string subCentreIdList, string centreIdList, int structureLevelInt, int utilityTypeInt, string transactionTypeIds)
        {
            // Converts the integer from the client into SiteStructureLevel through the project's
            // generic Enum helper. The wire contract carries the level as a plain int.
            var slevel = Planet.Torvovel.TimeClock.Common.Enum<Planet.Torvovel.TimeClock.Common.Enums.SiteStructureLevel>.Parse(structureLevelInt);

            // ToList forces the business result to be fully evaluated into the List type the
            // contract declares, before WCF serializes it.
            var items = EnergyMethods.SelectEnergySales(siteId, dateStart, dateEnd, subCentreIdList, centreIdList, slevel, transactionTypeIds).ToList();

            return items;
        }
        #endregion

        #region Cap-Ex
        /// <summary>
        /// Pass-through returning the site's structure items for the given site.
        /// </summary>
        [OperationContract]
        public List<SiteStructureItem> SelectEmsSiteStructureItems(int siteId)
        {
            var list = EnergyMethods.SelectEmsSiteStructureItems(siteId);
            return list;
        }
        /// <summary>
        /// Unlike SelectEnergySales, the utility type stays a raw int when passed to the business
        /// layer.
        /// </summary>
        [OperationContract]
        public List<SiteStructureItem> SelectEnergyCentres(int siteId, int utilityTypeInt)
        {
            var items = EnergyMethods.SelectEnergyCentres(siteId, utilityTypeInt);

            return items;
        }
        /// <summary>
        /// Pass-through of the site id.
        /// </summary>
        [OperationContract]
        public List<SiteStructureItem> SelectEmsCentres(int siteId)
        {
            var items = EnergyMethods.SelectEmsCentres(siteId);
            return items;
        }
        #endregion


        #region Materialization
        /// <summary>
        /// Takes no filter at all; the business layer decides the full set returned.
        /// </summary>
        [OperationContract]
        public List<DistributionChannel> SelectDistributionChannels()
        {
            var list = DataContractMethods.ListDistributionChannel();

            return list;
        }

        /// <summary>
        /// Parameterless like SelectDistributionChannels but calls the rate-code variant.
        /// </summary>
        [OperationContract]
        public List<DistributionChannel> SelectDistributionChannelsByRateCode()
        {
            var list = DataContractMethods.ListDistributionChannelByRateCode();

            return list;
        }

        /// <summary>
        /// Organisation and site are nullable and come from the client here, not from Role. Both
        /// flags are passed on unchanged.
        /// </summary>
        [OperationContract]
        public List<RosterCentreServiceEntity> SelectDistributionChannelsBySite(int? orgId, int? siteId, bool showLegacy, bool showBalance)
        {
            var list = OrganisationMethods.ListDistributionChannel(orgId, siteId, showLegacy, showBalance);

            return list;
        }

        /// <summary>
        /// Nullable filters are passed on as null when the client omits them. reportTypeId and
        /// historisYears go through as plain ints.
        /// </summary>
        [OperationContract]
        public List<Materialisation> SelectMaterialisation(int? siteId, DateTime dateStart, DateTime dateEnd, int? distributionChannelId, int? agentId, int? companyId,
            int reportTypeId, int historisYears)
        {
            var list = DataContractMethods.SelectMaterialisation(siteId, dateStart, dateEnd, distributionChannelId, agentId, companyId, reportTypeId, historisYears);

            return list;
        }
        /// <summary>
        /// Ungrouped variant: takes only site and date range.
        /// </summary>
        [OperationContract]
        public List<MaterialisationUngrouped> SelectMaterialisationUngrouped(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            var list = DataContractMethods.SelectMaterialisationUngrouped(siteId, dateStart, dateEnd);

            return list;
        }
        #endregion

        #region Market
        /// <summary>
        /// distributionChannelId is required here, unlike the nullable channel filter in
        /// SelectMaterialisation.
        /// </summary>
        [OperationContract]
        public List<Market> SelectMarket(int? siteId, DateTime dateStart, DateTime dateEnd, int distributionChannelId, string salesPersonDisplayName,
             int historisYears)
        {
            var list = DataContractMethods.SelectMarket(siteId, dateStart, dateEnd, distributionChannelId, salesPersonDisplayName, historisYears);

            return list;
        }
        /// <summary>
        /// Parameterless pass-through.
        /// </summary>
        [OperationContract]
        public List<DepartmentGroup> ListDepartmentGroup()
        {
            return OrganisationMethods.ListDepartmentGroup();
        }

        #endregion

        #region RosterVariance
        /// <summary>
        /// The client supplies userId and componentId itself. departmentIds is a single string
        /// whose format is interpreted by BudgetMethods.
        /// </summary>
        [OperationContract]
        public List<SalesVariance> SelectSalesVarianceRoster(Guid userId, int componentId, int siteId, string departmentIds, DateTime dateStart, DateTime dateEnd, decimal minValue)
        {
            var list = BudgetMethods.ListSalesVarianceRoster(userId, componentId, siteId, departmentIds, dateStart, dateEnd, minValue);
            return list;
        }
        #endregion

        #region DCForecast
        /// <summary>
        /// periodType is a string here, while the pickup and summary operations take it as an int.
        /// </summary>
        [OperationContract]
        public List<DCForecastGM> ListDCForecastForGM(int siteId, int? rosterCentreId, DateTime dateStart, string periodType, bool loadSaleEntries)
        {
            return BudgetMethods.ListDCForecastForGM(siteId, rosterCentreId, dateStart, periodType, loadSaleEntries);
        }

        /// <summary>
        /// Every structure-level filter below site is nullable, so the client can stop at any level
        /// by sending nulls for the rest.
        /// </summary>
        [OperationContract]
        public List<DCForecastRC> ListDCForecastInfo(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, int? microCentreId, DateTime dateStart, string periodType)
        {
            return BudgetMethods.ListDCForecastInfo(organisationId, siteId, rosterCentreId, centreId, subcentreId, microCentreId, dateStart, periodType);
        }
        /// <summary>
        /// Same parameter set as ListDCForecastInfo, returning the extra-info rows instead.
        /// </summary>
        [OperationContract]
        public List<DCExtraInfoRC> ListDCExtraInfo(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, int? microCentreId, DateTime dateStart, string periodType)
        {
            return BudgetMethods.ListDCExtraInfo(organisationId, siteId, rosterCentreId, centreId, subcentreId, microCentreId, dateStart, periodType);
        }
        /// <summary>
        /// The saving user is taken from Role.CurrentUser, not from the client.
        /// </summary>
        [OperationContract]
        public void SaveDCForecastForGM(List<DCForecastGM> saveList)
        {
            BudgetMethods.SaveDCForecastForGM(saveList, Role.CurrentUser);
        }
        #endregion

        #region DCForecastCnSC
        /// <summary>
        /// Optional roster centre, centre and sub-centre filters are passed on as sent.
        /// </summary>
        [OperationContract]
        public List<DCForecastSale> ListDCForecastForSale(int siteId, int? rosterCentreId, int? centreId, int? subCentreId, DateTime dateStart, string periodType)
        {
            return BudgetMethods.ListDCForecastForSale(siteId, rosterCentreId, centreId, subCentreId, dateStart, periodType);
        }

        /// <summary>
        /// Saves the list for the given site under Role.CurrentUser.
        /// </summary>
        [OperationContract]
        public void SaveDCForecastCnSC(int siteId, List<DCForecastSale> saveList)
        {
            BudgetMethods.SaveDCForecastCnSC(siteId, saveList, Role.CurrentUser);
        }
        #endregion

        #region RosterCentre
        /// <summary>
        /// Parameterless pass-through.
        /// </summary>
        [OperationContract]
        public List<CompanyDivisionItem> ListCompanyDivision()
        {
            return BudgetMethods.ListCompanyDivision();
        }

        /// <summary>
        /// Organisation is forced to the current user's; site and department are optional filters.
        /// </summary>
        [OperationContract]
        public List<RosterCentreServiceEntity> ListRosterCentre(int? siteId, int? departmentId)
        {
            // Read into a local first; .Value throws if the user has no organisation.
            int orgId = Role.UserOrganisationId.Value;
            return OrganisationMethods.ListRosterCentre(orgId, siteId, departmentId);
        }

        /// <summary>
        /// Builds a flat list of roster centres across the site's departments, shaped as service
        /// entities for the client.
        /// </summary>
        [OperationContract]
        public List<RosterCentreServiceEntity> ListRosterCentreGuestFeedback(int siteId)
        {
            // Department lookup filtered by site with fixed remaining arguments, including a fixed
            // trailing value. Other filters are left null or false.
            var departments = DepartmentMethods.ListDepartmentWithBudgetType(null, siteId, null, false, null, null, 6);
            // Collected in department order, then in each department's roster centre order. A site
            // with no matching departments gives an empty list.
            var returnList = new List<RosterCentreServiceEntity>();

            foreach (var department in departments)
            {
                // Called once per department, so the number of business calls grows with the
                // department count.
                var rosterCentreList =  OrganisationMethods.ListRosterCentreByDepartment(department.DepartmentId, false);

                foreach (var rosterCentre in rosterCentreList)
                {
                    // Only four fields are copied onto each entity; anything else the entity has
                    // is left at its default.
                    var item = new RosterCentreServiceEntity();
                    // RecordId is nullable; .Value throws InvalidOperationException if a roster
                    // centre has no id.
                    item.RosterCentreId = Convert.ToInt32(rosterCentre.RecordId.Value);
                    item.DepartmentId = rosterCentre.DepartmentId;
                    item.Name = rosterCentre.Name;
                    item.DisplayIndex = rosterCentre.DisplayIndex;

                    returnList.Add(item); 
                }
            }

            // The result holds one entity for every roster centre found, with no de-duplication.
            return returnList;
        }

        /// <summary>
        /// Same organisation rule as ListRosterCentre, calling the payroll-filtered variant.
        /// </summary>
        [OperationContract]
        public List<RosterCentreServiceEntity> ListRosterCentreHasPayroll(int? siteId, int? departmentId)
        {
            // Throws when the current user has no organisation.
            int orgId = Role.UserOrganisationId.Value;
            return OrganisationMethods.ListRosterCentreHasPayroll(orgId, siteId, departmentId);
        }
        #endregion

        #region DistributionChannelByRosterCentre
        /// <summary>
        /// Pass-through keyed by roster centre id.
        /// </summary>
        [OperationContract]
        public List<DistributionChannelDataItem> ListDCCentreByRosterCentreId(int rosterCentreId)
        {
            return BudgetMethods.ListDCCentreByRosterCentreId(rosterCentreId);
        }
        #endregion

        #region DistributionChannelBySubCentre
        /// <summary>
        /// Pass-through keyed by centre id.
        /// </summary>
        [OperationContract]
        public List<DistributionChannelDataItem> ListDCSubCentreByCentreId(int centreId)
        {
            return BudgetMethods.ListDCSubCentreByCentreId(centreId);
        }
        #endregion

        #region Productivity
        /// <summary>
        /// userId and componentId come from the client and go straight to RosterMethods.
        /// </summary>
        [OperationContract]
        public List<ProductivityReport> ListProductivityReport(Guid userId, int componentId, int siteId, string centreIds, DateTime startDate, DateTime endDate)
        {
            return RosterMethods.ListProductivityReport(userId, componentId, siteId, centreIds, startDate, endDate);
        }
        #endregion

        #region WageOptimisation
        /// <summary>
        /// The organisation comes from the client here. The id lists are strings, and the four
        /// flags shape totals and grouping in RosterMethods.
        /// </summary>
        [OperationContract]
        public List<WageOptimisationReport> ListWageOptimisationReport(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds,
            DateTime dateWeekStarting1, DateTime dateWeekEnding2, bool? isActuals, bool averageTotals, bool ungroupCentres, bool isTotal)
        {
            return RosterMethods.ListWageOptimisationReport(userId, componentId, organisationId, siteId, departmentIds, rosterCentreIds, centreIds,
                dateWeekStarting1, dateWeekEnding2, isActuals, averageTotals, ungroupCentres, isTotal);
        }

        /// <summary>
        /// Second report variant: grouping is chosen by the wageOpGroupType int instead of the
        /// ungroup and total flags.
        /// </summary>
        [OperationContract]
        public List<WageOptimisationReport> ListWageOptimisationReport2(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds,
            DateTime dateWeekStarting1, DateTime dateWeekEnding2, bool? isActuals, bool weeklyAverageTotals, int wageOpGroupType)
        {
            return RosterMethods.ListWageOptimisationReport2(userId, componentId, organisationId, siteId, departmentIds, rosterCentreIds, centreIds,
                dateWeekStarting1, dateWeekEnding2, isActuals, weeklyAverageTotals, wageOpGroupType);
        }

        /// <summary>
        /// Saved through the generic Business.General.SaveRecord, with no user argument from this
        /// wrapper.
        /// </summary>
        [OperationContract]
        public void SaveWageOptimisation(WageOpJustification saveItem)
        {
            Business.General.SaveRecord(saveItem);
        }
        #endregion

        #region GuestFeedback
        /// <summary>
        /// Optional sub-centre filter; roster centre and centre ids arrive as strings.
        /// </summary>
        [OperationContract]
        public List<GuestFeedback> ListGuestFeedback(Guid userId, int componentId, int siteId, string rosterCentreIds, string centreIds, int? subCentreId, DateTime startDate, DateTime endDate)
        {
            return GuestMethods.ListGuestFeedback(userId, componentId, siteId, rosterCentreIds, centreIds, subCentreId, startDate, endDate);
        }

        #endregion

        #region DistributionChannel

        /// <summary>
        /// Parameterless lookup list.
        /// </summary>
        [OperationContract]
        public List<LookupItem> SelectDistributionChannelCompanyOrAgent()
        {
            return DataContractMethods.SelectDistributionChannelCompanyOrAgent();
        }
        #endregion

        #region Budget
        /// <summary>
        /// Organisation from Role; dateFrom and dateEnd are optional, dateStart is required.
        /// </summary>
        [OperationContract]
        public List<DCSummary> ListDCRevenueSummary(int siteId, bool useDefinedPeriods, int periodType, DateTime? dateFrom, DateTime dateStart, DateTime? dateEnd, int? rosterCentreId)
        {
            return DataContractMethods.ListDCRevenueSummary(Role.UserOrganisationId.Value, siteId, useDefinedPeriods, periodType, dateFrom, dateStart, dateEnd, rosterCentreId);
        }

        /// <summary>
        /// Same parameters as ListDCRevenueSummary except for the roster centre filter.
        /// </summary>
        [OperationContract]
        public List<DCForecastActual> ListDCForecastActual(int siteId, bool useDefinedPeriods, int periodType, DateTime? dateFrom, DateTime dateStart, DateTime? dateEnd)
        {
            return DataContractMethods.ListDCForecastActual(Role.UserOrganisationId.Value, siteId, useDefinedPeriods, periodType, dateFrom, dateStart, dateEnd);
        }

        /// <summary>
        /// Writes an uploaded image into the app's Images/Temp folder as "&lt;fileName&gt;.bmp".
        /// Names that resolve outside that folder are rejected before any bytes are decoded.
        /// </summary>
        [OperationContract]
        public void SaveImageFile(byte[] streamByte, string fileName)
        {
            // MapPath turns the virtual folder into a physical path, and GetFullPath normalises it
            // so the prefix test below compares like with like.
            var tempFolder = Path.GetFullPath(System.Web.HttpContext.Current.Server.MapPath("~/Images/Temp/"));
            // The trailing separator makes the prefix test match only entries inside the folder.
            // Without it, "...\Temp2\x.bmp" would still start with "...\Temp".
            if (!tempFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                tempFolder += Path.DirectorySeparatorChar;

            // The client's name gets ".bmp" appended and is then normalised, so segments like ".."
            // are resolved before the check.
            var filePath = Path.GetFullPath(Path.Combine(tempFolder, fileName + ".bmp"));
            // Example: fileName "a" gives "...\Images\Temp\a.bmp", which passes; "..\a" gives
            // "...\Images\a.bmp", which fails and throws ArgumentException naming fileName. The
            // comparison ignores case.
            if (!filePath.StartsWith(tempFolder, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid file name.", "fileName");

            // The stream wraps the received byte array in memory; nothing is read from disk.
            MemoryStream stream = new MemoryStream(streamByte);
            // The Bitmap constructor throws ArgumentException if the bytes are not a readable
            // image. A bitmap built from a stream needs that stream open until it is saved, which
            // is why Close comes after Save.
            Image image = new Bitmap(stream);
            // An existing file with the same name in the folder is replaced.
            image.Save(filePath);
            stream.Close();
        }

        #endregion

        #region LoadingCategories
        /// <summary>
        /// The organisation comes from the client for this list.
        /// </summary>
        [OperationContract]
        public List<LoadingCategoryServiceEntity> ListLoadingCategoryServiceEntity(int organisationId)
        {
            return OrganisationMethods.ListLoadingCategoryServiceEntity(organisationId);
        }

        /// <summary>
        /// Saved under Role.CurrentUser.
        /// </summary>
        [OperationContract]
        public void SaveLoadingCategories(List<LoadingCategoryServiceEntity> saveList)
        {
            OrganisationMethods.SaveLoadingCategory(saveList, Role.CurrentUser);
        }
        #endregion
        #region PublicHolidays
        /// <summary>
        /// The organisation comes from the client.
        /// </summary>
        [OperationContract]
        public List<PublicHolidayServiceEntity> ListPublicHolidayServiceEntity(int organisationId)
        {
            return OrganisationMethods.ListPublicHolidayServiceEntity(organisationId);
        }

        /// <summary>
        /// Saved under Role.CurrentUser.
        /// </summary>
        [OperationContract]
        public void SavePublicHoliday(List<PublicHolidayServiceEntity> saveList)
        {
            OrganisationMethods.SavePublicHoliday(saveList, Role.CurrentUser);
        }
        #endregion
        #region ShiftLoadings
        /// <summary>
        /// Passes a fixed "/" argument to ListUserRole; the client sends no filter.
        /// </summary>
        [OperationContract]
        public List<UserRole> ListRoles()
        {
            return EmployeeMethods.ListUserRole("/");
        }

        /// <summary>
        /// The showLegacy flag is passed on unchanged.
        /// </summary>
        [OperationContract]
        public List<ShiftServiceEntity> ListShiftServiceEntity(int organisationId, bool showLegacy)
        {
            return OrganisationMethods.ListShiftServiceEntity(organisationId, showLegacy);
        }

        /// <summary>
        /// Saved under Role.CurrentUser.
        /// </summary>
        [OperationContract]
        public void SaveShiftLoading(List<ShiftServiceEntity> shiftList)
        {
            OrganisationMethods.SaveShiftLoading(shiftList, Role.CurrentUser);
        }

        /// <summary>
        /// Runs a batch update through a new LoadingMethods instance and returns the count that
        /// method reports. The user name comes from the client.
        /// </summary>
        [OperationContract]
        public int UpdateLoadingBatch(int siteId, List<int> departmentIdList, DateTime startDate, DateTime endDate, bool useLatestEmployeeRate, bool updateRoster, bool updateTimecard, string currentUser)
        {
            // A fresh instance per call, so nothing carries over between requests in this service.
            var loadingMethods = new LoadingMethods();
            int count = loadingMethods.UpdateLoadingBatch(siteId, departmentIdList, startDate, endDate, useLatestEmployeeRate, updateRoster, updateTimecard, currentUser);
            
            return count;
        }
        /// <summary>
        /// Static delete keyed only by shift id.
        /// </summary>
        [OperationContract]
        public void DeleteShift(int shiftId)
        {
            LoadingMethods.DeleteShift(shiftId);
        }
        #endregion
        #region SitePublicHolidays
        /// <summary>
        /// Static LoadingMethods call keyed by site.
        /// </summary>
        [OperationContract]
        public List<SitePublicHolidayServiceEntity> ListSitePublicHolidayServiceEntity(int siteId)
        {
            return LoadingMethods.ListSitePublicHolidayServiceEntity(siteId);
        }

        /// <summary>
        /// Saved under Role.CurrentUser.
        /// </summary>
        [OperationContract]
        public void SaveSitePublicHolidayServiceEntity(SitePublicHolidayServiceEntity saveItem)
        {
            LoadingMethods.SaveSitePublicHolidayServiceEntity(saveItem, Role.CurrentUser);
        }

        /// <summary>
        /// The whole entity is sent for deletion, not just its id.
        /// </summary>
        [OperationContract]
        public void DeleteSitePublicHolidayServiceEntity(SitePublicHolidayServiceEntity deleteItem)
        {
            LoadingMethods.DeleteSitePublicHolidayServiceEntity(deleteItem);
        }
        #endregion

        #region ContactInformation
        /// <summary>
        /// Saved through the generic Business.General.SaveRecord, like SaveWageOptimisation.
        /// </summary>
        [OperationContract]
        public void SaveContactInformation(ContactInformation contactInfo)
        {
            Business.General.SaveRecord(contactInfo);
        }
        #endregion
        #region UpdateLoadings
        /// <summary>
        /// Recalculates loadings for one time entry and its shifts; the flag chooses whether the
        /// latest employee rate is used.
        /// </summary>
        [OperationContract]
        public void UpdateLoadingsForTimecard(TimeEntry timeEntry, List<TimeEntryShift> timeEntryShifts, bool useLatestEmployeeRate)
        {
            // Instance method, so a new LoadingMethods is created for each call.
            var loadingMethods = new LoadingMethods();
            loadingMethods.UpdateLoadings(timeEntry, timeEntryShifts, useLatestEmployeeRate);
        }
        #endregion


        #region Invoice
        /// <summary>
        /// Every filter is nullable; null values are passed on as null.
        /// </summary>
        [OperationContract]
        public List<InvoiceDetail> ListInvoiceDetail(int? invoiceId, int? siteId, int? customerId, int? centreId, DateTime? date, DateTime? dateWeekEnding, bool? isCredited)
        {
            return ProductivityMethods.ListInvoiceDetail(invoiceId, siteId, customerId, centreId, date, dateWeekEnding, isCredited);
        }

        /// <summary>
        /// Centre is optional; site, week ending and the actual flag are required.
        /// </summary>
        [OperationContract]
        public List<WageOptimisation> ListWageOptimisation(int? centreId, int siteId, DateTime dateWeekEnding, bool isActual)
        {
            return RosterMethods.ListWageOptimisation(centreId, siteId, dateWeekEnding, isActual);
        }
        /// <summary>
        /// Rows arrive as an untyped object array and are interpreted by RosterMethods. The
        /// returned string comes straight from that method.
        /// </summary>
        [OperationContract]
        public string SaveAllWageOptimisation(int siteId, int centreId, DateTime dateWeekEnding, object[] wageOptimasationRows, string createdBy)
        {
            return RosterMethods.SaveAllWageOptimisation(siteId, centreId, dateWeekEnding, wageOptimasationRows, createdBy);
        }

        /// <summary>
        /// Returns whatever the lock check in General reports for the given table name.
        /// </summary>
        [OperationContract]
        public bool IsTableLocked(string tableName)
        {
            return General.IsTableLocked(tableName);
        }

        /// <summary>
        /// Returns an existing invoice unchanged when invoiceId finds one. Otherwise it creates an
        /// invoice and, for each centre, locks productivity for invoiceDate and adds one detail
        /// line per service with a positive quantity on that date.
        /// </summary>
        [OperationContract]
        public Invoice SaveInvoice(DateTime invoiceDate, string currentUser, int? invoiceId, int organisationId, int siteId, int customerId, List<int> centreIds, DateTime? dateWeekEnding)
        {
            Invoice invoice = null;

            // Looks up by id with the other filters null and the last flag false. FirstOrDefault
            // yields null when nothing matches, so an id that matches nothing drops into the
            // create branch below.
            if (invoiceId != null)
                invoice = (from i in ProductivityMethods.ListInvoice(invoiceId, null, null, null, null, null, false) select i).FirstOrDefault();

            // Only this branch writes anything. An invoice that was found is returned without
            // touching locks or details.
            if (invoice == null)
            {
                //New Invoice

                invoice = new Invoice()
                {
                    OrganisationId = organisationId,
                    SiteId = siteId,
                    CustomerId = customerId,
                    DateOfInvoice = DateTime.Now,
                    DateOfExport = null,
                    IsCredited = false,
                    IsPrinted = false
                };

                // Saved before the loop because each detail line reads invoice.RecordId. Moving
                // this save later would give the details the id of an unsaved invoice.
                ProductivityMethods.SaveInvoice(invoice, currentUser);

                // Each centre is handled on its own, in list order. Its lock and its details are
                // saved one by one, not as one unit.
                foreach (int centreId in centreIds)
                {
                    // The lock query is filtered by site, centre, customer and week ending; the
                    // day itself is picked in memory on the next step.
                    var lockList = ProductivityMethods.ListProductivityLock(null, siteId, centreId, customerId, dateWeekEnding);

                    ProductivityLock pLock = null;

                    // When the lock query returns null, no lock is saved for this centre, but the
                    // service details below are still created.
                    if (lockList != null)
                    {
                        // Matches on exact DateTime equality, so a lock whose Date differs from
                        // invoiceDate in its time part is not found and a new one is made.
                        pLock = (from l in lockList where l.Date == invoiceDate select l).FirstOrDefault();

                        if (pLock == null)
                        {
                            // A new lock carries site, centre, customer and invoiceDate; the
                            // locked flag is set just after, for found and new locks alike.
                            pLock = new ProductivityLock()
                            {
                                SiteId = siteId,
                                CentreId = centreId,
                                CustomerId = customerId,
                                Date = invoiceDate
                            };
                        }

                        pLock.IsLocked = true;
                        
                        // Saved once per centre, under the user name supplied by the client.
                        ProductivityMethods.SaveProductivityLock(pLock, currentUser);
                    }                    

                    //Get services
                    List<ServiceWeek> serviceList = CustomerMethods.ListServiceWeek(organisationId, customerId, null, false, null, siteId, null, centreId, null, dateWeekEnding, true);

                    
                    // Each service row holds one productivity entry per weekday of the week
                    // ending.
                    foreach (ServiceWeek service in serviceList)
                    {
                        // Stays null when no weekday's date equals invoiceDate, and then that
                        // service adds no line.
                        Productivity productivity = null;

                          // The seven checks are not exclusive: if several days matched, the later
                          // check would win. Example: invoiceDate is the Wednesday of that week,
                          // so productivity ends up as service.Wednesday.
                          if (service.Sunday.Date == invoiceDate)
                             productivity = service.Sunday;

                          if (service.Monday.Date == invoiceDate)
                              productivity = service.Monday;

                          if (service.Tuesday.Date == invoiceDate)
                              productivity = service.Tuesday;

                          if (service.Wednesday.Date == invoiceDate)
                              productivity = service.Wednesday;

                          if (service.Thursday.Date == invoiceDate)
                              productivity = service.Thursday;

                          if (service.Friday.Date == invoiceDate)
                              productivity = service.Friday;

                          if (service.Saturday.Date == invoiceDate)
                              productivity = service.Saturday;

                        // Zero or negative quantities add no line. Example: Wednesday quantity 4
                        // with service rate 12.5 gives a detail with Quantity 4, Rate 12.5 and
                        // that Wednesday's date.
                        if (productivity != null && productivity.Quantity > 0)
                        {

                            // The centre and date come from the day's productivity, while the rate
                            // and service id come from the service row. The invoice id is
                            // converted from invoice.RecordId with Utilities.ToInt.
                            InvoiceDetail invoiceDetail = new InvoiceDetail() { CentreId = productivity.CentreId,
                                                                                Date = productivity.Date,
                                                                                InvoiceId = Utilities.ToInt(invoice.RecordId),
                                                                                Quantity = productivity.Quantity,
                                                                                Rate = service.Rate,
                                                                                ServiceId = (int)service.RecordId
                            };

                            // Each detail is saved as soon as it is built, under the
                            // client-supplied user.
                            ProductivityMethods.SaveInvoiceDetail(invoiceDetail, currentUser);
                        }
                    }
                }
            }

            // Either the invoice that was found or the newly created one.
            return invoice;
        }

        /// <summary>
        /// Passes the site id and the financial parameters object to the site import routine.
        /// </summary>
        [OperationContract]
        public void RunSiteImport(int siteId, CompleteFinancialsParams cfParams)
        {
            SiteImportPageMethods.RunSiteImport(siteId, cfParams);
        }
        #endregion

        /// <summary>
        /// Runs the financial completion through SiteImportPageMethods; CompleteFinancials further
        /// down calls RevenueMethods instead.
        /// </summary>
        [OperationContract]
        public void RunCompleteFinancials(CompleteFinancialsParams cfParams)
        {
            SiteImportPageMethods.RunCompleteFinancials(cfParams);
        }

        #region Roster Centre
        /// <summary>
        /// keepSaleData and keepForecastData are passed as ints, not bools. The returned
        /// KPIRedundant list comes straight from DepartmentMethods.
        /// </summary>
        [OperationContract]
        public List<KPIRedundant> MergeCentres(int sourceCentreID, int destinationCentreID, int keepSaleData, int keepForecastData, bool useDestinationWageOptimisation)
        {
            return DepartmentMethods.MergeCentres(sourceCentreID, destinationCentreID, keepSaleData, keepForecastData, useDestinationWageOptimisation);
        }
        /// <summary>
        /// displayIndex gives the moved centre's position under the destination roster centre.
        /// </summary>
        [OperationContract]
        public void MoveCentre(int sourceCentreID, int destinationRosterCentreID, int displayIndex)
        {
            DepartmentMethods.MoveCentre(sourceCentreID, destinationRosterCentreID, displayIndex);
        }
        /// <summary>
        /// Merges one roster centre into another; the flag chooses whose wage optimisation is used.
        /// </summary>
        [OperationContract]
        public void MergeRosterCentres(int sourceRosterCentreID, int destinationRosterCentreID, bool useDestinationWageOptimisation)
        {
            DepartmentMethods.MergeRosterCentres(sourceRosterCentreID, destinationRosterCentreID, useDestinationWageOptimisation);
        }
        /// <summary>
        /// Moves a roster centre under another department at the given display index.
        /// </summary>
        [OperationContract]
        public void MoveRosterCentre(int sourceRosterCentreID, int destinationDepartmentID, int displayIndex)
        {
            DepartmentMethods.MoveRosterCentre(sourceRosterCentreID, destinationDepartmentID, displayIndex);
        }
        /// <summary>
        /// Same pattern as MoveCentre, one level down.
        /// </summary>
        [OperationContract]
        public void MoveSubCentre(int sourceSubCentreID, int destinationCentreID, int displayIndex)
        {
            DepartmentMethods.MoveSubCentre(sourceSubCentreID, destinationCentreID, displayIndex);
        }
        #endregion

        #region Budget

        #region Financial
        /// <summary>
        /// Both filters are nullable and passed on unchanged.
        /// </summary>
        [OperationContract]
        public List<FinancialPeriod> ListFinancialPeriod(int? organisationId, int? financialPeriod)
        {
            return OrganisationMethods.ListFinancialPeriod(organisationId, financialPeriod);
        }

        /// <summary>
        /// The organisation and financial period are sent alongside the list rather than read from
        /// Role.
        /// </summary>
        [OperationContract]
        public void SaveFinancialPeriods(List<FinancialPeriod> saveList, int organisationId, int financialPeriod)
        {
            OrganisationMethods.SaveFinancialPeriods(saveList, organisationId, financialPeriod);
        }
        #endregion

        #region SalesTotal
        /// <summary>
        /// Saves a single record; the business call takes no user argument.
        /// </summary>
        [OperationContract]
        public void SaveSalesTotal(NamedSale record)
        {
            RevenueMethods.SaveSalesTotal(record);
        }

        /// <summary>
        /// includedCentreTypes is a list of ints; the other flags narrow which centres and
        /// sub-centres RevenueMethods returns.
        /// </summary>
        [OperationContract]
        public List<NamedSale> ListSalesTotals(int siteId, int rosterCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd, bool showCentreWithKPI, bool showSubCentreWithKPI, bool getFinancials, 
                                                        bool onlyAccommodation, List<int> includedCentreTypes)
        {
            return RevenueMethods.ListSalesTotals(siteId, rosterCentreId, dateOfSaleStart, dateOfSaleEnd, showCentreWithKPI, showSubCentreWithKPI, getFinancials, onlyAccommodation, includedCentreTypes);
        }

        /// <summary>
        /// List version of SaveSalesTotal, without a user argument.
        /// </summary>
        [OperationContract]
        public void SaveSalesTotals(List<NamedSale> saleTotals)
        {
            RevenueMethods.SaveSalesTotalList(saleTotals);
        }

        /// <summary>
        /// Returns a double total as computed by RevenueMethods for the site and range.
        /// </summary>
        [OperationContract]
        public double GetSiteSales(int siteId, DateTime dateStart, DateTime dateEnd, bool centreLevelOnly, int budgetTypeId)
        {
            return RevenueMethods.GetSiteSales(siteId, dateStart, dateEnd, centreLevelOnly, budgetTypeId);
        }
        #endregion

        #region Forecast
        /// <summary>
        /// Takes centre type group ids, where ListSalesTotals takes centre type ids.
        /// </summary>
        [OperationContract]
        public List<NamedSale> ListForecastsAndPrevYearSalesTotals(int siteId, int rosterCentreId, DateTime dateOfForecastStart, DateTime dateOfForecastEnd, bool showCentreWithKPI, bool showSubCentreWithKPI, bool onlyAccommodation, List<int> includedCentreTypeGroups)
        {
            return RevenueMethods.ListForecastsAndPrevYearSalesTotals(siteId, rosterCentreId, dateOfForecastStart, dateOfForecastEnd, showCentreWithKPI, showSubCentreWithKPI, onlyAccommodation, includedCentreTypeGroups);
        }

        /// <summary>
        /// Saves forecast totals with no user argument.
        /// </summary>
        [OperationContract]
        public void SaveForecastsTotalList(List<NamedSale> savedList)
        {
            RevenueMethods.SaveForecastsTotalList(savedList);
        }
        #endregion

        #region Importing
        /// <summary>
        /// importPercent is a double passed through; the returned int is whatever RevenueMethods
        /// reports.
        /// </summary>
        [OperationContract]
        public int ImportForecastLastYear(int siteId, List<int> rosterCentreIdList, DateTime currentDateStart, DateTime currentDateEnd, double importPercent)
        {
            return RevenueMethods.ImportForecastLastYear(siteId, rosterCentreIdList, currentDateStart, currentDateEnd, importPercent);
        }
        #endregion

        #region Budget
        /// <summary>
        /// The KPI data type arrives as the enum KPIDataType.Values, not as an int.
        /// </summary>
        [OperationContract]
        public int CountKpis(int siteId, KPIDataType.Values kpiDataType)
        {
            return RevenueMethods.CountKpis(siteId, kpiDataType);
        }

        /// <summary>
        /// Copies at site level under the caller-supplied user name.
        /// </summary>
        [OperationContract]
        public void CopyForecastKpisToEstimates(int siteId, string currentUser)
        {
            BudgetMethods.CopyForecastKpisToEstimates(siteId, currentUser);
        }
        /// <summary>
        /// Opposite direction to CopyForecastKpisToEstimates, with the same arguments.
        /// </summary>
        [OperationContract]
        public void CopyEstimatesKpisToForecast(int siteId, string currentUser)
        {
            BudgetMethods.CopyEstimatesKpisToForecast(siteId, currentUser);
        }
        /// <summary>
        /// centreIds is one string that RevenueMethods interprets.
        /// </summary>
        [OperationContract]
        public void CopyForecastKpisToWageOp(int siteId, string centreIds, string currentUser)
        {
            RevenueMethods.CopyForecastKpisToWageOp(siteId, centreIds, currentUser);
        }
        /// <summary>
        /// Reports whether estimate data exists in the range; the copy operations here do not call
        /// it themselves.
        /// </summary>
        [OperationContract]
        public bool CheckEstimateDataExists(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return RevenueMethods.CheckEstimateDataExists(siteId, dateStart, dateEnd);
        }

        /// <summary>
        /// Range-limited copy from forecasts to estimates, under the client-supplied user.
        /// </summary>
        [OperationContract]
        public void CopyForecastsToEstimates(int siteId, DateTime dateStart, DateTime dateEnd, string currentUser)
        {
            RevenueMethods.CopyForecastsToEstimates(siteId, dateStart, dateEnd, currentUser);
        }

        /// <summary>
        /// budgetVersion is a byte. When the flag is set, the parameters object is used by
        /// BudgetMethods for the financial completion step.
        /// </summary>
        [OperationContract]
        public void LockKpis(int siteId, int budgetId, byte budgetVersion, string currentUser, bool runCompleteFinancials, CompleteFinancialsParams cfParams)
        {
            BudgetMethods.LockKpis(siteId, budgetId, budgetVersion, currentUser, runCompleteFinancials, cfParams);
        }

        /// <summary>
        /// Same parameter shape as LockKpis, calling RestoreBudget.
        /// </summary>
        [OperationContract]
        public void RestoreBudget(int siteId, int budgetId, byte budgetVersion, string currentUser, bool runCompleteFinancials, CompleteFinancialsParams cfParams)
        {
            BudgetMethods.RestoreBudget(siteId, budgetId, budgetVersion, currentUser, runCompleteFinancials, cfParams);
        }
    
        /// <summary>
        /// Calls RevenueMethods directly, unlike RunCompleteFinancials above.
        /// </summary>
        [OperationContract]
        public void CompleteFinancials(CompleteFinancialsParams cfParams)
        {
            RevenueMethods.CompleteFinancials(cfParams);
        }

        /// <summary>
        /// Creates a budget for the site and range, with the same optional financial completion as
        /// LockKpis.
        /// </summary>
        [OperationContract]
        public void InsertNewBudget(int siteId, string budgetName, DateTime dateStart, DateTime dateEnd, string currentUser, bool runCompleteFinancials, CompleteFinancialsParams cfParams)
        {
            BudgetMethods.InsertNewBudget(siteId, budgetName, dateStart, dateEnd, currentUser, runCompleteFinancials, cfParams);
        }
        #endregion

        #endregion

        #region KPI
        /// <summary>
        /// Parameterless list.
        /// </summary>
        [OperationContract]
        public List<KPIDataType> ListKPIDataType()
        {
            return RevenueMethods.ListKPIDataType();
        }

        /// <summary>
        /// A null filter is passed on as null.
        /// </summary>
        [OperationContract]
        public List<KPIType> ListKPIType(bool? applicableToWageOp)
        {
            return RevenueMethods.ListKPIType(applicableToWageOp);
        }

        /// <summary>
        /// All filters travel inside the criteria object.
        /// </summary>
        [OperationContract]
        public List<KpiView> ListKpiView(KpiViewCriteria criteria)
        {
            return RevenueMethods.ListKpiView(criteria);
        }

        /// <summary>
        /// Either KPI id may be null.
        /// </summary>
        [OperationContract]
        public SiteStructure GetKpiTargetSiteStructure(int? centreKpiId, int? subCentreKpiId)
        {
            return SiteMethods.GetKpiTargetSiteStructure(centreKpiId, subCentreKpiId);
        }

        /// <summary>
        /// Fetch by record id.
        /// </summary>
        [OperationContract]
        public CentreKPI GetCentreKPI(int recordId)
        {
            return RevenueMethods.GetCentreKPI(recordId);
        }

        /// <summary>
        /// Fetch by record id.
        /// </summary>
        [OperationContract]
        public SubCentreKPI GetSubCentreKPI(int recordId)
        {
            return RevenueMethods.GetSubCentreKPI(recordId);
        }

        /// <summary>
        /// Returns the string produced by RevenueMethods for the saved list.
        /// </summary>
        [OperationContract]
        public string SaveSubCentreKPI(List<SubCentreKPI> subCentreKPIs)
        {
            return RevenueMethods.SaveSubCentreKPI(subCentreKPIs);
        }

        /// <summary>
        /// Centre-level counterpart of SaveSubCentreKPI.
        /// </summary>
        [OperationContract]
        public string SaveCentreKPI(List<CentreKPI> centreKPIs)
        {
            return RevenueMethods.SaveCentreKPI(centreKPIs);
        }

        /// <summary>
        /// The whole view row is sent; RevenueMethods decides which record it refers to.
        /// </summary>
        [OperationContract]
        public void DeleteKpiRecord(KpiView kpiView)
        {
            RevenueMethods.DeleteKpiRecord(kpiView);
        }
        #endregion

        #region RoomRate
        /// <summary>
        /// Single rate for one site and date.
        /// </summary>
        [OperationContract]
        public RoomRate GetRoomRate(int siteId, DateTime date)
        {
            return RevenueMethods.GetRoomRate(siteId, date);
        }
        /// <summary>
        /// Saved without a user argument.
        /// </summary>
        [OperationContract]
        public void SaveRoomRate(RoomRate roomRate)
        {
            RevenueMethods.SaveRoomRate(roomRate);
        }
        /// <summary>
        /// Both dates are optional.
        /// </summary>
        [OperationContract]
        public List<RoomRate> ListRoomRate(int siteId, DateTime? dateStart, DateTime? dateEnd)
        {
            return RevenueMethods.ListRoomRate(siteId, dateStart, dateEnd);
        }
        #endregion
        #region MicroCentrePms
        /// <summary>
        /// Parameterless list.
        /// </summary>
        [OperationContract]
        public List<DistributionChannelDataItem> ListRosterCentrePms()
        {
            return BudgetMethods.ListRosterCentrePms();
        }
        /// <summary>
        /// Note the argument order: Role.CurrentUser comes first here, unlike most save calls.
        /// </summary>
        [OperationContract]
        public void SaveMicroCentrePmsProfiles(List<DistributionChannelDataItem> updatedList)
        {

            BudgetMethods.SaveMicroCentrePmsProfiles(Role.CurrentUser, updatedList);
        }
        #endregion

        #region MicroCentrePmsProfile
        /// <summary>
        /// Saved under Role.CurrentUser; returns nothing.
        /// </summary>
        [OperationContract]
        public void SaveMicroCentrePmsProfile(MicroCentrePmsProfile microCentrePmsProfile)
        {

            BudgetMethods.SaveMicroCentrePmsProfile(microCentrePmsProfile, Role.CurrentUser);
        }

        /// <summary>
        /// Like SaveMicroCentrePmsProfile, but returns the profile that BudgetMethods gives back.
        /// </summary>
        [OperationContract]
        public MicroCentrePmsProfile SaveDCMicroCentrePmsProfile(MicroCentrePmsProfile microCentrePmsProfile)
        {

            return BudgetMethods.SaveDCMicroCentrePmsProfile(microCentrePmsProfile, Role.CurrentUser);
        }
        /// <summary>
        /// Deleted through BudgetMethods.DeleteRecord with the whole entity.
        /// </summary>
        [OperationContract]
        public void DeleteMicroCentrePmsProfile(MicroCentrePmsProfile microCentrePmsProfile)
        {
            BudgetMethods.DeleteRecord(microCentrePmsProfile);
        }
        /// <summary>
        /// All three ids are optional filters.
        /// </summary>
        [OperationContract]
        public List<MicroCentrePmsProfile> ListMicroCentrePmsProfile(int? microCentrePmsProfileId, int? microCentreId, int? pmsId)
        {
            return BudgetMethods.ListMicroCentrePmsProfile(microCentrePmsProfileId, microCentreId, pmsId);
        }
        /// <summary>
        /// Pass-through of site and date range.
        /// </summary>
        [OperationContract]
        public List<RateAvailability> ListRateAvailability(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return RevenueMethods.ListRateAvailability(siteId, dateStart, dateEnd);
        }
        #endregion

        #region Forecast Last Year
        /// <summary>
        /// The two adjustment percentages are decimals passed unchanged, together with the
        /// client-supplied user.
        /// </summary>
        [OperationContract]
        public void CopyForecastsFromLastYear(int siteId, DateTime dateStart, DateTime dateEnd, decimal adjustOccupancyPercent, decimal adjustRoomRatePercent, string currentUser)
        {
            BudgetMethods.CopyForecastsFromLastYear(siteId, dateStart, dateEnd, adjustOccupancyPercent, adjustRoomRatePercent, currentUser);
        }
        #endregion

        #region PayrollAnalysis
        /// <summary>
        /// userId is nullable here but required in ListPayrollAnalysisByCostCentre.
        /// </summary>
        [OperationContract]
        public List<PayrollAnalysis> ListPayrollAnalysis(Guid? userId, int componentId, int siteId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            return EmployeeMethods.ListPayrollAnalysis(userId, componentId, siteId, employeeIds, startDate, endDate);
        }

        /// <summary>
        /// Cost-centre variant: adds centre ids and an optional sub-centre.
        /// </summary>
        [OperationContract]
        public List<PayrollAnalysisCostCentre> ListPayrollAnalysisByCostCentre(Guid userId, int componentId, int siteId, string centreIds, int? subcentreId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            return EmployeeMethods.ListPayrollAnalysisByCostCentre(userId, componentId, siteId, centreIds, subcentreId, employeeIds, startDate, endDate);
        }
        #endregion

        #region Competitor
        /// <summary>
        /// The range is given as separate month and year ints, not as dates.
        /// </summary>
        [OperationContract]
        public List<SiteCompetitorStatistics> ListSiteCompetitorStatistics(int siteId, int compSetId, int startMonth, int startYear, int endMonth, int endYear)
        {
            return CompetitorMethods.ListSiteCompetitorStatistics(siteId, compSetId, startMonth, startYear, endMonth, endYear);
        }

        /// <summary>
        /// Saved under the caller-supplied user.
        /// </summary>
        [OperationContract]
        public void SaveSiteCompetitorStatistics(List<SiteCompetitorStatistics> saveList, string currentUser)
        {
            CompetitorMethods.SaveSiteCompetitorStatistics(saveList, currentUser);
        }

        /// <summary>
        /// Parameterless list.
        /// </summary>
        [OperationContract]
        public List<CompetitiveSet> ListCompetitiveSets()
        {
            return CompetitorMethods.ListCompetitiveSets();
        }
        #endregion

        #region Displacement

        /// <summary>
        /// saveName is passed as sent, together with the threshold flag.
        /// </summary>
        [OperationContract]
        public List<DisplacementAnalysisItem> ListDisplacementAnalysis(int pmsId, int siteId, bool isMinimumThreshold, DateTime startDate, DateTime endDate, string saveName)
        {
            return DataContractMethods.ListDisplacementAnalysis(pmsId, siteId, isMinimumThreshold, startDate, endDate, saveName);
        }
        /// <summary>
        /// Saves analysis items under the client-supplied user.
        /// </summary>
        [OperationContract]
        public void SaveDisplacementAnalysis(List<DisplacementAnalysisItem> saveList, string currentUser)
        {
            DataContractMethods.SaveDisplacementAnalysis(saveList, currentUser);
        }

        /// <summary>
        /// Parameterless list.
        /// </summary>
        [OperationContract]
        public List<PmsRoomType> ListPmsRoomType()
        {
            return DataContractMethods.ListPmsRoomType();
        }

        /// <summary>
        /// Results by date range; ListDisplacementAnalysisResultByName selects by saved name
        /// instead.
        /// </summary>
        [OperationContract]
        public List<DisplacementAnalysisResult> ListDisplacementAnalysisResult(int siteId, DateTime startDate, DateTime endDate)
        {
            return DataContractMethods.ListDisplacementAnalysisResult(siteId, startDate, endDate);
        }
        /// <summary>
        /// Selects results by site and saved name.
        /// </summary>
        [OperationContract]
        public List<DisplacementAnalysisResult> ListDisplacementAnalysisResultByName(int siteId, string saveName)
        {
            return DataContractMethods.ListDisplacementAnalysisResultByName(siteId, saveName);
        }

        /// <summary>
        /// Site is optional here, unlike the other result queries.
        /// </summary>
        [OperationContract]
        public List<string> ListDisplacementAnalysisResultName(int? siteId, string saveName)
        {
            return DataContractMethods.ListDisplacementAnalysisResultName(siteId, saveName);
        }

        /// <summary>
        /// Saved under the client-supplied user.
        /// </summary>
        [OperationContract]
        public void SaveDisplacementAnalysisResult(List<DisplacementAnalysisResult> saveList, string currentUser)
        {
            DataContractMethods.SaveDisplacementAnalysisResult(saveList, currentUser);
        }

        /// <summary>
        /// Deletes by site and saved name.
        /// </summary>
        [OperationContract]
        public void DeleteDisplacementAnalysisResultByName(int siteId, string saveName)
        {
            DataContractMethods.DeleteDisplacementAnalysisResultByName(siteId, saveName);
        }
        #endregion

        #region Revenue
        /// <summary>
        /// dateFrom is optional, as in GetSitePickupMomentumInfo.
        /// </summary>
        [OperationContract]
        public List<PmsDayMarker> ListPmsDayMarker(int siteId, DateTime dateStart, DateTime dateEnd, DateTime? dateFrom)
        {
            return DataContractMethods.ListPmsDayMarker(siteId, dateStart, dateEnd, dateFrom);
        }

        /// <summary>
        /// Saved under the client-supplied user.
        /// </summary>
        [OperationContract]
        public void SavePmsDayMarker(List<PmsDayMarker> saveList, string currentUser)
        {
            DataContractMethods.SavePmsDayMarker(saveList, currentUser);
        }
        #endregion

        #region overTime
        /// <summary>
        /// The showLegacy flag is passed on unchanged.
        /// </summary>
        [OperationContract]
        public List<OvertimeRuleServiceEntity> ListOvertimeRuleServiceEntity(int organisationId, bool showLegacy)
        {
            return LoadingMethods.ListOvertimeRuleServiceEntity(organisationId, showLegacy);
        }

        /// <summary>
        /// Saved under Role.CurrentUser.
        /// </summary>
        [OperationContract]
        public void SaveOvertimeLoading(List<OvertimeRuleServiceEntity> saveList)
        {
            LoadingMethods.SaveOvertimeLoading(saveList, Role.CurrentUser);
        }

        /// <summary>
        /// Delete by id only.
        /// </summary>
        [OperationContract]
        public void DeleteOvertimeRule(int overtimeRuleId)
        {
            LoadingMethods.DeleteOvertimeRule(overtimeRuleId);
        }
        #endregion

        #region ReportUserPasswords
        /// <summary>
        /// Both filters are nullable.
        /// </summary>
        [OperationContract]
        public List<UserListReportItem> ListReportUserPasswordsTreeByRole(int? organisationId, int? siteId)
        {
            return OrganisationMethods.ListReportUserPasswordsTreeByRole(organisationId, siteId);
        }
        #endregion ReportUserPasswords

        #region ReportTimeSheets
        /// <summary>
        /// Department, roster centre and employee filters each arrive as one string.
        /// </summary>
        [OperationContract]
        public List<TimesheetReportItem> ListReportTimeSheets(Guid userId, int componentID, int siteId, string departmentIds,  string rosterCentreIds, 
                                                string employeeIds, DateTime startDate, DateTime endDate)
        {
            return EmployeeMethods.ListReportTimeSheets(userId, componentID, siteId, departmentIds, rosterCentreIds, employeeIds, startDate, endDate);
        }
        #endregion ReportTimeSheets

        #region ReportRosterVarianceDetailed
        /// <summary>
        /// Roster centre ids arrive as one string.
        /// </summary>
        [OperationContract]
        public List<RosterVarianceDetailed> ReportRosterVarianceDetailed(Guid userId, int componentId, int siteId, string rosterCentreIds, DateTime dateStart,
                              DateTime dateEnd)
        {
            return EmployeeMethods.ReportRosterVarianceDetailed(userId, componentId, siteId, rosterCentreIds, dateStart, dateEnd);
        }
        #endregion ReportRosterVarianceDetailed

        #region ReportsRosterPayrollAnalysis
        /// <summary>
        /// Both dates are optional.
        /// </summary>
        [OperationContract]
        public List<RosterPayrollAnalysis> ListReportRosterPayrollAnalysis(Guid userId, int componentId, int siteId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            return EmployeeMethods.ListReportRosterPayrollAnalysis(userId, componentId, siteId, employeeIds, startDate, endDate);
        }
        #endregion ReportRosterPayrollAnalysis

        #region SiteYieldLevel

        #region Fetch

        /// <summary>
        /// loadAllChildes and loadLegacy are passed as sent; the organisation comes from the
        /// client.
        /// </summary>
        [OperationContract]
        public List<SiteYieldLevel> ListSiteYieldLevel(int orgId, int? siteId, bool loadAllChildes, bool loadLegacy)
        {
            return DataContractMethods.ListSiteYieldLevel(orgId, siteId, loadAllChildes, loadLegacy);
        }

        #endregion Fetch

        #region Save

        /// <summary>
        /// Calls the list overload of SaveSiteYieldLevel.
        /// </summary>
        [OperationContract]
        public void SaveSiteYieldLevelList(List<SiteYieldLevel> siteYieldLevelList)
        {
            DataContractMethods.SaveSiteYieldLevel(siteYieldLevelList);
        }

        /// <summary>
        /// Calls the single-item overload; saveRateGroup chooses whether the nested rate group is
        /// saved too.
        /// </summary>
        [OperationContract]
        public void SaveSiteYieldLevel(SiteYieldLevel saveItem, bool saveRateGroup)
        {
            DataContractMethods.SaveSiteYieldLevel(saveItem, saveRateGroup);
        }

        /// <summary>
        /// saveRateCode passes the same kind of cascade choice one level down.
        /// </summary>
        [OperationContract]
        public void SaveRateGroup(RateGroup saveItem, bool saveRateCode)
        {
            DataContractMethods.SaveRateGroup(saveItem, saveRateCode);
        }

        /// <summary>
        /// saveRCRT passes the cascade choice for rate code room types.
        /// </summary>
        [OperationContract]
        public void SaveRateCode(RateCode saveItem, bool saveRCRT)
        {
            DataContractMethods.SaveRateCode(saveItem, saveRCRT);
        }

        /// <summary>
        /// Lowest level of the save chain; there is no cascade flag.
        /// </summary>
        [OperationContract]
        public void SaveRateCodeRoomType(RateCodeRoomType saveItem)
        {
            DataContractMethods.SaveRateCodeRoomType(saveItem);
        }

        /// <summary>
        /// Parameterless list.
        /// </summary>
        [OperationContract]
        public List<ParameterSetType> ListParameterSetType()
        {
            return DataContractMethods.ListParameterSetType();
        }

        /// <summary>
        /// Both filters are optional.
        /// </summary>
        [OperationContract]
        public List<ParameterSetValues> ListParameterSetValues(int? siteId, int? parameterSetTypeId)
        {
            return DataContractMethods.ListParameterSetValues(siteId, parameterSetTypeId);
        }

        /// <summary>
        /// List save without a user argument.
        /// </summary>
        [OperationContract]
        public void SaveParameterSetValues(List<ParameterSetValues> parameterSetValuesList)
        {
            DataContractMethods.SaveParameterSetValues(parameterSetValuesList);
        }
        #endregion

        #endregion SiteYieldLevel

        #region State
        /// <summary>
        /// A null countryId is passed on as null.
        /// </summary>
        [OperationContract]
        public List<State> ListState(int? countryId)
        {
            return General.ListState(countryId);
        }
        #endregion State

        #region ReportsRosterVariance
        /// <summary>
        /// Site and both dates are optional.
        /// </summary>
        [OperationContract]
        public List<RosterVarianceReportItem> ListReportRosterVariance(Guid userId, int componentId, int? siteId, string rosterCentreIds, DateTime? startDate, DateTime? endDate)
        {
            return RosterMethods.ListReportRosterVariance(userId, componentId, siteId, rosterCentreIds, startDate, endDate);
        }

        /// <summary>
        /// Both arguments are optional.
        /// </summary>
        [OperationContract]
        public RosterVarianceDetailPageInfo ListReportRosterVarianceDetail(int? employeeId, DateTime? date)
        {
            return RosterMethods.ListReportRosterVarianceDetail(employeeId, date);
        }
        #endregion ReportsRosterVariance

        #region Energy
        /// <summary>
        /// dateGroupType is a plain int that EnergyMethods interprets.
        /// </summary>
        [OperationContract]
        public IEnumerable<DateValueItem> ListEmsSalesTotalAtSubCentre(int siteId, string subCentreIdList, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            return EnergyMethods.ListEmsSalesTotalAtSubCentre(siteId, subCentreIdList, dateStart, dateEnd, dateGroupType);
        }
        #endregion Energy

        #region KPMGrid

        /// <summary>
        /// Builds a map from each day in [dateStart, dateEnd] to that day's pickup momentum, using
        /// one business call per day. Example: the 1st to the 3rd gives three calls and keys for
        /// the 1st, 2nd and 3rd.
        /// </summary>
        [OperationContract]
        public Dictionary<DateTime, List<PickupMomentum>> ListPickupMomentumBatch(int siteId, DateTime dateStart, DateTime dateEnd, int historicalYear, int daysOut, bool listBookings, bool listCancelledBookings, bool listHoldingReveneStream, bool listHoldingRoomType)
        {
            // Keys are the loop dates, time of day included, exactly as derived from dateStart.
            var pickupMomentumDicList = new Dictionary<DateTime, List<PickupMomentum>>();
            var startDate = dateStart;

            // The end is inclusive. When dateStart is later than dateEnd the loop never runs and
            // an empty dictionary is returned.
            while (startDate <= dateEnd)
            {
                // Each day is passed as the end date, with the same historical year, days out and
                // flags for every day.
                var result = DataContractMethods.ListPickupMomentum(siteId, startDate, historicalYear, daysOut, listBookings, listCancelledBookings, listHoldingReveneStream, listHoldingRoomType);
                // Add cannot hit a duplicate key because the date goes up by a day on every pass.
                pickupMomentumDicList.Add(startDate, result);
                // Adds whole days, so a time part on dateStart is kept in every later key.
                startDate = startDate.AddDays(1);
            }

            return pickupMomentumDicList;
        }

        #endregion KPMGrid

        #region Forecast SMS Out
        /// <summary>
        /// The username and password are passed on as received, under the client-supplied user.
        /// </summary>
        [OperationContract]
        public void SaveSMSSettings(int siteId, string smsUsername, string smsPassword, string currentUser)
        {
            SiteMethods.SaveSMSSettings(siteId, smsUsername, smsPassword, currentUser);
        }
        #endregion Forecast SMS Out

        #region DepartmentLabel
        /// <summary>
        /// A null departmentId is passed on as null.
        /// </summary>
        [OperationContract]
        public List<DepartmentLabel> ListDepartmentLabel(int? departmentId)
        {
            return EmployeeMethods.ListDepartmentLabel(departmentId);
        }

        /// <summary>
        /// List save without a user argument.
        /// </summary>
        [OperationContract]
        public void SaveDepartmentLabel(List<DepartmentLabel> departmentLabelList)
        {
            EmployeeMethods.SaveDepartmentLabel(departmentLabelList);
        }
        #endregion DepartmentLabel

        #region ReportRevenueAndPayroll
        /// <summary>
        /// The client supplies organisation, site, user and centre list; dateGroupType is a plain
        /// int.
        /// </summary>
        [OperationContract]
        public List<CentreRevenuePayroll> ListCentreRevenueAndPayroll(int organisationId, int siteId, Guid userId, List<int> centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            return EmployeeMethods.ListCentreRevenueAndPayroll(organisationId, siteId, userId, centreIds, dateStart, dateEnd, dateGroupType);
        }
        #endregion

        #region DepartmentManagerInfo
        /// <summary>
        /// Same parameter set as ListCentreRevenueAndPayroll, returning a single summary object.
        /// </summary>
        [OperationContract]
        public DepartmentManagerInfo GetDepartmentManagerInfo(int organisationId, int siteId, Guid userId, List<int> centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            return EmployeeMethods.GetDepartmentManagerInfo(organisationId, siteId, userId, centreIds, dateStart, dateEnd, dateGroupType);
        }

        /// <summary>
        /// Keyed by employee id.
        /// </summary>
        [OperationContract]
        public List<Centre> ListCentreOfDM(int employeeId)
        {
            return EmployeeMethods.ListCentreOfDM(employeeId);
        }
        #endregion DepartmentManagerInfo

        #region HR Report
        /// <summary>
        /// isLegacy is optional; the id lists arrive as strings.
        /// </summary>
        [OperationContract]
        public List<HRReportItem> ListHRReportBonusAndTraning(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds,
                                                    DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            return EmployeeMethods.ListHRReportBonusAndTraning(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart, dateEnd, dateGroupType, isLegacy);
        }

        /// <summary>
        /// Same parameters as the bonus and training report.
        /// </summary>
        [OperationContract]
        public List<HRReportItem> ListHRReportStaffAbsentee(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds,
                                                    DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            return EmployeeMethods.ListHRReportStaffAbsentee(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart, dateEnd, dateGroupType, isLegacy);
        }

        /// <summary>
        /// Has no isLegacy parameter, unlike the other two HR reports.
        /// </summary>
        [OperationContract]
        public List<HRReportItem> ListHRReportTurnoverRate(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds,
                                                    DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            return EmployeeMethods.ListHRReportTurnoverRate(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart, dateEnd, dateGroupType);
        }
        #endregion HR Report

        #region Function

        #region Reservation
        /// <summary>
        /// Sub-centre and booked-from date are optional; status is passed as a string.
        /// </summary>
        [OperationContract]
        public List<BanquetReservation> ListBanquetReservationDetail(int siteId, int? subCentreId, DateTime dateStart, DateTime dateEnd, DateTime? bookedDateFrom, string status)
        {
            return DataContractMethods.ListBanquetReservationDetail(siteId, subCentreId, dateStart, dateEnd, bookedDateFrom, status);
        }
        #endregion

        #region FunctionRoom
        /// <summary>
        /// A null siteId is passed on as null.
        /// </summary>
        [OperationContract]
        public List<FunctionRoom> ListFunctionRoomDetail(int? siteId)
        {
            return DataContractMethods.ListFunctionRoomDetail(siteId);
        }

        /// <summary>
        /// List save without a user argument.
        /// </summary>
        [OperationContract]
        public void SaveFunctionRoom(List<FunctionRoom> functionRoomList)
        {
            DataContractMethods.SaveFunctionRoom(functionRoomList);
        }
        #endregion

        #region LookupType
        /// <summary>
        /// A null id is passed on as null.
        /// </summary>
        [OperationContract]
        public List<LookupType> ListLookupType(int? lookupTypeId)
        {
            return General.ListLookupType(lookupTypeId);
        }

        /// <summary>
        /// Type ids arrive as a list; organisation and site are optional.
        /// </summary>
        [OperationContract]
        public List<LookupValue> ListLookupValue(List<int> lookupTypeIds, int? orgId, int? siteId)
        {
            return General.ListLookupValue(lookupTypeIds, orgId, siteId);
        }

        /// <summary>
        /// List save through General.
        /// </summary>
        [OperationContract]
        public void SaveLookupType(List<LookupType> lookupTypeList)
        {
            General.SaveLookupType(lookupTypeList);
        }

        /// <summary>
        /// List save through General.
        /// </summary>
        [OperationContract]
        public void SaveLookupValue(List<LookupValue> lookupValueList)
        {
            General.SaveLookupValue(lookupValueList);
        }
        #endregion

        #region FunctionQuote
        /// <summary>
        /// Site is optional; the dates are required.
        /// </summary>
        [OperationContract]
        public List<FunctionQuote> ListFunctionQuote(int? siteId, DateTime dateStart, DateTime dateEnd)
        {
            return SaleMethod.ListFunctionQuote(siteId, dateStart, dateEnd);
        }
        /// <summary>
        /// List save through SaleMethod.
        /// </summary>
        [OperationContract]
        public void SaveFunctionQuote(List<FunctionQuote> functionQuoteList)
        {
            SaleMethod.SaveFunctionQuote(functionQuoteList);
        }
        #endregion

        #endregion Function

        #region CRM
        #region SMSReservationNotification
        /// <summary>
        /// The organisation comes from Role; .Value throws for a user without one.
        /// </summary>
        [OperationContract]
        public SMSPolicy GetSMSPolicy(int siteId)
        {
            return SMSMethods.GetSMSPolicy(Role.UserOrganisationId.Value, siteId);
        }

        /// <summary>
        /// Looks up a rule by site and rule type id.
        /// </summary>
        [OperationContract]
        public SMSRuleServiceEntity GetSMSRuleServiceEntity(int siteId, int smsRuleTypeId)
        {
            return SMSMethods.GetSMSRuleServiceEntity(siteId, smsRuleTypeId);
        }

        /// <summary>
        /// Saves one rule under the client-supplied user.
        /// </summary>
        [OperationContract]
        public void SaveSMSRule(SMSRule smsRule, string currentUser)
        {
            SMSMethods.SaveSMSRule(smsRule, currentUser);
        }

        /// <summary>
        /// A null id is passed on as null.
        /// </summary>
        [OperationContract]
        public List<SMSRuleType> ListSMSRuleType(int? smsRuleTypeId)
        {
            return SMSMethods.ListSMSRuleType(smsRuleTypeId);
        }

        /// <summary>
        /// Saves changed rules and removes those in deletedRuleIds in one business call.
        /// </summary>
        [OperationContract]
        public void SaveSMSRuleList(List<SMSRule> smsRules, List<int> deletedRuleIds, string currentUser)
        {
            SMSMethods.SaveSMSRuleList(smsRules, deletedRuleIds, currentUser);
        }

        #endregion SMSReservationNotification

        #region SMSActivationSetting
        /// <summary>
        /// Sets the site-wide activation flag.
        /// </summary>
        [OperationContract]
        public void SaveSiteSMSActivation(int siteId, bool smsActivated, string currentUser)
        {
            SMSMethods.SaveSiteSMSActivation(siteId, smsActivated, currentUser);
        }

        /// <summary>
        /// Sets activation for one rule type at one site.
        /// </summary>
        [OperationContract]
        public void SaveSMSRuleActivation(int siteId, int smsRuleTypeId, bool activated, string currentUser)
        {
            SMSMethods.SaveSMSRuleActivation(siteId, smsRuleTypeId, activated, currentUser);
        }

        /// <summary>
        /// Sets activation for a department.
        /// </summary>
        [OperationContract]
        public void SaveDepartmentSMSActivation(int departmentId, bool activated, string currentUser)
        {
            SMSMethods.SaveDepartmentSMSActivation(departmentId, activated, currentUser);
        }
        #endregion SMSActivationSetting
        #endregion CRM

        #region EmployeeDetailsCheck

        /// <summary>
        /// Reads the per-session flag that EmployeeDetailsChecked sets. It returns true until that
        /// call has been made in the same session.
        /// </summary>
        [OperationContract]
        public bool EmployeeDetailsCheckRequired()
        {
            // Utilities.ToBool turns whatever is stored under "UEC" into a bool; with no entry
            // yet, the check is still required.
            var isChecked = Utilities.ToBool(HttpContext.Current.Session["UEC"]);

            // check only once per session
            return !isChecked;
        }

        /// <summary>
        /// Marks the check as done for this session. A new session starts without the flag, so the
        /// check is required again there.
        /// </summary>
        [OperationContract]
        public void EmployeeDetailsChecked()
        {
            // Stored in the ASP.NET session, so this needs ASP.NET compatibility and session state
            // on the request.
            HttpContext.Current.Session["UEC"] = true;
        }

        #endregion

        #region DCRoomForecast

        /// <summary>
        /// Several filters are nullable; periodType is an int here.
        /// </summary>
        [OperationContract]
        public List<DCRoomForecast> ListDCRoomForecast(Guid? userId, int componentId, int organisationId, int siteId, string rosterCentreIds, bool? showLegacy, bool? showBalance, int periodType,
            DateTime startDate, DateTime endDate)
        {
            return BudgetMethods.ListDCRoomForecast(userId, componentId, organisationId, siteId, rosterCentreIds, showLegacy, showBalance, periodType, startDate, endDate);
        }

        /// <summary>
        /// totalTypeId is passed unchanged along with the user and organisation ids.
        /// </summary>
        [OperationContract]
        public void SaveDCRoomForecast(Guid? userId, int componentId, int organisationId, List<DCRoomForecast> saveList, int totalTypeId, string currentUser)
        {
            BudgetMethods.SaveDCRoomForecast(userId, componentId, organisationId, saveList, totalTypeId, currentUser);
        }
        #endregion

        #region DMForecast

        /// <summary>
        /// Keyed by employee; the two flags choose projections and actuals.
        /// </summary>
        [OperationContract]
        public List<DMForecast> ListDMForecast(int organisationId, int siteId, int employeeId, int periodType, DateTime dateStart, DateTime dateEnd, bool showProjections, bool showActuals)
        {
            return BudgetMethods.ListDMForecast(organisationId, siteId, employeeId, periodType, dateStart, dateEnd, showProjections, showActuals);
        }

        /// <summary>
        /// Saved under the client-supplied user.
        /// </summary>
        [OperationContract]
        public void SaveDMForecast(List<DMForecast> saveList, string currentUser)
        {
            BudgetMethods.SaveDMForecast(saveList, currentUser);
        }
        #endregion
        #region EnergyDelivered
        /// <summary>
        /// The dates are passed as received; no time-zone conversion happens in this wrapper.
        /// </summary>
        [OperationContract]
        public IEnumerable<DateValueItem> SelectEnergyDelivered(int siteId, DateTime dateStartUtc, DateTime dateEndUtc, int dateGroupType, int historicYears)
        {
            return EnergyMethods.SelectEnergyDelivered(siteId, dateStartUtc, dateEndUtc, dateGroupType, historicYears);
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Lookup by a string key.
        /// </summary>
        [OperationContract]
        public List<ParameterSetValues> ListParameterSetValuesByKey(string dashboardParamKey)
        {
            return DataContractMethods.ListParameterSetValuesByKey(dashboardParamKey);
        }
        #endregion

        #region UpdatePickupCache
        /// <summary>
        /// Note the argument order: the user name comes before the list.
        /// </summary>
        [OperationContract]
        public void UpdatePickupCache(string currentUser, List<DateValueItem> saveList)
        {
            DataContractMethods.UpdatePickupCache(currentUser, saveList);
        }
        #endregion

        #region Bookings
        /// <summary>
        /// numberReturn is passed as sent; the organisation comes from the client here.
        /// </summary>
        [OperationContract]
        public List<Booking> ListLatestBookings(int organisationId, int siteId, DateTime date, int numberReturn)
        {
            return DataContractMethods.ListLatestBookings(organisationId, siteId, date, numberReturn);
        }

        /// <summary>
        /// The organisation comes from Role. The date separator and date string go to
        /// DataContractMethods as raw strings.
        /// </summary>
        [OperationContract]
        public List<Booking> ListLatestBookingsWithAvgRateOfDate(int siteId, string dateSep, string dateString, DateTime dateStart, DateTime dateEnd)
        {
            return DataContractMethods.ListLatestBookingsWithAvgRateOfDate(Role.UserOrganisationId.Value, siteId, dateSep, dateString, dateStart, dateEnd);
        }

        /// <summary>
        /// Event date plus a date range.
        /// </summary>
        [OperationContract]
        public List<Booking> ListBookingInfo(int siteId, DateTime eventDate, DateTime dateStart, DateTime dateEnd)
        {
            return DataContractMethods.ListBookingInfo(siteId, eventDate, dateStart, dateEnd);
        }

        /// <summary>
        /// Filters on booking date rather than stay date.
        /// </summary>
        [OperationContract]
        public List<Booking> ListBookingByBookDate(int siteId, DateTime bookDateStart, DateTime bookDateEnd)
        {
            return DataContractMethods.ListBookingByBookDate(siteId, bookDateStart, bookDateEnd);
        }
        #endregion

        #region Common
        /// <summary>
        /// Parameterless list.
        /// </summary>
        [OperationContract]
        public List<Culture> ListCulture()
        {
            return General.ListCulture();
        }
        #endregion

        #region WageOptHourly

        /// <summary>
        /// periodType and source are plain ints.
        /// </summary>
        [OperationContract]
        public List<WageOptHourly> ListWageOptHourly(int siteId, int centreId, int periodType, int source, DateTime dateStart, DateTime dateEnd)
        {
            return RosterMethods.ListWageOptHourly(siteId, centreId, periodType, source, dateStart, dateEnd);
        }

        #endregion

        #region KPITypeGroup

        /// <summary>
        /// Returns a KPIType for site, centre and data type id.
        /// </summary>
        [OperationContract]
        public KPIType GetKPITypeGroup(int siteId, int centreId, int kpiDataTypeId)
        {
            return RevenueMethods.GetKPITypeGroup(siteId, centreId, kpiDataTypeId);
        }
        /// <summary>
        /// Parameterless list.
        /// </summary>
        [OperationContract]
        public List<KPITypeGroup> ListKPITypeGroup()
        {
            return RevenueMethods.ListKPITypeGroup();
        }

        /// <summary>
        /// Saved under Role.CurrentUser.
        /// </summary>
        [OperationContract]
        public void SaveKPITypeGroup(List<KPITypeGroup> entityList)
        {
            RevenueMethods.SaveKPITypeGroup(entityList, Role.CurrentUser);
        }
        #endregion

        #region Security - JobRole

        /// <summary>
        /// Parameterless list.
        /// </summary>
        [OperationContract]
        public List<JobRole> ListJobRole()
        {
            return SecurityMethods.ListJobRole();
        }

        /// <summary>
        /// Fetch by id.
        /// </summary>
        [OperationContract]
        public JobRole GetJobRole(int jobRoleId)
        {
            return SecurityMethods.GetJobRole(jobRoleId);
        }

        /// <summary>
        /// Sends only the ids to delete, with the client-supplied user.
        /// </summary>
        [OperationContract]
        public void SaveJobRoleList(List<int> deletedItemsId, string currentUser)
        {
            SecurityMethods.SaveJobRoleList(deletedItemsId, currentUser);
        }

        /// <summary>
        /// Returns the same instance the client sent, after the save call, so the reply holds
        /// whatever that object contains once SaveJobRole returns.
        /// </summary>
        [OperationContract]
        public JobRole SaveJobRole(JobRole jobRole, string currentUser)
        {
            SecurityMethods.SaveJobRole(jobRole, currentUser);
            return jobRole;
        }

        /// <summary>
        /// Deleted through General.DeleteRecord rather than SecurityMethods.
        /// </summary>
        [OperationContract]
        public void DeleteJobRole(JobRole record)
        {
            General.DeleteRecord(record);
        }

        /// <summary>
        /// Employees linked to one job role.
        /// </summary>
        [OperationContract]
        public List<EmployeeJobRole> ListJobRoleEmployee(int jobRoleId)
        {
            return SecurityMethods.ListJobRoleEmployee(jobRoleId);
        }
        #endregion

        #region BatchJobs

        /// <summary>
        /// The end date is optional; a null is passed on as null.
        /// </summary>
        [OperationContract]
        public List<BatchJob> ListBatchJob(DateTime dateStart, DateTime? dateEnd)
        {
            return General.ListBatchJob(dateStart, dateEnd);
        }

        /// <summary>
        /// Fetch by id.
        /// </summary>
        [OperationContract]
        public BatchJob GetBatchJob(int batchJobId)
        {
            return General.GetBatchJob(batchJobId);
        }

        #endregion
    }
}
