/*
 * Builds per-day pickup data for a site from lists loaded through a new Data.DataLayer on each
 * call. ListPickupMomentum loads momentum rows and attaches to each day its share of optional
 * booking, cancellation and holding lists. BuildPickupData fetches every supporting list once,
 * over the widest window any date needs, and then calls BuildOnePickupData for each date in range
 * that has a demand level. It first runs BuildHistoricalDates, which picks each day's last-year
 * comparison date; the earliest such date widens the window for the substituted PMS and
 * cancellation queries. The week- and month-ending helpers map an entry date to its period end by
 * calendar rules or by defined periods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Planet.Torvovel.TimeClock.Common;
using System.Security.Cryptography;
using Microsoft.Exchange.WebServices.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {

        #region private method

        /// <summary>
        /// Without defined periods the result is the next Sunday on or after dateEntry, so a Sunday
        /// returns itself. With defined periods, weeks are seven-day blocks counted from dateStart
        /// and the end of the block holding dateEntry is returned. For dateStart Jan 1 and
        /// dateEntry Jan 10, dateStart moves to Jan 8 and Jan 15 is returned. A dateEntry exactly
        /// seven days after dateStart returns itself, and one before dateStart returns dateStart
        /// plus seven.
        /// </summary>
        private static DateTime GetDateWeekEnding(DateTime dateStart, DateTime dateEntry, bool useDefinedPeriods)
        {
            if (!useDefinedPeriods)
            {
                while (dateEntry.DayOfWeek != DayOfWeek.Sunday)
                {
                    dateEntry = dateEntry.AddDays(1);
                };
                return dateEntry;
            }
            else
            {
                while (dateEntry > dateStart.AddDays(7))
                {
                    dateStart = dateStart.AddDays(7);
                };
                return dateStart.AddDays(7);
            }
        }

        /// <summary>
        /// Without defined periods the result is the last calendar day of the entry month. With
        /// defined periods it looks up the FinancialPeriod for the entry month's period number and
        /// falls back to the calendar month end when the list has no such period.
        /// </summary>
        private static DateTime GetDateMonthEnding(List<Common.FinancialPeriod> financialPeriods, DateTime dateEnd, DateTime dateEntry, bool useDefinedPeriods)
        {
            if (useDefinedPeriods)
            {
                DateTime startOfMonth = new DateTime(dateEnd.Year, dateEnd.Month, 1);
                DateTime endOfMonth = startOfMonth.AddMonths(1).AddDays(-1);
                // A dateEnd that is not the last day of its month counts as the close of the
                // previous month: 15 June becomes 31 May, so the numbering below counts back from
                // May.
                if (endOfMonth != dateEnd)
                {
                    dateEnd = new DateTime(dateEnd.Year, dateEnd.Month, 1).AddDays(-1);
                }

                startOfMonth = new DateTime(dateEntry.Year, dateEntry.Month, 1);
                endOfMonth = startOfMonth.AddMonths(1).AddDays(-1);

                int periodNumber;
                // This maps the entry month onto a period number counted back from the month of
                // dateEnd. For example, dateEnd in June and an entry month of March gives 11 - 3 =
                // 8. The same month gives 11. An entry month after dateEnd's month takes the +12 branch.
                if (dateEnd.Month >= endOfMonth.Month)
                {
                    periodNumber = 11 - (dateEnd.Month - endOfMonth.Month);
                }
                else
                {
                    // Both branches keep periodNumber within 0 to 11; with dateEnd in May and an
                    // entry month of August the gap is 5 + 12 - 8 = 9, giving 2.
                    periodNumber = 11 - (dateEnd.Month + 12 - endOfMonth.Month);
                }

                // The year matched is the calendar year of the entry month, not of dateEnd, so
                // entries either side of a year boundary look in different FinancialYear values.
                FinancialPeriod financialPeriod = financialPeriods.FirstOrDefault(t => t.FinancialYear == endOfMonth.Year && t.PeriodNumber == periodNumber);

                if (financialPeriod != null)
                {
                    return financialPeriod.DateOfPeriodEnd;
                }
                else
                {
                    return endOfMonth;
                }
            }
            else
            {
                return (new DateTime(dateEntry.Year, dateEntry.Month, 1)).AddMonths(1).AddDays(-1);
            }
        }

        /// <summary>
        /// Sorts the comma-separated parts with the default string comparer and joins them again,
        /// so "c,a,b" gives "a,b,c". Parts are not trimmed and empty parts are kept, so "b,,a"
        /// gives ",a,b". Null or empty input returns an empty string, and lower-casing happens
        /// after sorting, so it does not change the order.
        /// </summary>
        private static string SortStringItem(string itemString, bool toLower)
        {
            string sortedValue = string.Empty;
            if (!string.IsNullOrEmpty(itemString))
            {
                List<string> sortItem = itemString.Split(',').ToList();
                sortItem.Sort();
                foreach (var item in sortItem)
                {
                    sortedValue += item + ",";
                }
                // Drops the trailing comma left after the last part; Split always yields at least
                // one part here.
                sortedValue = sortedValue.Substring(0, sortedValue.Length - 1);
            }

            return toLower ? sortedValue.ToLower() : sortedValue;
        }

        #endregion

        /// <summary>
        /// Each optional list is loaded only when its flag is set and covers the full date span of
        /// the momentum rows; lists whose flag is false stay null and the matching row properties
        /// are not touched.
        /// </summary>
        public static List<PickupMomentum> ListPickupMomentum(
                        int siteId
                        , DateTime dateEnd
                        , int historicalYear
                        , int daysOut
                        , bool listBookings
                        , bool listCancelledBookings
                        , bool listHoldingReveneStream
                        , bool listHoldingRoomType)
        {
            Data.DataLayer dataLayer = new Data.DataLayer();
            List<PickupMomentum> pickupMomentumList = dataLayer.ListPickupMomentum(siteId, dateEnd, historicalYear, daysOut);
            // The earliest and latest row dates bound every optional query below; the data layer
            // must return at least one row, since Min and Max throw on an empty sequence.
            DateTime dateStart = pickupMomentumList.Min(i => i.Date);
            DateTime dateEntry = pickupMomentumList.Max(i => i.Date);

            List<Booking> bookings = null;
            List<Booking> cancelledBookings = null;
            List<Booking> holdingsByRevStream = null;
            List<Booking> holdingsByRoomType = null;

            if (listBookings)
            {
                //Booking List for BookingGraph                
                bookings = dataLayer.ListBookingInfo(siteId, dateEnd, dateStart, dateEntry);

            }

            if (listCancelledBookings)
            {
                //Cancelled Booking List                
                cancelledBookings = dataLayer.ListCancelledBookings(siteId, dateEnd, dateStart, dateEntry);
            }

            if (listHoldingReveneStream)
            {
                //HoldingsByRevStream List                
                holdingsByRevStream = dataLayer.ListHoldingsByRevenueStream(siteId, null, dateEnd, dateStart, dateEntry);
            }

            if (listHoldingRoomType)
            {
                //HoldingsByRoomType List                
                holdingsByRoomType = dataLayer.ListHoldingsByRoomType(siteId, null, dateEnd, dateStart, dateEntry);
            }

            //To avoid passing the same list per each date at all time, which could be heavy in terms of data transaction
            foreach (PickupMomentum pkM in pickupMomentumList)
            {
                if (bookings != null)
                {
                    // Matching uses exact DateTime equality with the row's Date, so a BookDate
                    // carrying a time of day lands on no row.
                    pkM.Bookings = bookings.Where(i => i.BookDate == pkM.Date).ToList();
                }
                if (cancelledBookings != null)
                {
                    pkM.CancelledBookings = cancelledBookings.Where(i => i.BookDate == pkM.Date).ToList();
                }
                if (holdingsByRevStream != null)
                {
                    pkM.HoldingsByRevStream = holdingsByRevStream.Where(i => i.BookDate == pkM.Date).ToList();
                    // RmNtPercent is written onto the shared Booking objects: for RmNt 30 and
                    // RoomsAvailable 120 it is 30 * 100 / 120 = 25, and a day with no available
                    // rooms gets 0 rather than a division by zero.
                    pkM.HoldingsByRevStream.ForEach(i => { i.RmNtPercent = pkM.RoomsAvailable == 0 ? 0 : (i.RmNt * 100m) / pkM.RoomsAvailable; });
                }
                if (holdingsByRoomType != null)
                {
                    pkM.HoldingsByRoomType = holdingsByRoomType.Where(i => i.BookDate == pkM.Date).ToList();
                    pkM.HoldingsByRoomType.ForEach(i => { i.RmNtPercent = pkM.RoomsAvailable == 0 ? 0 : (i.RmNt * 100m) / pkM.RoomsAvailable; });
                }
            }

            return pickupMomentumList;
        }

        /// <summary>
        /// Only dates from dateStart to dateEnd inclusive that have a SiteDemandLevel row produce a
        /// Pickup, so the result can have gaps.
        /// </summary>
        public static List<Pickup> BuildPickupData(int organisationID
                    , int siteID
                    , DateTime dateFrom
                    , DateTime dateStart
                    , DateTime dateEnd
                    , decimal washPercent
                    , decimal adjustPickup
                    , int historicalYear
                    , string lowYieldGroup
                    , decimal adjustDayMarker
                    , bool noOffset)
        {
            List<Pickup> pickupList = new List<Pickup>();
            Data.DataLayer dataLayer = new Data.DataLayer();
            string publicRateGroup = "22";
            // Percent inputs become fractions: a washPercent of 5 becomes 0.05, an adjustDayMarker
            // of 80 becomes 0.8, and an adjustDayMarker of 0 is taken as 1, the same as 100.
            washPercent /= 100;
            adjustDayMarker = adjustDayMarker == 0 ? 1 : adjustDayMarker /= 100;

            // The application clock is used, or the machine clock when it returns null; dateNow
            // keeps this value while current may be moved back below.
            var current = dataLayer.GetApplicationCurrentDateTime() ?? DateTime.Now;
            DateTime dateNow = current;
            // For a past dateFrom, current takes dateFrom plus the clock's hour: a clock at 14:20
            // and dateFrom of the 3rd at midnight give the 3rd at 14:00.
            if (dateFrom < current)
            {
                current = dateFrom.AddHours(current.Hour);
            }
            DateTime dateFromPrevYear = GetLastYearDate(dateStart, historicalYear);
            // The historical start is pushed back a further year at a time until it is not after
            // today, so historical pickup is only loaded for dates already passed.
            while (dateFromPrevYear > DateTime.Today)
            {
                dateFromPrevYear = GetLastYearDate(dateFromPrevYear, 1);
            }
            DateTime toDatePrevYear = GetLastYearDate(dateEnd, historicalYear);
            DateTime dateEntryPrevYear = GetLastYearDate(dateFrom, historicalYear);
            Site site = dataLayer.GetSite(siteID);
            decimal resortRateFlag = site != null && site.IsResort ? (decimal)0.55 : 1;
            List<SiteMetaData> metaDataList = dataLayer.ListSiteMetaData(siteID, null, null, null);

            //Yield List
            //1. List PickupYieldEvent
            List<PickupYieldEvent> yieldList = dataLayer.ListPickupYieldEvent(siteID, dateStart, dateEnd, historicalYear);
            // For a range starting in the future, events from now to the day before dateStart are
            // added, so the gap up to the range is covered.
            if (dateStart > dateNow)
            {
                yieldList.AddRange(dataLayer.ListPickupYieldEvent(siteID, dateNow, dateStart.AddDays(-1), historicalYear));
            }
            //2. List Yield Events only from previous year
            List<PickupYieldEvent> yieldListPreviousYear = dataLayer.ListPickupYieldEvent(siteID, dateFromPrevYear.AddMonths(-1), DateTime.Today, historicalYear);

            //Historical Pickup List
            List<HistoricalPickup> historicalPickupList = dataLayer.ListHistoricalPickup(siteID, dateFromPrevYear, dateNow);

            //Demand Level List
            List<SiteDemandLevel> siteDemandLevelList = dataLayer.ListSiteDemandLevelInPeriod(siteID, dateStart, dateEnd);

            List<SiteSeason> siteSeasonList = dataLayer.ListSiteSeason(siteID, null);
            List<SiteDemandCurve> siteDemandCurveList = dataLayer.ListSiteDemandCurve(siteID, null);
            List<PickupPMS> pmsList = dataLayer.ListPMSHoldings(siteID, dateStart, dateEnd, lowYieldGroup, publicRateGroup);
            pmsList = ConvertBookDateToDateOfPickupPMS(pmsList);
            List<AverageSeasonRate> averageSeasonRateList = dataLayer.ListAverageSeasonRate(siteID, dateStart, dateEnd);
            List<PickupForecastBudget> pickupForecastBudgetList = dataLayer.ListPickupForecastBudget(siteID, dateStart, dateEnd);
            List<PmsDayMarker> pmsDayMarkerList = dataLayer.ListPmsDayMarker(siteID, dateStart, dateEnd);
            List<SiteCompetitorAverageRate> siteCompetitorAverageRateList = dataLayer.ListSiteCompetitorAverageRate(siteID, null, null, dateStart, dateEnd);

            // These are built before the daily loop because their earliest RelevantDate can reach
            // further back than dateFromPrevYear.
            List<PickupHistoricalDates> historicalDateList = BuildHistoricalDates(siteID, dateFrom, dateStart, dateEnd, yieldList, historicalYear, noOffset);
            var minDateHist = historicalDateList.Min(i => i.RelevantDate);
            var maxDateHist = historicalDateList.Max(i => i.RelevantDate);

            // Min skips null RelevantDate values and returns null when none is set, leaving
            // dateFromPrevYear alone; the window ends at today or the last-year end date,
            // whichever is later.
            var minDate = (minDateHist != null && minDateHist.Value < dateFromPrevYear) ? minDateHist.Value : dateFromPrevYear;
            var maxDate = (DateTime.Today > toDatePrevYear) ? DateTime.Today : toDatePrevYear;

            List<PickupPMS> pmsSubstitutedList = dataLayer.ListPMSHoldingsSubstituted(siteID, minDate, maxDate, lowYieldGroup, publicRateGroup);
            pmsSubstitutedList = ConvertBookDateToDateOfPickupPMS(pmsSubstitutedList);

            var cancelledbookingList = dataLayer.ListCancelledBookingsPeriod(siteID, minDate, maxDate);

            // This is the fallback demand level when no season is flagged as default; with several
            // default seasons, the first in list order wins.
            int demandLevelId = 4;

            if (siteSeasonList.Exists(i => i.IsDefault))
            {
                demandLevelId = siteSeasonList.First(i => i.IsDefault).DemandLevelId;
            }

            for (DateTime dateEntry = dateStart; dateEntry <= dateEnd; dateEntry = dateEntry.AddDays(1))
            {
                // Each lookup takes the first row for the exact date and is null when none exists;
                // only a missing demand level stops a Pickup being built.
                SiteDemandLevel siteDemandLevel = siteDemandLevelList.FirstOrDefault(i => i.Date == dateEntry);
                PickupForecastBudget pickupForecastBudget = pickupForecastBudgetList.FirstOrDefault(i => i.Date == dateEntry);
                AverageSeasonRate averageSeasonRate = averageSeasonRateList.FirstOrDefault(i => i.Date == dateEntry);
                PickupHistoricalDates historicalPickupDate = historicalDateList.FirstOrDefault(i => i.Date == dateEntry);
                DateTime lastYearDate = GetLastYearDate(dateEntry, historicalYear);
                PmsDayMarker pmsDayMarker = pmsDayMarkerList.FirstOrDefault(i => i.Date == dateEntry);
                SiteCompetitorAverageRate siteCompetitorAverage = siteCompetitorAverageRateList.FirstOrDefault(i => i.Date == dateEntry);

                if (siteDemandLevel != null)
                {
                    Pickup pickup = BuildOnePickupData(siteID, resortRateFlag, dateEntry, lastYearDate, dateFrom, dateEntryPrevYear, dateNow, current, washPercent, adjustPickup, lowYieldGroup, adjustDayMarker, publicRateGroup, metaDataList, siteCompetitorAverage, yieldList, yieldListPreviousYear, historicalPickupList, siteDemandLevel, demandLevelId, siteDemandCurveList, pmsList, pmsSubstitutedList, cancelledbookingList, pickupForecastBudget, averageSeasonRate, historicalPickupDate, pmsDayMarker, siteSeasonList);
                    pickup.NoOffset = noOffset;
                    pickupList.Add(pickup);
                }
            }

            return pickupList;
        }

        /// <summary>
        /// Each date gets one PickupHistoricalDates row. A matching yield event's EventDateLast
        /// takes priority over the plain shifted date, and RelevantDateFrom sits as many days
        /// before RelevantDate as dateFrom sits before dateEntry.
        /// </summary>
        private static List<PickupHistoricalDates> BuildHistoricalDates(int siteID, DateTime dateFrom, DateTime dateStart, DateTime dateEnd, List<PickupYieldEvent> yieldEventList, int historicalYear, bool noOffset)
        {
            List<PickupHistoricalDates> historicalDateList = new List<PickupHistoricalDates>();
            for (DateTime dateEntry = dateStart; dateEntry <= dateEnd; dateEntry = dateEntry.AddDays(1))
            {
                PickupHistoricalDates historicalDate = new PickupHistoricalDates();
                historicalDate.SiteId = siteID;
                historicalDate.Date = dateEntry;

                // Candidates fall on this date and have an EventDateLast that is either before
                // StartDate, or earlier than EventDate, within StartDate to EndDate and on the
                // same weekday. The latest StartDate comes first, then the latest EventDateLast,
                // and the fallback searches receive them in that order.
                var yieldEvents = yieldEventList.Where(i => i.EventDate == dateEntry && i.EventDateLast.HasValue && (i.EventDateLast < i.StartDate || (i.EventDateLast < i.EventDate && i.EventDateLast >= i.StartDate && i.EventDateLast <= i.EndDate && i.EventDateLast.Value.DayOfWeek == i.EventDate.DayOfWeek)))
                    .OrderByDescending(j => j.StartDate).ThenByDescending(t => t.EventDateLast).ToList();

                if (noOffset)
                {
                    // With noOffset the comparison is the same calendar date historicalYear years
                    // back, with no weekday alignment; AddYears maps 29 February to 28 February.
                    DateTime lastYearDate = dateEntry.AddYears(-1 * historicalYear);
                    var yieldEvent = yieldEvents.FirstOrDefault(i => i.EventDateLast == lastYearDate);
                    if (yieldEvent != null)
                    {
                        historicalDate.RelevantDate = yieldEvent.EventDateLast;
                        historicalDate.RelevantEvent = yieldEvent.SiteEventLast;
                    }
                    else
                    {
                        historicalDate.RelevantDate = lastYearDate;
                    }

                    // For dateFrom 1 March, dateEntry 11 March and a RelevantDate of 11 March a
                    // year earlier, this gives 1 March of that year; a dateEntry before dateFrom
                    // moves it forward instead.
                    historicalDate.RelevantDateFrom = historicalDate.RelevantDate.Value.AddDays(-1 * dateEntry.Subtract(dateFrom).Days);                          
                }
                else
                {
                    DateTime lastYearDate = GetLastYearDate(dateEntry, historicalYear);
                    var yieldEvent = yieldEvents.FirstOrDefault(i => i.EventDateLast == lastYearDate);

                    if (yieldEvent == null)
                    {
                        yieldEvent = FindHistoricalPickupYieldEvent(yieldEvents, dateEnd, lastYearDate, true);

                        // If none is found with look back, find any pickup yield event that happened last year

                        if (yieldEvent==null)
                        {
                            yieldEvent=FindHistoricalPickupYieldEvent(yieldEvents, dateEnd, lastYearDate, false);
                        }

                    }

                    // With no event found, RelevantDate and RelevantDateFrom are left unset,
                    // unlike the noOffset branch that always fills both; BuildPickupData allows
                    // for this when taking the minimum.
                    if (yieldEvent != null)
                    {
                        historicalDate.RelevantDate = yieldEvent.EventDateLast;
                        historicalDate.RelevantEvent = yieldEvent.SiteEventLast;
                        historicalDate.RelevantDateFrom = historicalDate.RelevantDate.Value.AddDays(-1 * dateEntry.Subtract(dateFrom).Days);
                    }
                }

                historicalDateList.Add(historicalDate);
            }

            return historicalDateList;
        }
    }
}
