/*
 * Holds one KPI target row for a centre as a serializable record that raises change notifications,
 * and turns its values into SQL parameters. Each value setter compares the incoming value with the
 * current one. Only when they differ does it store the value and call RaisePropertyChanged with
 * the property's name, so assigning the same value again notifies nobody. The record id lives in
 * the Record base as RecordId; CentreKPITargetId reads it through Utilities.ToInt and writes it
 * directly. SqlParameters packs the id and ten value fields into one array, and ColumnNames lists
 * the matching column name strings.
 */
using System;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CentreKPITarget : Record
    {
        #region FIELDS
        private int _centreKPIId;
        private decimal _percentage;
        private decimal _coverCost;
        private decimal _dailyCost;
        private decimal _estimatedSpend;
        private decimal? _onCost;
        private int? _kpiLevel;
        private int? _kpiLevelId;
        private int? _kpiSiteId;

        /// <summary>
        /// _siteStructure is public, so code can assign it directly and skip the SiteStructure
        /// setter, in which case no SiteStructure notification is raised.
        /// </summary>
        public SiteStructure _siteStructure;
        private int _targetNumber;
        #endregion FIELDS

        #region PROPERTIES
        [DataMember]
        public SiteStructure SiteStructure
        {
            get { return _siteStructure; }
            set
            {
                // The comparison is by reference. Assigning the same instance does nothing, while
                // a different instance with identical contents still raises SiteStructure.
                if (!Object.ReferenceEquals(this.SiteStructure, value))
                {
                    _siteStructure = value;
                    this.RaisePropertyChanged("SiteStructure");
                }
            }
        }

        /// <summary>
        /// Builds the array in a fixed order. The id comes first, as an input-output parameter
        /// built from NullableRecordId, followed by the ten value fields as input parameters.
        /// SiteStructure is not sent.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            SqlParameter[] parameters =
            {
                Utilities.MakeInputOutputParameter("CentreKPITargetID", NullableRecordId),
                Utilities.MakeInputParameter("CentreKPIID", CentreKPIId),
                Utilities.MakeInputParameter("Percentage", Percentage),
                Utilities.MakeInputParameter("CoverCost", CoverCost),
                Utilities.MakeInputParameter("DailyCost", DailyCost), 
                Utilities.MakeInputParameter("EstimatedSpend", EstimatedSpend), 
                Utilities.MakeInputParameter("OnCost", OnCost),
                Utilities.MakeInputParameter("KpiLevel", KpiLevel),
                Utilities.MakeInputParameter("KpiLevelID", KpiLevelId),
                Utilities.MakeInputParameter("KpiSiteID", KpiSiteId),
                Utilities.MakeInputParameter("TargetNumber", TargetNumber),
            };

            return parameters;
        }

        [DataMember]
        public int CentreKPITargetId
        {
            get { return Utilities.ToInt(RecordId); }
            // Unlike the value setters, this assigns and raises CentreKPITargetId on every call,
            // even when the id has not changed.
            set
            {
                RecordId = value;
                RaisePropertyChanged("CentreKPITargetId");
            }
        }

        [DataMember]
        public int CentreKPIId
        {
            get { return _centreKPIId; }
            set
            {
                if (!CentreKPIId.Equals(value))
                {
                    _centreKPIId = value;
                    RaisePropertyChanged("CentreKPIId");
                }
            }
        }

        [DataMember]
        public decimal Percentage
        {
            get { return _percentage; }
            set
            {
                // decimal.Equals ignores scale, so changing 5.0 to 5.00 counts as no change.
                // Nothing is raised, and the stored value keeps the old scale.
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
            get { return _coverCost; }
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
            get { return _dailyCost; }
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
            get { return _estimatedSpend; }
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
        public decimal? OnCost
        {
            get { return _onCost; }
            set
            {
                // Nullable Equals treats two nulls as equal and a null against a value as
                // different. Setting null over null raises nothing, while null to 2.5 or 2.5 to
                // null raises OnCost.
                if (!OnCost.Equals(value))
                {
                    _onCost = value;
                    RaisePropertyChanged("OnCost");
                }
            }
        }

        [DataMember]
        public int? KpiLevel
        {
            get { return _kpiLevel; }
            set
            {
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
            get { return _kpiLevelId; }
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
            get { return _kpiSiteId; }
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
            get { return _targetNumber; }
            set
            {
                if (!TargetNumber.Equals(value))
                {
                    _targetNumber = value;
                    RaisePropertyChanged("TargetNumber");
                }
            }
        }
        #endregion PROPERTIES

        #region INNER CLASSES
        /// <summary>
        /// Column name strings for this row. SqlParameters repeats these values as literals rather
        /// than using the constants, so editing a constant here does not change the parameter
        /// names.
        /// </summary>
        public static class ColumnNames
        {
            public const string CentreKPITargetId = "CentreKPITargetID";
            public const string CentreKPIId = "CentreKPIID";
            public const string Percentage = "Percentage";
            public const string CoverCost = "CoverCost";
            public const string DailyCost = "DailyCost";
            public const string EstimatedSpend = "EstimatedSpend";
            public const string OnCost = "OnCost";
            public const string KpiLevel = "KpiLevel";
            public const string KpiLevelId = "KpiLevelID";
            public const string KpiSiteId = "KpiSiteID";
            public const string TargetNumber = "TargetNumber";
        }
        #endregion INNER CLASSES
    }
}
