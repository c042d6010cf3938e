/*
 * Holds one room-forecast inflation row for a site and roster centre across a date range, and
 * derives preview values from percentage factors. Each settable property compares the incoming
 * value with the current one through its getter. It raises PropertyChanged only on a real change,
 * and also raises the names of any computed properties that depend on it, so a bound view
 * refreshes them. UserTotalFactor compounds the two factors, and the three Preview properties
 * scale the base amounts by their factor. All four computed values ignore assignment because their
 * setters discard the value.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DCRoomForecastInflation : INotifyPropertyChanged
    {
        /// <summary>
        /// The column-name strings use "SiteID" and "RosterCentreID" casing while the properties
        /// are SiteId and RosterCentreId, and the factor and preview values have no column entry
        /// here.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteID";

            public const string RosterCentreId = "RosterCentreID";

            public const string Name = "Name";

            public const string StartDate = "StartDate";

            public const string EndDate = "EndDate";

            public const string Quantity = "Quantity";

            public const string CostPerItem = "CostPerItem";

            public const string UserTotal = "UserTotal";        
        }

        private int _siteId;
        private int _rosterCentreId;
        private string _name;
        private DateTime _startDate;
        private DateTime _endDate;
        private decimal _quantity;
        private decimal _costPerItem;
        private decimal _userTotal;
        /// <summary>
        /// Both factor fields hold percentages, where 0 leaves the matching base value unchanged in
        /// the previews.
        /// </summary>
        private decimal _quantityFactor;
        private decimal _costPerItemFactor;
        private bool _isChanged;
 
        public DCRoomForecastInflation() { }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    this.RaisePropertyChanged("RosterCentreId");
                }
            }
        }
        
        [DataMember]
        public string Name
        {
            get { return _name; }
            set 
            { 
                // Strings are compared by reference, so assigning a different string instance with
                // the same text still counts as a change and raises the event.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    this.RaisePropertyChanged("Name");
                }        
            }
        }

        [DataMember]
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs only in Kind is
                // treated as unchanged and is not stored.
                if (!StartDate.Equals(value))
                {
                    _startDate = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
        
        [DataMember]
        public DateTime EndDate
        {
            get { return _endDate; }
            set 
            {
                if (!EndDate.Equals(value))
                {
                    _endDate = value;
                    this.RaisePropertyChanged("EndDate");
                }               
            }
        }

        [DataMember]
        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                // Decimal equality ignores scale, so assigning 5.00 when 5.0 is held keeps the old
                // value and raises nothing.
                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    this.RaisePropertyChanged("Quantity");
                    this.RaisePropertyChanged("QuantityPreview");
                }
            }
        }
        
        [DataMember]
        public decimal CostPerItem
        {
            get { return _costPerItem; }
            set 
            {
                if (!CostPerItem.Equals(value))
                {
                    _costPerItem = value;
                    this.RaisePropertyChanged("CostPerItem");
                    this.RaisePropertyChanged("CostPerItemPreview");
                }                 
            }
        }
        
        [DataMember]
        public decimal UserTotal
        {
            get { return _userTotal; }
            set
            {
                if (!UserTotal.Equals(value))
                {
                    _userTotal = value;
                    this.RaisePropertyChanged("UserTotal");
                    this.RaisePropertyChanged("UserTotalPreview");
                }      
            }            
        }

        [DataMember]
        public decimal QuantityFactor
        {
            get { return _quantityFactor; }
            set
            {
                if (!QuantityFactor.Equals(value))
                {
                    _quantityFactor = value;
                    // QuantityFactor feeds UserTotalFactor and QuantityPreview directly, and
                    // UserTotalPreview through UserTotalFactor, so all three names are raised;
                    // CostPerItemPreview does not depend on it and is left out.
                    this.RaisePropertyChanged("QuantityFactor");
                    this.RaisePropertyChanged("UserTotalFactor");
                    this.RaisePropertyChanged("QuantityPreview");
                    this.RaisePropertyChanged("UserTotalPreview");
                }
            }
        }

        [DataMember]
        public decimal CostPerItemFactor
        {
            get { return _costPerItemFactor; }
            set
            {
                if (!CostPerItemFactor.Equals(value))
                {
                    _costPerItemFactor = value;
                    this.RaisePropertyChanged("CostPerItemFactor");
                    this.RaisePropertyChanged("UserTotalFactor");
                    this.RaisePropertyChanged("CostPerItemPreview");
                    this.RaisePropertyChanged("UserTotalPreview");
                }
            }
        }

        [DataMember]
        public decimal UserTotalFactor
        {
            // Compounds the two percentages: with QuantityFactor 10 and CostPerItemFactor 5 this
            // is 110 * 105 / 100 - 100 = 15.5, and with both at 0 it is 0.
            get { return (100 + QuantityFactor) * (100 + CostPerItemFactor) / 100 - 100; }
            // The empty setter gives the data contract a setter to call, but any assigned value is
            // dropped and the getter recomputes from the factors on every read.
            set { }
        }

        [DataMember]
        public decimal QuantityPreview
        {
            // With Quantity 20 and QuantityFactor 10 the preview is 20 * 110 / 100 = 22.
            get { return Quantity * (100 + QuantityFactor) / 100; }
            set { }
        }

        [DataMember]
        public decimal CostPerItemPreview
        {
            get { return CostPerItem * (100 + CostPerItemFactor) / 100; }
            set { }
        }

        [DataMember]
        public decimal UserTotalPreview
        {
            // Uses the compounded factor rather than either single one: UserTotal 88 with
            // UserTotalFactor 15.5 gives 88 * 115.5 / 100 = 101.64.
            get { return UserTotal * (100 + UserTotalFactor) / 100; }
            set { }
        }

        [DataMember]
        public bool IsChanged
        {
            // No other setter in this class touches IsChanged, so it changes only when a caller
            // assigns it.
            get { return _isChanged; }
            set 
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    this.RaisePropertyChanged("IsChanged");
                }
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
 
        /// <summary>
        /// Fires a property changed event
        /// </summary>
        /// <param name="propertyName">Property name</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
