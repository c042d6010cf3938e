/*
 * Builds and saves forecast grids of room counts and rates. ResetExtraInfoBalanceRow recomputes a
 * balance row as a parent row minus the editable rows. ListSalesPersonForecast loads per-person
 * rows with twelve numbered period columns, fills yearly totals, builds a Total row, appends
 * read-only group or site-total rows, sorts by name and puts Total last. SaveSalesPersonForecast
 * writes only changed periods, turning each period's room count into a per-day figure.
 * ListDCForecastForSale loads DC forecast rows, passes them through AddVirtualOthers when no
 * sub-centre is given, then adds roster-centre rows through AddRosterCentres.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Common;
namespace Planet.Torvovel.TimeClock.Business
{
    public partial class BudgetMethods
    {
        /// <summary>
        /// Sets balanceRow to what parentRow holds beyond the sum of all non-read-only rows in
        /// resultList, for both the Last and Budget figures.
        /// </summary>
        static void ResetExtraInfoBalanceRow(List<DCExtraInfo> resultList, DCExtraInfo balanceRow, DCExtraInfo parentRow)
        {
            // Does nothing when either row is null, so the balance row keeps its old values.
            if (parentRow != null && balanceRow != null)
            {
                // Zeroed before the sums run; if balanceRow is itself an editable row in
                // resultList, its stale values then add nothing to the totals it is derived from.
                // With no editable rows it stays all zero.
                balanceRow.RateLast = balanceRow.RateBudget = 0;
                balanceRow.NbrRoomLast = balanceRow.NbrRoomBudget = 0;
                balanceRow.UserTotalLast = balanceRow.UserTotalBudget = 0;
                // Grouping on a constant key folds every editable row into one group, or none when
                // no row is editable. User totals are summed as rooms times rate per row, not from
                // stored UserTotal values. The query is deferred and runs at Count() and again at
                // First().
                IEnumerable<DCExtraInfo> groupResultList = resultList.Where(row => !row.ReadOnly).GroupBy(row => 1).Select(grpRow => new DCExtraInfo
                {
                    NbrRoomLast = grpRow.Sum(r => r.NbrRoomLast),
                    RateLast = grpRow.Sum(r => r.RateLast),
                    UserTotalLast = grpRow.Sum(r => r.NbrRoomLast * r.RateLast),
                    NbrRoomBudget = grpRow.Sum(r => r.NbrRoomBudget),
                    RateBudget = grpRow.Sum(r => r.RateBudget),
                    UserTotalBudget = grpRow.Sum(r => r.NbrRoomBudget * r.RateBudget)
                });
                if (groupResultList.Count() > 0)
                {
                    DCExtraInfo groupRow = groupResultList.First();
                    // Example: parent has 100 rooms and a user total of 10000, editable rows sum
                    // to 60 rooms and 5400, so the balance is 40 rooms, 4600 and a rate of 115.
                    balanceRow.NbrRoomLast = parentRow.NbrRoomLast - groupRow.NbrRoomLast;
                    balanceRow.UserTotalLast = parentRow.UserTotalLast - groupRow.UserTotalLast;
                    // The rate falls to 0 when the remaining rooms are zero or negative, which
                    // happens when the editable rows exceed the parent.
                    balanceRow.RateLast = balanceRow.NbrRoomLast > 0 ? (balanceRow.UserTotalLast / balanceRow.NbrRoomLast) : 0;
                    balanceRow.NbrRoomBudget = parentRow.NbrRoomBudget - groupRow.NbrRoomBudget;
                    balanceRow.UserTotalBudget = parentRow.UserTotalBudget - groupRow.UserTotalBudget;
                    balanceRow.RateBudget = balanceRow.NbrRoomBudget > 0 ? (balanceRow.UserTotalBudget / balanceRow.NbrRoomBudget) : 0;
                }
            }
        }



        #region Sales Person Forecast

        /// <summary>
        /// Returns person rows plus extra read-only rows and a final Total row; the extra rows are
        /// added only when the first query returns something.
        /// </summary>
        public static List<SalesPersonForecast> ListSalesPersonForecast(int organisationId, int? siteId, DateTime dateStart, string periodType)
        {
            List<SalesPersonForecast> resultList = new DataLayer().ListSalesPersonForecast(organisationId, siteId, dateStart, periodType, false);
            // An empty result is returned as is, with no Total, group or site rows.
            if (resultList.Count > 0)
            {
                SalesPersonForecast groupRow = new SalesPersonForecast();
                //Calculate all total
                foreach (SalesPersonForecast row in resultList)
                {
                    // Year figures are computed per row; the year rate is the room-weighted
                    // average, e.g. 10 rooms at 100 and 30 at 80 give 3400 / 40 = 85, and 0 when
                    // there are no rooms.
                    row.YearTotalRoom = row.NbrRoom1 + row.NbrRoom2 + row.NbrRoom3 + row.NbrRoom4 + row.NbrRoom5 + row.NbrRoom6 + row.NbrRoom7 + row.NbrRoom8 + row.NbrRoom9 + row.NbrRoom10 + row.NbrRoom11 + row.NbrRoom12;
                    row.YearTotalUserTotal = row.NbrRoom1 * row.Rate1 + row.NbrRoom2 * row.Rate2 + row.NbrRoom3 * row.Rate3 + row.NbrRoom4 * row.Rate4 + row.NbrRoom5 * row.Rate5 + row.NbrRoom6 * row.Rate6 + row.NbrRoom7 * row.Rate7 + row.NbrRoom8 * row.Rate8 + row.NbrRoom9 * row.Rate9 + row.NbrRoom10 * row.Rate10 + row.NbrRoom11 * row.Rate11 + row.NbrRoom12 * row.Rate12;
                    row.YearTotalRate = row.YearTotalRoom == 0 ? 0 : (row.YearTotalUserTotal / row.YearTotalRoom);

                    // The Total row sums rooms and the stored UserTotal fields per period, not
                    // rooms times rate as the year totals above do.
                    groupRow.NbrRoom1 += row.NbrRoom1;
                    groupRow.NbrRoom2 += row.NbrRoom2;
                    groupRow.NbrRoom3 += row.NbrRoom3;
                    groupRow.NbrRoom4 += row.NbrRoom4;
                    groupRow.NbrRoom5 += row.NbrRoom5;
                    groupRow.NbrRoom6 += row.NbrRoom6;
                    groupRow.NbrRoom7 += row.NbrRoom7;
                    groupRow.NbrRoom8 += row.NbrRoom8;
                    groupRow.NbrRoom9 += row.NbrRoom9;
                    groupRow.NbrRoom10 += row.NbrRoom10;
                    groupRow.NbrRoom11 += row.NbrRoom11;
                    groupRow.NbrRoom12 += row.NbrRoom12;
                    groupRow.UserTotal1 += row.UserTotal1;
                    groupRow.UserTotal2 += row.UserTotal2;
                    groupRow.UserTotal3 += row.UserTotal3;
                    groupRow.UserTotal4 += row.UserTotal4;
                    groupRow.UserTotal5 += row.UserTotal5;
                    groupRow.UserTotal6 += row.UserTotal6;
                    groupRow.UserTotal7 += row.UserTotal7;
                    groupRow.UserTotal8 += row.UserTotal8;
                    groupRow.UserTotal9 += row.UserTotal9;
                    groupRow.UserTotal10 += row.UserTotal10;
                    groupRow.UserTotal11 += row.UserTotal11;
                    groupRow.UserTotal12 += row.UserTotal12;
                }
                // Each period rate of the Total is its summed user total divided by summed rooms,
                // or 0 when that period has no rooms.
                groupRow.Rate1 = groupRow.NbrRoom1 == 0 ? 0 : groupRow.UserTotal1 / groupRow.NbrRoom1;
                groupRow.Rate2 = groupRow.NbrRoom2 == 0 ? 0 : groupRow.UserTotal2 / groupRow.NbrRoom2;
                groupRow.Rate3 = groupRow.NbrRoom3 == 0 ? 0 : groupRow.UserTotal3 / groupRow.NbrRoom3;
                groupRow.Rate4 = groupRow.NbrRoom4 == 0 ? 0 : groupRow.UserTotal4 / groupRow.NbrRoom4;
                groupRow.Rate5 = groupRow.NbrRoom5 == 0 ? 0 : groupRow.UserTotal5 / groupRow.NbrRoom5;
                groupRow.Rate6 = groupRow.NbrRoom6 == 0 ? 0 : groupRow.UserTotal6 / groupRow.NbrRoom6;
                groupRow.Rate7 = groupRow.NbrRoom7 == 0 ? 0 : groupRow.UserTotal7 / groupRow.NbrRoom7;
                groupRow.Rate8 = groupRow.NbrRoom8 == 0 ? 0 : groupRow.UserTotal8 / groupRow.NbrRoom8;
                groupRow.Rate9 = groupRow.NbrRoom9 == 0 ? 0 : groupRow.UserTotal9 / groupRow.NbrRoom9;
                groupRow.Rate10 = groupRow.NbrRoom10 == 0 ? 0 : groupRow.UserTotal10 / groupRow.NbrRoom10;
                groupRow.Rate11 = groupRow.NbrRoom11 == 0 ? 0 : groupRow.UserTotal11 / groupRow.NbrRoom11;
                groupRow.Rate12 = groupRow.NbrRoom12 == 0 ? 0 : groupRow.UserTotal12 / groupRow.NbrRoom12;
                groupRow.ReadOnly = true;
                groupRow.Name = "Total";

                // These extra rows are appended after the Total is built, so they never count
                // toward it, and their year totals are not computed here. With a site they are the
                // organisation-wide rows, without one the rows returned when the last flag is
                // true.
                if (siteId.HasValue)
                {
                    List<SalesPersonForecast> groupResultList = new DataLayer().ListSalesPersonForecast(organisationId, null, dateStart, periodType, false);
                    foreach (SalesPersonForecast row in groupResultList)
                    {
                        row.Name += " (Group)";
                        row.ReadOnly = true;
                        resultList.Add(row);
                    }

                }
                else
                {
                    List<SalesPersonForecast> sitesResultList = new DataLayer().ListSalesPersonForecast(organisationId, null, dateStart, periodType, true);
                    foreach (SalesPersonForecast row in sitesResultList)
                    {
                        row.Name += " (Sites Total)";
                        row.ReadOnly = true;
                        resultList.Add(row);
                    }

                }
                // Sorting by Name with string.CompareTo; a row with a null Name as the left
                // operand would throw here.
                resultList.Sort((SalesPersonForecast p1, SalesPersonForecast p2) => p1.Name.CompareTo(p2.Name));
                // Added after the sort so the Total row always ends the list.
                resultList.Add(groupRow);
            }
            return resultList;
        }

        /// <summary>
        /// Saves each changed period of each row through one shared DataLayer.
        /// </summary>
        public static void SaveSalesPersonForecast(List<SalesPersonForecast> saveList, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            int? siteId;
            foreach (SalesPersonForecast row in saveList)
            {
                // Reset per row so a site from an earlier row never carries over; a SiteId of zero
                // or less is saved as no site.
                siteId = null;
                if (row.SiteId > 0)
                {
                    siteId = row.SiteId;
                }
                // Each of the twelve periods is saved only when its IsChanged flag is set, with
                // that period's own dates, rooms and rate.
                if (row.IsChanged1)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate1, row.EndDate1, row.NbrRoom1, row.Rate1, currentUser, dataLayer);
                }
                if (row.IsChanged2)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate2, row.EndDate2, row.NbrRoom2, row.Rate2, currentUser, dataLayer);
                }
                if (row.IsChanged3)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate3, row.EndDate3, row.NbrRoom3, row.Rate3, currentUser, dataLayer);
                }
                if (row.IsChanged4)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate4, row.EndDate4, row.NbrRoom4, row.Rate4, currentUser, dataLayer);
                }
                if (row.IsChanged5)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate5, row.EndDate5, row.NbrRoom5, row.Rate5, currentUser, dataLayer);
                }
                if (row.IsChanged6)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate6, row.EndDate6, row.NbrRoom6, row.Rate6, currentUser, dataLayer);
                }
                if (row.IsChanged7)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate7, row.EndDate7, row.NbrRoom7, row.Rate7, currentUser, dataLayer);
                }
                if (row.IsChanged8)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate8, row.EndDate8, row.NbrRoom8, row.Rate8, currentUser, dataLayer);
                }
                if (row.IsChanged9)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate9, row.EndDate9, row.NbrRoom9, row.Rate9, currentUser, dataLayer);
                }
                if (row.IsChanged10)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate10, row.EndDate10, row.NbrRoom10, row.Rate10, currentUser, dataLayer);
                }
                if (row.IsChanged11)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate11, row.EndDate11, row.NbrRoom11, row.Rate11, currentUser, dataLayer);
                }
                if (row.IsChanged12)
                {
                    SaveSalesPersonForecastOneRecordDivided(row.OrganisationId, siteId, row.EmployeeId, row.StartDate12, row.EndDate12, row.NbrRoom12, row.Rate12, currentUser, dataLayer);
                }
            }

        }

        /// <summary>
        /// Spreads the room count evenly over the inclusive days of the period before saving; the
        /// rate is passed on unchanged.
        /// </summary>
        static void SaveSalesPersonForecastOneRecordDivided(int organisationId, int? siteId, int employeeId, DateTime startDate, DateTime endDate, decimal nbrRoom, decimal rate, string currentUser, DataLayer dataLayer)
        {
            // Days counts whole days only, so time parts are dropped. Example: 1st to 31st gives
            // 30 + 1 = 31 days, and 310 rooms become 10 per day.
            int dateCount = endDate.Subtract(startDate).Days + 1;
            // An end date exactly one day before the start makes the count zero, and decimal
            // division then throws DivideByZeroException.
            decimal roomCount = nbrRoom / dateCount;
            dataLayer.SaveSalesPersonForecast(organisationId, siteId, employeeId, startDate, endDate, roomCount, rate, currentUser);
        }
        #endregion


        #region DC Requirement Forecast For Sales
        /// <summary>
        /// Returns the DC forecast rows for the filters followed by the roster-centre rows.
        /// </summary>
        public static List<DCForecastSale> ListDCForecastForSale(int siteId, int? rosterCentreId, int? centreId, int? subCentreId, DateTime dateStart, string periodType)
        {
            List<DCForecastSale> resultList = new DataLayer().ListDCForecastForSale(siteId, rosterCentreId, centreId, subCentreId, dateStart, periodType);
            List<DCForecastSale> harcodeResultList = new List<DCForecastSale>();
            // Without a sub-centre, AddVirtualOthers fills a new list from the loaded rows; with
            // one, the loaded list itself is used and later receives the roster-centre rows.
            if (!subCentreId.HasValue)
            {
                AddVirtualOthers(harcodeResultList, resultList);
            }
            else
            {
                harcodeResultList = resultList;
            }
            #region Roster Centerss
            // Roster-centre rows are filtered only by site, roster centre, start date and period
            // type, not by centre or sub-centre.
            List<DCForecastSale> resultListRosterCentras = new DataLayer().ListDCForecastForSaleRC(siteId, rosterCentreId, dateStart, periodType);
            AddRosterCentres(harcodeResultList, resultListRosterCentras);
            #endregion
            return harcodeResultList;
        }
        #endregion
    }
}
