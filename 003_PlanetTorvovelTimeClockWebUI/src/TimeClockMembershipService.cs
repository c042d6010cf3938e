/*
 * Exposes a WCF service that serves the time-clock web client its membership, licence, login and
 * security data. Most operations hand straight off to static business classes such as General,
 * SecurityMethods, EmployeeMethods and SiteMethods. The heavier ones combine the ASP.NET
 * Membership API with those classes: SaveAspUser creates or updates a login, links it to an
 * employee, can reset and mail the password, then reloads the user so the caller gets stored
 * state. GetGlobalVariable builds the client's start-up bundle from GetAppSettings and
 * GetUserLogin, then checks licences against site counts and the request host to pick the modules
 * the user may use. Several methods read HttpContext.Current for the acting user name, so they
 * need a live ASP.NET request.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
using System.Net.Mail;
using System.ServiceModel.Activation;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Web.UI.code;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    /// <summary>
    /// The contract namespace is empty and ASP.NET compatibility is allowed; methods that read
    /// HttpContext.Current (UpdatedBy stamps, MapPath, request host) depend on that mode being
    /// active in the hosting configuration.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode =
        AspNetCompatibilityRequirementsMode.Allowed), ServiceContract(Namespace = "")]
    public class TimeClockMembershipService
    {

        [OperationContract]
        public List<TimeType> ListTimeType()
        {
            return General.ListTimeType();
        }

        [OperationContract]
        public List<Weekday> ListWeekday()
        {
            return General.ListWeekday();
        }

        #region License

        [OperationContract]
        public List<License> ListLicense(Guid? licenseKey)
        {
            return General.ListLicense(licenseKey);
        }

        [OperationContract]
        public void SaveLicense(List<License> saveList)
        {
            General.SaveLicense(saveList);
        }

        #endregion

        #region AspUser
        /// <summary>
        /// Reuses ListAspUser filtered by user id with centre ids loaded, and returns the first
        /// match or null when none comes back.
        /// </summary>
        [OperationContract]
        public AspUser GetAspUser(Guid userId)
        {
            AspUser result = null;

            List<AspUser> results = ListAspUser(null, userId, null, true);
            if (results != null && results.Count > 0)
                result = results[0];

            return result;
        }

        [OperationContract]
        public List<AspUser> ListAspUser(int? orgId, Guid? userId, bool? isLegacy, bool loadCentreId)
        {
            return SecurityMethods.ListAspUser(orgId, userId, isLegacy, loadCentreId);
        }
        [OperationContract]
        public List<AspUser> ListOrgAdminAspUser(int orgId, Guid roleId)
        {
            return OrganisationMethods.ListOrgAdminAspUser(orgId, roleId);
        }

        /// <summary>
        /// Copies each MembershipUser property onto an AspUser, turning ProviderUserKey into the
        /// Guid UserId; a null membership gives null.
        /// </summary>
        private AspUser ConvertUser(MembershipUser membership)
        {
            AspUser result = new AspUser();
            if (membership == null) return null;

            result.UserId = membership.ProviderUserKey.ToGuid();
            result.UserName = membership.UserName;
            result.IsApproved = membership.IsApproved;
            result.IsLockedOut = membership.IsLockedOut;
            result.IsOnline = membership.IsOnline;
            result.Comment = membership.Comment;
            result.CreationDate = membership.CreationDate;
            result.Email = membership.Email;
            result.LastActivityDate = membership.LastActivityDate;
            result.LastLockoutDate = membership.LastLockoutDate;
            result.LastLoginDate = membership.LastLoginDate;
            result.LastPasswordChangedDate = membership.LastPasswordChangedDate;
            result.PasswordQuestion = membership.PasswordQuestion;
            result.ProviderName = membership.ProviderName;
            result.ProviderUserKey = membership.ProviderUserKey;
            return result;
        }

        /// <summary>
        /// Returns the Membership.DeleteUser result, so false means the login still exists and the
        /// employee link has been restored.
        /// </summary>
        [OperationContract]
        public bool DeleteAspUser(AspUser aspUser, long? employeeId)
        {
            // The employee is unlinked (UserId set to Guid.Empty) before the delete so it no
            // longer points at the login being removed; with no employeeId this step does nothing.
            UpdateEmployee(Guid.Empty, employeeId);
            bool result = Membership.DeleteUser(aspUser.UserName);
            if (result == false)
            {
                // Deletion failed, so the employee is pointed back at the original user id to undo
                // the unlink above.
                UpdateEmployee(aspUser.UserId, employeeId);
            }
            else
            {
                ClearUsernameSearchCache();
            }

            return result;
        }
        private void ClearUsernameSearchCache()
        {
        }
        /// <summary>
        /// Loads the employee by id (cast to int for the lookup), sets its UserId and stamps
        /// UpdatedBy with the current request's user name before saving; a null employeeId skips
        /// all of this.
        /// </summary>
        private void UpdateEmployee(Guid userId, long? employeeId)
        {
            if (employeeId.HasValue)
            {
                Employee employee = EmployeeMethods.GetEmployee((int)employeeId.Value);
                employee.UserId = userId;
                employee.UpdatedBy = HttpContext.Current.User.Identity.Name;

                EmployeeMethods.SaveRecord(employee);
            }
        }

        /// <summary>
        /// Unlocks the login, then reloads it through SecurityMethods so the returned object
        /// carries the cleared lockout state; if the reload finds nothing, the passed object comes
        /// back unchanged, and null input returns null.
        /// </summary>
        [OperationContract]
        public AspUser UnlockAspUser(AspUser oldUser)
        {
            if (oldUser != null)
            {
                MembershipUser membership = Membership.GetUser(oldUser.UserId);
                membership.UnlockUser();

                List<AspUser> results = SecurityMethods.ListAspUser(null, oldUser.UserId, null, true);
                if (results != null && results.Count > 0)
                    oldUser = results[0];
            }

            return oldUser;
        }

        /// <summary>
        /// An empty UserId means create, anything else means update; the result is the reloaded
        /// user or the input with ErrorMessage set, so failures come back as data and are not
        /// thrown.
        /// </summary>
        [OperationContract]
        public AspUser SaveAspUser(AspUser saveUser)
        {
            if (saveUser != null)
            {
                // This named provider is only used below to look up the user for a password reset;
                // creation and updates go through the default Membership provider.
                MembershipProvider provider = Membership.Providers["SimpleProvider"];

                if (saveUser.UserId == Guid.Empty)
                {
                    MembershipCreateStatus status;
                    // CreateUser reports failure through status, not by throwing, which is why
                    // every follow-up step sits inside the Success branch.
                    MembershipUser result = Membership.CreateUser(saveUser.UserName, saveUser.Password, saveUser.Email,
                                                                  saveUser.PasswordQuestion, saveUser.PasswordAnswer,
                                                                  saveUser.IsApproved, out status);

                    if (status == MembershipCreateStatus.Success)
                    {
                        // The new login's id is needed for every link that follows: organisation,
                        // employee and photo.
                        Guid userId = result.ProviderUserKey.ToGuid();

                        SecurityMethods.UpdateAspUserOrganisationId(userId, saveUser.OrganisationId);

                        if (saveUser.EmployeeId.HasValue)
                        {
                            // Links the chosen employee to the new login and stamps the acting
                            // user as UpdatedBy.
                            Employee employee = EmployeeMethods.GetEmployee(saveUser.EmployeeId.Value);
                            employee.UserId = userId;
                            employee.UpdatedBy = HttpContext.Current.User.Identity.Name;
                            EmployeeMethods.SaveRecord(employee);

                            // The employee id is what gets passed to GetEmployeeDetails here,
                            // under the local name siteId.
                            int siteId = saveUser.EmployeeId.Value;
                            EmployeeDetails employeeDetails = EmployeeMethods.GetEmployeeDetails(siteId);

                            // The details record takes the login's e-mail only when it differs
                            // from the employee's current address, and is saved under the same
                            // UpdatedBy name.
                            if (saveUser.Email != employee.EmailAddress)
                            {
                                employeeDetails.EmailAddress = saveUser.Email;
                                EmployeeMethods.SaveRecord(employeeDetails, employee.UpdatedBy);
                            }
                        }

                        // The photo is given the new user id before saving, since the caller could
                        // not know it yet.
                        if (saveUser.UserPhoto != null)
                        {
                            saveUser.UserPhoto.UserId = userId;
                            EmployeeMethods.SaveUserPhoto(saveUser.UserPhoto, HttpContext.Current.User.Identity.Name);
                        }

                        

                        // Reloading replaces the caller's object with the stored version, so
                        // fields such as Password are not echoed back; the photo is fetched
                        // separately because the list call does not fill it.
                        List<AspUser> results = SecurityMethods.ListAspUser(null, userId, null, true);
                        if (results != null && results.Count > 0)
                        {
                            saveUser = results[0];
                            saveUser.UserPhoto = EmployeeMethods.GetUserPhoto(null, saveUser.UserId, null);
                        }

                        ClearUsernameSearchCache();
                    }
                    else
                    {
                        // The various standard MembershipCreateStatus string are only hard-coded in English,
                        // so we'll use our own strings to be able to localize the content

                        switch (status)
                        {
                            case MembershipCreateStatus.DuplicateEmail:
                                saveUser.ErrorMessage =
                                    "The e-mail address already exists in the database for the application.";
                                break;
                            case MembershipCreateStatus.DuplicateProviderUserKey:
                                saveUser.ErrorMessage =
                                    "The provider user key already exists in the database for the application.";
                                break;
                            case MembershipCreateStatus.DuplicateUserName:
                                saveUser.ErrorMessage =
                                    "The user name already exists in the database for the application.";
                                break;
                            case MembershipCreateStatus.InvalidAnswer:
                                saveUser.ErrorMessage = "The password answer is not formatted correctly.";
                                break;
                            case MembershipCreateStatus.InvalidEmail:
                                saveUser.ErrorMessage = "The e-mail address is not formatted correctly.";
                                break;
                            case MembershipCreateStatus.InvalidProviderUserKey:
                                saveUser.ErrorMessage = "The provider user key is of an invalid type or format.";
                                break;
                            case MembershipCreateStatus.InvalidQuestion:
                                saveUser.ErrorMessage = "The password question is not formatted correctly.";
                                break;
                            case MembershipCreateStatus.InvalidUserName:
                                saveUser.ErrorMessage = "The user name was not found in the database.";
                                break;
                            case MembershipCreateStatus.InvalidPassword:
                                saveUser.ErrorMessage = "The password is not formatted correctly.";
                                break;
                            // Any status without its own message, such as a provider error, falls
                            // back to this generic text.
                            default:
                                saveUser.ErrorMessage = "Fail to create new user";
                                break;
                        }
                    }
                }
                else
                {
                    // Update path: the stored MembershipUser is the base and the incoming values
                    // are applied onto it.
                    MembershipUser membership = Membership.GetUser(saveUser.UserId);

                    int? returnCode = null;
                    if (membership.UserName != saveUser.UserName)
                    {
                        // A user name change goes through General.UpdateMembershipUserName; a
                        // return of 0 counts as success and any other value blocks the remaining
                        // membership and employee updates.
                        returnCode = General.UpdateMembershipUserName(Membership.ApplicationName, membership.UserName, saveUser.UserName);
                        // Re-fetched so the object used below carries the renamed user name before
                        // UpdateUser is called.
                        membership = Membership.GetUser(saveUser.UserId);

                    }

                    string newPassword = String.Empty;
                    bool SavedQAError = false;
                    // Runs when no rename was needed (null) or the rename returned 0.
                    if (returnCode == null || returnCode == 0)
                    {

                        membership.Email = saveUser.Email;
                        membership.IsApproved = saveUser.IsApproved;
                        Membership.UpdateUser(membership);

                        // The question and answer change only when both are supplied; it needs the
                        // user's current password in InputPassword, and a false result is reported
                        // back as IsSavedQAError instead of failing the save.
                        if (!string.IsNullOrEmpty(saveUser.PasswordQuestion) &&
                            !string.IsNullOrEmpty(saveUser.PasswordAnswer))
                        {
                            SavedQAError = !membership.ChangePasswordQuestionAndAnswer(
                                                saveUser.InputPassword, saveUser.PasswordQuestion, saveUser.PasswordAnswer);
                        }

                        // IsResetPassword is tested again inside; the inner test always passes
                        // once this one has.
                        if (saveUser.IsResetPassword)
                        {
                            if (provider != null)
                            {
                                MembershipUser user = provider.GetUser(saveUser.UserId, false);
                                if (user != null)
                                {
                                    if (saveUser.IsResetPassword)
                                    {
                                        // ResetPassword returns a generated password; when the
                                        // caller also supplied Password, that generated one is
                                        // used as the old password to switch to the supplied one,
                                        // and only if the switch succeeds does the supplied value
                                        // become the result.
                                        newPassword = user.ResetPassword();
                                        if (!String.IsNullOrEmpty(saveUser.Password))
                                        {
                                            string password = saveUser.Password;
                                            if (user.ChangePassword(newPassword, password))
                                                newPassword = password;
                                        }

                                        // Whatever password ended up active is written back and
                                        // mailed; with no e-mail on the user, no mail is sent.
                                        saveUser.Password = newPassword;
                                        if (!string.IsNullOrEmpty(saveUser.Email))
                                        {
                                            SendResetPasswordMail(saveUser.Email, newPassword, saveUser.UserName);
                                        }


                                    }
                                }
                            }
                        }
                        // Links the employee only when it is not already pointing at this user,
                        // avoiding a needless save, while the e-mail sync below still runs.
                        if (saveUser.EmployeeId.HasValue) {
                                Employee employee = EmployeeMethods.GetEmployee(saveUser.EmployeeId.Value);
                            if (employee.UserId != saveUser.UserId)
                            {
                                employee.UserId = saveUser.UserId;
                                employee.UpdatedBy = HttpContext.Current.User.Identity.Name;
                                EmployeeMethods.SaveRecord(employee);
                            }

                            int siteId = saveUser.EmployeeId.Value;
                            EmployeeDetails employeeDetails = EmployeeMethods.GetEmployeeDetails(siteId);

                            // Same e-mail sync as on create: the employee details take the login's
                            // e-mail when it differs from the employee's address.
                            if (saveUser.Email != employee.EmailAddress)
                            {
                                employeeDetails.EmailAddress = saveUser.Email;
                                EmployeeMethods.SaveRecord(employeeDetails, employee.UpdatedBy);
                            }
                        }

                            // A previously linked employee (OldEmployeeId above zero) is unlinked
                            // by nulling its UserId; a null OldEmployeeId fails the first
                            // comparison and skips this.
                            if (saveUser.OldEmployeeId > 0 && saveUser.OldEmployeeId != null)
                            {
                                Employee oldEmployee = EmployeeMethods.GetEmployee(saveUser.OldEmployeeId.Value);
                                oldEmployee.UserId = null;
                                oldEmployee.UpdatedBy = HttpContext.Current.User.Identity.Name;
                                EmployeeMethods.SaveRecord(oldEmployee);
                            }

                            ClearUsernameSearchCache();
                        
                    }

                    // Photos are saved only when flagged as changed, and this runs even when the
                    // rename failed.
                    if (saveUser.UserPhoto != null && saveUser.UserPhoto.IsChanged)
                    {
                        EmployeeMethods.SaveUserPhoto(saveUser.UserPhoto, HttpContext.Current.User.Identity.Name);
                    }

                    // After the reload, the generated password and the question/answer error flag
                    // are copied onto the fresh object so the caller still sees them.
                    List<AspUser> results = SecurityMethods.ListAspUser(null, saveUser.UserId, null, true);
                    if (results != null && results.Count > 0)
                    {
                        saveUser = results[0];
                        saveUser.NewGenPassword = newPassword;
                        saveUser.IsSavedQAError = SavedQAError;
                        saveUser.UserPhoto = EmployeeMethods.GetUserPhoto(null, saveUser.UserId, null);
                    }

                    // Set after the reload so the message lands on the object actually returned.
                    if (returnCode != null && returnCode != 0)
                        saveUser.ErrorMessage = "Fail to update user name";
                }
            }

            return saveUser;
        }

        /// <summary>
        /// Builds the reset mail from a text template, fills in its placeholders and sends it with
        /// the current organisation's mail settings; an empty template or missing settings sends
        /// nothing.
        /// </summary>
        private void SendResetPasswordMail(string toAddress, string newPassword, string username)
        {
            MailMessage msg = new MailMessage();
            msg.To.Add(new MailAddress(toAddress));
            msg.Subject = "Your password has been reset...";
            msg.IsBodyHtml = false;

            string contents = string.Empty;
            // MapPath resolves the template from the site root of the current request.
            using (FileStream SourceStream = System.IO.File.OpenRead(HttpContext.Current.Server.MapPath("/EmailTemplates/PasswordRecovery.txt")))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // The buffer is sized to the whole file, so one Read normally fills it and the
                // next returns 0 to end the loop.
                byte[] readBytes = new byte[SourceStream.Length];
                System.Text.UTF8Encoding temp = new System.Text.UTF8Encoding(true);
                while (SourceStream.Read(readBytes, 0, readBytes.Length) > 0)
                {
                    sb.Append(temp.GetString(readBytes));
                }
                contents = sb.ToString();
            }
            // An empty template means no body can be built, so no mail is sent.
            if (!String.IsNullOrEmpty(contents))
            {
                // The template marks its fields with the <%Password%> and <%UserName%> tokens,
                // which are replaced by plain string substitution.
                contents = contents.Replace("<%Password%>", newPassword);
                contents = contents.Replace("<%UserName%>", username);

                msg.Body = contents;

                // Mail settings come from the organisation id held in OrganisationSettings, not
                // from the user being reset.
                OrganisationSettings orgSetting = new OrganisationSettings();
                MailSettings mailSettings =
                    MailMethods.GetMailSettings(Convert.ToInt32(orgSetting.OrganisationId), null);

                if (mailSettings != null)
                {
                    SmtpClient client = new SmtpClient(mailSettings.MailServer, mailSettings.MailPort);
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    client.EnableSsl = mailSettings.MailSSLRequired;
                    // Credentials are attached only when both username and password are non-empty;
                    // otherwise the client sends with its default settings.
                    if (mailSettings.MailUsername != String.Empty && mailSettings.MailPassword != String.Empty)
                    {
                        client.UseDefaultCredentials = false;
                        client.Credentials = new System.Net.NetworkCredential(mailSettings.MailUsername,
                                                                              mailSettings.MailPassword);

                    }
                    client.Send(msg);
                }

            }


        }
        #endregion
        #region Login
        /// <summary>
        /// Builds the session profile of the logged-in user; with no authenticated user it returns
        /// an empty UserLogin, not null.
        /// </summary>
        [OperationContract]
        public UserLogin GetUserLogin()
        {
            MembershipUser user = Membership.GetUser();
            UserLogin loginUser = new UserLogin();

            if (user != null)
            {
                loginUser.UserName = user.UserName;
                loginUser.UserUserId = user.ProviderUserKey.ToGuid();
                loginUser.UserSiteId = SiteMethods.GetSiteIdForEmployee(loginUser.UserUserId);
                loginUser.UserLicenseKeys = General.ListLicenseKeyByUserId(loginUser.UserUserId);

                // The organisation id comes from OrganisationSettings, not from the user's own
                // record.
                OrganisationSettings orgSetting = new OrganisationSettings();
                loginUser.UserOrganisationId = Convert.ToInt32(orgSetting.OrganisationId);
                // The offset is 0 when the user has no site, so time maths on the client still has
                // a number to use.
                loginUser.SiteOffsetHours = loginUser.UserSiteId.HasValue ? TimeClockSettings.GetSiteServerTimeOffset(loginUser.UserSiteId.Value) : 0;
                loginUser.UserOrganisation = OrganisationMethods.GetOrganisation(loginUser.UserOrganisationId);
                loginUser.UserSite = loginUser.UserSiteId.HasValue ? SiteMethods.GetSite(loginUser.UserSiteId.Value) : null;
                // Time types and the week-start day name are filled only when the organisation is
                // found; a missing weekday leaves the name unset.
                if (loginUser.UserOrganisation != null)
                {
                    loginUser.UserSaleTimeType = General.GetTimeType(loginUser.UserOrganisation.SalesTimeTypeId);
                    loginUser.UserTimeType = General.GetTimeType(loginUser.UserOrganisation.TimeTypeId);

                    Weekday dayOfWeek = General.GetWeekday(loginUser.UserOrganisation.WeekStartDayId);
                    if (dayOfWeek != null)
                        loginUser.UserOrganisationWeekday = dayOfWeek.Name;
                }
                //Get Aspnet User and Profile
                loginUser.AspUser = GetAspUser(loginUser.UserUserId);
                loginUser.UserEmployeeId = EmployeeMethods.GetEmployeeId(loginUser.UserUserId);
                loginUser.RoleComponentPermissions = SecurityMethods.ListRoleComponentPermissionByUser(loginUser.UserUserId);

                // A user with no organisation id gets role auths with a null organisation filter;
                // otherwise the configured organisation id narrows them.
                if (loginUser.AspUser.OrganisationId == null)
                {
                    loginUser.UserRoleAuths = SecurityMethods.ListUserRoleAuth(null, loginUser.UserUserId, null);
                }
                else
                {
                    loginUser.UserRoleAuths = SecurityMethods.ListUserRoleAuth(loginUser.UserOrganisationId, loginUser.UserUserId, null);
                }

                // When the employee has no site, the first role auth that carries a SiteId
                // supplies one; for example, auths with SiteIds null, 7 and 9 pick site 7.
                if (loginUser.UserSite == null && loginUser.UserRoleAuths != null && loginUser.UserRoleAuths.Count > 0 &&
                    loginUser.UserRoleAuths.Count(i => i.SiteId != null) > 0)
                {
                    loginUser.UserSiteId =
                        loginUser.UserRoleAuths.FirstOrDefault(i => i.SiteId != null).SiteId;

                    loginUser.UserSite = SiteMethods.GetSite(loginUser.UserSiteId.Value);
                }
            }

            return loginUser;
        }

        /// <summary>
        /// True when the list exists and at least one auth has the given role id; a null list gives
        /// false.
        /// </summary>
        private bool HasRole(List<UserRoleAuth> userRoleAuths, Guid roleId)
        {
            return userRoleAuths != null && userRoleAuths.Count(i => i.RoleId.Equals(roleId)) > 0;
        }
        #endregion

        [OperationContract]
        public AppSettings GetAppSettings()
        {
            // Settings are read fresh on every call; the culture name reflects the culture of the
            // thread serving this request.
            return new AppSettings
            {
                ReportLocalization = TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.ReportLocalization),
                ReportServerUrl = TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.ReportServerUrl),
                CultureInfoName = CultureInfo.CurrentCulture.Name,
                LayoutLevel = TimeClockSettings.GetValue<Int32>(TimeClockSettings.Setting.LayoutLevel),
                PickupYieldLevelDefault = TimeClockSettings.GetValue<Boolean>(TimeClockSettings.Setting.PickupYieldLevelDefault),

                PMSSystemType = TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.PMSSystemType),
                ExpirationMinutes = TimeClockSettings.GetValue<int>(TimeClockSettings.Setting.ExpirationMinutes),
                DefaultTheme = TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.DefaultTheme),
                MenuStyle = TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.MenuStyle)
            };
        }

        /// <summary>
        /// Combines app settings, login profile, server date, tag version and all licences, then
        /// decides licence validity and the modules and competitor sources the user may use.
        /// </summary>
        [OperationContract]
        public GlobalVariable GetGlobalVariable()
        {
            GlobalVariable result = new GlobalVariable();
            result.AppSettings = GetAppSettings();
            result.UserLogin = GetUserLogin();
            result.ApplicationCurrentDateTime = OrganisationMethods.GetApplicationCurrentDateTime();
            result.TagVersion = General.GetLatestTagVersion();
            result.Licenses = General.ListLicense(null);

            // The lists are created empty up front so the client always receives them, even when
            // no licence grants anything.
            result.UserLogin.UserModuleTypes = new List<ModuleTypes>();
            result.UserLogin.CompetitorSourceTypes = new List<CompetitorSourceTypes>();
            // Validity starts true and only the checks below can clear it, so a system with no
            // licences at all reports valid.
            result.IsLicenseValid = true;

            // Sites are listed across every organisation and group, legacy ones included, because
            // licence limits count all of them.
            if (result.Licenses != null && result.Licenses.Count > 0)
            {
                List<Site> sites = SiteMethods.ListSites(organisationId: null, siteGroupId: null, showLegacy: true, listParameterSetValues: false);

                //Check if number of sites has reach the limit
                foreach (License lic in result.Licenses)
                {
                    // A licence is over its limit when more sites carry its key than NbrSites
                    // allows, for example 4 sites against an NbrSites of 3; the first such licence
                    // ends the check.
                    if (sites.Count(i => i.LicenseKey == lic.LicenseKey) > lic.NbrSites)
                    {
                        result.IsLicenseValid = false;
                        break;
                    }
                }

                //Check if all sites have license
                foreach (Site site in sites)
                {
                    // A site whose LicenseKey matches no licence also makes the set invalid.
                    if (result.Licenses.Count(i => i.LicenseKey == site.LicenseKey) == 0)
                    {
                        result.IsLicenseValid = false;
                        break;
                    }
                }

                //Check User Model Settings
                if (result.UserLogin.UserLicenseKeys != null)
                {
                    // Only licences whose keys are assigned to the user are considered, and each
                    // must also match the host of the current request.
                    string domainName = HttpContext.Current.Request.Url.Host;
                    IEnumerable<License> licenses = result.Licenses.Where(i =>
                                                                          result.UserLogin.UserLicenseKeys.Contains(
                                                                              i.LicenseKey)).ToList();

                    foreach (License lic in licenses)
                    {
                        if (lic != null)
                        {
                            // A match means the lowercased DomainName, or the optional
                            // SecondDomainName, contains the request host as a substring.
                            if (lic.DomainName.ToLower().Contains(domainName) ||
                                (!String.IsNullOrEmpty(lic.SecondDomainName) &&
                                lic.SecondDomainName.ToLower().Contains(domainName)))
                            {
                                // The application date is preferred for the expiry check, with the
                                // server's DateTime.Today as fallback.
                                DateTime today = result.ApplicationCurrentDateTime.HasValue
                                    ? result.ApplicationCurrentDateTime.Value : DateTime.Today; ;
                                // A licence with no RealEndDate never expires; one ending today
                                // still counts as active.
                                if (lic.RealEndDate == null || lic.RealEndDate.Value >= today)
                                {
                                    foreach (ModuleTypes mod in lic.Modules)
                                    {
                                        // Modules and competitor sources are merged across
                                        // matching licences, and Contains keeps each entry once.
                                        if (!result.UserLogin.UserModuleTypes.Contains(mod))
                                        {
                                            result.UserLogin.UserModuleTypes.Add(mod);
                                        }
                                    }

                                    foreach (CompetitorSourceTypes compSource in lic.CompetitorSources)
                                    {
                                        if (!result.UserLogin.CompetitorSourceTypes.Contains(compSource))
                                        {
                                            result.UserLogin.CompetitorSourceTypes.Add(compSource);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns 0 on success, 1 when the provider rejects the change (for example a wrong old
        /// password), and 3 when anything throws.
        /// </summary>
        [OperationContract]
        public int ChangePassword(string oldPassword, string newPassword)
        {
            // The user is looked up by the request's identity name, so this only changes the
            // caller's own password.
            MembershipUser user = Membership.GetUser(HttpContext.Current.User.Identity.Name);
            try
            {
                if (user.ChangePassword(oldPassword, newPassword))
                    return 0;
                else
                    return 1;
            }
            catch
            {
                // Any exception, including one from a null user, is swallowed and turned into code
                // 3.
                return 3;
            }
        }

        #region Security

        [OperationContract]
        public List<Component> ListComponent(int? componentId)
        {
            return SecurityMethods.ListComponent(componentId);
        }

        [OperationContract]
        public List<RoleComponentPermission> ListRoleComponentPermission(Guid? roleId, int? componentId)
        {
            return SecurityMethods.ListRoleComponentPermission(roleId, componentId);
        }

        [OperationContract]
        public List<RoleComponentPermission> ListRoleComponentPermissionByUser(Guid? userId)
        {
            return SecurityMethods.ListRoleComponentPermissionByUser(userId);
        }

        [OperationContract]
        public void SaveRoleComponentPermission(List<RoleComponentPermission> saveList)
        {
            SecurityMethods.SaveRoleComponentPermission(saveList);
        }

        [OperationContract]
        public List<AspRole> ListAspRole(Guid? roleId, bool? isCustom)
        {
            return SecurityMethods.ListAspRole(roleId, isCustom);
        }

        [OperationContract]
        public void SaveAspRole(List<AspRole> saveList, string currentUser)
        {
            // Roles are saved under the current Membership application name, so they belong to
            // this application's role set.
            SecurityMethods.SaveAspRole(Membership.ApplicationName, saveList, currentUser);
        }

        [OperationContract]
        public List<UserRoleAuth> ListUserRoleAuth(int? orgId, Guid? userId, Guid? roleId)
        {
            return SecurityMethods.ListUserRoleAuth(orgId, userId, roleId);
        }

        [OperationContract]
        public void SaveUserRoleAuth(List<UserRoleAuth> saveList)
        {
            SecurityMethods.SaveUserRoleAuth(saveList);
        }

        /// <summary>
        /// maxNbrRecords is passed on as the limit on returned log entries.
        /// </summary>
        [OperationContract]
        public List<string> GetLogTrace(int maxNbrRecords)
        {
            return LoggingHelper.GetLogTrace(maxNbrRecords);
        }
        #endregion
    }
}
