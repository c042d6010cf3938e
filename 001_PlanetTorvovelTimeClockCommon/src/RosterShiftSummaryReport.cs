/*
 * Holds one row of a weekly roster shift summary: an item type, a header, a total for each day
 * from Monday to Sunday, a grand total and a warning message for each day. Each is a serializable
 * data member whose setter stores the value and raises PropertyChanged only when it differs from
 * the current one. No value is derived from another. The grand total is set on its own and is not
 * recomputed when a day total changes, so the row is consistent only if the caller sets it so.
 * Doubles are compared with Equals and strings by reference.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    /// <summary>
    /// No constructor is declared, so the default one leaves the totals at 0 and the header and
    /// messages null.
    /// </summary>
    [DataContract]
    public class RosterShiftSummaryReport : INotifyPropertyChanged {
        #region Fields
        private int _itemType;
        private string _header;
        private double _mondayTotal;
        private double _tuesdayTotal;
        private double _wednesdayTotal;
        private double _thursdayTotal;
        private double _fridayTotal;
        private double _saturdayTotal;
        private double _sundayTotal;
        /// <summary>
        /// This is stored independently of the seven day fields, so setting MondayTotal does not
        /// change it.
        /// </summary>
        private double _grandTotal;
        /// <summary>
        /// There is one message per day, each null until set; the class treats null and empty text
        /// no differently.
        /// </summary>
        private string _mondayWarningMessage;
        private string _tuesdayWarningMessage;
        private string _wednesdayWarningMessage;
        private string _thursdayWarningMessage;
        private string _fridayWarningMessage;
        private string _saturdayWarningMessage;
        private string _sundayWarningMessage;
        #endregion Fields

        #region Properties

        [DataMember]
        public int ItemType {
            get {
                return _itemType;
            }
            set {
                // The unqualified ItemType reads the property getter, the same as this.ItemType in
                // the other files.
                if (ItemType.Equals(value) != true) {
                    _itemType = value;
                    RaisePropertyChanged("ItemType");
                }
            }
        }

        [DataMember]
        public string Header {
            get {
                return _header;
            }
            set {
                // Reference check: a distinct string with the same text as Header still replaces
                // it and raises Header.
                if (!object.ReferenceEquals(Header, value)) {
                    _header = value;
                    RaisePropertyChanged("Header");
                }
            }
        }

        [DataMember]
        public double MondayTotal {
            get {
                return _mondayTotal;
            }
            set {
                // double.Equals, unlike ==, treats NaN as equal to NaN, so assigning NaN twice
                // raises the event only the first time. It also treats 0.0 and -0.0 as equal, so
                // switching between them raises nothing and the field keeps its old sign.
                if (MondayTotal.Equals(value) != true) {
                    _mondayTotal = value;
                    RaisePropertyChanged("MondayTotal");
                }
            }
        }

        [DataMember]
        public double TuesdayTotal {
            get {
                return _tuesdayTotal;
            }
            set {
                // This uses the same comparison as MondayTotal, and the same holds for each day
                // total through SundayTotal.
                if (TuesdayTotal.Equals(value) != true) {
                    _tuesdayTotal = value;
                    RaisePropertyChanged("TuesdayTotal");
                }
            }
        }

        [DataMember]
        public double WednesdayTotal {
            get {
                return _wednesdayTotal;
            }
            set {
                if (WednesdayTotal.Equals(value) != true) {
                    _wednesdayTotal = value;
                    RaisePropertyChanged("WednesdayTotal");
                }
            }
        }

        [DataMember]
        public double ThursdayTotal {
            get {
                return _thursdayTotal;
            }
            set {
                if (ThursdayTotal.Equals(value) != true) {
                    _thursdayTotal = value;
                    RaisePropertyChanged("ThursdayTotal");
                }
            }
        }

        [DataMember]
        public double FridayTotal {
            get {
                return _fridayTotal;
            }
            set {
                if (FridayTotal.Equals(value) != true) {
                    _fridayTotal = value;
                    RaisePropertyChanged("FridayTotal");
                }
            }
        }

        [DataMember]
        public double SaturdayTotal {
            get {
                return _saturdayTotal;
            }
            set {
                if (SaturdayTotal.Equals(value) != true) {
                    _saturdayTotal = value;
                    RaisePropertyChanged("SaturdayTotal");
                }
            }
        }

        [DataMember]
        public double SundayTotal {
            get {
                return _sundayTotal;
            }
            set {
                if (SundayTotal.Equals(value) != true) {
                    _sundayTotal = value;
                    RaisePropertyChanged("SundayTotal");
                }
            }
        }

        /// <summary>
        /// The setter does not check this against the sum of the day totals: days of 8, 8, 8, 8, 8,
        /// 0, 0 with GrandTotal left at 0 stay exactly as set.
        /// </summary>
        [DataMember]
        public double GrandTotal {
            get {
                return _grandTotal;
            }
            set {
                if (GrandTotal.Equals(value) != true) {
                    _grandTotal = value;
                    RaisePropertyChanged("GrandTotal");
                }
            }
        }

        [DataMember]
        public string MondayWarningMessage {
            get {
                return _mondayWarningMessage;
            }
            set {
                // Messages change by reference, so a new string with the same text still raises
                // MondayWarningMessage.
                if (!object.ReferenceEquals(MondayWarningMessage, value)) {
                    _mondayWarningMessage = value;
                    RaisePropertyChanged("MondayWarningMessage");
                }
            }
        }

        [DataMember]
        public string TuesdayWarningMessage {
            get {
                return _tuesdayWarningMessage;
            }
            set {
                if (!object.ReferenceEquals(TuesdayWarningMessage, value)) {
                    _tuesdayWarningMessage = value;
                    RaisePropertyChanged("TuesdayWarningMessage");
                }
            }
        }

        [DataMember]
        public string WednesdayWarningMessage {
            get {
                return _wednesdayWarningMessage;
            }
            set {
                if (!object.ReferenceEquals(WednesdayWarningMessage, value)) {
                    _wednesdayWarningMessage = value;
                    RaisePropertyChanged("WednesdayWarningMessage");
                }
            }
        }

        [DataMember]
        public string ThursdayWarningMessage {
            get {
                return _thursdayWarningMessage;
            }
            set {
                if (!object.ReferenceEquals(ThursdayWarningMessage, value)) {
                    _thursdayWarningMessage = value;
                    RaisePropertyChanged("ThursdayWarningMessage");
                }
            }
        }

        [DataMember]
        public string FridayWarningMessage {
            get {
                return _fridayWarningMessage;
            }
            set {
                if (!object.ReferenceEquals(FridayWarningMessage, value)) {
                    _fridayWarningMessage = value;
                    RaisePropertyChanged("FridayWarningMessage");
                }
            }
        }

        [DataMember]
        public string SaturdayWarningMessage {
            get {
                return _saturdayWarningMessage;
            }
            set {
                if (!object.ReferenceEquals(SaturdayWarningMessage, value)) {
                    _saturdayWarningMessage = value;
                    RaisePropertyChanged("SaturdayWarningMessage");
                }
            }
        }

        [DataMember]
        public string SundayWarningMessage {
            get {
                return _sundayWarningMessage;
            }
            set {
                // The Sunday message follows the same reference rule as the other six days.
                if (!object.ReferenceEquals(SundayWarningMessage, value)) {
                    _sundayWarningMessage = value;
                    RaisePropertyChanged("SundayWarningMessage");
                }
            }
        }
        #endregion Properties

        #region Public Methods
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters call this after the field is stored, so a handler that reads the property
        /// sees the new value.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Public Methods
    }
}
