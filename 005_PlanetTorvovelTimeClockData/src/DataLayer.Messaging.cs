using System;
using System.Collections.Generic;
using System.Text;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// SMS and e-mail rules and their queues, mail settings and templates, and notifications.
    /// </summary>
    public partial class DataLayer
    {
        #region Mail settings and templates

        /// <summary>
        /// The mail settings of the site, or with no site those of the organisation itself (the row
        /// without a site).
        /// </summary>
        public MailSettings GetMailSettings(int? organisationId, int? siteId)
        {
            return Read(
                @"select OrganisationId, SiteID, MailServer, MailPort, MailUsername, MailPassword, MailSender, MailSSLRequired
                  from MailSettings
                  where SiteID is not distinct from @siteId and (@organisationId is null or OrganisationId = @organisationId)
                  order by MailSettingsID desc limit 1",
                Factory.PopulateMailSettings, P("organisationId", organisationId), P("siteId", siteId));
        }

        /// <summary>
        /// Saves the settings of their site, or with no site those of their organisation: the row
        /// there is updated, or made when there is none.
        /// </summary>
        public void SaveMailSettings(MailSettings mailSettings, string currentUser)
        {
            // A site that uses its organisation's settings has none of its own to save (MailMethods.GetMailService).
            if (mailSettings == null)
            {
                return;
            }
            List<Npgsql.NpgsqlParameter> parameters = new List<Npgsql.NpgsqlParameter>();
            foreach (System.Data.SqlClient.SqlParameter parameter in mailSettings.SqlParameters())
            {
                parameters.Add(ToNpgsql(parameter));
            }
            parameters.Add(P("currentUser", currentUser));
            Execute(
                @"with changed as (
                      update MailSettings set OrganisationId = @OrganisationId, MailServer = @MailServer, MailPort = @MailPort,
                             MailUsername = @MailUsername, MailPassword = @MailPassword, MailSender = @MailSender,
                             MailSSLRequired = @MailSSLRequired, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                      where SiteID is not distinct from @SiteID and (@SiteID is not null or OrganisationId = @OrganisationId)
                      returning 1)
                  insert into MailSettings (OrganisationId, SiteID, MailServer, MailPort, MailUsername, MailPassword, MailSender,
                                            MailSSLRequired, DateCreated, CreatedBy)
                  select @OrganisationId, @SiteID, @MailServer, @MailPort, @MailUsername, @MailPassword, @MailSender,
                         @MailSSLRequired, localtimestamp, @currentUser
                  where not exists (select 1 from changed)",
                parameters.ToArray());
        }

        /// <summary>The site's template of that type (its latest, should there be more).</summary>
        public MailTemplate GetMailTemplate(int siteId, int mailTemplateTypeId)
        {
            return Read(
                @"select * from MailTemplate where SiteID = @siteId and MailTemplateTypeID = @mailTemplateTypeId
                  order by MailTemplateID desc limit 1",
                Factory.PopulateMailTemplate, P("siteId", siteId), P("mailTemplateTypeId", mailTemplateTypeId));
        }

        public List<MailTemplate> ListMailTemplate(int siteId)
        {
            return ReadList<MailTemplate>(
                "select * from MailTemplate where SiteID = @siteId order by MailTemplateTypeID, MailTemplateID",
                Factory.PopulateMailTemplateList, P("siteId", siteId));
        }

        public void SaveMailTemplate(MailTemplate template, string currentUser)
        {
            SaveRecord(template, currentUser);
        }

        public List<MailTemplateType> ListMailTemplateType()
        {
            return ReadList<MailTemplateType>("select * from MailTemplateType order by MailTemplateTypeID",
                Factory.PopulateMailTemplateTypeList);
        }

        /// <summary>
        /// The sample texts of a kind of message ('Email' by mail template type, 'SMS' by rule
        /// type) for that type.
        /// </summary>
        public List<SampleMailTemplate> ListSampleMailTemplate(string mailType, int mailTypeId)
        {
            return ReadList<SampleMailTemplate>(
                @"select * from SampleMailTemplate where MailType = @mailType and MailTypeID = @mailTypeId
                  order by SampleMailTemplateID",
                Factory.PopulateSampleMailTemplateList, P("mailType", mailType), P("mailTypeId", mailTypeId));
        }

        #endregion

        #region SMS rules, activation and settings

        public List<SMSRuleType> GetSMSRuleType(int? smsRuleTypeId)
        {
            return ReadList<SMSRuleType>(
                "select * from SMSRuleType where (@smsRuleTypeId is null or SMSRuleTypeID = @smsRuleTypeId) order by SMSRuleTypeID",
                Factory.PopulateSMSRuleTypeList, P("smsRuleTypeId", smsRuleTypeId));
        }

        public List<SMSRule> ListSMSRule(int siteId, int? smsRuleTypeId)
        {
            return ReadList<SMSRule>(
                @"select * from SMSRule where SiteID = @siteId and (@smsRuleTypeId is null or SMSRuleTypeID = @smsRuleTypeId)
                  order by SMSRuleTypeID, SMSRuleID",
                Factory.PopulateSMSRuleList, P("siteId", siteId), P("smsRuleTypeId", smsRuleTypeId));
        }

        public void SaveSMSRule(SMSRule smsRule, string currentUser)
        {
            SaveRecord(smsRule, currentUser);
        }

        /// <summary>The membership users that the rule notifies besides its roles.</summary>
        public List<AspUser> ListSMSRuleRecipients(int sMSRuleId)
        {
            return ReadList<AspUser>(
                AspUserQuery + "where u.UserId in (select UserId from SMSRuleRecipient where SMSRuleID = @sMSRuleId) order by u.UserName",
                Factory.FillAspUserList, P("sMSRuleId", sMSRuleId));
        }

        public void SaveSMSRuleRecipients(int sMSRuleId, Guid userId, string currentUser)
        {
            Execute(
                @"insert into SMSRuleRecipient (SMSRuleID, UserId, DateCreated, CreatedBy)
                  values (@sMSRuleId, @userId, localtimestamp, @currentUser)",
                P("sMSRuleId", sMSRuleId), P("userId", userId), P("currentUser", currentUser));
        }

        public void DeleteSMSRuleRecipients(int sMSRuleId, Guid userId)
        {
            Execute("delete from SMSRuleRecipient where SMSRuleID = @sMSRuleId and UserId = @userId",
                P("sMSRuleId", sMSRuleId), P("userId", userId));
        }

        public bool GetSiteSMSActivation(int siteId)
        {
            return (bool)Scalar("select coalesce((select SMSActivated from Site where SiteID = @siteId), false)", P("siteId", siteId));
        }

        public void SaveSiteSMSActivation(int siteId, bool smsActivated, string currentUser)
        {
            Execute("update Site set SMSActivated = @smsActivated, DateUpdated = localtimestamp, UpdatedBy = @currentUser where SiteID = @siteId",
                P("siteId", siteId), P("smsActivated", smsActivated), P("currentUser", currentUser));
        }

        /// <summary>Switches every rule of that type at the site on or off.</summary>
        public void SaveSMSRuleActivation(int siteId, int smsRuleTypeId, bool activated, string currentUser)
        {
            Execute(
                @"update SMSRule set Activated = @activated, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                  where SiteID = @siteId and SMSRuleTypeID = @smsRuleTypeId",
                P("siteId", siteId), P("smsRuleTypeId", smsRuleTypeId), P("activated", activated), P("currentUser", currentUser));
        }

        public void SaveDepartmentSMSActivation(int departmentId, bool activated, string currentUser)
        {
            Execute(
                "update Department set SMSActivated = @activated, DateUpdated = localtimestamp, UpdatedBy = @currentUser where DepartmentID = @departmentId",
                P("departmentId", departmentId), P("activated", activated), P("currentUser", currentUser));
        }

        /// <summary>The site's account at the SMS gateway.</summary>
        public void SaveSMSSettings(int siteId, string smsUsername, string smsPassword, string currentUser)
        {
            Execute(
                @"update Site set SMSUsername = @smsUsername, SMSPassword = @smsPassword, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                  where SiteID = @siteId",
                P("siteId", siteId), P("smsUsername", smsUsername), P("smsPassword", smsPassword), P("currentUser", currentUser));
        }

        #endregion

        #region Notified people

        /// <summary>
        /// The membership users as ListAspUser reads them (without their latest roster's centre),
        /// with the site of the employee each is linked to.
        /// </summary>
        const string AspUserQuery =
            @"select u.ApplicationId, u.UserId, m.Password, m.PasswordFormat, m.PasswordSalt, m.MobilePIN, m.Email, m.LoweredEmail,
                     m.PasswordQuestion, m.PasswordAnswer, m.IsApproved, m.IsLockedOut, m.CreateDate, m.LastLoginDate,
                     m.LastPasswordChangedDate, m.LastLockoutDate, m.FailedPasswordAttemptCount, m.FailedPasswordAttemptWindowStart,
                     m.FailedPasswordAnswerAttemptCount, m.FailedPasswordAnswerAttemptWindowStart, m.Comment, u.UserName,
                     u.LoweredUserName, u.MobileAlias, u.IsAnonymous, u.LastActivityDate, e.EmployeeID as EmployeeId, e.FirstName,
                     e.LastName, u.OrganisationId, e.SiteID as SiteId, rate.DepartmentId, null::integer as RosterCentreId,
                     null::integer as CentreId
              from aspnet_Users u
              join aspnet_Membership m on m.UserId = u.UserId
              left join lateral (select * from Employee where UserID = u.UserId order by IsLegacy, EmployeeID desc limit 1) e on true
              left join Site s on s.SiteID = e.SiteID
              left join lateral (select DepartmentId from EmployeeRate where EmployeeId = e.EmployeeID
                                 order by EmployeeRateId desc limit 1) rate on true ";

        /// <summary>
        /// The users of the organisation (at the site, through their employee or an
        /// authorisation, when one is given) who hold a role that the organisation notifies of
        /// that rule type (of any type when none is given).
        /// </summary>
        public List<AspUser> ListExtraNotifiedPerson(int orgId, int? siteId, int? smsRuleTypeId)
        {
            return ReadList<AspUser>(
                AspUserQuery +
                @"where coalesce(u.OrganisationId, s.OrganisationID) = @orgId
                    and (@siteId is null or e.SiteID = @siteId
                         or exists (select 1 from UserRoleAuth a where a.UserId = u.UserId and a.SiteId = @siteId))
                    and exists (select 1 from NotificationRole nr
                                where nr.OrganisationId = @orgId and (@smsRuleTypeId is null or nr.SMSRuleTypeID = @smsRuleTypeId)
                                  and nr.RoleId in (select RoleId from aspnet_UsersInRoles where UserId = u.UserId
                                                    union select RoleId from UserRoleAuth where UserId = u.UserId))
                  order by u.UserName",
                Factory.FillAspUserList, P("orgId", orgId), P("siteId", siteId), P("smsRuleTypeId", smsRuleTypeId));
        }

        public List<NotificationRole> ListNotificationRole(int? orgId, Guid? roleId, int? smsRuleTypeID)
        {
            return ReadList<NotificationRole>(
                @"select nr.*, r.RoleName from NotificationRole nr
                  left join aspnet_Roles r on r.RoleId = nr.RoleId
                  where (@orgId is null or nr.OrganisationId = @orgId) and (@roleId is null or nr.RoleId = @roleId)
                    and (@smsRuleTypeID is null or nr.SMSRuleTypeID = @smsRuleTypeID)
                  order by r.RoleName, nr.NotificationRoleId",
                Factory.FillNotificationRoleList, P("orgId", orgId), P("roleId", roleId), P("smsRuleTypeID", smsRuleTypeID));
        }

        /// <summary>
        /// Whom a rule (every rule, with none given) notifies: the users stored as its recipients
        /// and the employees its EmployeeIds name, with their mobile number and e-mail address;
        /// with constraintDepartment only those in the rule's departments, when it names any.
        /// </summary>
        public List<Recipient> ListNotificationRecipient(int? smsRuleId, bool constraintDepartment)
        {
            return ReadList<Recipient>(
                @"with people as (
                      select r.DepartmentIds, rr.UserId,
                             (select EmployeeID from Employee where UserID = rr.UserId order by IsLegacy, EmployeeID desc limit 1) as EmployeeID
                      from SMSRule r join SMSRuleRecipient rr on rr.SMSRuleID = r.SMSRuleID
                      where @smsRuleId is null or r.SMSRuleID = @smsRuleId
                      union
                      select r.DepartmentIds, e.UserID, e.EmployeeID
                      from SMSRule r join Employee e on e.EmployeeID::text = any(string_to_array(replace(r.EmployeeIds, ' ', ''), ','))
                      where @smsRuleId is null or r.SMSRuleID = @smsRuleId)
                  select distinct e.EmployeeID, e.FirstName, e.LastName, d.Mobile, coalesce(nullif(d.EmailAddress, ''), m.Email) as EmailAddress,
                         rate.DepartmentId as DepartmentID, p.UserId
                  from people p
                  left join Employee e on e.EmployeeID = p.EmployeeID
                  left join Employee d on d.EmployeeID = p.EmployeeID
                  left join aspnet_Membership m on m.UserId = p.UserId
                  left join lateral (select DepartmentId from EmployeeRate where EmployeeId = p.EmployeeID
                                     order by EmployeeRateId desc limit 1) rate on true
                  where not @constraintDepartment or coalesce(p.DepartmentIds, '') = ''
                     or rate.DepartmentId::text = any(string_to_array(replace(p.DepartmentIds, ' ', ''), ','))
                  order by 3, 2, 1",
                Factory.PopulateRecipientList, P("smsRuleId", smsRuleId), P("constraintDepartment", constraintDepartment));
        }

        /// <summary>
        /// The staff rostered for overtime between the two dates: for each shift that carries an
        /// overtime loading, its site, employee and centre.
        /// </summary>
        public List<OvertimeNotification> ListOvertimeNotification(DateTime fromDate, DateTime toDate)
        {
            return ReadList<OvertimeNotification>(
                @"select distinct e.SiteID, concat_ws(' ', e.FirstName, e.LastName) as EmployeeName, c.Name as CentreName
                  from RosterShift sh
                  join Roster ro on ro.RosterID = sh.RosterID
                  join Employee e on e.EmployeeID = ro.EmployeeID
                  join Centre c on c.CentreId = ro.CentreID
                  left join RosterShiftStatus st on st.RosterShiftStatusID = sh.RosterShiftStatusID
                  where sh.DateShiftStarts::date between @fromDate::date and @toDate::date
                    and coalesce(sh.OvertimeLoading, 0) > 0 and coalesce(st.IsValidRosterShift, true)
                  order by 1, 3, 2",
                Factory.FillOvertimeNotificationList, P("fromDate", fromDate), P("toDate", toDate));
        }

        #endregion

        #region Messages of the rules

        /// <summary>
        /// The messages of the activated rules of a type that send by SMS (or e-mail): one for
        /// each employee of the rule's site that the joins and the condition find, in the rule's
        /// departments when it names any, with the rule's template filled from the placeholders
        /// (pairs of a placeholder and the SQL of its value). By SMS the site and the employee's
        /// department must have SMS switched on and the employee a mobile number; by e-mail the
        /// employee needs an address, and the site's mail settings (else its organisation's) come
        /// along.
        /// </summary>
        static string RuleMessageQuery(bool email, string joins, string department, string startShift, string condition, params string[] placeholders)
        {
            StringBuilder content = new StringBuilder("r.TemplateData");
            for (int i = 0; i < placeholders.Length; i += 2)
            {
                content.Insert(0, "replace(").AppendFormat(", '{0}', coalesce({1}, ''))", placeholders[i], placeholders[i + 1]);
            }
            return string.Format(
                @"select r.SMSRuleID, r.SMSRuleTypeID, r.SiteID, r.Roles, {0} as Content, e.EmployeeID, e.FirstName, e.LastName,
                         r.EmployeeIds, {1} as DepartmentID, r.DepartmentIds, {2}{3}
                  from SMSRule r
                  join SMSRuleType t on t.SMSRuleTypeID = r.SMSRuleTypeID
                  join Site s on s.SiteID = r.SiteID
                  join Employee e on e.SiteID = r.SiteID and not coalesce(e.IsLegacy, false)
                  join Employee d on d.EmployeeID = e.EmployeeID
                  {4}
                  left join Department dep on dep.DepartmentID = {1}
                  left join lateral (select * from MailSettings ms where ms.SiteID = s.SiteID
                                        or (ms.SiteID is null and ms.OrganisationId = s.OrganisationID)
                                     order by ms.SiteID nulls last, ms.MailSettingsID desc limit 1) ms on true
                  where r.SMSRuleTypeID = @type and r.Activated and (r.NotificationMethod & @method) = @method
                    and (d.DateTerminated is null or d.DateTerminated >= current_date)
                    and (coalesce(r.DepartmentIds, '') = '' or {1}::text = any(string_to_array(replace(r.DepartmentIds, ' ', ''), ',')))
                    and {5}
                    and ({6})
                  order by r.SiteID, r.SMSRuleID, e.LastName, e.FirstName, e.EmployeeID",
                content,
                department,
                email ? "ms.MailServer, ms.MailPort, ms.MailUsername, ms.MailPassword, ms.MailSender, ms.MailSSLRequired, t.Description, d.EmailAddress"
                      : "s.SMSUsername, s.SMSPassword, d.Mobile as MobileNumber",
                startShift == null ? "" : ", " + startShift + " as StartShift",
                joins,
                email ? "coalesce(d.EmailAddress, '') <> ''"
                      : "coalesce(s.SMSActivated, false) and coalesce(dep.SMSActivated, false) and coalesce(d.Mobile, '') <> ''",
                condition);
        }

        /// <summary>The department of the employee, that of its latest pay rate.</summary>
        const string EmployeeDepartment =
            @"left join lateral (select DepartmentId from EmployeeRate where EmployeeId = e.EmployeeID
                                 order by EmployeeRateId desc limit 1) rate on true ";

        /// <summary>
        /// The employee's latest performance review, older than the rule's period (in days).
        /// </summary>
        static string LastReviewQuery(bool email)
        {
            return RuleMessageQuery(email,
                EmployeeDepartment + "join lateral (select max(ReviewDate) as ReviewDate from EmployeePerformanceReview where EmployeeID = e.EmployeeID) pr on true",
                "rate.DepartmentId", null,
                "pr.ReviewDate::date <= current_date - r.Period",
                "#FIRST_NAME#", "e.FirstName", "#LAST_NAME#", "e.LastName", "#REVIEW_DATE#", "to_char(pr.ReviewDate, 'DD/MM/YYYY')",
                "#SITE_NAME#", "s.Name");
        }

        /// <summary>
        /// The employees whose date (next review or contract expiry) is past, or falls within the
        /// rule's period (in days) from today.
        /// </summary>
        static string EmployeeDateQuery(bool email, string date, string placeholder, bool past)
        {
            return RuleMessageQuery(email, EmployeeDepartment, "rate.DepartmentId", null,
                past ? date + "::date < current_date" : date + "::date between current_date and current_date + r.Period",
                "#FIRST_NAME#", "e.FirstName", "#LAST_NAME#", "e.LastName", placeholder, "to_char(" + date + ", 'DD/MM/YYYY')",
                "#SITE_NAME#", "s.Name");
        }

        /// <summary>
        /// The rosters queued for the employees (RosterSMS) of weeks not yet over, in the
        /// department of the roster's centre.
        /// </summary>
        static string RosterQuery(bool email)
        {
            return RuleMessageQuery(email,
                @"join RosterSMS q on q.EmployeeID = e.EmployeeID
                  join Centre c on c.CentreId = q.CentreID
                  join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId",
                "rc.DepartmentId", null,
                "q.WeekEnding::date >= current_date",
                "#FIRST_NAME#", "e.FirstName", "#LAST_NAME#", "e.LastName", "#WEEK_ENDING#", "to_char(q.WeekEnding, 'DD/MM/YYYY')",
                "#ROSTER_INFO#", "q.RosterInfo", "#SITE_NAME#", "s.Name");
        }

        const int BySMS = (int)NotificationTypes.SMS;
        const int ByEmail = (int)NotificationTypes.Email;

        List<SMS> ListSMS(string sql, SMSRuleTypes type, params Npgsql.NpgsqlParameter[] parameters)
        {
            List<Npgsql.NpgsqlParameter> all = new List<Npgsql.NpgsqlParameter>(parameters) { P("type", (int)type), P("method", BySMS) };
            return ReadList<SMS>(sql, Factory.PopulateSMSList, all.ToArray());
        }

        List<Email> ListEmail(string sql, SMSRuleTypes type)
        {
            return ReadList<Email>(sql, Factory.PopulateEmailList, P("type", (int)type), P("method", ByEmail));
        }

        public List<SMS> ListSMSLastReview()
        {
            return ListSMS(LastReviewQuery(false), SMSRuleTypes.LastReview);
        }

        public List<SMS> ListSMSNextReviewPastTime()
        {
            return ListSMS(EmployeeDateQuery(false, "d.NextReviewDate", "#REVIEW_DATE#", true), SMSRuleTypes.NextReviewPast);
        }

        public List<SMS> ListSMSNextReviewPriorTime()
        {
            return ListSMS(EmployeeDateQuery(false, "d.NextReviewDate", "#REVIEW_DATE#", false), SMSRuleTypes.NextReviewPrior);
        }

        public List<SMS> ListSMSContractExpiry()
        {
            return ListSMS(EmployeeDateQuery(false, "d.ContractExpiry", "#CONTRACT_EXPIRY#", false), SMSRuleTypes.ContractExpiry);
        }

        public List<SMS> ListSMSRoster()
        {
            return ListSMS(RosterQuery(false), SMSRuleTypes.Roster);
        }

        /// <summary>
        /// The texts for the room attendant: one for each of the attendant's valid shifts at the
        /// site that start on the day, by the site's RoomAttendants rule.
        /// </summary>
        public List<SMS> ListSMSRoomAttendant(int siteId, DateTime eventDate, int employeeId)
        {
            return ListSMS(
                RuleMessageQuery(false,
                    @"join Roster ro on ro.EmployeeID = e.EmployeeID
                      join RosterShift sh on sh.RosterID = ro.RosterID
                      left join RosterShiftStatus st on st.RosterShiftStatusID = sh.RosterShiftStatusID
                      join Centre c on c.CentreId = ro.CentreID
                      join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId",
                    "rc.DepartmentId", "sh.DateShiftStarts",
                    "r.SiteID = @siteId and e.EmployeeID = @employeeId and sh.DateShiftStarts::date = @eventDate::date and coalesce(st.IsValidRosterShift, true)",
                    "#FIRST_NAME#", "e.FirstName", "#LAST_NAME#", "e.LastName", "#EVENT_DATE#", "to_char(sh.DateShiftStarts, 'DD/MM/YYYY')",
                    "#START_SHIFT#", "to_char(sh.DateShiftStarts, 'HH24:MI')", "#SITE_NAME#", "s.Name"),
                SMSRuleTypes.RoomAttendants, P("siteId", siteId), P("eventDate", eventDate), P("employeeId", employeeId));
        }

        public List<Email> ListEmailNextReviewPriorTime()
        {
            return ListEmail(EmployeeDateQuery(true, "d.NextReviewDate", "#REVIEW_DATE#", false), SMSRuleTypes.NextReviewPrior);
        }

        public List<Email> ListEmailNextReviewPastTime()
        {
            return ListEmail(EmployeeDateQuery(true, "d.NextReviewDate", "#REVIEW_DATE#", true), SMSRuleTypes.NextReviewPast);
        }

        public List<Email> ListEmailContractExpiry()
        {
            return ListEmail(EmployeeDateQuery(true, "d.ContractExpiry", "#CONTRACT_EXPIRY#", false), SMSRuleTypes.ContractExpiry);
        }

        public List<Email> ListEmailRoster()
        {
            return ListEmail(RosterQuery(true), SMSRuleTypes.Roster);
        }

        #endregion

        #region Queues and archives

        /// <summary>Queues the employee's roster of the week for its text.</summary>
        public void SaveRosterSMS(RosterSMS rosterSMS)
        {
            SaveRecord(rosterSMS, rosterSMS.CreatedBy);
        }

        /// <summary>Drops the queued rosters of weeks that are over.</summary>
        public void DeleteOldRosterSMS()
        {
            Execute("delete from RosterSMS where WeekEnding::date < current_date");
        }

        public void SaveSMSCompetitorRateChangeTmp(int sMSRuleId, int sMSRuleTypeId, int siteId, string sMSUsername, string sMSPassword, int roles, string content, string departmentIds)
        {
            Execute(
                @"insert into SMSCompetitorRateChangeTmp (SMSRuleID, SMSRuleTypeID, SiteID, SMSUsername, SMSPassword, Roles, Content,
                                                         DepartmentIds, DateCreated)
                  values (@sMSRuleId, @sMSRuleTypeId, @siteId, @sMSUsername, @sMSPassword, @roles, @content, @departmentIds, localtimestamp)",
                P("sMSRuleId", sMSRuleId), P("sMSRuleTypeId", sMSRuleTypeId), P("siteId", siteId), P("sMSUsername", sMSUsername),
                P("sMSPassword", sMSPassword), P("roles", roles), P("content", content), P("departmentIds", departmentIds));
        }

        /// <summary>
        /// The queued competitor rate changes, one text each with no single employee (-1): their
        /// recipients come from the rule's roles, employees and departments.
        /// </summary>
        public List<SMS> ListSMSCompetitorRate()
        {
            return ReadList<SMS>(
                @"select x.SMSRuleID, x.SMSRuleTypeID, x.SiteID, x.SMSUsername, x.SMSPassword, x.Roles, x.Content, -1 as EmployeeID,
                         null::text as MobileNumber, r.EmployeeIds, null::integer as DepartmentID, x.DepartmentIds
                  from SMSCompetitorRateChangeTmp x
                  left join SMSRule r on r.SMSRuleID = x.SMSRuleID
                  order by x.SMSCompetitorRateChangeTmpID",
                Factory.PopulateSMSList);
        }

        public void DeleteSMSCompetitorRate()
        {
            Execute("delete from SMSCompetitorRateChangeTmp");
        }

        public void SaveArchivedSMS(string content, string phoneNumber)
        {
            Execute("insert into ArchivedSMS (Content, PhoneNumber, DateCreated) values (@content, @phoneNumber, localtimestamp)",
                P("content", content), P("phoneNumber", phoneNumber));
        }

        /// <summary>Whether that text went to that number (since the date, when one is given).</summary>
        public bool CheckSMSSent(string content, string phoneNumber, DateTime? lastCheckedDate)
        {
            return (bool)Scalar(
                @"select exists (select 1 from ArchivedSMS where Content = @content and PhoneNumber = @phoneNumber
                                 and (@lastCheckedDate is null or DateCreated >= @lastCheckedDate))",
                P("content", content), P("phoneNumber", phoneNumber), P("lastCheckedDate", lastCheckedDate));
        }

        public void SaveArchivedEmail(string content, string emailAddress, int smsRuleTypeId, int recurringType, int siteId)
        {
            Execute(
                @"insert into ArchivedEmail (Content, EmailAddress, SMSRuleTypeID, RecurringType, SiteID, DateCreated)
                  values (@content, @emailAddress, @smsRuleTypeId, @recurringType, @siteId, localtimestamp)",
                P("content", content), P("emailAddress", emailAddress), P("smsRuleTypeId", smsRuleTypeId),
                P("recurringType", recurringType), P("siteId", siteId));
        }

        /// <summary>Whether that e-mail went to that address since the date.</summary>
        public bool CheckEmailSent(string content, string emailAddress, DateTime lastRateUpdateDate)
        {
            return (bool)Scalar(
                @"select exists (select 1 from ArchivedEmail where Content = @content and EmailAddress = @emailAddress
                                 and DateCreated >= @lastRateUpdateDate)",
                P("content", content), P("emailAddress", emailAddress), P("lastRateUpdateDate", lastRateUpdateDate));
        }

        /// <summary>
        /// The e-mails of the rule type that went out for the site in the current minute, hour or
        /// day (RecurringType).
        /// </summary>
        public int GetNumberEmailSent(int smsRuleTypeId, int recurringType, int siteId)
        {
            return Convert.ToInt32(Scalar(
                @"select count(*) from ArchivedEmail
                  where SMSRuleTypeID = @smsRuleTypeId and RecurringType = @recurringType and SiteID = @siteId
                    and DateCreated >= date_trunc(case @recurringType when 1 then 'minute' when 2 then 'hour' else 'day' end, localtimestamp)",
                P("smsRuleTypeId", smsRuleTypeId), P("recurringType", recurringType), P("siteId", siteId)));
        }

        #endregion
    }
}
