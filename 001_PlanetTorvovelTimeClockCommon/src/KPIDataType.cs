/*
 * Describes a KPI data type by a byte id and a name. It keeps the id in the inherited RecordId and
 * builds the two SQL parameters that carry its fields. The Values enum lists the ids by name.
 */
#region Namespaces

using System.Data.SqlClient;
using System.Runtime.Serialization;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class KPIDataType : Record
    {
        private string _name;

        [DataMember]
        public byte KPIDataTypeId
        {
            // Reading converts RecordId through Utilities.ToByte, and the setter widens the byte
            // back into RecordId.
            get { return Utilities.ToByte(RecordId); }
            set
            {
                // There is no equality check here, so every set raises KPIDataTypeId, even when
                // the value is unchanged.
                RecordId = value;
                RaisePropertyChanged("KPIDataTypeId");
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public override SqlParameter[] SqlParameters()
        {
            // The id goes out as an input-output parameter built from NullableRecordId, so a value
            // written back to it can be read afterwards. Name is input only.
            return new[]
            {
                Utilities.MakeInputOutputParameter<long?>("KPIDataTypeID", NullableRecordId),
                Utilities.MakeInputParameter<string>("Name", Name)
            };
        }

        /// <summary>
        /// The values run from 0 to 11, all within byte range, so casting between a member and
        /// KPIDataTypeId loses nothing.
        /// </summary>
        public enum Values
        {
            None = 0,
            Sale = 1,
            Forecast = 2,
            Budget = 3,
            WageOptimisation = 4,
            NonPnL = 5,
            GuestFeedback = 6,
            EmployeeSatifaction = 7,
            Energy = 8,
            Competitor = 9,
            Holdings = 10,
            Estimates = 11
        }

        public static class ColumnNames
        {
            public const string KPIDataTypeId = "KPIDataTypeID";
            public const string Name = "Name";
        }
    }
}
