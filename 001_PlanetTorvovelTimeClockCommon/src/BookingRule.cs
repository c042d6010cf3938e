/*
 * Carries a booking rule row with the following parts: nullable links for a rate code room type, a
 * site and an availability type; a start and end date; two nullable numeric parameters; and
 * several text codes with a status and description. It derives from Record, which supplies the
 * RecordId identity and the RaisePropertyChanged that every setter calls. It also lists
 * INotifyPropertyChanged directly. ColumnNames names the mapped columns, and the DataMember
 * properties carry the whole state over serialization. SqlParameters sends only the ID, the links,
 * the dates and the two parameters, so the text fields and IsChanged never reach the stored
 * procedures through it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class BookingRule : Record, INotifyPropertyChanged
    {
        #region Private fields

        /// <summary>
        /// The link fields are nullable, so null means no link, and that null is handed as-is to
        /// MakeInputParameter&lt;int?&gt;.
        /// </summary>
        private int? _rateCodeRoomTypeId;

        private int? _siteId;

        private int? _rateAvailTypeId;

        private DateTime _dateStart;

        private DateTime _dateEnd;

        private int? _param1;

        private int? _param2;

        private string _yieldLevelCode;

        private string _rateGroupCode;

        private string _rateCode;

        private string _roomTypeCode;

        private string _status;

        private string _description;

        /// <summary>
        /// IsChanged has no entry in ColumnNames and no stored procedure parameter; it exists only
        /// on the object and in its serialized form.
        /// </summary>
        private bool _isChanged;

        #region Fields for Linq2Sql mapping
        /// <summary>
        /// These names use Id casing, as in BookingRuleId and SiteId. The mapping and the parameter
        /// names in SqlParameters both rely on these exact strings.
        /// </summary>
        public static class ColumnNames
        {
            public const string BookingRuleId = "BookingRuleId";
            public const string RateCodeRoomTypeId = "RateCodeRoomTypeId";
            public const string SiteId = "SiteId";
            public const string RateAvailTypeId = "RateAvailTypeId";
            public const string DateStart = "DateStart";
            public const string DateEnd = "DateEnd";
            public const string Param1 = "Param1";
            public const string Param2 = "Param2";
            public const string YieldLevelCode = "YieldLevelCode";
            public const string RateGroupCode = "RateGroupCode";
            public const string RateCode = "RateCode";
            public const string RoomTypeCode = "RoomTypeCode";
            public const string Status = "Status";
            public const string Description = "Description";
        }
        #endregion // Fields for Linq2Sql mapping

        #endregion // Private fields

        #region Fields for DataContract serialization
        [DataMember]
        public int BookingRuleId
        {
            // The identity is RecordId from the base. The getter converts it with ToInt, and the
            // setter notifies without checking for a change.
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("BookingRuleId");
            }
        }

        [DataMember]
        public int? RateCodeRoomTypeId
        {
            get { return _rateCodeRoomTypeId; }
            set
            {
                if (!ReferenceEquals(RateCodeRoomTypeId, value))
                {
                    _rateCodeRoomTypeId = value;
                    RaisePropertyChanged("RateCodeRoomTypeId");
                }
            }
        }

        [DataMember]
        public int? SiteId
        {
            get { return _siteId; }
            set
            {
                // Nullable Equals treats two nulls, or two equal numbers, as the same, so either
                // case skips the assignment and the notification.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int? RateAvailTypeId
        {
            get { return _rateAvailTypeId; }
            set
            {
                if (!ReferenceEquals(RateAvailTypeId, value))
                {
                    _rateAvailTypeId = value;
                    RaisePropertyChanged("RateAvailTypeId");
                }
            }
        }

        [DataMember]
        public DateTime DateStart
        {
            get { return _dateStart; }
            set
            {
                if (!DateStart.Equals(value))
                {
                    _dateStart = value;
                    RaisePropertyChanged("DateStart");
                }
            }
        }

        [DataMember]
        public DateTime DateEnd
        {
            get { return _dateEnd; }
            set
            {
                if (!DateEnd.Equals(value))
                {
                    _dateEnd = value;
                    RaisePropertyChanged("DateEnd");
                }
            }
        }

        [DataMember]
        public int? Param1
        {
            get { return _param1; }
            set
            {
                if (!ReferenceEquals(Param1, value))
                {
                    _param1 = value;
                    RaisePropertyChanged("Param1");
                }
            }
        }

        [DataMember]
        public int? Param2
        {
            get { return _param2; }
            set
            {
                if (!ReferenceEquals(Param2, value))
                {
                    _param2 = value;
                    RaisePropertyChanged("Param2");
                }
            }
        }

        [DataMember]
        public string YieldLevelCode
        {
            get { return _yieldLevelCode; }
            set
            {
                if (!ReferenceEquals(YieldLevelCode, value))
                {
                    _yieldLevelCode = value;
                    RaisePropertyChanged("YieldLevelCode");
                }
            }
        }

        [DataMember]
        public string RateGroupCode
        {
            get { return _rateGroupCode; }
            set
            {
                if (!ReferenceEquals(RateGroupCode, value))
                {
                    _rateGroupCode = value;
                    RaisePropertyChanged("RateGroupCode");
                }
            }
        }

        [DataMember]
        public string RateCode
        {
            get { return _rateCode; }
            set
            {
                if (!ReferenceEquals(this.RateCode, value))
                {
                    _rateCode = value;
                    RaisePropertyChanged("RateCode");
                }
            }
        }

        [DataMember]
        public string RoomTypeCode
        {
            get { return _roomTypeCode; }
            set
            {
                if (!ReferenceEquals(RoomTypeCode, value))
                {
                    _roomTypeCode = value;
                    RaisePropertyChanged("RoomTypeCode");
                }
            }
        }

        [DataMember]
        public string Status
        {
            get { return _status; }
            set
            {
                if (!ReferenceEquals(Status, value))
                {
                    _status = value;
                    RaisePropertyChanged("Status");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // Setting the flag to the value it already holds raises nothing, so a listener on
                // IsChanged sees only real transitions.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        #endregion // Fields for DataContract serialization

        #region SqlParameters implementation
        #region CRUD stored procedures parameters

        /// <summary>
        /// Builds the stored procedure parameters in a fixed order: first the ID through
        /// NullableRecordId as the one input-output parameter, then the three nullable links, both
        /// dates, and Param1 and Param2 as inputs.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // YieldLevelCode, RateGroupCode, RateCode, RoomTypeCode, Status, Description and
            // IsChanged are left out. Changing only those gives the procedures nothing new to
            // write.
            return new SqlParameter[] { 
                Utilities.MakeInputOutputParameter<long?>("BookingRuleId", NullableRecordId),
                Utilities.MakeInputParameter<int?>("RateCodeRoomTypeId", RateCodeRoomTypeId),
                Utilities.MakeInputParameter<int?>("SiteId", SiteId),
                Utilities.MakeInputParameter<int?>("RateAvailTypeId", RateAvailTypeId),
                Utilities.MakeInputParameter<DateTime>("DateStart", DateStart),
                Utilities.MakeInputParameter<DateTime>("DateEnd", DateEnd),
                Utilities.MakeInputParameter<int?>("Param1", Param1),
                Utilities.MakeInputParameter<int?>("Param2", Param2)
                };
        }

        #endregion // Select, Update, Insert, Delete stored procedure parameters
        #endregion
    }
}
