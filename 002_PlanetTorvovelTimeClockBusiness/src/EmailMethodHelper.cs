using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// Represents a mail parameter.
    /// </summary>
    public class MailParameter
    {
        /// <summary>
        /// Mail parameter name
        /// </summary>
        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Mail parameter value
        /// </summary>        
        private string _value = string.Empty;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Indicates whether the value is HTML encoded
        /// </summary>
        private bool _htmlEncode;

        /// <summary>
        /// Initiates new instance of this class.
        /// </summary>
        public MailParameter(string name, string value, bool htmlEncode)
        {
            // Name is stored exactly as given.
            _name = name;
            _value = value;
            _htmlEncode = htmlEncode;
            // Encoding happens only here in the constructor. A value later assigned through the
            // Value setter is stored without encoding.
            if (_htmlEncode)
            {
                // HtmlEncode returns null for a null input, so a null value stays null.
                _value = System.Web.HttpUtility.HtmlEncode(_value);
            }
        }
    }

    /// <summary>
    /// Represents a collection of mail parameters. This class inherits from List(Of MailParameter).
    /// </summary>
    public class MailParameterCollection : List<MailParameter>
    {
        /// <summary>
        /// Adds a new parameter to the collection.
        /// </summary>        
        /// <param name="value">Parameter value</param>        
        /// <param name="name">Parameter name</param>
        public void Add(string name, string value, bool htmlEncode)
        {
            // This overload exists so callers can add a parameter without building a MailParameter
            // themselves. The encoding rule of the constructor still applies.
            MailParameter param = new MailParameter(name, value, htmlEncode);
            this.Add(param);
        }
    }

    /// <summary>
    /// Identifies the sender or the recipient (or recipients) of the mail message.
    /// </summary>
    public class EmailAddress
    {
        /// <summary>
        /// Email address type - To; Cc; Bcc; or From. The default is To.
        /// </summary>
        private EmailAddressType _type = EmailAddressType.To;
        public EmailAddressType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Email address in string format.
        /// </summary>
        private string _value = string.Empty;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Identifies the sender or the recipient (or recipients) of the mail message.
        /// </summary>
        /// <param name="value">Email address</param>
        /// <param name="type">Email address type - To, Cc, Bcc, or From</param>
        public EmailAddress(string value, EmailAddressType type)
        {
            // The constructor always sets the type, so the To default only applies to an instance
            // whose type field is never set this way.
            _type = type;
            _value = value;
        }
    }

    /// <summary>
    /// Represents a collection of email address. This class inherits from List(Of EmailAddress).
    /// </summary>
    public class EmailAddressCollection : List<EmailAddress>
    {
        /// <summary>
        /// Add a new email address to the collection.
        /// </summary>
        /// <param name="value">Email address</param>
        /// <param name="type">Email address type - To, Cc, Bcc, or From</param>
        public void Add(string value, EmailAddressType type)
        {
            // Addresses are not validated or de-duplicated when added, so the same address can
            // appear more than once and with different types.
            EmailAddress mailAddress = new EmailAddress(value, type);
            this.Add(mailAddress);
        }
    }

    /// <summary>
    /// SMTP server information.
    /// </summary>
    public class SmtpMailSetting
    {
        /// <summary>
        /// SMTP server name
        /// </summary>
        private string _host = string.Empty;
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        /// <summary>
        /// SMTP server port number
        /// </summary>
        private int _port;
        /// <summary>
        /// Port is 0 when the parameterless constructor is used, so it must be set before the
        /// setting is used to connect.
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <summary>
        /// Email account used to authenticate with SMTP server
        /// </summary>
        private string _username = string.Empty;
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// Password used to authenticate with SMTP server
        /// </summary>
        private string _password = string.Empty;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Indicates whether the SMTP server supports secure socket layer (SSL)
        /// </summary>
        private bool _enableSSL;
        public bool EnableSSL
        {
            get { return _enableSSL; }
            set { _enableSSL = value; }
        }

        /// <summary>
        /// Initiates new instance of this class.
        /// </summary>
        public SmtpMailSetting()
        {
        }

        /// <summary>
        /// Initiates new instance of this class.
        /// </summary>
        /// <param name="host">SMTP server name</param>
        /// <param name="port">SMTP server port number</param>
        public SmtpMailSetting(string host, int port)
        {
            // The two-argument constructor leaves Username and Password empty and EnableSSL false.
            _host = host;
            _port = port;
        }
        /// <summary>
        /// Initiates new instance of this class.
        /// </summary>
        /// <param name="host">SMTP server name</param>
        /// <param name="port">SMTP server port number</param>
        /// <param name="username">Email account used to authenticate with SMTP server</param>
        /// <param name="password">Password used to authenticate with SMTP server</param>
        /// <param name="enableSSL">Indicates whether the SMTP server supports secure socket layer (SSL)</param>        
        public SmtpMailSetting(string host, int port, string username, string password, bool enableSSL)
        {
            _host = host;
            _port = port;
            _username = username;
            _password = password;
            _enableSSL = enableSSL;
        }
    }

    /// <summary>
    /// Email address type.
    /// </summary>
    public enum EmailAddressType
    {
        /// <summary>
        /// The numeric values are explicit, so stored or serialised values stay stable if the
        /// members are reordered.
        /// </summary>
        From = 0,
        To = 1,
        Cc = 2,
        Bcc = 3
    }
}
