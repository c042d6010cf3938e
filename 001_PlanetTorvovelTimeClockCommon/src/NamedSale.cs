/*
 * Models one sale line for a site and a centre, and optionally a sub-centre, over a start and end
 * date. It is a data contract whose setters raise PropertyChanged only when a value changes. Raw
 * amounts are held as nullable decimal and double values, and three string properties wrap them
 * with fixed decimal formats for display and editing. IsSubCentre and DisplayDate are computed
 * from other members and ignore any assignment.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class NamedSale : INotifyPropertyChanged
    {
        #region Constructors
        /// <summary>
        /// Leaves every field at its default, so SubCentreId is null and IsSubCentre is false until
        /// a sub-centre is set.
        /// </summary>
        public NamedSale()
        {

        }
        /// <summary>
        /// Goes through the property setters rather than the fields, so each value passes the
        /// change check; no handler can be attached during construction, so no event is delivered.
        /// </summary>
        public NamedSale(int siteId, long centreId, long? subCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd)
        {
            SiteId = siteId;
            CentreId = centreId;
            SubCentreId = subCentreId;
            DateOfSaleStart = dateOfSaleStart;
            DateOfSaleEnd = dateOfSaleEnd;
        }
        #endregion

        #region Private Fields
        private string _name;
        /// <summary>
        /// Quantity is held as decimal while the money values use double, which is why
        /// QuantityFormatted uses ToNDecimal and the other two formatted properties use the double
        /// helpers.
        /// </summary>
        private decimal? _quantity;
        private double? _costPerItem;
        private double? _total;
        private DateTime _dateOfSaleStart;
        private DateTime _dateOfSaleEnd;
        private bool _isCentre;
        private bool _isForecast;
        private long? _recordId;
        private int _siteId;
        private long _centreId;
        private long? _subCentreId;
        private int _transactionTypeId;
        private bool _isMiscSubcentre;
        private bool _useQuantity;
        private bool _useCostPerItem;
        private int? _budgetId;
        private string _createdBy;
        private string _updatedBy;
        private bool _replicate;
        /// <summary>
        /// The flags from _replicate to _isGfbTarget are only stored and announced; no logic in
        /// this class reads them.
        /// </summary>
        private bool _dailyValuesInitialised;
        private bool _isChanged;
        private bool _isGfbTarget;
        #endregion

        #region Public Properties

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public decimal? Quantity
        {
            get { return _quantity; }
            set
            {
                // Nullable Equals treats null and null as equal, so clearing a quantity that is
                // already empty raises nothing.
                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    RaisePropertyChanged("Quantity");
                }
            }
        }

        [DataMember]
        public double? CostPerItem
        {
            get { return _costPerItem; }
            set
            {
                if (!CostPerItem.Equals(value))
                {
                    _costPerItem = value;
                    RaisePropertyChanged("CostPerItem");
                }
            }
        }

        [DataMember]
        public double? Total
        {
            get { return _total; }
            set
            {
                if (!Total.Equals(value))
                {
                    _total = value;
                    RaisePropertyChanged("Total");
                }
            }
        }

        [DataMember]
        public DateTime DateOfSaleStart
        {
            get { return _dateOfSaleStart; }
            set
            {
                if (!DateOfSaleStart.Equals(value))
                {
                    _dateOfSaleStart = value;
                    RaisePropertyChanged("DateOfSaleStart");
                }
            }
        }

        [DataMember]
        public DateTime DateOfSaleEnd
        {
            get { return _dateOfSaleEnd; }
            set
            {
                if (!DateOfSaleEnd.Equals(value))
                {
                    _dateOfSaleEnd = value;
                    RaisePropertyChanged("DateOfSaleEnd");
                }
            }
        }

        [DataMember]
        public bool IsCentre
        {
            get { return _isCentre; }
            set
            {
                if (!IsCentre.Equals(value))
                {
                    _isCentre = value;
                    RaisePropertyChanged("IsCentre");
                }
            }
        }

        [DataMember]
        public bool IsForecast
        {
            get { return _isForecast; }
            set
            {
                if (!IsForecast.Equals(value))
                {
                    _isForecast = value;
                    RaisePropertyChanged("IsForecast");
                }
            }
        }

        [DataMember]
        public bool IsSubCentre
        {
            // Derived only from SubCentreId, and the empty setter discards any assigned value,
            // including one read from serialized data. Changing SubCentreId raises a notification
            // for SubCentreId but none for IsSubCentre, so bound views must refresh it themselves.
            get { return SubCentreId.HasValue; }
            set { }
        }

        [DataMember]
        public long? RecordId
        {
            get { return _recordId; }
            set
            {
                if (!RecordId.Equals(value))
                {
                    _recordId = value;
                    RaisePropertyChanged("RecordId");
                }
            }
        }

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

        [DataMember]
        public long CentreId
        {
            get { return _centreId; }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        [DataMember]
        public long? SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }

        [DataMember]
        public int TransactionTypeId
        {
            get { return _transactionTypeId; }
            set
            {
                if (!TransactionTypeId.Equals(value))
                {
                    _transactionTypeId = value;
                    RaisePropertyChanged("TransactionTypeId");
                }
            }
        }

        [DataMember]
        public bool IsMiscSubcentre
        {
            get { return _isMiscSubcentre; }
            set
            {
                if (!IsMiscSubcentre.Equals(value))
                {
                    _isMiscSubcentre = value;
                    RaisePropertyChanged("IsMiscSubcentre");
                }
            }
        }

        /// <summary>
        /// This is not a data member, so only Total is serialized. The getter returns an empty
        /// string for null and four decimals otherwise, so 3.14159 becomes "3.1416". An edit raises
        /// the notification for Total, not for TotalFormatted.
        /// </summary>
        public string TotalFormatted
        {
            get { return Total != null ? ConvertToMoney(Utilities.ToDouble(Total)) : string.Empty; }
            // A non-null string is converted as shown, so "12.5000" stores 12.5. A null
            // string goes through ToNDouble instead.
            set { Total = value != null ? Utilities.ToDouble(value) : Utilities.ToNDouble(value); }
        }

        public string CostPerItemFormatted
        {
            get { return CostPerItem != null ? ConvertToMoney(Utilities.ToDouble(CostPerItem)) : string.Empty; }
            // Follows the same rules as TotalFormatted: null reads as an empty string, 7 reads as
            // "7.0000", and an assignment raises only the CostPerItem notification.
            set { CostPerItem = value != null ? Utilities.ToDouble(value) : Utilities.ToNDouble(value); }
        }

        public string QuantityFormatted
        {
            // Shows three decimals rather than four, so 2.5 reads as "2.500"; every assignment,
            // null included, goes through ToNDecimal.
            get { return Quantity != null ? Quantity.Value.ToString("0.000") : string.Empty; }
            set { Quantity = Utilities.ToNDecimal(value); }
        }

        [DataMember]
        public bool UseQuantity
        {
            get { return _useQuantity; }
            set
            {
                if (!UseQuantity.Equals(value))
                {
                    _useQuantity = value;
                    RaisePropertyChanged("UseQuantity");
                }
            }
        }

        [DataMember]
        public bool UseCostPerItem
        {
            get { return _useCostPerItem; }
            set
            {
                if (!UseCostPerItem.Equals(value))
                {
                    _useCostPerItem = value;
                    RaisePropertyChanged("UseCostPerItem");
                }
            }
        }

        [DataMember]
        public int? BudgetId
        {
            get { return _budgetId; }
            set
            {
                if (!BudgetId.Equals(value))
                {
                    _budgetId = value;
                    RaisePropertyChanged("BudgetId");
                }
            }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                // Compared by reference like the other string setters, so an equal user name held
                // in a new string instance still raises an event.
                if (!ReferenceEquals(CreatedBy, value))
                {
                    _createdBy = value;
                    RaisePropertyChanged("CreatedBy");
                }
            }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set
            {
                if (!ReferenceEquals(UpdatedBy, value))
                {
                    _updatedBy = value;
                    RaisePropertyChanged("UpdatedBy");
                }
            }
        }

        [DataMember]
        public bool Replicate
        {
            get { return _replicate; }
            set
            {
                if (!Replicate.Equals(value))
                {
                    _replicate = value;
                    RaisePropertyChanged("Replicate");
                }
            }
        }

        [DataMember]
        public string DisplayDate
        {
            // Formatted with the current culture, so a sale starting on Tuesday 5 March shows as
            // "Tue 05/03" under an English culture. The setter discards assigned values, and
            // changing DateOfSaleStart raises no event for this property.
            get { return DateOfSaleStart.ToString("ddd dd/MM"); }
            set {  }
        }

        [DataMember]
        public bool DailyValuesInitialised
        {
            get { return _dailyValuesInitialised; }
            set
            {
                if (!DailyValuesInitialised.Equals(value))
                {
                    _dailyValuesInitialised = value;
                    RaisePropertyChanged("DailyValuesInitialised");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // No other setter here sets this flag, so it changes only when a caller assigns
                // it.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        [DataMember]
        public bool IsGfbTarget
        {
            get { return _isGfbTarget; }
            set
            {
                if (!IsGfbTarget.Equals(value))
                {
                    _isGfbTarget = value;
                    RaisePropertyChanged("IsGfbTarget");
                }
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Always rounds to four decimal places, so 10 becomes "10.0000" and 1.23456 becomes
        /// "1.2346"; the decimal separator follows the current culture.
        /// </summary>
        private string ConvertToMoney(double dollars)
        {
            return dollars.ToString("0.0000");
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Reading the event into a local first means a handler removed on another thread
            // between the check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
