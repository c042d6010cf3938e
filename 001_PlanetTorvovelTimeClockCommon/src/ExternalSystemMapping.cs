/*
 * Holds one record that links a KeyId to an external key, stored as ExternalKeyId,
 * ExternalKeyString or both, for one ExternalSystemId over a DateStart to DateEnd range. As a
 * Record subclass, its id lives in the inherited RecordId. The other values sit in properties
 * whose setters raise PropertyChanged only when the value differs from the current one.
 * SqlParameters turns the stored values into SQL parameters, with the id first.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ExternalSystemMapping : Record
    {
        /// <summary>
        /// These names match the parameter names that SqlParameters sends, one for one, so keep
        /// both lists in step when adding a column.
        /// </summary>
        public static class ColumnNames
        {
            public const String ExternalSystemMappingId = "ExternalSystemMappingId";
            public const String ExternalSystemId = "ExternalSystemId";
            public const String KeyId = "KeyId";
            public const String ExternalKeyId = "ExternalKeyId";
            public const String ExternalKeyString = "ExternalKeyString";
            public const String DateStart = "DateStart";
            public const String DateEnd = "DateEnd";
            public const String DisplayIndex = "DisplayIndex";
        }
        

        #region Data Members


        /// <summary>
        /// Backs ExternalSystemId below, not the mapping id, which has no field of its own.
        /// </summary>
        private int _externalSystemId;
        [DataMember]
        public int ExternalSystemMappingId
        {
            // The id is kept in the inherited RecordId and read back through Utilities.ToInt. The
            // setter raises PropertyChanged on every assignment, even when the value is unchanged,
            // and only under this name.
            get { return Utilities.ToInt(RecordId); }
            set { RecordId = value; RaisePropertyChanged("ExternalSystemMappingId"); }
        }
        [DataMember]
        public int ExternalSystemId
        {
            get { return _externalSystemId; }
            set
            {
                if (!ExternalSystemId.Equals(value))
                {
                    _externalSystemId = value;
                    RaisePropertyChanged("ExternalSystemId");
                }
            }
        }


        private int _keyId;
        [DataMember]
        public int KeyId
        {
            get { return _keyId; }
            set
            {
                if (!KeyId.Equals(value))
                {
                    _keyId = value;
                    RaisePropertyChanged("KeyId");
                }
            }
        }


        /// <summary>
        /// Nullable, unlike KeyId. ExternalKeyId and ExternalKeyString are set independently, and
        /// no code here requires either of them.
        /// </summary>
        private int? _externalKeyId;
        [DataMember]
        public int? ExternalKeyId
        {
            get { return _externalKeyId; }
            set
            {
                if (!ExternalKeyId.Equals(value))
                {
                    _externalKeyId = value;
                    RaisePropertyChanged("ExternalKeyId");
                }
            }
        }


        private String _externalKeyString;
        [DataMember]
        public String ExternalKeyString
        {
            get { return _externalKeyString; }
            set
            {
                if (!Object.ReferenceEquals(ExternalKeyString, value))
                {
                    _externalKeyString = value;
                    RaisePropertyChanged("ExternalKeyString");
                }
            }
        }


        private DateTime _dateStart;
        [DataMember]
        public DateTime DateStart
        {
            get { return _dateStart; }
            set
            {
                if (!DateStart.Equals(value))
                {
                    _dateStart = value;
                    RaisePropertyChanged("DateStart");
                }
            }
        }


        /// <summary>
        /// Nullable, unlike DateStart, so null here means no end date is stored; SqlParameters
        /// passes it on as it is.
        /// </summary>
        private DateTime? _dateEnd;
        [DataMember]
        public DateTime? DateEnd
        {
            get { return _dateEnd; }
            set
            {
                if (!Object.ReferenceEquals(DateEnd, value))
                {
                    _dateEnd = value;
                    RaisePropertyChanged("DateEnd");
                }
            }
        }
        private int _displayIndex;
        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }


        /// <summary>
        /// IsDeleted and IsChanged are serialized but not included in SqlParameters, so they never
        /// reach the parameter list.
        /// </summary>
        private bool _isDeleted;
        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }


        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Builds a new array on each call in a fixed order. The id comes first, made by
        /// MakeInputOutputParameter as long? from NullableRecordId. The seven other values follow
        /// through MakeInputParameter, each named as in ColumnNames.
        /// </summary>
        public override System.Data.SqlClient.SqlParameter[] SqlParameters()
        {
            return new System.Data.SqlClient.SqlParameter[] {
                   Utilities.MakeInputOutputParameter<long?>("ExternalSystemMappingId", NullableRecordId)
                  ,Utilities.MakeInputParameter("ExternalSystemId", ExternalSystemId)
                  ,Utilities.MakeInputParameter("KeyId", KeyId)
                  ,Utilities.MakeInputParameter("ExternalKeyId", ExternalKeyId)
                 , Utilities.MakeInputParameter("ExternalKeyString", ExternalKeyString)
                 , Utilities.MakeInputParameter("DateStart", DateStart)
                 , Utilities.MakeInputParameter("DateEnd", DateEnd)
                 , Utilities.MakeInputParameter("DisplayIndex", DisplayIndex)

            };
        }



        #endregion // Functions
    }
}
