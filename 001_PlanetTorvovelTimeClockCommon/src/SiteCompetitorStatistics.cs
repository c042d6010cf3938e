/*
 * Holds one site's monthly competitor statistics for a competitive set and builds the SQL
 * parameters used to save them through the Record base class. Raw figures (occupancy, Adr, their
 * competitive-set values and the rank strings) are stored with change notification, and the id is
 * kept in the base class's RecordId. OccupancyIndex, AdrIndex, RevIndex and Date are worked out on
 * read from those figures unless a value has been assigned, in which case the assigned value wins
 * from then on. The growth indexes, BaseIndex and IsChanged are plain stored values, and
 * SqlParameters sends only the id and the raw figures.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    #region SiteCompetitorStatistics

    [DataContract()]
    public class SiteCompetitorStatistics : Record
    {
	    #region Member Variables

        /// <summary>
        /// Each value is spelled the same as the parameter name used for that column in
        /// SqlParameters.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteCompetitorStatisticsId = "SiteCompetitorStatisticsId";
            public const string SiteId = "SiteId";
            public const string CompetitiveSetId = "CompetitiveSetId";
            public const string Year = "Year";
            public const string Month = "Month";
            public const string Occupancy = "Occupancy";
            public const string OccupancyCompetitiveSet = "OccupancyCompetitiveSet";
            public const string OccupancyRank = "OccupancyRank";
            public const string Adr = "Adr";
            public const string AdrCompetitiveSet = "AdrCompetitiveSet";
            public const string AdrRank = "AdrRank";
            public const string RevParRank = "RevParRank";
            public const string RevParGrowthRank = "RevParGrowthRank";
        }

	    /// <summary>
	    /// Nullable so a missing figure stays distinct from zero; the index calculations depend on
	    /// this to return 0 instead of dividing by a missing value.
	    /// </summary>
	    private Nullable<int> _siteId;
	    private Nullable<int> _month;
	    private Nullable<int> _year;
	    private Nullable<decimal> _occupancy;
	    private Nullable<decimal> _occupancyCompetitiveSet;
	    private string _occupancyRank;
	    private Nullable<decimal> _adr;
	    private Nullable<decimal> _adrCompetitiveSet;
	    private string _adrRank;
        private string _revParRank;
        private string _revParGrowthRank;
        private Nullable<int> _competitiveSetId;
        /// <summary>
        /// Override slots for the calculated indexes: null means compute on read, and any assigned
        /// value, including 0, replaces the calculation.
        /// </summary>
        private Nullable<decimal> _occupancyIndex;
        private Nullable<decimal> _adrIndex;
        private Nullable<decimal> _revIndex;
        private decimal _revGrowthIndex;
        private decimal _occupancyGrowthIndex;
        private decimal _adrGrowthIndex;
        /// <summary>
        /// Override for Date; while null, Date is derived from Year and Month on each read.
        /// </summary>
        private Nullable<DateTime> _date;
        private decimal _baseIndex;
        private bool _isChanged;
        #endregion

        /// <summary>
        /// BaseIndex starts at 100, while every other number starts at zero or null.
        /// </summary>
        public SiteCompetitorStatistics() : base()
        {
            BaseIndex = 100;
        }

        #region Properties

        [DataMember()]
        public int SiteCompetitorStatisticsId 
        { 
            // The id is held in the base class's RecordId and converted through Utilities.ToInt on
            // each read; unlike the other setters, this one raises the event on every assignment
            // with no equality check.
            get { return Utilities.ToInt(this.RecordId); }
            set { RecordId = value; RaisePropertyChanged("SiteCompetitorStatisticsId"); }
        }

        [DataMember()]
	    public Nullable<int> SiteId
	    {
		    get { return _siteId; }
		    set 
		    {
			    // Nullable Equals treats two nulls as equal, so null to null raises nothing, while
			    // null to 5 or 5 to null counts as a change.
			    if(! SiteId.Equals(value))
			    {
				    _siteId = value;
				    RaisePropertyChanged("SiteId");
			    }
		    }
	    }

        [DataMember()]
	    public Nullable<int> Month
	    {
		    get { return _month; }
		    set 
		    {
			    if(! Month.Equals(value))
			    {
				    _month = value;
				    RaisePropertyChanged("Month");
			    }
		    }
	    }

        [DataMember()]
        public Nullable<int> Year
	    {
		    get { return _year; }
		    set 
		    {
			    if(! Year.Equals(value))
			    {
				    _year = value;
				    RaisePropertyChanged("Year");
			    }
		    }
	    }

        [DataMember()]
        public Nullable<decimal> Occupancy
	    {
		    get { return _occupancy; }
		    set 
		    {
			    if(! Occupancy.Equals(value))
			    {
				    _occupancy = value;
				    RaisePropertyChanged("Occupancy");
			    }
		    }
	    }

        [DataMember()]
        public Nullable<decimal> OccupancyCompetitiveSet
        {
		    get { return _occupancyCompetitiveSet; }
		    set 
		    {
			    if(! OccupancyCompetitiveSet.Equals(value))
			    {
				    _occupancyCompetitiveSet = value;
				    RaisePropertyChanged("OccupancyCompetitiveSet");
			    }
		    }
	    }

        [DataMember()]
        public string OccupancyRank
        {
		    get { return _occupancyRank; }
		    set 
		    {
			    // Rank strings are compared by reference, so equal text in a new instance still
			    // raises the event.
			    if(! Object.ReferenceEquals(OccupancyRank,value))
			    {
				    _occupancyRank = value;
				    RaisePropertyChanged("OccupancyRank");
			    }
		    }
	    }

        [DataMember()]
        public Nullable<decimal> Adr
	    {
		    get { return _adr; }
		    set 
		    {
			    if(! Adr.Equals(value))
			    {
				    _adr = value;
				    RaisePropertyChanged("Adr");
			    }
		    }
	    }

        [DataMember()]
        public Nullable<decimal> AdrCompetitiveSet
        {
		    get { return _adrCompetitiveSet; }
		    set 
		    {
			    if(! AdrCompetitiveSet.Equals(value))
			    {
				    _adrCompetitiveSet = value;
				    RaisePropertyChanged("AdrCompetitiveSet");
			    }
		    }
	    }

        [DataMember()]
        public string AdrRank
        {
		    get { return _adrRank; }
		    set 
		    {
			    if(! Object.ReferenceEquals(AdrRank,value))
			    {
				    _adrRank = value;
				    RaisePropertyChanged("AdrRank");
			    }
		    }
	    }

        [DataMember()]
        public string RevParRank
	    {
		    get { return _revParRank; }
		    set 
		    {
			    if(! Object.ReferenceEquals(RevParRank,value))
			    {
				    _revParRank = value;
				    RaisePropertyChanged("RevParRank");
			    }
		    }
	    }

        [DataMember()]
        public string RevParGrowthRank
        {
            get { return _revParGrowthRank; }
            set
            {
                if (!Object.ReferenceEquals(RevParGrowthRank, value))
                {
                    _revParGrowthRank = value;
                    RaisePropertyChanged("RevParGrowthRank");
                }
            }
        }

        [DataMember()]
        public Nullable<int> CompetitiveSetId
        {
            get { return _competitiveSetId; }
            set
            {
                if (!CompetitiveSetId.Equals(value))
                {
                    _competitiveSetId = value;
                    RaisePropertyChanged("CompetitiveSetId");
                }
            }
        }
        #endregion
        #region Calculation Properties

        [DataMember()]
        public decimal OccupancyIndex
        {
            // Returns the assigned override if there is one; otherwise it returns Occupancy times
            // 100 divided by OccupancyCompetitiveSet, so 72 and 80 give 90. A null input or a zero
            // competitive-set value gives 0 rather than a division by zero.
            get { return _occupancyIndex ?? ((OccupancyCompetitiveSet != null && Occupancy != null && OccupancyCompetitiveSet != 0) ? (Occupancy.Value * 100 / OccupancyCompetitiveSet.Value) : 0); }
            // Assigning raises no event and pins the result, so later changes to Occupancy no
            // longer affect it. Data contract serialization reads the getter and deserialization
            // writes the setter, so a deserialized copy arrives with the value fixed.
            set { _occupancyIndex = value; }
        }

        [DataMember()]
        public decimal AdrIndex
        {
            // Same pattern as OccupancyIndex, using Adr over AdrCompetitiveSet: 150 and 120 give
            // 125, and a null input or a zero set value gives 0.
            get { return _adrIndex ?? ((AdrCompetitiveSet != null && Adr != null && AdrCompetitiveSet != 0) ? (Adr.Value * 100 / AdrCompetitiveSet.Value) : 0); }
            set { _adrIndex = value; }
        }

        [DataMember()]
        public decimal RevIndex
        {
            // Multiplies both ratios in one division: 72 × 150 × 100 / (80 × 120) = 112.5, which
            // equals OccupancyIndex × AdrIndex / 100 (90 × 125 / 100). Any null input or a zero in
            // either competitive-set value gives 0.
            get { return _revIndex ?? ((Occupancy != null && Adr != null && OccupancyCompetitiveSet != null && AdrCompetitiveSet != null && OccupancyCompetitiveSet != 0 && AdrCompetitiveSet != 0) ? (Occupancy.Value * Adr.Value * 100) / (OccupancyCompetitiveSet.Value * AdrCompetitiveSet.Value) : 0); }
            set { _revIndex = value; }
        }


        [DataMember()]
        public decimal RevGrowthIndex
        {
            // Unlike the indexes above, the growth indexes are never calculated here; they hold
            // only what a caller assigns, starting at 0.
            get { return _revGrowthIndex; }
            set
            {
                if (!RevGrowthIndex.Equals(value))
                {
                    _revGrowthIndex = value;
                    RaisePropertyChanged("RevGrowthIndex");
                }
            }
        }

        [DataMember()]
        public decimal OccupancyGrowthIndex
        {
            get { return _occupancyGrowthIndex; }
            set
            {
                if (!OccupancyGrowthIndex.Equals(value))
                {
                    _occupancyGrowthIndex = value;
                    RaisePropertyChanged("OccupancyGrowthIndex");
                }
            }
        }

        [DataMember()]
        public decimal AdrGrowthIndex
        {
            get { return _adrGrowthIndex; }
            set
            {
                if (!AdrGrowthIndex.Equals(value))
                {
                    _adrGrowthIndex = value;
                    RaisePropertyChanged("AdrGrowthIndex");
                }
            }
        }

        [DataMember()]
        public DateTime Date
        {
            // Without an override, this is the first day of Year and Month; if either is null it
            // falls back to DateTime.Today, so the result changes from day to day. A Month outside
            // 1 to 12 makes the DateTime constructor throw ArgumentOutOfRangeException on read.
            get { return _date ?? ((Year != null && Month != null) ? new DateTime(Year.Value, Month.Value, 1) : DateTime.Today); }
            // Assigning pins Date, so later Year or Month changes are ignored, and no
            // PropertyChanged is raised.
            set { _date = value; }
        }

        #endregion
        #region Report Calc

        [DataMember()]
        public decimal BaseIndex
        {
            // Set to 100 by the constructor; the calculations in this class never read it.
            get { return _baseIndex; }
            set
            {
                if (!BaseIndex.Equals(value))
                {
                    _baseIndex = value;
                    RaisePropertyChanged("BaseIndex");
                }
            }
        }

        [DataMember()]
        public bool IsChanged
        {
            // A plain flag: changing other properties does not set it, so callers must set and
            // clear it themselves.
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        #endregion

        public override SqlParameter[] SqlParameters()
        {
            // Builds one parameter for each column that is saved. The id is input-output, so the
            // executed command can pass a value back through that parameter. The calculated
            // indexes, growth indexes, Date, BaseIndex and IsChanged are not sent.
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter<Nullable<long>>("SiteCompetitorStatisticsId", NullableRecordId),
			    Utilities.MakeInputParameter<Nullable<int>>("SiteId", SiteId),
			    Utilities.MakeInputParameter<Nullable<int>>("CompetitiveSetId", CompetitiveSetId),
			    Utilities.MakeInputParameter<Nullable<int>>("Year", Year),
			    Utilities.MakeInputParameter<Nullable<int>>("Month", Month),
			    Utilities.MakeInputParameter<Nullable<decimal>>("Occupancy", Occupancy),
			    Utilities.MakeInputParameter<Nullable<decimal>>("OccupancyCompetitiveSet", OccupancyCompetitiveSet),
			    Utilities.MakeInputParameter<string>("OccupancyRank", OccupancyRank),
			    Utilities.MakeInputParameter<Nullable<decimal>>("Adr", Adr),
			    Utilities.MakeInputParameter<Nullable<decimal>>("AdrCompetitiveSet", AdrCompetitiveSet),
			    Utilities.MakeInputParameter<string>("AdrRank", AdrRank),
			    Utilities.MakeInputParameter<string>("RevParRank", RevParRank),
            };
        }
    }
    #endregion
}
