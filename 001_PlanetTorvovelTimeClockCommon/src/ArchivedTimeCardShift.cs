/*
 * Represents one archived shift on an archived time card: its sub-centre, start and optional end
 * time, pay rate, employee type and loading. It also supplies the SQL parameters used to save it.
 * The shift's own id is stored in the base Record, and the remaining values live in private fields
 * whose setters raise PropertyChanged only on a real change. SqlParameters reads those fields when
 * called, so the values set before that call are the ones passed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ArchivedTimeCardShift : Record
    {

        /// <summary>
        /// Names used for both the columns and the SQL parameters; the order here is not the order
        /// in which SqlParameters emits them.
        /// </summary>
        public static class ColumnNames
        {
            public const string ArchivedTimeCardShiftId = "ArchivedTimeCardShiftID";
            public const string ArchivedTimeCardId = "ArchivedTimeCardID";
            public const string SubCentreId = "SubCentreID";
            public const string DateShiftStarted = "DateShiftStarted";
            public const string DateShiftEnded = "DateShiftEnded";
            public const string HourlyRate = "HourlyRate";
            public const string EmployeeTypeId = "EmployeeTypeID";
            public const string Loading = "Loading";
        }

        /// <summary>
        /// Leaves all fields at their defaults: DateShiftStarted is DateTime.MinValue and
        /// DateShiftEnded is null until set.
        /// </summary>
        public ArchivedTimeCardShift()
        {
            
        }

        private long _archivedTimeCardId;
        private int _subCentreId;
        private DateTime _dateShiftStarted;
        /// <summary>
        /// Nullable, unlike the start time, so a shift can exist without an end value.
        /// </summary>
        private DateTime? _dateShiftEnded;
        private double _hourlyRate;
        private int _employeeTypeId;
        private double _loading;

        [DataMember()]
        public Int64 ArchivedTimeCardShiftId
        {
            // The id comes from the base Record's RecordId, converted through Utilities.ToInt.
            get
            {
                return Utilities.ToInt(RecordId);
            }
            // No change check here, so assigning the current id again still raises
            // ArchivedTimeCardShiftId.
            set
            {
                RecordId = value;
                RaisePropertyChanged("ArchivedTimeCardShiftId");
            }
        }

        [DataMember()]
        public Int64 ArchivedTimeCardId
        {
            get
            {
                return _archivedTimeCardId;
            }
            set
            {
                // Only a differing value is stored and announced, and equal assignments are
                // ignored; each setter that follows uses the same guard.
                if (!ArchivedTimeCardId.Equals(value))
                {
                    _archivedTimeCardId = value;
                    RaisePropertyChanged("ArchivedTimeCardId");
                }
            }
        }

        [DataMember()]
        public int SubCentreId
        {
            get
            {
                return _subCentreId;
            }
            set
            {
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }

        [DataMember()]
        public DateTime DateShiftStarted
        {
            get
            {
                return _dateShiftStarted;
            }
            set
            {
                if (!DateShiftStarted.Equals(value))
                {
                    _dateShiftStarted = value;
                    RaisePropertyChanged("DateShiftStarted");
                }
            }
        }

        [DataMember()]
        public DateTime? DateShiftEnded
        {
            get
            {
                return _dateShiftEnded;
            }
            set
            {
                // Nullable<DateTime>.Equals treats two nulls as equal and null versus a value as
                // different. Going from null to a time raises once, null to null raises nothing,
                // and clearing a set time back to null raises again.
                if (!DateShiftEnded.Equals(value))
                {
                    _dateShiftEnded = value;
                    RaisePropertyChanged("DateShiftEnded");
                }
            }
        }

        [DataMember()]
        public double HourlyRate
        {
            get
            {
                return _hourlyRate;
            }
            set
            {
                if (!HourlyRate.Equals(value))
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        [DataMember()]
        public int EmployeeTypeId
        {
            get
            {
                return _employeeTypeId;
            }
            set
            {
                if (!EmployeeTypeId.Equals(value))
                {
                    _employeeTypeId = value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        [DataMember()]
        public double Loading
        {
            get
            {
                return _loading;
            }
            set
            {
                if (!Loading.Equals(value))
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }

        /// <summary>
        /// Emits the id first, through MakeInputOutputParameter with NullableRecordId. Then come
        /// the time card id, sub-centre, rate, type and loading, with the two dates last.
        /// DateShiftEnded is handed over as the nullable field as it stands, and turning null into
        /// a database value is left to MakeInputParameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.ArchivedTimeCardShiftId.ToString(),
                                                              NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.ArchivedTimeCardId.ToString(),
                                                        _archivedTimeCardId),
                           Utilities.MakeInputParameter(ColumnNames.SubCentreId.ToString(),
                                                        _subCentreId),
                           Utilities.MakeInputParameter(ColumnNames.HourlyRate.ToString(),
                                                        _hourlyRate),
                           Utilities.MakeInputParameter(ColumnNames.EmployeeTypeId.ToString(),
                                                        _employeeTypeId),
                           Utilities.MakeInputParameter(ColumnNames.Loading.ToString(), _loading),
                           Utilities.MakeInputParameter(ColumnNames.DateShiftStarted.ToString(),
                                                        _dateShiftStarted),
                           Utilities.MakeInputParameter(ColumnNames.DateShiftEnded.ToString(),
                                                        _dateShiftEnded)
                       };
        }
    }
}
