/*
 * Maps rows from an IDataReader onto report, centre, customer, sales and lookup objects by reading
 * each column by name. Most kinds have a per-row method that reads the reader's current row
 * without advancing it, plus a list method that clears the target list and adds one object per
 * remaining row. List methods use one of two loops: some call reader.Read() themselves, while
 * others keep calling a single-row factory that advances the reader and returns null once no row
 * is left. Record-based types go through PopulateRecord before their own columns are read.
 * Optional columns are checked with ColumnExists, so one mapper can serve result sets of slightly
 * different shapes.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        #region Productivity Report -------------------------------------


        /// <summary>
        /// Fills input from the row the reader is already positioned on; it never calls Read, so
        /// the caller must advance the reader first. Every column up to Variance_Min is read
        /// without a check, so a result set that lacks one of them fails at the name indexer. Only
        /// MinPerRoom and DateOfShift are optional.
        /// </summary>
        public static void PopulateProductivityReport(ProductivityReport input, IDataReader reader)
        {
            input.SiteId = reader["SiteID"].ToInt();
            input.SiteName = Utilities.ToString(reader["Site"]);
            input.CentreId = reader["CentreID"].ToInt();
            input.CentreName = Utilities.ToString(reader["CentreName"]);

            input.EmployeeId = reader["EmployeeID"].ToInt();
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.Hours = reader["Hours"].ToDecimal();

            input.HourlyRate = reader["HourlyRate"].ToDecimal();
            input.Loading = reader["Loading"].ToDecimal();
            input.Oncost = reader["Oncost"].ToDecimal();
            input.Total = reader["Total"].ToDecimal();

            input.EmployeeRevenue = reader["EmployeeRevenue"].ToDecimal();

            input.Quantity = reader["Quantity"].ToInt();
            // Target_Hrs and Variance_Min go through ToInt and are then cast to decimal, unlike
            // the neighbouring money columns, which use ToDecimal. Switching them to ToDecimal
            // would change what these members can hold.
            input.TargetHrs = (decimal)reader["Target_Hrs"].ToInt();
            input.VarianceMin = (decimal)reader["Variance_Min"].ToInt();

            // When a result set lacks MinPerRoom or DateOfShift, the member keeps whatever value
            // the object already had, which is the new instance's value when it is called from the
            // list method.
            if (reader.ColumnExists("MinPerRoom"))
                input.MinPerRoom = reader["MinPerRoom"].ToDecimal();

            if (reader.ColumnExists("DateOfShift"))
                input.DateOfShift = reader["DateOfShift"].ToDateTime();
        }


        /// <summary>
        /// Replaces the list's contents rather than appending, because the list is cleared first.
        /// The reader must not be null, since Read is called on it directly. For example, three
        /// remaining rows give three items in reader order, and no rows leave the list empty.
        /// </summary>
        public static void PopulateProductivityReportList(List<ProductivityReport> list, IDataReader reader)
        {
            list.Clear();
            while (reader.Read())
            {
                var item = new ProductivityReport();
                Factory.PopulateProductivityReport(item, reader);
                list.Add(item);
            }
        }

        #endregion


        #region Wage Optimisation Report -------------------------------------


        /// <summary>
        /// Maps one wage-optimisation row from the current reader position, with all columns
        /// required. It groups by site, roster centre, centre, department and weekday, then reads
        /// the quantity, wage, sales and cost figures.
        /// </summary>
        public static void PopulateWageOptimisationReport(WageOptimisationReport input, IDataReader reader)
        {
            input.SiteId = reader["SiteID"].ToInt();
            input.Site = Utilities.ToString(reader["Site"]);
            input.SiteDisplayIndex = reader["SiteDisplayIndex"].ToInt();
            input.RosterCentreId = reader["RosterCentreID"].ToInt();
            input.RCName = Utilities.ToString(reader["RCName"]);
            input.IsGrouped = reader["IsGrouped"].ToBool();
            input.CentreId = reader["CentreID"].ToInt();
            input.CName = Utilities.ToString(reader["CName"]);
            input.CDisplayIndex = reader["CDisplayIndex"].ToInt();
            input.HasWageOptimisation = reader["HasWageOptimisation"].ToBool();
            input.DontShowSalesOnWO = reader["DontShowSalesOnWO"].ToBool();
            input.DepartmentId = reader["DepartmentID"].ToInt();
            input.DepartmentDisplayIndex = reader["DepartmentDisplayIndex"].ToInt();

            input.Quantity = reader["Quantity"].ToInt();
            // Forecast through ActualQuantity are converted to double, while ActualSales onward
            // are converted to decimal. C# has no implicit conversion between these two types, so
            // any arithmetic that combines them needs an explicit cast.
            input.Forecast = reader["Forecast"].ToDouble();
            input.Sundry = reader["Sundry"].ToDouble();
            input.RosterWages = reader["RosterWages"].ToDouble();
            input.ActualWages = reader["ActualWages"].ToDouble();
            input.SalariedWages = reader["SalariedWages"].ToDouble();
            input.ActualQuantity = reader["ActualQuantity"].ToDouble();
            input.ActualSales = reader["ActualSales"].ToDecimal();
            input.Result = reader["Result"].ToDecimal();
            input.KPITypeId = reader["KPITypeID"].ToInt();
            input.OnCost = reader["OnCost"].ToDecimal();
            input.Percentage = reader["Percentage"].ToDecimal();
            input.CoverCost = reader["CoverCost"].ToDecimal();
            input.DailyCost = reader["DailyCost"].ToDecimal();
            input.EstimatedSpend = reader["EstimatedSpend"].ToDecimal();

            input.Weekday = Utilities.ToString(reader["Weekday"]);
            input.WeekdayId = reader["WeekdayID"].ToInt();
            input.WeekdayDisplayIndex = reader["WeekdayDisplayIndex"].ToInt();

            input.TimeCardTarget = reader["TimeCardTarget"].ToDouble();

            input.IsHoliday = reader["IsHoliday"].ToBool();
        }


        /// <summary>
        /// Clears the list and then adds one report per row read. The reader must be non-null and
        /// should sit before its first row, because any rows already consumed are not revisited.
        /// </summary>
        public static void PopulateWageOptimisationReportList(List<WageOptimisationReport> list, IDataReader reader)
        {
            list.Clear();
            while (reader.Read())
            {
                var item = new WageOptimisationReport();
                Factory.PopulateWageOptimisationReport(item, reader);
                list.Add(item);
            }
        }

        #endregion
        #region Wage Optimisation Justification

        /// <summary>
        /// Maps one justification row. Its own id is stored in WageOpJustificationId, and this
        /// method does not assign RecordId.
        /// </summary>
        public static void PopulateWageOpJustification(WageOpJustification input, IDataReader reader)
        {
            // Runs before the specific columns are read, so if PopulateRecord sets any member that
            // is also assigned below, the later assignment here wins.
            Factory.PopulateRecord(input, reader);
            input.WageOpJustificationId = reader["WageOpJustificationID"].ToInt();
            input.SiteId = reader["SiteID"].ToInt();
            input.CentreId = reader["CentreID"].ToInt();
            input.WeekdayId = reader["WeekdayID"].ToInt();
            input.DateWeekEnding = reader["DateWeekEnding"].ToDateTime();
            input.Justification = Utilities.ToString(reader["Justification"]);
        }


        /// <summary>
        /// Same clear-then-read loop as the other report lists; each justification comes from one
        /// row.
        /// </summary>
        public static void PopulateWageOpJustificationList(List<WageOpJustification> list, IDataReader reader)
        {
            list.Clear();
            while (reader.Read())
            {
                var item = new WageOpJustification();
                Factory.PopulateWageOpJustification(item, reader);
                list.Add(item);
            }
        }
        #endregion

        #region NonNormalRoster

        /// <summary>
        /// Reuses WageOptimisationReport to hold per-employee, per-weekday roster-shift totals.
        /// Only these ten members are set, and every other member stays as the new instance left
        /// it, so the wage and sales figures on these objects carry no data from this reader.
        /// </summary>
        public static void PopulateNonNormalRosterDetails(WageOptimisationReport input, IDataReader reader)
        {
            input.SiteId = reader["SiteID"].ToInt();
            input.EmployeeId = reader["EmployeeId"].ToInt();
            input.EmployeeName = Utilities.ToString(reader["EmployeeName"]);
            input.Weekday = Utilities.ToString(reader["Weekday"]);
            input.WeekdayId = reader["WeekdayID"].ToInt();
            input.RosterShiftStatusId = reader["RosterShiftStatusID"].ToInt();
            input.RosterShiftStatus = Utilities.ToString(reader["RosterShiftStatus"]);
            input.LoadingTotal = reader["LoadingTotal"].ToDecimal();
            input.ShiftCostTotal = reader["ShiftCostTotal"].ToDecimal();
            input.HoursTotal = reader["HoursTotal"].ToDecimal();
        }


        /// <summary>
        /// Builds the non-normal roster list by running the detail mapper once per row, after
        /// clearing any earlier contents.
        /// </summary>
        public static void PopulateNonNormalRosterDetailsList(List<WageOptimisationReport> list, IDataReader reader)
        {
            list.Clear();
            while (reader.Read())
            {
                var item = new WageOptimisationReport();
                Factory.PopulateNonNormalRosterDetails(item, reader);
                list.Add(item);
            }
        }
        #endregion

        #region Centre --------------------------------------------------


        /// <summary>
        /// Single-row factory: it returns null when the reader is null or has no further row, and
        /// otherwise advances exactly one row and returns a filled Centre. PopulateCentreList
        /// relies on that null to stop, so repeated calls walk through the result set.
        /// </summary>
        public static Centre PopulateCentre(IDataReader reader)
        {
            Centre item = null;
            if (reader != null && reader.Read())
            {
                item = new Centre();
                PopulateCentre(item, reader);
            }
            return item;
        }


        /// <summary>
        /// Private overload that reads the current row into an existing Centre. Only the
        /// reader-based factory above calls it, and that factory has already advanced the reader.
        /// </summary>
        private static void PopulateCentre(Centre input, IDataReader reader)
        {
            Factory.PopulateRecord(input, reader);
            // The chained assignment gives CentreId and RecordId the same value; a CentreId column
            // of 42 sets both to 42.
            input.RecordId = (input.CentreId = reader["CentreId"].ToInt());
            input.RosterCentreId = reader["RosterCentreId"].ToInt();
            input.CentreTypeId = reader["CentreTypeId"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.AccountCode = Utilities.ToString(reader["AccountCode"]);
            input.LoadingCategoryId = reader["LoadingCategoryId"].ToInt();
            input.HasWageOptimisation = reader["HasWageOptimisation"].ToBool();
            input.AutomateWageOptimisationEntry = reader["AutomateWageOptimisationEntry"].ToBool();
            input.OffsetWageOptimisationDate = reader["OffsetWageOptimisationDate"].ToBool();
            input.DontShowSales = reader["DontShowSales"].ToBool();
            // DontShowSalesOnWO, ShowCaptureRate, DepartmentId and CentreTypeGroupId are optional.
            // Each is read only when the column is present and is otherwise left untouched.
            if (reader.ColumnExists("DontShowSalesOnWO"))
                input.DontShowSalesOnWO = reader["DontShowSalesOnWO"].ToBool();

            input.DisplayIndex = reader["DisplayIndex"].ToInt();
            input.IsLegacy = reader["IsLegacy"].ToBool();
            if (reader.ColumnExists("ShowCaptureRate"))
                input.ShowCaptureRate = reader["ShowCaptureRate"].ToBool();
            // When the CanDelete column is absent, CanDelete falls back to false, so a caller will
            // not offer deletion unless the query reports it.
            input.CanDelete = reader.ColumnExists("CanDelete") ? reader["CanDelete"].ToBool() : false;
            // IsEnabled is never read from the reader, so every centre built by this mapper comes
            // out enabled.
            input.IsEnabled = true;
            // Unlike CanDelete, the two KPI flags default to true when their columns are missing.
            input.HasCentreKpis = reader.ColumnExists("HasCentreKpis") ? reader["HasCentreKpis"].ToBool() : true;
            input.HasSubCentreKpis = reader.ColumnExists("HasSubCentreKpis") ? reader["HasSubCentreKpis"].ToBool() : true;

            if (reader.ColumnExists("DepartmentId"))
                input.DepartmentId = reader["DepartmentId"].ToInt();
            
            if (reader.ColumnExists("CentreTypeGroupId"))
                input.CentreTypeGroupId = reader["CentreTypeGroupId"].ToInt();
        }


        /// <summary>
        /// Keeps pulling centres until the factory returns null. With two rows, the first two calls
        /// return centres and the third finds no row and returns null, which ends the loop. A null
        /// reader gives an empty list instead of an exception.
        /// </summary>
        public static void PopulateCentreList(List<Centre> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                var item = PopulateCentre(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        #endregion

        #region Loading Category ----------------------------------------

        /// <summary>
        /// The factory shares its name with the type it returns. It follows the same contract as
        /// the centre factory: null for a null reader or when rows run out, otherwise one advanced
        /// and filled row.
        /// </summary>
        public static LoadingCategory LoadingCategory(IDataReader reader)
        {
            LoadingCategory item = null;
            if (reader != null && reader.Read())
            {
                item = new LoadingCategory();
                PopulateLoadingCategory(item, reader);
            }
            return item;
        }


        public static void PopulateLoadingCategory(LoadingCategory input, IDataReader reader)
        {
            Factory.PopulateRecord(input, reader);
            // LoadingCategoryID goes only into RecordId. Unlike centres, there is no separate id
            // member assigned here.
            input.RecordId = reader["LoadingCategoryID"].ToInt();
            input.OrganisationId = reader["OrganisationID"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.IsLegacy = reader["IsLegacy"].ToBool();
            // CanDelete is a required column here, whereas the centre and sub-centre mappers treat
            // it as optional.
            input.CanDelete = reader["CanDelete"].ToBool();
        }


        /// <summary>
        /// Clears the list, then collects loading categories until the single-row factory returns
        /// null.
        /// </summary>
        public static void FillLoadingCategoryList(List<LoadingCategory> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                var item = LoadingCategory(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        #endregion

        #region Roster Centre --------------------------------------------------

        /// <summary>
        /// Single-row factory for roster centres, following the same null-on-exhaustion contract
        /// used by FillRosterCentreList.
        /// </summary>
        public static RosterCentre RosterCentre(IDataReader reader)
        {
            RosterCentre item = null;
            if (reader != null && reader.Read())
            {
                item = new RosterCentre();
                PopulateRosterCentre(item, reader);
            }
            return item;
        }


        public static void PopulateRosterCentre(RosterCentre input, IDataReader reader)
        {
            Factory.PopulateRecord(input, reader);
            // The roster centre id fills both RosterCentreId and RecordId through one chained
            // assignment.
            input.RecordId = (input.RosterCentreId = reader["RosterCentreID"].ToInt());
            input.DepartmentId = reader["DepartmentID"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.IsGrouped = reader["IsGrouped"].ToBool();
            input.DisplayIndex = reader["DisplayIndex"].ToInt();
            input.IsLegacy = reader["IsLegacy"].ToBool();
            input.CanDelete = reader["CanDelete"].ToBool();
        }


        /// <summary>
        /// Loops over the factory until it returns null, so a null reader or an empty result leaves
        /// the list empty.
        /// </summary>
        public static void FillRosterCentreList(List<RosterCentre> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                var item = RosterCentre(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        #endregion

        #region SubCentre ----------------------------------------------


        /// <summary>
        /// Public reader-only factory. The overload that takes an existing SubCentre is public too,
        /// so callers can also fill an object from a row they have positioned themselves.
        /// </summary>
        public static SubCentre PopulateSubCentre(IDataReader reader)
        {
            SubCentre item = null;
            if (reader != null && reader.Read())
            {
                item = new SubCentre();
                PopulateSubCentre(item, reader);
            }
            return item;
        }


        public static void PopulateSubCentre(SubCentre input, IDataReader reader)
        {
            Factory.PopulateRecord(input, reader);
            // SubCentreId and RecordId receive the same column value.
            input.RecordId = (input.SubCentreId = reader["SubCentreId"].ToInt());
            input.CentreId = reader["CentreId"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.AccountCode = Utilities.ToString(reader["AccountCode"]);
            input.AccountCode2 = Utilities.ToString(reader["AccountCode2"]);
            input.DisplayIndex = reader["DisplayIndex"].ToInt();
            input.IsLegacy = reader["IsLegacy"].ToBool();
            // A missing CanDelete column leaves sub-centres non-deletable, which matches the
            // centre mapper.
            input.CanDelete = reader.ColumnExists("CanDelete") ? reader["CanDelete"].ToBool() : false;
        }


        /// <summary>
        /// Collects sub-centres one row at a time until the factory signals the end with null.
        /// </summary>
        public static void FillSubCentreList(List<SubCentre> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                var item = Factory.PopulateSubCentre(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }
        #endregion

        #region Accommodation Type --------------------------------------------------

        /// <summary>
        /// Factory for accommodation types; it returns null when there is no reader or no further
        /// row.
        /// </summary>
        public static AccommodationType AccommodationType(IDataReader reader)
        {
            AccommodationType item = null;
            if (reader != null && reader.Read())
            {
                item = new AccommodationType();
                PopulateAccommodationType(item, reader);
            }
            return item;
        }


        public static void PopulateAccommodationType(AccommodationType input, IDataReader reader)
        {
            Factory.PopulateRecord(input, reader);
            input.RecordId = reader["AccommodationTypeID"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.DisplayIndex = reader["DisplayIndex"].ToInt();
            input.IsLegacy = reader["IsLegacy"].ToBool();

            // The audit dates use ToNDateTime, unlike the ToDateTime calls elsewhere in this
            // class.
            input.DateCreated = reader["DateCreated"].ToNDateTime();
            input.DateUpdated = reader["DateUpdated"].ToNDateTime();
            input.CreatedBy = Utilities.ToString(reader["CreatedBy"]);
            input.UpdatedBy = Utilities.ToString(reader["UpdatedBy"]);

            input.CanDelete = reader["CanDelete"].ToBool();
        }


        /// <summary>
        /// Builds the accommodation type list by calling the factory until it returns null.
        /// </summary>
        public static void FillAccommodationTypeList(List<AccommodationType> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                var item = AccommodationType(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        #endregion

        #region Customer --------------------------------------------


        /// <summary>
        /// Advances one row and returns a Customer, or returns null for a null reader or an
        /// exhausted one.
        /// </summary>
        public static Customer PopulateCustomer(IDataReader reader)
        {
            Customer item = null;
            if (reader != null && reader.Read())
            {
                item = new Customer();
                PopulateCustomer(item, reader);
            }
            return item;
        }


        /// <summary>
        /// Declared without an access modifier, so it is private to Factory, and outside code can
        /// only reach the advancing overload.
        /// </summary>
        static void PopulateCustomer(Customer input, IDataReader reader)
        {
            Factory.PopulateRecord(input, reader);
            input.RecordId = reader["CustomerID"].ToInt();
            input.OrganisationId = reader["OrganisationID"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.BusinessName = Utilities.ToString(reader["BusinessName"]);
            // The two contact-information ids are read with ToNInt, unlike the other integer ids
            // in this class, which use ToInt.
            input.ContactInformationId = reader["ContactInformationId"].ToNInt();
            input.ShippingContactInformationId = reader["ShippingContactInformationId"].ToNInt();
            input.IsLegacy = reader["IsLegacy"].ToBool();
            input.CanDelete = reader["CanDelete"].ToBool();
        }


        /// <summary>
        /// Clears the list, then gathers customers until PopulateCustomer(reader) returns null.
        /// </summary>
        public static void PopulateCustomerList(List<Customer> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                var item = Factory.PopulateCustomer(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        #endregion

        #region Customer for service only  -------------------------

        /// <summary>
        /// Factory for a reduced customer shape that carries just an id and a name.
        /// </summary>
        public static CustomerServiceEntity PopulateCustomerServiceEntity(IDataReader reader)
        {
            CustomerServiceEntity item = null;
            if (reader != null && reader.Read())
            {
                item = new CustomerServiceEntity();
                PopulateCustomerServiceEntity(item, reader);
            }
            return item;
        }


        /// <summary>
        /// Skips PopulateRecord and reads only CustomerID and Name, so the query behind it needs no
        /// other columns.
        /// </summary>
        static void PopulateCustomerServiceEntity(CustomerServiceEntity input, IDataReader reader)
        {
            input.CustomerId = reader["CustomerID"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
        }


        /// <summary>
        /// Same null-terminated loop as the full customer list, applied to the reduced entity.
        /// </summary>
        public static void PopulateCustomerServiceEntityList(List<CustomerServiceEntity> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                var item = Factory.PopulateCustomerServiceEntity(reader);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        #endregion

        #region Guest Feedback

        /// <summary>
        /// Maps each row inline with no separate per-row helper. The reader must be non-null
        /// because Read is called directly.
        /// </summary>
        public static void PopulateGuestFeedbackList(List<GuestFeedback> list, IDataReader reader)
        {
            list.Clear();
            while (reader.Read())
            {
                GuestFeedback df = new GuestFeedback();
                df.SiteId = reader["SiteId"].ToInt();
                df.RosterCentreId = reader["RosterCentreID"].ToInt();
                df.RCName = Utilities.ToString(reader["RCName"]);
                df.RCDisplayIndex = reader["RCDisplayIndex"].ToInt();
                df.CentreId = reader["CentreID"].ToInt();
                df.CName = Utilities.ToString(reader["CName"]);
                df.CDisplayIndex = reader["CDisplayIndex"].ToInt();
                df.SubCentreId = reader["SubCentreID"].ToInt();
                df.SCName = Utilities.ToString(reader["SCName"]);
                df.SCDisplayIndex = reader["SCDisplayIndex"].ToInt();
                // EveragePoint is read through ToRoundNDecimal with an argument of 3; the member
                // name is kept as declared.
                df.EveragePoint = reader["EveragePoint"].ToRoundNDecimal(3);

                list.Add(df);
            }
        }

        #endregion

        #region Site Meta Data
        /// <summary>
        /// Builds site metadata entries inline, one per row, after clearing the list.
        /// </summary>
        public static void PopulateSiteMetaDataList(List<SiteMetaData> list, IDataReader reader)
        {
            list.Clear();
            while (reader.Read())
            {
                SiteMetaData smd = new SiteMetaData();
                smd.SiteId = reader["SiteId"].ToInt();
                smd.MetaDataTypeId = reader["MetaDataTypeId"].ToInt();
                smd.DateStart = reader["DateStart"].ToDateTime();
                smd.Value = reader["Value"].ToDecimal();
                smd.IsBalance = reader["IsBalance"].ToBool();
                smd.DisplayName = Utilities.ToString(reader["DisplayName"]);
                // OldDateStart and NewDateStart both start equal to the loaded DateStart, so
                // comparing them sees no difference until one is changed.
                smd.OldDateStart = smd.DateStart;
                smd.NewDateStart = smd.DateStart;
                list.Add(smd);
            }
        }
        #endregion

        #region Sales
        #region SalesPersonStatistics --------------------------
        /// <summary>
        /// Clears result and then maps one statistics row per Read. A null reader is not handled
        /// here.
        /// </summary>
        public static void PopulateSalesPersonStatisticsList(List<SalesPersonStatistics> result, IDataReader reader)
        {
            result.Clear();
            while (reader.Read())
            {
                var item = new SalesPersonStatistics();
                PopulateSalesPersonStatistics(item, reader);
                result.Add(item);
            }
        }

        private static void PopulateSalesPersonStatistics(SalesPersonStatistics item, IDataReader reader)
        {
            // SalesPersonId is read with ToNInt, unlike the ToInt used for most ids in this class.
            item.SalesPersonId = reader["SalesPersonId"].ToNInt();
            item.SalesPersonDisplayName = Utilities.ToString(reader["SalesPersonDisplayName"]);
            item.RoomSold = reader["RoomSold"].ToDouble();
            item.AccomRevenue = reader["AccomRevenue"].ToDouble();
            item.TotalRevenue = reader["TotalRevenue"].ToDouble();
        }
        #endregion
        #region SalesBySalesPerson --------------------------
        /// <summary>
        /// Clears the result list and then maps each period row through the private helper below.
        /// </summary>
        public static void PopulateSalesBySalesPersonList(List<SalesBySalesPerson> result, IDataReader reader)
        {
            result.Clear();
            while (reader.Read())
            {
                var item = new SalesBySalesPerson();
                PopulateSalesBySalesPerson(item, reader);
                result.Add(item);
            }
        }

        private static void PopulateSalesBySalesPerson(SalesBySalesPerson item, IDataReader reader)
        {
            // Period is read as a string here, while CustomerSalesByPeriod reads a column of the
            // same name as an int, so each mapping depends on its own query's column type.
            item.Period = Utilities.ToString(reader["Period"]);
            item.Year = reader["Year"].ToInt();
            item.RoomNights = reader["RoomNights"].ToDouble();
            item.AccomRevenue = reader["AccomRevenue"].ToDouble();
            // TotalRevenue is filled from the TotalRevenue column, separate from the
            // ForecastTotalRevenue column read below.
            item.TotalRevenue = reader["TotalRevenue"].ToDouble();

            // These are the forecast counterparts of the three actual figures above, each from its
            // own Forecast-prefixed column.
            item.ForecastRoomNights = reader["ForecastRoomNights"].ToDouble();
            item.ForecastAccomRevenue = reader["ForecastAccomRevenue"].ToDouble();
            item.ForecastTotalRevenue = reader["ForecastTotalRevenue"].ToDouble();
        }
        #endregion
        #region SalesByPeriod --------------------------
        /// <summary>
        /// Clears result, then adds one SalesByPeriod per row read.
        /// </summary>
        public static void PopulateSalesByPeriodList(List<SalesByPeriod> result, IDataReader reader)
        {
            result.Clear();
            while (reader.Read())
            {
                var item = new SalesByPeriod();
                PopulateSalesByPeriod(item, reader);
                result.Add(item);
            }
        }

        private static void PopulateSalesByPeriod(SalesByPeriod item, IDataReader reader)
        {
            item.SalesPersonDisplayName = Utilities.ToString(reader["SalesPersonDisplayName"]);
            item.RoomNights = reader["RoomNights"].ToDouble();
            item.AccomRevenue = reader["AccomRevenue"].ToDouble();
            item.TotalRevenue = reader["TotalRevenue"].ToDouble();

            // The forecast room-night column is named ForecastRmnt here but ForecastRoomNights in
            // the sales-person mapping, so each mapper must keep its exact column name.
            item.ForecastRmnt = reader["ForecastRmnt"].ToDouble();
            item.ForecastAccomRevenue = reader["ForecastAccomRevenue"].ToDouble();
            item.ForecastTotalRevenue = reader["ForecastTotalRevenue"].ToDouble();
        }
        #endregion
        #region CusomterSalesByPeriod --------------------------
        /// <summary>
        /// Clears result and then maps each customer period row in reader order.
        /// </summary>
        public static void PopulateCustomerSalesByPeriodList(List<CustomerSalesByPeriod> result, IDataReader reader)
        {
            result.Clear();
            while (reader.Read())
            {
                var item = new CustomerSalesByPeriod();
                PopulateCustomerSalesByPeriod(item, reader);
                result.Add(item);
            }
        }

        private static void PopulateCustomerSalesByPeriod(CustomerSalesByPeriod item, IDataReader reader)
        {
            // Each measure is read three times, once each for the plain, Last and Budget columns,
            // along with customer and master identity.
            item.CustomerId = reader["CustomerId"].ToInt();
            item.CustomerName = Utilities.ToString(reader["CustomerName"]);
            item.MasterId = reader["MasterId"].ToInt();
            item.MasterName = Utilities.ToString(reader["MasterName"]);
            item.Period = reader["Period"].ToInt();
            item.Year = reader["Year"].ToInt();
            item.RoomNights = reader["RoomNights"].ToDouble();
            item.AccomRevenue = reader["AccomRevenue"].ToDouble();
            item.TotalRevenue = reader["TotalRevenue"].ToDouble();

            item.RoomNightsLast = reader["RoomNightsLast"].ToDouble();
            item.AccomRevenueLast = reader["AccomRevenueLast"].ToDouble();
            item.TotalRevenueLast = reader["TotalRevenueLast"].ToDouble();

            item.RoomNightsBudget = reader["RoomNightsBudget"].ToDouble();
            item.AccomRevenueBudget = reader["AccomRevenueBudget"].ToDouble();
            item.TotalRevenueBudget = reader["TotalRevenueBudget"].ToDouble();

            // PeriodIndex is read alongside Period and Year from its own column.
            item.PeriodIndex = reader["PeriodIndex"].ToInt();
        }
        #endregion
        #endregion Sales

        #region Lookup --------------------------------------------


        /// <summary>
        /// Generic lookup factory that takes the id and description column names from the caller,
        /// so one mapper works across different tables. It returns null for a null reader or when
        /// no row is left.
        /// </summary>
        public static LookupItem PopulateLookupItem(IDataReader reader, string idField, string descriptionField)
        {
            LookupItem item = null;
            if (reader != null && reader.Read())
            {
                item = new LookupItem();
                PopulateLookupItem(item, reader, idField, descriptionField);
            }
            return item;
        }


        /// <summary>
        /// Reads the two caller-named columns from the current row. A name that is not in the
        /// result set fails at the reader's indexer.
        /// </summary>
        static void PopulateLookupItem(LookupItem input, IDataReader reader, string idField, string descriptionField)
        {
            input.Id = reader[idField].ToInt();
            input.Description = Utilities.ToString(reader[descriptionField]);
        }


        /// <summary>
        /// Builds a lookup list from any two columns. For example, with idField "Code" and
        /// descriptionField "Label", rows (1,"A") and (2,"B") become two items with Id 1 and 2.
        /// </summary>
        public static void PopulateLookupItemList(List<LookupItem> list, IDataReader reader, string idField, string descriptionField)
        {
            list.Clear();
            while (true)
            {
                var item = Factory.PopulateLookupItem(reader, idField, descriptionField);
                if (item == null)
                    break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Convenience overload that assumes the columns are named Id and Description.
        /// </summary>
        public static void PopulateLookupItemList(List<LookupItem> list, IDataReader reader)
        {
            Factory.PopulateLookupItemList(list, reader, "Id", "Description");
        }
        #endregion
    }
}
