/*
 * Runs employee, user and role scenarios through the web services and the Business methods behind
 * them, against the test database. Shared helpers build a fresh organisation chain, employees,
 * users, roles, authorisations and components, and they use unique names so that tests can share
 * the database without clashing. Several tests first sign in as the admin user through Hosting,
 * and later calls run under that identity. Where no member writes a needed column, the helpers set
 * it directly with SQL.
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
    /// User accounts, roles and job roles, employee records, training and
    /// reviews, notes and position descriptions, and the rules of the members under
    /// them, through the services and the Business methods they call.
    /// </summary>
    public class EmployeesTests
    {
        /// <summary>
        /// The prefix plus the first 8 hex digits of a new Guid, so names from different runs and
        /// tests do not collide.
        /// </summary>
        static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>A site of a new organisation with a department, its roster centre and a centre.</summary>
        class Place
        {
            /// <summary>
            /// The ids of the chain built by NewPlace. Each test uses them to scope its queries to
            /// its own data.
            /// </summary>
            public int OrganisationId, SiteId, DepartmentId, RosterCentreId, CentreId;
        }

        /// <summary>
        /// The records are saved in dependency order, and each one takes the key of the one before.
        /// Organisation, site and department come first, then a roster centre in the department,
        /// then one centre with no type group.
        /// </summary>
        static Place NewPlace()
        {
            Place place = new Place();
            Organisation organisation = new Organisation { Name = Unique("Reef "), CreatedBy = "setup" };
            General.SaveRecord(organisation);
            place.OrganisationId = (int)organisation.RecordId;
            Site site = new Site { Name = Unique("Lodge "), OrganisationId = place.OrganisationId, CreatedBy = "setup" };
            General.SaveRecord(site);
            place.SiteId = (int)site.RecordId;
            Department department = new Department { Name = "Housekeeping", OrganisationId = place.OrganisationId, CreatedBy = "setup" };
            General.SaveRecord(department);
            place.DepartmentId = (int)department.RecordId;
            RosterCentre rosterCentre = new RosterCentre { Name = "Rooms", DepartmentId = place.DepartmentId, CreatedBy = "setup" };
            General.SaveRecord(rosterCentre);
            place.RosterCentreId = (int)rosterCentre.RecordId;
            place.CentreId = NewCentre(place, "Attendants", null);
            return place;
        }

        /// <summary>A centre of the place's roster centre, of a new centre type in the group given.</summary>
        static int NewCentre(Place place, string name, CentreTypeGroup.Values? group)
        {
            // Each centre gets its own new type, so the type's group can be set for that centre
            // alone.
            CentreType type = new CentreType { Name = name, CreatedBy = "setup" };
            General.SaveRecord(type);
            // The group of a centre type is saved by another area's member, not written yet.
            Database.Scalar("update CentreType set CentreTypeGroupId = @p0 where CentreTypeID = @p1", (object)(int?)group ?? DBNull.Value, (int)type.RecordId);
            Centre centre = new Centre { Name = name, RosterCentreId = place.RosterCentreId, CentreTypeId = (int)type.RecordId, CreatedBy = "setup" };
            General.SaveRecord(centre);
            return (int)centre.RecordId;
        }

        /// <summary>An employee of the place with a pay rate in its department.</summary>
        static Employee NewEmployee(Place place, string firstName, Guid? userId = null)
        {
            // The employee is saved first so that EmployeeId is known to the rate record. The rate
            // ties the employee to the place's department, and GetEmployee later reports that
            // department.
            Employee employee = new Employee { FirstName = firstName, LastName = Unique("L"), SiteId = place.SiteId, UserId = userId, CreatedBy = "setup" };
            EmployeeMethods.SaveRecord(employee);
            EmployeeMethods.SaveRecord(new CompleteEmployeeRate { EmployeeId = employee.EmployeeId, DepartmentId = place.DepartmentId, HourlyRate = 25, EmployeeTypeId = 1, CreatedBy = "setup" });
            return employee;
        }

        static AspUser NewUser()
        {
            // The membership service runs under the signed-in identity, so the helper signs in as
            // admin before saving.
            Hosting.SignIn("admin");
            return new TimeClockMembershipService().SaveAspUser(new AspUser { UserName = Unique("u"), Password = "Reef2027!", IsApproved = true });
        }

        static AspRole NewRole(string roleName)
        {
            TimeClockMembershipService service = new TimeClockMembershipService();
            // An existing role with the same name is reused, which lets a fixed name such as
            // Department Manager be shared across tests and runs. A new role is read back by name,
            // because the save call's result is not used here.
            AspRole role = service.ListAspRole(null, null).FirstOrDefault(r => r.RoleName == roleName);
            if (role == null)
            {
                service.SaveAspRole(new List<AspRole> { new AspRole { RoleName = roleName, IsCustom = true, IsChanged = true } }, "admin");
                role = service.ListAspRole(null, null).Single(r => r.RoleName == roleName);
            }
            return role;
        }

        static void Authorise(Guid userId, Guid roleId, UserRoleAuth scope)
        {
            // The caller gives the scope, such as WholeOrg or a site and department. The helper
            // fills in the user, the role and the audit user, and marks the entry as changed.
            scope.UserId = userId;
            scope.RoleId = roleId;
            scope.IsChanged = true;
            scope.CreatedBy = "admin";
            SecurityMethods.SaveUserRoleAuth(new List<UserRoleAuth> { scope });
        }

        /// <summary>A component, which the code cannot make itself.</summary>
        static int NewComponent()
        {
            return Convert.ToInt32(Database.Scalar("insert into Component (Name) values (@p0) returning ComponentId", Unique("Screen ")));
        }

        [Fact]
        public void AUserIsLinkedToItsEmployeeRenamedAndDeletedThroughTheMembershipService()
        {
            Place place = NewPlace();
            Employee employee = NewEmployee(place, "Ann");
            Hosting.SignIn("admin");
            TimeClockMembershipService service = new TimeClockMembershipService();
            string userName = Unique("ann");

            // Linking by EmployeeId writes the user's id onto the employee, and the user's
            // organisation can then be found from the user id through the employee.
            AspUser user = service.SaveAspUser(new AspUser { UserName = userName, Password = "Reef2027!", IsApproved = true, OrganisationId = place.OrganisationId, EmployeeId = employee.EmployeeId });

            Assert.Null(user.ErrorMessage);
            Assert.Equal(employee.EmployeeId, user.EmployeeId);
            Assert.Equal(user.UserId, new EmployeeService().GetEmployee(employee.EmployeeId).UserId);
            Assert.Equal(place.OrganisationId, OrganisationMethods.GetOrganisationIdForEmployee(user.UserId));

            user.UserName = userName + "b";
            Assert.Equal(userName + "b", service.SaveAspUser(user).UserName);
            // The search passes the new name in upper case and still finds it, so the lookup
            // ignores case.
            Assert.Equal(new[] { userName + "b" }, General.ListUserName("/", place.OrganisationId, userName.ToUpper()));

            // A reset mails the user name and new password with the organisation's mail settings.
            MailMethods.SaveMailSettings(MessagingTests.Sink(place.OrganisationId, null, "org@example.test"), "setup");
            // The reset needs a current request whose user is the account being reset. The
            // organisation's mail settings go to a sink, so the sent mail can be read back and
            // checked for the user name and the new password.
            Hosting.RequestRoot();
            System.Web.HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(userName + "b"), new string[0]);
            user.Email = userName + "@example.test";
            user.IsResetPassword = true;
            user.Password = "Tide2028!";
            service.SaveAspUser(user);
            Assert.Contains("Password: Tide2028!", MessagingTests.ReceivedMail("User name: " + userName + "b"));
            Assert.True(System.Web.Security.Membership.ValidateUser(userName + "b", "Tide2028!"));
            // The test signs in as admin again before the delete, because the previous step
            // replaced the current user.
            Hosting.SignIn("admin");

            // Deleting the user also clears the employee's link, which then reads as Guid.Empty,
            // and removes the name from the organisation's user list.
            Assert.True(service.DeleteAspUser(user, employee.EmployeeId));
            Assert.Equal(Guid.Empty, new EmployeeService().GetEmployee(employee.EmployeeId).UserId);
            Assert.Empty(General.ListUserName("/", place.OrganisationId, userName));
        }

        [Fact]
        public void ARenameIsRefusedForANameTakenOrAUserMissing()
        {
            AspUser ann = NewUser(), bob = NewUser();

            // The return codes as asserted: 2 when the new name belongs to another user, even in a
            // different case; 1 when the old user name does not exist; and 0 when the rename
            // succeeds.
            Assert.Equal(2, General.UpdateMembershipUserName("/", ann.UserName, bob.UserName.ToUpper()));
            Assert.Equal(1, General.UpdateMembershipUserName("/", Unique("nobody"), Unique("x")));
            // Changing only the case of a user's own name is allowed, and the stored name takes
            // the new case.
            Assert.Equal(0, General.UpdateMembershipUserName("/", ann.UserName, ann.UserName.ToUpper()));
            Assert.Equal(ann.UserName.ToUpper(), SecurityMethods.ListAspUser(null, ann.UserId, null, true).Single().UserName);

            Hosting.SignIn("admin");
            ann.UserName = bob.UserName;
            // The service turns a refused rename into this error message on the returned user.
            Assert.Equal("Fail to update user name", new TimeClockMembershipService().SaveAspUser(ann).ErrorMessage);
        }

        [Fact]
        public void RolesTheirPermissionsAuthorisationsAndJobRolesAreKeptThroughTheServices()
        {
            Hosting.SignIn("admin");
            TimeClockMembershipService membership = new TimeClockMembershipService();
            string roleName = Unique("Night Manager ");
            AspRole role = NewRole(roleName);
            // The lowered name is filled in from the role name. CanDelete is true because no user
            // holds the role yet.
            Assert.Equal(roleName.ToLower(), role.LoweredRoleName);
            Assert.True(role.CanDelete);
            Assert.Contains(new TimeClockDataService().ListRoles(), r => r.RoleName == roleName);

            int componentId = NewComponent();
            membership.SaveRoleComponentPermission(new List<RoleComponentPermission>
            {
                new RoleComponentPermission { RoleId = role.RoleId, ComponentId = componentId, WriteRight = true, IsChanged = true, CreatedBy = "admin" }
            });
            AspUser user = NewUser();
            // With a whole-organisation authorisation, the role's permission on the new component
            // is listed for the user, and it has the same id as when it is listed by role and
            // component.
            Authorise(user.UserId, role.RoleId, new UserRoleAuth { WholeOrg = true });

            RoleComponentPermission permission = membership.ListRoleComponentPermissionByUser(user.UserId).Single();
            Assert.Equal(roleName, permission.RoleName);
            Assert.Equal(componentId, permission.ComponentId);
            Assert.Equal(permission.RoleComponentPermissionId, membership.ListRoleComponentPermission(role.RoleId, componentId).Single().RoleComponentPermissionId);

            TimeClockDataService data = new TimeClockDataService();
            JobRole jobRole = data.SaveJobRole(new JobRole { Title = Unique("Supervisor "), Description = "Leads a shift", CreatedBy = "admin" }, "admin");
            Assert.Equal("Leads a shift", data.GetJobRole(jobRole.JobRoleId).Description);
            Assert.Contains(data.ListJobRole(), j => j.JobRoleId == jobRole.JobRoleId);
            // Passing a job role's id to the list save deletes that job role, so reading it back
            // gives null.
            data.SaveJobRoleList(new List<int> { jobRole.JobRoleId }, "admin");
            Assert.Null(data.GetJobRole(jobRole.JobRoleId));
        }

        [Fact]
        public void ARoleIsDeletedWithItsPermissionsOnlyOnceNoOneHoldsIt()
        {
            Hosting.SignIn("admin");
            TimeClockMembershipService membership = new TimeClockMembershipService();
            AspRole role = NewRole(Unique("Auditor "));
            SecurityMethods.SaveRoleComponentPermission(new List<RoleComponentPermission>
            {
                new RoleComponentPermission { RoleId = role.RoleId, ComponentId = NewComponent(), IsChanged = true, CreatedBy = "admin" }
            });
            AspUser user = NewUser();
            Authorise(user.UserId, role.RoleId, new UserRoleAuth { WholeOrg = true });

            // The role is read back so that CanDelete is current. While a user holds the role,
            // saving it marked deleted leaves it in place.
            role = membership.ListAspRole(role.RoleId, null).Single();
            Assert.False(role.CanDelete);
            role.IsDeleted = true;
            membership.SaveAspRole(new List<AspRole> { role }, "admin");
            Assert.Single(membership.ListAspRole(role.RoleId, null));

            // Removing the user's authorisations returns 1, the one entry made above. After that
            // the role can be deleted, and its component permissions go with it.
            Assert.Equal(1, EmployeePageMethods.DeleteUserUserRoleAuth(user.UserId));
            role = membership.ListAspRole(role.RoleId, null).Single();
            Assert.True(role.CanDelete);
            role.IsDeleted = true;
            membership.SaveAspRole(new List<AspRole> { role }, "admin");
            Assert.Empty(membership.ListAspRole(role.RoleId, null));
            Assert.Empty(membership.ListRoleComponentPermission(role.RoleId, null));
        }

        [Fact]
        public void EmployeesAreListedByTheirDepartmentsCentresAndStatusThroughTheEmployeeService()
        {
            Place place = NewPlace();
            AspUser user = NewUser();
            Employee ann = NewEmployee(place, "Ann", user.UserId), bob = NewEmployee(place, "Bob");
            Employee cat = NewEmployee(place, "Cat");
            // The third employee is marked legacy so that the listings below can show where legacy
            // staff are left out.
            cat.IsLegacy = true;
            cat.UpdatedBy = "setup";
            EmployeeMethods.SaveRecord(cat);
            EmployeeService service = new EmployeeService();

            // The site and centre query with these flags returns only the two current employees.
            // The organisation, department and roster centre query with other flags also returns
            // the legacy one, giving 3.
            Assert.Equal(new[] { ann.EmployeeId, bob.EmployeeId }.OrderBy(i => i),
                service.ListEmployee(null, place.SiteId, null, null, place.CentreId, false, true).Select(e => e.EmployeeId).OrderBy(i => i));
            Assert.Equal(3, service.ListEmployee(place.OrganisationId, null, place.DepartmentId, place.RosterCentreId, null, null, false).Count);
            Assert.Equal(place.DepartmentId, service.GetEmployee(ann.EmployeeId).DepartmentId);
            Assert.Equal(3, service.ListEmployeeServiceEntity(place.SiteId, place.DepartmentId, null).Count);

            // The report begins with a placeholder row whose LastName is All and whose RecordId is
            // null. The employees follow in last-name order, and the legacy one is not among them.
            List<Employee> report = service.ListEmployeeReport(user.UserId, null, null, null, null, false, true);
            Assert.Equal("All", report[0].LastName);
            Assert.Null(report[0].RecordId);
            Assert.Equal(new[] { ann.LastName, bob.LastName }.OrderBy(n => n), report.Skip(1).Select(e => e.LastName));
            Assert.Equal("Ann", report.Single(e => e.RecordId == ann.EmployeeId).FirstName);

            service.SaveUserPhoto(new UserPhoto { UserId = user.UserId, ImageFileName = "ann.png", ImageContent = new byte[] { 1, 2 } }, "admin");
            // A second save for the same user replaces the photo, so both lookups, by employee and
            // by user, find the newer content.
            service.SaveUserPhoto(new UserPhoto { UserId = user.UserId, ImageFileName = "ann2.png", ImageContent = new byte[] { 3 } }, "admin");
            UserPhoto photo = service.GetUserPhoto(null, null, ann.EmployeeId);
            Assert.Equal(new byte[] { 3 }, photo.ImageContent);
            Assert.Equal("Ann", photo.FirstName);
            Assert.Equal(photo.UserPhotoId, service.GetUserPhoto(null, user.UserId, null).UserPhotoId);

            EmployeeDetails details = service.GetEmployeeDetails(ann.EmployeeId);
            Assert.Equal(ann.LastName, details.LastName);
            Assert.Equal(user.UserId, details.UserId);
            Assert.Equal(ann.EmployeeId, service.GetEmployeePayment(ann.EmployeeId).EmployeeId);
        }

        [Fact]
        public void ReviewsTheirTrainingNeedsAndTheTrainingThatMeetsThemThroughTheEmployeeService()
        {
            Employee ann = NewEmployee(NewPlace(), "Ann");
            EmployeeService service = new EmployeeService();
            EmployeePerformanceReview review = new EmployeePerformanceReview { EmployeeId = ann.EmployeeId, ReviewDate = new DateTime(2024, 3, 1), Outcome = (int)TrainingOutcome.ReviewAgain, Comments = "Slow starts" };
            // The review is saved together with its two training needs. The review's RecordId is
            // filled in, and the needs come back in the order they were given.
            service.SaveEmployeePerformanceReview(new List<PerformanceReviewTrainingServiceEntity>
            {
                new PerformanceReviewTrainingServiceEntity { TrainingNeedTitle = "Fire safety" },
                new PerformanceReviewTrainingServiceEntity { TrainingNeedTitle = "First aid" }
            }, review, "mgr");
            int reviewId = (int)review.RecordId;
            List<PerformanceReviewTrainingNeed> needs = service.ListPerformanceReviewTrainingNeed(ann.EmployeeId, reviewId, false);
            Assert.Equal(new[] { "Fire safety", "First aid" }, needs.Select(n => n.TrainingNeedTitle));

            EmployeeTraining training = new EmployeeTraining { EmployeeId = ann.EmployeeId, Course = "Fire warden", Cost = 120, DateAttended = new DateTime(2024, 3, 10) };
            service.SaveEmployeeTraining(training, "mgr");
            PerformanceReviewTrainingNeed fire = needs[0];
            fire.IsCompleted = true;
            fire.EmployeeTrainingId = (int)training.RecordId;
            // Marking the first need completed and linking it to the training is done through the
            // entity save, with empty lists of trainings and of ids to delete.
            service.SaveEmployeeTrainingServiceEntity(new List<EmployeeTraining>(), new List<int>(), new List<PerformanceReviewTrainingNeed> { fire }, "mgr");

            // With true, only completed needs are listed, which here is the first one. The review
            // entity read with false below lists only the open need.
            Assert.Equal(fire.PerformanceReviewTrainingNeedId, service.ListPerformanceReviewTrainingNeed(ann.EmployeeId, null, true).Single().PerformanceReviewTrainingNeedId);
            Assert.Equal("Fire warden", service.ListEmployeeTrainingUsedForPerformanceReview(ann.EmployeeId, fire.PerformanceReviewTrainingNeedId).Single().Course);
            Assert.Empty(service.ListEmployeeTrainingUsedForPerformanceReview(ann.EmployeeId, needs[1].PerformanceReviewTrainingNeedId));
            Assert.Equal("Fire warden", service.GetEmployeeTrainingServiceEntity(ann.EmployeeId).TrainingUndertaken.Single().Course);

            EmployeePerformanceReviewServiceEntity summary = service.GetEmployeePerformanceReviewServiceEntity(ann.EmployeeId);
            Assert.Equal(new DateTime(2024, 3, 1), summary.LastReviewDate);
            // OutcomeLabel is the enum member's name.
            Assert.Equal("ReviewAgain", summary.PerformanceReviewHistory.Single().OutcomeLabel);
            PerformanceReviewServiceEntity entity = service.GetPerformanceReviewServiceEntity(ann.EmployeeId, reviewId, false);
            Assert.Equal("Slow starts", entity.Comments);
            Assert.Equal("First aid", entity.PerformanceReviewTrainingNeed.Single().TrainingNeedTitle);
        }

        [Fact]
        public void ANeedMarkedDeletedGoesAndAReviewGoesWithItsNeeds()
        {
            Employee ann = NewEmployee(NewPlace(), "Ann");
            EmployeePerformanceReview review = new EmployeePerformanceReview { EmployeeId = ann.EmployeeId, ReviewDate = new DateTime(2024, 4, 1), Outcome = (int)TrainingOutcome.Successful };
            EmployeeMethods.SaveEmployeePerformanceReview(new List<PerformanceReviewTrainingServiceEntity>
            {
                new PerformanceReviewTrainingServiceEntity { TrainingNeedTitle = "Fire safety" },
                new PerformanceReviewTrainingServiceEntity { TrainingNeedTitle = "First aid" }
            }, review, "mgr");
            PerformanceReviewTrainingNeed fire = EmployeeMethods.ListPerformanceReviewTrainingNeed(ann.EmployeeId, null, null)[0];

            // A need sent with its id and IsDeleted is removed, while the other need of the review
            // stays.
            EmployeeMethods.SaveEmployeePerformanceReview(new List<PerformanceReviewTrainingServiceEntity>
            {
                new PerformanceReviewTrainingServiceEntity { PerformanceReviewTrainingNeedId = fire.PerformanceReviewTrainingNeedId, IsDeleted = true }
            }, review, "mgr");
            Assert.Equal("First aid", EmployeeMethods.ListPerformanceReviewTrainingNeed(ann.EmployeeId, null, null).Single().TrainingNeedTitle);

            // Its Business caller saves the review entity first, through a core member not written yet.
            new DataLayer().DeleteEmployeePerformanceReview((int)review.RecordId);
            Assert.Empty(EmployeeMethods.ListPerformanceReviewTrainingNeed(ann.EmployeeId, null, null));
            Assert.Null(EmployeeMethods.GetEmployeePerformanceReviewServiceEntity(ann.EmployeeId).LastReviewDate);
        }

        [Fact]
        public void PrivateNotesShowOnlyToTheirWriterAndPositionDescriptionsKeepTheirApprovals()
        {
            Employee ann = NewEmployee(NewPlace(), "Ann");
            AspUser writer = NewUser(), reader = NewUser();
            EmployeeService service = new EmployeeService();
            EmployeeNote secret = new EmployeeNote { EmployeeId = ann.EmployeeId, Note = "Asked for a transfer", DateOfNote = new DateTime(2024, 5, 2), IsPrivate = true };
            service.SaveEmployeeNote(secret, writer.UserName);
            service.SaveEmployeeNote(new EmployeeNote { EmployeeId = ann.EmployeeId, Note = "Employee of the month", DateOfNote = new DateTime(2024, 5, 1) }, reader.UserName);

            // Notes are listed with the later-dated one first. A private note appears only when
            // the listing user wrote it, so the other user sees just the public note.
            Assert.Equal(new[] { "Asked for a transfer", "Employee of the month" }, service.ListEmployeeNote(ann.EmployeeId, writer.UserId).Select(n => n.Note));
            Assert.Equal(new[] { "Employee of the month" }, service.ListEmployeeNote(ann.EmployeeId, reader.UserId).Select(n => n.Note));
            Assert.True(service.GetEmployeeNote(secret.EmployeeNoteId).IsPrivate);
            // Passing a note's id to the list save deletes it.
            service.SaveEmployeeNoteList(new List<int> { secret.EmployeeNoteId }, writer.UserName);
            Assert.Null(service.GetEmployeeNote(secret.EmployeeNoteId));

            service.SaveEmployeePositionDescription(new EmployeePositionDescription
            {
                EmployeeId = ann.EmployeeId, PositionTitle = "Room attendant", PositionAppointmentType = 2, PositionCreatedDate = new DateTime(2024, 1, 15),
                PositionApproval = new List<EmployeePositionApproval>
                {
                    new EmployeePositionApproval { EmployeeId = ann.EmployeeId, ApprovalByName = "Jo Hart", ApprovalByTitle = "General Manager", ApprovalDate = new DateTime(2024, 1, 16) },
                    new EmployeePositionApproval { EmployeeId = ann.EmployeeId, ApprovalByName = "Sam Cole", ApprovalByTitle = "HR", ApprovalDate = new DateTime(2024, 1, 17) }
                }
            }, new List<int>(), "mgr");
            EmployeePositionDescription description = service.GetEmployeePositionDescription(ann.EmployeeId);
            Assert.Equal(2, description.PositionAppointmentType);
            Assert.Equal(new[] { "Jo Hart", "Sam Cole" }, description.PositionApproval.Select(a => a.ApprovalByName));

            description.PositionTitle = "Senior room attendant";
            int dropped = description.PositionApproval[0].EmployeePositionApprovalId;
            description.PositionApproval.RemoveAt(0);
            // The id of the removed approval is passed in the delete list. The save updates the
            // title and drops that approval, leaving only the other one.
            service.SaveEmployeePositionDescription(description, new List<int> { dropped }, "mgr");
            description = service.GetEmployeePositionDescription(ann.EmployeeId);
            Assert.Equal("Senior room attendant", description.PositionTitle);
            Assert.Equal("Sam Cole", description.PositionApproval.Single().ApprovalByName);
        }

        [Fact]
        public void DepartmentManagersAreFoundByTheDepartmentsTheirAuthorisationsName()
        {
            Place place = NewPlace();
            // This second centre's type is in the Payroll group. The original centre has no group,
            // so the group is what separates the two below.
            int payroll = NewCentre(place, "Laundry", CentreTypeGroup.Values.Payroll);
            AspUser manager = NewUser();
            Employee max = NewEmployee(place, "Max", manager.UserId), ann = NewEmployee(place, "Ann");
            // The manager's authorisation names the site and department, and that is how the
            // manager is linked to both centres of the department.
            Authorise(manager.UserId, NewRole("Department Manager").RoleId, new UserRoleAuth { SiteId = place.SiteId, DepartmentId = place.DepartmentId });
            EmployeeMethods.SaveDepartmentLabel(new List<DepartmentLabel> { new DepartmentLabel { DepartmentId = place.DepartmentId, Label1 = "Rooms cleaned", IsChanged = true, CreatedBy = "setup" } });

            Assert.Equal(new[] { place.CentreId, payroll }.OrderBy(i => i), EmployeeMethods.ListCentreOfDM(max.EmployeeId).Select(c => c.CentreId).OrderBy(i => i));
            // With these flags the single manager is returned, with the photo details from the
            // linked employee. Only the Payroll centre is listed under Centres, and the department
            // label saved above is included.
            DepartmentManagerInfo info = new EmployeeService().ListDepartmentManagerInfo(place.OrganisationId, place.SiteId.ToString(), null, null, true, true, true, false).Single();
            Assert.Equal(manager.UserId, info.UserPhoto.UserId);
            Assert.Equal("Max", info.UserPhoto.FirstName);
            Assert.False(info.HasPhoto || info.IsGeneralManager);
            Assert.Equal(payroll, info.Centres.Single().CentreId);
            Assert.Equal("Rooms cleaned", info.DepartmentLabelList.Single().Label1);
            // With these flags no manager is returned for the same site.
            Assert.Empty(new EmployeeService().ListDepartmentManagerInfo(place.OrganisationId, place.SiteId.ToString(), null, null, false, false, false, true));

            // The employee's centre manager is found through the department that both employees
            // share, and an employee of another place has none.
            Recipient recipient = SMSMethods.ListEmployeeCentreManager(place.SiteId, ann.EmployeeId).Single();
            Assert.Equal(max.EmployeeId, recipient.EmployeeId);
            Assert.Equal(place.DepartmentId, recipient.DepartmentId);
            Assert.Equal(max.EmployeeId, SMSMethods.ListSiteCentreManager(place.SiteId).Single().EmployeeId);
            Assert.Empty(SMSMethods.ListEmployeeCentreManager(place.SiteId, NewEmployee(NewPlace(), "Bob").EmployeeId));
        }

        [Fact]
        public void ReportsAndDetailedListsCoverTheSitesWhereTheUserMayUseTheComponent()
        {
            Place place = NewPlace();
            Employee ann = NewEmployee(place, "Ann"), bob = NewEmployee(place, "Bob");
            AspUser user = NewUser(), stranger = NewUser();
            AspRole role = NewRole(Unique("Reporter "));
            int componentId = NewComponent();
            SecurityMethods.SaveRoleComponentPermission(new List<RoleComponentPermission> { new RoleComponentPermission { RoleId = role.RoleId, ComponentId = componentId, IsChanged = true, CreatedBy = "admin" } });
            Authorise(user.UserId, role.RoleId, new UserRoleAuth { SiteId = place.SiteId });
            // The stranger holds the same role on another place's site, so the queries below
            // return nothing for this place's site.
            Authorise(stranger.UserId, role.RoleId, new UserRoleAuth { SiteId = NewPlace().SiteId });

            EmployeeMethods.SaveEmployeeBonus(new EmployeeBonus { EmployeeId = ann.EmployeeId, DatePaid = new DateTime(2024, 2, 10), BonusAmount = 150 }, "mgr");
            EmployeeMethods.SaveEmployeeTraining(new EmployeeTraining { EmployeeId = bob.EmployeeId, Course = "Chemicals", Cost = 80, DateAttended = new DateTime(2024, 2, 20) }, "mgr");
            TimeCard card = new TimeCard { EmployeeId = ann.EmployeeId, DateOfShift = new DateTime(2024, 2, 5), CreatedBy = "mgr" };
            General.SaveRecord(card);
            General.SaveRecord(new TimeCardShift { TimeCardId = card.RecordId.Value, HourlyRate = 25, DateShiftStarted = new DateTime(2024, 2, 5, 8, 0, 0), DateShiftEnded = new DateTime(2024, 2, 5, 16, 0, 0), Loading = 10, CreatedBy = "mgr" });
            // Hire and leaving dates are saved with the employee's details, through a core member not written yet.
            Database.Scalar("update Employee set DateHired = @p0, DateTerminated = @p1 where EmployeeID = @p2", new DateTime(2023, 1, 1), new DateTime(2024, 3, 15), bob.EmployeeId);

            TimeClockDataService service = new TimeClockDataService();
            DateTime start = new DateTime(2024, 1, 1), end = new DateTime(2024, 4, 30);
            // The range is split into monthly periods. In the second month there are 2 employees,
            // a bonus of 150 for one of them, and training of 80 for the other over one day. The
            // wage is 8 hours at 25, which is 200, and the loading is 10. The total cost is 200 +
            // 10 + 150 + 80 = 440. The first month has no activity, so its cost is 0.
            List<HRReportItem> months = service.ListHRReportBonusAndTraning(user.UserId, componentId, null, null, null, null, null, start, end, (int)PeriodType.Monthly, null);
            Assert.Equal(new[] { 1, 2, 3, 4 }, months.Select(m => m.PeriodStart.Month));
            HRReportItem february = months[1];
            Assert.Equal(new DateTime(2024, 2, 29), february.PeriodEnd);
            Assert.Equal(new object[] { 2, 150m, 1, 80m, 1, 1, 200m, 10m, 440m },
                new object[] { february.NbrEmployee, february.BonusAmount, february.NbrStaffBonus, february.TrainingCost, february.NbrStaffTraining, february.NbrTrainingDays, february.ShiftBaseWage, february.TotalLoading, february.TotalStaffCost });
            Assert.Equal(0m, months[0].TotalStaffCost);

            List<HRReportItem> turnover = service.ListHRReportTurnoverRate(user.UserId, componentId, null, place.SiteId, place.DepartmentId.ToString(), null, null, start, end, (int)PeriodType.Monthly);
            // Employees per month are 2, 2, 2 and then 1 after the leaver goes. The third month's
            // rate is 1 leaver out of 2 employees, which is 50.
            Assert.Equal(new[] { 2, 2, 2, 1 }, turnover.Select(t => t.NbrEmployee));
            Assert.Equal(new[] { 0m, 0m, 50m, 0m }, turnover.Select(t => t.TurnoverRate));

            // Filtering by the roster centre as a string returns both employees for the authorised
            // user.
            Assert.Equal(2, new EmployeeService().ListEmployeeAndDetails(user.UserId, componentId, null, null, null, place.RosterCentreId.ToString(), null, false).Count);
            Assert.Empty(new EmployeeService().ListEmployeeAndDetails(stranger.UserId, componentId, null, place.SiteId, null, null, null, null));
            Assert.Empty(service.ListHRReportBonusAndTraning(stranger.UserId, componentId, null, place.SiteId, null, null, null, start, end, (int)PeriodType.Monthly, null));
        }

        [Fact]
        public void SatisfactionRatingsAreListedByCentreBelowARating()
        {
            Place place = NewPlace();
            Employee ann = NewEmployee(place, "Ann"), bob = NewEmployee(place, "Bob");
            NewEmployee(place, "Cat");
            EmployeeService service = new EmployeeService();
            service.SaveEmployeeSatisfaction(new EmployeeSatisfaction { EmployeeId = ann.EmployeeId, RatingDate = new DateTime(2024, 2, 3), Rating = 4 }, "mgr");
            service.SaveEmployeeSatisfaction(new EmployeeSatisfaction { EmployeeId = bob.EmployeeId, RatingDate = new DateTime(2024, 2, 9), Rating = 2, Complaint = "Late twice" }, "mgr");
            service.SaveEmployeeSatisfaction(new EmployeeSatisfaction { EmployeeId = bob.EmployeeId, RatingDate = new DateTime(2024, 2, 20), Rating = 3 }, "mgr");

            // A limit of 3 returns only the rating below it, the second employee's rating of 2,
            // with its complaint and centre. HaveRatingPercent is 2 of the 3 employees with any
            // rating, which rounds to 66.67.
            EmployeeSatisfaction low = service.ListEmployeeSatisfactionByCentre(place.SiteId, place.CentreId.ToString(), new DateTime(2024, 2, 1), new DateTime(2024, 2, 29), 3).Single();
            Assert.Equal("Late twice", low.Complaint);
            Assert.Equal("Bob " + bob.LastName, low.EmployeeName);
            Assert.Equal(place.CentreId, low.CentreId);
            Assert.Equal(66.67m, Math.Round(low.HaveRatingPercent, 2));
            // The rating for that employee and month is 3, the value saved last in the month.
            Assert.Equal(3, service.GetEmployeeSatisfactionByMonth(bob.EmployeeId, 2, 2024).Rating);
        }

        [Fact]
        public void AnAuthorisationCodeIsTakenOnlyByAnotherOrganisation()
        {
            string code = Unique("C");
            Organisation organisation = new Organisation { Name = Unique("Reef "), AuthorisationCode = code, CreatedBy = "setup" };
            General.SaveRecord(organisation);

            // With no organisation given, any organisation's code counts, and the lower-case form
            // still matches. Giving the owning organisation's id excludes its own code, so the
            // same code reads as not taken.
            Assert.True(OrganisationMethods.AuthorisationCodeExists(null, code.ToLower()));
            Assert.False(OrganisationMethods.AuthorisationCodeExists((int)organisation.RecordId, code));
        }
    }
}
