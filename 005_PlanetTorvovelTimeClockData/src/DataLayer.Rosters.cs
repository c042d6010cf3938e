/*
 * Reads, lists and deletes an organisation's awards, shifts, loadings, public holidays, overtime
 * rules, employee rates, rosters, archives and time cards, and builds its roster and payroll
 * reports. Each method sends one SQL statement through Read, ReadList or Execute with named @
 * parameters. Optional filters are written as "@x is null or …", so passing null turns a filter
 * off rather than matching null columns. Shared SQL pieces held in constants (RosterDate, the
 * shift hour expressions, the rostered/worked, shifts and bonuses CTEs, InIds) are concatenated or
 * formatted into the statements, so changing one changes every query that embeds it. Hours and
 * money are worked out in the database, and the C# side only maps rows.
 */
using System;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Rosters, shifts, time cards, awards, loadings, overtime and public holidays, and the
    /// reports on them. A roster is one employee's day at a centre: its date is its week ending
    /// (a Sunday, weekday 1) less (8 - weekday) % 7 days. The site of a roster or a time card is
    /// the site of its employee. Hours are worked out from shift starts and ends; the reports
    /// count roster shifts whose status is a valid roster shift and time card shifts that ended.
    /// Id lists (employeeIds, centreIds, …) are comma-separated; an empty or null one filters
    /// nothing.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>The date of roster r.</summary>
        const string RosterDate = "(r.DateWeekEnding::date - (8 - r.WeekDayID) % 7)";

        #region Awards

        /// <summary>
        /// Looks the award up by its key, so at most one row can match.
        /// </summary>
        public Award GetAward(int awardId)
        {
            return Read("select * from Award where AwardID = @awardId", Factory.Award, P("awardId", awardId));
        }

        public List<Award> ListAward(int organisationId)
        {
            // Awards of one organisation, sorted by name; AwardID breaks ties so two awards with
            // the same name keep a fixed order between calls.
            return ReadList<Award>("select * from Award where OrganisationID = @organisationId order by Name, AwardID",
                Factory.FillAwardList, P("organisationId", organisationId));
        }

        /// <summary>Deletes the award with its links to shifts, overtime rules, pay levels and sites.</summary>
        public void DeleteAward(int awardId)
        {
            // The links that point at the award (its shifts, overtime rules, pay levels and sites)
            // are deleted before the Award row itself. This leaves no AwardShift, AwardOvertime,
            // AwardPayLevel or SiteAward row naming an award that is gone. The shift, overtime
            // rule and pay level definitions stay; only their links to this award go.
            Execute(@"delete from AwardShift where AwardID = @awardId;
                      delete from AwardOvertime where AwardID = @awardId;
                      delete from AwardPayLevel where AwardId = @awardId;
                      delete from SiteAward where AwardID = @awardId;
                      delete from Award where AwardID = @awardId",
                P("awardId", awardId));
        }

        public List<AwardShift> ListAwardShift(int awardId)
        {
            // The left join keeps an award shift whose shift definition is missing, with a null
            // ShiftName. PostgreSQL sorts its null DisplayIndex last in ascending order.
            return ReadList<AwardShift>(
                @"select a.*, s.Name as ShiftName from AwardShift a left join Shift s on s.ShiftID = a.ShiftID
                  where a.AwardID = @awardId order by s.DisplayIndex, s.Name, a.AwardShiftID",
                Factory.FillAwardShiftList, P("awardId", awardId));
        }

        /// <summary>The overtime rules of the award awardId.</summary>
        public List<AwardOvertime> ListAwardOvertimeRule(int awardId)
        {
            // Same pattern as the award shifts: a left join supplies the rule's name, rows sort by
            // the rule's display index and name, and AwardOvertimeID settles ties.
            return ReadList<AwardOvertime>(
                @"select a.*, r.Name as OvertimeRuleName from AwardOvertime a left join OvertimeRule r on r.OvertimeRuleID = a.OvertimeRuleID
                  where a.AwardID = @awardId order by r.DisplayIndex, r.Name, a.AwardOvertimeID",
                Factory.FillAwardOvertimeList, P("awardId", awardId));
        }

        /// <summary>The pay levels of the award, or of every award when awardId is null.</summary>
        public List<AwardPayLevel> ListAwardPayLevel(int? awardId)
        {
            // With a null awardId every award's pay levels come back, grouped by award first; with
            // a value, only that award's. Example: ListAwardPayLevel(null) lists award 3's levels
            // before award 7's.
            return ReadList<AwardPayLevel>(
                @"select a.*, p.Name as PayLevelName from AwardPayLevel a left join PayLevel p on p.PayLevelID = a.PayLevelId
                  where (@awardId is null or a.AwardId = @awardId) order by a.AwardId, p.DisplayIndex, p.Name, a.AwardPayLevelId",
                Factory.FillAwardPayLevelList, P("awardId", awardId));
        }

        /// <summary>The awards of the site, first linked first (the first gives the fortnight's start week).</summary>
        public List<SiteAward> ListSiteAward(int siteId)
        {
            // The inner join drops a SiteAward whose award row is gone. Ordering by SiteAwardID
            // puts the link made first at the top, and that row's FortnightStartWeek is the one
            // the summary calls the fortnight's start week.
            return ReadList<SiteAward>(
                @"select sa.*, a.Name as AwardName, a.FortnightStartWeek from SiteAward sa join Award a on a.AwardID = sa.AwardID
                  where sa.SiteID = @siteId order by sa.SiteAwardID",
                Factory.FillSiteAwardList, P("siteId", siteId));
        }

        /// <summary>
        /// The pay levels of an organisation, or of the awards of a site; each with the first award
        /// (of the site, when given) that holds it.
        /// </summary>
        public List<PayLevel> ListPayLevels(int? orgId, int? siteId, bool showLegacy)
        {
            // The lateral subquery picks, for each pay level, the single AwardPayLevel link with
            // the lowest AwardPayLevelId, limited to the site's awards when siteId is given. With
            // siteId, pay levels with no such link drop out through a.AwardId is not null; without
            // it they still appear, with a null AwardId. A null IsLegacy counts as not legacy.
            // Example: a level linked to award 2 by link 11 and to award 9 by link 4 gets AwardId
            // 9.
            return ReadList<PayLevel>(
                @"select p.*, a.AwardId from PayLevel p
                  left join lateral (select ap.AwardId from AwardPayLevel ap
                                     where ap.PayLevelId = p.PayLevelID
                                       and (@siteId is null or ap.AwardId in (select AwardID from SiteAward where SiteID = @siteId))
                                     order by ap.AwardPayLevelId limit 1) a on true
                  where (@orgId is null or p.OrganisationId = @orgId)
                    and (@siteId is null or a.AwardId is not null)
                    and (@showLegacy or not coalesce(p.IsLegacy, false))
                  order by p.DisplayIndex, p.Name",
                Factory.PopulatePayLevelsList, P("orgId", orgId), P("siteId", siteId), P("showLegacy", showLegacy));
        }

        #endregion

        #region Shifts and loadings

        /// <summary>A shift definition with the first award that holds it.</summary>
        const string ShiftQuery =
            @"select s.*, (select min(a.AwardID) from AwardShift a where a.ShiftID = s.ShiftID) as AwardId from Shift s ";

        /// <summary>
        /// ShiftQuery's AwardId is the lowest AwardID among the shift's links, not the earliest
        /// link, and it is null for a shift in no award. Each caller appends its where clause after
        /// ShiftQuery's trailing space.
        /// </summary>
        public Shift GetShift(int shiftId)
        {
            return Read(ShiftQuery + "where s.ShiftID = @shiftId", Factory.Shift, P("shiftId", shiftId));
        }

        public List<Shift> ListShift(int organisationId, bool showLegacy)
        {
            // Legacy shifts are hidden unless showLegacy is set; coalesce makes a null IsLegacy
            // count as current.
            return ReadList<Shift>(
                ShiftQuery + "where s.OrganisationID = @organisationId and (@showLegacy or not coalesce(s.IsLegacy, false)) order by s.DisplayIndex, s.Name",
                Factory.FillShiftList, P("organisationId", organisationId), P("showLegacy", showLegacy));
        }

        /// <summary>The shift definitions of the awards of the site; showLegacy shows legacy shifts and awards.</summary>
        public List<Shift> ListShiftForSite(int siteId, bool showLegacy)
        {
            // A shift qualifies when at least one award of the site links it. With showLegacy
            // false, that award must itself be non-legacy and so must the shift, so a current
            // shift held only by a legacy award is hidden. Using exists keeps one row per shift
            // however many site awards link it.
            return ReadList<Shift>(
                ShiftQuery + @"where exists (select 1 from AwardShift a join SiteAward sa on sa.AwardID = a.AwardID join Award aw on aw.AwardID = a.AwardID
                                             where a.ShiftID = s.ShiftID and sa.SiteID = @siteId and (@showLegacy or not coalesce(aw.IsLegacy, false)))
                                 and (@showLegacy or not coalesce(s.IsLegacy, false))
                               order by s.DisplayIndex, s.Name",
                Factory.FillShiftList, P("siteId", siteId), P("showLegacy", showLegacy));
        }

        /// <summary>Deletes the shift definition with its loadings and its links to awards.</summary>
        public void DeleteShift(int shiftId)
        {
            // The shift's loadings and award links go before the Shift row, so neither is left
            // pointing at a deleted shift; no other table is touched by this statement.
            Execute(@"delete from ShiftLoading where ShiftID = @shiftId;
                      delete from AwardShift where ShiftID = @shiftId;
                      delete from Shift where ShiftID = @shiftId",
                P("shiftId", shiftId));
        }

        public List<ShiftLoading> ListShiftLoading(int shiftId)
        {
            // Loadings of one shift, grouped by loading category. More than one row per category
            // can come back; GetShiftLoading picks the one with the highest id.
            return ReadList<ShiftLoading>("select * from ShiftLoading where ShiftID = @shiftId order by LoadingCategoryID, ShiftLoadingID",
                Factory.FillShiftLoadingList, P("shiftId", shiftId));
        }

        public ShiftLoading GetShiftLoading(int shiftId, int loadingCategoryId)
        {
            // When a shift has several loadings in one category, ordering by ShiftLoadingID desc
            // with limit 1 returns the one with the highest id.
            return Read(
                "select * from ShiftLoading where ShiftID = @shiftId and LoadingCategoryID = @loadingCategoryId order by ShiftLoadingID desc limit 1",
                Factory.ShiftLoading, P("shiftId", shiftId), P("loadingCategoryId", loadingCategoryId));
        }

        /// <summary>The loading categories of the organisation; one can be deleted while nothing uses it.</summary>
        public List<LoadingCategory> ListLoadingCategory(int organisationId)
        {
            // CanDelete is worked out in SQL: it is true only when no Centre, ShiftLoading or
            // PublicHolidayLoading row refers to the category. Example: a category used by one
            // centre and by no loadings gives false. The flag holds as of this read; a reference
            // added afterwards is not reflected.
            return ReadList<LoadingCategory>(
                @"select c.*, not exists (select 1 from Centre x where x.LoadingCategoryId = c.LoadingCategoryID)
                              and not exists (select 1 from ShiftLoading x where x.LoadingCategoryID = c.LoadingCategoryID)
                              and not exists (select 1 from PublicHolidayLoading x where x.LoadingCategoryID = c.LoadingCategoryID) as CanDelete
                  from LoadingCategory c where c.OrganisationID = @organisationId order by c.Name, c.LoadingCategoryID",
                Factory.FillLoadingCategoryList, P("organisationId", organisationId));
        }

        #endregion

        #region Public holidays

        /// <summary>The public holidays of an organisation, or those the site keeps.</summary>
        public List<PublicHoliday> ListPublicHoliday(int? organisationId, int? siteId)
        {
            // Both filters are optional and combine. organisationId alone gives that
            // organisation's holidays, siteId alone those linked to the site through
            // SitePublicHoliday, both together their intersection, and neither gives every
            // holiday. Rows are ordered by date, then name.
            return ReadList<PublicHoliday>(
                @"select * from PublicHoliday ph
                  where (@organisationId is null or ph.OrganisationID = @organisationId)
                    and (@siteId is null or exists (select 1 from SitePublicHoliday sp where sp.PublicHolidayID = ph.PublicHolidayID and sp.SiteID = @siteId))
                  order by ph.DateOfPublicHoliday, ph.Name",
                Factory.PopulatePublicHolidayList, P("organisationId", organisationId), P("siteId", siteId));
        }

        public List<SitePublicHoliday> ListSitePublicHoliday(int siteId)
        {
            // The inner join drops a site link whose holiday is gone. The holiday's name comes
            // along as PublicHolidayName, and the order follows the holiday's date.
            return ReadList<SitePublicHoliday>(
                @"select sp.*, ph.Name as PublicHolidayName from SitePublicHoliday sp join PublicHoliday ph on ph.PublicHolidayID = sp.PublicHolidayID
                  where sp.SiteID = @siteId order by ph.DateOfPublicHoliday, ph.Name",
                Factory.FillSitePublicHolidayList, P("siteId", siteId));
        }

        /// <summary>The loadings of the public holiday parentId.</summary>
        public List<PublicHolidayLoading> ListPublicHolidayLoading(int parentId)
        {
            // parentId is bound to @publicHolidayId. Rows come grouped by loading category,
            // possibly several per category.
            return ReadList<PublicHolidayLoading>(
                "select * from PublicHolidayLoading where PublicHolidayID = @publicHolidayId order by LoadingCategoryID, PublicHolidayLoadingID",
                Factory.FillPublicHolidayLoadingList, P("publicHolidayId", parentId));
        }

        public PublicHolidayLoading GetPublicHolidayLoading(int publicHolidayId, int loadingCategoryId)
        {
            // As with shift loadings, the highest PublicHolidayLoadingID wins when the holiday has
            // more than one loading in the category.
            return Read(
                @"select * from PublicHolidayLoading where PublicHolidayID = @publicHolidayId and LoadingCategoryID = @loadingCategoryId
                  order by PublicHolidayLoadingID desc limit 1",
                Factory.PublicHolidayLoading, P("publicHolidayId", publicHolidayId), P("loadingCategoryId", loadingCategoryId));
        }

        /// <summary>Deletes the public holiday with its loadings and its links to sites.</summary>
        public void DeletePublicHoliday(int publicHolidayId)
        {
            // Loadings and site links are deleted before the holiday row, so no
            // PublicHolidayLoading or SitePublicHoliday row is left naming it.
            Execute(@"delete from PublicHolidayLoading where PublicHolidayID = @publicHolidayId;
                      delete from SitePublicHoliday where PublicHolidayID = @publicHolidayId;
                      delete from PublicHoliday where PublicHolidayID = @publicHolidayId",
                P("publicHolidayId", publicHolidayId));
        }

        #endregion

        #region Overtime

        /// <summary>The overtime rules of an organisation, or of the awards of a site.</summary>
        public List<OvertimeRule> ListOvertimeRule(int? organisationId, int? siteId, bool showLegacy)
        {
            // With siteId, a rule counts only if an AwardOvertime link ties it to an award of the
            // site, and unless showLegacy is set, that award must not be legacy. The rule's own
            // IsLegacy is checked separately. organisationId and siteId can be combined or both
            // left null.
            return ReadList<OvertimeRule>(
                @"select * from OvertimeRule r
                  where (@organisationId is null or r.OrganisationID = @organisationId)
                    and (@siteId is null or exists (select 1 from AwardOvertime a join SiteAward sa on sa.AwardID = a.AwardID join Award aw on aw.AwardID = a.AwardID
                                                    where a.OvertimeRuleID = r.OvertimeRuleID and sa.SiteID = @siteId
                                                      and (@showLegacy or not coalesce(aw.IsLegacy, false))))
                    and (@showLegacy or not coalesce(r.IsLegacy, false))
                  order by r.DisplayIndex, r.Name",
                Factory.PopulateOvertimeRuleList, P("organisationId", organisationId), P("siteId", siteId), P("showLegacy", showLegacy));
        }

        /// <summary>The loadings of the overtime rule overtimeRuleId, one for each employee type.</summary>
        public List<OvertimeLoading> ListOvertimeLoading(int overtimeRuleId)
        {
            // Rows are ordered by employee type, then id. This query returns every matching row;
            // it does not itself limit the result to one row per employee type.
            return ReadList<OvertimeLoading>("select * from OvertimeLoading where OvertimeRuleID = @overtimeRuleId order by EmployeeTypeID, OvertimeLoadingID",
                Factory.PopulateOvertimeLoadingList, P("overtimeRuleId", overtimeRuleId));
        }

        /// <summary>Deletes the overtime rule with its loadings and its links to awards.</summary>
        public void DeleteOvertimeRule(int overtimeRuleId)
        {
            // Children first: the rule's loadings and its award links, then the rule itself.
            Execute(@"delete from OvertimeLoading where OvertimeRuleID = @overtimeRuleId;
                      delete from AwardOvertime where OvertimeRuleID = @overtimeRuleId;
                      delete from OvertimeRule where OvertimeRuleID = @overtimeRuleId",
                P("overtimeRuleId", overtimeRuleId));
        }

        #endregion

        #region Employee rates

        /// <summary>The employee's rate for the department, the latest if there are several.</summary>
        public EmployeeRate GetEmployeeRate(int employeeId, int departmentId)
        {
            // The highest EmployeeRateId wins when the employee has several rates in the
            // department.
            return Read(
                "select * from EmployeeRate where EmployeeId = @employeeId and DepartmentId = @departmentId order by EmployeeRateId desc limit 1",
                Factory.EmployeeRate, P("employeeId", employeeId), P("departmentId", departmentId));
        }

        /// <summary>The employee's rates with the names of their departments.</summary>
        public List<CompleteEmployeeRate> ListCompleteEmployeeRate(int employeeId)
        {
            // The left join keeps a rate whose department is missing, with a null DepartmentName;
            // such rows sort after the named ones.
            return ReadList<CompleteEmployeeRate>(
                @"select r.*, d.Name as DepartmentName from EmployeeRate r left join Department d on d.DepartmentID = r.DepartmentId
                  where r.EmployeeId = @employeeId order by d.DisplayIndex, d.Name, r.EmployeeRateId",
                Factory.FillCompleteEmployeeRateList, P("employeeId", employeeId));
        }

        /// <summary>
        /// Gives a new employee a rate, at 0 and of no type yet, in each department of the
        /// employee's site that the employee has no rate in.
        /// </summary>
        public void InitEmployeeRate(int employeeId, string currentUser)
        {
            // Insert-select with one row per SiteDepartment of the employee's site, skipping
            // departments where the employee already has a rate, so a second call adds nothing.
            // Example: a site with departments 1, 2 and 3 and an existing rate in 2 gets new rates
            // for 1 and 3. EmployeeTypeID is not in the column list; DateCreated is the server's
            // localtimestamp and CreatedBy is currentUser. An employee whose site has no
            // departments gets no rows.
            Execute(
                @"insert into EmployeeRate (EmployeeId, DepartmentId, HourlyRate, DateCreated, CreatedBy)
                  select e.EmployeeID, sd.DepartmentId, 0, localtimestamp, @currentUser
                  from Employee e join SiteDepartment sd on sd.SiteId = e.SiteID
                  where e.EmployeeID = @employeeId
                    and not exists (select 1 from EmployeeRate r where r.EmployeeId = e.EmployeeID and r.DepartmentId = sd.DepartmentId)",
                P("employeeId", employeeId), P("currentUser", currentUser));
        }

        #endregion

        #region Rosters

        public Roster GetRoster(long recordId)
        {
            // recordId is bound as @rosterId and matched against the key RosterID, so at most one
            // roster comes back.
            return Read("select * from Roster where RosterID = @rosterId", Factory.Roster, P("rosterId", recordId));
        }

        /// <summary>
        /// The rosters that match every filter given: the site of the employee, the department
        /// and roster centre (rosterCentreId) of the centre, the week ending, and the roster's date from
        /// startDate to endDate (dates only).
        /// </summary>
        public List<Roster> ListRoster(int? siteId, int? departmentId, int? rosterCentreId, int? centreId, int? employeeId, DateTime? dateWeekEnding, DateTime? startDate, DateTime? endDate)
        {
            // Employee is inner-joined, so the site filter uses the employee's site. Centre and
            // RosterCentre are left-joined, so rosters without a centre still show, unless
            // departmentId or rosterCentreId is given: then their null columns fail the test.
            // RosterDate turns week ending and weekday into the roster's own date for the range
            // and the sort. Example: for a Sunday week ending, WeekDayID 2 gives (8 - 2) % 7 = 6
            // days earlier, the Monday; WeekDayID 1 gives 0 days, the Sunday itself.
            return ReadList<Roster>(
                @"select r.* from Roster r
                  join Employee e on e.EmployeeID = r.EmployeeID
                  left join Centre c on c.CentreId = r.CentreID
                  left join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  where (@siteId is null or e.SiteID = @siteId)
                    and (@departmentId is null or rc.DepartmentId = @departmentId)
                    and (@rosterCentreId is null or c.RosterCentreId = @rosterCentreId)
                    and (@centreId is null or r.CentreID = @centreId)
                    and (@employeeId is null or r.EmployeeID = @employeeId)
                    and (@dateWeekEnding is null or r.DateWeekEnding::date = @dateWeekEnding::date)
                    and (@startDate is null or " + RosterDate + @" >= @startDate::date)
                    and (@endDate is null or " + RosterDate + @" <= @endDate::date)
                  order by r.EmployeeID, " + RosterDate + ", r.CentreID, r.RosterID",
                Factory.FillRosterList, P("siteId", siteId), P("departmentId", departmentId), P("rosterCentreId", rosterCentreId), P("centreId", centreId),
                P("employeeId", employeeId), P("dateWeekEnding", dateWeekEnding), P("startDate", startDate), P("endDate", endDate));
        }

        /// <summary>
        /// Shared by both ListRosterShift overloads. Shifts sort by ShiftNumber, then start, and
        /// RosterShiftID keeps equal starts in a fixed order.
        /// </summary>
        const string RosterShiftQuery = "select * from RosterShift where RosterID = @rosterId order by ShiftNumber, DateShiftStarts, RosterShiftID";

        /// <summary>
        /// Takes the roster id as long, the same type GetRoster uses.
        /// </summary>
        public List<RosterShift> ListRosterShift(long rosterId)
        {
            return ReadList<RosterShift>(RosterShiftQuery, Factory.FillRosterShiftList, P("rosterId", rosterId));
        }

        public List<RosterShift> ListRosterShift(int recordId)
        {
            return ReadList<RosterShift>(RosterShiftQuery, Factory.FillRosterShiftList, P("rosterId", recordId));
        }

        public List<RosterShiftStatus> ListRosterShiftStatus()
        {
            // Every status, unfiltered, in id order.
            return ReadList<RosterShiftStatus>("select * from RosterShiftStatus order by RosterShiftStatusID", Factory.FillRosterShiftStatusList);
        }

        public List<RosterRoomData> ListRosterRoomData(int? rosterCentreId, int? employeeId, DateTime dateWeekEnding)
        {
            // dateWeekEnding is required and compared by date only, so a time part on either side
            // does not matter; the other two filters are optional.
            return ReadList<RosterRoomData>(
                @"select * from RosterRoomData
                  where DateWeekEnding::date = @dateWeekEnding::date
                    and (@rosterCentreId is null or RosterCentreID = @rosterCentreId)
                    and (@employeeId is null or EmployeeID = @employeeId)
                  order by EmployeeID, WeekdayID, RosterRoomDataID",
                Factory.FillRosterRoomDataList, P("rosterCentreId", rosterCentreId), P("employeeId", employeeId), P("dateWeekEnding", dateWeekEnding));
        }

        /// <summary>The stays and check-outs of the week's roster room data, added up for each weekday.</summary>
        public List<TotalRosterRoomData> ListTotalRosterRoomData(int? siteId, int? rosterCentreId, DateTime dateWeekEnding)
        {
            // Sums per weekday over the week. coalesce turns a weekday whose counts are all null
            // into 0, while weekdays with no rows at all are absent from the list. Employee is
            // left-joined: without siteId, rows with no matching employee still count, but with
            // siteId they drop out because e.SiteID is null. Example: two rows for weekday 3 with
            // stays 4 and null give TotalStays 4.
            return ReadList<TotalRosterRoomData>(
                @"select d.WeekdayID, coalesce(sum(d.NumberOfStays), 0) as TotalStays, coalesce(sum(d.NumberOfCheckOuts), 0) as TotalCheckouts
                  from RosterRoomData d left join Employee e on e.EmployeeID = d.EmployeeID
                  where d.DateWeekEnding::date = @dateWeekEnding::date
                    and (@rosterCentreId is null or d.RosterCentreID = @rosterCentreId)
                    and (@siteId is null or e.SiteID = @siteId)
                  group by d.WeekdayID order by d.WeekdayID",
                Factory.FillTotalRosterRoomDataList, P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateWeekEnding", dateWeekEnding));
        }

        /// <summary>
        /// The roster shifts (one row each) of the rosters that the filter picks, with their
        /// roster and employee. With isActual the week's time card shifts instead, a card standing
        /// for the roster of its day (RosterId the card, RosterShiftId the card shift).
        /// </summary>
        const string EmployeeRosterShiftQuery =
            @"select e.SiteID as SiteId, r.CentreID as CentreId, e.EmployeeID as EmployeeId, e.FirstName, e.LastName, r.WeekDayID as WeekdayId,
                     rs.ShiftNumber, r.RosterID as RosterId, r.EmployeeTypeID as EmployeeTypeId, r.DateWeekEnding, r.HourlyRate, r.Loading as RLoading,
                     r.DateCreated as RDateCreated, r.DateUpdated as RDateUpdated, r.CreatedBy as RCreatedBy, r.UpdatedBy as RUpdatedBy,
                     rs.RosterShiftID as RosterShiftId, rs.RosterShiftStatusID as RosterShiftStatusId, rs.DateShiftStarts as DateShiftStart,
                     rs.DateShiftEnds as DateShiftEnd, rs.Loading as RSLoading, rs.DateCreated as RSDateCreated, rs.DateUpdated as RSDateUpdated,
                     rs.CreatedBy as RSCreatedBy, rs.UpdatedBy as RSUpdatedBy, e.LastName as SortName, rs.DateShiftStarts as SortStart
              from Roster r
              join Employee e on e.EmployeeID = r.EmployeeID
              join RosterShift rs on rs.RosterID = r.RosterID
              where not @isActual and {0}
                and (@siteId is null or e.SiteID = @siteId)
                and (@centreId is null or r.CentreID = @centreId)
                and (@employeeId is null or r.EmployeeID = @employeeId)
                and (@showLegacy or not coalesce(e.IsLegacy, false))
              union all
              select e.SiteID, c.CentreId, e.EmployeeID, e.FirstName, e.LastName, extract(dow from tc.DateOfShift)::int + 1,
                     row_number() over (partition by tc.TimeCardID order by tcs.DateShiftStarted)::int, tc.TimeCardID, tcs.EmployeeTypeID,
                     (tc.DateOfShift::date + (7 - extract(isodow from tc.DateOfShift)::int))::timestamp, tcs.HourlyRate, tc.Loading,
                     tc.DateCreated, tc.DateUpdated, tc.CreatedBy, tc.UpdatedBy,
                     tcs.TimeCardShiftID, null, tcs.DateShiftStarted, tcs.DateShiftEnded, tcs.Loading, tcs.DateCreated, tcs.DateUpdated,
                     tcs.CreatedBy, tcs.UpdatedBy, e.LastName, tcs.DateShiftStarted
              from TimeCard tc
              join Employee e on e.EmployeeID = tc.EmployeeID
              join TimeCardShift tcs on tcs.TimeCardID = tc.TimeCardID
              left join SubCentre sc on sc.SubCentreId = tcs.SubCentreID
              left join Centre c on c.CentreId = sc.CentreId
              where @isActual and {1}
                and (@siteId is null or e.SiteID = @siteId)
                and (@centreId is null or c.CentreId = @centreId)
                and (@employeeId is null or tc.EmployeeID = @employeeId)
                and (@showLegacy or not coalesce(e.IsLegacy, false))
              order by SortName, EmployeeId, SortStart";

        public List<EmployeeRosterShift> ListEmployeeRosterShift(int? siteId, int? centreId, int? employeeId, DateTime dateWeekEnding, bool showLegacy, bool isActual)
        {
            // Roster rows match on their week ending date. Time card rows match when the card's
            // date falls in the seven days ending on dateWeekEnding (date - 6 to date). Legacy
            // employees are hidden unless showLegacy is set. Read is given the list factory
            // itself, so the whole reader goes to FillEmployeeRosterShiftList.
            return Read(
                string.Format(EmployeeRosterShiftQuery, "r.DateWeekEnding::date = @date::date",
                    "tc.DateOfShift::date between @date::date - 6 and @date::date"),
                Factory.FillEmployeeRosterShiftList, P("siteId", siteId), P("centreId", centreId), P("employeeId", employeeId),
                P("date", dateWeekEnding), P("showLegacy", showLegacy), P("isActual", isActual));
        }

        /// <summary>The roster shifts of the rosters of that date, legacy employees included.</summary>
        public List<EmployeeRosterShift> ListEmployeeRosterShiftByDate(int? siteId, int? centreId, int? employeeId, DateTime date)
        {
            // Roster rows match through RosterDate, so this selects one day rather than a week.
            // showLegacy is fixed to true and isActual to false, so the rows come from the roster
            // branch.
            return Read(
                string.Format(EmployeeRosterShiftQuery, RosterDate + " = @date::date", "tc.DateOfShift::date = @date::date"),
                Factory.FillEmployeeRosterShiftList, P("siteId", siteId), P("centreId", centreId), P("employeeId", employeeId),
                P("date", date), P("showLegacy", true), P("isActual", false));
        }

        /// <summary>
        /// The week's roster shifts of the employees with their centre's name; with isActual their
        /// time card shifts of the week.
        /// </summary>
        public List<RosterShift> ListTinyRosterShift(DateTime dateWeekEnding, string employeeIds, bool isActual)
        {
            // InIds lets an empty or null employeeIds keep every employee. The union takes its
            // column names from its first branch, so time card rows also come back as
            // RosterShiftID, DateShiftStarts and CentreName. "order by 2, 3" sorts by column
            // position: employee id, then start. The time card branch covers the seven days ending
            // on dateWeekEnding and finds the centre through the shift's sub-centre.
            return ReadList<RosterShift>(
                @"select rs.RosterShiftID, r.EmployeeID, rs.DateShiftStarts, rs.DateShiftEnds, c.Name as CentreName
                  from Roster r join RosterShift rs on rs.RosterID = r.RosterID left join Centre c on c.CentreId = r.CentreID
                  where not @isActual and r.DateWeekEnding::date = @dateWeekEnding::date
                    and " + InIds("r.EmployeeID", "employeeIds") + @"
                  union all
                  select tcs.TimeCardShiftID, tc.EmployeeID, tcs.DateShiftStarted, tcs.DateShiftEnded, c.Name
                  from TimeCard tc join TimeCardShift tcs on tcs.TimeCardID = tc.TimeCardID
                  left join SubCentre sc on sc.SubCentreId = tcs.SubCentreID left join Centre c on c.CentreId = sc.CentreId
                  where @isActual and tc.DateOfShift::date between @dateWeekEnding::date - 6 and @dateWeekEnding::date
                    and " + InIds("tc.EmployeeID", "employeeIds") + @"
                  order by 2, 3",
                Factory.FillTinyRosterShiftList, P("dateWeekEnding", dateWeekEnding), P("employeeIds", employeeIds), P("isActual", isActual));
        }

        #endregion

        #region Archived rosters

        /// <summary>The archive of the roster recordId.</summary>
        public ArchivedRoster GetExistingArchivedRoster(long recordId)
        {
            // The highest ArchivedRosterID comes first, so when a roster has several archives the
            // latest is returned.
            return Read("select * from ArchivedRoster where RosterID = @rosterId order by ArchivedRosterID desc limit 1",
                Factory.ArchivedRoster, P("rosterId", recordId));
        }

        /// <summary>The archived shifts of the roster rosterId.</summary>
        public List<ArchivedRosterShift> ListExistingArchivedRosterShift(long rosterId)
        {
            // Uses the same ordering as live roster shifts, so the two lists line up shift by
            // shift.
            return ReadList<ArchivedRosterShift>(
                "select * from ArchivedRosterShift where RosterID = @rosterId order by ShiftNumber, DateShiftStarts, ArchivedRosterShiftID",
                Factory.FillArchivedRosterShiftList, P("rosterId", rosterId));
        }

        /// <summary>
        /// The employee's week at the centre as ArchiveEmployeeRoster compares it with the live
        /// rosters: every weekday with shift numbers 1 to 3, with the archived roster and shift
        /// where there is one (no ids where there is none yet).
        /// </summary>
        public List<ArchivedRoster> ListEmployeeArchivedRosterShift(int employeeId, int centreId, DateTime dateWeekending)
        {
            // generate_series crosses weekdays 1–7 with shift numbers 1–3, so there are always 21
            // rows, in weekday then shift order. Each weekday takes the lowest-id archived roster
            // for that employee, centre and week, and each slot takes that roster's lowest-id
            // shift with that number. Where nothing is found, ids and values are null, but
            // CentreID, EmployeeID, WeekDayID, ShiftNumber and DateWeekEnding still come from the
            // parameters. Example: an archive with one shift on weekday 2 fills one of the 21 rows
            // completely.
            return Read(
                @"select ar.ArchivedRosterID, ar.RosterID, @centreId as CentreID, w.WeekDayID, @employeeId as EmployeeID, ar.HourlyRate,
                         ar.EmployeeTypeID, @dateWeekEnding::date::timestamp as DateWeekEnding, ar.Loading as RosterLoading, ar.DateCreated,
                         ars.ArchivedRosterShiftID, ars.RosterShiftID, n.ShiftNumber, ars.RosterShiftStatusID, ars.DateShiftStarts,
                         ars.DateShiftEnds, ars.Loading as RosterShiftLoading
                  from generate_series(1, 7) w(WeekDayID)
                  cross join generate_series(1, 3) n(ShiftNumber)
                  left join lateral (select * from ArchivedRoster a
                                     where a.EmployeeID = @employeeId and a.CentreID = @centreId and a.WeekDayID = w.WeekDayID
                                       and a.DateWeekEnding::date = @dateWeekEnding::date
                                     order by a.ArchivedRosterID limit 1) ar on true
                  left join lateral (select * from ArchivedRosterShift s
                                     where s.ArchivedRosterId = ar.ArchivedRosterID and s.ShiftNumber = n.ShiftNumber
                                     order by s.ArchivedRosterShiftID limit 1) ars on true
                  order by w.WeekDayID, n.ShiftNumber",
                Factory.FillEmployeeArchivedRosterShift, P("employeeId", employeeId), P("centreId", centreId), P("dateWeekEnding", dateWeekending));
        }

        #endregion

        #region Time cards

        /// <summary>The employee's latest time card.</summary>
        public TimeCard GetTimeCard(int employeeId)
        {
            // Latest by date of shift, with the highest TimeCardID among cards of the same date.
            return Read("select * from TimeCard where EmployeeID = @employeeId order by DateOfShift desc, TimeCardID desc limit 1",
                Factory.TimeCard, P("employeeId", employeeId));
        }

        /// <summary>The employee's time card for the date of createdDate.</summary>
        public TimeCard GetTimeCard(int employeeId, DateTime createdDate)
        {
            // Compares the date part only; when there are several cards that day, the one with the
            // lowest id is returned.
            return Read(
                "select * from TimeCard where EmployeeID = @employeeId and DateOfShift::date = @date::date order by TimeCardID limit 1",
                Factory.TimeCard, P("employeeId", employeeId), P("date", createdDate));
        }

        /// <summary>The time cards of the site's employees dated from startDate to endDate (dates only).</summary>
        public List<TimeCard> ListTimeCard(int siteId, int? departmentId, int? employeeId, DateTime startDate, DateTime endDate)
        {
            // The site filter is on the employee. departmentId keeps a card when at least one of
            // its shifts was worked in a sub-centre whose centre's roster centre belongs to that
            // department, so a card with shifts in two departments passes for either. Both dates
            // are inclusive and compared as dates.
            return ReadList<TimeCard>(
                @"select tc.* from TimeCard tc join Employee e on e.EmployeeID = tc.EmployeeID
                  where e.SiteID = @siteId
                    and tc.DateOfShift::date between @startDate::date and @endDate::date
                    and (@employeeId is null or tc.EmployeeID = @employeeId)
                    and (@departmentId is null or exists (
                          select 1 from TimeCardShift s join SubCentre sc on sc.SubCentreId = s.SubCentreID
                          join Centre c on c.CentreId = sc.CentreId join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                          where s.TimeCardID = tc.TimeCardID and rc.DepartmentId = @departmentId))
                  order by tc.EmployeeID, tc.DateOfShift, tc.TimeCardID",
                Factory.FillTimeCardList, P("siteId", siteId), P("departmentId", departmentId), P("employeeId", employeeId),
                P("startDate", startDate), P("endDate", endDate));
        }

        /// <summary>A time card shift by its own id (callers pass the shift's id).</summary>
        public TimeCardShift GetTimeCardShift(long timeCardId)
        {
            // The parameter named timeCardId is bound as @timeCardShiftId and matched against
            // TimeCardShiftID.
            return Read("select * from TimeCardShift where TimeCardShiftID = @timeCardShiftId", Factory.TimeCardShift, P("timeCardShiftId", timeCardId));
        }

        /// <summary>The card's latest shift that has not ended.</summary>
        public TimeCardShift GetTimeCardShiftNotEnded(long timeCardId)
        {
            // An open shift is one with a null DateShiftEnded. If a card has more than one, the
            // one started last (then the highest id) is returned.
            return Read(
                @"select * from TimeCardShift where TimeCardID = @timeCardId and DateShiftEnded is null
                  order by DateShiftStarted desc, TimeCardShiftID desc limit 1",
                Factory.TimeCardShift, P("timeCardId", timeCardId));
        }

        const string TimeCardShiftQuery =
            @"select * from TimeCardShift where TimeCardID = @timeCardId and (not @ended or DateShiftEnded is not null)
              order by DateShiftStarted, TimeCardShiftID";

        /// <summary>The shifts of the time card recordId.</summary>
        public List<TimeCardShift> ListTimeCardShift(int recordId)
        {
            // The int overload passes ended false, so open shifts are included.
            return ListTimeCardShift(recordId, false);
        }

        /// <summary>The shifts of the time card arg1.</summary>
        public List<TimeCardShift> ListTimeCardShift(long arg1)
        {
            // The long overload, under the parameter name arg1; it also passes ended false.
            return ListTimeCardShift(arg1, false);
        }

        /// <summary>The shifts of the time card; with ended only those that have ended.</summary>
        public List<TimeCardShift> ListTimeCardShift(long timeCardId, bool ended)
        {
            // Both values are bound by name into TimeCardShiftQuery.
            return ReadList<TimeCardShift>(TimeCardShiftQuery, Factory.FillTimeCardShiftList, P("timeCardId", timeCardId), P("ended", ended));
        }

        /// <summary>The archive of the time card timeCardId.</summary>
        public ArchivedTimeCard GetExistingArchivedTimeCard(long timeCardId)
        {
            // Ascending ArchivedTimeCardID with limit 1 returns the earliest archive of the card,
            // whereas GetExistingArchivedRoster returns the latest.
            return Read("select * from ArchivedTimeCard where TimeCardID = @timeCardId order by ArchivedTimeCardID limit 1",
                Factory.ArchivedTimeCard, P("timeCardId", timeCardId));
        }

        public List<TimeType> ListTimeType()
        {
            // Every time type, in id order.
            return ReadList<TimeType>("select * from TimeType order by TimeTypeID", Factory.FillTimeTypeList);
        }

        #endregion

        #region Reports

        /// <summary>
        /// The SQL that keeps rows whose column is in the comma-separated id list parameter; an
        /// empty or null list keeps every row.
        /// </summary>
        static string InIds(string column, string parameter)
        {
            // Builds the filter text for a column and a parameter name. Example:
            // InIds("e.EmployeeID", "employeeIds") gives "(coalesce(@employeeIds, '') = '' or
            // e.EmployeeID in …)", with the rest supplied by Ids("@employeeIds"). Because of the
            // coalesce, null and the empty string both keep every row. The caller must still bind
            // a value under the same parameter name.
            return string.Format("(coalesce(@{1}, '') = '' or {0} in {2})", column, parameter, Ids("@" + parameter));
        }

        /// <summary>Hours of roster shift rs and of time card shift tcs.</summary>
        const string RosterShiftHours = "(extract(epoch from rs.DateShiftEnds - rs.DateShiftStarts) / 3600)";
        /// <summary>
        /// Hours are the seconds between end and start divided by 3600: a shift from 09:00 to 17:30
        /// is 30600 s, or 8.5 hours. A null end gives null hours, which sum() skips.
        /// </summary>
        const string TimeCardShiftHours = "(extract(epoch from tcs.DateShiftEnded - tcs.DateShiftStarted) / 3600)";

        /// <summary>Each employee's valid roster shifts and ended time card shifts, by date and roster centre.</summary>
        const string RosteredAndWorkedShifts =
            @"rostered as (
                  select " + RosterDate + @" as Date, r.EmployeeID, c.RosterCentreId, rs.DateShiftStarts as ShiftStart, rs.DateShiftEnds as ShiftEnd,
                         row_number() over (partition by r.EmployeeID, " + RosterDate + @", c.RosterCentreId order by rs.DateShiftStarts, rs.RosterShiftID) as n
                  from Roster r
                  join RosterShift rs on rs.RosterID = r.RosterID
                  join RosterShiftStatus st on st.RosterShiftStatusID = rs.RosterShiftStatusID and st.IsValidRosterShift
                  join Centre c on c.CentreId = r.CentreID),
              worked as (
                  select tc.DateOfShift::date as Date, tc.EmployeeID, c.RosterCentreId, tcs.DateShiftStarted as ShiftStart, tcs.DateShiftEnded as ShiftEnd,
                         row_number() over (partition by tc.EmployeeID, tc.DateOfShift::date, c.RosterCentreId order by tcs.DateShiftStarted, tcs.TimeCardShiftID) as n
                  from TimeCard tc
                  join TimeCardShift tcs on tcs.TimeCardID = tc.TimeCardID and tcs.DateShiftEnded is not null
                  join SubCentre sc on sc.SubCentreId = tcs.SubCentreID
                  join Centre c on c.CentreId = sc.CentreId)";

        /// <summary>
        /// Rostered against worked hours of each employee for each day and roster centre.
        /// </summary>
        public List<RosterVarianceReportItem> ListReportRosterVariance(Guid userId, int componentId, int? siteId, string rosterCentreIds, DateTime? startDate, DateTime? endDate)
        {
            // RosteredAndWorkedShifts supplies two CTEs. rostered holds valid roster shifts dated
            // by RosterDate; worked holds ended time card shifts dated by their card. Each shift
            // is tagged with its centre's roster centre (through the sub-centre for time cards)
            // and numbered n in start order within employee, day and roster centre. This report
            // sums each side per employee, day and roster centre and full-joins the sums, so a day
            // with only one side still appears, with 0 on the other. Example: 7.5 rostered hours
            // and no card give RosterHours 7.5, TimeCardHours 0.
            return ReadList<RosterVarianceReportItem>(
                "with " + RosteredAndWorkedShifts + @",
                  rosteredHours as (select Date, EmployeeID, RosterCentreId, sum(extract(epoch from ShiftEnd - ShiftStart) / 3600) as Hours
                                    from rostered group by Date, EmployeeID, RosterCentreId),
                  workedHours as (select Date, EmployeeID, RosterCentreId, sum(extract(epoch from ShiftEnd - ShiftStart) / 3600) as Hours
                                  from worked group by Date, EmployeeID, RosterCentreId)
                  select coalesce(r.Date, w.Date)::timestamp as Date, rc.Name as RosterCentre, e.EmployeeID, e.LastName, e.FirstName,
                         coalesce(r.Hours, 0) as RosterHours, coalesce(w.Hours, 0) as TimeCardHours
                  from rosteredHours r
                  full join workedHours w on w.Date = r.Date and w.EmployeeID = r.EmployeeID and w.RosterCentreId = r.RosterCentreId
                  join Employee e on e.EmployeeID = coalesce(r.EmployeeID, w.EmployeeID)
                  join RosterCentre rc on rc.RosterCentreId = coalesce(r.RosterCentreId, w.RosterCentreId)
                  where (@siteId is null or e.SiteID = @siteId) and " + UserSeesSite("e.SiteID") + " and " + InIds("rc.RosterCentreId", "rosterCentreIds") + @"
                    and (@startDate is null or coalesce(r.Date, w.Date) >= @startDate::date)
                    and (@endDate is null or coalesce(r.Date, w.Date) <= @endDate::date)
                  order by 1, rc.Name, e.LastName, e.FirstName",
                Factory.PopulateRosterVarianceReportItemList, P("siteId", siteId), P("rosterCentreIds", rosterCentreIds),
                P("startDate", startDate), P("endDate", endDate), P("userId", userId), P("componentId", componentId));
        }

        /// <summary>
        /// Each roster shift of the site's employees beside the time card shift of the same
        /// employee, day and roster centre in the same order (first with first, …).
        /// </summary>
        public List<RosterVarianceDetailed> ReportRosterVarianceDetailed(Guid userId, int componentId, int siteId, string rosterCentreIds, DateTime dateStart, DateTime dateEnd)
        {
            // Pairs shifts rather than days: the full join also matches n, so the first roster
            // shift of an employee, day and roster centre sits beside the first time card shift,
            // the second beside the second, and so on. Example: two 4-hour roster shifts and one
            // 8-hour card shift give one row of 4 against 8, and one row of 4 against 0 with null
            // card times. Here the site is required and the dates are inclusive.
            return ReadList<RosterVarianceDetailed>(
                "with " + RosteredAndWorkedShifts + @"
                  select coalesce(r.Date, w.Date)::timestamp as Date, e.EmployeeID as EmployeeId, rc.Name as RosterCentre,
                         coalesce(extract(epoch from r.ShiftEnd - r.ShiftStart) / 3600, 0) as RosterHours,
                         coalesce(extract(epoch from w.ShiftEnd - w.ShiftStart) / 3600, 0) as TimeCardHours,
                         e.FirstName, e.LastName, r.ShiftStart as RosterShiftStart, r.ShiftEnd as RosterShiftEnd,
                         w.ShiftStart as TimeCardShiftStart, w.ShiftEnd as TimeCardShiftEnd
                  from rostered r
                  full join worked w on w.Date = r.Date and w.EmployeeID = r.EmployeeID and w.RosterCentreId = r.RosterCentreId and w.n = r.n
                  join Employee e on e.EmployeeID = coalesce(r.EmployeeID, w.EmployeeID)
                  join RosterCentre rc on rc.RosterCentreId = coalesce(r.RosterCentreId, w.RosterCentreId)
                  where e.SiteID = @siteId and " + UserSeesSite("@siteId") + " and " + InIds("rc.RosterCentreId", "rosterCentreIds") + @"
                    and coalesce(r.Date, w.Date) between @dateStart::date and @dateEnd::date
                  order by 1, rc.Name, e.LastName, e.FirstName, coalesce(r.ShiftStart, w.ShiftStart)",
                Factory.FillRosterVarianceDetailedList, P("siteId", siteId), P("rosterCentreIds", rosterCentreIds),
                P("dateStart", dateStart), P("dateEnd", dateEnd), P("userId", userId), P("componentId", componentId));
        }

        /// <summary>The valid roster shifts of the employee on the date, with their hours.</summary>
        public List<RosterVarianceDetailed> ListReportRoster(int? employeeId, DateTime? date)
        {
            // Roster hours come from RosterShiftHours and TimeCardHours is the constant 0, so the
            // rows match the shape of the paired report. Centre and RosterCentre are left-joined,
            // so a roster without a centre still appears, with a null RosterCentre. Both filters
            // are optional; with both null, every valid shift is returned.
            return ReadList<RosterVarianceDetailed>(
                @"select " + RosterDate + @"::timestamp as Date, e.EmployeeID as EmployeeId, rc.Name as RosterCentre, " + RosterShiftHours + @" as RosterHours,
                         0 as TimeCardHours, e.FirstName, e.LastName, rs.DateShiftStarts as RosterShiftStart, rs.DateShiftEnds as RosterShiftEnd,
                         null::timestamp as TimeCardShiftStart, null::timestamp as TimeCardShiftEnd
                  from Roster r
                  join Employee e on e.EmployeeID = r.EmployeeID
                  join RosterShift rs on rs.RosterID = r.RosterID
                  join RosterShiftStatus st on st.RosterShiftStatusID = rs.RosterShiftStatusID and st.IsValidRosterShift
                  left join Centre c on c.CentreId = r.CentreID
                  left join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  where (@employeeId is null or r.EmployeeID = @employeeId) and (@date is null or " + RosterDate + @" = @date::date)
                  order by rs.DateShiftStarts, rs.RosterShiftID",
                Factory.FillRosterVarianceDetailedList, P("employeeId", employeeId), P("date", date));
        }

        /// <summary>The time card shifts of the employee on the date, with their hours.</summary>
        public List<RosterVarianceDetailed> ListReportTimeCard(int? employeeId, DateTime? date)
        {
            // The columns differ from the other RosterVarianceDetailed queries (DateOfShift,
            // DateShiftStarted, DateShiftEnded, ShiftDuration) and are read by
            // PopulateRosterVarianceDetailedForTimeCardList. Shifts that have not ended are
            // included, with a null ShiftDuration.
            return ReadList<RosterVarianceDetailed>(
                @"select e.EmployeeID as EmployeeId, e.LastName, e.FirstName, rc.Name as RosterCentre, tc.DateOfShift, tcs.DateShiftStarted,
                         tcs.DateShiftEnded, " + TimeCardShiftHours + @" as ShiftDuration
                  from TimeCard tc
                  join Employee e on e.EmployeeID = tc.EmployeeID
                  join TimeCardShift tcs on tcs.TimeCardID = tc.TimeCardID
                  left join SubCentre sc on sc.SubCentreId = tcs.SubCentreID
                  left join Centre c on c.CentreId = sc.CentreId
                  left join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  where (@employeeId is null or tc.EmployeeID = @employeeId) and (@date is null or tc.DateOfShift::date = @date::date)
                  order by tcs.DateShiftStarted, tcs.TimeCardShiftID",
                Factory.PopulateRosterVarianceDetailedForTimeCardList, P("employeeId", employeeId), P("date", date));
        }

        /// <summary>
        /// The bonuses paid to each employee from startDate to endDate (either open), which the
        /// payroll reports show as the employee's other wages.
        /// </summary>
        const string Bonuses =
            @"bonuses as (select EmployeeID, sum(BonusAmount) as Amount from EmployeeBonus
                          where (@startDate is null or DatePaid::date >= @startDate::date) and (@endDate is null or DatePaid::date <= @endDate::date)
                          group by EmployeeID)";

        /// <summary>The ended time card shifts from startDate to endDate (either open) with their hours.</summary>
        const string WorkedShifts =
            @"shifts as (select tc.TimeCardID, tc.EmployeeID, tc.Loading as CardLoading, tcs.SubCentreID, tcs.HourlyRate, tcs.Loading, tcs.OvertimeLoading,
                                " + TimeCardShiftHours + @" as Hours,
                                row_number() over (partition by tc.TimeCardID order by tcs.DateShiftStarted, tcs.TimeCardShiftID) as CardShift
                         from TimeCard tc join TimeCardShift tcs on tcs.TimeCardID = tc.TimeCardID and tcs.DateShiftEnded is not null
                         where (@startDate is null or tc.DateOfShift::date >= @startDate::date) and (@endDate is null or tc.DateOfShift::date <= @endDate::date))";

        /// <summary>
        /// Each employee's worked hours, base wage (hours at the shift's rate), loadings (the shifts'
        /// and the cards' own), overtime loadings and other wages (bonuses paid) over the range.
        /// </summary>
        public List<PayrollAnalysis> ListPayrollAnalysis(Guid? userId, int componentId, int siteId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            // WorkedShifts numbers each card's ended shifts as CardShift, and this query adds the
            // card's own loading only on CardShift 1, the first ended shift, so it counts once per
            // card. Example: a card with loading 20 and two shifts with loading 5 each gives 5 +
            // 20 + 5 = 30. Bonuses totals EmployeeBonus by DatePaid over the same open-ended
            // range. Employees appear when they have worked shifts, bonuses or both, and missing
            // totals become 0.
            return ReadList<PayrollAnalysis>(
                "with " + WorkedShifts + ", " + Bonuses + @",
                  worked as (select EmployeeID, sum(Hours) as Hours, sum(Hours * coalesce(HourlyRate, 0)) as BaseWage,
                                    sum(coalesce(Loading, 0) + case when CardShift = 1 then coalesce(CardLoading, 0) else 0 end) as Loading,
                                    sum(coalesce(OvertimeLoading, 0)) as OvertimeLoading
                             from shifts group by EmployeeID)
                  select e.EmployeeID as EmployeeId, e.FirstName, e.LastName, coalesce(w.Hours, 0) as Hours, coalesce(w.BaseWage, 0) as BaseWage,
                         coalesce(w.Loading, 0) as Loading, coalesce(w.OvertimeLoading, 0) as OvertimeLoading, coalesce(b.Amount, 0) as OthersWage
                  from Employee e
                  left join worked w on w.EmployeeID = e.EmployeeID
                  left join bonuses b on b.EmployeeID = e.EmployeeID
                  where e.SiteID = @siteId and " + UserSeesSite("@siteId") + " and " + InIds("e.EmployeeID", "employeeIds") + @"
                    and (w.EmployeeID is not null or b.EmployeeID is not null)
                  order by e.LastName, e.FirstName, e.EmployeeID",
                Factory.FillPayrollAnalysisList, P("siteId", siteId), P("employeeIds", employeeIds), P("startDate", startDate), P("endDate", endDate),
                P("userId", userId), P("componentId", componentId));
        }

        /// <summary>
        /// The payroll analysis by centre, sub-centre and rate: a card's own loading counts where
        /// its first shift was worked, and an employee's bonuses on the employee's first row.
        /// </summary>
        public List<PayrollAnalysisCostCentre> ListPayrollAnalysisByCostCentre(Guid userId, int componentId, int siteId, string centreIds, int? subcentreId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            // Groups worked shifts by centre name, sub-centre name, employee and rate (a null rate
            // counts as 0), so one employee can fill several rows. A card's own loading lands in
            // AdditionalLoading of the group holding its first ended shift. The bonus total goes
            // only on the employee's first row by centre, sub-centre and rate, so summing
            // OthersWage over rows counts it once. Example: an employee who worked two sub-centres
            // gets the bonus on the alphabetically first. Employees with bonuses but no matching
            // shift get no row.
            return ReadList<PayrollAnalysisCostCentre>(
                "with " + WorkedShifts + ", " + Bonuses + @",
                  costCentres as (
                      select c.Name as Centre, sc.Name as SubCentre, s.EmployeeID, coalesce(s.HourlyRate, 0) as HourlyRate, sum(s.Hours) as Hours,
                             sum(s.Hours * coalesce(s.HourlyRate, 0)) as BaseWage,
                             sum(case when s.CardShift = 1 then coalesce(s.CardLoading, 0) else 0 end) as AdditionalLoading,
                             sum(coalesce(s.Loading, 0)) as Loading, sum(coalesce(s.OvertimeLoading, 0)) as OvertimeLoading
                      from shifts s
                      join Employee e on e.EmployeeID = s.EmployeeID
                      join SubCentre sc on sc.SubCentreId = s.SubCentreID
                      join Centre c on c.CentreId = sc.CentreId
                      where e.SiteID = @siteId and " + UserSeesSite("@siteId") + " and " + InIds("c.CentreId", "centreIds") + " and " + InIds("e.EmployeeID", "employeeIds") + @"
                        and (@subcentreId is null or sc.SubCentreId = @subcentreId)
                      group by c.Name, sc.Name, s.EmployeeID, coalesce(s.HourlyRate, 0))
                  select cc.*, e.FirstName, e.LastName,
                         case when row_number() over (partition by cc.EmployeeID order by cc.Centre, cc.SubCentre, cc.HourlyRate) = 1
                              then coalesce(b.Amount, 0) else 0 end as OthersWage
                  from costCentres cc
                  join Employee e on e.EmployeeID = cc.EmployeeID
                  left join bonuses b on b.EmployeeID = cc.EmployeeID
                  order by cc.Centre, cc.SubCentre, e.LastName, e.FirstName, cc.HourlyRate",
                Factory.FillPayrollAnalysisCostCentreList, P("siteId", siteId), P("centreIds", centreIds), P("subcentreId", subcentreId),
                P("employeeIds", employeeIds), P("startDate", startDate), P("endDate", endDate), P("userId", userId), P("componentId", componentId));
        }

        /// <summary>
        /// Each employee's rostered hours, base wage (hours at the roster's rate) and loadings
        /// (shift and overtime) by roster shift status; a roster's own loading is the additional
        /// loading of the status of its first shift.
        /// </summary>
        public List<RosterPayrollAnalysis> ListReportRosterPayrollAnalysis(Guid userId, int componentId, int siteId, string employeeIds, DateTime? startDate, DateTime? endDate)
        {
            // The lateral x gives each roster shift its hours and its place on its roster: one
            // plus the number of the roster's shifts that come earlier by (ShiftNumber,
            // RosterShiftID), compared as a row. Only place 1 adds the roster's own loading, under
            // that shift's status. Example: shifts 1 (status A) and 2 (status B) on a roster with
            // loading 15 put 15 in A's AdditionalLoading and 0 in B's. Every status is counted,
            // valid or not, and Loading adds shift and overtime loadings.
            return ReadList<RosterPayrollAnalysis>(
                @"select st.RosterShiftStatusID, st.Name as RosterShiftStatus, e.EmployeeID, e.FirstName, e.LastName, sum(x.Hours) as Hours,
                         sum(x.Hours * coalesce(r.HourlyRate, 0)) as BaseWage, sum(coalesce(rs.Loading, 0) + coalesce(rs.OvertimeLoading, 0)) as Loading,
                         sum(case when x.RosterShift = 1 then coalesce(r.Loading, 0) else 0 end) as AdditionalLoading
                  from Roster r
                  join Employee e on e.EmployeeID = r.EmployeeID
                  join RosterShift rs on rs.RosterID = r.RosterID
                  join RosterShiftStatus st on st.RosterShiftStatusID = rs.RosterShiftStatusID
                  join lateral (select " + RosterShiftHours + @" as Hours,
                                       (select count(*) from RosterShift o where o.RosterID = r.RosterID
                                        and (o.ShiftNumber, o.RosterShiftID) < (rs.ShiftNumber, rs.RosterShiftID)) + 1 as RosterShift) x on true
                  where e.SiteID = @siteId and " + UserSeesSite("@siteId") + " and " + InIds("e.EmployeeID", "employeeIds") + @"
                    and (@startDate is null or " + RosterDate + @" >= @startDate::date) and (@endDate is null or " + RosterDate + @" <= @endDate::date)
                  group by st.RosterShiftStatusID, st.Name, e.EmployeeID, e.FirstName, e.LastName
                  order by e.LastName, e.FirstName, e.EmployeeID, st.RosterShiftStatusID",
                Factory.FillRosterPayrollAnalysisList, P("siteId", siteId), P("employeeIds", employeeIds), P("startDate", startDate), P("endDate", endDate),
                P("userId", userId), P("componentId", componentId));
        }

        /// <summary>
        /// One row for each ended time card shift of the site's employees from startDate to
        /// endDate, with its hours; the additional loading is the card's own loading, and its total
        /// that of all the employee's cards in the range that have an ended shift.
        /// </summary>
        public List<TimesheetReportItem> ListReportTimeSheets(Guid userId, int componentID, int siteId, string departmentIds, string rosterCentreIds, string employeeIds, DateTime startDate, DateTime endDate)
        {
            // One row per ended time card shift in a sub-centre that has a centre and roster
            // centre; department and employee type are left-joined and may be null.
            // TotalAdditionalLoading is a correlated subquery, so every row of an employee repeats
            // the same sum of card loadings over the range, counting only cards with at least one
            // ended shift. Example: cards with loadings 10 and null give 10 on each of that
            // employee's rows. The dates are required and inclusive; the three id lists are
            // optional.
            return ReadList<TimesheetReportItem>(
                @"select d.Name as Department, rc.Name as RosterCentre, c.Name as Centre, e.EmployeeID, e.LastName, e.FirstName, et.Name as EmploymentType,
                         e.StandardHoursPerWeek, tc.TimeCardID, tcs.HourlyRate, tc.Loading as AdditionalLoading, tc.DateOfShift, tcs.DateShiftStarted,
                         tcs.DateShiftEnded, " + TimeCardShiftHours + @" as ShiftDuration, tcs.Loading, tcs.OvertimeLoading,
                         (select sum(coalesce(t.Loading, 0)) from TimeCard t where t.EmployeeID = e.EmployeeID
                          and t.DateOfShift::date between @startDate::date and @endDate::date
                          and exists (select 1 from TimeCardShift s where s.TimeCardID = t.TimeCardID and s.DateShiftEnded is not null)) as TotalAdditionalLoading
                  from TimeCard tc
                  join Employee e on e.EmployeeID = tc.EmployeeID
                  join TimeCardShift tcs on tcs.TimeCardID = tc.TimeCardID and tcs.DateShiftEnded is not null
                  join SubCentre sc on sc.SubCentreId = tcs.SubCentreID
                  join Centre c on c.CentreId = sc.CentreId
                  join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  left join Department d on d.DepartmentID = rc.DepartmentId
                  left join EmployeeType et on et.EmployeeTypeID = tcs.EmployeeTypeID
                  where e.SiteID = @siteId and " + UserSeesSite("@siteId") + @" and tc.DateOfShift::date between @startDate::date and @endDate::date
                    and " + InIds("rc.DepartmentId", "departmentIds") + " and " + InIds("rc.RosterCentreId", "rosterCentreIds") + @"
                    and " + InIds("e.EmployeeID", "employeeIds") + @"
                  order by d.Name, rc.Name, e.LastName, e.FirstName, e.EmployeeID, tcs.DateShiftStarted",
                Factory.PopulateTimesheetReportItemList, P("siteId", siteId), P("departmentIds", departmentIds), P("rosterCentreIds", rosterCentreIds),
                P("employeeIds", employeeIds), P("startDate", startDate), P("endDate", endDate), P("userId", userId), P("componentId", componentID));
        }

        /// <summary>
        /// For each centre of the organisation with valid shifts in the week: a row of rostered
        /// hours (ItemType 1) and a row of their cost, hours at the rate plus loadings (ItemType
        /// 2), by weekday and in all. isOriginal reads the archived (original) rosters.
        /// </summary>
        public List<RosterShiftSummaryReport> ListRosterShiftSummaryReport(Guid userId, int componentId, int organisationId, int? siteId, string rosterCentreIds, string centreIds, DateTime dateWeekEnding, bool isOriginal)
        {
            // The shifts CTE reads live rosters when isOriginal is false and archived rosters when
            // it is true; the archived branch adds no overtime loading. Only statuses flagged
            // IsValidRosterShift count. The cross join with (1), (2) copies each shift into an
            // hours item and a cost item: 8 hours at 25 with loading 10 give 8 under ItemType 1
            // and 8 × 25 + 10 = 210 under ItemType 2. Each filter clause puts a value in its
            // weekday column (WeekDayID 2 is Monday through 7 Saturday, 1 Sunday), and GrandTotal
            // adds all seven.
            return Read(
                @"with shifts as (
                      select r.CentreID, r.WeekDayID, " + RosterShiftHours + @" as Hours, coalesce(r.HourlyRate, 0) as HourlyRate,
                             coalesce(rs.Loading, 0) + coalesce(rs.OvertimeLoading, 0) as Loading, r.EmployeeID
                      from Roster r join RosterShift rs on rs.RosterID = r.RosterID
                      join RosterShiftStatus st on st.RosterShiftStatusID = rs.RosterShiftStatusID and st.IsValidRosterShift
                      where not @isOriginal and r.DateWeekEnding::date = @dateWeekEnding::date
                      union all
                      select r.CentreID, r.WeekDayID, " + RosterShiftHours + @", coalesce(r.HourlyRate, 0), coalesce(rs.Loading, 0), r.EmployeeID
                      from ArchivedRoster r join ArchivedRosterShift rs on rs.ArchivedRosterId = r.ArchivedRosterID
                      join RosterShiftStatus st on st.RosterShiftStatusID = rs.RosterShiftStatusID and st.IsValidRosterShift
                      where @isOriginal and r.DateWeekEnding::date = @dateWeekEnding::date),
                  items as (
                      select c.CentreId, c.Name, c.DisplayIndex, i.ItemType, s.WeekDayID,
                             case when i.ItemType = 1 then s.Hours else s.Hours * s.HourlyRate + s.Loading end as Value
                      from shifts s
                      join Employee e on e.EmployeeID = s.EmployeeID
                      join Centre c on c.CentreId = s.CentreID
                      join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                      join Department d on d.DepartmentID = rc.DepartmentId
                      cross join (values (1), (2)) i(ItemType)
                      where d.OrganisationID = @organisationId and (@siteId is null or e.SiteID = @siteId) and " + UserSeesSite("e.SiteID") + @"
                        and " + InIds("rc.RosterCentreId", "rosterCentreIds") + " and " + InIds("c.CentreId", "centreIds") + @")
                  select ItemType, Name as Header,
                         coalesce(sum(Value) filter (where WeekDayID = 2), 0) as Monday, coalesce(sum(Value) filter (where WeekDayID = 3), 0) as Tuesday,
                         coalesce(sum(Value) filter (where WeekDayID = 4), 0) as Wednesday, coalesce(sum(Value) filter (where WeekDayID = 5), 0) as Thursday,
                         coalesce(sum(Value) filter (where WeekDayID = 6), 0) as Friday, coalesce(sum(Value) filter (where WeekDayID = 7), 0) as Saturday,
                         coalesce(sum(Value) filter (where WeekDayID = 1), 0) as Sunday, sum(Value) as GrandTotal
                  from items group by CentreId, Name, DisplayIndex, ItemType
                  order by DisplayIndex, Name, CentreId, ItemType",
                reader =>
                {
                    // Rows arrive already grouped and sorted, so each centre's ItemType 1 row
                    // comes just before its ItemType 2 row.
                    List<RosterShiftSummaryReport> list = new List<RosterShiftSummaryReport>();
                    // One RosterShiftSummaryReport per result row, until the reader has no more
                    // rows.
                    while (reader.Read())
                    {
                        // Columns are read by the aliases in the select, so renaming an alias in
                        // the SQL needs the same change here; each weekday column maps to its
                        // *Total property.
                        list.Add(new RosterShiftSummaryReport
                        {
                            ItemType = reader["ItemType"].ToInt(),
                            Header = Utilities.ToString(reader["Header"]),
                            MondayTotal = reader["Monday"].ToDouble(),
                            TuesdayTotal = reader["Tuesday"].ToDouble(),
                            WednesdayTotal = reader["Wednesday"].ToDouble(),
                            ThursdayTotal = reader["Thursday"].ToDouble(),
                            FridayTotal = reader["Friday"].ToDouble(),
                            SaturdayTotal = reader["Saturday"].ToDouble(),
                            SundayTotal = reader["Sunday"].ToDouble(),
                            GrandTotal = reader["GrandTotal"].ToDouble()
                        });
                    }
                    // A week with no valid shifts gives an empty list, because the loop never
                    // runs.
                    return list;
                },
                P("organisationId", organisationId), P("siteId", siteId), P("rosterCentreIds", rosterCentreIds), P("centreIds", centreIds),
                P("dateWeekEnding", dateWeekEnding), P("isOriginal", isOriginal), P("userId", userId), P("componentId", componentId));
        }

        /// <summary>
        /// The roster shifts whose status is not a valid roster shift (leave and the like), added
        /// up for each site, employee, weekday and status over the dates: hours, loadings and cost
        /// (hours at the roster's rate plus loadings).
        /// </summary>
        public List<WageOptimisationReport> ListNonNormalRosterDetails(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateWeekStarting1, DateTime dateWeekEnding2)
        {
            // Keeps only statuses whose IsValidRosterShift is false or null, the opposite of the
            // other roster reports, so a status with a null flag falls here. A shift's cost is its
            // hours at the roster rate plus its shift and overtime loadings: 7 hours at 30 with
            // loadings 12 and 0 cost 222. dateWeekStarting1 and dateWeekEnding2 are bound as
            // @dateStart and @dateEnd and compared inclusively with each roster's own date from
            // RosterDate. Weekday is left-joined, so a missing weekday name leaves Weekday null.
            return ReadList<WageOptimisationReport>(
                @"select e.SiteID, e.EmployeeID as EmployeeId, concat_ws(' ', e.FirstName, e.LastName) as EmployeeName, w.Name as Weekday,
                         r.WeekDayID as WeekdayID, st.RosterShiftStatusID, st.Name as RosterShiftStatus,
                         sum(coalesce(rs.Loading, 0) + coalesce(rs.OvertimeLoading, 0)) as LoadingTotal,
                         sum(" + RosterShiftHours + @" * coalesce(r.HourlyRate, 0) + coalesce(rs.Loading, 0) + coalesce(rs.OvertimeLoading, 0)) as ShiftCostTotal,
                         sum(" + RosterShiftHours + @") as HoursTotal
                  from Roster r
                  join Employee e on e.EmployeeID = r.EmployeeID
                  join RosterShift rs on rs.RosterID = r.RosterID
                  join RosterShiftStatus st on st.RosterShiftStatusID = rs.RosterShiftStatusID and not coalesce(st.IsValidRosterShift, false)
                  join Centre c on c.CentreId = r.CentreID
                  join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  join Department d on d.DepartmentID = rc.DepartmentId
                  left join Weekday w on w.WeekdayID = r.WeekDayID
                  where d.OrganisationID = @organisationId and (@siteId is null or e.SiteID = @siteId) and " + UserSeesSite("e.SiteID") + @"
                    and " + InIds("d.DepartmentID", "departmentIds") + " and " + InIds("rc.RosterCentreId", "rosterCentreIds") + @"
                    and " + InIds("c.CentreId", "centreIds") + @"
                    and " + RosterDate + @" between @dateStart::date and @dateEnd::date
                  group by e.SiteID, e.EmployeeID, e.FirstName, e.LastName, w.Name, r.WeekDayID, st.RosterShiftStatusID, st.Name
                  order by e.SiteID, r.WeekDayID, e.LastName, e.FirstName, e.EmployeeID, st.RosterShiftStatusID",
                Factory.PopulateNonNormalRosterDetailsList, P("organisationId", organisationId), P("siteId", siteId), P("departmentIds", departmentIds),
                P("rosterCentreIds", rosterCentreIds), P("centreIds", centreIds), P("dateStart", dateWeekStarting1), P("dateEnd", dateWeekEnding2),
                P("userId", userId), P("componentId", componentId));
        }

        #endregion
    }
}
