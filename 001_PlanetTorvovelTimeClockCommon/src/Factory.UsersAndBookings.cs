/*
 * Maps rows of an IDataReader onto user, role authorisation, site group, competitor, site,
 * booking, license and room attendant objects. Each entity follows one pattern. A single-row
 * method calls Read once and returns a new filled object, or null when the reader is null or has
 * no more rows. An overload copies named columns into an existing object. A list method clears the
 * caller's list and keeps calling the single-row method until it returns null. The reader is the
 * shared state: each call moves it forward one row, so callers pass it positioned before the first
 * row. Several mappings fill Booking, each reading its own column set and leaving the other
 * properties as a new Booking has them.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
	/// WM database object factory 
	/// </summary>
	public static partial class Factory
	{
        /// <summary>
        /// Copies the current row into an existing AspUser without calling Read, so the reader must
        /// already be on a row. The columns come in three blocks: account and password state, user
        /// name and activity, then employee placement. The employee and placement ids use ToNInt,
        /// so a user with no employee link keeps nulls there instead of failing.
        /// </summary>
        public static void PopulateAspUser(AspUser input, IDataReader reader)
        {
            input.ApplicationId = reader["ApplicationId"].ToGuid();
            input.UserId = reader["UserId"].ToGuid();
            input.Password = Utilities.ToString(reader["Password"]);
            input.PasswordFormat = reader["PasswordFormat"].ToInt();
            input.PasswordSalt = Utilities.ToString(reader["PasswordSalt"]);
            input.MobilePIN = Utilities.ToString(reader["MobilePIN"]);
            input.Email = Utilities.ToString(reader["Email"]);
            input.Email = Utilities.ToString(reader["Email"]);
            input.LoweredEmail = Utilities.ToString(reader["LoweredEmail"]);
            input.PasswordQuestion = Utilities.ToString(reader["PasswordQuestion"]);
            input.PasswordAnswer = Utilities.ToString(reader["PasswordAnswer"]);
            input.IsApproved = reader["IsApproved"].ToBool();
            input.IsLockedOut = reader["IsLockedOut"].ToBool();
            // The CreationDate property is read from a column named CreateDate, not CreationDate,
            // so renaming either side breaks this line.
            input.CreationDate = reader["CreateDate"].ToDateTime();
            input.LastLoginDate = reader["LastLoginDate"].ToDateTime();
            input.LastPasswordChangedDate = reader["LastPasswordChangedDate"].ToDateTime();
            input.LastLockoutDate = reader["LastLockoutDate"].ToDateTime();
            input.FailedPasswordAttemptCount = reader["FailedPasswordAttemptCount"].ToInt();
            input.FailedPasswordAttemptWindowStart = reader["FailedPasswordAttemptWindowStart"].ToDateTime();
            input.FailedPasswordAnswerAttemptCount = reader["FailedPasswordAnswerAttemptCount"].ToInt();
            input.FailedPasswordAnswerAttemptWindowStart = reader["FailedPasswordAnswerAttemptWindowStart"].ToDateTime();
            input.Comment = Utilities.ToString(reader["Comment"]);

            input.UserName = Utilities.ToString(reader["UserName"]);
            input.LoweredUserName = Utilities.ToString(reader["LoweredUserName"]);
            input.MobileAlias = Utilities.ToString(reader["MobileAlias"]);
            input.IsAnonymous = reader["IsAnonymous"].ToBool();
            input.LastActivityDate = reader["LastActivityDate"].ToDateTime();

            input.EmployeeId = reader["EmployeeId"].ToNInt();
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.OrganisationId = reader["OrganisationId"].ToNInt();
            input.SiteId = reader["SiteId"].ToNInt();
            input.DepartmentId = reader["DepartmentId"].ToNInt();
            input.RosterCentreId = reader["RosterCentreId"].ToNInt();
            input.CentreId = reader["CentreId"].ToNInt();
            // MinRoleLevel is optional in the result set, so queries without it can share this
            // mapping. When the column is present its value may still be null through ToNInt. When
            // it is absent the level is set to 1000 rather than left null.
            if (reader.ColumnExists("MinRoleLevel"))
            {
                input.MinRoleLevel = reader["MinRoleLevel"].ToNInt();
            }
            else
            {
                input.MinRoleLevel = 1000;
            }
        }

        /// <summary>
        /// The list is cleared first, so earlier contents are lost even when the reader yields no
        /// rows. Each pass consumes one row through AspUser(reader), and the first null ends the
        /// loop. For example, a reader with four rows leaves four items.
        /// </summary>
        public static void FillAspUserList(List<AspUser> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                AspUser item = AspUser(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        /// <summary>
        /// Moves the reader forward one row and maps it. A null reader and an exhausted reader both
        /// return null, which is the stop signal for FillUserRoleAuthList. If the caller has
        /// already called Read, that row is skipped.
        /// </summary>
        public static UserRoleAuth UserRoleAuth(IDataReader reader)
        {
            UserRoleAuth item = null;

            if (reader != null && reader.Read())
            {
                item = new UserRoleAuth();
                PopulateUserRoleAuth(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Unlike the site group and license mappings, this one makes no PopulateRecord call, so
        /// only the columns listed here are read.
        /// </summary>
        public static void PopulateUserRoleAuth(UserRoleAuth input, IDataReader reader)
        {
            // The chained assignment stores the same UserRoleAuthId value in both RecordId and
            // UserRoleAuthId.
            input.RecordId = input.UserRoleAuthId = reader["UserRoleAuthId"].ToInt();
            input.UserId = reader["UserId"].ToGuid();
            input.RoleId = reader["RoleId"].ToGuid();
            // WholeOrg and the five scope ids are nullable, so one authorisation row can leave any
            // of these levels unset. The matching display names further down are read as plain
            // strings.
            input.WholeOrg = reader["WholeOrg"].ToNBool();
            input.SiteGroupId = reader["SiteGroupId"].ToNInt();
            input.SiteId = reader["SiteId"].ToNInt();
            input.DepartmentId = reader["DepartmentId"].ToNInt();
            input.RosterCentreId = reader["RosterCentreId"].ToNInt();
            input.CentreId = reader["CentreId"].ToNInt();
            input.UserName = Utilities.ToString(reader["UserName"]);
            input.IsCustom = reader["IsCustom"].ToBool();
            input.RoleName = Utilities.ToString(reader["RoleName"]);
            input.SiteGroup = Utilities.ToString(reader["SiteGroup"]);
            input.Site = Utilities.ToString(reader["Site"]);
            input.Department = Utilities.ToString(reader["Department"]);
            input.RosterCentre = Utilities.ToString(reader["RosterCentre"]);
            input.Centre = Utilities.ToString(reader["Centre"]);
        }

        /// <summary>
        /// Uses the same clear-then-read loop as the other fillers. With three rows, UserRoleAuth
        /// returns three objects and then null, leaving exactly three items.
        /// </summary>
        public static void FillUserRoleAuthList(List<UserRoleAuth> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                UserRoleAuth item = UserRoleAuth(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        /// <summary>
        /// Returns null for a null or exhausted reader. Otherwise it returns a new SiteGroup filled
        /// from the row just read.
        /// </summary>
        public static SiteGroup SiteGroup(IDataReader reader)
        {
            SiteGroup item = null;

            if (reader != null && reader.Read())
            {
                item = new SiteGroup();
                PopulateSiteGroup(item, reader);
            }

            return item;
        }

        /// <summary>
        /// PopulateRecord runs first on the shared record columns. RecordId is assigned afterwards,
        /// so the SiteGroupId value is what RecordId keeps, whatever PopulateRecord set.
        /// </summary>
        public static void PopulateSiteGroup(SiteGroup input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.SiteGroupId = reader["SiteGroupId"].ToInt();
            input.GroupName = Utilities.ToString(reader["GroupName"]);
            // CanDelete is taken straight from the row; nothing in this mapping works it out.
            input.CanDelete = reader["CanDelete"].ToBool();
        }

        public static void FillSiteGroupList(List<SiteGroup> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                SiteGroup item = SiteGroup(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        public static SiteGroupSite SiteGroupSite(IDataReader reader)
        {
            SiteGroupSite item = null;

            if (reader != null && reader.Read())
            {
                item = new SiteGroupSite();
                PopulateSiteGroupSite(item, reader);
            }

            return item;
        }

        /// <summary>
        /// A site-to-group link row. Besides both ids it reads the SiteName and GroupName columns,
        /// so the query behind the reader must supply those names as well.
        /// </summary>
        public static void PopulateSiteGroupSite(SiteGroupSite input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.SiteGroupSiteId = reader["SiteGroupSiteId"].ToInt();
            // SiteGroupId and SiteId use ToInt here, not the nullable ToNInt used in the
            // authorisation mapping.
            input.SiteGroupId = reader["SiteGroupId"].ToInt();
            input.SiteId = reader["SiteId"].ToInt();
            input.SiteName = Utilities.ToString(reader["SiteName"]);
            input.GroupName = Utilities.ToString(reader["GroupName"]);
        }

        /// <summary>
        /// Ends at the first null from SiteGroupSite. A null reader leaves the list cleared and
        /// empty.
        /// </summary>
        public static void FillSiteGroupSiteList(List<SiteGroupSite> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                SiteGroupSite item = SiteGroupSite(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }


        /// <summary>
        /// The public and private overloads share the name PopulateCompetitorSummary and differ
        /// only in parameters. This one reads a row; the other fills an object.
        /// </summary>
        public static CompetitorSummary PopulateCompetitorSummary(IDataReader reader)
        {
            CompetitorSummary item = null;

            if (reader != null && reader.Read())
            {
                item = new CompetitorSummary();
                PopulateCompetitorSummary(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Reads four figure sets for one site and period: actual, forecast, budget and last
        /// actual. Each set has occupancy, rate and RevPAR. All twelve values come straight from
        /// columns, and none is derived here.
        /// </summary>
        static void PopulateCompetitorSummary(CompetitorSummary input, IDataReader reader)
        {
            input.SiteId = reader["SiteId"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);


            input.Date = reader["Date"].ToDateTime();
            input.PeriodEnd = reader["PeriodEnd"].ToDateTime();
            input.KpiTypeId = reader["KpiTypeId"].ToInt();

            input.OccupancyActual = reader["OccupancyActual"].ToDecimal();
            input.RateActual = reader["RateActual"].ToDecimal();
            input.RevPARActual = reader["RevPARActual"].ToDecimal();

            input.OccupancyForecast = reader["OccupancyForecast"].ToDecimal();
            input.RateForecast = reader["RateForecast"].ToDecimal();
            input.RevPARForecast = reader["RevPARForecast"].ToDecimal();

            input.OccupancyBudget = reader["OccupancyBudget"].ToDecimal();
            input.RateBudget = reader["RateBudget"].ToDecimal();
            input.RevPARBudget = reader["RevPARBudget"].ToDecimal();

            input.OccupancyActualLast = reader["OccupancyActualLast"].ToDecimal();
            input.RateActualLast = reader["RateActualLast"].ToDecimal();
            input.RevPARActualLast = reader["RevPARActualLast"].ToDecimal();
        }

        /// <summary>
        /// Builds the list through the public single-row overload. The loop stops on its first
        /// null.
        /// </summary>
        public static void PopulateCompetitorSummaryList(List<CompetitorSummary> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                CompetitorSummary item = PopulateCompetitorSummary(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }


        /// <summary>
        /// Declared ahead of the PopulateSiteBuch methods it calls; declaration order inside the
        /// class makes no difference.
        /// </summary>
        public static void PopulateSiteBuchList(List<SiteBuch> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                SiteBuch item = PopulateSiteBuch(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        /// <summary>
        /// Returns null once the reader has no rows, which is what ends PopulateSiteBuchList.
        /// </summary>
        public static SiteBuch PopulateSiteBuch(IDataReader reader)
        {
            SiteBuch item = null;

            if (reader != null && reader.Read())
            {
                item = new SiteBuch();
                PopulateSiteBuch(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Copies a site's property code, names, SMS settings and outgoing mail settings. Only
        /// MailPort, SMSActivated and MailSSLRequired are converted from the column value; the rest
        /// are strings.
        /// </summary>
        static void PopulateSiteBuch(SiteBuch input, IDataReader reader)
        {
            input.SiteId = reader["SiteId"].ToInt();
            input.PropCode = Utilities.ToString(reader["PropCode"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.CompetitionPropName = Utilities.ToString(reader["CompetitionPropName"]);

            input.SMSUsername = Utilities.ToString(reader["SMSUsername"]);
            input.SMSPassword = Utilities.ToString(reader["SMSPassword"]);
            input.SMSActivated = reader["SMSActivated"].ToBool();

            input.MailServer = Utilities.ToString(reader["MailServer"]);
            input.MailPort = reader["MailPort"].ToInt();
            input.MailUsername = Utilities.ToString(reader["MailUsername"]);
            input.MailPassword = Utilities.ToString(reader["MailPassword"]);
            input.MailSender = Utilities.ToString(reader["MailSender"]);
            input.MailSSLRequired = reader["MailSSLRequired"].ToBool();
        }

        /// <summary>
        /// The loop ends only when PopulateEmployeeDetails returns null. It relies on that method
        /// returning null after the last row.
        /// </summary>
        public static void PopulateEmployeeDetailsList(List<EmployeeDetails> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                EmployeeDetails item = PopulateEmployeeDetails(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }


        /// <summary>
        /// One of several Booking list fillers, each paired with its own column mapping. The filler
        /// must match the query that produced the reader, or a missing column breaks the mapping.
        /// </summary>
        public static void PopulateBookingList(List<Booking> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                Booking item = PopulateBooking(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        /// <summary>
        /// Private, and reached only through PopulateBookingList.
        /// </summary>
        static Booking PopulateBooking(IDataReader reader)
        {
            Booking item = null;

            if (reader != null && reader.Read())
            {
                item = new Booking();
                PopulateBooking(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Fills the event-date view of a booking: site, dates, room nights, price, yield level,
        /// rate group and code, guest names, company and agent. Fields used only by the other
        /// Booking views keep their defaults.
        /// </summary>
        static void PopulateBooking(Booking input, IDataReader reader)
        {
            input.SiteId = reader["SiteId"].ToInt();
            input.PropCode = Utilities.ToString(reader["PropCode"]);
            input.EventDate = reader["EventDate"].ToDateTime();
            input.BookDate = reader["BookDate"].ToDateTime();
            input.RmNt = reader["RmNt"].ToInt();
            input.Price = reader["Price"].ToDecimal();
            input.YieldLevel = Utilities.ToString(reader["YieldLevel"]);

            // Here RosterCentreId uses ToInt, while PopulateAspUser reads a column of the same
            // name through ToNInt.
            input.RosterCentreId = reader["RosterCentreId"].ToInt();

            input.RateGroup = Utilities.ToString(reader["RateGroup"]);
            input.RateCode = Utilities.ToString(reader["RateCode"]);

            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.Company = Utilities.ToString(reader["Company"]);
            input.Agent = Utilities.ToString(reader["Agent"]);
        }

        //--------------------------------------------------------
        // ADR Booking 
        //--------------------------------------------------------
        public static void PopulateLatestBookingList(List<Booking> list, IDataReader reader)
        {
            // Feeds PopulateLatestBooking row by row until it returns null.
            list.Clear();

            while (true)
            {
                Booking item = PopulateLatestBooking(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        /// <summary>
        /// Private, and reached only through PopulateLatestBookingList.
        /// </summary>
        static Booking PopulateLatestBooking(IDataReader reader)
        {
            Booking item = null;

            if (reader != null && reader.Read())
            {
                item = new Booking();
                PopulateLatestBooking(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Reads stay details and room-night counters for the current, last-year and recent
        /// windows. Each window has daily and weekly totals, with and without groups, followed by
        /// price, room type and rate code.
        /// </summary>
        static void PopulateLatestBooking(Booking input, IDataReader reader)
        {
            // The booking number comes from the lower-case column buchnr.
            input.BuchNr = reader["buchnr"].ToInt();
            input.PropCode = Utilities.ToString(reader["PropCode"]);
            input.BookDate = reader["BookDate"].ToDateTime();
            input.ArrDate = reader["ArrDate"].ToDateTime();
            input.DepDate = reader["DepDate"].ToDateTime();
            input.Nights = reader["Nights"].ToInt();
            input.RmNtCurrent = reader["RmNtCurrent"].ToInt();
            input.RmNt = reader["RmNt"].ToInt();
            input.RmNtCurrentDailyTotalExGroups = reader["RmNtCurrentDailyTotalExGroups"].ToInt();
            input.RmNtCurrentWeeklyTotal = reader["RmNtCurrentWeeklyTotal"].ToInt();
            input.RmNtCurrentWeeklyTotalExGroups = reader["RmNtCurrentWeeklyTotalExGroups"].ToInt();
            input.RmNtLastYear = reader["RmNtLastYear"].ToInt();
            input.RmNtLastYearDailyTotal = reader["RmNtLastYearDailyTotal"].ToInt();
            input.RmNtLastYearDailyTotalExGroups = reader["RmNtLastYearDailyTotalExGroups"].ToInt();
            input.RmNtLastYearWeeklyTotal = reader["RmNtLastYearWeeklyTotal"].ToInt();
            input.RmNtLastYearWeeklyTotalExGroups = reader["RmNtLastYearWeeklyTotalExGroups"].ToInt();
            input.RmNtRecent = reader["RmNtRecent"].ToInt();
            input.RmNtRecentDailyTotal = reader["RmNtRecentDailyTotal"].ToInt();
            input.RmNtRecentDailyTotalExGroups = reader["RmNtRecentDailyTotalExGroups"].ToInt();
            input.RmNtRecentWeeklyTotal = reader["RmNtRecentWeeklyTotal"].ToInt();
            input.RmNtRecentWeeklyTotalExGroups = reader["RmNtRecentWeeklyTotalExGroups"].ToInt();
            input.Price = reader["Price"].ToDecimal();
            input.RoomType = Utilities.ToString(reader["RoomType"]);
            input.RateCode = Utilities.ToString(reader["RateCode"]);
        }

        //--------------------------------------------------------
        // Rooms Sold 
        //--------------------------------------------------------
        public static void PopulateBookingRoomSoldList(List<BookingRoomSold> list, IDataReader reader)
        {
            // Collects room-sold rows until PopulateBookingRoomSold returns null.
            list.Clear();

            while (true)
            {
                BookingRoomSold item = PopulateBookingRoomSold(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        /// <summary>
        /// Public, so a caller can also read a single room-sold row.
        /// </summary>
        public static BookingRoomSold PopulateBookingRoomSold(IDataReader reader)
        {
            BookingRoomSold item = null;

            if (reader != null && reader.Read())
            {
                item = new BookingRoomSold();
                PopulateBookingRoomSold(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Property names differ from column names here, so a change to the query must keep the
        /// column names these lines look up.
        /// </summary>
        static void PopulateBookingRoomSold(BookingRoomSold input, IDataReader reader)
        {
            input.BuchNr = reader["buchnr"].ToInt();
            input.ArrDate = reader["ArrDate"].ToDateTime();
            input.BookDate = reader["BookDate"].ToDateTime();
            // RoomSold is read from the RmNt column, and GrpRoomSold further down from GrpRmNt.
            input.RoomSold = reader["RmNt"].ToInt();
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.GrpRoomSold = reader["GrpRmNt"].ToInt();
            input.DepDate = reader["DepDate"].ToDateTime();
            input.RoomRate = reader["RoomRate"].ToDecimal();
        }


		/// <summary>
		/// Returns null when there is no next row; otherwise it returns a new License filled from
		/// that row.
		/// </summary>
		public static License PopulateLicense(IDataReader reader)
		{
			License item = null;

			if (reader != null && reader.Read())
			{
				item = new License();
				PopulateLicense(item, reader);
			}

			return item;
		}

		/// <summary>
		/// Has the same shape as the site group mapping: PopulateRecord first, then the license
		/// columns.
		/// </summary>
		static void PopulateLicense(License input, IDataReader reader)
		{
		    PopulateRecord(input, reader);

			// LicenseId is copied into both RecordId and LicenseId. Because this comes after
			// PopulateRecord, RecordId keeps this value.
			input.RecordId = input.LicenseId = reader["LicenseId"].ToInt();
			// LicenseKey is read as a Guid, while Code is read as a string.
			input.LicenseKey = reader["LicenseKey"].ToGuid();
			input.Code = Utilities.ToString(reader["Code"]);
            input.CanDelete = reader["CanDelete"].ToBool();
		}

		/// <summary>
		/// Clears the list, then appends one License per remaining row.
		/// </summary>
		public static void PopulateLicenseList(List<License> list, IDataReader reader)
		{
			list.Clear();

			while (true)
			{
				License item = PopulateLicense(reader);

				if (item == null)
					break;

				list.Add(item);
			}
		}


        /// <summary>
        /// Stops on the first null from PopulateRoomAttendant. A null reader leaves the list empty.
        /// </summary>
        public static void PopulateRoomAttendantList(List<RoomAttendant> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                RoomAttendant item = PopulateRoomAttendant(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        public static RoomAttendant PopulateRoomAttendant(IDataReader reader)
        {
            RoomAttendant item = null;

            if (reader != null && reader.Read())
            {
                item = new RoomAttendant();
                PopulateRoomAttendant(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Reads the attendant's employee and centre ids, names and image bytes.
        /// </summary>
        static void PopulateRoomAttendant(RoomAttendant input, IDataReader reader)
        {
            input.EmployeeId = reader["EmployeeId"].ToInt();
            input.CentreId = reader["CentreId"].ToInt();
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
            // ImageContent is converted with ToByteArray, so the column holds binary image data.
            input.ImageContent = reader["ImageContent"].ToByteArray();
            input.PreferentialEmployeeId = reader["EmployeeId"].ToNInt();
            input.PreferentialEmployeeId2 = reader["EmployeeId"].ToNInt();
            input.PreferentialEmployeeId3 = reader["EmployeeId"].ToNInt();
            
        }

        //--------------------------------------------------------
        // Booking 
        //--------------------------------------------------------
        public static void PopulateBookingInfoList(List<Booking> list, IDataReader reader)
        {
            // Uses the same stop-on-null loop, here over PopulateBookingInfo.
            list.Clear();

            while (true)
            {
                Booking item = PopulateBookingInfo(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        public static Booking PopulateBookingInfo(IDataReader reader)
        {
            Booking item = null;

            if (reader != null && reader.Read())
            {
                item = new Booking();
                PopulateBookingInfo(item, reader);
            }

            return item;
        }

        /// <summary>
        /// A lighter booking view with no yield, rate group or guest fields.
        /// </summary>
        static void PopulateBookingInfo(Booking input, IDataReader reader)
        {
            input.SiteId = reader["SiteId"].ToInt();
            input.PropCode = Utilities.ToString(reader["PropCode"]);
            input.EventDate = reader["EventDate"].ToDateTime();
            input.BookDate = reader["BookDate"].ToDateTime();
            input.RmNt = reader["RmNt"].ToInt();
            input.Price = reader["Price"].ToDecimal();
            input.RateCode = Utilities.ToString(reader["RateCode"]);
            // CancellationDate is read only when the column exists, and as a nullable date, so
            // this mapping serves queries with and without cancellations. Without the column the
            // property is left as a new Booking has it.
            if (reader.ColumnExists("CancellationDate")) input.CancellationDate = reader["CancellationDate"].ToNDateTime();
        }

        /// <summary>
        /// Collects by-book-date rows until PopulateBookingByBookDate returns null.
        /// </summary>
        public static void PopulateBookingByBookDateList(List<Booking> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                Booking item = PopulateBookingByBookDate(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        public static Booking PopulateBookingByBookDate(IDataReader reader)
        {
            Booking item = null;

            if (reader != null && reader.Read())
            {
                item = new Booking();
                PopulateBookingByBookDate(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Reads the same room-night counters as PopulateLatestBooking but with no event date,
        /// booking number, stay dates, price or room type.
        /// </summary>
        static void PopulateBookingByBookDate(Booking input, IDataReader reader)
        {
            input.SiteId = reader["SiteId"].ToInt();
            input.PropCode = Utilities.ToString(reader["PropCode"]);
            input.BookDate = reader["BookDate"].ToDateTime();
            input.RmNtCurrent = reader["RmNtCurrent"].ToInt();
            input.RmNt = reader["RmNt"].ToInt();
            input.RmNtCurrentDailyTotalExGroups = reader["RmNtCurrentDailyTotalExGroups"].ToInt();
            input.RmNtCurrentWeeklyTotal = reader["RmNtCurrentWeeklyTotal"].ToInt();
            input.RmNtCurrentWeeklyTotalExGroups = reader["RmNtCurrentWeeklyTotalExGroups"].ToInt();
            input.RmNtLastYear = reader["RmNtLastYear"].ToInt();
            input.RmNtLastYearDailyTotal = reader["RmNtLastYearDailyTotal"].ToInt();
            input.RmNtLastYearDailyTotalExGroups = reader["RmNtLastYearDailyTotalExGroups"].ToInt();
            input.RmNtLastYearWeeklyTotal = reader["RmNtLastYearWeeklyTotal"].ToInt();
            input.RmNtLastYearWeeklyTotalExGroups = reader["RmNtLastYearWeeklyTotalExGroups"].ToInt();
            input.RmNtRecent = reader["RmNtRecent"].ToInt();
            input.RmNtRecentDailyTotal = reader["RmNtRecentDailyTotal"].ToInt();
            input.RmNtRecentDailyTotalExGroups = reader["RmNtRecentDailyTotalExGroups"].ToInt();
            input.RmNtRecentWeeklyTotal = reader["RmNtRecentWeeklyTotal"].ToInt();
            input.RmNtRecentWeeklyTotalExGroups = reader["RmNtRecentWeeklyTotalExGroups"].ToInt();
        }


        //--------------------------------------------------------
        // Holdings 
        //--------------------------------------------------------
        public static void PopulateHoldingsByRevenueStreamList(List<Booking> list, IDataReader reader)
        {
            // Collects holdings rows until PopulateHoldingsByRevenueStream returns null.
            list.Clear();

            while (true)
            {
                Booking item = PopulateHoldingsByRevenueStream(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }

        /// <summary>
        /// Public, so a single holdings row can be read on its own.
        /// </summary>
        public static Booking PopulateHoldingsByRevenueStream(IDataReader reader)
        {
            Booking item = null;

            if (reader != null && reader.Read())
            {
                item = new Booking();
                PopulateHoldingsByRevenueStream(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Holdings rows carry a revenue stream Name and roster centre, and the average price is
        /// worked out here rather than read from the row.
        /// </summary>
        static void PopulateHoldingsByRevenueStream(Booking input, IDataReader reader)
        {
            input.SiteId = reader["SiteId"].ToInt();
            input.PropCode = Utilities.ToString(reader["PropCode"]);
            input.EventDate = reader["EventDate"].ToDateTime();
            input.BookDate = reader["BookDate"].ToDateTime();
            input.RmNt = reader["RmNt"].ToInt();
            input.RosterCentreId = reader["RosterCentreId"].ToInt();

            input.Name = Utilities.ToString(reader["Name"]);
            // AverageLeadTime and AccomRevenue are optional columns. If one is absent, that
            // property keeps the value a new Booking gives it.
            if (reader.ColumnExists("AverageLeadTime")) input.AverageLeadTime = reader["AverageLeadTime"].ToInt(); 
            if (reader.ColumnExists("AccomRevenue")) input.AccomRevenue = reader["AccomRevenue"].ToInt();
            // Price is average revenue per room night. For example, AccomRevenue 1500 and RmNt 12
            // give 1500 / 12 = 125. When RmNt is zero or negative, Price is 0 and no division
            // happens. The Decimal cast makes this a decimal division.
            input.Price = input.RmNt > 0 ? input.AccomRevenue / (Decimal)input.RmNt : 0;
        }

        /// <summary>
        /// Same loop over PopulateHoldingsByRoomType: the list is cleared, then rows are added
        /// until it returns null.
        /// </summary>
        public static void PopulateHoldingsByRoomTypeList(List<Booking> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                Booking item = PopulateHoldingsByRoomType(reader);

                if (item == null)
                    break;

                list.Add(item);
            }
        }
    }
}
