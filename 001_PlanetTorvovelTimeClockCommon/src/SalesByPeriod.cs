/*
 * Holds one salesperson's actual and forecast figures for a period as a serializable data contract
 * that notifies listeners when a value changes. Each property setter compares the incoming value
 * with the current one and only stores it and raises PropertyChanged when they differ. ColumnNames
 * links column identifiers to those property names.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;


    /// <summary>
    /// Only the members marked DataMember are serialized, so the event and ColumnNames stay out of
    /// the contract.
    /// </summary>
    [DataContract]
    public class SalesByPeriod : INotifyPropertyChanged
    {
        private string _salesPersonDisplayName;
        private double _roomNights;
        private double _accomRevenue;
        private double _totalRevenue;
        private double _forecastRmnt;
        private double _forecastAccomRevenue;
        private double _forecastTotalRevenue;

        /// <summary>
        /// Each constant holds a property name as text; for example, RoomsSoldBudget is
        /// "ForecastRmnt". Renaming a property without updating its constant breaks any lookup that
        /// goes through these names.
        /// </summary>
        public class ColumnNames
        {
            public const string SalesPersonName = "SalesPersonDisplayName";
            public const string RoomsSoldSalesPerson = "RoomNights";
            public const string AccomRevenueSalesPerson = "AccomRevenue";
            public const string TotalRevenueSalesPerson = "TotalRevenue";
            public const string RoomsSoldBudget = "ForecastRmnt";
            public const string AccomRevenueBudget = "ForecastAccomRevenue";
            public const string TotalRevenueBudget = "ForecastTotalRevenue";
        }

        [DataMember]
        public string SalesPersonDisplayName
        {
            get { return _salesPersonDisplayName; }
            set
            {
                // This compares identity, not text, so assigning a different string instance with
                // equal text still stores it and raises the event. Assigning null over null raises
                // nothing.
                if (!ReferenceEquals(SalesPersonDisplayName, value))
                {
                    _salesPersonDisplayName = value;
                    // The argument must match the property name exactly, or listeners keyed on
                    // that name miss the change.
                    RaisePropertyChanged("SalesPersonDisplayName");
                }
            }
        }

        [DataMember]
        public double RoomNights
        {
            get { return _roomNights; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so setting NaN twice notifies once. It
                // also treats -0.0 as equal to 0.0, so that assignment is dropped.
                if (!RoomNights.Equals(value))
                {
                    _roomNights = value;
                    RaisePropertyChanged("RoomNights");
                }
            }
        }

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

        [DataMember]
        public double ForecastRmnt
        {
            get { return _forecastRmnt; }
            set
            {
                if (!ForecastRmnt.Equals(value))
                {
                    _forecastRmnt = value;
                    RaisePropertyChanged("ForecastRmnt");
                }
            }
        }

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




        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter routes its notification through this method, so a subclass can override it
        /// to intercept all changes.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null) { handler(this, new PropertyChangedEventArgs(propertyName)); }
        }

    }
}
