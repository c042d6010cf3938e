/*
 * Exposes mail settings, mail services, mail templates and the sending of payroll and employee
 * feedback emails as WCF operations. Every operation passes its arguments straight to the matching
 * static MailMethods call and returns that call's result unchanged, so any checks and storage
 * happen there. The save operations take the acting user as an argument from the caller.
 */
namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    using Planet.Torvovel.TimeClock.Business;
    using Planet.Torvovel.TimeClock.Common;
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Activation;

    /// <summary>
    /// Allowed lets the service run whether or not ASP.NET compatibility mode is switched on for
    /// the host.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common"), AspNetCompatibilityRequirements(RequirementsMode=AspNetCompatibilityRequirementsMode.Allowed)]
    public class MailService
    {
        [OperationContract]
        public MailSettings GetMailSettings(int? organisationId, int? siteId)
        {
            return MailMethods.GetMailSettings(organisationId, siteId);
        }

        /// <summary>
        /// The acting user is whatever string the caller sends; it is not read from Role, as
        /// OrganisationService does for most of its saves.
        /// </summary>
        [OperationContract]
        public void SaveMailSettings(MailSettings mailSetting, string currentUser)
        {
            MailMethods.SaveMailSettings(mailSetting, currentUser);
        }

        [OperationContract]
        public TimeClock.Common.MailService GetMailService(int siteId)
        {
            return MailMethods.GetMailService(siteId);
        }

        [OperationContract]
        public void SaveMailService(TimeClock.Common.MailService mailService, string currentUser)
        {
            MailMethods.SaveMailService(mailService, currentUser);
        }

        [OperationContract]
        public List<MailTemplateType> ListMailTemplateType()
        {
            return MailMethods.ListMailTemplateType();
        }

        [OperationContract]
        public List<MailTemplate> ListMailTemplate(int siteId)
        {
            return MailMethods.ListMailTemplate(siteId);
        }

        [OperationContract]
        public string SendPayrollEmail(int siteId, int employeeId, DateTime payDate, decimal bonusAmount, string bonusReason)
        {
            return MailMethods.SendPayrollEmail(siteId, employeeId, payDate, bonusAmount, bonusReason);
        }

        [OperationContract]
        public string SendEmployeeFeedbackEmail(int siteId, int employeeId, DateTime ratingDate, int rating, string complaint)
        {
            return MailMethods.SendEmployeeFeedbackEmail(siteId, employeeId, ratingDate, rating, complaint);
        }

        [OperationContract]
        public List<SampleMailTemplate> ListSampleMailTemplate(string mailType, int mailTypeId)
        {
            return MailMethods.ListSampleMailTemplate(mailType, mailTypeId);
        }
    }
}
