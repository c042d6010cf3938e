/*
 * Links one site to one public holiday as a serializable data contract, carrying the link's own
 * id, the site id, the holiday id and the holiday's name. Setters store a value and raise
 * PropertyChanged only when it differs from the current one. ColumnNames lists a string key for
 * each of the four properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Contract for Service Entitiy
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class SitePublicHolidayServiceEntity : INotifyPropertyChanged
    {

        #region Column Name
        /// <summary>
        /// Column Name
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// The SitePublicHolidayId text ends in upper-case ID, unlike the property name; the
            /// other three texts match their properties exactly.
            /// </summary>
            public const string SitePublicHolidayId = "SitePublicHolidayID";
            public const string SiteId = "SiteId";
            public const string PublicHolidayId = "PublicHolidayId";
            public const string PublicHolidayName = "PublicHolidayName";
        }
        

        #endregion

        #region Fields
        /// <summary>
        /// The link id is a nullable long, unlike the int site and holiday ids, so a new instance
        /// starts with null there but 0 in both int ids.
        /// </summary>
        private long? _sitePublicHolidayId;
        private int _siteId;
        private int _publicHolidayId;
        private string _publicHolidayName;
        #endregion

        #region Properties


        /// <summary>
        /// SitePublicHolidayID
        /// </summary>
        [DataMember]
        public long? SitePublicHolidayId
        {
            get { return _sitePublicHolidayId; }
            set
            {
                // Nullable Equals keeps null-to-null silent, while a number replacing null, or
                // null replacing a number, raises the change.
                if (!SitePublicHolidayId.Equals(value))
                {
                    _sitePublicHolidayId = value;
                    RaisePropertyChanged("SitePublicHolidayId");
                }
            }
        }

        /// <summary>
        /// SiteId property
        /// </summary>
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// PublicHolidayId property
        /// </summary>
        [DataMember]
        public int PublicHolidayId
        {
            get { return _publicHolidayId; }
            set
            {
                if (!PublicHolidayId.Equals(value))
                {
                    _publicHolidayId = value;
                    RaisePropertyChanged("PublicHolidayId");
                }
            }
        }

        /// <summary>
        /// PublicHolidayName property
        /// </summary>
        [DataMember]
        public string PublicHolidayName
        {
            get { return _publicHolidayName; }
            set
            {
                // The name is compared by reference, so a different string object with the same
                // text still counts as a change.
                if (!ReferenceEquals(PublicHolidayName, value))
                {
                    _publicHolidayName = value;
                    RaisePropertyChanged("PublicHolidayName");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise PropertyChanged event
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
