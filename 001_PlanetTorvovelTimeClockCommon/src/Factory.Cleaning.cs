/*
 * Turns rows of an IDataReader into entity objects: parameter sets, yield events, customer
 * activity, service report lines, employee details, user photos, department manager entries and
 * department labels. Most entities have three pieces that work together. A reader-level method
 * advances the reader with Read() and returns null when the reader is null or has no more rows. A
 * private overload copies the current row's columns into an existing object. A list method clears
 * a list and calls the reader-level method until it returns null. Values pass through Utilities
 * conversion helpers, column names come from nameof or from string literals, and optional columns
 * are read only after ColumnExists confirms them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        /// <summary>
        /// Copies the current row into a ParameterSetValues without calling Read() itself, so the
        /// caller must already have positioned the reader. The row must supply ten numbered slots
        /// for each of the Int, Dec, Date, Str and Bit kinds, each paired with a Display string
        /// column. Every column is read without a guard, so a result set missing any of them fails
        /// here instead of leaving a property unset.
        /// </summary>
        private static void PopulateParameterSetValues(ParameterSetValues input, IDataReader reader)
        {
            // PopulateRecord runs before the entity's own fields, so any value it writes to
            // RecordId is replaced by the assignment below.
            PopulateRecord(input, reader);

            // The chained assignment feeds one column into both ParameterSetValuesId and RecordId,
            // so the two always hold the same value after this call.
            input.RecordId = input.ParameterSetValuesId = Utilities.ToInt(reader[nameof(ParameterSetValues.ParameterSetValuesId)]);
            input.ParameterSetTypeId = Utilities.ToInt(reader[nameof(ParameterSetValues.ParameterSetTypeId)]);
            input.SiteId = Utilities.ToInt(reader[nameof(ParameterSetValues.SiteId)]);

            // nameof ties each column name to its property, so renaming a property also changes
            // the column this method asks the reader for. The ten Int values go through ToNInt,
            // while the keys above use ToInt.
            input.Int01 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int01)]);
            input.Int02 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int02)]);
            input.Int03 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int03)]);
            input.Int04 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int04)]);
            input.Int05 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int05)]);
            input.Int06 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int06)]);
            input.Int07 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int07)]);
            input.Int08 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int08)]);
            input.Int09 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int09)]);
            input.Int10 = Utilities.ToNInt(reader[nameof(ParameterSetValues.Int10)]);
            // All ten Display strings for the Int slots are read as a block after the values. Each
            // assignment looks up its own named column, so the order does not change the result.
            input.Int01Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int01Display)]);
            input.Int02Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int02Display)]);
            input.Int03Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int03Display)]);
            input.Int04Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int04Display)]);
            input.Int05Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int05Display)]);
            input.Int06Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int06Display)]);
            input.Int07Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int07Display)]);
            input.Int08Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int08Display)]);
            input.Int09Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int09Display)]);
            input.Int10Display = Utilities.ToString(reader[nameof(ParameterSetValues.Int10Display)]);

            // From here each value is read next to its Display column. Decimal slots use
            // ToNDecimal.
            input.Dec01 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec01)]);
            input.Dec01Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec01Display)]);
            input.Dec02 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec02)]);
            input.Dec02Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec02Display)]);
            input.Dec03 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec03)]);
            input.Dec03Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec03Display)]);
            input.Dec04 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec04)]);
            input.Dec04Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec04Display)]);
            input.Dec05 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec05)]);
            input.Dec05Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec05Display)]);
            input.Dec06 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec06)]);
            input.Dec06Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec06Display)]);
            input.Dec07 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec07)]);
            input.Dec07Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec07Display)]);
            input.Dec08 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec08)]);
            input.Dec08Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec08Display)]);
            input.Dec09 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec09)]);
            input.Dec09Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec09Display)]);
            input.Dec10 = Utilities.ToNDecimal(reader[nameof(ParameterSetValues.Dec10)]);
            input.Dec10Display = Utilities.ToString(reader[nameof(ParameterSetValues.Dec10Display)]);

            // Date slots use ToNDateTime. Unlike CustomerActivity below, this mapping applies no
            // DateTime.MinValue check.
            input.Date01 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date01)]);
            input.Date01Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date01Display)]);
            input.Date02 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date02)]);
            input.Date02Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date02Display)]);
            input.Date03 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date03)]);
            input.Date03Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date03Display)]);
            input.Date04 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date04)]);
            input.Date04Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date04Display)]);
            input.Date05 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date05)]);
            input.Date05Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date05Display)]);
            input.Date06 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date06)]);
            input.Date06Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date06Display)]);
            input.Date07 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date07)]);
            input.Date07Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date07Display)]);
            input.Date08 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date08)]);
            input.Date08Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date08Display)]);
            input.Date09 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date09)]);
            input.Date09Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date09Display)]);
            input.Date10 = Utilities.ToNDateTime(reader[nameof(ParameterSetValues.Date10)]);
            input.Date10Display = Utilities.ToString(reader[nameof(ParameterSetValues.Date10Display)]);

            // Str slots and their Display companions both go through ToString.
            input.Str01 = Utilities.ToString(reader[nameof(ParameterSetValues.Str01)]);
            input.Str01Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str01Display)]);
            input.Str02 = Utilities.ToString(reader[nameof(ParameterSetValues.Str02)]);
            input.Str02Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str02Display)]);
            input.Str03 = Utilities.ToString(reader[nameof(ParameterSetValues.Str03)]);
            input.Str03Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str03Display)]);
            input.Str04 = Utilities.ToString(reader[nameof(ParameterSetValues.Str04)]);
            input.Str04Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str04Display)]);
            input.Str05 = Utilities.ToString(reader[nameof(ParameterSetValues.Str05)]);
            input.Str05Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str05Display)]);
            input.Str06 = Utilities.ToString(reader[nameof(ParameterSetValues.Str06)]);
            input.Str06Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str06Display)]);
            input.Str07 = Utilities.ToString(reader[nameof(ParameterSetValues.Str07)]);
            input.Str07Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str07Display)]);
            input.Str08 = Utilities.ToString(reader[nameof(ParameterSetValues.Str08)]);
            input.Str08Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str08Display)]);
            input.Str09 = Utilities.ToString(reader[nameof(ParameterSetValues.Str09)]);
            input.Str09Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str09Display)]);
            input.Str10 = Utilities.ToString(reader[nameof(ParameterSetValues.Str10)]);
            input.Str10Display = Utilities.ToString(reader[nameof(ParameterSetValues.Str10Display)]);
            
            // Bit slots use ToNBool. Each Display column is still read as a string.
            input.Bit01 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit01)]);
            input.Bit01Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit01Display)]);
            input.Bit02 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit02)]);
            input.Bit02Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit02Display)]);
            input.Bit03 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit03)]);
            input.Bit03Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit03Display)]);
            input.Bit04 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit04)]);
            input.Bit04Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit04Display)]);
            input.Bit05 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit05)]);
            input.Bit05Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit05Display)]);
            input.Bit06 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit06)]);
            input.Bit06Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit06Display)]);
            input.Bit07 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit07)]);
            input.Bit07Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit07Display)]);
            input.Bit08 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit08)]);
            input.Bit08Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit08Display)]);
            input.Bit09 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit09)]);
            input.Bit09Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit09Display)]);
            input.Bit10 = Utilities.ToNBool(reader[nameof(ParameterSetValues.Bit10)]);
            input.Bit10Display = Utilities.ToString(reader[nameof(ParameterSetValues.Bit10Display)]);
        }

        /// <summary>
        /// Replaces the list's contents with every remaining row of the reader. Clear runs first,
        /// so objects from an earlier call never survive, and the list itself must not be null. The
        /// loop asks the single-row PopulateParameterSetValues overload for the next object and
        /// stops at the first null. For example, with three rows left, three objects are added and
        /// the fourth call ends the loop.
        /// </summary>
        public static void FillParameterSetValuesList(List<ParameterSetValues> list, IDataReader reader)
        {
            list.Clear();

            // A null result is the loop's only exit, so the reader is drained to the end of its
            // current result set. NextResult is never called, so any later result sets are left
            // for the caller.
            while (true)
            {
                ParameterSetValues input;
                input = PopulateParameterSetValues(reader);

                if (input == null)
                    break;

                list.Add(input);
            }
        }

        /// <summary>
        /// Advances one row and maps it. It returns null when the reader is null or Read() reports
        /// no further row, and that null is the stop signal for FillYieldEventList. The null test
        /// comes first, so Read() is never called on a null reader.
        /// </summary>
        public static YieldEvent PopulateYieldEvent(IDataReader reader)
        {
            YieldEvent result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new YieldEvent();
                PopulateYieldEvent(result, reader);
            }

            return result;
        }

        /// <summary>
        /// Maps the current row. The column names follow the YieldEvent property names through
        /// nameof.
        /// </summary>
        private static void PopulateYieldEvent(YieldEvent input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // As with ParameterSetValues, one column sets both YieldEventId and RecordId,
            // overriding anything PopulateRecord put into RecordId.
            input.RecordId = input.YieldEventId = Utilities.ToInt(reader[nameof(YieldEvent.YieldEventId)]);
            input.SiteId = Utilities.ToInt(reader[nameof(YieldEvent.SiteId)]);
            input.Name = Utilities.ToString(reader[nameof(YieldEvent.Name)]);
        }

        /// <summary>
        /// Uses the same clear-then-drain pattern. If the reader is null, the first
        /// PopulateYieldEvent call returns null, so the list just ends up empty.
        /// </summary>
        public static void FillYieldEventList(List<YieldEvent> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                YieldEvent input;
                input = PopulateYieldEvent(reader);

                if (input == null)
                    break;

                list.Add(input);
            }
        }

        /// <summary>
        /// Clears result and fills it with one CustomerActivity per remaining row. The single-row
        /// reader overload is private, so code outside Factory reaches this mapping only through
        /// this method.
        /// </summary>
        public static void FillCustomerActivityList(List<CustomerActivity> result, System.Data.IDataReader reader)
        {
            result.Clear();

            while (true)
            {
                CustomerActivity input;
                input = PopulateCustomerActivity(reader);

                if (input == null)
                    break;

                result.Add(input);
            }
        }
        /// <summary>
        /// Reads the next row. It returns null when the reader is null or exhausted, which ends the
        /// loop in FillCustomerActivityList.
        /// </summary>
        private static CustomerActivity PopulateCustomerActivity(IDataReader reader)
        {
            CustomerActivity result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new CustomerActivity();
                PopulateCustomerActivity(result, reader);
            }

            return result;
        }

        private static void PopulateCustomerActivity(CustomerActivity result, IDataReader reader)
        {
            result.CustomerId = Utilities.ToInt(reader[nameof(CustomerActivity.CustomerId)]);
            result.CustomerName = Utilities.ToString(reader[nameof(CustomerActivity.CustomerName)]);
            result.MasterId = Utilities.ToInt(reader[nameof(CustomerActivity.MasterId)]);
            result.MasterName = Utilities.ToString(reader[nameof(CustomerActivity.MasterName)]);
            result.SalesPersonId = Utilities.ToInt(reader[nameof(CustomerActivity.SalesPersonId)]);
            result.SalesPersonName = Utilities.ToString(reader[nameof(CustomerActivity.SalesPersonName)]);
            result.ActualAccomRevenue = Utilities.ToDouble(reader[nameof(CustomerActivity.ActualAccomRevenue)]);
            result.ActualTotalRevenue = Utilities.ToDouble(reader[nameof(CustomerActivity.ActualTotalRevenue)]);
            result.ActualRmNt = Utilities.ToDouble(reader[nameof(CustomerActivity.ActualRmNt)]);
            result.LastAccomRevenue = Utilities.ToDouble(reader[nameof(CustomerActivity.LastAccomRevenue)]);
            result.LastTotalRevenue = Utilities.ToDouble(reader[nameof(CustomerActivity.LastTotalRevenue)]);
            result.LastRmNt = Utilities.ToDouble(reader[nameof(CustomerActivity.LastRmNt)]);
            result.BudgetAccomRevenue = Utilities.ToDouble(reader[nameof(CustomerActivity.BudgetAccomRevenue)]);
            result.BudgetTotalRevenue = Utilities.ToDouble(reader[nameof(CustomerActivity.BudgetTotalRevenue)]);
            // This column name is a string literal rather than nameof. Renaming BudgetRmNt
            // therefore leaves the looked-up column unchanged.
            result.BudgetRmNt = Utilities.ToDouble(reader["budgetRmNt"]);
            result.LastActivity = Utilities.ToString(reader[nameof(CustomerActivity.LastActivity)]);
            // The three dates must be stored before the checks below, because those checks inspect
            // the assigned properties rather than the raw column values.
            result.LastActivityDate = Utilities.ToDateTime(reader[nameof(CustomerActivity.LastActivityDate)]);
            result.ClearedDate = Utilities.ToDateTime(reader[nameof(CustomerActivity.ClearedDate)]);
            result.NextActivityDue = Utilities.ToDateTime(reader[nameof(CustomerActivity.NextActivityDue)]);
            result.CustomerClassification = Utilities.ToString(reader[nameof(CustomerActivity.CustomerClassification)]);

            // DateTime.MinValue stands for no date. A row whose ClearedDate converts to
            // DateTime.MinValue ends with ClearedDate set to null, while any other date is kept
            // exactly as read.
            if (result.ClearedDate == DateTime.MinValue)
                result.ClearedDate = null;

            // The same MinValue-to-null rule is applied to NextActivityDue.
            if (result.NextActivityDue == DateTime.MinValue)
                result.NextActivityDue = null;

            // And to LastActivityDate, even though that property was assigned earlier in the
            // mapping than the other two.
            if (result.LastActivityDate == DateTime.MinValue)
                result.LastActivityDate = null;
        }



        /// <summary>
        /// Advances one row and maps it. It returns null when the reader is null or has no more
        /// rows, which is what stops PopulateServiceReportItemList.
        /// </summary>
        public static ServiceReportItem PopulateServiceReportItem(IDataReader reader)
        {
            ServiceReportItem result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new ServiceReportItem();
                PopulateServiceReportItem(result, reader);
            }

            return result;
        }

        /// <summary>
        /// Maps one service report line from literal column names. These names stay fixed if
        /// ServiceReportItem properties are renamed, and several differ in case from their
        /// property, such as SiteID for SiteId. All sixteen columns are read without a guard and
        /// must be present. Total, GST, TotalIncGST and Rate go through ToDecimal, and the amounts
        /// are copied as given rather than recomputed from each other.
        /// </summary>
        private static void PopulateServiceReportItem(ServiceReportItem input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.Site = Utilities.ToString(reader["Site"]);
            input.Quantity = Utilities.ToInt(reader["Quantity"]);
            input.Total = Utilities.ToDecimal(reader["Total"]);
            input.GST = Utilities.ToDecimal(reader["GST"]);
            input.TotalIncGST = Utilities.ToDecimal(reader["TotalIncGST"]);
            input.ServiceId = Utilities.ToInt(reader["ServiceID"]);
            input.Service = Utilities.ToString(reader["Service"]);
            input.Rate = Utilities.ToDecimal(reader["Rate"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            input.CentreId = Utilities.ToInt(reader["CentreID"]);
            input.CentreName = Utilities.ToString(reader["CentreName"]);
            input.CustomerId = Utilities.ToInt(reader["CustomerID"]);
            input.Customer = Utilities.ToString(reader["Customer"]);
            input.BusinessName = Utilities.ToString(reader["BusinessName"]);
            input.Address = Utilities.ToString(reader["Address"]);
        }

        /// <summary>
        /// Clears the list, then appends one item per remaining row until PopulateServiceReportItem
        /// returns null. An empty reader leaves an empty list.
        /// </summary>
        public static void PopulateServiceReportItemList(List<ServiceReportItem> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                ServiceReportItem t;
                t = PopulateServiceReportItem(reader);

                if (t == null)
                    break;

                list.Add(t);
            }
        }


        /// <summary>
        /// Reads the next row into a new EmployeeDetails, or returns null when the reader is null
        /// or exhausted.
        /// </summary>
        public static EmployeeDetails PopulateEmployeeDetails(IDataReader reader)
        {
            EmployeeDetails result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new EmployeeDetails();
                PopulateEmployeeDetails(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Maps an employee row using literal column names. Every column not wrapped in a
        /// ColumnExists check must exist, or the indexer throws. When an optional column is absent,
        /// its property keeps whatever the newly created EmployeeDetails already held.
        /// </summary>
        private static void PopulateEmployeeDetails(EmployeeDetails input, IDataReader reader)
        {
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);

            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
            input.StandardHoursPerWeek = Utilities.ToDecimal(reader["StandardHoursPerWeek"]);
            // UserID goes through ToNGuid here, while PopulateUserPhoto reads its UserId with
            // ToGuid.
            input.UserId = Utilities.ToNGuid(reader["UserID"]);

            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);

            input.Address1 = Utilities.ToString(reader["Address1"]);
            input.Address2 = Utilities.ToString(reader["Address2"]);
            input.City = Utilities.ToString(reader["City"]);
            // State is read as an integer through ToNInt while Postcode stays a string.
            // ContactState and ContactPostcode below follow the same split.
            input.State = Utilities.ToNInt(reader["State"]);

            input.Postcode = Utilities.ToString(reader["Postcode"]);
            
            input.Mobile = Utilities.ToString(reader["Mobile"]);
            input.DOB = Utilities.ToNDateTime(reader["DOB"]);

            input.Sex = Utilities.ToNInt(reader["Sex"]);
            input.JobTitle = Utilities.ToString(reader["JobTitle"]);
            input.DateHired = Utilities.ToNDateTime(reader["DateHired"]);

            // DateTerminated is optional. Result sets without it leave the property untouched
            // instead of failing on the missing column.
            if (reader.ColumnExists("DateTerminated"))
                input.DateTerminated = Utilities.ToNDateTime(reader["DateTerminated"]); 

            input.SuperannuationFund = Utilities.ToString(reader["SuperannuationFund"]);
            input.SuperannuationFundNumber = Utilities.ToString(reader["SuperannuationFundNumber"]);
            input.BankAccountNumber = Utilities.ToString(reader["BankAccountNumber"]);
            input.BSB = Utilities.ToString(reader["BSB"]);
            input.TaxFileNumber = Utilities.ToString(reader["TaxFileNumber"]);

            input.ContactFirstName = Utilities.ToString(reader["ContactFirstName"]);
            input.ContactLastName = Utilities.ToString(reader["ContactLastName"]);
            input.ContactAddress1 = Utilities.ToString(reader["ContactAddress1"]);
            input.ContactAddress2 = Utilities.ToString(reader["ContactAddress2"]);
            input.ContactCity = Utilities.ToString(reader["ContactCity"]);
            input.ContactState = Utilities.ToNInt(reader["ContactState"]);

            input.ContactPostcode = Utilities.ToString(reader["ContactPostcode"]);
            input.ContactPhone = Utilities.ToString(reader["ContactPhone"]);

            // The document flags ContractReceived, TaxDetailsReceived, FirstAidCert and RSABadge
            // go through ToBool rather than ToNBool.
            input.ContractReceived = Utilities.ToBool(reader["ContractReceived"]);
            input.TaxDetailsReceived = Utilities.ToBool(reader["TaxDetailsReceived"]);

            input.FirstAidCert = Utilities.ToBool(reader["FirstAidCert"]);
            input.RSABadge = Utilities.ToBool(reader["RSABadge"]);

            input.LastReviewDate = Utilities.ToNDateTime(reader["LastReviewDate"]);
            input.NextReviewDate = Utilities.ToNDateTime(reader["NextReviewDate"]);

            input.ContractExpiry = Utilities.ToNDateTime(reader["ContractExpiry"]);
            // VisaStatus uses ToInt, while Sex, State and JobRoleId use ToNInt.
            input.VisaStatus = Utilities.ToInt(reader["VisaStatus"]);
            input.EmailAddress = Utilities.ToString(reader["EmailAddress"]);

            // From here every column is optional and checked by name first. The same method can
            // therefore map both narrower and wider result sets.
            if (reader.ColumnExists("CountryId"))
                input.CountryId = Utilities.ToInt(reader["CountryId"]);

            if (reader.ColumnExists("CountryName"))
                input.CountryName = Utilities.ToString(reader["CountryName"]);

            if (reader.ColumnExists("ContactCountryId"))
                input.ContactCountryId = Utilities.ToInt(reader["ContactCountryId"]);

            if (reader.ColumnExists("ContactCountryName"))
                input.ContactCountryName = Utilities.ToString(reader["ContactCountryName"]);

            if (reader.ColumnExists("EmergencyNote"))
                input.EmergencyNote = Utilities.ToString(reader["EmergencyNote"]);

            // JobRoleId and BirthCountryId use ToNInt, unlike CountryId and ContactCountryId,
            // which use ToInt.
            if (reader.ColumnExists("JobRoleId"))
                input.JobRoleId = Utilities.ToNInt(reader["JobRoleId"]);

            if (reader.ColumnExists("JobRole"))
                input.JobRole = Utilities.ToString(reader["JobRole"]);

            if (reader.ColumnExists("BirthCountryId"))
                input.BirthCountryId = Utilities.ToNInt(reader["BirthCountryId"]);

            if (reader.ColumnExists("BirthCountryName"))
                input.BirthCountryName = Utilities.ToString(reader["BirthCountryName"]);

            // FluentLanguageIds is kept as one string. This mapping does not split it into
            // separate ids.
            if (reader.ColumnExists("FluentLanguageIds"))
                input.FluentLanguageIds = Utilities.ToString(reader["FluentLanguageIds"]);
        }

        /// <summary>
        /// Reads the next row into a new UserPhoto, or returns null when the reader is null or
        /// exhausted.
        /// </summary>
        public static UserPhoto PopulateUserPhoto(IDataReader reader)
        {
            UserPhoto result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new UserPhoto();
                PopulateUserPhoto(result, reader);
            }
            return result;
        }

        /// <summary>
        /// UserId through LastName are required columns, and ImageContent is converted with
        /// ToByteArray. UserPhotoId, JobTitle and SiteName are mapped only when the result set
        /// includes them.
        /// </summary>
        private static void PopulateUserPhoto(UserPhoto input, IDataReader reader)
        {
            input.UserId = Utilities.ToGuid(reader["UserId"]);
            input.ImageFileName = Utilities.ToString(reader["ImageFileName"]);
            input.ImageContent = Utilities.ToByteArray(reader["ImageContent"]);

            input.EmployeeId = Utilities.ToNInt(reader["EmployeeId"]);
            input.SiteId = Utilities.ToNInt(reader["SiteId"]);
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);

            if (reader.ColumnExists("UserPhotoId"))
                input.UserPhotoId = Utilities.ToInt(reader["UserPhotoId"]);

            if (reader.ColumnExists("JobTitle"))
                input.JobTitle = Utilities.ToString(reader["JobTitle"]);

            if (reader.ColumnExists("SiteName"))
                input.SiteName = Utilities.ToString(reader["SiteName"]);
        }

        /// <summary>
        /// Clears the list and adds one UserPhoto per remaining row, stopping at the first null
        /// from PopulateUserPhoto.
        /// </summary>
        public static void PopulateUserPhotoList(List<UserPhoto> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                UserPhoto t;
                t = PopulateUserPhoto(reader);

                if (t == null)
                    break;

                list.Add(t);
            }
        }

        /// <summary>
        /// Reads the next row into a DepartmentManagerInfo, or returns null when the reader is null
        /// or exhausted.
        /// </summary>
        public static DepartmentManagerInfo PopulateDepartmentManagerPhoto(IDataReader reader)
        {
            DepartmentManagerInfo result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new DepartmentManagerInfo();
                PopulateDepartmentManagerPhoto(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Fills a nested UserPhoto with the same columns and ColumnExists guards that
        /// PopulateUserPhoto uses. The mapping is copied inline rather than calling that method, so
        /// a column change there must be repeated here to keep both in step.
        /// </summary>
        private static void PopulateDepartmentManagerPhoto(DepartmentManagerInfo input, IDataReader reader)
        {
            // A fresh UserPhoto is created for each row before any of its fields are set, so each
            // manager entry gets its own photo object.
            input.UserPhoto = new UserPhoto();
            input.UserPhoto.UserId = Utilities.ToGuid(reader["UserId"]);
            input.UserPhoto.ImageFileName = Utilities.ToString(reader["ImageFileName"]);
            input.UserPhoto.ImageContent = Utilities.ToByteArray(reader["ImageContent"]);

            input.UserPhoto.EmployeeId = Utilities.ToNInt(reader["EmployeeId"]);
            input.UserPhoto.SiteId = Utilities.ToNInt(reader["SiteId"]);
            input.UserPhoto.FirstName = Utilities.ToString(reader["FirstName"]);
            input.UserPhoto.LastName = Utilities.ToString(reader["LastName"]);

            if (reader.ColumnExists("UserPhotoId"))
                input.UserPhoto.UserPhotoId = Utilities.ToInt(reader["UserPhotoId"]);

            if (reader.ColumnExists("JobTitle"))
                input.UserPhoto.JobTitle = Utilities.ToString(reader["JobTitle"]);

            if (reader.ColumnExists("SiteName"))
                input.UserPhoto.SiteName = Utilities.ToString(reader["SiteName"]);

            // HasPhoto and the two manager flags are required columns. They are read last and go
            // through ToBool.
            input.HasPhoto = Utilities.ToBool(reader["HasPhoto"]);
            input.IsGeneralManager = Utilities.ToBool(reader["IsGeneralManager"]);
            input.IsAssistantGeneralManager = Utilities.ToBool(reader["IsAssistantGeneralManager"]);
        }

        /// <summary>
        /// Clears the list and adds one DepartmentManagerInfo per remaining row until
        /// PopulateDepartmentManagerPhoto returns null.
        /// </summary>
        public static void PopulateDepartmentManagerPhotoList(List<DepartmentManagerInfo> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                DepartmentManagerInfo t;
                t = PopulateDepartmentManagerPhoto(reader);

                if (t == null)
                    break;

                list.Add(t);
            }
        }


        /// <summary>
        /// Reads the next row into a new DepartmentLabel, or returns null when the reader is null
        /// or exhausted.
        /// </summary>
        public static DepartmentLabel PopulateDepartmentLabel(IDataReader reader)
        {
            DepartmentLabel result = null;
            if ((reader != null) && (reader.Read()))
            {
                result = new DepartmentLabel();
                PopulateDepartmentLabel(result, reader);
            }
            return result;
        }

        /// <summary>
        /// Like ParameterSetValues and YieldEvent, this runs PopulateRecord first and then sets
        /// RecordId and DepartmentLabelId from one column.
        /// </summary>
        private static void PopulateDepartmentLabel(DepartmentLabel input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            input.RecordId = input.DepartmentLabelId = Utilities.ToInt(reader[nameof(DepartmentLabel.DepartmentLabelId)]);
            input.DepartmentId = Utilities.ToInt(reader[nameof(DepartmentLabel.DepartmentId)]);
            // The three label columns are named through nameof and read without a guard, so each
            // must be present in the row.
            input.Label1 = Utilities.ToString(reader[nameof(DepartmentLabel.Label1)]);
            input.Label2 = Utilities.ToString(reader[nameof(DepartmentLabel.Label2)]);
            input.Label3 = Utilities.ToString(reader[nameof(DepartmentLabel.Label3)]);
        }

        /// <summary>
        /// Clears the list and adds one DepartmentLabel per remaining row. The loop stops when
        /// PopulateDepartmentLabel returns null, which also happens at once for a null reader.
        /// </summary>
        public static void PopulateDepartmentLabelList(List<DepartmentLabel> list, IDataReader reader)
        {
            list.Clear();

            while (true)
            {
                DepartmentLabel t;
                t = PopulateDepartmentLabel(reader);

                if (t == null)
                    break;

                list.Add(t);
            }
        }
    }
}
