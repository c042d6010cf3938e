/*
 * Builds data transfer objects for pickup, rate, channel, sales, materialisation, market and
 * roster-variance reporting from rows of an IDataReader. Most record types use the same three
 * parts. A public single-row method advances the reader with Read and returns null when the reader
 * is null or has no more rows. A private overload copies named columns onto an already-created
 * object. A public list method clears the list and calls the single-row method until it gets null.
 * Each call consumes one row of a shared reader, so callers must position it on the intended
 * result set first. The two roster-variance methods read rows in their own loop instead.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Static Class for Data Transfer Object Factory Methods
    /// </summary>
    public static partial class Factory
    {
        #region Pickup

        /// <summary>
        /// Copies one current row onto an existing Pickup, column by column, without calling Read,
        /// so the caller must already have advanced the reader onto a valid row. Every column is
        /// looked up by name, so a result set lacking any of these names fails at that lookup.
        /// </summary>
        private static void PopulatePickup(Pickup input, IDataReader reader)
        {  
          input.DateEndPeriod = Utilities.ToDateTime(reader["DateEndPeriod"]);
          input.DayMarkerRate = Utilities.ToDecimal(reader["DayMarkerRate"]);
          input.EstimatedPickupRate = Utilities.ToDecimal(reader["EstimatedPickupRate"]);
          input.EstimatedPickupRateAS = Utilities.ToDecimal(reader["EstimatedPickupRateAS"]);
          input.EstimatedWash = Utilities.ToDecimal(reader["EstimatedWash"]);
          input.GroupWashLast = Utilities.ToDecimal(reader["GroupWashLast"]);
          input.Holdings = Utilities.ToDecimal(reader["Holdings"]);
          input.HoldingsLast = Utilities.ToDecimal(reader["HoldingsLast"]);
          input.HoldingsRateLast = Utilities.ToDecimal(reader["HoldingsRateLast"]);
          input.Lo1Rate = Utilities.ToDecimal(reader["Lo1Rate"]);
          input.LowYieldHoldings = Utilities.ToDecimal(reader["LowYieldHoldings"]);
          input.LowYieldHoldingsInDemand = Utilities.ToDecimal(reader["LowYieldHoldingsInDemand"]);
          input.Period = Utilities.ToInt(reader["Period"]);
          input.Rate = Utilities.ToDecimal(reader["Rate"]);
          input.RateBudget = Utilities.ToDecimal(reader["RateBudget"]);
          input.RateForecast = Utilities.ToDecimal(reader["RateForecast"]);
          input.RateLast = Utilities.ToDecimal(reader["RateLast"]);
          input.RoomsAvailable = Utilities.ToInt(reader["RoomsAvailable"]);
          input.RoomsAvailableLast = Utilities.ToInt(reader["RoomsAvailableLast"]);
          input.RoomsSoldBudget = Utilities.ToDecimal(reader["RoomsSoldBudget"]);
          input.RoomsSoldForecast = Utilities.ToDecimal(reader["RoomsSoldForecast"]);
          input.RoomsSoldLast = Utilities.ToDecimal(reader["RoomsSoldLast"]);
          input.SiteId = Utilities.ToInt(reader["SiteId"]);
          input.TotalPickup = Utilities.ToDecimal(reader["TotalPickup"]);
          input.TotalPickupAS = Utilities.ToDecimal(reader["TotalPickupAS"]);
          input.KpiTypeId = Utilities.ToInt(reader["KpiTypeId"]);
          input.PublicRatesBookings = Utilities.ToDecimal(reader["PublicRatesBookings"]);
          input.RecentDemandPublic = Utilities.ToDecimal(reader["RecentDemandPublic"]);
          input.VeryRecentDemandPublic = Utilities.ToDecimal(reader["VeryRecentDemandPublic"]);
          input.RecentDemandTotal = Utilities.ToDecimal(reader["RecentDemandTotal"]);
          // HistoricalDate goes through ToNDateTime, while DateEndPeriod above goes through
          // ToDateTime; the date columns in this method use different helpers.
          input.HistoricalDate = Utilities.ToNDateTime(reader["HistoricalDate"]);
          input.HistoricalEvent = Utilities.ToString(reader["HistoricalEvent"]);
          input.GroupHoldings = Utilities.ToDecimal(reader["GroupHoldings"]);
          input.GroupAccomRevenue = Utilities.ToDecimal(reader["GroupAccomRevenue"]);
          input.GroupHoldingsLast = Utilities.ToDecimal(reader["GroupHoldingsLast"]);
          input.GroupAccomRevenueLast = Utilities.ToDecimal(reader["GroupAccomRevenueLast"]);
          input.AllotmentHoldings = Utilities.ToDecimal(reader["AllotmentHoldings"]);
          input.AllotmentRevenue = Utilities.ToDecimal(reader["AllotmentRevenue"]);
          // SmoothedDatesCount and RecentDemandLevelCount are read with ToString even though their
          // names suggest counts, so the members receive text.
          input.SmoothedDatesCount = Utilities.ToString(reader["SmoothedDatesCount"]);
          input.RecentDemandLevelCount = Utilities.ToString(reader["RecentDemandLevelCount"]);
          input.AccomRevenue = Utilities.ToDecimal(reader["AccomRevenue"]);
          input.AccomRevenueLast = Utilities.ToDecimal(reader["AccomRevenueLast"]);
          input.AccomRevenueHoldingsLast = Utilities.ToDecimal(reader["AccomRevenueHoldingsLast"]);
          input.AccomRevenueForecast = Utilities.ToDecimal(reader["AccomRevenueForecast"]);
          input.AccomRevenueBudget = Utilities.ToDecimal(reader["AccomRevenueBudget"]);   
          input.TotalPickupWasZero = Utilities.ToBool(reader["TotalPickupWasZero"]);
          input.AvgProjectedRevPar = Utilities.ToDecimal(reader["AvgProjectedRevPar"]);
		  input.AvgProjectedHoldings = Utilities.ToDecimal(reader["AvgProjectedHoldings"]);
		  input.AvgEstimateRate = Utilities.ToDecimal(reader["AvgEstimateRate"]);
		}

        /// <summary>
        /// Replaces the contents of list with every remaining row of reader. Each pass calls the
        /// single-argument PopulatePickup, which consumes one row, and the first null ends the
        /// loop. For example, a reader with 3 rows yields 3 objects, and the fourth call returns
        /// null, leaving 3 entries. The list must not be null.
        /// </summary>
        public static void PopulatePickupList(List<Pickup> list, IDataReader reader)
        {
            // Clearing first means earlier contents are discarded even when the reader turns out
            // to be null or empty, so the caller then gets an empty list.
            list.Clear();
            // The loop has no other exit than the null check below, so it relies on the single-row
            // method returning null once Read reports no more rows.
            while (true)
            {
                Pickup input = PopulatePickup(reader);
                if (input == null) break;

                list.Add(input);
            }
        }
        #endregion

        #region PickupMomentum

        /// <summary>
        /// Reads the next row and returns it as a PickupMomentum, or returns null when reader is
        /// null or Read finds no further row. Each successful call moves the reader forward by one
        /// row.
        /// </summary>
        public static PickupMomentum PopulatePickupMomentum(IDataReader reader)
        {
            PickupMomentum input = null;

            // The null test comes before Read, so a null reader is treated like an exhausted one
            // instead of throwing. The && also means Read is never called on a null reader.
            if (reader != null && reader.Read())
            {
                input = new PickupMomentum();
                PopulatePickupMomentum(input, reader);
            }

            return input;
        }

        /// <summary>
        /// Maps the current row onto input; it does not advance the reader, so it is only called
        /// after a successful Read in the public overload.
        /// </summary>
        private static void PopulatePickupMomentum(PickupMomentum input, IDataReader reader)
        {

            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Period = Utilities.ToInt(reader["Period"]);
            // Date is read as a non-nullable date through ToDateTime, unlike the optional dates
            // used in the yield-event mapping further down.
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.RoomsAvailable = Utilities.ToInt(reader["RoomsAvailable"]);
            input.DemandPercent = Utilities.ToDecimal(reader["DemandPercent"]);
            input.Holdings = Utilities.ToDecimal(reader["Holdings"]);
            input.HoldingsLast = Utilities.ToDecimal(reader["HoldingsLast"]);
            input.GroupHoldings = Utilities.ToDecimal(reader["GroupHoldings"]);
            input.AverageRate = Utilities.ToDecimal(reader["AverageRate"]);
            input.AverageRateLast = Utilities.ToDecimal(reader["AverageRateLast"]);
            input.AverageRate7 = Utilities.ToDecimal(reader["AverageRate7"]);
            input.AverageRateLast7 = Utilities.ToDecimal(reader["AverageRateLast7"]);
            input.RoomsAvailable = Utilities.ToInt(reader["RoomsAvailable"]);
            input.RoomsAvailableLast = Utilities.ToInt(reader["RoomsAvailableLast"]);
            input.AverageLeadTime = Utilities.ToInt(reader["AverageLeadTime"]);
            input.AverageLeadTimeLast = Utilities.ToInt(reader["AverageLeadTimeLast"]);

        }

        /// <summary>
        /// Collects all remaining rows as PickupMomentum objects in reader order, stopping at the
        /// first null from the single-row method. The list is cleared first and must not be null.
        /// </summary>
        public static void PopulatePickupMomentumList(List<PickupMomentum> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                PickupMomentum input = PopulatePickupMomentum(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region PickupYieldEvent

        /// <summary>
        /// Returns the next row as a PickupYieldEvent, or null when reader is null or has no more
        /// rows.
        /// </summary>
        public static PickupYieldEvent PopulatePickupYieldEvent(IDataReader reader)
        {
            PickupYieldEvent input = null;

            if (reader != null && reader.Read())
            {
                input = new PickupYieldEvent();
                PopulatePickupYieldEvent(input, reader);
            }

            return input;
        }

        /// <summary>
        /// Fills input from the current row in two groups: the event as it stands, then a matching
        /// set of "Last" columns for comparison.
        /// </summary>
        private static void PopulatePickupYieldEvent(PickupYieldEvent input, IDataReader reader)
        {

            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.EventDate = Utilities.ToDateTime(reader["EventDate"]);
            input.SiteEvent = Utilities.ToString(reader["SiteEvent"]);
            input.YieldEvent = Utilities.ToString(reader["YieldEvent"]);
            input.StartDate = Utilities.ToDateTime(reader["StartDate"]);
            // EndDate uses the nullable date helper, while StartDate above uses the plain one.
            input.EndDate = Utilities.ToNDateTime(reader["EndDate"]);
            input.NbrDays = Utilities.ToInt(reader["NbrDays"]);

            // Every member of the "Last" group uses the nullable helpers (ToNDateTime, ToNInt)
            // apart from the two string columns, while the current group reads SiteId, EventDate,
            // StartDate and NbrDays through plain helpers.
            input.EventDateLast = Utilities.ToNDateTime(reader["EventDateLast"]);
            input.SiteEventLast = Utilities.ToString(reader["SiteEventLast"]);
            input.YieldEventLast = Utilities.ToString(reader["YieldEventLast"]);
            input.StartDateLast = Utilities.ToNDateTime(reader["StartDateLast"]);
            input.EndDateLast = Utilities.ToNDateTime(reader["EndDateLast"]);
            input.NbrDaysLast = Utilities.ToNInt(reader["NbrDaysLast"]);
        }

        /// <summary>
        /// Clears list and appends one PickupYieldEvent per remaining row until the single-row
        /// method returns null.
        /// </summary>
        public static void PopulatePickupYieldEventList(List<PickupYieldEvent> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                PickupYieldEvent input = PopulatePickupYieldEvent(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region Historical Pickup

        /// <summary>
        /// Returns the next row as a HistoricalPickup, or null when reader is null or exhausted; a
        /// returned object is fully populated before it is handed back.
        /// </summary>
        public static HistoricalPickup PopulateHistoricalPickup(IDataReader reader)
        {
            HistoricalPickup input = null;

            if (reader != null && reader.Read())
            {
                input = new HistoricalPickup();
                PopulateHistoricalPickup(input, reader);
            }

            return input;
        }

        /// <summary>
        /// Populates a HistoricalPickup from the current row. The shared record fields are handled
        /// first by PopulateRecord, and then the pickup-specific columns are copied.
        /// </summary>
        private static void PopulateHistoricalPickup(HistoricalPickup input, IDataReader reader)
        {
            // PopulateRecord receives the same row before the assignments below, so any member it
            // sets that is also assigned here ends up with the value assigned here.
            PopulateRecord(input, reader);

            // The chained assignment gives RecordId and HistoricalPickupId the same value from the
            // HistoricalPickupId column. The assignment is evaluated right to left, so both
            // members receive the single converted int.
            input.RecordId = input.HistoricalPickupId = Utilities.ToInt(reader["HistoricalPickupId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.AccomRevenue = Utilities.ToDecimal(reader["AccomRevenue"]);
            input.TotalRevenue = Utilities.ToDecimal(reader["TotalRevenue"]);
            input.GroupQuantity = Utilities.ToInt(reader["GroupQuantity"]);
            input.LowYieldQuantity = Utilities.ToInt(reader["LowYieldQuantity"]);
            input.PublicQuantity = Utilities.ToInt(reader["PublicQuantity"]);
            input.RevPAR = Utilities.ToDecimal(reader["RevPAR"]);
            input.Availability = Utilities.ToDecimal(reader["Availability"]);
            input.IsYieldEvent = Utilities.ToBool(reader["IsYieldEvent"]);

            // The remaining four columns use the nullable helpers (ToNInt, ToNDecimal), unlike the
            // quantities and revenues above.
            input.DemandLevelId = Utilities.ToNInt(reader["DemandLevelId"]);
            input.RevPARDemandLevelId = Utilities.ToNInt(reader["RevPARDemandLevelId"]);
            input.ConstrainedPickup = Utilities.ToNDecimal(reader["ConstrainedPickup"]);
            input.ConstrainedDays = Utilities.ToNInt(reader["ConstrainedDays"]);
        }

        /// <summary>
        /// Clears list, then appends each HistoricalPickup returned by the single-row method until
        /// it returns null, keeping reader order.
        /// </summary>
        public static void PopulateHistoricalPickupList(List<HistoricalPickup> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                HistoricalPickup input = PopulateHistoricalPickup(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region Pickup PMS

        /// <summary>
        /// Returns the next row as a PickupPMS, or null when reader is null or has no further row.
        /// </summary>
        public static PickupPMS PopulatePickupPMS(IDataReader reader)
        {
            PickupPMS input = null;

            if (reader != null && reader.Read())
            {
                input = new PickupPMS();
                PopulatePickupPMS(input, reader);
            }

            return input;
        }

        /// <summary>
        /// Copies the current row onto input. Most columns are required by name, and three of them
        /// are read only if the result set contains them.
        /// </summary>
        private static void PopulatePickupPMS(PickupPMS input, IDataReader reader)
        {

            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            // BookDate uses the nullable date helper, while Date above is read through ToDateTime.
            input.BookDate = Utilities.ToNDateTime(reader["BookDate"]);
            input.Availability = Utilities.ToInt(reader["Availability"]);
            input.Quantity = Utilities.ToInt(reader["Quantity"]);
            input.AccomRevenue = Utilities.ToDecimal(reader["AccomRevenue"]);
            input.TotalRevenue = Utilities.ToDecimal(reader["TotalRevenue"]);

            input.GroupQuantity = Utilities.ToNInt(reader["GroupQuantity"]);
            input.GroupAccomRevenue = Utilities.ToNInt(reader["GroupAccomRevenue"]);

            input.LowYieldQuantity = Utilities.ToNInt(reader["LowYieldQuantity"]);

            input.PublicQuantity = Utilities.ToInt(reader["PublicQuantity"]);

            // LowYieldQuantityInDemand, Allotment and AllotmentRevenue are each guarded by
            // ColumnExists, so one mapping can serve result sets with or without them. When a
            // column is absent, the matching member keeps whatever value the freshly constructed
            // PickupPMS gave it.
            if (reader.ColumnExists("LowYieldQuantityInDemand"))
            {
                input.LowYieldQuantityInDemand = Utilities.ToNInt(reader["LowYieldQuantityInDemand"]);
            }

            // Each optional column is checked on its own, so a result set may contain Allotment
            // without AllotmentRevenue or the reverse.
            if (reader.ColumnExists("Allotment"))
            {
                input.Allotment = Utilities.ToNInt(reader["Allotment"]);
            }
            if (reader.ColumnExists("AllotmentRevenue"))
            {
                input.AllotmentRevenue = Utilities.ToNInt(reader["AllotmentRevenue"]);   
            }

            // PersonNights and IsChangeOverPeriod are not guarded, so a result set without them
            // fails at the lookup even though the three columns above may be missing.
            input.PersonNights = Utilities.ToNInt(reader["PersonNights"]);

            input.IsChangeOverPeriod = Utilities.ToBool(reader["IsChangeOverPeriod"]);
        }

        /// <summary>
        /// Clears list and fills it with one PickupPMS per remaining row until the single-row
        /// method returns null.
        /// </summary>
        public static void PopulatePickupPMSList(List<PickupPMS> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                PickupPMS input = PopulatePickupPMS(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region PickupForecastBudget

        /// <summary>
        /// Returns the next row as a PickupForecastBudget, or null when reader is null or
        /// exhausted.
        /// </summary>
        public static PickupForecastBudget PopulatePickupForecastBudget(IDataReader reader)
        {
            PickupForecastBudget input = null;

            if (reader != null && reader.Read())
            {
                input = new PickupForecastBudget();
                PopulatePickupForecastBudget(input, reader);
            }

            return input;
        }

        /// <summary>
        /// Maps site, date and the forecast and budget figures from the current row. Only SiteId
        /// and Date go through non-nullable helpers.
        /// </summary>
        private static void PopulatePickupForecastBudget(PickupForecastBudget input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);                    
            // Room counts use ToNInt while revenues use ToNDecimal, so forecast and budget each
            // come as a count and an amount read through nullable helpers.
            input.RoomsSoldForecast = Utilities.ToNInt(reader["RoomsSoldForecast"]);
            input.AccomRevenueForecast = Utilities.ToNDecimal(reader["AccomRevenueForecast"]);  
            input.RoomsSoldBudget = Utilities.ToNInt(reader["RoomsSoldBudget"]);    
            input.AccomRevenueBudget = Utilities.ToNDecimal(reader["AccomRevenueBudget"]);   
        }

        /// <summary>
        /// Clears list and appends each PickupForecastBudget from the reader, stopping when the
        /// single-row method returns null.
        /// </summary>
        public static void PopulatePickupForecastBudgetList(List<PickupForecastBudget> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                PickupForecastBudget input = PopulatePickupForecastBudget(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region AverageSeasonRate

        /// <summary>
        /// Returns the next row as an AverageSeasonRate, or null when reader is null or has no more
        /// rows.
        /// </summary>
        public static AverageSeasonRate PopulateAverageSeasonRate(IDataReader reader)
        {
            AverageSeasonRate input = null;

            if (reader != null && reader.Read())
            {
                input = new AverageSeasonRate();
                PopulateAverageSeasonRate(input, reader);
            }

            return input;
        }

        /// <summary>
        /// Copies the key columns and four averaged figures from the current row. Every figure goes
        /// through ToNDecimal, while SiteId and Date use the non-nullable helpers.
        /// </summary>
        private static void PopulateAverageSeasonRate(AverageSeasonRate input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.AvgSeasonRate = Utilities.ToNDecimal(reader["AvgSeasonRate"]);
            input.AvgSeasonRateAS = Utilities.ToNDecimal(reader["AvgSeasonRateAS"]);
            input.AverageRevPAR4Weeks = Utilities.ToNDecimal(reader["AverageRevPAR4Weeks"]);
            input.AverageRoomSold4Weeks = Utilities.ToNDecimal(reader["AverageRoomSold4Weeks"]);
        }

        /// <summary>
        /// Clears list, then adds one AverageSeasonRate per remaining row until the single-row
        /// method returns null.
        /// </summary>
        public static void PopulateAverageSeasonRateList(List<AverageSeasonRate> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                AverageSeasonRate input = PopulateAverageSeasonRate(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region DistributionChannel

        /// <summary>
        /// Returns the next row as a DistributionChannel, or null when reader is null or exhausted.
        /// </summary>
        public static DistributionChannel PopulateDistributionChannel(IDataReader reader)
        {
            DistributionChannel input = null;

            if (reader != null && reader.Read())
            {
                input = new DistributionChannel();
                PopulateDistributionChannel(input, reader);
            }

            return input;
        }

        /// <summary>
        /// Only the identifier and display name are read, so a query needs just these two columns
        /// for this mapping.
        /// </summary>
        private static void PopulateDistributionChannel(DistributionChannel input, IDataReader reader)
        {
            input.DistributionChannelId = Utilities.ToInt(reader["DistributionChannelId"]);
            input.DisplayName = Utilities.ToString(reader["DisplayName"]);  
        }

        /// <summary>
        /// Clears list and fills it with every remaining DistributionChannel row in reader order.
        /// </summary>
        public static void PopulateDistributionChannelList(List<DistributionChannel> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                DistributionChannel input = PopulateDistributionChannel(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region SalesPerson

        /// <summary>
        /// Returns the next row as a SalesPerson, or null when reader is null or has no further
        /// row.
        /// </summary>
        public static SalesPerson PopulateSalesPerson(IDataReader reader)
        {
            SalesPerson input = null;

            if (reader != null && reader.Read())
            {
                input = new SalesPerson();
                PopulateSalesPerson(input, reader);
            }

            return input;
        }

        /// <summary>
        /// Maps one row onto a SalesPerson, taking the id, name and site from the current row.
        /// </summary>
        private static void PopulateSalesPerson(SalesPerson input, IDataReader reader)
        {
            input.SalesPersonId = Utilities.ToInt(reader["SalesPersonId"]);
            // The member is DisplayName, but the column read is SalesPersonDisplayName, so the
            // query must alias the name under that column.
            input.DisplayName = Utilities.ToString(reader["SalesPersonDisplayName"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
        }

        /// <summary>
        /// Clears list and adds a SalesPerson for each remaining row until the single-row method
        /// returns null.
        /// </summary>
        public static void PopulateSalesPersonList(List<SalesPerson> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                SalesPerson input = PopulateSalesPerson(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region Materialisation
        

        /// <summary>
        /// Returns the next row as a Materialisation, or null when reader is null or exhausted.
        /// </summary>
        public static Materialisation PopulateMaterialisation(IDataReader reader)
        {
            Materialisation input = null;

            if (reader != null && reader.Read())
            {
                input = new Materialisation();
                PopulateMaterialisation(input, reader);
            }

            return input;
        }
        /// <summary>
        /// Copies one row of date, volume, revenue, and the names and ids of agent, company and
        /// distribution channel. Only the salesperson's display name is read here, not an id.
        /// </summary>
        private static void PopulateMaterialisation(Materialisation input, IDataReader reader)
        {
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.RoomNights = Utilities.ToInt(reader["RoomNights"]);
            input.AccomRevenue = Utilities.ToDecimal(reader["AccomRevenue"]);
            input.TotalRevenue = Utilities.ToDecimal(reader["TotalRevenue"]);
            input.SalesPersonDisplayName = Utilities.ToString(reader["SalesPersonDisplayName"]);
            input.AgentId = Utilities.ToInt(reader["AgentId"]);
            input.AgentDisplayName = Utilities.ToString(reader["AgentDisplayName"]);
            input.CompanyId = Utilities.ToInt(reader["CompanyId"]);
            input.CompanyDisplayName = Utilities.ToString(reader["CompanyDisplayName"]);
            input.DistributionChannelId = Utilities.ToInt(reader["DistributionChannelId"]);
            input.DistributionChannelDisplayName = Utilities.ToString(reader["DistributionChannelDisplayName"]); 
        }

        /// <summary>
        /// Clears list and adds a Materialisation per remaining row, stopping at the first null
        /// from the single-row method.
        /// </summary>
        public static void PopulateMaterialisationList(List<Materialisation> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                Materialisation input = PopulateMaterialisation(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region MaterialisationUngrouped
        

        /// <summary>
        /// Returns the next row as a MaterialisationUngrouped, or null when reader is null or has
        /// no more rows.
        /// </summary>
        public static MaterialisationUngrouped PopulateMaterialisationUngrouped(IDataReader reader)
        {
            MaterialisationUngrouped input = null;

            if (reader != null && reader.Read())
            {
                input = new MaterialisationUngrouped();
                PopulateMaterialisationUngrouped(input, reader);
            }

            return input;
        }
        /// <summary>
        /// Unlike PopulateMaterialisation, this reads no date, volume or revenue columns. It reads
        /// ids and names for channel, agent and salesperson plus a single Rate, so the two mappings
        /// need different result sets.
        /// </summary>
        private static void PopulateMaterialisationUngrouped(MaterialisationUngrouped input, IDataReader reader)
        {
            input.DistributionChannelId = Utilities.ToInt(reader["DistributionChannelId"]);
            input.DistributionChannelDisplayName = Utilities.ToString(reader["DistributionChannelDisplayName"]);            
            input.AgentId = Utilities.ToInt(reader["AgentId"]);
            input.AgentDisplayName = Utilities.ToString(reader["AgentDisplayName"]);                 
            input.SalesPersonId = Utilities.ToInt(reader["SalesPersonId"]);
            input.SalesPersonDisplayName = Utilities.ToString(reader["SalesPersonDisplayName"]); 
            input.Rate = Utilities.ToDecimal(reader["Rate"]);
        }

        /// <summary>
        /// Clears list, then appends each MaterialisationUngrouped until the single-row method
        /// returns null.
        /// </summary>
        public static void PopulateMaterialisationUngroupedList(List<MaterialisationUngrouped> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                MaterialisationUngrouped input = PopulateMaterialisationUngrouped(reader);
                if (input == null) break;

                list.Add(input);
            }
        }

        #endregion

        #region Market
        /// <summary>
        /// Returns the next row as a Market, or null when reader is null or has no further row.
        /// </summary>
        public static Market PopulateMarket(IDataReader reader)
        {
            Market input = null;

            if (reader != null && reader.Read())
            {
                input = new Market();
                PopulateMarket(input, reader);
            }

            return input;
        }
        /// <summary>
        /// Copies one row of market breakdown: date keys, descriptive names and location, guest
        /// counts, room type, and three figures each paired with a percentage column.
        /// </summary>
        private static void PopulateMarket(Market input, IDataReader reader)
        {
            input.Date = Utilities.ToDateTime(reader["Date"]);
            // DateWeekStarting is read alongside Date, so each row carries both its own date and a
            // week-starting date.
            input.DateWeekStarting = Utilities.ToDateTime(reader["DateWeekStarting"]);
            input.MarketDisplayName = Utilities.ToString(reader["MarketDisplayName"]);
            input.SourceDisplayName = Utilities.ToString(reader["SourceDisplayName"]);
            input.DistributionChannelByRateCodeDisplayName = Utilities.ToString(reader["DistributionChannelByRateCodeDisplayName"]);
            input.Country = Utilities.ToString(reader["Country"]);
            input.Region = Utilities.ToString(reader["Region"]);
            input.Adults = Utilities.ToInt(reader["Adults"]);
            input.Child1 = Utilities.ToInt(reader["Child1"]);
            input.AgentDisplayName = Utilities.ToString(reader["AgentDisplayName"]);
            input.CorporateDisplayName = Utilities.ToString(reader["CorporateDisplayName"]);
            input.SalesPersonDisplayName = Utilities.ToString(reader["SalesPersonDisplayName"]);
            // Rate, RmNt and TotalRevenue are each read next to a matching Percent column, and all
            // six use ToDecimal.
            input.Rate = Utilities.ToDecimal(reader["Rate"]);
            input.RatePercent = Utilities.ToDecimal(reader["RatePercent"]);
            input.RmNt = Utilities.ToDecimal(reader["RmNt"]);
            input.RmNtPercent = Utilities.ToDecimal(reader["RmNtPercent"]);
            input.TotalRevenue = Utilities.ToDecimal(reader["TotalRevenue"]);
            input.TotalRevenuePercent = Utilities.ToDecimal(reader["TotalRevenuePercent"]);
            input.RoomType = Utilities.ToString(reader["RoomType"]);
        }

        /// <summary>
        /// Clears list and appends one Market per remaining row until the single-row method returns
        /// null.
        /// </summary>
        public static void PopulateMarketList(List<Market> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                Market input = PopulateMarket(reader);
                if (input == null) break;

                list.Add(input);
            }
        }
        #endregion

        #region BudgetVariance
        /// <summary>
        /// Reads all remaining rows straight into BudgetVariance objects without a single-row
        /// helper. Read is called on reader directly, so unlike the other list methods this one
        /// requires a non-null reader.
        /// </summary>
        public static void PopulateBubgetVarianceRosterList(
          List<BudgetVariance> list,
          IDataReader reader
        )
        {
          // The list is emptied before reading, so the result holds only the rows from this
          // reader.
          list.Clear();
          // Each Read moves to the next row, and the loop ends when Read returns false. For
          // example, 5 rows give exactly 5 entries.
          while (reader.Read())
          {
            // A new object is created for each row, so every list entry is a separate instance.
            BudgetVariance input = new BudgetVariance();

            input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            input.DepartmentName = Utilities.ToString(reader["DepartmentName"]);
            // The member WeekDayId is filled from a column named WeekDayID, a different casing
            // from the member name.
            input.WeekDayId = Utilities.ToInt(reader["WeekDayID"]);
            input.WeekDay = Utilities.ToString(reader["WeekDay"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            // Roster and target wages are read together with a Variance column taken from the row
            // as supplied, not computed from the two wages here.
            input.RosterWage = Utilities.ToDecimal(reader["RosterWage"]);
            input.TargetWage = Utilities.ToDecimal(reader["TargetWage"]);
            input.Variance = Utilities.ToDecimal(reader["Variance"]);
            
            list.Add(input);
          }
        }
        #endregion

        #region SalesVariance
        /// <summary>
        /// Reads all remaining rows into SalesVariance objects in its own loop, with the same
        /// department and weekday columns as the budget-variance roster. The reader must not be
        /// null, since Read is called on it directly.
        /// </summary>
        public static void PopulateSalesVarianceRosterList(
          List<SalesVariance> list,
          IDataReader reader
        )
        {
          // Clearing first discards earlier entries, so an empty reader leaves an empty list.
          list.Clear();
          // One object per row until Read returns false; the order of the entries follows the
          // order of the rows.
          while (reader.Read())
          {
            // The department and weekday columns are mapped the same way as in
            // PopulateBubgetVarianceRosterList, including WeekDayID for WeekDayId.
            SalesVariance input = new SalesVariance();
            input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            input.DepartmentName = Utilities.ToString(reader["DepartmentName"]);
            input.WeekDayId = Utilities.ToInt(reader["WeekDayID"]);
            input.WeekDay = Utilities.ToString(reader["WeekDay"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);

            // Quantity and sales each come as an estimate, an actual and a variance column, and
            // all six are read with ToDecimal. Both variance figures are taken from the row, not
            // computed here.
            input.EstimateQuantity = Utilities.ToDecimal(reader["EstimateQuantity"]);
            input.ActualQuantity = Utilities.ToDecimal(reader["ActualQuantity"]);
            input.QuantityVariance = Utilities.ToDecimal(reader["QuantityVariance"]);
            input.EstimateSales = Utilities.ToDecimal(reader["EstimateSales"]);
            input.ActualSales = Utilities.ToDecimal(reader["ActualSales"]);
            input.VarianceInSales = Utilities.ToDecimal(reader["VarianceInSales"]);
            list.Add(input);
          }
        }
        #endregion
    }
}
