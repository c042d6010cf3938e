/*
 * Static entry points for mail configuration and sending. Reads and writes of settings and
 * templates each create a fresh DataLayer and pass straight through to it. The Send methods build
 * a mailer object that loads its settings and addresses when it is constructed, then sends over
 * SMTP. Every Send method turns exceptions into a returned message, so callers test for an empty
 * string rather than catch anything. Overtime notifications are read once for a date range, split
 * by site and centre, and sent as one mail per site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ComponentModel;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public class MailMethods
    {
        /// <summary>
        /// Either id may be null. BaseMailer calls this first with a site id, then again with the
        /// site's organisation id if nothing came back.
        /// </summary>
        public static MailSettings GetMailSettings(int? organisationId, int? siteId)
        {
            DataLayer dLayer = new DataLayer();            

            return dLayer.GetMailSettings(organisationId, siteId);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveMailSettings(MailSettings mailSettings, string currentUser)
        {
            DataLayer dLayer = new DataLayer();

            dLayer.SaveMailSettings(mailSettings, currentUser);
        }

        /// <summary>
        /// Bundles the site-level settings, looked up with a null organisation id, with every
        /// template of the site. Unlike BaseMailer, no organisation fallback is tried here.
        /// </summary>
        public static MailService GetMailService(int siteId)
        {
            MailService mailService = new MailService();
            DataLayer dLayer = new DataLayer();

            mailService.MailSettings = dLayer.GetMailSettings(null, siteId);
            mailService.MailTemplates = dLayer.ListMailTemplate(siteId);

            return mailService;
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveMailService(MailService mailService, string currentUser)
        {
            DataLayer dLayer = new DataLayer();

            dLayer.SaveMailSettings(mailService.MailSettings, currentUser);

            // Settings are saved before the templates, and each template is saved in its own call
            // under the same user name.
            foreach (MailTemplate template in mailService.MailTemplates)
            {
                dLayer.SaveMailTemplate(template, currentUser);
            }
        }

        public static List<MailTemplateType> ListMailTemplateType()
        {
            DataLayer dLayer = new DataLayer();

            return dLayer.ListMailTemplateType();
        }

        public static MailTemplate GetMailTemplate(int siteId, int mailTemplateTypeId)
        {
            DataLayer dLayer = new DataLayer();

            return dLayer.GetMailTemplate(siteId, mailTemplateTypeId);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveMailTemplate(MailTemplate mailTemplate, string currentUser)
        {
            DataLayer dLayer = new DataLayer();

            dLayer.SaveMailTemplate(mailTemplate, currentUser);
        }

        public static List<MailTemplate> ListMailTemplate(int siteId)
        {
            DataLayer dLayer = new DataLayer();

            return dLayer.ListMailTemplate(siteId);
        }

        /// <summary>
        /// Returns an empty string on success, or text starting "Can not send email to payroll." on
        /// any failure, including failures in the PayrollMailer constructor. The three catch blocks
        /// build the same text. SmtpFailedRecipientException must come before SmtpException because
        /// it derives from it.
        /// </summary>
        public static string SendPayrollEmail(int siteId, int employeeId, DateTime payDate, decimal bonusAmount, string bonusReason)
        {
            string outcome = string.Empty;
            PayrollMailer wMailer;

            try
            {
                wMailer = new PayrollMailer(siteId, employeeId, payDate, bonusAmount, bonusReason);
                wMailer.Send();
            }
            catch (System.Net.Mail.SmtpFailedRecipientException ex)
            {
                outcome = string.Format("Can not send email to payroll. {0}", ex.Message);
            }
            catch (System.Net.Mail.SmtpException ex)
            {
                outcome = string.Format("Can not send email to payroll. {0}", ex.Message);
            }
            catch (System.Exception ex)
            {
                outcome = string.Format("Can not send email to payroll. {0}", ex.Message);
            }

            return outcome;
        }

        /// <summary>
        /// Same pattern as SendPayrollEmail: an empty string on success, otherwise the feedback
        /// failure text with the exception message appended.
        /// </summary>
        public static string SendEmployeeFeedbackEmail(int siteId, int employeeId, DateTime ratingDate, int rating, string complaint)
        {
            string outcome = string.Empty;
            EmployeeFeedbackMailer efMailer;

            try
            {
                efMailer = new EmployeeFeedbackMailer(siteId, employeeId, ratingDate, rating, complaint);
                efMailer.Send();
            }
            catch (System.Net.Mail.SmtpFailedRecipientException ex)
            {
                outcome = string.Format("Can not send employee feedback to GM of the site. {0}", ex.Message);
            }
            catch (System.Net.Mail.SmtpException ex)
            {
                outcome = string.Format("Can not send employee feedback to GM of the site. {0}", ex.Message);
            }
            catch (System.Exception ex)
            {
                outcome = string.Format("Can not send employee feedback to GM of the site. {0}", ex.Message);
            }

            return outcome;
        }

        public static List<SampleMailTemplate> ListSampleMailTemplate(string mailType, int mailTypeId)
        {
            DataLayer dLayer = new DataLayer();
            return dLayer.ListSampleMailTemplate(mailType, mailTypeId);
        }
        
        /// <summary>
        /// The returned text names the site and the kind of exception caught. This tells apart a
        /// failed recipient, any other SMTP error and any other error, such as missing mail
        /// settings thrown from the BaseMailer constructor.
        /// </summary>
        public static string SendNotificationEmail(int siteId, string subject, string content, bool isBodyHtml, EmailAddressCollection addressesCollection)
        {
            string outcome = string.Empty;
            NotificationMailer n_Mailer;

            try
            {
                //the mailer basically calls the template to send mail to the addressCollection.
                n_Mailer = new NotificationMailer(siteId, subject, content, isBodyHtml, addressesCollection);
                n_Mailer.Send();
            }
            catch (System.Net.Mail.SmtpFailedRecipientException ex)
            {
                outcome = string.Format("Can not send email: siteId {0}. SmtpFailedRecipientException: {1}", siteId, ex.Message);
            }
            catch (System.Net.Mail.SmtpException ex)
            {
                outcome = string.Format("Can not send email: siteId {0}. SmtpException: {1}", siteId, ex.Message);
            }
            catch (System.Exception ex)
            {
                outcome = string.Format("Can not send email: siteId {0}. Exception: {1}", siteId, ex.Message);
            }

            return outcome;
        }

        /// <summary>
        /// Sends one OvertimeMailer per site found in the range. It returns the joined failure
        /// messages, or an empty string when every send succeeds or there are no notifications.
        /// </summary>
        public static string SendOvertimeNotificationEmails(DateTime fromDate, DateTime toDate)
        {
            var overtimeNotifications = new DataLayer().ListOvertimeNotification(fromDate, toDate);

            // The Select is an identity projection, so this is just the groups keyed by site.
            var siteNotifications = overtimeNotifications.GroupBy(n => n.SiteId)
                .Select(nSite => nSite);

            string outcome = string.Empty;
            foreach (var nSite in siteNotifications)
            {
                // Failures from every site are collected in the outcome, so a later success does
                // not hide an earlier failure.
                int siteId = nSite.Key;

                try
                {
                    // Maps each centre name to its distinct employee names. For rows (site 1,
                    // centre A, E1), (1, A, E1) and (1, B, E2), the dictionary is {A: [E1], B:
                    // [E2]}. A null centre name makes ToDictionary throw, which lands in the
                    // general catch for this site.
                    var centreNotifications = nSite.GroupBy(n => n.CentreName)
                        .Select(cGroup => cGroup)
                        .ToDictionary(x => x.Key, x => x.Select(e => e.EmployeeName).Distinct().ToList());

                    OvertimeMailer n_Mailer = new OvertimeMailer(siteId, fromDate, toDate, centreNotifications);
                    n_Mailer.Send();
                }
                catch (System.Net.Mail.SmtpFailedRecipientException ex)
                {
                    // Messages are joined with a single space, and the first one gets no leading
                    // space.
                    outcome += (outcome.Length > 0 ? " " : string.Empty) + string.Format("Can not send email: siteId {0}. SmtpFailedRecipientException: {1}", siteId, ex.Message);
                }
                catch (System.Net.Mail.SmtpException ex)
                {
                    outcome += (outcome.Length > 0 ? " " : string.Empty) + string.Format("Can not send email: siteId {0}. SmtpException: {1}", siteId, ex.Message);
                }
                catch (System.Exception ex)
                {
                    outcome += (outcome.Length > 0 ? " " : string.Empty) + string.Format("Can not send email: siteId {0}. Exception: {1}", siteId, ex.Message);
                }
            }

            return outcome;
        }
    }
}
