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
    /// Organisations, sites and their structure (J07 to J11), through the services as the web
    /// application hosts them.
    /// </summary>
    public class OrganisationTests
    {
        static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static T Saved<T>(T record) where T : Common.Record
        {
            record.CreatedBy = record.UpdatedBy = "setup";
            General.SaveRecord(record);
            return record;
        }

        /// <summary>An organisation with a site, and a signed-in user of the organisation.</summary>
        static Site SignInToNewSite()
        {
            string userName = "org" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AspUser user = new TimeClockMembershipService().SaveAspUser(new AspUser { UserName = userName, Password = "Reef2027!", Email = userName + "@example.test", IsApproved = true });
            Organisation organisation = Saved(new Organisation { Name = Unique("Reef Hotels") });
            SecurityMethods.UpdateAspUserOrganisationId(user.UserId, organisation.OrganisationId);
            Hosting.SignIn(userName);
            return Saved(new Site { Name = Unique("Reef Lodge"), OrganisationId = organisation.OrganisationId });
        }

        static Department NewDepartment(int organisationId, string name, int budgetType = 2, bool legacy = false)
        {
            return Saved(new Department { OrganisationId = organisationId, Name = name, BudgetTypeId = (byte)budgetType, IsRostering = true, IsLegacy = legacy });
        }

        static void Link(Site site, Department department)
        {
            Saved(new SiteDepartment { SiteId = site.SiteId, DepartmentId = department.DepartmentId });
        }

        static Sale Sell(int siteId, int centreId, int? subCentreId, decimal quantity, double total, DateTime day)
        {
            return Saved(new Sale { SiteId = siteId, CentreId = centreId, SubCentreId = subCentreId, DateOfSaleStart = day, DateOfSaleEnd = day, Quantity = quantity, UserTotal = total, Total = total, TotalTypeId = 8 });
        }

        static decimal SalesOf(int centreId)
        {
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

            service.SaveOrganisation(new List<Organisation> { reef, coral, unchanged, neverStored });

            List<string> names = service.ListOrganisation(null).Select(o => o.Name).ToList();
            Assert.Contains(reef.Name, names);
            Assert.Contains(coral.Name, names);
            Assert.DoesNotContain(unchanged.Name, names);
            Assert.DoesNotContain(neverStored.Name, names);
            Organisation stored = service.GetOrganisation(reef.OrganisationId);
            Assert.Equal(15, stored.TimeCardStartRounding);
            Assert.Equal(5, stored.TimeCardEndRounding);
            Assert.Equal("Cairns", Database.Scalar("select City from ContactInformation where ContactInformationID = @p0", stored.ContactInformationId));
        }

        [Fact]
        public void ANewSiteIsLinkedToTheCurrentDepartmentsAndGroupedWithOthers()
        {
            Site other = SignInToNewSite();
            Department front = NewDepartment(other.OrganisationId, "Front office");
            Department rooms = NewDepartment(other.OrganisationId, "Rooms");
            NewDepartment(other.OrganisationId, "Closed", legacy: true);
            SiteService service = new SiteService();

            List<Site> added = service.SaveSites(new List<Site>
            {
                new Site { OrganisationId = other.OrganisationId, Name = Unique("Harbour Hotel"), LinkDepartments = true, MaximumShiftHours = 8, CreatedBy = "admin" },
                other
            });

            Site harbour = Assert.Single(added);
            Assert.Equal(new[] { front.DepartmentId, rooms.DepartmentId }, new OrganisationService().ListSiteDepartment(harbour.SiteId).Select(d => d.DepartmentId).OrderBy(i => i));
            Assert.Equal(8, service.GetSite(harbour.SiteId).MaximumShiftHours);
            Assert.Equal(new[] { harbour.Name }, service.ListSite(harbour.SiteId).Select(s => s.Name));

            SiteGroup group = new SiteGroup { GroupName = Unique("North"), IsChanged = true, UpdatedBy = "admin", CreatedBy = "admin", Sites = new List<Site> { harbour, other } };
            service.SaveSiteGroups(new List<SiteGroup> { group });
            SiteGroup listed = service.ListSiteGroup(other.OrganisationId, null).Single(g => g.GroupName == group.GroupName);
            Assert.True(listed.CanDelete);
            Assert.Equal(2, service.ListSiteBySiteGroup(listed.SiteGroupId, null).Count);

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
            service.SaveCentreType(new List<CentreTypeServiceEntity> { new CentreTypeServiceEntity { Name = Unique("Wages"), CentreTypeGroupId = 3 } });
            int wages = service.ListCentreTypeSeviceEntity().Last(t => t.Name.StartsWith("Wages ")).CentreTypeId;

            Department housekeeping = service.SaveDepartment(new Department { OrganisationId = site.OrganisationId, Name = "Housekeeping", IsRostering = true, DepartmentBusinessAreaID = 0, CreatedBy = "admin" }, false, false);
            Assert.Null(housekeeping.DepartmentBusinessAreaID);
            service.SaveSiteDepartment(new SiteDepartment { SiteId = site.SiteId, DepartmentId = housekeeping.DepartmentId, CreatedBy = "admin" });
            RosterCentre rooms = service.SaveRosterCentre(new RosterCentre { DepartmentId = housekeeping.DepartmentId, Name = "Rooms", DisplayIndex = 1, CreatedBy = "admin" }, false, false);
            Centre cleaning = service.SaveCentre(new Centre { RosterCentreId = rooms.RosterCentreId, Name = "Room cleaning", CentreTypeId = wages, DisplayIndex = 1 }, false, false);
            Centre linen = service.SaveCentre(new Centre { RosterCentreId = rooms.RosterCentreId, Name = "Linen", DisplayIndex = 1 }, false, false);
            SubCentre level1 = service.SaveSubCentre(new SubCentre { CentreId = cleaning.CentreId, Name = "Level 1", AccountCode = "4100", DisplayIndex = 1, CreatedBy = "admin" });

            Department tree = service.ListDepartmentAndChilds(site.OrganisationId, true, false).Single();
            Assert.Equal(new[] { "Linen", "Room cleaning" }, tree.RosterCentres.Single().Centres.Select(c => c.Name));
            Assert.Equal("Level 1", tree.RosterCentres.Single().Centres[1].SubCentres.Single().Name);
            Assert.Equal(new[] { 1, 2 }, service.ListCentres(rooms.RosterCentreId, site.SiteId, false, null, null, null, null, null, null, null).Select(c => c.DisplayIndex));
            Assert.Equal(new[] { "Room cleaning" }, service.ListCentreByPayroll(site.SiteId, null, null, null).Select(c => c.Name));
            Assert.Equal(new[] { "Rooms" }, new TimeClockDataService().ListRosterCentreHasPayroll(site.SiteId, null).Select(r => r.Name));

            Assert.False(service.CanDeleteCentre(cleaning.CentreId));
            Assert.True(service.CanDeleteCentre(linen.CentreId));
            Assert.True(service.CanDeleteSubCentre(level1.SubCentreId));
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
            Sell(site.SiteId, breakfast.CentreId, buffet.SubCentreId, 30, 600, new DateTime(2026, 2, 10));
            Sell(site.SiteId, dinner.CentreId, null, 20, 900, new DateTime(2026, 2, 10));
            TimeClockDataService service = new TimeClockDataService();

            // DepartmentMethods.MergeCentres also lists the KPIs the merge left redundant, which
            // is the budgets area's ListKPIRedundant; the merge itself is this area's.
            new DataLayer().MergeCentres(breakfast.CentreId, dinner.CentreId, 1, 1, false);

            Assert.Equal(50m, SalesOf(dinner.CentreId));
            Assert.Equal(new[] { "Dinner" }, OrganisationMethods.ListCentre(kitchen.RosterCentreId).Select(c => c.Name));
            Assert.Equal(dinner.CentreId, TimeCardMethods.GetSubCentre(buffet.SubCentreId).CentreId);

            service.MoveSubCentre(buffet.SubCentreId, drinks.CentreId, 0);
            Assert.Equal(30m, SalesOf(drinks.CentreId));
            service.MoveCentre(dinner.CentreId, bar.RosterCentreId, 0);
            Assert.Equal(new[] { "Drinks", "Dinner" }, OrganisationMethods.ListCentre(bar.RosterCentreId).Select(c => c.Name));
            service.MoveRosterCentre(kitchen.RosterCentreId, food.DepartmentId, 1);
            Assert.Equal(new[] { "Kitchen", "Bar" }, OrganisationMethods.ListRosterCentreByDepartment(food.DepartmentId, false).Select(r => r.Name));
        }

        [Fact]
        public void MicroCentresOfADistributionChannelAreSavedMovedAndRenamed()
        {
            Site site = SignInToNewSite();
            Department channels = NewDepartment(site.OrganisationId, "Channels", budgetType: 4);
            RosterCentre online = Saved(new RosterCentre { DepartmentId = channels.DepartmentId, Name = Unique("Online") });
            Centre agents = Saved(new Centre { RosterCentreId = online.RosterCentreId, Name = "Agents" });
            SubCentre wholesale = Saved(new SubCentre { CentreId = agents.CentreId, Name = "Wholesale" });
            SubCentre retail = Saved(new SubCentre { CentreId = agents.CentreId, Name = "Retail" });
            OrganisationService service = new OrganisationService();

            MicroCentre expedia = service.SaveMicroCentre(new MicroCentre { SubCentreId = wholesale.SubCentreId, Name = "Expedia", DisplayIndex = 1 });
            service.SaveMicroCentre(new MicroCentre { SubCentreId = wholesale.SubCentreId, Name = "Booking", DisplayIndex = 2 });
            Assert.Equal(new[] { "Expedia", "Booking" }, service.ListMicroCentre(wholesale.SubCentreId).Select(m => m.Name));

            service.MoveMicroCentre(expedia.MicroCentreId, retail.SubCentreId);
            service.RenameDCMicroCentre(new DistributionChannelDataItem { Id = expedia.MicroCentreId, DisplayName = "Expedia AU" });
            service.RenameDCSubCentre(new DistributionChannelDataItem { Id = retail.SubCentreId, DisplayName = "Retail agents" });
            MicroCentre moved = service.GetMicroCentre(expedia.MicroCentreId);
            Assert.Equal(retail.SubCentreId, moved.SubCentreId);
            Assert.Equal("Expedia AU", moved.Name);
            Assert.Equal(1, moved.DisplayIndex);
            Assert.Equal("Retail agents", TimeCardMethods.GetSubCentre(retail.SubCentreId).Name);

            TimeClockDataService data = new TimeClockDataService();
            Assert.Contains(data.ListRosterCentrePms(), n => n.Id == online.RosterCentreId && n.NodeType == DataItemType.RosterCentre);
            Assert.Equal(new[] { "Agents" }, data.ListDCCentreByRosterCentreId(online.RosterCentreId).Select(n => n.DisplayName));
        }
    }
}
