/*
 * Turns rows of an IDataReader into record objects: productivity locks, invoices and invoice
 * details, site customers, budgets, centre and sub-centre KPIs, employees, HR report items,
 * metadata types and groups, overtime rules and loadings, award overtime links, states and
 * employee bonuses. Each type follows the same chain: a list filler clears the caller's list and
 * calls a single-row reader again and again, and that reader moves the cursor with Read and hands
 * the current row to a populate method, which copies named columns through Utilities converters.
 * The reader's cursor is the only shared state, and the populate methods shown here never call
 * Read, so each one works on the row that was just read. A list filler reads the current result
 * set to its end.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        public static void PopulateProductivityLock(ProductivityLock input, IDataReader reader)
        {
            // PopulateRecord runs before the type-specific columns, so if it sets any field that
            // is also assigned below, the assignment here wins.
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToLong(reader["ProductivityLockID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.CustomerId = Utilities.ToInt(reader["CustomerID"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.IsLocked = Utilities.ToBool(reader["IsLocked"]);
            input.DateCreated = Utilities.ToNDateTime(reader["DateCreated"]);
            input.DateUpdated = Utilities.ToNDateTime(reader["DateUpdated"]);
            input.CreatedBy = Utilities.ToString(reader["CreatedBy"]);
            input.UpdatedBy = Utilities.ToString(reader["UpdatedBy"]);
        }

        /// <summary>
        /// InvoiceID is converted with ToLong here and with ToInt in PopulateInvoiceDetail, so the
        /// same key appears as a long RecordId on the invoice and as an int InvoiceId on each of
        /// its details.
        /// </summary>
        public static void PopulateInvoice(Invoice input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToLong(reader["InvoiceID"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.CustomerId = Utilities.ToInt(reader["CustomerID"]);
            input.DateOfInvoice = Utilities.ToDateTime(reader["DateOfInvoice"]);
            input.DateOfExport = Utilities.ToDateTime(reader["DateOfExport"]);
            input.IsCredited = Utilities.ToBool(reader["IsCredited"]);
            input.IsPrinted = Utilities.ToBool(reader["IsPrinted"]);
        }

        public static void PopulateInvoiceDetail(InvoiceDetail input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToLong(reader["InvoiceDetailID"]);
            input.InvoiceId = Utilities.ToInt(reader["InvoiceID"]);
            input.ServiceId = Utilities.ToInt(reader["ServiceID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.Quantity = Utilities.ToInt(reader["Quantity"]);
            input.Rate = Utilities.ToDecimal(reader["Rate"]);
        }
        
        /// <summary>
        /// Reads at most one row. It returns null when the reader is null or Read reports no
        /// further row; otherwise it returns a new InvoiceDetail for the row Read just moved to.
        /// Each call moves the cursor forward, so two calls give consecutive rows, not the same row
        /// twice. Every single-row reader below has this same shape.
        /// </summary>
        public static InvoiceDetail InvoiceDetail(IDataReader reader)
        {
            InvoiceDetail item = null;
            if (reader != null && reader.Read())
            {
                item = new InvoiceDetail();
                PopulateInvoiceDetail(item, reader);
            }
            return item;
        }

        /// <summary>
        /// Returns null both for a null reader and for one with no rows left, so a caller cannot
        /// tell these two cases apart from the result.
        /// </summary>
        public static Invoice Invoice(IDataReader reader)
        {
            Invoice item = null;

            if (reader != null && reader.Read())
            {
                item = new Invoice();
                PopulateInvoice(item, reader);
            }
            
            return item;
        }

        public static Productivity Productivity(IDataReader reader)
        {
            Productivity item = null;

            if (reader != null && reader.Read())
            {
                item = new Productivity();
                PopulateProductivity(item, reader);
            }

            return item;
        }

        public static ProductivityLock ProductivityLock(IDataReader reader)
        {
            ProductivityLock item = null;

            if (reader != null && reader.Read())
            {
                item = new ProductivityLock();
                PopulateProductivityLock(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Clears the list first, so its old contents are gone even when the reader is null or
        /// empty. It then appends one item per remaining row, in reader order, until InvoiceDetail
        /// returns null. Example: a reader positioned before three rows leaves exactly three items
        /// in the list and leaves the reader with no rows left.
        /// </summary>
        public static void FillInvoiceDetailList(List<InvoiceDetail> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                InvoiceDetail item = InvoiceDetail(reader);
                // Null is the only stop signal, and it covers both a null reader and the end of
                // the rows.
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Same drain-until-null loop as FillInvoiceDetailList, using Invoice as the row reader.
        /// </summary>
        public static void FillInvoiceList(List<Invoice> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                Invoice item = Invoice(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Drains the reader through Productivity, one item per row, after discarding what the list
        /// held.
        /// </summary>
        public static void FillProductivityList(List<Productivity> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                Productivity item = Productivity(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static void FillProductivityLockList(List<ProductivityLock> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                ProductivityLock item = ProductivityLock(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        /// <summary>
        /// This private overload shares its name with the public row reader below; C# chooses
        /// between them by their argument lists. RecordId is converted with ToInt here, while
        /// several other types in this file use ToLong.
        /// </summary>
        private static void PopulateSiteCustomer(SiteCustomer input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToInt(reader["SiteCustomerId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.CustomerId = Utilities.ToInt(reader["CustomerId"]);
        }
        
        /// <summary>
        /// Despite the Populate prefix, this overload moves the reader forward and can return null,
        /// unlike the void Populate methods that only fill an existing object.
        /// </summary>
        public static SiteCustomer PopulateSiteCustomer(IDataReader reader)
        {
            SiteCustomer item = null;
            if (reader != null && reader.Read())
            {
                item = new SiteCustomer();
                PopulateSiteCustomer(item, reader);
            }
            return item;
        }
        
        /// <summary>
        /// Despite its name, this is a list filler: it clears the list and keeps calling
        /// PopulateSiteCustomer(reader) until that returns null.
        /// </summary>
        public static void PopulateSiteCustomerList(List<SiteCustomer> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                SiteCustomer item = PopulateSiteCustomer(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Returns null for a null or exhausted reader. Otherwise it fills a new Budget through the
        /// two-argument overload, chosen by its parameters.
        /// </summary>
        public static Budget PopulateBudget(IDataReader reader)
        {
            Budget item = null;

            if (reader != null && reader.Read())
            {
                item = new Budget();
                PopulateBudget(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Clears the list and appends one Budget for each remaining row.
        /// </summary>
        public static void PopulateBudgetList(List<Budget> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                Budget item = PopulateBudget(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Calls the private two-argument overload defined below; in C#, the order in which the
        /// methods appear in the class does not affect the call.
        /// </summary>
        public static CentreKPI PopulateCentreKPI(IDataReader reader)
        {
            CentreKPI item = null;

            if (reader != null && reader.Read())
            {
                item = new CentreKPI();
                PopulateCentreKPI(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Maps one KPI row. BudgetId, BudgetVersion, OnCost, KpiLevelId and KpiSiteId go through
        /// the N-prefixed converters, while the other numeric columns use the plain ones.
        /// </summary>
        private static void PopulateCentreKPI(CentreKPI input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToLong(reader["CentreKPIID"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.KPIDataTypeId = Utilities.ToByte(reader["KPIDataTypeID"]);
            input.BudgetId = Utilities.ToNInt(reader["BudgetId"]);
            input.BudgetVersion = Utilities.ToNByte(reader["BudgetVersion"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.KPI = Utilities.ToString(reader["KPI"]);
            input.Percentage = Utilities.ToDecimal(reader["Percentage"]);
            input.CoverCost = Utilities.ToDecimal(reader["CoverCost"]);
            input.DailyCost = Utilities.ToDecimal(reader["DailyCost"]);
            input.EstimatedSpend = Utilities.ToDecimal(reader["EstimatedSpend"]);
            input.KPITypeId = Utilities.ToInt(reader["KPITypeID"]);
            input.OnCost = Utilities.ToNDecimal(reader["OnCost"]);
            // The int from KpiLevel is cast straight to Enums.SiteStructureLevel. A C# enum cast
            // accepts any int, so a value that matches no named member is stored as it is rather
            // than rejected.
            input.KpiLevel = (Enums.SiteStructureLevel)Utilities.ToInt(reader["KpiLevel"]);
            input.KpiLevelId = Utilities.ToNInt(reader["KpiLevelID"]);
            input.KpiSiteId = Utilities.ToNInt(reader["KpiSiteID"]);
            input.IsKeyRatio = Utilities.ToBool(reader["IsKeyRatio"]);
            input.IsKeyImprovementRatio = Utilities.ToBool(reader["IsKeyImprovementRatio"]);
            input.TimeOfDay = Utilities.ToInt(reader["TimeOfDay"]);
        }

        /// <summary>
        /// Each CentreKPI in the list comes from its own row, in reader order.
        /// </summary>
        public static void PopulateCentreKPIList(List<CentreKPI> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                CentreKPI item = PopulateCentreKPI(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static SubCentreKPI PopulateSubCentreKPI(IDataReader reader)
        {
            SubCentreKPI item = null;

            if (reader != null && reader.Read())
            {
                item = new SubCentreKPI();
                PopulateSubCentreKPI(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Mirrors PopulateCentreKPI column for column, except that it keys on SubCentreKPIID and
        /// SubCentreID, converts the key with ToInt rather than ToLong, and reads no OnCost column.
        /// </summary>
        private static void PopulateSubCentreKPI(SubCentreKPI input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToInt(reader["SubCentreKPIID"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.KPIDataTypeId = Utilities.ToByte(reader["KPIDataTypeID"]);
            input.BudgetId = Utilities.ToNInt(reader["BudgetId"]);
            input.BudgetVersion = Utilities.ToNByte(reader["BudgetVersion"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.KPI = Utilities.ToString(reader["KPI"]);
            input.Percentage = Utilities.ToDecimal(reader["Percentage"]);
            input.CoverCost = Utilities.ToDecimal(reader["CoverCost"]);
            input.DailyCost = Utilities.ToDecimal(reader["DailyCost"]);
            input.EstimatedSpend = Utilities.ToDecimal(reader["EstimatedSpend"]);
            input.KPITypeId = Utilities.ToInt(reader["KPITypeID"]);
            input.KpiLevel = (Enums.SiteStructureLevel)Utilities.ToInt(reader["KpiLevel"]);
            input.KpiLevelId = Utilities.ToNInt(reader["KpiLevelID"]);
            input.KpiSiteId = Utilities.ToNInt(reader["KpiSiteID"]);
            input.IsKeyRatio = Utilities.ToBool(reader["IsKeyRatio"]);
            input.IsKeyImprovementRatio = Utilities.ToBool(reader["IsKeyImprovementRatio"]);
            input.TimeOfDay = Utilities.ToInt(reader["TimeOfDay"]);
        }

        /// <summary>
        /// Drains the reader into SubCentreKPI items after clearing the list.
        /// </summary>
        public static void PopulateSubCentreKPIList(List<SubCentreKPI> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                SubCentreKPI item = PopulateSubCentreKPI(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static Employee PopulateEmployee(IDataReader reader)
        {
            Employee item = null;
            if (reader != null && reader.Read())
            {
                item = new Employee();
                PopulateEmployee(item, reader);
            }
            return item;
        }

        /// <summary>
        /// Maps an employee row and copes with result sets that leave out some columns. The five
        /// guarded columns are read only when ColumnExists returns true for them, so one method
        /// serves queries with different select lists.
        /// </summary>
        private static void PopulateEmployee(Employee input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // One conversion feeds both fields: the inner assignment sets EmployeeId, and its
            // value is then assigned to RecordId, so the two match after this line.
            input.RecordId = (input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]));
            input.SiteId = Utilities.ToNInt(reader["SiteID"]);
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.UserId = Utilities.ToNGuid(reader["UserID"]);
            input.StandardHoursPerWeek = Utilities.ToDecimal(reader["StandardHoursPerWeek"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            // Without this check, the reader's name indexer would throw for a query that does not
            // return the column. When the column is absent, DepartmentId keeps whatever value the
            // new Employee already held. The next three guards work the same way.
            if (reader.ColumnExists("DepartmentId"))
            {
                input.DepartmentId = Utilities.ToNInt(reader["DepartmentId"]);
            }
            if (reader.ColumnExists("RosterCentreId"))
            {
                input.RosterCentreId = Utilities.ToNInt(reader["RosterCentreId"]);
            }
            if (reader.ColumnExists("CentreId"))
            {
                input.CentreId = Utilities.ToNInt(reader["CentreId"]);
            }
            if (reader.ColumnExists("EmailAddress"))
            {
                input.EmailAddress = Utilities.ToString(reader["EmailAddress"]);
            }
            // MinRoleLevel is the only guarded column with a fallback. A missing column sets it to
            // 1000, while a present column is converted with ToNInt. Example: a query with no
            // MinRoleLevel column gives every employee in the list a MinRoleLevel of 1000.
            if (reader.ColumnExists("MinRoleLevel"))
            {
                input.MinRoleLevel = Utilities.ToNInt(reader["MinRoleLevel"]);
            }
            else
            {
                input.MinRoleLevel = 1000;
            }
        }

        /// <summary>
        /// Because PopulateEmployee tolerates missing optional columns, this filler works both for
        /// queries that return those columns and for queries that do not.
        /// </summary>
        public static void PopulateEmployeeList(List<Employee> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                Employee item = PopulateEmployee(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Builds the employee and its EmployeeDetails from the same row. Neither populate call
        /// moves the reader, so the details match the employee just read.
        /// </summary>
        public static Employee PopulateEmployeeAndDetails(IDataReader reader)
        {
            Employee item = null;
            if (reader != null && reader.Read())
            {
                item = new Employee();
                PopulateEmployee(item, reader);

                item.EmployeeDetails = new EmployeeDetails();
                PopulateEmployeeDetails(item.EmployeeDetails, reader);
            }
            return item;
        }
        
        /// <summary>
        /// Each appended Employee gets its own new EmployeeDetails instance, so no two employees in
        /// the list share one details object.
        /// </summary>
        public static void PopulateEmployeeAndDetailsList(List<Employee> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                Employee item = PopulateEmployeeAndDetails(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Reads report-shaped employee rows, which carry one combined Name column instead of
        /// FirstName and LastName.
        /// </summary>
        public static Employee PopulateEmployeeReport(IDataReader reader)
        {
            Employee item = null;
            if (reader != null && reader.Read())
            {
                item = new Employee();
                PopulateEmployeeReport(item, reader);
            }
            return item;
        }

        /// <summary>
        /// The three HRReportItem readers share the same first five columns and differ in the
        /// measures they read. Each must therefore be paired with a result set that has its
        /// columns; a missing column fails at the reader's name indexer.
        /// </summary>
        public static HRReportItem PopulateHRReportItemBonusTraining(IDataReader reader)
        {
            HRReportItem item = null;
            if (reader != null && reader.Read())
            {
                item = new HRReportItem();
                PopulateHRReportItemBonusTraining(item, reader);
            }
            return item;
        }

        /// <summary>
        /// No PopulateRecord call here, so only the fields listed below are set on the item.
        /// </summary>
        private static void PopulateHRReportItemBonusTraining(HRReportItem input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            input.PeriodStart = Utilities.ToDateTime(reader["PeriodStart"]);
            input.PeriodEnd = Utilities.ToDateTime(reader["PeriodEnd"]);
            input.NbrEmployee = Utilities.ToInt(reader["NbrEmployee"]);
            input.BonusAmount = Utilities.ToDecimal(reader["BonusAmount"]);
            input.NbrStaffBonus = Utilities.ToInt(reader["NbrStaffBonus"]);
            input.TrainingCost = Utilities.ToDecimal(reader["TrainingCost"]);
            input.NbrStaffTraining = Utilities.ToInt(reader["NbrStaffTraining"]);
            input.NbrTrainingDays = Utilities.ToInt(reader["NbrTrainingDays"]);
            input.ShiftBaseWage = Utilities.ToDecimal(reader["ShiftBaseWage"]);
            input.TotalLoading = Utilities.ToDecimal(reader["TotalLoading"]);
            input.TotalStaffCost = Utilities.ToDecimal(reader["TotalStaffCost"]);
        }

        /// <summary>
        /// Clears the list and appends one bonus-and-training item for each remaining row.
        /// </summary>
        public static void PopulateHRReportItemBonusTrainingList(List<HRReportItem> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                HRReportItem item = PopulateHRReportItemBonusTraining(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static HRReportItem PopulateHRReportItemStaffAbsentee(IDataReader reader)
        {
            HRReportItem item = null;
            if (reader != null && reader.Read())
            {
                item = new HRReportItem();
                PopulateHRReportItemStaffAbsentee(item, reader);
            }
            return item;
        }

        /// <summary>
        /// Reads the shared five columns plus three headcount columns: normal working, holiday and
        /// sick.
        /// </summary>
        private static void PopulateHRReportItemStaffAbsentee(HRReportItem input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            input.PeriodStart = Utilities.ToDateTime(reader["PeriodStart"]);
            input.PeriodEnd = Utilities.ToDateTime(reader["PeriodEnd"]);
            input.NbrEmployee = Utilities.ToInt(reader["NbrEmployee"]);
            input.NbrNormalWorking = Utilities.ToInt(reader["NbrNormalWorking"]);
            input.NbrStaffHoliday = Utilities.ToInt(reader["NbrStaffHoliday"]);
            input.NbrStaffSick = Utilities.ToInt(reader["NbrStaffSick"]);
        }

        /// <summary>
        /// Clears the list and drains the reader through the staff absentee reader.
        /// </summary>
        public static void PopulateHRReportItemStaffAbsenteeList(List<HRReportItem> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                HRReportItem item = PopulateHRReportItemStaffAbsentee(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static HRReportItem PopulateHRReportItemTurnoverRate(IDataReader reader)
        {
            HRReportItem item = null;
            if (reader != null && reader.Read())
            {
                item = new HRReportItem();
                PopulateHRReportItemTurnoverRate(item, reader);
            }
            return item;
        }

        /// <summary>
        /// Reads the shared five columns plus a single decimal TurnoverRate, taken as stored with
        /// no calculation here.
        /// </summary>
        private static void PopulateHRReportItemTurnoverRate(HRReportItem input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            input.PeriodStart = Utilities.ToDateTime(reader["PeriodStart"]);
            input.PeriodEnd = Utilities.ToDateTime(reader["PeriodEnd"]);
            input.NbrEmployee = Utilities.ToInt(reader["NbrEmployee"]);
            input.TurnoverRate = Utilities.ToDecimal(reader["TurnoverRate"]);
        }

        /// <summary>
        /// Clears the list and appends one turnover item for each remaining row.
        /// </summary>
        public static void PopulateHRReportItemTurnoverRateList(List<HRReportItem> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                HRReportItem item = PopulateHRReportItemTurnoverRate(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        private static void PopulateEmployeeReport(Employee input, IDataReader reader)
        {
            // RecordId comes from ToNInt here, whereas PopulateEmployee uses ToInt and also sets
            // EmployeeId. This method leaves EmployeeId and the optional employee columns
            // untouched.
            input.RecordId = Utilities.ToNInt(reader["EmployeeID"]);
            input.SiteId = Utilities.ToNInt(reader["SiteID"]);
            string name = Utilities.ToString(reader["Name"]);
            if (!string.IsNullOrEmpty(name) )
            {
                // Name is read as "Last, First": the text before the first comma becomes LastName
                // and the text after it becomes FirstName, both trimmed. Example: "Smith , Jane"
                // gives "Smith" and "Jane". "Smith" alone sets only LastName and leaves FirstName
                // as it was. "Smith, Jane, Ann" drops "Ann", because only parts[0] and parts[1]
                // are used.
                string[] parts = name.Split(',');
                input.LastName = parts[0].Trim();
                if (parts.Length > 1)
                {
                    input.FirstName = parts[1].Trim();
                }
            }
            else
            {
                // A null or empty Name sets both name fields to empty strings, so this branch
                // never leaves either one null.
                input.LastName = string.Empty;
                input.FirstName = string.Empty;
            }

        }

        /// <summary>
        /// Report rows use PopulateEmployeeReport, so items in this list have names split from the
        /// Name column, not the separate name fields.
        /// </summary>
        public static void PopulateEmployeeReportList(List<Employee> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                Employee item = PopulateEmployeeReport(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static MetaDataType MetaDataType(IDataReader reader)
        {
            MetaDataType item = null;

            if (reader != null && reader.Read())
            {
                item = new MetaDataType();
                PopulateMetaDataType(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Public, so a caller can fill an existing MetaDataType from the reader's current row
        /// without moving the reader forward.
        /// </summary>
        public static void PopulateMetaDataType(MetaDataType input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToInt(reader["MetaDataTypeID"]);
            input.DisplayName = Utilities.ToString(reader["DisplayName"]);
            input.MetaDataTypeGroupId = Utilities.ToInt(reader["MetaDataTypeGroupID"]);
        }

        /// <summary>
        /// Clears the list and appends one MetaDataType for each remaining row.
        /// </summary>
        public static void FillMetaDataTypeList(List<MetaDataType> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                MetaDataType item = MetaDataType(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static MetaDataTypeGroup MetaDataTypeGroup(IDataReader reader)
        {
            MetaDataTypeGroup item = null;

            if (reader != null && reader.Read())
            {
                item = new MetaDataTypeGroup();
                PopulateMetaDataTypeGroup(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Public, and copies only the group key and DisplayName after PopulateRecord.
        /// </summary>
        public static void PopulateMetaDataTypeGroup(MetaDataTypeGroup input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToInt(reader["MetaDataTypeGroupID"]);
            input.DisplayName = Utilities.ToString(reader["DisplayName"]);
        }

        /// <summary>
        /// Drains the reader into MetaDataTypeGroup items after clearing the list.
        /// </summary>
        public static void FillMetaDataTypeGroupList(List<MetaDataTypeGroup> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                MetaDataTypeGroup item = MetaDataTypeGroup(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static OvertimeRule PopulateOvertimeRule(IDataReader reader)
        {
            OvertimeRule item = null;

            if (reader != null && reader.Read())
            {
                item = new OvertimeRule();
                PopulateOvertimeRule(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Copies the overtime rule columns one to one. The start, end and exception windows are
        /// ints taken as stored, with no check here that an end falls after its start. WeekDays is
        /// kept as a single int, and this method does not split it into days.
        /// </summary>
        private static void PopulateOvertimeRule(OvertimeRule input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToInt(reader["OvertimeRuleID"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.TimeStartInMins = Utilities.ToInt(reader["TimeStartInMins"]);
            input.TimeEndInMins = Utilities.ToInt(reader["TimeEndInMins"]);
            input.ExceptTimeStartInMins = Utilities.ToInt(reader["ExceptTimeStartInMins"]);
            input.ExceptTimeEndInMins = Utilities.ToInt(reader["ExceptTimeEndInMins"]);
            input.WeekDays = Utilities.ToInt(reader["WeekDays"]);
            input.MinHours = Utilities.ToInt(reader["MinHours"]);
            input.MinHoursType = Utilities.ToInt(reader["MinHoursType"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            input.IsRDO = Utilities.ToBool(reader["IsRDO"]);
            input.OTHoursWorked = Utilities.ToInt(reader["OTHoursWorked"]);
            input.ApplicableHours = Utilities.ToInt(reader["ApplicableHours"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
        }

        /// <summary>
        /// Clears the list and appends one OvertimeRule for each remaining row.
        /// </summary>
        public static void PopulateOvertimeRuleList(List<OvertimeRule> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                OvertimeRule item = PopulateOvertimeRule(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static OvertimeLoading PopulateOvertimeLoading(IDataReader reader)
        {
            OvertimeLoading item = null;

            if (reader != null && reader.Read())
            {
                item = new OvertimeLoading();
                PopulateOvertimeLoading(item, reader);
            }

            return item;
        }

        private static void PopulateOvertimeLoading(OvertimeLoading input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToInt(reader["OvertimeLoadingID"]);
            input.OvertimeRuleId = Utilities.ToInt(reader["OvertimeRuleID"]);
            input.EmployeeTypeId = Utilities.ToInt(reader["EmployeeTypeID"]);
            input.LoadingPercentage = Utilities.ToDouble(reader["LoadingPercentage"]);
        }

        /// <summary>
        /// Clears the list and appends one OvertimeLoading for each remaining row.
        /// </summary>
        public static void PopulateOvertimeLoadingList(List<OvertimeLoading> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                OvertimeLoading item = PopulateOvertimeLoading(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        public static AwardOvertime PopulateAwardOvertime(IDataReader reader)
        {
            AwardOvertime item = null;

            if (reader != null && reader.Read())
            {
                item = new AwardOvertime();
                PopulateAwardOvertime(item, reader);
            }

            return item;
        }

        /// <summary>
        /// Copies OvertimeRuleName straight from the row, so the result set must include that
        /// column. Only the rule's id and name are kept, not a full OvertimeRule object.
        /// </summary>
        public static void PopulateAwardOvertime(AwardOvertime input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToInt(reader["AwardOvertimeID"]);
            input.AwardId = Utilities.ToInt(reader["AwardID"]);
            input.OvertimeRuleId = Utilities.ToInt(reader["OvertimeRuleID"]);
            input.OvertimeRuleName = Utilities.ToString(reader["OvertimeRuleName"]);
        }

        /// <summary>
        /// Drains the reader into AwardOvertime items through the single-row reader above.
        /// </summary>
        public static void FillAwardOvertimeList(List<AwardOvertime> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                AwardOvertime item = PopulateAwardOvertime(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }
        
        public static State PopulateState(IDataReader reader)
        {
            State item = null;

            if (reader != null && reader.Read())
            {
                item = new State();
                PopulateState(item, reader);
            }

            return item;
        }

        /// <summary>
        /// States are mapped without PopulateRecord, and this method sets StateId rather than
        /// RecordId.
        /// </summary>
        private static void PopulateState(State input, IDataReader reader)
        {
            input.StateId = Utilities.ToInt(reader["StateId"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.ShortName = Utilities.ToString(reader["ShortName"]);
        }

        /// <summary>
        /// Clears the list and appends one State for each remaining row.
        /// </summary>
        public static void PopulateStateList(List<State> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                State item = PopulateState(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }
        
        public static EmployeeBonus PopulateEmployeeBonus(IDataReader reader)
        {
            EmployeeBonus item = null;
            if (reader != null && reader.Read())
            {
                item = new EmployeeBonus();
                PopulateEmployeeBonus(item, reader);
            }
            return item;
        }

        /// <summary>
        /// As in PopulateEmployee, a chained assignment gives RecordId and EmployeeBonusId the same
        /// converted value. EmployeeID here is only the link to the owning employee.
        /// </summary>
        private static void PopulateEmployeeBonus(EmployeeBonus input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.EmployeeBonusId = Utilities.ToInt(reader["EmployeeBonusID"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.DatePaid = Utilities.ToDateTime(reader["DatePaid"]);
            input.BonusAmount = Utilities.ToDecimal(reader["BonusAmount"]);
            input.BonusReason = Utilities.ToString(reader["BonusReason"]);
            
        }
    }
}
