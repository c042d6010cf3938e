/*
 * BaseMailer looks up SMTP settings for a site, falling back to its organisation's settings. It
 * adds the configured sender to the address list before any subclass constructor body runs.
 * Subclasses then build their own addresses and parameters through the two abstract methods and
 * pass them to LoadTemplate. NotificationMailer does this with a subject, content and recipients
 * supplied by the caller.
 */
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    public abstract class BaseMailer : Mailer
    {
        protected int _siteId;
        protected MailParameterCollection _parameterCollection = new MailParameterCollection();
        protected EmailAddressCollection _addressCollection = new EmailAddressCollection();
        protected string _subject = string.Empty;
        protected MailSettings _settings;

        public BaseMailer(int siteId)
        {
            _siteId = siteId;
            
            // InitializeSettings must run first, because InitializeParameters reads
            // _settings.MailSender.
            InitializeSettings();
            InitializeParameters();
        }

        private void InitializeSettings()
        {
            _settings = MailMethods.GetMailSettings(null, _siteId);

            // The site is fetched even when site-level settings exist; its OrganisationId is the
            // key for the fallback lookup.
            Site site = SiteMethods.GetSite(_siteId);
            if (_settings == null) 
                _settings = MailMethods.GetMailSettings(site.OrganisationId , null);

            // When neither level has settings, this exception reaches the caller of the subclass
            // constructor, and the MailMethods Send methods report it as text.
            if (_settings == null)
                throw new System.Exception("Can not get mail settings");

            string host = _settings.MailServer;
            int port = _settings.MailPort;
            string username = _settings.MailUsername;
            string password = _settings.MailPassword;
            bool enableSSL = _settings.MailSSLRequired;

            SmtpMailSetting mailSettings = new SmtpMailSetting(host, port, username, password, enableSSL);

            MailSettings = mailSettings;
        }

        /// <summary>
        /// Default from address.
        /// </summary>
        private void InitializeParameters()
        {
            _addressCollection.Add(_settings.MailSender, EmailAddressType.From);
        }

        public abstract EmailAddressCollection PrepareAddresses();
        public abstract MailParameterCollection PrepareParameters();
    }

    public class NotificationMailer : BaseMailer
    {
        private EmailAddressCollection _addresses;
        private string _templateData = string.Empty;
        
        public NotificationMailer(int siteId, string subject, string content, bool isBodyHtml, EmailAddressCollection addressesCollection)
            : base(siteId)
        {
            // Any failure while building the message is passed on to the caller, so an
            // incomplete message is never returned.
            try
            {
                _addresses = new EmailAddressCollection();
                _addresses = addressesCollection;

                _templateData = content;
                // Set before LoadTemplate, because ParseBody converts line breaks only for HTML
                // bodies.
                IsBodyHtml = isBodyHtml;

                LoadTemplate(content, PrepareAddresses(), subject, PrepareParameters());
            }
            catch
            {
                //pass this error on to the caller
                throw;
            }
        }

        public override EmailAddressCollection PrepareAddresses()
        {
            // Adds to the inherited collection itself, after the default From entry. A From
            // address in the caller's list therefore replaces the configured sender, since
            // ParseAddresses keeps the last From.
            EmailAddressCollection addressCollection = _addressCollection;

            foreach (EmailAddress address in _addresses)
            {
                addressCollection.Add(address);
            }

            return addressCollection;
        }

        public override MailParameterCollection PrepareParameters()
        {
            // Nothing in this class adds parameters, so #Name# placeholders in the content are
            // sent as written.
            MailParameterCollection parameterCollection = _parameterCollection;            

            return parameterCollection;
        }        
    }
}
