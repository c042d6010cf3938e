/*
 * Builds a site with one centre of a new group 3 centre type, two roster shift statuses (one valid
 * and one not), and two employees rostered on that centre today, one under each status.
 * Housekeeping's rostered room attendant list must return only the employee on the valid status,
 * and the payroll room centre list must return only the new centre.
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
    /// The time jobs end to end across the areas that write and read their rows.
    /// </summary>
    public class VerifyTimeTests
    {
        /// <summary>
        /// Stamps the creator, saves the record and returns the id the save assigned.
        /// </summary>
        static int Save(Common.Record record)
        {
            record.CreatedBy = "setup";
            General.SaveRecord(record);
            return (int)record.RecordId.Value;
        }

        /// <summary>
        /// Housekeeping reads the rosters: an attendant on leave today is not rostered,
        /// and the payroll room cleaning centres are those of a payroll centre type (group 3).
        /// </summary>
        [Fact]
        public void AttendantsOnLeaveAreNotRosteredAndPayrollRoomCentresAreListed()
        {
            Hosting.SignIn("hk");
            string name = "V" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int org = Save(new Organisation { Name = name });
            int site = Save(new Site { Name = name, OrganisationId = org });
            int department = Save(new Department { Name = name, OrganisationId = org });
            Save(new SiteDepartment { SiteId = site, DepartmentId = department });
            int rosterCentre = Save(new RosterCentre { Name = name, DepartmentId = department });
            OrganisationMethods.SaveCentreType(new List<CentreTypeServiceEntity> { new CentreTypeServiceEntity { Name = name, CentreTypeGroupId = 3 } }, "setup");
            // The new type is found again by its unique run name to get the id it was saved with.
            int type = OrganisationMethods.ListCentreTypeSeviceEntity().Single(t => t.Name == name).CentreTypeId;
            int centre = Save(new Centre { Name = name, RosterCentreId = rosterCentre, CentreTypeId = type });
            Save(new Service { OrganisationId = org, CentreId = centre, Name = "Clean", TimeAllows = 30 });

            // Only the first status counts as a valid roster shift; the second stands for leave.
            List<RosterShiftStatus> statuses = new List<RosterShiftStatus>
            {
                new RosterShiftStatus { Name = name + " on", IsValidRosterShift = true, IsChanged = true },
                new RosterShiftStatus { Name = name + " leave", IsValidRosterShift = false, IsChanged = true }
            };
            RosterMethods.SaveRosterShiftStatus(statuses);
            int[] employees = new int[2];
            for (int i = 0; i < 2; i++)
            {
                employees[i] = Save(new Employee { FirstName = "Ann" + i, LastName = name, SiteId = site });
                // Employee i gets a roster at the centre for the week ending today and one shift
                // from 08:00 to 16:00 today under status i, so the two employees differ only in
                // status.
                int roster = Save(new Roster { EmployeeId = employees[i], CentreId = centre, WeekdayId = 1, DateWeekEnding = DateTime.Today, HourlyRate = 30, EmployeeTypeId = 4 });
                Save(new RosterShift { RosterId = roster, RosterShiftStatusId = (int)statuses[i].RecordId.Value, ShiftNumber = 1, DateShiftStarts = DateTime.Today.AddHours(8), DateShiftEnds = DateTime.Today.AddHours(16) });
            }

            // Assert.Single fails unless exactly one attendant is listed, and that one must be the
            // employee whose shift has the valid status.
            Assert.Equal(employees[0], Assert.Single(new EmployeeService().ListRosteredRoomAttendant(site, centre)).EmployeeId);
            Assert.Equal(centre, Assert.Single(OrganisationMethods.ListCentreServiceEntityPayrollByRoomAttendant(org, site)).CentreId);
        }
    }
}
