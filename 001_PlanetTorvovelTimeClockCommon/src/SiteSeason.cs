/*
 * Describes one season entry for a site as a change-notifying, data-contract record on Record. It
 * holds the site and demand level, display index, colour and name, four optional decimal figures
 * (recommended season level, total low yield, rate, RevPAR), and default, legacy, deleted and
 * changed flags. SiteSeasonId maps onto the inherited RecordId and notifies on every set; every
 * other setter notifies only on a real change. SqlParameters writes the key and eleven of the
 * values, while DemandLevel, IsDeleted and IsChanged travel only on the object and through
 * serialization.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteSeason : Record
    {
        #region Fields (14)

        private int _siteId;
        private int _demandLevelId;
        /// <summary>
        /// Text for the demand level, kept next to its id; it has a column name but no save
        /// parameter.
        /// </summary>
        private string _demandLevel;
        private int _displayIndex;
        private string _colour;
        private string _displayName;
        /// <summary>
        /// The four decimal figures are nullable: null marks an unset value and is handed to
        /// MakeInputParameter unchanged.
        /// </summary>
        private Decimal? _recommendedSeasonLevel;
        private Decimal? _totalLowYield;
        private Decimal? _rate;
        private Decimal? _revPAR;
        private bool _isDefault;
        private bool _isLegacy;
        private bool _isDeleted;
        private bool _isChanged;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Leaves every field at its default: ids and DisplayIndex 0, strings and decimals null,
        /// flags false.
        /// </summary>
        public SiteSeason() { }

        #endregion Constructors

        #region Properties (15)

        // TH-48429: To Add SiteSeason
        [DataMember]
        public int SiteSeasonId
        {
            get { return RecordId.ToInt(); }
            // Writes RecordId and notifies on every set, even when the id is unchanged.
            set
            {
                RecordId = value;
                RaisePropertyChanged("SiteSeasonId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (SiteId.Equals(value) == false)
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int DemandLevelId
        {
            get { return _demandLevelId; }
            set
            {
                if (DemandLevelId.Equals(value) == false)
                {
                    _demandLevelId = value;
                    RaisePropertyChanged("DemandLevelId");
                }
            }
        }

        [DataMember]
        public string DemandLevel
        {
            get { return _demandLevel; }
            set
            {
                // String != compares text, so assigning an equal string raises nothing.
                if (DemandLevel != value)
                {
                    _demandLevel = value;
                    RaisePropertyChanged("DemandLevel");
                }
            }
        }

        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (DisplayIndex.Equals(value) == false)
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        [DataMember]
        public string Colour
        {
            get { return _colour; }
            set
            {
                // Stored as given; this class does no format check on the colour text.
                if (Colour != value)
                {
                    _colour = value;
                    RaisePropertyChanged("Colour");
                }
            }
        }

        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (DisplayName != value)
                {
                    _displayName = value;
                    RaisePropertyChanged("DisplayName");
                }
            }
        }

        [DataMember]
        public Decimal? RecommendedSeasonLevel
        {
            get { return _recommendedSeasonLevel; }
            set
            {
                // decimal?.Equals compares numeric value, not scale. With 1.0 stored, setting 1.00
                // counts as equal, raises nothing and keeps 1.0. Null equals only null.
                if (RecommendedSeasonLevel.Equals(value) == false)
                {
                    _recommendedSeasonLevel = value;
                    RaisePropertyChanged("RecommendedSeasonLevel");
                }
            }
        }

        [DataMember]
        public Decimal? TotalLowYield
        {
            get { return _totalLowYield; }
            set
            {
                if (TotalLowYield.Equals(value) == false)
                {
                    _totalLowYield = value;
                    RaisePropertyChanged("TotalLowYield");
                }
            }
        }

        [DataMember]
        public Decimal? Rate
        {
            get { return _rate; }
            set
            {
                if (Rate.Equals(value) == false)
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }

        [DataMember]
        public Decimal? RevPAR
        {
            get { return _revPAR; }
            set
            {
                if (RevPAR.Equals(value) == false)
                {
                    _revPAR = value;
                    RaisePropertyChanged("RevPAR");
                }
            }
        }

        [DataMember]
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                // Only this object's flag changes; nothing here clears IsDefault on other seasons
                // of the same site.
                if (IsDefault.Equals(value) == false)
                {
                    _isDefault = value;
                    RaisePropertyChanged("IsDefault");
                }
            }
        }

        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (IsLegacy.Equals(value) == false)
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Each real toggle raises once, so flipping true and back to false raises twice.
                if (IsDeleted.Equals(value) == false)
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (IsChanged.Equals(value) == false)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        #endregion Properties

        #region Methods (1)

        /// <summary>
        /// The parameter order differs from the field order: Rate and RevPAR come before
        /// TotalLowYield. The key goes as an input-output parameter built from NullableRecordId.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                {
                    Utilities.MakeInputOutputParameter("SiteSeasonId", NullableRecordId),
                    Utilities.MakeInputParameter("SiteId", SiteId),
                    Utilities.MakeInputParameter("DemandLevelId", DemandLevelId),
                    Utilities.MakeInputParameter("DisplayIndex", DisplayIndex),
                    Utilities.MakeInputParameter("Colour", Colour),
                    Utilities.MakeInputParameter("DisplayName", DisplayName),
                    Utilities.MakeInputParameter("RecommendedSeasonLevel", RecommendedSeasonLevel),
                    Utilities.MakeInputParameter("Rate", Rate),
                    Utilities.MakeInputParameter("RevPAR", RevPAR),
                    Utilities.MakeInputParameter("TotalLowYield", TotalLowYield),
                    Utilities.MakeInputParameter("IsDefault", IsDefault),
                    Utilities.MakeInputParameter("IsLegacy", IsLegacy)
                };
        }

        #endregion Methods

        /// <summary>
        /// Includes DemandLevel for reading rows even though no parameter writes it; every other
        /// name equals its parameter name.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteSeasonId = "SiteSeasonId";
            public const string SiteId = "SiteId";
            public const string DemandLevelId = "DemandLevelId";
            public const string DemandLevel = "DemandLevel";
            public const string DisplayIndex = "DisplayIndex";
            public const string Colour = "Colour";
            public const string DisplayName = "DisplayName";
            public const string RecommendedSeasonLevel = "RecommendedSeasonLevel";
            public const string Rate = "Rate";
            public const string RevPAR = "RevPAR";
            public const string TotalLowYield = "TotalLowYield";
            public const string IsDefault = "IsDefault";
            public const string IsLegacy = "IsLegacy";
        }
    }
}
