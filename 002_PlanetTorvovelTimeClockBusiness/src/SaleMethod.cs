/*
 * Static methods that serve sales dashboards, forecasts, function quotes, next-activity setup and
 * performer sales. Each method creates its own DataLayer and returns what the matching data call
 * returns. The only work done here is in two places. SaveFunctionQuote sends each record to
 * General.DeleteRecord or General.SaveRecord according to its flags. ListPerformersSales adds
 * previous-year windows to the current results, tags each row with how many years back it lies,
 * and fills date strings and week-start values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// DataObject is the System.ComponentModel marker that lets design-time data-source tools list
    /// this class's static methods.
    /// </summary>
    [DataObject]
    public class SaleMethod
    {
        #region SalesDashboard

        public static List<SalesPersonStatistics> SelectSalesPersonStatistics(int siteId, DateTime startDate, DateTime endDate, PriorityType reportType)
        {
            DataLayer wdb = new DataLayer();
            return wdb.SelectSalesPersonStatistics(siteId, startDate, endDate, reportType);
        }

        public static List<SalesBySalesPerson> SelectSalesPersonActualsVsOther(int organisationId, int siteId, DateTime dateStart, DateTime dateEnd, PriorityType priorityType, PeriodType periodType,int salesPersonId)
        {
            DataLayer wdb = new DataLayer();
            return wdb.SelectSalesPersonActualsVsOther(organisationId, siteId, dateStart, dateEnd, priorityType, periodType, salesPersonId);
        }

        /// <summary>
        /// The nullable filters go to the data layer unchanged, so what a null site, salesperson,
        /// customer or flag selects is decided there.
        /// </summary>
        public static List<CustomerSalesByPeriod> SelectCustomerSalesByPeriod(int organisationId, int? siteId, DateTime dateStart, DateTime dateEnd, PriorityType priorityType, PeriodType periodType, int? salesPersonId, int? customerId, Boolean? IsOthersOrUnAssigned)
        {
            DataLayer wdb = new DataLayer();
            return wdb.SelectCustomerSalesByPeriod(organisationId, siteId, dateStart, dateEnd, priorityType, periodType, salesPersonId, customerId, IsOthersOrUnAssigned);
        }

        #endregion

        #region Sales Forecast

        public static List<SalesCompanyAgentForecast> ListSalesForecastCompanyAgent(int? siteId, int year, int mode, PeriodType periodType)
        {
            DataLayer wdb = new DataLayer();
            List<SalesCompanyAgentForecast> list = wdb.ListSalesForecastCompanyAgent(siteId, year, mode, periodType);
            return list;
        }
        public static List<SalesForecastType> ListSalesForecastType()
        {
            DataLayer wdb = new DataLayer();
            List<SalesForecastType> list = wdb.ListSalesForecastType();
            return list;
        }
        public static List<SalesForecastSource> ListSalesForecastSource() {
            DataLayer wdb = new DataLayer();
            List<SalesForecastSource> list = wdb.ListSalesForecastSource();
            return list;
        }
        #endregion

        public static List<FunctionQuote> ListFunctionQuote(int? siteId, DateTime dateStart, DateTime dateEnd)
        {
            DataLayer wdb = new DataLayer();
            List<FunctionQuote> functionQuoteList = wdb.ListFunctionQuote(siteId, dateStart, dateEnd);
            return functionQuoteList;
        }


        /// <summary>
        /// Records flagged deleted are removed only if they already have a key (NullableRecordId
        /// set). Deleted records that were never stored are skipped. Other records are written only
        /// when IsChanged is true, and a null list does nothing.
        /// </summary>
        public static void SaveFunctionQuote(List<FunctionQuote> functionQuoteList)
        {
            if (functionQuoteList != null)
            {
                foreach (FunctionQuote sgs in functionQuoteList)
                {
                    if (sgs.IsDeleted && sgs.NullableRecordId != null)
                    {
                        General.DeleteRecord(sgs);
                    }
                    else if (!sgs.IsDeleted)
                    {
                        if (sgs.IsChanged)
                        {
                            General.SaveRecord(sgs);
                        }
                    }
                }
            }
        }
        #region NextActivitySetup
        public static List<NextActivitySetup> ListNextActivitySetup()
        {
            DataLayer wdb = new DataLayer();
            List<NextActivitySetup> list = wdb.ListNextActivitySetup();
            return list;
        }

        public static void SaveNextActivitySetup(string classification, int nextMeetingDurationInDay)
        {
            DataLayer wdb = new DataLayer();
            wdb.SaveNextActivitySetup(classification, nextMeetingDurationInDay);
        }
        #endregion

        #region Performer Sales
        /// <summary>
        /// The current window and the earlier ones go into a single list, told apart by Period. All
        /// calls share one DataLayer instance, and each earlier window moves both dates back by
        /// whole years.
        /// </summary>
        public static List<PerformersSales> ListPerformersSales(int siteId, int isAgentCompany, bool isHoldings, DateTime dateStart, DateTime dateEnd, int historisYears)
        {
            DataLayer wdb = new DataLayer();
            List<PerformersSales> list = wdb.ListPerformersSales(siteId, isAgentCompany, isHoldings, dateStart, dateEnd);
            // Period 0 marks rows from the requested window itself.
            list.ForEach(i => { i.Period = 0; });

            if (list != null)
            {
                // With historisYears 2 the loop runs for i = 1 and i = 2, adding rows for the same
                // dates one and two years earlier with Period 1 and 2. With a value of 0 or less,
                // the else branch still adds one prior year.
                if (historisYears > 0)
                {
                    for (int i = 1; i < historisYears + 1; i++)
                    {
                        List<PerformersSales> lastList = wdb.ListPerformersSales(siteId, isAgentCompany, isHoldings, dateStart.AddYears(-i), dateEnd.AddYears(-i));
                        lastList.ForEach(t => { t.Period = i; });
                        list.AddRange(lastList);
                    }
                }
                else
                {
                    // This is the default comparison: exactly one year back, tagged Period 1.
                    List<PerformersSales> lastList = wdb.ListPerformersSales(siteId, isAgentCompany, isHoldings, dateStart.AddYears(-1), dateEnd.AddYears(-1));
                    lastList.ForEach(t => { t.Period = 1; });
                    list.AddRange(lastList);
                }



            }

            // Current and historic rows are both formatted here, so every row returned has
            // DateString, WeekStart and WeekStartString set.
            foreach (PerformersSales sale in list)
            {
                sale.DateString = sale.Date.ToString("dd-MMM-yyyy");
                DateTime dt = sale.Date;
                // This steps back a day at a time until it reaches Monday, so WeekStart is the
                // Monday on or before the sale date. A Sunday goes back six days, and a Monday
                // stays as it is.
                while (dt.DayOfWeek != DayOfWeek.Monday)
                {
                    dt = dt.AddDays(-1);
                }
                sale.WeekStart = dt;
                sale.WeekStartString = dt.ToString("dd-MMM-yyyy");

            }

            return list;
        }

        #endregion

        public static List<TransactionTypes> ListTransactionTypes()
        {
            DataLayer wdb = new DataLayer();
            List<TransactionTypes> list = wdb.ListTransactionTypes();
            return list;
        }
    }


}
