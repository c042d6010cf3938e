/*
 * Builds a feedback email about one employee at a site. The constructor loads the site's
 * employee-feedback template and collects To, Cc and Bcc recipients from its comma-separated
 * lists. It then looks up the site's general manager and the employee, and passes the template,
 * subject, recipients and parameters to the base class through LoadTemplate. PrepareAddresses and
 * PrepareParameters run inside that call, so every field they read must already be set. The
 * general manager is added as a further To recipient when an email address is on record.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Net.Mime;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    public class EmployeeFeedbackMailer : BaseMailer
    {
        /// <summary>
        /// Recipients collected in the constructor, kept apart from the base collection until
        /// PrepareAddresses copies them in.
        /// </summary>
        private EmailAddressCollection _addresses;
        private DateTime _ratingDate;
        private int _rating;
        private string _complaint;

        private EmployeeDetails _generalManager;
        private Employee _employee;

        private string _templateData = string.Empty;

        #region Constructors

        public EmployeeFeedbackMailer(int siteId, int employeeId, DateTime ratingDate, int rating, string complaint) : base(siteId)
        {
            // Every failure, including a missing template, manager or employee, is passed on to
            // the caller.
            try
            {
                MailTemplate mailTemplate = MailMethods.GetMailTemplate(siteId, (int)MailTemplateType.EmployeeFeedback);

                if (mailTemplate == null)
                {
                    throw new Exception("Can not get Employee Feedback email template");
                }
                else
                {
                    _addresses = new EmailAddressCollection();

                    // Only empty pieces are skipped, so "a,,b," gives two recipients, a and b.
                    // Pieces are added as written, without trimming.
                    string[] addresses = mailTemplate.To.Split(new char[] {','});
                    for (int i = 0; i < addresses.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(addresses[i]))
                        {
                            _addresses.Add(new EmailAddress(addresses[i], EmailAddressType.To));
                        }
                    }

                    addresses = mailTemplate.CC.Split(new char[] { ',' });
                    for (int i = 0; i < addresses.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(addresses[i]))
                        {
                            _addresses.Add(new EmailAddress(addresses[i], EmailAddressType.Cc));
                        }
                    }

                    addresses = mailTemplate.BCC.Split(new char[] { ',' });
                    for (int i = 0; i < addresses.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(addresses[i]))
                        {
                            _addresses.Add(new EmailAddress(addresses[i], EmailAddressType.Bcc));
                        }
                    }

                    // .Value throws when the site has no general manager id, which the catch below
                    // passes on to the caller.
                    int generalManagerId = EmployeeMethods.GetSiteGeneralManagerID(siteId).Value;
                    // Both lookups run before either null check, so when both come back null the
                    // general manager message is the one thrown.
                    _generalManager = EmployeeMethods.GetEmployeeDetails(generalManagerId);
                    _employee = EmployeeMethods.GetEmployee(employeeId);

                    if (_generalManager == null)
                    {
                        throw new Exception("There is no general manager information");
                    }
                    if (_employee == null)
                    {
                        throw new Exception("There is no employee information");
                    }

                    // A manager with no email address still supplies the name parameters; only the
                    // recipient is left out.
                    if (!string.IsNullOrEmpty(_generalManager.EmailAddress))
                    {
                        _addresses.Add(new EmailAddress(_generalManager.EmailAddress, EmailAddressType.To));
                    }

                    // These are assigned before LoadTemplate because PrepareParameters, called as
                    // one of its arguments, reads them.
                    _templateData = mailTemplate.TemplateData;
                    _ratingDate = ratingDate;
                    _rating = rating;
                    _complaint = complaint;

                    LoadTemplate(_templateData, PrepareAddresses(), mailTemplate.Subject,
                        PrepareParameters());
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Prepares the addresses for mailer.
        /// </summary>
        /// <returns></returns>
        public override EmailAddressCollection PrepareAddresses()
        {
            // Appends to the collection held by the base class rather than a new one, and returns
            // that same object.
            EmailAddressCollection addresses = _addressCollection;

            // add the additional addresses
            foreach (EmailAddress address in _addresses)
            {
                addresses.Add(address);
            }

            return addresses;
        }

        /// <summary>
        /// Prepares the parameters for mailer
        /// </summary>
        /// <returns></returns>
        public override MailParameterCollection PrepareParameters()
        {
            MailParameterCollection parameters = _parameterCollection;
            // The general manager and employee are read unchecked here; the constructor's null
            // checks run before this method.
            parameters.Add("GM_FIRST_NAME", _generalManager.FirstName, true);
            parameters.Add("GM_LAST_NAME", _generalManager.LastName, true);
            parameters.Add("EMPLOYEE_FIRST_NAME", _employee.FirstName, true);
            parameters.Add("EMPLOYEE_LAST_NAME", _employee.LastName, true);
            // The slashes in this custom format become the current culture's date separator. Day
            // and month are padded to two digits, so day 5 prints as "05".
            parameters.Add("RATING_DATE", _ratingDate.ToString("dd/MM/yyyy"), false);
            // The "d" format writes the integer in plain decimal, so 4 gives "4" and -2 gives
            // "-2".
            parameters.Add("RATING", _rating.ToString("d"), false);
            parameters.Add("COMPLAINT", _complaint, true);

            return parameters;
        }

    }

}
