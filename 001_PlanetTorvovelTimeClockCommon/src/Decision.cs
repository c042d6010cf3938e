/*
 * Holds one decision row as a serializable, change-notifying object: a batch and decision id, four
 * code/allocation pairs (yield level, rate group, rate code, room type), a rate, an occupancy
 * percent and an open flag. Each setter compares the incoming value with the current one. Only
 * when they differ does it write the backing field and then raise PropertyChanged with the
 * property's name, so handlers read the new value. The class declares its own event rather than
 * inheriting one, and ColumnNames supplies string names for the matching columns.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// With [DataContract], only members marked [DataMember] are serialized, so the private fields
    /// and the event stay out of the wire form.
    /// </summary>
    [DataContract]
    public class Decision : INotifyPropertyChanged, IPublisherData
    {
        private int _decisionBatchId;
        [DataMember]
        public int DecisionBatchId
        {
            get { return _decisionBatchId; }
            set
            {
                // int.Equals compares by value, so assigning the same id again (42 over 42) leaves
                // the field alone and raises no event.
                if (!DecisionBatchId.Equals(value))
                {
                    _decisionBatchId = value;
                    RaisePropertyChanged("DecisionBatchId");
                }
            }
        }

        private int _decisionId;
        [DataMember]
        public int DecisionId
        {
            get { return _decisionId; }
            set
            {
                if (!DecisionId.Equals(value))
                {
                    _decisionId = value;
                    RaisePropertyChanged("DecisionId");
                }
            }
        }

        private string _yieldLevelCode;
        [DataMember]
        public string YieldLevelCode
        {
            get { return _yieldLevelCode; }
            set
            {
                // For strings, ReferenceEquals checks identity, not text. Assigning an equal
                // string held in a different instance still stores it and raises the event, while
                // assigning the very same instance, or null over null, does nothing.
                if (!Object.ReferenceEquals(YieldLevelCode, value))
                {
                    _yieldLevelCode = value;
                    RaisePropertyChanged("YieldLevelCode");
                }
            }
        }

        private int? _ylAllocation;
        [DataMember]
        public int? YLAllocation
        {
            get { return _ylAllocation; }
            set
            {
                if (!Object.ReferenceEquals(YLAllocation, value))
                {
                    _ylAllocation = value;
                    RaisePropertyChanged("YLAllocation");
                }
            }
        }

        private string _rateGroupCode;
        [DataMember]
        public string RateGroupCode
        {
            get { return _rateGroupCode; }
            set
            {
                if (!Object.ReferenceEquals(RateGroupCode, value))
                {
                    _rateGroupCode = value;
                    RaisePropertyChanged("RateGroupCode");
                }
            }
        }

        private int? _rgAllocation;
        [DataMember]
        public int? RGAllocation
        {
            get { return _rgAllocation; }
            set
            {
                if (!Object.ReferenceEquals(RGAllocation, value))
                {
                    _rgAllocation = value;
                    RaisePropertyChanged("RGAllocation");
                }
            }
        }

        private string _rateCode;
        [DataMember]
        public string RateCode
        {
            get { return _rateCode; }
            set
            {
                if (!Object.ReferenceEquals(this.RateCode, value))
                {
                    _rateCode = value;
                    RaisePropertyChanged("RateCode");
                }
            }
        }

        private int? _rcAllocation;
        [DataMember]
        public int? RCAllocation
        {
            get { return _rcAllocation; }
            set
            {
                if (!Object.ReferenceEquals(RCAllocation, value))
                {
                    _rcAllocation = value;
                    RaisePropertyChanged("RCAllocation");
                }
            }
        }

        private string _roomTypeCode;
        [DataMember]
        public string RoomTypeCode
        {
            get { return _roomTypeCode; }
            set
            {
                if (!Object.ReferenceEquals(RoomTypeCode, value))
                {
                    _roomTypeCode = value;
                    RaisePropertyChanged("RoomTypeCode");
                }
            }
        }

        private int? _rtAllocation;
        [DataMember]
        public int? RTAllocation
        {
            get { return _rtAllocation; }
            set
            {
                if (!Object.ReferenceEquals(RTAllocation, value))
                {
                    _rtAllocation = value;
                    RaisePropertyChanged("RTAllocation");
                }
            }
        }

        private decimal? _rate;
        [DataMember]
        public decimal? Rate
        {
            get { return _rate; }
            set
            {
                // Nullable decimal Equals compares numeric value and treats two nulls as equal.
                // Replacing 1.0 with 1.00 therefore counts as unchanged and the field keeps its
                // old scale, while going from null to 0 counts as a change.
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }

        private decimal? _occupancyPercent;
        [DataMember]
        public decimal? OccupancyPercent
        {
            get { return _occupancyPercent; }
            set
            {
                if (!OccupancyPercent.Equals(value))
                {
                    _occupancyPercent = value;
                    RaisePropertyChanged("OccupancyPercent");
                }
            }
        }


        private bool? _isOpened;
        [DataMember]
        public bool? IsOpened
        {
            get { return _isOpened; }
            set
            {
                // The flag has three states (null, true and false), and moving between null and
                // false counts as a change because Equals matches null only with null.
                if (!IsOpened.Equals(value))
                {
                    _isOpened = value;
                    RaisePropertyChanged("IsOpened");
                }
            }
        }

        /// <summary>
        /// String constants for the data column names; most match a property of this class by
        /// spelling.
        /// </summary>
        public static class ColumnNames
        {
            public const string DecisionBatchId = "DecisionBatchId";
            public const string DecisionId  = "DecisionId";
            public const string YieldLevelCode = "YieldLevelCode";
            public const string YLAllocation = "YLAllocation";
            public const string RosterCentreId = "RosterCentreId";
            public const string RGAllocation = "RGAllocation";
            public const string RateGroupCode = "RateGroupCode";
            public const string RateCode = "RateCode";
            public const string RCAllocation = "RCAllocation";
            public const string RoomTypeCode = "RoomTypeCode";
            public const string RTAllocation = "RTAllocation";
            public const string Rate = "Rate";
            public const string OccupancyPercent = "OccupancyPercent";
            public const string IsOpened = "IsOpened";
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised after the backing field has already been written, with the property name as the
        /// argument.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual so a subclass can override how notifications go out; the null
        /// check skips the call when no handler is attached.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
