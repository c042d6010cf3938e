/*
 * Integration tests for mail settings and templates, payroll and feedback mails, SMS rules, the
 * SMS and email queues, room attendant texts and the sent archives. Each test builds its own
 * organisation with a Hotel fixture whose names carry a random suffix, so rows from other runs in
 * the same database don't collide. Assertions filter queue results by the fixture's SiteId because
 * the queues hold every site's rows. Results are checked through the services' return strings,
 * through the database, and through files: mails are polled from the sink's folder by
 * ReceivedMail, and texts are read from the outbox folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;
using MailServiceEntity = Planet.Torvovel.TimeClock.Common.MailService;
using WebMailService = Planet.Torvovel.TimeClock.Web.UI.Services.MailService;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Mail settings and templates, the payroll and feedback mails, the SMS rules
    /// and their queue, the room attendants' texts, and the rules, messages and
    /// archives behind them. Mails go to the local SMTP sink on 127.0.0.1:2525, which keeps them
    /// in .data/mail/new of the checkout; texts go to the SMS gateway stand-in's outbox.
    /// </summary>
    public class MessagingTests
    {
        /// <summary>An organisation with a site, a department, a roster centre and a centre of its own.</summary>
        class Hotel
        {
            /// <summary>
            /// Record ids filled in by the constructor; the helpers below use them as foreign keys
            /// for everything they create.
            /// </summary>
            public int OrganisationId, SiteId, DepartmentId, CentreId;

            /// <summary>
            /// The records are saved parent first, because each one needs the id of the one before
            /// it: organisation, then site and department, then a roster centre under the
            /// department, then a centre under that roster centre.
            /// </summary>
            public Hotel()
            {
                // Eight hex digits of a fresh GUID; the overtime test matches the centre name with
                // "Attendants [0-9a-f]{8}", so it relies on this format.
                string name = Guid.NewGuid().ToString("N").Substring(0, 8);
                OrganisationId = Save(new Organisation { Name = "Org " + name });
                SiteId = Save(new Site { Name = "Lodge " + name, OrganisationId = OrganisationId });
                DepartmentId = Save(new Department { Name = "Rooms " + name, OrganisationId = OrganisationId, IsRostering = true });
                int rosterCentreId = Save(new RosterCentre { Name = "Housekeeping " + name, DepartmentId = DepartmentId });
                CentreId = Save(new Centre { Name = "Attendants " + name, RosterCentreId = rosterCentreId });
            }

            /// <summary>An employee of the site with its details, paid in the department.</summary>
            public int Employee(string firstName, string mobile = null, string email = null, DateTime? nextReview = null, DateTime? contractExpiry = null, int? departmentId = null)
            {
                // The last name is fixed, so the overtime mail can be checked for "Ann Lee".
                int employeeId = Save(new Employee { FirstName = firstName, LastName = "Lee", SiteId = SiteId });
                // The rate sets the department the employee is paid in; the recipients test passes
                // another department here and expects the recipient to report it.
                Save(new EmployeeRate { EmployeeId = employeeId, DepartmentId = departmentId ?? DepartmentId, HourlyRate = 25 });
                // Contact details and review dates are set by a raw update after the save; the @p0
                // to @p4 placeholders bind in order to the arguments that follow the SQL.
                Database.Scalar("update Employee set Mobile = @p1, EmailAddress = @p2, NextReviewDate = @p3, ContractExpiry = @p4 where EmployeeID = @p0",
                    employeeId, mobile, email, nextReview, contractExpiry);
                return employeeId;
            }

            /// <summary>
            /// Saves an activated rule for the site; notificationMethod is combined as flags (1 | 2
            /// in the alert test) and period is the rule's window, which the alert test checks in
            /// days.
            /// </summary>
            public SMSRule Rule(SMSRuleTypes type, string template, int notificationMethod = 1, int period = 0)
            {
                SMSRule rule = new SMSRule { SMSRuleTypeId = (int)type, SiteId = SiteId, TemplateData = template, Activated = true, NotificationMethod = notificationMethod, Period = period };
                // Callers later read rule.SMSRuleId from this same object, so they rely on the
                // save setting it.
                new TimeClockDataService().SaveSMSRule(rule, "admin");
                return rule;
            }

            /// <summary>
            /// Texts need the gateway credentials and both switches: the alert test turns only the
            /// department switch off and its contract expiry texts disappear.
            /// </summary>
            public void SmsOn()
            {
                TimeClockDataService data = new TimeClockDataService();
                data.SaveSMSSettings(SiteId, "gwUser", "gwPass", "admin");
                data.SaveSiteSMSActivation(SiteId, true, "admin");
                data.SaveDepartmentSMSActivation(DepartmentId, true, "admin");
            }

            /// <summary>
            /// Saves a roster for the week containing start, with a single eight hour shift.
            /// </summary>
            public void RosterShift(int employeeId, DateTime start, double overtimeLoading = 0)
            {
                // Moves forward to the Sunday that ends the week: a Monday start (DayOfWeek 1)
                // adds (7 - 1) % 7 = 6 days, while a Sunday start adds (7 - 0) % 7 = 0 days and
                // keeps the same date.
                DateTime weekEnding = start.Date.AddDays((7 - (int)start.DayOfWeek) % 7);
                // WeekdayId counts from 1 on Sunday, so a Monday shift gets 2.
                int rosterId = Save(new Roster { EmployeeId = employeeId, CentreId = CentreId, DateWeekEnding = weekEnding, WeekdayId = (int)start.DayOfWeek + 1 });
                Save(new RosterShift { RosterId = rosterId, RosterShiftStatusId = 1, ShiftNumber = 1, DateShiftStarts = start, DateShiftEnds = start.AddHours(8), OvertimeLoading = overtimeLoading });
            }
        }

        /// <summary>
        /// Stamps the creator on any record, saves it through the generic save, and returns the id
        /// it was given as an int.
        /// </summary>
        static int Save(Common.Record record)
        {
            record.CreatedBy = "test";
            General.SaveRecord(record);
            return (int)record.RecordId;
        }

        /// <summary>
        /// Settings that send to the local sink without credentials; a null siteId makes them the
        /// organisation's settings, and a site id makes them that site's.
        /// </summary>
        internal static MailSettings Sink(int organisationId, int? siteId, string sender)
        {
            return new MailSettings { OrganisationId = organisationId, SiteId = siteId, MailServer = "127.0.0.1", MailPort = 2525, MailSender = sender, MailUsername = "", MailPassword = "" };
        }

        /// <summary>
        /// An approved user with a random name; callers use the returned user's UserId, UserName
        /// and Email, so these come from what SaveAspUser returns.
        /// </summary>
        static AspUser NewUser()
        {
            string userName = "sms" + Guid.NewGuid().ToString("N").Substring(0, 8);
            return new TimeClockMembershipService().SaveAspUser(new AspUser { UserName = userName, Password = "Reef2027!", Email = userName + "@example.test", IsApproved = true });
        }

        /// <summary>The mail that the sink received with the token in it, its body decoded.</summary>
        internal static string ReceivedMail(string token)
        {
            // Climbs from the test binaries' folder until it reaches the folder that holds the
            // solution file.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "PlanetTorvovelTimeClock.sln")))
            {
                // The trailing slash is trimmed first, because on "/a/b/" GetDirectoryName only
                // drops the slash and returns "/a/b" instead of moving up.
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            }
            folder = Path.Combine(folder, ".data", "mail", "new");
            // Delivery to the sink is not immediate, so the folder is polled up to 50 times with
            // 200 ms pauses, about ten seconds in all.
            for (int i = 0; i < 50; i++)
            {
                // The folder may not exist until the sink has stored its first mail, and until
                // then it counts as empty.
                foreach (string file in Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0])
                {
                    string mail = File.ReadAllText(file);
                    // The headers end at the first blank line, with lines split on a bare newline.
                    int split = mail.IndexOf("\n\n", StringComparison.Ordinal);
                    string head = mail.Substring(0, split), body = mail.Substring(split + 2);
                    if (Regex.IsMatch(head, "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase))
                    {
                        // Base64 bodies are trimmed of surrounding whitespace and decoded as
                        // UTF-8.
                        body = Encoding.UTF8.GetString(Convert.FromBase64String(body.Trim()));
                    }
                    else if (Regex.IsMatch(head, "Content-Transfer-Encoding: quoted-printable", RegexOptions.IgnoreCase))
                    {
                        // Quoted-printable soft breaks ("=" at a line end) are joined, and each
                        // "=XX" hex pair becomes its character, so "=3D" becomes "=". Only
                        // upper-case hex digits are matched.
                        body = Regex.Replace(body.Replace("=\n", ""), "=([0-9A-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
                    }
                    // The token is searched in the headers as well, so a token placed only in the
                    // subject still finds the mail.
                    if ((head + body).Contains(token))
                    {
                        return head + "\n\n" + body;
                    }
                }
                System.Threading.Thread.Sleep(200);
            }
            // The wait ran out; callers then assert on null, and their assertions fail.
            return null;
        }

        /// <summary>
        /// Organisation and site settings are stored apart. The site entry holds its own sender and
        /// templates, and updating one template keeps the other.
        /// </summary>
        [Fact]
        public void MailSettingsAndTemplatesAreKeptBySiteAndOrganisation()
        {
            Hotel hotel = new Hotel();
            WebMailService service = new WebMailService();
            service.SaveMailSettings(Sink(hotel.OrganisationId, null, "org@example.test"), "admin");
            service.SaveMailService(new MailServiceEntity
            {
                SiteId = hotel.SiteId,
                MailSettings = Sink(hotel.OrganisationId, hotel.SiteId, "site@example.test"),
                MailTemplates = new List<MailTemplate>
                {
                    new MailTemplate { MailTemplateTypeId = 1, SiteId = hotel.SiteId, Subject = "Bonus", TemplateData = "Bonus for #FIRST_NAME#", To = "payroll@example.test", CC = "", BCC = "" },
                    new MailTemplate { MailTemplateTypeId = MailTemplateType.EmployeeFeedback, SiteId = hotel.SiteId, Subject = "Feedback", TemplateData = "#RATING#", To = "gm@example.test", CC = "", BCC = "" }
                }
            }, "admin");

            MailServiceEntity stored = service.GetMailService(hotel.SiteId);
            Assert.Equal("site@example.test", stored.MailSettings.MailSender);
            Assert.Equal(new[] { "Bonus", "Feedback" }, stored.MailTemplates.Select(t => t.Subject));
            Assert.Equal("org@example.test", service.GetMailSettings(hotel.OrganisationId, null).MailSender);

            MailTemplate payroll = stored.MailTemplates[0];
            payroll.Subject = "Bonus paid";
            service.SaveMailService(new MailServiceEntity { MailSettings = Sink(hotel.OrganisationId, hotel.SiteId, "hr@example.test"), MailTemplates = new List<MailTemplate> { payroll } }, "admin");
            Assert.Equal(new[] { "Bonus paid", "Feedback" }, service.ListMailTemplate(hotel.SiteId).Select(t => t.Subject));
            Assert.Equal("hr@example.test", service.GetMailSettings(null, hotel.SiteId).MailSender);
            Assert.Equal("org@example.test", service.GetMailSettings(hotel.OrganisationId, null).MailSender);

            // Template type 1 declares #BONUS_AMT# among its parameters, and its sample uses it;
            // type 99 has no sample, so the list is empty.
            Assert.Contains("#BONUS_AMT#", service.ListMailTemplateType().Single(t => t.MailTemplateTypeId == 1).Params);
            Assert.Contains("#BONUS_AMT#", service.ListSampleMailTemplate("Email", 1).Single().TemplateContent);
            Assert.Empty(service.ListSampleMailTemplate("Email", 99));
        }

        /// <summary>
        /// With no mail settings saved for the organisation or the site, both mails return a
        /// message that names the cause instead of sending.
        /// </summary>
        [Fact]
        public void J17_PayrollAndFeedbackMailsWithoutMailSettingsSayWhy()
        {
            Hotel hotel = new Hotel();
            int employeeId = hotel.Employee("Jane");
            // The bonus is saved before the payroll mail is requested for the same employee, date
            // and amount.
            new EmployeeService().SaveEmployeeBonus(new EmployeeBonus { EmployeeId = employeeId, DatePaid = new DateTime(2014, 2, 14), BonusAmount = 150, BonusReason = "Great month" }, "admin");
            WebMailService service = new WebMailService();

            Assert.Equal("Can not send email to payroll. Can not get mail settings",
                service.SendPayrollEmail(hotel.SiteId, employeeId, new DateTime(2014, 2, 14), 150m, "Great month"));
            Assert.Equal("Can not send employee feedback to GM of the site. Can not get mail settings",
                service.SendEmployeeFeedbackEmail(hotel.SiteId, employeeId, new DateTime(2014, 2, 20), 2, "Late twice"));
        }

        /// <summary>
        /// A roster rule (type 4) with two recipients is stored and read back, and then the roster
        /// queue produces a text filled in for that rule.
        /// </summary>
        [Fact]
        public void SMSRulesAreConfiguredAndTheRosterQueueBecomesTexts()
        {
            Hotel hotel = new Hotel();
            hotel.SmsOn();
            int employeeId = hotel.Employee("Ann", mobile: "0400111222");
            AspUser manager = NewUser(), supervisor = NewUser();
            TimeClockDataService data = new TimeClockDataService();

            SMSRule rule = new SMSRule { SMSRuleTypeId = 4, SiteId = hotel.SiteId, TemplateData = "Hi #FIRST_NAME#, week ending #WEEK_ENDING#: #ROSTER_INFO#", Activated = true, NotificationMethod = 1, DepartmentIds = hotel.DepartmentId.ToString(), Recipients = new List<AspUser> { manager, supervisor } };
            data.SaveSMSRule(rule, "admin");
            SMSRuleServiceEntity entity = data.GetSMSRuleServiceEntity(hotel.SiteId, 4);
            Assert.Equal(rule.TemplateData, entity.TemplateData);
            Assert.True(entity.Activated);
            Assert.Contains("#ROSTER_INFO#", entity.Params);
            // Recipients come back ordered by user name, so the expected names are sorted too.
            Assert.Equal(new[] { manager.UserName, supervisor.UserName }.OrderBy(n => n), entity.SMSRules.Single().Recipients.Select(u => u.UserName));
            // Ten rule types are listed when no filter is given.
            Assert.Equal(10, data.ListSMSRuleType(null).Count);

            // Adds 7 - DayOfWeek days: on a Wednesday (3) that is 4 days, to the coming Sunday,
            // and on a Sunday it is 7 days, to the next Sunday.
            DateTime weekEnding = DateTime.Today.AddDays(7 - (int)DateTime.Today.DayOfWeek);
            new EmployeeService().SaveRosterSMS(new RosterSMS { EmployeeId = employeeId, CentreId = hotel.CentreId, WeekEnding = weekEnding, RosterInfo = "Mon 22:00-06:00" });
            SMS text = SMSMethods.ListSMSRoster().Single(s => s.SiteId == hotel.SiteId);
            // The placeholders are replaced with the first name, the week ending as dd/MM/yyyy and
            // the roster text; the number and the gateway user come from the employee and from
            // SmsOn.
            Assert.Equal("Hi Ann, week ending " + weekEnding.ToString("dd/MM/yyyy") + ": Mon 22:00-06:00", text.Content);
            Assert.Equal("0400111222", text.MobileNumber);
            Assert.Equal("gwUser", text.SMSUsername);

            // Once the rule is deactivated, the site's roster texts are no longer produced.
            data.SaveSMSRuleActivation(hotel.SiteId, 4, false, "admin");
            Assert.DoesNotContain(SMSMethods.ListSMSRoster(), s => s.SiteId == hotel.SiteId);
            Assert.False(data.GetSMSRuleServiceEntity(hotel.SiteId, 4).Activated);
        }

        /// <summary>
        /// The attendant has shifts on two days, but only the shift of the requested day is texted,
        /// and a second request for the same day sends nothing more.
        /// </summary>
        [Fact]
        public void RoomAttendantsAreTextedOnceForTheirShiftsOfTheDay()
        {
            Hotel hotel = new Hotel();
            hotel.SmsOn();
            hotel.Rule(SMSRuleTypes.RoomAttendants, "Hi #FIRST_NAME#, #SITE_NAME# on #EVENT_DATE# from #START_SHIFT#");
            // A random mobile, so the outbox filter only picks up this test's texts.
            string mobile = "04" + new Random().Next(10000000, 99999999);
            int attendantId = hotel.Employee("Mia", mobile: mobile);
            DateTime day = new DateTime(2014, 2, 10);
            hotel.RosterShift(attendantId, day.AddHours(7));
            hotel.RosterShift(attendantId, day.AddDays(1).AddHours(9));
            string outbox = "/tmp/timeclock-tests/sms-outbox";
            // Reads every outbox file addressed to the mobile; each file is expected to end with
            // the text on its last line.
            Func<string[]> sent = () => Directory.Exists(outbox) ? Directory.GetFiles(outbox).Select(File.ReadAllText).Where(t => t.Contains("To: " + mobile)).ToArray() : new string[0];

            SMSService service = new SMSService();
            // An empty string means the send succeeded.
            Assert.Equal("", service.SendRoomAttendantsSMS(hotel.SiteId, day, attendantId));
            string expected = "Hi Mia, " + Database.Scalar("select Name from Site where SiteID = @p0", hotel.SiteId) + " on 10/02/2014 from 07:00";
            Assert.Equal(expected, sent().Single().Split('\n').Last());
            // The sent text is recorded in the archive, and that record lets the repeated call at
            // the end send no second text for the day.
            Assert.True(SMSMethods.CheckSMSSent(expected, mobile, null));

            Assert.Equal("", service.SendRoomAttendantsSMS(hotel.SiteId, day, attendantId));
            Assert.Single(sent());
        }

        /// <summary>
        /// Before any site settings exist, a notification uses the organisation's sender. Once the
        /// site has its own settings, the overtime mail uses the site's sender, and its template is
        /// filled with the dates and the employees who have overtime.
        /// </summary>
        [Fact]
        public void TheSiteMailSettingsComeFirstAndTheMailsReachTheSinkFilledIn()
        {
            Hotel hotel = new Hotel();
            WebMailService service = new WebMailService();
            service.SaveMailSettings(Sink(hotel.OrganisationId, null, "org@example.test"), "admin");
            string token = Guid.NewGuid().ToString("N");

            EmailAddressCollection to = new EmailAddressCollection();
            to.Add("ops@example.test", EmailAddressType.To);
            Assert.Equal("", MailMethods.SendNotificationEmail(hotel.SiteId, "Notice " + token, "Hello", false, to));
            Assert.Contains("From: org@example.test", ReceivedMail("Notice " + token));

            service.SaveMailSettings(Sink(hotel.OrganisationId, hotel.SiteId, "site@example.test"), "admin");
            service.SaveMailService(new MailServiceEntity
            {
                MailSettings = Sink(hotel.OrganisationId, hotel.SiteId, "site@example.test"),
                MailTemplates = new List<MailTemplate> { new MailTemplate { MailTemplateTypeId = MailTemplateType.OvertimeNotification, SiteId = hotel.SiteId, Subject = "Overtime " + token, TemplateData = "From #FROM_DATE# to #TO_DATE#:\r\n#EMPLOYEE_LIST#", To = "gm@example.test,", CC = "", BCC = "" } }
            }, "admin");
            // A random day within about eight years, so shifts left by other runs don't fall into
            // this period.
            DateTime day = new DateTime(2031, 1, 1).AddDays(new Random().Next(0, 3000));
            int annId = hotel.Employee("Ann"), bobId = hotel.Employee("Bob");
            // Ann has an overtime loading of 1.5 on both days, while Bob's shift has none, so only
            // Ann is listed for the site.
            hotel.RosterShift(annId, day.AddHours(8), 1.5);
            hotel.RosterShift(annId, day.AddDays(1).AddHours(8), 1.5);
            hotel.RosterShift(bobId, day.AddHours(8));

            Assert.Equal(new[] { "Ann Lee" }, new DataLayer().ListOvertimeNotification(day, day.AddDays(1)).Where(n => n.SiteId == hotel.SiteId).Select(n => n.EmployeeName));
            Assert.Equal("", MailMethods.SendOvertimeNotificationEmails(day, day.AddDays(1)));
            string mail = ReceivedMail("Overtime " + token);
            Assert.Contains("From: site@example.test", mail);
            // The template's CRLF reaches the mail as "<br/>", and both dates are formatted as
            // dd/MM/yyyy.
            Assert.Contains("From " + day.ToString("dd/MM/yyyy") + " to " + day.AddDays(1).ToString("dd/MM/yyyy") + ":<br/>", mail);
            // The employee list shows the centre name followed by the employee's full name.
            Assert.Matches("Attendants [0-9a-f]{8}\\s+Ann Lee\\s", mail);
            Assert.DoesNotContain("Bob", mail);
        }

        /// <summary>
        /// Saving a rule again replaces its recipient users. Its recipients are then resolved, both
        /// named employees and users. Users in a role mapped to the rule type are notified as well,
        /// and deleting the rule removes everything linked to it.
        /// </summary>
        [Fact]
        public void RuleRecipientsAreReconciledAndResolvedWithTheirDepartments()
        {
            Hotel hotel = new Hotel();
            int otherDepartmentId = Save(new Department { Name = "Kitchen", OrganisationId = hotel.OrganisationId });
            AspUser ann = NewUser(), bob = NewUser(), cat = NewUser();
            Save(new Employee { FirstName = "Ann", LastName = "Lee", SiteId = hotel.SiteId, UserId = ann.UserId });
            int davId = hotel.Employee("Dav", mobile: "0400999888", departmentId: otherDepartmentId);
            TimeClockDataService data = new TimeClockDataService();

            SMSRule rule = new SMSRule { SMSRuleTypeId = 3, SiteId = hotel.SiteId, Activated = true, EmployeeIds = davId.ToString(), DepartmentIds = hotel.DepartmentId.ToString(), Recipients = new List<AspUser> { ann, bob } };
            data.SaveSMSRule(rule, "admin");
            // The second save drops Ann and adds Cat, so the stored recipients become Bob and Cat.
            rule.Recipients = new List<AspUser> { bob, cat };
            data.SaveSMSRule(rule, "admin");
            Assert.Equal(new[] { bob.UserName, cat.UserName }.OrderBy(n => n), SMSMethods.ListSMSRule(hotel.SiteId, 3).Single().Recipients.Select(u => u.UserName));

            List<Recipient> recipients = EmployeeMethods.ListNotificationRecipient(rule.SMSRuleId, false);
            // Three recipients result: Dav, named by EmployeeIds and reported with the Kitchen
            // department from his rate, plus the two users Bob and Cat.
            Assert.Equal(3, recipients.Count);
            Assert.Contains(recipients, r => r.FirstName == "Dav" && r.Mobile == "0400999888" && r.DepartmentId == otherDepartmentId);
            Assert.Contains(recipients, r => r.UserId == cat.UserId && r.EmailAddress == cat.Email);
            // With the flag set to true, Dav is left out.
            Assert.DoesNotContain(EmployeeMethods.ListNotificationRecipient(rule.SMSRuleId, true), r => r.FirstName == "Dav");

            // The role is written straight into the membership tables under the same application
            // as Ann's user; its name carries the role id so that it is unique.
            Guid applicationId = (Guid)Database.Scalar("select ApplicationId from aspnet_Users where UserId = @p0", ann.UserId);
            Guid roleId = Guid.NewGuid();
            Database.Scalar("insert into aspnet_Roles (ApplicationId, RoleId, RoleName, LoweredRoleName) values (@p0, @p1, @p2, @p2)", applicationId, roleId, "notify" + roleId.ToString("N"));
            Database.Scalar("insert into aspnet_UsersInRoles (UserId, RoleId) values (@p0, @p1)", ann.UserId, roleId);
            OrganisationService organisation = new OrganisationService();
            // The role is mapped to rule type 3 for the organisation, so Ann, a member of that
            // role, becomes an extra notified person for type 3 only.
            organisation.SaveNotificationRole(new List<NotificationRole> { new NotificationRole { OrganisationId = hotel.OrganisationId, RoleId = roleId, SMSRuleTypeID = 3, IsChanged = true, CreatedBy = "admin" } });
            Assert.Equal("notify" + roleId.ToString("N"), organisation.ListNotificationRole(hotel.OrganisationId, null, 3).Single().RoleName);
            Assert.Empty(organisation.ListNotificationRole(hotel.OrganisationId, null, 4));
            EmployeeService employees = new EmployeeService();
            Assert.Equal(ann.UserName, employees.ListExtraNotifiedPerson(hotel.OrganisationId, hotel.SiteId, 3).Single().UserName);
            Assert.Empty(employees.ListExtraNotifiedPerson(hotel.OrganisationId, hotel.SiteId, 4));

            // An unknown rule type gives null rather than an empty entity.
            Assert.Null(data.GetSMSRuleServiceEntity(hotel.SiteId, 99));
            // An empty list of rules to save plus this rule's id in the second list deletes the
            // rule, and its recipients go with it.
            data.SaveSMSRuleList(new List<SMSRule>(), new List<int> { rule.SMSRuleId }, "admin");
            Assert.Empty(SMSMethods.ListSMSRule(hotel.SiteId, null));
            Assert.Empty(EmployeeMethods.ListNotificationRecipient(rule.SMSRuleId, false));
        }

        /// <summary>
        /// Alerts by date, against today. ContractExpiry with a period of 30 catches Ann at +10
        /// days but not Bob at +40. NextReviewPrior with 7 catches Bob at +5. NextReviewPast
        /// catches Ann at -3. LastReview with 180 catches Ann, whose only review was 200 days ago.
        /// </summary>
        [Fact]
        public void EmployeeAlertsListTheEmployeesWhoseDatesFallDue()
        {
            Hotel hotel = new Hotel();
            hotel.SmsOn();
            DateTime today = DateTime.Today;
            int annId = hotel.Employee("Ann", "0400000001", "ann@example.test", nextReview: today.AddDays(-3), contractExpiry: today.AddDays(10));
            hotel.Employee("Bob", "0400000002", "bob@example.test", nextReview: today.AddDays(5), contractExpiry: today.AddDays(40));
            // Cat has no mobile, so she gets no text for her review at +5, but she does get the
            // email version of it.
            hotel.Employee("Cat", null, "cat@example.test", nextReview: today.AddDays(5));
            Save(new EmployeePerformanceReview { EmployeeId = annId, ReviewDate = today.AddDays(-200) });
            hotel.Rule(SMSRuleTypes.ContractExpiry, "#FIRST_NAME#'s contract ends #CONTRACT_EXPIRY#", 1 | 2, 30);
            hotel.Rule(SMSRuleTypes.NextReviewPast, "#FIRST_NAME# review was due #REVIEW_DATE#");
            // Methods 1 | 2 give both a text and an email; NextReviewPast keeps the default of 1,
            // so it produces no email.
            hotel.Rule(SMSRuleTypes.NextReviewPrior, "#FIRST_NAME# review on #REVIEW_DATE#", 1 | 2, 7);
            hotel.Rule(SMSRuleTypes.LastReview, "#FIRST_NAME# last reviewed #REVIEW_DATE#", 1, 180);
            Func<List<SMS>, IEnumerable<string>> mine = list => list.Where(s => s.SiteId == hotel.SiteId).Select(s => s.Content);

            Assert.Equal(new[] { "Ann's contract ends " + today.AddDays(10).ToString("dd/MM/yyyy") }, mine(SMSMethods.ListSMSContractExpiry()));
            Assert.Equal(new[] { "Ann review was due " + today.AddDays(-3).ToString("dd/MM/yyyy") }, mine(SMSMethods.ListSMSNextReviewPastTime()));
            Assert.Equal(new[] { "Bob review on " + today.AddDays(5).ToString("dd/MM/yyyy") }, mine(SMSMethods.ListSMSNextReviewPriorTime()));
            Assert.Equal(new[] { "Ann last reviewed " + today.AddDays(-200).ToString("dd/MM/yyyy") }, mine(SMSMethods.ListSMSLastReview()));

            // The emails take the organisation's sender, because the site has no settings of its
            // own.
            new WebMailService().SaveMailSettings(Sink(hotel.OrganisationId, null, "org@example.test"), "admin");
            List<Email> emails = SMSMethods.ListEmailNextReviewPriorTime().Where(e => e.SiteId == hotel.SiteId).ToList();
            Assert.Equal(new[] { "bob@example.test", "cat@example.test" }, emails.Select(e => e.EmailAddress));
            Assert.All(emails, e => Assert.Equal("org@example.test", e.MailSender));
            Assert.Empty(SMSMethods.ListEmailNextReviewPastTime().Where(e => e.SiteId == hotel.SiteId));

            // Turning the department's SMS switch off removes Ann's contract expiry text, but her
            // email stays queued.
            new TimeClockDataService().SaveDepartmentSMSActivation(hotel.DepartmentId, false, "admin");
            Assert.Empty(mine(SMSMethods.ListSMSContractExpiry()));
            Assert.Single(SMSMethods.ListEmailContractExpiry().Where(e => e.SiteId == hotel.SiteId));
        }

        /// <summary>
        /// A queued entry comes back once and is then gone. The archives match texts by content,
        /// number and an optional time, and emails by content, address and time. DeleteOldRosterSMS
        /// drops roster texts whose week has ended.
        /// </summary>
        [Fact]
        public void QueuesAreReadOnceAndTheArchivesTellWhatWasSent()
        {
            Hotel hotel = new Hotel();
            string token = Guid.NewGuid().ToString("N");
            SMSRule rule = hotel.Rule(SMSRuleTypes.CompetitorRate, "");
            SMSMethods.SaveSMSCompetitorRateChangeTmp(rule.SMSRuleId, 7, hotel.SiteId, "gwUser", "gwPass", 2, "Rate " + token, "1,2");
            SMS queued = SMSMethods.ListSMSCompetitorRate().Single(s => s.Content == "Rate " + token);
            // The queued competitor rate text reports EmployeeId -1 and keeps the department list
            // it was given.
            Assert.Equal((int?)-1, queued.EmployeeId);
            Assert.Equal("1,2", queued.DepartmentIds);
            Assert.DoesNotContain(SMSMethods.ListSMSCompetitorRate(), s => s.Content == "Rate " + token);

            DateTime before = DateTime.Now.AddMinutes(-1);
            // Before archiving, the check is false; after it, the check is true with no time or
            // with a time one minute before, and false with a time one minute ahead or with
            // another number.
            Assert.False(SMSMethods.CheckSMSSent(token, "0400", null));
            SMSMethods.SaveArchivedSMS(token, "0400");
            Assert.True(SMSMethods.CheckSMSSent(token, "0400", null));
            Assert.True(SMSMethods.CheckSMSSent(token, "0400", before));
            Assert.False(SMSMethods.CheckSMSSent(token, "0400", DateTime.Now.AddMinutes(1)));
            Assert.False(SMSMethods.CheckSMSSent(token, "0401", null));

            SMSMethods.SaveArchivedEmail(token, "a@example.test", 3, (int)RecurringType.Daily, hotel.SiteId);
            SMSMethods.SaveArchivedEmail(token, "b@example.test", 3, (int)RecurringType.Daily, hotel.SiteId);
            SMSMethods.SaveArchivedEmail(token, "b@example.test", 3, (int)RecurringType.Hourly, hotel.SiteId);
            // Of the three archived emails, two are Daily for type 3 at this site, so the count is
            // 2; the Hourly one is not counted.
            Assert.Equal(2, SMSMethods.GetNumberEmailSent(3, (int)RecurringType.Daily, hotel.SiteId));
            Assert.True(SMSMethods.CheckEmailSent(token, "a@example.test", before));
            Assert.False(SMSMethods.CheckEmailSent(token, "a@example.test", DateTime.Now.AddMinutes(1)));

            int employeeId = hotel.Employee("Ann");
            // Week ending yesterday is old, and week ending in six days is not, so after the
            // delete only "new" is left for Ann.
            new EmployeeService().SaveRosterSMS(new RosterSMS { EmployeeId = employeeId, CentreId = hotel.CentreId, WeekEnding = DateTime.Today.AddDays(-1), RosterInfo = "old" });
            new EmployeeService().SaveRosterSMS(new RosterSMS { EmployeeId = employeeId, CentreId = hotel.CentreId, WeekEnding = DateTime.Today.AddDays(6), RosterInfo = "new" });
            SMSMethods.DeleteOldRosterSMS();
            Assert.Equal("new", Database.Scalar("select string_agg(RosterInfo, ',') from RosterSMS where EmployeeID = @p0", employeeId));
        }
    }
}
