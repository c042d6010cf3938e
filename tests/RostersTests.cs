/*
 * Exercises the time clock's pay rules, loading batch, time cards, rosters, roster archive and
 * reports against a database. Each test builds its own uniquely named organisation with NewPlace
 * and adds rows through Save, AddRoster or AddTimeCard. It then calls the business, service and
 * data layers and checks the stored values or report rows, sometimes reading tables directly
 * through Database.Scalar. All dates hang off the shared Monday and WeekEnding fields. Helper
 * hours are offsets from a day's midnight, so a value above 24 runs into the next day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Pay rules, loading recalculation, time cards, rosters and the
    /// roster and payroll reports. The week ends on Sunday 16 February 2014.
    /// </summary>
    public class RostersTests
    {
        /// <summary>
        /// Tests add hours and days to this date, so Monday.AddHours(22) is 22:00 on 10 February
        /// and Monday.AddDays(1) is the Tuesday.
        /// </summary>
        static readonly DateTime Monday = new DateTime(2014, 2, 10);
        /// <summary>
        /// Rosters and reports take this date as the key of the week, and AddRoster passes it to
        /// GetDate to turn a weekday id into a date.
        /// </summary>
        static readonly DateTime WeekEnding = new DateTime(2014, 2, 16);

        /// <summary>
        /// An organisation with a site, a department, a roster centre, a centre in a loading
        /// category, a sub-centre and a casual employee at $30 an hour.
        /// </summary>
        class Place
        {
            /// <summary>
            /// Record ids of the saved rows. Category is the loading category the Centre belongs
            /// to, and Employee is the casual whose $30 rate NewPlace saves.
            /// </summary>
            public int Org, Site, Department, RosterCentre, Centre, SubCentre, Employee, Category;
            /// <summary>
            /// Random prefix shared by every name of the place, so lookups by name and sorted lists
            /// in a test only meet this place's rows.
            /// </summary>
            public string Name;
        }

        /// <summary>
        /// Stamps the creator, saves the row and returns the id SaveRecord put on it. The cast
        /// assumes RecordId is filled after the save and fits in an int.
        /// </summary>
        static int Save(Common.Record record)
        {
            record.CreatedBy = "setup";
            General.SaveRecord(record);
            return (int)record.RecordId.Value;
        }

        static Place NewPlace()
        {
            // Eight hex characters of a new GUID give each place its own prefix, such as
            // "P3f9a1c2b".
            Place p = new Place { Name = "P" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            p.Org = Save(new Organisation { Name = p.Name, WeekStartDayId = 2 });
            p.Site = Save(new Site { Name = p.Name + " Lodge", OrganisationId = p.Org });
            p.Department = Save(new Department { Name = p.Name + " Rooms", OrganisationId = p.Org });
            // Links the department to the site; the rate test expects each department linked this
            // way to get a rate.
            Save(new SiteDepartment { SiteId = p.Site, DepartmentId = p.Department });
            p.RosterCentre = Save(new RosterCentre { Name = p.Name + " Housekeeping", DepartmentId = p.Department });
            p.Category = Save(new LoadingCategory { Name = "Rooms", OrganisationId = p.Org });
            // Puts the centre both under the roster centre and in the loading category, so reports
            // by roster centre and loadings by category reach the same shifts.
            p.Centre = Save(new Centre { Name = p.Name + " Cleaning", RosterCentreId = p.RosterCentre, LoadingCategoryId = p.Category });
            p.SubCentre = Save(new SubCentre { Name = p.Name + " Level 1", CentreId = p.Centre });
            p.Employee = Save(new Employee { FirstName = "Kim", LastName = p.Name, SiteId = p.Site, StandardHoursPerWeek = 38 });
            // The $30 casual rate in the place's own department, which the rate test expects to
            // survive when the site gains another department.
            Save(new EmployeeRate { EmployeeId = p.Employee, DepartmentId = p.Department, EmployeeTypeId = (int)EmployeeType.Value.Casual, HourlyRate = 30 });
            return p;
        }

        static int NewStatus(string name, bool valid)
        {
            // IsValidRosterShift false is what the leave statuses use, and the variance tests
            // expect such shifts to stay out of worked totals.
            RosterShiftStatus status = new RosterShiftStatus { Name = name, IsValidRosterShift = valid, IsChanged = true };
            RosterMethods.SaveRosterShiftStatus(new List<RosterShiftStatus> { status });
            // The new id is read back from the status object that the save filled in.
            return (int)status.RecordId.Value;
        }

        /// <summary>The site's award has an overtime rule of 18:00 to 23:59 on Mondays and Sundays, 150 % for casuals.</summary>
        static void EveningOvertime(Place p)
        {
            // 1080 and 1439 are 18:00 and 23:59 as minutes after midnight. WeekDays 3 is the mask
            // the first test gets from ticking Monday and Sunday.
            SiteAwardRule(p, new OvertimeRule { OrganisationId = p.Org, Name = "Evenings", TimeStartInMins = 1080, TimeEndInMins = 1439, WeekDays = 3, MinHoursType = 1 });
        }

        /// <summary>The rule, at 150 % for casuals, is the overtime rule of an award of the site.</summary>
        static void SiteAwardRule(Place p, OvertimeRule overtimeRule)
        {
            // The rule is saved first so its id can key the 150 % loading for employee type 4. The
            // award is then linked both to the site and to the rule, and this chain is how the
            // site reaches the rule.
            int rule = Save(overtimeRule);
            Save(new OvertimeLoading { OvertimeRuleId = rule, EmployeeTypeId = 4, LoadingPercentage = 150 });
            int award = Save(new Award { OrganisationId = p.Org, Name = "Award" });
            Save(new SiteAward { SiteId = p.Site, AwardId = award });
            Save(new AwardOvertime { AwardId = award, OvertimeRuleId = rule });
        }

        /// <summary>A roster of the week for the weekday (1 Sunday … 7 Saturday) with shifts from and to the given hours.</summary>
        static Roster AddRoster(Place p, int weekdayId, int statusId, double loading, params double[] hours)
        {
            // The roster is saved before its shifts because each shift needs the roster's
            // RecordId. Its Loading of 1 shows up as the additional loading in the roster payroll
            // report.
            Roster roster = new Roster { EmployeeId = p.Employee, CentreId = p.Centre, WeekdayId = weekdayId, DateWeekEnding = WeekEnding, HourlyRate = 30, EmployeeTypeId = 4, Loading = 1 };
            Save(roster);
            // GetDate gives the date of the weekday inside the week ending WeekEnding; weekday 2
            // gives Monday.
            DateTime day = Utilities.GetDate(WeekEnding, weekdayId);
            roster.RosterShifts = new List<RosterShift>();
            // Hours come in start and end pairs, so an odd count throws on hours[i + 1].
            for (int i = 0; i < hours.Length; i += 2)
            {
                // ShiftNumber counts pairs from 1: hours 9, 13, 14, 18 give shift 1 from 09:00 to
                // 13:00 and shift 2 from 14:00 to 18:00, and an end of 30 is 06:00 the next day.
                // Every shift carries an OvertimeLoading of 4, which the summary and wage reports
                // add into costs.
                RosterShift shift = new RosterShift { RosterId = roster.RecordId.Value, RosterShiftStatusId = statusId, ShiftNumber = i / 2 + 1, DateShiftStarts = day.AddHours(hours[i]), DateShiftEnds = day.AddHours(hours[i + 1]), Loading = loading, OvertimeLoading = 4 };
                Save(shift);
                roster.RosterShifts.Add(shift);
            }
            return roster;
        }

        /// <summary>A time card of the day with shifts from and to the given hours; a NaN end leaves the shift open.</summary>
        static TimeCard AddTimeCard(Place p, DateTime day, double loading, params double[] hours)
        {
            // The card's Loading of 2 is the additional loading the timesheet and payroll reports
            // expect.
            TimeCard card = new TimeCard { EmployeeId = p.Employee, DateOfShift = day, Loading = 2 };
            Save(card);
            for (int i = 0; i < hours.Length; i += 2)
            {
                // A NaN end is stored as null, which leaves the shift open. Each shift is booked
                // to the sub-centre at $30 as type 4, with an OvertimeLoading of 5 that the
                // payroll reports pick up.
                Save(new TimeCardShift { TimeCardId = card.RecordId.Value, SubCentreId = p.SubCentre, HourlyRate = 30, EmployeeTypeId = 4, DateShiftStarted = day.AddHours(hours[i]), DateShiftEnded = double.IsNaN(hours[i + 1]) ? (DateTime?)null : day.AddHours(hours[i + 1]), Loading = loading, OvertimeLoading = 5 });
            }
            return card;
        }

        [Fact]
        public void ShiftsHolidaysAndOvertimeRulesAreSavedWithTheirMinutesMasksAndLoadings()
        {
            Hosting.SignIn("payroll");
            TimeClockDataService data = new TimeClockDataService();
            Place p = NewPlace();
            // Bar is a second category with no loadings, beside the place's Rooms category.
            data.SaveLoadingCategories(new List<LoadingCategoryServiceEntity> { new LoadingCategoryServiceEntity { OrganisationId = p.Org, Name = "Bar" } });
            // Categories are expected in name order.
            Assert.Equal(new[] { "Bar", "Rooms" }, data.ListLoadingCategoryServiceEntity(p.Org).Select(c => c.Name));

            data.SaveShiftLoading(new List<ShiftServiceEntity> { new ShiftServiceEntity {
                // The shift crosses midnight, 22:00 to 06:00 given on the same date; the checks
                // below show that only the times of day are stored.
                OrganisationId = p.Org, Name = "Night", StartOfShift = Monday.AddHours(22), EndOfShift = Monday.AddHours(6), IsCasual = true,
                MondayChecked = true, TuesdayChecked = true, WednesdayChecked = true, ThursdayChecked = true, FridayChecked = true,
                LoadingList = new List<LoadingServiceEntity> { new LoadingServiceEntity { LoadingCategoryId = p.Category, LoadingPercentage = 15 } } } });
            ShiftServiceEntity night = data.ListShiftServiceEntity(p.Org, false).Single();
            // 1320 is 22 × 60 and 360 is 6 × 60. Ticking Monday to Friday gives the mask 62, and
            // IsCasual gives the employee-type mask 8.
            Assert.Equal(new[] { 1320, 360, 62, 8 }, new[] { night.TimeShiftStartInMins, night.TimeShiftEndInMins, night.WeekDays, night.EmployeeTypes });
            Assert.Equal(15, night.LoadingList.Single(l => l.LoadingCategoryId == p.Category).LoadingPercentage);
            Assert.Equal(LoadingServiceEntity.Mode.Shift, night.LoadingList.Single(l => l.LoadingCategoryId == p.Category).LoadingMode);
            // Bar, given no percentage, still appears in the shift's loading list, with a null
            // LoadingId.
            Assert.Null(night.LoadingList.Single(l => l.LoadingCategory == "Bar").LoadingId);

            data.SavePublicHoliday(new List<PublicHolidayServiceEntity> { new PublicHolidayServiceEntity {
                // StartTime is a string and is expected back unchanged.
                OrganisationId = p.Org, Name = "Anzac Day", DateOfPublicHoliday = new DateTime(2014, 4, 25), StartTime = "06:00",
                LoadingList = new List<LoadingServiceEntity> { new LoadingServiceEntity { LoadingCategoryId = p.Category, LoadingPercentageForCasual = 50 } } } });
            PublicHolidayServiceEntity holiday = data.ListPublicHolidayServiceEntity(p.Org).Single();
            Assert.Equal("06:00", holiday.StartTime);
            Assert.Equal(50, holiday.LoadingList.Single(l => l.LoadingCategoryId == p.Category).LoadingPercentageForCasual);

            data.SaveOvertimeLoading(new List<OvertimeRuleServiceEntity> { new OvertimeRuleServiceEntity {
                OrganisationId = p.Org, Name = "Evenings", TimeStart = Monday.AddHours(18), TimeEnd = Monday.AddHours(23).AddMinutes(59), MondayChecked = true, SundayChecked = true,
                LoadingList = new List<OvertimeLoadingServiceEntity> { new OvertimeLoadingServiceEntity { EmployeeTypeId = 4, LoadingPercentage = 150 } } } });
            // The rule is read back through LoadingMethods, not the service, to check the stored
            // minutes and mask.
            OvertimeRule rule = LoadingMethods.ListOvertimeRule(p.Org, null, false).Single();
            // 18:00 becomes 1080, 23:59 becomes 1439, and Monday plus Sunday give 3.
            Assert.Equal(new[] { 1080, 1439, 3 }, new[] { rule.TimeStartInMins, rule.TimeEndInMins, rule.WeekDays });
            Assert.Equal(150, new DataLayer().ListOvertimeLoading((int)rule.RecordId).Single(l => l.EmployeeTypeId == 4).LoadingPercentage);
            // Rooms, which the centre and the saved shift and holiday loadings refer to, cannot be
            // deleted. Bar, which nothing refers to, can be deleted.
            Assert.False(data.ListLoadingCategoryServiceEntity(p.Org).Single(c => c.Name == "Rooms").CanDelete);
            Assert.True(data.ListLoadingCategoryServiceEntity(p.Org).Single(c => c.Name == "Bar").CanDelete);
        }

        [Fact]
        public void AnAwardLinksShiftsRulesAndPayLevelsAndSitesTakeAwardsAndHolidays()
        {
            Hosting.SignIn("payroll");
            Place p = NewPlace();
            // 62 is the Monday-to-Friday mask and 8 the casual mask found in the first test.
            int night = Save(new Shift { OrganisationId = p.Org, Name = "Night", WeekDays = 62, EmployeeTypes = 8 });
            int weekend = Save(new Shift { OrganisationId = p.Org, Name = "Weekend", WeekDays = 65, EmployeeTypes = 8 });
            int rule = Save(new OvertimeRule { OrganisationId = p.Org, Name = "Evenings" });
            int level = Save(new PayLevel { OrganisationId = p.Org, Name = "Level 1", Payrate = 25 });
            AwardService awards = new AwardService();
            // FortnightStartWeek 2 is checked again later through the site's award.
            awards.SaveAwardServiceEntity(new List<AwardServiceEntity> { new AwardServiceEntity { OrganisationId = p.Org, Name = "Hospitality", FortnightStartWeek = 2,
                ShiftList = new List<AwardShiftServiceEntity> { new AwardShiftServiceEntity { ShiftId = night }, new AwardShiftServiceEntity { ShiftId = weekend } },
                OvertimeRuleList = new List<AwardOvertimeRuleServiceEntity> { new AwardOvertimeRuleServiceEntity { OvertimeRuleId = rule } }, PayLevelList = new List<AwardPayLevel>() } });
            // Shift and rule names come back joined onto the award's link lists.
            AwardServiceEntity award = awards.ListAwardServiceEntity(p.Org).Single();
            Assert.Equal(new[] { "Night", "Weekend" }, award.ShiftList.Select(s => s.ShiftName));
            Assert.Equal("Evenings", award.OvertimeRuleList.Single().OvertimeRuleName);

            int awardId = (int)award.AwardId.Value;
            // The listed award is edited and saved again. Dropping Weekend from ShiftList must
            // remove that link, and the added pay level must be stored.
            award.ShiftList.RemoveAll(s => s.ShiftId == weekend);
            award.PayLevelList.Add(new AwardPayLevel { AwardId = awardId, PayLevelId = level });
            awards.SaveAwardServiceEntity(new List<AwardServiceEntity> { award });
            award = awards.ListAwardServiceEntity(p.Org).Single();
            Assert.Equal("Night", award.ShiftList.Single().ShiftName);
            Assert.Equal("Level 1", award.PayLevelList.Single().PayLevelName);

            // Linking the award to the site is what makes its shifts, rules and pay levels appear
            // in the site-level lists below.
            new SiteService().SaveSiteAwardServiceEntity(new SiteAwardServiceEntity { SiteId = p.Site, AwardId = awardId });
            Assert.Equal("Hospitality", new SiteService().ListSiteAwardServiceEntity(p.Site).Single().AwardName);
            Assert.Equal(2, LoadingMethods.ListSiteAward(p.Site).Single().FortnightStartWeek);
            // Only Night is left, because Weekend was unlinked from the award before the site took
            // it.
            Assert.Equal(new[] { "Night" }, new DataLayer().ListShiftForSite(p.Site, false).Select(s => s.Name));
            Assert.Equal(new[] { "Evenings" }, LoadingMethods.ListOvertimeRule(null, p.Site, false).Select(r => r.Name));
            Assert.Equal(new[] { level }, EmployeeMethods.ListPayLevels(null, p.Site, false).Select(l => l.PayLevelID));

            // Two holidays are saved but only Labour Day is linked to the site, so both site lists
            // return only that one.
            int holiday = Save(new PublicHoliday { OrganisationId = p.Org, Name = "Labour Day", DateOfPublicHoliday = new DateTime(2014, 3, 10) });
            Save(new PublicHoliday { OrganisationId = p.Org, Name = "Easter Monday", DateOfPublicHoliday = new DateTime(2014, 4, 21) });
            TimeClockDataService data = new TimeClockDataService();
            data.SaveSitePublicHolidayServiceEntity(new SitePublicHolidayServiceEntity { SiteId = p.Site, PublicHolidayId = holiday });
            Assert.Equal("Labour Day", data.ListSitePublicHolidayServiceEntity(p.Site).Single().PublicHolidayName);
            Assert.Equal(new[] { holiday }, new DataLayer().ListPublicHoliday(null, p.Site).Select(h => (int)h.RecordId));

            // Deleting the award is expected to remove its site link as well.
            awards.DeleteAward(awardId);
            Assert.Empty(awards.ListAwardServiceEntity(p.Org));
            Assert.Empty(new SiteService().ListSiteAwardServiceEntity(p.Site));
        }

        [Fact]
        public void DeletingAShiftHolidayOrRuleDeletesItsLoadingsAndLinksAndLegacyOnesAreHidden()
        {
            Hosting.SignIn("payroll");
            Place p = NewPlace();
            int award = Save(new Award { OrganisationId = p.Org, Name = "Award" });
            Save(new SiteAward { SiteId = p.Site, AwardId = award });
            int shift = Save(new Shift { OrganisationId = p.Org, Name = "Night" });
            // ListShift with false leaves this legacy shift out; with true both shifts come back.
            Save(new Shift { OrganisationId = p.Org, Name = "Old", IsLegacy = true });
            Save(new ShiftLoading { ShiftId = shift, LoadingCategoryId = p.Category, LoadingPercentage = 15 });
            Save(new AwardShift { AwardId = award, ShiftId = shift });
            int rule = Save(new OvertimeRule { OrganisationId = p.Org, Name = "Evenings" });
            Save(new OvertimeLoading { OvertimeRuleId = rule, EmployeeTypeId = 4, LoadingPercentage = 150 });
            Save(new AwardOvertime { AwardId = award, OvertimeRuleId = rule });
            int holiday = Save(new PublicHoliday { OrganisationId = p.Org, Name = "Labour Day", DateOfPublicHoliday = new DateTime(2014, 3, 10) });
            Save(new PublicHolidayLoading { PublicHolidayId = holiday, LoadingCategoryId = p.Category, LoadingPercentageForCasual = 50 });
            Save(new SitePublicHoliday { SiteId = p.Site, PublicHolidayId = holiday });
            Assert.Equal(new[] { "Night" }, OrganisationMethods.ListShift(p.Org, false).Select(s => s.Name));
            Assert.Equal(2, OrganisationMethods.ListShift(p.Org, true).Count);
            // The listed shift's AwardId comes from the AwardShift link saved above.
            Assert.Equal(award, OrganisationMethods.ListShift(p.Org, false).Single().AwardId);

            TimeClockDataService data = new TimeClockDataService();
            data.DeleteShift(shift);
            data.DeleteOvertimeRule(rule);
            // A holiday is deleted by saving it with IsDeleted set, not through a delete call.
            data.SavePublicHoliday(new List<PublicHolidayServiceEntity> { new PublicHolidayServiceEntity { PublicHolidayId = holiday, IsDeleted = true } });

            DataLayer dl = new DataLayer();
            // Each deletion is expected to take its loadings and its award or site links with it.
            Assert.Empty(dl.ListShiftLoading(shift));
            Assert.Empty(LoadingMethods.ListAwardShift(award));
            Assert.Empty(dl.ListOvertimeLoading(rule));
            Assert.Empty(dl.ListAwardOvertimeRule(award));
            Assert.Empty(dl.ListPublicHolidayLoading(holiday));
            Assert.Empty(LoadingMethods.ListSitePublicHoliday(p.Site));
            Assert.Empty(OrganisationMethods.ListPublicHoliday(p.Org));
        }

        [Fact]
        public void TheLoadingBatchClearsTheLoadingsOfLeaveShiftsInItsDepartmentsAndDates()
        {
            Place p = NewPlace();
            int leave = NewStatus("Annual leave", false);
            // Both of the place's rosters are Monday leave shifts with loading 12. The second is
            // then moved a week on by changing DateWeekEnding and saving again, which puts it
            // outside Monday to WeekEnding.
            Roster inWeek = AddRoster(p, 2, leave, 12, 9, 17);
            Roster nextWeek = AddRoster(p, 2, leave, 12, 9, 17);
            nextWeek.DateWeekEnding = WeekEnding.AddDays(7);
            General.SaveRecord(nextWeek);
            Place other = NewPlace();
            // Same kind of roster, but under another place's site and department.
            Roster otherDepartment = AddRoster(other, 2, leave, 12, 9, 17);

            // The batch covers the place's site, both departments and the week. It returns a job
            // id.
            int jobId = new TimeClockDataService().UpdateLoadingBatch(p.Site, new List<int> { p.Department, other.Department }, Monday, WeekEnding, false, true, false, "payroll");
            // Polls the BatchJob row while its status stays 1, at most 100 times at 100 ms, about
            // ten seconds. A job still at 1 after that fails the next check.
            for (int i = 0; i < 100 && Convert.ToInt32(Database.Scalar("select BatchJobStatusID from BatchJob where BatchJobID = @p0", jobId)) == 1; i++)
            {
                Thread.Sleep(100);
            }

            // 4 is the status the test expects once the batch has run.
            Assert.Equal(4, Convert.ToInt32(Database.Scalar("select BatchJobStatusID from BatchJob where BatchJobID = @p0", jobId)));
            // The stored Params names the site and "All Departments" even though two department
            // ids were passed.
            Assert.StartsWith("Update Loadings : " + p.Name + " Lodge, All Departments, From ", (string)Database.Scalar("select Params from BatchJob where BatchJobID = @p0", jobId));
            // Only the leave shift inside the dates and site loses its loading. Next week's keeps
            // 12, and so does the other place's, whose department was passed but whose site was
            // not.
            Assert.Equal(0, RosterMethods.ListRosterShift(inWeek.RecordId.Value).Single().Loading);
            Assert.Equal(12, RosterMethods.ListRosterShift(nextWeek.RecordId.Value).Single().Loading);
            Assert.Equal(12, RosterMethods.ListRosterShift(otherDepartment.RecordId.Value).Single().Loading);
        }

        [Fact]
        public void TheTimeCardCheckFindsTodaysOrYesterdaysOpenShift()
        {
            Place p = NewPlace();
            TimeCardService cards = new TimeCardService();
            // The employee has no card yet.
            Assert.Equal(TimeCardStatusTypes.NoShift, cards.CheckTimeCardShift(p.Employee, Monday).Status);

            // CreatedBy is set by hand because this goes through the service instead of Save.
            cards.SaveTimeCard(new TimeCard { EmployeeId = p.Employee, DateOfShift = Monday, CreatedBy = "kim" });
            // Asking at 15:00 on Monday finds the card dated that Monday.
            TimeCard card = cards.GetTimeCard(p.Employee, Monday.AddHours(15));
            Save(new TimeCardShift { TimeCardId = card.RecordId.Value, SubCentreId = p.SubCentre, DateShiftStarted = Monday.AddHours(9), DateShiftEnded = Monday.AddHours(13) });
            // No end time, so this shift is open.
            Save(new TimeCardShift { TimeCardId = card.RecordId.Value, SubCentreId = p.SubCentre, DateShiftStarted = Monday.AddHours(14) });

            // At 20:00 the open 14:00 shift counts as today's started shift, and its card comes
            // back with it.
            TimeCardStatus today = cards.CheckTimeCardShift(p.Employee, Monday.AddHours(20));
            Assert.Equal(TimeCardStatusTypes.TodayShiftStarted, today.Status);
            Assert.Equal(Monday.AddHours(14), today.DateShiftStarted);
            Assert.Equal(card.RecordId, today.CurrentTimeCard.RecordId);
            // On Tuesday the open Monday shift shows as yesterday's.
            Assert.Equal(TimeCardStatusTypes.HasYesterdayShift, cards.CheckTimeCardShift(p.Employee, Monday.AddDays(1)).Status);
            // With true only the ended shift is listed. With false both are, the open one last
            // with a null end.
            Assert.Equal(1, cards.ListTimeCardShift(card.RecordId.Value, true).Count);
            List<TimeCardShift> shifts = cards.ListTimeCardShift(card.RecordId.Value, false);
            Assert.Equal(new DateTime?[] { Monday.AddHours(13), null }, shifts.Select(s => s.DateShiftEnded));

            // After the open shift is deleted no open shift remains, and no archived card is
            // expected for this card.
            cards.DeleteTimeCardShift(shifts[1]);
            Assert.Equal(TimeCardStatusTypes.NoShift, cards.CheckTimeCardShift(p.Employee, Monday.AddDays(1)).Status);
            Assert.Null(TimeCardMethods.GetArchivedTimeCard(card.RecordId.Value));

            // The rule is added after the shifts were saved, so only the save below can apply it.
            EveningOvertime(p);
            TimeCardShift evening = shifts[0];
            // 17:30 to 19:00 overlaps the 18:00 to 23:59 window by one hour.
            evening.DateShiftStarted = Monday.AddHours(17.5);
            evening.DateShiftEnded = Monday.AddHours(19);
            evening.HourlyRate = 30;
            evening.EmployeeTypeId = 4;
            cards.SaveTimeCardShiftList(p.Employee, Monday, "mgr", p.Site, new List<TimeCardShift> { evening });
            // 15 is one hour × $30 × 50 %, the extra above 100 % for the hour inside the window.
            Assert.Equal(15, cards.ListTimeCardShift(card.RecordId.Value, true).Single().OvertimeLoading, 2);
        }

        [Fact]
        public void AWeeklyOvertimeRuleCountsOnlyTheHoursOfTheShiftsOwnWeek()
        {
            Place p = NewPlace();
            // Eight hours a week with MinHoursType 2 over the whole-week mask, linked to the site
            // through an award.
            SiteAwardRule(p, new OvertimeRule { OrganisationId = p.Org, Name = "Over 8 a week", MinHours = 8, MinHoursType = 2, WeekDays = (int)OvertimeRule.WeekDayValues.EntireWeek });

            // Friday of the week before, in the same fortnight, then ten hours on Wednesday with no Monday shift between.
            AddTimeCard(p, Monday.AddDays(-3), 0, 9, 17);
            // Ten hours, 09:00 to 19:00.
            TimeCard wednesday = AddTimeCard(p, Monday.AddDays(2), 0, 9, 19);
            TimeCardService cards = new TimeCardService();
            // Re-saves Wednesday's own shifts so their overtime is worked out under the rule.
            cards.SaveTimeCardShiftList(p.Employee, Monday.AddDays(2), "mgr", p.Site, cards.ListTimeCardShift(wednesday.RecordId.Value, true));
            // 30 is (10 − 8) hours × $30 × 50 %. Counting the previous Friday's 8 hours as well
            // would make all 10 Wednesday hours overtime and give 150.
            Assert.Equal(30, cards.ListTimeCardShift(wednesday.RecordId.Value, true).Single().OvertimeLoading, 2);
        }

        [Fact]
        public void AnEmployeesRosterWeekIsSavedListedAndArchived()
        {
            Hosting.SignIn("manager");
            Place p = NewPlace();
            int leave = NewStatus("Annual leave", false);
            EmployeeService service = new EmployeeService();
            // A week for the employee at the centre, with Monday and Tuesday leave rosters built
            // in memory without ids.
            EmployeeRosterShift week = new EmployeeRosterShift { SiteId = p.Site, CentreId = p.Centre, EmployeeId = p.Employee, DateWeekEnding = WeekEnding, Rosters = new List<Roster>() };
            foreach (int weekday in new[] { 2, 3 })
            {
                DateTime day = Utilities.GetDate(WeekEnding, weekday);
                week.Rosters.Add(new Roster { EmployeeId = p.Employee, CentreId = p.Centre, WeekdayId = weekday, DateWeekEnding = WeekEnding, HourlyRate = 30, EmployeeTypeId = 4,
                    RosterShifts = new List<RosterShift> { new RosterShift { ShiftNumber = 1, RosterShiftStatusId = leave, DateShiftStarts = day.AddHours(9), DateShiftEnds = day.AddHours(17) } } });
            }
            // A null result from the save is taken as success.
            Assert.Null(service.SaveEmployeeRosterShift(week));

            EmployeeRosterShift listed = service.ListEmployeeRosterShift(p.Site, p.Centre, p.Employee, WeekEnding, false, false).Single();
            Assert.Equal(new[] { 2, 3 }, listed.Rosters.Select(r => r.WeekdayId));
            // Tuesday's roster is listed second, and its shift ends at 17:00 on 11 February.
            Assert.Equal(Monday.AddDays(1).AddHours(17), listed.Rosters[1].RosterShifts.Single().DateShiftEnds);
            // Asking by Tuesday's date finds only that day's roster; null is passed for the
            // centre.
            Roster tuesday = service.ListEmployeeRosterShiftByDate(p.Site, null, p.Employee, Monday.AddDays(1)).Single().Rosters.Single();
            Assert.Equal(3, tuesday.WeekdayId);
            Assert.Equal(2, service.ListRoster(p.Employee, p.Centre, WeekEnding).Count);
            Assert.Equal(leave, service.ListRosterShift((int)tuesday.RecordId).Single().RosterShiftStatusId);
            Assert.Contains(service.ListRosterShiftStatus(), s => s.RosterShiftStatusId == leave && !s.IsValidRosterShift);
            // The employee is passed as a string. One row comes back per shift, each naming the
            // centre.
            Assert.Equal(new[] { p.Name + " Cleaning", p.Name + " Cleaning" }, service.ListTinyRosterShift(WeekEnding, p.Employee.ToString(), false).Select(s => s.CentreName));

            DataLayer dl = new DataLayer();
            // Saving the week also archived the rosters: the archived Tuesday roster keeps the $30
            // rate and its shift's 09:00 start.
            Assert.Equal(30, dl.GetExistingArchivedRoster(tuesday.RecordId.Value).HourlyRate);
            Assert.Equal(Monday.AddDays(1).AddHours(9), dl.ListExistingArchivedRosterShift(tuesday.RecordId.Value).Single().DateShiftStarts);
            List<ArchivedRoster> archive = dl.ListEmployeeArchivedRosterShift(p.Employee, p.Centre, WeekEnding);
            // The week's archive lists seven entries, and only those for weekdays 2 and 3 carry a
            // record id.
            Assert.Equal(7, archive.Count);
            Assert.Equal(new[] { 2, 3 }, archive.Where(a => a.NullableRecordId != null).Select(a => a.WeekDayId));

            EveningOvertime(p);
            int rostered = NewStatus("Rostered", true);
            // Eight rows of three slots, each "start,end,status", with zero-length entries in the
            // unused slots. Row 2 lines up with weekday 2, Monday, as the ids list below shows by
            // putting the roster id in the same slot.
            object[][] days = Enumerable.Range(0, 8).Select(d => new object[] { "00:00,00:00,1", "00:00,00:00,1", "00:00,00:00,1" }).ToArray();
            // Monday 22:00 to 06:00 in the Rostered status.
            days[2][0] = "22:00,06:00," + rostered;
            // Null ids make new rosters, here for employee type 4 at $30.
            service.ProcessCompletedRosters(Enumerable.Repeat<long?>(null, 8).ToList(), days, p.Employee, 4, 30, p.Centre, WeekEnding, false, "mgr");
            // Reads the overtime loading of the only shift in this test's new status.
            Func<object> night = () => Database.Scalar("select OvertimeLoading from RosterShift where RosterShiftStatusId = @p0", rostered);
            // 29.75 is 119 minutes, 22:00 to 23:59, at $0.25 a minute, that is $30 × 50 % ÷ 60.
            // The window stops at 23:59, so nothing later counts.
            Assert.Equal(29.75, Convert.ToDouble(night()), 2);
            List<long?> ids = Enumerable.Repeat<long?>(null, 8).ToList();
            // Putting the roster id in slot 2 makes the second call update that roster instead of
            // adding one.
            ids[2] = Convert.ToInt64(Database.Scalar("select RosterId from RosterShift where RosterShiftStatusId = @p0", rostered));
            days[2][0] = "21:00,06:00," + rostered;
            service.ProcessCompletedRosters(ids, days, p.Employee, 4, 30, p.Centre, WeekEnding, false, "mgr");
            // 44.75 is 179 minutes, 21:00 to 23:59, at $0.25 a minute.
            Assert.Equal(44.75, Convert.ToDouble(night()), 2);

            // The grid's save of the week, moved back to 22:00, stores the rule's overtime, not the listed one.
            EmployeeRosterShift edited = service.ListEmployeeRosterShift(p.Site, p.Centre, p.Employee, WeekEnding, false, false).Single();
            RosterShift monday = edited.Rosters.SelectMany(r => r.RosterShifts).Single(s => s.RosterShiftStatusId == rostered);
            // Moves the listed 21:00 start one hour on, to 22:00.
            monday.DateShiftStarts = monday.DateShiftStarts.AddHours(1);
            service.SaveEmployeeRosterShift(edited);
            // Back to 29.75, worked out again from the new times.
            Assert.Equal(29.75, Convert.ToDouble(night()), 2);

            // The list save passes over an entry with nothing rostered and still saves the next one's week.
            DateTime next = WeekEnding.AddDays(7);
            EmployeeRosterShift nextWeek = new EmployeeRosterShift { SiteId = p.Site, CentreId = p.Centre, EmployeeId = p.Employee, DateWeekEnding = next, Rosters = new List<Roster> {
                new Roster { EmployeeId = p.Employee, CentreId = p.Centre, WeekdayId = 2, DateWeekEnding = next, HourlyRate = 30, EmployeeTypeId = 4,
                    RosterShifts = new List<RosterShift> { new RosterShift { ShiftNumber = 1, RosterShiftStatusId = leave, DateShiftStarts = Monday.AddDays(7).AddHours(9), DateShiftEnds = Monday.AddDays(7).AddHours(17) } } } } };
            service.SaveEmployeeRosterShiftList(new List<EmployeeRosterShift> { new EmployeeRosterShift { SiteId = p.Site, DateWeekEnding = next, Rosters = new List<Roster>() }, nextWeek });
            // Only nextWeek's Monday roster is stored for the following week.
            Assert.Single(service.ListRoster(p.Employee, p.Centre, next));
        }

        [Fact]
        public void TimeCardsShowAsTheEmployeesActualWeek()
        {
            Place p = NewPlace();
            // A Monday card with shifts from 09:00 to 13:00 and 14:00 to 18:00, and a second card
            // on the Monday after WeekEnding.
            AddTimeCard(p, Monday, 0, 9, 13, 14, 18);
            AddTimeCard(p, WeekEnding.AddDays(1), 0, 9, 13);
            EmployeeService service = new EmployeeService();

            // The true flag lists time cards as rosters, and null asks for every employee at the
            // centre. The later card falls outside the week, so one Monday roster comes back.
            Roster monday = service.ListEmployeeRosterShift(p.Site, p.Centre, null, WeekEnding, false, true).Single().Rosters.Single();
            Assert.Equal(2, monday.WeekdayId);
            // The two card shifts are numbered 1 and 2.
            Assert.Equal(new[] { 1, 2 }, monday.RosterShifts.Select(s => s.ShiftNumber));
            // The employee id is followed by ",0". Skipping the first row leaves the shift that
            // starts at 14:00.
            Assert.Equal(new[] { Monday.AddHours(14) }, service.ListTinyRosterShift(WeekEnding, p.Employee + ",0", true).Skip(1).Select(s => s.DateShiftStarts));
            // With false only real rosters are listed, and the place has none.
            Assert.Empty(service.ListEmployeeRosterShift(p.Site, p.Centre, null, WeekEnding, false, false));
        }

        [Fact]
        public void VarianceReportsSetRosteredAgainstWorkedHours()
        {
            Place p = NewPlace();
            // Gives a user for the site and a component id through the out argument; the reports
            // filter on both, as the check with component + 1 shows.
            Guid user = Database.Viewer(p.Site, out int component);
            int valid = NewStatus("Rostered", true);
            int leave = NewStatus("Sick leave", false);
            // Monday is rostered as two 4-hour shifts with loading 36; Tuesday is 8 hours of sick
            // leave.
            AddRoster(p, 2, valid, 36, 9, 13, 14, 18);
            AddRoster(p, 3, leave, 0, 9, 17);
            // Monday is worked 09:00 to 13:30 and 14:00 to 18:00, 8.5 hours. Tuesday's card is
            // left open.
            AddTimeCard(p, Monday, 0, 9, 13.5, 14, 18);
            AddTimeCard(p, Monday.AddDays(1), 0, 9, double.NaN);
            TimeClockDataService data = new TimeClockDataService();
            string rosterCentre = p.RosterCentre.ToString();

            // Only Monday gives a row: 8 rostered hours against 8.5 worked.
            RosterVarianceReportItem day = data.ListReportRosterVariance(user, component, p.Site, rosterCentre, Monday, WeekEnding).Single();
            Assert.Equal(new object[] { Monday, p.Name + " Housekeeping", 8m, 8.5m }, new object[] { day.Date, day.RosterCentre, day.RosterHours, day.TimeCardHours });
            // Roster centre "0" matches nothing.
            Assert.Empty(data.ListReportRosterVariance(user, component, p.Site, "0", Monday, WeekEnding));
            Assert.Empty(data.ListReportRosterVariance(user, component + 1, p.Site, rosterCentre, Monday, WeekEnding));

            // An empty roster centre string still returns the two Monday pairs, with ends at 13:30
            // and 18:00 and 4 rostered hours each.
            List<RosterVarianceDetailed> detail = data.ReportRosterVarianceDetailed(user, component, p.Site, "", Monday, WeekEnding);
            Assert.Equal(new[] { Monday.AddHours(13.5), Monday.AddHours(18) }, detail.Select(d => d.TimeCardShiftEnd));
            Assert.Equal(new[] { 4.0, 4.0 }, detail.Select(d => d.RosterHours));
            // The detail page for the employee's Monday sets rostered 4 and 4 against worked 4.5
            // and 4.
            RosterVarianceDetailPageInfo page = data.ListReportRosterVarianceDetail(p.Employee, Monday);
            Assert.Equal(new[] { 4.0, 4.0 }, page.RosterShifts.Select(s => s.RosterHours));
            Assert.Equal(new[] { 4.5, 4.0 }, page.TimecardShifts.Select(s => s.TimeCardHours));

            // Monday gives hours of 8 and a cost of 8 × 30 + 2 × (36 + 4) = 320, each shift adding
            // its loading 36 and overtime loading 4. Tuesday's leave adds nothing to either row.
            List<RosterShiftSummaryReport> summary = new EmployeeService().ListRosterShiftSummaryReport(user, component, p.Org, p.Site, null, null, WeekEnding, false);
            Assert.Equal(new[] { 8.0, 8 * 30 + 2 * (36 + 4.0) }, summary.Select(s => s.MondayTotal));
            Assert.Equal(new[] { 0.0, 0.0 }, summary.Select(s => s.TuesdayTotal));

            // Only the Tuesday leave roster is listed: 8 hours costing 8 × 30 + 4 = 244, the base
            // plus the shift's overtime loading, with loading 0.
            WageOptimisationReport nonNormal = new DataLayer().ListNonNormalRosterDetails(user, component, p.Org, p.Site, null, null, null, Monday, WeekEnding).Single();
            Assert.Equal(new object[] { 3, "Tuesday", "Sick leave", 8m, 8 * 30 + 4m }, new object[] { nonNormal.WeekdayId, nonNormal.Weekday, nonNormal.RosterShiftStatus, nonNormal.HoursTotal, nonNormal.ShiftCostTotal });
        }

        [Fact]
        public void ANewRosterIsMirroredIntoTheOriginalRosterUntilDeleted()
        {
            Place p = NewPlace();
            Guid user = Database.Viewer(p.Site, out int component);
            int valid = NewStatus("Rostered", true);
            // Monday 22:00 to Tuesday 06:00 with loading 36.
            Roster roster = AddRoster(p, 2, valid, 36, 22, 30);
            // Archived twice, the second time after the end moves to 04:00, 28 hours on. The same
            // archived shift is expected to be updated, not doubled.
            RosterMethods.ArchiveCompleteRoster(roster, roster.RosterShifts.ToList(), false);
            roster.RosterShifts[0].DateShiftEnds = Monday.AddHours(28);
            RosterMethods.ArchiveCompleteRoster(roster, roster.RosterShifts.ToList(), false);

            DataLayer dl = new DataLayer();
            // The single archived shift keeps the roster shift's id.
            Assert.Equal(roster.RosterShifts[0].RecordId, dl.ListExistingArchivedRosterShift(roster.RecordId.Value).Single().RosterShiftId);
            // The true flag reads the archived original roster; the roster centre and centre are
            // passed as id strings.
            List<RosterShiftSummaryReport> original = RosterMethods.ListRosterShiftSummaryReport(user, component, p.Org, null, p.RosterCentre.ToString(), p.Centre.ToString(), WeekEnding, true);
            // 6 hours costing 6 × 30 + 36 = 216. Unlike the live summary, no overtime loading is
            // added here.
            Assert.Equal(new[] { 6.0, 6 * 30 + 36.0 }, original.Select(s => s.MondayTotal));

            // true as the last argument removes the roster and its shifts from the archive.
            RosterMethods.ArchiveCompleteRoster(roster, roster.RosterShifts, true);
            Assert.Null(dl.GetExistingArchivedRoster(roster.RecordId.Value));
            Assert.Empty(dl.ListExistingArchivedRosterShift(roster.RecordId.Value));
        }

        [Fact]
        public void PayrollReportsAddUpHoursAtTheirRatesLoadingsAndBonuses()
        {
            Place p = NewPlace();
            Guid user = Database.Viewer(p.Site, out int component);
            // Monday 22:00 to Tuesday 06:00 worked with loading 36, then an open Tuesday shift and
            // a $100 bonus paid on Monday.
            AddTimeCard(p, Monday, 36, 22, 30);
            AddTimeCard(p, Monday.AddDays(1), 0, 9, double.NaN);
            Save(new EmployeeBonus { EmployeeId = p.Employee, DatePaid = Monday, BonusAmount = 100 });
            int valid = NewStatus("Rostered", true);
            // A roster with the same hours and loading as the worked shift.
            AddRoster(p, 2, valid, 36, 22, 30);
            TimeClockDataService data = new TimeClockDataService();
            string employee = p.Employee.ToString();

            // One row for the Monday shift: casual, 8 hours at $30, loading 36, the shift's
            // overtime loading 5 and the card's additional loading 2.
            TimesheetReportItem sheet = data.ListReportTimeSheets(user, component, p.Site, p.Department.ToString(), "", employee, Monday, WeekEnding).Single();
            Assert.Equal(new object[] { "Casual", 8m, 30m, 36m, 5m, 2m, 2m }, new object[] { sheet.EmploymentType, sheet.ShiftDuration, sheet.HourlyRate, sheet.Loading, sheet.OvertimeLoading, sheet.AdditionalLoading, sheet.TotalAdditionalLoading });

            PayrollAnalysis pay = data.ListPayrollAnalysis(user, component, p.Site, employee, Monday, WeekEnding).Single();
            // 383 is 240 base (8 × 30) + 38 loading (36 plus the card's 2) + 5 overtime + 100
            // bonus.
            Assert.Equal(new[] { 8m, 240m, 38m, 5m, 100m, 383m }, new[] { pay.Hours, pay.BaseWage, pay.Loading, pay.OvertimeLoading, pay.OthersWage, pay.Total });
            // Filtered to the centre, sub-centre and employee.
            PayrollAnalysisCostCentre cost = data.ListPayrollAnalysisByCostCentre(user, component, p.Site, p.Centre.ToString(), p.SubCentre, employee, Monday, WeekEnding).Single();
            Assert.Equal(p.Name + " Level 1", cost.SubCentre);
            // Here the card's 2 is kept apart from the shift's 36, and the total is still 383.
            Assert.Equal(new[] { 2m, 36m, 100m, 383m }, new[] { cost.AdditionalLoading, cost.Loading, cost.OthersWage, cost.Total });
            // From the following Monday with no end date nothing is found, since every card and
            // the bonus fall earlier.
            Assert.Empty(data.ListPayrollAnalysis(user, component, p.Site, employee, WeekEnding.AddDays(1), null));

            RosterPayrollAnalysis rostered = data.ListReportRosterPayrollAnalysis(user, component, p.Site, employee, Monday, WeekEnding).Single();
            // 8 hours and 240 base. The loading of 40 matches the shift's 36 plus its overtime
            // loading of 4, and the additional 1 is the roster's own Loading.
            Assert.Equal(new[] { 8m, 240m, 40m, 1m }, new[] { rostered.Hours, rostered.BaseWage, rostered.Loading, rostered.AdditionalLoading });
        }

        [Fact]
        public void ANewEmployeeGetsARateInEachDepartmentOfItsSite()
        {
            Place p = NewPlace();
            // A second department, Bar, also linked to the site.
            int bar = Save(new Department { Name = "Bar", OrganisationId = p.Org });
            Save(new SiteDepartment { SiteId = p.Site, DepartmentId = bar });
            // Called twice, yet the check below still finds one rate for each department.
            EmployeeMethods.InitEmployeeRate(p.Employee, "hr");
            EmployeeMethods.InitEmployeeRate(p.Employee, "hr");

            List<CompleteEmployeeRate> rates = EmployeeMethods.SelectRate(p.Employee);
            Assert.Equal(new[] { "Bar", p.Name + " Rooms" }, rates.Select(r => r.DepartmentName).OrderBy(n => n));
            // The new Bar rate starts at 0, while Rooms keeps its $30.
            Assert.Equal(0, rates.Single(r => r.DepartmentId == bar).HourlyRate);
            // A $31 Bar rate of type 2 is saved straight to the table. It is then expected for
            // Bar, with Rooms unchanged.
            Save(new EmployeeRate { EmployeeId = p.Employee, DepartmentId = bar, EmployeeTypeId = 2, HourlyRate = 31 });
            Assert.Equal(31, EmployeeMethods.GetEmployeeRate(p.Employee, bar).HourlyRate);
            Assert.Equal(30, EmployeeMethods.GetEmployeeRate(p.Employee, p.Department).HourlyRate);
        }

        [Fact]
        public void RoomDataIsListedAndAddedUpForEachWeekday()
        {
            Place p = NewPlace();
            // A second employee at the same site, for the totals.
            int colleague = Save(new Employee { FirstName = "Lee", LastName = p.Name, SiteId = p.Site });
            Save(new RosterRoomData { RosterCentreId = p.RosterCentre, EmployeeId = p.Employee, DateWeekEnding = WeekEnding, WeekdayId = 2, NumberOfStays = 10, NumberOfCheckOuts = 3 });
            Save(new RosterRoomData { RosterCentreId = p.RosterCentre, EmployeeId = colleague, DateWeekEnding = WeekEnding, WeekdayId = 2, NumberOfStays = 5, NumberOfCheckOuts = 1 });
            // Next week's row, which the total for WeekEnding must leave out.
            Save(new RosterRoomData { RosterCentreId = p.RosterCentre, EmployeeId = colleague, DateWeekEnding = WeekEnding.AddDays(7), WeekdayId = 2, NumberOfStays = 7 });

            // Filtered to one employee, only their 10 stays come back.
            Assert.Equal(10, RosterMethods.ListRosterRoomData(p.RosterCentre, p.Employee, WeekEnding).Single().NumberOfStays);
            // Across the site the Monday row adds up both employees: 10 + 5 stays and 3 + 1
            // checkouts.
            TotalRosterRoomData total = RosterMethods.ListTotalRosterRoomData(p.Site, null, WeekEnding).Single();
            Assert.Equal(new[] { 2, 15, 4 }, new[] { total.WeekdayId, total.TotalStays, total.TotalCheckouts });
        }
    }
}
