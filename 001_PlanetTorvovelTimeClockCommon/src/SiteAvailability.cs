using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Represents a record for a site availility
    /// </summary>
    [DataContract]
    public class SiteAvailability : INotifyPropertyChanged
    {
        #region Column constants

        /// <summary>
        /// The column names for site availility
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// The column name for the site id
            /// </summary>
            public const string SiteId = "SiteId";
            
            /// <summary>
            /// The column name for the site availability date
            /// </summary>
            public const string Date = "Date";
            
            /// <summary>
            /// The column name for availability attribute
            /// </summary>
            public const string Availability = "Availability";            
        }
        #endregion
        
        #region Private data members
        /// <summary>
        /// Unlike the other records, this class does not derive from Record and has no
        /// SqlParameters, so it declares its own change event below.
        /// </summary>
        private int _siteId;        
        private DateTime _date;
        private int _availability;
        #endregion

        #region Public properties
        /// <summary>
        /// Corresponds to the SiteId column in the database.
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
        /// Corresponds to the Date column in the database.
        /// </summary>
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime.Equals compares ticks only. A value that differs just in Kind counts as
                // unchanged and raises nothing.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// Corresponds to the Availability column in the database.
        /// </summary>
        [DataMember]
        public int Availability
        {
            get { return _availability; }
            set
            {
                // Any int is accepted, as no range is checked here.
                if (!Availability.Equals(value))
                {
                    _availability = value;
                    RaisePropertyChanged("Availability");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The event handler for property change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the property that is changing.</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no handler attached the event is null, so the call is skipped.
            if (this.PropertyChanged != null)
            {
                // The sender is this record, and the argument carries the property name exactly as
                // the setter passed it.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
