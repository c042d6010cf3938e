/*
 * Aggregates property holding rows into current and historical summary records, forecasts the
 * pickup still to come for a stay date, and derives a recommended rate for it. It also provides
 * helpers that find the same weekday in another year. The holding helpers group rows by site, date
 * and availability and sum their quantities and revenue. The forecast picks a blend of smoothed
 * pickup, smoothed rooms sold and recent demand according to how far the stay date is from
 * todayAdjust. The rate blends the day-marker rate with the smoothed and competitor rates. All
 * members are static; the two builders also read DateTime.Now, so results depend on the clock.
 */
namespace Planet.Torvovel.TimeClock.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Planet.Torvovel.TimeClock.Data;
    using Planet.Torvovel.TimeClock.Common;

    public static partial class DataContractMethods
    {
        /// <summary>
        /// Groups the rows by site, date, availability and change-over flag, summing each quantity
        /// with nulls counted as zero, and returns only the first group in order of first
        /// appearance. Returns null when the list is empty.
        /// </summary>
        private static PickupCHD GetActualHoldingItem(List<PickupPMS> currentPickupPMS)
        {
            var pickupCHD = currentPickupPMS.GroupBy(i => new { i.SiteId, i.Date, i.Availability, i.IsChangeOverPeriod })
                .Select(chd => new PickupCHD()
                {
                    SiteId = chd.Key.SiteId,
                    Date = chd.Key.Date,
                    Availability = chd.Key.Availability,
                    IsChangeOverPeriod = chd.Key.IsChangeOverPeriod,
                    Holdings = chd.Sum(t => t.Quantity),
                    PersonNights = chd.Sum(t => t.PersonNights ?? 0),
                    AccomRevenue = chd.Sum(t => t.AccomRevenue),
                    GroupHoldings = chd.Sum(t => t.GroupQuantity ?? 0),
                    LowYieldHoldings = chd.Sum(t => t.LowYieldQuantity ?? 0),
                    LowYieldHoldingsInDemand = chd.Sum(t => t.LowYieldQuantityInDemand ?? 0),
                }).FirstOrDefault();

            return pickupCHD;
        }

        /// <summary>
        /// Builds the prior-period record for dateEntry from the rows at dateEntryLast. When
        /// historicalDate carries a RelevantDate, figures for that date replace them field by
        /// field. Returns null if neither source has matching rows.
        /// </summary>
        private static PickupHHD GetHistoricalActualHoldingItem(DateTime dateEntry, DateTime dateEntryLast, List<PickupPMS> pmsHoldingsList, List<PickupPMS> pmsHoldingsLastList, PickupHistoricalDates historicalDate)
        {
            var pickupHHD = new PickupHHD();

            PickupHHD pickupHHDYear = null;

            if (historicalDate != null)
            {
                if (historicalDate.RelevantDate != null)
                {
                    // Rows for the relevant date come from the last-period list first. The current
                    // list is searched only when that finds none.
                    var historicalDateLast = pmsHoldingsLastList.Where(i => i.Date == historicalDate.RelevantDate).ToList();
                    if (historicalDateLast.Count == 0)
                    {
                        historicalDateLast = pmsHoldingsList.Where(i => i.Date == historicalDate.RelevantDate).ToList();
                    }

                    // Date keeps the historical entry's own Date, while HistoricalDate records the
                    // relevant date that the figures actually came from.
                    var pickupHDD = historicalDateLast.GroupBy(i => new { i.SiteId, i.Date, i.Availability })
                    .Select(chd => new PickupHHD()
                    {
                        SiteId = chd.Key.SiteId,
                        Date = historicalDate.Date,
                        HistoricalDate = (DateTime)historicalDate.RelevantDate,
                        Availability = chd.Key.Availability,
                        HoldingsLast = chd.Sum(t => t.Quantity),
                        PersonNightsLast = chd.Sum(t => t.PersonNights ?? 0),
                        AccomRevenue = chd.Sum(t => t.AccomRevenue),
                        GroupHoldings = chd.Sum(t => t.GroupQuantity ?? 0),
                        GroupAccomRevenue = chd.Sum(t => t.GroupAccomRevenue ?? 0),
                        LowYieldHoldings = chd.Sum(t => t.LowYieldQuantity ?? 0),
                    }).FirstOrDefault();

                    pickupHHDYear = pickupHDD;
                }
            }

            // Comparison is an exact DateTime match, so dateEntryLast must carry the same time
            // part as the stored row dates.
            var pickupHDDLast = pmsHoldingsLastList.Where(i => i.Date == dateEntryLast).ToList();

            // Replaces the empty instance created above; when no rows match, pickupHHD becomes
            // null here.
            pickupHHD = pickupHDDLast.GroupBy(i => new { i.SiteId, i.Date, i.Availability })
            .Select(chd => new PickupHHD()
            {
                SiteId = chd.Key.SiteId,
                Date = dateEntry,
                HistoricalDate = dateEntryLast,
                Availability = chd.Key.Availability,
                HoldingsLast = chd.Sum(t => t.Quantity),
                PersonNightsLast = chd.Sum(t => t.PersonNights ?? 0),
                AccomRevenue = chd.Sum(t => t.AccomRevenue),
                GroupHoldings = chd.Sum(t => t.GroupQuantity ?? 0),
                LowYieldHoldings = chd.Sum(t => t.LowYieldQuantity ?? 0),
            }).FirstOrDefault();

            if (pickupHHDYear != null)
            {
                // set this pickup matrix to the last year on date
                if (pickupHHD == null)
                {
                    // With no rows at dateEntryLast, a fresh record is created so the
                    // relevant-date figures still have somewhere to go, keyed to dateEntry.
                    pickupHHD = new PickupHHD() { SiteId = pickupHHDYear.SiteId, Date = dateEntry };
                }
                // Each field copied here overrides the entry-date value, so the relevant date
                // takes precedence whenever it produced a group.
                pickupHHD.HistoricalDate = pickupHHDYear.HistoricalDate;
                pickupHHD.HistoricalEvent = pickupHHDYear.HistoricalEvent;
                pickupHHD.Availability = pickupHHDYear.Availability;
                pickupHHD.HoldingsLast = pickupHHDYear.HoldingsLast;
                pickupHHD.PersonNightsLast = pickupHHDYear.PersonNightsLast;
                pickupHHD.AccomRevenue = pickupHHDYear.AccomRevenue;
                pickupHHD.GroupHoldings = pickupHHDYear.GroupHoldings;
                pickupHHD.LowYieldHoldings = pickupHHDYear.LowYieldHoldings;
            }

            return pickupHHD;
        }

        /// <summary>
        /// Returns the forecast of rooms still to be picked up for dateEntry, never below zero. The
        /// first matching branch in the if/else chain decides the formula, so the order of the
        /// date-window tests matters.
        /// </summary>
        private static decimal BuildTotalPickupValue(DateTime dateEntry, DateTime dateFrom, DateTime today, DateTime todayAdjust,
                                                    int demandDaysShort, decimal washPercent, decimal resortDemandAdjust, int roomAvailable,
                                                    decimal pickupDemandAdjust, decimal smoothPickupRoomSold, decimal smoothRoomSold, decimal currentHolding, 
                                                    decimal recentDemandTotal, decimal recentDemandGroup, decimal holdingLast, decimal groupHoldings,
                                                    int highDemandDays, int mediumDemandDays, int tooFarOutDemandDays)
        {
            decimal totalPickupValue = 0;


            // TimeSpan.Days is the whole-day part, e.g. dateEntry 3 days and 6 hours after
            // todayAdjust.Date gives 3.
            var dateSpanToday = dateEntry.Subtract(todayAdjust.Date).Days; // Get Date difference as a number of days.
            var dateSpanTodayDayAdjust = dateSpanToday + 1;
            var weekSpanToday = Utilities.GetWeeksDiff(todayAdjust.Date, dateEntry);
            var timespan = dateEntry.Subtract(DateTime.Now);
            var timespanDays = timespan.TotalDays;
            // Days from the current moment to dateEntry, rounded to a whole number; this can be
            // negative for past dates.
            var timespanDaysInt = Convert.ToInt32(Utilities.ToRoundNDecimal(timespanDays, 0));
            // Group holdings are scaled by wash percent and by lead time over 90 days. For
            // example, wash 0.2, 45 days and 30 group rooms gives 0.2 * 0.5 * 30 = 3.
            var groupHoldingsWashed = washPercent * ((decimal)timespanDaysInt / 90) * groupHoldings;
            // Adds the elapsed fraction of todayAdjust's day, e.g. 3 days with todayAdjust at
            // 18:00 gives 3 + 18/24 = 3.75.
            var dateSpanBookingTodayAdjust = dateEntry.Subtract(todayAdjust.Date).Days + (Convert.ToDecimal(todayAdjust.Hour) / 24); // Get Date difference as a number of days.
            // DayOfWeek counts Sunday as 0, so this gives Sunday 1 through Saturday 7.
            var dayOfWeek = (int)dateEntry.DayOfWeek + 1;


            // Nothing is forecast with no rooms, before dateFrom, or for a date already reached
            // that holds no rooms. This branch also guarantees roomAvailable is non-zero for every
            // later division by it.
            if (roomAvailable == 0 || dateEntry < dateFrom || (dateEntry <= DateTime.Now && currentHolding == 0))
            {
                totalPickupValue = 0;
            }
            else if(pickupDemandAdjust*smoothPickupRoomSold + currentHolding - (washPercent * groupHoldings) > 1.1m * roomAvailable)
            {
                // When the forecast would overfill the property, the smoothed pickup is used
                // alone. For example, adjust 1, smoothed pickup 20, holding 90, wash 0.1 and group
                // 10 gives 20 + 90 - 1 = 109, which exceeds 1.1 * 90 rooms = 99.
                totalPickupValue = pickupDemandAdjust * smoothPickupRoomSold;
            }
            else if (dateEntry >= todayAdjust.AddDays(mediumDemandDays))
            {
                if (roomAvailable == 0 || dateEntry <= todayAdjust)
                {
                    totalPickupValue = pickupDemandAdjust * (smoothRoomSold - currentHolding);
                }
                else if (dateEntry <= todayAdjust.AddDays(tooFarOutDemandDays))
                {
                    // Holdings more than 30% above the prior period switch to the smoothed pickup
                    // alone, instead of the remaining gap to smoothed rooms sold.
                    if (currentHolding > (1.3m * holdingLast))
                    {
                        totalPickupValue = pickupDemandAdjust * (1.0m * smoothPickupRoomSold);
                    }
                    else
                    {
                        // Up to tooFarOutDemandDays, group rooms are added back at the
                        // lead-time-scaled wash. Beyond that limit, the full wash percent is used
                        // instead.
                        totalPickupValue = pickupDemandAdjust * (smoothRoomSold - currentHolding + groupHoldingsWashed);
                    }
                }
                else if (currentHolding > (1.3m * holdingLast))
                {
                    totalPickupValue = pickupDemandAdjust * (1.0m * smoothPickupRoomSold);
                }
                else
                {
                    totalPickupValue = pickupDemandAdjust * (smoothRoomSold - currentHolding + (washPercent * groupHoldings));
                }
            }
            else if (dateEntry >= todayAdjust.AddDays(highDemandDays))
            {
                // The medium-window test runs first, so this branch only receives dates before
                // todayAdjust + mediumDemandDays. This case applies when holdings trail the prior
                // period while smoothed sales exceed 95% of available rooms.
                if (currentHolding < holdingLast && (smoothRoomSold / (roomAvailable)) > 0.95m)
                {
                    if (roomAvailable == 0 || dateEntry <= todayAdjust)
                    {
                        totalPickupValue = pickupDemandAdjust * (smoothRoomSold - currentHolding);
                    }
                    else if (dateEntry <= todayAdjust.AddDays(tooFarOutDemandDays))
                    {
                        // Weighted 20/80 toward the remaining gap to smoothed rooms sold rather
                        // than the 50/50 blend used below.
                        totalPickupValue = pickupDemandAdjust * ((0.2m * smoothPickupRoomSold) + (0.8m * (smoothRoomSold - currentHolding + groupHoldingsWashed)));
                    }
                    else
                    {
                        totalPickupValue = pickupDemandAdjust * ((0.2m * smoothPickupRoomSold) + (0.8m * (smoothRoomSold - currentHolding + (washPercent * groupHoldings))));
                    }
                }
                else if (currentHolding > (1.3m * holdingLast))
                {
                    totalPickupValue = pickupDemandAdjust * (1.0m * smoothPickupRoomSold);
                }
                else
                {
                    totalPickupValue = pickupDemandAdjust * ((0.5m * smoothPickupRoomSold) + (0.5m * (smoothRoomSold - currentHolding + groupHoldingsWashed)));
                }
            }
            else if (dateEntry == todayAdjust.Date)
            {
                // Only the unelapsed part of today counts. At hour 18 the factor is 1 - 18/24 =
                // 0.25, and dateSpanTodayDayAdjust is 1 here. demandDaysShort must be non-zero, or
                // the decimal division throws.
                totalPickupValue = pickupDemandAdjust * (1 - (Convert.ToDecimal(DateTime.Now.Hour) / 24)) * resortDemandAdjust * 1.0m * recentDemandTotal / demandDaysShort * dateSpanTodayDayAdjust;
            }
            else if (dateEntry <= todayAdjust.AddDays(7))
            {
                // Within a week, half the value comes from smoothed pickup and half from recent
                // non-group demand per day, scaled by the fractional lead time.
                if (todayAdjust.DayOfWeek == DayOfWeek.Friday || todayAdjust.DayOfWeek == DayOfWeek.Saturday || todayAdjust.DayOfWeek == DayOfWeek.Sunday)
                {
                    if (dateEntry.DayOfWeek == DayOfWeek.Monday || dateEntry.DayOfWeek == DayOfWeek.Tuesday || dateEntry.DayOfWeek == DayOfWeek.Wednesday)
                    {
                        // For an entry on Monday to Wednesday seen from a weekend, recent demand
                        // is scaled by dayOfWeek / 6. That is 2/6 for Monday, 3/6 for Tuesday and
                        // 4/6 for Wednesday.
                        totalPickupValue = pickupDemandAdjust * (0.5m * smoothPickupRoomSold + (0.5m * resortDemandAdjust * dayOfWeek / 6 * (recentDemandTotal - recentDemandGroup) / demandDaysShort * dateSpanBookingTodayAdjust));
                    }
                    else
                    {
                        totalPickupValue = pickupDemandAdjust * (0.5m * smoothPickupRoomSold + (0.5m * resortDemandAdjust * ((recentDemandTotal - recentDemandGroup) / (demandDaysShort)) * dateSpanBookingTodayAdjust));
                    }
                }
                else
                {
                    totalPickupValue = pickupDemandAdjust * (0.5m * smoothPickupRoomSold + (0.5m * resortDemandAdjust * ((recentDemandTotal - recentDemandGroup) / (demandDaysShort)) * dateSpanBookingTodayAdjust));
                }
            }
            else if (dateEntry <= todayAdjust.AddDays(15))
            {
                // Blend of 50% smoothed pickup, 25% remaining gap and 25% recent demand weighted
                // by sqrt(5 - weekSpanToday). That difference must not be negative, since a NaN
                // from Math.Sqrt makes Convert.ToDecimal throw.
                totalPickupValue = pickupDemandAdjust * (0.5m * (smoothPickupRoomSold) + (0.25m * (smoothRoomSold - currentHolding + groupHoldingsWashed)) + (0.25m * pickupDemandAdjust * resortDemandAdjust * Convert.ToDecimal(Math.Sqrt((double)(5 - weekSpanToday))) * ((recentDemandTotal - recentDemandGroup) / demandDaysShort) * dateSpanBookingTodayAdjust));
            }
            else
            {
                // Dates beyond 15 days that fall outside the high and medium windows use an even
                // split of smoothed pickup and remaining gap.
                totalPickupValue = pickupDemandAdjust * (0.5m * (smoothPickupRoomSold) + (0.5m * (smoothRoomSold - currentHolding + groupHoldingsWashed)));
            }

            // Negative results, e.g. holdings already above smoothed rooms sold, are clamped to
            // zero.
            return totalPickupValue > 0 ? totalPickupValue : 0;
        }

        /// <summary>
        /// Returns zero when dayMarkerRate is zero. Otherwise it returns either the adjusted marker
        /// rate alone, or a blend of smoothed rate, adjusted marker rate and competitor average.
        /// </summary>
        private static decimal BuildEstimatedPickupRate(DateTime dateEntry, DateTime todayAdjust, decimal adjustDayMarker, decimal dayMarkerRate,
                                                        decimal smoothPickupRoomRate, decimal l01Rate, int mediumDemandDays,
                                                        List<SiteMetaData> siteMetaDataList, SiteCompetitorAverageRate compAvgRateItem)
        {
           
            var metaDataAverageBasic = siteMetaDataList.FirstOrDefault(i => i.MetaDataTypeId == 27);
            
            var metaDataAverageEnd = siteMetaDataList.FirstOrDefault(i => i.MetaDataTypeId == 28);
            
            var metaDataDemandDependant = siteMetaDataList.FirstOrDefault(i => i.MetaDataTypeId == 36);

            // Missing meta data or null values fall back to 0.4, 0.1 and 0.5. With a competitor
            // rate present, the weights 0.5 + 0.4 + 0.1 sum to 1.
            var averageBasic = (metaDataAverageBasic == null || metaDataAverageBasic.Value == null ? 0.4m : metaDataAverageBasic.Value.Value);

            var averageEnd = (metaDataAverageEnd == null || metaDataAverageEnd.Value == null ? 0.1m : metaDataAverageEnd.Value.Value);

            var dependAtDemand = (metaDataDemandDependant == null || metaDataDemandDependant.Value == null ? 0.5m : metaDataDemandDependant.Value.Value);

            // The middle average is preferred; a positive plain average is used only when the
            // middle value is missing or zero.
            var averageCompRate = (compAvgRateItem == null || compAvgRateItem.AverageRateMiddle == null ? 0 : compAvgRateItem.AverageRateMiddle.Value);
            if (averageCompRate == 0 && compAvgRateItem != null && compAvgRateItem.AverageRate > 0)
                averageCompRate = compAvgRateItem.AverageRate;
            // Without a competitor rate, the competitor weight moves onto the marker term. By
            // default this gives 0.5 * smoothed + 0.5 * marker, so the weights still sum to 1.
            var averageUsed = averageBasic;
            // If the average comp rate is 0 the just set this to the basic end value. This prevents nullifying of rates.
            if (averageCompRate == 0) averageUsed += averageEnd;

            decimal recommendedPickupRate = 0.0m;
            if (dayMarkerRate != 0)
            {
                // Because L01 zero is routed here, every path that divides by l01Rate, in this
                // block and the else below, has it non-zero.
                if (dateEntry <= todayAdjust.AddDays(mediumDemandDays) || l01Rate == 0.0m)
                {
                    if (l01Rate == 0.0m)
                    {
                        // Past dates, or a marker below the smoothed rate, use the adjusted marker
                        // alone; otherwise the weighted blend applies.
                        if ((dateEntry <= DateTime.Now) || (dayMarkerRate < smoothPickupRoomRate))
                        {
                            recommendedPickupRate = (adjustDayMarker * dayMarkerRate);
                        }
                        else
                        {
                            recommendedPickupRate = (dependAtDemand * smoothPickupRoomRate) + ((averageUsed) * adjustDayMarker * dayMarkerRate) + (averageEnd * averageCompRate);
                        }
                    }
                    else
                    {
                        if (dayMarkerRate < l01Rate)
                        {
                            if ((dateEntry <= DateTime.Now) || (dayMarkerRate < smoothPickupRoomRate))
                            {
                                // A marker below L01 is nudged up by sqrt(|L01 - marker|) / L01.
                                // For example, L01 100, marker 64 and adjust 1 gives (1 + 6/100) *
                                // 64 = 67.84.
                                recommendedPickupRate = (adjustDayMarker + Convert.ToDecimal(Math.Sqrt(Convert.ToDouble(Math.Abs(l01Rate - dayMarkerRate)))) / l01Rate) * dayMarkerRate;
                            }
                            else
                            {
                                recommendedPickupRate = (dependAtDemand * smoothPickupRoomRate) + ((averageUsed) * ((adjustDayMarker + Convert.ToDecimal(Math.Sqrt(Convert.ToDouble(Math.Abs(l01Rate - dayMarkerRate)))) / l01Rate) * dayMarkerRate)) + (averageEnd * averageCompRate);
                            }
                        }
                        else
                        {
                            if ((dateEntry <= DateTime.Now) || (dayMarkerRate < smoothPickupRoomRate))
                            {
                                // A marker at or above L01 is nudged down. For example, L01 100,
                                // marker 136 and adjust 1 gives (1 - 6/100) * 136 = 127.84.
                                recommendedPickupRate = (adjustDayMarker - Convert.ToDecimal(Math.Sqrt(Convert.ToDouble(Math.Abs(l01Rate - dayMarkerRate)))) / l01Rate) * dayMarkerRate;
                            }
                            else
                            {
                                recommendedPickupRate = (dependAtDemand * smoothPickupRoomRate) + ((averageUsed) * ((adjustDayMarker - Convert.ToDecimal(Math.Sqrt(Convert.ToDouble(Math.Abs(l01Rate - dayMarkerRate)))) / l01Rate) * dayMarkerRate)) + (averageEnd * averageCompRate);
                            }
                        }
                    }
                }
                else
                {
                    // Beyond the mediumDemandDays window, with a non-zero L01 rate, the subtracting
                    // form is always used, whatever the marker's side of L01.
                    if ((dateEntry <= DateTime.Now) || (dayMarkerRate < smoothPickupRoomRate))
                    {
                        recommendedPickupRate = (adjustDayMarker - Convert.ToDecimal(Math.Sqrt(Convert.ToDouble(Math.Abs(l01Rate - dayMarkerRate)))) / l01Rate) * dayMarkerRate;
                    }
                    else
                    {
                        recommendedPickupRate = (dependAtDemand * smoothPickupRoomRate) + ((averageUsed) * ((adjustDayMarker - Convert.ToDecimal(Math.Sqrt(Convert.ToDouble(Math.Abs(l01Rate - dayMarkerRate)))) / l01Rate) * dayMarkerRate)) + (averageEnd * averageCompRate);
                    }
                }
            }

            return recommendedPickupRate;
        }

        /// <summary>
        /// Sets the book date of each item to its date part.
        /// </summary>
        private static List<PickupPMS> ConvertBookDateToDateOfPickupPMS(List<PickupPMS> pmsHoldingList)
        {
            // Items are changed in place, so the caller's list and the returned list are the same
            // object. Null book dates stay null.
            foreach (var i in pmsHoldingList)
            {
                if (i.BookDate != null)
                    i.BookDate = i.BookDate.Value.Date;
            }

            return pmsHoldingList;
        }

        /// <summary>
        /// Goes back historicalYear years, then steps forward day by day until the weekday matches.
        /// The result is therefore 0 to 6 days after that calendar date.
        /// </summary>
        public static DateTime GetLastYearDate(DateTime dateEntry, int historicalYear)
        {
            // Get The Same Date last year and make sure it has the same date day
            var historicalDate = dateEntry.AddYears(-1 * historicalYear);

            // AddYears clamps 29 February to 28 February before the weekday search begins.
            while (historicalDate.DayOfWeek != dateEntry.DayOfWeek)
            {
                historicalDate = historicalDate.AddDays(1);
            }

            return historicalDate;
        }

        /// <summary>
        /// Mirror of GetLastYearDate: it moves forward futureYears years and then steps backward.
        /// The result lands 0 to 6 days before that calendar date on the same weekday.
        /// </summary>
        public static DateTime GetNextYearDate(DateTime dateEntry, int futureYears)
        {
            // Get The Same Date in a future year and make sure it has the same date day
            var futureDate = dateEntry.AddYears(futureYears);

            while (futureDate.DayOfWeek != dateEntry.DayOfWeek)
            {
                futureDate = futureDate.AddDays(-1);
            }

            return futureDate;
        }
    }
}
