/*
 * Builds an overtime notification email for a site, covering a date range and a set of employees
 * grouped by centre. The constructor loads the site's overtime template, collects To, Cc and Bcc
 * recipients from its comma-separated lists, and stores the range and the grouping. It then hands
 * everything to the base class through LoadTemplate. PrepareAddresses and PrepareParameters run
 * inside that call and read the stored fields. The grouping is flattened into one multi-line text
 * parameter.
 */
using System;
using System.Text;
using System.Web;
using System.Net.Mail;
using System.Net.Mime;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    public class OvertimeMailer : BaseMailer
    {
        private EmailAddressCollection _addresses;
        private DateTime _fromDate;
        private DateTime _toDate;
        private string _templateData = string.Empty;
        /// <summary>
        /// Maps a centre name to the employee lines shown under it; both keys and values go into
        /// the mail text as they are.
        /// </summary>
        private Dictionary<string, List<string>> _employeesPerCentreList;

        #region Constructors

        public OvertimeMailer(int siteId, DateTime fromDate, DateTime toDate, Dictionary<string, List<string>> employeesPerCentreList) : base(siteId)
        {
            // Any failure here, including a missing template, is passed on to the caller, so the
            // object is never constructed without a loaded template.
            try
            {
                MailTemplate mailTemplate = MailMethods.GetMailTemplate(siteId, (int)MailTemplateType.OvertimeNotification);

                if (mailTemplate == null)
                {
                    throw new Exception("Can not get Overtime Notification email template");
                }
                else
                {
                    _addresses = new EmailAddressCollection();

                    // Only empty pieces are dropped, so "a,,b," adds a and b. Nothing is trimmed.
                    string[] addresses = mailTemplate.To.Split(new char[] { ',' });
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

                    // These fields must be set before LoadTemplate, because PrepareParameters
                    // reads them; a null employeesPerCentreList throws there and is passed on by
                    // the catch.
                    _fromDate = fromDate;
                    _toDate = toDate;
                    _employeesPerCentreList = employeesPerCentreList;

                    LoadTemplate(mailTemplate.TemplateData, PrepareAddresses(), mailTemplate.Subject,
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
            // Adds the template recipients to the collection held by the base class and returns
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
            // An empty dictionary leaves this empty, so EMPLOYEE_LIST becomes an empty string. A
            // centre with no employees still contributes its own name line.
            StringBuilder employeesList = new StringBuilder();

            foreach (string centre in _employeesPerCentreList.Keys)
            {
                // Every centre opens and closes with a line break, so consecutive centres are
                // separated by a blank line. For example, A with x and y, then B with z, gives
                // break, A, break, x, break, y, break, break, B, break, z, break.
                employeesList.AppendLine();
                employeesList.Append(centre);

                foreach (string employee in _employeesPerCentreList[centre])
                {
                    employeesList.AppendLine();
                    employeesList.Append(employee);
                }
                
                employeesList.AppendLine();
            }
            
            // The dates and the flattened list are added to the base class's parameter collection,
            // which is then returned.
            MailParameterCollection parameters = _parameterCollection;

            // The slashes take the current culture's date separator, and day and month are padded
            // to two digits.
            parameters.Add("FROM_DATE", _fromDate.ToString("dd/MM/yyyy"), false);
            parameters.Add("TO_DATE", _toDate.ToString("dd/MM/yyyy"), false);
            parameters.Add("EMPLOYEE_LIST", employeesList.ToString(), true);

            return parameters;
        }

    }
}
