/*
 * A MailMessage that also carries its SMTP settings and a template string. LoadTemplate fills the
 * subject, recipients and body in a fixed order, replacing #Name# placeholders before the body is
 * set. Send then opens an SmtpClient from the stored settings and sends the message itself.
 */
using System;
using Planet.Torvovel.TimeClock.Common;
using System.Net.Mail;

namespace Planet.Torvovel.TimeClock.Business
{
    public class Mailer : MailMessage
    {
        /// <summary>
        /// Working copy of the template. Placeholder replacement and line-break conversion rewrite
        /// it in place before it becomes Body.
        /// </summary>
        private string _templateData = string.Empty;
        private SmtpMailSetting _mailSettings = new SmtpMailSetting();

        public string TemplateData
        {
            get
            {
                return _templateData;
            }
            set
            {
                _templateData = value;
            }
        }

        public SmtpMailSetting MailSettings
        {
            get
            {
                return _mailSettings;
            }
            set
            {
                _mailSettings = value;
            }
        }

        /// <summary>
        /// HTML is the default body format. Callers may change IsBodyHtml before LoadTemplate,
        /// because ParseBody reads it.
        /// </summary>
        public Mailer()
        {
            IsBodyHtml = true;
        }

        public Mailer(SmtpMailSetting mailSettings)
        {
            IsBodyHtml = true;
            _mailSettings = mailSettings;
        }

        private void ParseSubject(string subject)
        {
            // A null subject throws here, since Trim is called on it.
            Subject = subject.Trim();
        }

        private void ParseAddresses(EmailAddressCollection addresses)
        {
            // Only To, CC and Bcc are cleared. From is overwritten by each From entry, so the last
            // one in the collection wins. Entries of any other type are skipped, and an address
            // that MailAddress cannot parse throws.
            To.Clear();
            CC.Clear();
            Bcc.Clear();

            foreach (EmailAddress address in addresses)
            {
                switch(address.Type)
                {
                    case EmailAddressType.From:
                        From = new MailAddress(address.Value);
                        break;
                    case EmailAddressType.To:
                        To.Add(new MailAddress(address.Value));
                        break;
                    case EmailAddressType.Cc:
                        CC.Add(new MailAddress(address.Value));
                        break;
                    case EmailAddressType.Bcc:
                        Bcc.Add(new MailAddress(address.Value));
                        break;
                    default:
                        break;
                }
            }
        }

        private void ParseParameters(MailParameterCollection parameters)
        {
            foreach(MailParameter parameter in parameters)
            {                
               // Each parameter replaces every occurrence of its name wrapped in hashes: Name
               // "Total" turns "#Total#" into its value. Replacement is case-sensitive and runs in
               // collection order.
               _templateData = _templateData.Replace(string.Format("#{0}#", parameter.Name), parameter.Value);
            }
        }

        private void ParseBody()
        {
            if (IsBodyHtml)
                _templateData = _templateData.Replace("\r\n", "\r").Replace("\r", "<br/>");
            Body = _templateData; //from MailMessage class
        }

        public void LoadTemplate(string templateData, EmailAddressCollection addresses, string subject, MailParameterCollection parameters)
        {
            _templateData = templateData;

            ParseSubject(subject);
            ParseAddresses(addresses);
            // Parameters are replaced before ParseBody, so substituted values get the same
            // line-break conversion.
            ParseParameters(parameters);
            ParseBody();
        }

        public void Send()
        {
            System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient(_mailSettings.Host, _mailSettings.Port);
                
                // The SSL flag is always applied. Credentials are applied only when both username
                // and password are non-empty. Otherwise the client connects with default credentials.
                smtpClient.EnableSsl = _mailSettings.EnableSSL;
                if ((_mailSettings.Username != string.Empty) && (_mailSettings.Password != string.Empty))
                {
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.Credentials = new System.Net.NetworkCredential(_mailSettings.Username, _mailSettings.Password);
                }

                smtpClient.Send(this);
        }
    }
}
