/*
 * Builds two kinds of pickup forecast data. BuildAverageProjectedRevPAR fills derived rates on a
 * Pickup and blends four metadata-weighted inputs into projected RevPAR, holdings and rate; the
 * same four weights, read once from site metadata, are used by all three blends in the same order.
 * GetSmoothedPickupDates picks the historical comparison dates for one entry date: past event
 * dates, same-weekday history in a recent window, the last-year equivalent, and last-year dates
 * one and two weeks either side. It delegates the side-week rows to
 * AddLastYearSmoothedPickupDates, which appends into the same result list. Each row carries a
 * FromDate shifted by the entry's own lead time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {
        /// <summary>
        /// Fills Rate, RateLast, HoldingsRateLast, AvgProjectedRevPar, AvgProjectedHoldings and
        /// AvgEstimateRate on the given pickup and does nothing when pickup is null. A null
        /// avgSeasonRateItem, or a null four-week average on it, turns the four-week inputs into 0,
        /// so that weight then multiplies zero.
        /// </summary>
        private static void BuildAverageProjectedRevPAR(Pickup pickup, List<SiteMetaData> siteMetaDataList, AverageSeasonRate avgSeasonRateItem)
        {
            #region Build the Rate For 1 Day event and last year and the Averages
            //this is where we build the pickup variables that require more than
            //one of the item properties list to populate
            //example.  we need to create pickup.Rate but all we have is AccomRevenue and Holdings
            if (pickup != null)
            {
                // Each ratio falls back to 0 on a non-positive denominator instead of dividing by
                // zero. For example, AccomRevenue 5000 over Holdings 50 gives a Rate of 100.
                pickup.Rate = pickup.Holdings > 0 ? pickup.AccomRevenue / pickup.Holdings : 0;
                // RateLast divides by RoomsSoldLast, while HoldingsRateLast divides a separate
                // revenue figure by HoldingsLast.
                pickup.RateLast = pickup.RoomsSoldLast > 0 ? pickup.AccomRevenueLast / pickup.RoomsSoldLast : 0;
                pickup.HoldingsRateLast = pickup.HoldingsLast > 0 ? pickup.AccomRevenueHoldingsLast / pickup.HoldingsLast : 0;

                //now for the Projected Averages
                var siteMetaDataWeightProjectedRevPAR = siteMetaDataList
                                                   .FirstOrDefault(i => i.MetaDataTypeId == (int)MetaDataType.Values.SeasonWeightingCachedProjectionRevPAR);

                // FirstOrDefault keeps the first row of each metadata type, and a type that is
                // absent gives null, which drops its term from every blend below. This variable
                // holds the SeasonWeightingRecentRevPAR weight, and each blend pairs it with its
                // second term.
                var siteMetaDataWeightProjectedOccupancy = siteMetaDataList
                                                    .FirstOrDefault(i => i.MetaDataTypeId == (int)MetaDataType.Values.SeasonWeightingRecentRevPAR);

                var siteMetaDataWeightActualRevPARLastYear = siteMetaDataList
                                                    .FirstOrDefault(i => i.MetaDataTypeId == (int)MetaDataType.Values.SeasonWeightingLastYearRevPAR);

                var siteMetaDataWeightActualRevPAR4Weeks = siteMetaDataList
                                                    .FirstOrDefault(i => i.MetaDataTypeId == (int)MetaDataType.Values.SeasonWeightingAllSeasonsRevPAR);


                #region Projected RevPAR
                //we need to work out if there is over booking. if so we calc it
                decimal projectedRevPAR = pickup.ProjectedRevParAS;
                // This is the holdings figure used when there is no overbooking. The branch below
                // replaces it, and projectedRevPAR, when committed rooms plus the all-season
                // pickup exceed RoomsAvailable.
                decimal cappedHoldings = pickup.HoldingsLessEstimatedWash + pickup.TotalPickupAS + pickup.AllotmentHoldings;

                // Example: RoomsAvailable 100, Holdings 80, AllotmentHoldings 10, EstimatedWash 5
                // and TotalPickupAS 30 give 115, which is over 100. The test is skipped when
                // RoomsAvailable is 0, so the division below never sees zero.
                if (pickup.RoomsAvailable > 0
                    && (pickup.Holdings + pickup.AllotmentHoldings - pickup.EstimatedWash + pickup.TotalPickupAS) > pickup.RoomsAvailable)
                {
                    // Only the rooms still free can be picked up. In the example this is 100 − (80
                    // + 10 − 5) = 15.
                    decimal cappedHoldingsFigure = (decimal)pickup.RoomsAvailable -
                                                    (pickup.Holdings + pickup.AllotmentHoldings - pickup.EstimatedWash);
                    // The free share of rooms is 15 / 100 = 0.15. If committed rooms alone already
                    // exceed RoomsAvailable, this share is negative and lowers both results below.
                    decimal cappedPct = cappedHoldingsFigure / (decimal)pickup.RoomsAvailable;

                    // Pickup revenue per available room is rebuilt from the free share at the
                    // estimated all-season pickup rate. In the example the added term is 0.15 ×
                    // EstimatedPickupRateAS.
                    projectedRevPAR = pickup.RevPar - pickup.GroupWashRevPar +
                                      (cappedPct * pickup.EstimatedPickupRateAS);

                    cappedHoldings = pickup.HoldingsLessEstimatedWash + cappedHoldingsFigure +
                                                pickup.AllotmentHoldings;
                }

                // RevParToday is ProjectedRevPar. It is a different input from projectedRevPAR,
                // which comes from ProjectedRevParAS or from the overbooking recalculation.
                decimal RevParToday = pickup.ProjectedRevPar;
                decimal RevParLast = pickup.RevParLast;
                decimal projectedParAll = (avgSeasonRateItem == null || avgSeasonRateItem.AverageRevPAR4Weeks == null
                                          ? 0
                                          : avgSeasonRateItem.AverageRevPAR4Weeks.Value);
                // Four-way weighted blend: weights come from site metadata and a null weight drops
                // its term. The weights are not normalised, so the result is a plain weighted sum.
                // Example: weights 0.4, 0.3, 0.2, 0.1 with values 100, 90, 80, 70 give 40+27+16+7
                // = 90. A metadata type missing from siteMetaDataList drops its term too.
                decimal AvgProjectedRevPar = ((siteMetaDataWeightProjectedRevPAR?.Value != null)
                                               ? (decimal)siteMetaDataWeightProjectedRevPAR.Value * projectedRevPAR
                                               : 0)
                                            + ((siteMetaDataWeightProjectedOccupancy?.Value != null)
                                               ? (decimal)siteMetaDataWeightProjectedOccupancy.Value * RevParToday
                                               : 0)
                                            + ((siteMetaDataWeightActualRevPARLastYear?.Value != null)
                                               ? (decimal)siteMetaDataWeightActualRevPARLastYear.Value * RevParLast
                                               : 0)
                                            + ((siteMetaDataWeightActualRevPAR4Weeks?.Value != null)
                                               ? (decimal)siteMetaDataWeightActualRevPAR4Weeks.Value * projectedParAll
                                               : 0);


                pickup.AvgProjectedRevPar = AvgProjectedRevPar;
                #endregion
                #region Projected Holdings
                // The holdings blend uses cappedHoldings where the RevPAR blend used
                // projectedRevPAR. Overbooked nights therefore contribute the capped room count
                // here.
                decimal projectedRoomsAll = (avgSeasonRateItem == null || avgSeasonRateItem.AverageRoomSold4Weeks == null
                                          ? 0
                                          : avgSeasonRateItem.AverageRoomSold4Weeks.Value);
                decimal projectedRooms = pickup.ProjectedHoldings;

                decimal AvgProjectedHoldings = ((siteMetaDataWeightProjectedRevPAR?.Value != null)
                                                ? (decimal)siteMetaDataWeightProjectedRevPAR.Value * cappedHoldings
                                                : 0)
                                            + ((siteMetaDataWeightProjectedOccupancy?.Value != null)
                                               ? (decimal)siteMetaDataWeightProjectedOccupancy.Value * projectedRooms
                                               : 0)
                                            + ((siteMetaDataWeightActualRevPARLastYear?.Value != null)
                                               ? (decimal)siteMetaDataWeightActualRevPARLastYear.Value * pickup.HoldingsLast
                                               : 0)
                                            + ((siteMetaDataWeightActualRevPAR4Weeks?.Value != null)
                                               ? (decimal)siteMetaDataWeightActualRevPAR4Weeks.Value * projectedRoomsAll
                                               : 0);


                pickup.AvgProjectedHoldings = AvgProjectedHoldings;
                #endregion
                #region Average Rate
                // This turns the four-week averages back into a rate, because RevPAR times rooms
                // available is revenue, and revenue divided by rooms sold is a rate. Example: 100
                // rooms × 60 / 75 sold = 80. It is 0 when no four-week room average exists.
                decimal last4wkRm = projectedRoomsAll > 0 ? (decimal)pickup.RoomsAvailable * projectedParAll / projectedRoomsAll : 0;

                // The rate blend follows the same weight order: the all-season estimated pickup
                // rate, the estimated pickup rate, last year's pickup rate, then the four-week
                // rate derived above.
                decimal AvgEstimateRate = ((siteMetaDataWeightProjectedRevPAR?.Value != null)
                                                ? (decimal)siteMetaDataWeightProjectedRevPAR.Value * pickup.EstimatedPickupRateAS
                                                : 0)
                                           + ((siteMetaDataWeightProjectedOccupancy?.Value != null)
                                               ? (decimal)siteMetaDataWeightProjectedOccupancy.Value * pickup.EstimatedPickupRate
                                               : 0)
                                           + ((siteMetaDataWeightActualRevPARLastYear?.Value != null)
                                               ? (decimal)siteMetaDataWeightActualRevPARLastYear.Value * pickup.PickupRateLast
                                               : 0)
                                           + ((siteMetaDataWeightActualRevPAR4Weeks?.Value != null)
                                               ? (decimal)siteMetaDataWeightActualRevPAR4Weeks.Value * last4wkRm
                                               : 0);

                pickup.AvgEstimateRate = AvgEstimateRate;

                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Returns the comparison rows for dateEntry. Entry dates before today get one last-year
        /// row. Otherwise the rows come from last-year event dates or from same-weekday history,
        /// plus last-year and side-week rows. siteDemandLevel is dereferenced whenever a selected
        /// history row needs its demand-level flag, so it must be set in those cases.
        /// </summary>
        private static List<SmoothedPickupDates> GetSmoothedPickupDates(int siteId, DateTime dateEntry, DateTime dateFrom, List<PickupYieldEvent> yieldEventList, List<PickupYieldEvent> yieldEventLastList, List<HistoricalPickup> historicalPickupList, SiteDemandLevel siteDemandLevel, DateTime today, int tooFarOutDemandDays)
        {
            List<SmoothedPickupDates> result = new List<SmoothedPickupDates>();
            // DateTime equality is exact, so an EventDate carrying a different time of day does
            // not mark the entry as a yield event.
            bool isYieldEvent = yieldEventList.Exists(i => i.EventDate == dateEntry);
            List<YE_Dates> ye_Dates = new List<YE_Dates>();

            // Both counts take the same value, so the demand-level window and the all-season
            // window below always cover the same dates.
            int nbrOfRoomNightsEntry = tooFarOutDemandDays;
            int nbrOfRoomNightsEntryAS = tooFarOutDemandDays;

            DateTime lastyearDate = GetLastYearDate(dateEntry, 1);

            // Entry dates before today skip all smoothing and fall to the single default row in
            // the else branch.
            if (dateEntry >= today)
            {
                // The window is measured from DateTime.Now, not from the today parameter. For
                // example, with tooFarOutDemandDays 28 it runs from 28 days ago up to yesterday at
                // the current clock time.
                DateTime previousDate = DateTime.Now.AddDays(-1);
                DateTime smoothingPeriodDateStart = DateTime.Now.AddDays(-1 * nbrOfRoomNightsEntry);
                DateTime smoothingPeriodDateStartAS = DateTime.Now.AddDays(-1 * nbrOfRoomNightsEntryAS);
                bool calculatesmoothingFromTermDates = false;

                if (isYieldEvent)
                {
                    // For a yield event, the comparison dates are the earlier occurrences recorded
                    // in EventDateLast. RevPARDemandLevelId −2 and IsCurrentDemandLevel −1 mark
                    // these rows as event-based.
                    ye_Dates = yieldEventList.Where(i => i.EventDate == dateEntry && i.EventDateLast.HasValue && i.EventDateLast < dateEntry).Select(i => new YE_Dates { YE_Date = (DateTime)i.EventDateLast, IsAllSeasonSet = false, RevPARDemandLevelId = -2, IsCurrentDemandLevel = -1 }).ToList();

                    // Only when no earlier occurrence exists, and a demand level is known, does a
                    // yield event fall back to same-weekday history. This fallback does not filter
                    // out yield-event days.
                    if (ye_Dates.Count == 0 && siteDemandLevel != null)
                    {
                        calculatesmoothingFromTermDates = true;

                        ye_Dates = historicalPickupList.Where(i => i.Date.DayOfWeek == dateEntry.DayOfWeek && i.Date >= smoothingPeriodDateStart && i.Date <= previousDate).Select(i => new YE_Dates { YE_Date = i.Date, IsAllSeasonSet = false, RevPARDemandLevelId = i.RevPARDemandLevelId ?? 0, IsCurrentDemandLevel = (i.RevPARDemandLevelId == siteDemandLevel.DemandLevelId && i.RevPARDemandLevelId != null) ? 1 : 0 }).ToList();
                    }
                }
                else
                {
                    // Non-event entries always use history. They then go on to the last-year and
                    // side-week rows below.
                    calculatesmoothingFromTermDates = true;

                    // This demand-level set excludes yield-event days and flags each date 1 when
                    // its demand level matches the site's current level. A date with no level is
                    // stored with level 0 and flag 0.
                    List<YE_Dates> ydLevelList = historicalPickupList.Where(i => i.Date.DayOfWeek == dateEntry.DayOfWeek && i.Date >= smoothingPeriodDateStart && i.Date <= previousDate && !i.IsYieldEvent).Select(i => new YE_Dates { YE_Date = i.Date, IsAllSeasonSet = false, RevPARDemandLevelId = i.RevPARDemandLevelId ?? 0, IsCurrentDemandLevel = (i.RevPARDemandLevelId == siteDemandLevel.DemandLevelId && i.RevPARDemandLevelId != null) ? 1 : 0 }).ToList();
                    // This all-season set holds the same dates with IsAllSeasonSet true and
                    // IsCurrentDemandLevel −1. The de-duplication below therefore keeps both
                    // copies of each date.
                    List<YE_Dates> ydAS = historicalPickupList.Where(i => i.Date.DayOfWeek == dateEntry.DayOfWeek && i.Date >= smoothingPeriodDateStartAS && i.Date <= previousDate && !i.IsYieldEvent).Select(i => new YE_Dates { YE_Date = i.Date, IsAllSeasonSet = true, RevPARDemandLevelId = (i.RevPARDemandLevelId != null) ? (int)i.RevPARDemandLevelId : 0, IsCurrentDemandLevel = -1 }).ToList();

                    ye_Dates.AddRange(ydLevelList);
                    ye_Dates.AddRange(ydAS);

                }

                // Rows are de-duplicated on date, set, level and current-level flag. FromDate
                // keeps the entry's lead time: if dateFrom is 30 days before dateEntry, FromDate
                // is 30 days before the comparison date.
                foreach (YE_Dates yed in ye_Dates)
                {
                    if (!result.Exists(i => i.Date == yed.YE_Date && i.IsAllSeasonSet == yed.IsAllSeasonSet && i.RevPARDemandLevelId == yed.RevPARDemandLevelId && i.IsCurrentDemandLevel == yed.IsCurrentDemandLevel))
                    {
                        result.Add(new SmoothedPickupDates
                        {
                            EventDate = dateEntry,
                            Date = yed.YE_Date,
                            FromDate = yed.YE_Date.AddMinutes(((dateFrom.Subtract(dateEntry)).TotalMinutes)),
                            IsLastYear = 1,
                            IsYieldEvent = isYieldEvent,
                            IsAllSeasonSet = yed.IsAllSeasonSet,
                            RevPARDemandLevelId = yed.RevPARDemandLevelId,
                            IsCurrentDemandLevel = yed.IsCurrentDemandLevel

                        });
                    }

                }


                // This counts the current-level dates in ye_Dates before de-duplication.
                int scdlCount = ye_Dates.Count(i => !i.IsAllSeasonSet && i.IsCurrentDemandLevel == 1);

                // A yield event that found earlier occurrences stops here and returns only those
                // rows.
                if (calculatesmoothingFromTermDates)
                {
                    bool calculatesmoothing = true;

                    //check first to see if there was enough in the demand level to do the calculation.  Otherwise exclude it
                    if (scdlCount >= 4 && siteDemandLevel != null)
                    {
                        // With four or more current-level dates, the last-year default pair is
                        // added only if last year's date is a non-event history row at the same
                        // demand level.
                        if (historicalPickupList.Where(i => i.RevPARDemandLevelId == siteDemandLevel.DemandLevelId && i.RevPARDemandLevelId != null && i.Date == lastyearDate && !i.IsYieldEvent).Count() == 0)
                        {
                            calculatesmoothing = false;
                        }

                    }
                    

                    if (calculatesmoothing)
                    {
                        // A non-event entry skips the pair when its last-year date was itself a
                        // yield event last year.
                        if (isYieldEvent || !yieldEventLastList.Exists(i => i.EventDate == lastyearDate))
                        {
                            //default row
                            HistoricalPickup historicalPickupLastYear = historicalPickupList.Where(i => i.Date == lastyearDate).FirstOrDefault();

                            // The pair shares every field except IsLastYear. Level and AS
                            // consumers tell the rows apart by that flag, 0 or 2.
                            SmoothedPickupDates smoothedPickupDateLevel = new SmoothedPickupDates();
                            SmoothedPickupDates smoothedPickupDateAS = new SmoothedPickupDates();


                            smoothedPickupDateLevel.EventDate = smoothedPickupDateAS.EventDate = dateEntry;
                            smoothedPickupDateLevel.Date = smoothedPickupDateAS.Date = lastyearDate;
                            smoothedPickupDateLevel.FromDate = smoothedPickupDateAS.FromDate = smoothedPickupDateLevel.Date.AddMinutes(((dateFrom.Subtract(dateEntry)).TotalMinutes));
                            smoothedPickupDateLevel.IsLastYear = 0;
                            smoothedPickupDateAS.IsLastYear = 2;
                            smoothedPickupDateLevel.IsYieldEvent = smoothedPickupDateAS.IsYieldEvent = isYieldEvent;
                            smoothedPickupDateLevel.IsAllSeasonSet = smoothedPickupDateAS.IsAllSeasonSet = false;
                            // The level comes from last year's history row, or is 0 when there is
                            // no row or no level.
                            smoothedPickupDateLevel.RevPARDemandLevelId = smoothedPickupDateAS.RevPARDemandLevelId = historicalPickupLastYear != null && historicalPickupLastYear.RevPARDemandLevelId.HasValue ? historicalPickupLastYear.RevPARDemandLevelId.Value : 0;

                            // When there is no history row for last year's date, the && stops
                            // before siteDemandLevel is read, and the flag is 0.
                            smoothedPickupDateLevel.IsCurrentDemandLevel = smoothedPickupDateAS.IsCurrentDemandLevel = (historicalPickupLastYear != null && historicalPickupLastYear.RevPARDemandLevelId == siteDemandLevel.DemandLevelId && historicalPickupLastYear.RevPARDemandLevelId != null ? 1 : 0);

                            result.Add(smoothedPickupDateLevel);
                            result.Add(smoothedPickupDateAS);
                        }
                    }

                    DataLayer dataLayer = new DataLayer();

                    // These ten calls run whether or not the default pair was added, and no
                    // de-duplication is done. Offsets 0, −7, −14, +7 and +14 days are each mapped
                    // to last year. The first group is tagged −1 for offset 0 and 0 for the side
                    // weeks.
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry, dateFrom, isYieldEvent, -1);
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry.AddDays(-7), dateFrom, isYieldEvent, 0);
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry.AddDays(-14), dateFrom, isYieldEvent, 0);
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry.AddDays(7), dateFrom, isYieldEvent, 0);
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry.AddDays(14), dateFrom, isYieldEvent, 0);
                    // The second group repeats the same five offsets, tagged 2 for offset 0 and 3
                    // for the side weeks. Each date can therefore appear twice, with different
                    // IsLastYear values.
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry, dateFrom, isYieldEvent, 2);
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry.AddDays(-7), dateFrom, isYieldEvent, 3);
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry.AddDays(-14), dateFrom, isYieldEvent, 3);
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry.AddDays(7), dateFrom, isYieldEvent, 3);
                    AddLastYearSmoothedPickupDates(dataLayer, siteId, result, yieldEventList, yieldEventLastList, scdlCount, dateEntry, dateEntry.AddDays(14), dateFrom, isYieldEvent, 3);
                }

            }
            else
            {
                //default row
                SmoothedPickupDates dfltitem = new SmoothedPickupDates();

                // The past-date default row always has level 0 and no event flag, whatever the
                // history holds.
                dfltitem.EventDate = dateEntry;
                dfltitem.Date = lastyearDate;
                dfltitem.FromDate = dfltitem.Date.AddMinutes(((dateFrom.Subtract(dateEntry)).TotalMinutes));
                dfltitem.IsLastYear = 0;
                dfltitem.IsYieldEvent = false;
                dfltitem.IsAllSeasonSet = false;
                dfltitem.RevPARDemandLevelId = 0;
                dfltitem.IsCurrentDemandLevel = 0;

                result.Add(dfltitem);
            }

            return result;
        }

        /// <summary>
        /// Appends one all-season row for the last-year equivalent of releventDate. The row uses
        /// level −1 and flag −1, with FromDate shifted by the same lead time as in
        /// GetSmoothedPickupDates.
        /// </summary>
        private static void AddLastYearSmoothedPickupDates(DataLayer dataLayer, int siteId, List<SmoothedPickupDates> result, List<PickupYieldEvent> yieldEventList, List<PickupYieldEvent> yieldEventLastList, int setCount, DateTime dateEntry, DateTime releventDate, DateTime dateFrom, bool isYieldEvent, int isLastYear)
        {
            SmoothedPickupDates item = new SmoothedPickupDates();

            item.EventDate = dateEntry;
            DateTime lastyearDate = GetLastYearDate(releventDate, 1);
            item.Date = lastyearDate;
            item.FromDate = item.Date.AddMinutes(((dateFrom.Subtract(dateEntry)).TotalMinutes));
            item.IsLastYear = isLastYear;
            item.IsYieldEvent = isYieldEvent;
            item.IsAllSeasonSet = true;
            item.RevPARDemandLevelId = -1;
            item.IsCurrentDemandLevel = -1;

            PickupYieldEvent p = null;
            // The last-year event list is checked first, then the current list. The matched event
            // is used only to test whether one exists.
            if (yieldEventLastList.Exists(i => i.EventDate == lastyearDate))
            {
                p = yieldEventLastList.First(i => i.EventDate == lastyearDate);
            }
            else if (yieldEventList.Exists(i => i.EventDate == lastyearDate))
            {
                p = yieldEventList.First(i => i.EventDate == lastyearDate);
            }

            // This condition reduces to isYieldEvent or p == null. A yield-event entry always gets
            // the row, while other entries skip dates that fall on a yield event.
            if (isYieldEvent || (!isYieldEvent && p == null))
            {
                result.Add(item);
            }
        }

    }

}
