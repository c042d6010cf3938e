/*
 * Holds a demand level's display name and id for serialization and for saving through SQL
 * parameters, plus an IsChanged flag for tracking edits. The id is the inherited record id, read
 * through Utilities.ToInt. Only the id and display name reach the database; IsChanged is
 * serialized but left out of SqlParameters.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DemandLevel : Record
    {
        #region Data members

        private string _displayName;

        private bool _isChanged;
       
        [DataMember]
        public int DemandLevelId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Unconditional write: every assignment raises the DemandLevelId notification,
                // even with the same value.
                RecordId = value;
                RaisePropertyChanged(ColumnNames.DemandLevelId);
            }
        }

        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }

            set
            {
                if (!ReferenceEquals(DisplayName, value))
                {
                    _displayName = value;
                    RaisePropertyChanged(ColumnNames.DisplayName);
                }
            }
        }

        /// <summary>
        /// This value is not in the database, but is purely a flag to indicate whether
        /// this particular record has changed.
        /// </summary>
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // The other setters here do not touch this flag, so editing DisplayName leaves
                // IsChanged as it was.
                if (IsChanged != value)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        #region Column names

        public static class ColumnNames
        {
            public const string DemandLevelId = "DemandLevelId";
            public const string DisplayName = "DisplayName";
        }

        #endregion

        #endregion
        
        public override SqlParameter[] SqlParameters()
        {
            return new[] {Utilities.MakeInputOutputParameter<long?>(ColumnNames.DemandLevelId, NullableRecordId),
                          Utilities.MakeInputParameter(ColumnNames.DisplayName, DisplayName)
                          };
        }
    }
}
