/*
 * Collapses a list of per-day pickup rows into one row per week or per month, or hands the list
 * back unchanged for any other period type. Rows are grouped by an ending date from
 * GetDateWeekEnding or GetDateMonthEnding, and each group becomes a new Pickup. In that Pickup,
 * volume and revenue fields are per-day averages and rate fields are ratios of group totals. The
 * monthly path first reads the organisation's financial periods through DataLayer and passes them
 * to its ending-date helper. Output rows keep the order in which each ending date first appears in
 * the input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {
        /// <summary>
        /// A periodType of 2 groups by week-ending date and 3 by month-ending date; any other value
        /// returns pickupList itself, not a copy. An empty pickupList gives an empty result in
        /// every branch. organisationID and dateEnd are read only in the monthly branch. dateStart
        /// sets Period in both grouped branches and also anchors the weekly key.
        /// </summary>
        private static List<Pickup> GroupPickupByPeriodType (int organisationID, List<Pickup> pickupList, DateTime dateStart, DateTime dateEnd, int periodType, bool useDefinedPeriods)
        {
            // Each branch below replaces this list, so it is only the initial value.
            var returnList = new List<Pickup>();

            if (periodType == 2)
            {
                // GetDateWeekEnding maps each row's DateEndPeriod to an ending date, using
                // dateStart and useDefinedPeriods. Rows that map to the same date share a group,
                // and that date becomes the output row's DateEndPeriod.
                var groupedPickupByWeekendingDate = pickupList.GroupBy(i => GetDateWeekEnding(dateStart, i.DateEndPeriod, useDefinedPeriods));

                // Volume fields are the group sum divided by a fixed 7, not by the number of rows,
                // so a group of three days at 70 rooms each gives RoomsAvailable 210 / 7 = 30.
                // Rates are ratios of sums: AccomRevenue 1400 over Holdings 14 gives Rate 100, and
                // the rate falls back to 0 when the divisor total is zero or below. Period counts
                // days from dateStart to the key inclusive, so a start of 1 March and a key of 7
                // March give 6 + 1 = 7.
                returnList = groupedPickupByWeekendingDate
                    .Select(yl => new Pickup
                        {
                            SiteId = yl.Max(t => t.SiteId),
                            Period = (yl.Key.Subtract(dateStart)).Days + 1,
                            DateEndPeriod = yl.Key,
                            RoomsAvailable = yl.Sum(t => t.RoomsAvailable)/7,
                            RoomsSoldForecast = yl.Sum(t => t.RoomsSoldForecast)/7,
                            RoomsSoldBudget = yl.Sum(t => t.RoomsSoldBudget)/7,
                            RoomsSoldLast = yl.Sum(t => t.RoomsSoldLast)/7,
                            GroupWashLast = yl.Sum(t => t.GroupWashLast)/7,
                            EstimatedWash = yl.Sum(t => t.EstimatedWash)/7,
                            TotalPickup = yl.Sum(t => t.TotalPickup)/7,
                            TotalPickupAS = yl.Sum(t => t.TotalPickupAS)/7,
                            Holdings = yl.Sum(t => t.Holdings)/7,
                            AccomRevenue = yl.Sum(t => t.AccomRevenue)/7,
                            AccomRevenueHoldingsLast = yl.Sum(t => t.AccomRevenueHoldingsLast)/7,
                            AccomRevenueLast = yl.Sum(t => t.AccomRevenueLast)/7,
                            Rate = (yl.Sum(t => t.Holdings) <= 0) ? 0 : yl.Sum(t => t.AccomRevenue) / yl.Sum(t => t.Holdings),
                            RateLast = (yl.Sum(t => t.RoomsSoldLast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueLast) / yl.Sum(t => t.RoomsSoldLast),
                            HoldingsRateLast = (yl.Sum(t => t.HoldingsLast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueHoldingsLast) / yl.Sum(t => t.HoldingsLast),
                            RoomsAvailableLast = yl.Sum(t => t.RoomsAvailableLast) / 7,
                            RateForecast = (yl.Sum(t => t.RoomsSoldForecast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueForecast) / yl.Sum(t => t.RoomsSoldForecast),
                            RateBudget = (yl.Sum(t => t.RoomsSoldBudget) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueBudget) / yl.Sum(t => t.RoomsSoldBudget),
                            AccomRevenueForecast = yl.Sum(t => t.AccomRevenueForecast)/7,
                            AccomRevenueBudget = yl.Sum(t => t.AccomRevenueBudget)/7,
                            HoldingsLast = yl.Sum(t => t.HoldingsLast) / 7,
                            Lo1Rate = yl.Sum(t => t.Lo1Rate) / 7,
                            LowYieldHoldings = yl.Sum(t => t.LowYieldHoldings) / 7,
                            LowYieldHoldingsInDemand = yl.Sum(t => t.LowYieldHoldingsInDemand) / 7,
                            DateTodayAdjust = yl.Max(t => t.DateTodayAdjust),
                            DayMarkerRate = yl.Sum(t=>t.DayMarkerRate) / 7,
                            PublicRatesBookings = yl.Sum(t => t.PublicRatesBookings)/7 ,
                            RecentDemandPublic = yl.Sum(t => t.RecentDemandPublic)/7,
                            VeryRecentDemandPublic = yl.Sum(t => t.VeryRecentDemandPublic)/7,
                            RecentDemandTotal = yl.Sum(t => t.RecentDemandTotal)/7,
                            GroupHoldings = yl.Sum(t => t.GroupHoldings)/7 ,
                            GroupAccomRevenue = yl.Sum(t => t.GroupAccomRevenue)/7,
                            GroupHoldingsLast = yl.Sum(t => t.GroupHoldingsLast)/7,
                            EstimatedPickupRate = (yl.Sum(t => t.TotalPickup) == 0) ? 0 : yl.Sum(t => t.TotalPickup * t.EstimatedPickupRate) / yl.Sum(t => t.TotalPickup),
                            EstimatedPickupRateAS = (yl.Sum(t => t.TotalPickupAS) == 0) ? 0 : yl.Sum(t => t.TotalPickupAS * t.EstimatedPickupRateAS) / yl.Sum(t => t.TotalPickupAS),
                            AllotmentHoldings = yl.Sum(t=> t.AllotmentHoldings)/7,
                            AllotmentRevenue = yl.Sum(t=>t.AllotmentRevenue)/7,
                            KpiTypeId = yl.Max(t=>t.KpiTypeId)
                        })
                    .ToList();
            }
            else if (periodType == 3)
            {
                // The financial periods are read on every pass through this branch, even when
                // pickupList is empty. GetDateMonthEnding then receives them for every row,
                // together with dateEnd and useDefinedPeriods.
                var financialPeriod = new DataLayer().ListFinancialPeriod(organisationID, null);
                // This key is computed from dateEnd, while the weekly key uses dateStart, yet
                // Period below is still counted from dateStart.
                var groupedPickupByMonthEndingDate = pickupList.GroupBy(i => GetDateMonthEnding(financialPeriod, dateEnd, i.DateEndPeriod, useDefinedPeriods));

                // Volume fields here are divided by the days of the calendar month whose rows the
                // group holds instead of by 7, whatever day the group's period ends on: April
                // divides by 30, and January by 31. Rates are the same sum ratios as in the weekly
                // branch, with the same fallbacks to 0.
                int DaysInMonth(IGrouping<DateTime, Pickup> yl) => DateTime.DaysInMonth(yl.First().DateEndPeriod.Year, yl.First().DateEndPeriod.Month);
                // In both grouped branches, EstimatedPickupRate and EstimatedPickupRateAS are
                // pickup-weighted averages. Rows with TotalPickup 10 at rate 100 and 30 at rate
                // 200 give (1000 + 6000) / 40 = 175. Their guard tests only for a total of exactly
                // zero, where the other rates test for zero or below. SiteId, KpiTypeId and
                // DateTodayAdjust take the group maximum, and DateEndPeriod is the grouping key.
                returnList = groupedPickupByMonthEndingDate
                    .Select(yl => new Pickup
                    {
                        SiteId = yl.Max(t => t.SiteId),
                        Period = (yl.Key.Subtract(dateStart)).Days + 1,
                        DateEndPeriod = yl.Key,
                        RoomsAvailable = yl.Sum(t => t.RoomsAvailable) / DaysInMonth(yl),
                        RoomsSoldForecast = yl.Sum(t => t.RoomsSoldForecast) / DaysInMonth(yl),
                        RoomsSoldBudget = yl.Sum(t => t.RoomsSoldBudget) / DaysInMonth(yl),
                        RoomsSoldLast = yl.Sum(t => t.RoomsSoldLast) / DaysInMonth(yl),
                        GroupWashLast = yl.Sum(t => t.GroupWashLast) / DaysInMonth(yl),
                        EstimatedWash = yl.Sum(t => t.EstimatedWash) / DaysInMonth(yl),
                        TotalPickup = yl.Sum(t => t.TotalPickup) / DaysInMonth(yl),
                        TotalPickupAS = yl.Sum(t => t.TotalPickupAS) / DaysInMonth(yl),
                        Holdings = yl.Sum(t => t.Holdings) / DaysInMonth(yl),
                        AccomRevenue = yl.Sum(t => t.AccomRevenue)/ DaysInMonth(yl),
                        AccomRevenueHoldingsLast = yl.Sum(t => t.AccomRevenueHoldingsLast) / DaysInMonth(yl),
                        AccomRevenueLast = yl.Sum(t => t.AccomRevenueLast) / DaysInMonth(yl),
                        Rate = (yl.Sum(t => t.Holdings) <= 0) ? 0 : yl.Sum(t => t.AccomRevenue) / yl.Sum(t => t.Holdings),
                        RateLast = (yl.Sum(t => t.RoomsSoldLast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueLast) / yl.Sum(t => t.RoomsSoldLast),
                        HoldingsRateLast = (yl.Sum(t => t.HoldingsLast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueHoldingsLast) / yl.Sum(t => t.HoldingsLast),
                        RoomsAvailableLast = yl.Sum(t => t.RoomsAvailableLast) / DaysInMonth(yl),
                        RateForecast = (yl.Sum(t => t.RoomsSoldForecast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueForecast) / yl.Sum(t => t.RoomsSoldForecast),
                        RateBudget = (yl.Sum(t => t.RoomsSoldBudget) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueBudget) / yl.Sum(t => t.RoomsSoldBudget),
                        AccomRevenueForecast = yl.Sum(t => t.AccomRevenueForecast) / DaysInMonth(yl),
                        AccomRevenueBudget = yl.Sum(t => t.AccomRevenueBudget) / DaysInMonth(yl),
                        HoldingsLast = yl.Sum(t => t.HoldingsLast) / DaysInMonth(yl),
                        Lo1Rate = yl.Sum(t => t.Lo1Rate) / DaysInMonth(yl),
                        LowYieldHoldings = yl.Sum(t => t.LowYieldHoldings) / DaysInMonth(yl),
                        LowYieldHoldingsInDemand = yl.Sum(t => t.LowYieldHoldingsInDemand) / DaysInMonth(yl),
                        DateTodayAdjust = yl.Max(t => t.DateTodayAdjust),
                        DayMarkerRate = yl.Sum(t=>t.DayMarkerRate) / DaysInMonth(yl),
                        PublicRatesBookings = yl.Sum(t => t.PublicRatesBookings) / DaysInMonth(yl),
                        RecentDemandPublic = yl.Sum(t => t.RecentDemandPublic) / DaysInMonth(yl),
                        VeryRecentDemandPublic = yl.Sum(t => t.VeryRecentDemandPublic) / DaysInMonth(yl),
                        RecentDemandTotal = yl.Sum(t => t.RecentDemandTotal) / DaysInMonth(yl),
                        GroupHoldings = yl.Sum(t => t.GroupHoldings) / DaysInMonth(yl),
                        GroupAccomRevenue = yl.Sum(t => t.GroupAccomRevenue) / DaysInMonth(yl),
                        GroupHoldingsLast = yl.Sum(t => t.GroupHoldingsLast) / DaysInMonth(yl),
                        EstimatedPickupRate = (yl.Sum(t => t.TotalPickup) == 0) ? 0 : yl.Sum(t => t.TotalPickup * t.EstimatedPickupRate) / yl.Sum(t => t.TotalPickup),
                        EstimatedPickupRateAS = (yl.Sum(t => t.TotalPickupAS) == 0) ? 0 : yl.Sum(t => t.TotalPickupAS * t.EstimatedPickupRateAS) / yl.Sum(t => t.TotalPickupAS),
                        AllotmentHoldings = yl.Sum(t=> t.AllotmentHoldings)/DaysInMonth(yl),
                        AllotmentRevenue = yl.Sum(t => t.AllotmentRevenue) / DaysInMonth(yl),
                        KpiTypeId = yl.Max(t=>t.KpiTypeId)
                    })
                    .ToList();
            }
            else
            {
                // The caller's own list instance comes back, so later changes to the result also
                // change pickupList.
                returnList = pickupList;
            }
            // For types 2 and 3 the rows are newly built Pickup objects, so changes to them leave
            // the input rows as they were.
            return returnList;

        }
    }
}
