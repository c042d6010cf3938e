/*
 * Maps rows from an IDataReader onto time-clock and reporting objects such as holidays, job roles,
 * pay levels, batch jobs, operating statements and archived rosters. Most types get a
 * Populate(input, reader) method that copies named columns from the row the reader is already on.
 * A reader-only creator calls Read() once and returns a new object, or null when the reader is
 * null or has no more rows. List fillers clear the list, then either loop on that creator until it
 * returns null or loop directly on reader.Read(). PopulateRecord fills the shared audit columns
 * for types that call it.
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
        /// Copies one row into a RuleDecision without calling PopulateRecord, so no audit columns
        /// or RecordId are read here; the reader must already be on a row.
        /// </summary>
        private static void PopulateRuleDecision(RuleDecision input, IDataReader reader)
        {
            // Each column is looked up by name, so a result set missing any of these columns fails
            // at the indexer rather than leaving the property at its default.
            input.RuleDecisionId = reader["RuleDecisionId"].ToInt();
            input.SiteId = reader["SiteId"].ToInt();
            input.PropertyCode = reader["PropertyCode"].ToString();
            input.DecisionTypeId = reader["DecisionTypeId"].ToInt();
            input.YieldLevelCode = reader["YieldLevelCode"].ToString();
            input.RateGroupCode = reader["RateGroupCode"].ToString();
            input.RateCode = reader["RateCode"].ToString();
            input.RoomTypeCode = reader["RoomTypeCode"].ToString();
            input.RateAvailTypeId = reader["RateAvailTypeId"].ToInt();
            input.Name = reader["Name"].ToString();
            input.DateStart = reader["DateStart"].ToDateTime();
            input.DateEnd =reader["DateEnd"].ToDateTime();
            // Param1, Param2 and DatePublished use the ToN converters, unlike DateStart, DateEnd
            // and the other columns.
            input.Param1 = reader["Param1"].ToNInt();
            input.Param2 = reader["Param2"].ToNInt();
            input.IsPublished = reader["IsPublished"].ToBool();
            input.DatePublished = reader["DatePublished"].ToNDateTime();
        }

        // Creates a new RuleDecision list and populates it from the supplied reader,
        public static void PopulateRuleDecisionList(List<RuleDecision> list, IDataReader reader)
        {
            // The caller's list is emptied first, so passing a list that already holds items
            // replaces them rather than appending.
            list.Clear();
            while (true)
            {
                // Each call reads the next row; with three rows the loop adds three items and the
                // fourth call ends it by returning null.
                RuleDecision c = PopulateRuleDecision(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }
            }
        }


        // Creates a new PublicHoliday and populates it from the supplied reader,
        public static PublicHoliday PopulatePublicHoliday(IDataReader reader)
        {
            // Stays null when the reader is null or Read() finds no further row, which is the end
            // signal the list fillers test for.
            PublicHoliday c = null;
            if (reader != null)
            {
                // Read() advances the reader, so a caller must not call Read() itself before this
                // method or one row would be skipped.
                if (reader.Read() == true)
                {
                    c = new PublicHoliday();
                    // Hands the now-current row to the two-argument overload, which does the
                    // column mapping.
                    PopulatePublicHoliday(c, reader);
                }
            }
            return c;
        }


        // Populates supplied PublicHoliday with values from a datareader.
        public static void PopulatePublicHoliday(PublicHoliday input, IDataReader reader)
        {
            // Audit columns come first through PopulateRecord, then the holiday columns overwrite
            // nothing it set.
            PopulateRecord(input, reader);
            // RecordId is taken from PublicHolidayID; no separate holiday id property is assigned.
            input.RecordId = reader["PublicHolidayID"].ToInt();                        input.OrganisationId = reader["OrganisationID"].ToInt();            input.DateOfPublicHoliday = reader["DateOfPublicHoliday"].ToDateTime();                        input.Name = reader["Name"].ToString();                        input.CountryId = reader["CountryId"].ToInt();
            // StartTime and EndTime are kept as the column's string form, not converted to times.
            input.StateId = reader["StateId"].ToInt();                        input.StartTime = reader["StartTime"].ToString();                        input.EndTime = reader["EndTime"].ToString();                    }        // Creates a new PublicHoliday list and populates it from the supplied reader,
        public static void PopulatePublicHolidayList(List<PublicHoliday> list, IDataReader reader)
        {
            // Emptied before filling; if the reader is null the creator returns null at once and
            // the list is left empty.
            list.Clear();
            while (true)
            {
                // Repeats until the creator returns null, which happens on a null reader or after
                // the last row.
                PublicHoliday c = PopulatePublicHoliday(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }

            }
        }


        // Creates a new EmployeeProductivity and populates it from the supplied reader,
        public static EmployeeProductivity PopulateEmployeeProductivity(IDataReader reader)
        {
            // Only this creator and the list filler can reach the private populate method below
            // from outside the class.
            EmployeeProductivity c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new EmployeeProductivity();
                    // Fills the new object from the row that Read() just moved to.
                    PopulateEmployeeProductivity(c, reader);
                }
            }
            return c;
        }


        // Populates supplied EmployeeProductivity with values from a datareader.
        private static void PopulateEmployeeProductivity(EmployeeProductivity input, IDataReader reader)
        {
            // Only EmployeeId and Productivity are read; no audit columns and no RecordId, since
            // PopulateRecord is not called.
            input.EmployeeId = reader["EmployeeId"].ToInt();                        input.Productivity = reader["Productivity"].ToDouble();        }

        // Creates a new EmployeeProductivity list and populates it from the supplied reader,
        public static void PopulateEmployeeProductivityList(List<EmployeeProductivity> list, IDataReader reader)
        {
            // Same clear-then-loop pattern as the other list fillers; a null reader leaves the
            // list empty.
            list.Clear();
            while (true)
            {
                // Each iteration consumes one row through the creator's own Read() call.
                EmployeeProductivity c = PopulateEmployeeProductivity(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }

            }
        }


        /// <summary>
        /// Unlike the creator-based fillers, this one calls reader.Read() directly, so the reader
        /// must not be null here.
        /// </summary>
        public static void PopulateKPITypeGroupList(List<KPITypeGroup> list, IDataReader reader)
        {
            list.Clear();

            // One KPITypeGroup per remaining row; an empty result set leaves the list empty after
            // the Clear.
            while (reader.Read())
            {
                KPITypeGroup c = new KPITypeGroup();
                PopulateKPITypeGroup(c, reader);
                list.Add(c);
            }
        }


        /// <summary>
        /// Reads the current row only and does not call PopulateRecord.
        /// </summary>
        public static void PopulateKPITypeGroup(KPITypeGroup input, IDataReader reader)
        {
            input.KPITypeGroupId = reader["KPITypeGroupId"].ToInt();
            input.Name = reader["Name"].ToString();
            // NameOld is filled from the same Name column, so both properties hold the same value
            // right after a load.
            input.NameOld = reader["Name"].ToString();
        }


        /// <summary>
        /// Calls reader.Read() directly, so a null reader is not tolerated here, unlike the
        /// creator-based fillers.
        /// </summary>
        public static void PopulateJobRoleList(List<JobRole> list, IDataReader reader)
        {
            list.Clear();

            while (reader.Read())
            {
                JobRole c = new JobRole();
                PopulateJobRole(c, reader);
                list.Add(c);
            }
        }

        public static void  PopulateJobRole(JobRole input, IDataReader reader)
        {
            // Audit columns are read first through PopulateRecord.
            PopulateRecord(input, reader);
            // The chained assignment gives RecordId and JobRoleId the same value, for example both
            // 5 when JobRoleId is 5.
            input.RecordId = (input.JobRoleId = reader["JobRoleId"].ToInt());
            input.Title= reader["Title"].ToString();
            input.Description = reader["Description"].ToString();
        }

        // Creates a jobRole from a data reader.
        // Returns null if the reader is empty.
        public static JobRole PopulateJobRole(IDataReader reader)
        {
            // Null is returned for a null reader or when no row remains.
            JobRole c = null;
            if (reader != null)
            {
                // Advances the reader by one row before mapping it.
                if (reader.Read() == true)
                {
                    c = new JobRole();
                    PopulateJobRole(c, reader);
                }
            }
            return c;
        }


        /// <summary>
        /// Loops on reader.Read() itself, so the reader must be non-null; rows are mapped in reader
        /// order.
        /// </summary>
        public static void PopulateEmployeeJobRoleList(List<EmployeeJobRole> list, IDataReader reader)
        {
            list.Clear();

            while (reader.Read())
            {
                EmployeeJobRole c = new EmployeeJobRole();
                PopulateEmployeeJobRole(c, reader);
                list.Add(c);
            }
        }


        /// <summary>
        /// Builds a flat employee-and-role view: no PopulateRecord call, and JobRole is stored as
        /// text rather than as a JobRole object.
        /// </summary>
        public static void PopulateEmployeeJobRole(EmployeeJobRole input, IDataReader reader)
        {
            // The column name here is EmployeeID, with a capital D.
            input.EmployeeId = reader["EmployeeID"].ToInt();
            input.FirstName = reader["FirstName"].ToString();
            input.LastName = reader["LastName"].ToString();
            input.JobRole = reader["JobRole"].ToString();            
        }

        /// <summary>
        /// Returns null when the reader is null or exhausted; otherwise maps exactly one row.
        /// </summary>
        public static EmployeeJobRole PopulateEmployeeJobRole(IDataReader reader)
        {
            EmployeeJobRole c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new EmployeeJobRole();
                    PopulateEmployeeJobRole(c, reader);
                }
            }
            return c;
        }


        /// <summary>
        /// Populates the site competitor average rate.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="reader">The reader.</param>
        public static void PopulateSiteCompetitorAverageRateList(List<SiteCompetitorAverageRate> list, IDataReader reader)
        {
            // The list is cleared first and one item is added per row; the reader must not be
            // null.
            list.Clear();

            while (reader.Read())
            {
                SiteCompetitorAverageRate c = new SiteCompetitorAverageRate();
                PopulateSiteCompetitorAverageRate(c, reader);
                list.Add(c);
            }
        }


        /// <summary>
        /// Populates the site competitor average rate.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="reader">The reader.</param>
        public static void PopulateSiteCompetitorAverageRate(SiteCompetitorAverageRate input, IDataReader reader)
        {
            // Audit columns first, then the rate fields of the current row.
            PopulateRecord(input, reader);
            // RecordId and SiteCompetitorAverageRateId receive the same integer from one column
            // read.
            input.RecordId = (input.SiteCompetitorAverageRateId = reader["SiteCompetitorAverageRateId"].ToInt());
            input.SiteId = reader["SiteId"].ToInt();
            input.SourceId = reader["SourceId"].ToInt();
            input.SourceName = reader["SourceName"].ToString();
            input.CurrencyCode = reader["CurrencyCode"].ToString();
            // IsMain is read through ToBool like the other flag columns in this class.
            input.IsMain = reader["IsMain"].ToBool();
            // The value from ToDateTime is passed once more through Convert.ToDateTime before
            // being stored.
            input.Date =Convert.ToDateTime(reader["Date"].ToDateTime());
            input.AverageRate = reader["AverageRate"].ToDecimal();
            // AverageRate goes through ToDecimal while AverageRateMiddle goes through ToNDecimal.
            input.AverageRateMiddle = reader["AverageRateMiddle"].ToNDecimal();            
        }



        // Creates a siteCompetitorAverageRate from a data reader.
        // Returns null if the reader is empty.
        public static SiteCompetitorAverageRate PopulateSiteCompetitorAverageRate(IDataReader reader)
        {
            // Null signals an absent reader or no remaining row to callers.
            SiteCompetitorAverageRate c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new SiteCompetitorAverageRate();
                    PopulateSiteCompetitorAverageRate(c, reader);
                }
            }
            return c;
        }

        
        //This method populates the PerformersSales list
        public static void PopulatePerformersSalesList(List<PerformersSales> list, IDataReader reader)
        {
            // Calls Read() directly, so the reader must not be null; the list ends up with one
            // entry per row.
            list.Clear();
            
            while (reader.Read())
            {
                PerformersSales c = new PerformersSales();
                PopulatePerformersSales(c, reader);
                list.Add(c);
            }
        }

        //This method populates the PerformersSales
        public static void PopulatePerformersSales(PerformersSales input, IDataReader reader)
        {
            // No PopulateRecord call, so this type gets no audit columns or RecordId from here.
            input.SiteId = reader["SiteId"].ToInt();
            input.Name = reader["Name"].ToString();
            // Date, BookTime and BookDate are three separate columns, each read through
            // ToDateTime.
            input.Date = reader["Date"].ToDateTime();
            input.BookTime = reader["BookTime"].ToDateTime();
            input.BookDate = reader["BookDate"].ToDateTime();
            input.Rmnt = reader["Rmnt"].ToInt();
            input.AccomRevenue = reader["AccomRevenue"].ToDecimal();
            input.Rate = reader["Rate"].ToDecimal();
            input.IsAgent = reader["IsAgent"].ToBool();
        }

        // Creates a performersales from a data reader.
        // Returns null if the reader is empty.
        public static PerformersSales PopulatePerformersSales(IDataReader reader)
        {
            // Mirrors the other single-row creators: null for a null or exhausted reader.
            PerformersSales c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new PerformersSales();
                    PopulatePerformersSales(c, reader);
                }
            }
            return c;
        }


        /// <summary>
        /// Loops directly on reader.Read(); each row becomes a BatchJob through PopulateBatchJob.
        /// </summary>
        public static void PopulateBatchJobList(List<BatchJob> list, IDataReader reader)
        {
            list.Clear();

            while (reader.Read())
            {
                BatchJob c = new BatchJob();
                PopulateBatchJob(c, reader);
                list.Add(c);
            }
        }


        // Creates a batchJob from a data reader.
        // Returns null if the reader is empty.
        public static BatchJob BatchJob(IDataReader reader)
        {
            BatchJob c = null;
            if (reader != null)
            {
                // When Read() returns false the method returns null without touching the reader
                // further.
                if (reader.Read() == true)
                {
                    c = new BatchJob();
                    PopulateBatchJob(c, reader);
                }
            }
            return c;
        }


        // Populates supplied batch job with values from a datareader.
        public static void PopulateBatchJob(BatchJob input, IDataReader reader)
        {
            // Audit columns first, through PopulateRecord.
            PopulateRecord(input, reader);
            // RecordId and BatchJobId get the same value from the BatchJobID column.
            input.RecordId = (input.BatchJobId = reader["BatchJobID"].ToInt());
            input.BatchJobStatusID = reader["BatchJobStatusID"].ToInt();
            input.StartTime = reader["StartTime"].ToDateTime();
            // EndTime uses ToNDateTime, whereas StartTime uses ToDateTime.
            input.EndTime = reader["EndTime"].ToNDateTime();
            input.JobName = reader["JobName"].ToString();
            input.Params = reader["Params"].ToString();
            input.Status = reader["Status"].ToString();
            input.Message = reader["Message"].ToString();

        }



        // Creates a DepartmentBusinessArea from a data reader.
        // Returns null if the reader is empty.
        public static DepartmentBusinessArea DepartmentBusinessArea(IDataReader reader)
        {
            // Named after the type it builds; returns null when the reader is null or has no more
            // rows, which ends FillDepartmentBusinessAreaList.
            DepartmentBusinessArea c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new DepartmentBusinessArea();
                    PopulateDepartmentBusinessArea(c, reader);
                }
            }
            return c;
        }


        // Populates supplied DepartmentBusinessArea with values from a datareader.
        public static void PopulateDepartmentBusinessArea(DepartmentBusinessArea input, IDataReader reader)
        {
            // Audit columns first, then the id and name.
            PopulateRecord(input, reader);

            // One read feeds both RecordId and DepartmentBusinessAreaId.
            input.RecordId = (input.DepartmentBusinessAreaId = reader["DepartmentBusinessAreaID"].ToInt());
            input.Name = reader["Name"].ToString();

        }


        // Creates a new DepartmentBusinessArea list and populates it from the supplied reader,
        public static void FillDepartmentBusinessAreaList(List<DepartmentBusinessArea> list, IDataReader reader)
        {
            // Clearing first means a null reader yields an empty list rather than leftover items.
            list.Clear();
            while (true)
            {
                // Each call advances the reader; the loop returns on the first null.
                DepartmentBusinessArea c = DepartmentBusinessArea(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }

            }
        }


        // Creates a new OvertimeNotification and populates it from the supplied reader,
        public static OvertimeNotification PopulateOvertimeNotification(IDataReader reader)
        {
            // Returns null for a null or exhausted reader; otherwise one populated notification.
            OvertimeNotification c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new OvertimeNotification();
                    PopulateOvertimeNotification(c, reader);
                }
            }
            return c;
        }


        // Populates supplied OvertimeNotification with values from a datareader.
        public static void PopulateOvertimeNotification(OvertimeNotification input, IDataReader reader)
        {
            // Only SiteID, EmployeeName and CentreName are mapped; no PopulateRecord call and no
            // RecordId.
            input.SiteId = reader["SiteID"].ToInt();            input.EmployeeName = reader["EmployeeName"].ToString();            input.CentreName = reader["CentreName"].ToString();        }
        // Creates a new OvertimeNotification list and populates it from the supplied reader,
        public static void FillOvertimeNotificationList(List<OvertimeNotification> list, IDataReader reader)
        {
            // The list is cleared and then refilled until the creator signals the end with null.
            list.Clear();
            while (true)
            {
                // One row per iteration; two rows produce two items, and the third call returns
                // null and exits.
                OvertimeNotification c = PopulateOvertimeNotification(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }

            }
        }


        //This method populates the Transaction List
        public static void PopulateTransactionTypesList(List<TransactionTypes> list, IDataReader reader)
        {
            // Loops on reader.Read() directly, so a null reader is not handled here.
            list.Clear();
            
            while (reader.Read())
            {
                TransactionTypes c = new TransactionTypes();
                PopulateTransactionTypes(c, reader);
                list.Add(c);
            }
        }


        //This method populates the Transaction
        public static void PopulateTransactionTypes(TransactionTypes input, IDataReader reader)
        {
            // Audit columns first, then the type id and name.
            PopulateRecord(input, reader);
            // RecordId and TransactionTypeId are set to the same integer.
            input.RecordId = (input.TransactionTypeId = reader["TransactionTypeId"].ToInt());
            input.Name = reader["Name"].ToString();
        }


        // Creates a transactiontypes from a data reader.
        // Returns null if the reader is empty.
        public static TransactionTypes PopulateTransactionTypes(IDataReader reader)
        {
            // Null return covers both a null reader and a reader with no further rows.
            TransactionTypes c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new TransactionTypes();
                    PopulateTransactionTypes(c, reader);
                }
            }
            return c;
        }


        // Creates a new CentreKPIDoWTarget and populates it from the supplied reader,
        public static CentreKPIDoWTarget CentreKPIDoWTarget(IDataReader reader)
        {
            // Named after the type; the null return is what ends FillCentreKPIDoWTargetList.
            CentreKPIDoWTarget c = null;

            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new CentreKPIDoWTarget();
                    PopulateCentreKPIDoWTarget(c, reader);
                }
            }
            return c;
        }

        // Populates supplied CentreKPIDoWTarget with values from a datareader.
        public static void PopulateCentreKPIDoWTarget(CentreKPIDoWTarget input, IDataReader reader)
        {
            // Audit columns first, before the id handling below.
            PopulateRecord(input, reader);

            // Unlike most types here, RecordId is read with the ToN converter rather than ToInt.
            input.RecordId = reader["CentreKPIDoWTargetID"].ToNInt();
            // A null RecordId makes this comparison false, as does 0 or less; in those cases
            // CentreKPIDoWTargetId is not assigned and keeps its prior value.
            if (input.RecordId > 0)
            {
                // For example, a CentreKPIDoWTargetID of 17 sets both RecordId and
                // CentreKPIDoWTargetId to 17.
                input.CentreKPIDoWTargetId = Convert.ToInt32(input.RecordId.Value);
            }            
            input.SiteId = reader["SiteID"].ToInt();
            input.CentreId = reader["CentreID"].ToInt();
            // KpiDataTypeId is read as a byte; WeekDayId and WeekDay come from two columns,
            // WeekDayId and Weekday; GuestRatio, ExternalWalkins and CaptureRate use the ToN
            // converters.
            input.KpiDataTypeId = reader["KPIDataTypeID"].ToByte();                        input.WeekDayId = reader["WeekDayId"].ToInt();            input.WeekDay = reader["Weekday"].ToString();                        input.GuestRatio = reader["GuestRatio"].ToNDecimal();                        input.ExternalWalkins = reader["ExternalWalkins"].ToNInt();                        input.CaptureRate = reader["CaptureRate"].ToNDecimal();
        }


        // Creates a new List<CentreKPIDoWTarget> list and populates it from the supplied reader,
        public static void FillCentreKPIDoWTargetList(List<CentreKPIDoWTarget> list, IDataReader reader)
        {
            // Cleared first, then filled until the creator returns null.
            list.Clear();
            while (true)
            {
                // Each call reads one row through the creator's own Read().
                CentreKPIDoWTarget c = CentreKPIDoWTarget(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }
            }
        }

        // Creates a new OperatingStatement and populates it from the supplied reader,
        public static OperatingStatement OperatingStatement(IDataReader reader)
        {
            // Returns null for a null or exhausted reader; the name matches the type it builds.
            OperatingStatement c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new OperatingStatement();
                    // PopulateOperatingStatement does not call PopulateRecord. It maps the
                    // department, centre and sub-centre levels with their order and id columns
                    // through ToNInt. It maps their names and AccountCode as strings. Column1 to
                    // Column13 and Column1_2 to Column13_2 are each read with ToDecimal.
                    PopulateOperatingStatement(c, reader);
                }
            }
            return c;
        }

        // Populates supplied OperatingStatement with values from a datareader.
        public static void PopulateOperatingStatement(OperatingStatement input, IDataReader reader)
        {            input.DepartmentOrder = reader["DepartmentOrder"].ToNInt();            input.DepartmentType = reader["DepartmentType"].ToString();            input.DepartmentGroupId = reader["DepartmentGroupId"].ToNInt();            input.DepartmentId = reader["DepartmentId"].ToNInt();            input.Department = reader["Department"].ToString();            input.DepartmentCentreOrder = reader["DepartmentCentreOrder"].ToNInt();            input.DepartmentCentreId = reader["DepartmentCentreId"].ToNInt();            input.DepartmentCentre = reader["DepartmentCentre"].ToString();            input.CentreTypeOrder = reader["CentreTypeOrder"].ToNInt();            input.CentreType = reader["CentreType"].ToString();            input.CentreTypeGroupId = reader["CentreTypeGroupId"].ToNInt();            input.CentreOrder = reader["CentreOrder"].ToNInt();            input.CentreId = reader["CentreId"].ToNInt();            input.Centre = reader["Centre"].ToString();            input.SubCentreOrder = reader["SubCentreOrder"].ToNInt();            input.SubCentreId = reader["SubCentreId"].ToNInt();            input.SubCentre = reader["SubCentre"].ToString();            input.AccountCode = reader["AccountCode"].ToString();            input.Column1 = reader["Column1"].ToDecimal();            input.Column2 = reader["Column2"].ToDecimal();            input.Column3 = reader["Column3"].ToDecimal();            input.Column4 = reader["Column4"].ToDecimal();            input.Column5 = reader["Column5"].ToDecimal();            input.Column6 = reader["Column6"].ToDecimal();            input.Column7 = reader["Column7"].ToDecimal();            input.Column8 = reader["Column8"].ToDecimal();            input.Column9 = reader["Column9"].ToDecimal();            input.Column10 = reader["Column10"].ToDecimal();            input.Column11 = reader["Column11"].ToDecimal();            input.Column12 = reader["Column12"].ToDecimal();            input.Column13 = reader["Column13"].ToDecimal();            input.Column1_2 = reader["Column1_2"].ToDecimal();            input.Column2_2 = reader["Column2_2"].ToDecimal();            input.Column3_2 = reader["Column3_2"].ToDecimal();            input.Column4_2 = reader["Column4_2"].ToDecimal();            input.Column5_2 = reader["Column5_2"].ToDecimal();            input.Column6_2 = reader["Column6_2"].ToDecimal();            input.Column7_2 = reader["Column7_2"].ToDecimal();            input.Column8_2 = reader["Column8_2"].ToDecimal();            input.Column9_2 = reader["Column9_2"].ToDecimal();            input.Column10_2 = reader["Column10_2"].ToDecimal();            input.Column11_2 = reader["Column11_2"].ToDecimal();            input.Column12_2 = reader["Column12_2"].ToDecimal();            input.Column13_2 = reader["Column13_2"].ToDecimal();        }

        // Creates a new List<OperatingStatement> list and populates it from the supplied reader,
        public static void FillOperatingStatementList(List<OperatingStatement> list, IDataReader reader)
        {
            // The list is cleared first, so a null reader leaves it empty.
            list.Clear();
            while (true)
            {
                // Advances one row per iteration until the creator returns null.
                OperatingStatement c = OperatingStatement(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }
            }
        }


        //This method populates the pay level list
        public static void PopulatePayLevelsList(List<PayLevel> list, IDataReader reader)
        {
            // Calls reader.Read() directly, so the reader must not be null.
            list.Clear();
            
            while (reader.Read())
            {
                PayLevel c = new PayLevel();
                PopulatePayLevel(c, reader);
                list.Add(c);
            }
        }


        //This method populates the pay levels
        public static void PopulatePayLevel(PayLevel input, IDataReader reader)
        {
            // Audit columns first, through PopulateRecord.
            PopulateRecord(input, reader);
            // RecordId and PayLevelID share one read of the PayLevelID column.
            input.RecordId = (input.PayLevelID = reader["PayLevelID"].ToInt());
            input.OrganisationId = reader["OrganisationId"].ToInt();
            input.Name = reader["Name"].ToString();
            input.Payrate = reader["Payrate"].ToDecimal();
            input.DisplayIndex = reader["DisplayIndex"].ToInt();
            input.IsLegacy = reader["IsLegacy"].ToBool();
            // AwardId is read only when the result set carries that column, so the same method
            // serves queries with or without it; otherwise AwardId is left untouched.
            if (reader.ColumnExists("AwardId"))
            {
                input.AwardId = reader["AwardId"].ToNInt();
            }           
        }



        // Creates a payLevel from a data reader.
        // Returns null if the reader is empty.
        public static PayLevel PopulatePayLevel(IDataReader reader)
        {
            // Null for a null reader or when no row remains; otherwise one PayLevel from the next
            // row.
            PayLevel c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new PayLevel();
                    PopulatePayLevel(c, reader);
                }
            }
            return c;
        }

        //This method populates the tag version List
        public static void PopulateTagVersionsList(List<TagVersion> list, IDataReader reader)
        {
            // Loops directly on reader.Read(); the reader must not be null.
            list.Clear();

            while (reader.Read())
            {
                TagVersion c = new TagVersion();
                PopulateTagVersion(c, reader);
                list.Add(c);
            }
        }


        //This method populates the TagVersion
        public static void PopulateTagVersion(TagVersion input, IDataReader reader)
        {
            // No PopulateRecord call; TagVersion keeps its own DateCreated and CreatedBy, read
            // below.
            input.TagVersionID = reader["TagVersionID"].ToInt();
            input.TagName = reader["TagName"].ToString();
            input.Version = reader["Version"].ToString();
            // The value from ToDateTime is passed once more through Convert.ToDateTime before
            // being stored.
            input.DateCreated = Convert.ToDateTime(reader["DateCreated"].ToDateTime());
            input.CreatedBy = reader["CreatedBy"].ToString();
        }


        // Creates a TagVersion from a data reader.
        // Returns null if the reader is empty.
        public static TagVersion PopulateTagVersion(IDataReader reader)
        {
            // Returns null when the reader is null or has no more rows.
            TagVersion c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new TagVersion();
                    PopulateTagVersion(c, reader);
                }
            }
            return c;
        }


        // Populates the Record data using the supplied reader.
        public static void PopulateRecord(Record record, IDataReader reader)
        {
            // Concurrency is read only when the column is present, so result sets without it still
            // load; it is left unset otherwise.
            if (reader.ColumnExists("Concurrency"))
            {
                record.Concurrency = reader["Concurrency"].ToByteArray();
            }
            // DateCreated and DateUpdated use ToNDateTime. Unlike Concurrency, these four columns
            // are read unconditionally, and the name indexer throws IndexOutOfRangeException if
            // one is absent.
            record.DateCreated = reader["DateCreated"].ToNDateTime();
            record.DateUpdated = reader["DateUpdated"].ToNDateTime();
            // CreatedBy and UpdatedBy are stored in their string form.
            record.CreatedBy = reader["CreatedBy"].ToString();
            record.UpdatedBy = reader["UpdatedBy"].ToString();
        }



        // Creates a accounttype from a data reader.
        // Returns null if the reader is empty.
        public static AccountType AccountType(IDataReader reader)
        {
            // The method is named after the type it returns and advances the reader one row per
            // call.
            AccountType c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new AccountType();
                    PopulateAccountType(c, reader);
                }
            }
            return c;
        }


        // Populates supplied accounttype with values from a datareader.
        public static void PopulateAccountType(AccountType input, IDataReader reader)
        {
            // Audit columns first, then the id and type text.
            PopulateRecord(input, reader);

            // Only RecordId receives the AccountTypeID value; no separate id property is set.
            input.RecordId = reader["AccountTypeID"].ToInt();
            input.Type = reader["Type"].ToString();
        }


        // Creates a new AccountType list and populates it from the supplied reader,
        public static void FillAccountTypeList(List<AccountType> list, IDataReader reader)
        {
            // Clears the list, then adds accounts until the creator returns null.
            list.Clear();
            while (true)
            {
                // Each call consumes one row; an empty reader ends the loop on the first call.
                AccountType c = AccountType(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }
            }
        }


        // Populates supplied ArchivedRoster with values from a datareader.
        public static void PopulateArchivedRoster(ArchivedRoster input, IDataReader reader)
        {
            // Audit columns first, through PopulateRecord.
            PopulateRecord(input, reader);

            // RecordId comes from ArchivedRosterID; RosterId keeps the link to the roster row.
            input.RecordId = reader["ArchivedRosterID"].ToInt();
            input.RosterId = reader["RosterID"].ToInt();
            input.EmployeeId = reader["EmployeeID"].ToInt();
            input.CentreId = reader["CentreID"].ToInt();
            input.WeekDayId = reader["WeekDayID"].ToInt();
            // HourlyRate and Loading are read as doubles, not decimals.
            input.HourlyRate = reader["HourlyRate"].ToDouble();
            input.EmployeeTypeId = reader["EmployeeTypeID"].ToInt();
            input.DateWeekEnding = reader["DateWeekEnding"].ToDateTime();
            input.Loading = reader["Loading"].ToDouble();
        }


        // Creates a archivedroster from a data reader.
        // Returns null if the reader is empty.
        public static ArchivedRoster ArchivedRoster(IDataReader reader)
        {
            // Returns null for a null or exhausted reader; this is the end signal for
            // FillArchivedRosterList.
            ArchivedRoster c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new ArchivedRoster();
                    PopulateArchivedRoster(c, reader);
                }
            }
            return c;
        }


        // Creates a new ArchivedRoster list and populates it from the supplied reader,
        public static void FillArchivedRosterList(List<ArchivedRoster> list, IDataReader reader)
        {
            // The list is emptied before rows are added.
            list.Clear();
            while (true)
            {
                // One row per call, until null ends the loop.
                ArchivedRoster c = ArchivedRoster(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }

            }
        }


        // Populates supplied ArchivedRosterShift with values from a datareader.
        public static void PopulateArchivedRosterShift(ArchivedRosterShift input, IDataReader reader)
        {
            // Audit columns first, through PopulateRecord.
            PopulateRecord(input, reader);

            // RecordId, RosterShiftId, RosterShiftStatusId and ShiftNumber go through ToInt, while
            // ArchivedRosterId and RosterId go through ToLong.
            input.RecordId = reader["ArchivedRosterShiftID"].ToInt();
            input.ArchivedRosterId = reader["ArchivedRosterId"].ToLong();
            input.RosterShiftId = reader["RosterShiftID"].ToInt();
            input.RosterId = reader["RosterID"].ToLong();
            input.RosterShiftStatusId = reader["RosterShiftStatusID"].ToInt();
            input.ShiftNumber = reader["ShiftNumber"].ToInt();
            // DateShiftStarts and DateShiftEnds both use ToDateTime.
            input.DateShiftStarts = reader["DateShiftStarts"].ToDateTime();
            input.DateShiftEnds = reader["DateShiftEnds"].ToDateTime();
            // Loading is read as a double, as on ArchivedRoster.
            input.Loading = reader["Loading"].ToDouble();
        }


        // Creates a archivedrostershift from a data reader.
        // Returns null if the reader is empty.
        public static ArchivedRosterShift ArchivedRosterShift(IDataReader reader)
        {
            // Returns null when the reader is null or when no row remains.
            ArchivedRosterShift c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new ArchivedRosterShift();
                    PopulateArchivedRosterShift(c, reader);
                }
            }
            return c;
        }


        // Creates a new ArchivedRosterShift list and populates it from the supplied reader,
        public static void FillArchivedRosterShiftList(List<ArchivedRosterShift> list, IDataReader reader)
        {
            // The list is cleared first; a null reader leaves it empty.
            list.Clear();
            while (true)
            {
                // Advances one row per call and stops at the first null.
                ArchivedRosterShift c = ArchivedRosterShift(reader);
                if (c == null)
                {
                    return;
                }
                else
                {
                    list.Add(c);
                }

            }
        }
        // Creates a archivedtimecard from a data reader.
        // Returns null if the reader is empty.
        public static ArchivedTimeCard ArchivedTimeCard(IDataReader reader)
        {
            // Mirrors the other single-row creators: Read() is called once here, and null comes
            // back for a null or exhausted reader.
            ArchivedTimeCard c = null;
            if (reader != null)
            {
                if (reader.Read() == true)
                {
                    c = new ArchivedTimeCard();
                    // The row Read() just moved to is handed to PopulateArchivedTimeCard for the
                    // column mapping.
                    PopulateArchivedTimeCard(c, reader);
                }
            }
            return c;
        }
    }
}
