/*
 * Exercises ASP.NET membership through TimeClockMembershipService and the Membership API: creating
 * a user, rejecting a duplicate name, password checks and lockout, then the login context built
 * for a signed-in user linked to an employee, site and organisation. A further test writes two
 * errors through the logger and reads them back from the log trace.
 */
using System;
using System.Linq;
using System.Web.Security;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Web.UI;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Signing in and the session context, and the application log, through the
    /// membership service as the web application hosts it.
    /// </summary>
    public class WebTests
    {
        /// <summary>
        /// Creates an approved user through the membership service; a failure such as a duplicate
        /// name comes back in the returned ErrorMessage.
        /// </summary>
        static AspUser NewUser(string userName, string password)
        {
            return new TimeClockMembershipService().SaveAspUser(new AspUser { UserName = userName, Password = password, Email = userName + "@example.test", IsApproved = true });
        }

        [Fact]
        public void ANewUserSignsInAndGetsTheContextOfItsEmployeeSiteAndOrganisation()
        {
            string userName = "ann" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AspUser user = NewUser(userName, "Reef2027!");
            Assert.Null(user.ErrorMessage);
            Assert.Equal("The user name already exists in the database for the application.", NewUser(userName, "Other2027!").ErrorMessage);
            // The password check is case sensitive: only the exact casing validates.
            Assert.False(Membership.ValidateUser(userName, "reef2027!"));
            Assert.True(Membership.ValidateUser(userName, "Reef2027!"));

            TimeType hours = new TimeType { Name = "Hours", CreatedBy = "setup" };
            General.SaveRecord(hours);
            Organisation organisation = new Organisation { Name = "Reef Hotels", WeekStartDayId = 2, TimeTypeId = (int)hours.RecordId, SalesTimeTypeId = (int)hours.RecordId, CreatedBy = "setup" };
            General.SaveRecord(organisation);
            Site site = new Site { Name = "Reef Lodge", OrganisationId = (int)organisation.RecordId, ServerTimeOffset = 10, CreatedBy = "setup" };
            General.SaveRecord(site);
            Employee employee = new Employee { FirstName = "Ann", LastName = "Lee", SiteId = (int)site.RecordId, UserId = user.UserId, CreatedBy = "setup" };
            EmployeeMethods.SaveRecord(employee);
            // The employee record is the only tie between the user and the site, and this call
            // ties the user to the organisation; the login context below is read from these rows.
            SecurityMethods.UpdateAspUserOrganisationId(user.UserId, (int)organisation.RecordId);

            Hosting.SignIn(userName);
            UserLogin login = new TimeClockMembershipService().GetUserLogin();

            Assert.Equal(user.UserId, login.UserUserId);
            Assert.Equal((int)organisation.RecordId, login.UserOrganisationId);
            Assert.Equal("Reef Hotels", login.UserOrganisation.Name);
            Assert.Equal((int)site.RecordId, login.UserSiteId);
            // SiteOffsetHours comes back as the site's ServerTimeOffset of 10, and the week start
            // day id 2 comes back as Monday.
            Assert.Equal(10, login.SiteOffsetHours);
            Assert.Equal("Monday", login.UserOrganisationWeekday);
            Assert.Equal("Hours", login.UserTimeType.Name);
            Assert.Equal((int)employee.RecordId, login.UserEmployeeId);
            Assert.Equal((int)organisation.RecordId, login.AspUser.OrganisationId);

            GlobalVariable global = new TimeClockMembershipService().GetGlobalVariable();
            Assert.Equal(userName, global.UserLogin.UserName);
            Assert.True(global.IsLicenseValid);
            // The application clock is checked to within five minutes of the test machine's clock
            // rather than exactly.
            Assert.True(Math.Abs((global.ApplicationCurrentDateTime.Value - DateTime.Now).TotalMinutes) < 5);
        }

        [Fact]
        public void RepeatedWrongPasswordsLockTheUserUntilUnlocked()
        {
            string userName = "bob" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NewUser(userName, "Reef2027!");

            // Three wrong passwords in a row are enough to lock the account, so the right password
            // is refused next.
            for (int i = 0; i < 3; i++)
            {
                Assert.False(Membership.ValidateUser(userName, "wrong"));
            }

            Assert.False(Membership.ValidateUser(userName, "Reef2027!"));
            Assert.True(Membership.GetUser(userName).IsLockedOut);
            // UnlockUser clears the lock, and the same password validates again.
            Assert.True(Membership.Provider.UnlockUser(userName));
            Assert.True(Membership.ValidateUser(userName, "Reef2027!"));
        }

        [Fact]
        public void LoggedErrorsAreReadBackNewestFirst()
        {
            // Two errors are logged in order, the second one last.
            Logger.Instance.Error("http://127.0.0.1/first", new InvalidOperationException("first failure"));
            Logger.Instance.Error("http://127.0.0.1/second", new InvalidOperationException("second failure"));
            Hosting.RequestRoot();

            // Asks for the last two entries; each must begin with the log entry header, and the
            // newest comes first.
            string[] entries = new TimeClockMembershipService().GetLogTrace(2).ToArray();

            Assert.Equal(2, entries.Length);
            Assert.Contains("second failure", entries[0]);
            Assert.Contains("first failure", entries[1]);
            Assert.StartsWith("----- Log entry -----", entries[0]);
        }
    }
}
