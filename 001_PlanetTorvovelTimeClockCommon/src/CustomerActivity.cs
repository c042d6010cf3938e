/*
 * Holds one customer's activity summary as a bindable, serializable object: customer, master and
 * sales person ids and names, actual, last and budget figures for accommodation revenue, total
 * revenue and RmNt, the last and next activity, a classification and a status. Every property
 * keeps its value in its own private field. Its setter raises PropertyChanged only when the new
 * value differs from the current one, and most setters name the property with the matching
 * ColumnNames string (BudgetRmNt passes a literal). The class keeps no other state and needs no
 * call order; there is no constructor, so every field starts at its type default.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so all twenty-one
    /// properties travel but the PropertyChanged event and its subscribers do not; a deserialized
    /// copy starts with no listeners.
    /// </summary>
    [DataContract]
    public class CustomerActivity : INotifyPropertyChanged
    {
        /// <summary>
        /// Column name in data model class
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string CustomerId = "CustomerId";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string CustomerName = "CustomerName";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string MasterId = "MasterId";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string MasterName = "MasterName";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string SalesPersonId = "SalesPersonId";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string SalesPersonName = "SalesPersonName";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string ActualAccomRevenue = "ActualAccomRevenue";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string ActualTotalRevenue = "ActualTotalRevenue";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string ActualRmNt = "ActualRmNt";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string LastAccomRevenue = "LastAccomRevenue";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string LastTotalRevenue = "LastTotalRevenue";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string LastRmNt = "LastRmNt";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string BudgetAccomRevenue = "BudgetAccomRevenue";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string BudgetTotalRevenue = "BudgetTotalRevenue";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string BudgetRmNt = "budgetRmNt";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string LastActivity = "LastActivity";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string LastActivityDate = "LastActivityDate";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string ClearedDate = "ClearedDate";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string CustomerClassification = "CustomerClassification";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string NextActivityDue = "NextActivityDue";
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string ActivityStatus = "ActivityStatus";
        }

        #region - Private members
        /// <summary>
        /// Each backing field is written only by its own property setter, so going through the
        /// property is the only way a change gets announced; assigning a field directly from new
        /// code inside the class would change the value without notifying anyone.
        /// </summary>
        int _customerId;
        string _customerName;
        int _salesPersonId;
        int _masterId;
        string _masterName;
        string _salesPersonName;
        /// <summary>
        /// The nine revenue and RmNt figures come in three sets of three (actual, last, budget);
        /// the class stores each one on its own and computes no totals or differences between them
        /// and checks no signs.
        /// </summary>
        double _actualAccomRevenue;
        double _actualTotalRevenue;
        double _actualRmNt;
        double _lastAccomRevenue;
        double _lastTotalRevenue;
        double _lastRmNt;
        double _budgetAccomRevenue;
        double _budgetTotalRevenue;
        double _budgetRmNt;
        string _lastActivity;
        /// <summary>
        /// Nullable dates, where null means no date is stored. The setters compare with lifted
        /// operators, so null to null is no change and null to a date is a change. Two DateTime
        /// values count as equal when their ticks match, even if their Kind differs.
        /// </summary>
        DateTime? _lastActivityDate;
        DateTime? _clearedDate;
        string _customerClassification;
        DateTime? _nextActivityDue;
        /// <summary>
        /// Holds the enum's zero value until set, since nothing initializes it.
        /// </summary>
        CustomerNextActivityStatusType _activityStatus;
        #endregion

        #region - Table Mapping properties -
        /// <summary>
        /// Every property below uses this setter pattern: compare the new value with the current
        /// one through the getter, store it, then raise PropertyChanged. Example: with CustomerId
        /// at 5, setting 5 again does nothing; setting 7 stores 7 and raises one event named
        /// "CustomerId".
        /// </summary>
        [DataMember]
        public int CustomerId
        {
            get { return _customerId; }
            set
            {
                if (CustomerId != value)
                {
                    _customerId = value;
                    RaisePropertyChanged(ColumnNames.CustomerId);
                }
            }
        }
        
        /// <summary>
        /// String != compares text, not references, so assigning an equal string built elsewhere
        /// raises nothing. Changing null to an empty string does count as a change and raises the
        /// event.
        /// </summary>
        [DataMember]
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                if (CustomerName != value)
                {
                    _customerName = value;
                    RaisePropertyChanged(ColumnNames.CustomerName);
                }
            }
        }
        
        /// <summary>
        /// Stored independently of SalesPersonName; setting one never updates or checks the other.
        /// </summary>
        [DataMember]
        public int SalesPersonId
        {
            get { return _salesPersonId; }
            set
            {
                if (SalesPersonId != value)
                {
                    _salesPersonId = value;
                    RaisePropertyChanged(ColumnNames.SalesPersonId);
                }
            }
        }

        /// <summary>
        /// MasterId and MasterName are likewise separate; a change to one leaves the other as it
        /// was.
        /// </summary>
        [DataMember]
        public int MasterId
        {
            get { return _masterId; }
            set
            {
                if (MasterId != value)
                {
                    _masterId = value;
                    RaisePropertyChanged(ColumnNames.MasterId);
                }
            }
        }
        
        [DataMember]
        public string MasterName
        {
            get { return _masterName; }
            set
            {
                if (MasterName != value)
                {
                    _masterName = value;
                    RaisePropertyChanged(ColumnNames.MasterName);
                }
            }
        }

        [DataMember]
        public string SalesPersonName
        {
            get { return _salesPersonName; }
            set
            {
                if (SalesPersonName != value)
                {
                    _salesPersonName = value;
                    RaisePropertyChanged(ColumnNames.SalesPersonName);
                }
            }
        }

        /// <summary>
        /// Double != is an exact comparison, so 0.1 + 0.2 assigned over a stored 0.3 counts as a
        /// change and raises the event. Assigning double.NaN over a stored NaN also raises every
        /// time, because NaN never equals itself. The same holds for the other revenue and RmNt
        /// setters.
        /// </summary>
        [DataMember]
        public double ActualAccomRevenue
        {
            get { return _actualAccomRevenue; }
            set
            {
                if (ActualAccomRevenue != value)
                {
                    _actualAccomRevenue = value;
                    RaisePropertyChanged(ColumnNames.ActualAccomRevenue);
                }
            }
        }
        
        [DataMember]
        public double ActualTotalRevenue
        {
            get { return _actualTotalRevenue; }
            set
            {
                if (ActualTotalRevenue != value)
                {
                    _actualTotalRevenue = value;
                    RaisePropertyChanged(ColumnNames.ActualTotalRevenue);
                }
            }
        }
        
        [DataMember]
        public double ActualRmNt
        {
            get { return _actualRmNt; }
            set
            {
                if (ActualRmNt != value)
                {
                    _actualRmNt = value;
                    RaisePropertyChanged(ColumnNames.ActualRmNt);
                }
            }
        }
        
        [DataMember]
        public double LastAccomRevenue
        {
            get { return _lastAccomRevenue; }
            set
            {
                if (LastAccomRevenue != value)
                {
                    _lastAccomRevenue = value;
                    RaisePropertyChanged(ColumnNames.LastAccomRevenue);
                }
            }
        }
        
        [DataMember]
        public double LastTotalRevenue
        {
            get { return _lastTotalRevenue; }
            set
            {
                if (LastTotalRevenue != value)
                {
                    _lastTotalRevenue = value;
                    RaisePropertyChanged(ColumnNames.LastTotalRevenue);
                }
            }
        }
        
        [DataMember]
        public double LastRmNt
        {
            get { return _lastRmNt; }
            set
            {
                if (LastRmNt != value)
                {
                    _lastRmNt = value;
                    RaisePropertyChanged(ColumnNames.LastRmNt);
                }
            }
        }
        
        [DataMember]
        public double BudgetAccomRevenue
        {
            get { return _budgetAccomRevenue; }
            set
            {
                if (BudgetAccomRevenue != value)
                {
                    _budgetAccomRevenue = value;
                    RaisePropertyChanged(ColumnNames.BudgetAccomRevenue);
                }
            }
        }
        
        [DataMember]
        public double BudgetTotalRevenue
        {
            get { return _budgetTotalRevenue; }
            set
            {
                if (BudgetTotalRevenue != value)
                {
                    _budgetTotalRevenue = value;
                    RaisePropertyChanged(ColumnNames.BudgetTotalRevenue);
                }
            }
        }
        
        [DataMember]
        public double BudgetRmNt
        {
            get { return _budgetRmNt; }
            set
            {
                if (BudgetRmNt != value)
                {
                    _budgetRmNt = value;
                    // Raises the literal "BudgetRmNt", the property's own name.
                    // ColumnNames.BudgetRmNt is "budgetRmNt" with a lowercase first letter, so
                    // swapping in the constant would change the name listeners receive.
                    RaisePropertyChanged("BudgetRmNt");
                }
            }
        }

        [DataMember]
        public string LastActivity
        {
            get { return _lastActivity; }
            set
            {
                if (LastActivity != value)
                {
                    _lastActivity = value;
                    RaisePropertyChanged(ColumnNames.LastActivity);
                }
            }
        }

        [DataMember]
        public DateTime? LastActivityDate
        {
            get { return _lastActivityDate; }
            set
            {
                if (LastActivityDate != value)
                {
                    _lastActivityDate = value;
                    RaisePropertyChanged(ColumnNames.LastActivityDate);
                }
            }
        }
        
        [DataMember]
        public DateTime? ClearedDate
        {
            get { return _clearedDate; }
            set
            {
                if (ClearedDate != value)
                {
                    _clearedDate = value;
                    RaisePropertyChanged(ColumnNames.ClearedDate);
                }
            }
        }
        
        [DataMember]
        public string CustomerClassification
        {
            get { return _customerClassification; }
            set
            {
                if (CustomerClassification != value)
                {
                    _customerClassification = value;
                    RaisePropertyChanged(ColumnNames.CustomerClassification);
                }
            }
        }
        
        [DataMember]
        public DateTime? NextActivityDue
        {
            get { return _nextActivityDue; }
            set
            {
                if (NextActivityDue != value)
                {
                    _nextActivityDue = value;
                    RaisePropertyChanged(ColumnNames.NextActivityDue);
                }
            }
        }

        /// <summary>
        /// Enum != compares the underlying values, so assigning the same member again raises
        /// nothing.
        /// </summary>
        [DataMember]
        public CustomerNextActivityStatusType ActivityStatus
        {
            get { return _activityStatus; }
            set
            {
                if (ActivityStatus != value)
                {
                    _activityStatus = value;
                    RaisePropertyChanged(ColumnNames.ActivityStatus);
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Stays null until a handler subscribes; the setters still store values when nobody
        /// listens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run synchronously on the thread that called the setter, after the backing field
        /// has already been updated, so a handler that reads the property sees the new value.
        /// Because the method is protected and virtual, a subclass can override it to change or add
        /// to what every setter announces.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised and the call does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
