/*
 * Links a rate code to a room type, holding both ids with their code strings, a legacy flag, an
 * optional organisation and site, and deleted/changed flags. The link's own id is kept in the base
 * Record's RecordId. Setters store the value and raise PropertyChanged. SqlParameters writes only
 * the link itself: the id through the input/output helper, then RateCodeId, RoomTypeId and
 * IsLegacy. The code strings, organisation, site and flags are serialized but not sent.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RateCodeRoomType : Record
    {

        public RateCodeRoomType()
            : base()
        {
        }

        [DataMember]
        public int RateCodeRoomTypeId
        {
            // Converts RecordId to int on read. The setter widens the int back to long and raises
            // the event every time, with no equality check.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = (long)value;
                RaisePropertyChanged("RateCodeRoomTypeId");
            }
        }

        private int _roomTypeId;
        [DataMember]
        public int RoomTypeId
        {
            get { return _roomTypeId; }
            set
            {
                if (!Object.ReferenceEquals(RoomTypeId, value))
                {
                    _roomTypeId = value;
                    RaisePropertyChanged("RoomTypeId");
                }
            }
        }

        /// <summary>
        /// RoomTypeCode and RateCode sit beside the two ids, but no setter keeps the codes in step
        /// with RoomTypeId or RateCodeId.
        /// </summary>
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

        private int _rateCodeId;
        [DataMember]
        public int RateCodeId
        {
            get { return _rateCodeId; }
            set
            {
                if (!Object.ReferenceEquals(RateCodeId, value))
                {
                    _rateCodeId = value;
                    RaisePropertyChanged("RateCodeId");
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

        /// <summary>
        /// IsLegacy is the only flag that SqlParameters sends.
        /// </summary>
        private bool _isLegacy;
        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        private int? _organisationId;
        [DataMember]
        public int? OrganisationId
        {
            get { return _organisationId; }
            set
            {
                // Nullable int Equals treats null over null as unchanged, while 3 over null or
                // null over 3 notifies.
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        private int? _siteId;
        [DataMember]
        public int? SiteId
        {
            get { return _siteId; }
            set
            {
                // SiteId and OrganisationId are both optional, and either may be null
                // independently of the other.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        private bool _isDeleted;
        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // Like IsDeleted, this is a plain notifying flag; nothing here raises IsChanged
                // when another property changes.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        public override SqlParameter[] SqlParameters()
        {
            // Unlike the id, the two foreign ids are plain ints, not nullable, so they always have
            // a value to send.
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter("RateCodeRoomTypeId", NullableRecordId),
                Utilities.MakeInputParameter("RateCodeId", RateCodeId),
                Utilities.MakeInputParameter("RoomTypeId", RoomTypeId),
                Utilities.MakeInputParameter("IsLegacy", IsLegacy)
            };
        }

        /// <summary>
        /// Lists eight names, four more than SqlParameters sends: the two code strings,
        /// OrganisationId and SiteId.
        /// </summary>
        public static class ColumnNames
        {
            public const string RateCodeRoomTypeId = "RateCodeRoomTypeId";
            public const string RoomTypeId = "RoomTypeId";
            public const string RoomTypeCode = "RoomTypeCode";
            public const string RateCodeId = "RateCodeId";
            public const string RateCode = "RateCode";
            public const string IsLegacy = "IsLegacy";
            public const string OrganisationId = "OrganisationId";
            public const string SiteId = "SiteId";
        }


    }
}
