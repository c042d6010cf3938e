/*
 * Computes one Pickup forecast row for a site and a stay date. It combines current and last-year
 * PMS holdings, smoothed historical pickup, site metadata, forecast and budget figures, a
 * day-marker rate and competitor rates. BuildOnePickupData reads its settings from metadata and
 * splits the smoothed history dates into an all-season (AS) set and a standard set. It takes the
 * last smoothed PPMS entry of each set and derives total pickup and estimated rate twice, once per
 * set. It then rescales, cross-fills and caps these values against available rooms before adding
 * average projected RevPAR. FindHistoricalPickupYieldEvent picks a historical yield event through
 * a chain of progressively looser matches.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Planet.Torvovel.TimeClock.Common;
#endregion

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {
        #region Helper Methods

        /// <summary>
        /// Returns the first event in list order whose IsSameDayOfWeek equals sameDoW. It tries an
        /// exact HistoricalDate match, then a PreviousDate on the first of dateEntry's month one
        /// year back, then any PreviousDate on or after that day. It repeats those three checks
        /// with lastYearDate passed through GetLastYearDate(lastYearDate, 1) and the month two
        /// years back. Null results only from an empty list, or when sameDoW is true and no event
        /// is other than same-day-of-week.
        /// </summary>
        private static PickupYieldEvent FindHistoricalPickupYieldEvent(List<PickupYieldEvent> historicalYieldEvents, DateTime dateEntry, DateTime lastYearDate, bool sameDoW)
        {
            var item = historicalYieldEvents.FirstOrDefault(i => i.HistoricalDate == lastYearDate && i.IsSameDayOfWeek == sameDoW);

            if (item == null)
            {
                /* Try prior month */
                var monthLastYear = new DateTime(dateEntry.Year - 1, dateEntry.Month, 1);
                item = historicalYieldEvents.FirstOrDefault(i => i.PreviousDate == monthLastYear && i.IsSameDayOfWeek == sameDoW);
                // The looser match takes the first event in list order dated on or after the month
                // start, not the closest one, so list ordering decides between several candidates.
                if (item == null)
                    item = historicalYieldEvents.FirstOrDefault(i => i.PreviousDate >= monthLastYear && i.IsSameDayOfWeek == sameDoW);
            }

            if (item == null)
            {
                /* Try extending historical date by one week */
                lastYearDate = GetLastYearDate(lastYearDate, 1);
                item = historicalYieldEvents.FirstOrDefault(i => i.HistoricalDate == lastYearDate && i.IsSameDayOfWeek == sameDoW);
                if (item == null)
                {
                    /* Try prior month */
                    var monthLastYear = new DateTime(dateEntry.Year - 2, dateEntry.Month, 1);
                    // The second month fallback goes two years back: an entry in March of year Y
                    // looks for March 1 of year Y-2.
                    item = historicalYieldEvents.FirstOrDefault(i => i.PreviousDate == monthLastYear && i.IsSameDayOfWeek == sameDoW);
                    if (item == null)
                        item = historicalYieldEvents.FirstOrDefault(i => i.PreviousDate >= monthLastYear && i.IsSameDayOfWeek == sameDoW);
                }
            }

            if (item == null)
            {
                // When a same-day-of-week match was requested, the last resort takes the first
                // event that is not same-day-of-week; otherwise it takes whatever event comes
                // first.
                if (sameDoW)
                {
                    /* Try return any other value */
                    item = historicalYieldEvents.FirstOrDefault(i => !i.IsSameDayOfWeek);
                }
                else
                    item = historicalYieldEvents.FirstOrDefault();
            }

            return item;
        }
                
        /// <summary>
        /// Builds the Pickup for dateEntry. When pmsHoldingsList has no row dated exactly
        /// dateEntry, only SiteId, DateEndPeriod and the two smoothed counts are set and every
        /// other field keeps its default. Both GetSmoothedPickupPPMSList calls share the three
        /// override ref variables, so the second call receives whatever the first one left in them.
        /// </summary>
        private static Pickup BuildOnePickupData(int siteID, decimal resortDemandAdjust, DateTime dateEntry, DateTime dateEntryLast, DateTime dateFrom, DateTime dateFromLast, DateTime today, DateTime todayAdjust, decimal washPercent, decimal adjustPickup, string lowYieldGroup, decimal adjustDayMarker, string publicRateGroup, List<SiteMetaData> siteMetaDataList, SiteCompetitorAverageRate compAvgRateItem, List<PickupYieldEvent> yieldEventList, List<PickupYieldEvent> yieldEventLastList, List<HistoricalPickup> historicalPickupList, SiteDemandLevel siteDemandLevel, int defaultDemandLevelId, List<SiteDemandCurve> siteDemandCurveList, List<PickupPMS> pmsHoldingsList, List<PickupPMS> pmsHoldingsLastList, List<Booking> cancelledBookingList, PickupForecastBudget forecastBudgetItem, AverageSeasonRate avgSeasonRateItem, PickupHistoricalDates historicalDate, PmsDayMarker pmsDaymarker, List<SiteSeason> siteSeaonList)
        {
            Pickup pickup = new Pickup();

            /* Get metadata settings */
            const int smoothingDayStd = 7;
            // The two smoothing constants set both the smoothing windows passed to the PPMS calls
            // and the holdings lookup range computed below.
            const int smoothingDayPS = 3;
            // lo1Rate falls back to 0 when the metadata entry with type id 2 is missing or its
            // Value is null.
            var lo1RateData = siteMetaDataList.FirstOrDefault(i => i.MetaDataTypeId == 2);
            var lo1Rate = lo1RateData != null ? lo1RateData.Value ?? 0 : 0;

            var dayMarkerData = siteMetaDataList.FirstOrDefault(i => i.MetaDataTypeId == 7);
            var yieldPeriodData = siteMetaDataList.FirstOrDefault(i => i.MetaDataTypeId == 5);
            var totalPickupDaysData = siteMetaDataList.FirstOrDefault(i => i.MetaDataTypeId == 6);

            // Missing or null metadata values fall back to 21, 45 and 90 days; Convert.ToInt32
            // rounds a fractional decimal to the nearest integer, with ties going to even.
            var dayMarkerDays = dayMarkerData != null && dayMarkerData.Value != null 
                ? Convert.ToInt32(dayMarkerData.Value.Value) 
                : 21;

            var yieldPeriodDays = yieldPeriodData != null && yieldPeriodData.Value != null
                ? Convert.ToInt32(yieldPeriodData.Value.Value)
                : 45;

            var totalPickupDays = totalPickupDaysData != null && totalPickupDaysData.Value != null
                ? Convert.ToInt32(totalPickupDaysData.Value.Value)
                : 90;

            /* Add Details */
            var smoothedDatesList = GetSmoothedPickupDates(siteID, dateEntry, dateFrom, yieldEventList, yieldEventLastList, historicalPickupList, siteDemandLevel, today, totalPickupDays);

            // The two counts differ only in the final flag; the true variant becomes
            // RecentDemandLevelCount.
            var smoothedCount = BuildSmoothedSetCount(smoothedDatesList, siteSeaonList, false);
            var recentDemandLevelCount = BuildSmoothedSetCount(smoothedDatesList, siteSeaonList, true);
            // seasonDefault is null when no season carries the default demand level id, and it is
            // passed on to both PPMS calls as it is.
            var seasonDefault = siteSeaonList.FirstOrDefault(i => i.DemandLevelId == defaultDemandLevelId);

            // Only dates flagged IsAllSeasonSet feed the AS series. The standard set below keeps
            // non-all-season dates that are either at the current demand level (flag equal to 1)
            // or yield events, so a date can fall into neither set.
            var smoothedDatesListSeasonAdj = smoothedDatesList.Where(i => i.IsAllSeasonSet).ToList();
            // Curves are narrowed to the date's demand level; siteDemandLevel must not be null
            // here, or this dereference throws.
            var siteDemandCurveListPickup = siteDemandCurveList.Where(i => i.DemandLevelId == siteDemandLevel.DemandLevelId).ToList();
            decimal? overrideRate = null;
            decimal? overrideOccupanyPerformance = null;
            decimal? overrideRatePerformance = null;
            var pickupPPMSList = GetSmoothedPickupPPMSList(siteID, dateEntry, lowYieldGroup, publicRateGroup, smoothingDayStd, smoothingDayPS,
                smoothedDatesListSeasonAdj, siteDemandCurveListPickup, historicalPickupList,
                pmsHoldingsList, pmsHoldingsLastList, seasonDefault, true, ref overrideRate, ref overrideOccupanyPerformance, ref overrideRatePerformance);

            var smoothedDatesListStd = smoothedDatesList.Where(i => !i.IsAllSeasonSet && (i.IsCurrentDemandLevel == 1 || i.IsYieldEvent)).ToList();
            var pickupPPMSListStd = GetSmoothedPickupPPMSList(siteID, dateEntry, lowYieldGroup, publicRateGroup, smoothingDayStd, smoothingDayPS,
                smoothedDatesListStd, siteDemandCurveListPickup, historicalPickupList,
                pmsHoldingsList, pmsHoldingsLastList, seasonDefault, false, ref overrideRate, ref overrideOccupanyPerformance, ref overrideRatePerformance);

            // Collects every PMS row dated exactly dateEntry; an empty result skips the whole
            // build block below.
            var pmsHoldingsItem = pmsHoldingsList.Where(i => i.Date == dateEntry).ToList();

            // With todayAdjust at day T, the range runs from T-8 to T-4 days, derived from the
            // smoothing constants 7 and 3.
            var rangeDateFromDate = todayAdjust.AddDays(-1 * (smoothingDayStd + 1));
            var rangeDateToDate = todayAdjust.AddDays(-1 * (smoothingDayPS + 1));

            /* Building pickup result */
            pickup.SiteId = siteID;
            pickup.DateEndPeriod = dateEntry;
            pickup.SmoothedDatesCount = smoothedCount;
            pickup.RecentDemandLevelCount = recentDemandLevelCount;

            if (pmsHoldingsItem.Count > 0)
            {
                /* Ok, have current database holdings */
                var holdingsItem = GetCurrentHoldingItem(pmsHoldingsItem, rangeDateFromDate, rangeDateToDate, dateFrom);
                var lastHoldingsItem = GetHistoricalHoldingItem(dateEntry, dateEntryLast, dateFromLast, pmsHoldingsList, pmsHoldingsLastList, cancelledBookingList, historicalDate);
                var actualHoldingsItem = GetActualHoldingItem(pmsHoldingsItem);
                var lastActualHoldingsItem = GetHistoricalActualHoldingItem(dateEntry, dateEntryLast, pmsHoldingsList, pmsHoldingsLastList, historicalDate);
                // Only the last entry of each smoothed list is used. An empty list gives null,
                // which later becomes zero inputs for the standard calculation or skips the
                // AS-specific steps.
                var pickupPPMSItem = pickupPPMSListStd.Count > 0 ? pickupPPMSListStd.Last() : null;
                var pickupPPMSItemAS = pickupPPMSList.Count > 0 ? pickupPPMSList.Last() : null;
                
                if (holdingsItem != null)
                {
                    pickup.RoomsAvailable = holdingsItem.Availability;
                    // Future dates, non-zero holdings and periods not flagged as change-over keep
                    // the range holdings. A past or current date with zero holdings in a
                    // change-over period uses the actual holdings instead, or 0 when there are
                    // none.
                    if (dateEntry > today || holdingsItem.Holdings != 0 || !holdingsItem.IsChangeOverPeriod)
                        pickup.Holdings = holdingsItem.Holdings;
                    else
                        pickup.Holdings = actualHoldingsItem != null ? actualHoldingsItem.Holdings : 0;

                    pickup.AccomRevenue = holdingsItem.AccomRevenue;
                    pickup.LowYieldHoldings = holdingsItem.LowYieldHoldings;
                    pickup.LowYieldHoldingsInDemand = holdingsItem.LowYieldHoldingsInDemand;
                    pickup.PublicRatesBookings = (holdingsItem.PublicHoldings);
                    pickup.RecentDemandPublic = holdingsItem.RecentDemandPublic;
                    pickup.VeryRecentDemandPublic = holdingsItem.VeryRecentDemandPublic;
                    pickup.RecentDemandTotal = holdingsItem.RecentDemandTotal;

                    pickup.GroupHoldings = holdingsItem.GroupHoldings;
                    pickup.GroupAccomRevenue = holdingsItem.GroupAccomRevenue;

                    pickup.AllotmentHoldings = holdingsItem.AllotmentHoldings;
                    pickup.AllotmentRevenue = holdingsItem.AllotmentRevenue;

                    // Wash is zero when no rooms are available or the date is not after
                    // todayAdjust. Inside the pickup horizon it scales linearly with days out;
                    // beyond the horizon the full washPercent applies. Example: washPercent 0.1,
                    // 30 days out, totalPickupDays 90 and 60 group holdings give 0.1 * (30/90) *
                    // 60 = 2.
                    if (holdingsItem.Availability == 0 || dateEntry <= todayAdjust)
                        pickup.EstimatedWash = 0;
                    else if (dateEntry <= todayAdjust.AddDays(totalPickupDays))
                    {
                        double noDays = (dateEntry.Subtract(todayAdjust)).TotalDays;
                        // Days out is rounded to zero decimals through Utilities.ToRoundNDecimal
                        // before it is used as the scaling factor.
                        int noDaysInt = Convert.ToInt32(Utilities.ToRoundNDecimal(noDays, 0));

                        pickup.EstimatedWash = washPercent * (Convert.ToDecimal(noDaysInt) / totalPickupDays) * holdingsItem.GroupHoldings;
                    }
                    else
                        pickup.EstimatedWash = washPercent * holdingsItem.GroupHoldings;
                }

                // Last-year holdings fill the *Last fields; when no item is found they keep their
                // defaults.
                if (lastHoldingsItem != null)
                {
                    pickup.AccomRevenueHoldingsLast = lastHoldingsItem.AccomRevenue;
                    pickup.RoomsAvailableLast = lastHoldingsItem.Availability;
                    pickup.HoldingsLast = lastHoldingsItem.HoldingsLast;
                    pickup.HistoricalDate = lastHoldingsItem.HistoricalDate;
                    pickup.HistoricalEvent = lastHoldingsItem.HistoricalEvent;

                    pickup.GroupHoldingsLast = lastHoldingsItem.GroupHoldings;
                    pickup.GroupAccomRevenueLast = lastHoldingsItem.GroupAccomRevenue;
                }

                if (lastActualHoldingsItem != null)
                {
                    pickup.AccomRevenueLast = lastActualHoldingsItem.AccomRevenue;
                    pickup.RoomsSoldLast = lastActualHoldingsItem.HoldingsLast;
                    pickup.PersonNightsLast = lastActualHoldingsItem.PersonNightsLast;
                }

                /* Get forecast and budget */
                if (pickup.RoomsAvailable > 0 && forecastBudgetItem != null)
                {
                    // Forecast and budget values are copied only when rooms are available and an
                    // item exists; null fields become 0.
                    pickup.RoomsSoldForecast = forecastBudgetItem.RoomsSoldForecast ?? 0;
                    pickup.RoomsSoldBudget = forecastBudgetItem.RoomsSoldBudget ?? 0;
                    pickup.AccomRevenueBudget = forecastBudgetItem.AccomRevenueBudget ?? 0;
                    pickup.AccomRevenueForecast = forecastBudgetItem.AccomRevenueForecast ?? 0;
                }

                pickup.GroupWashLast = 0;
                pickup.Lo1Rate = lo1Rate;
                pickup.DateTodayAdjust = todayAdjust;
                pickup.DayMarkerRate = pmsDaymarker != null ? pmsDaymarker.Rate : 0;

                // Turns a percentage into a multiplier: adjustPickup 10 gives 1.10, and -20 gives
                // 0.80.
                decimal AdjustPickupMult = (100 + adjustPickup) / 100;

                decimal holdingsItemRecentDemandGroup;
                decimal lastHolidingsItemHolidings;
                decimal pickupPPMSItemSmoothedPickupRoomSold;
                decimal pickupPPMSItemSmoothedRoomSold;
                decimal holdingsItemHolidings;
                decimal holdingsItemRecentDemandTotal;
                int roomsAvailable; ;
                decimal holdingsItemGroupHoldings;

                // Null sources collapse to zero, so both BuildTotalPickupValue calls receive plain
                // numbers. holdingsItemGroupHoldings is read from pickup.GroupHoldings, which is
                // only assigned when holdingsItem was found.
                pickupPPMSItemSmoothedPickupRoomSold = pickupPPMSItem != null ? pickupPPMSItem.SmoothedPickupRoomSold : 0;
                pickupPPMSItemSmoothedRoomSold = pickupPPMSItem != null ? pickupPPMSItem.SmoothedRoomSold : 0;
                holdingsItemHolidings = holdingsItem != null ? holdingsItem.Holdings : 0;
                holdingsItemRecentDemandTotal = holdingsItem != null ? holdingsItem.RecentDemandTotal : 0;
                holdingsItemRecentDemandGroup = holdingsItem != null ? holdingsItem.RecentDemandGroup : 0;
                lastHolidingsItemHolidings = lastHoldingsItem != null ? lastHoldingsItem.HoldingsLast : 0;
                roomsAvailable = pickup.RoomsAvailable;
                holdingsItemGroupHoldings = pickup.GroupHoldings;

                // The AS call below differs from this standard call only in its two smoothed
                // inputs, which come from the last all-season PPMS entry.
                pickup.TotalPickup = BuildTotalPickupValue(dateEntry, dateFrom, today, todayAdjust, smoothingDayStd,
                    washPercent, resortDemandAdjust, roomsAvailable, AdjustPickupMult, pickupPPMSItemSmoothedPickupRoomSold,
                    pickupPPMSItemSmoothedRoomSold, holdingsItemHolidings, holdingsItemRecentDemandTotal,
                    holdingsItemRecentDemandGroup, lastHolidingsItemHolidings, holdingsItemGroupHoldings,
                    dayMarkerDays, yieldPeriodDays, totalPickupDays);

                if (pickupPPMSItemAS != null)
                {
                    var pickupPPMSItemASSmoothedPickupRoomSold = pickupPPMSItemAS.SmoothedPickupRoomSold;
                    var pickupPPMSItemASSmoothedRoomSold = pickupPPMSItemAS.SmoothedRoomSold;
                    pickup.TotalPickupAS = BuildTotalPickupValue(dateEntry, dateFrom, today, todayAdjust, smoothingDayStd,
                        washPercent, resortDemandAdjust, roomsAvailable, AdjustPickupMult, pickupPPMSItemASSmoothedPickupRoomSold,
                        pickupPPMSItemASSmoothedRoomSold, holdingsItemHolidings, holdingsItemRecentDemandTotal,
                        holdingsItemRecentDemandGroup, lastHolidingsItemHolidings, holdingsItemGroupHoldings,
                        dayMarkerDays, yieldPeriodDays, totalPickupDays);
                }

                var dayMarkerRate = pickup.DayMarkerRate;
                decimal ppmsItemSmoothedPickupRoomrate = pickupPPMSItem != null ? pickupPPMSItem.SmoothedPickupRoomRate : 0;

                // The standard estimated rate uses the standard smoothed pickup room rate, or 0
                // when there is no standard PPMS entry.
                pickup.EstimatedPickupRate = BuildEstimatedPickupRate(dateEntry, todayAdjust, adjustDayMarker, dayMarkerRate,
                    ppmsItemSmoothedPickupRoomrate, lo1Rate, yieldPeriodDays, siteMetaDataList, compAvgRateItem);

                if (pickupPPMSItemAS != null)
                {
                    var ppmsItemASSmoothedPickupRoomrate = pickupPPMSItemAS.SmoothedPickupRoomRate;

                    pickup.EstimatedPickupRateAS = BuildEstimatedPickupRate(dateEntry, todayAdjust, adjustDayMarker, dayMarkerRate,
                        ppmsItemASSmoothedPickupRoomrate, lo1Rate, yieldPeriodDays, siteMetaDataList, compAvgRateItem);
                }

                if (pickupPPMSItemAS != null)
                {
                    // A non-zero performance ratio scales the AS pickup and AS rate; a zero ratio
                    // leaves the value unchanged.
                    if (pickupPPMSItemAS.SmoothedOccupancyPerformanceRatio != 0)
                        pickup.TotalPickupAS = pickup.TotalPickupAS * pickupPPMSItemAS.SmoothedOccupancyPerformanceRatio;

                    if (pickupPPMSItemAS.SmoothedRoomRatePerformanceRatio != 0)
                        pickup.EstimatedPickupRateAS = pickup.EstimatedPickupRateAS * pickupPPMSItemAS.SmoothedRoomRatePerformanceRatio;
                }

                // A missing season item or a null AvgSeasonRate yields a multiplier of 1.
                decimal avgSeasonRateMultiple = avgSeasonRateItem != null ? avgSeasonRateItem.AvgSeasonRate ?? 1 : 1;

                // Within a fixed 45 days of todayAdjust, independent of yieldPeriodDays, and with
                // a non-zero day-marker rate, pickup is rescaled by season rate over day-marker
                // rate. Example: pickup 10, season rate 120 and day marker 100 give 12.
                if (dateEntry <= todayAdjust.AddDays(45) && dayMarkerRate != 0)
                    pickup.TotalPickup = pickup.TotalPickup * avgSeasonRateMultiple / dayMarkerRate;

                // The AS pickup is rescaled by its own estimated rate over adjustDayMarker times
                // the day-marker rate, under the same 45-day condition.
                if (dateEntry <= todayAdjust.AddDays(45) && dayMarkerRate != 0)
                    pickup.TotalPickupAS = pickup.TotalPickupAS * pickup.EstimatedPickupRateAS / (adjustDayMarker * dayMarkerRate);

                // A zero standard pickup borrows a positive AS pickup, and TotalPickupWasZero
                // records that the value was borrowed.
                if (pickup.TotalPickup == 0 && pickup.TotalPickupAS > 0)
                {
                    pickup.TotalPickup = pickup.TotalPickupAS;
                    pickup.TotalPickupWasZero = true;
                }

                decimal totalAlteration;
                // Projected occupancy is current holdings plus allotments, minus wash, plus
                // pickup.
                totalAlteration = holdingsItemHolidings + pickup.AllotmentHoldings - pickup.EstimatedWash + pickup.TotalPickup;

                // When the projection overshoots capacity but holdings plus allotments alone do
                // not, the rate is raised by the square root of the overshoot ratio. Example: a
                // projection of 121 against 100 rooms multiplies the rate by 1.1.
                if ((totalAlteration > roomsAvailable) && (holdingsItemHolidings + pickup.AllotmentHoldings < roomsAvailable))
                {
                    double totalAlterationDouble = Convert.ToDouble(Math.Abs(totalAlteration));
                    pickup.EstimatedPickupRate = Convert.ToDecimal(Math.Sqrt(totalAlterationDouble / roomsAvailable)) * pickup.EstimatedPickupRate;
                }

                // The same square-root rate lift is repeated for the AS pickup and AS rate.
                totalAlteration = holdingsItemHolidings + pickup.AllotmentHoldings - pickup.EstimatedWash + pickup.TotalPickupAS;

                if ((totalAlteration > roomsAvailable) && (holdingsItemHolidings + pickup.AllotmentHoldings < roomsAvailable))
                {
                    double totalAlterationDouble = Convert.ToDouble(Math.Abs(totalAlteration));
                    pickup.EstimatedPickupRateAS = Convert.ToDecimal(Math.Sqrt(totalAlterationDouble / roomsAvailable)) * pickup.EstimatedPickupRateAS;
                }

                // The projection is recomputed with the possibly borrowed pickup, then pickup is
                // cut so the projection equals roomsAvailable. Example: holdings 90, allotments 5,
                // wash 2 and pickup 10 against 100 rooms project 103, so pickup becomes 100 - 93 =
                // 7. The AS pickup gets no such cap.
                totalAlteration = holdingsItemHolidings + pickup.AllotmentHoldings - pickup.EstimatedWash + pickup.TotalPickup;

                if (totalAlteration > roomsAvailable)
                {
                    pickup.TotalPickup = roomsAvailable - (totalAlteration - pickup.TotalPickup);
                }

                // Without an AS entry, the AS pickup copies the final standard pickup, so it
                // already includes the cap just applied.
                if (pickupPPMSItemAS == null)
                {
                    pickup.TotalPickupAS = pickup.TotalPickup;
                }

                if (pickupPPMSItemAS == null)
                {
                    // Without an AS entry, the AS rate copies the standard rate after its
                    // square-root lift.
                    pickup.EstimatedPickupRateAS = pickup.EstimatedPickupRate;
                }

                // Calculate Average Projected Rev PAR
                BuildAverageProjectedRevPAR(pickup, siteMetaDataList, avgSeasonRateItem);
            }

            // Returns the same instance whether or not a holdings row was found for dateEntry.
            return pickup;
        }
        #endregion
    }
}
