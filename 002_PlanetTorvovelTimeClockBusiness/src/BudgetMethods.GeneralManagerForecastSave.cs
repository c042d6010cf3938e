/*
 * Recomputes a balance row in a general-manager forecast grid and writes changed monthly cells
 * through the data layer. ResetBalanceRow takes the row with RosterCentreId -1 as the overall
 * figure, sums twelve monthly room counts and room-times-rate totals over every other row, and
 * stores the difference in the row flagged IsBalance, deriving its rate from them.
 * SaveDCForecastForGM walks a list of rows and, for each of the twelve periods flagged as changed,
 * sends that period's dates, rooms and rate to SaveDCForecastForGMItem. That method turns the
 * period's room count into a per-day figure before calling DataLayer.SaveDCForecastForGM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using System.ComponentModel;


namespace Planet.Torvovel.TimeClock.Business
{
    public partial class BudgetMethods
    {
        private static void ResetBalanceRow(List<DCForecastGM> resultList)
        {
            // First throws InvalidOperationException when no row matches, so the list must hold a
            // row with RosterCentreId -1 and, on the next line, a row with IsBalance set.
            DCForecastGM otherRC = resultList.First<DCForecastGM>((row) => { return row.RosterCentreId == -1; }); // Other Rc
            DCForecastGM balanceRow = resultList.First<DCForecastGM>((row) => { return row.IsBalance; }); // Balance
            
            // The balance row is derived, so it is marked read-only before its values are rebuilt.
            balanceRow.ReadOnly = true;
            // Reset Balance values
            balanceRow.Rate1 = balanceRow.Rate2 = balanceRow.Rate3 = balanceRow.Rate4 = balanceRow.Rate5 = balanceRow.Rate6 =
            balanceRow.Rate7 = balanceRow.Rate8 = balanceRow.Rate9 = balanceRow.Rate10 = balanceRow.Rate11 = balanceRow.Rate12 = 0;

            // The grouping below leaves out only RosterCentreId -1, so the balance row falls into
            // the sums unless it carries that id; zeroing its fields first keeps its old values
            // from feeding into its own new result.
            balanceRow.NbrRoom1 = balanceRow.NbrRoom2 = balanceRow.NbrRoom3 = balanceRow.NbrRoom4 = balanceRow.NbrRoom5 = balanceRow.NbrRoom6 =
            balanceRow.NbrRoom7 = balanceRow.NbrRoom8 = balanceRow.NbrRoom9 = balanceRow.NbrRoom10 = balanceRow.NbrRoom11 = balanceRow.NbrRoom12 = 0;

            balanceRow.UserTotal1 = balanceRow.UserTotal2 = balanceRow.UserTotal3 = balanceRow.UserTotal4 = balanceRow.UserTotal5 = balanceRow.UserTotal6 =
            balanceRow.UserTotal7 = balanceRow.UserTotal8 = balanceRow.UserTotal9 = balanceRow.UserTotal10 = balanceRow.UserTotal11 = balanceRow.UserTotal12 = 0;
            // End Reset Balance values

            var groupResult = from row in resultList.Where(row => row.RosterCentreId != -1)
                              group row by 1 into grpRow
                              select new DCForecastGM()
                              {
                                  // Grouping by the constant 1 puts every remaining row into one
                                  // group, so the query yields a single totals row. UserTotal sums
                                  // each row's own rooms times rate: 10 rooms at 100 plus 5 rooms
                                  // at 200 gives NbrRoom 15 and UserTotal 2000. The summed Rate is
                                  // never read, because the balance rate is recomputed below.
                                  NbrRoom1 = grpRow.Sum(r => r.NbrRoom1), NbrRoom2 = grpRow.Sum(r => r.NbrRoom2), NbrRoom3 = grpRow.Sum(r => r.NbrRoom3), NbrRoom4 = grpRow.Sum(r => r.NbrRoom4), NbrRoom5 = grpRow.Sum(r => r.NbrRoom5), NbrRoom6 = grpRow.Sum(r => r.NbrRoom6),
                                  NbrRoom7 = grpRow.Sum(r => r.NbrRoom7), NbrRoom8 = grpRow.Sum(r => r.NbrRoom8), NbrRoom9 = grpRow.Sum(r => r.NbrRoom9), NbrRoom10 = grpRow.Sum(r => r.NbrRoom10), NbrRoom11 = grpRow.Sum(r => r.NbrRoom11), NbrRoom12 = grpRow.Sum(r => r.NbrRoom12),
                                  Rate1 = grpRow.Sum(r => r.Rate1), Rate2 = grpRow.Sum(r => r.Rate2), Rate3 = grpRow.Sum(r => r.Rate3), Rate4 = grpRow.Sum(r => r.Rate4), Rate5 = grpRow.Sum(r => r.Rate5), Rate6 = grpRow.Sum(r => r.Rate6),
                                  Rate7 = grpRow.Sum(r => r.Rate7), Rate8 = grpRow.Sum(r => r.Rate8), Rate9 = grpRow.Sum(r => r.Rate9), Rate10 = grpRow.Sum(r => r.Rate10), Rate11 = grpRow.Sum(r => r.Rate11), Rate12 = grpRow.Sum(r => r.Rate12),
                                  UserTotal1 = grpRow.Sum(r => (r.NbrRoom1 * r.Rate1)), UserTotal2 = grpRow.Sum(r => (r.NbrRoom2 * r.Rate2)), UserTotal3 = grpRow.Sum(r => (r.NbrRoom3 * r.Rate3)), UserTotal4 = grpRow.Sum(r => (r.NbrRoom4 * r.Rate4)), UserTotal5 = grpRow.Sum(r => (r.NbrRoom5 * r.Rate5)), UserTotal6 = grpRow.Sum(r => (r.NbrRoom6 * r.Rate6)),
                                  UserTotal7 = grpRow.Sum(r => (r.NbrRoom7 * r.Rate7)), UserTotal8 = grpRow.Sum(r => (r.NbrRoom8 * r.Rate8)), UserTotal9 = grpRow.Sum(r => (r.NbrRoom9 * r.Rate9)), UserTotal10 = grpRow.Sum(r => (r.NbrRoom10 * r.Rate10)), UserTotal11 = grpRow.Sum(r => (r.NbrRoom11 * r.Rate11)), UserTotal12 = grpRow.Sum(r => (r.NbrRoom12 * r.Rate12))
                              };

            // When every row has RosterCentreId -1 the group is empty and First throws.
            DCForecastGM rcTotal = groupResult.First();

            // The balance is the overall row minus the sum of the other rows: 40 overall rooms
            // less 15 gives 25.
            balanceRow.NbrRoom1 = otherRC.NbrRoom1 - rcTotal.NbrRoom1;
            balanceRow.NbrRoom2 = otherRC.NbrRoom2 - rcTotal.NbrRoom2;
            balanceRow.NbrRoom3 = otherRC.NbrRoom3 - rcTotal.NbrRoom3;
            balanceRow.NbrRoom4 = otherRC.NbrRoom4 - rcTotal.NbrRoom4;
            balanceRow.NbrRoom5 = otherRC.NbrRoom5 - rcTotal.NbrRoom5;
            balanceRow.NbrRoom6 = otherRC.NbrRoom6 - rcTotal.NbrRoom6;
            balanceRow.NbrRoom7 = otherRC.NbrRoom7 - rcTotal.NbrRoom7;
            balanceRow.NbrRoom8 = otherRC.NbrRoom8 - rcTotal.NbrRoom8;
            balanceRow.NbrRoom9 = otherRC.NbrRoom9 - rcTotal.NbrRoom9;
            balanceRow.NbrRoom10 = otherRC.NbrRoom10 - rcTotal.NbrRoom10;
            balanceRow.NbrRoom11 = otherRC.NbrRoom11 - rcTotal.NbrRoom11;
            balanceRow.NbrRoom12 = otherRC.NbrRoom12 - rcTotal.NbrRoom12;

            // The same subtraction for money: an overall UserTotal of 5000 less 2000 leaves 3000.
            // The overall row's stored UserTotal is used, not its rooms times its rate.
            balanceRow.UserTotal1 = otherRC.UserTotal1 - rcTotal.UserTotal1;
            balanceRow.UserTotal2 = otherRC.UserTotal2 - rcTotal.UserTotal2;
            balanceRow.UserTotal3 = otherRC.UserTotal3 - rcTotal.UserTotal3;
            balanceRow.UserTotal4 = otherRC.UserTotal4 - rcTotal.UserTotal4;
            balanceRow.UserTotal5 = otherRC.UserTotal5 - rcTotal.UserTotal5;
            balanceRow.UserTotal6 = otherRC.UserTotal6 - rcTotal.UserTotal6;
            balanceRow.UserTotal7 = otherRC.UserTotal7 - rcTotal.UserTotal7;
            balanceRow.UserTotal8 = otherRC.UserTotal8 - rcTotal.UserTotal8;
            balanceRow.UserTotal9 = otherRC.UserTotal9 - rcTotal.UserTotal9;
            balanceRow.UserTotal10 = otherRC.UserTotal10 - rcTotal.UserTotal10;
            balanceRow.UserTotal11 = otherRC.UserTotal11 - rcTotal.UserTotal11;
            balanceRow.UserTotal12 = otherRC.UserTotal12 - rcTotal.UserTotal12;

            // The balance rate is the average rate implied by the remaining rooms and money: 3000
            // / 25 = 120. When the room difference is zero or negative the rate is set to 0, which
            // also avoids a decimal divide-by-zero.
            balanceRow.Rate1 = balanceRow.NbrRoom1 > 0 ? balanceRow.UserTotal1 / balanceRow.NbrRoom1 : 0;
            balanceRow.Rate2 = balanceRow.NbrRoom2 > 0 ? balanceRow.UserTotal2 / balanceRow.NbrRoom2 : 0;
            balanceRow.Rate3 = balanceRow.NbrRoom3 > 0 ? balanceRow.UserTotal3 / balanceRow.NbrRoom3 : 0;
            balanceRow.Rate4 = balanceRow.NbrRoom4 > 0 ? balanceRow.UserTotal4 / balanceRow.NbrRoom4 : 0;
            balanceRow.Rate5 = balanceRow.NbrRoom5 > 0 ? balanceRow.UserTotal5 / balanceRow.NbrRoom5 : 0;
            balanceRow.Rate6 = balanceRow.NbrRoom6 > 0 ? balanceRow.UserTotal6 / balanceRow.NbrRoom6 : 0;
            balanceRow.Rate7 = balanceRow.NbrRoom7 > 0 ? balanceRow.UserTotal7 / balanceRow.NbrRoom7 : 0;
            balanceRow.Rate8 = balanceRow.NbrRoom8 > 0 ? balanceRow.UserTotal8 / balanceRow.NbrRoom8 : 0;
            balanceRow.Rate9 = balanceRow.NbrRoom9 > 0 ? balanceRow.UserTotal9 / balanceRow.NbrRoom9 : 0;
            balanceRow.Rate10 = balanceRow.NbrRoom10 > 0 ? balanceRow.UserTotal10 / balanceRow.NbrRoom10 : 0;
            balanceRow.Rate11 = balanceRow.NbrRoom11 > 0 ? balanceRow.UserTotal11 / balanceRow.NbrRoom11 : 0;
            balanceRow.Rate12 = balanceRow.NbrRoom12 > 0 ? balanceRow.UserTotal12 / balanceRow.NbrRoom12 : 0;
        }

        /// <summary>
        /// Each row of the list is handled on its own. Only periods whose IsChanged flag is set are
        /// written, in order from 1 to 12, and the same user name goes with every save.
        /// </summary>
        public static void SaveDCForecastForGM(List<DCForecastGM> saveList, string currentUser)
        {
            DataLayer dataLayer;
            bool isOtherRC;
            int totalTypeID;

            foreach (DCForecastGM row in saveList)
            {
                // A new DataLayer is made for each row and shared by that row's period saves.
                dataLayer = new DataLayer();
                isOtherRC = false;
                // The same total type id goes with every save made by this method.
                totalTypeID = 8;
                // Only the balance row is saved with isOtherRC true; it is still saved under its
                // own SiteId and RosterCentreId.
                if (row.IsBalance) { isOtherRC = true; }

                // An unchanged period makes no data-layer call, so a row with no flags set writes
                // nothing.
                if (row.IsChanged1)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate1, row.EndDate1, row.NbrRoom1, row.Rate1, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged2)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate2, row.EndDate2, row.NbrRoom2, row.Rate2, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged3)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate3, row.EndDate3, row.NbrRoom3, row.Rate3, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged4)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate4, row.EndDate4, row.NbrRoom4, row.Rate4, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged5)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate5, row.EndDate5, row.NbrRoom5, row.Rate5, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged6)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate6, row.EndDate6, row.NbrRoom6, row.Rate6, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged7)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate7, row.EndDate7, row.NbrRoom7, row.Rate7, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged8)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate8, row.EndDate8, row.NbrRoom8, row.Rate8, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged9)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate9, row.EndDate9, row.NbrRoom9, row.Rate9, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged10)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate10, row.EndDate10, row.NbrRoom10, row.Rate10, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged11)
                {
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate11, row.EndDate11, row.NbrRoom11, row.Rate11, totalTypeID, currentUser, dataLayer);
                }

                if (row.IsChanged12)
                {
                    // The twelfth period is the last column checked; each period uses its own
                    // start and end dates from the row.
                    SaveDCForecastForGMItem(row.SiteId, row.RosterCentreId, isOtherRC, row.StartDate12, row.EndDate12, row.NbrRoom12, row.Rate12, totalTypeID, currentUser, dataLayer);
                }
            }
        }

        /// <summary>
        /// Converts one period's room count into a daily value and passes it to the data layer
        /// together with the rate, which is not changed.
        /// </summary>
        private static void SaveDCForecastForGMItem(int siteID, int rosterCenterID, bool isOtherRC, DateTime startDate, DateTime endDate, decimal nbrRoom, decimal rate, int totalTypeID, string user, DataLayer dataLayer)
        {
            // The day count includes both ends: the 1st to the 30th of a month gives 29 + 1 = 30.
            // Days drops any part-day, and an end date one day before the start gives 0, which
            // makes the division below throw DivideByZeroException.
            int days = endDate.Subtract(startDate).Days + 1;
            // 300 rooms over a 30-day period gives a daily forecast of 10. Decimal division keeps
            // the fraction, so 100 rooms over 30 days gives about 3.33.
            decimal dailyForecast = nbrRoom / days;

            // The stored forecast is the per-day figure, not the period total, while the start and
            // end dates still describe the whole period.
            dataLayer.SaveDCForecastForGM(siteID, rosterCenterID, isOtherRC, startDate, endDate, dailyForecast, rate, totalTypeID, user);
        }
    }
}
