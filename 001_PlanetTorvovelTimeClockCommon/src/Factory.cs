/*
 * Maps rows from an IDataReader onto entity objects for budgets, site structure, KPIs, sites,
 * departments and related types. Most entities follow a three-step pattern. A single-row method
 * calls Read and returns either a new entity or null when there is no reader or no further row. A
 * row-level Populate method copies named columns from the current row into an existing object
 * through the Utilities converters, without moving the reader. A list method clears the caller's
 * list and keeps calling the single-row method until it returns null. Several row-level methods
 * call PopulateRecord first and then set RecordId from the entity's own key column, and optional
 * columns are read only after ColumnExists confirms them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        #region Budget

        /// <summary>
        /// Fills a Budget from the row the reader is already on, without calling Read, so the
        /// caller must have advanced the reader first.
        /// </summary>
        private static void PopulateBudget(
            Budget input,
            IDataReader reader)
        {
            // PopulateRecord runs before the key is read, so the RecordId assigned from BudgetID
            // on the next line takes precedence over any RecordId value PopulateRecord sets.
            PopulateRecord(input, reader);

            input.RecordId = Utilities.ToInt(reader["BudgetID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.DateStart = Utilities.ToDateTime(reader["DateStart"]);
            input.DateEnd = Utilities.ToDateTime(reader["DateEnd"]);
            input.BudgetVersion = Utilities.ToNByte(reader["BudgetVersion"]);
            input.MaxBudgetVersion = Utilities.ToNByte(reader["MaxBudgetVersion"]);
            input.CountOfBudgetForecasts = Utilities.ToInt(reader["CountOfBudgetForecasts"]);
            input.CountOfBudgetKpis = Utilities.ToInt(reader["CountOfBudgetKpis"]);

            input.IsCurrent = Utilities.ToBool(reader["IsCurrent"]);
        }
        #endregion
        #region SubCentreHierarchy

        /// <summary>
        /// Consumes exactly one row per call and returns a new entity, or null when reader is null
        /// or Read reports no further row; the list method relies on that null to stop.
        /// </summary>
        public static SubCentreHierarchy PopulateSubCentreHierarchy(
            IDataReader reader)
        {
            SubCentreHierarchy entity = null;
            if (reader != null && reader.Read())
            {
                entity = new SubCentreHierarchy();
                PopulateSubCentreHierarchy(entity, reader);
            }

            return entity;
        }

        /// <summary>
        /// Copies the department, roster-centre, centre and sub-centre columns of the current row;
        /// unlike most mappers here it does not call PopulateRecord, and it does not advance the
        /// reader.
        /// </summary>
        public static void PopulateSubCentreHierarchy(
            SubCentreHierarchy input,
            IDataReader reader)
        {
            input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            input.DepartmentName = Utilities.ToString(reader["DepartmentName"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            input.RosterCentreName = Utilities.ToString(reader["RosterCentreName"]);
            input.CentreId = Utilities.ToInt(reader["CentreId"]);
            input.CentreName = Utilities.ToString(reader["CentreName"]);
            input.CentreAccountCode = Utilities.ToString(reader["CentreAccountCode"]);
            input.CentreType = Utilities.ToString(reader["CentreType"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreId"]);
            input.SubCentreName = Utilities.ToString(reader["SubCentreName"]);
            input.SubCentreAccountCode = Utilities.ToString(reader["SubCentreAccountCode"]);
        }

        /// <summary>
        /// The list must not be null, because it is cleared first, and any previous contents are
        /// discarded. The loop stops at the first null, so a null reader gives an empty list rather
        /// than an exception. Example: with three rows, Read succeeds three times, the fourth call
        /// returns null, and the list holds three entities.
        /// </summary>
        public static void PopulateSubCentreHierarchyList(
            List<SubCentreHierarchy> list, 
            IDataReader reader)
        {
            list.Clear();
            SubCentreHierarchy entity = null;
            while ((entity = PopulateSubCentreHierarchy(reader)) != null)
            {
                list.Add(entity);
            }
        }

        #endregion
        #region KPIType

        /// <summary>
        /// Follows the same one-row contract as the other single-row methods and returns null once
        /// no row remains.
        /// </summary>
        public static KPIType KPIType(IDataReader reader)
        {
            KPIType entity = null;
            if (reader != null && reader.Read())
            {
                entity = new KPIType();
                PopulateKPIType(entity, reader);
            }

            return entity;
        }

        public static void PopulateKPIType(
            KPIType input,
            IDataReader reader)
        {
            PopulateRecord(input, reader);
            // The chained assignment gives RecordId and KpiTypeId the same value. For example, a
            // KPITypeID of 12 sets both to 12, and because it runs after PopulateRecord it takes
            // precedence.
            input.RecordId = input.KpiTypeId = Utilities.ToInt(reader["KPITypeID"]);
            input.Name = Utilities.ToString(reader["Name"]);

            // KPITypeGroupId is read only when the result set contains it, so queries without that
            // column can still use this mapper; the property then keeps whatever value it already
            // held.
            if (reader.ColumnExists("KPITypeGroupId"))
            {
                input.KPITypeGroupId = Utilities.ToInt(reader["KPITypeGroupId"]);
            }
        }
        #endregion
        #region KpiView

        /// <summary>
        /// Returns one KpiView per call, or null when the reader is null or exhausted.
        /// </summary>
        public static KpiView PopulateKpiView(
          IDataReader reader)
        {
            KpiView entity = null;
            if (reader != null && reader.Read())
            {
                entity = new KpiView();
                PopulateKpiView(entity, reader);
            }

            return entity;
        }

        /// <summary>
        /// Maps a flattened KPI row that carries the whole site-structure path from site to
        /// sub-centre plus cost and ratio figures. PopulateRecord is not called, so RecordId comes
        /// only from the RecordId column.
        /// </summary>
        private static void PopulateKpiView(
          KpiView input,
          IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            input.CentreId = Utilities.ToInt(reader["CentreId"]);
            input.SubCentreId = Utilities.ToInt(reader["SubCentreId"]);
            input.RecordId = Utilities.ToInt(reader["RecordId"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.Percentage = Utilities.ToDecimal(reader["Percentage"]);
            input.CoverCost = Utilities.ToDecimal(reader["CoverCost"]);
            input.DailyCost = Utilities.ToDecimal(reader["DailyCost"]);
            input.EstimatedSpend = Utilities.ToDecimal(reader["EstimatedSpend"]);
            input.KpiTypeId = Utilities.ToInt(reader["KpiTypeId"]);
            input.KpiDataTypeId = Utilities.ToByte(reader["KpiDataTypeId"]);
            input.OnCost = Utilities.ToNDecimal(reader["OnCost"]);
            input.IsKeyRatio = Utilities.ToBool(reader["IsKeyRatio"]);
            input.IsKeyImprovementRatio = Utilities.ToBool(reader["IsKeyImprovementRatio"]);
            input.TimeOfDay = Utilities.ToInt(reader["TimeOfDay"]);
            input.DateUpdated = Utilities.ToDateTime(reader["DateUpdated"]);
            input.UpdatedBy = Utilities.ToString(reader["UpdatedBy"]);
        }

        /// <summary>
        /// Clears the list, then appends one KpiView per remaining row until the single-row method
        /// returns null; a null reader leaves the list empty.
        /// </summary>
        public static void PopulateKpiViewList(
            List<KpiView> list,
            IDataReader reader)
        {
            list.Clear();
            KpiView entity = null;
            while ((entity = PopulateKpiView(reader)) != null)
            {
                list.Add(entity);
            }
        }
        #endregion
        #region KPIRedundant

        /// <summary>
        /// Reads one row into a new KPIRedundant, or returns null when the reader is null or has no
        /// further row.
        /// </summary>
        public static KPIRedundant PopulateKPIRedundant(IDataReader reader)
        {
            KPIRedundant entity = null;
            if (reader != null && reader.Read())
            {
                entity = new KPIRedundant();
                PopulateKPIRedundant(entity, reader);
            }

            return entity;
        }

        /// <summary>
        /// Maps a KPI row together with the site name, data-type and type names, budget link and
        /// action details. Centre, sub-centre, budget, on-cost and action columns go through the
        /// N-prefixed converters, while the key, site and type columns use the plain ones.
        /// </summary>
        private static void PopulateKPIRedundant(
            KPIRedundant input,
            IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["KPIRedundantID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.CentreId = Utilities.ToNInt(reader["CentreID"]);
            input.Name = Utilities.ToString(reader["Name"]);

            input.SubCentreId = Utilities.ToNInt(reader["SubCentreID"]);
            input.SiteName = Utilities.ToString(reader["SiteName"]);

            input.KPIDataTypeId = Utilities.ToByte(reader["KPIDataTypeID"]);
            input.KPIDataTypeName = Utilities.ToString(reader["KPIDataTypeName"]);
            input.KPITypeId = Utilities.ToInt(reader["KPITypeID"]);
            input.KPITypeName = Utilities.ToString(reader["KPITypeName"]);
            input.BudgetId = Utilities.ToNInt(reader["BudgetId"]);
            input.BudgetVersion = Utilities.ToNByte(reader["BudgetVersion"]);

            input.Percentage = Utilities.ToDecimal(reader["Percentage"]);
            input.CoverCost = Utilities.ToDecimal(reader["CoverCost"]);
            input.DailyCost = Utilities.ToDecimal(reader["DailyCost"]);
            input.EstimatedSpend = Utilities.ToDecimal(reader["EstimatedSpend"]);
            input.OnCost = Utilities.ToNDecimal(reader["OnCost"]);
            input.IsKeyRatio = Utilities.ToBool(reader["IsKeyRatio"]);
            input.IsKeyImprovementRatio = Utilities.ToBool(reader["IsKeyImprovementRatio"]);
            input.TimeOfDay = Utilities.ToInt(reader["TimeOfDay"]);
            // The integer is cast straight to SiteStructureLevel. C# does not validate enum casts,
            // so a value with no matching member is kept as a plain number instead of failing.
            input.KpiLevel = (Enums.SiteStructureLevel)Utilities.ToInt(reader["KpiLevel"]);
            input.ActionKey = Utilities.ToNGuid(reader["ActionKey"]);
            input.ActionDescription = Utilities.ToString(reader["ActionDescription"]);
            input.ActionDate = Utilities.ToNDateTime(reader["ActionDate"]);
        }

        /// <summary>
        /// Clears the list and appends one KPIRedundant per remaining row, stopping at the first
        /// null from the single-row method.
        /// </summary>
        public static void PopulateKPIRedundantList(
            List<KPIRedundant> list,
            IDataReader reader)
        {
            list.Clear();
            KPIRedundant entity = null;
            while ((entity = PopulateKPIRedundant(reader)) != null)
            {
                list.Add(entity);
            }
        }
        #endregion
        #region SiteStructure

        /// <summary>
        /// Reads one row. The single includeNames flag is passed on as all four name flags of the
        /// six-argument row-level overload.
        /// </summary>
        public static SiteStructure PopulateSiteStructure(
            IDataReader reader,
            Boolean includeNames)
        {
            SiteStructure entity = null;
            if (reader != null && reader.Read())
            {
                entity = new SiteStructure();
                PopulateSiteStructure(entity, reader, includeNames);
            }

            return entity;
        }

        /// <summary>
        /// SiteAvailability has no separate row-level mapper: the three columns are copied inline
        /// after Read. Null is returned under the same conditions as the other single-row methods.
        /// </summary>
        public static SiteAvailability PopulateSiteAvailability(IDataReader reader)
        {
            SiteAvailability entity = null;
            if (reader != null && reader.Read())
            {
                entity = new SiteAvailability();
                entity.SiteId = Utilities.ToInt(reader["SiteId"]);
                entity.Date = Utilities.ToDateTime(reader["Date"]);
                entity.Availability = Utilities.ToInt(reader["Availability"]);
            }
            return entity;
        }

        /// <summary>
        /// Convenience overload that applies one flag to all four name groups. For example,
        /// includeNames=false reads only the six ID columns, so the query need not return any name
        /// column.
        /// </summary>
        public static void PopulateSiteStructureList(
            List<SiteStructure> list,
            IDataReader reader,
            Boolean includeNames)
        {
            PopulateSiteStructureList(
                list, 
                reader, 
                includeNames, 
                includeNames, 
                includeNames, 
                includeNames);
        }

        /// <summary>
        /// Unlike the other list methods, this one calls reader.Read directly instead of going
        /// through a single-row method, so the reader must not be null. The list is cleared first
        /// and then receives one new SiteStructure per row until Read returns false.
        /// </summary>
        public static void PopulateSiteStructureList(
            List<SiteStructure> list,
            IDataReader reader,
            Boolean includeOName,
            Boolean includeSName,
            Boolean includeDName,
            Boolean includeRCCSCNames)
        {
            list.Clear();
            while (reader.Read())
            {
                SiteStructure input = new SiteStructure();
                PopulateSiteStructure(
                    input,
                    reader,
                    includeOName,
                    includeSName,
                    includeDName,
                    includeRCCSCNames);

                list.Add(input);
            }
        }

        /// <summary>
        /// Single-flag form of the row-level mapper; it does not advance the reader and expects it
        /// to be positioned on a row.
        /// </summary>
        public static void PopulateSiteStructure(
            SiteStructure input,
            IDataReader reader,
            Boolean includeNames)
        {
            PopulateSiteStructure(
                input, 
                reader, 
                includeNames, 
                includeNames, 
                includeNames, 
                includeNames);
        }

        /// <summary>
        /// The organisation and site IDs are read with ToInt and the four lower-level IDs with
        /// ToNInt, and all six are always read. Each flag enables one group of name columns, so one
        /// mapper serves queries that return only some of the names.
        /// </summary>
        public static void PopulateSiteStructure(
            SiteStructure input,
            IDataReader reader,
            Boolean includeOName,
            Boolean includeSName,
            Boolean includeDName,
            Boolean includeRCCSCNames)
        {
            input.OrganisationId = Utilities.ToInt(reader["OrganisationId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.DepartmentId = Utilities.ToNInt(reader["DepartmentId"]);
            input.RosterCentreId = Utilities.ToNInt(reader["RosterCentreId"]);
            input.CentreId = Utilities.ToNInt(reader["CentreId"]);
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreId"]);

            // When a flag is false, the matching properties are left untouched rather than
            // cleared, so a reused object keeps its old names.
            if (includeOName) input.OrganisationName = Utilities.ToString(reader["OrganisationName"]);
            if (includeSName) input.SiteName = Utilities.ToString(reader["SiteName"]);
            if (includeDName) input.DepartmentName = Utilities.ToString(reader["DepartmentName"]);
            if (includeRCCSCNames)
            {
                input.RosterCentreName = Utilities.ToString(reader["RosterCentreName"]);
                input.CentreName = Utilities.ToString(reader["CentreName"]);
                input.SubCentreName = Utilities.ToString(reader["SubCentreName"]);
                // Display indexes are read only when includeRCCSCNames is true and the column is
                // present. With the flag false they are skipped even if the result set contains
                // them.
                if (reader.ColumnExists("CentreDisplayIndex")) input.CentreDisplayIndex = Utilities.ToInt(reader["CentreDisplayIndex"]);
                if (reader.ColumnExists("SubCentreDisplayIndex")) input.SubCentreDisplayIndex = Utilities.ToInt(reader["SubCentreDisplayIndex"]);
            }
        }
        #endregion
        #region Site

        /// <summary>
        /// Reads one row into a new Site, or returns null when the reader is null or has no further
        /// row.
        /// </summary>
        public static Site PopulateSite(
            IDataReader reader)
        {
            Site entity = null;
            if (reader != null && reader.Read())
            {
                entity = new Site();
                PopulateSite(entity, reader);
            }

            return entity;
        }

        /// <summary>
        /// Row-level site mapper. PopulateRecord runs first, then SiteID is written to both
        /// RecordId and SiteId. Every unguarded column must be present in the result set; only the
        /// columns wrapped in ColumnExists checks may be missing.
        /// </summary>
        private static void PopulateSite(
            Site input,
            IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.StarRating = Utilities.ToNDecimal(reader["StarRating"]);
            input.IsResort = Utilities.ToBool(reader["IsResort"]);
            input.StandardHoursPerWeek = Utilities.ToDecimal(reader["StandardHoursPerWeek"]);
            input.MaximumShiftHours = Utilities.ToInt(reader["MaximumShiftHours"]);
            input.LengthOfBreak = Utilities.ToInt(reader["LengthOfBreak"]);
            input.ServerTimeOffset = Utilities.ToDecimal(reader["ServerTimeOffset"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);

            input.CompleteFinancialsDateStart = Utilities.ToDateTime(reader["CompleteFinancialsDateStart"]);
            input.CompleteFinancialsDateEnd = Utilities.ToDateTime(reader["CompleteFinancialsDateEnd"]);
            input.CompleteFinancialsBudgetDateStart = Utilities.ToDateTime(reader["CompleteFinancialsBudgetDateStart"]);
            input.CompleteFinancialsBudgetDateEnd = Utilities.ToDateTime(reader["CompleteFinancialsBudgetDateEnd"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            input.AbbreviatedName = Utilities.ToString(reader["AbbreviatedName"]);
            input.SalesForecastSourceId = Utilities.ToInt(reader["SalesForecastSourceId"]);

            input.SMSUsername = Utilities.ToString(reader["SMSUsername"]);
            input.SMSPassword = Utilities.ToString(reader["SMSPassword"]);

            input.MailServer = Utilities.ToString(reader["MailServer"]);
            input.MailPort = Utilities.ToInt(reader["MailPort"]);
            input.MailUsername = Utilities.ToString(reader["MailUsername"]);
            input.MailPassword = Utilities.ToString(reader["MailPassword"]);
            input.MailSender = Utilities.ToString(reader["MailSender"]);
            input.MailSSLRequired = Utilities.ToBool(reader["MailSSLRequired"]);
            input.NumberOfRooms = Utilities.ToInt(reader["NumberOfRooms"]);
            input.CanDelete = Utilities.ToBool(reader["CanDelete"]);

            // LicenseKey, CountryId and CountryName are each checked separately, so a query may
            // return any subset of them; a missing one leaves its property unchanged.
            if (reader.ColumnExists("LicenseKey"))
            {
                input.LicenseKey = Utilities.ToGuid(reader["LicenseKey"]);
            }

            if (reader.ColumnExists("CountryId"))
            {
                input.CountryId = Utilities.ToInt(reader["CountryId"]);
            }

            if (reader.ColumnExists("CountryName"))
            {
                input.CountryName = Utilities.ToString(reader["CountryName"]);
            }

            // The three locale identifiers are read here as integers, and their display names are
            // read separately from their own name columns a few lines below.
            input.LcidGeneral = Utilities.ToInt(reader["LcidGeneral"]);
            input.LcidNumberFormat = Utilities.ToInt(reader["LcidNumberFormat"]);
            input.LcidDateFormat = Utilities.ToInt(reader["LcidDateFormat"]);
            input.DateFormatMY = Utilities.ToString(reader["DateFormatMY"]);
            input.LayoutLevel = Utilities.ToInt(reader["LayoutLevel"]);

            input.LcidGeneralName = Utilities.ToString(reader["LcidGeneralName"]);
            input.LcidNumberFormatName = Utilities.ToString(reader["LcidNumberFormatName"]);
            input.LcidDateFormatName = Utilities.ToString(reader["LcidDateFormatName"]);

            input.DMForecastLocking = Utilities.ToInt(reader["DMForecastLocking"]);

            // The last three settings use the same optional-column handling, so older or narrower
            // site queries still map without them.
            if (reader.ColumnExists("MiscAccountCode"))
            {
                input.MiscAccountCode = Utilities.ToString(reader["MiscAccountCode"]);
            }

            if (reader.ColumnExists("YieldOverbookingCount"))
            {
                input.YieldOverbookingCount = Utilities.ToInt(reader["YieldOverbookingCount"]);
            }

            if (reader.ColumnExists("InflationForecastSpend"))
            {
                input.InflationForecastSpend = Utilities.ToDecimal(reader["InflationForecastSpend"]);
            }
        }

        /// <summary>
        /// Clears the list and appends one Site per remaining row, stopping at the first null; a
        /// null reader leaves the list empty.
        /// </summary>
        public static void PopulateSiteList(
            List<Site> list,
            IDataReader reader)
        {
            list.Clear();
            Site entity = null;
            while ((entity = PopulateSite(reader)) != null)
            {
                list.Add(entity);
            }
        }
        #endregion
        #region SiteServiceEntity

        /// <summary>
        /// Lightweight mapping that reads only SiteID and Name inline from one row. It does not
        /// call PopulateRecord.
        /// </summary>
        public static SiteServiceEntity PopulateSiteServiceEntity(
            IDataReader reader)
        {
            SiteServiceEntity entity = null;
            if (reader != null && reader.Read())
            {
                entity = new SiteServiceEntity();
                entity.SiteId = Utilities.ToInt(reader["SiteID"]);
                entity.Name = Utilities.ToString(reader["Name"]);
            }

            return entity;
        }

        /// <summary>
        /// Clears the list and appends one SiteServiceEntity per row until the single-row method
        /// returns null.
        /// </summary>
        public static void PopulateSiteServiceEntityList(
            List<SiteServiceEntity> list,
            IDataReader reader)
        {
            list.Clear();
            SiteServiceEntity entity = null;
            while ((entity = PopulateSiteServiceEntity(reader)) != null)
            {
                list.Add(entity);
            }
        }

        /// <summary>
        /// Same as PopulateSiteServiceEntity, but also reads CompetitionPropName unconditionally,
        /// so the result set must contain that column.
        /// </summary>
        public static SiteServiceEntity PopulateSiteServiceEntityWithCompetition(
    IDataReader reader)
        {
            SiteServiceEntity entity = null;
            if (reader != null && reader.Read())
            {
                entity = new SiteServiceEntity();
                entity.SiteId = Utilities.ToInt(reader["SiteID"]);
                entity.Name = Utilities.ToString(reader["Name"]);
                entity.CompetitionPropname = Utilities.ToString(reader["CompetitionPropName"]);
            }

            return entity;
        }

        /// <summary>
        /// List form of the competition mapper. It requires a result set that includes
        /// CompetitionPropName for every row.
        /// </summary>
        public static void PopulateSiteServiceEntityWithCompetitionList(
            List<SiteServiceEntity> list,
            IDataReader reader)
        {
            list.Clear();
            SiteServiceEntity entity = null;
            while ((entity = PopulateSiteServiceEntityWithCompetition(reader)) != null)
            {
                list.Add(entity);
            }
        }
        #endregion
        #region Department

        /// <summary>
        /// Reads one row into a new Department, or returns null when the reader is null or has no
        /// further row.
        /// </summary>
        public static Department PopulateDepartment(
            IDataReader reader)
        {
            Department entity = null;
            if (reader != null && reader.Read())
            {
                entity = new Department();
                PopulateDepartment(entity, reader);
            }

            return entity;
        }

        /// <summary>
        /// Row-level department mapper. It runs PopulateRecord first, then copies the department
        /// key into both DepartmentId and RecordId.
        /// </summary>
        private static void PopulateDepartment(
            Department input,
            IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentID"]);
            // Copying DepartmentId after PopulateRecord has run gives the same effect as the
            // chained key assignments used by the other mappers.
            input.RecordId = input.DepartmentId;
            input.OrganisationId = Utilities.ToInt(reader["OrganisationID"]);
            input.DepartmentGroupId = Utilities.ToNInt(reader["DepartmentGroupID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.Description = Utilities.ToString(reader["Description"]);
            input.IsBudgeting = Utilities.ToBool(reader["IsBudgeting"]);
            input.IsRostering = Utilities.ToBool(reader["IsRostering"]);
            input.BudgetTypeId = Utilities.ToByte(reader["BudgetTypeID"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
            input.CanDelete = Utilities.ToBool(reader["CanDelete"]);
            input.HasTransactions = Utilities.ToBool(reader["HasTransactions"]);
            // IsEnabled is set to true for every mapped department; it is not read from any
            // column.
            input.IsEnabled = true;
            input.SMSActivated = Utilities.ToBool(reader["SMSActivated"]);

            // IsPrimary and DepartmentBusinessAreaID are optional columns and are read only when
            // the query returns them.
            if (reader.ColumnExists("IsPrimary"))
            {
                input.IsPrimary = Utilities.ToBool(reader["IsPrimary"]);
            }

            if (reader.ColumnExists("DepartmentBusinessAreaID"))
            {
                input.DepartmentBusinessAreaID = Utilities.ToNInt(reader["DepartmentBusinessAreaID"]);
            }
        }

        /// <summary>
        /// Clears the list and appends one Department per remaining row, stopping at the first
        /// null.
        /// </summary>
        public static void PopulateDepartmentList(
            List<Department> list,
            IDataReader reader)
        {
            list.Clear();
            Department entity = null;
            while ((entity = PopulateDepartment(reader)) != null)
            {
                list.Add(entity);
            }
        }
        #endregion
        #region SiteDepartment

        /// <summary>
        /// Single-row factory named after the type. It returns null when the reader is null or
        /// exhausted.
        /// </summary>
        public static SiteDepartment SiteDepartment(
            IDataReader reader)
        {
            SiteDepartment entity = null;
            if (reader != null && reader.Read())
            {
                entity = new SiteDepartment();
                PopulateSiteDepartment(entity, reader);
            }

            return entity;
        }

        public static void PopulateSiteDepartment(
            SiteDepartment input,
            IDataReader reader)
        {
            PopulateRecord(input, reader);
            // The chained assignment writes SiteDepartmentID into both RecordId and
            // SiteDepartmentId, after PopulateRecord has run.
            input.RecordId = input.SiteDepartmentId = Utilities.ToInt(reader["SiteDepartmentID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentID"]);
        }

        /// <summary>
        /// Clears the list and fills it by repeated calls to the SiteDepartment factory until it
        /// returns null.
        /// </summary>
        public static void FillSiteDepartmentList(
            List<SiteDepartment> list,
            IDataReader reader)
        {
            list.Clear();
            SiteDepartment entity = null;
            while ((entity = SiteDepartment(reader)) != null)
            {
                list.Add(entity);
            }
        }
        #endregion
        #region DepartmentGroup

        /// <summary>
        /// Single-row factory for DepartmentGroup, using the same null-on-no-row contract.
        /// </summary>
        public static DepartmentGroup DepartmentGroup(
            IDataReader reader)
        {
            DepartmentGroup entity = null;
            if (reader != null && reader.Read())
            {
                entity = new DepartmentGroup();
                PopulateDepartmentGroup(entity, reader);
            }

            return entity;
        }

        public static void PopulateDepartmentGroup(
            DepartmentGroup input,
            IDataReader reader)
        {
            PopulateRecord(input, reader);
            // DepartmentGroupID becomes both RecordId and DepartmentGroupId, overriding any
            // RecordId value set by PopulateRecord.
            input.RecordId = input.DepartmentGroupId = Utilities.ToInt(reader["DepartmentGroupID"]);
            input.DepartmentTypeId = Utilities.ToInt(reader["DepartmentTypeID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
        }

        /// <summary>
        /// Clears the list and fills it by repeated calls to the DepartmentGroup factory until it
        /// returns null.
        /// </summary>
        public static void FillDepartmentGroupList(
            List<DepartmentGroup> list,
            IDataReader reader)
        {
            list.Clear();
            DepartmentGroup entity = null;
            while ((entity = DepartmentGroup(reader)) != null)
            {
                list.Add(entity);
            }
        }
        #endregion
        #region Pickup

        /// <summary>
        /// Reads one row into a new Pickup through the two-argument PopulatePickup overload, or
        /// returns null when there is no reader or no row left.
        /// </summary>
        public static Pickup PopulatePickup(IDataReader reader)
        {
            Pickup entity = null;
            if (reader != null && reader.Read())
            {
                entity = new Pickup();
                PopulatePickup(entity, reader);
            }

            return entity;
        }
        #endregion
    }
}
