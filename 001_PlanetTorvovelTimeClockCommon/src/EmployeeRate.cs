/*
 * Holds one employee's pay rate for a department and employee type, with an optional pay level, as
 * a serialisable record. Its setters notify listeners only when the value actually changes.
 * SqlParameters turns the current state into the parameter list for a database call and names each
 * parameter from ColumnNames. The key lives in the base record rather than in a field here.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeRate : Record
    {
        /// <summary>
        /// These strings are used as SQL parameter names in SqlParameters, so changing one changes
        /// the parameter the database receives.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeRateId = "EmployeeRateId";
            public const string EmployeeId = "EmployeeId";
            public const string DepartmentId = "DepartmentId";
            public const string EmployeeTypeId = "EmployeeTypeId";
            public const string HourlyRate = "HourlyRate";
            public const string PayLevelID = "PayLevelID";
        }

        #region Properties
        #region Storage

        private int _employeeId;
        private int _departmentId;
        private int _employeeTypeId;
        private double _hourlyRate;
        private int? _payLevelID;

        #endregion

        [DataMember]
        public int EmployeeRateId
        {
            // Reads the base record key. The setter writes it back and notifies even when the
            // value is unchanged.
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("EmployeeRateId");
            }
        }

        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // Equals against the current value stops a repeated assignment of the same number
                // from raising a notification. The other setters follow the same pattern.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember]
        public int DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        [DataMember]
        public int EmployeeTypeId
        {
            get { return _employeeTypeId; }
            set
            {
                if (!EmployeeTypeId.Equals(value))
                {
                    _employeeTypeId = value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        [DataMember]
        public double HourlyRate
        {
            get { return _hourlyRate; }
            set
            {
                // double.Equals is exact, so 12.5 and 12.500000001 count as different values and
                // both notify.
                if (!HourlyRate.Equals(value))
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        [DataMember]
        public int? PayLevelID
        {
            get { return _payLevelID; }
            set
            {
                if (!PayLevelID.Equals(value))
                {
                    _payLevelID = value;
                    RaisePropertyChanged("PayLevelID");
                }
            }
        }

        #endregion

        public EmployeeRate() { }

        /// <summary>
        /// Builds a new array on each call. The key goes first as an input-output Int64? taken from
        /// NullableRecordId, so a value can come back from the call. The rest are plain inputs read
        /// from the fields, with PayLevelID read through its property, which returns the same
        /// field.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter<Int64?>(EmployeeRate.ColumnNames.EmployeeRateId, NullableRecordId),
                Utilities.MakeInputParameter(EmployeeRate.ColumnNames.EmployeeId, _employeeId),
                Utilities.MakeInputParameter(EmployeeRate.ColumnNames.DepartmentId, _departmentId),
                Utilities.MakeInputParameter(EmployeeRate.ColumnNames.EmployeeTypeId, _employeeTypeId),
                Utilities.MakeInputParameter(EmployeeRate.ColumnNames.HourlyRate, _hourlyRate),
                Utilities.MakeInputParameter(EmployeeRate.ColumnNames.PayLevelID, PayLevelID)
            };
        }
    }
}
