/*
 * Holds a named parameter set type as a Record subclass. Its id lives in the inherited RecordId
 * and its Name in a change-notifying property. SqlParameters sends both as SQL parameters, id
 * first.
 */
using System;
using System.Data.SqlClient;

using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ParameterSetType : Record
    {
       
        public static class ColumnNames
        {
            public const String ParameterSetTypeId = "ParameterSetTypeId";
            public const String Name = "Name";
        }

        #region Functions

        /// <summary>
        /// Returns two parameters named as in ColumnNames: the id as an input-output long? from
        /// NullableRecordId, then Name.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                   Utilities.MakeInputOutputParameter<long?>("ParameterSetTypeId", NullableRecordId)
                  ,Utilities.MakeInputParameter("Name", Name)
                };
        }
        #endregion // Functions

        #region Data Members

        [DataMember]
        public int ParameterSetTypeId
        {
            get { return Utilities.ToInt(RecordId); }
            // Raises on every assignment, with no check against the current RecordId.
            set { RecordId = value; RaisePropertyChanged("ParameterSetTypeId"); }
        }

        private String _name;
        [DataMember]
        public String Name
        {
            get { return _name; }
            set
            {
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        #endregion // Data Members


    }
}
