/*
 * Describes an employee type record (name, display order, legacy flag) with setters that notify on
 * change, and maps it to SQL parameters for saving. The nested Value enum gives fixed numeric
 * codes for the known types.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeType : Record
    {
        #region Enum
        public enum Value
        {
            /// <summary>
            /// Unknown is 0, the default of an unset int, so an unset type id cast to Value reads
            /// as Unknown.
            /// </summary>
            Unknown = 0,
            Salary = 1,
            Fulltime = 2,
            PartTime = 3,
            Casual = 4
        }
        #endregion

        #region Properties
        #region Storage
        private string _name;
        private int _displayIndex;
        private bool _isLegacy;
        #endregion

        [DataMember]
        public int EmployeeTypeId
        {
            // The id is the base record key. Setting it always notifies, even when the value is
            // the same.
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("EmployeeTypeId");
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Reference comparison: an equal name held in another string instance still counts
                // as a change.
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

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

        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }
        #endregion

        public EmployeeType() { }

        /// <summary>
        /// Parameter names here are literals, with the key spelled "EmployeeTypeID" and sent as an
        /// input-output Int64? from NullableRecordId.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter<Int64?>("EmployeeTypeID", NullableRecordId),
                Utilities.MakeInputParameter<string>("Name", _name),
                Utilities.MakeInputParameter<Int32>("DisplayIndex", _displayIndex),
                Utilities.MakeInputParameter<bool>("IsLegacy", _isLegacy)
            };
        }
    }
}
