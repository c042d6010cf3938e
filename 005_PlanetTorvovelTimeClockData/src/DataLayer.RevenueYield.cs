using System;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Revenue yield: demand levels, seasons and demand curves, site events, yield levels and rate
    /// codes, yield profiles and allocations, room rates, competitors and accommodation
    /// availability.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>
        /// The TotalTypeId of a site demand level that follows the system's recommendation, as
        /// DataContractMethods.MakeSeasonRecommendationOneDay sets it.
        /// </summary>
        const int SystemTotalTypeId = 10;

        #region Accommodation availability

        /// <summary>
        /// The rooms a site has on a date: for each current accommodation code, the availability
        /// of its latest entry on or before the date, summed. {0} and {1} name the site and date.
        /// </summary>
        const string SiteAvailabilitySql =
            @"(select coalesce(sum(cur.Availability), 0)::int
               from (select distinct on (av.AccommodationCodeID) av.Availability
                     from AccommodationAvailability av
                     join AccommodationCode avc on avc.AccommodationCodeID = av.AccommodationCodeID
                     where av.SiteID = {0} and av.Date <= {1} and not coalesce(avc.IsLegacy, false)
                     order by av.AccommodationCodeID, av.Date desc) cur)";

        public List<AccommodationType> ListAccommodationType(int? accommodationTypeId, bool? includeLegacy)
        {
            return ReadList<AccommodationType>(
                @"select t.*, not exists (select 1 from AccommodationCode c where c.AccommodationTypeId = t.AccommodationTypeID) as CanDelete
                  from AccommodationType t
                  where (@accommodationTypeId is null or t.AccommodationTypeID = @accommodationTypeId)
                    and (@includeLegacy is null or @includeLegacy or not coalesce(t.IsLegacy, false))
                  order by t.DisplayIndex, t.Name",
                Factory.FillAccommodationTypeList, P("accommodationTypeId", accommodationTypeId), P("includeLegacy", includeLegacy));
        }

        /// <summary>
        /// The accommodation codes; a site takes those whose sub-centre lies in a department
        /// linked to the site.
        /// </summary>
        public List<AccommodationCode> ListAccommodationCode(int? accommodationCodeId, int? siteId, bool? includeLegacy)
        {
            return ReadList<AccommodationCode>(
                @"select c.* from AccommodationCode c
                  where (@accommodationCodeId is null or c.AccommodationCodeID = @accommodationCodeId)
                    and (@includeLegacy is null or @includeLegacy or not coalesce(c.IsLegacy, false))
                    and (@siteId is null or exists (select 1 from SubCentre sc
                                                    join Centre ce on ce.CentreId = sc.CentreId
                                                    join RosterCentre rc on rc.RosterCentreId = ce.RosterCentreId
                                                    join SiteDepartment sd on sd.DepartmentId = rc.DepartmentId
                                                    where sc.SubCentreId = c.SubCentreId and sd.SiteId = @siteId))
                  order by c.Code",
                Factory.FillAccommodationCodeList, P("accommodationCodeId", accommodationCodeId), P("siteId", siteId), P("includeLegacy", includeLegacy));
        }

        /// <summary>
        /// The site's availability entries with their code, sub-centre and the site's total on
        /// that date; with priorDate, only the entry of each code in force on that date.
        /// </summary>
        public List<AccommodationAvailability> ListAccommodationAvailability(int siteId, int? accommodationCodeId, bool? isLegacy, DateTime? priorDate)
        {
            return ReadList<AccommodationAvailability>(
                @"select a.AccommodationAvailabilityID, a.SiteID, a.AccommodationCodeID, a.Date, a.Availability, c.Code, sc.Name, sc.AccountCode,
                         " + string.Format(SiteAvailabilitySql, "@siteId", "a.Date") + @" as TotalAvailability,
                         a.DateCreated, a.CreatedBy, a.DateUpdated, a.UpdatedBy
                  from AccommodationAvailability a
                  join AccommodationCode c on c.AccommodationCodeID = a.AccommodationCodeID
                  left join SubCentre sc on sc.SubCentreId = c.SubCentreId
                  where a.SiteID = @siteId
                    and (@accommodationCodeId is null or a.AccommodationCodeID = @accommodationCodeId)
                    and (@isLegacy is null or coalesce(c.IsLegacy, false) = @isLegacy)
                    and (@priorDate is null or a.AccommodationAvailabilityID in
                         (select distinct on (p.AccommodationCodeID) p.AccommodationAvailabilityID from AccommodationAvailability p
                          where p.SiteID = @siteId and p.Date <= @priorDate order by p.AccommodationCodeID, p.Date desc))
                  order by c.Code, a.Date",
                Factory.FillAccommodationAvailabilityList,
                P("siteId", siteId), P("accommodationCodeId", accommodationCodeId), P("isLegacy", isLegacy), P("priorDate", priorDate));
        }

        /// <summary>
        /// Sets a code's availability from StartDate. With an EndDate, the entries inside the
        /// period give way and the availability in force before it resumes the day after, unless
        /// an entry already starts then.
        /// </summary>
        public void SaveAccommodationAvailability(AccommodationEntry entry)
        {
            Execute(
                @"insert into AccommodationAvailability (SiteID, AccommodationCodeID, Date, Availability, DateCreated, CreatedBy)
                  select SiteID, AccommodationCodeID, @endDate + interval '1 day', Availability, localtimestamp, @currentUser
                  from AccommodationAvailability
                  where @endDate is not null and SiteID = @siteId and AccommodationCodeID = @accommodationCodeId and Date <= @endDate
                    and not exists (select 1 from AccommodationAvailability where SiteID = @siteId and AccommodationCodeID = @accommodationCodeId
                                    and Date = @endDate + interval '1 day')
                  order by Date desc limit 1;
                  delete from AccommodationAvailability
                  where SiteID = @siteId and AccommodationCodeID = @accommodationCodeId and Date >= @startDate and Date <= coalesce(@endDate, @startDate);
                  insert into AccommodationAvailability (SiteID, AccommodationCodeID, Date, Availability, DateCreated, CreatedBy)
                  values (@siteId, @accommodationCodeId, @startDate, @availability, localtimestamp, @currentUser)",
                P("siteId", entry.SiteId), P("accommodationCodeId", entry.AccommodationCodeId), P("startDate", entry.StartDate),
                P("endDate", entry.EndDate), P("availability", entry.Availability), P("currentUser", entry.CurrentUser));
        }

        /// <summary>The rooms the site has on the date (see SiteAvailabilitySql).</summary>
        public SiteAvailability GetSiteAvailability(int siteId, DateTime date)
        {
            return Read("select @siteId as SiteId, @date as Date, " + string.Format(SiteAvailabilitySql, "@siteId", "@date") + " as Availability",
                Factory.PopulateSiteAvailability, P("siteId", siteId), P("date", date));
        }

        /// <summary>The same figure as GetSiteAvailability, for the rate maintenance screens.</summary>
        public SiteAvailability SelectSiteAvailability(int siteId, DateTime date)
        {
            return GetSiteAvailability(siteId, date);
        }

        #endregion

        #region Property codes and competitors

        /// <summary>The site's PMS property code in force on the date.</summary>
        public string GetSitePropCode(int? organisationId, int siteId, DateTime currentDate)
        {
            return (string)Scalar(
                @"select p.PropCode from SitePMS p join Site s on s.SiteID = p.SiteId
                  where p.SiteId = @siteId and (@organisationId is null or s.OrganisationID = @organisationId)
                    and (p.StartDate is null or p.StartDate <= @currentDate) and (p.EndDate is null or p.EndDate >= @currentDate)
                  order by p.StartDate desc nulls last, p.SitePMSId desc limit 1",
                P("organisationId", organisationId), P("siteId", siteId), P("currentDate", currentDate));
        }

        /// <summary>The site that the PMS property code belongs to, its latest link first.</summary>
        public int? GetSiteIdByPropCode(string propCode)
        {
            return Scalar("select SiteId from SitePMS where PropCode = @propCode order by StartDate desc nulls last, SitePMSId desc limit 1",
                P("propCode", propCode)).ToNInt();
        }

        public string GetSiteCompetitionPropname(int siteId)
        {
            return (string)Scalar("select CompetitionPropName from Site where SiteID = @siteId", P("siteId", siteId));
        }

        public void SaveSiteCompetitionPropname(int siteId, string compPropName, string currentUser)
        {
            Execute("update Site set CompetitionPropName = @compPropName, DateUpdated = localtimestamp, UpdatedBy = @currentUser where SiteID = @siteId",
                P("siteId", siteId), P("compPropName", compPropName), P("currentUser", currentUser));
        }

        /// <summary>The first date of competitor rates of the sites known by this competition name.</summary>
        public DateTime GetSiteMinCompetitorRateDate(string propName)
        {
            return Scalar("select min(r.Date) from SiteCompetitorAverageRate r join Site s on s.SiteID = r.SiteId where s.CompetitionPropName = @propName",
                P("propName", propName)).ToDateTime();
        }

        /// <summary>The last date of competitor rates of the sites known by this competition name.</summary>
        public DateTime GetSiteMaxCompetitorRateDate(string propName)
        {
            return Scalar("select max(r.Date) from SiteCompetitorAverageRate r join Site s on s.SiteID = r.SiteId where s.CompetitionPropName = @propName",
                P("propName", propName)).ToDateTime();
        }

        /// <summary>
        /// The organisation's sites that have a PMS property code in the period, with their
        /// competition name, SMS account (activated when an SMS rule of the site is) and mail
        /// settings.
        /// </summary>
        public List<SiteBuch> ListSiteBuch(int organisationId, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<SiteBuch>(
                @"select s.SiteID as SiteId, p.PropCode, s.Name, s.CompetitionPropName, s.SMSUsername, s.SMSPassword,
                         exists (select 1 from SMSRule r where r.SiteID = s.SiteID and r.Activated) as SMSActivated,
                         ms.MailServer, ms.MailPort, ms.MailUsername, ms.MailPassword, ms.MailSender, ms.MailSSLRequired
                  from Site s
                  join lateral (select PropCode from SitePMS where SiteId = s.SiteID and (StartDate is null or StartDate <= @dateEnd)
                                and (EndDate is null or EndDate >= @dateStart) order by StartDate desc nulls last limit 1) p on true
                  left join MailSettings ms on ms.SiteID = s.SiteID
                  where s.OrganisationID = @organisationId and not coalesce(s.IsLegacy, false)
                  order by s.DisplayIndex, s.Name",
                Factory.PopulateSiteBuchList, P("organisationId", organisationId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        public List<CompetitiveSet> ListCompetitiveSets()
        {
            return ReadList<CompetitiveSet>("select * from CompetitiveSet order by Name", Factory.FillCompetitiveSetList);
        }

        public List<SiteCompetitorAverageRate> ListSiteCompetitorAverageRate(int siteID, int? sourceId, string currencyCode, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<SiteCompetitorAverageRate>(
                @"select * from SiteCompetitorAverageRate
                  where SiteId = @siteId and (@sourceId is null or SourceId = @sourceId) and (@currencyCode is null or CurrencyCode = @currencyCode)
                    and Date between @dateStart and @dateEnd
                  order by Date, SourceName",
                Factory.PopulateSiteCompetitorAverageRateList,
                P("siteId", siteID), P("sourceId", sourceId), P("currencyCode", currencyCode), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>The site's statistics against the competitive set, from one month to another.</summary>
        public List<SiteCompetitorStatistics> ListSiteCompetitorStatistics(int siteId, int compSetId, int startMonth, int startYear, int endMonth, int endYear)
        {
            return ReadList<SiteCompetitorStatistics>(
                @"select * from SiteCompetitorStatistics
                  where SiteId = @siteId and CompetitiveSetId = @compSetId
                    and Year * 100 + Month between @startYear * 100 + @startMonth and @endYear * 100 + @endMonth
                  order by Year, Month",
                Factory.FillSiteCompetitorStatisticsList, P("siteId", siteId), P("compSetId", compSetId),
                P("startMonth", startMonth), P("startYear", startYear), P("endMonth", endMonth), P("endYear", endYear));
        }

        /// <summary>Stores the site's statistics for a competitive set and month, replacing earlier ones.</summary>
        public void SaveSiteCompetitorStatistics(int siteId, int competitiveSetId, int year, int month, decimal? occupancy, decimal? occupancyCompetitiveSet, string occupancyRank, decimal? adr, decimal? adrCompetitiveSet, string adrRank, string revParRank, string revParGrowthRank, string currentUser)
        {
            Execute(
                @"insert into SiteCompetitorStatistics (SiteId, CompetitiveSetId, Year, Month, Occupancy, OccupancyCompetitiveSet, OccupancyRank, Adr,
                                                       AdrCompetitiveSet, AdrRank, RevParRank, RevParGrowthRank, DateCreated, CreatedBy)
                  values (@siteId, @competitiveSetId, @year, @month, @occupancy, @occupancyCompetitiveSet, @occupancyRank, @adr,
                          @adrCompetitiveSet, @adrRank, @revParRank, @revParGrowthRank, localtimestamp, @currentUser)
                  on conflict (SiteId, CompetitiveSetId, Year, Month) do update set
                      Occupancy = excluded.Occupancy, OccupancyCompetitiveSet = excluded.OccupancyCompetitiveSet, OccupancyRank = excluded.OccupancyRank,
                      Adr = excluded.Adr, AdrCompetitiveSet = excluded.AdrCompetitiveSet, AdrRank = excluded.AdrRank, RevParRank = excluded.RevParRank,
                      RevParGrowthRank = excluded.RevParGrowthRank, DateUpdated = localtimestamp, UpdatedBy = excluded.CreatedBy",
                P("siteId", siteId), P("competitiveSetId", competitiveSetId), P("year", year), P("month", month), P("occupancy", occupancy),
                P("occupancyCompetitiveSet", occupancyCompetitiveSet), P("occupancyRank", occupancyRank), P("adr", adr),
                P("adrCompetitiveSet", adrCompetitiveSet), P("adrRank", adrRank), P("revParRank", revParRank),
                P("revParGrowthRank", revParGrowthRank), P("currentUser", currentUser));
        }

        /// <summary>
        /// One row for each competitor KPI of the site, for the month before dateStart: the
        /// site's rooms occupancy, rate and RevPAR actual (sales), forecast, budget (the site's
        /// budget covering the month) and actual a year earlier. Rooms are the sub-centres that
        /// carry an accommodation code; the rooms available are the site's availability summed
        /// over the month's days.
        /// </summary>
        public List<CompetitorSummary> ListCompetitorSummary(int organisationId, int siteId, DateTime dateStart)
        {
            return ReadList<CompetitorSummary>(
                @"with period as (select date_trunc('month', @dateStart - interval '1 day') as DateStart,
                                         date_trunc('month', @dateStart - interval '1 day') + interval '1 month - 1 day' as DateEnd),
                  rooms as (select SubCentreId from AccommodationCode),
                  budget as (select b.BudgetID from Budget b, period where b.SiteID = @siteId and b.DateStart <= period.DateEnd
                             and b.DateEnd >= period.DateStart order by b.BudgetID desc limit 1),
                  figures as (
                      select sale.Sold, sale.Revenue, fc.Sold as ForecastSold, fc.Revenue as ForecastRevenue, bud.Sold as BudgetSold,
                             bud.Revenue as BudgetRevenue, last.Sold as SoldLast, last.Revenue as RevenueLast, av.Available, avLast.Available as AvailableLast
                      from period
                      cross join lateral (select sum(Quantity) as Sold, sum(Total) as Revenue from Sale where SiteID = @siteId
                                          and SubCentreID in (select SubCentreId from rooms)
                                          and DateOfSaleStart between period.DateStart and period.DateEnd) sale
                      cross join lateral (select sum(Quantity) as Sold, sum(Total) as Revenue from Forecast where SiteID = @siteId
                                          and SubCentreID in (select SubCentreId from rooms)
                                          and DateOfForecastStart between period.DateStart and period.DateEnd) fc
                      cross join lateral (select sum(Quantity) as Sold, sum(Total) as Revenue from BudgetForecast where SiteID = @siteId
                                          and SubCentreID in (select SubCentreId from rooms) and BudgetID in (select BudgetID from budget)
                                          and DateOfForecastStart between period.DateStart and period.DateEnd) bud
                      cross join lateral (select sum(Quantity) as Sold, sum(Total) as Revenue from Sale where SiteID = @siteId
                                          and SubCentreID in (select SubCentreId from rooms)
                                          and DateOfSaleStart between period.DateStart - interval '1 year' and period.DateEnd - interval '1 year') last
                      cross join lateral (select sum(" + string.Format(SiteAvailabilitySql, "@siteId", "d") + @") as Available
                                          from generate_series(period.DateStart, period.DateEnd, interval '1 day') d) av
                      cross join lateral (select sum(" + string.Format(SiteAvailabilitySql, "@siteId", "d") + @") as Available
                                          from generate_series(period.DateStart - interval '1 year', period.DateEnd - interval '1 year', interval '1 day') d) avLast)
                  select s.SiteID as SiteId, k.Name, period.DateStart as Date, period.DateEnd as PeriodEnd, k.KPITypeID as KpiTypeId,
                         100 * f.Sold / nullif(f.Available, 0) as OccupancyActual, f.Revenue / nullif(f.Sold, 0) as RateActual,
                         f.Revenue / nullif(f.Available, 0) as RevPARActual,
                         100 * f.ForecastSold / nullif(f.Available, 0) as OccupancyForecast, f.ForecastRevenue / nullif(f.ForecastSold, 0) as RateForecast,
                         f.ForecastRevenue / nullif(f.Available, 0) as RevPARForecast,
                         100 * f.BudgetSold / nullif(f.Available, 0) as OccupancyBudget, f.BudgetRevenue / nullif(f.BudgetSold, 0) as RateBudget,
                         f.BudgetRevenue / nullif(f.Available, 0) as RevPARBudget,
                         100 * f.SoldLast / nullif(f.AvailableLast, 0) as OccupancyActualLast, f.RevenueLast / nullif(f.SoldLast, 0) as RateActualLast,
                         f.RevenueLast / nullif(f.AvailableLast, 0) as RevPARActualLast
                  from Site s
                  join CentreKPI k on k.SiteID = s.SiteID and k.KPIDataTypeID = @competitorDataType
                  cross join period cross join figures f
                  where s.SiteID = @siteId and s.OrganisationID = @organisationId
                  order by k.KPITypeID, k.Name",
                Factory.PopulateCompetitorSummaryList, P("organisationId", organisationId), P("siteId", siteId), P("dateStart", dateStart),
                P("competitorDataType", (int)KPIDataType.Values.Competitor));
        }

        #endregion

        #region Demand levels and curves

        public List<DemandLevel> ListDemandLevel()
        {
            return ReadList<DemandLevel>("select * from DemandLevel order by DemandLevelId", Factory.FillDemandLevelList);
        }

        /// <summary>The demand level the site has on the date, or null when it has none.</summary>
        public DemandLevel GetSiteDemandLevel(int siteId, DateTime endDate)
        {
            return Read(
                @"select d.* from SiteDemandLevel s join DemandLevel d on d.DemandLevelId = s.DemandLevelId
                  where s.SiteId = @siteId and s.Date = @endDate order by s.SiteDemandLevelId desc limit 1",
                Factory.DemandLevel, P("siteId", siteId), P("endDate", endDate));
        }

        /// <summary>The site demand levels with the names of their level and the system's recommendation.</summary>
        const string SiteDemandLevelQuery =
            @"select s.*, d.DisplayName as DemandLevelName, sd.DisplayName as SystemDemandLevelName
              from SiteDemandLevel s
              left join DemandLevel d on d.DemandLevelId = s.DemandLevelId
              left join DemandLevel sd on sd.DemandLevelId = s.SystemDemandLevelId ";

        public List<SiteDemandLevel> ListSiteDemandLevel(int? siteId, DateTime date)
        {
            return ReadList<SiteDemandLevel>(SiteDemandLevelQuery + "where (@siteId is null or s.SiteId = @siteId) and s.Date = @date order by s.SiteId",
                Factory.FillSiteDemandLevelList, P("siteId", siteId), P("date", date));
        }

        public List<SiteDemandLevel> ListSiteDemandLevelInPeriod(int siteID, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<SiteDemandLevel>(SiteDemandLevelQuery + "where s.SiteId = @siteId and s.Date between @dateStart and @dateEnd order by s.Date",
                Factory.FillSiteDemandLevelList, P("siteId", siteID), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        public void InsertSiteDemandLevelHistory(int siteDemandLevelId, string description, int? oldDemandLevelId, int? newDemandLevelId, string updateStatus, int? recommendedDemandLevelId, string createdBy)
        {
            Execute(
                @"insert into SiteDemandLevelHistory (SiteDemandLevelId, Description, OldDemandLevelId, NewDemandLevelId, UpdateStatus,
                                                     RecommendedDemandLevelId, DateCreated, CreatedBy)
                  values (@siteDemandLevelId, @description, @oldDemandLevelId, @newDemandLevelId, @updateStatus, @recommendedDemandLevelId,
                          localtimestamp, @createdBy)",
                P("siteDemandLevelId", siteDemandLevelId), P("description", description), P("oldDemandLevelId", oldDemandLevelId),
                P("newDemandLevelId", newDemandLevelId), P("updateStatus", updateStatus), P("recommendedDemandLevelId", recommendedDemandLevelId),
                P("createdBy", createdBy));
        }

        /// <summary>
        /// The changes of the site's demand levels in the period, newest first; with dateFrom,
        /// only those made since then.
        /// </summary>
        public List<SiteDemandLevelHistory> ListSiteDemandLevelHistory(int siteId, DateTime dateStart, DateTime dateEnd, DateTime? dateFrom)
        {
            return ReadList<SiteDemandLevelHistory>(
                @"select h.*, s.SiteId, s.Date, o.DisplayName as OldDemandLevelName, n.DisplayName as NewDemandLevelName,
                         r.DisplayName as RecommendedDemandLevelName
                  from SiteDemandLevelHistory h
                  join SiteDemandLevel s on s.SiteDemandLevelId = h.SiteDemandLevelId
                  left join DemandLevel o on o.DemandLevelId = h.OldDemandLevelId
                  left join DemandLevel n on n.DemandLevelId = h.NewDemandLevelId
                  left join DemandLevel r on r.DemandLevelId = h.RecommendedDemandLevelId
                  where s.SiteId = @siteId and s.Date between @dateStart and @dateEnd and (@dateFrom is null or h.DateCreated >= @dateFrom)
                  order by s.Date, h.DateCreated desc, h.SiteDemandLevelHistoryId desc",
                Factory.PopulateSiteDemandLevelHistoryList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("dateFrom", dateFrom));
        }

        /// <summary>
        /// Turns the site's demand levels in the period (those of the listed demand levels, or
        /// all) back to the system's recommendation (toAutomated) or over to the user, writing a
        /// history row with the reason for each level that changes hands.
        /// </summary>
        public void RevertSiteDemandLevel(int siteId, DateTime dateStart, DateTime dateEnd, string demandLevelIds, bool toAutomated, string reason, string currentUser)
        {
            Execute(
                @"with target as (
                      select * from SiteDemandLevel
                      where SiteId = @siteId and Date between @dateStart and @dateEnd
                        and (coalesce(@demandLevelIds, '') = '' or DemandLevelId::text = any (string_to_array(replace(@demandLevelIds, ' ', ''), ',')))
                        and (TotalTypeId is not distinct from @systemTotalType) <> @toAutomated),
                  history as (
                      insert into SiteDemandLevelHistory (SiteDemandLevelId, Description, OldDemandLevelId, NewDemandLevelId, UpdateStatus,
                                                          RecommendedDemandLevelId, DateCreated, CreatedBy)
                      select SiteDemandLevelId, @reason, DemandLevelId,
                             case when @toAutomated then coalesce(SystemDemandLevelId, DemandLevelId) else DemandLevelId end,
                             case when @toAutomated then 'Automated' else 'Manual' end, SystemDemandLevelId, localtimestamp, @currentUser
                      from target)
                  update SiteDemandLevel s
                  set DemandLevelId = case when @toAutomated then coalesce(t.SystemDemandLevelId, t.DemandLevelId) else t.DemandLevelId end,
                      TotalTypeId = case when @toAutomated then @systemTotalType end,
                      UserDateUpdated = case when @toAutomated then null else localtimestamp end,
                      DateUpdated = localtimestamp, UpdatedBy = @currentUser
                  from target t where s.SiteDemandLevelId = t.SiteDemandLevelId",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("demandLevelIds", demandLevelIds),
                P("toAutomated", toAutomated), P("reason", reason), P("currentUser", currentUser), P("systemTotalType", SystemTotalTypeId));
        }

        /// <summary>
        /// The site's demand curves. DemandPercent is the demand that arrives on a day out;
        /// DemandPercentage what is held before it, the demand of the days further out summed.
        /// </summary>
        public List<SiteDemandCurve> ListSiteDemandCurve(int? siteID, int? demandLevelId)
        {
            return ReadList<SiteDemandCurve>(
                @"select c.*, coalesce(sum(c.DemandPercent) over (partition by c.SiteId, c.DemandLevelId order by c.DaysOut desc
                                                              rows between unbounded preceding and 1 preceding), 0) as DemandPercentage
                  from SiteDemandCurve c
                  where (@siteId is null or c.SiteId = @siteId) and (@demandLevelId is null or c.DemandLevelId = @demandLevelId)
                  order by c.SiteId, c.DemandLevelId, c.DaysOut",
                Factory.FillSiteDemandCurveList, P("siteId", siteID), P("demandLevelId", demandLevelId));
        }

        public List<SiteDemandCurveOptions> ListSiteDemandCurveOptions(int? siteId, int? demandLevelId)
        {
            return ReadList<SiteDemandCurveOptions>(
                @"select * from SiteDemandCurveOptions
                  where (@siteId is null or SiteId = @siteId) and (@demandLevelId is null or DemandLevelId = @demandLevelId)
                  order by SiteId, DemandLevelId",
                Factory.FillSiteDemandCurveOptionsList, P("siteId", siteId), P("demandLevelId", demandLevelId));
        }

        /// <summary>The same weekday four, three, two and one weeks before day d.</summary>
        const string FourWeeksBefore =
            "h.Date in (d - interval '28 days', d - interval '21 days', d - interval '14 days', d - interval '7 days')";

        /// <summary>
        /// One row a day of the period: the rooms sold a day and their rate over the 7 and the 3
        /// days up to it (historical pickup), its demand level, day-marker rate, whether a yield
        /// event falls on it or on the same weekday a year earlier, and the RevPAR of the same
        /// weekday over the four weeks before.
        /// </summary>
        public List<SiteDemand> ListSiteDemand(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<SiteDemand>(
                @"select d as DateEntry, h7.Demand as AverageDailyDemand7, h7.Rate as AverageRate7, h3.Demand as AverageDailyDemand3, h3.Rate as AverageRate3,
                         l.SiteDemandLevelId, m.Rate as DayMarkerRate, l.DateCreated, l.DateUpdated,
                         exists (select 1 from SiteEvent e where e.SiteId = @siteId and e.IsYieldEvent
                                 and d between e.DateStart and coalesce(e.DateEnd, e.DateStart)) as IsYieldEvent,
                         exists (select 1 from SiteEvent e where e.SiteId = @siteId and e.IsYieldEvent
                                 and d - interval '1 year' + ((extract(dow from d) - extract(dow from d - interval '1 year') + 7)::int % 7) * interval '1 day'
                                     between e.DateStart and coalesce(e.DateEnd, e.DateStart)) as IsYieldEventLastYear,
                         (select avg(h.RevPAR) from HistoricalPickup h where h.SiteId = @siteId and " + FourWeeksBefore + @") as AverageRevPAR4Weeks,
                         l.SystemDemandLevelId, l.TotalTypeId, l.UserDateUpdated
                  from generate_series(@dateStart, @dateEnd, interval '1 day') d
                  left join lateral (select * from SiteDemandLevel where SiteId = @siteId and Date = d order by SiteDemandLevelId desc limit 1) l on true
                  left join lateral (select Rate from PmsDayMarker where SiteId = @siteId and Date = d order by PmsDayMarkerId desc limit 1) m on true
                  left join lateral (select avg(Quantity) as Demand, sum(AccomRevenue) / nullif(sum(Quantity), 0) as Rate from HistoricalPickup
                                     where SiteId = @siteId and Date > d - interval '7 days' and Date <= d) h7 on true
                  left join lateral (select avg(Quantity) as Demand, sum(AccomRevenue) / nullif(sum(Quantity), 0) as Rate from HistoricalPickup
                                     where SiteId = @siteId and Date > d - interval '3 days' and Date <= d) h3 on true
                  order by d",
                Factory.FillSiteDemandList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        #endregion

        #region Seasons

        public List<SiteSeason> ListSiteSeason(int? siteId, int? demandLevelId)
        {
            return ReadList<SiteSeason>(
                @"select s.*, d.DisplayName as DemandLevel from SiteSeason s left join DemandLevel d on d.DemandLevelId = s.DemandLevelId
                  where (@siteId is null or s.SiteId = @siteId) and (@demandLevelId is null or s.DemandLevelId = @demandLevelId)
                  order by s.SiteId, s.DisplayIndex, s.SiteSeasonId",
                Factory.FillSiteSeasonList, P("siteId", siteId), P("demandLevelId", demandLevelId));
        }

        /// <summary>
        /// Gives every site a season for each demand level it lacks one for, with the values
        /// given and named after the level, and every season a yield profile demand level for
        /// each yield profile it lacks one for.
        /// </summary>
        public void ImportDefaultDataForSiteSeason(bool? isLegacy, decimal? recommendedSeasonLevel, decimal? totalLowYield, string currentUser)
        {
            Execute(
                @"insert into SiteSeason (SiteId, DemandLevelId, DisplayIndex, DisplayName, RecommendedSeasonLevel, TotalLowYield, IsDefault, IsLegacy,
                                         DateCreated, CreatedBy)
                  select s.SiteID, d.DemandLevelId, dense_rank() over (order by d.DemandLevelId), d.DisplayName, @recommendedSeasonLevel, @totalLowYield,
                         false, coalesce(@isLegacy, false), localtimestamp, @currentUser
                  from Site s cross join DemandLevel d
                  where not exists (select 1 from SiteSeason x where x.SiteId = s.SiteID and x.DemandLevelId = d.DemandLevelId);
                  insert into YieldProfileDemandLevel (SiteId, YieldProfileId, DemandLevelId, DateCreated, CreatedBy)
                  select distinct s.SiteId, p.YieldProfileId, s.DemandLevelId, localtimestamp, @currentUser
                  from SiteSeason s cross join YieldProfile p
                  where not exists (select 1 from YieldProfileDemandLevel y
                                    where y.SiteId = s.SiteId and y.YieldProfileId = p.YieldProfileId and y.DemandLevelId = s.DemandLevelId)",
                P("isLegacy", isLegacy), P("recommendedSeasonLevel", recommendedSeasonLevel), P("totalLowYield", totalLowYield),
                P("currentUser", currentUser));
        }

        /// <summary>
        /// For each day of the period: the achieved rate (historical pickup) of the site's earlier
        /// days in the day's season, overall and on the same weekday, and the RevPAR and rooms
        /// sold of the same weekday over the four weeks before. A day without a demand level of
        /// its own takes the site's default season.
        /// </summary>
        public List<AverageSeasonRate> ListAverageSeasonRate(int siteID, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<AverageSeasonRate>(
                @"select @siteId as SiteId, d as Date,
                         (select sum(h.AccomRevenue) / nullif(sum(h.Quantity), 0) from HistoricalPickup h
                          where h.SiteId = @siteId and h.DemandLevelId = l.DemandLevelId and h.Date < d) as AvgSeasonRate,
                         (select sum(h.AccomRevenue) / nullif(sum(h.Quantity), 0) from HistoricalPickup h
                          where h.SiteId = @siteId and h.DemandLevelId = l.DemandLevelId and h.Date < d
                            and extract(dow from h.Date) = extract(dow from d)) as AvgSeasonRateAS,
                         (select avg(h.RevPAR) from HistoricalPickup h where h.SiteId = @siteId and " + FourWeeksBefore + @") as AverageRevPAR4Weeks,
                         (select avg(h.Quantity) from HistoricalPickup h where h.SiteId = @siteId and " + FourWeeksBefore + @") as AverageRoomSold4Weeks
                  from generate_series(@dateStart, @dateEnd, interval '1 day') d
                  left join lateral (select coalesce((select DemandLevelId from SiteDemandLevel where SiteId = @siteId and Date = d
                                                      order by SiteDemandLevelId desc limit 1),
                                                     (select DemandLevelId from SiteSeason where SiteId = @siteId and IsDefault
                                                      order by SiteSeasonId limit 1)) as DemandLevelId) l on true
                  order by d",
                Factory.PopulateAverageSeasonRateList, P("siteId", siteID), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        #endregion

        #region Site events

        /// <summary>The site events with the day they fall on (their first day).</summary>
        const string SiteEventQuery = "select e.*, e.DateStart as EventDate from SiteEvent e ";

        /// <summary>The site's events that touch the week ending on that day.</summary>
        public List<SiteEvent> ListSiteEvent(int siteId, DateTime dateWeekEnding)
        {
            return ListSiteEventInRange(siteId, dateWeekEnding.AddDays(-6), dateWeekEnding);
        }

        /// <summary>The site's events that touch the period.</summary>
        public List<SiteEvent> ListSiteEventInRange(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<SiteEvent>(
                SiteEventQuery + @"where e.SiteId = @siteId and e.DateStart <= @dateEnd and coalesce(e.DateEnd, e.DateStart) >= @dateStart
                                   order by e.DateStart, e.SiteEventId",
                Factory.FillSiteEventList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>The site's events once each by description (case and spaces aside), the latest of each.</summary>
        public List<SiteEvent> ListDistinctSiteEvent(int siteId)
        {
            return ReadList<SiteEvent>(
                @"select * from (select distinct on (lower(trim(e.Description))) e.*, e.DateStart as EventDate from SiteEvent e
                                 where e.SiteId = @siteId and coalesce(trim(e.Description), '') <> ''
                                 order by lower(trim(e.Description)), e.DateStart desc, e.SiteEventId desc) e
                  order by lower(trim(e.Description))",
                Factory.FillSiteEventList, P("siteId", siteId));
        }

        /// <summary>Saves the event and marks whether it is a yield event.</summary>
        public void SaveSiteEvent(SiteEvent item)
        {
            SaveRecord(item, item.NullableRecordId.HasValue ? item.UpdatedBy : item.CreatedBy);
            MarkYieldEvents(item.RecordId);
        }

        public void DeleteSiteEvent(SiteEvent item)
        {
            Execute("delete from SiteEvent where SiteEventId = @siteEventId", P("siteEventId", item.RecordId));
        }

        public List<YieldEvent> ListYieldEvent(int? siteId)
        {
            return ReadList<YieldEvent>("select * from YieldEvent where (@siteId is null or SiteId = @siteId) order by Name",
                Factory.FillYieldEventList, P("siteId", siteId));
        }

        /// <summary>
        /// Marks a site event as a yield event when its description contains the name of one of
        /// its site's yield events (trimmed, case aside), as SiteMethods.CheckIsYieldEvent tells
        /// them: the one event given, or all.
        /// </summary>
        static void MarkYieldEvents(long? siteEventId)
        {
            Execute(
                @"update SiteEvent e set IsYieldEvent = exists (
                      select 1 from YieldEvent y
                      where y.SiteId = e.SiteId and coalesce(trim(y.Name), '') <> '' and coalesce(trim(e.Description), '') <> ''
                        and position(lower(trim(y.Name)) in lower(trim(e.Description))) > 0)
                  where @siteEventId is null or e.SiteEventId = @siteEventId",
                P("siteEventId", siteEventId));
        }

        public void UpdateYieldEventFlag()
        {
            MarkYieldEvents(null);
        }

        #endregion

        #region Yield levels, rate groups and rate codes

        public List<SiteYieldLevel> ListSiteYieldLevel(int? siteId, bool loadLegacy)
        {
            return ReadList<SiteYieldLevel>(
                @"select * from SiteYieldLevel where (@siteId is null or SiteId = @siteId) and (@loadLegacy or not coalesce(IsLegacy, false))
                  order by SiteId, Priority, Code",
                Factory.FillSiteYieldLevelList, P("siteId", siteId), P("loadLegacy", loadLegacy));
        }

        /// <summary>The rate groups of the site's yield levels (siteYieldLevelId: of one yield level).</summary>
        public List<RateGroup> ListRateGroup(int? siteId, int? siteYieldLevelId, bool loadLegacy)
        {
            return ReadList<RateGroup>(
                @"select g.*, l.Code as YieldLevelCode from RateGroup g join SiteYieldLevel l on l.SiteYieldLevelId = g.SiteYieldLevelId
                  where (@siteId is null or l.SiteId = @siteId) and (@siteYieldLevelId is null or g.SiteYieldLevelId = @siteYieldLevelId)
                    and (@loadLegacy or not coalesce(g.IsLegacy, false))
                  order by l.Priority, l.Code, g.Code",
                Factory.FillRateGroupList, P("siteId", siteId), P("siteYieldLevelId", siteYieldLevelId), P("loadLegacy", loadLegacy));
        }

        /// <summary>The rate codes with their group and yield level codes.</summary>
        const string RateCodeQuery =
            @"select c.*, g.Code as RateGroupCode, l.Code as YieldLevelCode
              from RateCode c
              join RateGroup g on g.RateGroupId = c.RateGroupId
              join SiteYieldLevel l on l.SiteYieldLevelId = g.SiteYieldLevelId ";

        /// <summary>The rate codes of the site (rateGroupId: of one rate group; rateCodeId: one rate code).</summary>
        public List<RateCode> ListRateCode(int? siteId, int? rateGroupId, int? rateCodeId, bool loadLegacy)
        {
            return ReadList<RateCode>(
                RateCodeQuery + @"where (@siteId is null or l.SiteId = @siteId) and (@rateGroupId is null or c.RateGroupId = @rateGroupId)
                                    and (@rateCodeId is null or c.RateCodeId = @rateCodeId) and (@loadLegacy or not coalesce(c.IsLegacy, false))
                                  order by l.Priority, l.Code, g.Code, c.Code",
                Factory.FillRateCodeList, P("siteId", siteId), P("rateGroupId", rateGroupId), P("rateCodeId", rateCodeId), P("loadLegacy", loadLegacy));
        }

        /// <summary>
        /// The site's rate codes of that code, or of the rate group of that code (the booking feed
        /// asks with a booking's rate group first).
        /// </summary>
        public List<RateCode> ListRateCodeByCode(int siteId, string rateCode)
        {
            return ReadList<RateCode>(RateCodeQuery + @"where l.SiteId = @siteId and (c.Code = @rateCode or g.Code = @rateCode)
                                                        order by c.Code = @rateCode desc, coalesce(c.IsLegacy, false), c.RateCodeId",
                Factory.FillRateCodeList, P("siteId", siteId), P("rateCode", rateCode));
        }

        /// <summary>
        /// From a rate code room type rt to its rate code c, rate group g, yield level l and room
        /// type t.
        /// </summary>
        const string RateCodeRoomTypeJoins =
            @"join RateCode c on c.RateCodeId = rt.RateCodeId
              join RateGroup g on g.RateGroupId = c.RateGroupId
              join SiteYieldLevel l on l.SiteYieldLevelId = g.SiteYieldLevelId
              left join RoomType t on t.RoomTypeId = rt.RoomTypeId ";

        /// <summary>
        /// The room types of the rate codes of the organisation's sites (siteId: of one site;
        /// rateCodeId: of one rate code); the room type's name is its code.
        /// </summary>
        public List<RateCodeRoomType> ListRateCodeRoomType(int orgId, int? siteId, int? rateCodeId, bool loadLegacy)
        {
            return ReadList<RateCodeRoomType>(
                "select rt.*, c.Code as RateCode, t.Name as RoomTypeCode, t.OrganisationId, t.SiteId from RateCodeRoomType rt " + RateCodeRoomTypeJoins +
                @"join Site s on s.SiteID = l.SiteId
                  where s.OrganisationID = @orgId and (@siteId is null or l.SiteId = @siteId) and (@rateCodeId is null or rt.RateCodeId = @rateCodeId)
                    and (@loadLegacy or not coalesce(rt.IsLegacy, false))
                  order by c.Code, t.Name",
                Factory.FillRateCodeRoomTypeList, P("orgId", orgId), P("siteId", siteId), P("rateCodeId", rateCodeId), P("loadLegacy", loadLegacy));
        }

        public List<RateAvailType> ListRateAvailType()
        {
            return ReadList<RateAvailType>("select * from RateAvailType order by TypeId", Factory.FillRateAvailTypeList);
        }

        /// <summary>
        /// The site's booking rules that touch the period, with the codes they apply to and the
        /// name of their availability type as the status.
        /// </summary>
        public List<RateAvailability> ListRateAvailability(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<RateAvailability>(
                @"select l.Code as YieldLevel, g.Code as RateGroup, c.Code as RateCode, t.Name as RT, b.DateStart, b.DateEnd, a.Name as Status
                  from BookingRule b
                  join RateCodeRoomType rt on rt.RateCodeRoomTypeId = b.RateCodeRoomTypeId " + RateCodeRoomTypeJoins +
                @"left join RateAvailType a on a.TypeId = b.RateAvailTypeId
                  where b.SiteId = @siteId and b.DateStart <= @dateEnd and coalesce(b.DateEnd, b.DateStart) >= @dateStart
                  order by l.Priority, l.Code, g.Code, c.Code, t.Name, b.DateStart",
                Factory.FillRateAvailabilityList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// The rooms sold and accommodation revenue of the site's bookings in the period, by
        /// yield level and rate code, with each code's share of the room nights and average rate,
        /// and as status the availability type of the latest booking rule of the code in the
        /// period. The period runs from dateStart to dateEnd; without dateEnd it is one period of
        /// periodType (1 day, 2 week, 3 month, 4 quarter, 5 year); with useDefinedPeriods it
        /// stretches to the organisation's financial periods around it.
        /// </summary>
        public List<RateAvailability> ListYieldSummary(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime dateStart, DateTime? dateEnd)
        {
            return ReadList<RateAvailability>(
                @"with span as (
                      select @dateStart as DateStart,
                             coalesce(@dateEnd, @dateStart + case @periodType when 2 then interval '1 week' when 3 then interval '1 month'
                                                                              when 4 then interval '3 months' when 5 then interval '1 year'
                                                                              else interval '1 day' end - interval '1 day') as DateEnd),
                  period as (
                      select coalesce(case when @useDefinedPeriods then (select f.DateOfPeriodStart from FinancialPeriod f where f.OrganisationId = @organisationId
                                                                         and span.DateStart between f.DateOfPeriodStart and f.DateOfPeriodEnd limit 1) end,
                                      span.DateStart) as DateStart,
                             coalesce(case when @useDefinedPeriods then (select f.DateOfPeriodEnd from FinancialPeriod f where f.OrganisationId = @organisationId
                                                                         and span.DateEnd between f.DateOfPeriodStart and f.DateOfPeriodEnd limit 1) end,
                                      span.DateEnd) as DateEnd
                      from span),
                  sold as (
                      select b.YieldLevelCode as YieldLevel, b.RateCodeDetail as RateCode, sum(b.AccomRevenue) as AccomRevenue, sum(b.RmNt) as RoomNights
                      from Booking b, period
                      where b.SiteId = @siteId and b.CancellationDate is null and b.EventDate::date between period.DateStart::date and period.DateEnd::date
                      group by b.YieldLevelCode, b.RateCodeDetail)
                  select s.YieldLevel, s.RateCode, s.AccomRevenue, s.RoomNights, 100 * s.RoomNights / nullif(sum(s.RoomNights) over (), 0) as RoomNightsPercent,
                         s.AccomRevenue / nullif(s.RoomNights, 0) as AverageRate,
                         (select a.Name from BookingRule r
                          join RateCodeRoomType rt on rt.RateCodeRoomTypeId = r.RateCodeRoomTypeId
                          join RateCode c on c.RateCodeId = rt.RateCodeId
                          join RateAvailType a on a.TypeId = r.RateAvailTypeId, period
                          where r.SiteId = @siteId and c.Code = s.RateCode and r.DateStart <= period.DateEnd
                            and coalesce(r.DateEnd, r.DateStart) >= period.DateStart
                          order by r.DateStart desc, r.BookingRuleId desc limit 1) as Status
                  from sold s
                  order by s.YieldLevel, s.RateCode",
                Factory.FillYieldSummaryList, P("organisationId", organisationId), P("siteId", siteId), P("useDefinedPeriods", useDefinedPeriods),
                P("periodType", periodType), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        #endregion

        #region Yield profiles and rates

        /// <summary>The yield profiles; one can go while no rate has been set under it.</summary>
        public List<YieldProfile> ListYieldProfile()
        {
            return ReadList<YieldProfile>(
                @"select p.*, not exists (select 1 from YieldProfileDemandLevel y join YieldProfileRate r on r.YieldProfileDemandLevelId = y.YieldProfileDemandLevelId
                                          where y.YieldProfileId = p.YieldProfileId) as CanDelete
                  from YieldProfile p order by p.DisplayName",
                Factory.FillYieldProfileList);
        }

        /// <summary>
        /// The rates of the site's yield profile demand levels, with the profile and level
        /// names; a profile demand level without a rate comes once with an empty rate, which a
        /// save stores as a new one.
        /// </summary>
        public List<YieldProfileRate> ListYieldProfileRate(int siteId, int? demandLevelId, int? yieldProfileId)
        {
            return ReadList<YieldProfileRate>(
                @"select r.YieldProfileRateId, y.YieldProfileDemandLevelId, r.DateStart, r.DateEnd, r.Rate, y.SiteId, y.StepUpPercent, y.StepUpPercent10,
                         y.YieldProfileId, p.DisplayName as YieldProfileName, y.DemandLevelId, d.DisplayName as DemandLevelName,
                         r.DateCreated, r.CreatedBy, r.DateUpdated, r.UpdatedBy
                  from YieldProfileDemandLevel y
                  join YieldProfile p on p.YieldProfileId = y.YieldProfileId
                  join DemandLevel d on d.DemandLevelId = y.DemandLevelId
                  left join YieldProfileRate r on r.YieldProfileDemandLevelId = y.YieldProfileDemandLevelId
                  where y.SiteId = @siteId and (@demandLevelId is null or y.DemandLevelId = @demandLevelId)
                    and (@yieldProfileId is null or y.YieldProfileId = @yieldProfileId)
                  order by p.DisplayName, d.DemandLevelId, r.DateStart",
                Factory.FillYieldProfileRateList, P("siteId", siteId), P("demandLevelId", demandLevelId), P("yieldProfileId", yieldProfileId));
        }

        public void SaveYieldProfileRate(YieldProfileRate yieldItem, string currentUser)
        {
            SaveRecord(yieldItem, currentUser);
        }

        public void DeleteYieldProfileRate(YieldProfileRate yieldItem)
        {
            Execute("delete from YieldProfileRate where YieldProfileRateId = @yieldProfileRateId", P("yieldProfileRateId", yieldItem.RecordId));
        }

        /// <summary>The room rate of the site on the date, or null.</summary>
        public RoomRate GetRoomRate(int siteId, DateTime date)
        {
            return Read("select SiteId, Date, Rate as RoomRate from RoomRate where SiteId = @siteId and Date = @date",
                Factory.PopulateRoomRate, P("siteId", siteId), P("date", date));
        }

        public List<RoomRate> ListRoomRate(int siteId, DateTime? dateStart, DateTime? dateEnd)
        {
            return ReadList<RoomRate>(
                @"select SiteId, Date, Rate as RoomRate from RoomRate
                  where SiteId = @siteId and (@dateStart is null or Date >= @dateStart) and (@dateEnd is null or Date <= @dateEnd) order by Date",
                Factory.FillRoomRateList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>Sets the site's room rate for the date.</summary>
        public void SaveRoomRate(RoomRate roomRate)
        {
            Execute(
                @"insert into RoomRate (SiteId, Date, Rate, DateCreated) values (@siteId, @date, @rate, localtimestamp)
                  on conflict (SiteId, Date) do update set Rate = excluded.Rate, DateUpdated = localtimestamp",
                P("siteId", roomRate.SiteId), P("date", roomRate.Date), P("rate", roomRate.Rate));
        }

        #endregion

        #region Yield allocations

        /// <summary>
        /// The name, demand level and day-marker rate of a yield profile demand level y on day
        /// {0}: its season's name (or the demand level's) and its rate in force that day.
        /// </summary>
        const string ProfileDayColumns =
            @"y.DemandLevelId, coalesce((select ss.DisplayName from SiteSeason ss where ss.SiteId = y.SiteId and ss.DemandLevelId = y.DemandLevelId
                                         order by coalesce(ss.IsLegacy, false), ss.SiteSeasonId limit 1), dl.DisplayName) as SeasonName,
              (select r.Rate::text from YieldProfileRate r where r.YieldProfileDemandLevelId = y.YieldProfileDemandLevelId
               and r.DateStart <= {0} and (r.DateEnd is null or r.DateEnd >= {0}) order by r.DateStart desc limit 1) as Daymarker";

        /// <summary>
        /// The site's allocation templates (of one yield profile demand level, or all) with the
        /// site's availability, season and day-marker rate as at dateStart; dateEnd is not used.
        /// </summary>
        public List<YieldAllocationTemplate> ListYieldAllocationTemplate(int siteId, int? ypDemandLevelId, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<YieldAllocationTemplate>(
                @"select t.*, " + string.Format(SiteAvailabilitySql, "@siteId", "@dateStart") + @" as Availability, " +
                string.Format(ProfileDayColumns, "@dateStart") + @"
                  from YieldAllocationTemplate t
                  join YieldProfileDemandLevel y on y.YieldProfileDemandLevelId = t.YieldProfileDemandLevelId
                  join DemandLevel dl on dl.DemandLevelId = y.DemandLevelId
                  left join SiteYieldLevel l on l.SiteId = t.SiteId and l.Code = t.YieldLevelCode
                  where t.SiteId = @siteId and (@ypDemandLevelId is null or t.YieldProfileDemandLevelId = @ypDemandLevelId)
                    and (@yieldLevelCode is null or t.YieldLevelCode = @yieldLevelCode) and (@rateGroupCode is null or t.RateGroupCode = @rateGroupCode)
                    and (@rateCode is null or t.RateCode = @rateCode) and (@roomTypeCode is null or t.RoomTypeCode = @roomTypeCode)
                  order by t.YieldProfileDemandLevelId, l.Priority, t.YieldLevelCode, t.RateGroupCode nulls first, t.RateCode nulls first,
                           t.RoomTypeCode nulls first",
                Factory.PopulateYieldAllocationTemplateList, P("siteId", siteId), P("ypDemandLevelId", ypDemandLevelId), P("yieldLevelCode", yieldLevelCode),
                P("rateGroupCode", rateGroupCode), P("rateCode", rateCode), P("roomTypeCode", roomTypeCode), P("dateStart", dateStart));
        }

        /// <summary>
        /// The site's allocations of the day, with the site's availability, season, day-marker
        /// rate and yield level priority; at each level (yield level, rate group, rate code, room
        /// type) the template's allocation, the room nights of the day's bookings held there
        /// (Accum) and what is left of the allocation (Available).
        /// </summary>
        public List<YieldAllocation> ListYieldAllocation(int siteId, DateTime date, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode)
        {
            return ReadList<YieldAllocation>(
                @"select a.*, " + string.Format(SiteAvailabilitySql, "@siteId", "@date") + @" as Availability, " +
                string.Format(ProfileDayColumns, "@date") + @", coalesce(l.Priority, 0) as Priority,
                         t.YLAllocation as YLTemplate, t.RGAllocation as RGTemplate, t.RCAllocation as RCTemplate, t.RTAllocation as RTTemplate,
                         h.YLAccum, h.RGAccum, h.RCAccum, h.RTAccum,
                         a.YLAllocation - h.YLAccum as YLAvailable, a.RGAllocation - h.RGAccum as RGAvailable,
                         a.RCAllocation - h.RCAccum as RCAvailable, a.RTAllocation - h.RTAccum as RTAvailable
                  from YieldAllocation a
                  join YieldProfileDemandLevel y on y.YieldProfileDemandLevelId = a.YieldProfileDemandLevelId
                  join DemandLevel dl on dl.DemandLevelId = y.DemandLevelId
                  left join SiteYieldLevel l on l.SiteId = a.SiteId and l.Code = a.YieldLevelCode
                  left join lateral (select * from YieldAllocationTemplate x where x.YieldProfileDemandLevelId = a.YieldProfileDemandLevelId
                                     and x.YieldLevelCode is not distinct from a.YieldLevelCode and x.RateGroupCode is not distinct from a.RateGroupCode
                                     and x.RateCode is not distinct from a.RateCode and x.RoomTypeCode is not distinct from a.RoomTypeCode
                                     order by x.YieldAllocationTemplateID limit 1) t on true
                  left join lateral (select coalesce(sum(b.RmNt) filter (where b.YieldLevelCode = a.YieldLevelCode), 0)::int as YLAccum,
                                            coalesce(sum(b.RmNt) filter (where b.YieldLevelCode = a.YieldLevelCode and b.RateCodeGroup = a.RateGroupCode), 0)::int as RGAccum,
                                            coalesce(sum(b.RmNt) filter (where b.YieldLevelCode = a.YieldLevelCode and b.RateCodeGroup = a.RateGroupCode
                                                                         and b.RateCodeDetail = a.RateCode), 0)::int as RCAccum,
                                            coalesce(sum(b.RmNt) filter (where b.YieldLevelCode = a.YieldLevelCode and b.RateCodeGroup = a.RateGroupCode
                                                                         and b.RateCodeDetail = a.RateCode and b.RoomType = a.RoomTypeCode), 0)::int as RTAccum
                                     from Booking b where b.SiteId = a.SiteId and b.EventDate::date = a.Date::date and b.CancellationDate is null) h on true
                  where a.SiteId = @siteId and a.Date = @date
                    and (@yieldLevelCode is null or a.YieldLevelCode = @yieldLevelCode) and (@rateGroupCode is null or a.RateGroupCode = @rateGroupCode)
                    and (@rateCode is null or a.RateCode = @rateCode) and (@roomTypeCode is null or a.RoomTypeCode = @roomTypeCode)
                  order by l.Priority, a.YieldLevelCode, a.RateGroupCode nulls first, a.RateCode nulls first, a.RoomTypeCode nulls first",
                Factory.PopulateYieldAllocationList, P("siteId", siteId), P("date", date), P("yieldLevelCode", yieldLevelCode),
                P("rateGroupCode", rateGroupCode), P("rateCode", rateCode), P("roomTypeCode", roomTypeCode));
        }

        /// <summary>
        /// Makes the site's allocations of the day anew from the templates of the site's yield
        /// profile demand level for that demand level that has a rate that day, the one nearest
        /// the given rate first. Nothing changes when the site has no profile for the level.
        /// </summary>
        static void ApplyYieldAllocationTemplate(int siteId, DateTime date, string demandLevelSql, string rateSql, string currentUser, params Npgsql.NpgsqlParameter[] parameters)
        {
            List<Npgsql.NpgsqlParameter> all = new List<Npgsql.NpgsqlParameter>(parameters) { P("siteId", siteId), P("date", date), P("currentUser", currentUser) };
            Execute(
                @"with target as (
                      select y.YieldProfileDemandLevelId from YieldProfileDemandLevel y
                      left join YieldProfileRate r on r.YieldProfileDemandLevelId = y.YieldProfileDemandLevelId and r.DateStart <= @date
                                                  and (r.DateEnd is null or r.DateEnd >= @date)
                      where y.SiteId = @siteId and y.DemandLevelId = (" + demandLevelSql + @")
                      order by r.Rate is null, abs(r.Rate - (" + rateSql + @")) nulls last, y.YieldProfileDemandLevelId limit 1),
                  gone as (delete from YieldAllocation where SiteId = @siteId and Date = @date and exists (select 1 from target))
                  insert into YieldAllocation (Date, SiteId, YieldProfileDemandLevelId, YieldLevelCode, YLAllocation, RateGroupCode, RGAllocation, RateCode,
                                               RCAllocation, RoomTypeCode, RTAllocation, DateCreated, CreatedBy)
                  select @date, @siteId, t.YieldProfileDemandLevelId, t.YieldLevelCode, t.YLAllocation, t.RateGroupCode, t.RGAllocation, t.RateCode,
                         t.RCAllocation, t.RoomTypeCode, t.RTAllocation, localtimestamp, @currentUser
                  from YieldAllocationTemplate t join target on target.YieldProfileDemandLevelId = t.YieldProfileDemandLevelId
                  where t.SiteId = @siteId",
                all.ToArray());
        }

        /// <summary>The day takes a new season: its allocations follow that level at the day's day-marker rate.</summary>
        public void UpdateYieldAllocationWithNewSeason(int siteId, DateTime date, int demandLevelId, string updatedBy)
        {
            ApplyYieldAllocationTemplate(siteId, date, "@demandLevelId",
                "select Rate from PmsDayMarker where SiteId = @siteId and Date = @date order by PmsDayMarkerId desc limit 1",
                updatedBy, P("demandLevelId", demandLevelId));
        }

        /// <summary>
        /// The day takes a new day-marker rate: its allocations follow the profile of its season
        /// (or the site's default season) nearest that rate.
        /// </summary>
        public void UpdateYieldAllocationWithNewDM(int siteId, DateTime date, decimal rate, string currentUser)
        {
            ApplyYieldAllocationTemplate(siteId, date,
                @"select coalesce((select DemandLevelId from SiteDemandLevel where SiteId = @siteId and Date = @date order by SiteDemandLevelId desc limit 1),
                                  (select DemandLevelId from SiteSeason where SiteId = @siteId and IsDefault order by SiteSeasonId limit 1))",
                "@rate", currentUser, P("rate", rate));
        }

        /// <summary>
        /// The templates of a yield profile demand level changed: the site's allocations under it
        /// from today on are made anew from them.
        /// </summary>
        public void UpdateYieldAllocationWithTemplateChange(int siteId, int yieldProfileDemandLevelId, string currentUser)
        {
            Execute(
                @"with days as (select distinct Date from YieldAllocation
                                where SiteId = @siteId and YieldProfileDemandLevelId = @yieldProfileDemandLevelId and Date >= current_date),
                  gone as (delete from YieldAllocation a using days where a.SiteId = @siteId and a.Date = days.Date)
                  insert into YieldAllocation (Date, SiteId, YieldProfileDemandLevelId, YieldLevelCode, YLAllocation, RateGroupCode, RGAllocation, RateCode,
                                               RCAllocation, RoomTypeCode, RTAllocation, DateCreated, CreatedBy)
                  select days.Date, @siteId, t.YieldProfileDemandLevelId, t.YieldLevelCode, t.YLAllocation, t.RateGroupCode, t.RGAllocation, t.RateCode,
                         t.RCAllocation, t.RoomTypeCode, t.RTAllocation, localtimestamp, @currentUser
                  from days cross join YieldAllocationTemplate t
                  where t.SiteId = @siteId and t.YieldProfileDemandLevelId = @yieldProfileDemandLevelId",
                P("siteId", siteId), P("yieldProfileDemandLevelId", yieldProfileDemandLevelId), P("currentUser", currentUser));
        }

        #endregion
    }
}
