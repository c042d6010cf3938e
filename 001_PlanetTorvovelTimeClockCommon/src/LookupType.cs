/*
 * Represents one lookup type as a Record: its id lives in the base RecordId, while the name and
 * three flags sit in fields of its own. The name and flag setters store the value and raise
 * PropertyChanged only when it changes. SqlParameters turns the id and the name into an array of
 * SqlParameter objects.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class LookupType : Record
    {
        #region ColumnNames

        /// <summary>
        /// Holds constants for the id, Name and CanDelete only; IsDeleted and IsChanged have none.
        /// </summary>
        public static class ColumnNames
        {
            public const string LookupTypeId = "LookupTypeId";
            public const string Name = "Name";
            public const string CanDelete = "CanDelete";
        }

        #endregion

        #region ProperyMemberVariables
        
        string _name;

        bool _canDelete;
        bool _isDeleted;
        bool _isChanged;

        #endregion

        #region Properites
        [DataMember]
        public int LookupTypeId
        {
            get
            {
                // Reads the base RecordId through Utilities.ToInt instead of a field of its own,
                // so this property follows RecordId rather than holding a separate value.
                return Utilities.ToInt(RecordId);
            }
            set
            {
                // Unlike the other setters, this one has no equality check, so every assignment
                // raises LookupTypeId even when the id is unchanged.
                RecordId = value;
                RaisePropertyChanged("LookupTypeId");
            }

        }

        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {

                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }

        }
        public override SqlParameter[] SqlParameters()
        {
            // The id goes in as NullableRecordId through MakeInputOutputParameter and the name
            // goes in as an input parameter; CanDelete, IsDeleted and IsChanged are not included
            // in the array.
            return new[] {
                                                    Utilities.MakeInputOutputParameter("LookupTypeId", NullableRecordId),
                                                    Utilities.MakeInputParameter("Name", Name)
                                                  };
        }


        [DataMember]
        public bool CanDelete
        {
            get
            {
                return _canDelete;
            }
            set
            {

                if (!CanDelete.Equals(value))
                {
                    _canDelete = value;
                    RaisePropertyChanged("CanDelete");
                }
            }

        }
        
        [DataMember]
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {

                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }

        }
        
        [DataMember]
        public bool IsChanged
        {
            get
            {
                return _isChanged;
            }
            set
            {

                // IsChanged is only a stored flag; no other setter in this class updates it when
                // the other values change.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }

        }

        #endregion
    }
}
