/*
 * Turns the rows of an IDataReader into entity objects for accommodation, budgets, services,
 * demand summaries, user roles, demand curves and levels, day markers, yield profiles and room
 * rates. Each entity follows the same path. A single-row method calls reader.Read() and, when a
 * row is there, creates the object and passes it to a Populate method that copies columns by name
 * through the Utilities converters. A Fill or list method then clears the target list and calls
 * the single-row method until it returns null. The only shared state is the reader's cursor, which
 * these methods advance themselves. Columns guarded by ColumnExists are optional, and every other
 * named column must be in the result set.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        #region AccommodationCode

        /// <summary>
        /// Reads one row and returns null when the reader is null or has no further rows. Because
        /// Read() is called here, a caller that has already called Read() itself would skip a row.
        /// </summary>
        public static AccommodationCode AccommodationCode(IDataReader reader)
        {
            AccommodationCode result = null;

            if (reader != null && reader.Read())
            {
                result = new AccommodationCode();

                PopulateAccommodationCode(result, reader);
            }

            return result;
        }

        public static void PopulateAccommodationCode(AccommodationCode input, IDataReader reader)
        {
            // PopulateRecord runs first, so any property it sets that is also assigned below ends
            // up with the value assigned here.
            PopulateRecord(input, reader);

            // Chained assignment: RecordId and AccommodationCodeId both receive the same converted
            // AccommodationCodeID value.
            input.RecordId = input.AccommodationCodeId = Utilities.ToInt(reader["AccommodationCodeID"]);
            input.AccommodationTypeId = Utilities.ToInt(reader["AccommodationTypeID"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreID"]);
            input.Code = Utilities.ToString(reader["Code"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            // The audit dates are read with ToNDateTime, while the required dates elsewhere in
            // this file are read with ToDateTime.
            input.DateCreated = Utilities.ToNDateTime(reader["DateCreated"]);
            input.DateUpdated = Utilities.ToNDateTime(reader["DateUpdated"]);
            input.CreatedBy = Utilities.ToString(reader["CreatedBy"]);
            input.UpdatedBy = Utilities.ToString(reader["UpdatedBy"]);
        }

        /// <summary>
        /// Replaces the list's contents with every remaining row. For a reader holding three rows,
        /// AccommodationCode is called four times: three calls return objects, and the fourth finds
        /// Read() false, returns null and ends the loop. A null reader leaves the list empty, but
        /// the list itself must be non-null because Clear is called on it.
        /// </summary>
        public static void FillAccommodationCodeList(List<AccommodationCode> list, IDataReader reader)
        {
            list.Clear();
            for (AccommodationCode Record = Factory.AccommodationCode(reader); Record != null; Record = Factory.AccommodationCode(reader))
            {
                list.Add(Record);
            }
        }

        #endregion

        #region AccommodationAvailability

        /// <summary>
        /// SiteID, AccommodationCodeID, Date and Availability are required columns; the four after
        /// them are read only when the query supplies them.
        /// </summary>
        public static void PopulateAccommodationAvailability(AccommodationAvailability input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.AccommodationAvailabilityId = Utilities.ToInt(reader["AccommodationAvailabilityID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.AccommodationCodeId = Utilities.ToInt(reader["AccommodationCodeID"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.Availability = Utilities.ToInt(reader["Availability"]);

            // When one of these optional columns is absent, the property keeps whatever value the
            // object already held. This lets queries with and without the extra descriptive
            // columns share one mapper.
            if (reader.ColumnExists("Name")) { input.Name = Utilities.ToString(reader["Name"]); }
            if (reader.ColumnExists("AccountCode")) { input.AccountCode = Utilities.ToString(reader["AccountCode"]); }
            if (reader.ColumnExists("Code")) { input.Code = Utilities.ToString(reader["Code"]); }
            if (reader.ColumnExists("TotalAvailability")) { input.TotalAvailability = Utilities.ToInt(reader["TotalAvailability"]); }
        }


        /// <summary>
        /// Calls the one-argument PopulateAccommodationAvailability overload, which C# picks by
        /// argument count. That overload advances the reader and returns null once the rows run
        /// out.
        /// </summary>
        public static void FillAccommodationAvailabilityList(List<AccommodationAvailability> list, IDataReader reader)
        {
            list.Clear();
            for (AccommodationAvailability Record = Factory.PopulateAccommodationAvailability(reader); Record != null; Record = Factory.PopulateAccommodationAvailability(reader))
            {
                list.Add(Record);
            }
        }

        /// <summary>
        /// Shares its name with the two-argument populate method above, so the two overloads differ
        /// only in their parameter lists. This one reads a row and returns the object, or null if
        /// there is no row.
        /// </summary>
        public static AccommodationAvailability PopulateAccommodationAvailability(IDataReader reader)
        {
            AccommodationAvailability result = null;

            if (reader != null && reader.Read())
            {
                result = new AccommodationAvailability();

                PopulateAccommodationAvailability(result, reader);
            }

            return result;
        }
        #endregion

        #region BudgetType

        /// <summary>
        /// Returns null for a null or exhausted reader; otherwise the object carries the row the
        /// reader has just moved to.
        /// </summary>
        public static BudgetType BudgetType(IDataReader reader)
        {
            BudgetType result = null;

            if (reader != null && reader.Read())
            {
                result = new BudgetType();

                PopulateBudgetType(result, reader);
            }

            return result;
        }

        public static void PopulateBudgetType(BudgetType input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // BudgetType maps only its ID, written to both RecordId and BudgetTypeId, and Name.
            input.RecordId = input.BudgetTypeId = Utilities.ToInt(reader["BudgetTypeID"]);
            input.Name = Utilities.ToString(reader["Name"]);
        }

        /// <summary>
        /// Clears the list first, so it holds only the rows read by this call, in the reader's
        /// order.
        /// </summary>
        public static void FillBudgetTypeList(List<BudgetType> list, IDataReader reader)
        {
            list.Clear();
            for (BudgetType Record = Factory.BudgetType(reader); Record != null; Record = Factory.BudgetType(reader))
            {
                list.Add(Record);
            }
        }

        #endregion

        #region Service

        /// <summary>
        /// Named PopulateService but acts as the single-row reader. Its two-argument counterpart is
        /// private, so outside code builds Service objects only through this method or
        /// PopulateServiceList.
        /// </summary>
        public static Service PopulateService(IDataReader reader)
        {
            Service result = null;

            if (reader != null && reader.Read())
            {
                result = new Service();

                PopulateService(result, reader);
            }

            return result;
        }
            

        private static void PopulateService(Service input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.ServiceId = Utilities.ToInt(reader["ServiceID"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            input.CustomerId = Utilities.ToInt(reader["CustomerID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            // Rate and RateIsGstInclusive are read side by side. The flag is stored as read and is
            // not applied to Rate here.
            input.Rate = Utilities.ToDecimal(reader["Rate"]);
            input.RateIsGstInclusive = Utilities.ToBool(reader["RateIsGstInclusive"]);
            input.AccountCode = Utilities.ToString(reader["AccountCode"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            // CentreId is the only ID in this method read with ToNInt; the other IDs use ToInt.
            input.CentreId = Utilities.ToNInt(reader["CentreId"]);

            // RoomStatus and TimeAllows are optional columns. When the query omits them, they keep
            // their prior values.
            if (reader.ColumnExists("RoomStatus")) { input.RoomStatus = Utilities.ToInt(reader["RoomStatus"]); }
            if (reader.ColumnExists("TimeAllows")) { input.TimeAllows = Utilities.ToInt(reader["TimeAllows"]); }
        }

        public static void PopulateServiceList(List<Service> list, IDataReader reader)
        {
            list.Clear();
            for (Service Record = Factory.PopulateService(reader); Record != null; Record = Factory.PopulateService(reader))
            {
                list.Add(Record);
            }
        }
        #endregion

        #region DCSummary

        /// <summary>
        /// Neither DCSummary method calls PopulateRecord, and no RecordId is set; the object holds
        /// only the seven summary columns.
        /// </summary>
        public static DCSummary PopulateDCSummary(IDataReader reader)
        {
            DCSummary result = null;

            if (reader != null && reader.Read())
            {
                result = new DCSummary();

                PopulateDCSummary(result, reader);
            }

            return result;
        }


        /// <summary>
        /// Every column here is required, since none is guarded by ColumnExists.
        /// </summary>
        private static void PopulateDCSummary(DCSummary input, IDataReader reader)
        {
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            input.CentreId = Utilities.ToInt(reader["CentreId"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreId"]);
            input.DisplayName = Utilities.ToString(reader["DisplayName"]);
            input.RoomNights = Utilities.ToInt(reader["RoomNights"]);
            input.RoomNightsPercent = Utilities.ToDecimal(reader["RoomNightsPercent"]);
            input.AverageRate = Utilities.ToDecimal(reader["AverageRate"]);
        }

        public static void PopulateDCSummaryList(List<DCSummary> list, IDataReader reader)
        {
            list.Clear();
            for (DCSummary Record = Factory.PopulateDCSummary(reader); Record != null; Record = Factory.PopulateDCSummary(reader))
            {
                list.Add(Record);
            }
        }

        /// <summary>
        /// Follows the same read-one-row contract. Its row shape starts with the DCSummary columns
        /// and adds further groups.
        /// </summary>
        public static DCForecastActual PopulateDCForecastActual(IDataReader reader)
        {
            DCForecastActual result = null;

            if (reader != null && reader.Read())
            {
                result = new DCForecastActual();

                PopulateDCForecastActual(result, reader);
            }

            return result;
        }


        /// <summary>
        /// None of these columns is guarded, so the query must return all of them. The first seven
        /// match PopulateDCSummary, and the rest come in triples of room-night count, percentage
        /// and average rate.
        /// </summary>
        private static void PopulateDCForecastActual(DCForecastActual input, IDataReader reader)
        {
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            input.CentreId = Utilities.ToInt(reader["CentreId"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreId"]);
            input.DisplayName = Utilities.ToString(reader["DisplayName"]);
            input.RoomNights = Utilities.ToInt(reader["RoomNights"]);
            input.RoomNightsPercent = Utilities.ToDecimal(reader["RoomNightsPercent"]);
            input.AverageRate = Utilities.ToDecimal(reader["AverageRate"]);
            // The F and B triples carry a leading prefix, and the Last and LastAtDateFrom triples
            // that follow use a trailing suffix instead.
            input.FRoomNights = Utilities.ToInt(reader["FRoomNights"]);
            input.FRoomNightsPercent = Utilities.ToDecimal(reader["FRoomNightsPercent"]);
            input.FAverageRate = Utilities.ToDecimal(reader["FAverageRate"]);
            input.BRoomNights = Utilities.ToInt(reader["BRoomNights"]);
            input.BRoomNightsPercent = Utilities.ToDecimal(reader["BRoomNightsPercent"]);
            input.BAverageRate = Utilities.ToDecimal(reader["BAverageRate"]);
            input.RoomNightsLast = Utilities.ToInt(reader["RoomNightsLast"]);
            input.RoomNightsPercentLast = Utilities.ToDecimal(reader["RoomNightsPercentLast"]);
            input.AverageRateLast = Utilities.ToDecimal(reader["AverageRateLast"]);
            input.RoomNightsLastAtDateFrom = Utilities.ToInt(reader["RoomNightsLastAtDateFrom"]);
            input.RoomNightsPercentLastAtDateFrom = Utilities.ToDecimal(reader["RoomNightsPercentLastAtDateFrom"]);
            input.AverageRateLastAtDateFrom = Utilities.ToDecimal(reader["AverageRateLastAtDateFrom"]);
            // The PK triples combine a PK prefix with a Forecast, Budget or Last suffix, giving
            // nine more columns.
            input.PKRoomNightsForecast = Utilities.ToInt(reader["PKRoomNightsForecast"]);
            input.PKRoomNightsPercentForecast = Utilities.ToDecimal(reader["PKRoomNightsPercentForecast"]);
            input.PKAverageRateForecast = Utilities.ToDecimal(reader["PKAverageRateForecast"]);
            input.PKRoomNightsBudget = Utilities.ToInt(reader["PKRoomNightsBudget"]);
            input.PKRoomNightsPercentBudget = Utilities.ToDecimal(reader["PKRoomNightsPercentBudget"]);
            input.PKAverageRateBudget = Utilities.ToDecimal(reader["PKAverageRateBudget"]);
            input.PKRoomNightsLast = Utilities.ToInt(reader["PKRoomNightsLast"]);
            input.PKRoomNightsPercentLast = Utilities.ToDecimal(reader["PKRoomNightsPercentLast"]);
            input.PKAverageRateLast = Utilities.ToDecimal(reader["PKAverageRateLast"]);
        }

        /// <summary>
        /// Fills the list with every remaining DCForecastActual row, stopping at the first null.
        /// </summary>
        public static void PopulateDCForecastActualList(List<DCForecastActual> list, IDataReader reader)
        {
            list.Clear();
            for (DCForecastActual Record = Factory.PopulateDCForecastActual(reader); Record != null; Record = Factory.PopulateDCForecastActual(reader))
            {
                list.Add(Record);
            }
        }
        #endregion

        #region UserRole

        /// <summary>
        /// UserRole has no public single-row method; this list method is its only entry point, and
        /// it consumes every remaining row.
        /// </summary>
        public static void PopulateUserRoleList(List<UserRole> result, IDataReader reader)
        {
            result.Clear();
            for (UserRole record = PopulateUserRole(reader); record != null; record = PopulateUserRole(reader))
            {
                result.Add(record);
            }
        }

        /// <summary>
        /// Maps the row inline instead of through a separate Populate method and skips
        /// PopulateRecord. All three values are converted with ToString, including the two IDs.
        /// </summary>
        private static UserRole PopulateUserRole(IDataReader reader)
        {
            UserRole result = null;

            if (reader != null && reader.Read())
            {
                result = new UserRole();

				result.ApplicationId = Utilities.ToString(reader["ApplicationId"]);
				result.RoleId = Utilities.ToString(reader["RoleId"]);
				result.RoleName = Utilities.ToString(reader["RoleName"]);
            }

            return result;
        }
        #endregion

        #region SiteDemandLevel

        /// <summary>
        /// Returns null once the reader is null or out of rows, which is the signal
        /// FillSiteDemandLevelList stops on.
        /// </summary>
        public static SiteDemandLevel SiteDemandLevel(IDataReader reader)
        {
            SiteDemandLevel result = null;

            if (reader != null && reader.Read())
            {
                result = new SiteDemandLevel();
                
                PopulateSiteDemandLevel(result, reader);
            }

            return result;
        }

        public static void PopulateSiteDemandLevel(SiteDemandLevel input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // RecordId and SiteDemandLevelId both read the SiteDemandLevelId column, but through
            // separate converters: ToNLong for RecordId and ToInt for the typed ID.
            input.RecordId = Utilities.ToNLong(reader["SiteDemandLevelId"]);
            input.SiteDemandLevelId = Utilities.ToInt(reader["SiteDemandLevelId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.DemandLevelId = Utilities.ToInt(reader["DemandLevelId"]);
            input.DemandLevelName = Utilities.ToString(reader["DemandLevelName"]);

            // SystemDemandLevelId acts as a gate for the whole group. A query that returns it must
            // also return TotalTypeId, SystemDemandLevelName and UserDateUpdated, because those
            // three are read unchecked inside this block.
            if (reader.ColumnExists("SystemDemandLevelId"))
            {
                input.SystemDemandLevelId = Utilities.ToNInt(reader["SystemDemandLevelId"]);
                input.TotalTypeId = Utilities.ToInt(reader["TotalTypeId"]);
                input.SystemDemandLevelName = Utilities.ToString(reader["SystemDemandLevelName"]);
                input.UserDateUpdated = Utilities.ToNDateTime(reader["UserDateUpdated"]);
            }
        }

        /// <summary>
        /// Clears and refills the list, reading each row through SiteDemandLevel until it returns
        /// null.
        /// </summary>
        public static void FillSiteDemandLevelList(List<SiteDemandLevel> list, IDataReader reader)
        {
            list.Clear();
            for (SiteDemandLevel Record = Factory.SiteDemandLevel(reader); Record != null; Record = Factory.SiteDemandLevel(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion

        #region SiteDemandCurve

        /// <summary>
        /// Single-row reader for the demand curve; it returns null at the end of the rows.
        /// </summary>
        public static SiteDemandCurve SiteDemandCurve(IDataReader reader)
        {
            SiteDemandCurve result = null;

            if (reader != null && reader.Read())
            {
                result = new SiteDemandCurve();
                
                PopulateSiteDemandCurve(result, reader);
            }

            return result;
        }

        public static void PopulateSiteDemandCurve(SiteDemandCurve input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // Both the ID and RecordId come from one conversion of SiteDemandCurveId.
            input.RecordId = input.SiteDemandCurveId = Utilities.ToInt(reader["SiteDemandCurveId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.DaysOut = Utilities.ToInt(reader["DaysOut"]);
            input.DemandLevelId = Utilities.ToInt(reader["DemandLevelId"]);
            input.DemandPercent = Utilities.ToDecimal(reader["DemandPercent"]);
            // DemandPercent and DemandPercentage are separate columns mapped to separate
            // properties, and the query must supply both.
            input.DemandPercentage = Utilities.ToDecimal(reader["DemandPercentage"]);
        }

        public static void FillSiteDemandCurveList(List<SiteDemandCurve> list, IDataReader reader)
        {
            list.Clear();
            for (SiteDemandCurve Record = Factory.SiteDemandCurve(reader); Record != null; Record = Factory.SiteDemandCurve(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion

        #region SiteDemandCurveOptions

        /// <summary>
        /// Reads one options row, or returns null when there is none.
        /// </summary>
        public static SiteDemandCurveOptions SiteDemandCurveOptions(IDataReader reader)
        {
            SiteDemandCurveOptions result = null;

            if (reader != null && reader.Read())
            {
                result = new SiteDemandCurveOptions();
                
                PopulateSiteDemandCurveOptions(result, reader);
            }

            return result;
        }

        public static void PopulateSiteDemandCurveOptions(SiteDemandCurveOptions input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.SiteDemandCurveOptionsId = Utilities.ToInt(reader["SiteDemandCurveOptionsId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.DemandLevelId = Utilities.ToInt(reader["DemandLevelId"]);
            // HoldbackPercent is read as a decimal with ToDecimal; no scaling is applied.
            input.HoldbackPercent = Utilities.ToDecimal(reader["HoldbackPercent"]);
        }

        public static void FillSiteDemandCurveOptionsList(List<SiteDemandCurveOptions> list, IDataReader reader)
        {
            list.Clear();
            for (SiteDemandCurveOptions Record = Factory.SiteDemandCurveOptions(reader); Record != null; Record = Factory.SiteDemandCurveOptions(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion

        #region DemandLevel

        /// <summary>
        /// Returns a DemandLevel for the next row, or null, following the pattern used throughout
        /// this file.
        /// </summary>
        public static DemandLevel DemandLevel(IDataReader reader)
        {
            DemandLevel result = null;

            if (reader != null && reader.Read())
            {
                result = new DemandLevel();
                
                PopulateDemandLevel(result, reader);
            }

            return result;
        }

        public static void PopulateDemandLevel(DemandLevel input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // A demand level maps only its ID, stored in both RecordId and DemandLevelId, and
            // DisplayName.
            input.RecordId = input.DemandLevelId = Utilities.ToInt(reader["DemandLevelId"]);
            input.DisplayName = Utilities.ToString(reader["DisplayName"]);
        }

        public static void FillDemandLevelList(List<DemandLevel> list, IDataReader reader)
        {
            list.Clear();
            for (DemandLevel Record = Factory.DemandLevel(reader); Record != null; Record = Factory.DemandLevel(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion
        
        #region SiteDemand

        /// <summary>
        /// Reads the next SiteDemand row, or returns null when the reader is null or exhausted.
        /// </summary>
        public static SiteDemand SiteDemand(IDataReader reader)
        {
            SiteDemand result = null;

            if (reader != null && reader.Read())
            {
                result = new SiteDemand();
                
                PopulateSiteDemand(result, reader);
            }

            return result;
        }

        /// <summary>
        /// Skips PopulateRecord and sets no RecordId. The seven leading columns are required, and
        /// each later group is optional.
        /// </summary>
        public static void PopulateSiteDemand(SiteDemand input, IDataReader reader)
        {
            input.DateEntry = Utilities.ToDateTime(reader["DateEntry"]);
            input.AverageDailyDemand7 = Utilities.ToDecimal(reader["AverageDailyDemand7"]);
            input.AverageRate7 = Utilities.ToDecimal(reader["AverageRate7"]);
            input.AverageDailyDemand3 = Utilities.ToDecimal(reader["AverageDailyDemand3"]);
            input.AverageRate3 = Utilities.ToDecimal(reader["AverageRate3"]);
            input.SiteDemandLevelId = Utilities.ToInt(reader["SiteDemandLevelId"]);
            input.DayMarkerRate = Utilities.ToDecimal(reader["DayMarkerRate"]);

            // DateCreated and DateUpdated are checked one at a time, so a query may return either
            // one without the other.
            if (reader.ColumnExists("DateCreated"))
            {
                input.DateCreated = Utilities.ToNDateTime(reader["DateCreated"]);
            }
            
            if (reader.ColumnExists("DateUpdated"))
            {
                input.DateUpdated = Utilities.ToNDateTime(reader["DateUpdated"]);
            }

            // IsYieldEvent and IsYieldEventLastYear go through ToNBool and are each checked on
            // their own.
            if (reader.ColumnExists("IsYieldEvent"))
            {
                input.IsYieldEvent = Utilities.ToNBool(reader["IsYieldEvent"]);
            }

            if (reader.ColumnExists("IsYieldEventLastYear"))
            {
                input.IsYieldEventLastYear = Utilities.ToNBool(reader["IsYieldEventLastYear"]);
            }
            
            // AverageRevPAR4Weeks is read with ToNDecimal, unlike the ToDecimal used for the
            // required averages above.
            if (reader.ColumnExists("AverageRevPAR4Weeks"))
            {
                input.AverageRevPAR4Weeks = Utilities.ToNDecimal(reader["AverageRevPAR4Weeks"]);
            }

            // The same gate as in PopulateSiteDemandLevel: SystemDemandLevelId's presence implies
            // TotalTypeId and UserDateUpdated. Here TotalTypeId uses ToNInt rather than ToInt, and
            // no system level name is read.
            if (reader.ColumnExists("SystemDemandLevelId"))
            {
                input.SystemDemandLevelId = Utilities.ToNInt(reader["SystemDemandLevelId"]);
                input.TotalTypeId = Utilities.ToNInt(reader["TotalTypeId"]);
                input.UserDateUpdated = Utilities.ToNDateTime(reader["UserDateUpdated"]);
            }
        }

        public static void FillSiteDemandList(List<SiteDemand> list, IDataReader reader)
        {
            list.Clear();
            for (SiteDemand Record = Factory.SiteDemand(reader); Record != null; Record = Factory.SiteDemand(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion

        #region SiteDayMarker

        /// <summary>
        /// Reads one day-marker row; a null result ends FillSiteDayMarkerList.
        /// </summary>
        public static SiteDayMarker SiteDayMarker(IDataReader reader)
        {
            SiteDayMarker result = null;

            if (reader != null && reader.Read())
            {
                result = new SiteDayMarker();
                
                PopulateSiteDayMarker(result, reader);
            }

            return result;
        }

        /// <summary>
        /// No PopulateRecord call and no RecordId. SiteId and Date use ToInt and ToDateTime, while
        /// the rate and the yield-profile and demand-level fields use the N-prefixed converters.
        /// </summary>
        public static void PopulateSiteDayMarker(SiteDayMarker input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.YieldProfileRateId = Utilities.ToNInt(reader["YieldProfileRateId"]);
            input.Rate = Utilities.ToNDecimal(reader["Rate"]);
            input.YieldProfileId = Utilities.ToNInt(reader["YieldProfileId"]);
            input.YieldProfileName = Utilities.ToString(reader["YieldProfileName"]);
            input.DemandLevelId = Utilities.ToNInt(reader["DemandLevelId"]);
            input.DemandLevelName = Utilities.ToString(reader["DemandLevelName"]);
        }

        public static void FillSiteDayMarkerList(List<SiteDayMarker> list, IDataReader reader)
        {
            list.Clear();
            for (SiteDayMarker Record = Factory.SiteDayMarker(reader); Record != null; Record = Factory.SiteDayMarker(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion

        #region PmsDayMarker

        /// <summary>
        /// Reads the next PmsDayMarker row, or returns null when no row remains.
        /// </summary>
        public static PmsDayMarker PmsDayMarker(IDataReader reader)
        {
            PmsDayMarker result = null;

            if (reader != null && reader.Read())
            {
                result = new PmsDayMarker();
                
                PopulatePmsDayMarker(result, reader);
            }

            return result;
        }

        public static void PopulatePmsDayMarker(PmsDayMarker input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // PmsDayMarkerId is converted once and written to both RecordId and PmsDayMarkerId.
            input.RecordId = input.PmsDayMarkerId = Utilities.ToInt(reader["PmsDayMarkerId"]);
            input.PmsId = Utilities.ToInt(reader["PmsId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.Rate = Utilities.ToDecimal(reader["Rate"]);
            input.Justification = Utilities.ToString(reader["Justification"]);
            // Rate is read with ToDecimal, while NotRecommended goes through ToNBool.
            input.NotRecommended = Utilities.ToNBool(reader["NotRecommended"]);

            // The two latest-published columns are checked separately, so either may appear
            // without the other.
            if (reader.ColumnExists("LatestPublishedDate"))
            {
                input.LatestPublishedDate = Utilities.ToNDateTime(reader["LatestPublishedDate"]);
            }

            if (reader.ColumnExists("LatestPublishedRate"))
            {
                input.LatestPublishedRate = Utilities.ToNDecimal(reader["LatestPublishedRate"]);
            }
        }

        /// <summary>
        /// Replaces the list's contents with all remaining PmsDayMarker rows.
        /// </summary>
        public static void FillPmsDayMarkerList(List<PmsDayMarker> list, IDataReader reader)
        {
            list.Clear();
            for (PmsDayMarker Record = Factory.PmsDayMarker(reader); Record != null; Record = Factory.PmsDayMarker(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion

        #region DayMarkerJustification

        /// <summary>
        /// Returns one justification per row, or null at the end.
        /// </summary>
        public static DayMarkerJustification DayMarkerJustification(IDataReader reader)
        {
            DayMarkerJustification result = null;

            if (reader != null && reader.Read())
            {
                result = new DayMarkerJustification();
                
                PopulateDayMarkerJustification(result, reader);
            }

            return result;
        }

        public static void PopulateDayMarkerJustification(DayMarkerJustification input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.DayMarkerJustificationId = Utilities.ToInt(reader["DayMarkerJustificationId"]);
            // PmsDayMarkerId ties each justification row to a PmsDayMarker record by ID.
            input.PmsDayMarkerId = Utilities.ToInt(reader["PmsDayMarkerId"]);
            input.Justification = Utilities.ToString(reader["Justification"]);
            // OldRate, NewRate, RecommendedRate and RevPAR all use ToNDecimal, while UpdateStatus
            // is kept as a string.
            input.OldRate = Utilities.ToNDecimal(reader["OldRate"]);
            input.NewRate = Utilities.ToNDecimal(reader["NewRate"]);
            input.UpdateStatus = Utilities.ToString(reader["UpdateStatus"]);
            input.RecommendedRate = Utilities.ToNDecimal(reader["RecommendedRate"]);
            input.RevPAR = Utilities.ToNDecimal(reader["RevPAR"]);
        }

        public static void FillDayMarkerJustificationList(List<DayMarkerJustification> list, IDataReader reader)
        {
            list.Clear();
            for (DayMarkerJustification Record = Factory.DayMarkerJustification(reader); Record != null; Record = Factory.DayMarkerJustification(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion

        #region YieldProfileRate

        /// <summary>
        /// Reads one yield-profile-rate row, or returns null when the reader is null or exhausted.
        /// </summary>
        public static YieldProfileRate YieldProfileRate(IDataReader reader)
        {
            YieldProfileRate result = null;

            if (reader != null && reader.Read())
            {
                result = new YieldProfileRate();
                
                PopulateYieldProfileRate(result, reader);
            }

            return result;
        }

        public static void PopulateYieldProfileRate(YieldProfileRate input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.YieldProfileRateId = Utilities.ToInt(reader["YieldProfileRateId"]);
            input.YieldProfileDemandLevelId = Utilities.ToInt(reader["YieldProfileDemandLevelId"]);
            // DateStart is read with ToDateTime and DateEnd with ToNDateTime, and Rate also uses
            // the N-prefixed converter.
            input.DateStart = Utilities.ToDateTime(reader["DateStart"]);
            input.DateEnd = Utilities.ToNDateTime(reader["DateEnd"]);
            input.Rate = Utilities.ToNDecimal(reader["Rate"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            // StepUpPercent and StepUpPercent10 are two distinct columns, each read with
            // ToNDecimal.
            input.StepUpPercent = Utilities.ToNDecimal(reader["StepUpPercent"]);
            input.StepUpPercent10 = Utilities.ToNDecimal(reader["StepUpPercent10"]);
            // The profile and demand-level IDs and names are copied from the same row alongside
            // the rate.
            input.YieldProfileId = Utilities.ToInt(reader["YieldProfileId"]);
            input.YieldProfileName = Utilities.ToString(reader["YieldProfileName"]);
            input.DemandLevelId = Utilities.ToInt(reader["DemandLevelId"]);
            input.DemandLevelName = Utilities.ToString(reader["DemandLevelName"]);
        }

        public static void FillYieldProfileRateList(List<YieldProfileRate> list, IDataReader reader)
        {
            list.Clear();
            for (YieldProfileRate Record = Factory.YieldProfileRate(reader); Record != null; Record = Factory.YieldProfileRate(reader))
            {
                list.Add(Record);
            }
        }
        
        #endregion

        #region YieldProfile

        /// <summary>
        /// Reads the next YieldProfile row, or returns null.
        /// </summary>
        public static YieldProfile YieldProfile(IDataReader reader)
        {
            YieldProfile result = null;

            if (reader != null && reader.Read())
            {
                result = new YieldProfile();
                
                PopulateYieldProfile(result, reader);
            }

            return result;
        }

        public static void PopulateYieldProfile(YieldProfile input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.YieldProfileId = Utilities.ToInt(reader["YieldProfileId"]);
            input.DisplayName = Utilities.ToString(reader["DisplayName"]);
            // CanDelete is read with ToBool as a flag from the query; nothing here checks it
            // against other data.
            input.CanDelete = Utilities.ToBool(reader["CanDelete"]);
        }

        public static void FillYieldProfileList(List<YieldProfile> list, IDataReader reader)
        {
            list.Clear();
            for (YieldProfile Record = Factory.YieldProfile(reader); Record != null; Record = Factory.YieldProfile(reader))
            {
                list.Add(Record);
            }
        }
        #endregion

        #region RoomRate

        /// <summary>
        /// Named PopulateRoomRate but acts as the single-row reader; its two-argument overload
        /// below is private.
        /// </summary>
        public static RoomRate PopulateRoomRate(IDataReader reader)
        {
            RoomRate result = null;

            if (reader != null && reader.Read())
            {
                result = new RoomRate();

                PopulateRoomRate(result, reader);
            }

            return result;
        }


        /// <summary>
        /// The RoomRate column feeds the Rate property. With no PopulateRecord call and no ID, a
        /// RoomRate carries only SiteId, Date and Rate.
        /// </summary>
        private static void PopulateRoomRate(RoomRate input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.Rate = Utilities.ToDecimal(reader["RoomRate"]);
        }

        /// <summary>
        /// Clears the list and adds one RoomRate per remaining row until PopulateRoomRate returns
        /// null.
        /// </summary>
        public static void FillRoomRateList(List<RoomRate> list, IDataReader reader)
        {
            list.Clear();
            for (RoomRate Record = Factory.PopulateRoomRate(reader); Record != null; Record = Factory.PopulateRoomRate(reader))
            {
                list.Add(Record);
            }
        }
        #endregion
    }
}
