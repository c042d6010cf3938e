/*
 * Holds one period's sales figures for a year: room nights, accommodation revenue and total
 * revenue, plus forecast values for the same three measures. It is a serializable object that
 * raises PropertyChanged when a value changes. Each setter compares against the current value and
 * stores and notifies only on a difference. ColumnNames gives the column name for each property,
 * spelled exactly as the property.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SalesBySalesPerson : INotifyPropertyChanged
    {
        private string _period;
        [DataMember]
        public string Period
        {
            get { return _period; }
            set
            {
                // Period is compared by reference, so a different string instance with the same
                // text still counts as a change and raises "Period".
                if (!ReferenceEquals(Period, value))
                {
                    _period = value;
                    RaisePropertyChanged("Period");
                }
            }
        }

        private int _year;
        [DataMember]
        public int Year
        {
            get { return _year; }
            set
            {
                // int.Equals compares by value, so setting the same year again raises nothing.
                if (!Year.Equals(value))
                {
                    _year = value;
                    RaisePropertyChanged("Year");
                }
            }
        }

        private double _roomNights;
        [DataMember]
        public double RoomNights
        {
            get { return _roomNights; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so assigning NaN over NaN raises
                // nothing. Because 0.0 and -0.0 also compare equal, a sign flip at zero is not
                // stored. The other double setters below behave the same way.
                if (!RoomNights.Equals(value))
                {
                    _roomNights = value;
                    RaisePropertyChanged("RoomNights");
                }
            }
        }

        private double _accomRevenue;
        [DataMember]
        public double AccomRevenue
        {
            get { return _accomRevenue; }
            set
            {
                if (!AccomRevenue.Equals(value))
                {
                    _accomRevenue = value;
                    RaisePropertyChanged("AccomRevenue");
                }
            }
        }

        private double _totalRevenue;
        [DataMember]
        public double TotalRevenue
        {
            get { return _totalRevenue; }
            set
            {
                if (!TotalRevenue.Equals(value))
                {
                    _totalRevenue = value;
                    RaisePropertyChanged("TotalRevenue");
                }
            }
        }

        private double _forecastRoomNights;
        [DataMember]
        public double ForecastRoomNights
        {
            get { return _forecastRoomNights; }
            set
            {
                if (!ForecastRoomNights.Equals(value))
                {
                    _forecastRoomNights = value;
                    RaisePropertyChanged("ForecastRoomNights");
                }
            }
        }

        private double _forecastAccomRevenue;
        [DataMember]
        public double ForecastAccomRevenue
        {
            get { return _forecastAccomRevenue; }
            set
            {
                if (!ForecastAccomRevenue.Equals(value))
                {
                    _forecastAccomRevenue = value;
                    RaisePropertyChanged("ForecastAccomRevenue");
                }
            }
        }

        private double _forecastTotalRevenue;
        [DataMember]
        public double ForecastTotalRevenue
        {
            get { return _forecastTotalRevenue; }
            set
            {
                if (!ForecastTotalRevenue.Equals(value))
                {
                    _forecastTotalRevenue = value;
                    RaisePropertyChanged("ForecastTotalRevenue");
                }
            }
        }
        
        /// <summary>
        /// This class is not static, but it holds only constants, which are reached as
        /// SalesBySalesPerson.ColumnNames.Period and so on.
        /// </summary>
        public class ColumnNames
        {
            public const string Period = "Period";
            public const string Year = "Year";
            public const string RoomNights = "RoomNights";
            public const string AccomRevenue = "AccomRevenue";
            public const string TotalRevenue = "TotalRevenue";
            public const string ForecastRoomNights = "ForecastRoomNights";
            public const string ForecastAccomRevenue = "ForecastAccomRevenue";
            public const string ForecastTotalRevenue = "ForecastTotalRevenue";
        }

        #region INotifyPropeprtyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes PropertyChanged only when a handler is attached, so setters can call it
        /// unconditionally.
        /// </summary>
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
