/*
 * Holds the fields shared by the KPI records: site, data type, budget, name and cost figures,
 * type, structure level, key-ratio flags and time of day. Each property keeps its value in a
 * private field and raises a change notification only on a real change, comparing value types by
 * equality and strings by reference. KPIDataType and KPIType have no field of their own and read
 * and write through the numeric ids, so a numeric id and its enum view always agree. The class is
 * abstract and its SqlParameters carries no id, so derived records such as CentreKPI supply their
 * own list.
 */
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// KPIBase, inherited by other KPIs.
    /// </summary>
    [DataContract]
    public abstract class KPIBase : Record
    {
        #region Column names        
        /// <summary>
        /// BudgetVersion and TimeOfDay have constants here but no parameter in this class's
        /// SqlParameters; the other names match its literals.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteID";
            public const string KPIDataTypeId = "KPIDataTypeID";
            public const string BudgetId = "BudgetId";
            public const string BudgetVersion = "BudgetVersion";
            public const string Name = "Name";
            public const string KPI = "KPI";
            public const string Percentage = "Percentage";
            public const string CoverCost = "CoverCost";
            public const string DailyCost = "DailyCost";
            public const string EstimatedSpend = "EstimatedSpend";
            public const string KPITypeId = "KPITypeID";
            public const string KpiLevel = "KpiLevel";
            public const string KpiLevelId = "KpiLevelID";
            public const string KpiSiteId = "KpiSiteID";
            public const string IsKeyRatio = "IsKeyRatio";
            public const string IsKeyImprovementRatio = "IsKeyImprovementRatio";
            public const string TimeOfDay = "TimeOfDay";
        } 
        #endregion

        #region Fields and properties

        private int _siteId;
        /// <summary>
        /// Stored as a byte; KPIDataType casts to and from this byte, so any enum value written
        /// through it is narrowed to the 0 to 255 range.
        /// </summary>
        private byte _kpiDataTypeId;
        private int? _budgetId;
        private byte? _budgetVersion;

        private string _name;
        private string _kpi;
        private decimal _percentage;
        private decimal _coverCost;
        private decimal _dailyCost;
        private decimal _estimatedSpend;
        private int _kpiTypeId;
        /// <summary>
        /// Until assigned, the level holds the enum's zero value, whatever member that is.
        /// </summary>
        private Enums.SiteStructureLevel _kpiLevel;
        private int? _kpiLevelId;
        private int? _kpiSiteId;
        private bool _isKeyRatio;
        private bool _isKeyImprovementRatio;
        private int _timeOfDay;
        #endregion

        /// <summary>
        /// Leaves out any id, BudgetVersion and TimeOfDay; a derived type that needs them must
        /// build its own array, as CentreKPI does.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // BudgetId, KpiLevelId and KpiSiteId pass through as nullable values, and KpiLevel is
            // handed over as the enum value itself rather than a number.
            var sqlParameters = new[]
                {
                    Utilities.MakeInputParameter("SiteID", SiteId),                    
                    Utilities.MakeInputParameter("KPIDataTypeID", KPIDataTypeId),
                    Utilities.MakeInputParameter("BudgetId", BudgetId),
                    Utilities.MakeInputParameter("Name", Name),
                    Utilities.MakeInputParameter("KPI", KPI),
		            Utilities.MakeInputParameter("Percentage", Percentage), 
		            Utilities.MakeInputParameter("CoverCost", CoverCost), 
		            Utilities.MakeInputParameter("DailyCost", DailyCost), 
		            Utilities.MakeInputParameter("EstimatedSpend", EstimatedSpend), 
		            Utilities.MakeInputParameter("KPITypeID", KPITypeId),
                    Utilities.MakeInputParameter("KpiLevel", KpiLevel),
                    Utilities.MakeInputParameter("KpiLevelID", KpiLevelId),
                    Utilities.MakeInputParameter("KpiSiteID", KpiSiteId),
                    Utilities.MakeInputParameter("IsKeyRatio", IsKeyRatio),
                    Utilities.MakeInputParameter("IsKeyImprovementRatio", IsKeyImprovementRatio)            
               };

            return sqlParameters;

        }

        #region Properties

        [DataMember]
        public int SiteId
        {
            get
            {
                return this._siteId;
            }

            set
            {
                if (SiteId != value)
                {
                    this._siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public byte KPIDataTypeId
        {
            get
            {
                return this._kpiDataTypeId;
            }

            set
            {
                if (KPIDataTypeId != value)
                {
                    this._kpiDataTypeId = value;
                    this.RaisePropertyChanged("KPIDataTypeId");
                }
            }
        }

        [DataMember]
        public KPIDataType.Values KPIDataType
        {
            get
            {
                // A plain cast with no range check: a stored byte with no matching member still
                // comes back, as an unnamed enum value.
                return (KPIDataType.Values)KPIDataTypeId;
            }

            set
            {
                // Writes through KPIDataTypeId, so one real change raises two notifications, first
                // KPIDataTypeId and then KPIDataType; assigning the value already held raises
                // neither.
                if (KPIDataTypeId != (byte)value)
                {
                    KPIDataTypeId = (byte)value;
                    this.RaisePropertyChanged("KPIDataType");
                }
            }
        }

        [DataMember]
        public int? BudgetId
        {
            get
            {
                return this._budgetId;
            }

            set
            {
                // Lifted comparison: null against a number counts as a change, null to null does
                // not.
                if (BudgetId != value)
                {
                    this._budgetId = value;
                    this.RaisePropertyChanged("BudgetId");
                }
            }
        }

        [DataMember]
        public byte? BudgetVersion
        {
            get
            {
                return this._budgetVersion;
            }

            set
            {
                // Same nullable rule as BudgetId; a byte? holds 0 to 255 or null.
                if (BudgetVersion != value)
                {
                    this._budgetVersion = value;
                    this.RaisePropertyChanged("BudgetVersion");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                // As in the other string setters, a new string with the same text is still stored
                // and announced because only references are compared.
                if (ReferenceEquals(Name, value) == false)
                {
                    this._name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string KPI
        {
            get
            {
                return this._kpi;
            }

            set
            {
                if (ReferenceEquals(KPI, value) == false)
                {
                    this._kpi = value;
                    this.RaisePropertyChanged("KPI");
                }
            }
        }

        [DataMember]
        public decimal Percentage
        {
            get
            {
                return this._percentage;
            }

            set
            {
                // Decimal equality ignores scale, so assigning 5.0 when 5.00 is held counts as
                // unchanged and the stored value keeps its scale of 5.00; the same holds for the
                // three cost setters below.
                if (Percentage != value)
                {
                    this._percentage = value;
                    this.RaisePropertyChanged("Percentage");
                }
            }
        }

        [DataMember]
        public decimal CoverCost
        {
            get
            {
                return this._coverCost;
            }

            set
            {
                if (CoverCost != value)
                {
                    this._coverCost = value;
                    this.RaisePropertyChanged("CoverCost");
                }
            }
        }

        [DataMember]
        public decimal DailyCost
        {
            get
            {
                return this._dailyCost;
            }

            set
            {
                if (DailyCost != value)
                {
                    this._dailyCost = value;
                    this.RaisePropertyChanged("DailyCost");
                }
            }
        }

        [DataMember]
        public decimal EstimatedSpend
        {
            get
            {
                return this._estimatedSpend;
            }

            set
            {
                if (EstimatedSpend != value)
                {
                    this._estimatedSpend = value;
                    this.RaisePropertyChanged("EstimatedSpend");
                }
            }
        }

        [DataMember]
        public int KPITypeId
        {
            get
            {
                return this._kpiTypeId;
            }

            set
            {
                if (KPITypeId != value)
                {
                    this._kpiTypeId = value;
                    this.RaisePropertyChanged("KPITypeId");
                }
            }
        }

        [DataMember]
        public KPIType.Values KPIType
        {
            get
            {
                // Same unchecked cast as KPIDataType, here from the int id, so any int comes back
                // even if no member has that value.
                return (KPIType.Values)KPITypeId;
            }

            set
            {
                // Same double notification as KPIDataType: KPITypeId is raised first through the
                // id setter, then KPIType.
                if (KPITypeId != (int)value)
                {
                    KPITypeId = (int)value;
                    this.RaisePropertyChanged("KPIType");
                }
            }
        }

        [DataMember]
        public Enums.SiteStructureLevel KpiLevel
        {
            get
            {
                return this._kpiLevel;
            }

            set
            {
                // Enum values compare by their underlying number, so only a different member, or a
                // different unnamed number, is announced.
                if (KpiLevel != value)
                {
                    this._kpiLevel = value;
                    this.RaisePropertyChanged("KpiLevel");
                }
            }
        }

        [DataMember]
        public int? KpiLevelId
        {
            get
            {
                return this._kpiLevelId;
            }

            set
            {
                // A level id may be null, and going between null and a number is announced as a
                // change.
                if (KpiLevelId != value)
                {
                    this._kpiLevelId = value;
                    this.RaisePropertyChanged("KpiLevelId");
                }
            }
        }

        [DataMember]
        public int? KpiSiteId
        {
            get
            {
                return this._kpiSiteId;
            }

            set
            {
                if (KpiSiteId != value)
                {
                    this._kpiSiteId = value;
                    this.RaisePropertyChanged("KpiSiteId");
                }
            }
        }

        [DataMember]
        public bool IsKeyRatio
        {
            get
            {
                return this._isKeyRatio;
            }

            set
            {
                if (IsKeyRatio != value)
                {
                    this._isKeyRatio = value;
                    this.RaisePropertyChanged("IsKeyRatio");
                }
            }
        }

        [DataMember]
        public bool IsKeyImprovementRatio
        {
            get
            {
                return this._isKeyImprovementRatio;
            }

            set
            {
                // Both key-ratio flags are independent; nothing here stops both from being true at
                // once.
                if (IsKeyImprovementRatio != value)
                {
                    this._isKeyImprovementRatio = value;
                    this.RaisePropertyChanged("IsKeyImprovementRatio");
                }
            }
        }

        [DataMember]
        public int TimeOfDay
        {
            get
            {
                return this._timeOfDay;
            }

            set
            {
                // TimeOfDay is held and announced here, but only CentreKPI's parameter list sends
                // it.
                if (TimeOfDay != value)
                {
                    this._timeOfDay = value;
                    this.RaisePropertyChanged("TimeOfDay");
                }
            }
        }

        #endregion
    }
}
