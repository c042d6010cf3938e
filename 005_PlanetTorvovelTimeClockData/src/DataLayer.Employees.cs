using System;
using System.Collections.Generic;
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
    }
}
