using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Npgsql;
using NpgsqlTypes;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Employees, users, roles and security.
    /// </summary>
    public partial class DataLayer
    {
        #region Users

        /// <summary>
        /// The membership users with the employee each is linked to; the employee's department is
        /// that of its latest pay rate, and with loadCentreId its centre that of its latest roster.
        /// </summary>
        public List<AspUser> ListAspUser(int? orgId, Guid? userId, bool? isLegacy, bool loadCentreId)
        {
            return ReadList<AspUser>(
                @"select u.ApplicationId, u.UserId, m.Password, m.PasswordFormat, m.PasswordSalt, m.MobilePIN, m.Email, m.LoweredEmail,
                         m.PasswordQuestion, m.PasswordAnswer, m.IsApproved, m.IsLockedOut, m.CreateDate, m.LastLoginDate,
                         m.LastPasswordChangedDate, m.LastLockoutDate, m.FailedPasswordAttemptCount, m.FailedPasswordAttemptWindowStart,
                         m.FailedPasswordAnswerAttemptCount, m.FailedPasswordAnswerAttemptWindowStart, m.Comment, u.UserName,
                         u.LoweredUserName, u.MobileAlias, u.IsAnonymous, u.LastActivityDate, e.EmployeeID as EmployeeId, e.FirstName,
                         e.LastName, u.OrganisationId, e.SiteID as SiteId, rate.DepartmentId, roster.RosterCentreId, roster.CentreId
                  from aspnet_Users u
                  join aspnet_Membership m on m.UserId = u.UserId
                  left join lateral (select * from Employee where UserID = u.UserId order by IsLegacy, EmployeeID desc limit 1) e on true
                  left join Site s on s.SiteID = e.SiteID
                  left join lateral (select DepartmentId from EmployeeRate where EmployeeId = e.EmployeeID
                                     order by EmployeeRateId desc limit 1) rate on true
                  left join lateral (select c.RosterCentreId, c.CentreId from Roster r join Centre c on c.CentreId = r.CentreID
                                     where @loadCentreId and r.EmployeeID = e.EmployeeID
                                     order by r.DateWeekEnding desc limit 1) roster on true
                  where (@orgId is null or coalesce(u.OrganisationId, s.OrganisationID) = @orgId)
                    and (@userId is null or u.UserId = @userId)
                    and (@isLegacy is null or coalesce(e.IsLegacy, false) = @isLegacy)
                  order by u.UserName",
                Factory.FillAspUserList,
                P("orgId", orgId), P("userId", userId), P("isLegacy", isLegacy), P("loadCentreId", loadCentreId));
        }

        public void UpdateAspUserOrganisationId(Guid userId, int? organisationId)
        {
            Execute("update aspnet_Users set OrganisationId = @organisationId where UserId = @userId",
                P("userId", userId), P("organisationId", organisationId));
        }

        /// <summary>The user's photo with the employee and site it belongs to, or null.</summary>
        public UserPhoto GetUserPhoto(int? userPhotoId, Guid? userId, int? employeeId)
        {
            return Read(
                @"select p.UserPhotoId, p.UserId, p.ImageFileName, p.ImageContent, e.EmployeeID as EmployeeId, e.SiteID as SiteId,
                         e.FirstName, e.LastName, s.Name as SiteName
                  from UserPhoto p
                  left join lateral (select * from Employee where UserID = p.UserId order by IsLegacy, EmployeeID desc limit 1) e on true
                  left join Site s on s.SiteID = e.SiteID
                  where (@userPhotoId is null or p.UserPhotoId = @userPhotoId)
                    and (@userId is null or p.UserId = @userId)
                    and (@employeeId is null or e.EmployeeID = @employeeId)
                  limit 1",
                Factory.PopulateUserPhoto,
                P("userPhotoId", userPhotoId), P("userId", userId), P("employeeId", employeeId));
        }

        /// <summary>The employee that the user is linked to, preferring one still employed.</summary>
        public int? GetEmployeeId(object userId)
        {
            return Scalar("select EmployeeID from Employee where UserID = @userId order by IsLegacy, EmployeeID desc limit 1",
                P("userId", userId.ToNGuid())).ToNInt();
        }

        /// <summary>The site of the employee that the user is linked to.</summary>
        public int? GetSiteIdForEmployee(Guid userId)
        {
            return Scalar("select SiteID from Employee where UserID = @userId order by IsLegacy, EmployeeID desc limit 1",
                P("userId", userId)).ToNInt();
        }

        #endregion

        #region Roles and permissions

        /// <summary>
        /// The component permissions of every role the user holds, in membership or through an
        /// authorisation.
        /// </summary>
        public List<RoleComponentPermission> ListRoleComponentPermissionByUser(Guid? userId)
        {
            return ReadList<RoleComponentPermission>(
                @"select p.*, r.RoleName, r.IsCustom, c.Name as ComponentName
                  from RoleComponentPermission p
                  join aspnet_Roles r on r.RoleId = p.RoleId
                  left join Component c on c.ComponentId = p.ComponentId
                  where p.RoleId in (select RoleId from aspnet_UsersInRoles where UserId = @userId
                                     union select RoleId from UserRoleAuth where UserId = @userId)
                  order by c.Name, r.RoleName",
                Factory.FillRoleComponentPermissionList, P("userId", userId));
        }

        /// <summary>
        /// The user-role authorisations with the names of what they cover; an organisation takes
        /// those whose site, or whose user, belongs to it.
        /// </summary>
        public List<UserRoleAuth> ListUserRoleAuth(int? orgId, Guid? userId, Guid? roleId)
        {
            return ReadList<UserRoleAuth>(
                @"select a.*, u.UserName, r.IsCustom, r.RoleName, sg.GroupName as SiteGroup, s.Name as Site, d.Name as Department,
                         rc.Name as RosterCentre, c.Name as Centre
                  from UserRoleAuth a
                  join aspnet_Users u on u.UserId = a.UserId
                  join aspnet_Roles r on r.RoleId = a.RoleId
                  left join SiteGroup sg on sg.SiteGroupId = a.SiteGroupId
                  left join Site s on s.SiteID = a.SiteId
                  left join Department d on d.DepartmentID = a.DepartmentId
                  left join RosterCentre rc on rc.RosterCentreId = a.RosterCentreId
                  left join Centre c on c.CentreId = a.CentreId
                  where (@orgId is null or coalesce(s.OrganisationID, u.OrganisationId) = @orgId)
                    and (@userId is null or a.UserId = @userId)
                    and (@roleId is null or a.RoleId = @roleId)
                  order by u.UserName, r.RoleName, a.UserRoleAuthId",
                Factory.FillUserRoleAuthList, P("orgId", orgId), P("userId", userId), P("roleId", roleId));
        }

        #endregion

        #region Membership users and roles

        /// <summary>The names of the application's users, of an organisation and starting so (case aside) when given.</summary>
        public List<string> ListUserName(string applicationName, int? orgId, string startsWith)
        {
            return Read(
                @"select u.UserName from aspnet_Users u
                  join aspnet_Applications a on a.ApplicationId = u.ApplicationId
                  where a.LoweredApplicationName = lower(@applicationName)
                    and (@orgId is null or u.OrganisationId = @orgId)
                    and (@startsWith is null or starts_with(u.LoweredUserName, lower(@startsWith)))
                  order by u.UserName",
                reader =>
                {
                    List<string> names = new List<string>();
                    while (reader.Read())
                    {
                        names.Add(reader.GetString(0));
                    }
                    return names;
                },
                P("applicationName", applicationName), P("orgId", orgId), P("startsWith", startsWith));
        }

        /// <summary>
        /// Renames a user of the application: 0 when renamed, 1 when there is no such user, 2 when
        /// another user of the application has the new name already.
        /// </summary>
        public int? UpdateMemberhipUserName(string applicationName, string userName, string newUserName)
        {
            return Scalar(
                @"with target as (select u.UserId, u.ApplicationId from aspnet_Users u
                                  join aspnet_Applications a on a.ApplicationId = u.ApplicationId
                                  where a.LoweredApplicationName = lower(@applicationName) and u.LoweredUserName = lower(@userName)),
                       taken as (select 1 from aspnet_Users u join target t on t.ApplicationId = u.ApplicationId
                                 where u.LoweredUserName = lower(@newUserName) and u.UserId <> t.UserId),
                       renamed as (update aspnet_Users u set UserName = @newUserName, LoweredUserName = lower(@newUserName)
                                   from target t where u.UserId = t.UserId and not exists (select 1 from taken) returning 1)
                  select case when not exists (select 1 from target) then 1 when exists (select 1 from taken) then 2 else 0 end",
                P("applicationName", applicationName), P("userName", userName), P("newUserName", newUserName)).ToNInt();
        }

        /// <summary>The roles of the application.</summary>
        public List<UserRole> ListUserRole(string appName)
        {
            return ReadList<UserRole>(
                @"select r.ApplicationId, r.RoleId, r.RoleName from aspnet_Roles r
                  join aspnet_Applications a on a.ApplicationId = r.ApplicationId
                  where a.LoweredApplicationName = lower(@appName)
                  order by r.RoleName",
                Factory.PopulateUserRoleList, P("appName", appName));
        }

        /// <summary>
        /// The roles; one can be deleted when it is not built in and no user holds it, in
        /// membership or through an authorisation.
        /// </summary>
        public List<AspRole> ListAspRole(Guid? roleId, bool? isCustom)
        {
            return ReadList<AspRole>(
                @"select r.ApplicationId, r.RoleId, r.RoleName, r.LoweredRoleName, r.Description, r.IsCustom,
                         r.CanDelete and not exists (select 1 from aspnet_UsersInRoles ur where ur.RoleId = r.RoleId)
                                     and not exists (select 1 from UserRoleAuth a where a.RoleId = r.RoleId) as CanDelete
                  from aspnet_Roles r
                  where (@roleId is null or r.RoleId = @roleId) and (@isCustom is null or r.IsCustom = @isCustom)
                  order by r.RoleName",
                Factory.FillAspRoleList, P("roleId", roleId), P("isCustom", isCustom));
        }

        /// <summary>
        /// Adds a role to the application (its row made on first use), handing the new id back
        /// in RoleId, or updates the role that RoleId names. The roles carry no audit columns.
        /// </summary>
        public void SaveAspRole(string applicationName, AspRole record, string currentUser)
        {
            NpgsqlParameter[] parameters =
            {
                P("applicationName", applicationName), P("roleId", record.RoleId), P("roleName", record.RoleName),
                P("loweredRoleName", record.LoweredRoleName), P("description", record.Description), P("isCustom", record.IsCustom)
            };
            if (record.RoleId == Guid.Empty)
            {
                record.RoleId = (Guid)Run(() => Scalar(
                    @"with app as (insert into aspnet_Applications (ApplicationName, LoweredApplicationName) values (@applicationName, lower(@applicationName))
                                   on conflict (LoweredApplicationName) do update set ApplicationName = aspnet_Applications.ApplicationName
                                   returning ApplicationId)
                      insert into aspnet_Roles (ApplicationId, RoleName, LoweredRoleName, Description, IsCustom)
                      select ApplicationId, @roleName, @loweredRoleName, @description, @isCustom from app
                      returning RoleId",
                    parameters));
            }
            else
            {
                Run(() => Execute(
                    @"update aspnet_Roles set RoleName = @roleName, LoweredRoleName = @loweredRoleName, Description = @description, IsCustom = @isCustom
                      where RoleId = @roleId",
                    parameters));
            }
        }

        /// <summary>Deletes the role with its component permissions and memberships.</summary>
        public void DeleteAspRole(AspRole record)
        {
            Execute(
                @"with permissions as (delete from RoleComponentPermission where RoleId = @roleId)
                  delete from aspnet_Roles where RoleId = @roleId",
                P("roleId", record.RoleId));
        }

        /// <summary>The components, or the one asked for.</summary>
        public List<Component> ListComponent(int? componentId)
        {
            return ReadList<Component>(
                "select * from Component where (@componentId is null or ComponentId = @componentId) order by Name",
                Factory.FillComponentList, P("componentId", componentId));
        }

        /// <summary>The component permissions of a role, or of every role, on a component or all.</summary>
        public List<RoleComponentPermission> ListRoleComponentPermission(Guid? roleId, int? componentId)
        {
            return ReadList<RoleComponentPermission>(
                @"select p.*, r.RoleName, r.IsCustom, c.Name as ComponentName
                  from RoleComponentPermission p
                  join aspnet_Roles r on r.RoleId = p.RoleId
                  left join Component c on c.ComponentId = p.ComponentId
                  where (@roleId is null or p.RoleId = @roleId) and (@componentId is null or p.ComponentId = @componentId)
                  order by c.Name, r.RoleName",
                Factory.FillRoleComponentPermissionList, P("roleId", roleId), P("componentId", componentId));
        }

        /// <summary>Deletes every authorisation of the user; returns how many there were.</summary>
        public int? DeleteUserUserRoleAuth(Guid userId)
        {
            return Scalar("with deleted as (delete from UserRoleAuth where UserId = @userId returning 1) select count(*)::int from deleted",
                P("userId", userId)).ToNInt();
        }

        /// <summary>The organisation of the site of the employee that the user is linked to.</summary>
        public int? GetOrganisationIdForEmployee(Guid userId)
        {
            return Scalar(
                @"select s.OrganisationID from Employee e join Site s on s.SiteID = e.SiteID
                  where e.UserID = @userId order by e.IsLegacy, e.EmployeeID desc limit 1",
                P("userId", userId)).ToNInt();
        }

        /// <summary>True when an organisation other than the one given has that authorisation code (case aside).</summary>
        public bool AuthorisationCodeExists(int? organisationId, string authorisationCode)
        {
            return (bool)Scalar(
                @"select exists (select 1 from Organisation where lower(AuthorisationCode) = lower(@authorisationCode)
                                 and (@organisationId is null or OrganisationID <> @organisationId))",
                P("organisationId", organisationId), P("authorisationCode", authorisationCode));
        }

        /// <summary>
        /// The users by organisation, site and role, with their last login and password change: one
        /// row for each role a user holds, through an authorisation (at its site, else the
        /// employee's) or in membership (at the employee's site). RoleRank numbers the users of a
        /// role in an organisation by name.
        /// </summary>
        public List<UserListReportItem> ListReportUserPasswords(int? organisationId, int? siteId)
        {
            return ReadList<UserListReportItem>(
                @"with held as (select a.UserId, a.RoleId, a.SiteId from UserRoleAuth a
                                union select ur.UserId, ur.RoleId, null from aspnet_UsersInRoles ur),
                       rows as (select distinct o.DisplayIndex as OrganisationDisplayIndex, o.OrganisationID, o.Name as Organisation,
                                       s.DisplayIndex as SiteDisplayIndex, s.SiteID, s.Name as Site, r.RoleName, u.UserName,
                                       m.LastLoginDate, m.LastPasswordChangedDate
                                from held h
                                join aspnet_Users u on u.UserId = h.UserId
                                join aspnet_Membership m on m.UserId = u.UserId
                                join aspnet_Roles r on r.RoleId = h.RoleId
                                left join lateral (select SiteID from Employee where UserID = u.UserId order by IsLegacy, EmployeeID desc limit 1) e on true
                                left join Site s on s.SiteID = coalesce(h.SiteId, e.SiteID)
                                left join Organisation o on o.OrganisationID = coalesce(u.OrganisationId, s.OrganisationID)
                                where (@organisationId is null or o.OrganisationID = @organisationId)
                                  and (@siteId is null or s.SiteID = @siteId))
                  select *, row_number() over (partition by OrganisationID, RoleName order by UserName, Site) as RoleRank
                  from rows
                  order by OrganisationDisplayIndex, Organisation, RoleName, RoleRank",
                Factory.PopulateUserListReportItemList, P("organisationId", organisationId), P("siteId", siteId));
        }

        #endregion

        #region Job roles

        public List<JobRole> ListJobRole()
        {
            return ReadList<JobRole>("select * from JobRole order by Title", Factory.PopulateJobRoleList);
        }

        public JobRole GetJobRole(int jobRoleId)
        {
            return Read("select * from JobRole where JobRoleId = @jobRoleId", Factory.PopulateJobRole, P("jobRoleId", jobRoleId));
        }

        public void SaveJobRole(JobRole record, string currentUser)
        {
            SaveRecord(record, currentUser);
        }

        /// <summary>The employees whose job role this is.</summary>
        public List<EmployeeJobRole> ListJobRoleEmployee(int jobRoleId)
        {
            return ReadList<EmployeeJobRole>(
                @"select e.EmployeeID, e.FirstName, e.LastName, j.Title as JobRole
                  from Employee e join JobRole j on j.JobRoleId = e.JobRoleId
                  where e.JobRoleId = @jobRoleId order by e.LastName, e.FirstName",
                Factory.PopulateEmployeeJobRoleList, P("jobRoleId", jobRoleId));
        }

        #endregion

        #region Employees

        /// <summary>
        /// The employees with their site's organisation, the department of the latest pay rate and,
        /// with @loadCentreId, the roster centre and centre of the latest roster.
        /// </summary>
        const string EmployeeQuery =
            @"select e.*, rate.DepartmentId, roster.RosterCentreId, roster.CentreId
              from Employee e
              left join Site s on s.SiteID = e.SiteID
              left join lateral (select DepartmentId from EmployeeRate where EmployeeId = e.EmployeeID
                                 order by EmployeeRateId desc limit 1) rate on true
              left join lateral (select c.RosterCentreId, c.CentreId from Roster r join Centre c on c.CentreId = r.CentreID
                                 where @loadCentreId and r.EmployeeID = e.EmployeeID
                                 order by r.DateWeekEnding desc limit 1) roster on true ";

        /// <summary>
        /// An employee works in the departments of its pay rates, and so in their roster centres
        /// and centres; each filter is a list of ids, or null for any.
        /// </summary>
        const string EmployeeInStructure =
            @"(@departmentIds is null or exists (select 1 from EmployeeRate r where r.EmployeeId = e.EmployeeID and r.DepartmentId = any(@departmentIds)))
              and (@rosterCentreIds is null or exists (select 1 from EmployeeRate r join RosterCentre rc on rc.DepartmentId = r.DepartmentId
                                                       where r.EmployeeId = e.EmployeeID and rc.RosterCentreId = any(@rosterCentreIds)))
              and (@centreIds is null or exists (select 1 from EmployeeRate r join RosterCentre rc on rc.DepartmentId = r.DepartmentId
                                                 join Centre c on c.RosterCentreId = rc.RosterCentreId
                                                 where r.EmployeeId = e.EmployeeID and c.CentreId = any(@centreIds))) ";

        /// <summary>
        /// The sites an authorisation a of user u covers: the site s it names, one of its site
        /// group, or any of the user's organisation for a whole-organisation authorisation.
        /// </summary>
        const string AuthorisationCoversSite =
            @"(a.SiteId = s.SiteID
               or a.SiteGroupId in (select SiteGroupId from SiteGroupSite where SiteId = s.SiteID)
               or (a.WholeOrg and u.OrganisationId = s.OrganisationID))";

        /// <summary>The sites where the user holds a role with a permission on the component.</summary>
        static readonly string ComponentSites = "select s.SiteID from Site s where " + UserSeesSite("s.SiteID");

        /// <summary>An id list for a filter: the one id given, or none for null.</summary>
        static NpgsqlParameter Ids(string name, int? id)
        {
            return Ids(name, id.HasValue ? new[] { id.Value } : null);
        }

        /// <summary>An id list for a filter from the comma list the callers pass ("4,7," or "4, 7"), or none for a blank list.</summary>
        static NpgsqlParameter Ids(string name, string ids)
        {
            return Ids(name, string.IsNullOrWhiteSpace(ids) ? null
                : ids.Split(',').Select(i => i.Trim()).Where(i => i.Length > 0).Select(i => int.Parse(i, CultureInfo.InvariantCulture)).ToArray());
        }

        static NpgsqlParameter Ids(string name, int[] ids)
        {
            return new NpgsqlParameter(name, NpgsqlDbType.Array | NpgsqlDbType.Integer) { Value = (object)ids ?? DBNull.Value };
        }

        public Employee GetEmployee(int employeeId)
        {
            return Read(EmployeeQuery + "where e.EmployeeID = @employeeId", Factory.PopulateEmployee,
                P("employeeId", employeeId), P("loadCentreId", true));
        }

        public List<Employee> ListEmployee(int? orgId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, bool? isLegacy, bool loadCentreId)
        {
            return ReadList<Employee>(
                EmployeeQuery +
                @"where (@orgId is null or s.OrganisationID = @orgId) and (@siteId is null or e.SiteID = @siteId)
                    and (@isLegacy is null or coalesce(e.IsLegacy, false) = @isLegacy) and " + EmployeeInStructure +
                "order by e.LastName, e.FirstName, e.EmployeeID",
                Factory.PopulateEmployeeList,
                P("orgId", orgId), P("siteId", siteId), P("isLegacy", isLegacy), P("loadCentreId", loadCentreId),
                Ids("departmentIds", departmentId), Ids("rosterCentreIds", rosterCentreId), Ids("centreIds", centreId));
        }

        /// <summary>The employees of a site, department or roster centre, named "Last, First".</summary>
        public List<EmployeeServiceEntity> ListEmployeeServiceEntity(int? siteId, int? departmentId, int? rosterCentreId)
        {
            return ReadList<EmployeeServiceEntity>(
                @"select e.EmployeeID, concat_ws(', ', e.LastName, e.FirstName) as Name from Employee e
                  where (@siteId is null or e.SiteID = @siteId) and " + EmployeeInStructure +
                "order by Name, e.EmployeeID",
                Factory.PopulateEmployeeServiceEntityList,
                P("siteId", siteId), Ids("departmentIds", departmentId), Ids("rosterCentreIds", rosterCentreId), Ids("centreIds", (int?)null));
        }

        /// <summary>
        /// The employees for a report's choice of employee, named "Last, First": of the sites the
        /// user works at when a user is given (the employee's own, those its authorisations
        /// cover), former ones with showLegacy, after a first row "All" with showAllOption.
        /// </summary>
        public List<Employee> ListEmployeeReport(Guid? userId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, bool showLegacy, bool showAllOption)
        {
            return ReadList<Employee>(
                @"select EmployeeID, SiteID, Name from (
                      select null::integer as EmployeeID, @siteId as SiteID, @all as Name, 0 as Sort where @showAllOption
                      union all
                      select e.EmployeeID, e.SiteID, concat_ws(', ', e.LastName, e.FirstName), 1 from Employee e
                      where (@siteId is null or e.SiteID = @siteId) and (@showLegacy or not coalesce(e.IsLegacy, false))
                        and (@userId is null
                             or e.SiteID in (select SiteID from Employee where UserID = @userId)
                             or exists (select 1 from UserRoleAuth a join aspnet_Users u on u.UserId = a.UserId join Site s on s.SiteID = e.SiteID
                                        where a.UserId = @userId and " + AuthorisationCoversSite + @"))
                        and " + EmployeeInStructure + @"
                  ) x order by Sort, Name, EmployeeID",
                Factory.PopulateEmployeeReportList,
                P("userId", userId), P("siteId", siteId), P("showLegacy", showLegacy), P("showAllOption", showAllOption), P("all", "All"),
                Ids("departmentIds", departmentId), Ids("rosterCentreIds", rosterCentreId), Ids("centreIds", centreId));
        }

        public List<EmployeeType> ListEmployeeType()
        {
            return ReadList<EmployeeType>("select * from EmployeeType order by DisplayIndex, Name", Factory.FillEmployeeTypeList);
        }

        /// <summary>
        /// Saves the employee, handing a new one its key; the audit user is its creator when new,
        /// else its updater.
        /// </summary>
        public void SaveEmployee(Employee employee)
        {
            SaveRecord(employee, employee.NullableRecordId == null ? employee.CreatedBy : employee.UpdatedBy);
        }

        #endregion

        #region Employee details

        /// <summary>
        /// The employee with its details: its country, contact country and birth country by
        /// name, its job role's title (else the role it names), and its last review, the latest
        /// of its performance reviews.
        /// </summary>
        const string EmployeeDetailsQuery =
            @"select e.EmployeeID, e.SiteID, e.FirstName, e.LastName, e.UserID, e.StandardHoursPerWeek, e.IsLegacy, e.Address1, e.Address2,
                     e.City, e.State, e.Postcode, e.Mobile, e.DOB, e.Sex, e.JobTitle, e.DateHired, e.DateTerminated, e.SuperannuationFund,
                     e.SuperannuationFundNumber, e.BankAccountNumber, e.BSB, e.TaxFileNumber, e.ContactFirstName, e.ContactLastName,
                     e.ContactAddress1, e.ContactAddress2, e.ContactCity, e.ContactState, e.ContactPostcode, e.ContactPhone,
                     e.ContractReceived, e.TaxDetailsReceived, e.FirstAidCert, e.RSABadge,
                     (select max(ReviewDate) from EmployeePerformanceReview where EmployeeID = e.EmployeeID) as LastReviewDate,
                     e.NextReviewDate, e.ContractExpiry, e.VisaStatus, e.EmailAddress, e.CountryId, co.Name as CountryName,
                     e.ContactCountryId, cc.Name as ContactCountryName, e.EmergencyNote, e.JobRoleId, coalesce(j.Title, e.JobRole) as JobRole,
                     e.BirthCountryId, bc.Name as BirthCountryName, e.FluentLanguageIds,
                     e.DateCreated, e.CreatedBy, e.DateUpdated, e.UpdatedBy
              from Employee e
              left join Country co on co.CountryId = e.CountryId
              left join Country cc on cc.CountryId = e.ContactCountryId
              left join Country bc on bc.CountryId = e.BirthCountryId
              left join JobRole j on j.JobRoleId = e.JobRoleId ";

        public EmployeeDetails GetEmployeeDetails(int employeeId)
        {
            return Read(EmployeeDetailsQuery + "where e.EmployeeID = @employeeId", Factory.PopulateEmployeeDetails, P("employeeId", employeeId));
        }

        /// <summary>
        /// The employees with their details and the department of their latest pay rate, at the
        /// sites where the user may use the component.
        /// </summary>
        public List<Employee> ListEmployeeAndDetails(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, bool? isLegacy)
        {
            return ReadList<Employee>(
                "select d.*, rate.DepartmentId from (" + EmployeeDetailsQuery + @") d
                  join Site s on s.SiteID = d.SiteID
                  left join lateral (select DepartmentId from EmployeeRate where EmployeeId = d.EmployeeID
                                     order by EmployeeRateId desc limit 1) rate on true
                  where d.SiteID in (" + ComponentSites + @")
                    and (@orgId is null or s.OrganisationID = @orgId) and (@siteId is null or d.SiteID = @siteId)
                    and (@isLegacy is null or coalesce(d.IsLegacy, false) = @isLegacy)
                    and " + EmployeeInStructure.Replace("e.EmployeeID", "d.EmployeeID") +
                "order by d.LastName, d.FirstName, d.EmployeeID",
                Factory.PopulateEmployeeAndDetailsList,
                P("userId", userId), P("componentId", componentId), P("orgId", orgId), P("siteId", siteId), P("isLegacy", isLegacy),
                Ids("departmentIds", departmentIds), Ids("rosterCentreIds", rosterCentreIds), Ids("centreIds", centreIds));
        }

        public EmployeePayment GetEmployeePayment(int employeeId)
        {
            return Read(
                @"select EmployeeID, SuperannuationFund, SuperannuationFundNumber, BankAccountNumber, BSB, TaxFileNumber
                  from Employee where EmployeeID = @employeeId",
                Factory.PopulateEmployeePayment, P("employeeId", employeeId));
        }

        /// <summary>The employee's bonus sign-off, and the date and amount of its latest bonus paid.</summary>
        public EmployeeBonusServiceEntity GetEmployeeBonusServiceEntity(int employeeId)
        {
            return Read(
                @"select e.EmployeeID, e.SignOffBonusDate, e.BonusAmount, e.BonusReason, paid.DatePaid as LastPaidDate, paid.BonusAmount as LastPaidAmount
                  from Employee e
                  left join lateral (select DatePaid, BonusAmount from EmployeeBonus where EmployeeID = e.EmployeeID
                                     order by DatePaid desc nulls last, EmployeeBonusID desc limit 1) paid on true
                  where e.EmployeeID = @employeeId",
                Factory.PopulateEmployeeBonusServiceEntity, P("employeeId", employeeId));
        }

        public List<EmployeeBonus> ListEmployeeBonus(int employeeId)
        {
            return ReadList<EmployeeBonus>(
                "select * from EmployeeBonus where EmployeeID = @employeeId order by DatePaid desc nulls last, EmployeeBonusID desc",
                Factory.PopulateEmployeeBonusList, P("employeeId", employeeId));
        }

        public EmployeePositionDescription GetEmployeePositionDescription(int employeeId)
        {
            return Read(
                @"select EmployeeID, PositionTitle, PositionClassification, PositionAppointmentType, PositionTerm, PositionGroup, PositionUnit,
                         PositionCreatedDate, PositionOccupant, PositionReportTo, PositionKeyObjective, PositionKeyDuties,
                         PositionEssentialQualifications, PositionEssentialAbilities, PositionEssentialExperience, PositionEssentialKnowledge,
                         PositionDesirableQualifications, PositionDesirableAbilities, PositionDesirableExperience, PositionDesirableKnowledge
                  from Employee where EmployeeID = @employeeId",
                Factory.PopulateEmployeePositionDescription, P("employeeId", employeeId));
        }

        /// <summary>Writes the position description into the employee's row.</summary>
        public void SaveEmployeePositionDescription(EmployeePositionDescription record, string currentUser)
        {
            List<NpgsqlParameter> parameters = record.SqlParameters().Select(ToNpgsql).ToList();
            parameters.Add(P("currentUser", currentUser));
            Execute(
                string.Format("update Employee set {0}DateUpdated = localtimestamp, UpdatedBy = @currentUser where EmployeeID = @EmployeeID",
                    string.Concat(parameters.Where(p => p.ParameterName != "EmployeeID" && p.ParameterName != "currentUser")
                        .Select(p => Name(p.ParameterName) + " = @" + p.ParameterName + ", "))),
                parameters.ToArray());
        }

        public List<EmployeePositionApproval> ListEmployeePositionApproval(int employeeId)
        {
            return ReadList<EmployeePositionApproval>(
                "select * from EmployeePositionApproval where EmployeeID = @employeeId order by ApprovalDate, EmployeePositionApprovalID",
                Factory.PopulateEmployeePositionApprovalList, P("employeeId", employeeId));
        }

        /// <summary>The photo of the user, one a user: a second save replaces the first.</summary>
        public void SaveUserPhoto(UserPhoto record, string currentUser)
        {
            record.UserPhotoId = Convert.ToInt32(Scalar(
                @"insert into UserPhoto (UserId, ImageFileName, ImageContent, DateCreated, CreatedBy)
                  values (@userId, @imageFileName, @imageContent, localtimestamp, @currentUser)
                  on conflict (UserId) do update set ImageFileName = excluded.ImageFileName, ImageContent = excluded.ImageContent,
                                                     DateUpdated = localtimestamp, UpdatedBy = excluded.CreatedBy
                  returning UserPhotoId",
                P("userId", record.UserId), P("imageFileName", record.ImageFileName), P("imageContent", record.ImageContent),
                P("currentUser", currentUser)));
        }

        #endregion

        #region Notes

        /// <summary>The employee's notes, newest first; a private one only for the user who wrote it.</summary>
        public List<EmployeeNote> ListEmployeeNote(int employeeId, Guid userId)
        {
            return ReadList<EmployeeNote>(
                @"select n.* from EmployeeNote n
                  where n.EmployeeID = @employeeId
                    and (not coalesce(n.IsPrivate, false)
                         or lower(n.CreatedBy) = (select LoweredUserName from aspnet_Users where UserId = @userId))
                  order by n.DateOfNote desc, n.EmployeeNoteID desc",
                Factory.PopulateEmployeeNoteList, P("employeeId", employeeId), P("userId", userId));
        }

        public EmployeeNote GetEmployeeNote(int employeeNoteId)
        {
            return Read("select * from EmployeeNote where EmployeeNoteID = @employeeNoteId", Factory.PopulateEmployeeNote,
                P("employeeNoteId", employeeNoteId));
        }

        public void SaveEmployeeNote(EmployeeNote record, string currentUser)
        {
            SaveRecord(record, currentUser);
        }

        #endregion

        #region Training and performance reviews

        public EmployeeTrainingServiceEntity GetEmployeeTrainingServiceEntity(int employeeId)
        {
            return Read("select EmployeeID, TrainingNeeds from Employee where EmployeeID = @employeeId",
                Factory.PopulateEmployeeTrainingServiceEntity, P("employeeId", employeeId));
        }

        public List<EmployeeTraining> ListEmployeeTraining(int employeeId)
        {
            return ReadList<EmployeeTraining>(
                "select * from EmployeeTraining where EmployeeID = @employeeId order by DateAttended desc, EmployeeTrainingID desc",
                Factory.PopulateEmployeeTrainingList, P("employeeId", employeeId));
        }

        /// <summary>The employee's training that can meet the training need: any that meets no other need.</summary>
        public List<EmployeeTraining> ListEmployeeTrainingUsedForPerformanceReview(int employeeId, int performanceReviewTrainingNeedId)
        {
            return ReadList<EmployeeTraining>(
                @"select t.* from EmployeeTraining t
                  where t.EmployeeID = @employeeId
                    and not exists (select 1 from PerformanceReviewTrainingNeed n
                                    where n.EmployeeTrainingID = t.EmployeeTrainingID and n.PerformanceReviewTrainingNeedID <> @needId)
                  order by t.DateAttended desc, t.EmployeeTrainingID desc",
                Factory.PopulateEmployeeTrainingList, P("employeeId", employeeId), P("needId", performanceReviewTrainingNeedId));
        }

        /// <summary>The employee's review dates and training needs, its last review the latest of its reviews.</summary>
        public EmployeePerformanceReviewServiceEntity GetEmployeePerformanceReviewServiceEntity(int employeeId)
        {
            return Read(
                @"select e.EmployeeID, (select max(ReviewDate) from EmployeePerformanceReview where EmployeeID = e.EmployeeID) as LastReviewDate,
                         e.NextReviewDate, e.TrainingNeeds, e.PerformanceReviewDate, e.PerformanceReviewOutcome, e.PerformanceReviewComments
                  from Employee e where e.EmployeeID = @employeeId",
                Factory.PopulateEmployeePerformanceReviewServiceEntity, P("employeeId", employeeId));
        }

        public List<EmployeePerformanceReview> ListEmployeePerformanceReview(int employeeId)
        {
            return ReadList<EmployeePerformanceReview>(
                "select * from EmployeePerformanceReview where EmployeeID = @employeeId order by ReviewDate desc, EmployeePerformanceReviewID desc",
                Factory.PopulateEmployeePerformanceReviewList, P("employeeId", employeeId));
        }

        public PerformanceReviewServiceEntity GetPerformanceReviewServiceEntity(int? employeePerformanceReviewId)
        {
            return Read("select * from EmployeePerformanceReview where EmployeePerformanceReviewID = @reviewId",
                Factory.PopulatePerformanceReviewServiceEntity, P("reviewId", employeePerformanceReviewId));
        }

        /// <summary>The training needs of the employee's reviews, of one review and done or not when given.</summary>
        public List<PerformanceReviewTrainingNeed> ListPerformanceReviewTrainingNeed(int employeeId, int? employeePerformanceReviewId, bool? isCompleted)
        {
            return ReadList<PerformanceReviewTrainingNeed>(
                @"select n.* from PerformanceReviewTrainingNeed n
                  join EmployeePerformanceReview r on r.EmployeePerformanceReviewID = n.EmployeePerformanceReviewID
                  where r.EmployeeID = @employeeId
                    and (@reviewId is null or n.EmployeePerformanceReviewID = @reviewId)
                    and (@isCompleted is null or coalesce(n.IsCompleted, false) = @isCompleted)
                  order by r.ReviewDate desc, n.PerformanceReviewTrainingNeedID",
                Factory.PopulatePerformanceReviewTrainingNeedList,
                P("employeeId", employeeId), P("reviewId", employeePerformanceReviewId), P("isCompleted", isCompleted));
        }

        /// <summary>Deletes the review with its training needs.</summary>
        public void DeleteEmployeePerformanceReview(int id)
        {
            Execute(
                @"with needs as (delete from PerformanceReviewTrainingNeed where EmployeePerformanceReviewID = @id)
                  delete from EmployeePerformanceReview where EmployeePerformanceReviewID = @id",
                P("id", id));
        }

        public void DeletePerformanceReviewTraining(int performanceReviewTrainingNeedId)
        {
            Execute("delete from PerformanceReviewTrainingNeed where PerformanceReviewTrainingNeedID = @id", P("id", performanceReviewTrainingNeedId));
        }

        #endregion

        #region Satisfaction

        /// <summary>The employee's latest rating in that month.</summary>
        public EmployeeSatisfaction GetEmployeeSatisfactionByMonth(int employeeId, int month, int year)
        {
            return Read(
                @"select EmployeeID, RatingDate, Rating, Complaint from EmployeeSatisfaction
                  where EmployeeID = @employeeId and extract(month from RatingDate) = @month and extract(year from RatingDate) = @year
                  order by RatingDate desc, EmployeeSatisfactionID desc limit 1",
                Factory.PopulateEmployeeSatisfaction, P("employeeId", employeeId), P("month", month), P("year", year));
        }

        /// <summary>
        /// The ratings given between the dates to the site's current employees, once for each of
        /// the centres where the employee works (of the list, when given), below a rating when
        /// given; with the share in percent of the centre's employees rated in that time.
        /// </summary>
        public List<EmployeeSatisfaction> ListEmployeeSatisfactionByCentre(int siteId, string centreIds, DateTime dateStart, DateTime dateEnd, int? belowRating)
        {
            return ReadList<EmployeeSatisfaction>(
                @"with staff as (select distinct e.EmployeeID, e.FirstName, e.LastName, c.CentreId, c.Name as CentreName, c.RosterCentreId, rc.DepartmentId
                                 from Employee e
                                 join EmployeeRate r on r.EmployeeId = e.EmployeeID
                                 join RosterCentre rc on rc.DepartmentId = r.DepartmentId
                                 join Centre c on c.RosterCentreId = rc.RosterCentreId
                                 where e.SiteID = @siteId and not coalesce(e.IsLegacy, false)
                                   and (@centreIds is null or c.CentreId = any(@centreIds))),
                       ratings as (select * from EmployeeSatisfaction
                                   where RatingDate >= @dateStart and RatingDate < @dateEnd + interval '1 day'),
                       share as (select st.CentreId,
                                        100.0 * count(*) filter (where exists (select 1 from ratings x where x.EmployeeID = st.EmployeeID)) / count(*) as HaveRatingPercent
                                 from staff st group by st.CentreId)
                  select x.EmployeeID, x.RatingDate, x.Rating, x.Complaint, @siteId as SiteId, st.DepartmentId, st.RosterCentreId, st.CentreId,
                         st.CentreName, concat_ws(' ', st.FirstName, st.LastName) as EmployeeName, sh.HaveRatingPercent
                  from ratings x
                  join staff st on st.EmployeeID = x.EmployeeID
                  join share sh on sh.CentreId = st.CentreId
                  where (@belowRating is null or x.Rating < @belowRating)
                  order by st.CentreName, st.CentreId, EmployeeName, x.RatingDate",
                Factory.PopulateEmployeeSatisfactionList,
                P("siteId", siteId), Ids("centreIds", centreIds), P("dateStart", dateStart), P("dateEnd", dateEnd), P("belowRating", belowRating));
        }

        #endregion

        #region Managers

        /// <summary>
        /// The centres each user manages as a department manager, at each site its authorisation
        /// covers: the centre it names, else those of its roster centre, else those of its
        /// department.
        /// </summary>
        const string ManagedCentres =
            @"managed as (select distinct a.UserId, s.SiteID, c.CentreId, rc.DepartmentId
                          from UserRoleAuth a
                          join aspnet_Roles ro on ro.RoleId = a.RoleId and ro.LoweredRoleName = lower(@managerRole)
                          join aspnet_Users u on u.UserId = a.UserId
                          join Site s on " + AuthorisationCoversSite + @"
                          join Centre c on c.CentreId = a.CentreId
                                        or (a.CentreId is null and c.RosterCentreId = a.RosterCentreId)
                                        or (a.CentreId is null and a.RosterCentreId is null
                                            and c.RosterCentreId in (select RosterCentreId from RosterCentre where DepartmentId = a.DepartmentId))
                          join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId) ";

        /// <summary>The role that makes a user the manager of the departments and centres its authorisations name.</summary>
        static NpgsqlParameter ManagerRole()
        {
            return P("managerRole", "Department Manager");
        }

        /// <summary>A centre with its department and the group of its centre type.</summary>
        const string CentreQuery =
            @"select c.*, rc.DepartmentId, ct.CentreTypeGroupId from Centre c
              join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
              left join CentreType ct on ct.CentreTypeID = c.CentreTypeId ";

        /// <summary>The centres that the employee's user manages, at any site.</summary>
        public List<Centre> ListCentreOfDM(int employeeId)
        {
            return ReadList<Centre>(
                "with " + ManagedCentres + CentreQuery +
                @"where c.CentreId in (select m.CentreId from managed m join Employee e on e.UserID = m.UserId where e.EmployeeID = @employeeId)
                  order by c.DisplayIndex, c.Name",
                Factory.PopulateCentreList, P("employeeId", employeeId), ManagerRole());
        }

        /// <summary>The payroll centres that the user manages at the site.</summary>
        public List<Centre> ListPayrollCentreOfDM(int siteId, Guid userId)
        {
            return ReadList<Centre>(
                "with " + ManagedCentres + CentreQuery +
                @"where c.CentreId in (select CentreId from managed where UserId = @userId and SiteID = @siteId)
                    and ct.CentreTypeGroupId = @payroll
                  order by c.DisplayIndex, c.Name",
                Factory.PopulateCentreList, P("siteId", siteId), P("userId", userId),
                P("payroll", (int)CentreTypeGroup.Values.Payroll), ManagerRole());
        }

        /// <summary>The centres of the departments where the employee has a pay rate.</summary>
        public List<Centre> ListCentreByEmployeeId(int employeeId)
        {
            return ReadList<Centre>(
                CentreQuery +
                @"where rc.DepartmentId in (select DepartmentId from EmployeeRate where EmployeeId = @employeeId)
                  order by c.DisplayIndex, c.Name",
                Factory.PopulateCentreList, P("employeeId", employeeId));
        }

        /// <summary>The sub-centres of the centres where the employee works.</summary>
        public List<SubCentre> ListEmployeeSubCentre(int employeeId, int? centreID, bool? isLegacy)
        {
            return ReadList<SubCentre>(
                @"select sc.* from SubCentre sc
                  join Centre c on c.CentreId = sc.CentreId
                  join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  where rc.DepartmentId in (select DepartmentId from EmployeeRate where EmployeeId = @employeeId)
                    and (@centreId is null or sc.CentreId = @centreId)
                    and (@isLegacy is null or coalesce(sc.IsLegacy, false) = @isLegacy)
                  order by sc.DisplayIndex, sc.Name",
                Factory.FillSubCentreList, P("employeeId", employeeId), P("centreId", centreID), P("isLegacy", isLegacy));
        }

        /// <summary>The departments where the user's employee has a pay rate.</summary>
        public List<int> ListEmployeeDepartmentId(Guid userId)
        {
            return Read(
                @"select distinct r.DepartmentId from EmployeeRate r join Employee e on e.EmployeeID = r.EmployeeId
                  where e.UserID = @userId and r.DepartmentId is not null order by 1",
                reader =>
                {
                    List<int> ids = new List<int>();
                    while (reader.Read())
                    {
                        ids.Add(reader.GetInt32(0));
                    }
                    return ids;
                },
                P("userId", userId));
        }

        /// <summary>The labels of the departments that the user manages at the site.</summary>
        public List<DepartmentLabel> ListDepartmentLabelOfDM(int siteId, Guid userId)
        {
            return ReadList<DepartmentLabel>(
                "with " + ManagedCentres +
                @"select l.* from DepartmentLabel l
                  where l.DepartmentId in (select DepartmentId from managed where UserId = @userId and SiteID = @siteId)
                  order by l.DepartmentId, l.DepartmentLabelId",
                Factory.PopulateDepartmentLabelList, P("siteId", siteId), P("userId", userId), ManagerRole());
        }

        /// <summary>
        /// The managers of the sites with their photos: the department managers (of a department
        /// or centre when given; none with loadGMOnly) and the general and assistant general
        /// managers, who are the employees whose job role (else job title) is so named. The photo
        /// itself only with loadPhoto.
        /// </summary>
        public List<DepartmentManagerInfo> ListDepartmentManagerPhoto(int? orgId, string siteIds, Guid? userId, int? departmentId, int? centreId, bool loadPhoto, bool loadGMOnly)
        {
            return ReadList<DepartmentManagerInfo>(
                "with " + ManagedCentres + @",
                       gm as (select e.UserID as UserId, e.SiteID, lower(coalesce(j.Title, e.JobTitle)) as Title from Employee e
                              left join JobRole j on j.JobRoleId = e.JobRoleId
                              where e.UserID is not null and not coalesce(e.IsLegacy, false)
                                and lower(coalesce(j.Title, e.JobTitle)) in (lower(@gm), lower(@agm))),
                       managers as (select UserId, SiteID from managed
                                    where not @loadGMOnly and (@departmentId is null or DepartmentId = @departmentId)
                                      and (@centreId is null or CentreId = @centreId)
                                    union select UserId, SiteID from gm)
                  select m.UserId, p.ImageFileName, case when @loadPhoto then p.ImageContent end as ImageContent, p.UserPhotoId,
                         e.EmployeeID as EmployeeId, m.SiteID as SiteId, e.FirstName, e.LastName, coalesce(j.Title, e.JobTitle) as JobTitle,
                         s.Name as SiteName, p.UserPhotoId is not null as HasPhoto,
                         exists (select 1 from gm where gm.UserId = m.UserId and gm.SiteID = m.SiteID and gm.Title = lower(@gm)) as IsGeneralManager,
                         exists (select 1 from gm where gm.UserId = m.UserId and gm.SiteID = m.SiteID and gm.Title = lower(@agm)) as IsAssistantGeneralManager
                  from managers m
                  join Site s on s.SiteID = m.SiteID
                  left join UserPhoto p on p.UserId = m.UserId
                  left join lateral (select * from Employee where UserID = m.UserId order by IsLegacy, EmployeeID desc limit 1) e on true
                  left join JobRole j on j.JobRoleId = e.JobRoleId
                  where (@orgId is null or s.OrganisationID = @orgId) and (@siteIds is null or m.SiteID = any(@siteIds))
                    and (@userId is null or m.UserId = @userId)
                  order by s.DisplayIndex, s.Name, IsGeneralManager desc, IsAssistantGeneralManager desc, e.LastName, e.FirstName",
                Factory.PopulateDepartmentManagerPhotoList,
                P("orgId", orgId), Ids("siteIds", siteIds), P("userId", userId), P("departmentId", departmentId), P("centreId", centreId),
                P("loadPhoto", loadPhoto), P("loadGMOnly", loadGMOnly), P("gm", "General Manager"), P("agm", "Assistant General Manager"), ManagerRole());
        }

        /// <summary>
        /// The managers at the site, of the departments where the employee has a pay rate when
        /// one is given: one a manager and department, with its employee's name, mobile and
        /// e-mail (else its login's).
        /// </summary>
        const string ManagerRecipients =
            @"select distinct e.EmployeeID, e.FirstName, e.LastName, e.Mobile, coalesce(e.EmailAddress, ms.Email) as EmailAddress,
                     m.DepartmentId as DepartmentID, m.UserId
              from managed m
              join aspnet_Membership ms on ms.UserId = m.UserId
              left join lateral (select * from Employee where UserID = m.UserId order by IsLegacy, EmployeeID desc limit 1) e on true
              where m.SiteID = @siteId
                and (@employeeId is null or m.DepartmentId in (select DepartmentId from EmployeeRate where EmployeeId = @employeeId))
              order by e.LastName, e.FirstName, m.DepartmentId";

        public List<Recipient> ListEmployeeCentreManager(int siteId, int employeeId)
        {
            return ReadList<Recipient>("with " + ManagedCentres + ManagerRecipients, Factory.PopulateRecipientList,
                P("siteId", siteId), P("employeeId", (int?)employeeId), ManagerRole());
        }

        public List<Recipient> ListSiteCentreManager(int siteId)
        {
            return ReadList<Recipient>("with " + ManagedCentres + ManagerRecipients, Factory.PopulateRecipientList,
                P("siteId", siteId), P("employeeId", (int?)null), ManagerRole());
        }

        #endregion

        #region HR reports

        /// <summary>
        /// The periods of an HR report and the employees it counts in each. The periods split the
        /// dates by day, week, month, quarter or year (any other grouping is one period), cut to
        /// the dates. The employees are those at the sites where the user may use the component,
        /// counted in the department of their latest pay rate and filtered by it, its roster
        /// centres or centres, and employed in the period (hired by its end, not left before it).
        /// </summary>
        static readonly string HRStaff =
            @"with periods as (select greatest(p, @dateStart) as PeriodStart, least(p + @step::interval - interval '1 day', @dateEnd) as PeriodEnd
                               from generate_series(date_trunc(@unit, @dateStart), @dateEnd, @step::interval) p),
                   staff as (select e.EmployeeID, e.SiteID, rate.DepartmentId, e.DateHired, e.DateTerminated
                             from Employee e
                             join Site s on s.SiteID = e.SiteID
                             join lateral (select DepartmentId from EmployeeRate where EmployeeId = e.EmployeeID
                                           order by EmployeeRateId desc limit 1) rate on true
                             where e.SiteID in (" + ComponentSites + @")
                               and (@orgId is null or s.OrganisationID = @orgId) and (@siteId is null or e.SiteID = @siteId)
                               and (@isLegacy is null or coalesce(e.IsLegacy, false) = @isLegacy)
                               and (@departmentIds is null or rate.DepartmentId = any(@departmentIds))
                               and (@rosterCentreIds is null or exists (select 1 from RosterCentre rc where rc.DepartmentId = rate.DepartmentId
                                                                        and rc.RosterCentreId = any(@rosterCentreIds)))
                               and (@centreIds is null or exists (select 1 from RosterCentre rc join Centre c on c.RosterCentreId = rc.RosterCentreId
                                                                  where rc.DepartmentId = rate.DepartmentId and c.CentreId = any(@centreIds)))),
                   employed as (select st.*, p.PeriodStart, p.PeriodEnd, p.PeriodEnd + interval '1 day' as PeriodAfter
                                from staff st cross join periods p
                                where (st.DateHired is null or st.DateHired < p.PeriodEnd + interval '1 day')
                                  and (st.DateTerminated is null or st.DateTerminated >= p.PeriodStart)) ";

        const string HRGroup = " group by x.SiteID, x.DepartmentId, x.PeriodStart, x.PeriodEnd order by x.SiteID, x.DepartmentId, x.PeriodStart";

        static NpgsqlParameter[] HRParameters(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds,
            string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            string unit = "day", step;
            switch ((PeriodType)dateGroupType)
            {
                case PeriodType.Daily: step = "1 day"; break;
                case PeriodType.Weekly: unit = "week"; step = "1 week"; break;
                case PeriodType.Monthly: unit = "month"; step = "1 month"; break;
                case PeriodType.Quarterly: unit = "quarter"; step = "3 months"; break;
                case PeriodType.Annually: unit = "year"; step = "1 year"; break;
                default: step = ((dateEnd.Date - dateStart.Date).Days + 1) + " days"; break;
            }
            return new[]
            {
                P("userId", userId), P("componentId", componentId), P("orgId", orgId), P("siteId", siteId), P("isLegacy", isLegacy),
                Ids("departmentIds", departmentIds), Ids("rosterCentreIds", rosterCentreIds), Ids("centreIds", centreIds),
                P("dateStart", dateStart.Date), P("dateEnd", dateEnd.Date), P("unit", unit), P("step", step)
            };
        }

        /// <summary>
        /// For each site, department and period: the employees, the bonuses paid and to how many,
        /// the cost of training attended, by how many and on how many days, the base wage (hours
        /// times rate) and loadings of their time card shifts, and the staff cost, all four summed.
        /// </summary>
        public List<HRReportItem> ListHRReportBonusAndTraning(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            return ReadList<HRReportItem>(
                HRStaff +
                @"select x.SiteID as SiteId, x.DepartmentId, x.PeriodStart, x.PeriodEnd, count(*) as NbrEmployee,
                         coalesce(sum(b.Amount), 0) as BonusAmount, count(b.Amount) as NbrStaffBonus,
                         coalesce(sum(t.Cost), 0) as TrainingCost, count(t.Cost) as NbrStaffTraining, coalesce(sum(t.Days), 0) as NbrTrainingDays,
                         coalesce(sum(w.BaseWage), 0) as ShiftBaseWage, coalesce(sum(w.Loading), 0) as TotalLoading,
                         coalesce(sum(b.Amount), 0) + coalesce(sum(t.Cost), 0) + coalesce(sum(w.BaseWage), 0) + coalesce(sum(w.Loading), 0) as TotalStaffCost
                  from employed x
                  left join lateral (select sum(BonusAmount) as Amount from EmployeeBonus
                                     where EmployeeID = x.EmployeeID and DatePaid >= x.PeriodStart and DatePaid < x.PeriodAfter
                                     having count(*) > 0) b on true
                  left join lateral (select coalesce(sum(Cost), 0) as Cost, count(distinct DateAttended::date) as Days from EmployeeTraining
                                     where EmployeeID = x.EmployeeID and DateAttended >= x.PeriodStart and DateAttended < x.PeriodAfter
                                     having count(*) > 0) t on true
                  left join lateral (select sum((extract(epoch from sh.DateShiftEnded - sh.DateShiftStarted) / 3600 * sh.HourlyRate::numeric)) as BaseWage,
                                            sum(coalesce(sh.Loading, 0) + coalesce(sh.OvertimeLoading, 0))::numeric as Loading
                                     from TimeCard tc join TimeCardShift sh on sh.TimeCardID = tc.TimeCardID
                                     where tc.EmployeeID = x.EmployeeID and sh.DateShiftStarted >= x.PeriodStart and sh.DateShiftStarted < x.PeriodAfter
                                     having count(*) > 0) w on true" + HRGroup,
                Factory.PopulateHRReportItemBonusTrainingList,
                HRParameters(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart, dateEnd, dateGroupType, isLegacy));
        }

        /// <summary>
        /// For each site, department and period: the employees, and how many of them had roster
        /// shifts of normal work, of holiday (a status naming holiday or leave) and of sickness (a
        /// status naming sick). A shift of normal work has no status, or a valid one of neither kind.
        /// </summary>
        public List<HRReportItem> ListHRReportStaffAbsentee(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType, bool? isLegacy)
        {
            return ReadList<HRReportItem>(
                HRStaff +
                @"select x.SiteID as SiteId, x.DepartmentId, x.PeriodStart, x.PeriodEnd, count(*) as NbrEmployee,
                         count(*) filter (where a.Normal) as NbrNormalWorking, count(*) filter (where a.Holiday) as NbrStaffHoliday,
                         count(*) filter (where a.Sick) as NbrStaffSick
                  from employed x
                  left join lateral (select bool_or(k.Kind = 'normal') as Normal, bool_or(k.Kind = 'holiday') as Holiday, bool_or(k.Kind = 'sick') as Sick
                                     from Roster r join RosterShift rs on rs.RosterID = r.RosterID
                                     left join RosterShiftStatus ss on ss.RosterShiftStatusID = rs.RosterShiftStatusID
                                     cross join lateral (select case when lower(ss.Name) like '%sick%' then 'sick'
                                                                     when lower(ss.Name) like '%holiday%' or lower(ss.Name) like '%leave%' then 'holiday'
                                                                     when ss.RosterShiftStatusID is null or coalesce(ss.IsValidRosterShift, false) then 'normal'
                                                                end as Kind) k
                                     where r.EmployeeID = x.EmployeeID and rs.DateShiftStarts >= x.PeriodStart and rs.DateShiftStarts < x.PeriodAfter) a on true" + HRGroup,
                Factory.PopulateHRReportItemStaffAbsenteeList,
                HRParameters(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart, dateEnd, dateGroupType, isLegacy));
        }

        /// <summary>
        /// For each site, department and period: the employees, and the share in percent of them
        /// who left in the period.
        /// </summary>
        public List<HRReportItem> ListHRReportTurnoverRate(Guid userId, int componentId, int? orgId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            return ReadList<HRReportItem>(
                HRStaff +
                @"select x.SiteID as SiteId, x.DepartmentId, x.PeriodStart, x.PeriodEnd, count(*) as NbrEmployee,
                         round(100.0 * count(*) filter (where x.DateTerminated < x.PeriodAfter) / count(*), 2) as TurnoverRate
                  from employed x" + HRGroup,
                Factory.PopulateHRReportItemTurnoverRateList,
                HRParameters(userId, componentId, orgId, siteId, departmentIds, rosterCentreIds, centreIds, dateStart, dateEnd, dateGroupType, null));
        }

        #endregion
    }
}
