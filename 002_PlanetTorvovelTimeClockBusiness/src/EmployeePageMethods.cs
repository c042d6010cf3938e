/*
 * Builds the organisation data an employee page needs for one site: its departments, the roster
 * centres under those departments, the centres under those roster centres, the site's standard
 * weekly hours and, for a positive id, the employee. Role-name constants and two small helpers sit
 * alongside. One helper re-saves an employee with a new user id, and the other calls the data
 * layer's DeleteUserUserRoleAuth for a user id.
 */
using System;
using System.Linq;

using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
  public class EmployeePageStatus
  {
    public string ErrorMessage { get; set; }
    public Employee Employee { get; set; }
  }
  public static class EmployeePageMethods
  {
    public const string PortalAdministrator = "Portal Administrator";
    public const string OrganisationAdministrator = "Organisation Administrator";
    public const string SiteAdministrator = "Site Administrator";
    public const string DepartmentManager = "Department Manager";
    public const string GeneralUser = "General User";
    public const string CFAdministrator = "CF Administrator";

    /// <summary>
    /// Sets UserId and UpdatedBy, then saves through EmployeeMethods.SaveRecord. Because userId may
    /// be null, it can clear the link as well as set it.
    /// </summary>
    static void UpdateEmployeeUserId( Guid? userId, Employee currentEmployee, string updatedBy )
    {
      var employee = currentEmployee;
      employee.UserId = userId;
      employee.UpdatedBy = updatedBy;
      EmployeeMethods.SaveRecord( employee );
    }

    public static int? DeleteUserUserRoleAuth( Guid userId )
    {
      var dataLayer = new DataLayer();
      return dataLayer.DeleteUserUserRoleAuth( userId );
    }

    public static EmployeePageEntityService GetOrganisationInformation( int siteId, int? employeeId )
    {
      //Get the list of departments
      var departments = DepartmentMethods.ListDepartment( siteId, employeeId, false, null, null );

      //Get the list of rostercentres
      var rosterCentres = OrganisationMethods.ListRosterCentre( siteId: siteId, showLegacy: false );

      // Get the list of centre types
      var centreTypes = OrganisationMethods.ListCentreType();
      // Only centre types in group 3 are kept, and their ids become the type filter passed to
      // ListCentre.
      var selectedCentreTypes = centreTypes.Where( i => i.CentreTypeGroupId == 3 ).Select( i => i.CentreTypeId ).ToList();

      //Get the list of centres
      var centres = OrganisationMethods.ListCentre( siteId, false, null, selectedCentreTypes );

      var entityService = new EmployeePageEntityService();

      entityService.Departments = departments;

      // Keeps the roster centres whose DepartmentId matches a listed department. For example,
      // departments 1 and 2 with roster centres under 1 and 3 leave only the one under 1. Distinct
      // drops the repeats the join yields when a department id appears more than once.
      rosterCentres = rosterCentres
         .Join( departments, rc => rc.DepartmentId, d => d.DepartmentId, ( rc, d ) => rc )
         .Distinct()
         .ToList();
      entityService.RosterCentres = rosterCentres;

      // This must run after the roster-centre filter, because centres are matched against the
      // already-narrowed roster centres. A centre survives only if its roster centre belongs to a
      // listed department.
      centres = centres
        .Join( rosterCentres, c => c.RosterCentreId, rc => rc.RosterCentreId, ( c, rc ) => c )
        .Distinct()
        .ToList();
      entityService.Centres = centres;

      // A null, zero or negative id leaves Employee unset.
      if( employeeId != null && employeeId.Value > 0 )
      {
        entityService.Employee = EmployeeMethods.GetEmployee( employeeId.Value );
      }

      // If GetSite returns null, this line throws NullReferenceException.
      entityService.SiteStandardHoursPerWeek = SiteMethods.GetSite( siteId ).StandardHoursPerWeek;

      return entityService;
    }
  }
}
