/*
 * Holds one displacement analysis row as a serializable, change-notifying object built on Record,
 * and turns it into stored-procedure parameters for saving. Each property setter stores the new
 * value and raises a change notification through the Record base. SqlParameters then reads the
 * same properties back out in a fixed list. The record ID lives in the base class rather than in a
 * field here, so DisplacementAnalysisId is a view over RecordId. ColumnNames supplies the column
 * spellings that reading code can use to map result columns onto these properties.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DisplacementAnalysisItem : Record
    {
        /// <summary>
        /// Plain ints and dates start at their defaults, 0 and DateTime.MinValue, until set, and
        /// the setters below treat setting the default again as no change.
        /// </summary>
        private int _pmsId;
        private int _siteId;
        private DateTime _date;

        /// <summary>
        /// The decimal values are nullable so a missing figure stays distinct from zero; setting
        /// null when the value is already null raises no notification, because Nullable Equals
        /// treats two empty values as equal.
        /// </summary>
        private decimal? _fOCRooms;
        private decimal? _rate;
        private decimal? _rooms;
        private decimal? _fBRevenue;
        private decimal? _roomsRevenue;
        private bool _isMinimumThreshold;
        private decimal? _otherSpend;
        private decimal? _extraProfit;
        private string _saveName;

        /// <summary>
        /// StartDate, EndDate and DisplayName travel with the object through serialization and
        /// notification but are not among the values SqlParameters sends.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;

        private string _displayName;

        public DisplacementAnalysisItem()
        {
        }

        /// <summary>
        /// Stores nothing of its own: reads convert the base RecordId with Utilities.ToInt, and
        /// writes go straight to RecordId. Unlike the other setters there is no equality check, so
        /// every assignment raises a notification, even with the same ID.
        /// </summary>
        [DataMember]
        public int DisplacementAnalysisId
        {
            get
            {
                return Utilities.ToInt(RecordId);
            }
            set
            {
                RecordId = value;
                RaisePropertyChanged("DisplacementAnalysisId");
            }
        }

        [DataMember]
        public int PmsId
        {
            get
            {
                return _pmsId;
            }
            set
            {
                // Comparing through the getter with Equals means re-assigning the current value,
                // such as 5 when the ID is already 5, leaves the field alone and raises nothing.
                if (!PmsId.Equals(value))
                {
                    _pmsId = value;
                    RaisePropertyChanged("PmsId");
                }
            }
        }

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

        [DataMember]
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        [DataMember]
        public decimal? FOCRooms
        {
            get
            {
                return _fOCRooms;
            }
            set
            {
                if (!FOCRooms.Equals(value))
                {
                    _fOCRooms = value;
                    RaisePropertyChanged("FOCRooms");
                }
            }
        }

        [DataMember]
        public decimal? Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }

        [DataMember]
        public decimal? Rooms
        {
            get
            {
                return _rooms;
            }
            set
            {
                if (!Rooms.Equals(value))
                {
                    _rooms = value;
                    RaisePropertyChanged("Rooms");
                }
            }
        }

        [DataMember]
        public decimal? FBRevenue
        {
            get
            {
                return _fBRevenue;
            }
            set
            {
                if (!FBRevenue.Equals(value))
                {
                    _fBRevenue = value;
                    RaisePropertyChanged("FBRevenue");
                }
            }
        }

        [DataMember]
        public decimal? RoomsRevenue
        {
            get
            {
                return _roomsRevenue;
            }
            set
            {
                if (!RoomsRevenue.Equals(value))
                {
                    _roomsRevenue = value;
                    RaisePropertyChanged("RoomsRevenue");
                }
            }
        }

        [DataMember]
        public bool IsMinimumThreshold
        {
            get
            {
                return _isMinimumThreshold;
            }
            // IsMinimumThreshold is a plain bool, so unlike the money fields it cannot be left
            // unset; it defaults to false and is always sent as a value.
            set
            {
                if (!IsMinimumThreshold.Equals(value))
                {
                    _isMinimumThreshold = value;
                    RaisePropertyChanged("IsMinimumThreshold");
                }
            }
        }

        [DataMember]
        public decimal? OtherSpend
        {
            get
            {
                return _otherSpend;
            }
            set
            {
                if (!OtherSpend.Equals(value))
                {
                    _otherSpend = value;
                    RaisePropertyChanged("OtherSpend");
                }
            }
        }

        [DataMember]
        public decimal? ExtraProfit
        {
            get
            {
                return _extraProfit;
            }
            set
            {
                if (!ExtraProfit.Equals(value))
                {
                    _extraProfit = value;
                    RaisePropertyChanged("ExtraProfit");
                }
            }
        }

        [DataMember]
        public string SaveName
        {
            get
            {
                return _saveName;
            }
            set
            {
                // Strings are compared by reference, not content: assigning a new string instance
                // equal in text to the current one still counts as a change and raises a
                // notification, while assigning the very same instance does not.
                if (!ReferenceEquals(SaveName, value))
                {
                    _saveName = value;
                    RaisePropertyChanged("SaveName");
                }
            }
        }

        [DataMember]
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                if (!StartDate.Equals(value))
                {
                    _startDate = value;
                    RaisePropertyChanged("StartDate");
                }
            }
        }

        [DataMember]
        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                if (!EndDate.Equals(value))
                {
                    _endDate = value;
                    RaisePropertyChanged("EndDate");
                }
            }
        }

        [DataMember]
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                if (!ReferenceEquals(DisplayName, value))
                {
                    _displayName = value;
                    RaisePropertyChanged("DisplayName");
                }
            }
        }


        /// <summary>
        /// Builds the parameter list for saving this row, in the order shown. The ID is the only
        /// value built with MakeInputOutputParameter and is taken from NullableRecordId rather than
        /// DisplacementAnalysisId. All others go in as input parameters under names matching
        /// ColumnNames. Nullable decimals are passed as they stand, so null figures reach Utilities
        /// unchanged.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter("DisplacementAnalysisId", NullableRecordId),
                Utilities.MakeInputParameter("PmsId", PmsId),
                Utilities.MakeInputParameter("SiteId", SiteId),
                Utilities.MakeInputParameter("Date", Date),
                Utilities.MakeInputParameter("FOCRooms", FOCRooms),
                Utilities.MakeInputParameter("Rate", Rate),
                Utilities.MakeInputParameter("Rooms", Rooms),
                Utilities.MakeInputParameter("FBRevenue", FBRevenue),
                Utilities.MakeInputParameter("RoomsRevenue", RoomsRevenue),
                Utilities.MakeInputParameter("OtherSpend", OtherSpend),
                Utilities.MakeInputParameter("ExtraProfit", ExtraProfit),
                Utilities.MakeInputParameter("IsMinimumThreshold", IsMinimumThreshold),
                Utilities.MakeInputParameter("SaveName", SaveName),
            };
        }

        /// <summary>
        /// The new modifier hides a ColumnNames type of the same name reachable through Record, so
        /// code written against DisplacementAnalysisItem sees these constants. Each value is the
        /// column name string, which here matches the property name exactly.
        /// </summary>
        public new static class ColumnNames
        {
            public const string DisplacementAnalysisId = "DisplacementAnalysisId";
            public const string PmsId = "PmsId";
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string FOCRooms = "FOCRooms";
            public const string Rate = "Rate";
            public const string Rooms = "Rooms";
            public const string FBRevenue = "FBRevenue";
            public const string RoomsRevenue = "RoomsRevenue";
            public const string OtherSpend = "OtherSpend";
            public const string ExtraProfit = "ExtraProfit";
            public const string IsMinimumThreshold = "IsMinimumThreshold";
            public const string SaveName = "SaveName";
        }
    }
}
