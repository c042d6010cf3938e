/*
 * Checks that a new employee gets pay rates for the departments linked to the site when the
 * employee is saved. It also checks that the employee page shows those departments with their
 * roster centres and wage centres. Records go through General.SaveRecord, centre types through
 * OrganisationMethods, and the employee calls go through EmployeeService after a sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// The people jobs run end to end across the areas: an employee record rests on the
    /// organisation's structure, the employees' rows and the pay rates.
    /// </summary>
    public class VerifyPeopleTests
    {
        /// <summary>
        /// Stamps the record with a creator, saves it and returns the id the save has set, for
        /// later records to point at.
        /// </summary>
        static int Save(Common.Record record)
        {
            record.CreatedBy = "setup";
            General.SaveRecord(record);
            return (int)record.RecordId;
        }

        [Fact]
        public void ANewEmployeeIsPaidInTheSiteDepartmentsAndItsPageShowsThemWithTheirPayrollCentres()
        {
            // The tag keeps this run's organisation, site and centre type names apart from those
            // of other runs.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            int organisationId = Save(new Organisation { Name = "Reef " + tag });
            int siteId = Save(new Site { Name = "Lodge " + tag, OrganisationId = organisationId, StandardHoursPerWeek = 38 });
            int rooms = Save(new Department { Name = "Rooms", OrganisationId = organisationId });
            int bar = Save(new Department { Name = "Bar", OrganisationId = organisationId });
            int spa = Save(new Department { Name = "Spa", OrganisationId = organisationId });
            Save(new SiteDepartment { SiteId = siteId, DepartmentId = rooms });
            Save(new SiteDepartment { SiteId = siteId, DepartmentId = bar });
            OrganisationMethods.SaveCentreType(new List<CentreTypeServiceEntity>
            {
                new CentreTypeServiceEntity { Name = "Wages " + tag, CentreTypeGroupId = 3 },
                new CentreTypeServiceEntity { Name = "Linen " + tag, CentreTypeGroupId = 2 }
            }, "setup");
            // The centre types are looked up again by their tagged names. Single throws if a name
            // matches none or more than one.
            List<CentreType> types = OrganisationMethods.ListCentreType();
            int wages = types.Single(t => t.Name == "Wages " + tag).CentreTypeId, linen = types.Single(t => t.Name == "Linen " + tag).CentreTypeId;
            int housekeeping = Save(new RosterCentre { Name = "Housekeeping", DepartmentId = rooms });
            int bars = Save(new RosterCentre { Name = "Bars", DepartmentId = bar });
            // Only centres of the wages type in departments linked at save time are expected on
            // the page. HK linen has the other type, and Spa wages sits in a department linked too
            // late.
            int hkWages = Save(new Centre { Name = "HK wages", RosterCentreId = housekeeping, CentreTypeId = wages });
            Save(new Centre { Name = "HK linen", RosterCentreId = housekeeping, CentreTypeId = linen });
            int barWages = Save(new Centre { Name = "Bar wages", RosterCentreId = bars, CentreTypeId = wages });
            Save(new Centre { Name = "Spa wages", RosterCentreId = Save(new RosterCentre { Name = "Spa", DepartmentId = spa }), CentreTypeId = wages });

            Hosting.SignIn("admin");
            EmployeeService service = new EmployeeService();
            int employeeId = service.SaveEmployee(new Employee { SiteId = siteId, FirstName = "Jane", LastName = "Smith", CreatedBy = "hr" }).EmployeeId;
            // Spa is linked after the employee is saved, and neither the rates nor the page are
            // expected to include it.
            Save(new SiteDepartment { SiteId = siteId, DepartmentId = spa });

            List<CompleteEmployeeRate> rates = service.SelectRate(employeeId);
            Assert.Equal(new[] { rooms, bar }, rates.Select(r => r.DepartmentId).OrderBy(d => d));
            CompleteEmployeeRate roomsRate = rates.Single(r => r.DepartmentId == rooms);
            roomsRate.HourlyRate = 25.5;
            roomsRate.EmployeeTypeId = 4;
            roomsRate.UpdatedBy = "hr";
            // Besides storing 25.5 for rooms, this save is expected to leave the details with the
            // contract received and the tax details not received.
            service.SaveEmployeeRateList(new List<CompleteEmployeeRate> { roomsRate }, employeeId, true, false, "hr");
            Assert.Equal(25.5, service.GetEmployeeRate(employeeId, rooms).HourlyRate);
            EmployeeDetails details = service.GetEmployeeDetails(employeeId);
            Assert.True(details.ContractReceived);
            Assert.False(details.TaxDetailsReceived);

            // The page is expected to carry the site's 38 standard hours and the name as last
            // name, comma, first name.
            EmployeePageEntityService page = service.GetOrganisationInformationForEmployeePage(siteId, employeeId, employeeId);
            Assert.Equal(new[] { rooms, bar }, page.Departments.Select(d => d.DepartmentId).OrderBy(d => d));
            Assert.Equal(new[] { housekeeping, bars }.OrderBy(i => i), page.RosterCentres.Select(r => r.RosterCentreId).OrderBy(i => i));
            Assert.Equal(new[] { hkWages, barWages }.OrderBy(i => i), page.Centres.Select(c => c.CentreId).OrderBy(i => i));
            Assert.Equal(38m, page.SiteStandardHoursPerWeek);
            Assert.Equal("Smith, Jane", page.Employee.FullName);
            Assert.Equal("Jane", page.EmployeeDetails.FirstName);
        }
    }
}
