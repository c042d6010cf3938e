/*
 * Serializable record of a room rate for one site on one date, raising PropertyChanged from each
 * setter only when the new value differs from the stored one.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    [DataContract]
    public class RoomRate : INotifyPropertyChanged {
        #region Column Names
        public static class ColumnNames {
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            /// <summary>
            /// The Rate property corresponds to a column spelled "RoomRate", not "Rate".
            /// </summary>
            public const string Rate = "RoomRate";
        }
        #endregion Column Names

        #region Fields
        private int _siteId;
        private DateTime _date;
        private decimal _rate;
        #endregion Fields

        #region Constructors
        public RoomRate() { }
        #endregion Constructors

        #region Properties
        [DataMember]
        public int SiteId {
            get {
                return _siteId;
            }
            set {
                if (this.SiteId.Equals(value) != true) {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public DateTime Date {
            get {
                return _date;
            }
            set {
                // DateTime.Equals compares ticks only, so a value that differs just in Kind (local
                // versus UTC with the same ticks) counts as equal, and the setter stores nothing
                // and raises nothing.
                if (this.Date.Equals(value) != true) {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        [DataMember]
        public decimal Rate {
            get {
                return _rate;
            }
            set {
                // Decimal comparison is by numeric value and ignores scale: replacing 1.0m with
                // 1.00m leaves the field unchanged and raises no event.
                if (this.Rate != value) {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }
        #endregion Properties

        #region Methods

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Methods
    }
}
