/*
 * Holds one KPI target for a sub-centre as a Record subclass with change notification, and
 * converts it into stored-procedure parameters for saving. Its own ID is the base RecordId,
 * exposed as SubCentreKPITargetId, while the other values live in private fields set through
 * notifying setters. SqlParameters reads those properties back in a fixed order. ColumnNames gives
 * the matching column spellings, many ending in "ID" where the property ends in "Id".
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SubCentreKPITarget : Record
    {
        private int _subCentreKPIId;
        private decimal _percentage;
        private decimal _coverCost;
        private decimal _dailyCost;
        private decimal _estimatedSpend;
        /// <summary>
        /// KpiLevel, KpiLevelId and KpiSiteId are nullable, so a target can leave any of them
        /// unset; the decimal and count fields are not nullable and default to 0.
        /// </summary>
        private int? _kpiLevel;
        private int? _kpiLevelId;
        private int? _kpiSiteId;
        private int _targetNumber;
        /// <summary>
        /// SiteStructure travels with the object when serialized but is not among the values
        /// SqlParameters sends.
        /// </summary>
        private SiteStructure _siteStructure;

        /// <summary>
        /// Builds the save parameters. The ID from NullableRecordId is the only one made with
        /// MakeInputOutputParameter, and the nine values after it go in as input parameters. The
        /// parameter names use the "ID" spellings also found in ColumnNames; for example,
        /// KpiLevelId is sent as "KpiLevelID". Nullable KPI fields are passed through as they are.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
              Utilities.MakeInputOutputParameter("SubCentreKPITargetID", NullableRecordId),
              Utilities.MakeInputParameter("SubCentreKPIID", SubCentreKPIId),
              Utilities.MakeInputParameter("Percentage", Percentage),
              Utilities.MakeInputParameter("CoverCost", CoverCost),
              Utilities.MakeInputParameter("DailyCost", DailyCost),
              Utilities.MakeInputParameter("EstimatedSpend", EstimatedSpend),
              Utilities.MakeInputParameter("KpiLevel", KpiLevel),
            Utilities.MakeInputParameter("KpiLevelID", KpiLevelId),
            Utilities.MakeInputParameter("KpiSiteID", KpiSiteId),
            Utilities.MakeInputParameter("TargetNumber", TargetNumber)
          };
        }


        /// <summary>
        /// No backing field: the getter converts RecordId with Utilities.ToInt and the setter
        /// writes RecordId directly. There is no equality check, so every assignment raises a
        /// notification, even if the ID is unchanged.
        /// </summary>
        [DataMember]
        public int SubCentreKPITargetId
        {
            get
            {
                return Utilities.ToInt(RecordId);
            }
            set
            {
                RecordId = value;
                RaisePropertyChanged("SubCentreKPITargetId");
            }
        }

        [DataMember]
        public int SubCentreKPIId
        {
            get
            {
                return _subCentreKPIId;
            }
            set
            {
                if (!SubCentreKPIId.Equals(value))
                {
                    _subCentreKPIId = value;
                    RaisePropertyChanged("SubCentreKPIId");
                }
            }
        }

        [DataMember]
        public decimal Percentage
        {
            get
            {
                return _percentage;
            }
            set
            {
                // Decimal Equals compares numeric value, so 1.0 and 1.00 count as the same and
                // setting one over the other raises no notification.
                if (!Percentage.Equals(value))
                {
                    _percentage = value;
                    RaisePropertyChanged("Percentage");
                }
            }
        }

        [DataMember]
        public decimal CoverCost
        {
            get
            {
                return _coverCost;
            }
            set
            {
                if (!CoverCost.Equals(value))
                {
                    _coverCost = value;
                    RaisePropertyChanged("CoverCost");
                }
            }
        }

        [DataMember]
        public decimal DailyCost
        {
            get
            {
                return _dailyCost;
            }
            set
            {
                if (!DailyCost.Equals(value))
                {
                    _dailyCost = value;
                    RaisePropertyChanged("DailyCost");
                }
            }
        }

        [DataMember]
        public decimal EstimatedSpend
        {
            get
            {
                return _estimatedSpend;
            }
            set
            {
                if (!EstimatedSpend.Equals(value))
                {
                    _estimatedSpend = value;
                    RaisePropertyChanged("EstimatedSpend");
                }
            }
        }

        [DataMember]
        public int? KpiLevel
        {
            get
            {
                return _kpiLevel;
            }
            set
            {
                // Nullable Equals treats null as equal to null, so clearing an already empty level
                // raises nothing, while going from null to a number or back does.
                if (!KpiLevel.Equals(value))
                {
                    _kpiLevel = value;
                    RaisePropertyChanged("KpiLevel");
                }
            }
        }

        [DataMember]
        public int? KpiLevelId
        {
            get
            {
                return _kpiLevelId;
            }
            set
            {
                if (!KpiLevelId.Equals(value))
                {
                    _kpiLevelId = value;
                    RaisePropertyChanged("KpiLevelId");
                }
            }
        }

        [DataMember]
        public int? KpiSiteId
        {
            get
            {
                return _kpiSiteId;
            }
            set
            {
                if (!KpiSiteId.Equals(value))
                {
                    _kpiSiteId = value;
                    RaisePropertyChanged("KpiSiteId");
                }
            }
        }

        [DataMember]
        public int TargetNumber
        {
            get
            {
                return _targetNumber;
            }
            set
            {
                if (!TargetNumber.Equals(value))
                {
                    _targetNumber = value;
                    RaisePropertyChanged("TargetNumber");
                }
            }
        }

        [DataMember]
        public SiteStructure SiteStructure
        {
            get
            {
                return _siteStructure;
            }
            set
            {
                // Compared by reference: only assigning a different object raises a notification,
                // and changes made inside the current SiteStructure are not seen here.
                if (!ReferenceEquals(SiteStructure, value))
                {
                    _siteStructure = value;
                    RaisePropertyChanged("SiteStructure");
                }
            }
        }

        /// <summary>
        /// The new modifier hides a ColumnNames type of the same name inherited through Record, so
        /// names resolved via SubCentreKPITarget get these constants.
        /// </summary>
        public new static class ColumnNames
        {
            public const string SubCentreKPITargetId = "SubCentreKPITargetID";
            public const string SubCentreKPIId = "SubCentreKPIID";
            public const string Percentage = "Percentage";
            public const string CoverCost = "CoverCost";
            public const string DailyCost = "DailyCost";
            public const string EstimatedSpend = "EstimatedSpend";
            public const string KpiLevel = "KpiLevel";
            public const string KpiLevelId = "KpiLevelID";
            public const string KpiSiteId = "KpiSiteID";
            public const string TargetNumber = "TargetNumber";
        }
    }
}
