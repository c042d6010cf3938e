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
        /// Groups daily pickup rows into one row per week-ending (periodType 2) or month-ending
        /// (periodType 3) date. Any other periodType returns the input list as it is. An empty
        /// pickupList gives an empty result for every period type.
        /// </summary>
        private static List<Pickup> GroupPickupByPeriodType (int organisationID, List<Pickup> pickupList, DateTime dateStart, DateTime dateEnd, int periodType, bool useDefinedPeriods)
        {
            // Every branch below reassigns this list, so this empty instance is only a starting
            // value.
            var returnList = new List<Pickup>();

            // Each week group takes volume fields as the group sum divided by a fixed 7, whatever
            // number of rows the group holds. For example, Holdings of 10 on each of 7 days gives
            // 70 / 7 = 10.
            if (periodType == 2)
            {
                // The grouping key comes from GetDateWeekEnding, and it becomes both DateEndPeriod
                // and the base for Period. So every row in a group shares one week-ending date.
                var groupedPickupByWeekendingDate = pickupList.GroupBy(i => GetDateWeekEnding(dateStart, i.DateEndPeriod, useDefinedPeriods));

                // Rate fields are ratios of group sums, such as total revenue over total holdings,
                // and are not divided by 7. With 1000 revenue over 10 holdings, Rate is 100. A
                // zero or negative denominator gives 0 instead of a division. The
                // EstimatedPickupRate fields weight each row's rate by its pickup and guard only
                // on a sum of exactly zero. Period counts days from dateStart to the key
                // inclusive, so a start of 1 Jan and a key of 7 Jan give 7.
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
                // The financial periods are loaded once per call, before grouping, so the key
                // selector does not query them for each row.
                var financialPeriod = new DataLayer().ListFinancialPeriod(organisationID, null);
                // Unlike the weekly grouping, month-ending keys depend on the financial periods
                // and on dateEnd, as well as on the row date and useDefinedPeriods.
                var groupedPickupByMonthEndingDate = pickupList.GroupBy(i => GetDateMonthEnding(financialPeriod, dateEnd, i.DateEndPeriod, useDefinedPeriods));

                // Volume fields here are divided by the day-of-month of the group key instead of
                // by 7. A key of 30 Apr divides by 30, and a key of 31 Jan divides by 31. Rates
                // are the same sum ratios as in the weekly branch, with the same fallbacks to 0.
                returnList = groupedPickupByMonthEndingDate
                    .Select(yl => new Pickup
                    {
                        SiteId = yl.Max(t => t.SiteId),
                        Period = (yl.Key.Subtract(dateStart)).Days + 1,
                        DateEndPeriod = yl.Key,
                        RoomsAvailable = yl.Sum(t => t.RoomsAvailable) / yl.Key.Day,
                        RoomsSoldForecast = yl.Sum(t => t.RoomsSoldForecast) / yl.Key.Day,
                        RoomsSoldBudget = yl.Sum(t => t.RoomsSoldBudget) / yl.Key.Day,
                        RoomsSoldLast = yl.Sum(t => t.RoomsSoldLast) / yl.Key.Day,
                        GroupWashLast = yl.Sum(t => t.GroupWashLast) / yl.Key.Day,
                        EstimatedWash = yl.Sum(t => t.EstimatedWash) / yl.Key.Day,
                        TotalPickup = yl.Sum(t => t.TotalPickup) / yl.Key.Day,
                        TotalPickupAS = yl.Sum(t => t.TotalPickupAS) / yl.Key.Day,
                        Holdings = yl.Sum(t => t.Holdings) / yl.Key.Day,
                        AccomRevenue = yl.Sum(t => t.AccomRevenue)/ yl.Key.Day,
                        AccomRevenueHoldingsLast = yl.Sum(t => t.AccomRevenueHoldingsLast) / yl.Key.Day,
                        AccomRevenueLast = yl.Sum(t => t.AccomRevenueLast) / yl.Key.Day,
                        Rate = (yl.Sum(t => t.Holdings) <= 0) ? 0 : yl.Sum(t => t.AccomRevenue) / yl.Sum(t => t.Holdings),
                        RateLast = (yl.Sum(t => t.RoomsSoldLast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueLast) / yl.Sum(t => t.RoomsSoldLast),
                        HoldingsRateLast = (yl.Sum(t => t.HoldingsLast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueHoldingsLast) / yl.Sum(t => t.HoldingsLast),
                        RoomsAvailableLast = yl.Sum(t => t.RoomsAvailableLast) / yl.Key.Day,
                        RateForecast = (yl.Sum(t => t.RoomsSoldForecast) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueForecast) / yl.Sum(t => t.RoomsSoldForecast),
                        RateBudget = (yl.Sum(t => t.RoomsSoldBudget) <= 0) ? 0 : yl.Sum(t => t.AccomRevenueBudget) / yl.Sum(t => t.RoomsSoldBudget),
                        AccomRevenueForecast = yl.Sum(t => t.AccomRevenueForecast) / yl.Key.Day,
                        AccomRevenueBudget = yl.Sum(t => t.AccomRevenueBudget) / yl.Key.Day,
                        HoldingsLast = yl.Sum(t => t.HoldingsLast) / yl.Key.Day,
                        Lo1Rate = yl.Sum(t => t.Lo1Rate) / yl.Key.Day,
                        LowYieldHoldings = yl.Sum(t => t.LowYieldHoldings) / yl.Key.Day,
                        LowYieldHoldingsInDemand = yl.Sum(t => t.LowYieldHoldingsInDemand) / yl.Key.Day,
                        DateTodayAdjust = yl.Max(t => t.DateTodayAdjust),
                        DayMarkerRate = yl.Sum(t=>t.DayMarkerRate) / yl.Key.Day,
                        PublicRatesBookings = yl.Sum(t => t.PublicRatesBookings) / yl.Key.Day,
                        RecentDemandPublic = yl.Sum(t => t.RecentDemandPublic) / yl.Key.Day,
                        VeryRecentDemandPublic = yl.Sum(t => t.VeryRecentDemandPublic) / yl.Key.Day,
                        RecentDemandTotal = yl.Sum(t => t.RecentDemandTotal) / yl.Key.Day,
                        GroupHoldings = yl.Sum(t => t.GroupHoldings) / yl.Key.Day,
                        GroupAccomRevenue = yl.Sum(t => t.GroupAccomRevenue) / yl.Key.Day,
                        GroupHoldingsLast = yl.Sum(t => t.GroupHoldingsLast) / yl.Key.Day,
                        EstimatedPickupRate = (yl.Sum(t => t.TotalPickup) == 0) ? 0 : yl.Sum(t => t.TotalPickup * t.EstimatedPickupRate) / yl.Sum(t => t.TotalPickup),
                        EstimatedPickupRateAS = (yl.Sum(t => t.TotalPickupAS) == 0) ? 0 : yl.Sum(t => t.TotalPickupAS * t.EstimatedPickupRateAS) / yl.Sum(t => t.TotalPickupAS),
                        AllotmentHoldings = yl.Sum(t=> t.AllotmentHoldings)/yl.Key.Day,
                        AllotmentRevenue = yl.Sum(t => t.AllotmentRevenue) / yl.Key.Day,
                        KpiTypeId = yl.Max(t=>t.KpiTypeId)
                    })
                    .ToList();
            }
            else
            {
                // The caller gets back the same list instance it passed in, so changes made
                // through either reference are seen by both.
                returnList = pickupList;
            }
            // The grouped branches build new Pickup objects and never modify the input rows.
            return returnList;

        }
    }
}
