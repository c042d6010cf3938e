/*
 * Maps rows from an IDataReader onto the program's entity objects, and builds parent/child
 * site-structure trees from flat lists. Most entity types follow the same three-step pattern. A
 * public single-item method advances the reader by one row and returns a new object, or null when
 * the reader is null or exhausted. A private or public overload copies the current row's columns
 * into the object. A list method clears the caller's list and keeps calling the single-item method
 * until it returns null. The caller owns the reader and must position it before the first row,
 * because each single-item call consumes exactly one row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
	{
		#region BanquetReservations

		/// <summary>
		/// Fills the caller's list from every remaining row of the reader by repeating the
		/// single-row read until it yields null.
		/// </summary>
		public static void PopulateBanquetReservationList(List<BanquetReservation> list, IDataReader reader)
		{
			// Clearing first means the list holds only this reader's rows afterwards, and a null
			// or already-exhausted reader leaves it empty.
			list.Clear();
			BanquetReservation result;
			// The loop ends on the first null result, which comes when Read returns false or the
			// reader is null, so no separate row count is needed.
			while ((result = PopulateBanquetReservation(reader)) != null)
			{
				list.Add(result);
			}
		}

		#endregion
		#region FunctionRoom
		/// <summary>
		/// Reads the next row into a new FunctionRoom, or returns null when there is no reader or
		/// no row left; every call moves the reader forward by one row.
		/// </summary>
		public static FunctionRoom PopulateFunctionRoom(IDataReader reader)
		{
			FunctionRoom result = null;
			// The null check comes before Read, so passing a null reader gives null instead of an
			// exception; the list methods rely on this to stop.
			if ((reader != null) && reader.Read())
			{
				result = new FunctionRoom();
				PopulateFunctionRoom(result, reader);
			}
			return result;
		}

		/// <summary>
		/// Copies the current row without moving the reader, so it must only be called after a
		/// successful Read.
		/// </summary>
		private static void PopulateFunctionRoom(FunctionRoom input, IDataReader reader)
		{
			// Runs before the type-specific columns, so any field it sets that is assigned again
			// below ends up with the later value.
			PopulateRecord(input, reader);
			// The chained assignment stores one column in both the type-specific id and the shared
			// RecordId, which keeps the two equal.
			input.RecordId = (input.FunctionRoomId = reader["FunctionRoomId"].ToInt());
			input.Name = Utilities.ToString(reader["Name"]);
			// SiteId and SquareMetre use the nullable converters, so these columns may be database
			// nulls; the image columns are read as a file name and raw bytes.
			input.SiteId = reader["SiteId"].ToNInt();
			input.SquareMetre = reader["SquareMetre"].ToNDecimal();
			input.ImageFileName = Utilities.ToString(reader["ImageFileName"]);
			input.ImageContent = reader["ImageContent"].ToByteArray();
		}

		/// <summary>
		/// Same fill loop as the other list methods; a null reader yields an empty list instead of
		/// an error.
		/// </summary>
		public static void PopulateFunctionRoomList(List<FunctionRoom> list, IDataReader reader)
		{
			list.Clear();
			FunctionRoom result;
			while ((result = PopulateFunctionRoom(reader)) != null)
			{
				list.Add(result);
			}
		}

		#endregion

		#region LookupType

		/// <summary>
		/// Reads one LookupType row, or returns null when the reader is null or has no more rows.
		/// </summary>
		public static LookupType PopulateLookupType(IDataReader reader)
		{
			LookupType result = null;
			if ((reader != null) && reader.Read())
			{
				result = new LookupType();
				PopulateLookupType(result, reader);
			}
			return result;
		}

		private static void PopulateLookupType(LookupType input, IDataReader reader)
		{
			PopulateRecord(input, reader);
			// RecordId mirrors LookupTypeId, the same chained pattern used for the other record
			// types.
			input.RecordId = (input.LookupTypeId = reader["LookupTypeId"].ToInt());
			input.Name = Utilities.ToString(reader["Name"]);
			input.CanDelete = reader["CanDelete"].ToBool();
		}

		/// <summary>
		/// Collects all remaining LookupType rows into the cleared list.
		/// </summary>
		public static void PopulateLookupTypeList(List<LookupType> list, IDataReader reader)
		{
			list.Clear();
			LookupType result;
			while ((result = PopulateLookupType(reader)) != null)
			{
				list.Add(result);
			}
		}

		#endregion

		#region LookupValue

		/// <summary>
		/// Reads one LookupValue row, or returns null at the end of the reader.
		/// </summary>
		public static LookupValue PopulateLookupValue(IDataReader reader)
		{
			LookupValue result = null;
			if ((reader != null) && reader.Read())
			{
				result = new LookupValue();
				PopulateLookupValue(result, reader);
			}
			return result;
		}

		/// <summary>
		/// LookupTypeId ties each value to its LookupType, while OrganisationId and SiteId are read
		/// as nullable, so a value can carry neither, either or both scopes.
		/// </summary>
		private static void PopulateLookupValue(LookupValue input, IDataReader reader)
		{
			PopulateRecord(input, reader);
			input.RecordId = (input.LookupValueId = reader["LookupValueId"].ToInt());
			input.LookupTypeId = reader["LookupTypeId"].ToInt();
			input.OrganisationId = reader["OrganisationId"].ToNInt();
			input.SiteId = reader["SiteId"].ToNInt();
			input.Key = Utilities.ToString(reader["Key"]);
			input.Text = Utilities.ToString(reader["Text"]);
			input.Value = reader["Value"].ToNDecimal();
			// DisplayIndex uses the non-nullable converter, unlike Value just above, which may be
			// null.
			input.DisplayIndex = reader["DisplayIndex"].ToInt();
		}

		/// <summary>
		/// Fills the list with every remaining LookupValue row.
		/// </summary>
		public static void PopulateLookupValueList(List<LookupValue> list, IDataReader reader)
		{
			list.Clear();
			LookupValue result;
			while ((result = PopulateLookupValue(reader)) != null)
			{
				list.Add(result);
			}
		}

		#endregion

        #region FunctionQuote

        /// <summary>
        /// Reads one FunctionQuote row, or returns null when the reader is null or has no row left.
        /// </summary>
        public static FunctionQuote PopulateFunctionQuote(IDataReader reader)
        {
            FunctionQuote result = null;
            if ((reader != null) && reader.Read())
            {
                result = new FunctionQuote();
                PopulateFunctionQuote(result, reader);
            }
            return result;
        }

        /// <summary>
        /// SiteId and Date use the non-nullable converters, whereas the request dates, quote
        /// expiry, revenue and EnteredResSystem all accept nulls.
        /// </summary>
        private static void PopulateFunctionQuote(FunctionQuote input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = (input.FunctionQuoteId = reader["FunctionQuoteId"].ToInt());
            input.SiteId = reader["SiteId"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.Date = reader["Date"].ToDateTime();
            input.Region = Utilities.ToString(reader["Region"]);
            input.RequestDateStart = reader["RequestDateStart"].ToNDateTime();
            input.RequestDateEnd = reader["RequestDateEnd"].ToNDateTime();
            // NbrPax is read as text, not as a number.
            input.NbrPax = Utilities.ToString(reader["NbrPax"]);
            input.SameDayAction = Utilities.ToString(reader["SameDayAction"]);
            input.EnteredResSystem = reader["EnteredResSystem"].ToNBool();
            input.ConferenceStatus = Utilities.ToString(reader["ConferenceStatus"]);
            input.QuoteExpires = reader["QuoteExpires"].ToNDateTime();
            input.ExpectedRevenue = reader["ExpectedRevenue"].ToNDecimal();
            input.LostBusinessReason = Utilities.ToString(reader["LostBusinessReason"]);
        }

        /// <summary>
        /// Gathers all remaining FunctionQuote rows into the cleared list.
        /// </summary>
        public static void PopulateFunctionQuoteList(List<FunctionQuote> list, IDataReader reader)
        {
            list.Clear();
            FunctionQuote result;
            while ((result = PopulateFunctionQuote(reader)) != null)
            {
                list.Add(result);
            }
        }
        #endregion

		#region MailSettings

		/// <summary>
		/// Only a single-row reader is provided for mail settings; a caller gets the first row it
		/// reads, or null if there is none.
		/// </summary>
		public static MailSettings PopulateMailSettings(IDataReader reader)
		{
			MailSettings result = null;
			if ((reader != null) && reader.Read())
			{
				result = new MailSettings();
				PopulateMailSettings(result, reader);
			}
			return result;
		}

		/// <summary>
		/// Unlike the record types above, this mapping does not call PopulateRecord and sets no
		/// RecordId; it copies only the server, port, login, sender and SSL columns.
		/// </summary>
		private static void PopulateMailSettings(MailSettings input, IDataReader reader)
		{
			input.OrganisationId = reader["OrganisationId"].ToInt();
			// SiteId is nullable while OrganisationId is not.
			input.SiteId = reader["SiteID"].ToNInt();
			input.MailServer = Utilities.ToString(reader["MailServer"]);
			input.MailPort = reader["MailPort"].ToInt();
			input.MailUsername = Utilities.ToString(reader["MailUsername"]);
			input.MailPassword = Utilities.ToString(reader["MailPassword"]);
			input.MailSender = Utilities.ToString(reader["MailSender"]);
			input.MailSSLRequired = reader["MailSSLRequired"].ToBool();
		}

		#endregion

		#region SMS

		/// <summary>
		/// Reads one SMS rule row, or returns null when the reader is null or exhausted.
		/// </summary>
		public static SMS PopulateSMS(IDataReader reader)
		{
			SMS result = null;
			if ((reader != null) && reader.Read())
			{
				result = new SMS();
				PopulateSMS(result, reader);
			}
			return result;
		}

		/// <summary>
		/// Reads the rule, recipient and message columns with no PopulateRecord call; EmployeeIds
		/// and DepartmentIds are kept as the raw strings from the row.
		/// </summary>
		private static void PopulateSMS(SMS input, IDataReader reader)
		{
			input.SMSRuleId = reader["SMSRuleID"].ToInt();
			input.SMSRuleTypeId = reader["SMSRuleTypeID"].ToInt();
			input.SiteId = reader["SiteID"].ToInt();
			input.SMSUsername = Utilities.ToString(reader["SMSUsername"]);
			input.SMSPassword = Utilities.ToString(reader["SMSPassword"]);
			input.Roles = reader["Roles"].ToInt();
			input.Content = Utilities.ToString(reader["Content"]);
			input.EmployeeId = reader["EmployeeID"].ToInt();
			input.MobileNumber = Utilities.ToString(reader["MobileNumber"]);
			input.EmployeeIds = Utilities.ToString(reader["EmployeeIds"]);
			input.DepartmentId = reader["DepartmentID"].ToInt();
			input.DepartmentIds = Utilities.ToString(reader["DepartmentIds"]);
			// FirstName, LastName and StartShift are optional, so one mapping serves result sets
			// that include them and ones that do not; when a column is absent the property is left
			// untouched.
			if (reader.ColumnExists("FirstName"))
				input.FirstName = Utilities.ToString(reader["FirstName"]);
			if (reader.ColumnExists("LastName"))
				input.LastName = Utilities.ToString(reader["LastName"]);
			if (reader.ColumnExists("StartShift"))
				input.StartShift = reader["StartShift"].ToDateTime();
		}

		/// <summary>
		/// Fills the list with every remaining SMS row.
		/// </summary>
		public static void PopulateSMSList(List<SMS> list, IDataReader reader)
		{
			list.Clear();
			SMS result;
			while ((result = PopulateSMS(reader)) != null)
			{
				list.Add(result);
			}
		}
		#endregion

		#region Email
		/// <summary>
		/// Fills the list with every remaining Email row.
		/// </summary>
		public static void PopulateEmailList(List<Email> list, IDataReader reader)
		{
			list.Clear();
			Email result;
			while ((result = PopulateEmail(reader)) != null)
			{
				list.Add(result);
			}
		}

		/// <summary>
		/// Reads one Email row, or returns null when the reader is null or exhausted.
		/// </summary>
		public static Email PopulateEmail(IDataReader reader)
		{
			Email result = null;
			if ((reader != null) && reader.Read())
			{
				result = new Email();
				PopulateEmail(result, reader);
			}
			return result;
		}

		/// <summary>
		/// Combines mail-server settings with the rule and recipient columns of the SMS mapping, so
		/// one row carries everything needed for one message.
		/// </summary>
		private static void PopulateEmail(Email input, IDataReader reader)
		{
			input.SMSRuleId = reader["SMSRuleID"].ToInt();
			input.SMSRuleTypeId = reader["SMSRuleTypeId"].ToInt();
			input.SiteId = reader["SiteID"].ToInt();
			input.MailServer = Utilities.ToString(reader["MailServer"]);
			input.MailPort = reader["MailPort"].ToInt();
			input.MailUsername = Utilities.ToString(reader["MailUsername"]);
			input.MailPassword = Utilities.ToString(reader["MailPassword"]);
			input.MailSender = Utilities.ToString(reader["MailSender"]);
			input.MailSSLRequired = reader["MailSSLRequired"].ToBool();
			input.Roles = reader["Roles"].ToInt();
			input.Description = Utilities.ToString(reader["Description"]);
			input.Content = Utilities.ToString(reader["Content"]);
			// EmployeeId and DepartmentId are read with the nullable converter here, whereas the
			// SMS mapping reads the same columns with ToInt.
			input.EmployeeId = reader["EmployeeID"].ToNInt();
			input.EmailAddress = Utilities.ToString(reader["EmailAddress"]);
			input.DepartmentId = reader["DepartmentID"].ToNInt();
			input.DepartmentIds = Utilities.ToString(reader["DepartmentIds"]);
			// The same three optional columns as in the SMS mapping, each read only when the
			// result set contains it.
			if (reader.ColumnExists("FirstName"))
				input.FirstName = Utilities.ToString(reader["FirstName"]);
			if (reader.ColumnExists("LastName"))
				input.LastName = Utilities.ToString(reader["LastName"]);
			if (reader.ColumnExists("StartShift"))
				input.StartShift = reader["StartShift"].ToDateTime();
		}
		#endregion

		#region CentreKPITarget

		/// <summary>
		/// Reads one CentreKPITarget row, or returns null at the end of the reader.
		/// </summary>
		public static CentreKPITarget PopulateCentreKPITarget(IDataReader reader)
		{
			CentreKPITarget result = null;
			if ((reader != null) && reader.Read())
			{
				result = new CentreKPITarget();
				PopulateCentreKPITarget(result, reader);
			}
			return result;
		}

		/// <summary>
		/// The four cost and percentage fields use the non-nullable decimal converter, while OnCost
		/// and the three KPI level and site columns accept nulls.
		/// </summary>
		private static void PopulateCentreKPITarget(CentreKPITarget input, IDataReader reader)
		{
			PopulateRecord(input, reader);
			input.RecordId = (input.CentreKPITargetId = reader["CentreKPITargetID"].ToInt());
			input.CentreKPIId = reader["CentreKPIID"].ToInt();
			input.Percentage = reader["Percentage"].ToDecimal();
			input.CoverCost = reader["CoverCost"].ToDecimal();
			input.DailyCost = reader["DailyCost"].ToDecimal();
			input.EstimatedSpend = reader["EstimatedSpend"].ToDecimal();
			input.OnCost = reader["OnCost"].ToNDecimal();
			input.KpiLevel = reader["KpiLevel"].ToNInt();
			input.KpiLevelId = reader["KpiLevelID"].ToNInt();
			input.KpiSiteId = reader["KpiSiteID"].ToNInt();
			input.TargetNumber = reader["TargetNumber"].ToInt(); ;
		}

		/// <summary>
		/// Fills the list with every remaining CentreKPITarget row.
		/// </summary>
		public static void PopulateCentreKPITargetList(List<CentreKPITarget> list, IDataReader reader)
		{
			list.Clear();
			CentreKPITarget result;
			while ((result = PopulateCentreKPITarget(reader)) != null)
			{
				list.Add(result);
			}
		}

		#endregion

		#region SubCentreKPITarget

		/// <summary>
		/// Reads one SubCentreKPITarget row, or returns null at the end of the reader.
		/// </summary>
		public static SubCentreKPITarget PopulateSubCentreKPITarget(IDataReader reader)
		{
			SubCentreKPITarget result = null;
			if ((reader != null) && reader.Read())
			{
				result = new SubCentreKPITarget();
				PopulateSubCentreKPITarget(result, reader);
			}
			return result;
		}

		/// <summary>
		/// Maps the same columns as the centre version apart from OnCost, which is not read for
		/// sub-centre targets.
		/// </summary>
		private static void PopulateSubCentreKPITarget(SubCentreKPITarget input, IDataReader reader)
		{
			PopulateRecord(input, reader);
			input.RecordId = (input.SubCentreKPITargetId = reader["SubCentreKPITargetID"].ToInt());
			input.SubCentreKPIId = reader["SubCentreKPIID"].ToInt();
			input.Percentage = reader["Percentage"].ToDecimal();
			input.CoverCost = reader["CoverCost"].ToDecimal();
			input.DailyCost = reader["DailyCost"].ToDecimal();
			input.EstimatedSpend = reader["EstimatedSpend"].ToDecimal();
			input.KpiLevel = reader["KpiLevel"].ToNInt();
			input.KpiLevelId = reader["KpiLevelID"].ToNInt();
			input.KpiSiteId = reader["KpiSiteID"].ToNInt();
			input.TargetNumber = reader["TargetNumber"].ToInt(); ;
		}

		/// <summary>
		/// Fills the list with every remaining SubCentreKPITarget row.
		/// </summary>
		public static void PopulateSubCentreKPITargetList(List<SubCentreKPITarget> list, IDataReader reader)
		{
			list.Clear();
			SubCentreKPITarget result;
			while ((result = PopulateSubCentreKPITarget(reader)) != null)
			{
				list.Add(result);
			}
		}

		#endregion

		#region Generic Population Method

		/// <summary>
		/// Shared mapper where the caller supplies the column name for each DateValueItem property;
		/// a null or empty name skips that property, so one method serves result sets with
		/// differing columns.
		/// </summary>
		static void PopulateDateValueItem(DateValueItem result, IDataReader reader,
			string fieldDate,
			string fieldDisplayDate,
			string fieldId,
			string fieldName,
			string fieldSiteId,
			string fieldValue1,
			string fieldValue2,
			string fieldValue3)
		{
			// Each guard checks only the name argument, so a non-empty name must match an existing
			// column in the current row.
			if (!string.IsNullOrEmpty(fieldDate)) result.Date = reader[fieldDate].ToDateTime();
			if (!string.IsNullOrEmpty(fieldDisplayDate)) result.DisplayDate = Utilities.ToString(reader[fieldDisplayDate]);
			if (!string.IsNullOrEmpty(fieldId)) result.Id = reader[fieldId].ToLong();
			if (!string.IsNullOrEmpty(fieldName)) result.Name = Utilities.ToString(reader[fieldName]);
			if (!string.IsNullOrEmpty(fieldSiteId)) result.SiteId = reader[fieldSiteId].ToInt();
			if (!string.IsNullOrEmpty(fieldValue1)) result.Value1 = reader[fieldValue1].ToDouble();
			if (!string.IsNullOrEmpty(fieldValue2)) result.Value2 = reader[fieldValue2].ToDouble();
			if (!string.IsNullOrEmpty(fieldValue3)) result.Value3 = reader[fieldValue3].ToDouble();
		}

		#endregion

		#region Ems DateValueItem

		/// <summary>
		/// Maps DateOfSaleStart to Date, SubCentreID to Id, SiteID to SiteId, and Quantity,
		/// CostPerItem and Total to Value1 to Value3; the empty names for DisplayDate and Name
		/// leave those two unset.
		/// </summary>
		static void PopulateEmsDateValueItem(DateValueItem result, IDataReader reader)
		{
			PopulateDateValueItem(result, reader,
				"DateOfSaleStart", string.Empty,
				"SubCentreID", string.Empty, "SiteID",
				"Quantity", "CostPerItem", "Total");
		}

		/// <summary>
		/// Unlike the other list methods, this calls Read directly with no null check, so it needs
		/// a non-null reader; every row read is added.
		/// </summary>
		public static void PopulateEmsDateValueItemList(List<DateValueItem> result, IDataReader reader)
		{
			result.Clear();
			while (reader.Read())
			{
				DateValueItem temp = new DateValueItem();
				PopulateEmsDateValueItem(temp, reader);
				result.Add(temp);
			}
		}

		#endregion

		#region NextActivitySetup

		/// <summary>
		/// Fills the list with every remaining NextActivitySetup row.
		/// </summary>
		public static void PopulateNextActivitySetupList(List<NextActivitySetup> result, IDataReader reader)
		{
			result.Clear();
			NextActivitySetup temp;
			while ((temp = PopulateNextActivitySetup(reader)) != null)
			{
				result.Add(temp);
			}
		}

		/// <summary>
		/// Reads one row, or returns null when the reader is null or has no more rows.
		/// </summary>
		static NextActivitySetup PopulateNextActivitySetup(IDataReader reader)
		{
			NextActivitySetup result = null;
			if ((reader != null) && reader.Read())
			{
				result = new NextActivitySetup();
				PopulateNextActivitySetup(result, reader);
			}
			return result;
		}
	
		/// <summary>
		/// Copies only the classification fields and the next meeting duration; there is no
		/// PopulateRecord call and no RecordId.
		/// </summary>
		static void PopulateNextActivitySetup(NextActivitySetup result, IDataReader reader)
		{
			result.ClassificationId = reader["ClassificationId"].ToInt();
			result.Classification = Utilities.ToString(reader["Classification"]);
			result.ClassificationText = Utilities.ToString(reader["ClassificationText"]);
			result.NextMeetingDuration = reader["NextMeetingDuration"].ToInt();
		}

		#endregion

        #region SiteStructure

        /// <summary>
        /// Turns flat site-structure rows, one per sub-centre path, into a tree of items: roster
        /// centre, then centre, then sub-centre.
        /// </summary>
        public static List<SiteStructureItem> CreateSiteStructureHierarchy(List<SiteStructure> siteStructure, Enums.SiteStructureLevel topLevel)
        {
            List<SiteStructureItem> result = null;
            // Only RosterCentre is handled as a top level; any other value skips every case and
            // the method returns null.
            switch (topLevel)
            {
                case Enums.SiteStructureLevel.RosterCentre:

                    // Distinct on anonymous types compares every property by value. For example,
                    // rows (R1,C1,S1), (R1,C1,S2) and (R1,C2,S3) give one R1 item whose children
                    // are C1 with S1 and S2, and C2 with S3. A row with a null RosterCentreId,
                    // CentreId or SubCentreId makes .Value throw. Centre children are found by
                    // CentreId across all rows, not only the rows of that roster centre.
                    result = siteStructure
                        .Select(src => new { RosterCentreId = src.RosterCentreId.Value, RosterCentreName = src.RosterCentreName })
                        .Distinct()
                        .Select(rc => new SiteStructureItem
                        {
                            Id = rc.RosterCentreId,
                            DisplayName = rc.RosterCentreName,
                            SiteStructureLevelId = (int)Enums.SiteStructureLevel.RosterCentre,
                            Children = siteStructure.Where(src => src.RosterCentreId == rc.RosterCentreId)
                                .Select(src => new { CentreId = src.CentreId.Value, CentreName = src.CentreName, CentreDisplayIndex = src.CentreDisplayIndex })
                                .Distinct()
                                .Select(c => new SiteStructureItem
                                {
                                    Id = c.CentreId,
                                    DisplayIndex = c.CentreDisplayIndex,
                                    DisplayName = c.CentreName,
                                    SiteStructureLevelId = (int)Enums.SiteStructureLevel.Centre,
                                    Children = siteStructure.Where(src => src.CentreId == c.CentreId)
                                        .Select(src => new { SubCentreId = src.SubCentreId.Value, SubCentreName = src.SubCentreName, SubCentreDisplayIndex = src.SubCentreDisplayIndex })
                                        .Distinct()
                                        .Select(sc => new SiteStructureItem
                                        {
                                            Id = sc.SubCentreId,
                                            DisplayIndex = sc.SubCentreDisplayIndex,
                                            DisplayName = sc.SubCentreName,
                                            SiteStructureLevelId = (int)Enums.SiteStructureLevel.SubCentre,
                                            Children = null
                                        })
                                        .ToList()
                                })
                                .ToList()
                        })
                        .Distinct()
                        .OrderBy(rc => rc.DisplayIndex)
                        .ToList();

                    // Parent links are set after the lists are built because an object initializer
                    // cannot refer to the item it is creating; sub-centres get their parent here
                    // and keep null Children.
                    result.ForEach(rc => rc.Children.ForEach(c => { c.Parent = rc; c.Children.ForEach(sc => { sc.Parent = c; }); }));

                    break;
            }
            // Returns null for any top level other than RosterCentre.
            return result;
        }

        /// <summary>
        /// Builds a two-level tree from centres and sub-centres, pairing them by matching a
        /// sub-centre's CentreId with the centre's RecordId cast to int.
        /// </summary>
        public static List<SiteStructureItem> CreateSiteStructureHierarchy(IEnumerable<Centre> centres,
            IEnumerable<SubCentre> subCentres)
        {

            // A centre with no matching sub-centres gets an empty Children list rather than null,
            // so the back-linking below needs no null check.
            var result = centres.Select(centre => new SiteStructureItem()
            {
                Id = (int)centre.RecordId,
                DisplayName = centre.Name,
                SiteStructureLevelId = (int)Enums.SiteStructureLevel.Centre,
                Children = subCentres.Where(subcentre => subcentre.CentreId == (int)centre.RecordId).Select(
                    subcentre => new SiteStructureItem()
                    {
                        Id = (int)subcentre.RecordId,
                        DisplayName = subcentre.Name,
                        SiteStructureLevelId = (int)Enums.SiteStructureLevel.SubCentre,
                        Children = null
                    }
                    ).ToList()
            }).ToList();
            // Back-links each sub-centre to its centre once both levels exist.
            result.ForEach(c => c.Children.ForEach(sc => sc.Parent = c));
            
            return result;
        }
        #endregion

        #region SiteEvent

        /// <summary>
        /// Reads one SiteEvent row, or returns null when the reader is null or exhausted.
        /// </summary>
        public static SiteEvent SiteEvent(IDataReader reader)
        {
            SiteEvent result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new SiteEvent();
                PopulateSiteEvent(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Public so it can fill an existing object; RecordId comes from SiteEventId as a long, and
        /// only DateEnd accepts null among the dates.
        /// </summary>
        public static void PopulateSiteEvent(SiteEvent input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = (reader["SiteEventId"].ToLong());
            input.SiteId = reader["SiteID"].ToInt();
            input.WeekdayId = reader["WeekdayID"].ToInt();
            input.EventDate = reader["EventDate"].ToDateTime();
            input.DateStart = reader["DateStart"].ToDateTime();
            input.DateEnd = reader["DateEnd"].ToNDateTime();
            input.Description = Utilities.ToString(reader["Description"]);
            input.ExternalKeyId = reader["ExternalKeyId"].ToInt();
        }

        /// <summary>
        /// Fills the list with every remaining SiteEvent row.
        /// </summary>
        public static void FillSiteEventList(List<SiteEvent> list, IDataReader reader)
        {
            list.Clear();
            SiteEvent result;
            while ((result = SiteEvent(reader)) != null)
            {
                list.Add(result);
            }
        }

        #endregion

        #region Component

        /// <summary>
        /// Reads one Component row, or returns null at the end of the reader.
        /// </summary>
        public static Component Component(IDataReader reader)
        {
            Component result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new Component();
                PopulateComponent(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Sets the shared record fields, then ComponentId, kept equal to RecordId, and the name.
        /// </summary>
        public static void PopulateComponent(Component input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = (input.ComponentId = reader["ComponentId"].ToInt());
            input.Name = Utilities.ToString(reader["Name"]);
        }

        /// <summary>
        /// Fills the list with every remaining Component row.
        /// </summary>
        public static void FillComponentList(List<Component> list, IDataReader reader)
        {
            list.Clear();
            Component result;
            while ((result = Component(reader)) != null)
            {
                list.Add(result);
            }
        }

        #endregion

        #region RoleComponentPermission

        /// <summary>
        /// Reads one RoleComponentPermission row, or returns null at the end of the reader.
        /// </summary>
        public static RoleComponentPermission RoleComponentPermission(IDataReader reader)
        {
            RoleComponentPermission result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new RoleComponentPermission();
                PopulateRoleComponentPermission(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Links a role, identified by a Guid, to a component by id; WriteRight is nullable, and
        /// the role and component names are read from the same row.
        /// </summary>
        public static void PopulateRoleComponentPermission(RoleComponentPermission input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = (input.RoleComponentPermissionId = reader["RoleComponentPermissionId"].ToInt());
            input.RoleId = reader["RoleId"].ToGuid();
            input.ComponentId = reader["ComponentId"].ToInt();
            input.WriteRight = reader["WriteRight"].ToNBool();
            input.RoleName = Utilities.ToString(reader["RoleName"]);
            input.IsCustom = reader["IsCustom"].ToBool();
            input.ComponentName = Utilities.ToString(reader["ComponentName"]);
        }

        /// <summary>
        /// Fills the list with every remaining RoleComponentPermission row.
        /// </summary>
        public static void FillRoleComponentPermissionList(List<RoleComponentPermission> list, IDataReader reader)
        {
            list.Clear();
            RoleComponentPermission result;
            while ((result = RoleComponentPermission(reader)) != null)
            {
                list.Add(result);
            }
        }

        #endregion

        #region AspRole

        /// <summary>
        /// Reads one AspRole row, or returns null at the end of the reader.
        /// </summary>
        public static AspRole AspRole(IDataReader reader)
        {
            AspRole result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new AspRole();
                PopulateAspRole(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Keys the role by both ApplicationId and RoleId Guids; there is no PopulateRecord call
        /// and no RecordId.
        /// </summary>
        public static void PopulateAspRole(AspRole input, IDataReader reader)
        {
            input.ApplicationId = reader["ApplicationId"].ToGuid();
            input.RoleId = reader["RoleId"].ToGuid();
            input.RoleName = Utilities.ToString(reader["RoleName"]);
            input.LoweredRoleName = Utilities.ToString(reader["LoweredRoleName"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.IsCustom = reader["IsCustom"].ToBool();
            input.CanDelete = reader["CanDelete"].ToBool();
        }

        /// <summary>
        /// Fills the list with every remaining AspRole row.
        /// </summary>
        public static void FillAspRoleList(List<AspRole> list, IDataReader reader)
        {
            list.Clear();
            AspRole result;
            while ((result = AspRole(reader)) != null)
            {
                list.Add(result);
            }
        }

        #endregion

        #region AspUser

        /// <summary>
        /// Reads one AspUser row with the same null-reader and end-of-rows handling as the other
        /// single-row readers.
        /// </summary>
        public static AspUser AspUser(IDataReader reader)
        {
            AspUser result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new AspUser();
                PopulateAspUser(result, reader);
            }
            return result;
        }

        #endregion
    }
}
