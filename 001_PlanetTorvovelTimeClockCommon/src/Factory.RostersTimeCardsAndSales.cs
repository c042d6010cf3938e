/*
 * Maps rows from ADO.NET data readers onto roster, shift, time card, sale, forecast, award,
 * holiday and room-data objects. Most types get three cooperating methods. A single-row method
 * calls Read and returns a new populated object, or null once the reader is null or out of rows. A
 * Populate method copies the current row's columns through Utilities converters, usually after
 * PopulateRecord. A Fill method clears a list and calls the single-row method until it returns
 * null. The reader is the only shared state: every call consumes rows, and nothing here closes it,
 * so the caller owns its position and lifetime.
 */
using System.Collections.Generic;
using System.Data;

namespace Planet.Torvovel.TimeClock.Common
{
	public static partial class Factory
	{
        /// <summary>
        /// Copies the current row into an existing object without calling Read, so the caller must
        /// already have the reader positioned on a row. RecordId goes through the nullable-long
        /// converter, while the other ids use plain int conversion.
        /// </summary>
        public static void PopulateCompleteEmployeeRate(CompleteEmployeeRate input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToNLong(reader["EmployeeRateID"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentID"]);
            input.EmployeeTypeId = Utilities.ToInt(reader["EmployeeTypeID"]);
            input.HourlyRate = Utilities.ToDouble(reader["HourlyRate"]);
            input.DepartmentName = Utilities.ToString(reader["DepartmentName"]);
            // PayLevelID is optional in the result set. When ColumnExists reports it absent, the
            // assignment is skipped and PayLevelID keeps whatever value the object already held.
            if (reader.ColumnExists("PayLevelID"))
            {
                input.PayLevelID = Utilities.ToNInt(reader["PayLevelID"]);
            }
        }

        /// <summary>
        /// Stops when the CompleteEmployeeRate single-row method returns null. With three rows the
        /// loop adds three items and ends on the fourth call. Clear runs first, so entries from an
        /// earlier fill never survive, and a null reader yields an empty list. The list itself must
        /// not be null.
        /// </summary>
        public static void FillCompleteEmployeeRateList(List<CompleteEmployeeRate> list, IDataReader reader)
        {
            list.Clear();
            CompleteEmployeeRate item;
            while ((item = CompleteEmployeeRate(reader)) != null)
                list.Add(item);
        }

		/// <summary>
		/// Returns null in two cases, a null reader or Read returning false, and the Fill loop uses
		/// that null as its stop signal. Each successful call advances the reader by exactly one
		/// row.
		/// </summary>
		public static Roster Roster(IDataReader reader)
		{
			Roster item = null;

			// The short-circuiting && checks for null before Read, so Read is never called on a
			// null reader.
			if ((reader != null) && (reader.Read()))
			{
				item = new Roster();
				PopulateRoster(item, reader);
			}

			return item;
		}

		/// <summary>
		/// PopulateRecord runs before the specific columns, so any shared property it writes that
		/// is also assigned below, such as RecordId, ends up with the value from this row's own
		/// column.
		/// </summary>
		public static void PopulateRoster(Roster input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
			input.RecordId = Utilities.ToLong(reader["RosterID"]);
			input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
			input.CentreId = Utilities.ToInt(reader["CentreID"]);
			input.WeekdayId = Utilities.ToInt(reader["WeekdayID"]);
			input.HourlyRate = Utilities.ToDouble(reader["HourlyRate"]);
			input.EmployeeTypeId = Utilities.ToInt(reader["EmployeeTypeID"]);
			input.DateWeekEnding = Utilities.ToDateTime(reader["DateWeekEnding"]);
			input.Loading = Utilities.ToDouble(reader["Loading"]);
		}

		/// <summary>
		/// Each pass consumes one row. If Roster was already called on this reader, that row is
		/// gone and will not appear in the list.
		/// </summary>
		public static void FillRosterList(List<Roster> list, IDataReader reader)
		{
			list.Clear();
			Roster item;
			while ((item = Roster(reader)) != null)
			{
				list.Add(item);
			}
		}

		public static RosterShift RosterShift(IDataReader reader)
		{
			RosterShift item = null;

			if ((reader != null) && (reader.Read()))
			{
				item = new RosterShift();
				PopulateRosterShift(item, reader);
			}

			return item;
		}

		public static void PopulateRosterShift(RosterShift input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
            input.RecordId = Utilities.ToLong(reader["RosterShiftID"]);
			// RosterId uses the same long conversion that PopulateRoster applies to RosterID for
			// Roster.RecordId, so the two values compare without casting.
			input.RosterId = Utilities.ToLong(reader["RosterID"]);
			input.RosterShiftStatusId = Utilities.ToInt(reader["RosterShiftStatusID"]);
			input.ShiftNumber = Utilities.ToInt(reader["ShiftNumber"]);
			input.DateShiftStarts = Utilities.ToDateTime(reader["DateShiftStarts"]);
			input.DateShiftEnds = Utilities.ToDateTime(reader["DateShiftEnds"]);
			// Loading and OvertimeLoading are copied as separate doubles; nothing here combines
			// them or checks their range.
			input.Loading = Utilities.ToDouble(reader["Loading"]);
			input.OvertimeLoading = Utilities.ToDouble(reader["OvertimeLoading"]);
		}

		public static void FillRosterShiftList(List<RosterShift> list, IDataReader reader)
		{
			list.Clear();
			RosterShift item;
			while ((item = RosterShift(reader)) != null)
			{
				list.Add(item);
			}
		}

		public static RosterShiftStatus RosterShiftStatus(IDataReader reader)
		{
            RosterShiftStatus item = null;

			if ((reader != null) && (reader.Read()))
			{
                item = new RosterShiftStatus();
				PopulateRosterShiftStatus(item, reader);
			}

			return item;
		}

		public static void PopulateRosterShiftStatus(RosterShiftStatus input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
            input.RecordId = input.RosterShiftStatusId = Utilities.ToInt(reader["RosterShiftStatusID"]);
			input.Name = Utilities.ToString(reader["Name"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            input.IsValidRosterShift = Utilities.ToBool(reader["IsValidRosterShift"]);
		}

		public static void FillRosterShiftStatusList(List<RosterShiftStatus> list, IDataReader reader)
		{
			list.Clear();
            RosterShiftStatus item;
			while ((item = RosterShiftStatus(reader)) != null)
			{
				list.Add(item);
			}
		}

		public static Sale Sale(IDataReader reader)
		{
			Sale item = null;

			if ((reader != null) && (reader.Read()))
			{
				item = new Sale();
				PopulateSale(item, reader);
			}

			return item;
		}

		public static void PopulateSale(Sale input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
			input.RecordId = Utilities.ToNLong(reader["SaleID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreID"]);
			input.DateOfSaleStart = Utilities.ToDateTime(reader["DateOfSaleStart"]);
			input.DateOfSaleEnd = Utilities.ToDateTime(reader["DateOfSaleEnd"]);
			// Quantity is decimal while CostPerItem, UserTotal and Total are doubles. C# has no
			// implicit conversion between decimal and double, so any arithmetic combining them
			// needs an explicit cast.
			input.Quantity = Utilities.ToDecimal(reader["Quantity"]);
			input.CostPerItem = Utilities.ToDouble(reader["CostPerItem"]);
			input.UserTotal = Utilities.ToDouble(reader["UserTotal"]);
			input.Total = Utilities.ToDouble(reader["Total"]);
            input.TotalTypeId = Utilities.ToInt(reader["TotalTypeID"]);
        }

        /// <summary>
        /// Builds a Sale that carries only aggregate figures. It skips PopulateRecord and the id,
        /// site and date columns, so those properties stay at whatever the Sale constructor leaves.
        /// </summary>
        public static Sale TotalSale(IDataReader reader)
        {
            Sale item = null;

            if (reader != null && reader.Read())
            {
                item = new Sale();
                PopulateTotalSale(item, reader);
            }

            return item;
        }

        public static void PopulateTotalSale(Sale input, IDataReader reader)
        {
            // TotalSale already rejects a null reader and always passes a fresh Sale, so this
            // guard only affects direct callers. Those callers get a silent no-op instead of an
            // exception.
            if (input != null && reader != null)
            {
                // Specify values
                input.Quantity = Utilities.ToDecimal(reader["Quantity"]);
                input.Total = Utilities.ToDouble(reader["Total"]);
            }
        }

		/// <summary>
		/// Uses Sale, not TotalSale, so the rows must carry the full sale column set read by
		/// PopulateSale.
		/// </summary>
		public static void FillSaleList(List<Sale> list, IDataReader reader)
		{
			list.Clear();
			Sale item;
			while ((item = Sale(reader)) != null)
			{
				list.Add(item);
			}
		}
        
		public static Shift Shift(IDataReader reader)
		{
			Shift item = null;

			if ((reader != null) && (reader.Read()))
			{
				item = new Shift();
				PopulateShift(item, reader);
			}

			return item;
		}

		public static void PopulateShift(Shift input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
            input.RecordId = Utilities.ToInt(reader["ShiftID"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            // Start and end are held as plain int minute counts. No conversion to a time of day or
            // DateTime happens here.
            input.TimeShiftStartInMins = Utilities.ToInt(reader["TimeShiftStartInMins"]);
            input.TimeShiftEndInMins = Utilities.ToInt(reader["TimeShiftEndInMins"]);
            input.EmployeeTypes = Utilities.ToInt(reader["EmployeeTypes"]);
            input.WeekDays = Utilities.ToInt(reader["WeekDays"]);
            input.IsIntersectOnly = Utilities.ToBool(reader["IsIntersectOnly"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            // AwardId is an optional column read through the nullable converter. When it is absent
            // the assignment is skipped and AwardId keeps its prior value.
            if (reader.ColumnExists("AwardId"))
            {
                input.AwardId = Utilities.ToNInt(reader["AwardId"]);
            }
		}

		public static void FillShiftList(List<Shift> list, IDataReader reader)
		{
			list.Clear();
			Shift item;
			while ((item = Shift(reader)) != null)
			{
				list.Add(item);
			}
		}

        public static ShiftLoading ShiftLoading(IDataReader reader)
        {
            ShiftLoading item = null;

            if ((reader != null) && (reader.Read()))
            {
                item = new ShiftLoading();
                PopulateShiftLoading(item, reader);
            }

            return item;
        }

        public static void PopulateShiftLoading(ShiftLoading input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // Specify values
            input.RecordId = Utilities.ToInt(reader["ShiftLoadingID"]);
            input.ShiftId = Utilities.ToInt(reader["ShiftID"]);
            input.LoadingCategoryId = Utilities.ToInt(reader["LoadingCategoryID"]);
            // The three loading figures (percentage, per hour, per time card) are copied
            // independently; nothing here chooses between them or combines them.
            input.LoadingPercentage = Utilities.ToDouble(reader["LoadingPercentage"]);
            input.LoadingPerHour = Utilities.ToDouble(reader["LoadingPerHour"]);
            input.LoadingPerTimecard = Utilities.ToDouble(reader["LoadingPerTimecard"]);
        }

        public static void FillShiftLoadingList(List<ShiftLoading> list, IDataReader reader)
        {
            list.Clear();
            ShiftLoading item;
            while ((item = ShiftLoading(reader)) != null)
            {
                list.Add(item);
            }
        }

        public static SiteAward SiteAward(IDataReader reader)
        {
            SiteAward item = null;

            if ((reader != null) && (reader.Read()))
            {
                item = new SiteAward();
                PopulateSiteAward(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Along with the ids, the award's display name is copied, so a consumer can show it
        /// without a second lookup.
        /// </summary>
        public static void PopulateSiteAward(SiteAward input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // Specify values
            input.RecordId = Utilities.ToInt(reader["SiteAwardID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.AwardId = Utilities.ToInt(reader["AwardID"]);
            input.AwardName = Utilities.ToString(reader["AwardName"]);
            // FortnightStartWeek is taken as a raw int with no range check at this point.
            input.FortnightStartWeek = Utilities.ToInt(reader["FortnightStartWeek"]);
        }

        public static void FillSiteAwardList(List<SiteAward> list, IDataReader reader)
        {
            list.Clear();
            SiteAward item;
            while ((item = SiteAward(reader)) != null)
            {
                list.Add(item);
            }
        }

        public static SitePublicHoliday SitePublicHoliday(IDataReader reader)
        {
            SitePublicHoliday item = null;

            if ((reader != null) && (reader.Read()))
            {
                item = new SitePublicHoliday();
                PopulateSitePublicHoliday(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Follows the same shape as PopulateSiteAward: ids plus a copied display name for the
        /// holiday.
        /// </summary>
        public static void PopulateSitePublicHoliday(SitePublicHoliday input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // Specify values
            input.RecordId = Utilities.ToInt(reader["SitePublicHolidayID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.PublicHolidayId = Utilities.ToInt(reader["PublicHolidayID"]);
            input.PublicHolidayName = Utilities.ToString(reader["PublicHolidayName"]);
        }

        public static void FillSitePublicHolidayList(List<SitePublicHoliday> list, IDataReader reader)
        {
            list.Clear();
            SitePublicHoliday item;
            while ((item = SitePublicHoliday(reader)) != null)
            {
                list.Add(item);
            }
        }

		public static TimeCard TimeCard(IDataReader reader)
		{
			TimeCard item = null;

			if ((reader != null) && (reader.Read()))
			{
				item = new TimeCard();
				PopulateTimeCard(item, reader);
			}

			return item;
		}

		/// <summary>
		/// Carries only employee, loading and shift date. TimeCardShift rows read a TimeCardID
		/// column with the same long conversion used here for RecordId.
		/// </summary>
		public static void PopulateTimeCard(TimeCard input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
			input.RecordId = Utilities.ToLong(reader["TimeCardID"]);
			input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
			input.Loading = Utilities.ToDouble(reader["Loading"]);
			input.DateOfShift = Utilities.ToDateTime(reader["DateOfShift"]);
		}

		public static void FillTimeCardList(List<TimeCard> list, IDataReader reader)
		{
			list.Clear();
			TimeCard item;
			while ((item = TimeCard(reader)) != null)
			{
				list.Add(item);
			}
		}

		public static TimeCardShift TimeCardShift(IDataReader reader)
		{
			TimeCardShift item = null;

			if ((reader != null) && (reader.Read()))
			{
				item = new TimeCardShift();
				PopulateTimeCardShift(item, reader);
			}

			return item;
		}

		public static void PopulateTimeCardShift(TimeCardShift input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
			input.RecordId = Utilities.ToLong(reader["TimeCardShiftID"]);
			input.TimeCardId = Utilities.ToLong(reader["TimeCardID"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreID"]);
			input.DateShiftStarted = Utilities.ToDateTime(reader["DateShiftStarted"]);
			// DateShiftEnded alone goes through the nullable DateTime converter, while
			// DateShiftStarted uses the non-nullable one.
			input.DateShiftEnded = Utilities.ToNDateTime(reader["DateShiftEnded"]);
			input.Loading = Utilities.ToDouble(reader["Loading"]);
			input.OvertimeLoading = Utilities.ToDouble(reader["OvertimeLoading"]);
            // HourlyRate and EmployeeTypeId are copied onto every shift row, so each row keeps its
            // own values independent of CompleteEmployeeRate records.
            input.HourlyRate = Utilities.ToDouble(reader["HourlyRate"]);
            input.EmployeeTypeId = Utilities.ToInt(reader["EmployeeTypeID"]);
		}

		public static void FillTimeCardShiftList(List<TimeCardShift> list, IDataReader reader)
		{
			list.Clear();
			TimeCardShift item;
			while ((item = TimeCardShift(reader)) != null)
			{
				list.Add(item);
			}
		}
        
		public static TimeType TimeType(IDataReader reader)
		{
			TimeType item = null;

			if ((reader != null) && (reader.Read()))
			{
				item = new TimeType();
				PopulateTimeType(item, reader);
			}

			return item;
		}

		/// <summary>
		/// Only the id and name columns are read; any other column in the row is ignored.
		/// </summary>
		public static void PopulateTimeType(TimeType input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
            input.RecordId = Utilities.ToInt(reader["TimeTypeID"]);
            input.Name = Utilities.ToString(reader["Name"]);
		}

		public static void FillTimeTypeList(List<TimeType> list, IDataReader reader)
		{
			list.Clear();
			TimeType item;
			while ((item = TimeType(reader)) != null)
			{
				list.Add(item);
			}
		}

		public static WageOptimisation WageOptimisation(IDataReader reader)
		{
            WageOptimisation item = null;

			if ((reader != null) && (reader.Read()))
			{
                item = new WageOptimisation();
				PopulateWageOptimisation(item, reader);
			}

			return item;
		}

		/// <summary>
		/// PopulateRecord runs first, then the specific columns overwrite RecordId and the rest, as
		/// in the other Populate methods.
		/// </summary>
		public static void PopulateWageOptimisation(WageOptimisation input, IDataReader reader)
		{
			PopulateRecord(input, reader);

            // Specify values
            input.RecordId = Utilities.ToInt(reader["WageOptimisationID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.DateWeekEnding = Utilities.ToDateTime(reader["DateWeekEnding"]);
            input.WeekdayId = Utilities.ToInt(reader["WeekDayID"]);
            input.CostPerItem = Utilities.ToDouble(reader["CostPerItem"]);
            // Quantity goes through ToInt here, not ToDecimal as in PopulateSale, so the two
            // Quantity properties have different types.
            input.Quantity = Utilities.ToInt(reader["Quantity"]);
            input.Forecast = Utilities.ToDouble(reader["Forecast"]);
            input.Sundry = Utilities.ToDouble(reader["Sundry"]);
            // IsOriginal is a plain bool flag read straight from the row; this method does not
            // interpret it.
            input.IsOriginal = Utilities.ToBool(reader["IsOriginal"]);
		}

		public static void FillWageOptimisationList(List<WageOptimisation> list, IDataReader reader)
		{
			list.Clear();
            WageOptimisation item;
			while ((item = WageOptimisation(reader)) != null)
			{
				list.Add(item);
			}
		}

		public static Weekday Weekday(IDataReader reader)
		{
			Weekday item = null;

			if ((reader != null) && (reader.Read()))
			{
				item = new Weekday();
				PopulateWeekday(item, reader);
			}

			return item;
		}

		/// <summary>
		/// DisplayIndex is copied as an int. Nothing here sorts by it, so ordering comes from the
		/// caller or the query.
		/// </summary>
		public static void PopulateWeekday(Weekday input, IDataReader reader)
		{
			PopulateRecord(input, reader);

			// Specify values
            input.RecordId = Utilities.ToInt(reader["WeekdayID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
		}

		public static void FillWeekdayList(List<Weekday> list, IDataReader reader)
		{
			list.Clear();
			Weekday item;
			while ((item = Weekday(reader)) != null)
			{
				list.Add(item);
			}
		}

        public static RosterRoomData RosterRoomData(IDataReader reader)
        {
            RosterRoomData item = null;

            if ((reader != null) && (reader.Read()))
            {
                item = new RosterRoomData();
                PopulateRosterRoomData(item, reader);
            }

            return item;
        }

        /// <summary>
        /// RosterCentreId is read from its own column, distinct from the CentreID column that
        /// Roster uses.
        /// </summary>
        public static void PopulateRosterRoomData(RosterRoomData input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // Specify values
            input.RecordId = Utilities.ToLong(reader["RosterRoomDataID"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreID"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.DateWeekEnding = Utilities.ToDateTime(reader["DateWeekEnding"]);
            input.WeekdayId = Utilities.ToInt(reader["WeekdayID"]);
            input.NumberOfStays = Utilities.ToInt(reader["NumberOfStays"]);
            // Stay and check-out counts are per-row ints. The matching totals come from
            // TotalRosterRoomData rows instead.
            input.NumberOfCheckOuts = Utilities.ToInt(reader["NumberOfCheckOuts"]);
        }

        public static void FillRosterRoomDataList(List<RosterRoomData> list, IDataReader reader)
        {
            list.Clear();
            RosterRoomData item;
            while ((item = RosterRoomData(reader)) != null)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Declared ahead of its single-row method. Declaration order does not matter within a C#
        /// class, so the call below resolves normally.
        /// </summary>
        public static void FillTotalRosterRoomDataList(List<TotalRosterRoomData> list, IDataReader reader)
        {
            list.Clear();
            TotalRosterRoomData item;
            while ((item = TotalRosterRoomData(reader)) != null)
            {
                list.Add(item);
            }
        }

        public static TotalRosterRoomData TotalRosterRoomData(IDataReader reader)
        {
            TotalRosterRoomData item = null;

            if ((reader != null) && (reader.Read()))
            {
                item = new TotalRosterRoomData();
                PopulateTotalRosterRoomData(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Takes IDataRecord rather than IDataReader. IDataReader derives from IDataRecord, so
        /// TotalRosterRoomData can pass its reader directly. Only the three aggregate columns are
        /// read, with no PopulateRecord and no RecordId.
        /// </summary>
        public static void PopulateTotalRosterRoomData(TotalRosterRoomData input, IDataRecord record)
        {
            // Guards against null for direct callers; when called through TotalRosterRoomData both
            // arguments are already non-null.
            if (input != null && record != null)
            {
                input.WeekdayId = Utilities.ToInt(record["WeekdayID"]);
                input.TotalStays = Utilities.ToInt(record["TotalStays"]);
                input.TotalCheckouts = Utilities.ToInt(record["TotalCheckouts"]);
            }
        }

        /// <summary>
        /// Each NamedSale comes from SalesTotal, so the rows must carry the sale column names, not
        /// the forecast ones.
        /// </summary>
        public static void FillSalesTotalList(List<NamedSale> list, IDataReader reader)
        {
            list.Clear();
            NamedSale item;
            while ((item = SalesTotal(reader)) != null)
            {
                list.Add(item);
            }
        }

        public static NamedSale SalesTotal(IDataReader reader)
        {
            NamedSale item = null;

            if ((reader != null) && (reader.Read()))
            {
                item = new NamedSale();
                PopulateSalesTotal(item, reader);
            }

            return item;
        }

        /// <summary>
        /// There is no PopulateRecord call, so shared record properties are not filled from the
        /// row. RecordId uses ToInt even though PopulateSale reads the same SaleID column with
        /// ToNLong.
        /// </summary>
        public static void PopulateSalesTotal(NamedSale input, IDataReader reader)
        {
            // Specify values
            input.RecordId = Utilities.ToInt(reader["SaleID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreID"]);
            input.DateOfSaleStart = Utilities.ToDateTime(reader["DateOfSaleStart"]);
            input.DateOfSaleEnd = Utilities.ToDateTime(reader["DateOfSaleEnd"]);
            input.Quantity = Utilities.ToNDecimal(reader["Quantity"]);
            input.CostPerItem = Utilities.ToNDouble(reader["CostPerItem"]);
            // NamedSale.Total is taken from the UserTotal column; this method never reads the
            // Total column.
            input.Total = Utilities.ToNDouble(reader["UserTotal"]);
            // Both optional columns are read only when present, so a result set without them still
            // maps. Without them, IsGfbTarget and TransactionTypeId keep their prior values.
            if(reader.ColumnExists("IsGfbTarget"))
            {
                input.IsGfbTarget = Utilities.ToBool(reader["IsGfbTarget"]);
            }
            if(reader.ColumnExists("TransactionTypeId"))
            {
                input.TransactionTypeId = Utilities.ToInt(reader["TransactionTypeId"]);
            }
        }

        /// <summary>
        /// Same loop as FillSalesTotalList but through ForecastsTotal, so forecasts and sales end
        /// up as lists of the same NamedSale type.
        /// </summary>
        public static void FillForecastsTotalList(List<NamedSale> list, IDataReader reader)
        {
            list.Clear();
            NamedSale item;
            while ((item = ForecastsTotal(reader)) != null)
            {
                list.Add(item);
            }
        }

        public static NamedSale ForecastsTotal(IDataReader reader)
        {
            NamedSale item = null;

            if ((reader != null) && (reader.Read()))
            {
                item = new NamedSale();
                PopulateForecastsTotal(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Forecast columns land on sale-named properties: DateOfForecastStart and
        /// DateOfForecastEnd fill DateOfSaleStart and DateOfSaleEnd. That lets sales and forecast
        /// lists be handled by the same code. IsGfbTarget and TransactionTypeId are never read
        /// here.
        /// </summary>
        public static void PopulateForecastsTotal(NamedSale input, IDataReader reader)
        {
            // Specify values
            input.RecordId = Utilities.ToInt(reader["ForecastID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreID"]);
            input.DateOfSaleStart = Utilities.ToDateTime(reader["DateOfForecastStart"]);
            input.DateOfSaleEnd = Utilities.ToDateTime(reader["DateOfForecastEnd"]);
            input.Quantity = Utilities.ToNDecimal(reader["Quantity"]);
            input.CostPerItem = Utilities.ToNDouble(reader["CostPerItem"]);
            // As in PopulateSalesTotal, Total comes from the UserTotal column through the nullable
            // converter.
            input.Total = Utilities.ToNDouble(reader["UserTotal"]);
        }

        /// <summary>
        /// Uses BudgetForecastsTotal, so every row must also carry BudgetID alongside the forecast
        /// columns.
        /// </summary>
        public static void FillBudgetForecastsTotalList(List<NamedSale> list, IDataReader reader)
        {
            list.Clear();
            NamedSale item;
            while ((item = BudgetForecastsTotal(reader)) != null)
            {
                list.Add(item);
            }
        }

        public static NamedSale BudgetForecastsTotal(IDataReader reader)
        {
            NamedSale item = null;

            if ((reader != null) && (reader.Read()))
            {
                item = new NamedSale();
                PopulateBudgetForecastsTotal(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Same mapping as PopulateForecastsTotal, plus BudgetId. RecordId is read from
        /// BudgetForecastID instead of ForecastID.
        /// </summary>
        public static void PopulateBudgetForecastsTotal(NamedSale input, IDataReader reader)
        {
            // Specify values
            input.RecordId = Utilities.ToInt(reader["BudgetForecastID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.BudgetId = Utilities.ToInt(reader["BudgetID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreID"]);
            input.DateOfSaleStart = Utilities.ToDateTime(reader["DateOfForecastStart"]);
            input.DateOfSaleEnd = Utilities.ToDateTime(reader["DateOfForecastEnd"]);
            input.Quantity = Utilities.ToNDecimal(reader["Quantity"]);
            input.CostPerItem = Utilities.ToNDouble(reader["CostPerItem"]);
            input.Total = Utilities.ToNDouble(reader["UserTotal"]);
        }

        /// <summary>
        /// Like the other Populate methods it does not call Read, so the caller must position the
        /// reader first.
        /// </summary>
        public static void PopulateProductivity(Productivity input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // Specify values
            input.RecordId = Utilities.ToLong(reader["ProductivityID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.ServiceId = Utilities.ToInt(reader["ServiceID"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            // Rate is decimal while Quantity is int. Multiplying them yields decimal without an
            // explicit cast.
            input.Rate = Utilities.ToDecimal(reader["Rate"]);
            input.Quantity = Utilities.ToInt(reader["Quantity"]);
            input.InvoiceId = Utilities.ToNInt(reader["InvoiceID"]);
            // The date and user audit columns are assigned after PopulateRecord. If PopulateRecord
            // writes the same properties, these row values replace what it wrote.
            input.DateExported = Utilities.ToNDateTime(reader["DateExported"]);
            input.DateCreated = Utilities.ToNDateTime(reader["DateCreated"]);
            input.DateUpdated = Utilities.ToNDateTime(reader["DateUpdated"]);
            input.CreatedBy = Utilities.ToString(reader["CreatedBy"]);
            input.UpdatedBy = Utilities.ToString(reader["UpdatedBy"]);
        }
    }
}
