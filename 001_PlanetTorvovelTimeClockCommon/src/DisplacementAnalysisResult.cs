/*
 * Carries one displacement analysis result for a site and date as a serializable record whose
 * properties raise PropertyChanged only when a new value differs from the current one. The id has
 * no field of its own and is read from and written to the inherited RecordId. SqlParameters turns
 * the stored fields into stored-procedure parameters named after the database columns in
 * ColumnNames, so several parameter names differ from the property names. StartDate, EndDate,
 * DisplayName and the two DisplacementAnalysisItem properties are serialized but are not among
 * those parameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DisplacementAnalysisResult : Record
    {
        #region Members

        int _siteId;
        DateTime _date;

        /// <summary>
        /// The amounts are nullable, so null stands for no value; Nullable Equals treats two nulls
        /// as equal, so assigning null over null raises nothing.
        /// </summary>
        decimal? _fOCRooms;
        decimal? _revenueDelivered;
        decimal? _roomsDisplaced;
        decimal? _revenueDisplaced;
        decimal? _calculation;
        string _saveName;
        decimal? _fandBRevenueDelivered;
        decimal? _otherRevenueDelivered;

        /// <summary>
        /// The date range and display name below are only carried on the object; SqlParameters does
        /// not include them.
        /// </summary>
        DateTime _startDate;
        DateTime _endDate;

        string _displayName;

        // Extra Items
        DisplacementAnalysisItem _displacementDataItem;
        DisplacementAnalysisItem _minimumThresholdItem;

        #endregion

        #region Constructor

        public DisplacementAnalysisResult()
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Several column names differ from the property names: RevenueDelivered maps to
        /// NonConstrainedRevenue, RoomsDisplaced to DisplacedRooms, RevenueDisplaced to
        /// DisplacedRevenue, FandBRevenueDelivered to FandBRevenue and OtherRevenueDelivered to
        /// OtherRevenue. SqlParameters repeats these strings as literals instead of using the
        /// constants, so a rename has to be made in both places.
        /// </summary>
        public static class ColumnNames
        {
            public const string DisplacementAnalysisResultId = "DisplacementAnalysisResultId";
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string FOCRooms = "FOCRooms";
            public const string RevenueDelivered = "NonConstrainedRevenue";
            public const string RoomsDisplaced = "DisplacedRooms";
            public const string RevenueDisplaced = "DisplacedRevenue";
            public const string Calculation = "Calculation";
            public const string SaveName = "SaveName";
            public const string FandBRevenueDelivered = "FandBRevenue";
            public const string OtherRevenueDelivered = "OtherRevenue";
        };

        [DataMember]
        public int DisplacementAnalysisResultId
        {
            // The id is converted from the inherited RecordId with Utilities.ToInt; unlike the
            // other setters, the setter has no equality check and raises PropertyChanged on every
            // assignment, even of the same id.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("DisplacementAnalysisResultId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // The event fires only on a real change, so setting SiteId to its current value is
                // silent.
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
            get { return _date; }
            set
            {
                // DateTime.Equals compares ticks only, so the same moment with a different Kind
                // counts as unchanged and the stored Kind is kept.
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
            get { return _fOCRooms; }
            set
            {
                // Nullable decimal Equals compares numeric value, not scale: with 1.0 stored,
                // assigning 1.00 counts as no change, so the stored 1.0 is kept and no event is
                // raised.
                if (!FOCRooms.Equals(value))
                {
                    _fOCRooms = value;
                    RaisePropertyChanged("FOCRooms");
                }
            }
        }

        [DataMember]
        public decimal? RevenueDelivered
        {
            get { return _revenueDelivered; }
            set
            {
                if (!RevenueDelivered.Equals(value))
                {
                    _revenueDelivered = value;
                    RaisePropertyChanged("RevenueDelivered");
                }
            }
        }

        [DataMember]
        public decimal? RoomsDisplaced
        {
            get { return _roomsDisplaced; }
            set
            {
                if (!RoomsDisplaced.Equals(value))
                {
                    _roomsDisplaced = value;
                    RaisePropertyChanged("RoomsDisplaced");
                }
            }
        }

        [DataMember]
        public decimal? RevenueDisplaced
        {
            get { return _revenueDisplaced; }
            set
            {
                if (!RevenueDisplaced.Equals(value))
                {
                    _revenueDisplaced = value;
                    RaisePropertyChanged("RevenueDisplaced");
                }
            }
        }

        [DataMember]
        public decimal? Calculation
        {
            get { return _calculation; }
            set
            {
                if (!Calculation.Equals(value))
                {
                    _calculation = value;
                    RaisePropertyChanged("Calculation");
                }
            }
        }

        [DataMember]
        public string SaveName
        {
            get { return _saveName; }
            set
            {
                // Strings are compared by reference, not content: a different string instance
                // holding the same text counts as a change and raises the event, while null over
                // null does not.
                if (!Object.ReferenceEquals(SaveName, value))
                {
                    _saveName = value;
                    RaisePropertyChanged("SaveName");
                }
            }
        }

        [DataMember]
        public decimal? FandBRevenueDelivered
        {
            get { return _fandBRevenueDelivered; }
            set
            {
                if (!FandBRevenueDelivered.Equals(value))
                {
                    _fandBRevenueDelivered = value;
                    RaisePropertyChanged("FandBRevenueDelivered");
                }
            }
        }

        [DataMember]
        public decimal? OtherRevenueDelivered
        {
            get { return _otherRevenueDelivered; }
            set
            {
                if (!OtherRevenueDelivered.Equals(value))
                {
                    _otherRevenueDelivered = value;
                    RaisePropertyChanged("OtherRevenueDelivered");
                }
            }
        }

        [DataMember]
        public DateTime StartDate
        {
            get { return _startDate; }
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
            get { return _endDate; }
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
            get { return _displayName; }
            set
            {
                if (!Object.ReferenceEquals(DisplayName, value))
                {
                    _displayName = value;
                    RaisePropertyChanged("DisplayName");
                }
            }
        }

        /// <summary>
        /// The item is compared by reference, so changing properties inside the same
        /// DisplacementAnalysisItem raises nothing here; only assigning another instance does.
        /// </summary>
        [DataMember]
        public DisplacementAnalysisItem DisplacementDataItem
        {
            get { return _displacementDataItem; }
            set
            {
                if (!Object.ReferenceEquals(DisplacementDataItem, value))
                {
                    _displacementDataItem = value;
                    RaisePropertyChanged("DisplacementDataItem");
                }
            }
        }

        [DataMember]
        public DisplacementAnalysisItem MinimumThresholdItem
        {
            get { return _minimumThresholdItem; }
            set
            {
                if (!Object.ReferenceEquals(MinimumThresholdItem, value))
                {
                    _minimumThresholdItem = value;
                    RaisePropertyChanged("MinimumThresholdItem");
                }
            }
        }

        #endregion

        #region SqlParameters

        public override SqlParameter[] SqlParameters()
        {
            // The id goes first as an input-output parameter built from NullableRecordId, and each
            // other value is an input parameter named with the column strings from ColumnNames, in
            // the same order.
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter("DisplacementAnalysisResultId", NullableRecordId),
                Utilities.MakeInputParameter("SiteId", SiteId),
                Utilities.MakeInputParameter("Date", Date),
                Utilities.MakeInputParameter("FOCRooms", FOCRooms),                
                Utilities.MakeInputParameter("NonConstrainedRevenue", RevenueDelivered),
                Utilities.MakeInputParameter("DisplacedRooms", RoomsDisplaced),
                Utilities.MakeInputParameter("DisplacedRevenue", RevenueDisplaced),
                Utilities.MakeInputParameter("Calculation", Calculation),
                Utilities.MakeInputParameter("SaveName", SaveName),
                Utilities.MakeInputParameter("FandBRevenue", FandBRevenueDelivered),
                Utilities.MakeInputParameter("OtherRevenue", OtherRevenueDelivered)           
            };
        }
        #endregion

    }
}
