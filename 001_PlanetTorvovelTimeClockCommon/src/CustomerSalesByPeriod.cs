/*
 * Holds one customer's sales figures for one period as a serializable, change-notifying object.
 * Every property setter compares the incoming value with the current one and raises
 * PropertyChanged only on a difference. The event name is the matching ColumnNames constant or a
 * literal. Three groups of stored figures (actual, last and budget) cover room nights,
 * accommodation revenue and total revenue. Actual, Last and Budget project one figure from each
 * group, chosen by ValueType.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    /// <summary>
    /// Each figure is stored three ways (actual, last, budget), and ValueType picks which of the
    /// three kinds the Actual, Last and Budget properties expose.
    /// </summary>
    [DataContract]
    public class CustomerSalesByPeriod : INotifyPropertyChanged {
        /// <summary>
        /// Each constant equals the name of the property it belongs to, so listeners that test
        /// PropertyChangedEventArgs.PropertyName against these constants stay correct only while
        /// the two are kept in step.
        /// </summary>
        public class ColumnNames {
            public const string CustomerId = "CustomerId";
            public const string CustomerName = "CustomerName";
            public const string MasterId = "MasterId";
            public const string MasterName = "MasterName";
            public const string Period = "Period";
            public const string Year = "Year";
            public const string RoomNights = "RoomNights";
            public const string AccomRevenue = "AccomRevenue";
            public const string TotalRevenue = "TotalRevenue";
            public const string RoomNightsLast = "RoomNightsLast";
            public const string AccomRevenueLast = "AccomRevenueLast";
            public const string TotalRevenueLast = "TotalRevenueLast";
            public const string RoomNightsBudget = "RoomNightsBudget";
            public const string AccomRevenueBudget = "AccomRevenueBudget";
            public const string TotalRevenueBudget = "TotalRevenueBudget";
            public const string PeriodIndex = "PeriodIndex";
        }

        private int _customerId;
        [DataMember]
        public int CustomerId {
            get {
                return _customerId;
            }
            set {
                // The comparison reads through the getter, and the event is raised only when the
                // value actually differs, so assigning the same id twice notifies once.
                if (!CustomerId.Equals(value)) {
                    _customerId = value;
                    RaisePropertyChanged(ColumnNames.CustomerId);
                }
            }
        }

        private string _customerName;
        [DataMember]
        public string CustomerName {
            get {
                return _customerName;
            }
            set {
                // Strings are compared by reference, not by content, so assigning an equal string
                // held in a different instance still counts as a change and raises the event.
                if (!Object.ReferenceEquals(CustomerName, value)) {
                    _customerName = value;
                    RaisePropertyChanged(ColumnNames.CustomerName);
                }
            }
        }

        private int _masterId;
        [DataMember]
        public int MasterId {
            get {
                return _masterId;
            }
            set {
                if (!MasterId.Equals(value)) {
                    _masterId = value;
                    RaisePropertyChanged(ColumnNames.MasterId);
                }
            }
        }

        private string _masterName;
        [DataMember]
        public string MasterName {
            get {
                return _masterName;
            }
            set {
                if (!Object.ReferenceEquals(MasterName, value)) {
                    _masterName = value;
                    RaisePropertyChanged(ColumnNames.MasterName);
                }
            }
        }

        private int _period;
        [DataMember]
        public int Period {
            get {
                return _period;
            }
            set {
                if (!Period.Equals(value)) {
                    _period = value;
                    RaisePropertyChanged(ColumnNames.Period);
                }
            }
        }

        private int _year;
        [DataMember]
        public int Year {
            get {
                return _year;
            }
            set {
                if (!Year.Equals(value)) {
                    _year = value;
                    RaisePropertyChanged(ColumnNames.Year);
                }
            }
        }

        private double _roomNights;
        [DataMember]
        public double RoomNights {
            get {
                return _roomNights;
            }
            set {
                // double.Equals treats two NaN values as equal, so assigning NaN over NaN raises
                // nothing, while 0.0 and -0.0 also compare equal and are treated as no change.
                if (!RoomNights.Equals(value)) {
                    _roomNights = value;
                    RaisePropertyChanged(ColumnNames.RoomNights);
                }
            }
        }

        private double _accomRevenue;
        [DataMember]
        public double AccomRevenue {
            get {
                return _accomRevenue;
            }
            set {
                if (!AccomRevenue.Equals(value)) {
                    _accomRevenue = value;
                    RaisePropertyChanged(ColumnNames.AccomRevenue);
                }
            }
        }

        private double _totalRevenue;
        [DataMember]
        public double TotalRevenue {
            get {
                return _totalRevenue;
            }
            set {
                if (!TotalRevenue.Equals(value)) {
                    _totalRevenue = value;
                    RaisePropertyChanged(ColumnNames.TotalRevenue);
                }
            }
        }

        private double _roomNightsLast;
        [DataMember]
        public double RoomNightsLast {
            get {
                return _roomNightsLast;
            }
            set {
                if (!RoomNightsLast.Equals(value)) {
                    _roomNightsLast = value;
                    RaisePropertyChanged(ColumnNames.RoomNightsLast);
                }
            }
        }

        private double _accomRevenueLast;
        [DataMember]
        public double AccomRevenueLast {
            get {
                return _accomRevenueLast;
            }
            set {
                if (!AccomRevenueLast.Equals(value)) {
                    _accomRevenueLast = value;
                    RaisePropertyChanged(ColumnNames.AccomRevenueLast);
                }
            }
        }

        private double _totalRevenueLast;
        [DataMember]
        public double TotalRevenueLast {
            get {
                return _totalRevenueLast;
            }
            set {
                if (!TotalRevenueLast.Equals(value)) {
                    _totalRevenueLast = value;
                    RaisePropertyChanged(ColumnNames.TotalRevenueLast);
                }
            }
        }

        private double _roomNightsBudget;
        [DataMember]
        public double RoomNightsBudget {
            get {
                return _roomNightsBudget;
            }
            set {
                if (!RoomNightsBudget.Equals(value)) {
                    _roomNightsBudget = value;
                    RaisePropertyChanged(ColumnNames.RoomNightsBudget);
                }
            }
        }

        private double _accomRevenueBudget;
        [DataMember]
        public double AccomRevenueBudget {
            get {
                return _accomRevenueBudget;
            }
            set {
                if (!AccomRevenueBudget.Equals(value)) {
                    _accomRevenueBudget = value;
                    RaisePropertyChanged(ColumnNames.AccomRevenueBudget);
                }
            }
        }

        private double _totalRevenueBudget;
        [DataMember]
        public double TotalRevenueBudget {
            get {
                return _totalRevenueBudget;
            }
            set {
                if (!TotalRevenueBudget.Equals(value)) {
                    _totalRevenueBudget = value;
                    RaisePropertyChanged(ColumnNames.TotalRevenueBudget);
                }
            }
        }

        private int _periodIndex;
        [DataMember]
        public int PeriodIndex {
            get {
                return _periodIndex;
            }
            set {
                if (!PeriodIndex.Equals(value)) {
                    _periodIndex = value;
                    RaisePropertyChanged(ColumnNames.PeriodIndex);
                }
            }
        }

        /// <summary>
        /// Starts as RoomSold, so until ValueType is set, Actual, Last and Budget return the
        /// room-night figures.
        /// </summary>
        private ValueTypes _valueType = ValueTypes.RoomSold;
        [DataMember]
        public ValueTypes ValueType {
            get {
                return _valueType;
            }
            set {
                if (!ValueType.Equals(value)) {
                    _valueType = value;
                    // Only "ValueType" is announced here; although Actual, Last and Budget now
                    // return different figures, this class raises no notification for them when
                    // the selection changes.
                    RaisePropertyChanged("ValueType");
                }
            }
        }

        private double _budget;
        [DataMember]
        public double Budget {
            get {
                // Example: with ValueType set to AccomRevenue and AccomRevenueBudget at 5000,
                // Budget returns 5000 whatever RoomNightsBudget holds.
                switch (_valueType) {
                case ValueTypes.RoomSold:
                    return _roomNightsBudget;
                case ValueTypes.AccomRevenue:
                    return _accomRevenueBudget;
                default:
                    // Every ValueTypes value other than RoomSold and AccomRevenue falls through to
                    // the total-revenue budget.
                    return _totalRevenueBudget;
                }
            }
            set {
                // The comparison is against the figure the getter picks for the current ValueType,
                // so assigning a value equal to that figure raises nothing.
                if (!Budget.Equals(value)) {
                    _budget = value;
                    RaisePropertyChanged("Budget");
                }
            }
        }

        private double _last;
        [DataMember]
        public double Last {
            get {
                // Same selection as Budget but over the Last figures: RoomSold gives
                // RoomNightsLast, AccomRevenue gives AccomRevenueLast, anything else gives
                // TotalRevenueLast.
                switch (_valueType) {
                case ValueTypes.RoomSold:
                    return _roomNightsLast;
                case ValueTypes.AccomRevenue:
                    return _accomRevenueLast;
                default:
                    return _totalRevenueLast;
                }
            }
            set {
                if (!Last.Equals(value)) {
                    _last = value;
                    RaisePropertyChanged("Last");
                }
            }
        }

        private double _actual;
        [DataMember]
        public double Actual {
            get {
                // Example: with ValueType at RoomSold, RoomNights 42 and TotalRevenue 9000, Actual
                // returns 42; after ValueType becomes AccomRevenue it returns AccomRevenue
                // instead.
                switch (_valueType) {
                case ValueTypes.RoomSold:
                    return _roomNights;
                case ValueTypes.AccomRevenue:
                    return _accomRevenue;
                default:
                    return _totalRevenue;
                }
            }
            set {
                if (!Actual.Equals(value)) {
                    _actual = value;
                    RaisePropertyChanged("Actual");
                }
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised by every setter after the backing field is written, so handlers already see the
        /// new value when they read the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null test skips raising when nothing is subscribed; derived classes can override
        /// this to intercept every notification.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
