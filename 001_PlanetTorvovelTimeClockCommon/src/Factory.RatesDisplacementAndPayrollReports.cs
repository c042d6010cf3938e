/*
 * Turns the rows of IDataReader result sets into objects for rate availability, booking rules,
 * yield summaries, payroll, competitor statistics, displacement analysis, sales forecasts, rosters
 * and user and timesheet reports, one object per row. Two loop shapes recur. Some list loaders
 * call Read themselves and pass each row to a mapping helper. Fill-style loaders instead call a
 * single-row method that advances the reader and returns null once no row remains. Every list is
 * cleared before loading, and the reader is only advanced, never closed, so its lifetime stays
 * with the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;


namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Factory class
    /// </summary>
    public static partial class Factory
    {
        #region MicroCentre
        /// <summary>
        /// Fill Data Row objects into a MicroCentre list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void PopulateMicroCentreList(List<MicroCentre> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // The null test is part of the loop condition, so a null reader leaves the
            // just-cleared list empty instead of throwing. Otherwise each successful Read produces
            // exactly one MicroCentre, in result-set order, and loading stops at the first Read
            // that returns false.
            while (reader != null && reader.Read())
            {
                MicroCentre item = new MicroCentre();
                // The helper only reads columns of the current row and never calls Read itself, so
                // it maps the row this loop has just advanced to; calling it before any Read would
                // fail on the reader.
                PopulateMicroCentre(item, reader);
                list.Add(item);
            }
        }

        /// <summary>
        /// Maps one row that the caller has already positioned with Read. PopulateRecord runs first
        /// and the RecordId assignment comes after it, so whatever that call leaves in RecordId is
        /// replaced by MicroCentreId. A column name absent from the result set makes the reader's
        /// indexer throw, leaving the object partly filled.
        /// </summary>
        public static void PopulateMicroCentre(MicroCentre input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // The chained assignment stores one converted value in both properties: a row whose
            // MicroCentreId column holds 12 gives RecordId 12 and MicroCentreId 12.
            input.RecordId = input.MicroCentreId = Utilities.ToInt(reader["MicroCentreId"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreId"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.AccountCode = Utilities.ToString(reader["AccountCode"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }
        #endregion

        #region MicroCentrePmsProfile
        /// <summary>
        /// Fill Data Row objects into a MicroCentrePmsProfile list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void PopulateMicroCentrePmsProfileList(List<MicroCentrePmsProfile> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Same loop as the MicroCentre loader. A null or exhausted reader ends it with the
            // cleared list still empty, and each row read adds one profile in the order the query
            // returned them.
            while (reader != null && reader.Read())
            {
                MicroCentrePmsProfile item = new MicroCentrePmsProfile();
                PopulateMicroCentrePmsProfile(item, reader);
                list.Add(item);
            }
        }

        /// <summary>
        /// Fills one profile from the current row. As with MicroCentre, RecordId is written after
        /// PopulateRecord and receives the same value as MicroCentrePmsProfileId through the
        /// chained assignment.
        /// </summary>
        public static void PopulateMicroCentrePmsProfile(MicroCentrePmsProfile input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = input.MicroCentrePmsProfileId = Utilities.ToInt(reader["MicroCentrePmsProfileId"]);
            input.MicroCentreId = Utilities.ToInt(reader["MicroCentreId"]);
            input.PmsId = Utilities.ToInt(reader["PmsId"]);
            input.PmsProfileType = Utilities.ToString(reader["PmsProfileType"]);
            input.PmsProfileKey = Utilities.ToString(reader["PmsProfileKey"]);
        }
        #endregion

        #region RateAvailability
        /// <summary>
        /// Populate a RateAvailability from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a RateAvailability object</returns>
        public static RateAvailability PopulateRateAvailability(IDataReader reader)
        {
            // Single-row reader used by FillRateAvailabilityList. It advances the reader itself,
            // so each call consumes one row. A null result means either the reader was null or
            // Read found no further row, and the Fill loop treats both as end of data.
            RateAvailability result = null;
            if (reader != null && reader.Read())
            {
                result = new RateAvailability();
                PopulateRateAvailability(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Populate the current IDataReader row into a RateAvailability object (utility function)
        /// </summary>
        /// <param name="input">a RateAvailability object</param>
        /// <param name="reader">an IDataReader object</param>
        private static void PopulateRateAvailability(RateAvailability input, IDataReader reader)
        {
            // No PopulateRecord call is made for this type, so only these seven columns are taken
            // from the row and RecordId is not assigned here.
            input.YieldLevel = Utilities.ToString(reader["YieldLevel"]);
            input.RateGroup = Utilities.ToString(reader["RateGroup"]);
            input.RateCode = Utilities.ToString(reader["RateCode"]);
            input.RT = Utilities.ToString(reader["RT"]);
            input.DateStart = Utilities.ToDateTime(reader["DateStart"]);
            input.DateEnd = Utilities.ToDateTime(reader["DateEnd"]);
            input.Status = Utilities.ToString(reader["Status"]);
        }

        /// <summary>
        /// Fill Data Row objects into a RateAvailability list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillRateAvailabilityList(List<RateAvailability> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // The loop has no condition of its own and ends only when the single-row reader
            // returns null. For a three-row result set it makes four calls: three add an item and
            // the fourth finds no row. If a mapper throws partway, the list keeps the rows added
            // before the failure.
            while (true)
            {
                RateAvailability rateAvailability = PopulateRateAvailability(reader);
                if (rateAvailability == null)
                    break;
                list.Add(rateAvailability);
            }
        }
        #endregion

        #region BookingRule
        /// <summary>
        /// Populate a BookingRule from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a BookingRule object</returns>
        public static BookingRule PopulateBookingRule(IDataReader reader)
        {
            BookingRule result = null;
            // When the reader is null this returns null without touching it, so
            // FillBookingRuleList stops on its first pass with an empty list.
            if (reader != null && reader.Read())
            {
                result = new BookingRule();
                PopulateBookingRule(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Populate the current IDataReader row into a BookingRule object (utility function)
        /// </summary>
        /// <param name="input">a BookingRule object</param>
        /// <param name="reader">an IDataReader</param>
        private static void PopulateBookingRule(BookingRule input, IDataReader reader)
        {
            // BookingRuleId and RateCodeRoomTypeId go through ToInt, while SiteId,
            // RateAvailTypeId, Param1 and Param2 go through ToNInt. When a property's type
            // changes, its converter here has to change with it.
            input.BookingRuleId = Utilities.ToInt(reader["BookingRuleId"]);
            input.RateCodeRoomTypeId = Utilities.ToInt(reader["RateCodeRoomTypeId"]);
            input.SiteId = Utilities.ToNInt(reader["SiteId"]);
            input.RateAvailTypeId = Utilities.ToNInt(reader["RateAvailTypeId"]);
            input.DateStart = Utilities.ToDateTime(reader["DateStart"]);
            input.DateEnd = Utilities.ToDateTime(reader["DateEnd"]);
            input.Param1 = Utilities.ToNInt(reader["Param1"]);
            input.Param2 = Utilities.ToNInt(reader["Param2"]);
            input.YieldLevelCode = Utilities.ToString(reader["YieldLevelCode"]);
            input.RateGroupCode = Utilities.ToString(reader["RateGroupCode"]);
            input.RateCode = Utilities.ToString(reader["RateCode"]);
            input.RoomTypeCode = Utilities.ToString(reader["RoomTypeCode"]);
            input.Status = Utilities.ToString(reader["Status"]);
            input.Description = Utilities.ToString(reader["Description"]);
        }

        /// <summary>
        /// Fill Data Row objects into a BookingRule list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillBookingRuleList(List<BookingRule> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // This calls the public single-row overload, which does the Read. After this loop the
            // reader is exhausted, so a later direct call to PopulateBookingRule on the same
            // reader returns null.
            while (true)
            {
                BookingRule bookingRule = PopulateBookingRule(reader);
                if (bookingRule == null)
                    break;
                list.Add(bookingRule);
            }
        }
        #endregion

        #region YieldSummary
        /// <summary>
        /// Populate a YieldSummary from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a YieldSummary object</returns>
        public static RateAvailability PopulateYieldSummary(IDataReader reader)
        {
            // The yield summary reuses the RateAvailability type rather than a type of its own.
            // The objects it returns never have RateGroup, RT, DateStart or DateEnd set by this
            // mapper, so those keep whatever a new RateAvailability holds.
            RateAvailability result = null;
            if (reader != null && reader.Read())
            {
                result = new RateAvailability();
                PopulateYieldSummary(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Populate the current IDataReader row into a YieldSummary object (utility function)
        /// </summary>
        /// <param name="input">a YieldSummary object</param>
        /// <param name="reader">an IDataReader object</param>
        private static void PopulateYieldSummary(RateAvailability input, IDataReader reader)
        {
            // Reads a different column set from PopulateRateAvailability. Revenue, room nights,
            // room-night percentage and average rate come from the row as decimals, and the two
            // mappers share only YieldLevel, RateCode and Status.
            input.YieldLevel = Utilities.ToString(reader["YieldLevel"]);
            input.RateCode = Utilities.ToString(reader["RateCode"]);
            input.AccomRevenue = Utilities.ToDecimal(reader["AccomRevenue"]);
            input.RoomNights = Utilities.ToDecimal(reader["RoomNights"]);
            input.RoomNightsPercent = Utilities.ToDecimal(reader["RoomNightsPercent"]);
            input.AverageRate = Utilities.ToDecimal(reader["AverageRate"]);
            input.Status = Utilities.ToString(reader["Status"]);
        }

        /// <summary>
        /// Fill Data Row objects into a YieldSummary list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillYieldSummaryList(List<RateAvailability> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // One RateAvailability is added per returned row. No totals or percentages are
            // computed here, so RoomNightsPercent and AverageRate are exactly the values the query
            // produced.
            while (true)
            {
                RateAvailability yieldSummary = PopulateYieldSummary(reader);
                if (yieldSummary == null)
                    break;
                list.Add(yieldSummary);
            }
        }
        #endregion

        #region RateAvailType
        /// <summary>
        /// Populate a RateAvailType from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a RateAvailType object</returns>
        public static RateAvailType PopulateRateAvailType(IDataReader reader)
        {
            RateAvailType result = null;
            if (reader != null && reader.Read())
            {
                result = new RateAvailType();
                PopulateRateAvailType(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Populate the current IDataReader row into a RateAvailType object (utility function)
        /// </summary>
        /// <param name="input">a RateAvailType object</param>
        /// <param name="reader">an IDataReader object</param>
        private static void PopulateRateAvailType(RateAvailType input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // The id comes from a column named TypeId, not RateAvailTypeId. It is then copied into
            // RecordId after PopulateRecord has run, so RecordId always ends equal to the id read
            // here.
            input.RateAvailTypeId = Utilities.ToInt(reader["TypeId"]);
            input.RecordId = input.RateAvailTypeId;
            input.Mode = Utilities.ToNInt(reader["mode"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.Pattern = Utilities.ToString(reader["Pattern"]);
            input.Description = Utilities.ToString(reader["Description"]);
        }

        /// <summary>
        /// Fill Data Row objects into a RateAvailType list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillRateAvailTypeList(List<RateAvailType> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Same end rule as the other Fill loaders: stop at the first null, which also covers a
            // null reader on the very first pass.
            while (true)
            {
                RateAvailType rateAvailType = PopulateRateAvailType(reader);
                if (rateAvailType == null)
                    break;
                list.Add(rateAvailType);
            }
        }
        #endregion

        #region PayrollAnalysis
        /// <summary>
        /// Populate a PayrollAnalysis from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a PayrollAnalysis object</returns>
        public static PayrollAnalysis PopulatePayrollAnalysis(IDataReader reader)
        {
            // Advances the reader by one row and maps it, or returns null when the reader is null
            // or has no further row; FillPayrollAnalysisList depends on that null to stop.
            PayrollAnalysis result = null;
            if (reader != null && reader.Read())
            {
                result = new PayrollAnalysis();
                PopulatePayrollAnalysis(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Populate the current IDataReader row into a PayrollAnalysis object (utility function)
        /// </summary>
        /// <param name="input">a PayrollAnalysis object</param>
        /// <param name="reader">an IDataReader object</param>
        private static void PopulatePayrollAnalysis(PayrollAnalysis input, IDataReader reader)
        {
            input.EmployeeId = Utilities.ToInt(reader["EmployeeId"]);
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.Hours = Utilities.ToDecimal(reader["Hours"]);
            input.BaseWage = Utilities.ToDecimal(reader["BaseWage"]);
            input.Loading = Utilities.ToDecimal(reader["Loading"]);
            input.OvertimeLoading = Utilities.ToDecimal(reader["OvertimeLoading"]);
            input.OthersWage = Utilities.ToDecimal(reader["OthersWage"]);
            // Total is derived here, not read from the row. BaseWage 500 plus Loading 50 plus
            // OvertimeLoading 30 plus OthersWage 20 gives 600. Hours is not part of the sum. The
            // four parts must be assigned before this line for the total to reflect them.
            input.Total = input.BaseWage + input.Loading + input.OvertimeLoading + input.OthersWage;
        }

        /// <summary>
        /// Fill Data Row objects into a PayrollAnalysis list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillPayrollAnalysisList(List<PayrollAnalysis> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Each pass maps one employee row, and the list keeps the order in which the query
            // returned the rows.
            while (true)
            {
                PayrollAnalysis payrollAnalysis = PopulatePayrollAnalysis(reader);
                if (payrollAnalysis == null)
                    break;
                list.Add(payrollAnalysis);
            }
        }
        #endregion

        #region PayrollAnalysisCostCentre
        /// <summary>
        /// Populate a PayrollAnalysisCostCentre from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a PayrollAnalysisCostCentre object</returns>
        public static PayrollAnalysisCostCentre PopulatePayrollAnalysisCostCentre(IDataReader reader)
        {
            PayrollAnalysisCostCentre result = null;
            if (reader != null && reader.Read())
            {
                result = new PayrollAnalysisCostCentre();
                PopulatePayrollAnalysisCostCentre(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Populate the current IDataReader row into a PayrollAnalysisCostCentre object (utility function)
        /// </summary>
        /// <param name="input">a PayrollAnalysisCostCentre object</param>
        /// <param name="reader">an IDataReader object</param>
        private static void PopulatePayrollAnalysisCostCentre(PayrollAnalysisCostCentre input, IDataReader reader)
        {
            // Besides the fields of the plain payroll row, this variant carries Centre, SubCentre,
            // HourlyRate and AdditionalLoading.
            input.Centre = Utilities.ToString(reader["Centre"]);
            input.SubCentre = Utilities.ToString(reader["SubCentre"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeId"]);
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.HourlyRate = Utilities.ToDecimal(reader["HourlyRate"]);
            input.Hours = Utilities.ToDecimal(reader["Hours"]);
            input.BaseWage = Utilities.ToDecimal(reader["BaseWage"]);
            input.AdditionalLoading = Utilities.ToDecimal(reader["AdditionalLoading"]);
            input.Loading = Utilities.ToDecimal(reader["Loading"]);
            input.OvertimeLoading = Utilities.ToDecimal(reader["OvertimeLoading"]);
            input.OthersWage = Utilities.ToDecimal(reader["OthersWage"]);
            // This Total adds AdditionalLoading to the four parts summed in
            // PopulatePayrollAnalysis. BaseWage 400, Loading 40, OvertimeLoading 0, OthersWage 10
            // and AdditionalLoading 25 give 475. HourlyRate and Hours are read but left out, so
            // Total is never rate times hours.
            input.Total = input.BaseWage + input.Loading + input.OvertimeLoading + input.OthersWage + input.AdditionalLoading;
        }

        /// <summary>
        /// Fill Data Row objects into a PayrollAnalysisCostCentre list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillPayrollAnalysisCostCentreList(List<PayrollAnalysisCostCentre> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // One item per row until the single-row reader returns null. An empty result set or
            // null reader leaves the cleared list empty.
            while (true)
            {
                PayrollAnalysisCostCentre payrollAnalysisCostCentre = PopulatePayrollAnalysisCostCentre(reader);
                if (payrollAnalysisCostCentre == null)
                    break;
                list.Add(payrollAnalysisCostCentre);
            }
        }

        #endregion


        #region SiteCompetitorStatistics

        /// <summary>
        /// Populate a SiteCompetitorStatistics from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a SiteCompetitorStatistics object</returns>
        public static SiteCompetitorStatistics PopulateSiteCompetitorStatistics(IDataReader reader)
        {
            // Consumes one row per call and returns null at end of data or for a null reader; the
            // Fill method below relies on that null as its only stop signal.
            SiteCompetitorStatistics result = null;
            if (reader != null && reader.Read())
            {
                result = new SiteCompetitorStatistics();
                PopulateSiteCompetitorStatistics(result, reader);
            }
            return result;
        }
        /// <summary>
        /// Year and Month go through ToNInt, and the occupancy and ADR figures and their
        /// competitive-set counterparts go through ToNDecimal. The four rank columns are read as
        /// strings, so they keep whatever text form the query returns rather than being parsed as
        /// numbers.
        /// </summary>
        private static void PopulateSiteCompetitorStatistics(SiteCompetitorStatistics input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.SiteCompetitorStatisticsId = Utilities.ToInt(reader["SiteCompetitorStatisticsId"]);
            // RecordId is assigned after PopulateRecord, so it always ends equal to
            // SiteCompetitorStatisticsId whatever that call set.
            input.RecordId = input.SiteCompetitorStatisticsId;
            input.SiteId = Utilities.ToNInt(reader["SiteId"]);
            input.CompetitiveSetId = Utilities.ToNInt(reader["CompetitiveSetId"]);
            input.Year = Utilities.ToNInt(reader["Year"]);
            input.Month = Utilities.ToNInt(reader["Month"]);
            input.Occupancy = Utilities.ToNDecimal(reader["Occupancy"]);
            input.OccupancyCompetitiveSet = Utilities.ToNDecimal(reader["OccupancyCompetitiveSet"]);
            input.OccupancyRank = Utilities.ToString(reader["OccupancyRank"]);
            input.Adr = Utilities.ToNDecimal(reader["Adr"]);
            input.AdrCompetitiveSet = Utilities.ToNDecimal(reader["AdrCompetitiveSet"]);
            input.AdrRank = Utilities.ToString(reader["AdrRank"]);
            input.RevParRank = Utilities.ToString(reader["RevParRank"]);
            input.RevParGrowthRank = Utilities.ToString(reader["RevParGrowthRank"]);
        }

        /// <summary>
        /// Fill Data Row objects into a SiteCompetitorStatistics list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillSiteCompetitorStatisticsList(List<SiteCompetitorStatistics> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Loads every remaining row. Because the single-row method performs the Read, the
            // reader must not already have been advanced past rows the caller wants.
            while (true)
            {
                SiteCompetitorStatistics SiteCompetitorStatistics = PopulateSiteCompetitorStatistics(reader);
                if (SiteCompetitorStatistics == null)
                    break;
                list.Add(SiteCompetitorStatistics);
            }
        }
        #endregion


        #region CompetitiveSet

        /// <summary>
        /// Populate a CompetitiveSet from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a CompetitiveSet object</returns>
        public static CompetitiveSet PopulateCompetitiveSet(IDataReader reader)
        {
            CompetitiveSet result = null;
            if (reader != null && reader.Read())
            {
                result = new CompetitiveSet();
                PopulateCompetitiveSet(result, reader);
            }
            return result;
        }
        /// <summary>
        /// Only the id and name are read here beyond what PopulateRecord reads. RecordId mirrors
        /// CompetitiveSetId, so a set with id 7 gets RecordId 7.
        /// </summary>
        private static void PopulateCompetitiveSet(CompetitiveSet input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.CompetitiveSetId = Utilities.ToInt(reader["CompetitiveSetId"]);
            input.RecordId = input.CompetitiveSetId;
            input.Name = Utilities.ToString(reader["Name"]);
        }

        /// <summary>
        /// Fill Data Row objects into a CompetitiveSet list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillCompetitiveSetList(List<CompetitiveSet> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Stops at the first null from PopulateCompetitiveSet; rows are added in result-set
            // order.
            while (true)
            {
                CompetitiveSet CompetitiveSet = PopulateCompetitiveSet(reader);
                if (CompetitiveSet == null)
                    break;
                list.Add(CompetitiveSet);
            }
        }
        #endregion
        

        #region Sales & Catering Forecast

        /// <summary>
        /// This loader calls Read on the reader directly, so it expects a non-null reader. An empty
        /// result set leaves the cleared list empty, and each row read becomes one forecast item.
        /// </summary>
        public static void PopulateSalesCompanyAgentForecastList(List<SalesCompanyAgentForecast> result, IDataReader reader)
        {
            result.Clear();

            while (reader.Read())
            {
                SalesCompanyAgentForecast item = new SalesCompanyAgentForecast();
                PopulateSalesCompanyAgentForecast(item, reader);
                result.Add(item);
            }
        }
        /// <summary>
        /// Takes a profile id, customer name, period, year and sales figure from the current row.
        /// Nothing is summed across rows, so several rows for the same ProfileId and Year stay
        /// separate items.
        /// </summary>
        private static void PopulateSalesCompanyAgentForecast(SalesCompanyAgentForecast item, IDataReader reader)
        {
            item.ProfileId = Utilities.ToInt(reader["ProfileId"]);
            item.CustomerName = Utilities.ToString(reader["CustomerName"]);
            item.Period = Utilities.ToInt(reader["Period"]);
            item.Year = Utilities.ToInt(reader["Year"]);
            item.Sales = Utilities.ToDecimal(reader["Sales"]);  
        }
        /// <summary>
        /// Same direct Read loop as the forecast loader, with the same expectation of a non-null
        /// reader.
        /// </summary>
        public static void PopulateSalesForecastTypeList(List<SalesForecastType> result, IDataReader reader)
        {
            result.Clear();

            while (reader.Read())
            {
                SalesForecastType item = new SalesForecastType();
                PopulateSalesForecastType(item, reader);
                result.Add(item);
            }
        }
        private static void PopulateSalesForecastType(SalesForecastType item, IDataReader reader)
        {
            item.TypeId = Utilities.ToInt(reader["TypeID"]);
            item.TypeName = Utilities.ToString(reader["TypeName"]);
            item.Mode = Utilities.ToInt(reader["Mode"]);
        }
        
        #endregion

        #region DisplacementAnalysis

        /// <summary>
        /// Populate a DisplacementAnalysis from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a DisplacementAnalysis object</returns>
        public static DisplacementAnalysisItem PopulateDisplacementAnalysis(IDataReader reader)
        {
            // Single-row reader for displacement items: returns null when the reader is null or
            // has no further row, otherwise maps the row it advanced to.
            DisplacementAnalysisItem result = null;
            if (reader != null && reader.Read())
            {
                result = new DisplacementAnalysisItem();
                PopulateDisplacementAnalysis(result, reader);
            }
            return result;
        }
        private static void PopulateDisplacementAnalysis(DisplacementAnalysisItem input, IDataReader reader)
        {
            // PopulateRecord runs before the specific columns, and RecordId is set from
            // DisplacementAnalysisId afterwards so it always matches that id.
            PopulateRecord(input, reader);
            input.DisplacementAnalysisId = Utilities.ToInt(reader["DisplacementAnalysisId"]);
            input.RecordId = input.DisplacementAnalysisId;
            input.PmsId = Utilities.ToInt(reader["PmsId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.FOCRooms = Utilities.ToNDecimal(reader["FOCRooms"]);
            input.Rate = Utilities.ToNDecimal(reader["Rate"]);
            input.Rooms = Utilities.ToNDecimal(reader["Rooms"]);
            input.FBRevenue = Utilities.ToNDecimal(reader["FBRevenue"]);
            input.RoomsRevenue = Utilities.ToNDecimal(reader["RoomsRevenue"]);
            input.OtherSpend = Utilities.ToNDecimal(reader["OtherSpend"]);
            input.ExtraProfit = Utilities.ToNDecimal(reader["ExtraProfit"]);
            input.IsMinimumThreshold = Utilities.ToBool(reader["IsMinimumThreshold"]);
            input.SaveName = Utilities.ToString(reader["SaveName"]);

            // Each stored row describes a single day, so the start and end of its range are both
            // set to the row's Date. A row whose Date is the 5th gets the same value in StartDate
            // and EndDate.
            input.StartDate = input.EndDate = input.Date;
        }

        /// <summary>
        /// Fill Data Row objects into a DisplacementAnalysis list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillDisplacementAnalysisList(List<DisplacementAnalysisItem> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Collects one DisplacementAnalysisItem per row until the reader is exhausted; a
            // failure in a mapper leaves earlier items in the list.
            while (true)
            {
                DisplacementAnalysisItem DisplacementAnalysis = PopulateDisplacementAnalysis(reader);
                if (DisplacementAnalysis == null)
                    break;
                list.Add(DisplacementAnalysis);
            }
        }
        #endregion

        #region DisplacementAnalysisResult

        /// <summary>
        /// Populate a DisplacementAnalysisResult from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a DisplacementAnalysisResult object</returns>
        public static DisplacementAnalysisResult PopulateDisplacementAnalysisResult(IDataReader reader)
        {
            DisplacementAnalysisResult result = null;
            if (reader != null && reader.Read())
            {
                result = new DisplacementAnalysisResult();
                PopulateDisplacementAnalysisResult(result, reader);
            }
            return result;
        }
        private static void PopulateDisplacementAnalysisResult(DisplacementAnalysisResult input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.DisplacementAnalysisResultId = Utilities.ToInt(reader["DisplacementAnalysisResultId"]);
            input.RecordId = input.DisplacementAnalysisResultId;
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.FOCRooms = Utilities.ToNDecimal(reader["FOCRooms"]);
            // Several properties take their values from columns with other names.
            // NonConstrainedRevenue feeds RevenueDelivered, FandBRevenue feeds
            // FandBRevenueDelivered, OtherRevenue feeds OtherRevenueDelivered, DisplacedRooms
            // feeds RoomsDisplaced and DisplacedRevenue feeds RevenueDisplaced. Renaming a query
            // column means changing the string here, not the property.
            input.RevenueDelivered = Utilities.ToNDecimal(reader["NonConstrainedRevenue"]);
            input.FandBRevenueDelivered = Utilities.ToNDecimal(reader["FandBRevenue"]);
            input.OtherRevenueDelivered = Utilities.ToNDecimal(reader["OtherRevenue"]);
            input.RoomsDisplaced = Utilities.ToNDecimal(reader["DisplacedRooms"]);
            input.RevenueDisplaced = Utilities.ToNDecimal(reader["DisplacedRevenue"]);
            input.Calculation = Utilities.ToNDecimal(reader["Calculation"]);
            input.SaveName = Utilities.ToString(reader["SaveName"]);

            // As with the analysis items, a result row is a one-day range whose start and end both
            // equal its Date.
            input.StartDate = input.EndDate = input.Date;
        }

        /// <summary>
        /// Fill Data Row objects into a DisplacementAnalysisResult list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillDisplacementAnalysisResultList(List<DisplacementAnalysisResult> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // One result per row, in query order, until the single-row reader returns null.
            while (true)
            {
                DisplacementAnalysisResult DisplacementAnalysisResult = PopulateDisplacementAnalysisResult(reader);
                if (DisplacementAnalysisResult == null)
                    break;
                list.Add(DisplacementAnalysisResult);
            }
        }
        #endregion

        #region PmsRoomType
        /// <summary>
        /// Populate a PmsRoomType from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a PmsRoomType object</returns>
        public static PmsRoomType PopulatePmsRoomType(IDataReader reader)
        {
            PmsRoomType result = null;
            if (reader != null && reader.Read())
            {
                result = new PmsRoomType();
                PopulatePmsRoomType(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Populate the current IDataReader row into a PmsRoomType object (utility function)
        /// </summary>
        /// <param name="input">a PmsRoomType object</param>
        /// <param name="reader">an IDataReader object</param>
        private static void PopulatePmsRoomType(PmsRoomType input, IDataReader reader)
        {
            // No PopulateRecord call and no RecordId. The object carries only the id, key and name
            // from the row.
            input.Id = Utilities.ToInt(reader["Id"]);
            input.PmsKey = Utilities.ToString(reader["PmsKey"]);
            input.Name = Utilities.ToString(reader["Name"]);
        }

        /// <summary>
        /// Fill Data Row objects into a PmsRoomType list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void FillPmsRoomTypeList(List<PmsRoomType> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Ends on the first null, so a null reader or empty result set yields an empty list.
            while (true)
            {
                PmsRoomType pmsRoomType = PopulatePmsRoomType(reader);
                if (pmsRoomType == null)
                    break;
                list.Add(pmsRoomType);
            }
        }
        #endregion

        #region UserList
        
        /// <summary>
        /// Populate a UserListReportItem from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a UserListReportItem object</returns>
        public static UserListReportItem PopulateUserListReportItem(IDataReader reader)
        {
            UserListReportItem result = null;
            if (reader != null && reader.Read())
            {
                result = new UserListReportItem();
                // Mapping is done inline rather than through a helper. The reader columns are
                // named OrganisationID and SiteID, while the properties are OrganisationId and
                // SiteId.
                result.OrganisationDisplayIndex = Utilities.ToInt(reader["OrganisationDisplayIndex"]);
                result.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
                result.Organisation  = Utilities.ToString(reader["Organisation"]);
                result.SiteDisplayIndex = Utilities.ToInt(reader["SiteDisplayIndex"]);
                result.SiteId  = Utilities.ToInt(reader["SiteID"]);
                result.Site = Utilities.ToString(reader["Site"]);
                result.RoleRank = Utilities.ToInt(reader["RoleRank"]);
                result.RoleName = Utilities.ToString(reader["RoleName"]);
                result.UserName = Utilities.ToString(reader["UserName"]);
                result.LastLoginDate = Utilities.ToDateTime(reader["LastLoginDate"]);
                result.LastPasswordChangedDate = Utilities.ToDateTime(reader["LastPasswordChangedDate"]);
            }
            return result;
        }
        /// <summary>
        /// Fill Data Row objects into a UserListReportItem list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void PopulateUserListReportItemList(List<UserListReportItem> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Despite the Populate prefix this uses the Fill-style loop: the single-row method
            // performs the Read, and its null return ends the loop.
            while (true)
            {
                UserListReportItem item = PopulateUserListReportItem(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        #endregion

        #region TimesheetReportItem
        /// <summary>
        /// Populate a TimesheetReportItem from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a TimesheetReportItem object</returns>
        public static TimesheetReportItem PopulateTimesheetReportItem(IDataReader reader)
        {
            TimesheetReportItem result = null;
            if (reader != null && reader.Read())
            {
                result = new TimesheetReportItem();
                // Each row is one time card for one shift. It carries the employee's standing
                // details, such as employment type, standard weekly hours and hourly rate,
                // alongside the shift's dates, duration and loadings. Unlike the payroll mappers
                // no total is derived here, so TotalAdditionalLoading is whatever the query
                // supplies.
                result.Department = Utilities.ToString(reader["Department"]);
                result.RosterCentre = Utilities.ToString(reader["RosterCentre"]);
                result.Centre = Utilities.ToString(reader["Centre"]);
                result.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
                result.LastName = Utilities.ToString(reader["LastName"]);
                result.FirstName = Utilities.ToString(reader["FirstName"]);
                result.EmploymentType = Utilities.ToString(reader["EmploymentType"]);
                result.StandardHoursPerWeek = Utilities.ToDecimal(reader["StandardHoursPerWeek"]);
                result.TimeCardId = Utilities.ToInt(reader["TimeCardID"]);
                result.HourlyRate = Utilities.ToDecimal(reader["HourlyRate"]);
                result.AdditionalLoading = Utilities.ToDecimal(reader["AdditionalLoading"]);
                result.DateOfShift = Utilities.ToDateTime(reader["DateOfShift"]);
                result.DateShiftStarted = Utilities.ToDateTime(reader["DateShiftStarted"]);
                result.DateShiftEnded = Utilities.ToDateTime(reader["DateShiftEnded"]);
                result.ShiftDuration = Utilities.ToDecimal(reader["ShiftDuration"]);
                result.Loading = Utilities.ToDecimal(reader["Loading"]);
                result.OvertimeLoading = Utilities.ToDecimal(reader["OvertimeLoading"]);
                result.TotalAdditionalLoading = Utilities.ToDecimal(reader["TotalAdditionalLoading"]);
            }
            return result;
        }
        /// <summary>
        /// Fill Data Row objects into a TimesheetReportItem list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void PopulateTimesheetReportItemList(List<TimesheetReportItem> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            // Reads every remaining timesheet row into the cleared list; the reader is left open
            // and exhausted for the caller to dispose.
            while (true)
            {
                TimesheetReportItem timesheetReportItem = PopulateTimesheetReportItem(reader);
                if (timesheetReportItem == null)
                    break;
                list.Add(timesheetReportItem);
            }
        }

        #endregion

        #region EmployeeServiceEntity
        /// <summary>
        /// Populate a EmployeeServiceEntity from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a EmployeeServiceEntity object</returns>
        public static EmployeeServiceEntity PopulateEmployeeServiceEntity(IDataReader reader)
        {
            EmployeeServiceEntity result = null;
            if (reader != null && reader.Read())
            {
                result = new EmployeeServiceEntity();
                // Only the id and name columns are read, and any other columns in the row are
                // ignored.
                result.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
                result.Name = Utilities.ToString(reader["Name"]);
            }
            return result;
        }
        /// <summary>
        /// Fill Data Row objects into a EmployeeServiceEntity list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="reader"></param>
        public static void PopulateEmployeeServiceEntityList(List<EmployeeServiceEntity> list, IDataReader reader)
        {
            // load the list
            list.Clear();
            while (true)
            {
                // Stops at the first null, covering both a null reader and the end of the result
                // set.
                EmployeeServiceEntity employeeServiceEntity= PopulateEmployeeServiceEntity(reader);
                if (employeeServiceEntity == null)
                    break;
                list.Add(employeeServiceEntity);
            }
        }

        #endregion

        #region RosterVarianceDetailed

        /// <summary>
        /// The public loader relies on the private single-row method below, which performs the
        /// Read. The list holds rows in result-set order and ends up empty when the reader is null
        /// or returns no rows.
        /// </summary>
        public static void FillRosterVarianceDetailedList(List<RosterVarianceDetailed> result, IDataReader reader)
        {
            result.Clear();
            while (true)
            {
                RosterVarianceDetailed RosterVarianceDetailed = PopulateRosterVarianceDetailed(reader);
                if (RosterVarianceDetailed == null)
                    break;
                result.Add(RosterVarianceDetailed);
            }
        }

        /// <summary>
        /// Private, so outside callers read roster variance rows only through
        /// FillRosterVarianceDetailedList.
        /// </summary>
        private static RosterVarianceDetailed PopulateRosterVarianceDetailed(IDataReader reader)
        {
            RosterVarianceDetailed result = null;
            if (reader != null && reader.Read())
            {
                result = new RosterVarianceDetailed();
                PopulateRosterVarianceDetailed(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Maps the current row only; the caller must have positioned the reader with a successful
        /// Read first.
        /// </summary>
        private static void PopulateRosterVarianceDetailed(RosterVarianceDetailed result, IDataReader reader)
        {
            result.Date = Utilities.ToDateTime(reader["Date"]);
            result.EmployeeId = Utilities.ToInt(reader["EmployeeId"]);
            result.RosterCentre = Utilities.ToString(reader["RosterCentre"]);
            // Roster and time-card hours are read as double rather than the decimal used for
            // payroll hours, so any variance computed by subtracting them is done in floating
            // point.
            result.RosterHours = Utilities.ToDouble(reader["RosterHours"]);
            result.TimeCardHours = Utilities.ToDouble(reader["TimeCardHours"]);

            result.FirstName = Utilities.ToString(reader["FirstName"]);
            result.LastName = Utilities.ToString(reader["LastName"]);

            // Both the rostered and the clocked shift bounds are kept on the same item, alongside
            // the Date and EmployeeId read above.
            result.RosterShiftStart = Utilities.ToDateTime(reader["RosterShiftStart"]);
            result.RosterShiftEnd = Utilities.ToDateTime(reader["RosterShiftEnd"]);
            result.TimeCardShiftStart = Utilities.ToDateTime(reader["TimeCardShiftStart"]);
            result.TimeCardShiftEnd = Utilities.ToDateTime(reader["TimeCardShiftEnd"]);
        }

        #endregion

        #region RosterPayrollAnalysis

        /// <summary>
        /// Populate a RosterPayrollAnalysis from a IDataReader
        /// </summary>
        /// <param name="reader">an IDataReader object</param>
        /// <returns>a RosterPayrollAnalysis object</returns>
        public static RosterPayrollAnalysis PopulateRosterPayrollAnalysis(IDataReader reader)
        {
            // Follows the single-row pattern. It returns null for a null or exhausted reader;
            // otherwise it advances one row and passes it to the two-argument overload to map its
            // columns.
            RosterPayrollAnalysis result = null;
            if (reader != null && reader.Read())
            {
                result = new RosterPayrollAnalysis();
                PopulateRosterPayrollAnalysis(result, reader);
            }
            return result;
        }

        #endregion

    }
}
