/*
 * Represents one justification row tied to a PmsDayMarkerId, holding old, new and recommended
 * rates, a RevPAR value, an update status text and the justification text, and turns itself into
 * SQL parameters. The id lives in the Record base as RecordId and is read back as an int. The
 * other properties use private fields whose setters notify only on change. SqlParameters reads the
 * current property values, so the object has to be filled in before it is called.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class DayMarkerJustification : Record
    {
        /// <summary>
        /// Column name in data model class
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string DayMarkerJustificationId = "DayMarkerJustificationId";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string PmsDayMarkerId = "PmsDayMarkerId";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string Justification = "Justification";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string OldRate = "OldRate";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string NewRate = "NewRate";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string UpdateStatus = "UpdateStatus";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string RecommendedRate = "RecommendedRate";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string RevPAR = "RevPAR";
        }
    
        #region - Private members
        /// <summary>
        /// A plain int with no nullable form, so an unset value is 0 and is sent as 0.
        /// </summary>
        int _pmsDayMarkerId;
        string _justification;
        /// <summary>
        /// The rate and RevPAR fields are nullable decimals where null means no value. The setters
        /// treat null to null as no change, while null to 0 is a change.
        /// </summary>
        decimal? _oldRate;
        decimal? _newRate;
        string _updateStatus;
        decimal? _recommendedRate;
        decimal? _revPAR;
        #endregion

        #region - Constructor -
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DayMarkerJustification()
        {
        }
        #endregion
        
        #region - Table Mapping properties -
        /// <summary>
        /// Unlike the other properties, this setter has no equality check: it always writes
        /// RecordId and raises the event, even when the value is the same. The getter converts
        /// RecordId through ToInt instead of keeping a separate field.
        /// </summary>
        [DataMember]
        public int DayMarkerJustificationId
        {
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged(ColumnNames.DayMarkerJustificationId);
            }
        }
        
        [DataMember]
        public int PmsDayMarkerId
        {
            get { return _pmsDayMarkerId; }
            set
            {
                if (PmsDayMarkerId != value)
                {
                    _pmsDayMarkerId = value;
                    RaisePropertyChanged(ColumnNames.PmsDayMarkerId);
                }
            }
        }
        
        [DataMember]
        public string Justification
        {
            get { return _justification; }
            set
            {
                if (Justification != value)
                {
                    _justification = value;
                    RaisePropertyChanged(ColumnNames.Justification);
                }
            }
        }
        
        [DataMember]
        public decimal? OldRate
        {
            get { return _oldRate; }
            set
            {
                // Example: OldRate null, set to 120.00m, raises "OldRate". Setting 120.0m
                // afterwards raises nothing, because decimal equality ignores trailing zeros.
                if (OldRate != value)
                {
                    _oldRate = value;
                    RaisePropertyChanged(ColumnNames.OldRate);
                }
            }
        }
        
        [DataMember]
        public decimal? NewRate
        {
            get { return _newRate; }
            set
            {
                if (NewRate != value)
                {
                    _newRate = value;
                    RaisePropertyChanged(ColumnNames.NewRate);
                }
            }
        }
        
        [DataMember]
        public string UpdateStatus
        {
            get { return _updateStatus; }
            set
            {
                if (UpdateStatus != value)
                {
                    _updateStatus = value;
                    RaisePropertyChanged(ColumnNames.UpdateStatus);
                }
            }
        }
        
        [DataMember]
        public decimal? RecommendedRate
        {
            get { return _recommendedRate; }
            set
            {
                if (RecommendedRate != value)
                {
                    _recommendedRate = value;
                    RaisePropertyChanged(ColumnNames.RecommendedRate);
                }
            }
        }
        
        [DataMember]
        public decimal? RevPAR
        {
            get { return _revPAR; }
            set
            {
                if (RevPAR != value)
                {
                    _revPAR = value;
                    RaisePropertyChanged(ColumnNames.RevPAR);
                }
            }
        }
        #endregion
        
        #region - Methods -
        /// <summary>
        /// Returns the Sql database parameters to be used when saving and deleting data
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // Builds seven parameters named with literals that match the ColumnNames values. The
            // id goes through MakeInputOutputParameter using NullableRecordId, and the six other
            // fields go through MakeInputParameter with their current values. RevPAR has no entry,
            // so this method does not pass its value on.
            return new[]
                {
                    Utilities.MakeInputOutputParameter("DayMarkerJustificationId", NullableRecordId),
                    Utilities.MakeInputParameter("PmsDayMarkerId", PmsDayMarkerId),
                    Utilities.MakeInputParameter("Justification", Justification),
                    Utilities.MakeInputParameter("OldRate", OldRate),
                    Utilities.MakeInputParameter("NewRate", NewRate),
                    Utilities.MakeInputParameter("UpdateStatus", UpdateStatus),
                    Utilities.MakeInputParameter("RecommendedRate", RecommendedRate)
                };
        }
        #endregion
    }
}
