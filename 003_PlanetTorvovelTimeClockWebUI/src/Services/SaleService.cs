/*
 * Exposes sales, activity-setup and forecast queries and saves as service operations. Each
 * operation forwards its arguments to a static business-layer method on SaleMethod, BudgetMethods
 * or DataContractMethods and returns that result unchanged. Integer parameters for priority or
 * period types are cast to the PriorityType and PeriodType enums on the way through. The class
 * holds no fields, so calls share no state here and need no particular order.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    /// <summary>
    /// Allowed compatibility lets the service run whether or not the host turns on ASP.NET
    /// compatibility mode.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SaleService
    {
        [OperationContract]
        public List<SalesPerson> SelectSalesPeople(bool selectSalesPersonWithSaleOnly)
        {
            List<SalesPerson> retVal = DataContractMethods.ListSalesPerson(selectSalesPersonWithSaleOnly);
            return retVal;
        }

        [OperationContract]
        public List<SalesPersonStatistics> SelectSalesPersonStatistics(
           int siteId,
            DateTime startDate,
            DateTime endDate, int reportType)
        {
            // A cast from int to an enum does no range check, so an undefined reportType reaches
            // the business layer as an unnamed PriorityType value.
            return SaleMethod.SelectSalesPersonStatistics(siteId, startDate, endDate, (PriorityType)reportType);
        }

        [OperationContract]
        public List<SalesBySalesPerson> SelectSalesPersonActualsVsOther(
            int organisationId,
            int siteId,
            DateTime dateStart,
            DateTime dateEnd,
            int priorityType,
            int periodType,
            int salesPersonId
            )
        {
            // Both casts pass undefined numbers through unchanged; for example, periodType 99
            // becomes (PeriodType)99.
            return SaleMethod.SelectSalesPersonActualsVsOther(organisationId, siteId, dateStart, dateEnd,
                (PriorityType)priorityType, (PeriodType)periodType, salesPersonId);
        }

        [OperationContract]
        public List<CustomerSalesByPeriod> SelectCustomerSalesByPeriod(
            int organisationId,
            int? siteId,
            DateTime dateStart,
            DateTime dateEnd,
            int priorityType,
            int periodType,
            int? salesPersonId,
            int? customerId,
            bool? IsOthersOrUnAssigned
            )
        {
            // The nullable site, salesperson, customer and flag arguments are forwarded as given,
            // null included.
            return SaleMethod.SelectCustomerSalesByPeriod(organisationId, siteId, dateStart, dateEnd, 
                (PriorityType)priorityType, (PeriodType)periodType, salesPersonId, customerId,
                IsOthersOrUnAssigned);
        }

        [OperationContract]
        public List<NextActivitySetup> ListNextActivitySetup()
        {
            return SaleMethod.ListNextActivitySetup();
        }

        [OperationContract]
        public void SaveNextActivitySetup(List<NextActivitySetup> setups)
        {
            // Makes one save call per item, sending only Classification and NextMeetingDuration.
            // An empty list saves nothing, and a null list throws before any call. An exception
            // from one item stops the loop, so later items are not sent.
            setups.ForEach(s => SaleMethod.SaveNextActivitySetup(s.Classification, s.NextMeetingDuration));
        }

        [OperationContract]
        public List<SalesCompanyAgentForecast> ListSalesForecastCompanyAgent(
           int? siteId,
           int year,
            int mode,
            int periodType
            )
        {
            // mode stays a raw int while periodType is cast.
            return SaleMethod.ListSalesForecastCompanyAgent(siteId, year, mode, (PeriodType)periodType);
        }

        [OperationContract]
        public List<SalesForecastType> ListSalesForecastType()
        {
            return SaleMethod.ListSalesForecastType();
        }

        [OperationContract]
        public List<SalesForecastSource> ListSalesForecastSource()
        {
            return SaleMethod.ListSalesForecastSource();
        }

        [OperationContract]
        public List<SalesPersonForecast> ListSalesPersonForecast(
            int organisationId, int? siteId, DateTime dateStart, String periodType)
        {
            // Here periodType is a string passed straight through, unlike the enum casts in the
            // other operations.
            return BudgetMethods.ListSalesPersonForecast(organisationId, siteId, dateStart, periodType);
        }

        [OperationContract]
        public void SaveSalesPersonForecast(
            List<SalesPersonForecast> saveList, String currentUser)
        {
            BudgetMethods.SaveSalesPersonForecast(saveList, currentUser);
        }

        [OperationContract]
        public List<PerformersSales> ListPerformersSales(
            int siteId, int isAgentCompany, bool isHoldings, DateTime dateStart, DateTime dateEnd,
            int historisYears)
        {
            return SaleMethod.ListPerformersSales(siteId, isAgentCompany, isHoldings, dateStart, dateEnd, historisYears);
        }

        [OperationContract]
        public List<TransactionTypes> ListTransactionTypes()
        {
            return SaleMethod.ListTransactionTypes();
        }
    }
}
