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



    }
}
