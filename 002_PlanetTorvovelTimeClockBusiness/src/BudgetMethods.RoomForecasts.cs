/*
 * Builds room forecast figures for three uses: rolling daily rows into period totals, saving
 * edited forecasts, and listing a DM's forecasts. CreateNewPeriodDCRoomForecast groups daily rows
 * by roster centre within one date window and turns the summed totals and room counts into
 * weighted rates. SaveDCRoomForecast spreads each edited period forecast into per-day values and
 * saves them. It then re-reads the site's forecasts and saves, per date, the remainder left after
 * the primary sale centre figures. ListDMForecast gathers forecasts for each centre of an
 * employee, fills in missing rates from fallback estimate fields, and returns them by day, week or
 * month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public partial class BudgetMethods
    {
        /// <summary>
        /// Appends one summed row per roster centre that has rows inside the window to result. It
        /// does not clear result, so callers can call it once per window and collect every window
        /// in the same list.
        /// </summary>
        private static void CreateNewPeriodDCRoomForecast(List<DCRoomForecast> originalList, int siteId, DateTime startPeriod, DateTime endPeriod, List<DCRoomForecast> result)
        {
            // Centres are taken in order of first appearance in originalList, which sets the order
            // of the rows appended to result.
            var rcList = originalList.Select(item => item.RosterCentreId).Distinct().ToList();
            foreach (var rcId in rcList)
            {
                // Both window bounds are inclusive, so a row dated exactly on endPeriod is counted
                // in this window.
                var rcItems = originalList.Where(i => i.RosterCentreId == rcId && (i.DateEntry >= startPeriod && i.DateEntry <= endPeriod));

                // A centre with no rows in this window adds nothing, so windows can yield fewer
                // rows than there are centres.
                if (rcItems == null || rcItems.Count() <= 0)
                    continue;

                var rcNew = new DCRoomForecast();
                rcNew.SiteId = siteId;
                rcNew.RosterCentreId = rcId;
                // Name, DisplayIndex and IsBalance come from the first matching row, on the basis
                // that they are the same for every row of one centre.
                rcNew.Name = rcItems.First().Name;
                rcNew.DisplayIndex = rcItems.First().DisplayIndex;
                rcNew.IsBalance = rcItems.First().IsBalance;
                // DateEntry is set to the window start, so the summed row is keyed by the first
                // day of its period.
                rcNew.DateEntry = startPeriod;
                rcNew.DateStart = startPeriod;
                rcNew.DateEnd = endPeriod;

                // Nulls count as zero in the sums.
                rcNew.NbrRoomLast = rcItems.Sum(i => i.NbrRoomLast ?? 0);
                rcNew.UserTotalLast = rcItems.Sum(i => i.UserTotalLast ?? 0);
                // The rate is total divided by rooms over the whole window, which weights each day
                // by its rooms: 10 rooms at 300 plus 20 rooms at 600 gives 900 / 30 = 30. Zero
                // rooms gives a rate of 0 rather than a division error.
                rcNew.RateLast = (rcNew.NbrRoomLast == 0 && rcNew.NbrRoomLast != null) ? 0 : rcNew.UserTotalLast / rcNew.NbrRoomLast;

                rcNew.NbrRoomBudget = rcItems.Sum(i => i.NbrRoomBudget ?? 0);
                rcNew.UserTotalBudget = rcItems.Sum(i => i.UserTotalBudget ?? 0);
                rcNew.RateBudget = (rcNew.NbrRoomBudget == 0 && rcNew.NbrRoomBudget != null) ? 0 : rcNew.UserTotalBudget / rcNew.NbrRoomBudget;

                rcNew.NbrRoomForecast = rcItems.Sum(i => i.NbrRoomForecast ?? 0);
                rcNew.UserTotalForecast = rcItems.Sum(i => i.UserTotalForecast ?? 0);
                rcNew.RateForecast = (rcNew.NbrRoomForecast == 0 && rcNew.NbrRoomForecast != null) ? 0 : rcNew.UserTotalForecast / rcNew.NbrRoomForecast;

                rcNew.NbrRoomDCLast = rcItems.Sum(i => i.NbrRoomDCLast ?? 0);
                rcNew.UserTotalDCLast = rcItems.Sum(i => i.UserTotalDCLast ?? 0);
                rcNew.RateDCLast = (rcNew.NbrRoomDCLast == 0 && rcNew.NbrRoomDCLast != null) ? 0 : rcNew.UserTotalDCLast / rcNew.NbrRoomDCLast;
                // True only when every row in the window matches.
                rcNew.MatchesPLOnDate = !rcItems.Any(i => !i.MatchesPLOnDate);

                rcNew.NbrRoomPLLast = rcItems.Sum(i => i.NbrRoomPLLast ?? 0);
                rcNew.UserTotalPLLast = rcItems.Sum(i => i.UserTotalPLLast ?? 0);
                rcNew.RatePLLast = (rcNew.NbrRoomPLLast == 0 && rcNew.NbrRoomPLLast != null) ? 0 : rcNew.UserTotalPLLast / rcNew.NbrRoomPLLast;

                // Holdings are only summed and have no rate.
                rcNew.Holdings = rcItems.Sum(i => i.Holdings ?? 0);
                rcNew.GroupHoldings = rcItems.Sum(i => i.GroupHoldings ?? 0);
                result.Add(rcNew);
            }
        }

        /// <summary>
        /// Writes edited forecasts to the data layer, then rewrites the per-date remainder rows for
        /// the same site and date span. A null or empty saveList writes nothing at all, not even
        /// the remainder rows.
        /// </summary>
        public static void SaveDCRoomForecast(Guid? userId, int componentId, int organisationId, List<DCRoomForecast> saveList, int totalTypeId, string currentUser)
        {
            if (saveList != null && saveList.Count > 0)
            {
                var da = new DataLayer();
                foreach (var item in saveList)
                {
                    // Items not marked changed, or without a positive roster centre id, are
                    // skipped here but still widen the date span used below.
                    if (item.IsChanged && item.RosterCentreId > 0)
                    {
                        // Inclusive day count: a week from day 1 to day 7 is 6 days apart, plus 1,
                        // giving 7.
                        int nbrOfDay = item.DateEnd.Subtract(item.DateStart).Days + 1;
                        // The period totals are spread evenly into per-day values: 70 rooms over 7
                        // days gives 10 per day. A null forecast becomes 0.
                        var nbrRoom = item.NbrRoomForecast != null ? item.NbrRoomForecast.Value / Convert.ToDecimal(nbrOfDay) : 0;
                        var userTotal = item.UserTotalForecast != null ? item.UserTotalForecast.Value / Convert.ToDecimal(nbrOfDay) : 0;
                        // The rate is computed from the per-day figures and is 0 when there are no
                        // rooms.
                        var rate = nbrRoom == 0
                                       ? 0
                                       : (userTotal / nbrRoom);
                        da.SaveDCForecastInfo2(item.SiteId, item.RosterCentreId, null, null, null,
                                              item.DateStart, item.DateEnd,
                                              nbrRoom, Utilities.ToDouble(rate), Utilities.ToDouble(userTotal),
                                              0, totalTypeId, currentUser);
                    }
                }

                // The site id and the date bounds cover every item in saveList, changed or not.
                var siteId = saveList.Max(i => i.SiteId);
                var dateStart = saveList.Min(i => i.DateStart);
                var dateEnd = saveList.Max(i => i.DateEnd);
                // This read comes after the per-centre saves above.
                var existItemList = da.ListDCRoomForecast(userId, componentId, organisationId, siteId, string.Empty, false, false, dateStart, dateEnd);
                var nonSaleList = da.ListPrimarySaleCentreTotal(siteId, dateStart, dateEnd);
                foreach (var saleItem in nonSaleList)
                {
                    // Remainders are worked out per DateEntry, summing every existing forecast row
                    // for that date.
                    var exist = existItemList.Where(i => i.DateEntry == saleItem.DateEntry);

                    var existRoomForecast = exist.Sum(i => i.NbrRoomForecast ?? 0);
                    var existUserTotalForecast = exist.Sum(i => i.UserTotalForecast ?? 0);

                    // The remainder is what existing forecasts hold beyond the primary sale centre
                    // figure: 120 existing rooms minus 100 sale centre rooms leaves 20.
                    var systemRoomForecast = existRoomForecast - (saleItem.NbrRoomForecast ?? 0);
                    var systemTotalForecast = existUserTotalForecast - (saleItem.UserTotalForecast ?? 0);
                    var systemRate = (systemRoomForecast == 0 ? 0 : systemTotalForecast / systemRoomForecast);

                    // Remainder rows are saved with no roster centre, under the sale item's
                    // MiscSubcentreId, for a single day.
                    da.SaveDCForecastInfo2(siteId, null, null, saleItem.MiscSubcentreId, null,
                          saleItem.DateEntry, saleItem.DateEntry, systemRoomForecast, Utilities.ToDouble(systemRate), Utilities.ToDouble(systemTotalForecast),
                          0, totalTypeId, currentUser);
                }
            }
        }

        /// <summary>
        /// Returns the forecasts of every centre linked to employeeId with missing rates filled in.
        /// They come as daily rows when periodType is 1, and are passed window by window to
        /// CreateNewPeriodDMForecast when it is 2 or 3. Any other periodType returns an empty list.
        /// </summary>
        public static List<DMForecast> ListDMForecast(int organisationId, int siteId, int employeeId, int periodType, DateTime dateStart, DateTime dateEnd, bool showProjections, bool showActuals)
        {
            var da = new DataLayer();

            var dmList = new List<DMForecast>();
            // An employee with no centres yields an empty list.
            var centresOfDM = da.ListCentreOfDM(employeeId);
            foreach (var centre in centresOfDM)
            {
                dmList.AddRange(da.ListDMForecastByCentre(organisationId, siteId, centre.CentreId, dateStart, dateEnd, showProjections, showActuals));
            }
            foreach (var dmForecast in dmList)
            {
                // When there is a last-year total but no rate, the first non-zero of
                // RateEstimateLast, EstimatedSpendWO, EstimatedSpendF or EstimatedSpendB is used.
                // SpendLastSource records which one was used.
                if (dmForecast.UserTotalLast != null && dmForecast.UserTotalLast.Value != 0
                        && (dmForecast.RateLast == null || dmForecast.RateLast.Value == 0))
                {
                    if (dmForecast.RateEstimateLast != null && dmForecast.RateEstimateLast.Value != 0)
                    {
                        dmForecast.RateLast = dmForecast.RateEstimateLast;
                        dmForecast.SpendLastSource = "Revenue Centre’s Last Year Estimates Spend";
                    }
                    else if (dmForecast.EstimatedSpendWO != null && dmForecast.EstimatedSpendWO.Value != 0)
                    {
                        dmForecast.RateLast = dmForecast.EstimatedSpendWO;
                        dmForecast.SpendLastSource = dmForecast.EstimatedSpendWOName;
                    }
                    else if (dmForecast.EstimatedSpendF != null && dmForecast.EstimatedSpendF.Value != 0)
                    {
                        dmForecast.RateLast = dmForecast.EstimatedSpendF;
                        dmForecast.SpendLastSource = dmForecast.EstimatedSpendFName;
                    }
                    else if (dmForecast.EstimatedSpendB != null && dmForecast.EstimatedSpendB.Value != 0)
                    {
                        dmForecast.RateLast = dmForecast.EstimatedSpendB;
                        dmForecast.SpendLastSource = dmForecast.EstimatedSpendBName;
                    }

                    // Rooms are derived from total / rate only when some rate was found. Otherwise
                    // NbrRoomLast keeps its loaded value.
                    if (dmForecast.RateLast != null && dmForecast.RateLast.Value != 0)
                    {
                        dmForecast.NbrRoomLast = dmForecast.UserTotalLast.Value / dmForecast.RateLast.Value;
                    }
                }

                if (dmForecast.UserTotalBudget != null && dmForecast.UserTotalBudget.Value != 0
                     && (dmForecast.RateBudget == null || dmForecast.RateBudget.Value == 0))
                {
                    // Here RateForecastKPI is still as loaded, because the forecast block below
                    // runs after this one.
                    if (dmForecast.RateForecastKPI != null && dmForecast.RateForecastKPI.Value != 0)
                    {
                        dmForecast.RateBudget = dmForecast.RateForecastKPI;
                        dmForecast.SpendBudgetSource = "Revenue Centre’s BudgetForecast Spend";
                    }
                    else if (dmForecast.EstimatedSpendB != null && dmForecast.EstimatedSpendB.Value != 0)
                    {
                        dmForecast.RateBudget = dmForecast.EstimatedSpendB;
                        dmForecast.SpendBudgetSource = dmForecast.EstimatedSpendBName;
                    }
                    else if (dmForecast.EstimatedSpendF != null && dmForecast.EstimatedSpendF.Value != 0)
                    {
                        dmForecast.RateBudget = dmForecast.EstimatedSpendF;
                        dmForecast.SpendBudgetSource = dmForecast.EstimatedSpendFName;
                    }
                    else if (dmForecast.EstimatedSpendWO != null && dmForecast.EstimatedSpendWO.Value != 0)
                    {
                        dmForecast.RateBudget = dmForecast.EstimatedSpendWO;
                        dmForecast.SpendBudgetSource = dmForecast.EstimatedSpendWOName;
                    }

                    if (dmForecast.RateBudget != null && dmForecast.RateBudget.Value != 0)
                    {
                        dmForecast.NbrRoomBudget = dmForecast.UserTotalBudget.Value / dmForecast.RateBudget.Value;
                    }
                }

                // This block runs after the budget block, so a budget rate filled in above can
                // serve as the forecast fallback here.
                if (dmForecast.UserTotalForecastKPI != null && dmForecast.UserTotalForecastKPI.Value != 0
                   && (dmForecast.RateForecastKPI == null || dmForecast.RateForecastKPI.Value == 0))
                {
                    // With projections shown, EstimatedSpendE is tried first. The fallback chain
                    // below is used only if that leaves the rate empty.
                    if (showProjections)
                    {
                        if (dmForecast.EstimatedSpendE != null && dmForecast.EstimatedSpendE.Value != 0)
                        {
                            dmForecast.RateForecastKPI = dmForecast.EstimatedSpendE;
                            dmForecast.SpendGMForecastSource = dmForecast.EstimatedSpendEName;
                        }
                    }
                    if (dmForecast.RateForecastKPI == null || dmForecast.RateForecastKPI.Value == 0)
                    {
                        if (dmForecast.RateBudget != null && dmForecast.RateBudget.Value != 0)
                        {
                            dmForecast.RateForecastKPI = dmForecast.RateBudget;
                            dmForecast.SpendGMForecastSource = "Revenue Centre’s Forecast Spend";
                        }
                        else if (dmForecast.EstimatedSpendB != null && dmForecast.EstimatedSpendB.Value != 0)
                        {
                            dmForecast.RateForecastKPI = dmForecast.EstimatedSpendB;
                            dmForecast.SpendGMForecastSource = dmForecast.EstimatedSpendBName;
                        }
                        else if (dmForecast.EstimatedSpendF != null && dmForecast.EstimatedSpendF.Value != 0)
                        {
                            dmForecast.RateForecastKPI = dmForecast.EstimatedSpendF;
                            dmForecast.SpendGMForecastSource = dmForecast.EstimatedSpendFName;
                        }
                        else if (dmForecast.EstimatedSpendWO != null && dmForecast.EstimatedSpendWO.Value != 0)
                        {
                            dmForecast.RateForecastKPI = dmForecast.EstimatedSpendWO;
                            dmForecast.SpendGMForecastSource = dmForecast.EstimatedSpendWOName;
                        }
                    }

                    // As above, forecast rooms are set only when a non-zero rate exists.
                    if (dmForecast.RateForecastKPI != null && dmForecast.RateForecastKPI.Value != 0)
                    {
                        dmForecast.NbrRoomForecastKPI = dmForecast.UserTotalForecastKPI.Value / dmForecast.RateForecastKPI.Value;
                    }
                }
            }

            var result = new List<DMForecast>();
            // Daily rows are returned as loaded, with DateStart and DateEnd set to their own
            // DateEntry on the same objects.
            if (periodType == 1)//1:day
                foreach (var item in dmList)
                {
                    item.DateEnd = item.DateStart = item.DateEntry;
                    result.Add(item);
                }
            if (periodType == 2)//weekly
            {
                // Weekly windows start at dateStart and step 7 days while the start is before
                // dateEnd. Days 1 to 10 give windows 1–7 and 8–14, so the last window can run past
                // dateEnd. Equal dates give no window.
                for (var s = dateStart; s < dateEnd; s = s.AddDays(7))
                {
                    var e  = s.AddDays(6);
                    CreateNewPeriodDMForecast(dmList, organisationId, siteId, s, e, result);
                }
            }
            if (periodType == 3)//monthly
            {
                for (var s = dateStart; s < dateEnd; s = s.AddMonths(1))
                {
                    // Each monthly window ends the day before the next month's start, so starting
                    // on the first of a month covers that whole calendar month.
                    var e = s.AddMonths(1).AddDays(-1);
                    CreateNewPeriodDMForecast(dmList, organisationId, siteId, s, e, result);
                }
            }
            return result;
        }
    }
}
