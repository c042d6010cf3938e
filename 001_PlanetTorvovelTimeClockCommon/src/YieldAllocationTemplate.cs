/*
 * Holds one allocation template row for a site: an Availability count and four allocation levels,
 * each a code with a nullable count (YieldLevelCode/YLAllocation, RateGroupCode/RGAllocation,
 * RateCode/RCAllocation, RoomTypeCode/RTAllocation), plus demand-level, season and day-marker
 * fields. Each level also exposes a percent property that divides its count by Availability on
 * every read. The row id lives in the Record base as RecordId and is surfaced as
 * YieldAllocationTemplateId. SqlParameters packs the id and the level data into SqlClient
 * parameters for a database call, and IsChanged is a separate bindable flag.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class YieldAllocationTemplate : Record
    {
        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged(ColumnNames.SiteId);
                }
            }
        }
        private int _availability;
        [DataMember]
        public int Availability
        {
            get { return _availability; }
            set
            {
                // No range check: zero or negative values are stored, and they make every percent
                // property read 0.
                if (!Availability.Equals(value))
                {
                    _availability = value;
                    RaisePropertyChanged(ColumnNames.Availability);
                }
            }
        }
        private int _yieldProfileDemandLevelId;
        [DataMember]
        public int YieldProfileDemandLevelId
        {
            get { return _yieldProfileDemandLevelId; }
            set
            {
                if (!YieldProfileDemandLevelId.Equals(value))
                {
                    _yieldProfileDemandLevelId = value;
                    RaisePropertyChanged(ColumnNames.YieldProfileDemandLevelId);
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
                if ((YieldLevelCode != value))
                {
                    _yieldLevelCode = value;
                    RaisePropertyChanged(ColumnNames.YieldLevelCode);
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
                // int? != is lifted: null versus 0 counts as a change, null versus null does not,
                // so clearing an already-null allocation is silent.
                if ((YLAllocation != value))
                {
                    _ylAllocation = value;
                    RaisePropertyChanged(ColumnNames.YLAllocation);
                }
            }
        }
        /// <summary>
        /// Derived on each read from YLAllocation and Availability rather than stored; the result
        /// is a fraction, not multiplied by 100, e.g. 30 of 120 gives 0.25.
        /// </summary>
        [DataMember]
        public decimal? YLAllocationPercent
        {
            get
            {
                // Guards the division: with Availability 0 or less the percent reads 0 instead of
                // throwing DivideByZeroException.
                if (Availability <= 0)
                {
                    return 0;
                }
                // A null YLAllocation lifts the division to null, so the property reads null, not
                // 0, when Availability is positive but no allocation is set.
                return YLAllocation / (decimal)Availability;
            }
            // The assigned value is discarded; the setter only raises a notification. The
            // YLAllocation and Availability setters do not notify this property, so bound views
            // re-read the derived value only when this setter is called.
            set
            {
                RaisePropertyChanged("YLAllocationPercent");
            }
        }
        private string _rateGroupCode;
        [DataMember]
        public string RateGroupCode
        {
            get { return _rateGroupCode; }
            set
            {
                if ((RateGroupCode != value))
                {
                    _rateGroupCode = value;
                    RaisePropertyChanged(ColumnNames.RateGroupCode);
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
                if ((RGAllocation != value))
                {
                    _rgAllocation = value;
                    RaisePropertyChanged(ColumnNames.RGAllocation);
                }
            }
        }
        [DataMember]
        public decimal? RGAllocationPercent
        {
            get
            {
                if (Availability <= 0)
                {
                    return 0;
                }
                // Same formula for the rate-group level: 45 of 150 reads 0.3, and a null
                // RGAllocation reads null.
                return RGAllocation / (decimal)Availability;
            }
            set
            {
                RaisePropertyChanged("RGAllocationPercent");
            }
        }
        private string _rateCode;
        [DataMember]
        public string RateCode
        {
            get { return _rateCode; }
            set
            {
                if ((RateCode != value))
                {
                    _rateCode = value;
                    RaisePropertyChanged(ColumnNames.RateCode);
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
                if ((RCAllocation != value))
                {
                    _rcAllocation = value;
                    RaisePropertyChanged(ColumnNames.RCAllocation);
                }
            }
        }
        [DataMember]
        public decimal? RCAllocationPercent
        {
            get
            {
                if (Availability <= 0)
                {
                    return 0;
                }
                // An RCAllocation of 0 with Availability 50 reads 0, the same as the Availability
                // guard, while a null allocation reads null.
                return RCAllocation / (decimal)Availability;
            }
            set
            {
                RaisePropertyChanged("RCAllocationPercent");
            }
        }

        private string _roomTypeCode;
        [DataMember]
        public string RoomTypeCode
        {
            get { return _roomTypeCode; }
            set
            {
                if ((RoomTypeCode != value))
                {
                    _roomTypeCode = value;
                    RaisePropertyChanged(ColumnNames.RoomTypeCode);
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
                if ((RTAllocation != value))
                {
                    _rtAllocation = value;
                    RaisePropertyChanged(ColumnNames.RTAllocation);
                }
            }
        }
        [DataMember]
        public decimal? RTAllocationPercent
        {
            get
            {
                if (Availability <= 0)
                {
                    return 0;
                }
                // Decimal division keeps fractions: 1 of 3 reads 0.3333… to 28 digits rather than
                // 0 as int division would.
                return RTAllocation / (decimal)Availability;
            }
            set
            {
                RaisePropertyChanged("RTAllocationPercent");
            }
        }
        private int _demandLevelId;
        [DataMember]
        public int DemandLevelId
        {
            get { return _demandLevelId; }
            set
            {
                if (!DemandLevelId.Equals(value))
                {
                    _demandLevelId = value;
                    RaisePropertyChanged(ColumnNames.DemandLevelId);
                }
            }
        }
        private string _seasonName;
        [DataMember]
        public string SeasonName
        {
            get { return _seasonName; }
            set
            {
                if ((SeasonName != value))
                {
                    _seasonName = value;
                    RaisePropertyChanged(ColumnNames.SeasonName);
                }
            }
        }
        private string _daymarker;
        [DataMember]
        public string Daymarker
        {
            get { return _daymarker; }
            set
            {
                if ((Daymarker != value))
                {
                    _daymarker = value;
                    RaisePropertyChanged(ColumnNames.Daymarker);
                }
            }
        }

        /// <summary>
        /// Column strings mirror the property names except the id, "YieldAllocationTemplateID",
        /// whose property raises "YieldAllocationTemplateId" instead.
        /// </summary>
        public static class ColumnNames
        {
            public const string YieldAllocationTemplateId = "YieldAllocationTemplateID";
            public const string SiteId = "SiteId";
            public const string Availability = "Availability";
            public const string YieldProfileDemandLevelId = "YieldProfileDemandLevelId";
            public const string YieldLevelCode = "YieldLevelCode";
            public const string YLAllocation = "YLAllocation";
            public const string RateGroupCode = "RateGroupCode";
            public const string RGAllocation = "RGAllocation";
            public const string RateCode = "RateCode";
            public const string RCAllocation = "RCAllocation";
            public const string RoomTypeCode = "RoomTypeCode";
            public const string RTAllocation = "RTAllocation";
            public const string DemandLevelId = "DemandLevelId";
            public const string SeasonName = "SeasonName";
            public const string Daymarker = "Daymarker";
        }
        /// <summary>
        /// Reads and writes RecordId from the Record base, so this id and RecordId are two views of
        /// one stored value; the setter notifies on every assignment, even of the same id.
        /// </summary>
        [DataMember]
        public int YieldAllocationTemplateId
        {
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("YieldAllocationTemplateId");
            }
        }
        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // No setter in this class touches this flag; it changes only when assigned
                // directly.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }
        /// <summary>
        /// Overrides Record's parameter builder. The id goes first through MakeInputOutputParameter
        /// with NullableRecordId, unlike the ten input parameters after it; Availability,
        /// DemandLevelId, SeasonName, Daymarker, IsChanged and the percent properties are not sent.
        /// </summary>
        public override System.Data.SqlClient.SqlParameter[] SqlParameters()
        {
            return new System.Data.SqlClient.SqlParameter[]{
                 Utilities.MakeInputOutputParameter<long?>("YieldAllocationTemplateID", NullableRecordId),
                 Utilities.MakeInputParameter<int>("SiteId", SiteId),
                 Utilities.MakeInputParameter<int>("YieldProfileDemandLevelId", YieldProfileDemandLevelId),
                 Utilities.MakeInputParameter<string>("YieldLevelCode", YieldLevelCode),
                 Utilities.MakeInputParameter<int?>("YLAllocation", YLAllocation),
                 Utilities.MakeInputParameter<string>("RateGroupCode", RateGroupCode),
                 Utilities.MakeInputParameter<int?>("RGAllocation", RGAllocation),
                 Utilities.MakeInputParameter<string>("RateCode", RateCode),
                 Utilities.MakeInputParameter<int?>("RCAllocation", RCAllocation),
                 Utilities.MakeInputParameter<string>("RoomTypeCode", RoomTypeCode),
                 Utilities.MakeInputParameter<int?>("RTAllocation", RTAllocation),

            };
        }
    }
}
