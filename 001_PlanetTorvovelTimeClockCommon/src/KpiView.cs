/*
 * Carries one KPI row for a site, department, roster centre, centre and optional sub-centre: its
 * percentage, cover cost, daily cost, estimated spend, on-cost, key-ratio flags and time of day,
 * plus who last updated it and when. Every stored property follows one pattern: the setter
 * compares the new value with the current one and, only if they differ, writes the field and then
 * calls RaisePropertyChanged with the matching ColumnNames constant, which fires PropertyChanged
 * when a handler is attached. LastUpdatedText is the one derived member, built on each read from
 * DateUpdated and UpdatedBy.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System;
using System.Text;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract()]
    public class KpiView : INotifyPropertyChanged
    {
        #region ColumnNames

        /// <summary>
        /// Each constant equals its property name, so the constants serve both as column names and
        /// as the names sent with PropertyChanged; renaming a property without its constant leaves
        /// listeners hearing the old name.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string DepartmentId = "DepartmentId";
            public const string RosterCentreId = "RosterCentreId";
            public const string CentreId = "CentreId";
            public const string SubCentreId = "SubCentreId";
            public const string RecordId = "RecordId";
            public const string Name = "Name";
            public const string Percentage = "Percentage";
            public const string CoverCost = "CoverCost";
            public const string DailyCost = "DailyCost";
            public const string EstimatedSpend = "EstimatedSpend";
            public const string KpiTypeId = "KpiTypeId";
            public const string KpiDataTypeId = "KpiDataTypeId";
            public const string OnCost = "OnCost";
            public const string IsKeyRatio = "IsKeyRatio";
            public const string IsKeyImprovementRatio = "IsKeyImprovementRatio";
            public const string TimeOfDay = "TimeOfDay";
            public const string DateUpdated = "DateUpdated";
            public const string UpdatedBy = "UpdatedBy";
        }

        #endregion

        public KpiView()
        {
        }

        /// <summary>
        /// Backing fields start at their type defaults: zero, false, DateTime.MinValue, and null
        /// for the strings and nullable fields.
        /// </summary>
        private int _siteId;
        private int _departmentId;
        private int _rosterCentreId;
        private int _centreId;
        private int? _subCentreId;
        private int _recordId;
        private string _name;
        private decimal _percentage;
        private decimal _coverCost;
        private decimal _dailyCost;
        private decimal _estimatedSpend;
        private int _kpiTypeId;
        private byte _kpiDataTypeId;
        private decimal? _onCost;
        private bool _isKeyRatio;
        private bool _isKeyImprovementRatio;
        private int _timeOfDay;
        private DateTime _dateUpdated;
        private string _updatedBy;

        #region Properties

        [DataMember()]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // Value-type setters use Equals, so reassigning the current id raises nothing and
                // listeners only hear real changes.
                if (!(this.SiteId.Equals(value)))
                {
                    _siteId = value;
                    RaisePropertyChanged(ColumnNames.SiteId);
                }
            }
        }

        [DataMember()]
        public int DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (!(this.DepartmentId.Equals(value)))
                {
                    _departmentId = value;
                    RaisePropertyChanged(ColumnNames.DepartmentId);
                }
            }
        }

        [DataMember()]
        public int RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                if (!(this.RosterCentreId.Equals(value)))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged(ColumnNames.RosterCentreId);
                }
            }
        }

        [DataMember()]
        public int CentreId
        {
            get { return _centreId; }
            set
            {
                if (!(this.CentreId.Equals(value)))
                {
                    _centreId = value;
                    RaisePropertyChanged(ColumnNames.CentreId);
                }
            }
        }

        [DataMember()]
        public int? SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                // Nullable Equals treats two nulls as equal and a null against a value as
                // different, so null over null raises nothing while null to 0 stores 0 and
                // notifies.
                if (!(this.SubCentreId.Equals(value)))
                {
                    _subCentreId = value;
                    RaisePropertyChanged(ColumnNames.SubCentreId);
                }
            }
        }

        [DataMember()]
        public int RecordId
        {
            get { return _recordId; }
            set
            {
                if (!(this.RecordId.Equals(value)))
                {
                    _recordId = value;
                    RaisePropertyChanged(ColumnNames.RecordId);
                }
            }
        }

        [DataMember()]
        public string Name
        {
            get { return _name; }
            set
            {
                // Reference comparison: an equal string held in another instance is stored again
                // and notified again.
                if (!ReferenceEquals(this.Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        [DataMember()]
        public decimal Percentage
        {
            get { return _percentage; }
            set
            {
                // Decimal Equals ignores scale: setting 1.00m over 1.0m counts as no change, so
                // the field keeps 1.0m and nothing is raised.
                if (!(this.Percentage.Equals(value)))
                {
                    _percentage = value;
                    RaisePropertyChanged(ColumnNames.Percentage);
                }
            }
        }

        [DataMember()]
        public decimal CoverCost
        {
            get { return _coverCost; }
            set
            {
                if (!(this.CoverCost.Equals(value)))
                {
                    _coverCost = value;
                    RaisePropertyChanged(ColumnNames.CoverCost);
                }
            }
        }

        [DataMember()]
        public decimal DailyCost
        {
            get { return _dailyCost; }
            set
            {
                if (!(this.DailyCost.Equals(value)))
                {
                    _dailyCost = value;
                    RaisePropertyChanged(ColumnNames.DailyCost);
                }
            }
        }

        [DataMember()]
        public decimal EstimatedSpend
        {
            get { return _estimatedSpend; }
            set
            {
                if (!(this.EstimatedSpend.Equals(value)))
                {
                    _estimatedSpend = value;
                    RaisePropertyChanged(ColumnNames.EstimatedSpend);
                }
            }
        }

        [DataMember()]
        public int KpiTypeId
        {
            get { return _kpiTypeId; }
            set
            {
                if (!(this.KpiTypeId.Equals(value)))
                {
                    _kpiTypeId = value;
                    RaisePropertyChanged(ColumnNames.KpiTypeId);
                }
            }
        }

        [DataMember()]
        public byte KpiDataTypeId
        {
            get { return _kpiDataTypeId; }
            set
            {
                if (!(this.KpiDataTypeId.Equals(value)))
                {
                    _kpiDataTypeId = value;
                    RaisePropertyChanged(ColumnNames.KpiDataTypeId);
                }
            }
        }

        [DataMember()]
        public decimal? OnCost
        {
            get { return _onCost; }
            set
            {
                // Same nullable comparison as SubCentreId; null and 0m differ, so clearing a zero
                // on-cost to null notifies.
                if (!(this.OnCost.Equals(value)))
                {
                    _onCost = value;
                    RaisePropertyChanged(ColumnNames.OnCost);
                }
            }
        }

        [DataMember()]
        public bool IsKeyRatio
        {
            get { return _isKeyRatio; }
            set
            {
                if (!(this.IsKeyRatio.Equals(value)))
                {
                    _isKeyRatio = value;
                    RaisePropertyChanged(ColumnNames.IsKeyRatio);
                }
            }
        }

        [DataMember()]
        public bool IsKeyImprovementRatio
        {
            get { return _isKeyImprovementRatio; }
            set
            {
                if (!(this.IsKeyImprovementRatio.Equals(value)))
                {
                    _isKeyImprovementRatio = value;
                    RaisePropertyChanged(ColumnNames.IsKeyImprovementRatio);
                }
            }
        }

        [DataMember()]
        public int TimeOfDay
        {
            get { return _timeOfDay; }
            set
            {
                if (!(this.TimeOfDay.Equals(value)))
                {
                    _timeOfDay = value;
                    RaisePropertyChanged(ColumnNames.TimeOfDay);
                }
            }
        }

        [DataMember()]
        public DateTime DateUpdated
        {
            get { return _dateUpdated; }
            set
            {
                // DateTime Equals compares ticks and ignores Kind, so a Utc and a Local value with
                // the same ticks count as equal and do not notify.
                if (!(this.DateUpdated.Equals(value)))
                {
                    _dateUpdated = value;
                    RaisePropertyChanged(ColumnNames.DateUpdated);
                }
            }
        }

        [DataMember()]
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set
            {
                if (!ReferenceEquals(this.UpdatedBy, value))
                {
                    _updatedBy = value;
                    RaisePropertyChanged(ColumnNames.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Read-only in effect: the empty setter lets the serializer assign a value without error,
        /// and the text is always rebuilt from DateUpdated and UpdatedBy. Changing either of those
        /// raises their own notification but never one for this property.
        /// </summary>
        [DataMember()]
        public string LastUpdatedText
        {
            get
            {
                // Fallback when UpdatedBy is null or empty; with UpdatedBy set to "" and
                // DateUpdated at its default the result is "Last updated [default date] by
                // (Unknown).".
                const string NAME = "(Unknown)";
                StringBuilder builder = new StringBuilder();
                builder.Append("Last updated ");
                // ToString with no format follows the current culture, so the same instant reads
                // differently under other regional settings.
                builder.Append(this.DateUpdated.ToString());
                builder.Append(" by ");
                builder.Append(!string.IsNullOrEmpty(this.UpdatedBy) ? this.UpdatedBy : NAME);
                builder.Append(".");
                return builder.ToString();
            }
            set {}
        }

        #endregion

        #region Implement INotifyPropertyChanged

        /// <summary>
        /// Raised with the name of the single property that changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called by every setter after the field is written, so handlers reading the property see
        /// the new value; with no handler attached it does nothing.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
