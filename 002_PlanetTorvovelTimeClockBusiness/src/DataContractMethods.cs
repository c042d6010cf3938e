using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {
        /// <summary>
        /// Widens dateStart to a whole period and sets dateEnd in place through ref. The period
        /// type integer is cast without a range check.
        /// </summary>
        private static void BuildDatesByPeriodType(ref DateTime dateStart, ref DateTime dateEnd,
           int periodTypeInt, int periodCountOverride)
        {
            PeriodType periodType = (PeriodType)periodTypeInt;
            // Back up dateStart so that it is whole period
            if (periodType == PeriodType.Weekly)
            {
                // This moves back to the Monday on or before dateStart. Only Weeks and Months move
                // dateStart, and Days and Years keep it as passed.
                while (dateStart.DayOfWeek != DayOfWeek.Monday)
                {
                    dateStart = dateStart.AddDays(-1);
                }
            }
            else if (periodType == PeriodType.Monthly)
            {
                dateStart = new DateTime(dateStart.Year, dateStart.Month, 1);
            }
            // Only set dateEnd if override is non zero
            if (periodCountOverride != 0)
            {
                // A non-zero override always replaces any supplied dateEnd. A zero override keeps
                // a caller's dateEnd untouched.
                if (periodType == PeriodType.Daily)
                {
                    dateEnd = dateStart.AddDays(periodCountOverride);
                }
                else if (periodType == PeriodType.Weekly)
                {
                    dateEnd = dateStart.AddDays(7 * periodCountOverride);
                }
                else if (periodType == PeriodType.Monthly)
                {
                    dateEnd = dateStart.AddMonths(periodCountOverride);
                }
                else if (periodType == PeriodType.Annually)
                {
                    dateEnd = dateStart.AddYears(periodCountOverride);
                }

                // Ends are inclusive, so one day is taken off the exclusive end. For example,
                // Months from 1 March with an override of 2 gives 1 May, so the end becomes 30
                // April.
                dateEnd = dateEnd.AddDays(-1);
                return;
            }

            // Ensure dateEnd spans the whole window (not already set)
            if (dateEnd == DateTime.MinValue)
            {
                // These defaults apply only when no dateEnd was supplied, which is signalled by
                // DateTime.MinValue.
                if (periodType == PeriodType.Daily)
                {
                    // 3 months by default
                    dateEnd = dateStart.AddMonths(3);
                }
                else if (periodType == PeriodType.Weekly)
                {
                    // 52 weeks by default
                    dateEnd = dateStart.AddDays(364);
                }
                else if (periodType == PeriodType.Monthly)
                {
                    // 12 months
                    dateEnd = dateStart.AddMonths(12);
                }
                else if (periodType == PeriodType.Annually)
                {
                    // 1 year
                    dateEnd = dateStart.AddYears(1);
                }
                // The default window is also inclusive. For example, Weeks from a Monday plus 364
                // days minus 1 ends on a Sunday, which is 52 whole weeks.
                dateEnd = dateEnd.AddDays(-1);
            }
        }



        #region PICKUP

        /// <summary>
        /// Get pickup data for the requested period type.
        /// Uses the stored pickup when the yield calculation parameters match the stored ones,
        /// otherwise builds the pickup data from the supplied parameters.
        /// </summary>
        public static List<Pickup> ListPickup(int organisationID, int siteID, 
            int periodType, int periodCountOverride, 
            bool useDefinedPeriods, 
            DateTime dateFrom, DateTime dateStart, DateTime dateEnd, 
            decimal washPercent, decimal adjustPickup, int historicalYear, 
            string lowYieldGroup, decimal adjustDayMarker,
            bool loadHoldingsYieldLevel, bool noOffset)
        {
            // If no parameter row exists, this empty list is returned and the holdings step is
            // skipped.
            List<Pickup> result = new List<Pickup>();
            DataLayer dataL = new DataLayer();

            // Dates are aligned before they are compared with the stored ranges below, so the
            // match test sees the widened start and the derived end.
            BuildDatesByPeriodType(ref dateStart, ref dateEnd, periodType, periodCountOverride);

            int pmsIntervalParameterSetID = 5;
            List<ParameterSetValues> parameterSetValues = dataL.ListParameterSetValues(siteID, pmsIntervalParameterSetID);
            if (parameterSetValues != null && parameterSetValues.Count > 0)
            {
                // Only the first parameter row is used. The stored pickup is used only when every
                // supplied setting equals the stored one. The low yield group is compared after
                // SortStringItem is applied to both sides.
                ParameterSetValues p = parameterSetValues[0];
                // Check if we need to use the PMS data generated by the interval service (table ParameterSetValues)
                bool fromYieldEvent = (p.Date02 != null && p.Date03 != null
                   && dateFrom == p.Date01 && dateStart >= p.Date02.Value && dateStart <= p.Date03.Value
                   && (dateEnd == DateTime.MinValue || (dateEnd >= p.Date02.Value && dateEnd <= p.Date03.Value))
                   && historicalYear == p.Int04 && washPercent == p.Dec01
                   && (adjustPickup == p.Dec02 && adjustDayMarker == p.Dec03)
                   && (SortStringItem(lowYieldGroup, true) == SortStringItem(p.Str01, true)));
                if (fromYieldEvent)
                {
                    // The parameters match the stored ones, so load the stored pickup
                    result = new DataLayer().ListPickupDefault(organisationID, siteID, dateStart, dateEnd, noOffset);
                }
                else
                {
                    // Build the pickup data from the supplied parameters
                    result = BuildPickupData(organisationID, siteID, dateFrom, dateStart, dateEnd, 
                        washPercent, adjustPickup, historicalYear, lowYieldGroup, adjustDayMarker, noOffset);
                }
                // Apply the requested time period type
                result = GroupPickupByPeriodType(organisationID, result, dateStart, dateEnd, 
                    periodType, useDefinedPeriods);
            }

            // Load the yield level holdings if requested when the period type is days (PeriodType.Daily = 1)
            if (loadHoldingsYieldLevel && periodType == 1 && result != null && result.Count > 0)
            {
                // The holdings range ends at the latest grouped period end rather than at dateEnd.
                DateTime dateTo = result.Max(i => i.DateEndPeriod);
                List<Booking> holdings = dataL.ListHoldingsByYieldLevel(siteID, dateStart, dateTo, true);
                foreach (var p in result)
                {
                    // Holdings are matched to each day by exact DateTime equality between
                    // EventDate and DateEndPeriod, so any time part on either value stops a match.
                    p.YieldLevelHoldings = holdings.Where(i => i.EventDate == p.DateEndPeriod).ToList();
                }
            }
            return result;
        }

        /// <summary>
        /// The same as ListPickup but always uses the stored yield calculation parameters
        /// </summary>
        public static List<Pickup> ListPickupDefault(int organisationID, int siteID, int periodType,
            bool useDefinedPeriods, DateTime dateStart, DateTime dateEnd, bool noOffset)
        {
            List<Pickup> result = new List<Pickup>();
            // Always look for defaults from Parameter Set Values
            int pmsIntervalParameterSetID = 5;
            // Dates are not aligned here, so they are matched against the stored range exactly as
            // passed.
            List<ParameterSetValues> parameterSetValues = ListParameterSetValues(siteID, pmsIntervalParameterSetID);
            if (parameterSetValues != null && parameterSetValues.Count > 0)
            {
                ParameterSetValues p = parameterSetValues[0];
                // Check if we need to use the PMS data generated by the interval service (table ParameterSetValues)
                bool fromYieldEvent = (p.Date02 != null && p.Date03 != null
                   && dateStart >= p.Date02.Value && dateStart <= p.Date03.Value
                   && dateEnd >= p.Date02.Value && dateEnd <= p.Date03.Value);
                if (fromYieldEvent)
                {
                    // Grab from YieldEvent if both conditions met
                    result = new DataLayer().ListPickupDefault(organisationID, siteID, dateStart, dateEnd, noOffset);
                }
                else
                {
                    // Missing stored values fall back to fixed defaults so the pickup can still be
                    // built.
                    int historicalYear = p.Int04 != null ? p.Int04.Value : 1;
                    decimal washPercent = p.Dec01 != null ? p.Dec01.Value : 30;
                    decimal adjustPickup = p.Dec02 != null ? p.Dec02.Value : -5;
                    decimal adjustDayMarker = p.Dec03 != null ? p.Dec03.Value : -5;
                    string lowYieldGroup = p.Str01;
                    result = BuildPickupData(organisationID, siteID, DateTime.Today, dateStart, dateEnd,
                        washPercent, adjustPickup, historicalYear, lowYieldGroup, adjustDayMarker, noOffset);
                }
                // Apply the requested time period type
                result = GroupPickupByPeriodType(organisationID, result, dateStart, dateEnd, periodType, useDefinedPeriods);
            }
            return result;
        }
        #endregion
    }
}
