/*
 * Holds one accommodation code row as a Record subclass. Its setters store values and raise change
 * notifications named after the database columns, and SqlParameters turns the current values into
 * the parameter set for a database command. The record id lives in the base Record and is exposed
 * here as AccommodationCodeId, while the other values sit in private fields.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Class which represents one accommodation code record eg: R, MVV, T etc.
    /// </summary>
    [DataContract]
    public class AccommodationCode : Record
    {
        #region column names
        /// <summary>
        /// Database column names
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// Most setters below pass these constants as notification names, so renaming one
            /// changes both the column text and the notification name. AccommodationCodeId is the
            /// exception: its setter raises the literal "AccommodationCodeId", which differs in
            /// case from this "AccommodationCodeID" text.
            /// </summary>
            public const string AccommodationCodeId = "AccommodationCodeID";
            public const string AccommodationTypeId = "AccommodationTypeId";
            public const string SubCentreId = "SubCentreId";
            public const string Code = "Code";
            public const string IsLegacy = "IsLegacy";
            public const string Description = "Description";
        }
        #endregion

        #region sql parameters
        /// <summary>
        /// Make sql parameters for this class
        /// </summary>
        /// <returns></returns>
        public override SqlParameter[] SqlParameters()
        {
            // The id goes in as an input-output parameter built from NullableRecordId, so the
            // command can write a value back into it; the other four are input only. Description
            // has a column name but is not among these parameters.
            return new[]
            {
                Utilities.MakeInputOutputParameter(ColumnNames.AccommodationCodeId, NullableRecordId),
                Utilities.MakeInputParameter(ColumnNames.AccommodationTypeId, AccommodationTypeId),
                Utilities.MakeInputParameter(ColumnNames.SubCentreId, SubCentreId),
                Utilities.MakeInputParameter(ColumnNames.Code, Code),
                Utilities.MakeInputParameter(ColumnNames.IsLegacy, IsLegacy)
            };
        }
        #endregion

        #region Public Properties

        [DataMember]
        public int AccommodationCodeId
        {
            // Reads through the base RecordId via Utilities.ToInt. The setter, unlike the others
            // here, raises its notification even when the value is unchanged.
            get { return Utilities.ToInt(RecordId); }
            set { RecordId = value; RaisePropertyChanged("AccommodationCodeId"); }
        }

        private int _accommodationTypeId;
        [DataMember]
        public int AccommodationTypeId
        {
            get { return _accommodationTypeId; }
            set
            {
                if (!AccommodationTypeId.Equals(value))
                {
                    _accommodationTypeId = value;
                    RaisePropertyChanged(ColumnNames.AccommodationTypeId);
                }
            }
        }

        private int _subCentreId;
        [DataMember]
        public int SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged(ColumnNames.SubCentreId);
                }
            }
        }

        private string _code;
        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                // ReferenceEquals compares string instances, not text. Assigning an equal but
                // separate string still stores it and raises the notification, while assigning
                // null over null does not.
                if (!ReferenceEquals(Code, value))
                {
                    _code = value;
                    RaisePropertyChanged(ColumnNames.Code);
                }
            }
        }

        private bool _isLegacy;
        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged(ColumnNames.IsLegacy);
                }
            }
        }

        private string _description;
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged(ColumnNames.Description);
                }
            }
        }
        #endregion
    }
}
