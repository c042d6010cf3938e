/*
 * Holds mail server settings for an organisation, optionally narrowed to one site, as a
 * serializable object that reports property changes and converts itself into SQL parameters.
 * Unlike the Record-based types, it raises PropertyChanged itself and carries no record id.
 * SqlParameters therefore yields eight input parameters only, all named from ColumnNames. Each
 * setter updates its field and raises the event only when the new value differs from the current
 * one.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class MailSettings : INotifyPropertyChanged
    {
        private int _organisationId;
        /// <summary>
        /// Null when no site is set. SqlParameters hands the int? as it stands to
        /// MakeInputParameter.
        /// </summary>
        private int? _siteId;
        private string _mailServer;
        private int _mailPort;
        private string _mailUsername;
        private string _mailPassword;
        private string _mailSender;
        private bool _mailSSLRequired;

        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged(ColumnNames.OrganisationId);
                }
            }
        }

        [DataMember]
        public int? SiteId
        {
            get { return _siteId; }
            set
            {
                // Nullable Equals treats two nulls as equal and null against a number as
                // different, so clearing or setting the site raises the event once. The event name
                // is the literal SiteId, while the column constant is SiteID.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public string MailServer
        {
            get { return _mailServer; }
            set
            {
                // Compared by reference, like every string setter in this class. An equal string
                // from another instance still counts as a change.
                if (!ReferenceEquals(MailServer, value))
                {
                    _mailServer = value;
                    RaisePropertyChanged(ColumnNames.MailServer);
                }
            }
        }

        [DataMember]
        public int MailPort
        {
            get { return _mailPort; }
            set
            {
                if (!MailPort.Equals(value))
                {
                    _mailPort = value;
                    RaisePropertyChanged(ColumnNames.MailPort);
                }
            }
        }

        [DataMember]
        public string MailUsername
        {
            get { return _mailUsername; }
            set
            {
                if (!ReferenceEquals(MailUsername, value))
                {
                    _mailUsername = value;
                    RaisePropertyChanged(ColumnNames.MailUsername);
                }
            }
        }

        [DataMember]
        public string MailPassword
        {
            get { return _mailPassword; }
            set
            {
                if (!ReferenceEquals(MailPassword, value))
                {
                    _mailPassword = value;
                    RaisePropertyChanged(ColumnNames.MailPassword);
                }
            }
        }

        [DataMember]
        public string MailSender
        {
            get { return _mailSender; }
            set
            {
                if (!ReferenceEquals(MailSender, value))
                {
                    _mailSender = value;
                    RaisePropertyChanged(ColumnNames.MailSender);
                }
            }
        }

        [DataMember]
        public bool MailSSLRequired
        {
            get { return _mailSSLRequired; }
            set
            {
                if (!MailSSLRequired.Equals(value))
                {
                    _mailSSLRequired = value;
                    RaisePropertyChanged(ColumnNames.MailSSLRequired);
                }
            }
        }

        /// <summary>
        /// Listeners get the property name of each change. SiteId reports the literal SiteId. The
        /// other properties report their ColumnNames entry, which here matches the property name
        /// exactly.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means that a listener removed on another
            // thread, between the null check and the call, cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public static class ColumnNames
        {
            public const string OrganisationId = "OrganisationId";
            public const string SiteId = "SiteID";
            public const string MailServer = "MailServer";
            public const string MailPort = "MailPort";
            public const string MailUsername = "MailUsername";
            public const string MailPassword = "MailPassword";
            public const string MailSender = "MailSender";
            public const string MailSSLRequired = "MailSSLRequired";
        }

        /// <summary>
        /// Returns the parameters in a fixed order, organisation first and the SSL flag last. None
        /// of them is input-output, unlike the Record-based types.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            return new[]
            {
                Utilities.MakeInputParameter(ColumnNames.OrganisationId, OrganisationId),
                Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId),
                Utilities.MakeInputParameter(ColumnNames.MailServer, MailServer),
                Utilities.MakeInputParameter(ColumnNames.MailPort, MailPort),
                Utilities.MakeInputParameter(ColumnNames.MailUsername, MailUsername),
                Utilities.MakeInputParameter(ColumnNames.MailPassword, MailPassword),
                Utilities.MakeInputParameter(ColumnNames.MailSender, MailSender),
                Utilities.MakeInputParameter(ColumnNames.MailSSLRequired, MailSSLRequired)
            };
        }
    }
}
