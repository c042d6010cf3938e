/*
 * Reads and writes the licence, lookup, dashboard, batch job, parameter set, cache, import,
 * publisher and decision tables as PostgreSQL statements built in this partial class. Each public
 * method writes its SQL text and passes it with named parameters made by P, or with an entity's
 * SqlParameters converted by Inputs, to the shared Read, ReadList, Execute or Scalar helpers. The
 * Factory populators turn the readers into entities. Most saves that replace earlier rows do so in
 * one statement, pairing a delete or update CTE with an insert, so the key conditions in those
 * CTEs decide which rows are replaced. SavePublisher and SaveSitePublisher get their new ids back
 * through a returning clause and write them onto the entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Npgsql;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Licences, lookups and reference data, dashboards, batch jobs, publishers and their
    /// decisions, parameter sets and the results cached for them.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>
        /// An entity's SqlParameters as plain inputs by name, for SQL that names them itself.
        /// </summary>
        static List<NpgsqlParameter> Inputs(IEnumerable<SqlParameter> parameters)
        {
            // ToNpgsql converts each SqlParameter the entity supplies, so the list holds one
            // Npgsql parameter per input in the same order; an entity with no parameters gives an
            // empty list.
            List<NpgsqlParameter> result = parameters.Select(ToNpgsql).ToList();
            foreach (NpgsqlParameter parameter in result)
            {
                // Whatever direction the conversion carried over, every parameter is made a plain
                // input, so the SQL only receives values; new ids come back through returning
                // clauses read by Scalar, not through output parameters.
                parameter.Direction = ParameterDirection.Input;
            }
            // A List rather than an array is returned so callers such as SavePublisher and
            // SaveBatchHistoricalAverageCurveCachedResults can append their own parameters before
            // calling ToArray.
            return result;
        }

        #region License

        /// <summary>The licences, with whether no site uses the licence key any more.</summary>
        public List<License> ListLicense(Guid? licenseKey)
        {
            // The null test on @licenseKey makes the key optional: null lists every licence, and a
            // key lists only its rows. CanDelete is worked out per licence by the correlated not
            // exists, and is true only when no Site row still carries that LicenseKey.
            return ReadList<License>(
                @"select l.*, not exists (select 1 from Site s where s.LicenseKey = l.LicenseKey) as CanDelete
                  from License l where (@licenseKey is null or l.LicenseKey = @licenseKey) order by l.LicenseId",
                Factory.PopulateLicenseList, P("licenseKey", licenseKey));
        }

        /// <summary>
        /// The licence keys of the sites the user works at: the employee's site, the sites that
        /// the user's authorisations name directly or through a site group, and every site of the
        /// user's organisation where an authorisation covers the whole organisation.
        /// </summary>
        public List<Guid> ListLicenseKeyByUserId(Guid userId)
        {
            // AuthorisationCoversSite is concatenated into the text inside the exists, so it can
            // use the aliases a (UserRoleAuth), u (aspnet_Users) and s (the outer Site row). The
            // employee branch and the authorisation branch are alternatives joined by or. distinct
            // then collapses sites that share a key, or are reached both ways, into one Guid.
            return Read(
                @"select distinct s.LicenseKey from Site s
                  where s.LicenseKey is not null
                    and (s.SiteID in (select SiteID from Employee where UserID = @userId)
                         or exists (select 1 from UserRoleAuth a join aspnet_Users u on u.UserId = a.UserId
                                    where a.UserId = @userId and " + AuthorisationCoversSite + "))",
                reader =>
                {
                    // The lambda builds the list itself, so a user with no matching sites gets an
                    // empty list rather than null.
                    List<Guid> keys = new List<Guid>();
                    while (reader.Read())
                    {
                        // Column 0 is the only selected column, LicenseKey, and the not null
                        // filter in the SQL keeps database nulls away from GetGuid.
                        keys.Add(reader.GetGuid(0));
                    }
                    return keys;
                },
                P("userId", userId));
        }

        #endregion

        #region Lookups

        public TimeType GetTimeType(int timeTypeId)
        {
            // Each Get lookup in this region reads one row by its id with a single-row factory;
            // the List lookups use ReadList with a list populator.
            return Read("select * from TimeType where TimeTypeID = @timeTypeId", Factory.TimeType, P("timeTypeId", timeTypeId));
        }

        public Weekday GetWeekday(int weekdayId)
        {
            return Read("select * from Weekday where WeekdayID = @weekdayId", Factory.Weekday, P("weekdayId", weekdayId));
        }

        public List<Weekday> ListWeekday()
        {
            // DisplayIndex gives the display order of the days, and WeekdayID breaks ties so equal
            // indexes still come back in a fixed order.
            return ReadList<Weekday>("select * from Weekday order by DisplayIndex, WeekdayID", Factory.FillWeekdayList);
        }

        public TagVersion GetLatestTagVersion()
        {
            // Sorting descending on TagVersionID and taking one row returns the row with the
            // highest id.
            return Read("select * from TagVersion order by TagVersionID desc limit 1", Factory.PopulateTagVersion);
        }

        public Country GetCountry(int countryId)
        {
            return Read("select * from Country where CountryId = @countryId", Factory.Country, P("countryId", countryId));
        }

        public List<Country> ListCountry()
        {
            // Name then CountryId, the same tiebreak pattern the other name-sorted lookups use.
            return ReadList<Country>("select * from Country order by Name, CountryId", Factory.FillCountryList);
        }

        public List<State> ListState(int? countryId)
        {
            // Only StateId, Name and ShortName are selected, so PopulateStateList sees just those
            // three columns. A null countryId lists the states of every country, ordered by name.
            return ReadList<State>(
                "select StateId, Name, ShortName from State where (@countryId is null or CountryId = @countryId) order by Name, StateId",
                Factory.PopulateStateList, P("countryId", countryId));
        }

        public List<Language> ListLanguage()
        {
            return ReadList<Language>("select * from Language order by Name, LanguageId", Factory.FillLanguageList);
        }

        public List<Culture> ListCulture()
        {
            // Cultures sort by EnglishName, and LCID breaks ties between equal names.
            return ReadList<Culture>("select * from Culture order by EnglishName, LCID", Factory.PopulateCultureList);
        }

        public ContactInformation GetContactInformation(int contactInformationId)
        {
            return Read("select * from ContactInformation where ContactInformationID = @contactInformationId", Factory.ContactInformation,
                P("contactInformationId", contactInformationId));
        }

        /// <summary>The lookup types, each with whether no lookup value is of that type.</summary>
        public List<LookupType> ListLookupType(int? lookupTypeId)
        {
            // The same CanDelete pattern as ListLicense: a type can be deleted only while no
            // LookupValue refers to it. A null lookupTypeId lists every type.
            return ReadList<LookupType>(
                @"select t.*, not exists (select 1 from LookupValue v where v.LookupTypeId = t.LookupTypeId) as CanDelete
                  from LookupType t where (@lookupTypeId is null or t.LookupTypeId = @lookupTypeId) order by t.Name, t.LookupTypeId",
                Factory.PopulateLookupTypeList, P("lookupTypeId", lookupTypeId));
        }

        /// <summary>The values of the lookup type i, of the organisation and of the site where given.</summary>
        public List<LookupValue> ListLookupValue(int i, int? orgId, int? siteId)
        {
            // i is bound as @lookupTypeId and always filters. The organisation and site filters
            // are each skipped when null, so passing both as null lists every value of the type
            // across all organisations and sites.
            return ReadList<LookupValue>(
                @"select * from LookupValue
                  where LookupTypeId = @lookupTypeId and (@orgId is null or OrganisationId = @orgId) and (@siteId is null or SiteId = @siteId)
                  order by DisplayIndex, LookupValueId",
                Factory.PopulateLookupValueList, P("lookupTypeId", i), P("orgId", orgId), P("siteId", siteId));
        }

        public List<MetaDataType> ListMetaDataType()
        {
            return ReadList<MetaDataType>("select * from MetaDataType order by MetaDataTypeID", Factory.FillMetaDataTypeList);
        }

        public List<MetaDataTypeGroup> ListMetaDataTypeGroup()
        {
            return ReadList<MetaDataTypeGroup>("select * from MetaDataTypeGroup order by MetaDataTypeGroupID", Factory.FillMetaDataTypeGroupList);
        }

        #endregion

        #region Culture settings

        public void SaveOrganisationCultureSettings(int organisationId, int lcidGeneral, int lcidNumberFormat, int lcidDateFormat, string dateFormatMY, int layoutLevel, string currentUser)
        {
            // Writes the five culture fields of one organisation and stamps DateUpdated with the
            // database's localtimestamp and UpdatedBy with currentUser. An organisationId with no
            // row matches nothing, and nothing changes.
            Execute(
                @"update Organisation set LcidGeneral = @lcidGeneral, LcidNumberFormat = @lcidNumberFormat, LcidDateFormat = @lcidDateFormat,
                         DateFormatMY = @dateFormatMY, LayoutLevel = @layoutLevel, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                  where OrganisationID = @organisationId",
                P("organisationId", organisationId), P("lcidGeneral", lcidGeneral), P("lcidNumberFormat", lcidNumberFormat),
                P("lcidDateFormat", lcidDateFormat), P("dateFormatMY", dateFormatMY), P("layoutLevel", layoutLevel), P("currentUser", currentUser));
        }

        public void SaveSiteCultureSettings(int siteId, int lcidGeneral, int lcidNumberFormat, int lcidDateFormat, string dateFormatMY, int layoutLevel, string currentUser)
        {
            // The same update as SaveOrganisationCultureSettings, applied to one Site row chosen
            // by SiteID.
            Execute(
                @"update Site set LcidGeneral = @lcidGeneral, LcidNumberFormat = @lcidNumberFormat, LcidDateFormat = @lcidDateFormat,
                         DateFormatMY = @dateFormatMY, LayoutLevel = @layoutLevel, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                  where SiteID = @siteId",
                P("siteId", siteId), P("lcidGeneral", lcidGeneral), P("lcidNumberFormat", lcidNumberFormat),
                P("lcidDateFormat", lcidDateFormat), P("dateFormatMY", dateFormatMY), P("layoutLevel", layoutLevel), P("currentUser", currentUser));
        }

        #endregion

        #region Site metadata

        /// <summary>
        /// The metadata values of the sites with the names of their types, each site's and type's
        /// latest first.
        /// </summary>
        public List<SiteMetaData> ListSiteMetaData(int? siteId, int? metaDataTypeId, int? metaDataTypeGroup, DateTime? dateStart)
        {
            // Each filter is skipped when its argument is null. The left join keeps metadata whose
            // type row is missing, with DisplayName null, but a given metaDataTypeGroup compares
            // against t's group and so drops such rows. dateStart must match exactly. Within each
            // site and type the newest DateStart comes first, and rows without a start date come
            // last.
            return ReadList<SiteMetaData>(
                @"select m.SiteId, m.MetaDataTypeId, m.DateStart, m.Value, m.IsBalance, t.DisplayName
                  from SiteMetaData m left join MetaDataType t on t.MetaDataTypeID = m.MetaDataTypeId
                  where (@siteId is null or m.SiteId = @siteId) and (@metaDataTypeId is null or m.MetaDataTypeId = @metaDataTypeId)
                    and (@metaDataTypeGroup is null or t.MetaDataTypeGroupId = @metaDataTypeGroup)
                    and (@dateStart is null or m.DateStart = @dateStart)
                  order by m.SiteId, m.MetaDataTypeId, m.DateStart desc nulls last",
                Factory.PopulateSiteMetaDataList, P("siteId", siteId), P("metaDataTypeId", metaDataTypeId),
                P("metaDataTypeGroup", metaDataTypeGroup), P("dateStart", dateStart));
        }

        /// <summary>
        /// Saves the value of a site's metadata type from a start date: the value that started on
        /// the entry's old start date (its start date when it has none) takes the new start date,
        /// value and balance flag; with no such value, a new one is added.
        /// </summary>
        public void SaveSiteMetaData(SiteMetaData entry)
        {
            // changed updates the row whose start date equals oldDateStart, and "is not distinct
            // from" lets a null date match a stored null. The insert runs only when changed
            // returned no row, so a call either rewrites one value or adds one, never both.
            // Example: DateStart D, OldDateStart null and NewDateStart E move the row on D to E
            // with the new value. With both null, the row on D keeps D and only Value and
            // IsBalance change.
            Execute(
                @"with changed as (
                      update SiteMetaData set DateStart = @newDateStart, Value = @value, IsBalance = @isBalance,
                             DateUpdated = localtimestamp, UpdatedBy = @currentUser
                      where SiteId = @siteId and MetaDataTypeId = @metaDataTypeId and DateStart is not distinct from @oldDateStart
                      returning 1)
                  insert into SiteMetaData (SiteId, MetaDataTypeId, DateStart, Value, IsBalance, DateCreated, CreatedBy)
                  select @siteId, @metaDataTypeId, @newDateStart, @value, @isBalance, localtimestamp, @currentUser
                  where not exists (select 1 from changed)",
                P("siteId", entry.SiteId), P("metaDataTypeId", entry.MetaDataTypeId), P("oldDateStart", entry.OldDateStart ?? entry.DateStart),
                P("newDateStart", entry.NewDateStart ?? entry.DateStart), P("value", entry.Value), P("isBalance", entry.IsBalance),
                P("currentUser", entry.CurrentUser));
        }

        #endregion

        #region Dashboards

        /// <summary>Dashboard layouts with the names of what each is for.</summary>
        const string DashboardConfigQuery =
            @"select d.DashboardConfigId, d.OrgId, o.Name as OrgName, d.SiteId, s.Name as SiteName, d.SiteGroupId, d.DepartmentId,
                     dp.Name as DepartmentName, d.RoleId, r.RoleName, d.UserName, d.DashboardType, d.LayoutXml, d.IsDefault, d.Description,
                     d.Priority
              from DashboardConfig d
              left join Organisation o on o.OrganisationID = d.OrgId
              left join Site s on s.SiteID = d.SiteId
              left join Department dp on dp.DepartmentID = d.DepartmentId
              left join aspnet_Roles r on r.RoleId = d.RoleId ";

        /// <summary>
        /// Reuses the list populator for single-row queries and returns its first config, or null
        /// when the reader has no rows.
        /// </summary>
        static DashboardConfig FirstDashboardConfig(IDataReader reader)
        {
            List<DashboardConfig> list = new List<DashboardConfig>();
            Factory.PopulateDefaultDashboardConfigs(list, reader);
            return list.FirstOrDefault();
        }

        public DashboardConfig GetDashboardConfig(int dashboardConfigId)
        {
            // DashboardConfigQuery ends with a space, so a where clause can be appended directly.
            // Because every join is a left join, a config whose organisation, site, department or
            // role row is missing still comes back, with null names.
            return Read(DashboardConfigQuery + "where d.DashboardConfigId = @dashboardConfigId", FirstDashboardConfig,
                P("dashboardConfigId", dashboardConfigId));
        }

        /// <summary>The user's own layout of the dashboard (by priority, then the latest).</summary>
        public DashboardConfig GetDashboardConfig(string userName, DashboardType dashboardType)
        {
            // lower on both sides makes the user name match without regard to case. Among several
            // layouts the lowest Priority wins, layouts without a priority come last, and equal
            // priorities go to the highest id.
            return Read(
                DashboardConfigQuery +
                @"where lower(d.UserName) = lower(@userName) and d.DashboardType = @dashboardType
                  order by d.Priority nulls last, d.DashboardConfigId desc limit 1",
                FirstDashboardConfig, P("userName", userName), P("dashboardType", dashboardType));
        }

        /// <summary>The default layouts of the dashboard, or of every dashboard for DashboardType.All.</summary>
        public List<DashboardConfig> ListDefaultDashboardConfig(DashboardType type)
        {
            List<DashboardConfig> list = new List<DashboardConfig>();
            // The lambda fills the outer list and returns it. The value Read hands back is not
            // kept, and the same list is returned below. @dashboardType = 0 lets the type whose
            // value is 0 list the defaults of every type, ordered by type, then by priority with
            // nulls last, then by id.
            Read(
                DashboardConfigQuery +
                @"where d.IsDefault and (@dashboardType = 0 or d.DashboardType = @dashboardType)
                  order by d.DashboardType, d.Priority nulls last, d.DashboardConfigId",
                reader => { Factory.PopulateDefaultDashboardConfigs(list, reader); return list; }, P("dashboardType", type));
            return list;
        }

        /// <summary>Adds the layout (no id) or updates it, and returns it as saved.</summary>
        public DashboardConfig SaveDashboardConfig(int? dashboardConfigId, int? orgId, int? siteId, int? siteGroupId, int? departmentId, Guid? roleId, string userName, DashboardType dashboardType, string layoutXml, bool isDefault, string description, int? priority, string currentUser)
        {
            // A null dashboardConfigId chooses the insert, and any other value chooses the update
            // of that id. Both texts end with returning DashboardConfigId, so Scalar gives the
            // row's id either way. The same parameter list goes to both.
            object id = Scalar(dashboardConfigId == null
                ? @"insert into DashboardConfig (OrgId, SiteId, SiteGroupId, DepartmentId, RoleId, UserName, DashboardType, LayoutXml, IsDefault,
                                                 Description, Priority, DateCreated, CreatedBy)
                    values (@orgId, @siteId, @siteGroupId, @departmentId, @roleId, @userName, @dashboardType, @layoutXml, @isDefault,
                            @description, @priority, localtimestamp, @currentUser)
                    returning DashboardConfigId"
                : @"update DashboardConfig set OrgId = @orgId, SiteId = @siteId, SiteGroupId = @siteGroupId, DepartmentId = @departmentId,
                           RoleId = @roleId, UserName = @userName, DashboardType = @dashboardType, LayoutXml = @layoutXml, IsDefault = @isDefault,
                           Description = @description, Priority = @priority, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                    where DashboardConfigId = @dashboardConfigId
                    returning DashboardConfigId",
                P("dashboardConfigId", dashboardConfigId), P("orgId", orgId), P("siteId", siteId), P("siteGroupId", siteGroupId),
                P("departmentId", departmentId), P("roleId", roleId), P("userName", userName), P("dashboardType", dashboardType),
                P("layoutXml", layoutXml), P("isDefault", isDefault), P("description", description), P("priority", priority),
                P("currentUser", currentUser));
            // A null id gives null. Otherwise the row is read back through GetDashboardConfig, so
            // the caller also gets the joined organisation, site, department and role names, at
            // the cost of a second query.
            return id == null ? null : GetDashboardConfig(Convert.ToInt32(id));
        }

        /// <summary>Deletes the layout; false when there was none with that id.</summary>
        public bool DeleteDashboardConfig(int dashboardConfigId)
        {
            // Execute's count of affected rows is compared with zero. DashboardConfigId picks at
            // most one row, so the result is true exactly when that layout existed.
            return Execute("delete from DashboardConfig where DashboardConfigId = @dashboardConfigId", P("dashboardConfigId", dashboardConfigId)) > 0;
        }

        #endregion

        #region Batch jobs and report parameters

        /// <summary>Batch jobs with the name of their status.</summary>
        const string BatchJobQuery =
            "select b.*, st.Name as Status from BatchJob b left join BatchJobStatus st on st.BatchJobStatusID = b.BatchJobStatusID ";

        public BatchJob GetBatchJob(int batchJobId)
        {
            // BatchJobQuery ends with a space and left joins the status, so a job whose
            // BatchJobStatusID has no status row still comes back, with Status null.
            return Read(BatchJobQuery + "where b.BatchJobID = @batchJobId", Factory.BatchJob, P("batchJobId", batchJobId));
        }

        /// <summary>The jobs started on the days from dateStart to dateEnd (or since dateStart), latest first.</summary>
        public List<BatchJob> ListBatchJob(DateTime dateStart, DateTime? dateEnd)
        {
            // Both bounds are cast to date, which drops their times. The range runs from midnight
            // of dateStart's day up to, but not including, midnight after dateEnd's day, because
            // date + 1 is the next day in PostgreSQL. A dateStart at 15:00 still includes a job
            // started at 08:00 that day. A null dateEnd leaves the range open. Jobs with the same
            // StartTime list the higher BatchJobID first.
            return ReadList<BatchJob>(
                BatchJobQuery +
                @"where b.StartTime >= @dateStart::date and (@dateEnd is null or b.StartTime < @dateEnd::date + 1)
                  order by b.StartTime desc, b.BatchJobID desc",
                Factory.PopulateBatchJobList, P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>Keeps a report's parameters and returns the key they are kept under.</summary>
        public Guid InsertReportParam(string name, string paramString, string currentUser)
        {
            // ReportParamId comes back from returning and is unboxed with a cast to Guid, which
            // throws if Scalar yields anything other than a Guid, null included.
            return (Guid)Scalar(
                @"insert into ReportParam (Name, ParamString, DateCreated, CreatedBy) values (@name, @paramString, localtimestamp, @currentUser)
                  returning ReportParamId",
                P("name", name), P("paramString", paramString), P("currentUser", currentUser));
        }

        #endregion

        #region Parameter sets

        public List<ParameterSetType> ListParameterSetType()
        {
            return ReadList<ParameterSetType>("select * from ParameterSetType order by ParameterSetTypeId", Factory.FillParameterSetTypeList);
        }

        public List<ParameterSetValues> ListParameterSetValues(int? siteId, int? pmsIntervalParameterSetID)
        {
            // The argument pmsIntervalParameterSetID is bound as @parameterSetTypeId and filters
            // ParameterSetTypeId. Either argument given as null drops its filter.
            return ReadList<ParameterSetValues>(
                @"select * from ParameterSetValues
                  where (@siteId is null or SiteId = @siteId) and (@parameterSetTypeId is null or ParameterSetTypeId = @parameterSetTypeId)
                  order by SiteId, ParameterSetTypeId, ParameterSetValuesId",
                Factory.FillParameterSetValuesList, P("siteId", siteId), P("parameterSetTypeId", pmsIntervalParameterSetID));
        }

        /// <summary>The parameter sets of the type named by the key.</summary>
        public List<ParameterSetValues> ListParameterSetValuesByKey(string dashboardParamKey)
        {
            // The type is matched by its exact Name, so a key that names no type gives an empty
            // list.
            return ReadList<ParameterSetValues>(
                @"select v.* from ParameterSetValues v join ParameterSetType t on t.ParameterSetTypeId = v.ParameterSetTypeId
                  where t.Name = @key order by v.SiteId, v.ParameterSetValuesId",
                Factory.FillParameterSetValuesList, P("key", dashboardParamKey));
        }

        /// <summary>Gives the site a parameter set of each type it has none of yet.</summary>
        public void InitParameterSetValues(int siteId)
        {
            // The not exists check makes repeated calls harmless. With types 1, 2 and 3 and a site
            // that already has type 2, one run adds rows for 1 and 3, and a second run adds none.
            // CreatedBy gets the fixed text 'InitParameterSetValues' rather than a user name.
            Execute(
                @"insert into ParameterSetValues (ParameterSetTypeId, SiteId, DateCreated, CreatedBy)
                  select t.ParameterSetTypeId, @siteId, localtimestamp, 'InitParameterSetValues' from ParameterSetType t
                  where not exists (select 1 from ParameterSetValues v where v.SiteId = @siteId and v.ParameterSetTypeId = t.ParameterSetTypeId)
                  order by t.ParameterSetTypeId",
                P("siteId", siteId));
        }

        #endregion

        #region Cached results

        /// <summary>The pickup figures that the pickup cache keeps (PickupCachedResults), by property.</summary>
        static readonly string[] PickupCachedColumns =
        {
            "SiteId", "DateEndPeriod", "Period", "KpiTypeId", "DayMarkerRate", "EstimatedPickupRate", "EstimatedPickupRateAS", "EstimatedWash",
            "GroupWashLast", "Holdings", "HoldingsLast", "HoldingsRateLast", "Lo1Rate", "LowYieldHoldings", "LowYieldHoldingsInDemand", "Rate",
            "RateBudget", "RateForecast", "RateLast", "RoomsAvailable", "RoomsAvailableLast", "RoomsSoldBudget", "RoomsSoldForecast",
            "RoomsSoldLast", "TotalPickup", "TotalPickupAS", "PublicRatesBookings", "RecentDemandPublic", "VeryRecentDemandPublic",
            "RecentDemandTotal", "HistoricalDate", "HistoricalEvent", "GroupHoldings", "GroupAccomRevenue", "GroupHoldingsLast",
            "GroupAccomRevenueLast", "AllotmentHoldings", "AllotmentRevenue", "SmoothedDatesCount", "RecentDemandLevelCount", "AccomRevenue",
            "AccomRevenueLast", "AccomRevenueHoldingsLast", "AccomRevenueForecast", "AccomRevenueBudget", "TotalPickupWasZero",
            "AvgProjectedRevPar", "AvgProjectedHoldings", "AvgEstimateRate"
        };

        /// <summary>The revenue and payroll figures that the yield dashboard cache keeps, by property.</summary>
        static readonly string[] YieldDashboardCachedColumns =
        {
            "SiteId", "UserId", "CentreId", "Name", "Date", "DontShowSales", "DateStart", "DateEnd", "EstimateRevenue", "ActualRevenue",
            "DMForecastRevenue", "GMForecastRevenue", "BudgetRevenue", "ActualLastRevenue", "EstimateLastRevenue", "TimecardRevenue",
            "TimecardLastRevenue", "RosterRevenue", "GMForecastPayroll", "BudgetPayroll", "ActualPayroll", "ActualLastPayroll", "GFBActual",
            "GFBForecast", "GFBBudget", "GFBActualLast", "GFBActualLastMonth", "DivisorActual1", "DivisorForecast1", "DivisorEstimate1",
            "DivisorBudget1", "DivisorActualLast1", "DivisorActual2", "DivisorEstimate2", "DivisorForecast2", "DivisorBudget2",
            "DivisorActualLast2", "DivisorKpiName", "EstimateProfit", "IsCustomKPIPL", "ActualProfit", "ForecastProfit", "BudgetProfit",
            "ActualLastProfit", "EstimateLastProfit", "EmployeeActual", "EmployeeForecast", "EmployeeBudget", "EmployeeActualLast",
            "EmployeeActualLastMonth", "EnergyActual", "EnergyForecast", "EnergyBudget", "EnergyActualLast", "CompetitorActual",
            "CompetitorForecast", "CompetitorBudget", "CompetitorActualLast", "HoldingsActual", "HoldingsForecast", "HoldingsBudget",
            "HoldingsActualLast", "CentreKpiId", "KpiDataTypeId", "KpiLevel", "KpiLevelId", "KpiSiteId"
        };

        /// <summary>
        /// Keeps an item in the cache table of a parameter set, with the item's properties of those
        /// names as the columns, in place of the rows kept before for the same key columns.
        /// </summary>
        static void SaveCachedResult(string table, int parameterSetValuesId, object item, string[] columns, string[] keyColumns, string currentUser)
        {
            // Each column name is looked up by reflection as a public property of the item's type.
            // GetProperty returns null for a name the type lacks, and GetValue then throws, so
            // every name in the column array must exist on the item. Null property values become
            // DBNull.Value, which is sent as SQL NULL. Each parameter is named after its column.
            List<NpgsqlParameter> parameters = columns
                .Select(column => new NpgsqlParameter(column, item.GetType().GetProperty(column).GetValue(item, null) ?? DBNull.Value))
                .ToList();
            // These two are added after the column parameters, so no column may be named
            // parameterSetValuesId or currentUser.
            parameters.Add(P("parameterSetValuesId", parameterSetValuesId));
            parameters.Add(P("currentUser", currentUser));
            // With keyColumns {"DateEndPeriod"}, {1} becomes " and DateEndPeriod =
            // @DateEndPeriod", which reuses that column's own parameter. The removed CTE runs even
            // though nothing reads it, and all parts share one snapshot, so the delete cannot
            // reach the row being inserted. Key columns are compared with "=", so a null key value
            // matches no earlier row and nothing is removed.
            Execute(string.Format(
                @"with removed as (delete from {0} where ParameterSetValuesId = @parameterSetValuesId{1})
                  insert into {0} (ParameterSetValuesId, {2}, DateCreated, CreatedBy)
                  values (@parameterSetValuesId, {3}, localtimestamp, @currentUser)",
                table,
                string.Concat(keyColumns.Select(c => " and " + c + " = @" + c)),
                string.Join(", ", columns),
                string.Join(", ", columns.Select(c => "@" + c))),
                parameters.ToArray());
        }

        /// <summary>Keeps the pickup figures of a day for the parameter set, in place of the day's earlier ones.</summary>
        public void SavePickupCachedResults(int parameterSetValuesId, Pickup pickupItem, string currentUser)
        {
            // DateEndPeriod is the only key, so each parameter set keeps one pickup row per period
            // end date, and saving that date again replaces the row.
            SaveCachedResult("PickupCachedResults", parameterSetValuesId, pickupItem, PickupCachedColumns, new[] { "DateEndPeriod" }, currentUser);
        }

        public void SaveBatchPickupCachedResults(int parameterSetValuesId, List<Pickup> pickupList, string currentUser)
        {
            // Each item is saved by its own SaveCachedResult statement, in list order. An empty
            // list does nothing, and a later item with the same DateEndPeriod replaces an earlier
            // one.
            foreach (Pickup pickup in pickupList)
            {
                SavePickupCachedResults(parameterSetValuesId, pickup, currentUser);
            }
        }

        /// <summary>Keeps each centre's figures of a day for the parameter set, in place of the earlier ones.</summary>
        public void SaveBatchYieldDashboardCachedResults(int parameterSetValuesId, List<CentreRevenuePayroll> crpList, string currentUser)
        {
            // Same per-item pattern as the pickup batch, with one statement per centre item.
            foreach (CentreRevenuePayroll item in crpList)
            {
                // The key is CentreId plus Date, so each parameter set keeps one row per centre
                // and day, and the last item with a given pair is the one kept.
                SaveCachedResult("YieldDashboardCachedResults", parameterSetValuesId, item, YieldDashboardCachedColumns,
                    new[] { "CentreId", "Date" }, currentUser);
            }
        }

        /// <summary>Keeps the demand curve points for the parameter set, in place of the earlier ones of each level and day.</summary>
        public void SaveBatchHistoricalAverageCurveCachedResults(int parameterSetValuesId, List<SiteDemandCurve> hacList, string currentUser)
        {
            foreach (SiteDemandCurve curve in hacList)
            {
                // The curve's own SqlParameters must supply @SiteDemandCurveId, @SiteId,
                // @DemandLevelId, @DaysOut and @DemandPercent under those names. Inputs makes them
                // plain inputs, and the two shared values are appended.
                List<NpgsqlParameter> parameters = Inputs(curve.SqlParameters());
                parameters.Add(P("parameterSetValuesId", parameterSetValuesId));
                parameters.Add(P("currentUser", currentUser));
                // Unlike SaveCachedResult, the key uses "is not distinct from", so a null
                // DemandLevelId or DaysOut replaces earlier rows with null there. SiteId is not
                // part of the key, so within one parameter set each level and day hold a single
                // row, whatever its site.
                Execute(
                    @"with removed as (delete from HistoricalAverageCurveCachedResults where ParameterSetValuesId = @parameterSetValuesId
                                           and DemandLevelId is not distinct from @DemandLevelId and DaysOut is not distinct from @DaysOut)
                      insert into HistoricalAverageCurveCachedResults (ParameterSetValuesId, SiteDemandCurveId, SiteId, DemandLevelId, DaysOut,
                                                                       DemandPercent, DateCreated, CreatedBy)
                      values (@parameterSetValuesId, @SiteDemandCurveId, @SiteId, @DemandLevelId, @DaysOut, @DemandPercent, localtimestamp, @currentUser)",
                    parameters.ToArray());
            }
        }

        /// <summary>Empties every cache of the parameter set.</summary>
        public void DeleteCachedResults(int parameterSetValueId)
        {
            // Three delete statements share one command text, separated by semicolons and all
            // bound to the single @id. A parameter set with no cached rows simply deletes nothing.
            Execute(
                @"delete from PickupCachedResults where ParameterSetValuesId = @id;
                  delete from YieldDashboardCachedResults where ParameterSetValuesId = @id;
                  delete from HistoricalAverageCurveCachedResults where ParameterSetValuesId = @id",
                P("id", parameterSetValueId));
        }

        /// <summary>
        /// Brings the food and beverage forecast of a centre of the organisation's site into its
        /// cache, day by day over the dates: the covers, revenue and spend, guests in house, capture
        /// rate and walk-ins of the department manager's working forecast (DMForecast; a week ending
        /// on Sunday, weekday 1 Sunday to 7 Saturday), in place of the days' earlier figures and
        /// with the settings they were brought in under.
        /// </summary>
        public void ImportCachedResultsFBByPeriod(int orgId, int siteId, int centreId, DateTime dateStart, DateTime dateEnd, bool showProjection, bool adjustForConferences)
        {
            // f.DateWeekEnding::date - (8 - f.WeekdayID) % 7 turns the week-ending Sunday and a
            // weekday into the day itself. WeekdayID 1 gives (8-1)%7 = 0, the Sunday; 2 gives 6
            // days earlier, the Monday; 7 gives 1, the Saturday. Only rows not flagged IsOriginal
            // are taken. The delete clears the whole inclusive range even where no forecast day
            // exists. NbrRoom, UserTotal and Rate go into Quantity, Revenue and Rate.
            Execute(
                @"with forecast as materialized (
                      select f.SiteID, f.CentreID, f.DateWeekEnding::date - (8 - f.WeekdayID) % 7 as Day, f.NbrRoom, f.UserTotal, f.Rate,
                             f.GuestsInHouse, f.CaptureRate, f.ExternalWalkIns
                      from DMForecast f join Site s on s.SiteID = f.SiteID
                      where s.OrganisationID = @orgId and f.SiteID = @siteId and f.CentreID = @centreId and not f.IsOriginal),
                  removed as (delete from CachedResultsFB where SiteId = @siteId and CentreId = @centreId
                                  and Date::date between @dateStart::date and @dateEnd::date)
                  insert into CachedResultsFB (SiteId, CentreId, Date, Quantity, Revenue, Rate, GuestsInHouse, CaptureRate, ExternalWalkIns,
                                               ShowProjection, AdjustForConferences, DateCreated)
                  select SiteID, CentreID, Day, NbrRoom, UserTotal, Rate, GuestsInHouse, CaptureRate, ExternalWalkIns,
                         @showProjection, @adjustForConferences, localtimestamp
                  from forecast where Day between @dateStart::date and @dateEnd::date",
                P("orgId", orgId), P("siteId", siteId), P("centreId", centreId), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("showProjection", showProjection), P("adjustForConferences", adjustForConferences));
        }

        #endregion

        #region Imports

        /// <summary>
        /// Brings the site's general ledger lines from the accounting system (MyobImport) that are
        /// not in yet into its sales: each day's lines of an account code become the sale of the
        /// sub-centre (or else the centre) of the site's organisation with that account code, in
        /// place of the sale imported for it before; the lines are then marked imported.
        /// </summary>
        public void MyobSiteSpecificImport(int siteId)
        {
            // The first lateral takes the lowest-id SubCentre of the organisation with the line's
            // AccountCode. The Centre lateral joins only when no sub-centre matched, so a
            // sub-centre wins and supplies its parent CentreId. Lines matching neither keep a null
            // CentreId: they form no sale and are not stamped, so a later run picks them up again.
            // Example: two lines on one day for sub-centre 7 of centre 3, with quantities 2 and 1
            // and amounts 20 and 10, become one sale of quantity 3, Total 30 and CostPerItem 10. A
            // zero quantity gives a null CostPerItem through nullif.
            Execute(
                @"with lines as materialized (
                      select m.MyobImportId, m.Date::date as Day, m.Quantity, m.Amount,
                             coalesce(sc.CentreId, c.CentreId) as CentreId, sc.SubCentreId
                      from MyobImport m
                      join Site s on s.SiteID = m.SiteId
                      left join lateral (
                          select x.SubCentreId, x.CentreId from SubCentre x join Centre xc on xc.CentreId = x.CentreId
                          join RosterCentre xr on xr.RosterCentreId = xc.RosterCentreId join Department xd on xd.DepartmentID = xr.DepartmentId
                          where xd.OrganisationID = s.OrganisationID and x.AccountCode = m.AccountCode
                          order by x.SubCentreId limit 1) sc on true
                      left join lateral (
                          select y.CentreId from Centre y join RosterCentre yr on yr.RosterCentreId = y.RosterCentreId
                          join Department yd on yd.DepartmentID = yr.DepartmentId
                          where yd.OrganisationID = s.OrganisationID and y.AccountCode = m.AccountCode
                          order by y.CentreId limit 1) c on sc.SubCentreId is null
                      where m.SiteId = @siteId and m.DateImported is null),
                  sales as (
                      select CentreId, SubCentreId, Day, sum(Quantity) as Quantity, sum(Amount) as Amount
                      from lines where CentreId is not null group by CentreId, SubCentreId, Day),
                  removed as (
                      delete from Sale x using sales n
                      where x.SiteID = @siteId and x.CentreID = n.CentreId and x.SubCentreID is not distinct from n.SubCentreId
                        and x.DateOfSaleStart::date = n.Day and x.TotalTypeID = 1),
                  added as (
                      insert into Sale (SiteID, CentreID, SubCentreID, DateOfSaleStart, DateOfSaleEnd, Quantity, CostPerItem, UserTotal, Total,
                                        TotalTypeID, DateCreated, CreatedBy)
                      select @siteId, CentreId, SubCentreId, Day, Day, Quantity, Amount / nullif(Quantity, 0), Amount, Amount, 1,
                             localtimestamp, 'MyobSiteSpecificImport'
                      from sales)
                  update MyobImport set DateImported = localtimestamp
                  where MyobImportId in (select MyobImportId from lines where CentreId is not null)",
                P("siteId", siteId));
        }

        #endregion

        #region Publishers

        public List<Publisher> ListPublisher()
        {
            return ReadList<Publisher>("select * from Publisher order by Name, PublisherId", Factory.PopulatePublisherList);
        }

        /// <summary>The publishers that publish for some organisation or site.</summary>
        public List<Publisher> ListActivePublisher()
        {
            // A publisher counts as active when at least one SitePublisher row refers to it,
            // whatever that row's organisation or site.
            return ReadList<Publisher>(
                @"select p.* from Publisher p where exists (select 1 from SitePublisher sp where sp.PublisherId = p.PublisherId)
                  order by p.Name, p.PublisherId",
                Factory.PopulatePublisherList);
        }

        public Publisher GetPublisherByName(string publisherName)
        {
            // When several publishers share the name, the one with the lowest PublisherId is
            // returned.
            return Read("select * from Publisher where Name = @name order by PublisherId limit 1", Factory.PopulatePublisher,
                P("name", publisherName));
        }

        /// <summary>Installs the publisher (no id yet: it gets its id back) or updates it.</summary>
        public void SavePublisher(Publisher publisher)
        {
            // The entity's SqlParameters supply @Name, @AssemblyName and @PublisherId. A
            // PublisherId of 0 marks a publisher that is not stored yet and chooses the insert,
            // and any other value updates that row. Both texts return the id.
            List<NpgsqlParameter> parameters = Inputs(publisher.SqlParameters());
            object id = Scalar(publisher.PublisherId == 0
                ? @"insert into Publisher (Name, AssemblyName, DateInstalled) values (@Name, @AssemblyName, localtimestamp) returning PublisherId"
                : @"update Publisher set Name = @Name, AssemblyName = @AssemblyName, DateUpdated = localtimestamp
                    where PublisherId = @PublisherId returning PublisherId",
                parameters.ToArray());
            // The id from returning is written back, so a later save of the same object takes the
            // update branch. When there is no id, PublisherId is left as it was.
            if (id != null)
            {
                publisher.PublisherId = Convert.ToInt32(id);
            }
        }

        /// <summary>Adds a parameter that the publisher asks for, once.</summary>
        public void SavePublisherParameter(int publisherId, string parameterName)
        {
            // In PostgreSQL, "on conflict (PublisherId, ParameterName)" needs a unique index or
            // constraint on that pair. With one in place, a name already recorded is skipped, so
            // calling twice still leaves one row.
            Execute(
                @"insert into PublisherParameter (PublisherId, ParameterName) values (@publisherId, @parameterName)
                  on conflict (PublisherId, ParameterName) do nothing",
                P("publisherId", publisherId), P("parameterName", parameterName));
        }

        public List<SitePublisher> ListSitePublisher(int? organisationId)
        {
            // A null organisationId lists every link; otherwise only the links of that
            // organisation, in id order.
            return ReadList<SitePublisher>(
                "select * from SitePublisher where (@organisationId is null or OrganisationId = @organisationId) order by SitePublisherId",
                Factory.PopulateSitePublisherList, P("organisationId", organisationId));
        }

        public List<SitePublisher> ListSitePublisherByPublisherId(int publisherId)
        {
            return ReadList<SitePublisher>("select * from SitePublisher where PublisherId = @publisherId order by SitePublisherId",
                Factory.PopulateSitePublisherList, P("publisherId", publisherId));
        }

        /// <summary>Adds the link of a publisher to an organisation or site (no id yet: it gets its id back) or updates it.</summary>
        public void SaveSitePublisher(SitePublisher record)
        {
            // Same pattern as SavePublisher: the entity supplies @OrganisationId, @SiteId,
            // @PublisherId and @SitePublisherId, and a SitePublisherId of 0 inserts while any
            // other value updates.
            List<NpgsqlParameter> parameters = Inputs(record.SqlParameters());
            object id = Scalar(record.SitePublisherId == 0
                ? @"insert into SitePublisher (OrganisationId, SiteId, PublisherId, DateCreated)
                    values (@OrganisationId, @SiteId, @PublisherId, localtimestamp) returning SitePublisherId"
                : @"update SitePublisher set OrganisationId = @OrganisationId, SiteId = @SiteId, PublisherId = @PublisherId,
                           DateUpdated = localtimestamp
                    where SitePublisherId = @SitePublisherId returning SitePublisherId",
                parameters.ToArray());
            // Writes the new id back onto the record, so a second save of the same record updates
            // it instead of adding another row.
            if (id != null)
            {
                record.SitePublisherId = Convert.ToInt32(id);
            }
        }

        /// <summary>Deletes the link with its parameter values.</summary>
        public void DeleteSitePublisher(int sitePublisherId)
        {
            Execute("delete from SitePublisher where SitePublisherId = @sitePublisherId", P("sitePublisherId", sitePublisherId));
        }

        /// <summary>Sets the value of a parameter of the link: the link and the name are its key.</summary>
        public void SaveSitePublisherParameter(SitePublisherParameter record)
        {
            // An upsert on the (SitePublisherId, ParameterName) pair: a new pair is inserted, and
            // an existing one takes the new value through excluded, keeping DateCreated and
            // setting DateUpdated. The pair needs a unique constraint for on conflict to apply.
            Execute(
                @"insert into SitePublisherParameter (SitePublisherId, ParameterName, ParameterValue, DateCreated)
                  values (@SitePublisherId, @ParameterName, @ParameterValue, localtimestamp)
                  on conflict (SitePublisherId, ParameterName) do update set ParameterValue = excluded.ParameterValue, DateUpdated = localtimestamp",
                Inputs(record.SqlParameters()).ToArray());
        }

        /// <summary>
        /// The parameter values of the publisher's links to the organisation (and site, where
        /// given), and the parameters the publisher asks for that a link has no value of yet.
        /// </summary>
        public List<SitePublisherParameter> ListSitePublisherParameter(int publisherId, int organisationId, int? siteId)
        {
            // links holds the publisher's links for the organisation, narrowed to one site when
            // siteId is given. The first branch lists the stored values. The second pairs every
            // asked-for parameter with every link and keeps the pairs that have no stored value,
            // with a null value. Example: a publisher asks for A and B, and link 5 stores only A;
            // this gives (5, A, value) and (5, B, null). With no links at all, each asked-for
            // parameter appears once with a null SitePublisherId.
            return ReadList<SitePublisherParameter>(
                @"with links as (select SitePublisherId from SitePublisher
                                 where PublisherId = @publisherId and OrganisationId = @organisationId and (@siteId is null or SiteId = @siteId))
                  select spp.SitePublisherId, spp.ParameterName, spp.ParameterValue
                  from SitePublisherParameter spp join links l on l.SitePublisherId = spp.SitePublisherId
                  union all
                  select l.SitePublisherId, pp.ParameterName, null
                  from PublisherParameter pp left join links l on true
                  where pp.PublisherId = @publisherId
                    and not exists (select 1 from SitePublisherParameter x where x.SitePublisherId = l.SitePublisherId and x.ParameterName = pp.ParameterName)
                  order by 1, 2",
                Factory.PopulateSitePublisherParameterList, P("publisherId", publisherId), P("organisationId", organisationId), P("siteId", siteId));
        }

        #endregion

        #region Decisions

        /// <summary>
        /// Records a decision of the site for the date, in the site's unpublished batch of that
        /// decision type for the date (a new batch when there is none): the decision on the same
        /// yield level, rate group, rate code and room type there is updated, or added.
        /// </summary>
        public void SaveDecision(int siteId, string sitePropCode, DateTime date, int? daymarker, string yieldLevelCode, int? yLAllocation, string rateGroupCode, int? rGAllocation, string rateCode, int? rCAllocation, string roomTypeCode, int? rTAllocation, decimal? rate, int? occupancyPercent, bool? isOpened, string updatedBy)
        {
            // found takes the newest unpublished batch of the site and type that has a
            // DecisionDate on the day; a null IsPublished counts as unpublished. Only when none
            // exists do newBatch and newDate create one with that date. changed updates the
            // decision on the same four codes, matching nulls. The insert adds a decision only
            // when nothing changed. Example: a first call for a day creates the batch and the
            // decision, and a second call with the same codes updates that decision. daymarker is
            // bound as @decisionTypeId.
            Execute(
                @"with found as (
                      select b.DecisionBatchId from DecisionBatch b join DecisionDate d on d.DecisionBatchId = b.DecisionBatchId
                      where b.SiteId = @siteId and b.DecisionTypeId is not distinct from @decisionTypeId and not coalesce(b.IsPublished, false)
                        and d.Date = @date::date
                      order by b.DecisionBatchId desc limit 1),
                  newBatch as (
                      insert into DecisionBatch (SiteId, PropertyCode, DecisionTypeId, IsPublished, DateCreated, CreatedBy)
                      select @siteId, @propertyCode, @decisionTypeId, false, localtimestamp, @updatedBy
                      where not exists (select 1 from found)
                      returning DecisionBatchId),
                  newDate as (
                      insert into DecisionDate (DecisionBatchId, Date) select DecisionBatchId, @date::date from newBatch),
                  batch as (select DecisionBatchId from found union all select DecisionBatchId from newBatch),
                  changed as (
                      update Decision d set YLAllocation = @ylAllocation, RGAllocation = @rgAllocation, RCAllocation = @rcAllocation,
                             RTAllocation = @rtAllocation, Rate = @rate, OccupancyPercent = @occupancyPercent, IsOpened = @isOpened,
                             DateUpdated = localtimestamp, UpdatedBy = @updatedBy
                      from batch
                      where d.DecisionBatchId = batch.DecisionBatchId and d.YieldLevelCode is not distinct from @yieldLevelCode
                        and d.RateGroupCode is not distinct from @rateGroupCode and d.RateCode is not distinct from @rateCode
                        and d.RoomTypeCode is not distinct from @roomTypeCode
                      returning 1)
                  insert into Decision (DecisionBatchId, YieldLevelCode, YLAllocation, RateGroupCode, RGAllocation, RateCode, RCAllocation,
                                        RoomTypeCode, RTAllocation, Rate, OccupancyPercent, IsOpened, DateCreated, CreatedBy)
                  select DecisionBatchId, @yieldLevelCode, @ylAllocation, @rateGroupCode, @rgAllocation, @rateCode, @rcAllocation,
                         @roomTypeCode, @rtAllocation, @rate, @occupancyPercent, @isOpened, localtimestamp, @updatedBy
                  from batch where not exists (select 1 from changed)",
                P("siteId", siteId), P("propertyCode", sitePropCode), P("date", date), P("decisionTypeId", daymarker),
                P("yieldLevelCode", yieldLevelCode), P("ylAllocation", yLAllocation), P("rateGroupCode", rateGroupCode),
                P("rgAllocation", rGAllocation), P("rateCode", rateCode), P("rcAllocation", rCAllocation), P("roomTypeCode", roomTypeCode),
                P("rtAllocation", rTAllocation), P("rate", rate), P("occupancyPercent", occupancyPercent), P("isOpened", isOpened), P("updatedBy", updatedBy));
        }

        /// <summary>Marks the batch published now.</summary>
        public void SaveDecisionIsPublished(int decisionBatchId, string currentUser)
        {
            // DatePublished and DateUpdated get the same localtimestamp. Once IsPublished is true,
            // the batch drops out of the ForPublisher queries below, and SaveDecision opens a new
            // batch for its dates.
            Execute(
                @"update DecisionBatch set IsPublished = true, DatePublished = localtimestamp, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                  where DecisionBatchId = @decisionBatchId",
                P("decisionBatchId", decisionBatchId), P("currentUser", currentUser));
        }

        /// <summary>The batches not published yet, of the decision type where given.</summary>
        public List<DecisionBatch> ListDecisionBatchForPublisher(int? decisionTypeId)
        {
            // coalesce treats a null IsPublished as unpublished, so such batches are listed. A
            // null decisionTypeId lists the batches of every type.
            return ReadList<DecisionBatch>(
                @"select * from DecisionBatch
                  where not coalesce(IsPublished, false) and (@decisionTypeId is null or DecisionTypeId = @decisionTypeId)
                  order by DecisionBatchId",
                Factory.PopulateDecisionBatchList, P("decisionTypeId", decisionTypeId));
        }

        /// <summary>The decisions of the batches not published yet (of the type, and of the batch decisionBatchId, where given).</summary>
        public List<Decision> ListDecisionForPublisher(int? decisionTypeId, int? decisionBatchId)
        {
            // Both filters are optional. Decisions come grouped by batch and ordered by id within
            // each batch, which lets a publisher walk batch by batch.
            return ReadList<Decision>(
                @"select d.* from Decision d join DecisionBatch b on b.DecisionBatchId = d.DecisionBatchId
                  where not coalesce(b.IsPublished, false) and (@decisionTypeId is null or b.DecisionTypeId = @decisionTypeId)
                    and (@decisionBatchId is null or b.DecisionBatchId = @decisionBatchId)
                  order by d.DecisionBatchId, d.DecisionId",
                Factory.PopulateDecisionList, P("decisionTypeId", decisionTypeId), P("decisionBatchId", decisionBatchId));
        }

        /// <summary>The dates of the batches not published yet (of the type, and of the batch decisionBatchId, where given).</summary>
        public List<DecisionDate> ListDecisionDateForPublisher(int? decisionTypeId, int? decisionBatchId)
        {
            // Same filters as ListDecisionForPublisher, with each batch's dates in ascending
            // order.
            return ReadList<DecisionDate>(
                @"select d.* from DecisionDate d join DecisionBatch b on b.DecisionBatchId = d.DecisionBatchId
                  where not coalesce(b.IsPublished, false) and (@decisionTypeId is null or b.DecisionTypeId = @decisionTypeId)
                    and (@decisionBatchId is null or b.DecisionBatchId = @decisionBatchId)
                  order by d.DecisionBatchId, d.Date",
                Factory.PopulateDecisionDateList, P("decisionTypeId", decisionTypeId), P("decisionBatchId", decisionBatchId));
        }

        /// <summary>The rule decisions not published yet, of the decision type where given.</summary>
        public List<RuleDecision> ListRuleDecisionForPublisher(int? decisionTypeId)
        {
            // Here "not IsPublished" is null when IsPublished is null, so rule decisions with no
            // published flag are not listed, unlike the batch queries above.
            return ReadList<RuleDecision>(
                @"select * from RuleDecision where not IsPublished and (@decisionTypeId is null or DecisionTypeId = @decisionTypeId)
                  order by RuleDecisionId",
                Factory.PopulateRuleDecisionList, P("decisionTypeId", decisionTypeId));
        }

        /// <summary>Deletes the rule decisions of the site and type on those codes.</summary>
        public void DeleteRuleDecision(int? siteId, int decisionTypeId, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode)
        {
            // Every code and the site are compared with "is not distinct from", so a null siteId
            // deletes only rule decisions that have no site, not those of every site. The same
            // holds for each null code.
            Execute(
                @"delete from RuleDecision
                  where SiteId is not distinct from @siteId and DecisionTypeId = @decisionTypeId and YieldLevelCode is not distinct from @yieldLevelCode
                    and RateGroupCode is not distinct from @rateGroupCode and RateCode is not distinct from @rateCode
                    and RoomTypeCode is not distinct from @roomTypeCode",
                P("siteId", siteId), P("decisionTypeId", decisionTypeId), P("yieldLevelCode", yieldLevelCode), P("rateGroupCode", rateGroupCode),
                P("rateCode", rateCode), P("roomTypeCode", roomTypeCode));
        }

        /// <summary>Adds a rule decision (no id) or updates it; the rule's name is the availability type's code.</summary>
        public void SaveRuleDecision(int? ruleDecisionId, int? siteId, string sitePropCode, int decisionTypeId, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode, int rateAvailTypeId, DateTime dateStart, DateTime? dateEnd, string rssCode, int? param1, int? param2, decimal? rate, bool isPublished, DateTime? datePublished, string updatedBy)
        {
            // A null ruleDecisionId inserts and any other value updates that row; an unknown id
            // updates nothing. rssCode is stored as Name. IsPublished and DatePublished are stored
            // exactly as passed, not stamped here.
            Execute(ruleDecisionId == null
                ? @"insert into RuleDecision (SiteId, PropertyCode, DecisionTypeId, YieldLevelCode, RateGroupCode, RateCode, RoomTypeCode,
                                              RateAvailTypeId, Name, DateStart, DateEnd, Param1, Param2, Rate, IsPublished, DatePublished,
                                              DateCreated, CreatedBy)
                    values (@siteId, @propertyCode, @decisionTypeId, @yieldLevelCode, @rateGroupCode, @rateCode, @roomTypeCode, @rateAvailTypeId,
                            @name, @dateStart, @dateEnd, @param1, @param2, @rate, @isPublished, @datePublished, localtimestamp, @updatedBy)"
                : @"update RuleDecision set SiteId = @siteId, PropertyCode = @propertyCode, DecisionTypeId = @decisionTypeId,
                           YieldLevelCode = @yieldLevelCode, RateGroupCode = @rateGroupCode, RateCode = @rateCode, RoomTypeCode = @roomTypeCode,
                           RateAvailTypeId = @rateAvailTypeId, Name = @name, DateStart = @dateStart, DateEnd = @dateEnd, Param1 = @param1,
                           Param2 = @param2, Rate = @rate, IsPublished = @isPublished, DatePublished = @datePublished,
                           DateUpdated = localtimestamp, UpdatedBy = @updatedBy
                    where RuleDecisionId = @ruleDecisionId",
                P("ruleDecisionId", ruleDecisionId), P("siteId", siteId), P("propertyCode", sitePropCode), P("decisionTypeId", decisionTypeId),
                P("yieldLevelCode", yieldLevelCode), P("rateGroupCode", rateGroupCode), P("rateCode", rateCode), P("roomTypeCode", roomTypeCode),
                P("rateAvailTypeId", rateAvailTypeId), P("name", rssCode), P("dateStart", dateStart), P("dateEnd", dateEnd), P("param1", param1),
                P("param2", param2), P("rate", rate), P("isPublished", isPublished), P("datePublished", datePublished), P("updatedBy", updatedBy));
        }

        /// <summary>
        /// Keeps the restriction sent to a Protel property for those codes, availability type and
        /// dates in place of the one kept before; with del set (not 0) it only deletes that one.
        /// </summary>
        public void SaveProtelRestrictions(string propCode, string yieldLevelCode, string rateCodeDetail, string roomTypeCode, DateTime startDate, DateTime endDate, int rateAvailTypeId, int? param1, int? param2, string data, int? del)
        {
            // The delete always runs. The insert runs only when del is null or 0, so del = 1
            // removes the matching restriction and adds nothing. Codes match nulls through "is not
            // distinct from", while the start date, end date and availability type must be equal.
            // Both parts share one snapshot, so the new row cannot be deleted by the same
            // statement.
            Execute(
                @"with removed as (
                      delete from ProtelRestrictions
                      where PropCode is not distinct from @propCode and YieldLevelCode is not distinct from @yieldLevelCode
                        and RateCodeDetail is not distinct from @rateCodeDetail and RoomTypeCode is not distinct from @roomTypeCode
                        and StartDate = @startDate and EndDate = @endDate and RateAvailTypeId = @rateAvailTypeId)
                  insert into ProtelRestrictions (PropCode, YieldLevelCode, RateCodeDetail, RoomTypeCode, StartDate, EndDate, RateAvailTypeId,
                                                  Param1, Param2, Data, DateCreated)
                  select @propCode, @yieldLevelCode, @rateCodeDetail, @roomTypeCode, @startDate, @endDate, @rateAvailTypeId, @param1, @param2,
                         @data, localtimestamp
                  where coalesce(@del, 0) = 0",
                P("propCode", propCode), P("yieldLevelCode", yieldLevelCode), P("rateCodeDetail", rateCodeDetail), P("roomTypeCode", roomTypeCode),
                P("startDate", startDate), P("endDate", endDate), P("rateAvailTypeId", rateAvailTypeId), P("param1", param1), P("param2", param2),
                P("data", data), P("del", del));
        }

        #endregion
    }
}
