/*
 * Maps rows from an IDataReader onto roster, payroll, season, yield-level, rate and parameter-set
 * objects. Most types follow one pattern. A public Populate method advances the reader by one row
 * and returns null when the reader is null or exhausted. A private overload copies that row's
 * columns into a new instance. A Fill method clears the caller's list and calls the single-row
 * method until it returns null, which consumes the reader to its end. The two roster-shift
 * builders read every row themselves and fold flat joined rows into nested objects grouped through
 * a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        /// <summary>
        /// Copies one payroll-analysis row onto an existing instance without advancing the reader,
        /// so the caller must already have moved the reader onto a row.
        /// </summary>
        private static void PopulateRosterPayrollAnalysis(RosterPayrollAnalysis input, IDataReader reader)
        {
            input.RosterShiftStatusId = Utilities.ToInt(reader["RosterShiftStatusID"]);
            input.RosterShiftStatus = Utilities.ToString(reader["RosterShiftStatus"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.Hours = Utilities.ToDecimal(reader["Hours"]);
            input.BaseWage = Utilities.ToDecimal(reader["BaseWage"]);
            input.Loading = Utilities.ToDecimal(reader["Loading"]);
            input.AdditionalLoading = Utilities.ToInt(reader["AdditionalLoading"]);
        }

        /// <summary>
        /// Replaces the list's contents with the remaining payroll-analysis rows. Anything already
        /// in the list is discarded first, and the loop ends the first time the single-row overload
        /// returns null.
        /// </summary>
        public static void FillRosterPayrollAnalysisList(List<RosterPayrollAnalysis> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                RosterPayrollAnalysis input = PopulateRosterPayrollAnalysis(reader);
                if (input == null)
                {
                    break;
                }
                list.Add(input);
            }
        }

        /// <summary>
        /// Turns a flat result set into a three-level tree: one EmployeeRosterShift per employee
        /// id, one Roster per weekday inside it, and one RosterShift per row. There is no null
        /// check on the reader, so a null reader throws on the first Read, while a reader with no
        /// rows gives an empty list.
        /// </summary>
        public static List<EmployeeRosterShift> FillEmployeeRosterShiftList(IDataReader reader)
        {
            // Keyed by employee id, so rows for one employee collect into a single object wherever
            // they appear in the result set.
            var dict = new Dictionary<int, EmployeeRosterShift>();

            while (reader.Read())
            {
                int siteId = Utilities.ToInt(reader["SiteId"]);
                int centreId = Utilities.ToInt(reader["CentreId"]);
                int employeeId = Utilities.ToInt(reader["EmployeeId"]);
                string firstName = Utilities.ToString(reader["FirstName"]);
                string lastName = Utilities.ToString(reader["LastName"]);
                int weekdayId = Utilities.ToInt(reader["WeekdayId"]);
                int shiftNumber = Utilities.ToInt(reader["ShiftNumber"]);
                // Read as nullable, so a row with no roster id leaves the Roster's RecordId null
                // instead of turning it into zero.
                int? rosterId = Utilities.ToNInt(reader["RosterId"]);
                int empTypeId = Utilities.ToInt(reader["EmployeeTypeId"]);
                DateTime dWeekEnd = Utilities.ToDateTime(reader["DateWeekEnding"]);
                double hourlyRate = Utilities.ToDouble(reader["HourlyRate"]);
                double rLoading = Utilities.ToDouble(reader["RLoading"]);
                DateTime? rDateCreated = Utilities.ToNDateTime(reader["RDateCreated"]);
                DateTime? rDateUpdated = Utilities.ToNDateTime(reader["RDateUpdated"]);
                string rCreatedBy = Utilities.ToString(reader["RCreatedBy"]);
                string rUpdatedBy = Utilities.ToString(reader["RUpdatedBy"]);
                // Nullable like the roster id, so a row with no shift id gives a RosterShift whose
                // RecordId is null.
                int? rsId = Utilities.ToNInt(reader["RosterShiftId"]);
                int rsStatusId = Utilities.ToInt(reader["RosterShiftStatusId"]);
                DateTime sDateS = Utilities.ToDateTime(reader["DateShiftStart"]);
                DateTime sDateE = Utilities.ToDateTime(reader["DateShiftEnd"]);
                double rsLoading = Utilities.ToDouble(reader["RSLoading"]);
                DateTime? rsDateCreated = Utilities.ToNDateTime(reader["RSDateCreated"]);
                DateTime? rsDateUpdated = Utilities.ToNDateTime(reader["RSDateUpdated"]);
                string rsCreatedBy = Utilities.ToString(reader["RSCreatedBy"]);
                string rsUpdatedBy = Utilities.ToString(reader["RSUpdatedBy"]);
                // The image and productivity columns are optional. When ColumnExists reports a
                // column absent, the image stays null and the rating stays 0, and the indexer is
                // never asked for that column.
                var isPhotoAvailable = reader.ColumnExists("ImageContent");
                byte[] imageContent = default(byte[]);
                if (isPhotoAvailable)
                {
                    imageContent = Utilities.ToByteArray(reader["ImageContent"]);
                }
                
                var isProductivityRatingAvailable = reader.ColumnExists("ProductivityRating");
                decimal productivityRating = 0;
                if (isProductivityRatingAvailable)
                {
                    productivityRating = Utilities.ToDecimal(reader["ProductivityRating"]);
                }



                // Only the first row seen for an employee sets the employee-level fields: site,
                // centre, names, week ending, photo and rating. These values on later rows for the
                // same employee are ignored.
                if (!dict.ContainsKey(employeeId))
                {
                    dict.Add(employeeId, new EmployeeRosterShift()
                    {
                        CentreId = centreId,
                        EmployeeId = employeeId,
                        FirstName = firstName,
                        LastName = lastName,
                        SiteId = siteId,
                        DateWeekEnding = dWeekEnd,
                        ImageContent = imageContent,
                        ProductivityRating = productivityRating,
                        Rosters = new List<Roster>()
                    });
                }

                // Searches this employee's rosters by weekday. The first row for a weekday creates
                // the Roster and fixes its rate, loading and audit fields, and later rows for that
                // weekday only add shifts to it.
                var roster = dict[employeeId].Rosters.FirstOrDefault(r => r.WeekdayId == weekdayId);
                if (roster == null)
                {
                    roster = new Roster
                    {
                        RecordId = rosterId == null ? (long?)null : Convert.ToInt64(rosterId),
                        CentreId = centreId,
                        WeekdayId = weekdayId,
                        DateWeekEnding = dWeekEnd,
                        EmployeeId = employeeId,
                        EmployeeTypeId = empTypeId,
                        HourlyRate = hourlyRate,
                        Loading = rLoading,
                        DateCreated = rDateCreated,
                        DateUpdated = rDateUpdated,
                        CreatedBy = rCreatedBy,
                        UpdatedBy = rUpdatedBy,
                        RosterShifts = new List<RosterShift>()
                    };
                    dict[employeeId].Rosters.Add(roster);
                }

                // Every row adds a shift with no check on shift number, so repeated rows give
                // repeated shifts. The shift's RosterId falls back to 0 unless the roster's
                // RecordId is positive, because a lifted comparison against null is false: null
                // gives 0, 0 gives 0, and 17 gives 17.
                var rs = new RosterShift
                {
                    RecordId = rsId == null ? (long?)null : Convert.ToInt64(rsId),
                    RosterId = roster.RecordId > 0 && roster.RecordId != null
                        ? roster.RecordId.Value
                        : 0,
                    ShiftNumber = shiftNumber,
                    RosterShiftStatusId = rsStatusId,
                    DateShiftStarts = sDateS,
                    DateShiftEnds = sDateE,
                    Loading = rsLoading,
                    DateCreated = rsDateCreated,
                    DateUpdated = rsDateUpdated,
                    CreatedBy = rsCreatedBy,
                    UpdatedBy = rsUpdatedBy
                };
                roster.RosterShifts.Add(rs);
            }
            // Dictionary's contract leaves enumeration order unspecified, so callers should not
            // rely on employees coming back in row order.
            return dict.Values.ToList();
            
        }

        /// <summary>
        /// Builds archived rosters from flat rows, one ArchivedRoster per weekday id with its
        /// shifts beneath it. The key is the weekday alone, so all rows sharing a weekday go into
        /// one roster. That roster's employee, roster and centre ids come from the first such row.
        /// A null reader throws on Read, and no rows gives an empty list.
        /// </summary>
        public static List<ArchivedRoster> FillEmployeeArchivedRosterShift(IDataReader reader)
        {
            var dict = new Dictionary<int, ArchivedRoster>();
            while (reader.Read())
            {
                var archivedRosterId = Utilities.ToInt(reader["ArchivedRosterID"]);
                var rosterId = Utilities.ToInt(reader["RosterID"]);
                var centreId = Utilities.ToInt(reader["CentreID"]);
                var weekDayId = Utilities.ToInt(reader["WeekDayID"]);
                var employeeId = Utilities.ToInt(reader["EmployeeID"]);
                var hourlyRate = Utilities.ToDouble(reader["HourlyRate"]);
                var employeeTypeId = Utilities.ToInt(reader["EmployeeTypeID"]);
                var dateWeekEnding = Utilities.ToDateTime(reader["DateWeekEnding"]);
                var rosterLoading = Utilities.ToDouble(reader["RosterLoading"]);
                var datecreated = Utilities.ToDateTime(reader["DateCreated"]);

                var archivedRosterShiftId = Utilities.ToInt(reader["ArchivedRosterShiftID"]);
                var rosterShiftId = Utilities.ToInt(reader["RosterShiftID"]);
                var shiftNumber = Utilities.ToInt(reader["ShiftNumber"]);
                var rosterShiftStatusId = Utilities.ToInt(reader["RosterShiftStatusID"]);
                var dateShiftStart = Utilities.ToDateTime(reader["DateShiftStarts"]);
                var dateShiftEnd = Utilities.ToDateTime(reader["DateShiftEnds"]);
                var rosterShiftLoading = Utilities.ToDouble(reader["RosterShiftLoading"]);

                // Roster-level fields, such as rate, loading and week ending, are taken only from
                // the first row of each weekday. Later rows for that weekday contribute shifts at
                // most.
                if (!dict.ContainsKey(weekDayId))
                {
                    // RecordId mirrors the archived roster id widened to long, so 305 gives
                    // RecordId 305.
                    dict.Add(weekDayId, new ArchivedRoster
                    {
                        RecordId = Convert.ToInt64(archivedRosterId),
                        ArchivedRosterId = archivedRosterId,
                        RosterId = rosterId,
                        CentreId = centreId,
                        WeekDayId = weekDayId,
                        EmployeeId = employeeId,
                        HourlyRate = hourlyRate,
                        EmployeeTypeId = employeeTypeId,
                        DateWeekEnding = dateWeekEnding,
                        DateCreated = datecreated,
                        Loading = rosterLoading,
                        ArchivedRosterShifts = new List<ArchivedRosterShift>(),
                    });
                }

                // Shifts are deduplicated by shift number within each weekday: the first row with
                // a number is kept and later rows with that number are dropped. For example, rows
                // with shift numbers 1, 1, 2 give two shifts. FillEmployeeRosterShiftList, by
                // contrast, keeps every row.
                if (!dict[weekDayId].ArchivedRosterShifts.Any(ars => ars.ShiftNumber == shiftNumber))
                {
                    // The shift's RosterId comes from its own row, not from the grouped
                    // ArchivedRoster. So if rows within one weekday carry different roster ids, a
                    // shift's RosterId can differ from its parent's.
                    dict[weekDayId].ArchivedRosterShifts.Add(new ArchivedRosterShift
                    {
                        RecordId = Convert.ToInt64(archivedRosterShiftId),
                        ArchivedRosterShiftId = archivedRosterShiftId,
                        RosterShiftId = rosterShiftId,
                        RosterId = rosterId,
                        RosterShiftStatusId = rosterShiftStatusId,
                        ShiftNumber = shiftNumber,
                        DateShiftStarts = dateShiftStart,
                        DateShiftEnds = dateShiftEnd,
                        Loading = rosterShiftLoading,
                    });
                }
            }
            return dict.Values.ToList();
        }

        /// <summary>
        /// Reads one lightweight roster-shift row. It returns null when the reader is null or has
        /// no more rows, and FillTinyRosterShiftList uses that null as its stop signal.
        /// </summary>
        public static RosterShift PopulateTinyRosterShift(IDataReader reader)
        {
            RosterShift input = null;
            if ((reader != null) && reader.Read())
            {
                input = new RosterShift();
                PopulateTinyRosterShift(input, reader);
            }
            return input;
        }

        /// <summary>
        /// Sets only the shift id, employee, start, end and centre name. It does not call
        /// PopulateRecord, so RecordId and other base fields keep their defaults, unlike in the
        /// season and rate mappers.
        /// </summary>
        private static void PopulateTinyRosterShift(RosterShift input, IDataReader reader)
        {
            input.RosterShiftId = Utilities.ToInt(reader["RosterShiftID"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.DateShiftStarts = Utilities.ToDateTime(reader["DateShiftStarts"]);
            input.DateShiftEnds = Utilities.ToDateTime(reader["DateShiftEnds"]);
            input.CentreName = Utilities.ToString(reader["CentreName"]);
        }

        /// <summary>
        /// Clears the list, then appends tiny shifts until the reader runs out. A null reader gives
        /// an empty list because the single-row call returns null at once.
        /// </summary>
        public static void FillTinyRosterShiftList(List<RosterShift> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                RosterShift input = PopulateTinyRosterShift(reader);
                if (input == null)
                {
                    break;
                }
                list.Add(input);
            }
        }

        /// <summary>
        /// Advances the reader by one row and maps it to a SiteSeason, or returns null when the
        /// reader is null or exhausted.
        /// </summary>
        public static SiteSeason PopulateSiteSeason(IDataReader reader)
        {
            SiteSeason input = null;
            if ((reader != null) && reader.Read())
            {
                input = new SiteSeason();
                PopulateSiteSeason(input, reader);
            }
            return input;
        }

        private static void PopulateSiteSeason(SiteSeason input, IDataReader reader)
        {
            // PopulateRecord runs first, so any property it shares with the assignments below,
            // RecordId included, ends up with the later value.
            PopulateRecord(input, reader);
            // The inner assignment stores the id in SiteSeasonId, and the same value widened to
            // long becomes RecordId, so the two always match (42 gives 42 and 42L).
            input.RecordId = (long)(input.SiteSeasonId = Utilities.ToInt(reader["SiteSeasonId"]));
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.DemandLevelId = Utilities.ToInt(reader["DemandLevelId"]);
            input.DemandLevel = Utilities.ToString(reader["DemandLevel"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            input.Colour = Utilities.ToString(reader["Colour"]);
            input.DisplayName = Utilities.ToString(reader["DisplayName"]);
            input.RecommendedSeasonLevel = Utilities.ToNDecimal(reader["RecommendedSeasonLevel"]);
            input.Rate = Utilities.ToNDecimal(reader["Rate"]);
            input.RevPAR = Utilities.ToNDecimal(reader["RevPAR"]);
            input.TotalLowYield = Utilities.ToNDecimal(reader["TotalLowYield"]);
            input.IsDefault = Utilities.ToBool(reader["IsDefault"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }

        /// <summary>
        /// Clears the list and fills it with every remaining season row. A null reader gives an
        /// empty list.
        /// </summary>
        public static void FillSiteSeasonList(List<SiteSeason> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                SiteSeason input = PopulateSiteSeason(reader);
                if (input == null)
                {
                    break;
                }
                list.Add(input);
            }
        }

        /// <summary>
        /// Advances the reader by one row and maps it to a SiteYieldLevel, or returns null at the
        /// end or on a null reader.
        /// </summary>
        public static SiteYieldLevel PopulateSiteYieldLevel(IDataReader reader)
        {
            SiteYieldLevel input = null;
            if ((reader != null) && reader.Read())
            {
                input = new SiteYieldLevel();
                PopulateSiteYieldLevel(input, reader);
            }
            return input;
        }

        private static void PopulateSiteYieldLevel(SiteYieldLevel input, IDataReader reader)
        {
            // Base record columns are copied first, so the RecordId set on the next line takes
            // precedence.
            PopulateRecord(input, reader);
            // SiteYieldLevelId and RecordId get the same value, the second widened to long.
            input.RecordId = (long)(input.SiteYieldLevelId = Utilities.ToInt(reader["SiteYieldLevelId"]));
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Code = Utilities.ToString(reader["Code"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.Colour = Utilities.ToString(reader["Colour"]);
            // The low, medium and high yield-rate columns are read as three independent flags, and
            // nothing here checks how many of them are set.
            input.IsLowYieldRate = Utilities.ToBool(reader["IsLowYieldRate"]);
            input.IsMediumYieldRate = Utilities.ToBool(reader["IsMediumYieldRate"]);
            input.IsHighYieldRate = Utilities.ToBool(reader["IsHighYieldRate"]);
            input.Priority = Utilities.ToInt(reader["Priority"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }

        /// <summary>
        /// Clears the list and appends yield levels until the single-row reader returns null.
        /// </summary>
        public static void FillSiteYieldLevelList(List<SiteYieldLevel> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                SiteYieldLevel input = PopulateSiteYieldLevel(reader);
                if (input == null)
                {
                    break;
                }
                list.Add(input);
            }
        }

        /// <summary>
        /// Advances the reader by one row and maps it to a RateGroup, or returns null when there is
        /// nothing more to read.
        /// </summary>
        public static RateGroup PopulateRateGroup(IDataReader reader)
        {
            RateGroup input = null;
            if ((reader != null) && reader.Read())
            {
                input = new RateGroup();
                PopulateRateGroup(input, reader);
            }
            return input;
        }

        private static void PopulateRateGroup(RateGroup input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // RateGroupId is assigned and copied into RecordId as a long in one expression, after
            // PopulateRecord has run.
            input.RecordId = (long)(input.RateGroupId = Utilities.ToInt(reader["RateGroupId"]));
            input.SiteYieldLevelId = Utilities.ToInt(reader["SiteYieldLevelId"]);
            input.Code = Utilities.ToString(reader["Code"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.YieldLevelCode = Utilities.ToString(reader["YieldLevelCode"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }

        /// <summary>
        /// Clears the list, then consumes the reader one rate group at a time until the single-row
        /// method signals the end with null.
        /// </summary>
        public static void FillRateGroupList(List<RateGroup> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                RateGroup input = PopulateRateGroup(reader);
                if (input == null)
                {
                    break;
                }
                list.Add(input);
            }
        }

        /// <summary>
        /// Advances the reader by one row and maps it to a RateCode, or returns null when the
        /// reader is null or exhausted.
        /// </summary>
        public static RateCode PopulateRateCode(IDataReader reader)
        {
            RateCode input = null;
            if ((reader != null) && reader.Read())
            {
                input = new RateCode();
                PopulateRateCode(input, reader);
            }
            return input;
        }

        private static void PopulateRateCode(RateCode input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // RateCodeId and RecordId are set to the same id, and this overrides any RecordId
            // written by PopulateRecord.
            input.RecordId = (long)(input.RateCodeId = Utilities.ToInt(reader["RateCodeId"]));
            input.RateGroupId = Utilities.ToInt(reader["RateGroupId"]);
            input.Code = Utilities.ToString(reader["Code"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.YieldLevelCode = Utilities.ToString(reader["YieldLevelCode"]);
            input.RateGroupCode = Utilities.ToString(reader["RateGroupCode"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }

        /// <summary>
        /// Clears the list and fills it with rate codes until the reader is used up.
        /// </summary>
        public static void FillRateCodeList(List<RateCode> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                RateCode input = PopulateRateCode(reader);
                if (input == null)
                {
                    break;
                }
                list.Add(input);
            }
        }

        /// <summary>
        /// Advances the reader by one row and maps it to a RateCodeRoomType, or returns null at the
        /// end or on a null reader.
        /// </summary>
        public static RateCodeRoomType PopulateRateCodeRoomType(IDataReader reader)
        {
            RateCodeRoomType input = null;
            if ((reader != null) && reader.Read())
            {
                input = new RateCodeRoomType();
                PopulateRateCodeRoomType(input, reader);
            }
            return input;
        }

        private static void PopulateRateCodeRoomType(RateCodeRoomType input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // RateCodeRoomTypeId is assigned and widened to long into RecordId, after the base
            // record columns are copied.
            input.RecordId = (long)(input.RateCodeRoomTypeId = Utilities.ToInt(reader["RateCodeRoomTypeId"]));
            input.RateCodeId = Utilities.ToInt(reader["RateCodeId"]);
            input.RateCode = Utilities.ToString(reader["RateCode"]);
            input.RoomTypeId = Utilities.ToInt(reader["RoomTypeId"]);
            input.RoomTypeCode = Utilities.ToString(reader["RoomTypeCode"]);
            // OrganisationId and SiteId use the nullable converter, unlike this mapper's other
            // ids, which use ToInt.
            input.OrganisationId = Utilities.ToNInt(reader["OrganisationId"]);
            input.SiteId = Utilities.ToNInt(reader["SiteId"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }

        /// <summary>
        /// Clears the list and appends room-type mappings until the single-row reader returns null.
        /// </summary>
        public static void FillRateCodeRoomTypeList(List<RateCodeRoomType> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                RateCodeRoomType input = PopulateRateCodeRoomType(reader);
                if (input == null)
                {
                    break;
                }
                list.Add(input);
            }
        }

        /// <summary>
        /// Advances the reader by one row and maps it to a ParameterSetType, or returns null once
        /// rows run out or the reader is null.
        /// </summary>
        public static ParameterSetType PopulateParameterSetType(IDataReader reader)
        {
            ParameterSetType input = null;
            if ((reader != null) && reader.Read())
            {
                input = new ParameterSetType();
                PopulateParameterSetType(input, reader);
            }
            return input;
        }

        private static void PopulateParameterSetType(ParameterSetType input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            // Besides the base record columns, only the id, mirrored into RecordId, and the name
            // are read.
            input.RecordId = (long)(input.ParameterSetTypeId = Utilities.ToInt(reader["ParameterSetTypeId"]));
            input.Name = Utilities.ToString(reader["Name"]);
        }

        /// <summary>
        /// Clears the list, then appends parameter-set types until the reader is exhausted.
        /// </summary>
        public static void FillParameterSetTypeList(List<ParameterSetType> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                ParameterSetType input = PopulateParameterSetType(reader);
                if (input == null)
                {
                    break;
                }
                list.Add(input);
            }
        }

        /// <summary>
        /// Follows the same single-row contract: returns null when the reader is null or has no
        /// more rows, and otherwise hands the new instance to the two-argument overload to copy the
        /// columns.
        /// </summary>
        public static ParameterSetValues PopulateParameterSetValues(IDataReader reader)
        {
            ParameterSetValues input = null;
            if ((reader != null) && reader.Read())
            {
                input = new ParameterSetValues();
                PopulateParameterSetValues(input, reader);
            }
            return input;
        }

    }
}
