/*
 * Database-backed tests of revenue management through the services and data layer as the web
 * application hosts them: site demand levels and their history, demand curves, events, season and
 * yield profile set-up, yield allocations, rate summaries, competitor figures, accommodation
 * availability and property codes. Each test builds its own organisation and site with NewSite and
 * adds a per-instance tag to names, so rows left by other tests or runs do not match the asserts.
 * Bookings and day-marker rates are inserted with raw SQL, and the yield summary test signs in a
 * user bound to the organisation before calling the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Demand levels, seasons and events, yield and rate set-up, yield allocations,
    /// competitor statistics and accommodation availability, through the
    /// services as the web application hosts them.
    /// </summary>
    public class RevenueYieldTests
    {
        /// <summary>
        /// Eight hex characters from a new Guid; xUnit creates a new instance for every test, so
        /// each test gets its own tag.
        /// </summary>
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Saves the organisation first because the site needs its id; the test relies on
        /// SaveRecord filling RecordId on the object it is given.
        /// </summary>
        int NewSite(out int organisationId)
        {
            Organisation organisation = new Organisation { Name = "Reef " + tag, CreatedBy = "setup" };
            General.SaveRecord(organisation);
            organisationId = (int)organisation.RecordId;
            Site site = new Site { Name = "Reef Lodge " + tag, OrganisationId = organisationId, CreatedBy = "setup" };
            General.SaveRecord(site);
            return (int)site.RecordId;
        }

        int NewSite()
        {
            int organisationId;
            return NewSite(out organisationId);
        }

        /// <summary>
        /// The service takes a list and a user name and sets RecordId on the passed level, which is
        /// read back here.
        /// </summary>
        int NewDemandLevel(string name)
        {
            DemandLevel level = new DemandLevel { DisplayName = name + " " + tag };
            new YieldService().SaveDemandLevel(new List<DemandLevel> { level }, "rm");
            return (int)level.RecordId;
        }

        /// <summary>A yield profile at a demand level of the site, as the default season data makes it.</summary>
        int NewYieldProfileDemandLevel(int siteId, int demandLevelId)
        {
            // Importing the default season data is what links the new profile to the site's demand
            // level; Single then insists on exactly one rate row for this profile and throws if
            // there are none or several.
            YieldProfile profile = new YieldProfile { DisplayName = "Weekday " + tag, IsChanged = true, CreatedBy = "rm" };
            new YieldService().SaveYieldProfile(new List<YieldProfile> { profile });
            new SiteService().ImportDefaultDataForSiteSeason(false, null, null, "rm");
            return new YieldService().ListYieldProfileRate(siteId, demandLevelId, (int)profile.RecordId).Single().YieldProfileDemandLevelId;
        }

        static void AddBooking(int siteId, DateTime night, int roomNights, decimal revenue, string yieldLevel, string rateGroup, string rateCode, string roomType)
        {
            // Parameters @p0 to @p7 bind in argument order; callers pass null for the rate columns
            // they do not need.
            Database.Scalar("insert into Booking (SiteId, EventDate, RmNt, AccomRevenue, YieldLevelCode, RateCodeGroup, RateCodeDetail, RoomType) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                siteId, night, roomNights, revenue, yieldLevel, rateGroup, rateCode, roomType);
        }

        [Fact]
        public void ADemandLevelSetByHandKeepsItsHistoryAndRevertsToTheSystemsChoice()
        {
            int siteId = NewSite();
            int low = NewDemandLevel("Low"), high = NewDemandLevel("High");
            DateTime day = new DateTime(2027, 3, 5);
            SiteService sites = new SiteService();

            // The user picks High over the system's Low, and the history row records that change
            // as "Manual".
            sites.SaveSiteDemandLevel(new List<SiteDemandLevel> { new SiteDemandLevel {
                SiteId = siteId, Date = day, DemandLevelId = high, SystemDemandLevelId = low, CreatedBy = "rm", UpdatedBy = "rm",
                SiteDemandLevelHistory = new SiteDemandLevelHistory { Description = "conference", OldDemandLevelId = low, NewDemandLevelId = high, UpdateStatus = "Manual", CreatedBy = "rm" } } });

            SiteDemandLevel level = sites.ListSiteDemandLevelInPeriod(siteId, day.AddDays(-1), day.AddDays(1)).Single();
            Assert.Equal("High " + tag, level.DemandLevelName);
            Assert.Equal("Low " + tag, level.SystemDemandLevelName);
            Assert.Equal("High " + tag, sites.GetSiteDemandLevel(siteId, day).DisplayName);

            // Passes both level ids as a comma list, and true asks to return them to automatic;
            // the day falls back to the system's Low with TotalTypeId 10.
            sites.RevertSiteDemandLevel(siteId, day, day, high + "," + low, true, "back to automatic", "rm");

            level = sites.ListSiteDemandLevel(siteId, day).Single();
            Assert.Equal(low, level.DemandLevelId);
            Assert.Equal(10, level.TotalTypeId);
            List<SiteDemandLevelHistory> history = new DataLayer().ListSiteDemandLevelHistory(siteId, day, day, null);
            // History comes back newest first: the revert's "Automated" row comes before the
            // original "Manual" one, and its old and new names are High and Low.
            Assert.Equal(new[] { "Automated", "Manual" }, history.Select(h => h.UpdateStatus));
            Assert.Equal("back to automatic", history[0].Description);
            Assert.Equal("High " + tag, history[0].OldDemandLevelName);
            Assert.Equal("Low " + tag, history[0].NewDemandLevelName);
        }

        [Fact]
        public void RevertingToManualOnlyTouchesTheListedLevelsOnceAndKeepsThem()
        {
            int siteId = NewSite();
            int low = NewDemandLevel("Low"), high = NewDemandLevel("High");
            DateTime day = new DateTime(2027, 4, 1);
            SiteService sites = new SiteService();
            sites.SaveSiteDemandLevel(new List<SiteDemandLevel> {
                new SiteDemandLevel { SiteId = siteId, Date = day, DemandLevelId = low, SystemDemandLevelId = low, TotalTypeId = 10, CreatedBy = "rm" },
                new SiteDemandLevel { SiteId = siteId, Date = day.AddDays(1), DemandLevelId = high, SystemDemandLevelId = high, TotalTypeId = 10, CreatedBy = "rm" } });

            // Only Low is listed, so only the first day changes; false holds it as manual, which
            // sets TotalTypeId to 0 and stamps UserDateUpdated.
            sites.RevertSiteDemandLevel(siteId, day, day.AddDays(1), low.ToString(), false, "hold", "rm");
            // The second revert finds the day already manual and adds no history, so only the
            // "hold" row remains.
            sites.RevertSiteDemandLevel(siteId, day, day.AddDays(1), low.ToString(), false, "hold again", "rm");

            List<SiteDemandLevel> levels = sites.ListSiteDemandLevelInPeriod(siteId, day, day.AddDays(1));
            Assert.Equal(new[] { low, high }, levels.Select(l => l.DemandLevelId));
            Assert.Equal(new[] { 0, 10 }, levels.Select(l => l.TotalTypeId));
            Assert.NotNull(levels[0].UserDateUpdated);
            Assert.Equal("hold", new DataLayer().ListSiteDemandLevelHistory(siteId, day, day.AddDays(1), null).Single().Description);
        }

        [Fact]
        public void ADemandCurveHoldsTheDemandOfTheDaysFurtherOut()
        {
            int siteId = NewSite();
            int level = NewDemandLevel("Peak");
            SiteService sites = new SiteService();
            // Saves percents 10, 20 and 30 for 0, 1 and 2 days out, using the Select index as
            // DaysOut.
            sites.SaveSiteDemandCurve(new[] { 10m, 20m, 30m }.Select((percent, daysOut) =>
                new SiteDemandCurve { SiteId = siteId, DemandLevelId = level, DaysOut = daysOut, DemandPercent = percent, CreatedBy = "rm" }).ToList());

            List<SiteDemandCurve> curve = sites.ListSiteDemandCurve(siteId, level);

            Assert.Equal(new[] { 0, 1, 2 }, curve.Select(c => c.DaysOut));
            // Each day's percentage is the sum of the days further out: day 0 gives 20 + 30 = 50,
            // day 1 gives 30, and day 2, with nothing beyond it, gives 0.
            Assert.Equal(new[] { 50m, 30m, 0m }, curve.Select(c => c.DemandPercentage));
        }

        [Fact]
        public void SiteEventsNamingAYieldEventAreMarkedOnTheirDays()
        {
            int siteId = NewSite();
            DateTime day = new DateTime(2027, 5, 7);
            SiteService sites = new SiteService();
            // The yield event name has spaces around it; the asserts show it still matches the
            // "Rugby final" site event.
            new YieldService().SaveYieldEvent(new List<YieldEvent> { new YieldEvent { SiteId = siteId, Name = " Rugby ", IsChanged = true, CreatedBy = "rm" } });
            sites.SaveSiteEvents(new List<SiteEvent> {
                new SiteEvent { SiteId = siteId, DateStart = day, Description = "Rugby final", IsChanged = true, CreatedBy = "rm" },
                new SiteEvent { SiteId = siteId, DateStart = day.AddDays(1), Description = "Wine show", IsChanged = true, CreatedBy = "rm" },
                new SiteEvent { SiteId = siteId, DateStart = day.AddDays(14), Description = "rugby final", IsChanged = true, CreatedBy = "rm" } });

            // Queried from two days after the first event: both events in that week come back, but
            // the one fourteen days later does not.
            List<SiteEvent> week = sites.ListSiteEvent(siteId, day.AddDays(2));
            Assert.Equal(new[] { "Rugby final", "Wine show" }, week.Select(e => e.Description));
            Assert.Equal(new[] { true, false }, week.Select(e => e.IsYieldEvent));
            Assert.Equal(new[] { day, day.AddDays(1) }, week.Select(e => e.EventDate));
            Assert.Equal(new bool?[] { true, false }, sites.ListSiteDemand(siteId, day, day.AddDays(1)).Select(d => d.IsYieldEvent));
            // The two rugby rows, which differ only in case, come back as one row carrying the
            // later date, and the list is ordered latest first.
            Assert.Equal(new[] { day.AddDays(14), day.AddDays(1) }, sites.ListDistinctSiteEvent(siteId).Select(e => e.DateStart));

            SiteEvent wine = week[1];
            wine.IsDeleted = true;
            // Setting IsDeleted and saving removes the event, so the range list keeps only the
            // rugby event.
            sites.SaveSiteEvents(new List<SiteEvent> { wine });
            Assert.Equal(new[] { "Rugby final" }, sites.ListSiteEventInRange(siteId, day, day.AddDays(7)).Select(e => e.Description));
        }

        [Fact]
        public void SiteDemandAndSeasonRatesAverageTheRoomsSoldOfTheDaysBefore()
        {
            int siteId = NewSite();
            int level = NewDemandLevel("Peak");
            DateTime day = new DateTime(2027, 6, 30);
            int[] sold = { 10, 20, 30, 40, 50, 60, 70 };
            // Seven days ending on the target day, with 10 to 70 rooms sold and a revenue of 100
            // per room.
            for (int i = 0; i < sold.Length; i++)
            {
                General.SaveRecord(new HistoricalPickup { SiteId = siteId, Date = day.AddDays(i - 6), Quantity = sold[i], AccomRevenue = sold[i] * 100m, RevPAR = i, DemandLevelId = level, CreatedBy = "setup" });
            }
            // An extra row seven days before the target day, with its own rate of 200 and a RevPAR
            // of 40.
            General.SaveRecord(new HistoricalPickup { SiteId = siteId, Date = day.AddDays(-7), Quantity = 5, AccomRevenue = 1000m, RevPAR = 40, DemandLevelId = level, CreatedBy = "setup" });
            Database.Scalar("insert into PmsDayMarker (SiteId, Date, Rate) values (@p0, @p1, 189)", siteId, day);
            new SiteService().SaveSiteDemandLevel(new List<SiteDemandLevel> { new SiteDemandLevel { SiteId = siteId, Date = day, DemandLevelId = level, CreatedBy = "rm" } });

            SiteDemand demand = new SiteService().ListSiteDemand(siteId, day, day).Single();
            AverageSeasonRate season = new DataLayer().ListAverageSeasonRate(siteId, day, day).Single();

            // Trace: 280 / 7 = 40 over the seven days ending on the target day; (50 + 60 + 70) / 3
            // = 60 over the last three; the rate is 100 because revenue is 100 per room; 189 comes
            // from the day-marker row.
            Assert.Equal(new[] { 40m, 60m, 100m, 189m }, new[] { demand.AverageDailyDemand7, demand.AverageDailyDemand3, demand.AverageRate3, demand.DayMarkerRate });
            // The RevPAR values 0 to 6 are left out; only the row exactly seven days back counts,
            // which gives 40.
            Assert.Equal(40m, demand.AverageRevPAR4Weeks);
            Assert.NotEqual(0, demand.SiteDemandLevelId);
            // Uses every row before the target day: rooms 10 + … + 60 + 5 = 215 and revenue 21000
            // + 1000 = 22000, so the target day's own 70 rooms are excluded.
            Assert.Equal(22000m / 215m, season.AvgSeasonRate.Value, 10);
            // These three figures come from the row seven days back alone: 1000 / 5 = 200, a
            // RevPAR of 40 and 5 rooms sold.
            Assert.Equal(new decimal?[] { 200m, 40m, 5m }, new[] { season.AvgSeasonRateAS, season.AverageRevPAR4Weeks, season.AverageRoomSold4Weeks });
        }

        [Fact]
        public void DefaultSeasonDataFillsOnlyWhatASiteLacks()
        {
            int siteId = NewSite();
            int level = NewDemandLevel("Shoulder");
            SiteService sites = new SiteService();

            // The first import creates the season for the new level with 3 and 12.
            sites.ImportDefaultDataForSiteSeason(null, 3m, 12m, "rm");
            SiteSeason season = sites.ListSiteSeason(siteId, level).Single();
            season.DisplayName = "Spring shoulder";
            season.IsChanged = true;
            sites.SaveSiteSeason(new List<SiteSeason> { season });
            // The second import passes other values, but the season already exists, so its name, 3
            // and 12 are kept.
            sites.ImportDefaultDataForSiteSeason(true, 9m, 9m, "rm");

            season = sites.ListSiteSeason(siteId, level).Single();
            Assert.Equal("Spring shoulder", season.DisplayName);
            Assert.Equal("Shoulder " + tag, season.DemandLevel);
            Assert.Equal(3m, season.RecommendedSeasonLevel);
            Assert.Equal(12m, season.TotalLowYield);
            Assert.False(season.IsLegacy);
        }

        [Fact]
        public void AYieldLevelTreeAndRoomRatesAreStoredAndReturned()
        {
            int organisationId;
            int siteId = NewSite(out organisationId);
            TimeClockDataService service = new TimeClockDataService();
            SiteYieldLevel level = new SiteYieldLevel { SiteId = siteId, Code = "A", Name = "Rack", Priority = 1, CreatedBy = "rm" };
            // Each save fills RecordId, and the next level of the tree uses it as its parent id:
            // yield level, then rate group, then rate code.
            service.SaveSiteYieldLevel(level, false);
            RateGroup group = new RateGroup { SiteYieldLevelId = (int)level.RecordId, Code = "BAR", CreatedBy = "rm" };
            service.SaveRateGroup(group, false);
            RoomType room = new RoomType { Name = "DBL", SiteId = siteId, OrganisationId = organisationId, CreatedBy = "rm" };
            General.SaveRecord(room);
            RateCode[] codes = { new RateCode { RateGroupId = (int)group.RecordId, Code = "BAR1", CreatedBy = "rm" },
                                 new RateCode { RateGroupId = (int)group.RecordId, Code = "BAR0", IsLegacy = true, CreatedBy = "rm" } };
            foreach (RateCode code in codes)
            {
                service.SaveRateCode(code, false);
                service.SaveRateCodeRoomType(new RateCodeRoomType { RateCodeId = (int)code.RecordId, RoomTypeId = (int)room.RecordId, CreatedBy = "rm" });
            }

            SiteYieldLevel tree = service.ListSiteYieldLevel(organisationId, siteId, true, false).Single();
            RateCode rateCode = tree.RateGroups.Single().RateCodes.Single();
            Assert.Equal("A", tree.RateGroups[0].YieldLevelCode);
            // Each rate code carries the codes of its group and yield level.
            Assert.Equal(new[] { "BAR1", "BAR", "A" }, new[] { rateCode.Code, rateCode.RateGroupCode, rateCode.YieldLevelCode });
            Assert.Equal("DBL", rateCode.RateCodeRoomTypes.Single().RoomTypeCode);
            Assert.Equal(2, service.ListSiteYieldLevel(organisationId, siteId, true, true).Single().RateGroups[0].RateCodes.Count);

            DateTime day = new DateTime(2027, 7, 1);
            service.SaveRoomRate(new RoomRate { SiteId = siteId, Date = day, Rate = 189m });
            service.SaveRoomRate(new RoomRate { SiteId = siteId, Date = day.AddDays(1), Rate = 179m });
            // A second rate for the same date replaces the first, so there is one 199 row for that
            // date and not two rows.
            service.SaveRoomRate(new RoomRate { SiteId = siteId, Date = day, Rate = 199m });
            Assert.Equal(199m, service.GetRoomRate(siteId, day).Rate);
            // One rate per date in date order; giving a start date drops the dates before it.
            Assert.Equal(new[] { 199m, 179m }, service.ListRoomRate(siteId, null, null).Select(r => r.Rate));
            Assert.Equal(new[] { 179m }, service.ListRoomRate(siteId, day.AddDays(1), null).Select(r => r.Rate));
        }

        [Fact]
        public void YieldProfileRatesHangOnTheSitesProfileDemandLevels()
        {
            int siteId = NewSite();
            int level = NewDemandLevel("High");
            int profileDemandLevel = NewYieldProfileDemandLevel(siteId, level);
            YieldService yield = new YieldService();

            Func<List<YieldProfileRate>> rates = () => yield.ListYieldProfileRate(siteId, level, null).Where(r => r.YieldProfileDemandLevelId == profileDemandLevel).ToList();

            // Before any rate is saved, the list offers a row with no record id, ready to be
            // filled in and saved.
            YieldProfileRate blank = rates().Single();
            Assert.Null(blank.NullableRecordId);
            blank.Rate = 150m;
            blank.DateStart = new DateTime(2027, 1, 1);
            blank.IsChanged = true;
            // Saves the filled-in row together with a new row from 2028 in one call.
            yield.SaveYieldProfileRate(new List<YieldProfileRate> { blank, new YieldProfileRate { YieldProfileDemandLevelId = profileDemandLevel, DateStart = new DateTime(2028, 1, 1), Rate = 160m, IsChanged = true } }, "rm");

            List<YieldProfileRate> saved = rates();
            Assert.Equal(new decimal?[] { 150m, 160m }, saved.Select(r => r.Rate));
            Assert.Equal("High " + tag, saved[0].DemandLevelName);
            Assert.Equal("Weekday " + tag, saved[0].YieldProfileName);
            // The profile cannot be deleted once it has rates.
            Assert.False(yield.ListYieldProfile().Single(p => p.YieldProfileId == saved[0].YieldProfileId).CanDelete);

            // Saving the full list with one row marked IsDeleted removes only that row.
            saved[1].IsDeleted = true;
            yield.SaveYieldProfileRate(saved, "rm");
            Assert.Equal(new decimal?[] { 150m }, rates().Select(r => r.Rate));
        }

        [Fact]
        public void ASeasonBringsItsTemplatesAndEachRowOpensWhileItsLevelHasRoom()
        {
            int siteId = NewSite();
            int level = NewDemandLevel("High");
            int profileDemandLevel = NewYieldProfileDemandLevel(siteId, level);
            DateTime day = DateTime.Today.AddDays(30);
            AccommodationCode code = new AccommodationCode { Code = "STD" + tag, CreatedBy = "setup" };
            General.SaveRecord(code);
            // No end date is given, so 100 rooms are available from ten days before the target day
            // onwards.
            new AccommodationService().SaveAccommodationAvailability(new AccommodationEntry { SiteId = siteId, AccommodationCodeId = (int)code.RecordId, StartDate = day.AddDays(-10), Availability = 100, CurrentUser = "rm" });
            YieldService yield = new YieldService();
            yield.SaveYieldProfileRate(new List<YieldProfileRate> { new YieldProfileRate { YieldProfileDemandLevelId = profileDemandLevel, DateStart = day.AddDays(-1), Rate = 189m, IsChanged = true } }, "rm");
            YieldAllocationTemplate a = new YieldAllocationTemplate { SiteId = siteId, YieldProfileDemandLevelId = profileDemandLevel, YieldLevelCode = "A", YLAllocation = 20, IsChanged = true, CreatedBy = "rm", UpdatedBy = "rm" };
            // Template B has no allocation, so its row below shows a null YLTemplate.
            YieldAllocationTemplate b = new YieldAllocationTemplate { SiteId = siteId, YieldProfileDemandLevelId = profileDemandLevel, YieldLevelCode = "B", RoomTypeCode = "", IsChanged = true, CreatedBy = "rm", UpdatedBy = "rm" };
            yield.SaveYieldAllocationTemplate(new List<YieldAllocationTemplate> { a, b });
            AddBooking(siteId, day, 20, 3000m, "A", null, null, null);
            AddBooking(siteId, day, 5, 600m, "B", null, null, null);

            new SiteService().SaveSiteDemandLevel(new List<SiteDemandLevel> { new SiteDemandLevel { SiteId = siteId, Date = day, DemandLevelId = level, CreatedBy = "rm", UpdatedBy = "rm" } });

            // The two rows follow the two templates, in yield level order.
            List<YieldAllocation> rows = yield.ListYieldAllocation(siteId, day, null, null, null, null, true);
            Assert.Equal(new[] { "A", "B" }, rows.Select(r => r.YieldLevelCode));
            Assert.All(rows, r => Assert.Equal(100, r.Availability));
            Assert.All(rows, r => Assert.Equal("189", r.Daymarker));
            Assert.Equal("High " + tag, rows[0].SeasonName);
            Assert.Equal(new int?[] { 20, null }, rows.Select(r => r.YLTemplate));
            Assert.Equal(new int?[] { 20, 5 }, rows.Select(r => r.YLAccum));
            // A is closed because its 20 bookings fill its allocation of 20; B has no allocation
            // and stays open.
            Assert.Equal(new[] { false, true }, rows.Select(r => r.IsOpened));

            // Raising A's allocation to 30 leaves 30 − 20 = 10 rooms, so A opens again.
            a.YLAllocation = 30;
            yield.SaveYieldAllocationTemplate(new List<YieldAllocationTemplate> { a });

            rows = yield.ListYieldAllocation(siteId, day, "A", null, null, null, true);
            Assert.Equal(30, rows.Single().YLAllocation);
            Assert.Equal(10, rows.Single().YLAvailable);
            Assert.True(rows.Single().IsOpened);
            // Listing the templates shows A's new allocation and B still without one.
            Assert.Equal(new int?[] { 30, null }, yield.ListYieldAllocationTemplate(siteId, profileDemandLevel, null, null, null, null, day, day).Select(t => t.YLAllocation));
        }

        [Fact]
        public void ANewDayMarkerRateTakesTheProfileWhoseRateIsNearest()
        {
            int siteId = NewSite();
            int level = NewDemandLevel("Low");
            int weekday = NewYieldProfileDemandLevel(siteId, level), weekend = NewYieldProfileDemandLevel(siteId, level);
            DateTime day = new DateTime(2027, 8, 14);
            YieldService yield = new YieldService();
            // Weekday's 150 applies to the target day only; weekend's 210 runs from that day with
            // no end.
            yield.SaveYieldProfileRate(new List<YieldProfileRate> {
                new YieldProfileRate { YieldProfileDemandLevelId = weekday, DateStart = day, DateEnd = day, Rate = 150m, IsChanged = true },
                new YieldProfileRate { YieldProfileDemandLevelId = weekend, DateStart = day, Rate = 210m, IsChanged = true } }, "rm");
            foreach (int profile in new[] { weekday, weekend })
            {
                // One template per save call: 10 rooms for weekday and 40 for weekend.
                yield.SaveYieldAllocationTemplate(new List<YieldAllocationTemplate> { new YieldAllocationTemplate { SiteId = siteId, YieldProfileDemandLevelId = profile, YieldLevelCode = "A", YLAllocation = profile == weekday ? 10 : 40, UpdatedBy = "rm" } });
            }
            new SiteService().SaveSiteDemandLevel(new List<SiteDemandLevel> { new SiteDemandLevel { SiteId = siteId, Date = day, DemandLevelId = level, CreatedBy = "rm", UpdatedBy = "rm" } });
            // Before any day-marker rate is set, the weekday profile and its allocation of 10
            // apply.
            Assert.Equal(10, yield.ListYieldAllocation(siteId, day, null, null, null, null, false).Single().YLAllocation);

            // For a new day-marker rate of 200, weekday is |200 − 150| = 50 away and weekend |200
            // − 210| = 10, so the weekend profile is chosen.
            new DataLayer().UpdateYieldAllocationWithNewDM(siteId, day, 200m, "rm");

            YieldAllocation row = yield.ListYieldAllocation(siteId, day, null, null, null, null, false).Single();
            // The row moves to the weekend profile with its allocation of 40, and the day marker
            // shows that profile's rate, 210.
            Assert.Equal(new object[] { weekend, 40, "210" }, new object[] { row.YieldProfileDemandLevelId, row.YLAllocation, row.Daymarker });
        }

        [Fact]
        public void TheYieldSummarySharesOutTheRoomNightsOfThePeriodAndRulesGiveTheStatus()
        {
            int organisationId;
            int siteId = NewSite(out organisationId);
            DateTime day = new DateTime(2027, 9, 10);
            AddBooking(siteId, day, 6, 900m, "A", "BAR", "BAR1", "DBL");
            AddBooking(siteId, day.AddDays(5), 2, 300m, "A", "BAR", "BAR1", "DBL");
            AddBooking(siteId, day, 2, 200m, "B", "PKG", "PKG1", "DBL");
            // This booking falls in October, outside the September period, so it stays out of the
            // summary.
            AddBooking(siteId, day.AddMonths(1), 50, 5000m, "B", "PKG", "PKG1", "DBL");
            // A cancelled booking of 9 nights; BAR1 totals 6 + 2 = 8, so cancelled bookings are
            // not counted.
            Database.Scalar("insert into Booking (SiteId, EventDate, RmNt, AccomRevenue, YieldLevelCode, RateCodeDetail, CancellationDate) values (@p0, @p1, 9, 900, 'A', 'BAR1', @p1)", siteId, day);
            SiteYieldLevel level = new SiteYieldLevel { SiteId = siteId, Code = "A", CreatedBy = "rm" };
            General.SaveRecord(level);
            RateGroup group = new RateGroup { SiteYieldLevelId = (int)level.RecordId, Code = "BAR", CreatedBy = "rm" };
            General.SaveRecord(group);
            RateCode code = new RateCode { RateGroupId = (int)group.RecordId, Code = "BAR1", CreatedBy = "rm" };
            General.SaveRecord(code);
            RateCodeRoomType room = new RateCodeRoomType { RateCodeId = (int)code.RecordId, CreatedBy = "rm" };
            General.SaveRecord(room);
            RateAvailType closed = new RateAvailType { Name = "Closed " + tag, CreatedBy = "rm" };
            General.SaveRecord(closed);
            // A closed rule on BAR1 for the two days after the first booking.
            General.SaveRecord(new BookingRule { SiteId = siteId, RateCodeRoomTypeId = (int)room.RecordId, RateAvailTypeId = (int)closed.RecordId, DateStart = day.AddDays(1), DateEnd = day.AddDays(2), CreatedBy = "rm" });
            // The summary service is called with a signed-in user who belongs to the site's
            // organisation.
            Hosting.SignIn(SignedInUserOf(organisationId));

            List<RateAvailability> summary = new YieldService().ListYieldSummary(siteId, false, (int)PeriodType.Monthly, new DateTime(2027, 9, 1), null);

            Assert.Equal(new[] { "BAR1", "PKG1" }, summary.Select(s => s.RateCode));
            // Trace: BAR1 has 8 nights and 1200 revenue, so 150 a night; PKG1 has 2 nights and
            // 200, so 100; out of 10 nights that is 80% and 20%.
            Assert.Equal(new[] { 8m, 2m }, summary.Select(s => s.RoomNights));
            Assert.Equal(new[] { 80m, 20m }, summary.Select(s => s.RoomNightsPercent));
            Assert.Equal(new[] { 150m, 100m }, summary.Select(s => s.AverageRate));
            // BAR1 takes the name of the closed rule's type; PKG1 has no rule, so its status is
            // null.
            Assert.Equal(new[] { "Closed " + tag, null }, summary.Select(s => s.Status));
            // A query from the first booking day to the next day finds the rule, which starts on
            // that next day.
            RateAvailability rule = new TimeClockDataService().ListRateAvailability(siteId, day, day.AddDays(1)).Single();
            Assert.Equal(new object[] { "A", "BAR", "BAR1", day.AddDays(2), "Closed " + tag }, new object[] { rule.YieldLevel, rule.RateGroup, rule.RateCode, rule.DateEnd, rule.Status });
        }

        /// <summary>
        /// Creates an approved membership user, binds it to the organisation, and returns the name
        /// to sign in with.
        /// </summary>
        string SignedInUserOf(int organisationId)
        {
            string userName = "rm" + tag;
            AspUser user = new TimeClockMembershipService().SaveAspUser(new AspUser { UserName = userName, Password = "Reef2027!", Email = userName + "@example.test", IsApproved = true });
            SecurityMethods.UpdateAspUserOrganisationId(user.UserId, organisationId);
            return userName;
        }

        [Fact]
        public void CompetitorStatisticsAreStoredOnceAMonthAndRowsWithoutAMonthAreSkipped()
        {
            int siteId = NewSite();
            CompetitiveSet set = new CompetitiveSet { Name = "City " + tag, CreatedBy = "rm" };
            General.SaveRecord(set);
            int setId = (int)set.RecordId;
            TimeClockDataService service = new TimeClockDataService();
            Assert.Contains(service.ListCompetitiveSets(), s => s.Name == "City " + tag);

            service.SaveSiteCompetitorStatistics(new List<SiteCompetitorStatistics> {
                new SiteCompetitorStatistics { SiteId = siteId, CompetitiveSetId = setId, Year = 2027, Month = 1, Occupancy = 78, OccupancyCompetitiveSet = 74, Adr = 165, OccupancyRank = "2 of 6", RevParGrowthRank = "1 of 6" },
                new SiteCompetitorStatistics { SiteId = siteId, CompetitiveSetId = setId, Year = 2027, Month = 2, Occupancy = 70, Adr = 150 },
                new SiteCompetitorStatistics { SiteId = siteId, CompetitiveSetId = setId, Year = 2027, Occupancy = 99 } }, "rm");
            // Saving January again replaces the whole row: Occupancy becomes 80 and OccupancyRank,
            // which is not given this time, becomes null.
            service.SaveSiteCompetitorStatistics(new List<SiteCompetitorStatistics> {
                new SiteCompetitorStatistics { SiteId = siteId, CompetitiveSetId = setId, Year = 2027, Month = 1, Occupancy = 80, Adr = 170, RevParGrowthRank = "3 of 6" } }, "rm");

            List<SiteCompetitorStatistics> stats = service.ListSiteCompetitorStatistics(siteId, setId, 1, 2027, 12, 2027);
            Assert.Equal(new int?[] { 1, 2 }, stats.Select(s => s.Month));
            Assert.Equal(new decimal?[] { 80, 70 }, stats.Select(s => s.Occupancy));
            Assert.Equal("3 of 6", stats[0].RevParGrowthRank);
            Assert.Null(stats[0].OccupancyRank);
            // The range covers February 2027 to February 2028, so only the February row matches.
            Assert.Equal(new int?[] { 2 }, service.ListSiteCompetitorStatistics(siteId, setId, 2, 2027, 2, 2028).Select(s => s.Month));

            SiteService sites = new SiteService();
            sites.SaveSiteCompetitionPropname(siteId, "Reef Lodge Cairns " + tag, "rm");
            Assert.Equal("Reef Lodge Cairns " + tag, sites.GetSiteCompetitionPropname(siteId));
        }

        [Fact]
        public void CompetitorRatesAreFoundByTheSitesCompetitionName()
        {
            int siteId = NewSite();
            new SiteService().SaveSiteCompetitionPropname(siteId, "Lodge " + tag, "rm");
            // The dates are saved out of order; the min and max are found all the same.
            foreach (DateTime day in new[] { new DateTime(2027, 2, 3), new DateTime(2027, 1, 9), new DateTime(2027, 3, 1) })
            {
                General.SaveRecord(new SiteCompetitorAverageRate { SiteId = siteId, SourceId = 1, CurrencyCode = "AUD", Date = day, AverageRate = 120m, CreatedBy = "rm" });
            }

            // The site is found through its competition name, not its id.
            Assert.Equal(new DateTime(2027, 1, 9), SiteMethods.GetSiteMinCompetitorRateDate("Lodge " + tag));
            Assert.Equal(new DateTime(2027, 3, 1), SiteMethods.GetSiteMaxCompetitorRateDate("Lodge " + tag));
            // January 1 to February 28 holds two of the three dates; with source 2 nothing comes
            // back.
            Assert.Equal(2, CompetitorMethods.ListSiteCompetitorAverageRate(siteId, 1, "AUD", new DateTime(2027, 1, 1), new DateTime(2027, 2, 28)).Count);
            Assert.Empty(CompetitorMethods.ListSiteCompetitorAverageRate(siteId, 2, null, new DateTime(2027, 1, 1), new DateTime(2027, 12, 31)));
        }

        [Fact]
        public void TheCompetitorSummaryComparesTheMonthsRoomsWithForecastBudgetAndLastYear()
        {
            int organisationId;
            int siteId = NewSite(out organisationId);
            SubCentre rooms = new SubCentre { Name = "Rooms " + tag, CreatedBy = "setup" };
            General.SaveRecord(rooms);
            int roomsId = (int)rooms.RecordId;
            AccommodationCode code = new AccommodationCode { SubCentreId = roomsId, Code = "STD" + tag, CreatedBy = "setup" };
            General.SaveRecord(code);
            // Ten rooms from 2025 onward, so April, with its 30 days, has 300 room-nights in both
            // years.
            new AccommodationService().SaveAccommodationAvailability(new AccommodationEntry { SiteId = siteId, AccommodationCodeId = (int)code.RecordId, StartDate = new DateTime(2025, 1, 1), Availability = 10, CurrentUser = "rm" });
            DateTime april = new DateTime(2027, 4, 1);
            General.SaveRecord(new Sale { SiteId = siteId, SubCentreId = roomsId, DateOfSaleStart = april.AddDays(3), DateOfSaleEnd = april.AddDays(3), Quantity = 150, Total = 30000, CreatedBy = "rm" });
            General.SaveRecord(new Sale { SiteId = siteId, SubCentreId = roomsId, DateOfSaleStart = april.AddYears(-1), DateOfSaleEnd = april.AddYears(-1), Quantity = 120, Total = 18000, CreatedBy = "rm" });
            General.SaveRecord(new Forecast { SiteId = siteId, SubCentreId = roomsId, DateOfForecastStart = april, DateOfForecastEnd = april, Quantity = 180, Total = 36000, CreatedBy = "rm" });
            Budget budget = new Budget { SiteId = siteId, Name = "2027", DateStart = new DateTime(2027, 1, 1), DateEnd = new DateTime(2027, 12, 31), CreatedBy = "rm" };
            General.SaveRecord(budget);
            General.SaveRecord(new BudgetForecast { BudgetId = (int)budget.RecordId, SiteId = siteId, SubCentreId = roomsId, DateOfForecastStart = april, DateOfForecastEnd = april, Quantity = 210, Total = 42000, CreatedBy = "rm" });
            General.SaveRecord(new CentreKPI { SiteId = siteId, KPIDataTypeId = (byte)KPIDataType.Values.Competitor, KPITypeId = (int)KPIType.Values.Occupancy, Name = "Occupancy", CreatedBy = "rm" });

            // Asked for May 1, the summary covers the month before: April 1 to April 30.
            CompetitorSummary summary = new DataLayer().ListCompetitorSummary(organisationId, siteId, april.AddMonths(1)).Single();

            Assert.Equal(new object[] { "Occupancy", april, april.AddMonths(1).AddDays(-1), (int)KPIType.Values.Occupancy }, new object[] { summary.Name, summary.Date, summary.PeriodEnd, summary.KpiTypeId });
            // Actual: 150 / 300 = 50%, 30000 / 150 = 200 a night, and RevPAR 30000 / 300 = 100.
            Assert.Equal(new[] { 50m, 200m, 100m }, new[] { summary.OccupancyActual, summary.RateActual, summary.RevPARActual });
            // Forecast 180 and 36000 give 60%, 200 and 120; the budget's 210 and 42000 give 70%,
            // 200 and 140.
            Assert.Equal(new[] { 60m, 200m, 120m }, new[] { summary.OccupancyForecast, summary.RateForecast, summary.RevPARForecast });
            Assert.Equal(new[] { 70m, 200m, 140m }, new[] { summary.OccupancyBudget, summary.RateBudget, summary.RevPARBudget });
            // Last April's 120 and 18000 give 40%, 150 and 60.
            Assert.Equal(new[] { 40m, 150m, 60m }, new[] { summary.OccupancyActualLast, summary.RateActualLast, summary.RevPARActualLast });
        }

        [Fact]
        public void AvailabilityForAPeriodGivesWayAfterItAndInvalidEntriesAreNotSaved()
        {
            int siteId = NewSite();
            AccommodationCode standard = new AccommodationCode { Code = "STD" + tag, CreatedBy = "setup" }, suite = new AccommodationCode { Code = "STE" + tag, CreatedBy = "setup" };
            General.SaveRecord(standard);
            General.SaveRecord(suite);
            int code = (int)standard.RecordId;
            DateTime march = new DateTime(2027, 3, 1);
            AccommodationService service = new AccommodationService();
            service.SaveAccommodationAvailability(new AccommodationEntry { SiteId = siteId, AccommodationCodeId = code, StartDate = march, Availability = 40, CurrentUser = "rm" });
            // An entry for 10 to 12 March, set inside the open-ended entry that starts on 1 March.
            service.SaveAccommodationAvailability(new AccommodationEntry { SiteId = siteId, AccommodationCodeId = code, StartDate = march.AddDays(9), EndDate = march.AddDays(11), Availability = 50, CurrentUser = "rm" });
            service.SaveAccommodationAvailability(new AccommodationEntry { SiteId = siteId, AccommodationCodeId = (int)suite.RecordId, StartDate = march, Availability = 8, CurrentUser = "rm" });
            // An availability of −1 is not saved, so the 40 still applies on 25 March.
            service.SaveAccommodationAvailability(new AccommodationEntry { SiteId = siteId, AccommodationCodeId = code, StartDate = march.AddDays(20), Availability = -1, CurrentUser = "rm" });

            Func<DateTime, int> inForce = day => service.ListAccommodationAvailability(siteId, code, false, day).Single().Availability;
            // Traced by day: 9 March gives 40, 10 and 12 March give 50, and on 13 March the period
            // has ended, so the figure falls back to 40.
            Assert.Equal(new[] { 40, 50, 50, 40, 40 }, new[] { 9, 10, 12, 13, 25 }.Select(d => inForce(march.AddDays(d - 1))));
            AccommodationAvailability entry = service.ListAccommodationAvailability(siteId, null, false, march.AddDays(10)).First(a => a.AccommodationCodeId == code);
            Assert.Equal("STD" + tag, entry.Code);
            // On 11 March the total is 50 standard rooms plus 8 suites, which is 58.
            Assert.Equal(58, entry.TotalAvailability);
            // On 16 March the site has 40 standard rooms plus 8 suites, which is 48.
            Assert.Equal(48, SiteMethods.GetSiteAvailability(siteId, march.AddDays(15)).Availability);

            suite.IsLegacy = true;
            General.SaveRecord(suite);
            // Once the suite code is legacy, this figure counts only the 40 standard rooms.
            Assert.Equal(40, SiteMethods.SelectSiteAvailability(siteId, march.AddDays(15)).Availability);
        }

        [Fact]
        public void ASitesAccommodationCodesAreThoseOfItsDepartmentsSubCentres()
        {
            int siteId = NewSite(), otherSiteId = NewSite();
            Department department = new Department { Name = "Rooms " + tag, CreatedBy = "setup" };
            General.SaveRecord(department);
            // A code reaches the site through department, roster centre, centre and sub-centre, so
            // the whole chain is saved here.
            General.SaveRecord(new SiteDepartment { SiteId = siteId, DepartmentId = (int)department.RecordId, CreatedBy = "setup" });
            RosterCentre rosterCentre = new RosterCentre { DepartmentId = (int)department.RecordId, Name = "Front office", CreatedBy = "setup" };
            General.SaveRecord(rosterCentre);
            Centre centre = new Centre { RosterCentreId = (int)rosterCentre.RecordId, Name = "Accommodation", CreatedBy = "setup" };
            General.SaveRecord(centre);
            SubCentre subCentre = new SubCentre { CentreId = (int)centre.RecordId, Name = "Rooms", CreatedBy = "setup" };
            General.SaveRecord(subCentre);
            AccommodationType type = new AccommodationType { Name = "Room " + tag, CreatedBy = "setup" }, unused = new AccommodationType { Name = "Villa " + tag, CreatedBy = "setup" };
            General.SaveRecord(type);
            General.SaveRecord(unused);
            foreach (string code in new[] { "DBL", "TWN" })
            {
                General.SaveRecord(new AccommodationCode { AccommodationTypeId = (int)type.RecordId, SubCentreId = (int)subCentre.RecordId, Code = code + tag, IsLegacy = code == "TWN", CreatedBy = "setup" });
            }
            DataLayer dataLayer = new DataLayer();

            // false leaves out the legacy TWN code, true includes it, and the other site has no
            // codes.
            Assert.Equal(new[] { "DBL" + tag }, dataLayer.ListAccommodationCode(null, siteId, false).Select(c => c.Code));
            Assert.Equal(2, dataLayer.ListAccommodationCode(null, siteId, true).Count);
            Assert.Empty(dataLayer.ListAccommodationCode(null, otherSiteId, null));
            // The type that has codes cannot be deleted; the unused type can.
            Assert.Equal(new[] { false, true }, new[] { type, unused }.Select(t => AccommodationMethods.GetAccommodationType((int)t.RecordId).CanDelete));
        }

        [Fact]
        public void APropertyCodeBelongsToItsSiteForTheDatesItRuns()
        {
            int organisationId;
            int siteId = NewSite(out organisationId);
            General.SaveRecord(new SitePMS { SiteId = siteId, PropCode = "OLD" + tag, StartDate = new DateTime(2020, 1, 1), EndDate = new DateTime(2026, 12, 31), CreatedBy = "setup" });
            // Codes are picked by date: the old one up to the end of 2026, the new one from 2027
            // with no end.
            General.SaveRecord(new SitePMS { SiteId = siteId, PropCode = "NEW" + tag, StartDate = new DateTime(2027, 1, 1), CreatedBy = "setup" });
            General.SaveRecord(new SMSRule { SiteId = siteId, Activated = true, CreatedBy = "setup" });

            Assert.Equal("OLD" + tag, SiteMethods.GetSitePropCode(null, siteId, new DateTime(2026, 6, 1)));
            Assert.Equal("NEW" + tag, SiteMethods.GetSitePropCode(organisationId, siteId, new DateTime(2027, 6, 1)));
            // An organisation the site is not in gives null; a null organisation is not checked.
            Assert.Null(SiteMethods.GetSitePropCode(organisationId + 1, siteId, new DateTime(2027, 6, 1)));
            // An expired property code still leads back to its site.
            Assert.Equal(siteId, SiteMethods.GetSiteIdByPropCode("OLD" + tag));
            Assert.Null(SiteMethods.GetSiteIdByPropCode("NONE" + tag));
            // The 2027 row shows the current code and the SMS flag from the site's active rule.
            SiteBuch buch = new DataLayer().ListSiteBuch(organisationId, new DateTime(2027, 1, 1), new DateTime(2027, 12, 31)).Single();
            Assert.Equal(new object[] { "NEW" + tag, true }, new object[] { buch.PropCode, buch.SMSActivated });
        }
    }
}
