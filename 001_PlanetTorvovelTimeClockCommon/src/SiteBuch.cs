/*
 * Holds one site's settings as a serializable object that notifies listeners of changes. The
 * settings are the site id, a property code and names, SMS account details and an activation flag,
 * and mail server settings: host, port, credentials, sender and an SSL flag. Each setter writes
 * its field and calls RaisePropertyChanged, which forwards the property name to any
 * PropertyChanged subscribers. ColumnNames gives the column behind each property, spelled the same
 * as the property.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteBuch : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Plain Int32 key, so a new object reports site 0 until SiteId is set.
        /// </summary>
        private Int32 _siteId;
        /// <summary>
        /// String settings start as null, not empty, until assigned.
        /// </summary>
        private String _propCode;
        private String _name;
        private String _competitionPropName;
        private String _sMSUsername;
        private String _sMSPassword;
        /// <summary>
        /// Defaults to false on a new object.
        /// </summary>
        private Boolean _sMSActivated;
        private String _mailServer;
        /// <summary>
        /// Defaults to 0 on a new object. Nothing in this class checks that the port lies in a
        /// usable range.
        /// </summary>
        private Int32 _mailPort;
        private String _mailUsername;
        private String _mailPassword;
        private String _mailSender;
        /// <summary>
        /// Defaults to false on a new object.
        /// </summary>
        private Boolean _mailSSLRequired;
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        /// <value>The SiteId.</value>
        [DataMember]
        public Int32 SiteId
        {
            get { return _siteId; }
            set
            {
                // Int32 Equals compares by value, so reassigning the current site id raises
                // nothing.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the PropCode.
        /// </summary>
        /// <value>The PropCode.</value>
        [DataMember]
        public String PropCode
        {
            get { return _propCode; }
            set
            {
                // Compares references, not text. An equal code in a different string instance
                // still counts as a change and raises PropertyCode's event.
                if (!object.ReferenceEquals(PropCode, value))
                {
                    _propCode = value;
                    this.RaisePropertyChanged("PropCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        [DataMember]
        public String Name
        {
            get { return _name; }
            set
            {
                // Same reference rule: setting the current instance again is ignored, and any
                // other instance is stored and announced.
                if (!object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the CompetitionPropName.
        /// </summary>
        /// <value>The CompetitionPropName.</value>
        [DataMember]
        public String CompetitionPropName
        {
            get { return _competitionPropName; }
            set
            {
                // Reference comparison, so an equal name in a new string instance still raises
                // CompetitionPropName.
                if (!object.ReferenceEquals(CompetitionPropName, value))
                {
                    _competitionPropName = value;
                    this.RaisePropertyChanged("CompetitionPropName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SMSUsername.
        /// </summary>
        /// <value>The SMSUsername.</value>
        [DataMember]
        public String SMSUsername
        {
            get { return _sMSUsername; }
            set
            {
                // Same reference rule as the other string settings here.
                if (!object.ReferenceEquals(SMSUsername, value))
                {
                    _sMSUsername = value;
                    this.RaisePropertyChanged("SMSUsername");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SMSPassword.
        /// </summary>
        /// <value>The SMSPassword.</value>
        [DataMember]
        public String SMSPassword
        {
            get { return _sMSPassword; }
            set
            {
                // The value is stored as given and serialized like any other DataMember.
                if (!object.ReferenceEquals(SMSPassword, value))
                {
                    _sMSPassword = value;
                    this.RaisePropertyChanged("SMSPassword");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SMSActivated.
        /// </summary>
        /// <value>The SMSActivated.</value>
        [DataMember]
        public Boolean SMSActivated
        {
            get { return _sMSActivated; }
            set
            {
                if (!object.ReferenceEquals(SMSActivated, value))
                {
                    _sMSActivated = value;
                    this.RaisePropertyChanged("SMSActivated");
                }
            }
        }

        /// <summary>
        /// Gets or sets the MailServer.
        /// </summary>
        /// <value>The MailServer.</value>
        [DataMember]
        public String MailServer
        {
            get { return _mailServer; }
            set
            {
                // Null over null is the same reference and raises nothing. A non-null host over
                // null always raises.
                if (!object.ReferenceEquals(MailServer, value))
                {
                    _mailServer = value;
                    this.RaisePropertyChanged("MailServer");
                }
            }
        }

        /// <summary>
        /// Gets or sets the MailPort.
        /// </summary>
        /// <value>The MailPort.</value>
        [DataMember]
        public Int32 MailPort
        {
            get { return _mailPort; }
            set
            {
                // Value comparison. For example, setting 25 over 25 raises nothing, while setting
                // 587 over 25 stores it and raises MailPort.
                if (!MailPort.Equals(value))
                {
                    _mailPort = value;
                    this.RaisePropertyChanged("MailPort");
                }
            }
        }

        /// <summary>
        /// Gets or sets the MailUsername.
        /// </summary>
        /// <value>The MailUsername.</value>
        [DataMember]
        public String MailUsername
        {
            get { return _mailUsername; }
            set
            {
                // Reference comparison, like the other string settings.
                if (!object.ReferenceEquals(MailUsername, value))
                {
                    _mailUsername = value;
                    this.RaisePropertyChanged("MailUsername");
                }
            }
        }

        /// <summary>
        /// Gets or sets the MailPassword.
        /// </summary>
        /// <value>The MailPassword.</value>
        [DataMember]
        public String MailPassword
        {
            get { return _mailPassword; }
            set
            {
                // The value is stored as given, with no transformation in this class.
                if (!object.ReferenceEquals(MailPassword, value))
                {
                    _mailPassword = value;
                    this.RaisePropertyChanged("MailPassword");
                }
            }
        }

        /// <summary>
        /// Gets or sets the MailSender.
        /// </summary>
        /// <value>The MailSender.</value>
        [DataMember]
        public String MailSender
        {
            get { return _mailSender; }
            set
            {
                // Reference comparison, like the other string settings.
                if (!object.ReferenceEquals(MailSender, value))
                {
                    _mailSender = value;
                    this.RaisePropertyChanged("MailSender");
                }
            }
        }

        /// <summary>
        /// Gets or sets the MailSSLRequired.
        /// </summary>
        /// <value>The MailSSLRequired.</value>
        [DataMember]
        public Boolean MailSSLRequired
        {
            get { return _mailSSLRequired; }
            set
            {
                // Value comparison on the flag. Only a change between false and true raises
                // MailSSLRequired.
                if (!MailSSLRequired.Equals(value))
                {
                    _mailSSLRequired = value;
                    this.RaisePropertyChanged("MailSSLRequired");
                }
            }
        }
        #endregion

        protected virtual void RaisePropertyChanged(String propertyName)
        {
            // The event field is null when nothing is subscribed, so the check avoids invoking
            // null.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Not a DataMember, so listeners are not serialized along with the settings.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Construct
        /// <summary>
        /// Sets nothing, so the port is 0, the flags are false and the strings are null.
        /// </summary>
        public SiteBuch()
        {
        }
        #endregion

        #region ColumnNames
        /// <summary>
        /// Constants give the column for each property. Renaming a property does not change these
        /// strings, so they must be updated together.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string PropCode = "PropCode";
            public const string Name = "Name";
            public const string CompetitionPropName = "CompetitionPropName";
            public const string SMSUsername = "SMSUsername";
            public const string SMSPassword = "SMSPassword";
            public const string SMSActivated = "SMSActivated";
            public const string MailServer = "MailServer";
            public const string MailPort = "MailPort";
            public const string MailUsername = "MailUsername";
            public const string MailPassword = "MailPassword";
            public const string MailSender = "MailSender";
            public const string MailSSLRequired = "MailSSLRequired";
        }
        #endregion
    }
}
