/*
 * Tests budget jobs against the data layer. Each test saves its own records through
 * General.SaveRecord, then calls TimeClockDataService, RevenueMethods or BudgetService on them.
 * Hotel builds the organisation, site, department and roster centre that every test starts from.
 * The organisation name gets a random suffix, and each test reads back what the services wrote, so
 * the order of saves and calls inside a test matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// The paths of the budget jobs that run through more than one area of the data layer: sales
    /// entry into forecasts, merging centres (with the budgets' KPIs and forecasts)
    /// and the energy and channel structures.
    /// </summary>
    public class VerifyBudgetsTests
    {
        /// <summary>
        /// Returns the RecordId that the save has set, so that the next records can point at this
        /// one.
        /// </summary>
        static int Save(Common.Record record)
        {
            General.SaveRecord(record);
            return (int)record.RecordId;
        }

        /// <summary>An organisation and site, with a department of the budget type and a roster centre in it.</summary>
        static int[] Hotel(int budgetTypeId, string misc, int? businessAreaId = null)
        {
            // Each save feeds the next: the site and department take the organisation's id, the
            // link joins the site to the department, and the roster centre sits in the department.
            // The returned array is read as 0 organisation, 1 site, 2 department, 3 roster centre.
            int organisationId = Save(new Organisation { Name = "Reef " + Guid.NewGuid().ToString("N").Substring(0, 8) });
            int siteId = Save(new Site { Name = "Reef Lodge", OrganisationId = organisationId, MiscAccountCode = misc });
            int departmentId = Save(new Department { OrganisationId = organisationId, Name = "Food", BudgetTypeId = budgetTypeId, DepartmentBusinessAreaID = businessAreaId });
            Save(new SiteDepartment { SiteId = siteId, DepartmentId = departmentId });
            return new[] { organisationId, siteId, departmentId, Save(new RosterCentre { DepartmentId = departmentId, Name = "Restaurant" }) };
        }

        [Fact]
        public void DailySalesShowWithTheirSubCentresAndAreImportedAsNextYearsForecasts()
        {
            int[] h = Hotel(3, null);
            int centreId = Save(new Centre { RosterCentreId = h[3], Name = "Restaurant" });
            int breakfastId = Save(new SubCentre { CentreId = centreId, Name = "Breakfast" });
            TimeClockDataService service = new TimeClockDataService();
            DateTime monday = new DateTime(2025, 2, 10);
            // One week of sales is saved twice, once for the centre as a whole and once for its
            // Breakfast sub-centre.
            service.SaveSalesTotal(new NamedSale(h[1], centreId, null, monday, monday.AddDays(6)) { Quantity = 70, Total = 7000, UpdatedBy = "mgr" });
            service.SaveSalesTotal(new NamedSale(h[1], centreId, breakfastId, monday, monday.AddDays(6)) { Quantity = 35, Total = 1750, UpdatedBy = "mgr" });

            // The single Monday is expected to show the week split over seven days: 70/7 = 10 and
            // 7000/7 = 1000 for the centre, 35/7 = 5 and 1750/7 = 250 for Breakfast, then a row
            // with the rest, 10 − 5 = 5 and 1000 − 250 = 750.
            List<NamedSale> day = service.ListSalesTotals(h[1], h[3], monday, monday, false, false, false, false, null);
            Assert.Equal(new decimal?[] { 10, 5, 5 }, day.Select(s => s.Quantity));
            Assert.Equal(new double?[] { 1000, 250, 750 }, day.Select(s => s.Total));

            // Seven is the expected count. With 10 as the last argument the total is expected to
            // grow by ten percent, 7000 × 1.1 = 7700, while the quantity stays 70.
            Assert.Equal(7, service.ImportForecastLastYear(h[1], new List<int> { h[3] }, monday.AddYears(1), monday.AddYears(1).AddDays(6), 10));
            NamedSale forecast = RevenueMethods.ListForecastsTotal2(h[1], h[3], null, null, monday.AddYears(1), monday.AddYears(1).AddDays(6)).Single();
            Assert.Equal(70m, forecast.Quantity);
            // Total is a double, so it is compared to six decimal places.
            Assert.Equal(7700, forecast.Total.Value, 6);
        }

        [Fact]
        public void AMergeReportsOnlyTheKpisOfTheSameTypeAndItsForecastsStayOnTheStatement()
        {
            int[] h = Hotel(3, null);
            int barId = Save(new Centre { RosterCentreId = h[3], Name = "Bar", AccountCode = "5300" });
            int restaurantId = Save(new Centre { RosterCentreId = h[3], Name = "Restaurant", AccountCode = "5000" });
            TimeClockDataService service = new TimeClockDataService();
            Func<int, int, string, CentreKPI> kpi = (centreId, type, name) => new CentreKPI
                { CentreId = centreId, SiteId = h[1], KPIDataTypeId = 2, KPITypeId = type, Name = name, KpiLevel = Common.Enums.SiteStructureLevel.Centre, KpiLevelId = centreId };
            // The empty string is the expected result for these saves. The bar gets KPIs of types
            // 1 and 3, and the restaurant gets one of type 1.
            Assert.Equal("", service.SaveCentreKPI(new List<CentreKPI> { kpi(barId, 1, "Bar 30%"), kpi(barId, 3, "Bar daily"), kpi(restaurantId, 1, "Restaurant 28%") }));
            DateTime day = new DateTime(2026, 5, 4);
            service.SaveForecastsTotalList(new List<NamedSale> { new NamedSale(h[1], barId, null, day, day) { Quantity = 10, Total = 400, IsForecast = true, UpdatedBy = "mgr" } });

            // Only the bar's type 1 KPI is expected back as redundant, since the restaurant has a
            // KPI of that type and none of type 3.
            KPIRedundant redundant = service.MergeCentres(barId, restaurantId, 1, 1, false).Single();

            Assert.Equal("Bar 30%", redundant.Name);
            Assert.Equal(Common.Enums.SiteStructureLevel.Centre, redundant.KpiLevel);
            Assert.Equal(new[] { "Bar daily", "Restaurant 28%" }, service.ListKpiView(new KpiViewCriteria { SiteIds = new List<string> { h[1].ToString() }, ShowCentreLevelKpis = true, ShowZeros = true })
                .Select(k => k.Name).OrderBy(n => n));
            // The bar's forecast of 400 is expected on the restaurant's line, which is the
            // statement's only line.
            OperatingStatement line = new BudgetService().ListMonthlyOperatingStatement(h[0], Guid.Empty, h[1].ToString(), 2, 3, "3", "", day, day, false).Single();
            Assert.Equal(restaurantId, line.CentreId);
            Assert.Equal(400m, line.Column13);
        }

        [Fact]
        public void TheEnergyStructureIsThatOfTheEmsDepartmentsAndTheBalanceChannelCanBeLeftOut()
        {
            int[] energy = Hotel((int)BudgetType.Type.EMS, null);
            int meterId = Save(new Centre { RosterCentreId = energy[3], Name = "Main meter" });
            Save(new SubCentre { CentreId = meterId, Name = "Kitchen meter" });
            Assert.Equal("Kitchen meter", new TimeClockDataService().SelectEmsCentres(energy[1]).Single().Children.Single().DisplayName);

            // The site's misc code and the centre's account code are both MISC. The last argument
            // true keeps that centre in the list, and false leaves the list empty.
            int[] channels = Hotel((int)BudgetType.Type.PMS, "MISC", (int)DepartmentBusinessArea.DepartmentBusinessAreas.DistributionChannel);
            Save(new Centre { RosterCentreId = channels[3], Name = "Other channels", AccountCode = "MISC" });
            TimeClockDataService service = new TimeClockDataService();
            Assert.Single(service.SelectDistributionChannelsBySite(channels[0], channels[1], false, true));
            Assert.Empty(service.SelectDistributionChannelsBySite(channels[0], channels[1], false, false));
        }
    }
}
