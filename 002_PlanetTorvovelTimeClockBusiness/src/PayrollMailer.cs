/*
 * Builds a payroll email about an employee's bonus at one site. The constructor loads the site's
 * mail template with id 1, turns its comma-separated To, CC and BCC lists into addresses and loads
 * the employee. It then passes the template body, subject, addresses and parameters to the base
 * LoadTemplate. The two overrides feed LoadTemplate, so the fields they read must be set before it
 * is called. A missing template or a missing employee throws from the constructor.
 */
using System;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
 
namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// Payroll mailer
    /// </summary>
    public class PayrollMailer : BaseMailer
    {
        /// <summary>
        /// Addresses parsed from the template, kept apart from the base collection until
        /// PrepareAddresses copies them in.
        /// </summary>
        private EmailAddressCollection _addresses;
        private string _templateData = string.Empty;
 
        // to use for parameter of mail.
        private DateTime _payDate;
        private decimal _bonusAmount;
        private string _bonusReason;
        private Employee _employee;
 
        /// <summary>
        /// Mailer for send to Payroll when someone has bonus
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="employeeId"></param>
        /// <param name="payDate"></param>
        /// <param name="bonusAmount"></param>
        /// <param name="bonusReason"></param>
        public PayrollMailer(int siteId, int employeeId, DateTime payDate, decimal bonusAmount, string bonusReason)
            : base(siteId)
        {
            try
            {
                // email infor
                MailTemplate template = MailMethods.GetMailTemplate(siteId, 1);
                if (template == null)
                {
                    throw (new Exception("Can not get Payroll email template"));
                }
                _addresses = new EmailAddressCollection();
                // Split does not trim, so an entry after a comma keeps any leading space; empty
                // entries from doubled or trailing commas are skipped.
                string[] mails = template.To.Split(new char[] { ',' });
                for (int i = 0; i < mails.Length; i++)
                {
                    if (!string.IsNullOrEmpty(mails[i]))
                    {
                        _addresses.Add(new EmailAddress(mails[i], EmailAddressType.To));
                    }
                }
                mails = template.CC.Split(new char[] { ',' });
                for (int i = 0; i < mails.Length; i++)
                {
                    if (!string.IsNullOrEmpty(mails[i]))
                    {
                        _addresses.Add(new EmailAddress(mails[i], EmailAddressType.Cc));
                    }
                }
                mails = template.BCC.Split(new char[] { ',' });
                for (int i = 0; i < mails.Length; i++)
                {
                    if (!string.IsNullOrEmpty(mails[i]))
                    {
                        _addresses.Add(new EmailAddress(mails[i], EmailAddressType.Bcc));
                    }
                }
 
                // email parameter
                _employee = EmployeeMethods.GetEmployee(employeeId);
                if (_employee == null)
                {
                    throw new Exception("There is no employee information");
                }
                _templateData = template.TemplateData;
                _payDate = payDate;
                _bonusAmount = bonusAmount;
                _bonusReason = bonusReason;
 
                // Called only after every field is set, because PrepareAddresses and
                // PrepareParameters read them; the base constructor has already run with siteId.
                LoadTemplate(_templateData, PrepareAddresses(), template.Subject, PrepareParameters());
            }
            catch
            {
                throw;
            }
        }
 
        public override EmailAddressCollection PrepareAddresses()
        {
            // Appends into the inherited _addressCollection and returns that same instance, so
            // each call adds the template addresses again.
            EmailAddressCollection addresses = _addressCollection;
            foreach (EmailAddress item in _addresses)
            {
                addresses.Add(item);
            }
            return addresses;
        }
		
        public override MailParameterCollection PrepareParameters()
        {
            MailParameterCollection parameterList = _parameterCollection;
 
            parameterList.Add("FIRST_NAME", _employee.FirstName, true);
            parameterList.Add("LAST_NAME", _employee.LastName, true);
            // The date is written day/month/year with the culture's date separator, and the amount
            // uses the current culture's currency format, so 150 may read as $150.00.
            parameterList.Add("PAY_DATE", _payDate.ToString("dd/MM/yyyy"), false);
            parameterList.Add("BONUS_AMT", _bonusAmount.ToString("c"), false);
            parameterList.Add("BONUS_REASON", _bonusReason, true);
 
            return parameterList;
        }
    }
}
