using System;
using System.Linq;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;
using WebMailService = Planet.Torvovel.TimeClock.Web.UI.Services.MailService;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// The mail jobs end to end across the areas that each part of them rests on.
    /// </summary>
    public class VerifyMailReportsTests
    {
        /// <summary>
        /// A site without mail settings of its own sends its feedback mail with the
        /// settings of its organisation, to the template's recipients and the site's
        /// general manager, found by job title, with the template filled in; the site's
        /// template is saved with the site's mail service, which holds no settings of its own.
        /// </summary>
        [Fact]
        public void AFeedbackMailGoesWithTheOrganisationsSettingsToTheGeneralManagerFilledIn()
        {
            string name = Guid.NewGuid().ToString("N").Substring(0, 8);
            Organisation organisation = new Organisation { Name = "Org " + name, CreatedBy = "setup" };
            General.SaveRecord(organisation);
            Site site = new Site { Name = "Lodge " + name, OrganisationId = (int)organisation.RecordId, CreatedBy = "setup" };
            General.SaveRecord(site);
            int siteId = (int)site.RecordId;
            EmployeeService employees = new EmployeeService();
            Employee gm = employees.SaveEmployee(new Employee { FirstName = "Gail", LastName = "Marsh", SiteId = siteId, CreatedBy = "setup" });
            Employee ben = employees.SaveEmployee(new Employee { FirstName = "Ben", LastName = "Baker", SiteId = siteId, CreatedBy = "setup" });
            employees.SaveEmployeeDetails(new EmployeeDetails { EmployeeId = gm.EmployeeId, FirstName = "Gail", LastName = "Marsh",
                JobTitle = "General Manager", EmailAddress = "gail@example.test" }, "setup");
            new WebMailService().SaveMailSettings(new MailSettings { OrganisationId = (int)organisation.RecordId, MailServer = "127.0.0.1",
                MailPort = 2606, MailSender = "org@example.test", MailUsername = "", MailPassword = "" }, "setup");
            WebMailService mailService = new WebMailService();
            TimeClock.Common.MailService siteMail = mailService.GetMailService(siteId);
            siteMail.MailTemplates.Add(new MailTemplate { MailTemplateTypeId = MailTemplateType.EmployeeFeedback, SiteId = siteId, Subject = "Feedback",
                TemplateData = "Dear #GM_FIRST_NAME# #GM_LAST_NAME#,\r\n#EMPLOYEE_FIRST_NAME# #EMPLOYEE_LAST_NAME# was rated #RATING#: #COMPLAINT#",
                To = "desk@example.test,", CC = "", BCC = "" });
            mailService.SaveMailService(siteMail, "setup");

            EmployeeFeedbackMailer mail = new EmployeeFeedbackMailer(siteId, ben.EmployeeId, new DateTime(2027, 3, 6), 4, "Slow <service>");

            Assert.Equal("org@example.test", mail.From.Address);
            Assert.Equal(2606, mail.MailSettings.Port);
            Assert.Equal(new[] { "desk@example.test", "gail@example.test" }, mail.To.Select(a => a.Address));
            Assert.Equal("Dear Gail Marsh,<br/>Ben Baker was rated 4: Slow &lt;service&gt;", mail.Body);
        }
    }
}
