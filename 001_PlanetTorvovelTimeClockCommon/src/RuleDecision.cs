/*
 * Holds one rule decision for a site as a data-contract object that implements
 * INotifyPropertyChanged itself and also IPublisherData. It carries yield-level, rate-group, rate
 * and room-type codes, a decision type, a date range, two optional integer parameters and
 * publication state. Unlike the Record-based types, it keeps its own RuleDecisionId field and
 * builds no SqlParameters. Each setter reads the current value through the getter and assigns and
 * raises PropertyChanged only when the value changed, so repeated assignments of the same value
 * are silent.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RuleDecision : INotifyPropertyChanged, IPublisherData
    {
        #region ColumnNames
        /// <summary>
        /// Constants listed in a different order from the property regions below. Each string
        /// matches its property name exactly.
        /// </summary>
        public static class ColumnNames
        {
            public const string RuleDecisionId = "RuleDecisionId";
            public const string SiteId = "SiteId";
            public const string PropertyCode = "PropertyCode";
            public const string DecisionTypeId = "DecisionTypeId";
            public const string YieldLevelCode = "YieldLevelCode";
            public const string RateGroupCode = "RateGroupCode";
            public const string RateCode = "RateCode";
            public const string RoomTypeCode = "RoomTypeCode";
            public const string RateAvailTypeId = "RateAvailTypeId";
            public const string Name = "Name";
            public const string DateStart = "DateStart";
            public const string DateEnd = "DateEnd";
            public const string Param1 = "Param1";
            public const string Param2 = "Param2";
            public const string IsPublished = "IsPublished";
            public const string DatePublished = "DatePublished";
        }
        #endregion

        #region RuleDecisionId
        private int _ruleDecisionId;
        [DataMember]
        public int RuleDecisionId
        {
            get
            {
                return _ruleDecisionId;
            }
            set
            {
                // The ID is an ordinary field here, not the Record RecordId, so this setter skips
                // the event on an unchanged value, unlike the Record-based ID setters.
                if (!RuleDecisionId.Equals(value))
                {
                    _ruleDecisionId = value;
                    RaisePropertyChanged("RuleDecisionId");
                }
            }
        }
        #endregion

        #region SiteId
        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }
        #endregion

        #region PropertyCode
        private string _propertyCode;
        [DataMember]
        public string PropertyCode
        {
            get
            {
                return _propertyCode;
            }
            set
            {
                // Ordinal string check, so case matters: changing "abc" to "ABC" counts as a
                // change and raises the event.
                if (PropertyCode != value)
                {
                    _propertyCode = value;
                    RaisePropertyChanged("PropertyCode");
                }
            }
        }
        #endregion

        #region DecisionTypeId
        private int _decisionTypeId;
        [DataMember]
        public int DecisionTypeId
        {
            get
            {
                return _decisionTypeId;
            }
            set
            {
                if (!DecisionTypeId.Equals(value))
                {
                    _decisionTypeId = value;
                    RaisePropertyChanged("DecisionTypeId");
                }
            }
        }
        #endregion

        #region YieldLevelCode
        private string _yieldLevelCode;
        [DataMember]
        public string YieldLevelCode
        {
            get
            {
                return _yieldLevelCode;
            }
            set
            {
                if (YieldLevelCode != value)
                {
                    _yieldLevelCode = value;
                    RaisePropertyChanged("YieldLevelCode");
                }
            }
        }
        #endregion

        #region RateGroupCode
        private string _rateGroupCode;
        [DataMember]
        public string RateGroupCode
        {
            get
            {
                return _rateGroupCode;
            }
            set
            {
                if (RateGroupCode != value)
                {
                    _rateGroupCode = value;
                    RaisePropertyChanged("RateGroupCode");
                }
            }
        }
        #endregion

        #region RateCode
        private string _rateCode;
        [DataMember]
        public string RateCode
        {
            get
            {
                return _rateCode;
            }
            set
            {
                if (RateCode != value)
                {
                    _rateCode = value;
                    RaisePropertyChanged("RateCode");
                }
            }
        }
        #endregion

        #region RoomTypeCode
        private string _roomTypeCode;
        [DataMember]
        public string RoomTypeCode
        {
            get
            {
                return _roomTypeCode;
            }
            set
            {
                if (RoomTypeCode != value)
                {
                    _roomTypeCode = value;
                    RaisePropertyChanged("RoomTypeCode");
                }
            }
        }
        #endregion

        #region RateAvailTypeId
        private int _rateAvailTypeId;
        [DataMember]
        public int RateAvailTypeId
        {
            get
            {
                return _rateAvailTypeId;
            }
            set
            {
                // Uses != instead of Equals, which gives the same result for int.
                if (RateAvailTypeId != value)
                {
                    _rateAvailTypeId = value;
                    RaisePropertyChanged("RateAvailTypeId");
                }
            }
        }
        #endregion

        #region DateStart
        private DateTime _dateStart;
        [DataMember]
        public DateTime DateStart
        {
            get
            {
                return _dateStart;
            }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so the same tick count tagged
                // Utc instead of Local is treated as unchanged.
                if (!DateStart.Equals(value))
                {
                    _dateStart = value;
                    RaisePropertyChanged("DateStart");
                }
            }
        }
        #endregion

        #region DateEnd
        /// <summary>
        /// Nullable end date. No setter compares it with DateStart, so the class accepts an end
        /// before the start as readily as a null end.
        /// </summary>
        private DateTime? _dateEnd;
        [DataMember]
        public DateTime? DateEnd
        {
            get
            {
                return _dateEnd;
            }
            set
            {
                // Nullable Equals: null to null is silent, while null to a date or a date to null
                // raises the event.
                if (!DateEnd.Equals(value))
                {
                    _dateEnd = value;
                    RaisePropertyChanged("DateEnd");
                }
            }
        }
        #endregion

        #region Param1
        private int? _param1;
        [DataMember]
        public int? Param1
        {
            get
            {
                return _param1;
            }
            set
            {
                // Lifted != on int?: null versus null is false and null versus 5 is true, so only
                // a real change, including to or from null, raises the event.
                if (Param1 != value)
                {
                    _param1 = value;
                    RaisePropertyChanged("Param1");
                }
            }
        }
        #endregion

        #region Param2
        private int? _param2;
        [DataMember]
        public int? Param2
        {
            get
            {
                return _param2;
            }
            set
            {
                // Same lifted comparison as Param1.
                if (Param2 != value)
                {
                    _param2 = value;
                    RaisePropertyChanged("Param2");
                }
            }
        }
        #endregion

        #region Name
        private string _name;
        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (Name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        #endregion

        #region IsPublished
        private bool _isPublished;
        [DataMember]
        public bool IsPublished
        {
            get
            {
                return _isPublished;
            }
            set
            {
                // IsPublished and DatePublished are set independently, and setting one leaves the
                // other unchanged.
                if (!IsPublished.Equals(value))
                {
                    _isPublished = value;
                    RaisePropertyChanged("IsPublished");
                }
            }
        }
        #endregion

        #region DatePublished
        private DateTime? _datePublished;
        [DataMember]
        public DateTime? DatePublished
        {
            get
            {
                return _datePublished;
            }
            set
            {
                if (!DatePublished.Equals(value))
                {
                    _datePublished = value;
                    RaisePropertyChanged("DatePublished");
                }
            }
        }
        #endregion

        /// <summary>
        /// Every setter in this class raises this event on a real change, passing the property's
        /// name as a string literal.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before testing for null, so a handler removed between the
        /// test and the call cannot cause a null invocation. The method is virtual, so derived
        /// classes can extend notification.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public RuleDecision()
        {
        }
    }
}
