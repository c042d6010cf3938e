/*
 * Holds one rate for a yield profile demand level over a date range, together with the site,
 * step-up percentages, profile and demand level details, and deleted and changed flags. The id is
 * kept in the base Record's RecordId. Each other property keeps its own field and raises a
 * property-change event when its check sees a new value. SqlParameters sends only the id,
 * YieldProfileDemandLevelId, DateStart, DateEnd and Rate; the remaining properties are listed in
 * ColumnNames but are not among the parameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContractAttribute()]
    public class YieldProfileRate : Record
    {
        /// <summary>
        /// Twelve column names, more than the five values that SqlParameters sends.
        /// </summary>
        public static class ColumnNames
        {
            public const string YieldProfileRateId = "YieldProfileRateId";

            public const string YieldProfileDemandLevelId = "YieldProfileDemandLevelId";

            public const string DateStart = "DateStart";

            public const string DateEnd = "DateEnd";

            public const string Rate = "Rate";

            public const string SiteId = "SiteId";

            public const string StepUpPercent = "StepUpPercent";

            public const string StepUpPercent10 = "StepUpPercent10";

            public const string YieldProfileId = "YieldProfileId";

            public const string YieldProfileName = "YieldProfileName";

            public const string DemandLevelId = "DemandLevelId";

            public const string DemandLevelName = "DemandLevelName";
        }

        /// <summary>
        /// Values come from the public getters, and a null DateEnd or Rate is handed to
        /// MakeInputParameter as it is.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]{
			Utilities.MakeInputOutputParameter("YieldProfileRateId", this.NullableRecordId)
			,Utilities.MakeInputParameter("YieldProfileDemandLevelId", this.YieldProfileDemandLevelId)
			,Utilities.MakeInputParameter("DateStart", this.DateStart)
			,Utilities.MakeInputParameter("DateEnd", this.DateEnd)
			,Utilities.MakeInputParameter("Rate", this.Rate)
			
			};

        }

        #region Properties

        private int _siteId;
        [DataMemberAttribute()]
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

        /// <summary>
        /// Decimal equality compares value, not scale: changing 5.0 to 5.00 raises nothing, while
        /// null to 0 raises StepUpPercent.
        /// </summary>
        private decimal? _stepUpPercent;
        [DataMemberAttribute()]
        public decimal? StepUpPercent
        {
            get { return _stepUpPercent; }
            set
            {
                if (!StepUpPercent.Equals(value))
                {
                    _stepUpPercent = value;
                    this.RaisePropertyChanged("StepUpPercent");
                }
            }
        }

        /// <summary>
        /// Held separately from StepUpPercent; setting one never changes the other.
        /// </summary>
        private decimal? _stepUpPercent10;
        [DataMemberAttribute()]
        public decimal? StepUpPercent10
        {
            get { return _stepUpPercent10; }
            set
            {
                if (!StepUpPercent10.Equals(value))
                {
                    _stepUpPercent10 = value;
                    this.RaisePropertyChanged("StepUpPercent10");
                }
            }
        }

        private int _yieldProfileId;
        [DataMemberAttribute()]
        public int YieldProfileId
        {
            get { return _yieldProfileId; }
            set
            {
                if (!YieldProfileId.Equals(value))
                {
                    _yieldProfileId = value;
                    this.RaisePropertyChanged("YieldProfileId");
                }
            }
        }

        private string _yieldProfileName;
        [DataMemberAttribute()]
        public string YieldProfileName
        {
            get { return _yieldProfileName; }
            set
            {
                if (!object.ReferenceEquals(YieldProfileName, value))
                {
                    _yieldProfileName = value;
                    this.RaisePropertyChanged("YieldProfileName");
                }
            }
        }

        /// <summary>
        /// Nullable, unlike the plain int YieldProfileDemandLevelId; the two are set independently
        /// of each other.
        /// </summary>
        private int? _demandLevelId;
        [DataMemberAttribute()]
        public int? DemandLevelId
        {
            get { return _demandLevelId; }
            set
            {
                if (!DemandLevelId.Equals(value))
                {
                    _demandLevelId = value;
                    this.RaisePropertyChanged("DemandLevelId");
                }
            }
        }

        private string _demandLevelName;
        [DataMemberAttribute()]
        public string DemandLevelName
        {
            get { return _demandLevelName; }
            set
            {
                if (!object.ReferenceEquals(DemandLevelName, value))
                {
                    _demandLevelName = value;
                    this.RaisePropertyChanged("DemandLevelName");
                }
            }
        }

        /// <summary>
        /// Only callers set this flag; SqlParameters does not read it.
        /// </summary>
        private bool _isDeleted;
        [DataMemberAttribute()]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }

        }

        /// <summary>
        /// Like IsDeleted, a flag that no other code in this class sets or reads.
        /// </summary>
        private bool _isChanged;
        [DataMemberAttribute()]
        public bool IsChanged
        {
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


        /// <summary>
        /// Declared after the other properties but still backed by RecordId; writing it raises
        /// YieldProfileRateId with no change check.
        /// </summary>
        [DataMemberAttribute()]
        public int YieldProfileRateId
        {
            get { return Utilities.ToInt(this.RecordId); }
            set
            {
                this.RecordId = value;
                this.RaisePropertyChanged("YieldProfileRateId");
            }
        }

        private int _yieldProfileDemandLevelId;
        [DataMemberAttribute()]
        public int YieldProfileDemandLevelId
        {
            get { return _yieldProfileDemandLevelId; }
            set
            {
                if (!YieldProfileDemandLevelId.Equals(value))
                {
                    _yieldProfileDemandLevelId = value;
                    this.RaisePropertyChanged("YieldProfileDemandLevelId");
                }
            }
        }

        /// <summary>
        /// Not nullable, so an unset start is DateTime.MinValue. DateTime.Equals compares ticks
        /// only, so changing just the Kind of an equal instant raises nothing.
        /// </summary>
        private DateTime _dateStart;
        [DataMemberAttribute()]
        public DateTime DateStart
        {
            get { return _dateStart; }
            set
            {
                if (!DateStart.Equals(value))
                {
                    _dateStart = value;
                    this.RaisePropertyChanged("DateStart");
                }
            }
        }

        /// <summary>
        /// Nullable end date: null over null is no change, and no ordering between DateStart and
        /// DateEnd is enforced here.
        /// </summary>
        private DateTime? _dateEnd;
        [DataMemberAttribute()]
        public DateTime? DateEnd
        {
            get { return _dateEnd; }
            set
            {
                if (!DateEnd.Equals(value))
                {
                    _dateEnd = value;
                    this.RaisePropertyChanged("DateEnd");
                }
            }
        }

        /// <summary>
        /// Decimal comparison: 12.5 over 12.50 counts as equal and raises nothing, and a null Rate
        /// is passed to the Rate parameter unchanged.
        /// </summary>
        private decimal? _rate;
        [DataMemberAttribute()]
        public decimal? Rate
        {
            get { return _rate; }
            set
            {
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    this.RaisePropertyChanged("Rate");
                }
            }
        }

        #endregion
    }
}
