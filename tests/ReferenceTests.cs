/*
 * Integration tests that drive the dashboard, lookup, batch job, publisher, decision, parameter
 * set, cache, site settings, import and licence services against a live database. Results are
 * checked through the services and also with raw SQL through Database.Scalar. Each test creates
 * its own organisation and site with NewOrganisation, and gives names a short random suffix, so
 * tests do not see each other's rows. The SQL uses string_agg, :: casts and 64-bit counts, so the
 * checks assume a PostgreSQL database. The licence test sits in a separate collection that runs
 * apart from the others.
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
    /// Dashboard layouts, lookups and reference lists, the batch job
    /// monitor and the channel publishers, and the decisions, parameter sets, cached
    /// results, site metadata and imports behind them.
    /// </summary>
    public class ReferenceTests
    {
        /// <summary>
        /// Takes the first eight hex digits of a new Guid. The "N" format has no dashes. This is
        /// enough to keep names from repeated runs apart on a shared database.
        /// </summary>
        static string Unique()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Stamps CreatedBy before the save, then returns the id the save assigned. Every caller
        /// uses that id as a foreign key for the next row, so the cast relies on General.SaveRecord
        /// filling RecordId.
        /// </summary>
        static int Save(Common.Record record)
        {
            record.CreatedBy = "test";
            General.SaveRecord(record);
            return (int)record.RecordId;
        }

        /// <summary>
        /// Creates an organisation and a site that belongs to it, and hands back both ids. It is
        /// internal so the licence test in the other class can reuse it.
        /// </summary>
        internal static int NewOrganisation(out int siteId)
        {
            int organisationId = Save(new Organisation { Name = "Org " + Unique() });
            siteId = Save(new Site { Name = "Lodge " + Unique(), OrganisationId = organisationId });
            return organisationId;
        }

        [Fact]
        public void AUsersDashboardLayoutIsSavedFoundAndDeleted()
        {
            string userName = "dash" + Unique();
            // This is the only test here that signs in before calling its service.
            Hosting.SignIn("admin");
            DashboardService dashboards = new DashboardService();
            int siteId;
            int organisationId = NewOrganisation(out siteId);

            // Three layouts are saved: a per-user home layout tied to the site, a per-user budget
            // layout with null XML, and a default home layout with no user (the true flag) that
            // should show in the default lists.
            DashboardConfig home = dashboards.SaveDashboardConfig(null, organisationId, siteId, null, null, null, userName, (int)DashboardType.HomeDashboard,
                "<Layout>revenue</Layout>", false, "My home", 1);
            dashboards.SaveDashboardConfig(null, organisationId, null, null, null, "", userName, (int)DashboardType.Budget, null, false, "Budget", 1);
            DashboardConfig standard = dashboards.SaveDashboardConfig(null, organisationId, null, null, null, null, null, (int)DashboardType.HomeDashboard,
                "<Layout>standard</Layout>", true, "Standard", 2);

            // Looking up by the upper-cased name expects the user-name match to ignore case. The
            // result is expected to carry the site and organisation names, which the assertions
            // compare against their own tables.
            DashboardConfig found = dashboards.GetDashboardConfigByUserName(userName.ToUpper(), (int)DashboardType.HomeDashboard);
            Assert.Equal(home.DashboardConfigId, found.DashboardConfigId);
            Assert.Equal("<Layout>revenue</Layout>", found.LayoutXml);
            Assert.Equal(SiteMethods.GetSite(siteId).Name, found.SiteName);
            Assert.Equal(OrganisationMethods.GetOrganisation(organisationId).Name, found.OrgName);
            // The budget layout was saved with null XML, yet it is expected back as an empty
            // string.
            Assert.Equal("", dashboards.GetDashboardConfigByUserName(userName, (int)DashboardType.Budget).LayoutXml);
            // The default list filters by dashboard type, while DashboardType.All is expected to
            // return defaults of every type.
            Assert.Contains(dashboards.ListDefaultDashboardConfig((int)DashboardType.HomeDashboard), c => c.DashboardConfigId == standard.DashboardConfigId);
            Assert.DoesNotContain(dashboards.ListDefaultDashboardConfig((int)DashboardType.Budget), c => c.DashboardConfigId == standard.DashboardConfigId);
            Assert.Contains(dashboards.ListDefaultDashboardConfig((int)DashboardType.All), c => c.DashboardConfigId == standard.DashboardConfigId);

            // Re-saving with the existing id updates the row in place. Passing a null site must
            // leave the returned config without a site name.
            DashboardConfig moved = dashboards.SaveDashboardConfig(home.DashboardConfigId, organisationId, null, null, null, null, userName,
                (int)DashboardType.HomeDashboard, "<Layout>payroll</Layout>", false, "My home", 1);
            Assert.Equal("<Layout>payroll</Layout>", dashboards.GetDashboardConfigById(home.DashboardConfigId).LayoutXml);
            Assert.Null(moved.SiteName);

            // Delete reports whether a row was removed: true the first time, false once it is
            // gone. After that, both the id lookup and the user lookup return null.
            Assert.True(dashboards.DeleteDashboardConfig(home.DashboardConfigId));
            Assert.False(dashboards.DeleteDashboardConfig(home.DashboardConfigId));
            Assert.Null(dashboards.GetDashboardConfigById(home.DashboardConfigId));
            Assert.Null(dashboards.GetDashboardConfigByUserName(userName, (int)DashboardType.HomeDashboard));
        }

        [Fact]
        public void LookupListsAreKeptAndTheReferenceListsRead()
        {
            TimeClockDataService data = new TimeClockDataService();
            int siteId;
            int organisationId = NewOrganisation(out siteId);
            // Both types are flagged IsChanged for the save. Only the first one gets values, so
            // the two differ in whether they can be deleted.
            LookupType used = new LookupType { Name = "Guest type " + Unique(), IsChanged = true };
            LookupType unused = new LookupType { Name = "Spare " + Unique(), IsChanged = true };
            data.SaveLookupType(new List<LookupType> { used, unused });
            data.SaveLookupValue(new List<LookupValue>
            {
                new LookupValue { LookupTypeId = (int)used.RecordId, OrganisationId = organisationId, Key = "VIP", Text = "Very important", DisplayIndex = 2, IsChanged = true },
                new LookupValue { LookupTypeId = (int)used.RecordId, OrganisationId = organisationId, SiteId = siteId, Key = "REG", Text = "Regular", Value = 1.5m, DisplayIndex = 1, IsChanged = true }
            });

            // Values are expected ordered by DisplayIndex, so REG (1) comes before VIP (2). With a
            // site given, only the value tied to that site is listed, because VIP has no SiteId.
            Assert.Equal(new[] { "REG", "VIP" }, data.ListLookupValue(new List<int> { (int)used.RecordId }, organisationId, null).Select(v => v.Key));
            Assert.Equal(new[] { "REG" }, data.ListLookupValue(new List<int> { (int)used.RecordId }, organisationId, siteId).Select(v => v.Key));
            // A type that still has values is not deleted; one without is.
            List<LookupType> types = new[] { used, unused }.Select(t => data.ListLookupType((int)t.RecordId).Single()).ToList();
            // The flags follow the list order, used then spare. Both are flagged deleted and saved
            // in one call, which checks that the save honours CanDelete row by row.
            Assert.Equal(new[] { false, true }, types.Select(t => t.CanDelete));
            types.ForEach(t => t.IsDeleted = true);
            data.SaveLookupType(types);
            Assert.Single(data.ListLookupType((int)used.RecordId));
            Assert.Empty(data.ListLookupType((int)unused.RecordId));

            // Weekdays are expected to start from Sunday.
            Assert.Equal(new[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" },
                new TimeClockMembershipService().ListWeekday().Select(d => d.Name));
            // Country, state, language and culture are seeded reference lists. The test only
            // checks for well-known entries, so extra rows do not break it.
            Country australia = new AccommodationService().ListCountry().Single(c => c.Name == "Australia");
            Assert.Contains("QLD", data.ListState(australia.CountryId).Select(s => s.ShortName));
            Assert.Contains(new AccommodationService().ListLanguage(), l => l.Name == "English");
            Assert.Contains(data.ListCulture(), c => c.Lcid == (int)Culture.Values.Default && c.Name == "en-US");
        }

        /// <summary>
        /// Target for a batch job whose work throws, used to check how a failure is recorded.
        /// </summary>
        static int FailingJob()
        {
            throw new InvalidOperationException("the job failed");
        }

        /// <summary>
        /// Polls the job every 100 ms, up to 100 times (about ten seconds), and returns as soon as
        /// EndTime is set. After that it returns the job in whatever state it has, so a stuck job
        /// fails the status assertion instead of hanging the test.
        /// </summary>
        static BatchJob WaitForJob(int batchJobId)
        {
            TimeClockDataService data = new TimeClockDataService();
            for (int i = 0; i < 100; i++)
            {
                BatchJob job = data.GetBatchJob(batchJobId);
                if (job.EndTime != null)
                {
                    return job;
                }
                Thread.Sleep(100);
            }
            return data.GetBatchJob(batchJobId);
        }

        [Fact]
        public void ABatchJobIsMonitoredUntilItEnds()
        {
            int siteId;
            NewOrganisation(out siteId);
            TimeClockDataService data = new TimeClockDataService();
            // No department is given, so there is nothing to recalculate and the job completes.
            int jobId = data.UpdateLoadingBatch(siteId, new List<int>(), new DateTime(2014, 2, 10), new DateTime(2014, 2, 16), false, true, true, "admin");

            // Params is expected to be a readable summary of the arguments: the site name, "All
            // Departments" for the empty department list, and both dates in dd-MMM-yyyy form.
            BatchJob job = WaitForJob(jobId);
            Assert.Equal((int)BatchJobStatus.Completed, job.BatchJobStatusID);
            Assert.Equal("Completed", job.Status);
            Assert.Equal("UpdateLoadings", job.JobName);
            Assert.Equal("Update Loadings : " + SiteMethods.GetSite(siteId).Name + ", All Departments, From 10-Feb-2014 , To 16-Feb-2014", job.Params);
            // ListBatchJob filters on a date range. A null end leaves the range open,
            // yesterday-to-today includes the job, and a range that ends yesterday excludes it.
            Assert.Contains(data.ListBatchJob(DateTime.Today, null), j => j.BatchJobId == jobId);
            Assert.Contains(data.ListBatchJob(DateTime.Today.AddDays(-1), DateTime.Today), j => j.BatchJobId == jobId);
            Assert.DoesNotContain(data.ListBatchJob(DateTime.Today.AddDays(-2), DateTime.Today.AddDays(-1)), j => j.BatchJobId == jobId);

            // CreateBatchJob accepts any Func<int>. The recorded job name is expected to be the
            // delegate's method name, and the thrown exception should set the Error status and
            // leave a message in the BatchJob row.
            BatchJob failed = WaitForJob(General.CreateBatchJob(new Func<int>(FailingJob), "admin", "failing"));
            Assert.Equal((int)BatchJobStatus.Error, failed.BatchJobStatusID);
            Assert.Equal("Error", failed.Status);
            Assert.Equal("FailingJob", failed.JobName);
            Assert.NotEmpty((string)Database.Scalar("select Message from BatchJob where BatchJobID = @p0", failed.BatchJobId));
        }

        [Fact]
        public void AChannelPublisherIsSetUpForASiteWithItsParameters()
        {
            int siteId;
            int organisationId = NewOrganisation(out siteId);
            // A publisher is defined by its name and the assembly that implements it. Its
            // parameters are names only; values are given per site later.
            Publisher publisher = new Publisher { Name = "Channel " + Unique(), AssemblyName = "Channel.Publisher" };
            PublisherMethods.SavePublisher(publisher);
            PublisherMethods.SavePublisherParameter(publisher.PublisherId, "HotelCode");
            PublisherMethods.SavePublisherParameter(publisher.PublisherId, "Password");
            // Saving HotelCode a second time must not add a duplicate, since the site later lists
            // exactly two parameters.
            PublisherMethods.SavePublisherParameter(publisher.PublisherId, "HotelCode");
            PublisherService service = new PublisherService();
            Assert.Contains(service.ListPublisher(), p => p.PublisherId == publisher.PublisherId && p.AssemblyName == "Channel.Publisher");
            // A publisher that no site links to is not yet listed as active.
            Assert.DoesNotContain(PublisherMethods.ListActivePublisher(), p => p.PublisherId == publisher.PublisherId);

            // The parameter carries a stale link id, which the save re-points at the saved link.
            service.SaveSitePublisherAndParameterList(new List<SitePublisher>
            {
                new SitePublisher
                {
                    OrganisationId = organisationId, SiteId = siteId, PublisherId = publisher.PublisherId,
                    SitePublisherParameters = new List<SitePublisherParameter> { new SitePublisherParameter { SitePublisherId = -5, ParameterName = "HotelCode", ParameterValue = "HARB" } }
                }
            });
            SitePublisher link = service.ListSitePublisher(organisationId).Single();
            Assert.Equal(siteId, link.SiteId);
            // Every parameter defined for the publisher is listed for the site. Password, which
            // the site never set, has an empty value. All rows, including the one sent with the
            // stale id, must point at the saved link.
            List<SitePublisherParameter> parameters = service.ListSitePublisherParameter(publisher.PublisherId, organisationId, siteId);
            Assert.Equal(new[] { "HotelCode=HARB", "Password=" }, parameters.Select(p => p.ParameterName + "=" + p.ParameterValue));
            Assert.All(parameters, p => Assert.Equal(link.SitePublisherId, p.SitePublisherId));
            Assert.Contains(PublisherMethods.ListActivePublisher(), p => p.PublisherId == publisher.PublisherId);
            Assert.Equal(publisher.Name, PublisherMethods.GetPublisherByName(publisher.Name).Name);

            // Saving HotelCode again under the same link is expected to replace its value, so REEF
            // is read back. A null site lists parameters across the organisation's sites.
            PublisherMethods.SaveSitePublisherParameter(new SitePublisherParameter { SitePublisherId = link.SitePublisherId, ParameterName = "HotelCode", ParameterValue = "REEF" });
            Assert.Equal("REEF", service.ListSitePublisherParameter(publisher.PublisherId, organisationId, null).First().ParameterValue);

            // Deleting goes through the same list save with IsDeleted set. The link and its
            // parameter rows must all go; the parameter table is checked directly.
            link.IsDeleted = true;
            service.SaveSitePublisherAndParameterList(new List<SitePublisher> { link });
            Assert.Empty(service.ListSitePublisher(organisationId));
            Assert.Empty(PublisherMethods.ListSitePublisherByPublisherId(publisher.PublisherId));
            Assert.Equal(0, Convert.ToInt32(Database.Scalar("select count(*) from SitePublisherParameter where SitePublisherId = @p0", link.SitePublisherId)));
        }

        [Fact]
        public void DecisionsAreBatchedByDateUntilPublished()
        {
            int siteId;
            NewOrganisation(out siteId);
            DataLayer data = new DataLayer();
            // The first decision carries a time of day and the next ones the bare date, so
            // batching must group by calendar date, not by timestamp.
            DateTime day = new DateTime(2031, 3, 4, 15, 30, 0);
            int type = (int)DecisionTypes.RateCodeStatus;
            data.SaveDecision(siteId, "P" + siteId, day, type, "YL1", 10, "RG", null, "BAR", null, null, null, null, null, true, "yield");
            // This second YL1 decision for the same date replaces the first. That is why the batch
            // shows allocation 8 and closed (False) rather than 10.
            data.SaveDecision(siteId, "P" + siteId, day.Date, type, "YL1", 8, "RG", null, "BAR", null, null, null, null, null, false, "yield");
            data.SaveDecision(siteId, "P" + siteId, day.Date, type, "YL2", 4, null, null, null, null, null, null, null, null, true, "yield");
            data.SaveDecision(siteId, "P" + siteId, day.AddDays(1), type, "YL1", 6, "RG", null, "BAR", null, null, null, 199.5m, 80, true, "yield");

            // One unpublished batch is expected per decision date for the site. The first holds
            // the replaced YL1 and YL2; the second holds only the next day's decision, with its
            // rate and occupancy.
            List<DecisionBatch> batches = PublisherMethods.ListDecisionForPublisher(type).Where(b => b.SiteId == siteId).ToList();
            Assert.Equal(2, batches.Count);
            Assert.Equal(new[] { "YL1:8:False", "YL2:4:True" }, batches[0].DecisionList.Select(d => d.YieldLevelCode + ":" + d.YLAllocation + ":" + d.IsOpened));
            Assert.Equal(day.Date, batches[0].DecisionDateList.Single().Date);
            Assert.Equal(80m, batches[1].DecisionList.Single().OccupancyPercent);
            Assert.Equal(199.5m, batches[1].DecisionList.Single().Rate);
            Assert.Equal("P" + siteId, batches[0].PropertyCode);

            // Publishing the first batch should mark it published with a date. It then drops out
            // of the publisher list and out of the DataLayer lookup by batch id.
            PublisherMethods.SavePublishedDecisionList(batches.Take(1).ToList(), "publisher");
            Assert.Equal(batches[1].DecisionBatchId, PublisherMethods.ListDecisionForPublisher(type).Single(b => b.SiteId == siteId).DecisionBatchId);
            Assert.True((bool)Database.Scalar("select IsPublished and DatePublished is not null from DecisionBatch where DecisionBatchId = @p0", batches[0].DecisionBatchId));
            Assert.Empty(data.ListDecisionForPublisher(null, batches[0].DecisionBatchId));
            // A new decision for a date whose batch is already published opens a fresh batch
            // instead of reopening the old one, so two unpublished batches are listed again.
            data.SaveDecision(siteId, "P" + siteId, day, type, "YL1", 2, "RG", null, "BAR", null, null, null, null, null, true, "yield");
            Assert.Equal(2, PublisherMethods.ListDecisionForPublisher(type).Count(b => b.SiteId == siteId));
        }

        [Fact]
        public void RuleDecisionsAreReplacedAndPublished()
        {
            int siteId;
            NewOrganisation(out siteId);
            DataLayer data = new DataLayer();
            DateTime start = new DateTime(2031, 5, 1);
            // Two MinLOS rules share the site and codes: one for all room types (null room type,
            // no end), and one for KING with an end date. DeleteRuleDecision with a null room type
            // is expected to remove only the first, leaving KING as the single rule.
            data.SaveRuleDecision(null, siteId, "P1", 3, "YL1", "RG", "BAR", null, 2, start, null, "MinLOS", 2, null, null, false, null, "yield");
            data.SaveRuleDecision(null, siteId, "P1", 3, "YL1", "RG", "BAR", "KING", 2, start, start.AddDays(3), "MinLOS", 3, null, null, false, null, "yield");
            data.DeleteRuleDecision(siteId, 3, "YL1", "RG", "BAR", null);

            RuleDecision rule = PublisherMethods.ListRuleDecisionForPublisher(3).Single(r => r.SiteId == siteId);
            Assert.Equal("KING", rule.RoomTypeCode);
            Assert.Equal(3, rule.Param1);
            Assert.Equal("MinLOS", rule.Name);
            // Saving the rule under its own id with the published flag and a publish time takes it
            // out of the publisher list. A null type there lists every type.
            PublisherMethods.SaveRuleDecision(rule.RuleDecisionId, siteId, "P1", 3, "YL1", "RG", "BAR", "KING", 2, start, start.AddDays(3), "MinLOS", 3, null, null, true, DateTime.Now, "publisher");
            Assert.DoesNotContain(PublisherMethods.ListRuleDecisionForPublisher(null), r => r.SiteId == siteId);

            string propCode = "PR" + Unique();
            // Same property, level, rate, room and dates: the second save replaces the first row's
            // data instead of adding a row, so only "open" is left.
            PublisherMethods.SaveProtelRestrictions(propCode, "YL1", "BAR", "KING", start, start.AddDays(1), 2, 1, null, "closed", null);
            PublisherMethods.SaveProtelRestrictions(propCode, "YL1", "BAR", "KING", start, start.AddDays(1), 2, 2, null, "open", 0);
            Assert.Equal("open", Database.Scalar("select string_agg(Data, ',') from ProtelRestrictions where PropCode = @p0", propCode));
            // Null data with the last argument 1 is expected to remove the row. count(*) comes
            // back as a 64-bit value, hence 0L.
            PublisherMethods.SaveProtelRestrictions(propCode, "YL1", "BAR", "KING", start, start.AddDays(1), 2, null, null, null, 1);
            Assert.Equal(0L, Database.Scalar("select count(*) from ProtelRestrictions where PropCode = @p0", propCode));
        }

        [Fact]
        public void ResultsAreCachedForAParameterSetAndEmptied()
        {
            int siteId;
            NewOrganisation(out siteId);
            // Called twice to show it can be repeated: each parameter set type is created once per
            // site, giving types 1, 3 and 5 with no duplicates.
            new SiteService().InitParameterSetValues(siteId);
            new SiteService().InitParameterSetValues(siteId);
            TimeClockDataService data = new TimeClockDataService();
            Assert.Equal(new[] { 1, 3, 5 }, data.ListParameterSetValues(siteId, null).Select(p => p.ParameterSetTypeId));
            // Type 5 is the set that the test later finds under the key PickupInterval. Str01 is
            // changed and the row is flagged IsChanged for the save.
            ParameterSetValues interval = data.ListParameterSetValues(siteId, 5).Single();
            interval.Str01 = "LOW";
            interval.IsChanged = true;
            data.SaveParameterSetValues(new List<ParameterSetValues> { interval });
            Assert.Contains(data.ListParameterSetValuesByKey("PickupInterval"), p => p.SiteId == siteId && p.Str01 == "LOW");
            Assert.Contains(data.ListParameterSetType(), t => t.ParameterSetTypeId == 3);

            int set = interval.ParameterSetValuesId;
            DateTime day = new DateTime(2031, 1, 5);
            // The single save and the batch save share the set, site and end date. The batch value
            // 42 with its event replaces the single 40, and the next day adds a second row.
            DataContractMethods.SavePickupCachedResults(set, new Pickup { SiteId = siteId, DateEndPeriod = day, Holdings = 40, Rate = 150 }, "cache");
            DataContractMethods.SaveBatchPickupCachedResults(set, new List<Pickup>
            {
                new Pickup { SiteId = siteId, DateEndPeriod = day, Holdings = 42, Rate = 155, HistoricalEvent = "Show" },
                new Pickup { SiteId = siteId, DateEndPeriod = day.AddDays(1), Holdings = 30 }
            }, "cache");
            Assert.Equal("42:Show,30:", Database.Scalar(
                "select string_agg(Holdings::int || ':' || coalesce(HistoricalEvent, ''), ',' order by DateEndPeriod) from PickupCachedResults where ParameterSetValuesId = @p0", set));
            DataContractMethods.SaveBatchYieldDashboardCachedResults(set, new List<CentreRevenuePayroll>
            {
                new CentreRevenuePayroll { SiteId = siteId, CentreId = 7, Date = day, ActualRevenue = 1200, ActualPayroll = 300, Name = "Bar" }
            }, "cache");
            // The two curve rows share level and days out, and only the later value, 60, is
            // expected to be kept. The string_agg cast to numeric would fail if both rows were
            // stored.
            DataContractMethods.SaveBatchHistoricalAverageCurveCachedResults(set, new List<SiteDemandCurve>
            {
                new SiteDemandCurve { SiteId = siteId, DemandLevelId = 2, DaysOut = 7, DemandPercent = 55 },
                new SiteDemandCurve { SiteId = siteId, DemandLevelId = 2, DaysOut = 7, DemandPercent = 60 }
            }, "cache");
            Assert.Equal(60m, Database.Scalar("select string_agg(DemandPercent::text, ',')::numeric from HistoricalAverageCurveCachedResults where ParameterSetValuesId = @p0", set));
            // 1200 revenue less 300 payroll gives 900, showing one stored row with both figures.
            Assert.Equal(900m, Database.Scalar("select ActualRevenue - ActualPayroll from YieldDashboardCachedResults where ParameterSetValuesId = @p0", set));

            // DeleteCachedResults is expected to clear all three cache tables for the set, so the
            // summed counts come to zero.
            DataContractMethods.DeleteCachedResults(set);
            Assert.Equal(0L, Database.Scalar(
                @"select (select count(*) from PickupCachedResults where ParameterSetValuesId = @p0) + (select count(*) from YieldDashboardCachedResults where ParameterSetValuesId = @p0)
                         + (select count(*) from HistoricalAverageCurveCachedResults where ParameterSetValuesId = @p0)", set));
        }

        [Fact]
        public void SiteMetaDataAndCultureSettingsAreKept()
        {
            int siteId;
            int organisationId = NewOrganisation(out siteId);
            SiteService sites = new SiteService();
            // Builds a dated series of values for one meta data type; each row applies from its
            // DateStart.
            int washLength = (int)MetaDataType.Values.YieldTooFarOutPeriod;
            sites.SaveSiteMetaData(new List<SiteMetaData>
            {
                new SiteMetaData { SiteId = siteId, MetaDataTypeId = washLength, DateStart = new DateTime(2030, 1, 1), Value = 90, IsNew = true, CurrentUser = "gm" },
                new SiteMetaData { SiteId = siteId, MetaDataTypeId = washLength, DateStart = new DateTime(2031, 1, 1), Value = 60, IsNew = true, CurrentUser = "gm" }
            });
            // OldDateStart picks the row to change and NewDateStart moves it earlier, with the new
            // value 80.
            sites.SaveSiteMetaData(new List<SiteMetaData>
            {
                new SiteMetaData { SiteId = siteId, MetaDataTypeId = washLength, OldDateStart = new DateTime(2030, 1, 1), NewDateStart = new DateTime(2029, 7, 1), Value = 80, CurrentUser = "gm" }
            });

            List<SiteMetaData> values = sites.ListSiteMetaData(siteId, washLength, null, null);
            // Values are expected latest start first, with the display name taken from the meta
            // data type. A query by exact start date finds the moved row.
            Assert.Equal(new[] { "2031-01-01:60", "2029-07-01:80" }, values.Select(v => v.DateStart.Value.ToString("yyyy-MM-dd") + ":" + v.Value.Value.ToString("0")));
            Assert.Equal("Yield too far out period", values[0].DisplayName);
            Assert.Equal(80m, sites.ListSiteMetaData(siteId, null, null, new DateTime(2029, 7, 1)).Single().Value);
            Assert.Contains(sites.ListMetaDataType(), t => t.RecordId == (int)MetaDataType.Values.DMForecastLockingHours);

            // Culture settings take LCIDs, a month-year format and a layout level. The test
            // expects the site's general LCID to resolve to en-AU and the organisation's to fr-FR.
            sites.SaveSiteCultureSettings(siteId, 3081, 3081, 2057, "MM/yyyy", 1, "gm");
            new OrganisationService().SaveOrganisationCultureSettings(organisationId, 1036, 1033, 1036, "MM-yyyy", 2, "gm");
            Site site = SiteMethods.GetSite(siteId);
            Assert.Equal("en-AU", site.LcidGeneralName);
            Assert.Equal("MM/yyyy", site.DateFormatMY);
            Organisation organisation = OrganisationMethods.GetOrganisation(organisationId);
            Assert.Equal("fr-FR", organisation.LcidGeneralName);
            Assert.Equal(2, organisation.LayoutLevel);
        }

        [Fact]
        public void TheAccountingLinesOfASiteBecomeItsSales()
        {
            int siteId;
            int organisationId = NewOrganisation(out siteId);
            int departmentId = Save(new Department { Name = "F&B " + Unique(), OrganisationId = organisationId });
            int rosterCentreId = Save(new RosterCentre { Name = "Restaurant", DepartmentId = departmentId });
            string code = Unique();
            // The centre and sub-centre each carry an account code that import lines are matched
            // on. The codes share the random prefix, so lines from other runs never match them.
            int centreId = Save(new Centre { Name = "Restaurant", RosterCentreId = rosterCentreId, AccountCode = code + "-C" });
            int subCentreId = Save(new SubCentre { Name = "Wine", CentreId = centreId, AccountCode = code + "-W" });
            // Each line is account code, quantity and amount: two centre lines, one wine line, and
            // one whose code matches nothing.
            foreach (object[] line in new[] { new object[] { code + "-C", 10m, 250.0 }, new object[] { code + "-C", 2m, 50.0 }, new object[] { code + "-W", 4m, 80.0 }, new object[] { "unknown", 1m, 9.0 } })
            {
                Database.Scalar("insert into MyobImport (SiteId, AccountCode, Date, Quantity, Amount) values (@p0, @p1, '2031-02-03', @p2, @p3)", siteId, line[0], line[1], line[2]);
            }

            // The import runs twice, to show that lines already imported are not counted again.
            new TimeClockDataService().RunSiteImport(siteId, new CompleteFinancialsParams());
            new TimeClockDataService().RunSiteImport(siteId, new CompleteFinancialsParams());

            // The centre sums 10+2 = 12 items and 250+50 = 300, so 300/12 = 25 per item. The wine
            // sub-centre has 4 items for 80, so 20 each. The centre row has no sub-centre, so it
            // sorts first and its label is empty.
            Assert.Equal("|12|300|25,W|4|80|20", Database.Scalar(
                @"select string_agg(coalesce(case when SubCentreID = @p1 then 'W' end, '') || '|' || Quantity::int || '|' || UserTotal || '|' || CostPerItem, ',' order by SubCentreID nulls first)
                  from Sale where SiteID = @p0 and CentreID = @p2", siteId, subCentreId, centreId));
            // Matched lines are expected to get a DateImported; the line with the unknown code
            // stays unimported.
            Assert.Equal("unknown", Database.Scalar("select string_agg(AccountCode, ',') from MyobImport where SiteId = @p0 and DateImported is null", siteId));
        }

        [Fact]
        public void ReportParametersAndContactDetailsAreKept()
        {
            OrganisationService organisations = new OrganisationService();
            // Each call stores the parameter string under a new Guid, so one report can have
            // several saved parameter sets.
            Guid first = organisations.InsertReportParam("Payroll", "SiteId=3&Week=2014-02-16", "gm");
            Guid second = organisations.InsertReportParam("Payroll", "SiteId=4", "gm");
            Assert.NotEqual(first, second);
            Assert.Equal("SiteId=3&Week=2014-02-16", Database.Scalar("select ParamString from ReportParam where ReportParamId = @p0", first));

            ContactInformation contact = new ContactInformation { Address = "1 Reef Rd", City = "Cairns", State = "QLD", Postcode = "4870", CountryId = 1, PhoneNumber = "0740000000" };
            // The save is expected to fill RecordId on the object, which the read then uses.
            new TimeClockDataService().SaveContactInformation(contact);
            ContactInformation read = General.GetContactInformation((int)contact.RecordId);
            Assert.Equal("Cairns|QLD|4870|1", read.City + "|" + read.State + "|" + read.Postcode + "|" + read.CountryId);
            // The test expects country id 1 to be Australia in the seeded data.
            Assert.Equal("Australia", General.GetCountry(read.CountryId).Name);
        }
    }

    /// <summary>
    /// Tests in this collection never run in parallel with any other collection.
    /// </summary>
    [CollectionDefinition("Licences", DisableParallelization = true)]
    public class LicenceCollection
    {
    }

    /// <summary>
    /// Licences. Every licence counts in the licence check of the signed-in context, so
    /// these run apart from the other tests and leave no licence behind.
    /// </summary>
    [Collection("Licences")]
    public class ReferenceLicenceTests
    {
        [Fact]
        public void LicencesAreListedWithWhetherASiteStillUsesTheirKey()
        {
            TimeClockMembershipService membership = new TimeClockMembershipService();
            Guid used = Guid.NewGuid(), spare = Guid.NewGuid();
            // A code that is no licence (not base 64 between its ten-character ends) decodes to nothing.
            membership.SaveLicense(new List<License>
            {
                new License { LicenseKey = used, Code = "0123456789not a licence!0123456789", IsChanged = true },
                new License { LicenseKey = spare, Code = "short", IsChanged = true }
            });
            // The used key is put on a new site, which should make that licence undeletable.
            int siteId;
            ReferenceTests.NewOrganisation(out siteId);
            Site site = SiteMethods.GetSite(siteId);
            site.LicenseKey = used;
            site.UpdatedBy = "test";
            General.SaveRecord(site);

            // The stored code is returned unchanged, while a code that does not decode leaves
            // Modules empty and DomainName null.
            License license = membership.ListLicense(used).Single();
            Assert.Equal("0123456789not a licence!0123456789", license.Code);
            Assert.False(license.CanDelete);
            Assert.Empty(license.Modules);
            Assert.Null(license.DomainName);
            Assert.True(membership.ListLicense(spare).Single().CanDelete);
            // The keys of a user are those of the sites it works at.
            Guid userId = Guid.NewGuid();
            // The employee links the user to the site, so the user's key list is exactly that
            // site's key.
            EmployeeMethods.SaveRecord(new Employee { FirstName = "Kim", LastName = "Lee", SiteId = siteId, UserId = userId, CreatedBy = "test" });
            Assert.Equal(new[] { used }, General.ListLicenseKeyByUserId(userId));

            // Deleted again, so that no licence is left for the licence check of other tests.
            List<License> both = membership.ListLicense(null).Where(l => l.LicenseKey == used || l.LicenseKey == spare).ToList();
            // Both licences are picked from the full list (null key) and saved as deleted. The
            // test expects both to be removed, the used one included, even though the site still
            // holds its key.
            Assert.Equal(2, both.Count);
            both.ForEach(l => l.IsDeleted = true);
            membership.SaveLicense(both);
            Assert.Empty(membership.ListLicense(spare));
            Assert.Empty(membership.ListLicense(used));
        }
    }
}
