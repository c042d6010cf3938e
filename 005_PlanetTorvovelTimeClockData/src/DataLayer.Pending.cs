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


        #region Budgets

        public void ArchiveBudgetKpis(int siteId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.ArchiveBudgetKpis is not written yet");
        }

        public bool CheckEstimateDataExists(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.CheckEstimateDataExists is not written yet");
        }

        public bool CheckExistsDMForecasts(int siteId, int centreId, DateTime dateWeekEnding)
        {
            throw new NotImplementedException("DataLayer.CheckExistsDMForecasts is not written yet");
        }

        public void CheckValidAccountCodes(int organisationId, string subCentreIds, string accountCodes, bool isAccountCode2, out string invalidSubCentreIds, out string invalidAccountCodes, out string nextAccountCode)
        {
            throw new NotImplementedException("DataLayer.CheckValidAccountCodes is not written yet");
        }

        public void CompleteFinancials(CompleteFinancialsParams cfParams)
        {
            throw new NotImplementedException("DataLayer.CompleteFinancials is not written yet");
        }

        public void CopyForecastKpisToWageOp(int siteId, string centreIds, string currentUser)
        {
            throw new NotImplementedException("DataLayer.CopyForecastKpisToWageOp is not written yet");
        }

        public void CopyForecastsFromLastYear(int siteId, DateTime dateStart, DateTime dateEnd, decimal adjustOccupancyPercent, decimal adjustRoomRatePercent, string currentUser)
        {
            throw new NotImplementedException("DataLayer.CopyForecastsFromLastYear is not written yet");
        }

        public void CopyForecastsToBudget(int siteId, DateTime dateStart, DateTime dateEnd, int budgetId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.CopyForecastsToBudget is not written yet");
        }

        public void CopyForecastsToEstimates(int siteId, DateTime dateStart, DateTime dateEnd, string currentUser)
        {
            throw new NotImplementedException("DataLayer.CopyForecastsToEstimates is not written yet");
        }

        public void CopyKpis(int siteId, KPIDataType.Values srcKpiDataType, KPIDataType.Values destKpiDataType, int? budgetId, byte? budgetVersion, string currentUser)
        {
            throw new NotImplementedException("DataLayer.CopyKpis is not written yet");
        }

        public void CopyWageOptimisations(int? centreId, int? siteId, DateTime? dateWeekEnding, bool forecastToActuals)
        {
            throw new NotImplementedException("DataLayer.CopyWageOptimisations is not written yet");
        }

        public int CountKpis(int siteId, KPIDataType.Values kpiDataType)
        {
            throw new NotImplementedException("DataLayer.CountKpis is not written yet");
        }

        public void DeleteForecasts(int siteId, int? centreId, int? subCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd)
        {
            throw new NotImplementedException("DataLayer.DeleteForecasts is not written yet");
        }

        public void DeleteKpis(int siteId, KPIDataType.Values kpiDataType)
        {
            throw new NotImplementedException("DataLayer.DeleteKpis is not written yet");
        }

        public double ExecuteKPI(string kPI, DateTime startTime, DateTime endTime)
        {
            throw new NotImplementedException("DataLayer.ExecuteKPI is not written yet");
        }

        public List<SubCentreHierarchy> FindAccountCode(int organisationId, string accountCode)
        {
            throw new NotImplementedException("DataLayer.FindAccountCode is not written yet");
        }

        public string FindNextAccountCode(int organisationId, string accountCode)
        {
            throw new NotImplementedException("DataLayer.FindNextAccountCode is not written yet");
        }

        public Budget GetBudget(int budgetId)
        {
            throw new NotImplementedException("DataLayer.GetBudget is not written yet");
        }

        public int GetBudgetId(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.GetBudgetId is not written yet");
        }

        public CentreKPI GetCentreKPI(int recordId)
        {
            throw new NotImplementedException("DataLayer.GetCentreKPI is not written yet");
        }

        public FinancialPeriod GetFinancialPeriod(int? recordId, DateTime selectedDate, int? organisationId)
        {
            throw new NotImplementedException("DataLayer.GetFinancialPeriod is not written yet");
        }

        public Forecast GetForecast(long arg1, int siteId)
        {
            throw new NotImplementedException("DataLayer.GetForecast is not written yet");
        }

        public Forecast GetForecastByCentre(int siteId, int centreId, int? subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            throw new NotImplementedException("DataLayer.GetForecastByCentre is not written yet");
        }

        public Forecast GetForecastBySubCentre(int siteId, int subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            throw new NotImplementedException("DataLayer.GetForecastBySubCentre is not written yet");
        }

        public KPIType GetKPITypeGroup(int siteId, int centreId, int kpiDataTypeId)
        {
            throw new NotImplementedException("DataLayer.GetKPITypeGroup is not written yet");
        }

        public SiteStructure GetKpiTargetNumberSiteStructure(int centreKPIId, int subCentreKPIId, int targetNumber)
        {
            throw new NotImplementedException("DataLayer.GetKpiTargetNumberSiteStructure is not written yet");
        }

        public SiteStructure GetKpiTargetSiteStructure(int? centreKpiId, int? subCentreKpiId)
        {
            throw new NotImplementedException("DataLayer.GetKpiTargetSiteStructure is not written yet");
        }

        public int GetSiteOccupancyAmount(string propCode, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException("DataLayer.GetSiteOccupancyAmount is not written yet");
        }

        public SubCentreKPI GetSubCentreKPI(int recordId)
        {
            throw new NotImplementedException("DataLayer.GetSubCentreKPI is not written yet");
        }

        public void ImportEstimates(int siteId, DateTime? dateStart, DateTime? dateEnd, string currentUser)
        {
            throw new NotImplementedException("DataLayer.ImportEstimates is not written yet");
        }

        public void ImportOccupancy(int organisationId, int? siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ImportOccupancy is not written yet");
        }

        public List<AccountType> ListAccountType()
        {
            throw new NotImplementedException("DataLayer.ListAccountType is not written yet");
        }

        public List<Budget> ListBudget(int siteId, int? budgetId, bool groupByBudgetId)
        {
            throw new NotImplementedException("DataLayer.ListBudget is not written yet");
        }

        public List<NamedSale> ListBudgetForecastsTotal(int budgetId, int? rosterCentreId, int? centreId, DateTime dateOfForecastStart, DateTime dateOfForecastEnd)
        {
            throw new NotImplementedException("DataLayer.ListBudgetForecastsTotal is not written yet");
        }

        public List<BudgetType> ListBudgetType()
        {
            throw new NotImplementedException("DataLayer.ListBudgetType is not written yet");
        }

        public List<BudgetVariance> ListBudgetVarianceRoster(Guid userID, int componentId, int siteId, string departmentIds, DateTime dateStart, DateTime dateEnd, decimal minValue)
        {
            throw new NotImplementedException("DataLayer.ListBudgetVarianceRoster is not written yet");
        }

        public List<CentreKPIDoWTarget> ListCentreKPIDoWTarget(int siteId, string centreIDs, string kpiDataTypeIDs)
        {
            throw new NotImplementedException("DataLayer.ListCentreKPIDoWTarget is not written yet");
        }

        public List<CentreKPITarget> ListCentreKPITarget(int recordId)
        {
            throw new NotImplementedException("DataLayer.ListCentreKPITarget is not written yet");
        }

        public List<DCExtraInfoCentre> ListDCExtraInfoCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCExtraInfoCentre is not written yet");
        }

        public List<DCExtraInfoMC> ListDCExtraInfoMicroCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, int? microCentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCExtraInfoMicroCentre is not written yet");
        }

        public List<DCExtraInfoSC> ListDCExtraInfoSubCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCExtraInfoSubCentre is not written yet");
        }

        public List<DCForecastActual> ListDCForecastActual(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime? dateFrom, DateTime dateStart, DateTime? dateEnd, int arg8)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastActual is not written yet");
        }

        public List<DCForecastCentre> ListDCForecastCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastCentre is not written yet");
        }

        public List<DCForecastGM> ListDCForecastForGM(int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastForGM is not written yet");
        }

        public List<DCForecastGM> ListDCForecastForGMSaleEntry(int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastForGMSaleEntry is not written yet");
        }

        public List<DCForecastSale> ListDCForecastForSale(int siteId, int? rosterCentreId, int? centreId, int? subCentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastForSale is not written yet");
        }

        public List<DCForecastSale> ListDCForecastForSaleRC(int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastForSaleRC is not written yet");
        }

        public List<DCForecastMC> ListDCForecastMicroCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, int? microCentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastMicroCentre is not written yet");
        }

        public List<DCForecastSC> ListDCForecastSubCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, DateTime dateStart, string periodType)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastSubCentre is not written yet");
        }

        public List<DCSummary> ListDCForecastSummaryForGM(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime dateStart, DateTime? dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListDCForecastSummaryForGM is not written yet");
        }

        public List<DCSummary> ListDCRevenueSummary(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime? dateFrom, DateTime dateStart, DateTime? dateEnd, int? rosterCentreId)
        {
            throw new NotImplementedException("DataLayer.ListDCRevenueSummary is not written yet");
        }

        public List<DCRoomForecast> ListDCRoomForecast(Guid? userId, int componentId, int organisationId, int siteId, string rosterCentreIds, bool? showLegacy, bool? showBalance, DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException("DataLayer.ListDCRoomForecast is not written yet");
        }

        public List<SubCentre> ListDCSubCentreByCentreId(int centreId)
        {
            throw new NotImplementedException("DataLayer.ListDCSubCentreByCentreId is not written yet");
        }

        public List<DMForecast> ListDMForecastByCentre(int organisationId, int siteId, int centreId, DateTime dateEntry, DateTime dateEntry2, bool showProjections, bool showActuals)
        {
            throw new NotImplementedException("DataLayer.ListDMForecastByCentre is not written yet");
        }

        public List<FinancialMonth> ListFinancialMonth(int organisationId, int year)
        {
            throw new NotImplementedException("DataLayer.ListFinancialMonth is not written yet");
        }

        public List<FinancialPeriod> ListFinancialPeriod(int? organisationID, int? financialPeriod)
        {
            throw new NotImplementedException("DataLayer.ListFinancialPeriod is not written yet");
        }

        public List<int> ListFinancialYear(int organisationId)
        {
            throw new NotImplementedException("DataLayer.ListFinancialYear is not written yet");
        }

        public List<Forecast> ListForecast(int siteId, int rosterCentreId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListForecast is not written yet");
        }

        public List<Forecast> ListForecastBySubCentre(int siteId, int centreId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListForecastBySubCentre is not written yet");
        }

        public List<CentreTypeGroupForecast> ListForecastData(int organisationId, int siteId, int forecastLevelId, int centreTypeGroupId, int departmentId, int rosterCentreId, int centreId, int year)
        {
            throw new NotImplementedException("DataLayer.ListForecastData is not written yet");
        }

        public List<CentreTypeGroupForecast> ListForecastStructure(int organisationId, int siteId, int forecastLevelId, int centreTypeGroupId, int departmentId, int rosterCentreId, int centreId)
        {
            throw new NotImplementedException("DataLayer.ListForecastStructure is not written yet");
        }

        public List<NamedSale> ListForecastsTotal2(int siteId, int? rosterCentreId, int? centreId, string subCentreIDList, DateTime dateOfForecastStart, DateTime dateOfForecastEnd)
        {
            throw new NotImplementedException("DataLayer.ListForecastsTotal2 is not written yet");
        }

        public List<KPIDataType> ListKPIDataType()
        {
            throw new NotImplementedException("DataLayer.ListKPIDataType is not written yet");
        }

        public List<KPIRedundant> ListKPIRedundant(int? arg1, int? arg2, int? arg3, int? arg4, Guid roll)
        {
            throw new NotImplementedException("DataLayer.ListKPIRedundant is not written yet");
        }

        public List<KPIType> ListKPIType(bool? applicableToWageOp)
        {
            throw new NotImplementedException("DataLayer.ListKPIType is not written yet");
        }

        public List<KPITypeGroup> ListKPITypeGroup()
        {
            throw new NotImplementedException("DataLayer.ListKPITypeGroup is not written yet");
        }

        public List<KpiView> ListKpiView(KpiViewCriteria criteria)
        {
            throw new NotImplementedException("DataLayer.ListKpiView is not written yet");
        }

        public List<OperatingStatement> ListMonthlyOperatingStatement(int orgId, Guid userId, string siteIds, int reportType, int periodType, string transactionTypes, string transactionTypes2, DateTime startDate, DateTime endDate, bool distributionOnCosts)
        {
            throw new NotImplementedException("DataLayer.ListMonthlyOperatingStatement is not written yet");
        }

        public List<PersonNightsConfig> ListPersonNightsConfig(int siteId)
        {
            throw new NotImplementedException("DataLayer.ListPersonNightsConfig is not written yet");
        }

        public IEnumerable<DCRoomForecast> ListPrimarySaleCentreTotal(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListPrimarySaleCentreTotal is not written yet");
        }

        public List<SalesVariance> ListSalesVarianceRoster(Guid userId, int componentId, int siteId, string departmentIds, DateTime dateStart, DateTime dateEnd, decimal minValue)
        {
            throw new NotImplementedException("DataLayer.ListSalesVarianceRoster is not written yet");
        }

        public List<SiteYearInflation> ListSiteYearInflation(int siteId, int fromYear)
        {
            throw new NotImplementedException("DataLayer.ListSiteYearInflation is not written yet");
        }

        public List<DCRoomForecastInflation> ListSourceForDCRoomForecast(Guid? userId, int componentId, int organisationId, int siteId, DateTime startDate, DateTime endDate, int sourceType, int periodType)
        {
            throw new NotImplementedException("DataLayer.ListSourceForDCRoomForecast is not written yet");
        }

        public List<SubCentreKPITarget> ListSubCentreKPITarget(int recordId)
        {
            throw new NotImplementedException("DataLayer.ListSubCentreKPITarget is not written yet");
        }

        public List<TransactionTypes> ListTransactionTypes()
        {
            throw new NotImplementedException("DataLayer.ListTransactionTypes is not written yet");
        }

        public List<WageOpJustification> ListWageOpJustification(int? siteId, string centreIds, DateTime dateWeekStarting1, DateTime dateWeekEnding2)
        {
            throw new NotImplementedException("DataLayer.ListWageOpJustification is not written yet");
        }

        public List<WageOptHourly> ListWageOptHourly(int siteId, int centreId, int periodType, int source, DateTime dateStart, DateTime dateEnd)
        {
            throw new NotImplementedException("DataLayer.ListWageOptHourly is not written yet");
        }

        public List<WageOptimisation> ListWageOptimisation(int? centreId, int siteId, DateTime dateWeekEnding, bool isActuals)
        {
            throw new NotImplementedException("DataLayer.ListWageOptimisation is not written yet");
        }

        public List<WageOptimisationReport> ListWageOptimisation(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateWeekStarting1, DateTime dateWeekEnding2, bool? isActuals, bool averageTotals, bool ungroupCentres, bool isTotal)
        {
            throw new NotImplementedException("DataLayer.ListWageOptimisation is not written yet");
        }

        public List<WageOptimisationReport> ListWageOptimisation2(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateWeekStarting1, DateTime dateWeekEnding2, bool? isActuals, bool weeklyAverageTotals, int wageOpGroupType)
        {
            throw new NotImplementedException("DataLayer.ListWageOptimisation2 is not written yet");
        }

        public void RestoreArchivedBudgetKpis(int restoreBudgetId, byte budgetVersion, string currentUser)
        {
            throw new NotImplementedException("DataLayer.RestoreArchivedBudgetKpis is not written yet");
        }

        public void SaveDCForecastCnSC(int siteID, int? centreId, int? subCentreId, DateTime startDate, DateTime endDate, decimal nbrRoomsPerDay, decimal rate, int totalTypeID, string user)
        {
            throw new NotImplementedException("DataLayer.SaveDCForecastCnSC is not written yet");
        }

        public void SaveDCForecastForGM(int siteID, int rosterCenterID, bool isOtherRC, DateTime startDate, DateTime endDate, decimal dailyForecast, decimal rate, int totalTypeID, string user)
        {
            throw new NotImplementedException("DataLayer.SaveDCForecastForGM is not written yet");
        }

        public void SaveDCForecastInfo2(int siteId, int? rosterCentreId, int? centreId, int? subCentreId, int? arg5, DateTime dateOfSaleStart, DateTime dateOfSaleEnd, decimal quantityAvg, double costPerItem, double totalAvg, int arg11, int totalTypeId, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveDCForecastInfo2 is not written yet");
        }

        public void SaveDMForecast(int siteId, int centreId, DateTime mondayDate, int iterDay, decimal rate, int arg6, decimal userTotal, int arg8, bool arg9, int guestRsvd, decimal captRate, int walkIns, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveDMForecast is not written yet");
        }

        public void SaveKPITypeGroup(KPITypeGroup kpiTypeGroup, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SaveKPITypeGroup is not written yet");
        }

        public void SavePersonNightsConfig(PersonNightsConfig item, string currentUser)
        {
            throw new NotImplementedException("DataLayer.SavePersonNightsConfig is not written yet");
        }

        public bool SubCentreAccountCodeExists(int organisationId, string accountCode)
        {
            throw new NotImplementedException("DataLayer.SubCentreAccountCodeExists is not written yet");
        }

        public bool TestKPI(string kPI)
        {
            throw new NotImplementedException("DataLayer.TestKPI is not written yet");
        }

        public void UpdateRSFMiscBalance(int siteId, DateTime dateStart, DateTime arg3, string currentUser)
        {
            throw new NotImplementedException("DataLayer.UpdateRSFMiscBalance is not written yet");
        }

        public void UpdateRSFWithInflationFactor(int siteId, int centreTypeGroupId, int? rosterCentreId, int year, string currentUser)
        {
            throw new NotImplementedException("DataLayer.UpdateRSFWithInflationFactor is not written yet");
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

    }
}
