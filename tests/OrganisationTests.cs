/*
 * Integration tests that drive the organisation, site and structure services against a database as
 * a signed-in user, then check results through the services and with direct SQL. Most tests start
 * from SignInToNewSite, which makes a fresh user, organisation and site. They then build
 * departments, roster centres, centres, sub-centres and micro-centres with Saved, which writes
 * each record at once so its generated id can parent the next level. Unique gives names a random
 * suffix so rows left by earlier runs do not collide. Seeded sales, forecasts and KPIs show what
 * merges, moves and deletions carry or drop, and how listing filters and display orders behave.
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
    /// Organisations, sites and their structure, through the services as the web
    /// application hosts them.
    /// </summary>
    public class OrganisationTests
    {
        /// <summary>
        /// Appends a space and the first eight hex digits of a new GUID, so "Reef" becomes
        /// something like "Reef 1a2b3c4d". Repeated runs against the same database then get
        /// distinct names that name-based lookups can tell apart.
        /// </summary>
        static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Stamps both audit fields with "setup" and writes the record directly through
        /// General.SaveRecord, not through a service. It returns the same instance, and callers
        /// read the generated ids from it, so nested records must be saved parent first.
        /// </summary>
        static T Saved<T>(T record) where T : Common.Record
        {
            record.CreatedBy = record.UpdatedBy = "setup";
            General.SaveRecord(record);
            return record;
        }

        /// <summary>An organisation with a site, and a signed-in user of the organisation.</summary>
        static Site SignInToNewSite()
        {
            // The user is tied to the organisation before Hosting.SignIn runs, and the site is
            // saved last under that organisation. Services that read the signed-in user therefore
            // see this organisation, and each call yields a separate organisation for the test.
            string userName = "org" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AspUser user = new TimeClockMembershipService().SaveAspUser(new AspUser { UserName = userName, Password = "Reef2027!", Email = userName + "@example.test", IsApproved = true });
            Organisation organisation = Saved(new Organisation { Name = Unique("Reef Hotels") });
            SecurityMethods.UpdateAspUserOrganisationId(user.UserId, organisation.OrganisationId);
            Hosting.SignIn(userName);
            return Saved(new Site { Name = Unique("Reef Lodge"), OrganisationId = organisation.OrganisationId });
        }

        /// <summary>
        /// Departments made here are rostering ones with budget type 2 unless the caller passes
        /// another. Legacy ones let tests check which lists and links leave them out.
        /// </summary>
        static Department NewDepartment(int organisationId, string name, int budgetType = 2, bool legacy = false)
        {
            return Saved(new Department { OrganisationId = organisationId, Name = name, BudgetTypeId = (byte)budgetType, IsRostering = true, IsLegacy = legacy });
        }

        /// <summary>
        /// Saves the site–department join row directly, so site-filtered department lists in the
        /// tests have something to find.
        /// </summary>
        static void Link(Site site, Department department)
        {
            Saved(new SiteDepartment { SiteId = site.SiteId, DepartmentId = department.DepartmentId });
        }

        /// <summary>
        /// Records one day's sale, starting and ending on day, with the same figure as UserTotal
        /// and Total. subCentreId may be null for a sale held at centre level, and SalesOf reads
        /// back the Quantity, not the total.
        /// </summary>
        static Sale Sell(int siteId, int centreId, int? subCentreId, decimal quantity, double total, DateTime day)
        {
            return Saved(new Sale { SiteId = siteId, CentreId = centreId, SubCentreId = subCentreId, DateOfSaleStart = day, DateOfSaleEnd = day, Quantity = quantity, UserTotal = total, Total = total, TotalTypeId = 8 });
        }

        static decimal SalesOf(int centreId)
        {
            // Sums Quantity over every Sale row of the centre, across all sites. Coalesce turns a
            // centre with no rows, such as one whose sales were moved or dropped, into 0.
            return Convert.ToDecimal(Database.Scalar("select coalesce(sum(Quantity), 0) from Sale where CentreID = @p0", centreId));
        }

        [Fact]
        public void OrganisationsAreSavedWithTheirContactAndListed()
        {
            OrganisationService service = new OrganisationService();
            Organisation reef = new Organisation { Name = Unique("Reef"), TimeCardStartRounding = 15, TimeCardEndRounding = 5, WeekStartDayId = 2, IsChanged = true, CreatedBy = "admin",
                ContactInformation = new ContactInformation { Address = "1 Esplanade", City = "Cairns", CreatedBy = "admin" } };
            Organisation coral = new Organisation { Name = Unique("Coral"), DisplayIndex = 2, IsChanged = true, CreatedBy = "admin" };
            Organisation unchanged = new Organisation { Name = Unique("Unchanged") };
            Organisation neverStored = new Organisation { Name = Unique("Deleted"), IsDeleted = true };

            // All four organisations go in one call, but only reef and coral are flagged
            // IsChanged. The assertions expect only those two to be stored, with unchanged and
            // neverStored, which is also marked deleted, absent from the list.
            service.SaveOrganisation(new List<Organisation> { reef, coral, unchanged, neverStored });

            // Names are compared rather than ids, since the organisations that were not stored
            // have no id to look up.
            List<string> names = service.ListOrganisation(null).Select(o => o.Name).ToList();
            Assert.Contains(reef.Name, names);
            Assert.Contains(coral.Name, names);
            Assert.DoesNotContain(unchanged.Name, names);
            Assert.DoesNotContain(neverStored.Name, names);
            // The save set OrganisationId on the reef instance, and both rounding values came
            // through. The nested ContactInformation was stored too, and its city is checked with
            // SQL through the ContactInformationId on the stored organisation.
            Organisation stored = service.GetOrganisation(reef.OrganisationId);
            Assert.Equal(15, stored.TimeCardStartRounding);
            Assert.Equal(5, stored.TimeCardEndRounding);
            Assert.Equal("Cairns", Database.Scalar("select City from ContactInformation where ContactInformationID = @p0", stored.ContactInformationId));
        }

        [Fact]
        public void ANewSiteIsLinkedToTheCurrentDepartmentsAndGroupedWithOthers()
        {
            // other is a site the helper has already saved. Three departments are created for its
            // organisation, the third of them legacy.
            Site other = SignInToNewSite();
            Department front = NewDepartment(other.OrganisationId, "Front office");
            Department rooms = NewDepartment(other.OrganisationId, "Rooms");
            NewDepartment(other.OrganisationId, "Closed", legacy: true);
            SiteService service = new SiteService();

            // SaveSites gets a new site with LinkDepartments set, beside the existing site. The
            // returned list is expected to hold only the new one.
            List<Site> added = service.SaveSites(new List<Site>
            {
                new Site { OrganisationId = other.OrganisationId, Name = Unique("Harbour Hotel"), LinkDepartments = true, MaximumShiftHours = 8, CreatedBy = "admin" },
                other
            });

            Site harbour = Assert.Single(added);
            // LinkDepartments linked the new site to the two non-legacy departments, but not to
            // "Closed". The ids are sorted because the list order is not what is being checked.
            Assert.Equal(new[] { front.DepartmentId, rooms.DepartmentId }, new OrganisationService().ListSiteDepartment(harbour.SiteId).Select(d => d.DepartmentId).OrderBy(i => i));
            Assert.Equal(8, service.GetSite(harbour.SiteId).MaximumShiftHours);
            Assert.Equal(new[] { harbour.Name }, service.ListSite(harbour.SiteId).Select(s => s.Name));

            // IsChanged is set so the save acts on the group. Both sites are members to start
            // with.
            SiteGroup group = new SiteGroup { GroupName = Unique("North"), IsChanged = true, UpdatedBy = "admin", CreatedBy = "admin", Sites = new List<Site> { harbour, other } };
            service.SaveSiteGroups(new List<SiteGroup> { group });
            // The group is found by its unique name among the organisation's groups. A group is
            // expected to be deletable right after creation, and its site list holds both members.
            SiteGroup listed = service.ListSiteGroup(other.OrganisationId, null).Single(g => g.GroupName == group.GroupName);
            Assert.True(listed.CanDelete);
            Assert.Equal(2, service.ListSiteBySiteGroup(listed.SiteGroupId, null).Count);

            // Saving the listed group again with one site replaces its membership, so the removed
            // site is expected to drop out of ListSiteGroupSite.
            listed.Sites = new List<Site> { harbour };
            listed.IsChanged = true;
            service.SaveSiteGroups(new List<SiteGroup> { listed });
            Assert.Equal(new[] { harbour.Name }, service.ListSiteGroupSite(listed.SiteGroupId, null).Select(s => s.SiteName));
        }

        [Fact]
        public void TheStructureIsSavedInOrderListedAndGuardedAgainstDeletion()
        {
            Site site = SignInToNewSite();
            OrganisationService service = new OrganisationService();
            // The new centre type in group 3 is picked out by its "Wages " prefix, taking the last
            // match in the listing.
            service.SaveCentreType(new List<CentreTypeServiceEntity> { new CentreTypeServiceEntity { Name = Unique("Wages"), CentreTypeGroupId = 3 } });
            int wages = service.ListCentreTypeSeviceEntity().Last(t => t.Name.StartsWith("Wages ")).CentreTypeId;

            // A business area id of 0 is passed and comes back null from SaveDepartment. The same
            // two false flags are passed to each structure save below.
            Department housekeeping = service.SaveDepartment(new Department { OrganisationId = site.OrganisationId, Name = "Housekeeping", IsRostering = true, DepartmentBusinessAreaID = 0, CreatedBy = "admin" }, false, false);
            Assert.Null(housekeeping.DepartmentBusinessAreaID);
            service.SaveSiteDepartment(new SiteDepartment { SiteId = site.SiteId, DepartmentId = housekeeping.DepartmentId, CreatedBy = "admin" });
            RosterCentre rooms = service.SaveRosterCentre(new RosterCentre { DepartmentId = housekeeping.DepartmentId, Name = "Rooms", DisplayIndex = 1, CreatedBy = "admin" }, false, false);
            // Both centres are saved with DisplayIndex 1. Only cleaning gets the new centre type,
            // and only cleaning gets a sub-centre.
            Centre cleaning = service.SaveCentre(new Centre { RosterCentreId = rooms.RosterCentreId, Name = "Room cleaning", CentreTypeId = wages, DisplayIndex = 1 }, false, false);
            Centre linen = service.SaveCentre(new Centre { RosterCentreId = rooms.RosterCentreId, Name = "Linen", DisplayIndex = 1 }, false, false);
            SubCentre level1 = service.SaveSubCentre(new SubCentre { CentreId = cleaning.CentreId, Name = "Level 1", AccountCode = "4100", DisplayIndex = 1, CreatedBy = "admin" });

            // ListDepartmentAndChilds returns the organisation's single department with its roster
            // centres, centres and sub-centres nested. The centres come back as Linen, then Room
            // cleaning, and the sub-centre hangs off the second.
            Department tree = service.ListDepartmentAndChilds(site.OrganisationId, true, false).Single();
            Assert.Equal(new[] { "Linen", "Room cleaning" }, tree.RosterCentres.Single().Centres.Select(c => c.Name));
            Assert.Equal("Level 1", tree.RosterCentres.Single().Centres[1].SubCentres.Single().Name);
            // The two centres saved with the same DisplayIndex are listed with indexes 1 and 2, so
            // the listing ends with distinct positions.
            Assert.Equal(new[] { 1, 2 }, service.ListCentres(rooms.RosterCentreId, site.SiteId, false, null, null, null, null, null, null, null).Select(c => c.DisplayIndex));
            // Only cleaning, the centre given the new type, is listed by payroll, and Rooms is the
            // roster centre reported as having payroll for the site.
            Assert.Equal(new[] { "Room cleaning" }, service.ListCentreByPayroll(site.SiteId, null, null, null).Select(c => c.Name));
            Assert.Equal(new[] { "Rooms" }, new TimeClockDataService().ListRosterCentreHasPayroll(site.SiteId, null).Select(r => r.Name));

            // Before any sale, cleaning cannot be deleted while linen can, and the sub-centre
            // level1 is still deletable.
            Assert.False(service.CanDeleteCentre(cleaning.CentreId));
            Assert.True(service.CanDeleteCentre(linen.CentreId));
            Assert.True(service.CanDeleteSubCentre(level1.SubCentreId));
            // One sale through level1 makes the sub-centre undeletable. It also marks the
            // department as having transactions and makes the roster centre undeletable.
            Sell(site.SiteId, cleaning.CentreId, level1.SubCentreId, 12, 480, new DateTime(2026, 2, 3));
            Assert.False(service.CanDeleteSubCentre(level1.SubCentreId));
            Assert.True(service.ListDepartment(site.OrganisationId, null, null, null, null, null, null).Single().HasTransactions);
            Assert.False(service.ListRosterCentres(site.SiteId, null, null).Single().CanDelete);
        }

        [Fact]
        public void MergingAndMovingCentresCarryTheirSalesAlong()
        {
            Site site = SignInToNewSite();
            Department food = NewDepartment(site.OrganisationId, "Food");
            RosterCentre kitchen = Saved(new RosterCentre { DepartmentId = food.DepartmentId, Name = "Kitchen" });
            RosterCentre bar = Saved(new RosterCentre { DepartmentId = food.DepartmentId, Name = "Bar" });
            Centre breakfast = Saved(new Centre { RosterCentreId = kitchen.RosterCentreId, Name = "Breakfast" });
            Centre dinner = Saved(new Centre { RosterCentreId = kitchen.RosterCentreId, Name = "Dinner" });
            Centre drinks = Saved(new Centre { RosterCentreId = bar.RosterCentreId, Name = "Drinks", DisplayIndex = 1 });
            SubCentre buffet = Saved(new SubCentre { CentreId = breakfast.CentreId, Name = "Buffet" });
            // Sales of 30 on breakfast, through buffet, and 20 on dinner give the totals traced
            // below.
            Sell(site.SiteId, breakfast.CentreId, buffet.SubCentreId, 30, 600, new DateTime(2026, 2, 10));
            Sell(site.SiteId, dinner.CentreId, null, 20, 900, new DateTime(2026, 2, 10));
            TimeClockDataService service = new TimeClockDataService();

            // DepartmentMethods.MergeCentres also lists the KPIs the merge left redundant, which
            // is the budgets area's ListKPIRedundant; the merge itself is this area's.
            new DataLayer().MergeCentres(breakfast.CentreId, dinner.CentreId, 1, 1, false);

            // After breakfast merges into dinner, dinner holds 30 + 20 = 50. The source centre is
            // gone from kitchen, and buffet now belongs to dinner.
            Assert.Equal(50m, SalesOf(dinner.CentreId));
            Assert.Equal(new[] { "Dinner" }, OrganisationMethods.ListCentre(kitchen.RosterCentreId).Select(c => c.Name));
            Assert.Equal(dinner.CentreId, TimeCardMethods.GetSubCentre(buffet.SubCentreId).CentreId);

            // Moving buffet to drinks takes the 30 sold through it along, so drinks, which had no
            // sales, now reads 30.
            service.MoveSubCentre(buffet.SubCentreId, drinks.CentreId, 0);
            Assert.Equal(30m, SalesOf(drinks.CentreId));
            // Moved into bar at position 0, dinner is still listed after drinks, which was saved
            // with DisplayIndex 1.
            service.MoveCentre(dinner.CentreId, bar.RosterCentreId, 0);
            Assert.Equal(new[] { "Drinks", "Dinner" }, OrganisationMethods.ListCentre(bar.RosterCentreId).Select(c => c.Name));
            // Moving kitchen to position 1 within its own department puts it first, ahead of bar.
            service.MoveRosterCentre(kitchen.RosterCentreId, food.DepartmentId, 1);
            Assert.Equal(new[] { "Kitchen", "Bar" }, OrganisationMethods.ListRosterCentreByDepartment(food.DepartmentId, false).Select(r => r.Name));
        }

        [Fact]
        public void MicroCentresOfADistributionChannelAreSavedMovedAndRenamed()
        {
            Site site = SignInToNewSite();
            // This channel department uses budget type 4, as do the other distribution-channel
            // tests below.
            Department channels = NewDepartment(site.OrganisationId, "Channels", budgetType: 4);
            RosterCentre online = Saved(new RosterCentre { DepartmentId = channels.DepartmentId, Name = Unique("Online") });
            Centre agents = Saved(new Centre { RosterCentreId = online.RosterCentreId, Name = "Agents" });
            SubCentre wholesale = Saved(new SubCentre { CentreId = agents.CentreId, Name = "Wholesale" });
            SubCentre retail = Saved(new SubCentre { CentreId = agents.CentreId, Name = "Retail" });
            OrganisationService service = new OrganisationService();

            // Micro-centres are saved with explicit display indexes and listed in that order.
            MicroCentre expedia = service.SaveMicroCentre(new MicroCentre { SubCentreId = wholesale.SubCentreId, Name = "Expedia", DisplayIndex = 1 });
            service.SaveMicroCentre(new MicroCentre { SubCentreId = wholesale.SubCentreId, Name = "Booking", DisplayIndex = 2 });
            Assert.Equal(new[] { "Expedia", "Booking" }, service.ListMicroCentre(wholesale.SubCentreId).Select(m => m.Name));

            // After the move and both renames, the micro-centre has retail as its parent, carries
            // the new name and keeps DisplayIndex 1. The sub-centre rename is read back through
            // TimeCardMethods.
            service.MoveMicroCentre(expedia.MicroCentreId, retail.SubCentreId);
            service.RenameDCMicroCentre(new DistributionChannelDataItem { Id = expedia.MicroCentreId, DisplayName = "Expedia AU" });
            service.RenameDCSubCentre(new DistributionChannelDataItem { Id = retail.SubCentreId, DisplayName = "Retail agents" });
            MicroCentre moved = service.GetMicroCentre(expedia.MicroCentreId);
            Assert.Equal(retail.SubCentreId, moved.SubCentreId);
            Assert.Equal("Expedia AU", moved.Name);
            Assert.Equal(1, moved.DisplayIndex);
            Assert.Equal("Retail agents", TimeCardMethods.GetSubCentre(retail.SubCentreId).Name);

            TimeClockDataService data = new TimeClockDataService();
            // ListRosterCentrePms spans more than this organisation, so the test only requires the
            // new roster centre to be among its nodes, typed as a roster-centre node.
            Assert.Contains(data.ListRosterCentrePms(), n => n.Id == online.RosterCentreId && n.NodeType == DataItemType.RosterCentre);
            Assert.Equal(new[] { "Agents" }, data.ListDCCentreByRosterCentreId(online.RosterCentreId).Select(n => n.DisplayName));
        }

        [Fact]
        public void DepartmentsAreFilteredOrderedAndDeletedWithTheirLinks()
        {
            Site site = SignInToNewSite();
            // Finance is a budgeting department that is not linked to the site. Kitchen is
            // rostering and linked, and Laundry is legacy and linked. Only Kitchen has an employee
            // rate, which ties the cook to it.
            Department budget = Saved(new Department { OrganisationId = site.OrganisationId, Name = "Finance", IsBudgeting = true, BudgetTypeId = 3 });
            Department rostering = NewDepartment(site.OrganisationId, "Kitchen");
            Department legacy = NewDepartment(site.OrganisationId, "Laundry", legacy: true);
            Link(site, rostering);
            Link(site, legacy);
            Employee cook = Saved(new Employee { FirstName = "Ann", LastName = "Cook", SiteId = site.SiteId });
            Saved(new EmployeeRate { EmployeeId = cook.EmployeeId, DepartmentId = rostering.DepartmentId, HourlyRate = 30 });
            OrganisationService service = new OrganisationService();
            Func<List<Department>, string[]> names = list => list.Select(d => d.Name).ToArray();

            // With every filter null, all three come back in the order they were saved. False in
            // the fourth argument drops the legacy Laundry, and true in the fifth keeps only the
            // budgeting Finance.
            Assert.Equal(new[] { "Finance", "Kitchen", "Laundry" }, names(service.ListDepartment(site.OrganisationId, null, null, null, null, null, null)));
            Assert.Equal(new[] { "Finance", "Kitchen" }, names(service.ListDepartment(site.OrganisationId, null, null, false, null, null, null)));
            Assert.Equal(new[] { "Finance" }, names(service.ListDepartment(site.OrganisationId, null, null, null, true, null, null)));
            Assert.Equal(new[] { "Finance" }, names(service.ListDepartmentWithBudgetType(null, null, true, null, null, 3)));
            // Passing the site and the cook's id gives only Kitchen, the department the rate links
            // the cook to. That department is not deletable while the rate exists.
            Assert.Equal(new[] { "Kitchen" }, names(service.ListDepartment(null, site.SiteId, cook.EmployeeId, null, null, null, null)));
            // ListDepartmentByRostering returns only the linked, non-legacy department, while
            // SelectDepartments lists every linked one, legacy included.
            Assert.Equal(new[] { "Kitchen" }, names(service.ListDepartmentByRostering(site.SiteId, false, true)));
            Assert.Equal(new[] { "Kitchen", "Laundry" }, names(service.SelectDepartments(site.SiteId)));
            Assert.False(service.ListDepartment(null, site.SiteId, cook.EmployeeId, null, null, null, null).Single().CanDelete);

            // Moving Laundry to index 1 puts it first and renumbers the rest, so the indexes read
            // 1, 2, 3 with Finance and Kitchen shifted down.
            service.UpdateDepartmentDisplayIndex(legacy.DepartmentId, 1);
            Assert.Equal(new[] { "Laundry", "Finance", "Kitchen" }, names(service.ListDepartment(site.OrganisationId, null, null, null, null, null, null)));
            Assert.Equal(new[] { 1, 2, 3 }, service.ListDepartment(site.OrganisationId, null, null, null, null, null, null).Select(d => d.DisplayIndex));

            // The label gives the delete a dependent row. DeleteDepartment is expected to remove
            // the department, its site link and its labels, and to return without throwing when
            // given null.
            Saved(new DepartmentLabel { DepartmentId = legacy.DepartmentId, Label1 = "Sheets" });
            service.DeleteDepartment(legacy);
            service.DeleteDepartment(null);
            Assert.Null(DepartmentMethods.GetDepartment(legacy.DepartmentId));
            Assert.Equal(new[] { rostering.DepartmentId }, service.ListSiteDepartment(site.SiteId).Select(d => d.DepartmentId));
            Assert.Empty(new TimeClockDataService().ListDepartmentLabel(legacy.DepartmentId));
        }

        [Fact]
        public void CentresAndSubCentresFollowTheirFilters()
        {
            Site site = SignInToNewSite();
            // The feedback listings below return only the structure of this budget type 6
            // department. The food department, with its Breakfast centre, must not show up in
            // them.
            Department feedback = NewDepartment(site.OrganisationId, "Guest feedback", budgetType: 6);
            Department food = NewDepartment(site.OrganisationId, "Food");
            Link(site, feedback);
            RosterCentre survey = Saved(new RosterCentre { DepartmentId = feedback.DepartmentId, Name = "Survey" });
            RosterCentre kitchen = Saved(new RosterCentre { DepartmentId = food.DepartmentId, Name = "Kitchen" });
            Centre stay = Saved(new Centre { RosterCentreId = survey.RosterCentreId, Name = "Stay", HasWageOptimisation = true, DisplayIndex = 1 });
            Centre old = Saved(new Centre { RosterCentreId = survey.RosterCentreId, Name = "Old survey", IsLegacy = true, DisplayIndex = 2 });
            Saved(new Centre { RosterCentreId = kitchen.RosterCentreId, Name = "Breakfast" });
            SubCentre rooms = Saved(new SubCentre { CentreId = stay.CentreId, Name = "Rooms", DisplayIndex = 1 });
            Saved(new SubCentre { CentreId = stay.CentreId, Name = "Pool", DisplayIndex = 2 });
            // Only Stay has a centre KPI of data type 6, and only Rooms has a sub-centre KPI and
            // an accommodation code. The filters below split on these differences.
            Saved(new CentreKPI { CentreId = stay.CentreId, SiteId = site.SiteId, KPIDataTypeId = 6, Name = "Score" });
            Saved(new SubCentreKPI { SubCentreId = rooms.SubCentreId, SiteId = site.SiteId, KPIDataTypeId = 6, Name = "Score" });
            Saved(new AccommodationCode { SubCentreId = rooms.SubCentreId, Code = "KING" });
            OrganisationService service = new OrganisationService();
            Func<IEnumerable<Centre>, string[]> names = list => list.Select(c => c.Name).ToArray();

            // True in the last argument includes legacy centres, so Old survey appears beside
            // Stay. With false and no site, Stay alone is returned.
            Assert.Equal(new[] { "Stay", "Old survey" }, names(service.ListFeedbackCentre(site.OrganisationId, site.SiteId, null, null, null, true)));
            Assert.Equal(new[] { "Stay" }, names(service.ListFeedbackCentre(site.OrganisationId, null, null, null, null, false)));
            Assert.Equal(new[] { "Survey" }, service.ListFeedbackRosterCentre(site.OrganisationId, null, null, null, null).Select(r => r.Name));
            // Sub-centres listed by site alone come back in display order.
            Assert.Equal(new[] { "Rooms", "Pool" }, service.ListFeedbackSubCentre(null, site.SiteId, null, null, null, null, null).Select(s => s.Name));
            // With the eighth argument set to 6, only Stay, the centre with a KPI of that type, is
            // returned. With 2, nothing is returned.
            Assert.Equal(new[] { "Stay" }, names(service.ListCentres(null, site.SiteId, null, null, null, true, null, 6, null, null)));
            Assert.Empty(service.ListCentres(null, site.SiteId, null, null, null, true, null, 2, null, null));
            // Filtering by the survey roster centre with true in the last argument leaves out Old
            // survey.
            Assert.Equal(new[] { "Stay" }, names(service.ListCentres(survey.RosterCentreId, null, null, null, null, null, null, null, null, true)));
            // GetCentre reports that the centre has sub-centre KPIs, and fills in the owning
            // department id through the roster centre.
            Assert.True(OrganisationMethods.GetCentre(stay.CentreId).HasSubCentreKpis);
            Assert.Equal(feedback.DepartmentId, OrganisationMethods.GetCentre(stay.CentreId).DepartmentId);
            // With the site and type 6, only Rooms is returned. RevenueMethods.ListSubCentre by
            // centre returns Pool without Rooms, while its overload by roster centre and site
            // returns both.
            Assert.Equal(new[] { "Rooms" }, service.ListSubCentreByCentreId(stay.CentreId, null, true, site.SiteId, 6).Select(s => s.Name));
            Assert.Equal(new[] { "Pool" }, RevenueMethods.ListSubCentre(stay.CentreId, false, site.SiteId, null, false).Select(s => s.Name));
            Assert.Equal(new[] { "Rooms", "Pool" }, RevenueMethods.ListSubCentre(survey.RosterCentreId, site.SiteId).Select(s => s.Name));
            Assert.Equal(new[] { "Stay" }, service.ListCentreByRosterCentre(survey.RosterCentreId, false).Select(c => c.Name));
            // GetRosterCentre resolves a centre id, here the legacy one, to its roster centre.
            Assert.Equal(survey.RosterCentreId, TimeCardMethods.GetRosterCentre(old.CentreId).RosterCentreId);

            // Setting Rooms to index 5 moves it after Pool, which has index 2.
            service.UpdateSubCentreDisplayIndex(rooms.SubCentreId, 5);
            Assert.Equal(new[] { "Pool", "Rooms" }, service.ListSubCentre(stay.CentreId, null).Select(s => s.Name));
        }

        [Fact]
        public void DeletingACentreOrSubCentreOfTheTreeTakesWhatHangsBelow()
        {
            Site site = SignInToNewSite();
            Department channels = NewDepartment(site.OrganisationId, "Channels", budgetType: 4);
            // A channel tree with one micro-centre under each centre's sub-centre, and a PMS
            // profile under app, shows what each delete takes with it.
            RosterCentre direct = Saved(new RosterCentre { DepartmentId = channels.DepartmentId, Name = "Direct" });
            Centre web = Saved(new Centre { RosterCentreId = direct.RosterCentreId, Name = "Web" });
            Centre phone = Saved(new Centre { RosterCentreId = direct.RosterCentreId, Name = "Phone" });
            SubCentre mobile = Saved(new SubCentre { CentreId = web.CentreId, Name = "Mobile" });
            SubCentre desk = Saved(new SubCentre { CentreId = phone.CentreId, Name = "Desk" });
            MicroCentre app = Saved(new MicroCentre { SubCentreId = mobile.SubCentreId, Name = "App" });
            Saved(new MicroCentre { SubCentreId = desk.SubCentreId, Name = "Reception" });
            Saved(new MicroCentrePmsProfile { MicroCentreId = app.MicroCentreId, PmsId = 1, PmsProfileKey = "APP" });

            // Deleting web should take mobile, app and app's PMS profile. Deleting desk should
            // take Reception, and phone stays in place.
            BudgetMethods.DeleteCentre(web.CentreId, "admin");
            BudgetMethods.DeleteSubCentre(desk.SubCentreId, "admin");

            Assert.Null(OrganisationMethods.GetCentre(web.CentreId));
            Assert.Null(TimeCardMethods.GetSubCentre(mobile.SubCentreId));
            Assert.Null(BudgetMethods.GetMicroCentre(app.MicroCentreId));
            // count(*) comes back as a long, so the expected value is written as 0L.
            Assert.Equal(0L, Database.Scalar("select count(*) from MicroCentrePmsProfile where MicroCentreId = @p0", app.MicroCentreId));
            Assert.Empty(BudgetMethods.ListMicroCentre(null, desk.SubCentreId, null));
            Assert.Equal(new[] { "Phone" }, OrganisationMethods.ListCentre(direct.RosterCentreId).Select(c => c.Name));
        }

        [Fact]
        public void AMergeKeepsOrDropsTheSourcesDataAsAskedAndSetsCollidingKpisAside()
        {
            Site site = SignInToNewSite();
            Department food = NewDepartment(site.OrganisationId, "Food");
            RosterCentre kitchen = Saved(new RosterCentre { DepartmentId = food.DepartmentId, Name = "Kitchen" });
            RosterCentre cafe = Saved(new RosterCentre { DepartmentId = food.DepartmentId, Name = "Cafe" });
            Centre lunch = Saved(new Centre { RosterCentreId = kitchen.RosterCentreId, Name = "Lunch" });
            Centre snacks = Saved(new Centre { RosterCentreId = kitchen.RosterCentreId, Name = "Snacks" });
            Centre cafeLunch = Saved(new Centre { RosterCentreId = cafe.RosterCentreId, Name = "LUNCH" });
            DateTime week = new DateTime(2026, 3, 8);
            // snacks, the source, has a sale of 7, a forecast of 9, Spend and Covers KPIs and a
            // wage optimisation row of 3. lunch, the target, has a sale of 5, its own Spend KPI
            // and a row of 8 for the same week and weekday.
            Sell(site.SiteId, snacks.CentreId, null, 7, 70, week);
            Sell(site.SiteId, lunch.CentreId, null, 5, 100, week);
            Saved(new Forecast { SiteId = site.SiteId, CentreId = snacks.CentreId, DateOfForecastStart = week, DateOfForecastEnd = week, Quantity = 9 });
            Saved(new CentreKPI { CentreId = snacks.CentreId, SiteId = site.SiteId, KPIDataTypeId = 1, Name = "Spend" });
            Saved(new CentreKPI { CentreId = snacks.CentreId, SiteId = site.SiteId, KPIDataTypeId = 2, Name = "Covers" });
            Saved(new CentreKPI { CentreId = lunch.CentreId, SiteId = site.SiteId, KPIDataTypeId = 1, Name = "Spend" });
            Saved(new WageOptimisation { CentreId = snacks.CentreId, SiteId = site.SiteId, DateWeekEnding = week, WeekdayId = 2, Quantity = 3 });
            Saved(new WageOptimisation { CentreId = lunch.CentreId, SiteId = site.SiteId, DateWeekEnding = week, WeekdayId = 2, Quantity = 8 });

            // Compared with the merge in MergingAndMovingCentresCarryTheirSalesAlong, only the
            // third argument differs, 0 instead of 1. Here the source's sales are dropped: lunch
            // keeps its own 5 rather than 12, and snacks reads 0. The returned Guid is the
            // ActionKey of this merge's KPIRedundant rows.
            Guid roll = new DataLayer().MergeCentres(snacks.CentreId, lunch.CentreId, 0, 1, false);

            Assert.Equal(5m, SalesOf(lunch.CentreId));
            Assert.Equal(0m, SalesOf(snacks.CentreId));
            // The forecast of 9 still moves to lunch at centre level, with no roster centre. For
            // the shared week and weekday, the wage optimisation row now holds the source's 3, not
            // the target's 8.
            Assert.Equal(9m, Convert.ToDecimal(Database.Scalar("select sum(Quantity) from Forecast where CentreID = @p0 and RosterCentreID is null", lunch.CentreId)));
            Assert.Equal(3, Convert.ToInt32(Database.Scalar("select Quantity from WageOptimisation where CentreID = @p0", lunch.CentreId)));
            // Spend existed on both centres, so it is recorded under this merge's key. lunch ends
            // up with the moved Covers and a single Spend.
            Assert.Equal("Spend", Database.Scalar("select Name from KPIRedundant where ActionKey = @p0", roll));
            Assert.Equal(new[] { "Covers", "Spend" }, Database.Query(r => { var l = new List<string>(); while (r.Read()) l.Add(r.GetString(0)); return l; },
                "select Name from CentreKPI where CentreID = @p0 order by Name", lunch.CentreId));

            // Merging kitchen into cafe with true removes kitchen. Its Lunch centre folds into
            // cafe's LUNCH, a name that differs only in case, carrying its 5 sales, and no wage
            // optimisation row ends up on LUNCH.
            new TimeClockDataService().MergeRosterCentres(kitchen.RosterCentreId, cafe.RosterCentreId, true);

            Assert.Null(OrganisationMethods.GetRosterCentre(kitchen.RosterCentreId));
            Assert.Equal(new[] { "LUNCH" }, OrganisationMethods.ListCentre(cafe.RosterCentreId).Select(c => c.Name));
            Assert.Equal(5m, SalesOf(cafeLunch.CentreId));
            Assert.Equal(0L, Database.Scalar("select count(*) from WageOptimisation where CentreID = @p0", cafeLunch.CentreId));
        }

        [Fact]
        public void SiteFiguresComeFromItsMetadataStaffAndStructure()
        {
            Site site = SignInToNewSite();
            // Two GST rows of metadata type 1 go in for the site, the earlier at 10 and the later
            // at 12.5. Database.Scalar runs the insert, and "returning 1" gives it a value to
            // return.
            Database.Scalar("insert into SiteMetaData (SiteId, MetaDataTypeId, DateStart, Value) values (@p0, 1, @p1, 10), (@p0, 1, @p2, 12.5) returning 1",
                site.SiteId, new DateTime(2020, 1, 1), new DateTime(2026, 7, 1));
            Employee manager = Saved(new Employee { FirstName = "Gail", LastName = "Manning", SiteId = site.SiteId });
            Saved(new Employee { FirstName = "Cy", LastName = "Clerk", SiteId = site.SiteId });
            // The job title is set with SQL, and GetSiteGeneralManagerID finds the manager by it.
            Database.Scalar("update Employee set JobTitle = 'General Manager' where EmployeeID = @p0", manager.EmployeeId);
            Department rooms = NewDepartment(site.OrganisationId, "Rooms");
            RosterCentre house = Saved(new RosterCentre { DepartmentId = rooms.DepartmentId, Name = "House" });
            Centre cleaning = Saved(new Centre { RosterCentreId = house.RosterCentreId, Name = "Cleaning" });
            SubCentre floor = Saved(new SubCentre { CentreId = cleaning.CentreId, Name = "Floor 2" });
            Saved(new CentreKPI { CentreId = cleaning.CentreId, SiteId = site.SiteId, KPIDataTypeId = 3, Name = "Wages", OnCost = 17.5m });

            // The rate is taken from the row with the latest start on or before the date. The day
            // before the later row gives 10, its start day gives 12.5, and a date before both rows
            // gives null.
            Assert.Equal(10m, SiteMethods.GetGstPercentBySiteId(site.SiteId, new DateTime(2026, 6, 30)));
            Assert.Equal(12.5m, SiteMethods.GetGstPercentBySiteId(site.SiteId, new DateTime(2026, 7, 1)));
            Assert.Null(SiteMethods.GetGstPercentBySiteId(site.SiteId, new DateTime(2019, 1, 1)));
            Assert.Equal(manager.EmployeeId, EmployeeMethods.GetSiteGeneralManagerID(site.SiteId));
            // The site's on-cost percent is the 17.5 OnCost on the Wages KPI.
            Assert.Equal(17.5m, RevenueMethods.GetSiteOnCostPercent(site.SiteId));
            // Given only a sub-centre id, GetSiteStructure fills in every level above it, both ids
            // and names. With no ids at all, DepartmentId stays null.
            SiteStructure structure = SiteMethods.GetSiteStructure(site.SiteId, null, floor.SubCentreId);
            Assert.Equal(new object[] { rooms.DepartmentId, house.RosterCentreId, cleaning.CentreId, "Rooms", "House", "Cleaning", "Floor 2" },
                new object[] { structure.DepartmentId, structure.RosterCentreId, structure.CentreId, structure.DepartmentName, structure.RosterCentreName, structure.CentreName, structure.SubCentreName });
            Assert.Null(SiteMethods.GetSiteStructure(site.SiteId, null, null).DepartmentId);
        }

        [Fact]
        public void DistributionChannelForecastsAreSummedPerPeriodBesideTheSitesRooms()
        {
            Site site = SignInToNewSite();
            // The site's MiscAccountCode is set to the account code given to the Misc centre
            // below, which makes Other the balance roster centre asserted later.
            site.MiscAccountCode = "9999";
            General.SaveRecord(site);
            Department channels = NewDepartment(site.OrganisationId, "Channels", budgetType: 4);
            // Rooms is the primary department, and its forecasts feed the total row rather than
            // any channel row.
            Department rooms = Saved(new Department { OrganisationId = site.OrganisationId, Name = "Rooms", IsPrimary = true });
            RosterCentre direct = Saved(new RosterCentre { DepartmentId = channels.DepartmentId, Name = "Direct", DisplayIndex = 1 });
            RosterCentre agents = Saved(new RosterCentre { DepartmentId = channels.DepartmentId, Name = "Agents", DisplayIndex = 2 });
            RosterCentre other = Saved(new RosterCentre { DepartmentId = channels.DepartmentId, Name = "Other", DisplayIndex = 3 });
            Saved(new Centre { RosterCentreId = other.RosterCentreId, Name = "Misc", AccountCode = "9999" });
            Centre web = Saved(new Centre { RosterCentreId = direct.RosterCentreId, Name = "Web" });
            Centre nights = Saved(new Centre { RosterCentreId = Saved(new RosterCentre { DepartmentId = rooms.DepartmentId, Name = "House" }).RosterCentreId, Name = "Room nights" });
            DateTime start = new DateTime(2026, 3, 2);
            // Writes one forecast per day, for day offsets from through from + days − 1 after
            // start, on a roster centre or on a centre. UserTotal is rooms × rate, so 10 rooms at
            // 150 gives 1500 a day.
            Action<int?, int?, int, int, decimal, double> forecast = (rc, centre, from, days, rooms_, rate) =>
            {
                for (int d = from; d < from + days; d++)
                {
                    Saved(new Forecast { SiteId = site.SiteId, RosterCentreId = rc, CentreId = centre, DateOfForecastStart = start.AddDays(d), DateOfForecastEnd = start.AddDays(d), Quantity = rooms_, CostPerItem = rate, UserTotal = (double)rooms_ * rate, TotalTypeId = 8 });
                }
            };
            // Direct gets 10 rooms a day at 150 for the first week, then 4 at 200 on the eighth
            // day. Agents gets 5 at 100 for the first week, and the rooms centre gets 20 at 150
            // for the first week.
            forecast(direct.RosterCentreId, null, 0, 7, 10, 150);
            forecast(direct.RosterCentreId, null, 7, 1, 4, 200);
            forecast(agents.RosterCentreId, null, 0, 7, 5, 100);
            forecast(null, nights.CentreId, 0, 7, 20, 150);
            // A sale of 20 rooms for 3000 on web, dated a year before start plus one day, supplies
            // the last-year figures.
            Sell(site.SiteId, web.CentreId, null, 20, 3000, start.AddYears(-1).AddDays(1));
            Budget budget = Saved(new Budget { SiteId = site.SiteId, Name = "2026", DateStart = new DateTime(2026, 1, 1), DateEnd = new DateTime(2026, 12, 31) });
            // Agents gets ten days of budget forecast at 3 rooms and 330 a day, which is 30 rooms
            // and 3300 in all.
            for (int d = 0; d < 10; d++)
            {
                Saved(new BudgetForecast { BudgetId = budget.BudgetId, SiteId = site.SiteId, RosterCentreId = agents.RosterCentreId, DateOfForecastStart = start.AddDays(d), DateOfForecastEnd = start.AddDays(d), Quantity = 3, UserTotal = 330 });
            }

            // BudgetMethods.ListDCForecastInfo and ListDCExtraInfo join this roster centre level with
            // the centre, sub-centre and micro-centre levels, which are the budgets area's.
            List<DCForecastRC> rows = new DataLayer().ListDCForecastRosterCentre(site.OrganisationId, site.SiteId, null, start, "W");

            // Rows come in roster-centre display order, behind a total row whose RCId is -1.
            Assert.Equal(new[] { -1, direct.RosterCentreId, agents.RosterCentreId, other.RosterCentreId }, rows.Select(r => r.RCId));
            DCForecastRC total = rows[0], row = rows[1];
            // Direct's first weekly period is 7 × 10 = 70 rooms at 150, totalling 70 × 150 = 10500
            // and spanning start to start + 6. The second period is the eighth day's 4 rooms at
            // 200, and the third period is empty.
            Assert.Equal(new object[] { 70m, 150m, 10500m, start, start.AddDays(6) }, new object[] { row.NbrRoom1, row.Rate1, row.UserTotal1, row.StartDate1, row.EndDate1 });
            Assert.Equal(new object[] { 4m, 200m, 0m }, new object[] { row.NbrRoom2, row.Rate2, row.NbrRoom3 });
            // The total row is not the channel sum of 70 + 35 = 105. It is the primary rooms
            // centre's week: 7 × 20 = 140 rooms and 140 × 150 = 21000.
            Assert.Equal(new object[] { 140m, 21000m }, new object[] { total.NbrRoom1, total.UserTotal1 });
            // Other, whose centre's account code matches the site's MiscAccountCode, is flagged as
            // the balance row.
            Assert.True(rows[3].RCIsBalance);
            // Filtering on agents drops direct but keeps both the total row and the balance row.
            Assert.Equal(new[] { -1, agents.RosterCentreId, other.RosterCentreId },
                new DataLayer().ListDCForecastRosterCentre(site.OrganisationId, site.SiteId, agents.RosterCentreId, start, "W").Select(r => r.RCId));

            List<DCExtraInfoRC> extra = new DataLayer().ListDCExtraInfoRosterCentre(site.OrganisationId, site.SiteId, null, start, "M");
            // With "M", the total row ends twelve months after start, less one day.
            Assert.Equal(start.AddMonths(12).AddDays(-1), extra[0].EndDate);
            // Direct's last-year figures come from the web sale: 20 rooms at 3000 / 20 = 150.
            // Agents' budget is 10 × 3 = 30 rooms at 3300 / 30 = 110. The total row shows 0 for
            // both, since the rooms department has no sale or budget rows.
            Assert.Equal(new object[] { 20m, 150m, 30m, 110m }, new object[] { extra[1].NbrRoomLast, extra[1].RateLast, extra[2].NbrRoomBudget, extra[2].RateBudget });
            Assert.Equal(new object[] { 0m, 0m }, new object[] { extra[0].NbrRoomLast, extra[0].NbrRoomBudget });
        }
    }
}
