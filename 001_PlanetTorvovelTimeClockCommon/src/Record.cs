using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Base of every stored entity: the key, the audit columns and the client-side edit flags.
    /// </summary>
    [DataContract]
    public abstract class Record : INotifyPropertyChanged
    {
        /// <summary>
        /// The audit columns that every table has beside the columns of its entity.
        /// </summary>
        public static class ColumnNames
        {
            public const string Concurrency = "Concurrency";
            public const string DateCreated = "DateCreated";
            public const string DateUpdated = "DateUpdated";
            public const string CreatedBy = "CreatedBy";
            public const string UpdatedBy = "UpdatedBy";
        }

        /// <summary>
        /// Columns that readers take from other tables; the base record has none.
        /// </summary>
        public static class ColumnNamesExtended
        {
        }

        long? _recordId;
        byte[] _concurrency;
        DateTime? _dateCreated;
        DateTime? _dateUpdated;
        string _createdBy;
        string _updatedBy;
        bool _isChanged;
        bool _isDeleted;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The parameters that save this record: its key as input-output, then its own columns.
        /// </summary>
        public abstract SqlParameter[] SqlParameters();

        [DataMember]
        public long? RecordId
        {
            get { return _recordId; }
            set
            {
                if (_recordId != value)
                {
                    _recordId = value;
                    RaisePropertyChanged("RecordId");
                }
            }
        }

        /// <summary>
        /// The key as a save sends it: null for a record not stored yet, whose id is unset or 0.
        /// </summary>
        public long? NullableRecordId
        {
            get { return _recordId > 0 ? _recordId : null; }
        }

        [DataMember]
        public byte[] Concurrency
        {
            get { return _concurrency; }
            set { _concurrency = value; RaisePropertyChanged("Concurrency"); }
        }

        [DataMember]
        public DateTime? DateCreated
        {
            get { return _dateCreated; }
            set { _dateCreated = value; RaisePropertyChanged("DateCreated"); }
        }

        [DataMember]
        public DateTime? DateUpdated
        {
            get { return _dateUpdated; }
            set { _dateUpdated = value; RaisePropertyChanged("DateUpdated"); }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; RaisePropertyChanged("CreatedBy"); }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { _updatedBy = value; RaisePropertyChanged("UpdatedBy"); }
        }

        /// <summary>
        /// Set on a record that was edited, so that a list save writes only those. Not a data
        /// member here: the entities that the client edits carry their own, and two members of one
        /// name in a contract's hierarchy would make its schema ambiguous.
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            set { _isChanged = value; RaisePropertyChanged("IsChanged"); }
        }

        /// <summary>
        /// Set on a record that was removed, so that a list save deletes it.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; RaisePropertyChanged("IsDeleted"); }
        }
    }
}
