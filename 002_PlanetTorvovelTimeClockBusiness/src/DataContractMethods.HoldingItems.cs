/*
 * Three helpers that turn booking-level pickup rows into summary figures. One runs exponential
 * smoothing, in place, over a pickup history list. One totals the current rows into a single
 * holding item, using booking-date cutoffs. One totals last year's rows for a matching day into a
 * historical item, and lets a related date's figures override those totals when such a date is
 * given. The helpers share no state; each works only on the lists and dates passed to it.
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
        

        #region Script Methods

        /// <summary>
        /// This method smooths the Pickup History
        /// </summary>
        /// <param name="pickupPPMSList"></param>
        /// <returns></returns>
        private static List<PickupPPMS> SmoothPickupPPMSList(List<PickupPPMS> pickupPPMSList)
        {
            // Smoothing weight for each new point; the remaining 0.67 goes to the previous
            // smoothed value. For example, RoomSold 10 then 16 gives 10, then 0.33*16 + 0.67*10 =
            // 11.98.
            decimal decSmoothing = 0.33m;
            // The list is updated in place, and each item reads the smoothed values of the item
            // before it, so the result depends on the order the caller supplies. An empty list
            // skips the loop and comes back empty; a null list throws on Count.
            for (int i = 0; i < pickupPPMSList.Count; i++)
            {
                PickupPPMS currentPPMS = pickupPPMSList[i];
                // The first item has no predecessor, so its raw values seed every smoothed series.
                if (i == 0)
                {
                    currentPPMS.SmoothedRoomSold = currentPPMS.RoomSold;
                    currentPPMS.SmoothedPickupRoomSold = currentPPMS.RateAdjustedPickupRoomsSold;
                    currentPPMS.SmoothedPickupRoomRate = currentPPMS.PickupRoomRate;
                    // Last-year fields are seeded only for last-year rows; on other rows they are
                    // left as they were.
                    if (currentPPMS.IsLastYear == 1)
                    {
                        currentPPMS.SmoothedOccupancy = currentPPMS.Occupancy;
                        currentPPMS.SmoothedOccupancyLast = currentPPMS.OccupancyLast;
                        currentPPMS.SmoothedRoomRate = currentPPMS.RoomRate;
                        currentPPMS.SmoothedRoomRateLast = currentPPMS.RoomRateLast;
                    }
                }
                else
                {
                    // The predecessor was finished in the previous iteration, so its smoothed
                    // fields are already final here.
                    PickupPPMS prevPPMS = pickupPPMSList[i-1];
                    // Room sold, pickup rooms and pickup rate are blended on every row, whatever
                    // its IsLastYear flag.
                    currentPPMS.SmoothedRoomSold = decSmoothing * currentPPMS.RoomSold +
                                                   (1 - decSmoothing)*prevPPMS.SmoothedRoomSold;
                    currentPPMS.SmoothedPickupRoomSold = decSmoothing * currentPPMS.RateAdjustedPickupRoomsSold +
                                                   (1 - decSmoothing) * prevPPMS.SmoothedPickupRoomSold;
                    currentPPMS.SmoothedPickupRoomRate = decSmoothing * currentPPMS.PickupRoomRate +
                                                   (1 - decSmoothing) * prevPPMS.SmoothedPickupRoomRate;
                    // Occupancy and room-rate series are smoothed only across consecutive
                    // last-year rows.
                    if (currentPPMS.IsLastYear == 1)
                    {
                        // A last-year row that follows a non-last-year row starts a new run. It
                        // reseeds with raw values instead of blending with carried-forward
                        // figures.
                        if (prevPPMS.IsLastYear != 1)
                        {
                            currentPPMS.SmoothedOccupancy = currentPPMS.Occupancy;
                            currentPPMS.SmoothedOccupancyLast = currentPPMS.OccupancyLast;
                            currentPPMS.SmoothedRoomRate = currentPPMS.RoomRate;
                            currentPPMS.SmoothedRoomRateLast = currentPPMS.RoomRateLast;
                        }
                        else
                        {
                            // Same weighting as above. For example, Occupancy 0.60 after a
                            // smoothed 0.50 gives 0.33*0.60 + 0.67*0.50 = 0.533.
                            currentPPMS.SmoothedOccupancy = decSmoothing * currentPPMS.Occupancy + (1 - decSmoothing) * prevPPMS.SmoothedOccupancy;
                            currentPPMS.SmoothedOccupancyLast = decSmoothing * currentPPMS.OccupancyLast + (1 - decSmoothing) * prevPPMS.SmoothedOccupancyLast;
                            currentPPMS.SmoothedRoomRate = decSmoothing * currentPPMS.RoomRate + (1 - decSmoothing) * prevPPMS.SmoothedRoomRate;
                            currentPPMS.SmoothedRoomRateLast = decSmoothing * currentPPMS.RoomRateLast + (1 - decSmoothing) * prevPPMS.SmoothedRoomRateLast;
                        }
                    }
                    else
                    {
                        // Non-last-year rows carry the last-year smoothed values forward
                        // unchanged. Because of the reseed above, the next last-year row does not
                        // blend with these values.
                        currentPPMS.SmoothedOccupancy = prevPPMS.SmoothedOccupancy;
                        currentPPMS.SmoothedOccupancyLast = prevPPMS.SmoothedOccupancyLast;
                        currentPPMS.SmoothedRoomRate = prevPPMS.SmoothedRoomRate;
                        currentPPMS.SmoothedRoomRateLast = prevPPMS.SmoothedRoomRateLast;
                    }

                }
            }
            // Returns the same list instance that was passed in, now with its smoothed fields
            // filled.
            return pickupPPMSList;
        }

        /// <summary>
        /// This method determines the current holding item.
        /// </summary>
        /// <param name="currentPickupPMS">The current PMS holdings.</param>
        /// <param name="dateTodayShort">An abbreviated date for TODAY used to determine "recent" bookings.</param>
        /// <param name="dateTodayVeryShort">A very abbreviated date for TODAY used to determine "very recent" bookings.</param>
        /// <param name="dateFrom">The latest booking date that is counted.</param>
        /// <returns>Returns a single Planet.Torvovel.TimeClock.Common.PickupCHD item.</returns>
        private static PickupCHD GetCurrentHoldingItem(List<PickupPMS> currentPickupPMS, DateTime dateTodayShort, DateTime dateTodayVeryShort, DateTime dateFrom)
        {
            // Groups by site, date, availability and change-over flag, then keeps only the first
            // group in order of first appearance. Rows that differ in any of these keys from the
            // first row do not reach the result. An empty list yields null.
            PickupCHD pickupCHD = (from i in currentPickupPMS
                                   group i by new { i.SiteId, i.Date, i.Availability, i.IsChangeOverPeriod } into chd
                                   select new PickupCHD
                                   {
                                       // Most totals count only rows booked on or before dateFrom.
                                       // The "recent" totals also need BookDate after
                                       // dateTodayShort, and the "very recent" total needs
                                       // BookDate after dateTodayVeryShort; both bounds are
                                       // exclusive. For example, with dateTodayShort three days
                                       // earlier, a booking made exactly then is not recent. Null
                                       // nullable quantities count as zero. The allotment sums
                                       // ignore the booking date.
                                       SiteId = chd.Key.SiteId,
                                       Date = chd.Key.Date,
                                       Availability = chd.Key.Availability,
                                       IsChangeOverPeriod = chd.Key.IsChangeOverPeriod,
                                       Holdings = chd.Sum(t => t.BookDate <= dateFrom ? t.Quantity : 0),
                                       PersonNights = chd.Sum(t => (t.BookDate <= dateFrom && t.PersonNights != null) ? t.PersonNights.Value : 0),
                                       AccomRevenue = chd.Sum(t => t.BookDate <= dateFrom ? t.AccomRevenue : 0),
                                       GroupHoldings = chd.Sum(t => (t.BookDate <= dateFrom && t.GroupQuantity != null) ? t.GroupQuantity.Value : 0),
                                       GroupAccomRevenue = chd.Sum(t => (t.BookDate <= dateFrom && t.GroupAccomRevenue != null) ? t.GroupAccomRevenue.Value : 0),
                                       LowYieldHoldings = chd.Sum(t => (t.BookDate <= dateFrom && t.LowYieldQuantity != null) ? t.LowYieldQuantity.Value : 0),
                                       LowYieldHoldingsInDemand = chd.Sum(t => (t.BookDate <= dateFrom && t.LowYieldQuantityInDemand != null) ? t.LowYieldQuantityInDemand.Value : 0),
                                       PublicHoldings = chd.Sum(t => (t.BookDate <= dateFrom && t.PublicQuantity != null) ? t.PublicQuantity.Value : 0),
                                       RecentDemandPublic = chd.Sum(t => (t.BookDate <= dateFrom && t.BookDate > dateTodayShort && t.PublicQuantity != null) ? t.PublicQuantity.Value : 0),
                                       VeryRecentDemandPublic = chd.Sum(t => (t.BookDate <= dateFrom && t.BookDate > dateTodayVeryShort && t.PublicQuantity != null) ? t.PublicQuantity.Value : 0),
                                       RecentDemandTotal = chd.Sum(t => (t.BookDate <= dateFrom && t.BookDate > dateTodayShort) ? t.Quantity : 0),
                                       RecentDemandGroup = chd.Sum(t => (t.BookDate <= dateFrom && t.BookDate > dateTodayShort && t.GroupQuantity != null) ? t.GroupQuantity.Value : 0),
                                       AllotmentHoldings = chd.Sum(t => t.Allotment == null ? 0 : t.Allotment.Value),
                                       AllotmentRevenue = chd.Sum(t => t.AllotmentRevenue == null ? 0 : t.AllotmentRevenue.Value)
                                   }).FirstOrDefault();
            // Null when currentPickupPMS has no rows.
            return pickupCHD;
        }

        /// <summary>
        /// This method gets a single historical holding item.
        /// </summary>
        /// <param name="dateEntry">The date this item relates to.</param>
        /// <param name="dateEntryLast">The relevant date in last year that matches the above item.</param>
        /// <param name="pmsHoldingsList">The current PMS items.</param>
        /// <param name="pmsHoldingsLastList">The PMS items relevant to the date from last year.</param>
        /// <param name="cancelledBookingList">A list of cancelled bookings.</param>
        /// <param name="historicalDate">An object containing a special, historical date relevant to the DateEntry that potentially has relevant holding information.</param>
        /// <returns>Returns a single Pickup_HHD item.</returns>
        private static PickupHHD GetHistoricalHoldingItem(DateTime dateEntry, DateTime dateEntryLast, DateTime dateFromLast, List<PickupPMS> pmsHoldingsList, List<PickupPMS> pmsHoldingsLastList, List<Booking> cancelledBookingList, PickupHistoricalDates historicalDate)
        {
            PickupHHD pickupHHD = new PickupHHD();
            PickupHHD holidayPickup = null;

            // The related-date lookup runs only when a historical date object with a RelevantDate
            // is supplied; otherwise holidayPickup stays null.
            if (historicalDate != null)
            {
                if (historicalDate.RelevantDate != null)
                {
                    // Takes last year's rows whose stay date equals the related date.
                    List<PickupPMS> relevantPickupPMS = (from i in pmsHoldingsLastList
                                                         where i.Date == historicalDate.RelevantDate.Value
                                                         select i).ToList();
                    // Totals use RelevantDateFrom as the booking cutoff, and Date comes from
                    // historicalDate rather than dateEntry. As with the matching-day totals, only
                    // the first site/date/availability group is kept.
                    holidayPickup = (from i in relevantPickupPMS
                                     group i by new { i.SiteId, i.Date, i.Availability } into chd
                                     select new PickupHHD
                                     {
                                         SiteId = chd.Key.SiteId,
                                         Date = historicalDate.Date,
                                         HistoricalDate = historicalDate.RelevantDate.Value,
                                         HistoricalEvent = historicalDate.RelevantEvent,
                                         Availability = chd.Key.Availability,                                         
                                         HoldingsLast = chd.Sum(t => (t.BookDate <= historicalDate.RelevantDateFrom) ? t.Quantity : 0),
                                         PersonNightsLast = chd.Sum(t => (t.BookDate <= historicalDate.RelevantDateFrom && t.PersonNights != null) ? t.PersonNights.Value : 0),
                                         AccomRevenue = chd.Sum(t => (t.BookDate <= historicalDate.RelevantDateFrom) ? t.AccomRevenue : 0),
                                         GroupHoldings = chd.Sum(t => (t.BookDate <= historicalDate.RelevantDateFrom && t.GroupQuantity != null) ? t.GroupQuantity.Value : 0),
                                         GroupAccomRevenue = chd.Sum(t => (t.BookDate <= historicalDate.RelevantDateFrom && t.GroupAccomRevenue != null) ? t.GroupAccomRevenue.Value : 0),
                                         LowYieldHoldings = chd.Sum(t => (t.BookDate <= historicalDate.RelevantDateFrom && t.LowYieldQuantity != null) ? t.LowYieldQuantity.Value : 0)
                                     }).FirstOrDefault();
                }
            }

            // Takes last year's rows for the matching day, dateEntryLast.
            List<PickupPMS> currentPickupPMS = (from i in pmsHoldingsLastList
                                                where i.Date == dateEntryLast
                                                select i).ToList();

            // Booking cutoff here is dateFromLast, and Date is set to dateEntry so the item lines
            // up with this year's day. This replaces the item created at the start of the method,
            // and yields null when no rows match.
            pickupHHD = (from i in currentPickupPMS
                         group i by new {i.SiteId, i.Date, i.Availability} into chd
                         select new PickupHHD
                         {
                             SiteId = chd.Key.SiteId,
                             Date = dateEntry,                             
                             HistoricalDate = dateEntryLast,
                             Availability = chd.Key.Availability,                             
                             HoldingsLast = chd.Sum(t => (t.BookDate <= dateFromLast) ? t.Quantity : 0),
                             PersonNightsLast = chd.Sum(t => (t.BookDate <= dateFromLast && t.PersonNights != null) ? t.PersonNights.Value : 0),
                             AccomRevenue = chd.Sum(t => (t.BookDate <= dateFromLast) ? t.AccomRevenue : 0),
                             GroupHoldings = chd.Sum(t => (t.BookDate <= dateFromLast && t.GroupQuantity != null) ? t.GroupQuantity.Value : 0),
                             GroupAccomRevenue = chd.Sum(t => (t.BookDate <= dateFromLast && t.GroupAccomRevenue != null) ? t.GroupAccomRevenue.Value : 0),
                             LowYieldHoldings = chd.Sum(t => (t.BookDate <= dateFromLast && t.LowYieldQuantity != null) ? t.LowYieldQuantity.Value : 0)                             
                         }).FirstOrDefault();

            // When a related date's figures exist they replace last year's totals field by field,
            // but SiteId and Date stay from the matching-day item. If the matching day has no
            // entries, a new item takes its SiteId from the related date and Date from dateEntry.
            if (holidayPickup != null)
            {
                if (pickupHHD == null)
                {
                    pickupHHD = new PickupHHD { SiteId = holidayPickup.SiteId, Date = dateEntry };
                }
                // HistoricalDate, HistoricalEvent and Availability are overwritten too, so the
                // item points at the related date and not at dateEntryLast.
                pickupHHD.HistoricalDate = holidayPickup.HistoricalDate;
                pickupHHD.HistoricalEvent = holidayPickup.HistoricalEvent;
                pickupHHD.Availability = holidayPickup.Availability;
                pickupHHD.HoldingsLast = holidayPickup.HoldingsLast;
                pickupHHD.AccomRevenue = holidayPickup.AccomRevenue;
                pickupHHD.GroupHoldings = holidayPickup.GroupHoldings;
                pickupHHD.GroupAccomRevenue = holidayPickup.GroupAccomRevenue;
                pickupHHD.LowYieldHoldings = holidayPickup.LowYieldHoldings;
                pickupHHD.PersonNightsLast = holidayPickup.PersonNightsLast;
            }
            // Null only when neither the matching day nor the related date has any rows.
            return pickupHHD;
        }

        #endregion
    }
}
