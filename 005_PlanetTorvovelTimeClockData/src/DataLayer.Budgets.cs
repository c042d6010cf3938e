/*
 * Reads and writes the planning figures of sites in PostgreSQL as one part of the partial
 * DataLayer. Each method builds SQL text, often from the shared fragments and builders at the top
 * (site departments, distribution channels, misc code, id lists, twelve-period grids, KPI values),
 * and hands it with its parameters to Read, ReadList, Scalar or Execute. Saves replace rather than
 * update: a data-modifying WITH deletes what a key and date range hold, and the insert writes the
 * new days in the same statement. Rows of total type 3 or 4 are KPI-generated, and most sums of
 * user-entered figures leave them out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Budgets, forecasts, KPIs, distribution-channel forecasts and wage optimisation.
    ///
    /// Forecasts, estimates and sales are kept day by day (one row a day, as the saves spread a
    /// period's figures), at roster centre (distribution channel), centre or sub-centre level.
    /// The distribution channels of a site are the roster centres of its departments whose budget
    /// type is PMS; the P&amp;L rooms figures are those of its primary departments (IsPrimary). A
    /// site's departments are its organisation's, narrowed to those linked through SiteDepartment
    /// when it has any. The balance ("misc") entries are those whose account code is the site's
    /// MiscAccountCode: such a sub-centre, such a centre, and a roster centre holding such a
    /// centre. Percentages of KPIs are percent (30 is 30%).
    /// </summary>
    public partial class DataLayer
    {
        #region Budgets: shared SQL

        /// <summary>The departments of the site @siteId.</summary>
        const string SiteDepartments =
            @"(select d.* from Department d join Site s on s.OrganisationID = d.OrganisationID
               where s.SiteID = @siteId
                 and (not exists (select 1 from SiteDepartment x where x.SiteId = s.SiteID)
                      or exists (select 1 from SiteDepartment x where x.SiteId = s.SiteID and x.DepartmentId = d.DepartmentID)))";

        /// <summary>The site's misc account code, which marks the balance entries.</summary>
        const string MiscCode = "(select MiscAccountCode from Site where SiteID = @siteId)";

        /// <summary>True for a roster centre rc that holds the site's misc centre.</summary>
        const string RosterCentreIsBalance =
            "exists (select 1 from Centre mc where mc.RosterCentreId = rc.RosterCentreId and mc.AccountCode = " + MiscCode + ")";

        /// <summary>The distribution channels (roster centres rc) of the site @siteId.</summary>
        const string PmsDistributionChannels =
            "RosterCentre rc join " + SiteDepartments + " d on d.DepartmentID = rc.DepartmentId and d.BudgetTypeID = 4 /* BudgetType.Type.PMS */ ";

        /// <summary>The centres (pc) of the site's primary departments: its P&amp;L rooms figures.</summary>
        const string PrimaryCentres =
            "(select pc.* from Centre pc join RosterCentre prc on prc.RosterCentreId = pc.RosterCentreId join " + SiteDepartments +
            " pd on pd.DepartmentID = prc.DepartmentId and pd.IsPrimary)";

        /// <summary>A list of ids written "1,2,3" (spaces and empty items ignored) as a set of integers.</summary>
        static string Ids(string parameter)
        {
            // Only the parameter's name is spliced into the SQL, so the list itself still travels
            // as a bound parameter. The text is split on commas and each piece is trimmed and cast
            // to int. Example: '3, 5,,8,' gives 3, 5 and 8, with the empty pieces dropped. A piece
            // that is not a number makes the cast, and so the statement, fail. A null list unnests
            // to no rows, which is why callers pair Ids with an 'is null' or coalesce test.
            return "(select trim(x)::int from unnest(string_to_array(" + parameter + ", ',')) x where trim(x) <> '')";
        }

        /// <summary>A list of ids as the services hand it: "1,2,3", null when there is none.</summary>
        static string IdList(IEnumerable<string> ids)
        {
            // Null and an empty sequence both give null, so the SQL's '@x is null' test reads it
            // as no filter. Otherwise the ids are joined as given: { "4", "9" } gives "4,9", which
            // Ids later trims and parses.
            return ids == null || !ids.Any() ? null : string.Join(",", ids);
        }

        /// <summary>
        /// The target wage (or cost) that a KPI sets for a day: covers cost × covers, daily cost,
        /// both, or a percentage of the revenue; the arguments are SQL expressions.
        /// </summary>
        static string KpiValue(string kpiTypeId, string percentage, string coverCost, string dailyCost, string revenue, string quantity)
        {
            // Each argument is substituted as SQL text, so one formula serves both row columns and
            // summed expressions. Nulls count as 0. KPI type 2 gives cover cost × quantity and
            // type 3 the daily cost; 9 and 10 both give their sum. Any other type, a null type
            // included, falls to the percentage of the revenue, divided by 100 because percentages
            // are whole numbers. Example: type 2 at 12.5 with 80 covers gives 1000; type 9 adding
            // a daily cost of 300 gives 1300; 30 percent of 5000 revenue gives 1500.
            return string.Format(
                @"(case {0} when 2 then coalesce({2}, 0) * coalesce({5}, 0)
                            when 3 then coalesce({3}, 0)
                            when 9 then coalesce({3}, 0) + coalesce({2}, 0) * coalesce({5}, 0)
                            when 10 then coalesce({3}, 0) + coalesce({2}, 0) * coalesce({5}, 0)
                            else coalesce({1}, 0) / 100 * coalesce({4}, 0) end)",
                kpiTypeId, percentage, coverCost, dailyCost, revenue, quantity);
        }

        /// <summary>
        /// The twelve periods (n, PStart, PEnd) from @dateStart: days for a period type starting
        /// with D, weeks for W, months otherwise.
        /// </summary>
        const string TwelvePeriods =
            @"periods as (
                select n, PStart,
                       case upper(left(@periodType, 1)) when 'D' then PStart when 'W' then PStart + interval '6 days'
                            else PStart + interval '1 month' - interval '1 day' end as PEnd
                from (select n, (case upper(left(@periodType, 1)) when 'D' then @dateStart::date + (n - 1)
                                      when 'W' then @dateStart::date + 7 * (n - 1)
                                      else (@dateStart::date + (n - 1) * interval '1 month')::date end)::timestamp as PStart
                      from generate_series(1, 12) n) p)";

        /// <summary>
        /// The twelve period columns (NbrRoomN, RateN, UserTotalN, StartDateN, EndDateN) from rows
        /// v(n, PStart, PEnd, Quantity, Total); the rate is the total over the rooms.
        /// </summary>
        static string TwelvePeriodColumns()
        {
            // Builds columns 1 to 12 with aggregate FILTER clauses, so one grouped row per entry
            // carries all twelve periods. Rooms are rounded to ten places. The rate divides the
            // total by the rooms through nullif, so a period with no rooms shows a rate of 0
            // instead of failing. Example: 40 rooms and 6000 in period 3 give NbrRoom3 40, Rate3
            // 150 and UserTotal3 6000. StartDateN and EndDateN come from TwelvePeriods: a weekly
            // period n starts 7 × (n - 1) days after @dateStart and ends six days later.
            return string.Join(",\n", Enumerable.Range(1, 12).Select(n => string.Format(
                @"round(coalesce(sum(v.Quantity) filter (where v.n = {0}), 0), 10) as NbrRoom{0},
                  coalesce(sum(v.Total) filter (where v.n = {0}) / nullif(sum(v.Quantity) filter (where v.n = {0}), 0), 0) as Rate{0},
                  coalesce(sum(v.Total) filter (where v.n = {0}), 0) as UserTotal{0},
                  min(v.PStart) filter (where v.n = {0}) as StartDate{0}, min(v.PEnd) filter (where v.n = {0}) as EndDate{0}", n)));
        }

        /// <summary>
        /// A twelve-period list: the entries (rows with a unique EntryKey) crossed with the
        /// periods, and the figures (user-entered, not KPI-generated) of table whose rows match
        /// each entry by match.
        /// </summary>
        static string TwelvePeriodQuery(string rows, string columns, string table, string dateColumn, string match, string order)
        {
            // Assembles the TwelvePeriods CTE, the caller's entries and, for each entry and
            // period, a lateral sum of the matching rows of table at the site. KPI-generated
            // totals (type 3 or 4) are skipped. A period runs from its first day up to, but not
            // including, the day after PEnd, so rows stamped with a time on the last day still
            // count. The left join keeps an entry with no rows, whose periods show 0. The rows SQL
            // must give every entry a distinct EntryKey and the columns that columns names; match
            // and order refer to the entry as e and the figure as f.
            return string.Format(
                @"with {0},
                  entries as ({1}),
                  v as (select e.EntryKey, p.n, p.PStart, p.PEnd, x.Quantity, x.Total
                        from entries e cross join periods p
                        left join lateral (select sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from {3} f
                                           where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and ({5})
                                             and f.{4} >= p.PStart and f.{4} < p.PEnd + interval '1 day') x on true)
                  select {2}, {6}
                  from entries e join v on v.EntryKey = e.EntryKey
                  group by e.EntryKey, {2}
                  order by {7}",
                TwelvePeriods, rows, columns, table, dateColumn, match, TwelvePeriodColumns(), order);
        }

        /// <summary>
        /// Writes the figures of each day from @start to @end into table (Forecast, Estimate or
        /// Sale), replacing the rows that the key columns already hold on those days.
        /// </summary>
        static void SaveDays(string table, string dateStartColumn, string dateEndColumn, bool hasRosterCentre, bool hasMicroCentre,
            int siteId, int? rosterCentreId, int? centreId, int? subCentreId, int? microCentreId,
            DateTime start, DateTime end, decimal quantity, double costPerItem, double total, int totalTypeId, string currentUser)
        {
            // Names the key columns of the target table. The roster-centre and micro-centre
            // columns appear only when the table has them, and the values list below follows the
            // same order.
            string keys = "SiteID, CentreID, SubCentreID" + (hasRosterCentre ? ", RosterCentreID" : "") + (hasMicroCentre ? ", MicroCentreID" : "");
            string values = "@siteId, @centreId, @subCentreId" + (hasRosterCentre ? ", @rosterCentreId" : "") + (hasMicroCentre ? ", @microCentreId" : "");
            // Rows count as the same entry when every key matches, nulls included, because 'is not
            // distinct from' treats two nulls as equal. So a centre-level row (null sub-centre) is
            // replaced only by a centre-level save, never by one for a sub-centre.
            string match = "f.SiteID = @siteId and f.CentreID is not distinct from @centreId and f.SubCentreID is not distinct from @subCentreId"
                + (hasRosterCentre ? " and f.RosterCentreID is not distinct from @rosterCentreId" : "")
                + (hasMicroCentre ? " and f.MicroCentreID is not distinct from @microCentreId" : "");
            // The delete and the insert run as one statement. The WITH removes every row of the
            // entry whose start date falls from @start to @end. generate_series then writes one
            // row per day, with the day as both its start and end. Example: three days at 40
            // rooms, 150 and a total of 6000 give three rows, each 40, 150 and 6000; the total is
            // written as given for each day and is not split. Quantity is rounded to ten places,
            // and Total and UserTotal get the same value.
            Execute(string.Format(
                @"with removed as (delete from {0} f where {5} and f.{1}::date between @start::date and @end::date)
                  insert into {0} ({3}, {1}, {2}, Quantity, CostPerItem, UserTotal, Total, TotalTypeID, DateCreated, CreatedBy)
                  select {4}, d, d, round(@quantity, 10), @costPerItem, @total, @total, @totalTypeId, localtimestamp, @currentUser
                  from generate_series(@start::date, @end::date, interval '1 day') d",
                table, dateStartColumn, dateEndColumn, keys, values, match),
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("subCentreId", subCentreId),
                P("microCentreId", microCentreId), P("start", start), P("end", end), P("quantity", quantity), P("costPerItem", costPerItem),
                P("total", total), P("totalTypeId", totalTypeId), P("currentUser", currentUser));
        }

        #endregion

        #region Lookups

        public List<AccountType> ListAccountType()
        {
            // Sorted by Type first, then by id, so the account types of one kind sit together.
            return ReadList<AccountType>("select * from AccountType order by Type, AccountTypeID", Factory.FillAccountTypeList);
        }

        public List<BudgetType> ListBudgetType()
        {
            return ReadList<BudgetType>("select * from BudgetType order by BudgetTypeID", Factory.FillBudgetTypeList);
        }

        public List<KPIDataType> ListKPIDataType()
        {
            return ReadList<KPIDataType>("select * from KPIDataType order by KPIDataTypeID", Factory.FillKPIDataTypeList);
        }

        /// <summary>The KPI types, all or only those a wage optimisation target can be set by.</summary>
        public List<KPIType> ListKPIType(bool? applicableToWageOp)
        {
            // A null applicableToWageOp makes the first test true for every row, so all types come
            // back. True or false keeps only the types whose flag equals it; a type with a null
            // flag matches neither. Types without a DisplayIndex go last, and ties are broken by
            // id.
            return ReadList<KPIType>(
                @"select * from KPIType where (@applicableToWageOp is null or ApplicableToWageOp = @applicableToWageOp)
                  order by DisplayIndex nulls last, KpiTypeId",
                Factory.FillKPITypeList, P("applicableToWageOp", applicableToWageOp));
        }

        public List<KPITypeGroup> ListKPITypeGroup()
        {
            // Reads only the id and name, ordered by name; groups of the same name keep a fixed
            // order by id.
            return ReadList<KPITypeGroup>("select KPITypeGroupId, Name from KPITypeGroup order by Name, KPITypeGroupId", Factory.PopulateKPITypeGroupList);
        }

        /// <summary>Inserts a new group (and hands back its id) or renames an existing one.</summary>
        public void SaveKPITypeGroup(KPITypeGroup kpiTypeGroup, string currentUser)
        {
            // A positive id means the group is already stored; 0 or less inserts it.
            if (kpiTypeGroup.KPITypeGroupId > 0)
            {
                // Only the name and the update audit columns change; the id stays.
                Execute("update KPITypeGroup set Name = @name, DateUpdated = localtimestamp, UpdatedBy = @currentUser where KPITypeGroupId = @id",
                    P("name", kpiTypeGroup.Name), P("currentUser", currentUser), P("id", kpiTypeGroup.KPITypeGroupId));
            }
            else
            {
                // The id that 'returning' gives back is written into the object, so the caller can
                // save it again as an update without reading the group back.
                kpiTypeGroup.KPITypeGroupId = Convert.ToInt32(Scalar(
                    "insert into KPITypeGroup (Name, DateCreated, CreatedBy) values (@name, localtimestamp, @currentUser) returning KPITypeGroupId",
                    P("name", kpiTypeGroup.Name), P("currentUser", currentUser)));
            }
        }

        /// <summary>The KPI type (with its group) of the centre's KPI of that data type.</summary>
        public KPIType GetKPITypeGroup(int siteId, int centreId, int kpiDataTypeId)
        {
            // When several KPIs of the centre share the data type, the highest budget version
            // wins, KPIs without a version come last, and the lowest CentreKPIID breaks ties. The
            // type is read from KPIType through the KPI's KPITypeID. A centre without such a KPI
            // gives no row.
            return Read(
                @"select t.* from CentreKPI k join KPIType t on t.KpiTypeId = k.KPITypeID
                  where k.SiteID = @siteId and k.CentreID = @centreId and k.KPIDataTypeID = @kpiDataTypeId
                  order by k.BudgetVersion desc nulls last, k.CentreKPIID limit 1",
                Factory.KPIType, P("siteId", siteId), P("centreId", centreId), P("kpiDataTypeId", kpiDataTypeId));
        }

        public List<TransactionTypes> ListTransactionTypes()
        {
            return ReadList<TransactionTypes>("select * from TransactionTypes order by TransactionTypeId", Factory.PopulateTransactionTypesList);
        }

        #endregion

        #region Financial calendar

        /// <summary>The period by its id, or else the organisation's period that holds the date.</summary>
        public FinancialPeriod GetFinancialPeriod(int? recordId, DateTime selectedDate, int? organisationId)
        {
            // A given recordId decides alone, and the date and organisation are then ignored.
            // Example: with recordId 12, period 12 comes back even when the date lies outside it.
            // Without an id, the period must hold the date, compared as dates so its last day
            // counts whole. A null organisationId searches every organisation. If periods overlap,
            // the one that starts earliest is taken.
            return Read(
                @"select * from FinancialPeriod
                  where (@recordId is not null and FinancialPeriodID = @recordId)
                     or (@recordId is null and (@organisationId is null or OrganisationId = @organisationId)
                         and @selectedDate::date between DateOfPeriodStart::date and DateOfPeriodEnd::date)
                  order by DateOfPeriodStart limit 1",
                Factory.FinancialPeriod, P("recordId", recordId), P("selectedDate", selectedDate), P("organisationId", organisationId));
        }

        /// <summary>The periods of an organisation, of one financial year when financialPeriod is given.</summary>
        public List<FinancialPeriod> ListFinancialPeriod(int? organisationID, int? financialPeriod)
        {
            // Either filter may be null to skip it. financialPeriod is compared with
            // FinancialYear, so it names a year, not a period. Rows come by year, then period
            // number, then start date.
            return ReadList<FinancialPeriod>(
                @"select * from FinancialPeriod
                  where (@organisationId is null or OrganisationId = @organisationId) and (@year is null or FinancialYear = @year)
                  order by FinancialYear, PeriodNumber, DateOfPeriodStart",
                Factory.FillFinancialPeriodList, P("organisationId", organisationID), P("year", financialPeriod));
        }

        public List<int> ListFinancialYear(int organisationId)
        {
            // The list is built by hand because the result is plain integers rather than entities.
            // distinct and 'is not null' give each year once, in order.
            return Read(
                "select distinct FinancialYear from FinancialPeriod where OrganisationId = @organisationId and FinancialYear is not null order by FinancialYear",
                reader =>
                {
                    List<int> years = new List<int>();
                    while (reader.Read())
                    {
                        // Convert.ToInt32 accepts whichever numeric type the column comes back as.
                        years.Add(Convert.ToInt32(reader.GetValue(0)));
                    }
                    return years;
                },
                P("organisationId", organisationId));
        }

        /// <summary>The periods of a financial year as months, named after the month they start in.</summary>
        public List<FinancialMonth> ListFinancialMonth(int organisationId, int year)
        {
            // to_char with 'Month' pads the name with spaces to nine characters, which trim
            // removes. The name comes from the start date only, so a period that starts in the
            // last days of June is named June even though most of it lies in July.
            return ReadList<FinancialMonth>(
                @"select trim(to_char(DateOfPeriodStart, 'Month')) as MonthName, DateOfPeriodStart as StartDate, DateOfPeriodEnd as EndDate
                  from FinancialPeriod where OrganisationId = @organisationId and FinancialYear = @year
                  order by PeriodNumber, DateOfPeriodStart",
                Factory.FillFinancialMonthList, P("organisationId", organisationId), P("year", year));
        }

        #endregion

        #region Budgets

        /// <summary>
        /// Budgets with their versions: the version whose KPIs are live (the site's Budget KPIs,
        /// IsCurrent) and the archived ones, the highest version, and the counts of budget
        /// forecasts and of KPIs of the version. Grouped, one row a budget (its live version, or
        /// else its highest).
        /// </summary>
        const string BudgetQuery =
            @"with live as (
                select BudgetId, BudgetVersion, count(*) as Kpis from
                  (select BudgetId, BudgetVersion from CentreKPI where KPIDataTypeID = 3
                   union all select BudgetId, BudgetVersion from SubCentreKPI where KPIDataTypeID = 3) k
                group by BudgetId, BudgetVersion),
              archived as (
                select BudgetId, BudgetVersion, count(*) as Kpis from
                  (select BudgetId, BudgetVersion from ArchivedCentreKPI
                   union all select BudgetId, BudgetVersion from ArchivedSubCentreKPI) a
                where not exists (select 1 from live l where l.BudgetId = a.BudgetId and l.BudgetVersion = a.BudgetVersion)
                group by BudgetId, BudgetVersion),
              versions as (select BudgetId, BudgetVersion, Kpis, true as IsCurrent from live
                           union all select BudgetId, BudgetVersion, Kpis, false from archived),
              rows as (
                select b.*, v.BudgetVersion, max(v.BudgetVersion) over (partition by b.BudgetID) as MaxBudgetVersion,
                       coalesce(v.Kpis, 0) as CountOfBudgetKpis, coalesce(v.IsCurrent, false) as IsCurrent,
                       (select count(*) from BudgetForecast f where f.BudgetID = b.BudgetID) as CountOfBudgetForecasts
                from Budget b left join versions v on v.BudgetId = b.BudgetID
                where (@siteId is null or b.SiteID = @siteId) and (@budgetId is null or b.BudgetID = @budgetId))
            select * from (select distinct on (BudgetID, case when @grouped then 0 else BudgetVersion end) *
                           from rows order by BudgetID, case when @grouped then 0 else BudgetVersion end, IsCurrent desc, BudgetVersion desc nulls last) r
            order by DateStart desc, BudgetID desc, BudgetVersion desc nulls last";

        public Budget GetBudget(int budgetId)
        {
            // BudgetQuery runs with no site filter and grouped, so the one row carries the
            // budget's live version (the one with KPIs of data type 3) when it has one, else its
            // highest archived version. An archived version that is also live counts once, as
            // live. A budget with no KPIs at all still comes back, with a null version and counts
            // of 0. CountOfBudgetForecasts counts every forecast of the budget, whatever its
            // version.
            return Read(BudgetQuery, Factory.PopulateBudget, P<int?>("siteId", null), P<int?>("budgetId", budgetId), P("grouped", true));
        }

        public List<Budget> ListBudget(int siteId, int? budgetId, bool groupByBudgetId)
        {
            // With groupByBudgetId false, distinct on keys by budget and version, so each version
            // becomes a row of its own; true collapses them to one row per budget, as in
            // GetBudget. Rows come newest DateStart first, and each budget's versions from the
            // highest. Example: budget 7 with live version 3 and archived 1 and 2 gives three rows
            // ungrouped and only version 3 grouped. Were no version live, grouped would pick 2.
            return ReadList<Budget>(BudgetQuery, Factory.PopulateBudgetList, P<int?>("siteId", siteId), P("budgetId", budgetId), P("grouped", groupByBudgetId));
        }

        /// <summary>The latest budget of the site whose dates overlap the range, 0 when none does.</summary>
        public int GetBudgetId(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            // The budget must overlap the range, comparing dates only. Among those, one that
            // covers the whole range comes before one that only overlaps it, then the highest
            // BudgetID. Example: for a month's range, a budget for the whole year (id 4) beats a
            // later one starting mid-month (id 9). With no budget the scalar is null, and ToInt
            // turns that into 0.
            return Scalar(
                @"select BudgetID from Budget where SiteID = @siteId and DateStart::date <= @dateEnd::date and DateEnd::date >= @dateStart::date
                  order by (DateStart::date <= @dateStart::date and DateEnd::date >= @dateEnd::date) desc, BudgetID desc limit 1",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd)).ToInt();
        }

        /// <summary>Replaces the budget's forecasts in the range with the site's forecasts.</summary>
        public void CopyForecastsToBudget(int siteId, DateTime dateStart, DateTime dateEnd, int budgetId, string currentUser)
        {
            // Every forecast of the budget that starts within the dates is deleted, even on days
            // the site has no forecast for. Then every site forecast starting in the range is
            // copied with its roster centre, centre, sub-centre, figures and total type. The audit
            // columns become now and currentUser. MicroCentreID is not copied.
            Execute(
                @"with removed as (delete from BudgetForecast where BudgetID = @budgetId
                                   and DateOfForecastStart::date between @dateStart::date and @dateEnd::date)
                  insert into BudgetForecast (BudgetID, SiteID, RosterCentreID, CentreID, SubCentreID, DateOfForecastStart, DateOfForecastEnd,
                                              Quantity, CostPerItem, UserTotal, Total, TotalTypeID, DateCreated, CreatedBy)
                  select @budgetId, SiteID, RosterCentreID, CentreID, SubCentreID, DateOfForecastStart, DateOfForecastEnd,
                         Quantity, CostPerItem, UserTotal, Total, TotalTypeID, localtimestamp, @currentUser
                  from Forecast where SiteID = @siteId and DateOfForecastStart::date between @dateStart::date and @dateEnd::date",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("budgetId", budgetId), P("currentUser", currentUser));
        }

        /// <summary>
        /// The budget forecasts summed over the range: by centre (centre-level rows) for a roster
        /// centre, by sub-centre for a centre.
        /// </summary>
        public List<NamedSale> ListBudgetForecastsTotal(int budgetId, int? rosterCentreId, int? centreId, DateTime dateOfForecastStart, DateTime dateOfForecastEnd)
        {
            // With centreId null, only centre-level rows (no sub-centre) count; they are grouped
            // by centre and kept to the roster centre's centres when one is given. With centreId
            // set, only the sub-centre rows of that centre count, grouped by sub-centre.
            // CostPerItem is the summed total over the summed quantity, null when the quantity is
            // 0. Example: 10 rooms at 100 and 30 at 120 give 40 rooms, 4600, and 115 a room.
            // 'order by 4, 5' sorts by the fourth and fifth columns, CentreID then SubCentreID.
            return ReadList<NamedSale>(
                @"select min(f.BudgetForecastID) as BudgetForecastID, min(f.SiteID) as SiteID, f.BudgetID, coalesce(f.CentreID, sc.CentreId) as CentreID,
                         f.SubCentreID, @dateStart as DateOfForecastStart, @dateEnd as DateOfForecastEnd, round(sum(f.Quantity), 10) as Quantity,
                         sum(f.UserTotal) / nullif(sum(f.Quantity), 0) as CostPerItem, sum(f.UserTotal) as UserTotal
                  from BudgetForecast f
                  left join SubCentre sc on sc.SubCentreId = f.SubCentreID
                  left join Centre c on c.CentreId = coalesce(f.CentreID, sc.CentreId)
                  where f.BudgetID = @budgetId and f.DateOfForecastStart::date between @dateStart::date and @dateEnd::date
                    and ((@centreId is null and f.SubCentreID is null and (@rosterCentreId is null or c.RosterCentreId = @rosterCentreId))
                         or (@centreId is not null and f.SubCentreID is not null and sc.CentreId = @centreId))
                  group by f.BudgetID, coalesce(f.CentreID, sc.CentreId), f.SubCentreID
                  order by 4, 5",
                Factory.FillBudgetForecastsTotalList, P("budgetId", budgetId), P("rosterCentreId", rosterCentreId), P("centreId", centreId),
                P("dateStart", dateOfForecastStart), P("dateEnd", dateOfForecastEnd));
        }

        #endregion
        #region KPIs

        public CentreKPI GetCentreKPI(int recordId)
        {
            return Read("select * from CentreKPI where CentreKPIID = @recordId", Factory.PopulateCentreKPI, P("recordId", recordId));
        }

        public SubCentreKPI GetSubCentreKPI(int recordId)
        {
            return Read("select * from SubCentreKPI where SubCentreKPIID = @recordId", Factory.PopulateSubCentreKPI, P("recordId", recordId));
        }

        public List<CentreKPITarget> ListCentreKPITarget(int recordId)
        {
            // Targets come by TargetNumber, so target 1 is read first; ties fall back to id.
            return ReadList<CentreKPITarget>("select * from CentreKPITarget where CentreKPIID = @recordId order by TargetNumber, CentreKPITargetID",
                Factory.PopulateCentreKPITargetList, P("recordId", recordId));
        }

        public List<SubCentreKPITarget> ListSubCentreKPITarget(int recordId)
        {
            return ReadList<SubCentreKPITarget>("select * from SubCentreKPITarget where SubCentreKPIID = @recordId order by TargetNumber, SubCentreKPITargetID",
                Factory.PopulateSubCentreKPITargetList, P("recordId", recordId));
        }

        /// <summary>
        /// The day-of-week targets of each centre and KPI data type listed, one row for every
        /// weekday: the stored target, or an empty one (no id) where none is stored yet.
        /// </summary>
        public List<CentreKPIDoWTarget> ListCentreKPIDoWTarget(int siteId, string centreIDs, string kpiDataTypeIDs)
        {
            // Ids turns each list into a one-column set, named c(id) and k(id). The cross join
            // with Weekday then makes one row per centre, data type and weekday: two centres, one
            // data type and seven weekdays give 14 rows. The left join fills in stored targets and
            // leaves the other days null, so the grid shows every day. An empty or null list gives
            // no rows. SiteID echoes the parameter rather than a stored row.
            return ReadList<CentreKPIDoWTarget>(
                @"select t.CentreKPIDoWTargetID, @siteId as SiteID, c.id as CentreID, k.id as KPIDataTypeID, w.WeekdayID as WeekDayId, w.Name as Weekday,
                         t.GuestRatio, t.ExternalWalkins, t.CaptureRate, t.DateCreated, t.CreatedBy, t.DateUpdated, t.UpdatedBy
                  from " + Ids("@centreIds") + @" c(id) cross join " + Ids("@kpiDataTypeIds") + @" k(id) cross join Weekday w
                  left join CentreKPIDoWTarget t on t.SiteID = @siteId and t.CentreID = c.id and t.KPIDataTypeID = k.id and t.WeekDayId = w.WeekdayID
                  order by c.id, k.id, w.DisplayIndex, w.WeekdayID",
                Factory.FillCentreKPIDoWTargetList, P("siteId", siteId), P("centreIds", centreIDs), P("kpiDataTypeIds", kpiDataTypeIDs));
        }

        /// <summary>
        /// The place in the site structure that a KPI level (3 roster centre, 4 centre, 5
        /// sub-centre) and id name, with the names of every level above it.
        /// </summary>
        static string SiteStructureOf(string target)
        {
            // Each join takes the level it needs from t(Level, LevelId, SiteId). A level-5 id
            // finds the sub-centre and, through it, the centre; a level-4 id is the centre itself;
            // a level-3 id is the roster centre itself, leaving centre and sub-centre null. The
            // department follows the roster centre. The organisation is the site's, or the
            // department's when the site is missing. A level outside 3 to 5 resolves only the site
            // and organisation.
            return @"select o.OrganisationID as OrganisationId, s.SiteID as SiteId, d.DepartmentID as DepartmentId, rc.RosterCentreId,
                            c.CentreId, sc.SubCentreId, o.Name as OrganisationName, s.Name as SiteName, d.Name as DepartmentName,
                            rc.Name as RosterCentreName, c.Name as CentreName, sc.Name as SubCentreName,
                            c.DisplayIndex as CentreDisplayIndex, sc.DisplayIndex as SubCentreDisplayIndex
                     from (" + target + @") t(Level, LevelId, SiteId)
                     left join SubCentre sc on t.Level = 5 and sc.SubCentreId = t.LevelId
                     left join Centre c on c.CentreId = case when t.Level = 4 then t.LevelId else sc.CentreId end
                     left join RosterCentre rc on rc.RosterCentreId = case when t.Level = 3 then t.LevelId else c.RosterCentreId end
                     left join Department d on d.DepartmentID = rc.DepartmentId
                     left join Site s on s.SiteID = t.SiteId
                     left join Organisation o on o.OrganisationID = coalesce(s.OrganisationID, d.OrganisationID)";
        }

        /// <summary>
        /// Where the KPI points: its own level and id, or else the centre (or sub-centre) it
        /// belongs to.
        /// </summary>
        public SiteStructure GetKpiTargetSiteStructure(int? centreKpiId, int? subCentreKpiId)
        {
            // A KPI whose own level is set (3 to 5, with an id) points there. Otherwise a centre
            // KPI points at its centre (level 4) and a sub-centre KPI at its sub-centre (level 5).
            // The site is KpiSiteID, else the KPI's own SiteID. The method is meant for one id at
            // a time: with both ids given, limit 1 keeps whichever row comes first.
            return Read(SiteStructureOf(
                    @"select case when KpiLevel in (3, 4, 5) and KpiLevelID is not null then KpiLevel else 4 end,
                             case when KpiLevel in (3, 4, 5) and KpiLevelID is not null then KpiLevelID else CentreID end, coalesce(KpiSiteID, SiteID)
                      from CentreKPI where CentreKPIID = @centreKpiId
                      union all
                      select case when KpiLevel in (3, 4, 5) and KpiLevelID is not null then KpiLevel else 5 end,
                             case when KpiLevel in (3, 4, 5) and KpiLevelID is not null then KpiLevelID else SubCentreID end, coalesce(KpiSiteID, SiteID)
                      from SubCentreKPI where SubCentreKPIID = @subCentreKpiId
                      limit 1"),
                reader => Factory.PopulateSiteStructure(reader, true), P("centreKpiId", centreKpiId), P("subCentreKpiId", subCentreKpiId));
        }

        /// <summary>Where the numbered target of a centre KPI (or of a sub-centre KPI) points.</summary>
        public SiteStructure GetKpiTargetNumberSiteStructure(int centreKPIId, int subCentreKPIId, int targetNumber)
        {
            // Unlike the KPI itself, a numbered target has no fallback. Its KpiLevel and
            // KpiLevelID are used as they stand, so a target without a level resolves only the
            // site and organisation. Its site falls back to its KPI's SiteID. Both branches must
            // also match the target number.
            return Read(SiteStructureOf(
                    @"select t.KpiLevel, t.KpiLevelID, coalesce(t.KpiSiteID, k.SiteID) from CentreKPITarget t join CentreKPI k on k.CentreKPIID = t.CentreKPIID
                      where t.CentreKPIID = @centreKpiId and t.TargetNumber = @targetNumber
                      union all
                      select t.KpiLevel, t.KpiLevelID, coalesce(t.KpiSiteID, k.SiteID) from SubCentreKPITarget t join SubCentreKPI k on k.SubCentreKPIID = t.SubCentreKPIID
                      where t.SubCentreKPIID = @subCentreKpiId and t.TargetNumber = @targetNumber
                      limit 1"),
                reader => Factory.PopulateSiteStructure(reader, true),
                P("centreKpiId", centreKPIId), P("subCentreKpiId", subCentreKPIId), P("targetNumber", targetNumber));
        }

        /// <summary>The number of centre and sub-centre KPIs of the data type at the site.</summary>
        public int CountKpis(int siteId, KPIDataType.Values kpiDataType)
        {
            // Two counts are added in one scalar, so centre and sub-centre KPIs weigh alike; a
            // site with none gives 0.
            return Scalar(
                @"select (select count(*) from CentreKPI where SiteID = @siteId and KPIDataTypeID = @kpiDataType)
                       + (select count(*) from SubCentreKPI where SiteID = @siteId and KPIDataTypeID = @kpiDataType)",
                P("siteId", siteId), P("kpiDataType", kpiDataType)).ToInt();
        }

        /// <summary>
        /// Deletes the site's centre and sub-centre KPIs of the data type, with their targets. The
        /// day-of-week targets, which belong to the centre and data type rather than to a KPI or
        /// budget version, stay until a copy replaces them.
        /// </summary>
        public void DeleteKpis(int siteId, KPIDataType.Values kpiDataType)
        {
            // PostgreSQL carries out every data-modifying CTE once, even though the final delete
            // reads only sk. The ids of the deleted KPIs come back through 'returning' and are
            // used to find their targets. Those KPIs can no longer be found by site at that point.
            Execute(
                @"with ck as (delete from CentreKPI where SiteID = @siteId and KPIDataTypeID = @kpiDataType returning CentreKPIID),
                       ct as (delete from CentreKPITarget where CentreKPIID in (select CentreKPIID from ck)),
                       sk as (delete from SubCentreKPI where SiteID = @siteId and KPIDataTypeID = @kpiDataType returning SubCentreKPIID)
                  delete from SubCentreKPITarget where SubCentreKPIID in (select SubCentreKPIID from sk)",
                P("siteId", siteId), P("kpiDataType", kpiDataType));
        }

        /// <summary>
        /// Copies the site's KPIs of one data type, with their targets, as KPIs of another data
        /// type (under the budget and version given), for the centres listed (and their
        /// sub-centres) or for all; their day-of-week targets replace those of the other type.
        /// </summary>
        static void CopyKpiRows(int siteId, KPIDataType.Values source, KPIDataType.Values destination, int? budgetId, byte? budgetVersion,
            string centreIds, string currentUser)
        {
            // ck and sk are materialized so that nextval runs once per source KPI and each NewId
            // stays fixed. Both the KPI insert and its targets' insert read NewId, which ties each
            // copied target to its copy in one statement. The copies take @destination, the budget
            // and version given, and now as DateCreated; values, levels and TimeOfDay carry over.
            // Sub-centre KPIs are chosen by their sub-centre's centre. A destination day-of-week
            // target is deleted only where the source has one for the same centre and weekday, so
            // days the source lacks keep their values. The byte version is sent as a short.
            Execute(
                @"with ck as materialized (
                    select k.*, nextval(pg_get_serial_sequence('centrekpi', 'centrekpiid')) as NewId from CentreKPI k
                    where k.SiteID = @siteId and k.KPIDataTypeID = @source and (@centreIds is null or k.CentreID in " + Ids("@centreIds") + @")),
                  cki as (
                    insert into CentreKPI (CentreKPIID, CentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage, CoverCost,
                                           DailyCost, EstimatedSpend, KPITypeID, OnCost, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio,
                                           IsKeyImprovementRatio, TimeOfDay, DateCreated, CreatedBy)
                    select NewId, CentreID, SiteID, @destination, @budgetId, @budgetVersion, Name, KPI, Percentage, CoverCost, DailyCost,
                           EstimatedSpend, KPITypeID, OnCost, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio, IsKeyImprovementRatio, TimeOfDay,
                           localtimestamp, @currentUser from ck),
                  cti as (
                    insert into CentreKPITarget (CentreKPIID, Percentage, CoverCost, DailyCost, EstimatedSpend, OnCost, KpiLevel, KpiLevelID,
                                                 KpiSiteID, TargetNumber, DateCreated, CreatedBy)
                    select ck.NewId, t.Percentage, t.CoverCost, t.DailyCost, t.EstimatedSpend, t.OnCost, t.KpiLevel, t.KpiLevelID, t.KpiSiteID,
                           t.TargetNumber, localtimestamp, @currentUser
                    from CentreKPITarget t join ck on ck.CentreKPIID = t.CentreKPIID),
                  sk as materialized (
                    select k.*, nextval(pg_get_serial_sequence('subcentrekpi', 'subcentrekpiid')) as NewId from SubCentreKPI k
                    join SubCentre s on s.SubCentreId = k.SubCentreID
                    where k.SiteID = @siteId and k.KPIDataTypeID = @source and (@centreIds is null or s.CentreId in " + Ids("@centreIds") + @")),
                  ski as (
                    insert into SubCentreKPI (SubCentreKPIID, SubCentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage,
                                              CoverCost, DailyCost, EstimatedSpend, KPITypeID, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio,
                                              IsKeyImprovementRatio, TimeOfDay, DateCreated, CreatedBy)
                    select NewId, SubCentreID, SiteID, @destination, @budgetId, @budgetVersion, Name, KPI, Percentage, CoverCost, DailyCost,
                           EstimatedSpend, KPITypeID, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio, IsKeyImprovementRatio, TimeOfDay,
                           localtimestamp, @currentUser from sk),
                  sti as (
                    insert into SubCentreKPITarget (SubCentreKPIID, Percentage, CoverCost, DailyCost, EstimatedSpend, KpiLevel, KpiLevelID,
                                                    KpiSiteID, TargetNumber, DateCreated, CreatedBy)
                    select sk.NewId, t.Percentage, t.CoverCost, t.DailyCost, t.EstimatedSpend, t.KpiLevel, t.KpiLevelID, t.KpiSiteID,
                           t.TargetNumber, localtimestamp, @currentUser
                    from SubCentreKPITarget t join sk on sk.SubCentreKPIID = t.SubCentreKPIID),
                  dow as (
                    delete from CentreKPIDoWTarget d where d.SiteID = @siteId and d.KPIDataTypeID = @destination
                      and exists (select 1 from CentreKPIDoWTarget x where x.SiteID = d.SiteID and x.CentreID = d.CentreID
                                  and x.KPIDataTypeID = @source and x.WeekDayId = d.WeekDayId)
                      and (@centreIds is null or d.CentreID in " + Ids("@centreIds") + @"))
                  insert into CentreKPIDoWTarget (SiteID, CentreID, KPIDataTypeID, WeekDayId, GuestRatio, CaptureRate, ExternalWalkins, DateCreated, CreatedBy)
                  select SiteID, CentreID, @destination, WeekDayId, GuestRatio, CaptureRate, ExternalWalkins, localtimestamp, @currentUser
                  from CentreKPIDoWTarget d
                  where d.SiteID = @siteId and d.KPIDataTypeID = @source and (@centreIds is null or d.CentreID in " + Ids("@centreIds") + ")",
                P("siteId", siteId), P("source", source), P("destination", destination), P("budgetId", budgetId),
                P("budgetVersion", budgetVersion.HasValue ? (short?)budgetVersion.Value : null), P("centreIds", centreIds), P("currentUser", currentUser));
        }

        public void CopyKpis(int siteId, KPIDataType.Values srcKpiDataType, KPIDataType.Values destKpiDataType, int? budgetId, byte? budgetVersion, string currentUser)
        {
            // A null centre list copies the KPIs of every centre of the site, and the caller's
            // budget and version are stamped on every copy. Nothing is deleted from the
            // destination first, so copying twice leaves two sets of KPIs.
            CopyKpiRows(siteId, srcKpiDataType, destKpiDataType, budgetId, budgetVersion, null, currentUser);
        }

        /// <summary>
        /// Replaces the wage optimisation KPIs of the centres listed ("1,2") with copies of their
        /// forecast KPIs.
        /// </summary>
        public void CopyForecastKpisToWageOp(int siteId, string centreIds, string currentUser)
        {
            // Clears the destination first, because CopyKpiRows only inserts. This removes the
            // wage optimisation KPIs of the listed centres and of their sub-centres, their
            // numbered targets (found through the ids 'returning' hands back) and the centres'
            // day-of-week targets of that type.
            Execute(
                @"with ck as (delete from CentreKPI where SiteID = @siteId and KPIDataTypeID = @wageOp and CentreID in " + Ids("@centreIds") + @"
                              returning CentreKPIID),
                       ct as (delete from CentreKPITarget where CentreKPIID in (select CentreKPIID from ck)),
                       sk as (delete from SubCentreKPI k where SiteID = @siteId and KPIDataTypeID = @wageOp
                              and SubCentreID in (select SubCentreId from SubCentre where CentreId in " + Ids("@centreIds") + @") returning SubCentreKPIID),
                       st as (delete from SubCentreKPITarget where SubCentreKPIID in (select SubCentreKPIID from sk))
                  delete from CentreKPIDoWTarget where SiteID = @siteId and KPIDataTypeID = @wageOp and CentreID in " + Ids("@centreIds"),
                P("siteId", siteId), P("wageOp", KPIDataType.Values.WageOptimisation), P("centreIds", centreIds));
            // The copies get no budget or version. A null or empty list removes and copies
            // nothing: '' is not null, so the filter still applies, and Ids of '' is an empty set.
            CopyKpiRows(siteId, KPIDataType.Values.Forecast, KPIDataType.Values.WageOptimisation, null, null, centreIds ?? "", currentUser);
        }

        /// <summary>
        /// Archives the site's live budget KPIs (with their targets) under their budget and
        /// version, in place of an earlier archive of the same version.
        /// </summary>
        public void ArchiveBudgetKpis(int siteId, string currentUser)
        {
            // This first statement only deletes. It clears every archived centre and sub-centre
            // KPI whose budget and version equal those of a live budget KPI at the site, with
            // nulls matching nulls. Re-archiving a version therefore replaces its old archive. It
            // runs before, and apart from, the inserts below. The final 'select 1' exists only
            // because a WITH needs a main query.
            Execute(
                @"with gone as (
                    delete from ArchivedCentreKPI a where exists (select 1 from CentreKPI k where k.SiteID = @siteId and k.KPIDataTypeID = @budget
                        and k.BudgetId is not distinct from a.BudgetId and k.BudgetVersion is not distinct from a.BudgetVersion)
                      or exists (select 1 from SubCentreKPI k where k.SiteID = @siteId and k.KPIDataTypeID = @budget
                        and k.BudgetId is not distinct from a.BudgetId and k.BudgetVersion is not distinct from a.BudgetVersion)),
                  gone2 as (
                    delete from ArchivedSubCentreKPI a where exists (select 1 from CentreKPI k where k.SiteID = @siteId and k.KPIDataTypeID = @budget
                        and k.BudgetId is not distinct from a.BudgetId and k.BudgetVersion is not distinct from a.BudgetVersion)
                      or exists (select 1 from SubCentreKPI k where k.SiteID = @siteId and k.KPIDataTypeID = @budget
                        and k.BudgetId is not distinct from a.BudgetId and k.BudgetVersion is not distinct from a.BudgetVersion))
                  select 1",
                P("siteId", siteId), P("budget", KPIDataType.Values.Budget));
            // Copies every live budget KPI of the site, keeping its ids, values and audit columns
            // and stamping DateArchived and ArchivedBy. 'returning' pairs each new archive id with
            // the live KPI id, and that pairing links each archived target to its archived KPI.
            // The live KPIs and targets are left in place.
            Execute(
                @"with ck as (
                    insert into ArchivedCentreKPI (CentreKPIID, CentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage, CoverCost,
                                                   DailyCost, EstimatedSpend, KPITypeID, OnCost, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio,
                                                   IsKeyImprovementRatio, TimeOfDay, DateArchived, ArchivedBy, DateCreated, CreatedBy, DateUpdated, UpdatedBy)
                    select CentreKPIID, CentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage, CoverCost, DailyCost,
                           EstimatedSpend, KPITypeID, OnCost, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio, IsKeyImprovementRatio, TimeOfDay,
                           localtimestamp, @currentUser, DateCreated, CreatedBy, DateUpdated, UpdatedBy
                    from CentreKPI where SiteID = @siteId and KPIDataTypeID = @budget
                    returning ArchivedCentreKPIID, CentreKPIID),
                  ct as (
                    insert into ArchivedCentreKPITarget (ArchivedCentreKPIID, CentreKPITargetID, CentreKPIID, Percentage, CoverCost, DailyCost,
                                                         EstimatedSpend, OnCost, KpiLevel, KpiLevelID, KpiSiteID, TargetNumber,
                                                         DateCreated, CreatedBy, DateUpdated, UpdatedBy)
                    select ck.ArchivedCentreKPIID, t.CentreKPITargetID, t.CentreKPIID, t.Percentage, t.CoverCost, t.DailyCost, t.EstimatedSpend,
                           t.OnCost, t.KpiLevel, t.KpiLevelID, t.KpiSiteID, t.TargetNumber, t.DateCreated, t.CreatedBy, t.DateUpdated, t.UpdatedBy
                    from CentreKPITarget t join ck on ck.CentreKPIID = t.CentreKPIID),
                  sk as (
                    insert into ArchivedSubCentreKPI (SubCentreKPIID, SubCentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage,
                                                      CoverCost, DailyCost, EstimatedSpend, KPITypeID, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio,
                                                      IsKeyImprovementRatio, TimeOfDay, DateArchived, ArchivedBy, DateCreated, CreatedBy, DateUpdated, UpdatedBy)
                    select SubCentreKPIID, SubCentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage, CoverCost, DailyCost,
                           EstimatedSpend, KPITypeID, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio, IsKeyImprovementRatio, TimeOfDay,
                           localtimestamp, @currentUser, DateCreated, CreatedBy, DateUpdated, UpdatedBy
                    from SubCentreKPI where SiteID = @siteId and KPIDataTypeID = @budget
                    returning ArchivedSubCentreKPIID, SubCentreKPIID)
                  insert into ArchivedSubCentreKPITarget (ArchivedSubCentreKPIID, SubCentreKPITargetID, SubCentreKPIID, Percentage, CoverCost,
                                                          DailyCost, EstimatedSpend, KpiLevel, KpiLevelID, KpiSiteID, TargetNumber,
                                                          DateCreated, CreatedBy, DateUpdated, UpdatedBy)
                  select sk.ArchivedSubCentreKPIID, t.SubCentreKPITargetID, t.SubCentreKPIID, t.Percentage, t.CoverCost, t.DailyCost,
                         t.EstimatedSpend, t.KpiLevel, t.KpiLevelID, t.KpiSiteID, t.TargetNumber, t.DateCreated, t.CreatedBy, t.DateUpdated, t.UpdatedBy
                  from SubCentreKPITarget t join sk on sk.SubCentreKPIID = t.SubCentreKPIID",
                P("siteId", siteId), P("budget", KPIDataType.Values.Budget), P("currentUser", currentUser));
        }

        /// <summary>
        /// Brings back the archived KPIs (and targets) of a budget version as the live budget
        /// KPIs, under the ids they had.
        /// </summary>
        public void RestoreArchivedBudgetKpis(int restoreBudgetId, byte budgetVersion, string currentUser)
        {
            // Reinserts the archived rows under the ids they had, so the restored KPIs and targets
            // carry the same ids as before archiving; the archive itself is kept. The created
            // audit values are restored, and the update columns record now and currentUser.
            // Targets are found through their archived KPI, filtered by the same budget and
            // version.
            Execute(
                @"with ck as (
                    insert into CentreKPI (CentreKPIID, CentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage, CoverCost,
                                           DailyCost, EstimatedSpend, KPITypeID, OnCost, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio,
                                           IsKeyImprovementRatio, TimeOfDay, DateCreated, CreatedBy, DateUpdated, UpdatedBy)
                    select CentreKPIID, CentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage, CoverCost, DailyCost,
                           EstimatedSpend, KPITypeID, OnCost, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio, IsKeyImprovementRatio, TimeOfDay,
                           DateCreated, CreatedBy, localtimestamp, @currentUser
                    from ArchivedCentreKPI where BudgetId = @budgetId and BudgetVersion = @budgetVersion),
                  ct as (
                    insert into CentreKPITarget (CentreKPITargetID, CentreKPIID, Percentage, CoverCost, DailyCost, EstimatedSpend, OnCost, KpiLevel,
                                                 KpiLevelID, KpiSiteID, TargetNumber, DateCreated, CreatedBy, DateUpdated, UpdatedBy)
                    select t.CentreKPITargetID, t.CentreKPIID, t.Percentage, t.CoverCost, t.DailyCost, t.EstimatedSpend, t.OnCost, t.KpiLevel,
                           t.KpiLevelID, t.KpiSiteID, t.TargetNumber, t.DateCreated, t.CreatedBy, t.DateUpdated, t.UpdatedBy
                    from ArchivedCentreKPITarget t join ArchivedCentreKPI a on a.ArchivedCentreKPIID = t.ArchivedCentreKPIID
                    where a.BudgetId = @budgetId and a.BudgetVersion = @budgetVersion),
                  sk as (
                    insert into SubCentreKPI (SubCentreKPIID, SubCentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage,
                                              CoverCost, DailyCost, EstimatedSpend, KPITypeID, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio,
                                              IsKeyImprovementRatio, TimeOfDay, DateCreated, CreatedBy, DateUpdated, UpdatedBy)
                    select SubCentreKPIID, SubCentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage, CoverCost, DailyCost,
                           EstimatedSpend, KPITypeID, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio, IsKeyImprovementRatio, TimeOfDay,
                           DateCreated, CreatedBy, localtimestamp, @currentUser
                    from ArchivedSubCentreKPI where BudgetId = @budgetId and BudgetVersion = @budgetVersion)
                  insert into SubCentreKPITarget (SubCentreKPITargetID, SubCentreKPIID, Percentage, CoverCost, DailyCost, EstimatedSpend, KpiLevel,
                                                  KpiLevelID, KpiSiteID, TargetNumber, DateCreated, CreatedBy, DateUpdated, UpdatedBy)
                  select t.SubCentreKPITargetID, t.SubCentreKPIID, t.Percentage, t.CoverCost, t.DailyCost, t.EstimatedSpend, t.KpiLevel,
                         t.KpiLevelID, t.KpiSiteID, t.TargetNumber, t.DateCreated, t.CreatedBy, t.DateUpdated, t.UpdatedBy
                  from ArchivedSubCentreKPITarget t join ArchivedSubCentreKPI a on a.ArchivedSubCentreKPIID = t.ArchivedSubCentreKPIID
                  where a.BudgetId = @budgetId and a.BudgetVersion = @budgetVersion",
                P("budgetId", restoreBudgetId), P("budgetVersion", (short)budgetVersion), P("currentUser", currentUser));
        }

        /// <summary>
        /// The centre and sub-centre KPIs that the criteria select, with the department, roster
        /// centre and centre each belongs to. Comparing two data types keeps the KPIs of those
        /// types whose counterpart of the other type is missing or differs in KPI type or in
        /// its factors, as asked.
        /// </summary>
        public List<KpiView> ListKpiView(KpiViewCriteria criteria)
        {
            // Comparison runs only when both data types are given; with just one, the list is not
            // compared. Example: comparing forecast with budget using CompareFactors, a 30%
            // forecast KPI and a 30% budget KPI on the same centre hide each other, while 30%
            // against 35% shows both.
            bool compare = criteria.CompareKpiDataTypeId1.HasValue && criteria.CompareKpiDataTypeId2.HasValue;
            // kpis unions centre KPIs, with SubCentreId 0 so the comparison can match on it
            // without nulls, and sub-centre KPIs, whose OnCost is null because it is not read from
            // SubCentreKPI. Each level is included only when its flag is set. chosen applies the
            // filters: organisation 0 and null lists mean any; the name is a case-insensitive
            // substring; zero KPIs are dropped unless asked for; departments a linked site does
            // not link are hidden unless showNonLinked. When comparing, a KPI stays only if the
            // other type has no KPI at the same site, centre, sub-centre and time of day that also
            // matches on type and factors as asked.
            return ReadList<KpiView>(
                @"with kpis as (
                    select k.SiteID as SiteId, d.DepartmentID as DepartmentId, rc.RosterCentreId, c.CentreId, 0 as SubCentreId, k.CentreKPIID as RecordId,
                           k.Name, k.Percentage, k.CoverCost, k.DailyCost, k.EstimatedSpend, k.KPITypeID as KpiTypeId, k.KPIDataTypeID as KpiDataTypeId,
                           k.OnCost, k.IsKeyRatio, k.IsKeyImprovementRatio, k.TimeOfDay, k.DateUpdated, k.UpdatedBy, c.CentreTypeId, d.OrganisationID
                    from CentreKPI k join Centre c on c.CentreId = k.CentreID
                    join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId join Department d on d.DepartmentID = rc.DepartmentId
                    where @showCentres
                    union all
                    select k.SiteID, d.DepartmentID, rc.RosterCentreId, c.CentreId, sc.SubCentreId, k.SubCentreKPIID, k.Name, k.Percentage, k.CoverCost,
                           k.DailyCost, k.EstimatedSpend, k.KPITypeID, k.KPIDataTypeID, null, k.IsKeyRatio, k.IsKeyImprovementRatio, k.TimeOfDay,
                           k.DateUpdated, k.UpdatedBy, c.CentreTypeId, d.OrganisationID
                    from SubCentreKPI k join SubCentre sc on sc.SubCentreId = k.SubCentreID join Centre c on c.CentreId = sc.CentreId
                    join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId join Department d on d.DepartmentID = rc.DepartmentId
                    where @showSubCentres),
                  chosen as (
                    select * from kpis k
                    where (@organisationId = 0 or k.OrganisationID = @organisationId)
                      and (@siteIds is null or k.SiteId in " + Ids("@siteIds") + @")
                      and (@kpiTypeIds is null or k.KpiTypeId in " + Ids("@kpiTypeIds") + @")
                      and (@kpiDataTypeIds is null or k.KpiDataTypeId in " + Ids("@kpiDataTypeIds") + @")
                      and (@centreTypeIds is null or k.CentreTypeId in " + Ids("@centreTypeIds") + @")
                      and (@departmentIds is null or k.DepartmentId in " + Ids("@departmentIds") + @")
                      and (@nameLike is null or k.Name ilike '%' || @nameLike || '%')
                      and (@showZeros or coalesce(k.Percentage, 0) <> 0 or coalesce(k.CoverCost, 0) <> 0 or coalesce(k.DailyCost, 0) <> 0
                           or coalesce(k.EstimatedSpend, 0) <> 0)
                      and (@showNonLinked or not exists (select 1 from SiteDepartment x where x.SiteId = k.SiteId)
                           or exists (select 1 from SiteDepartment x where x.SiteId = k.SiteId and x.DepartmentId = k.DepartmentId)))
                  select * from chosen k
                  where not @compare
                     or (k.KpiDataTypeId in (@compare1, @compare2)
                         and not exists (select 1 from chosen o
                                         where o.KpiDataTypeId = case when k.KpiDataTypeId = @compare1 then @compare2 else @compare1 end
                                           and o.SiteId = k.SiteId and o.CentreId = k.CentreId and o.SubCentreId = k.SubCentreId
                                           and o.TimeOfDay is not distinct from k.TimeOfDay
                                           and (not @compareTypes or o.KpiTypeId is not distinct from k.KpiTypeId)
                                           and (not @compareFactors or (o.Percentage is not distinct from k.Percentage
                                                and o.CoverCost is not distinct from k.CoverCost and o.DailyCost is not distinct from k.DailyCost
                                                and o.EstimatedSpend is not distinct from k.EstimatedSpend and o.OnCost is not distinct from k.OnCost))))
                  order by k.SiteId, k.DepartmentId, k.RosterCentreId, k.CentreId, k.SubCentreId, k.KpiDataTypeId, k.RecordId",
                Factory.PopulateKpiViewList,
                P("showCentres", criteria.ShowCentreLevelKpis), P("showSubCentres", criteria.ShowSubCentreLevelKpis),
                P("organisationId", criteria.OrganisationId), P("siteIds", IdList(criteria.SiteIds)), P("kpiTypeIds", IdList(criteria.KpiTypeIds)),
                P("kpiDataTypeIds", IdList(criteria.KpiDataTypeIds)), P("centreTypeIds", IdList(criteria.CentreTypeIds)),
                P("departmentIds", IdList(criteria.DepartmentIds)), P("nameLike", string.IsNullOrEmpty(criteria.NameLike) ? null : criteria.NameLike),
                P("showZeros", criteria.ShowZeros), P("showNonLinked", criteria.ShowNonLinkedDepartments), P("compare", compare),
                P("compare1", criteria.CompareKpiDataTypeId1 ?? 0), P("compare2", criteria.CompareKpiDataTypeId2 ?? 0),
                P("compareTypes", criteria.CompareKpiTypeIds), P("compareFactors", criteria.CompareFactors));
        }

        /// <summary>
        /// The KPIs made redundant, with their site, data type and type names: those of one
        /// action (a merge) by its key, narrowed by site, centre, sub-centre and data type when
        /// given.
        /// </summary>
        public List<KPIRedundant> ListKPIRedundant(int? siteId, int? centreId, int? subCentreId, int? kpiDataTypeId, Guid roll)
        {
            // roll is matched against ActionKey, so one call lists the KPIs of one action; the
            // other filters are skipped when null. The names come through left joins, so a KPI
            // whose site or type is missing still appears, with a null name.
            return ReadList<KPIRedundant>(
                @"select r.*, s.Name as SiteName, dt.Name as KPIDataTypeName, t.Name as KPITypeName
                  from KPIRedundant r left join Site s on s.SiteID = r.SiteID
                  left join KPIDataType dt on dt.KPIDataTypeID = r.KPIDataTypeID left join KPIType t on t.KpiTypeId = r.KPITypeID
                  where r.ActionKey = @roll and (@siteId is null or r.SiteID = @siteId) and (@centreId is null or r.CentreID = @centreId)
                    and (@subCentreId is null or r.SubCentreID = @subCentreId) and (@kpiDataTypeId is null or r.KPIDataTypeID = @kpiDataTypeId)
                  order by r.SiteID, r.CentreID, r.SubCentreID, r.KPIRedundantID",
                Factory.PopulateKPIRedundantList, P("roll", roll), P("siteId", siteId), P("centreId", centreId), P("subCentreId", subCentreId), P("kpiDataTypeId", kpiDataTypeId));
        }

        /// <summary>True when a centre or sub-centre KPI carries that KPI name.</summary>
        public bool TestKPI(string kPI)
        {
            // The cast needs one row, and the two exists tests always yield a single boolean, even
            // when both tables are empty.
            return (bool)Scalar(
                "select exists (select 1 from CentreKPI where KPI = @kpi) or exists (select 1 from SubCentreKPI where KPI = @kpi)", P("kpi", kPI));
        }

        /// <summary>
        /// The figures that the KPIs of that name generated (KPI-generated sales of their centres
        /// and sub-centres) over the time span.
        /// </summary>
        public double ExecuteKPI(string kPI, DateTime startTime, DateTime endTime)
        {
            // Only KPI-generated rows (total type 3 or 4) count. A centre-level sale counts when a
            // centre KPI of that name sits on its centre, and a sub-centre sale when a sub-centre
            // KPI does. A name shared across sites sums them all. Both ends of the span are
            // inclusive and compared with their times. No rows give 0 through coalesce.
            return Scalar(
                @"select coalesce(sum(s.UserTotal), 0) from Sale s
                  where s.DateOfSaleStart >= @startTime and s.DateOfSaleStart <= @endTime and s.TotalTypeID in (3, 4)
                    and ((s.SubCentreID is null and s.CentreID in (select CentreID from CentreKPI where KPI = @kpi))
                         or s.SubCentreID in (select SubCentreID from SubCentreKPI where KPI = @kpi))",
                P("kpi", kPI), P("startTime", startTime), P("endTime", endTime)).ToDouble();
        }

        #endregion
        #region Forecasts and estimates

        public Forecast GetForecast(long forecastId, int siteId)
        {
            // The site must match as well, so another site's forecast id gives no row.
            return Read("select * from Forecast where ForecastID = @forecastId and SiteID = @siteId", Factory.Forecast,
                P("forecastId", forecastId), P("siteId", siteId));
        }

        /// <summary>The forecast of the centre (and sub-centre, or none) for exactly that period.</summary>
        public Forecast GetForecastByCentre(int siteId, int centreId, int? subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // Start and end are compared as full timestamps, so they must equal the stored values
            // exactly, times included. A null subCentreId asks for the centre-level row. When
            // several rows match, the highest ForecastID wins.
            return Read(
                @"select * from Forecast where SiteID = @siteId and CentreID = @centreId and SubCentreID is not distinct from @subCentreId
                    and DateOfForecastStart = @dateStart and DateOfForecastEnd = @dateEnd
                  order by ForecastID desc limit 1",
                Factory.Forecast, P("siteId", siteId), P("centreId", centreId), P("subCentreId", subCentreId),
                P("dateStart", currentDateStart), P("dateEnd", currentDateEnd));
        }

        public Forecast GetForecastBySubCentre(int siteId, int subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // The sub-centre alone picks the entry; the centre is not checked.
            return Read(
                @"select * from Forecast where SiteID = @siteId and SubCentreID = @subCentreId
                    and DateOfForecastStart = @dateStart and DateOfForecastEnd = @dateEnd
                  order by ForecastID desc limit 1",
                Factory.Forecast, P("siteId", siteId), P("subCentreId", subCentreId), P("dateStart", currentDateStart), P("dateEnd", currentDateEnd));
        }

        /// <summary>
        /// The forecasts within the dates of the roster centre's centres and of their
        /// sub-centres; a sub-centre's row carries its centre.
        /// </summary>
        public List<Forecast> ListForecast(int siteId, int rosterCentreId, DateTime dateStart, DateTime dateEnd)
        {
            // A row without a CentreID takes its sub-centre's centre. That places it under the
            // roster centre and fills CentreID for the caller. Only rows lying wholly within the
            // dates come: start on or after dateStart, end on or before dateEnd. Each centre's own
            // rows come before its sub-centres' (nulls first), each by date.
            return ReadList<Forecast>(
                @"select f.ForecastID, f.SiteID, f.RosterCentreID, coalesce(f.CentreID, sc.CentreId) as CentreID, f.SubCentreID, f.DateOfForecastStart,
                         f.DateOfForecastEnd, f.Quantity, f.CostPerItem, f.UserTotal, f.Total, f.TotalTypeID, f.DateCreated, f.CreatedBy, f.DateUpdated, f.UpdatedBy
                  from Forecast f left join SubCentre sc on sc.SubCentreId = f.SubCentreID
                  join Centre c on c.CentreId = coalesce(f.CentreID, sc.CentreId)
                  where f.SiteID = @siteId and c.RosterCentreId = @rosterCentreId
                    and f.DateOfForecastStart::date >= @dateStart::date and f.DateOfForecastEnd::date <= @dateEnd::date
                  order by c.DisplayIndex, c.CentreId, f.SubCentreID nulls first, f.DateOfForecastStart, f.ForecastID",
                Factory.FillForecastList, P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>The forecasts within the dates of the centre's sub-centres.</summary>
        public List<Forecast> ListForecastBySubCentre(int siteId, int centreId, DateTime dateStart, DateTime dateEnd)
        {
            // The inner join keeps sub-centre rows only. CentreID comes from the sub-centre, not
            // from the row, and rows follow the sub-centre's display order.
            return ReadList<Forecast>(
                @"select f.ForecastID, f.SiteID, f.RosterCentreID, sc.CentreId as CentreID, f.SubCentreID, f.DateOfForecastStart, f.DateOfForecastEnd,
                         f.Quantity, f.CostPerItem, f.UserTotal, f.Total, f.TotalTypeID, f.DateCreated, f.CreatedBy, f.DateUpdated, f.UpdatedBy
                  from Forecast f join SubCentre sc on sc.SubCentreId = f.SubCentreID
                  where f.SiteID = @siteId and sc.CentreId = @centreId
                    and f.DateOfForecastStart::date >= @dateStart::date and f.DateOfForecastEnd::date <= @dateEnd::date
                  order by sc.DisplayIndex, sc.SubCentreId, f.DateOfForecastStart, f.ForecastID",
                Factory.FillForecastList, P("siteId", siteId), P("centreId", centreId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// The forecasts summed over the dates: by centre (its centre-level rows) for the
        /// roster centre given, or by sub-centre (those listed "1,2,", or all) for the centre given.
        /// </summary>
        public List<NamedSale> ListForecastsTotal2(int siteId, int? rosterCentreId, int? centreId, string subCentreIDList, DateTime dateOfForecastStart, DateTime dateOfForecastEnd)
        {
            // Works in the same two modes as ListBudgetForecastsTotal, on the site's forecasts. In
            // the sub-centre mode, an empty or null list means every sub-centre; Ids drops the
            // empty piece of a trailing comma, so '11,12,' keeps 11 and 12. The inner join to
            // Centre leaves out rows whose centre cannot be found. Rows sort by CentreID, then
            // SubCentreID (columns 3 and 4).
            return ReadList<NamedSale>(
                @"select min(f.ForecastID) as ForecastID, @siteId as SiteID, coalesce(f.CentreID, sc.CentreId) as CentreID, f.SubCentreID,
                         @dateStart as DateOfForecastStart, @dateEnd as DateOfForecastEnd, round(sum(f.Quantity), 10) as Quantity,
                         sum(f.UserTotal) / nullif(sum(f.Quantity), 0) as CostPerItem, sum(f.UserTotal) as UserTotal
                  from Forecast f
                  left join SubCentre sc on sc.SubCentreId = f.SubCentreID
                  join Centre c on c.CentreId = coalesce(f.CentreID, sc.CentreId)
                  where f.SiteID = @siteId and f.DateOfForecastStart::date between @dateStart::date and @dateEnd::date
                    and ((@centreId is null and f.SubCentreID is null and (@rosterCentreId is null or c.RosterCentreId = @rosterCentreId))
                         or (@centreId is not null and f.SubCentreID is not null and sc.CentreId = @centreId
                             and (coalesce(@subCentreIds, '') = '' or f.SubCentreID in " + Ids("@subCentreIds") + @")))
                  group by coalesce(f.CentreID, sc.CentreId), f.SubCentreID
                  order by 3, 4",
                Factory.FillForecastsTotalList, P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId),
                P("subCentreIds", subCentreIDList), P("dateStart", dateOfForecastStart), P("dateEnd", dateOfForecastEnd));
        }

        /// <summary>Deletes the daily forecasts of the sub-centre, or of the centre itself, over the dates.</summary>
        public void DeleteForecasts(int siteId, int? centreId, int? subCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd)
        {
            // With a sub-centre, its rows go whatever their centre. Without one, only the centre's
            // own rows go, and its sub-centres' forecasts stay. Dates are compared as dates, both
            // ends inclusive. The roster-centre and micro-centre columns are not tested, so every
            // such row of the sub-centre or centre within the dates is deleted.
            Execute(
                @"delete from Forecast where SiteID = @siteId and DateOfForecastStart::date between @dateStart::date and @dateEnd::date
                    and ((@subCentreId is not null and SubCentreID = @subCentreId)
                         or (@subCentreId is null and CentreID = @centreId and SubCentreID is null))",
                P("siteId", siteId), P("centreId", centreId), P("subCentreId", subCentreId), P("dateStart", dateOfSaleStart), P("dateEnd", dateOfSaleEnd));
        }

        /// <summary>
        /// Writes the forecast of a roster centre, centre, sub-centre or micro-centre (arg5) day by
        /// day over the dates: the daily quantity, price and total given, replacing what those
        /// days held.
        /// </summary>
        public void SaveDCForecastInfo2(int siteId, int? rosterCentreId, int? centreId, int? subCentreId, int? arg5, DateTime dateOfSaleStart, DateTime dateOfSaleEnd,
            decimal quantityAvg, double costPerItem, double totalAvg, int arg11, int totalTypeId, string currentUser)
        {
            // Writes to Forecast with both roster-centre and micro-centre keys, so a day's row is
            // replaced only when all five keys match, nulls equal. Example: centre 5 with no
            // sub-centre or micro-centre, over seven days at 20 covers, 35 and 700, writes seven
            // rows and leaves the centre's sub-centres alone.
            SaveDays("Forecast", "DateOfForecastStart", "DateOfForecastEnd", true, true, siteId, rosterCentreId, centreId, subCentreId, arg5,
                dateOfSaleStart, dateOfSaleEnd, quantityAvg, costPerItem, totalAvg, totalTypeId, currentUser);
        }

        /// <summary>
        /// Copies last year's forecasts of the site onto the same dates this year, raising the
        /// quantities by the occupancy percentage and the prices by the room-rate percentage; the
        /// totals follow. Copies replace the rows those days held for the same entry.
        /// </summary>
        public void CopyForecastsFromLastYear(int siteId, DateTime dateStart, DateTime dateEnd, decimal adjustOccupancyPercent, decimal adjustRoomRatePercent, string currentUser)
        {
            // source is materialized, so it is evaluated once and read by both the delete and the
            // insert. It takes each forecast whose date a year on falls within the range. The
            // quantity is raised by the occupancy percentage (rounded to ten places) and the price
            // by the rate percentage. The delete removes this year's row of the same entry and
            // day; the insert writes the copy, with total and user total both quantity × price.
            // Example: 100 rooms at 200 with 5 and 10 percent become 105 rooms at 220, 23100. A
            // leap day moves to the last day of February.
            Execute(
                @"with source as materialized (
                    select f.*, (f.DateOfForecastStart + interval '1 year') as NewStart, (f.DateOfForecastEnd + interval '1 year') as NewEnd,
                           round(f.Quantity * (1 + @occupancy / 100), 10) as NewQuantity, f.CostPerItem * (1 + @rate::float8 / 100) as NewCostPerItem
                    from Forecast f
                    where f.SiteID = @siteId and (f.DateOfForecastStart + interval '1 year')::date between @dateStart::date and @dateEnd::date),
                  removed as (
                    delete from Forecast t using source s
                    where t.SiteID = s.SiteID and t.RosterCentreID is not distinct from s.RosterCentreID and t.CentreID is not distinct from s.CentreID
                      and t.SubCentreID is not distinct from s.SubCentreID and t.MicroCentreID is not distinct from s.MicroCentreID
                      and t.DateOfForecastStart::date = s.NewStart::date)
                  insert into Forecast (SiteID, RosterCentreID, CentreID, SubCentreID, MicroCentreID, DateOfForecastStart, DateOfForecastEnd, Quantity,
                                        CostPerItem, UserTotal, Total, TotalTypeID, DateCreated, CreatedBy)
                  select SiteID, RosterCentreID, CentreID, SubCentreID, MicroCentreID, NewStart, NewEnd, NewQuantity, NewCostPerItem,
                         NewQuantity::float8 * NewCostPerItem, NewQuantity::float8 * NewCostPerItem, TotalTypeID, localtimestamp, @currentUser
                  from source",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("occupancy", adjustOccupancyPercent),
                P("rate", adjustRoomRatePercent), P("currentUser", currentUser));
        }

        /// <summary>True when the site has estimates within the dates.</summary>
        public bool CheckEstimateDataExists(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            // Dates only; a single estimate starting in the range is enough.
            return (bool)Scalar(
                "select exists (select 1 from Estimate where SiteID = @siteId and DateOfEstimateStart::date between @dateStart::date and @dateEnd::date)",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>Replaces the site's estimates within the dates with its forecasts.</summary>
        public void CopyForecastsToEstimates(int siteId, DateTime dateStart, DateTime dateEnd, string currentUser)
        {
            // Every estimate of the site starting within the dates is removed first, even for
            // entries with no forecast, so afterwards the estimates mirror the forecasts of those
            // days. RosterCentreID is copied; MicroCentreID is not.
            Execute(
                @"with removed as (delete from Estimate where SiteID = @siteId and DateOfEstimateStart::date between @dateStart::date and @dateEnd::date)
                  insert into Estimate (SiteID, RosterCentreID, CentreID, SubCentreID, DateOfEstimateStart, DateOfEstimateEnd, Quantity, CostPerItem,
                                        UserTotal, Total, TotalTypeID, DateCreated, CreatedBy)
                  select SiteID, RosterCentreID, CentreID, SubCentreID, DateOfForecastStart, DateOfForecastEnd, Quantity, CostPerItem,
                         UserTotal, Total, TotalTypeID, localtimestamp, @currentUser
                  from Forecast where SiteID = @siteId and DateOfForecastStart::date between @dateStart::date and @dateEnd::date",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("currentUser", currentUser));
        }

        /// <summary>
        /// Brings the actual sales into the estimates: on each day within the dates (any day when
        /// none are given) that has sales, the estimates of the centres and sub-centres sold become
        /// the sales.
        /// </summary>
        public void ImportEstimates(int siteId, DateTime? dateStart, DateTime? dateEnd, string currentUser)
        {
            // sales is materialized and read by both the delete and the insert. Only entries and
            // days that have sales are touched: an estimate is replaced when a sale shares its
            // centre, sub-centre and date, and other estimates stay. A null date leaves that side
            // open, so with both null every sale of the site is brought in. Each sale row becomes
            // one estimate row with the same figures and total type.
            Execute(
                @"with sales as materialized (
                    select * from Sale where SiteID = @siteId
                      and (@dateStart is null or DateOfSaleStart::date >= @dateStart::date) and (@dateEnd is null or DateOfSaleStart::date <= @dateEnd::date)),
                  removed as (
                    delete from Estimate e using sales s
                    where e.SiteID = s.SiteID and e.CentreID is not distinct from s.CentreID and e.SubCentreID is not distinct from s.SubCentreID
                      and e.DateOfEstimateStart::date = s.DateOfSaleStart::date)
                  insert into Estimate (SiteID, CentreID, SubCentreID, DateOfEstimateStart, DateOfEstimateEnd, Quantity, CostPerItem, UserTotal, Total,
                                        TotalTypeID, DateCreated, CreatedBy)
                  select SiteID, CentreID, SubCentreID, DateOfSaleStart, DateOfSaleEnd, Quantity, CostPerItem, UserTotal, Total, TotalTypeID,
                         localtimestamp, @currentUser
                  from sales",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("currentUser", currentUser));
        }

        /// <summary>
        /// Rebuilds, day by day over the dates, the figures that the site's KPIs generate: for each
        /// KPI of the data type, the value its type sets (a percentage of the revenue, covers cost
        /// × covers, a daily cost) from the user-entered figures of what it targets (its numbered
        /// targets, else its own KPI level, else its own centre or sub-centre), written as that
        /// centre's (total type 3) or sub-centre's (4) rows of table, in place of the old ones.
        /// </summary>
        static void GenerateKpiFigures(string table, string dateColumn, string dateEndColumn, string budgetFilter, int siteId, KPIDataType.Values kpiDataType,
            DateTime dateStart, DateTime dateEnd, int? budgetId, byte? budgetVersion, string currentUser)
        {
            // BudgetForecast rows are keyed by budget as well, so a budget filter adds BudgetID to
            // the columns written.
            string keyColumns = budgetFilter == null ? "SiteID, CentreID, SubCentreID" : "BudgetID, SiteID, CentreID, SubCentreID";
            // The values follow the same order. A centre KPI gives a null SubCentreID and a
            // sub-centre KPI a null CentreID, so each generated row sits at its KPI's own level.
            string keyValues = budgetFilter == null ? "@siteId, k.CentreID, k.SubCentreID" : "@budgetId, @siteId, k.CentreID, k.SubCentreID";
            // kpis keys each KPI as 'C' or 'S' plus its id, so centre and sub-centre ids cannot
            // clash. targets takes a KPI's numbered targets that have a level, else its own level,
            // else its own centre (4) or sub-centre (5). subjects expands each target: a centre
            // gives itself and its sub-centres, and a roster centre its centres and their
            // sub-centres. base sums the subjects' user-entered rows for each KPI and day. removed
            // clears the old type 3 or 4 rows; the insert writes one row per KPI and day. The
            // budget filter follows f.SiteID.
            Execute(string.Format(
                @"with days as (select d::timestamp as Day from generate_series(@dateStart::date, @dateEnd::date, interval '1 day') d),
                  kpis as (
                    select 'C' || k.CentreKPIID as KpiKey, k.CentreKPIID as KpiId, false as IsSub, k.CentreID, null::int as SubCentreID, k.KPITypeID,
                           k.Percentage, k.CoverCost, k.DailyCost, k.KpiLevel, k.KpiLevelID
                    from CentreKPI k where k.SiteID = @siteId and k.KPIDataTypeID = @kpiDataType
                      and (@budgetId is null or k.BudgetId = @budgetId) and (@budgetVersion is null or k.BudgetVersion = @budgetVersion)
                    union all
                    select 'S' || k.SubCentreKPIID, k.SubCentreKPIID, true, null, k.SubCentreID, k.KPITypeID, k.Percentage, k.CoverCost, k.DailyCost,
                           k.KpiLevel, k.KpiLevelID
                    from SubCentreKPI k where k.SiteID = @siteId and k.KPIDataTypeID = @kpiDataType
                      and (@budgetId is null or k.BudgetId = @budgetId) and (@budgetVersion is null or k.BudgetVersion = @budgetVersion)),
                  targets as (
                    select k.KpiKey, t.KpiLevel as Level, t.KpiLevelID as LevelId from kpis k join CentreKPITarget t on not k.IsSub and t.CentreKPIID = k.KpiId
                    where t.KpiLevel in (3, 4, 5) and t.KpiLevelID is not null
                    union all
                    select k.KpiKey, t.KpiLevel, t.KpiLevelID from kpis k join SubCentreKPITarget t on k.IsSub and t.SubCentreKPIID = k.KpiId
                    where t.KpiLevel in (3, 4, 5) and t.KpiLevelID is not null
                    union all
                    select k.KpiKey, case when k.KpiLevel in (3, 4, 5) and k.KpiLevelID is not null then k.KpiLevel when k.IsSub then 5 else 4 end,
                           case when k.KpiLevel in (3, 4, 5) and k.KpiLevelID is not null then k.KpiLevelID else coalesce(k.SubCentreID, k.CentreID) end
                    from kpis k
                    where not exists (select 1 from CentreKPITarget t where not k.IsSub and t.CentreKPIID = k.KpiId and t.KpiLevel in (3, 4, 5)
                                      and t.KpiLevelID is not null)
                      and not exists (select 1 from SubCentreKPITarget t where k.IsSub and t.SubCentreKPIID = k.KpiId and t.KpiLevel in (3, 4, 5)
                                      and t.KpiLevelID is not null)),
                  subjects as (
                    select t.KpiKey, c.CentreId, null::int as SubCentreId from targets t join Centre c
                      on (t.Level = 4 and c.CentreId = t.LevelId) or (t.Level = 3 and c.RosterCentreId = t.LevelId)
                    union all
                    select t.KpiKey, null, s.SubCentreId from targets t join SubCentre s
                      on (t.Level = 5 and s.SubCentreId = t.LevelId) or (t.Level = 4 and s.CentreId = t.LevelId)
                         or (t.Level = 3 and s.CentreId in (select CentreId from Centre where RosterCentreId = t.LevelId))),
                  base as (
                    select k.KpiKey, d.Day, coalesce(sum(f.UserTotal), 0) as Revenue, coalesce(sum(f.Quantity), 0) as Quantity
                    from kpis k cross join days d
                    left join subjects s on s.KpiKey = k.KpiKey
                    left join {0} f on f.SiteID = @siteId {3} and f.{1}::date = d.Day::date and coalesce(f.TotalTypeID, 0) not in (3, 4)
                         and ((s.SubCentreId is null and f.CentreID = s.CentreId and f.SubCentreID is null) or f.SubCentreID = s.SubCentreId)
                    group by k.KpiKey, d.Day),
                  removed as (
                    delete from {0} f using kpis k
                    where f.SiteID = @siteId {3} and f.{1}::date between @dateStart::date and @dateEnd::date
                      and ((not k.IsSub and f.TotalTypeID = 3 and f.CentreID = k.CentreID and f.SubCentreID is null)
                           or (k.IsSub and f.TotalTypeID = 4 and f.SubCentreID = k.SubCentreID)))
                  insert into {0} ({4}, {1}, {2}, Quantity, CostPerItem, UserTotal, Total, TotalTypeID, DateCreated, CreatedBy)
                  select {5}, b.Day, b.Day, b.Quantity, (v.Value / nullif(b.Quantity, 0))::float8, v.Value, v.Value,
                         case when k.IsSub then 4 else 3 end, localtimestamp, @currentUser
                  from kpis k join base b on b.KpiKey = k.KpiKey
                  cross join lateral (select {6}::float8 as Value) v",
                table, dateColumn, dateEndColumn, budgetFilter ?? "", keyColumns, keyValues,
                KpiValue("k.KPITypeID", "k.Percentage", "k.CoverCost", "k.DailyCost", "b.Revenue", "b.Quantity")),
                P("siteId", siteId), P("kpiDataType", kpiDataType), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("budgetId", budgetId), P("budgetVersion", budgetVersion.HasValue ? (short?)budgetVersion.Value : null), P("currentUser", currentUser));
        }

        /// <summary>
        /// Completes the site's financials over the dates: the KPI-generated figures of the
        /// actuals (sales KPIs), the forecasts and the budget (the budget's KPIs, into its budget
        /// forecasts) as the parameters ask, and the dates completed on the site.
        /// </summary>
        public void CompleteFinancials(CompleteFinancialsParams cfParams)
        {
            // Actuals and sales both mean the Sale table, rebuilt once from the sales KPIs.
            if (cfParams.UpdateActuals || cfParams.UpdateSales)
            {
                // Example: take a sales KPI at 30 percent on centre 5, whose type takes the
                // percentage branch and whose target is roster centre 2. On a day when that roster
                // centre's centres and sub-centres hold 5000 of user-entered sales, it writes one
                // type 3 row for centre 5 with a total of 1500. The row's quantity is the summed
                // quantity of those rows, and its price is the total over that quantity.
                GenerateKpiFigures("Sale", "DateOfSaleStart", "DateOfSaleEnd", null, cfParams.SiteId, KPIDataType.Values.Sale,
                    cfParams.DateStart, cfParams.DateEnd, null, null, cfParams.CurrentUser);
            }
            // Rebuilds the forecast KPIs' rows in Forecast only; the sales and the budget are
            // untouched.
            if (cfParams.UpdateForecast)
            {
                GenerateKpiFigures("Forecast", "DateOfForecastStart", "DateOfForecastEnd", null, cfParams.SiteId, KPIDataType.Values.Forecast,
                    cfParams.DateStart, cfParams.DateEnd, null, null, cfParams.CurrentUser);
            }
            // The budget is rebuilt only for a positive budget id. Its rows are narrowed to that
            // budget by the filter, and a version of 0 or less takes the KPIs of every version of
            // the budget.
            if (cfParams.UpdateBudget && cfParams.BudgetId > 0)
            {
                GenerateKpiFigures("BudgetForecast", "DateOfForecastStart", "DateOfForecastEnd", "and f.BudgetID = @budgetId", cfParams.SiteId,
                    KPIDataType.Values.Budget, cfParams.DateStart, cfParams.DateEnd, cfParams.BudgetId,
                    cfParams.BudgetVersion > 0 ? (byte?)cfParams.BudgetVersion : null, cfParams.CurrentUser);
            }
            // Records the range on the site. The actual dates are set when actuals, sales or
            // forecast were asked for, and the budget dates when the budget was rebuilt. Otherwise
            // the case expressions keep the stored dates.
            Execute(
                @"update Site set CompleteFinancialsDateStart = case when @actuals then @dateStart else CompleteFinancialsDateStart end,
                                  CompleteFinancialsDateEnd = case when @actuals then @dateEnd else CompleteFinancialsDateEnd end,
                                  CompleteFinancialsBudgetDateStart = case when @budget then @dateStart else CompleteFinancialsBudgetDateStart end,
                                  CompleteFinancialsBudgetDateEnd = case when @budget then @dateEnd else CompleteFinancialsBudgetDateEnd end
                  where SiteID = @siteId",
                P("siteId", cfParams.SiteId), P("dateStart", cfParams.DateStart), P("dateEnd", cfParams.DateEnd),
                P("actuals", cfParams.UpdateActuals || cfParams.UpdateSales || cfParams.UpdateForecast),
                P("budget", cfParams.UpdateBudget && cfParams.BudgetId > 0));
        }

        /// <summary>
        /// The primary sale centre of each site: the first centre (by display order) of its primary
        /// departments.
        /// </summary>
        const string PrimarySaleCentre =
            @"(select pc.CentreId from Centre pc join RosterCentre prc on prc.RosterCentreId = pc.RosterCentreId
               join Department pd on pd.DepartmentID = prc.DepartmentId and pd.IsPrimary
               where pd.OrganisationID = s.OrganisationID and not coalesce(pc.IsLegacy, false)
                 and (not exists (select 1 from SiteDepartment x where x.SiteId = s.SiteID)
                      or exists (select 1 from SiteDepartment x where x.SiteId = s.SiteID and x.DepartmentId = pd.DepartmentID))
               order by prc.DisplayIndex, pc.DisplayIndex, pc.CentreId limit 1)";

        /// <summary>
        /// Takes the rooms occupied and their revenue of each day (the site's historical pickup)
        /// as the actual sales of its primary sale centre, for the site or every site of the
        /// organisation.
        /// </summary>
        public void ImportOccupancy(int organisationId, int? siteId, DateTime dateStart, DateTime dateEnd)
        {
            // PrimarySaleCentre is evaluated per site, correlated on s. It picks the first
            // non-legacy centre of the site's primary departments, by roster-centre and then
            // centre display order. occupancy sums each site's pickup per day. A site without such
            // a centre gets a null centre, deletes nothing and is skipped by the insert. Only the
            // centre's own rows on those days are replaced. Rows go in with total type 1,
            // CreatedBy 'ImportOccupancy' and price = revenue / rooms: 80 rooms and 9600 give 120.
            Execute(
                @"with occupancy as materialized (
                    select s.SiteID, " + PrimarySaleCentre + @" as CentreID, h.Date::date as Day, sum(h.Quantity) as Quantity,
                           sum(h.AccomRevenue)::float8 as Revenue
                    from Site s join HistoricalPickup h on h.SiteId = s.SiteID
                    where s.OrganisationID = @organisationId and (@siteId is null or s.SiteID = @siteId)
                      and h.Date::date between @dateStart::date and @dateEnd::date
                    group by s.SiteID, h.Date::date),
                  removed as (
                    delete from Sale x using occupancy o
                    where x.SiteID = o.SiteID and x.CentreID = o.CentreID and x.SubCentreID is null and x.DateOfSaleStart::date = o.Day)
                  insert into Sale (SiteID, CentreID, DateOfSaleStart, DateOfSaleEnd, Quantity, CostPerItem, UserTotal, Total, TotalTypeID, DateCreated, CreatedBy)
                  select SiteID, CentreID, Day, Day, Quantity, Revenue / nullif(Quantity, 0), Revenue, Revenue, 1, localtimestamp, @createdBy
                  from occupancy where CentreID is not null",
                P("createdBy", "ImportOccupancy"), P("organisationId", organisationId), P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>The rooms occupied over the dates at the site with that PMS property code.</summary>
        public int GetSiteOccupancyAmount(string propCode, DateTime startDate, DateTime endDate)
        {
            // Every site linked to the code in SitePMS counts, so a code shared by sites sums
            // them. Dates are compared as dates, both ends inclusive, and no pickup gives 0.
            return Scalar(
                @"select coalesce(sum(h.Quantity), 0) from HistoricalPickup h
                  where h.SiteId in (select SiteId from SitePMS where PropCode = @propCode)
                    and h.Date::date between @startDate::date and @endDate::date",
                P("propCode", propCode), P("startDate", startDate), P("endDate", endDate)).ToInt();
        }

        #endregion

        #region Account codes

        /// <summary>The sub-centres of an organisation, with their centre, roster centre and department.</summary>
        const string OrganisationSubCentres =
            @"SubCentre s join Centre c on c.CentreId = s.CentreId join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
              join Department d on d.DepartmentID = rc.DepartmentId";

        /// <summary>The sub-centres of the organisation whose account code (or centre's) holds the text.</summary>
        public List<SubCentreHierarchy> FindAccountCode(int organisationId, string accountCode)
        {
            // The text may appear anywhere in the sub-centre's AccountCode or AccountCode2 or its
            // centre's AccountCode, ignoring case. A null code becomes '', and '%%' matches every
            // non-null code. OrganisationSubCentres uses inner joins, so only sub-centres with a
            // centre, roster centre and department are searched. The centre type is a left join
            // and may be null.
            return ReadList<SubCentreHierarchy>(
                @"select d.DepartmentID as DepartmentId, d.Name as DepartmentName, rc.RosterCentreId, rc.Name as RosterCentreName, c.CentreId,
                         c.Name as CentreName, c.AccountCode as CentreAccountCode, ct.Name as CentreType, s.SubCentreId, s.Name as SubCentreName,
                         s.AccountCode as SubCentreAccountCode
                  from " + OrganisationSubCentres + @" left join CentreType ct on ct.CentreTypeID = c.CentreTypeId
                  where d.OrganisationID = @organisationId
                    and (s.AccountCode ilike '%' || @accountCode || '%' or s.AccountCode2 ilike '%' || @accountCode || '%'
                         or c.AccountCode ilike '%' || @accountCode || '%')
                  order by d.DisplayIndex, rc.DisplayIndex, c.DisplayIndex, s.DisplayIndex, s.SubCentreId",
                Factory.PopulateSubCentreHierarchyList, P("organisationId", organisationId), P("accountCode", accountCode ?? ""));
        }

        /// <summary>
        /// The first account code after the one given that no sub-centre of the organisation uses:
        /// the next number for a numeric code (keeping its width), else the code with a number
        /// appended.
        /// </summary>
        public string FindNextAccountCode(int organisationId, string accountCode)
        {
            // Tries 1 to 100000 in order and returns the first candidate no sub-centre uses. A
            // code of digits only is increased and left-padded with zeros to its length: '0099'
            // gives '0100', or '0101' if that is taken. Any other code gets the number appended:
            // 'BAR' gives 'BAR1', then 'BAR2'. AccountCode and AccountCode2 of every sub-centre in
            // the organisation both count as used.
            return (string)Scalar(
                @"select x.Code from generate_series(1, 100000) n
                  cross join lateral (select case when @code ~ '^[0-9]+$'
                                                  then lpad((substring(@code from '^[0-9]+$')::numeric + n)::text, length(@code), '0')
                                                  else @code || n end as Code) x
                  where not exists (select 1 from " + OrganisationSubCentres + @"
                                    where d.OrganisationID = @organisationId and (s.AccountCode = x.Code or s.AccountCode2 = x.Code))
                  order by n limit 1",
                P("organisationId", organisationId), P("code", accountCode ?? ""));
        }

        public bool SubCentreAccountCodeExists(int organisationId, string accountCode)
        {
            // Either column counts, so a code used as one sub-centre's AccountCode2 also blocks it
            // as an AccountCode. The sub-centre being edited is not excluded.
            return (bool)Scalar(
                "select exists (select 1 from " + OrganisationSubCentres + " where d.OrganisationID = @organisationId and (s.AccountCode = @code or s.AccountCode2 = @code))",
                P("organisationId", organisationId), P("code", accountCode));
        }

        /// <summary>
        /// Checks the account codes ("4100,4200") meant for the sub-centres listed ("7,8", in the
        /// same order; AccountCode2 when isAccountCode2): a code that another sub-centre of the
        /// organisation already uses is invalid. Hands back the sub-centres and the codes that are
        /// invalid (comma lists, null when all are valid) and the next free code after the first
        /// invalid one.
        /// </summary>
        public void CheckValidAccountCodes(int organisationId, string subCentreIds, string accountCodes, bool isAccountCode2,
            out string invalidSubCentreIds, out string invalidAccountCodes, out string nextAccountCode)
        {
            // pairs zips the two lists by position (with ordinality). Positions where either item
            // is blank, or past the end of the shorter list, are dropped. A pair is invalid when
            // another sub-centre of the organisation already holds its code in the chosen column,
            // or when an earlier pair in the list has the same code. The aggregates return one
            // row, with nulls when nothing is invalid. Example: sub-centres '7,8' with codes
            // '4100,4100', 4100 being unused elsewhere, make 8 invalid: ids '8', codes '4100'.
            string[] result = Read(
                @"with pairs as (
                    select trim(i.id)::int as SubCentreId, trim(c.code) as Code, i.n
                    from unnest(string_to_array(@subCentreIds, ',')) with ordinality i(id, n)
                    join unnest(string_to_array(@accountCodes, ',')) with ordinality c(code, n) on c.n = i.n
                    where trim(i.id) <> '' and trim(c.code) <> ''),
                  invalid as (
                    select p.* from pairs p
                    where exists (select 1 from " + OrganisationSubCentres + @"
                                  where d.OrganisationID = @organisationId and s.SubCentreId <> p.SubCentreId
                                    and case when @isAccountCode2 then s.AccountCode2 else s.AccountCode end = p.Code)
                       or exists (select 1 from pairs o where o.Code = p.Code and o.n < p.n))
                  select string_agg(SubCentreId::text, ',' order by n), string_agg(Code, ',' order by n), (array_agg(Code order by n))[1]
                  from invalid",
                reader =>
                {
                    // An aggregate without group by always gives exactly one row, so a single Read
                    // without a check reaches it.
                    reader.Read();
                    // A null aggregate arrives as DBNull, whose ToString is ''; the lines below
                    // turn that into null.
                    return new[] { reader[0].ToString(), reader[1].ToString(), reader[2].ToString() };
                },
                P("organisationId", organisationId), P("subCentreIds", subCentreIds ?? ""), P("accountCodes", accountCodes ?? ""),
                P("isAccountCode2", isAccountCode2));
            invalidSubCentreIds = result[0] == "" ? null : result[0];
            invalidAccountCodes = result[1] == "" ? null : result[1];
            // Only the first invalid code in list order gets a suggestion. In the example above,
            // '4100' leads to '4101' if no sub-centre holds it.
            nextAccountCode = result[2] == "" ? null : FindNextAccountCode(organisationId, result[2]);
        }

        /// <summary>The sub-centres of a centre, as the distribution-channel tree lists them.</summary>
        public List<SubCentre> ListDCSubCentreByCentreId(int centreId)
        {
            // Legacy sub-centres are hidden. CanDelete is true only when no sale and no forecast
            // row names the sub-centre; estimates and budget forecasts are not checked.
            return ReadList<SubCentre>(
                @"select s.*, not exists (select 1 from Sale x where x.SubCentreID = s.SubCentreId)
                          and not exists (select 1 from Forecast x where x.SubCentreID = s.SubCentreId) as CanDelete
                  from SubCentre s where s.CentreId = @centreId and not coalesce(s.IsLegacy, false)
                  order by s.DisplayIndex, s.Name, s.SubCentreId",
                Factory.FillSubCentreList, P("centreId", centreId));
        }

        #endregion
        #region Distribution-channel forecasts

        /// <summary>True for a centre c (or sub-centre s) that is the site's misc (balance) entry.</summary>
        const string CentreIsBalance = "coalesce(c.AccountCode = " + MiscCode + ", false)";
        /// <summary>
        /// Both balance tests compare with the site's misc code. coalesce makes them false rather
        /// than null when either code is null, so they work as a plain boolean column and under
        /// 'not'.
        /// </summary>
        const string SubCentreIsBalance = "coalesce(s.AccountCode = " + MiscCode + ", false)";

        /// <summary>The user-entered rows f of the centres and sub-centres of the roster centre rcId.</summary>
        static string RowsOfRosterCentre(string rcId)
        {
            // Matches by the centres and sub-centres under the roster centre, not by a row's own
            // RosterCentreID, so channel-level rows stamped only with the roster centre do not
            // count. rcId is spliced as SQL; every call here passes a column of the outer query.
            return "(f.CentreID in (select CentreId from Centre where RosterCentreId = " + rcId + @")
                     or f.SubCentreID in (select x.SubCentreId from SubCentre x join Centre y on y.CentreId = x.CentreId where y.RosterCentreId = " + rcId + "))";
        }

        /// <summary>The rows f of the site's P&amp;L rooms figures: its primary departments' centres and sub-centres.</summary>
        const string RowsOfPrimaryCentres =
            "(f.CentreID in (select CentreId from " + PrimaryCentres + @" q)
              or f.SubCentreID in (select x.SubCentreId from SubCentre x where x.CentreId in (select CentreId from " + PrimaryCentres + " q)))";

        /// <summary>
        /// The GM's forecast of each distribution channel (and the balance channel, always) over
        /// twelve periods, with the P&amp;L rooms forecast as the total row (roster centre -1); a
        /// site without a balance channel gets an empty balance row (roster centre 0), as the
        /// grid needs one.
        /// </summary>
        public List<DCForecastGM> ListDCForecastForGM(int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            // The entries are the channels, a 'T' total and a 'B' placeholder. The channel filter
            // keeps the one asked for, but the balance channel always stays. The total has roster
            // centre -1 and display index -1, so it sorts before channels numbered from 0. The
            // placeholder has roster centre 0, sits after the last channel, and appears only when
            // no non-legacy channel holds the misc centre. The total sums the primary centres'
            // rows; a channel sums the rows stamped with its RosterCentreID. A null period type
            // goes as '', which TwelvePeriods reads as months.
            return Read(
                TwelvePeriodQuery(
                    @"select 'R' || rc.RosterCentreId as EntryKey, rc.RosterCentreId as RosterCentreID, rc.Name, rc.DisplayIndex, " + RosterCentreIsBalance + @" as IsBalance
                      from " + PmsDistributionChannels + @"
                      where not coalesce(rc.IsLegacy, false) and (@rosterCentreId is null or rc.RosterCentreId = @rosterCentreId or " + RosterCentreIsBalance + @")
                      union all select 'T', -1, 'Total', -1, false
                      union all select 'B', 0, 'Balance', (select coalesce(max(rc.DisplayIndex), 0) + 1 from " + PmsDistributionChannels + @"), true
                      where not exists (select 1 from " + PmsDistributionChannels + " where not coalesce(rc.IsLegacy, false) and " + RosterCentreIsBalance + @")",
                    "e.RosterCentreID, e.Name, e.DisplayIndex, e.IsBalance",
                    "Forecast", "DateOfForecastStart",
                    "(e.RosterCentreID = -1 and " + RowsOfPrimaryCentres + ") or (e.RosterCentreID <> -1 and f.RosterCentreID = e.RosterCentreID)",
                    "e.DisplayIndex, e.Name, e.RosterCentreID"),
                reader => { List<DCForecastGM> list = new List<DCForecastGM>(); Factory.PopulateDCForecastGMList(list, siteId, reader); return list; },
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        /// <summary>What the sales entry holds for each distribution channel (its centres' sales) over the twelve periods.</summary>
        public List<DCForecastGM> ListDCForecastForGMSaleEntry(int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            // No total or balance rows here, and the balance channel is not forced in. A channel's
            // figures are the sales of its centres and sub-centres, not of rows stamped with the
            // roster centre.
            return Read(
                TwelvePeriodQuery(
                    @"select 'R' || rc.RosterCentreId as EntryKey, rc.RosterCentreId as RosterCentreID, rc.Name, rc.DisplayIndex, " + RosterCentreIsBalance + @" as IsBalance
                      from " + PmsDistributionChannels + @"
                      where not coalesce(rc.IsLegacy, false) and (@rosterCentreId is null or rc.RosterCentreId = @rosterCentreId)",
                    "e.RosterCentreID, e.Name, e.DisplayIndex, e.IsBalance",
                    "Sale", "DateOfSaleStart", RowsOfRosterCentre("e.RosterCentreID"),
                    "e.DisplayIndex, e.Name, e.RosterCentreID"),
                reader => { List<DCForecastGM> list = new List<DCForecastGM>(); Factory.PopulateDCForecastGMList(list, siteId, reader); return list; },
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        /// <summary>Writes a distribution channel's forecast day by day: the daily rooms at the rate.</summary>
        public void SaveDCForecastForGM(int siteID, int rosterCenterID, bool isOtherRC, DateTime startDate, DateTime endDate, decimal dailyForecast, decimal rate, int totalTypeID, string user)
        {
            // Writes at channel level: only the roster-centre key is set, so the row stays apart
            // from centre rows. The total is rooms × rate, worked out in decimal before conversion
            // to double: 40 rooms at 150 give 6000 a day.
            SaveDays("Forecast", "DateOfForecastStart", "DateOfForecastEnd", true, true, siteID, rosterCenterID, null, null, null,
                startDate, endDate, dailyForecast, (double)rate, (double)(dailyForecast * rate), totalTypeID, user);
        }

        /// <summary>Writes a company's (centre's) or division's (sub-centre's) forecast day by day.</summary>
        public void SaveDCForecastCnSC(int siteID, int? centreId, int? subCentreId, DateTime startDate, DateTime endDate, decimal nbrRoomsPerDay, decimal rate, int totalTypeID, string user)
        {
            // The roster-centre key is null. A sub-centre save replaces only rows carrying the
            // same centre value, null included. The total is rooms × rate, as in
            // SaveDCForecastForGM.
            SaveDays("Forecast", "DateOfForecastStart", "DateOfForecastEnd", true, true, siteID, null, centreId, subCentreId, null,
                startDate, endDate, nbrRoomsPerDay, (double)rate, (double)(nbrRoomsPerDay * rate), totalTypeID, user);
        }

        /// <summary>
        /// The column list that both DCForecastSale queries return. Each query fills the levels it
        /// lacks with 0 or null so that both fit it.
        /// </summary>
        const string DCForecastSaleColumns =
            "e.RCID, e.RCName, e.RCDisplayIndex, e.CentreID, e.CentreName, e.CentreDisplayIndex, e.SCID, e.SCName, e.SCDisplayIndex, e.IsBalance";

        /// <summary>
        /// The forecast of each company (centre) of the distribution channels, followed by its
        /// divisions (sub-centres), over the twelve periods; only the division when one is given.
        /// </summary>
        public List<DCForecastSale> ListDCForecastForSale(int siteId, int? rosterCentreId, int? centreId, int? subCentreId, DateTime dateStart, string periodType)
        {
            // A centre entry matches its centre-level rows, and a sub-centre entry its
            // sub-centre's rows; of MatchCentre and MatchSub, the unused one is null. Asking for
            // one sub-centre drops the centre entries. Sorting by 'e.SCID <> 0' puts a centre
            // (false) before its sub-centres (true). Legacy centres and sub-centres are hidden.
            return ReadList<DCForecastSale>(
                TwelvePeriodQuery(
                    @"select 'C' || c.CentreId as EntryKey, rc.RosterCentreId as RCID, rc.Name as RCName, rc.DisplayIndex as RCDisplayIndex, c.CentreId as CentreID,
                             c.Name as CentreName, c.DisplayIndex as CentreDisplayIndex, 0 as SCID, null::text as SCName, 0 as SCDisplayIndex,
                             " + CentreIsBalance + @" as IsBalance, c.CentreId as MatchCentre, null::int as MatchSub
                      from " + PmsDistributionChannels + @" join Centre c on c.RosterCentreId = rc.RosterCentreId
                      where @subCentreId is null and not coalesce(c.IsLegacy, false) and (@rosterCentreId is null or rc.RosterCentreId = @rosterCentreId)
                        and (@centreId is null or c.CentreId = @centreId)
                      union all
                      select 'S' || s.SubCentreId, rc.RosterCentreId, rc.Name, rc.DisplayIndex, c.CentreId, c.Name, c.DisplayIndex, s.SubCentreId, s.Name,
                             s.DisplayIndex, " + SubCentreIsBalance + @", null, s.SubCentreId
                      from " + PmsDistributionChannels + @" join Centre c on c.RosterCentreId = rc.RosterCentreId join SubCentre s on s.CentreId = c.CentreId
                      where not coalesce(s.IsLegacy, false) and (@rosterCentreId is null or rc.RosterCentreId = @rosterCentreId)
                        and (@centreId is null or c.CentreId = @centreId) and (@subCentreId is null or s.SubCentreId = @subCentreId)",
                    DCForecastSaleColumns + ", e.MatchCentre, e.MatchSub", "Forecast", "DateOfForecastStart",
                    "(e.MatchSub is null and f.CentreID = e.MatchCentre and f.SubCentreID is null) or f.SubCentreID = e.MatchSub",
                    "e.RCDisplayIndex, e.RCID, e.CentreDisplayIndex, e.CentreID, e.SCID <> 0, e.SCDisplayIndex, e.SCID"),
                Factory.PopulateDCForecastSaleList,
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("subCentreId", subCentreId),
                P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        /// <summary>The forecast of each distribution channel itself over the twelve periods.</summary>
        public List<DCForecastSale> ListDCForecastForSaleRC(int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            // Channel-level rows only: those stamped with the roster centre's id, whatever their
            // centre. The centre and sub-centre columns hold 0 or null to fit DCForecastSale.
            return ReadList<DCForecastSale>(
                TwelvePeriodQuery(
                    @"select 'R' || rc.RosterCentreId as EntryKey, rc.RosterCentreId as RCID, rc.Name as RCName, rc.DisplayIndex as RCDisplayIndex, 0 as CentreID,
                             null::text as CentreName, 0 as CentreDisplayIndex, 0 as SCID, null::text as SCName, 0 as SCDisplayIndex,
                             " + RosterCentreIsBalance + @" as IsBalance
                      from " + PmsDistributionChannels + @"
                      where not coalesce(rc.IsLegacy, false) and (@rosterCentreId is null or rc.RosterCentreId = @rosterCentreId)",
                    DCForecastSaleColumns, "Forecast", "DateOfForecastStart", "f.RosterCentreID = e.RCID",
                    "e.RCDisplayIndex, e.RCID"),
                Factory.PopulateDCForecastSaleList,
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        const string DCCentres =
            @"select 'C' || c.CentreId as EntryKey, rc.RosterCentreId as RCID, rc.Name as RCName, rc.DisplayIndex as RCDisplayIndex,
                     " + RosterCentreIsBalance + @" as RCIsBalance, c.CentreId as CentreID, c.Name as CentreName, c.DisplayIndex as CentreDisplayIndex,
                     " + CentreIsBalance + @" as CentreIsBalance
              from " + PmsDistributionChannels + @" join Centre c on c.RosterCentreId = rc.RosterCentreId
              where not coalesce(rc.IsLegacy, false) and not coalesce(c.IsLegacy, false)
                and (@rosterCentreId is null or rc.RosterCentreId = @rosterCentreId) and (@centreId is null or c.CentreId = @centreId)";

        const string DCSubCentres =
            @"select 'S' || s.SubCentreId as EntryKey, c.CentreId as CentreID, c.Name as CentreName, c.DisplayIndex as CentreDisplayIndex,
                     " + CentreIsBalance + @" as CentreIsBalance, s.SubCentreId as SCID, s.Name as SCName, s.DisplayIndex as SCDisplayIndex,
                     " + SubCentreIsBalance + @" as SCIsBalance, rc.DisplayIndex as RCDisplayIndex
              from " + PmsDistributionChannels + @" join Centre c on c.RosterCentreId = rc.RosterCentreId join SubCentre s on s.CentreId = c.CentreId
              where not coalesce(c.IsLegacy, false) and not coalesce(s.IsLegacy, false)
                and (@rosterCentreId is null or rc.RosterCentreId = @rosterCentreId) and (@centreId is null or c.CentreId = @centreId)
                and (@subCentreId is null or s.SubCentreId = @subCentreId)";

        /// <summary>
        /// The micro-centre entries, reached through their sub-centre, centre and channel, with the
        /// display indexes the ordering needs.
        /// </summary>
        const string DCMicroCentres =
            @"select 'M' || m.MicroCentreId as EntryKey, s.SubCentreId as SCID, s.Name as SCName, s.DisplayIndex as SCDisplayIndex,
                     " + SubCentreIsBalance + @" as SCIsBalance, m.MicroCentreId as MCID, m.Name as MCName, m.DisplayIndex as MCDisplayIndex,
                     rc.DisplayIndex as RCDisplayIndex, c.DisplayIndex as CentreDisplayIndex
              from " + PmsDistributionChannels + @" join Centre c on c.RosterCentreId = rc.RosterCentreId join SubCentre s on s.CentreId = c.CentreId
              join MicroCentre m on m.SubCentreId = s.SubCentreId
              where not coalesce(s.IsLegacy, false) and not coalesce(m.IsLegacy, false)
                and (@rosterCentreId is null or rc.RosterCentreId = @rosterCentreId) and (@centreId is null or c.CentreId = @centreId)
                and (@subCentreId is null or s.SubCentreId = @subCentreId) and (@microCentreId is null or m.MicroCentreId = @microCentreId)";

        /// <summary>
        /// Each column list matches the entries query of its level, so TwelvePeriodQuery and
        /// ExtraInfoQuery can group by it and return it.
        /// </summary>
        const string DCCentreColumns = "e.RCID, e.RCName, e.RCDisplayIndex, e.RCIsBalance, e.CentreID, e.CentreName, e.CentreDisplayIndex, e.CentreIsBalance";
        const string DCSubCentreColumns = "e.CentreID, e.CentreName, e.CentreDisplayIndex, e.CentreIsBalance, e.SCID, e.SCName, e.SCDisplayIndex, e.SCIsBalance, e.RCDisplayIndex";
        const string DCMicroCentreColumns = "e.SCID, e.SCName, e.SCDisplayIndex, e.SCIsBalance, e.MCID, e.MCName, e.MCDisplayIndex, e.RCDisplayIndex, e.CentreDisplayIndex";

        /// <summary>The forecast of the distribution channels' centres over the twelve periods.</summary>
        public List<DCForecastCentre> ListDCForecastCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, DateTime dateStart, string periodType)
        {
            // A centre's figures are its centre-level rows only; its sub-centres' rows appear in
            // ListDCForecastSubCentre.
            return Read(
                TwelvePeriodQuery(DCCentres, DCCentreColumns, "Forecast", "DateOfForecastStart", "f.CentreID = e.CentreID and f.SubCentreID is null",
                    "e.RCDisplayIndex, e.RCID, e.CentreDisplayIndex, e.CentreID"),
                reader => { List<DCForecastCentre> list = new List<DCForecastCentre>(); Factory.PopulateDCForecastCentreList(list, siteId, reader); return list; },
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        /// <summary>The forecast of the distribution channels' sub-centres over the twelve periods.</summary>
        public List<DCForecastSC> ListDCForecastSubCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, DateTime dateStart, string periodType)
        {
            // Matched by sub-centre alone; a null subcentreId lists every sub-centre of the
            // channels.
            return Read(
                TwelvePeriodQuery(DCSubCentres, DCSubCentreColumns, "Forecast", "DateOfForecastStart", "f.SubCentreID = e.SCID",
                    "e.RCDisplayIndex, e.CentreDisplayIndex, e.CentreID, e.SCDisplayIndex, e.SCID"),
                reader => { List<DCForecastSC> list = new List<DCForecastSC>(); Factory.PopulateDCForecastSubCentreList(list, siteId, reader); return list; },
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("subCentreId", subcentreId),
                P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        /// <summary>The forecast of the distribution channels' micro-centres over the twelve periods.</summary>
        public List<DCForecastMC> ListDCForecastMicroCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, int? microCentreId, DateTime dateStart, string periodType)
        {
            // Matched by MicroCentreID, the fifth key that SaveDCForecastInfo2 writes.
            return Read(
                TwelvePeriodQuery(DCMicroCentres, DCMicroCentreColumns, "Forecast", "DateOfForecastStart", "f.MicroCentreID = e.MCID",
                    "e.RCDisplayIndex, e.CentreDisplayIndex, e.SCDisplayIndex, e.SCID, e.MCDisplayIndex, e.MCID"),
                reader => { List<DCForecastMC> list = new List<DCForecastMC>(); Factory.PopulateDCForecastMicroCentreList(list, siteId, reader); return list; },
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("subCentreId", subcentreId),
                P("microCentreId", microCentreId), P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        /// <summary>
        /// Last year's sales and the budget (the site's latest budget over the span) of each entry
        /// over the whole span of the twelve periods.
        /// </summary>
        static string ExtraInfoQuery(string rows, string columns, string saleMatch, string budgetMatch, string order)
        {
            // span is the whole reach of the twelve periods, from the first start to the last end;
            // twelve weekly periods give 84 days. Last year's sales are summed over the same span
            // a year earlier, user-entered rows only. The budget figures come from the site's
            // highest-id budget overlapping the span; with none, both sums are 0. Rates divide
            // totals by rooms, 0 when there are no rooms.
            return string.Format(
                @"with {0},
                  span as (select min(PStart) as SpanStart, max(PEnd) as SpanEnd from periods),
                  entries as ({1})
                  select {2}, span.SpanStart as StartDate, span.SpanEnd as EndDate,
                         l.Quantity as NbrRoomLast, coalesce(l.Total / nullif(l.Quantity, 0), 0) as RateLast, l.Total as UserTotalLast,
                         b.Quantity as NbrRoomBudget, coalesce(b.Total / nullif(b.Quantity, 0), 0) as RateBudget, b.Total as UserTotalBudget
                  from entries e cross join span
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                      where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and ({3})
                                        and f.DateOfSaleStart >= span.SpanStart - interval '1 year'
                                        and f.DateOfSaleStart < span.SpanEnd - interval '1 year' + interval '1 day') l
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from BudgetForecast f
                                      where f.BudgetID = (select BudgetID from Budget where SiteID = @siteId and DateStart <= span.SpanEnd
                                                          and DateEnd >= span.SpanStart order by BudgetID desc limit 1)
                                        and coalesce(f.TotalTypeID, 0) not in (3, 4) and ({4})
                                        and f.DateOfForecastStart >= span.SpanStart and f.DateOfForecastStart < span.SpanEnd + interval '1 day') b
                  order by {5}",
                TwelvePeriods, rows, columns, saleMatch, budgetMatch, order);
        }

        public List<DCExtraInfoCentre> ListDCExtraInfoCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, DateTime dateStart, string periodType)
        {
            // Sales and budget forecasts are matched the same way, by the centre's own rows.
            string match = "f.CentreID = e.CentreID and f.SubCentreID is null";
            return Read(ExtraInfoQuery(DCCentres, DCCentreColumns, match, match, "e.RCDisplayIndex, e.RCID, e.CentreDisplayIndex, e.CentreID"),
                reader => { List<DCExtraInfoCentre> list = new List<DCExtraInfoCentre>(); Factory.PopulateDCExtraInfoCentreList(list, siteId, reader); return list; },
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        public List<DCExtraInfoSC> ListDCExtraInfoSubCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, DateTime dateStart, string periodType)
        {
            string match = "f.SubCentreID = e.SCID";
            return Read(ExtraInfoQuery(DCSubCentres, DCSubCentreColumns, match, match, "e.RCDisplayIndex, e.CentreDisplayIndex, e.CentreID, e.SCDisplayIndex, e.SCID"),
                reader => { List<DCExtraInfoSC> list = new List<DCExtraInfoSC>(); Factory.PopulateDCExtraInfoSubCentreList(list, siteId, reader); return list; },
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("subCentreId", subcentreId),
                P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        /// <summary>Sales and budget forecasts are not kept by micro-centre, so a micro-centre's figures are nil.</summary>
        public List<DCExtraInfoMC> ListDCExtraInfoMicroCentre(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId, int? microCentreId, DateTime dateStart, string periodType)
        {
            return Read(ExtraInfoQuery(DCMicroCentres, DCMicroCentreColumns, "false", "false",
                    "e.RCDisplayIndex, e.CentreDisplayIndex, e.SCDisplayIndex, e.SCID, e.MCDisplayIndex, e.MCID"),
                reader => { List<DCExtraInfoMC> list = new List<DCExtraInfoMC>(); Factory.PopulateDCExtraInfoMicroCentreList(list, siteId, reader); return list; },
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("subCentreId", subcentreId),
                P("microCentreId", microCentreId), P("dateStart", dateStart), P("periodType", periodType ?? ""));
        }

        /// <summary>
        /// The end of a summary's span: the date given, else the end of the organisation's
        /// financial period holding the start (with defined periods), else a day, a week or a
        /// month from the start by period type (1, 2, 3).
        /// </summary>
        const string SummarySpan =
            @"span as (select @dateStart::date as SpanStart,
                              coalesce(@dateEnd::date,
                                       case when @useDefinedPeriods then (select DateOfPeriodEnd::date from FinancialPeriod
                                                                         where OrganisationId = @organisationId
                                                                           and @dateStart::date between DateOfPeriodStart::date and DateOfPeriodEnd::date
                                                                         order by DateOfPeriodStart limit 1) end,
                                       case @periodType when 2 then @dateStart::date + 6
                                                        when 3 then (@dateStart::date + interval '1 month' - interval '1 day')::date
                                                        else @dateStart::date end) as SpanEnd)";

        /// <summary>Room nights, their share of all rows' and the average rate, from quantity and total expressions.</summary>
        static string SummaryColumns(string quantity, string total, string roomNights, string percent, string rate)
        {
            // The share uses a window sum over every row of the result, so one query's percentages
            // add up to 100 unless their total is 0. Example: channels of 30 and 70 room nights
            // show 30 and 70 percent; totals of 4500 and 7700 give average rates of 150 and 110. A
            // zero denominator gives 0 through nullif and coalesce.
            return string.Format(
                @"{0} as {2}, coalesce(100 * {0} / nullif(sum({0}) over (), 0), 0) as {3}, coalesce({1} / nullif({0}, 0), 0) as {4}",
                quantity, total, roomNights, percent, rate);
        }

        static string SummaryColumns(string quantity, string total)
        {
            // Default names for the plain actual or forecast columns.
            return SummaryColumns(quantity, total, "RoomNights", "RoomNightsPercent", "AverageRate");
        }

        /// <summary>The GM's forecast room nights and average rate of each distribution channel over the span, with each one's share.</summary>
        public List<DCSummary> ListDCForecastSummaryForGM(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime dateStart, DateTime? dateEnd)
        {
            // SummarySpan ends on dateEnd when given. Otherwise, with defined periods, it ends
            // where the organisation's financial period holding the start ends. Failing that, it
            // ends on the start itself (type 1 or any other), six days on (2), or the day before
            // the same date a month on (3). A defined-period lookup that finds nothing falls
            // through to the period type. Here the forecast sums the channel-level rows (by
            // RosterCentreID), with no filter on total type.
            return ReadList<DCSummary>(
                @"with " + SummarySpan + @"
                  select rc.RosterCentreId, 0 as CentreId, 0 as SubCentreId, rc.Name as DisplayName, " + SummaryColumns("x.Quantity", "x.Total") + @"
                  from " + PmsDistributionChannels + @" cross join span
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Forecast f
                                      where f.SiteID = @siteId and f.RosterCentreID = rc.RosterCentreId
                                        and f.DateOfForecastStart::date between span.SpanStart and span.SpanEnd) x
                  where not coalesce(rc.IsLegacy, false)
                  order by rc.DisplayIndex, rc.Name, rc.RosterCentreId",
                Factory.PopulateDCSummaryList, P("organisationId", organisationId), P("siteId", siteId), P("useDefinedPeriods", useDefinedPeriods),
                P("periodType", periodType), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// The actual room nights and average rate (sales) of each distribution channel over the
        /// span, as recorded by dateFrom when given; of each centre of the roster centre given.
        /// </summary>
        public List<DCSummary> ListDCRevenueSummary(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime? dateFrom, DateTime dateStart, DateTime? dateEnd, int? rosterCentreId)
        {
            // Without a roster centre, there is one entry per non-legacy channel. With one, there
            // is an entry per non-legacy centre of it and none for the channel itself. A channel
            // sums its centres' and sub-centres' sales, and a centre its own and its sub-centres'.
            // dateFrom keeps only the rows whose DateCreated is on or before it.
            return ReadList<DCSummary>(
                @"with " + SummarySpan + @",
                  entries as (
                    select rc.RosterCentreId, 0 as CentreId, rc.Name as DisplayName, rc.DisplayIndex as RCDisplayIndex, 0 as CentreDisplayIndex
                    from " + PmsDistributionChannels + @" where @rosterCentreId is null and not coalesce(rc.IsLegacy, false)
                    union all
                    select rc.RosterCentreId, c.CentreId, c.Name, rc.DisplayIndex, c.DisplayIndex
                    from " + PmsDistributionChannels + @" join Centre c on c.RosterCentreId = rc.RosterCentreId
                    where rc.RosterCentreId = @rosterCentreId and not coalesce(c.IsLegacy, false))
                  select e.RosterCentreId, e.CentreId, 0 as SubCentreId, e.DisplayName, " + SummaryColumns("x.Quantity", "x.Total") + @"
                  from entries e cross join span
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                      where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4)
                                        and f.DateOfSaleStart::date between span.SpanStart and span.SpanEnd
                                        and (@dateFrom is null or f.DateCreated <= @dateFrom)
                                        and case when e.CentreId = 0 then " + RowsOfRosterCentre("e.RosterCentreId") + @"
                                                 else f.CentreID = e.CentreId or f.SubCentreID in (select SubCentreId from SubCentre where CentreId = e.CentreId) end) x
                  order by e.RCDisplayIndex, e.RosterCentreId, e.CentreDisplayIndex, e.CentreId",
                Factory.PopulateDCSummaryList, P("organisationId", organisationId), P("siteId", siteId), P("useDefinedPeriods", useDefinedPeriods),
                P("periodType", periodType), P("dateFrom", dateFrom), P("dateStart", dateStart), P("dateEnd", dateEnd), P("rosterCentreId", rosterCentreId));
        }

        /// <summary>
        /// For each distribution channel over the span: the actuals (sales), the forecast, the
        /// budget (the site's latest budget over the span), last year's sales (and those recorded
        /// by the same point last year, dateFrom), and the pickup still needed (forecast, budget
        /// or last year less the actuals).
        /// </summary>
        public List<DCForecastActual> ListDCForecastActual(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime? dateFrom, DateTime dateStart, DateTime? dateEnd, int arg8)
        {
            // budget picks one budget for all channels: the site's highest id overlapping the
            // span. Actuals and last year sum the channel's centres' and sub-centres' user-entered
            // sales; forecast and budget sum the rows stamped with the channel. lf narrows last
            // year to rows created by dateFrom a year back. The pickup columns subtract the
            // actuals from each figure: a forecast of 500 room nights against 320 actual leaves
            // 180. Each share is of the pickups of all non-legacy channels.
            return ReadList<DCForecastActual>(
                @"with " + SummarySpan + @",
                  budget as (select (select BudgetID from Budget, span where SiteID = @siteId and DateStart::date <= span.SpanEnd
                                     and DateEnd::date >= span.SpanStart order by BudgetID desc limit 1) as BudgetID),
                  figures as (
                    select rc.RosterCentreId, rc.Name, rc.DisplayIndex, a.Quantity as AQ, a.Total as AT, fc.Quantity as FQ, fc.Total as FT,
                           b.Quantity as BQ, b.Total as BT, l.Quantity as LQ, l.Total as LT, lf.Quantity as LFQ, lf.Total as LFT
                    from " + PmsDistributionChannels + @" cross join span cross join budget
                    cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                        where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfRosterCentre("rc.RosterCentreId") + @"
                                          and f.DateOfSaleStart::date between span.SpanStart and span.SpanEnd) a
                    cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Forecast f
                                        where f.SiteID = @siteId and f.RosterCentreID = rc.RosterCentreId
                                          and f.DateOfForecastStart::date between span.SpanStart and span.SpanEnd) fc
                    cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from BudgetForecast f
                                        where f.BudgetID = budget.BudgetID and f.RosterCentreID = rc.RosterCentreId
                                          and f.DateOfForecastStart::date between span.SpanStart and span.SpanEnd) b
                    cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                        where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfRosterCentre("rc.RosterCentreId") + @"
                                          and f.DateOfSaleStart::date between (span.SpanStart - interval '1 year')::date and (span.SpanEnd - interval '1 year')::date) l
                    cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                        where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfRosterCentre("rc.RosterCentreId") + @"
                                          and f.DateOfSaleStart::date between (span.SpanStart - interval '1 year')::date and (span.SpanEnd - interval '1 year')::date
                                          and (@dateFrom is null or f.DateCreated <= @dateFrom - interval '1 year')) lf
                    where not coalesce(rc.IsLegacy, false))
                  select RosterCentreId, 0 as CentreId, 0 as SubCentreId, Name as DisplayName,
                         " + SummaryColumns("AQ", "AT") + @",
                         " + SummaryColumns("FQ", "FT", "FRoomNights", "FRoomNightsPercent", "FAverageRate") + @",
                         " + SummaryColumns("BQ", "BT", "BRoomNights", "BRoomNightsPercent", "BAverageRate") + @",
                         " + SummaryColumns("LQ", "LT", "RoomNightsLast", "RoomNightsPercentLast", "AverageRateLast") + @",
                         " + SummaryColumns("LFQ", "LFT", "RoomNightsLastAtDateFrom", "RoomNightsPercentLastAtDateFrom", "AverageRateLastAtDateFrom") + @",
                         " + SummaryColumns("(FQ - AQ)", "(FT - AT)", "PKRoomNightsForecast", "PKRoomNightsPercentForecast", "PKAverageRateForecast") + @",
                         " + SummaryColumns("(BQ - AQ)", "(BT - AT)", "PKRoomNightsBudget", "PKRoomNightsPercentBudget", "PKAverageRateBudget") + @",
                         " + SummaryColumns("(LQ - AQ)", "(LT - AT)", "PKRoomNightsLast", "PKRoomNightsPercentLast", "PKAverageRateLast") + @"
                  from figures order by DisplayIndex, Name, RosterCentreId",
                Factory.PopulateDCForecastActualList, P("organisationId", organisationId), P("siteId", siteId), P("useDefinedPeriods", useDefinedPeriods),
                P("periodType", periodType), P("dateFrom", dateFrom), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// Each distribution channel's figures day by day over the dates: its forecast, its
        /// budget (the site's latest budget over the dates), its forecast and actual sales (DC) a
        /// year back (the same weekday), the P&amp;L rooms sales a year back, and whether the
        /// channels' forecasts that day add up to the P&amp;L rooms forecast. Channels listed
        /// ("1,2") or all; legacy and balance channels only when asked.
        /// </summary>
        public List<DCRoomForecast> ListDCRoomForecast(Guid? userId, int componentId, int organisationId, int siteId, string rosterCentreIds, bool? showLegacy, bool? showBalance, DateTime startDate, DateTime endDate)
        {
            // channels is filtered by the list and the legacy flag, but daily sums the forecasts
            // of every PMS channel, so MatchesPLOnDate compares the whole set with the P&L rooms
            // forecast. Looking back 364 days keeps the weekday, because 364 days are 52 weeks: a
            // Monday looks at a Monday. Balance channels are dropped only at the end, after their
            // figures are worked out, unless showBalance is set.
            return ReadList<DCRoomForecast>(
                @"with days as (select d::date as Day from generate_series(@startDate::date, @endDate::date, interval '1 day') d),
                  budget as (select (select BudgetID from Budget where SiteID = @siteId and DateStart::date <= @endDate::date
                                     and DateEnd::date >= @startDate::date order by BudgetID desc limit 1) as BudgetID),
                  channels as (
                    select rc.RosterCentreId, rc.Name, rc.DisplayIndex, " + RosterCentreIsBalance + @" as IsBalance
                    from " + PmsDistributionChannels + @"
                    where (coalesce(@showLegacy, false) or not coalesce(rc.IsLegacy, false))
                      and (coalesce(@rosterCentreIds, '') = '' or rc.RosterCentreId in " + Ids("@rosterCentreIds") + @")),
                  daily as (
                    select f.DateOfForecastStart::date as Day, sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total
                    from Forecast f where f.SiteID = @siteId and f.RosterCentreID in (select RosterCentreId from " + PmsDistributionChannels + @")
                      and f.DateOfForecastStart::date between @startDate::date and @endDate::date group by 1),
                  pl as (
                    select f.DateOfForecastStart::date as Day, sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total
                    from Forecast f where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfPrimaryCentres + @"
                      and f.DateOfForecastStart::date between @startDate::date and @endDate::date group by 1)
                  select @siteId as SiteId, c.RosterCentreId as RosterCentreID, c.Name, c.DisplayIndex, c.IsBalance, d.Day as DateEntry,
                         fl.Quantity as NbrRoomLast, fl.Total / nullif(fl.Quantity, 0) as RateLast, fl.Total as UserTotalLast,
                         b.Quantity as NbrRoomBudget, b.Total / nullif(b.Quantity, 0) as RateBudget, b.Total as UserTotalBudget,
                         fc.Quantity as NbrRoomForecast, fc.Total / nullif(fc.Quantity, 0) as RateForecast, fc.Total as UserTotalForecast,
                         coalesce(daily.Quantity, 0) = coalesce(pl.Quantity, 0) and coalesce(daily.Total, 0) = coalesce(pl.Total, 0) as MatchesPLOnDate,
                         sl.Quantity as NbrRoomDCLast, sl.Total / nullif(sl.Quantity, 0) as RateDCLast, sl.Total as UserTotalDCLast,
                         pll.Quantity as NbrRoomPLLast, pll.Total as UserTotalPLLast
                  from channels c cross join days d cross join budget
                  left join daily on daily.Day = d.Day left join pl on pl.Day = d.Day
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Forecast f
                                      where f.SiteID = @siteId and f.RosterCentreID = c.RosterCentreId and f.DateOfForecastStart::date = d.Day) fc
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Forecast f
                                      where f.SiteID = @siteId and f.RosterCentreID = c.RosterCentreId and f.DateOfForecastStart::date = d.Day - 364) fl
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from BudgetForecast f
                                      where f.BudgetID = budget.BudgetID and f.RosterCentreID = c.RosterCentreId and f.DateOfForecastStart::date = d.Day) b
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                      where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfRosterCentre("c.RosterCentreId") + @"
                                        and f.DateOfSaleStart::date = d.Day - 364) sl
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                      where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfPrimaryCentres + @"
                                        and f.DateOfSaleStart::date = d.Day - 364) pll
                  where coalesce(@showBalance, false) or not c.IsBalance
                  order by c.DisplayIndex, c.Name, c.RosterCentreId, d.Day",
                Factory.PopulateDCRoomForecastList, P("siteId", siteId), P("rosterCentreIds", rosterCentreIds), P("showLegacy", showLegacy),
                P("showBalance", showBalance), P("startDate", startDate), P("endDate", endDate));
        }

        /// <summary>
        /// The P&amp;L rooms forecast of each day over the dates without its misc sub-centre (the
        /// sub-centre of the primary departments' centres whose account code is the site's misc
        /// code), with that sub-centre, which takes up the rest.
        /// </summary>
        public IEnumerable<DCRoomForecast> ListPrimarySaleCentreTotal(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            // misc is the lowest-id sub-centre of the primary centres carrying the site's misc
            // code. Without one, misc is empty and the cross join returns no rows. Each day sums
            // the P&L rows other than that sub-centre's; 'is distinct from' keeps the rows with no
            // sub-centre. A day with none shows 0. Each row carries the misc sub-centre's id.
            return ReadList<DCRoomForecast>(
                @"with misc as (select s.SubCentreId from SubCentre s where s.CentreId in (select CentreId from " + PrimaryCentres + @" q)
                                and s.AccountCode = " + MiscCode + @" order by s.SubCentreId limit 1)
                  select @siteId as SiteId, d::timestamp as DateEntry, coalesce(x.Quantity, 0) as NbrRoomForecast, coalesce(x.Total, 0) as UserTotalForecast,
                         misc.SubCentreId as MiscSubcentreId
                  from misc cross join generate_series(@dateStart::date, @dateEnd::date, interval '1 day') d
                  cross join lateral (select sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from Forecast f
                                      where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfPrimaryCentres + @"
                                        and f.SubCentreID is distinct from misc.SubCentreId and f.DateOfForecastStart::date = d::date) x
                  order by d",
                Factory.PopulatePrimarySaleCentreTotalList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// What a room forecast can start from: last year's sales of each distribution channel,
        /// by day, week or month (period type 1, 2, 3) over the dates.
        /// </summary>
        public List<DCRoomForecastInflation> ListSourceForDCRoomForecast(Guid? userId, int componentId, int organisationId, int siteId, DateTime startDate, DateTime endDate, int sourceType, int periodType)
        {
            // periods steps from startDate by a day, seven days or a month (type 1, 2 or 3; any
            // other steps daily) and cuts the last period at endDate. Example: weekly over ten
            // days gives periods of seven and three days. Each non-legacy channel sums its
            // centres' and sub-centres' user-entered sales over the same period a year back; the
            // price is the total over the quantity, null with none.
            return ReadList<DCRoomForecastInflation>(
                @"with periods as (
                    select p::date as PStart,
                           least(case @periodType when 2 then p::date + 6 when 3 then (p + interval '1 month' - interval '1 day')::date else p::date end,
                                 @endDate::date) as PEnd
                    from generate_series(@startDate::date, @endDate::date,
                                         case @periodType when 2 then interval '7 days' when 3 then interval '1 month' else interval '1 day' end) p)
                  select @siteId as SiteID, rc.RosterCentreId as RosterCentreID, rc.Name, p.PStart as StartDate, p.PEnd as EndDate,
                         x.Quantity, x.Total / nullif(x.Quantity, 0) as CostPerItem, x.Total as UserTotal
                  from " + PmsDistributionChannels + @" cross join periods p
                  cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                      where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfRosterCentre("rc.RosterCentreId") + @"
                                        and f.DateOfSaleStart::date between (p.PStart - interval '1 year')::date and (p.PEnd - interval '1 year')::date) x
                  where not coalesce(rc.IsLegacy, false)
                  order by rc.DisplayIndex, rc.Name, rc.RosterCentreId, p.PStart",
                Factory.PopulateDCRoomForecastSourceList, P("siteId", siteId), P("startDate", startDate), P("endDate", endDate), P("periodType", periodType));
        }

        #endregion
        #region Department-manager forecasts

        /// <summary>
        /// Writes a department manager's forecast of a centre for one day of a week (the working
        /// figures, or the original ones when isOriginal is set): rate, rooms, total, guests in
        /// house, capture rate and walk-ins, in place of what that day held.
        /// </summary>
        public void SaveDMForecast(int siteId, int centreId, DateTime mondayDate, int iterDay, decimal rate, int rooms, decimal userTotal, int arg8, bool isOriginal,
            int guestRsvd, decimal captRate, int walkIns, string currentUser)
        {
            // Upserts on site, centre, week-ending date, weekday and IsOriginal, so a day's
            // working forecast and its original are two rows and each save overwrites only its
            // own. The date is stored, as a date, in DateWeekEnding. On update, UpdatedBy takes
            // the user from the new row's CreatedBy through 'excluded'. The on conflict clause
            // needs a unique index over those five columns.
            Execute(
                @"insert into DMForecast (SiteID, CentreID, DateWeekEnding, WeekdayID, Rate, NbrRoom, UserTotal, IsOriginal, GuestsInHouse, CaptureRate,
                                          ExternalWalkIns, DateCreated, CreatedBy)
                  values (@siteId, @centreId, @weekEnding::date, @weekdayId, @rate, @rooms, @userTotal, @isOriginal, @guests, @captureRate, @walkIns,
                          localtimestamp, @currentUser)
                  on conflict (SiteID, CentreID, DateWeekEnding, WeekdayID, IsOriginal) do update
                  set Rate = excluded.Rate, NbrRoom = excluded.NbrRoom, UserTotal = excluded.UserTotal, GuestsInHouse = excluded.GuestsInHouse,
                      CaptureRate = excluded.CaptureRate, ExternalWalkIns = excluded.ExternalWalkIns, DateUpdated = localtimestamp,
                      UpdatedBy = excluded.CreatedBy",
                P("siteId", siteId), P("centreId", centreId), P("weekEnding", mondayDate), P("weekdayId", iterDay), P("rate", rate), P("rooms", rooms),
                P("userTotal", userTotal), P("isOriginal", isOriginal), P("guests", guestRsvd), P("captureRate", captRate), P("walkIns", walkIns),
                P("currentUser", currentUser));
        }

        public bool CheckExistsDMForecasts(int siteId, int centreId, DateTime dateWeekEnding)
        {
            // Any weekday counts, and either kind, original or working.
            return (bool)Scalar(
                "select exists (select 1 from DMForecast where SiteID = @siteId and CentreID = @centreId and DateWeekEnding::date = @weekEnding::date)",
                P("siteId", siteId), P("centreId", centreId), P("weekEnding", dateWeekEnding));
        }

        /// <summary>
        /// A centre's figures for each day over the dates: the department manager's forecast
        /// (and whether an original one is kept), the centre's forecast (KPI), its budget (the
        /// site's latest budget over the dates) and its sales a year back (the same weekday), the
        /// guests, capture rate and walk-ins entered, the person nights projected from the P&amp;L
        /// rooms forecast and those of last year (by the site's person-nights ratios), the
        /// estimate's rate a year back, and the estimated spend and name of the centre's wage
        /// optimisation, forecast, budget and estimates KPIs.
        /// </summary>
        public List<DMForecast> ListDMForecastByCentre(int organisationId, int siteId, int centreId, DateTime dateEntry, DateTime dateEntry2, bool showProjections, bool showActuals)
        {
            // days gives each date's WeekDayId (1 Sunday to 7 Saturday, from dow + 1) and the
            // Sunday that ends its week: a Wednesday (isodow 3) adds 4 days, a Sunday adds 0. The
            // working forecast is the row without IsOriginal; IsOriginal reports whether an
            // original row exists. Person nights are the P&L rooms times the ratio of the day's
            // month and weekday, rounded: 200 rooms at 1.6 give 320. Last year looks 364 days
            // back, to the same weekday; these sums have no coalesce, so a day without rows gives
            // null.
            return ReadList<DMForecast>(
                @"with days as (select d::date as Day, extract(dow from d)::int + 1 as WeekDayId,
                                       d::date + (7 - extract(isodow from d)::int) % 7 as DateWeekEnding
                                from generate_series(@dateEntry::date, @dateEntry2::date, interval '1 day') d),
                  budget as (select (select BudgetID from Budget where SiteID = @siteId and DateStart::date <= @dateEntry2::date
                                     and DateEnd::date >= @dateEntry::date order by BudgetID desc limit 1) as BudgetID)
                  select @organisationId as OrganisationId, @siteId as SiteId, c.CentreId, c.Name, x.Day as DateEntry, x.DateWeekEnding, x.WeekDayId,
                         l.Quantity as NbrRoomLast, l.Total / nullif(l.Quantity, 0) as RateLast, l.Total as UserTotalLast,
                         b.Quantity as NbrRoomBudget, b.Total / nullif(b.Quantity, 0) as RateBudget, b.Total as UserTotalBudget,
                         dm.NbrRoom as NbrRoomForecast, dm.Rate as RateForecast, dm.UserTotal as UserTotalForecast,
                         fk.Quantity as NbrRoomForecastKPI, fk.Total / nullif(fk.Quantity, 0) as RateForecastKPI, fk.Total as UserTotalForecastKPI,
                         exists (select 1 from DMForecast o where o.SiteID = @siteId and o.CentreID = c.CentreId and o.DateWeekEnding::date = x.DateWeekEnding
                                 and o.WeekdayID = x.WeekDayId and o.IsOriginal) as IsOriginal,
                         coalesce(c.ShowCaptureRate, false) as ShowCaptureRate, dm.GuestsInHouse, dm.CaptureRate, dm.ExternalWalkIns,
                         round(pl.Quantity * pn.Ratio) as ProjectedPersonNights, pll.Quantity as RmntLast, round(pll.Quantity * pn.RatioLast) as PersonNightLast,
                         (select Name from CentreKPI where SiteID = @siteId and CentreID = c.CentreId and KPIDataTypeID = 2 order by CentreKPIID limit 1) as KPITargetName,
                         el.Total / nullif(el.Quantity, 0) as RateEstimateLast,
                         kwo.EstimatedSpend as EstimatedSpendWO, kf.EstimatedSpend as EstimatedSpendF, kb.EstimatedSpend as EstimatedSpendB,
                         ke.EstimatedSpend as EstimatedSpendE, kwo.Name as EstimatedSpendWOName, kf.Name as EstimatedSpendFName,
                         kb.Name as EstimatedSpendBName, ke.Name as EstimatedSpendEName
                  from Centre c cross join days x cross join budget
                  left join DMForecast dm on dm.SiteID = @siteId and dm.CentreID = c.CentreId and dm.DateWeekEnding::date = x.DateWeekEnding
                        and dm.WeekdayID = x.WeekDayId and not dm.IsOriginal
                  left join PersonNightsConfig pn on pn.SiteId = @siteId and pn.MonthNumber = extract(month from x.Day) and pn.WeekdayId = x.WeekDayId
                  cross join lateral (select sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from Sale f
                                      where f.SiteID = @siteId and f.CentreID = c.CentreId and f.SubCentreID is null and f.DateOfSaleStart::date = x.Day - 364) l
                  cross join lateral (select sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from BudgetForecast f
                                      where f.BudgetID = budget.BudgetID and f.CentreID = c.CentreId and f.SubCentreID is null
                                        and f.DateOfForecastStart::date = x.Day) b
                  cross join lateral (select sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from Forecast f
                                      where f.SiteID = @siteId and f.CentreID = c.CentreId and f.SubCentreID is null and f.DateOfForecastStart::date = x.Day) fk
                  cross join lateral (select sum(f.Quantity) as Quantity from Forecast f
                                      where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfPrimaryCentres + @"
                                        and f.DateOfForecastStart::date = x.Day) pl
                  cross join lateral (select sum(f.Quantity) as Quantity from Sale f
                                      where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfPrimaryCentres + @"
                                        and f.DateOfSaleStart::date = x.Day - 364) pll
                  cross join lateral (select sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from Estimate f
                                      where f.SiteID = @siteId and f.CentreID = c.CentreId and f.SubCentreID is null
                                        and f.DateOfEstimateStart::date = x.Day - 364) el
                  left join lateral (select * from CentreKPI k where k.SiteID = @siteId and k.CentreID = c.CentreId and k.KPIDataTypeID = 4 order by k.CentreKPIID limit 1) kwo on true
                  left join lateral (select * from CentreKPI k where k.SiteID = @siteId and k.CentreID = c.CentreId and k.KPIDataTypeID = 2 order by k.CentreKPIID limit 1) kf on true
                  left join lateral (select * from CentreKPI k where k.SiteID = @siteId and k.CentreID = c.CentreId and k.KPIDataTypeID = 3 order by k.CentreKPIID limit 1) kb on true
                  left join lateral (select * from CentreKPI k where k.SiteID = @siteId and k.CentreID = c.CentreId and k.KPIDataTypeID = 11 order by k.CentreKPIID limit 1) ke on true
                  where c.CentreId = @centreId
                  order by x.Day",
                Factory.PopulateDMForecastList, P("organisationId", organisationId), P("siteId", siteId), P("centreId", centreId),
                P("dateEntry", dateEntry), P("dateEntry2", dateEntry2));
        }

        /// <summary>The site's person-nights ratios: one row for every month and weekday, blank where none is kept.</summary>
        public List<PersonNightsConfig> ListPersonNightsConfig(int siteId)
        {
            // The series and the Weekday cross join give 12 × 7 rows whether or not ratios are
            // stored. make_date(2000, m, 1) only supplies a date for the month's name, which
            // to_char pads and trim strips.
            return ReadList<PersonNightsConfig>(
                @"select @siteId as SiteId, m as MonthNumber, trim(to_char(make_date(2000, m, 1), 'Month')) as MonthName, w.WeekdayID as WeekdayId,
                         w.Name as Weekday, p.Ratio, p.RatioLast
                  from generate_series(1, 12) m cross join Weekday w
                  left join PersonNightsConfig p on p.SiteId = @siteId and p.MonthNumber = m and p.WeekdayId = w.WeekdayID
                  order by m, w.DisplayIndex, w.WeekdayID",
                Factory.PopulatePersonNightsConfigList, P("siteId", siteId));
        }

        public void SavePersonNightsConfig(PersonNightsConfig item, string currentUser)
        {
            // Upserts on site, month and weekday, which needs a unique index over those columns.
            // Both ratios are overwritten, nulls included.
            Execute(
                @"insert into PersonNightsConfig (SiteId, MonthNumber, WeekdayId, Ratio, RatioLast, DateCreated, CreatedBy)
                  values (@siteId, @monthNumber, @weekdayId, @ratio, @ratioLast, localtimestamp, @currentUser)
                  on conflict (SiteId, MonthNumber, WeekdayId) do update
                  set Ratio = excluded.Ratio, RatioLast = excluded.RatioLast, DateUpdated = localtimestamp, UpdatedBy = excluded.CreatedBy",
                P("siteId", item.SiteId), P("monthNumber", item.MonthNumber), P("weekdayId", item.WeekdayId), P("ratio", item.Ratio),
                P("ratioLast", item.RatioLast), P("currentUser", currentUser));
        }

        #endregion

        #region Forecasts by centre type group

        /// <summary>
        /// The entries of a forecast by centre type group at a site: its distribution channels for
        /// group -1; else, at the level asked (3 roster centre, 4 centre, 5 sub-centre, any other
        /// department), what holds centres of the group's types; narrowed by department, roster
        /// centre and centre (0 for any).
        /// </summary>
        const string ForecastStructure =
            @"structure as (
                select distinct d.DepartmentID, rc.RosterCentreId as RosterCentreID, null::int as CentreID, null::int as SubCentreID, rc.Name,
                       d.DisplayIndex as D, rc.DisplayIndex as R, 0 as C, 0 as S
                from " + PmsDistributionChannels + @"
                where @centreTypeGroupId = -1 and not coalesce(rc.IsLegacy, false)
                  and (@departmentId = 0 or d.DepartmentID = @departmentId) and (@rosterCentreId = 0 or rc.RosterCentreId = @rosterCentreId)
                union
                select distinct d.DepartmentID,
                       case when @level in (3, 4, 5) then rc.RosterCentreId end, case when @level in (4, 5) then c.CentreId end,
                       case when @level = 5 then s.SubCentreId end,
                       case @level when 3 then rc.Name when 4 then c.Name when 5 then s.Name else d.Name end,
                       d.DisplayIndex, case when @level in (3, 4, 5) then rc.DisplayIndex else 0 end,
                       case when @level in (4, 5) then c.DisplayIndex else 0 end, case when @level = 5 then s.DisplayIndex else 0 end
                from " + SiteDepartments + @" d join RosterCentre rc on rc.DepartmentId = d.DepartmentID join Centre c on c.RosterCentreId = rc.RosterCentreId
                join CentreType ct on ct.CentreTypeID = c.CentreTypeId and ct.CentreTypeGroupId = @centreTypeGroupId
                left join SubCentre s on @level = 5 and s.CentreId = c.CentreId and not coalesce(s.IsLegacy, false)
                where @centreTypeGroupId <> -1 and not coalesce(rc.IsLegacy, false) and not coalesce(c.IsLegacy, false)
                  and (@level <> 5 or s.SubCentreId is not null)
                  and (@departmentId = 0 or d.DepartmentID = @departmentId) and (@rosterCentreId = 0 or rc.RosterCentreId = @rosterCentreId)
                  and (@centreId = 0 or c.CentreId = @centreId))";

        public List<CentreTypeGroupForecast> ListForecastStructure(int organisationId, int siteId, int forecastLevelId, int centreTypeGroupId, int departmentId, int rosterCentreId, int centreId)
        {
            // For group -1, ForecastStructure lists the site's non-legacy distribution channels.
            // For any other group, it lists the entries at the level asked that hold a non-legacy
            // centre of one of the group's types. Levels above the one asked are filled and those
            // below are null, so level 4 gives department, roster centre and centre; level 5 needs
            // a non-legacy sub-centre. union removes duplicates between the two parts. Entries go
            // out with id 0, year 0 and null figures, as a blank grid.
            return ReadList<CentreTypeGroupForecast>(
                "with " + ForecastStructure + @"
                 select 0 as CentreTypeGroupForecastID, @siteId as SiteID, @centreTypeGroupId as CentreTypeGroupID, DepartmentID, RosterCentreID, CentreID,
                        SubCentreID, @level as ForecastLevelID, 0 as Year, null::numeric as Quantity, null::numeric as Spend, Name
                 from structure order by D, DepartmentID, R, RosterCentreID, C, CentreID, S, SubCentreID",
                Factory.PopulateCentreTypeGroupForecastList, P("siteId", siteId), P("level", forecastLevelId), P("centreTypeGroupId", centreTypeGroupId),
                P("departmentId", departmentId), P("rosterCentreId", rosterCentreId), P("centreId", centreId));
        }

        /// <summary>The entries of the forecast structure with the quantity and spend kept for the year.</summary>
        public List<CentreTypeGroupForecast> ListForecastData(int organisationId, int siteId, int forecastLevelId, int centreTypeGroupId, int departmentId, int rosterCentreId, int centreId, int year)
        {
            // Each entry is joined to its latest stored row for the year (highest id), matched on
            // all four levels with nulls equal. An entry without one gives id 0 and null figures.
            return ReadList<CentreTypeGroupForecast>(
                "with " + ForecastStructure + @"
                 select coalesce(t.CentreTypeGroupForecastID, 0) as CentreTypeGroupForecastID, @siteId as SiteID, @centreTypeGroupId as CentreTypeGroupID,
                        e.DepartmentID, e.RosterCentreID, e.CentreID, e.SubCentreID, @level as ForecastLevelID, @year as Year, t.Quantity, t.Spend, e.Name
                 from structure e
                 left join lateral (select * from CentreTypeGroupForecast t
                                    where t.SiteID = @siteId and t.CentreTypeGroupID = @centreTypeGroupId and t.ForecastLevelID = @level and t.Year = @year
                                      and t.DepartmentID is not distinct from e.DepartmentID and t.RosterCentreID is not distinct from e.RosterCentreID
                                      and t.CentreID is not distinct from e.CentreID and t.SubCentreID is not distinct from e.SubCentreID
                                    order by t.CentreTypeGroupForecastID desc limit 1) t on true
                 order by e.D, e.DepartmentID, e.R, e.RosterCentreID, e.C, e.CentreID, e.S, e.SubCentreID",
                Factory.PopulateCentreTypeGroupForecastList, P("siteId", siteId), P("level", forecastLevelId), P("centreTypeGroupId", centreTypeGroupId),
                P("departmentId", departmentId), P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("year", year));
        }

        /// <summary>
        /// Spreads the year's forecasts of the group (of the roster centre, or all) over its days
        /// as the forecast of their roster centre, centre or sub-centre: the quantity evenly, at
        /// the spend raised by the site's forecast spend inflation when the site uses inflation
        /// that year.
        /// </summary>
        public void UpdateRSFWithInflationFactor(int siteId, int centreTypeGroupId, int? rosterCentreId, int year, string currentUser)
        {
            // factor is 1 plus the site's latest forecast-spend inflation percentage when
            // UseInflation is set for the year, else 1; 3 percent gives 1.03. keyed keeps each
            // row's most specific level and, per entry, the latest row. The daily quantity divides
            // the year's by its 365 or 366 days. The delete clears those entries' forecasts for
            // the year (micro-centre rows aside). The insert writes every day at price spend ×
            // factor. Example: 3650 a year at a spend of 100 gives 10 a day at 103, 1030.
            Execute(
                @"with factor as (
                    select case when exists (select 1 from SiteYearInflation where SiteID = @siteId and Year = @year and UseInflation)
                                then 1 + coalesce((select Value from SiteMetaData where SiteId = @siteId and MetaDataTypeId = @inflationType
                                                   order by DateStart desc nulls last limit 1), 0) / 100
                                else 1 end as Factor),
                  days as (select d::timestamp as Day from generate_series(make_date(@year, 1, 1), make_date(@year, 12, 31), interval '1 day') d),
                  keyed as materialized (
                    select distinct on (k.RosterCentreID, k.CentreID, k.SubCentreID) k.*
                    from (select case when t.CentreID is null and t.SubCentreID is null then t.RosterCentreID end as RosterCentreID,
                                 case when t.SubCentreID is null then t.CentreID end as CentreID, t.SubCentreID,
                                 round(t.Quantity / (make_date(@year + 1, 1, 1) - make_date(@year, 1, 1)), 10) as DailyQuantity, t.Spend, t.CentreTypeGroupForecastID
                          from CentreTypeGroupForecast t
                          where t.SiteID = @siteId and t.CentreTypeGroupID = @centreTypeGroupId and t.Year = @year
                            and (@rosterCentreId is null or t.RosterCentreID = @rosterCentreId)
                            and (t.RosterCentreID is not null or t.CentreID is not null or t.SubCentreID is not null)) k
                    order by k.RosterCentreID, k.CentreID, k.SubCentreID, k.CentreTypeGroupForecastID desc),
                  removed as (
                    delete from Forecast f using keyed k
                    where f.SiteID = @siteId and f.RosterCentreID is not distinct from k.RosterCentreID and f.CentreID is not distinct from k.CentreID
                      and f.SubCentreID is not distinct from k.SubCentreID and f.MicroCentreID is null
                      and f.DateOfForecastStart >= make_date(@year, 1, 1) and f.DateOfForecastStart < make_date(@year + 1, 1, 1))
                  insert into Forecast (SiteID, RosterCentreID, CentreID, SubCentreID, DateOfForecastStart, DateOfForecastEnd, Quantity, CostPerItem,
                                        UserTotal, Total, TotalTypeID, DateCreated, CreatedBy)
                  select @siteId, k.RosterCentreID, k.CentreID, k.SubCentreID, d.Day, d.Day, coalesce(k.DailyQuantity, 0), (coalesce(k.Spend, 0) * factor.Factor)::float8,
                         (coalesce(k.DailyQuantity, 0) * coalesce(k.Spend, 0) * factor.Factor)::float8,
                         (coalesce(k.DailyQuantity, 0) * coalesce(k.Spend, 0) * factor.Factor)::float8, 8, localtimestamp, @currentUser
                  from keyed k cross join days d cross join factor",
                P("siteId", siteId), P("centreTypeGroupId", centreTypeGroupId), P("rosterCentreId", rosterCentreId), P("year", year),
                P("inflationType", (int)MetaDataType.Values.InflationForecastSpend), P("currentUser", currentUser));
        }

        /// <summary>
        /// Balances the P&amp;L rooms forecast with the distribution channels day by day over the
        /// dates: the misc sub-centre of the primary departments takes what the channels'
        /// forecasts (balance and legacy channels aside) hold beyond the rest of the P&amp;L.
        /// </summary>
        public void UpdateRSFMiscBalance(int siteId, DateTime dateStart, DateTime dateEnd, string currentUser)
        {
            // For each day, figures takes the channels' forecast (non-legacy, non-balance PMS
            // channels) minus the P&L rooms forecast without the misc sub-centre. Example:
            // channels holding 120 rooms and 18000 against 100 rooms and 15000 elsewhere leave the
            // misc sub-centre 20 rooms and 3000, at 150. The difference can be negative, and the
            // price is 0 when it comes to 0 rooms. The misc sub-centre's rows within the dates are
            // replaced. A site without one changes nothing, as misc is empty.
            Execute(
                @"with misc as (select s.SubCentreId from SubCentre s where s.CentreId in (select CentreId from " + PrimaryCentres + @" q)
                                and s.AccountCode = " + MiscCode + @" order by s.SubCentreId limit 1),
                  days as (select d::date as Day from generate_series(@dateStart::date, @dateEnd::date, interval '1 day') d),
                  figures as materialized (
                    select d.Day, coalesce(dc.Quantity, 0) - coalesce(pl.Quantity, 0) as Quantity, coalesce(dc.Total, 0) - coalesce(pl.Total, 0) as Total
                    from days d cross join misc
                    cross join lateral (select sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from Forecast f
                                        where f.SiteID = @siteId and f.DateOfForecastStart::date = d.Day
                                          and f.RosterCentreID in (select rc.RosterCentreId from " + PmsDistributionChannels + @"
                                                                   where not coalesce(rc.IsLegacy, false) and not " + RosterCentreIsBalance + @")) dc
                    cross join lateral (select sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from Forecast f
                                        where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and " + RowsOfPrimaryCentres + @"
                                          and f.SubCentreID is distinct from misc.SubCentreId and f.DateOfForecastStart::date = d.Day) pl),
                  removed as (
                    delete from Forecast f using misc
                    where f.SiteID = @siteId and f.SubCentreID = misc.SubCentreId and f.DateOfForecastStart::date between @dateStart::date and @dateEnd::date)
                  insert into Forecast (SiteID, SubCentreID, DateOfForecastStart, DateOfForecastEnd, Quantity, CostPerItem, UserTotal, Total, TotalTypeID,
                                        DateCreated, CreatedBy)
                  select @siteId, misc.SubCentreId, x.Day, x.Day, x.Quantity, coalesce(x.Total / nullif(x.Quantity, 0), 0), x.Total, x.Total, 8,
                         localtimestamp, @currentUser
                  from figures x cross join misc",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("currentUser", currentUser));
        }

        /// <summary>The site's inflation settings from a year on.</summary>
        public List<SiteYearInflation> ListSiteYearInflation(int siteId, int fromYear)
        {
            // fromYear is inclusive; rows come by year, then id.
            return ReadList<SiteYearInflation>("select * from SiteYearInflation where SiteID = @siteId and Year >= @fromYear order by Year, SiteYearInflationID",
                Factory.PopulateSiteYearInflationList, P("siteId", siteId), P("fromYear", fromYear));
        }

        #endregion
        #region Wage optimisation

        /// <summary>A week's wage optimisation rows of a site (and centre): the actuals, or the original forecast.</summary>
        public List<WageOptimisation> ListWageOptimisation(int? centreId, int siteId, DateTime dateWeekEnding, bool isActuals)
        {
            // isActuals true reads the rows without IsOriginal, and false reads the original
            // forecast. The week is compared by date only, and a null centre lists every centre of
            // the site.
            return ReadList<WageOptimisation>(
                @"select * from WageOptimisation
                  where SiteID = @siteId and (@centreId is null or CentreID = @centreId) and DateWeekEnding::date = @weekEnding::date
                    and IsOriginal = not @isActuals
                  order by CentreID, WeekdayID, WageOptimisationID",
                Factory.FillWageOptimisationList, P("centreId", centreId), P("siteId", siteId), P("weekEnding", dateWeekEnding), P("isActuals", isActuals));
        }

        /// <summary>
        /// Copies the original forecast rows onto the actuals (forecastToActuals) or the actuals
        /// onto the original forecast, for the centre, site and week given (any when null),
        /// replacing the rows copied onto.
        /// </summary>
        public void CopyWageOptimisations(int? centreId, int? siteId, DateTime? dateWeekEnding, bool forecastToActuals)
        {
            // source takes the rows of the kind copied from (the originals when
            // forecastToActuals), with each filter open when null. The delete removes the other
            // kind's rows for the same centre, site, week and weekday, and the insert writes the
            // copies as that kind. Example: with forecastToActuals, centre 5's original Monday row
            // replaces its actual Monday row. CreatedBy is the source row's last editor, else its
            // creator; DateCreated is now.
            Execute(
                @"with source as materialized (
                    select * from WageOptimisation
                    where IsOriginal = @forecastToActuals and (@centreId is null or CentreID = @centreId) and (@siteId is null or SiteID = @siteId)
                      and (@weekEnding is null or DateWeekEnding::date = @weekEnding::date)),
                  removed as (
                    delete from WageOptimisation w using source s
                    where w.IsOriginal = not @forecastToActuals and w.CentreID = s.CentreID and w.SiteID = s.SiteID
                      and w.DateWeekEnding::date = s.DateWeekEnding::date and w.WeekdayID = s.WeekdayID)
                  insert into WageOptimisation (CentreID, SiteID, DateWeekEnding, WeekdayID, CostPerItem, Quantity, Forecast, Sundry, IsOriginal,
                                                DateCreated, CreatedBy)
                  select CentreID, SiteID, DateWeekEnding, WeekdayID, CostPerItem, Quantity, Forecast, Sundry, not @forecastToActuals, localtimestamp,
                         coalesce(UpdatedBy, CreatedBy)
                  from source",
                P("centreId", centreId), P("siteId", siteId), P("weekEnding", dateWeekEnding), P("forecastToActuals", forecastToActuals));
        }

        public List<WageOpJustification> ListWageOpJustification(int? siteId, string centreIds, DateTime dateWeekStarting1, DateTime dateWeekEnding2)
        {
            // A null or empty centre list means every centre. Both ends of the range are compared
            // with the week-ending date, inclusive.
            return ReadList<WageOpJustification>(
                @"select * from WageOpJustification
                  where (@siteId is null or SiteID = @siteId) and (coalesce(@centreIds, '') = '' or CentreID in " + Ids("@centreIds") + @")
                    and DateWeekEnding::date between @dateStart::date and @dateEnd::date
                  order by SiteID, CentreID, DateWeekEnding, WeekdayID",
                Factory.PopulateWageOpJustificationList, P("siteId", siteId), P("centreIds", centreIds), P("dateStart", dateWeekStarting1),
                P("dateEnd", dateWeekEnding2));
        }

        /// <summary>The shifts worked (x) by roster: centre, day, employee, start, end, hourly rate, loadings, whether salaried.</summary>
        const string RosterShifts =
            @"select r.CentreID, (r.DateWeekEnding::date - (8 - r.WeekDayID) % 7) as Day, r.EmployeeID, rs.DateShiftStarts as ShiftStart,
                     rs.DateShiftEnds as ShiftEnd, coalesce(r.HourlyRate, 0) as Rate, coalesce(rs.Loading, 0) + coalesce(rs.OvertimeLoading, 0) as Loading,
                     coalesce(et.Name ilike '%salar%', false) as IsSalaried
              from Roster r join RosterShift rs on rs.RosterID = r.RosterID
              left join RosterShiftStatus st on st.RosterShiftStatusID = rs.RosterShiftStatusID
              left join EmployeeType et on et.EmployeeTypeID = r.EmployeeTypeID
              where coalesce(st.IsValidRosterShift, true) and rs.DateShiftEnds > rs.DateShiftStarts";

        /// <summary>The shifts worked (x) by time card, in the same form.</summary>
        const string TimeCardShifts =
            @"select sc.CentreId as CentreID, ts.DateShiftStarted::date as Day, t.EmployeeID, ts.DateShiftStarted as ShiftStart, ts.DateShiftEnded as ShiftEnd,
                     coalesce(ts.HourlyRate, 0) as Rate, coalesce(ts.Loading, 0) + coalesce(ts.OvertimeLoading, 0) as Loading,
                     coalesce(et.Name ilike '%salar%', false) as IsSalaried
              from TimeCardShift ts join TimeCard t on t.TimeCardID = ts.TimeCardID join SubCentre sc on sc.SubCentreId = ts.SubCentreID
              left join EmployeeType et on et.EmployeeTypeID = ts.EmployeeTypeID
              where ts.DateShiftEnded > ts.DateShiftStarted";

        /// <summary>
        /// A shift's wage is its hours (epoch seconds over 3600) times the hourly rate, plus the
        /// whole loading, which is an amount per shift: 7.5 hours at 24 with 15 of loading give
        /// 195. RosterShifts dates a roster shift from its week ending and weekday: (8 - weekday) %
        /// 7 gives 0 for weekday 1, the week ending itself, and 6 for weekday 2. Shifts whose end
        /// is not after their start are left out, as are roster shifts whose status is not valid.
        /// Staff count as salaried when their employee type's name contains 'salar'.
        /// </summary>
        const string ShiftWage = "(extract(epoch from (x.ShiftEnd - x.ShiftStart)) / 3600 * x.Rate + x.Loading)";

        /// <summary>
        /// Each day (@dateStart to @dateEnd) of each centre chosen by filter (centres c of the
        /// sites s and departments d) with its wage optimisation row (the actuals or the original
        /// as isActuals asks, the actuals first when null), the wages of its rosters, actual time
        /// cards and salaried staff at the site, its sales, its wage optimisation KPI, the target
        /// wage (Result) that KPI sets on the forecast and on the sales (TimeCardTarget), and
        /// whether the day is a public holiday of the site.
        /// </summary>
        static string CentreDays(string filter)
        {
            // days supplies each date's weekday id (1 Sunday) and the Sunday ending its week,
            // which is the week key of WageOptimisation. Every centre of the site's organisation
            // is crossed with every day and then narrowed by filter. With isActuals null, the
            // actuals row comes first, because IsOriginal false sorts first. Result applies the
            // KPI to the row's forecast plus sundry and its covers; TimeCardTarget applies it to
            // the day's user-entered sales and quantity; both are 0 without a KPI. The KPI is the
            // centre's of data type 4, with no TimeOfDay first, then the lowest id. Wages count
            // only employees of that site.
            return @"days as (select d::date as Day, extract(dow from d)::int + 1 as WeekdayID, d::date + (7 - extract(isodow from d)::int) % 7 as WeekEnding
                              from generate_series(@dateStart::date, @dateEnd::date, interval '1 day') d),
                     centredays as (
                       select s.SiteID, s.Name as Site, s.DisplayIndex as SiteDisplayIndex, d.DepartmentID, d.Name as DepartmentName,
                              d.DisplayIndex as DepartmentDisplayIndex, rc.RosterCentreId as RosterCentreID, rc.Name as RCName, rc.IsGrouped,
                              c.CentreId as CentreID, c.Name as CName, c.DisplayIndex as CDisplayIndex, c.HasWageOptimisation, c.DontShowSalesOnWO,
                              dd.Day, dd.WeekdayID, w.Name as Weekday, w.DisplayIndex as WeekdayDisplayIndex, dd.WeekEnding,
                              coalesce(wo.Quantity, 0) as Quantity, coalesce(wo.Forecast, 0) as Forecast, coalesce(wo.Sundry, 0) as Sundry,
                              rw.Wage as RosterWages, rw.Salaried as SalariedWages, aw.Wage as ActualWages, sa.Quantity as ActualQuantity, sa.Total as ActualSales,
                              k.KPITypeID, coalesce(k.OnCost, 0) as OnCost, coalesce(k.Percentage, 0) as Percentage, coalesce(k.CoverCost, 0) as CoverCost,
                              coalesce(k.DailyCost, 0) as DailyCost, coalesce(k.EstimatedSpend, 0) as EstimatedSpend,
                              case when k.CentreKPIID is null then 0 else " + KpiValue("k.KPITypeID", "k.Percentage", "k.CoverCost", "k.DailyCost",
                                  "(coalesce(wo.Forecast, 0) + coalesce(wo.Sundry, 0))", "wo.Quantity") + @" end as Result,
                              case when k.CentreKPIID is null then 0 else " + KpiValue("k.KPITypeID", "k.Percentage", "k.CoverCost", "k.DailyCost",
                                  "sa.Total", "sa.Quantity") + @" end as TimeCardTarget,
                              exists (select 1 from SitePublicHoliday sp join PublicHoliday ph on ph.PublicHolidayID = sp.PublicHolidayID
                                      where sp.SiteID = s.SiteID and ph.DateOfPublicHoliday::date = dd.Day) as IsHoliday
                       from Site s join Department d on d.OrganisationID = s.OrganisationID join RosterCentre rc on rc.DepartmentId = d.DepartmentID
                       join Centre c on c.RosterCentreId = rc.RosterCentreId cross join days dd join Weekday w on w.WeekdayID = dd.WeekdayID
                       left join lateral (select * from WageOptimisation o where o.SiteID = s.SiteID and o.CentreID = c.CentreId
                                          and o.DateWeekEnding::date = dd.WeekEnding and o.WeekdayID = dd.WeekdayID
                                          and (@isActuals is null or o.IsOriginal = not @isActuals)
                                          order by o.IsOriginal, o.WageOptimisationID desc limit 1) wo on true
                       cross join lateral (select coalesce(sum(" + ShiftWage + @"), 0) as Wage, coalesce(sum(" + ShiftWage + @") filter (where x.IsSalaried), 0) as Salaried
                                           from (" + RosterShifts + @") x join Employee e on e.EmployeeID = x.EmployeeID
                                           where x.CentreID = c.CentreId and x.Day = dd.Day and e.SiteID = s.SiteID) rw
                       cross join lateral (select coalesce(sum(" + ShiftWage + @"), 0) as Wage
                                           from (" + TimeCardShifts + @") x join Employee e on e.EmployeeID = x.EmployeeID
                                           where x.CentreID = c.CentreId and x.Day = dd.Day and e.SiteID = s.SiteID) aw
                       cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                           where f.SiteID = s.SiteID and coalesce(f.TotalTypeID, 0) not in (3, 4) and f.DateOfSaleStart::date = dd.Day
                                             and (f.CentreID = c.CentreId or f.SubCentreID in (select SubCentreId from SubCentre where CentreId = c.CentreId))) sa
                       left join lateral (select * from CentreKPI k where k.SiteID = s.SiteID and k.CentreID = c.CentreId and k.KPIDataTypeID = 4
                                          order by k.TimeOfDay nulls first, k.CentreKPIID limit 1) k on true
                       where " + filter + ")";
        }

        /// <summary>
        /// The wage optimisation report rows of the centredays: per site, centre and weekday over
        /// the weeks (averaged a week when asked), or one Total row (weekday 8) per centre.
        /// </summary>
        static string WageOptimisationReport(bool average, bool isTotal)
        {
            // The average divides by the number of distinct weeks in the group, at least 1. Over
            // four weeks, the four Mondays are summed and divided by 4, giving an average Monday.
            // Without averaging the divisor is 1, so the figures are plain sums.
            string divisor = average ? "greatest(count(distinct WeekEnding), 1)" : "1";
            // A total row takes the weekday's place with the name Total and id and display index
            // 8, so it follows the seven days. It is then left out of the grouping and ordering.
            string weekday = isTotal
                ? "'Total' as Weekday, 8 as WeekdayID, 8 as WeekdayDisplayIndex"
                : "Weekday, WeekdayID, WeekdayDisplayIndex";
            string groupWeekday = isTotal ? "" : ", Weekday, WeekdayID, WeekdayDisplayIndex";
            // CentreDays picks one KPI per centre for every day, so max just carries its factors.
            // IsHoliday is true when any day in the group is a public holiday of the site.
            // Quantity is rounded to a whole number after the division.
            return string.Format(
                @"select SiteID, Site, SiteDisplayIndex, RosterCentreID, RCName, IsGrouped, CentreID, CName, CDisplayIndex, HasWageOptimisation,
                         DontShowSalesOnWO, DepartmentID, DepartmentDisplayIndex,
                         round(sum(Quantity)::numeric / {0}) as Quantity, sum(Forecast) / {0} as Forecast, sum(Sundry) / {0} as Sundry,
                         sum(RosterWages) / {0} as RosterWages, sum(ActualWages) / {0} as ActualWages, sum(SalariedWages) / {0} as SalariedWages,
                         sum(ActualQuantity) / {0} as ActualQuantity, sum(ActualSales) / {0} as ActualSales, sum(Result) / {0} as Result,
                         max(KPITypeID) as KPITypeID, max(OnCost) as OnCost, max(Percentage) as Percentage, max(CoverCost) as CoverCost,
                         max(DailyCost) as DailyCost, max(EstimatedSpend) as EstimatedSpend, {1},
                         sum(TimeCardTarget) / {0} as TimeCardTarget, bool_or(IsHoliday) as IsHoliday
                  from centredays
                  group by SiteID, Site, SiteDisplayIndex, RosterCentreID, RCName, IsGrouped, CentreID, CName, CDisplayIndex, HasWageOptimisation,
                           DontShowSalesOnWO, DepartmentID, DepartmentDisplayIndex{2}
                  order by SiteDisplayIndex, SiteID, DepartmentDisplayIndex, DepartmentID, CDisplayIndex, CentreID{3}",
                divisor, weekday, groupWeekday, isTotal ? "" : ", WeekdayDisplayIndex, WeekdayID");
        }

        /// <summary>
        /// Selects the report's centres: those of the organisation, and of the site when one is
        /// given, that are flagged HasWageOptimisation and not legacy, narrowed by the three id
        /// lists. It is static readonly rather than const because it is built from method calls.
        /// </summary>
        static readonly string WageOptimisationCentres =
            @"s.OrganisationID = @organisationId and (@siteId is null or s.SiteID = @siteId) and " + UserSeesSite("s.SiteID") + @" and coalesce(c.HasWageOptimisation, false)
              and not coalesce(c.IsLegacy, false)
              and " + InIds("d.DepartmentID", "departmentIds") + " and " + InIds("rc.RosterCentreId", "rosterCentreIds") + " and " + InIds("c.CentreId", "centreIds");

        /// <summary>
        /// The wage optimisation report over the weeks for the wage optimisation centres chosen:
        /// forecast, roster, actual and salaried wages, sales and targets by centre and weekday,
        /// averaged a week when averageTotals, or one total per centre when isTotal. Centres are
        /// always listed one by one.
        /// </summary>
        public List<WageOptimisationReport> ListWageOptimisation(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds,
            DateTime dateWeekStarting1, DateTime dateWeekEnding2, bool? isActuals, bool averageTotals, bool ungroupCentres, bool isTotal)
        {
            // The week dates bound the days of CentreDays, so a partial first or last week adds
            // only its own days.
            return ReadList<WageOptimisationReport>(
                "with " + CentreDays(WageOptimisationCentres) + " " + WageOptimisationReport(averageTotals, isTotal),
                Factory.PopulateWageOptimisationReportList, P("organisationId", organisationId), P("siteId", siteId), P("departmentIds", departmentIds),
                P("rosterCentreIds", rosterCentreIds), P("centreIds", centreIds), P("dateStart", dateWeekStarting1), P("dateEnd", dateWeekEnding2),
                P("isActuals", isActuals), P("userId", userId), P("componentId", componentId));
        }

        /// <summary>The wage optimisation report by centre and weekday (averaged a week when weeklyAverageTotals).</summary>
        public List<WageOptimisationReport> ListWageOptimisation2(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds,
            DateTime dateWeekStarting1, DateTime dateWeekEnding2, bool? isActuals, bool weeklyAverageTotals, int wageOpGroupType)
        {
            // Passes false for ungroupCentres and isTotal, so the rows are per centre and weekday.
            return ListWageOptimisation(userId, componentId, organisationId, siteId, departmentIds, rosterCentreIds, centreIds, dateWeekStarting1,
                dateWeekEnding2, isActuals, weeklyAverageTotals, false, false);
        }

        /// <summary>
        /// A centre's wages hour by hour from its rosters (source 1) or time cards (other
        /// sources) over the dates: by day and hour (period type 1), by day (2) or by hour of the
        /// day over the whole range (other); with the shifts, base wage and loadings falling in
        /// each, the covers (wage optimisation quantity) and target wage of the days covered.
        /// </summary>
        public List<WageOptHourly> ListWageOptHourly(int siteId, int centreId, int periodType, int source, DateTime dateStart, DateTime dateEnd)
        {
            // periodType picks the key: 1 gives a row per day and hour, 2 one per day, and any
            // other one per hour of the day across the whole range. In that last case hour 9
            // gathers every day's 9 to 10.
            string key = periodType == 1 ? "x.Day as DateEntry, h.Hour as Hrs" : periodType == 2 ? "x.Day as DateEntry" : "h.Hour as Hrs";
            string group = periodType == 1 ? "x.Day, h.Hour" : periodType == 2 ? "x.Day" : "h.Hour";
            // With hours pooled over the range (type 3), covers and targets are those of every
            // day; otherwise those of the row's day. A day's target or covers appear whole on each
            // of its hour rows and are not split.
            string dayTargets = periodType == 3 ? "(select sum(Result) from targets)" : "(select sum(Result) from targets t where t.Day = x.Day)";
            string dayCovers = periodType == 3 ? "(select sum(Quantity) from targets)" : "(select sum(Quantity) from targets t where t.Day = x.Day)";
            // hours splits each shift into the clock hours of its day that it overlaps: 9:30 to
            // 12:00 gives 0.5, 1 and 1 in hours 9, 10 and 11. The base wage is hours × rate. The
            // loading is spread in proportion to hours, so 40 on an 8-hour shift gives 5 an hour.
            // Shifts counts the hour slots worked, so in a daily row a shift over three hours
            // counts three. Every hour of every day appears, with zeros where nothing was worked.
            return ReadList<WageOptHourly>(
                @"with " + CentreDays("s.SiteID = @siteId and c.CentreId = @centreId") + @",
                  targets as (select Day, Result, Quantity from centredays),
                  shifts as (select x.* from (" + (source == 1 ? RosterShifts : TimeCardShifts) + @") x join Employee e on e.EmployeeID = x.EmployeeID
                             where x.CentreID = @centreId and e.SiteID = @siteId and x.Day between @dateStart::date and @dateEnd::date),
                  hours as (select x.Day, hr as Hour,
                                   extract(epoch from (least(x.ShiftEnd, x.Day + make_interval(hours => hr + 1))
                                                       - greatest(x.ShiftStart, x.Day + make_interval(hours => hr)))) / 3600 as Worked,
                                   x.ShiftEnd, x.ShiftStart, x.Rate, x.Loading
                            from shifts x cross join generate_series(0, 23) hr
                            where x.ShiftStart < x.Day + make_interval(hours => hr + 1) and x.ShiftEnd > x.Day + make_interval(hours => hr)),
                  days2 as (select Day from days)
                  select " + key + @", coalesce(" + dayCovers + @", 0) as GuestContacts, coalesce(" + dayTargets + @", 0) as TargetCost,
                         count(w.Day) as Shifts, coalesce(sum(w.Worked * w.Rate), 0) as BaseWage,
                         coalesce(sum(w.Loading * w.Worked / nullif(extract(epoch from (w.ShiftEnd - w.ShiftStart)) / 3600, 0)), 0) as Loading,
                         coalesce(sum(w.Worked * w.Rate + w.Loading * w.Worked / nullif(extract(epoch from (w.ShiftEnd - w.ShiftStart)) / 3600, 0)), 0) as TotalWages
                  from days2 x cross join generate_series(0, 23) h(Hour)
                  left join hours w on w.Day = x.Day and w.Hour = h.Hour
                  group by " + group + @"
                  order by " + group,
                Factory.PopulateWageOptHourlyList, P("siteId", siteId), P("centreId", centreId), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P<bool?>("isActuals", null));
        }

        /// <summary>
        /// Roster wages against the wage optimisation target (Result) by department and weekday
        /// over the dates at the site, for the departments listed (or all); rows whose variance
        /// (roster less target) is below minValue either way are left out.
        /// </summary>
        public List<BudgetVariance> ListBudgetVarianceRoster(Guid userID, int componentId, int siteId, string departmentIds, DateTime dateStart, DateTime dateEnd, decimal minValue)
        {
            // CentreDays is narrowed to the site's non-legacy centres of the departments listed
            // (all when empty), with the actuals preferred. Roster wages and targets are summed by
            // department and weekday across the weeks. abs keeps large variances of either sign:
            // with minValue 100, -150 stays and 80 goes.
            return ReadList<BudgetVariance>(
                @"with " + CentreDays(@"s.SiteID = @siteId and " + UserSeesSite("s.SiteID") + @" and not coalesce(c.IsLegacy, false)
                      and (coalesce(@departmentIds, '') = '' or d.DepartmentID in " + Ids("@departmentIds") + ")") + @"
                  select * from (
                    select DepartmentID as DepartmentId, DepartmentName, WeekdayID, Weekday as WeekDay, WeekdayDisplayIndex as DisplayIndex,
                           sum(RosterWages) as RosterWage, sum(Result) as TargetWage, sum(RosterWages) - sum(Result) as Variance, DepartmentDisplayIndex
                    from centredays group by DepartmentID, DepartmentName, DepartmentDisplayIndex, WeekdayID, Weekday, WeekdayDisplayIndex) v
                  where abs(Variance) >= @minValue
                  order by DepartmentDisplayIndex, DepartmentId, DisplayIndex, WeekdayID",
                Factory.PopulateBubgetVarianceRosterList, P("siteId", siteId), P("departmentIds", departmentIds), P("dateStart", dateStart),
                P("dateEnd", dateEnd), P("minValue", minValue), P<bool?>("isActuals", null), P("userId", userID), P("componentId", componentId));
        }

        /// <summary>
        /// Estimated against actual quantities and sales by department and weekday over the dates
        /// at the site, for the departments listed (or all); rows whose sales variance (actual
        /// less estimate) is below minValue either way are left out.
        /// </summary>
        public List<SalesVariance> ListSalesVarianceRoster(Guid userId, int componentId, int siteId, string departmentIds, DateTime dateStart, DateTime dateEnd, decimal minValue)
        {
            // departments uses SiteDepartments, so a site linked through SiteDepartment sees only
            // its linked departments. A row without a CentreID is placed by its sub-centre's
            // centre, and a centre by its roster centre's department. KPI-generated rows are
            // skipped on both sides. The sums per department and weekday are then filtered by the
            // sales variance.
            return ReadList<SalesVariance>(
                @"with days as (select d::date as Day, extract(dow from d)::int + 1 as WeekdayID from generate_series(@dateStart::date, @dateEnd::date, interval '1 day') d),
                  departments as (select * from " + SiteDepartments + @" d where coalesce(@departmentIds, '') = '' or d.DepartmentID in " + Ids("@departmentIds") + @"),
                  figures as (
                    select d.DepartmentID, d.Name, d.DisplayIndex as DepartmentDisplayIndex, w.WeekdayID, w.Name as WeekDay, w.DisplayIndex,
                           e.Quantity as EQ, e.Total as ET, a.Quantity as AQ, a.Total as AT
                    from departments d cross join days x join Weekday w on w.WeekdayID = x.WeekdayID
                    cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Estimate f
                                        where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and f.DateOfEstimateStart::date = x.Day
                                          and coalesce(f.CentreID, (select CentreId from SubCentre where SubCentreId = f.SubCentreID))
                                              in (select c.CentreId from Centre c join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                                                  where rc.DepartmentId = d.DepartmentID)) e
                    cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                        where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4) and f.DateOfSaleStart::date = x.Day
                                          and coalesce(f.CentreID, (select CentreId from SubCentre where SubCentreId = f.SubCentreID))
                                              in (select c.CentreId from Centre c join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                                                  where rc.DepartmentId = d.DepartmentID)) a)
                  select * from (
                    select DepartmentID as DepartmentId, Name as DepartmentName, WeekdayID, WeekDay, DisplayIndex, DepartmentDisplayIndex,
                           sum(EQ) as EstimateQuantity, sum(AQ) as ActualQuantity, sum(AQ) - sum(EQ) as QuantityVariance,
                           sum(ET) as EstimateSales, sum(AT) as ActualSales, sum(AT) - sum(ET) as VarianceInSales
                    from figures group by DepartmentID, Name, DepartmentDisplayIndex, WeekdayID, WeekDay, DisplayIndex) v
                  where abs(VarianceInSales) >= @minValue and " + UserSeesSite("@siteId") + @"
                  order by DepartmentDisplayIndex, DepartmentId, DisplayIndex, WeekdayID",
                Factory.PopulateSalesVarianceRosterList, P("siteId", siteId), P("departmentIds", departmentIds), P("dateStart", dateStart),
                P("dateEnd", dateEnd), P("minValue", minValue), P("userId", userId), P("componentId", componentId));
        }

        #endregion

        #region Operating statement

        /// <summary>
        /// The operating statement of the sites listed ("1,2"): for each account line (a
        /// sub-centre, or a centre's own entries; by centre for report type 2, by department for
        /// 3) its figures of the transaction types listed (1 actual, 2 estimate, 3 forecast, 4
        /// the budget, the sites' latest over the dates) in twelve periods from the start (days,
        /// weeks or months for period type 1, 2, 3) and their total (Column13), and beside them
        /// (ColumnN_2) those of the second list of transaction types. Lines with no figures are
        /// left out.
        /// </summary>
        public List<OperatingStatement> ListMonthlyOperatingStatement(int orgId, Guid userId, string siteIds, int reportType, int periodType, string transactionTypes, string transactionTypes2,
            DateTime startDate, DateTime endDate, bool distributionOnCosts)
        {
            // Columns 1 to 12 take each period's rows of the first list (IsFirst) and, as
            // ColumnN_2, those of the second.
            string columns = string.Join(",\n", Enumerable.Range(1, 12).Select(n => string.Format(
                "coalesce(sum(v.Total) filter (where v.Period = {0} and v.IsFirst), 0) as Column{0}, coalesce(sum(v.Total) filter (where v.Period = {0} and not v.IsFirst), 0) as Column{0}_2", n)));
            // periods steps from the start by a day, a week or a month (1, 2, other), numbered
            // through 'with ordinality' and capped at twelve. The last period is cut at endDate,
            // and monthly periods from the 15th run to the 14th. The rows gather all four tables,
            // with forecasts and budget forecasts only at centre or sub-centre level. The budget
            // is each site's latest overlapping the dates. A type in both lists counts only as
            // first. A sub-centre row falls under its sub-centre, or under its centre or
            // department for report types 2 and 3.
            return ReadList<OperatingStatement>(
                @"with periods as (
                    select n as Period, p::date as PStart,
                           least(case @periodType when 1 then p::date when 2 then p::date + 6 else (p + interval '1 month' - interval '1 day')::date end,
                                 @endDate::date) as PEnd
                    from generate_series(@startDate::date, @endDate::date,
                                         case @periodType when 1 then interval '1 day' when 2 then interval '7 days' else interval '1 month' end)
                         with ordinality g(p, n)
                    where n <= 12),
                  sites as (select SiteID from Site where OrganisationID = @orgId and SiteID in " + Ids("@siteIds") + @"),
                  budgets as (select distinct on (b.SiteID) b.BudgetID from Budget b join sites s on s.SiteID = b.SiteID
                              where b.DateStart::date <= @endDate::date and b.DateEnd::date >= @startDate::date order by b.SiteID, b.BudgetID desc),
                  rows as (
                    select 1 as TransactionType, SiteID, CentreID, SubCentreID, DateOfSaleStart::date as Day, UserTotal as Total from Sale
                    union all select 2, SiteID, CentreID, SubCentreID, DateOfEstimateStart::date, UserTotal from Estimate
                    union all select 3, SiteID, CentreID, SubCentreID, DateOfForecastStart::date, UserTotal from Forecast where RosterCentreID is null
                    union all select 4, SiteID, CentreID, SubCentreID, DateOfForecastStart::date, UserTotal from BudgetForecast
                              where BudgetID in (select BudgetID from budgets) and RosterCentreID is null),
                  v as (
                    select r.*, p.Period, sc.SubCentreId as LineSubCentre, coalesce(r.CentreID, sc.CentreId) as LineCentre,
                           r.TransactionType in " + Ids("@types") + @" as IsFirst
                    from rows r join sites s on s.SiteID = r.SiteID join periods p on r.Day between p.PStart and p.PEnd
                    left join SubCentre sc on sc.SubCentreId = r.SubCentreID
                    where r.TransactionType in " + Ids("@types") + @" or r.TransactionType in " + Ids("@types2") + @"),
                  lines as (
                    select d.DisplayIndex as DepartmentOrder, dg.Name as DepartmentType, d.DepartmentGroupID as DepartmentGroupId, d.DepartmentID as DepartmentId,
                           d.Name as Department, case when @reportType = 3 then 0 else rc.DisplayIndex end as DepartmentCentreOrder,
                           case when @reportType = 3 then 0 else rc.RosterCentreId end as DepartmentCentreId,
                           case when @reportType = 3 then null else rc.Name end as DepartmentCentre,
                           case when @reportType = 3 then 0 else ct.CentreTypeID end as CentreTypeOrder, case when @reportType = 3 then null else ct.Name end as CentreType,
                           case when @reportType = 3 then 0 else ct.CentreTypeGroupId end as CentreTypeGroupId,
                           case when @reportType = 3 then 0 else c.DisplayIndex end as CentreOrder, case when @reportType = 3 then 0 else c.CentreId end as CentreId,
                           case when @reportType = 3 then null else c.Name end as Centre,
                           case when @reportType in (2, 3) then 0 else coalesce(sc.DisplayIndex, 0) end as SubCentreOrder,
                           case when @reportType in (2, 3) then 0 else coalesce(v.LineSubCentre, 0) end as SubCentreId,
                           case when @reportType in (2, 3) then null else sc.Name end as SubCentre,
                           case when @reportType = 3 then null when @reportType = 2 or v.LineSubCentre is null then c.AccountCode else sc.AccountCode end as AccountCode,
                           v.Period, v.Total, v.IsFirst
                    from v join Centre c on c.CentreId = v.LineCentre join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                    join Department d on d.DepartmentID = rc.DepartmentId left join DepartmentGroup dg on dg.DepartmentGroupID = d.DepartmentGroupID
                    left join CentreType ct on ct.CentreTypeID = c.CentreTypeId left join SubCentre sc on sc.SubCentreId = v.LineSubCentre)
                  select DepartmentOrder, DepartmentType, DepartmentGroupId, DepartmentId, Department, DepartmentCentreOrder, DepartmentCentreId,
                         DepartmentCentre, CentreTypeOrder, CentreType, CentreTypeGroupId, CentreOrder, CentreId, Centre, SubCentreOrder, SubCentreId, SubCentre,
                         AccountCode, " + columns + @",
                         coalesce(sum(v.Total) filter (where v.IsFirst), 0) as Column13, coalesce(sum(v.Total) filter (where not v.IsFirst), 0) as Column13_2
                  from lines v
                  group by DepartmentOrder, DepartmentType, DepartmentGroupId, DepartmentId, Department, DepartmentCentreOrder, DepartmentCentreId,
                           DepartmentCentre, CentreTypeOrder, CentreType, CentreTypeGroupId, CentreOrder, CentreId, Centre, SubCentreOrder, SubCentreId, SubCentre, AccountCode
                  order by DepartmentOrder, DepartmentId, DepartmentCentreOrder, DepartmentCentreId, CentreOrder, CentreId, SubCentreOrder, SubCentreId",
                Factory.FillOperatingStatementList, P("orgId", orgId), P("siteIds", siteIds ?? ""), P("reportType", reportType), P("periodType", periodType),
                P("types", transactionTypes ?? ""), P("types2", transactionTypes2 ?? ""), P("startDate", startDate), P("endDate", endDate));
        }

        #endregion
    }
}
