/*
 * Carries one shift on a time card as a data contract that notifies on change and can build its
 * own SQL parameters. It stands alone rather than deriving from Record: the shift id is an
 * ordinary long field, and SqlParameters is a plain method, not an override. Setters store a value
 * and raise PropertyChanged only when it differs from the current one. SqlParameters sends the id
 * as an input-output parameter plus eight shift values. CreatedBy, UpdatedBy and Concurrency are
 * not among them and travel only in the serialized contract.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class TimeCardShiftServiceEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// The shift and time card ids are long, unlike the int ids used by the other entity types.
        /// </summary>
        private long _timeCardShiftId;
        private long _timeCardId;
        private int _subCentreId;
        private DateTime _dateShiftStarted;
        private DateTime _dateShiftEnded;
        private double _hourlyRate;
        private int _employeeTypeId;
        private double _loading;
        private double _overtimeLoading;
        private string _createdBy;
        private string _updatedBy;
        /// <summary>
        /// Holds a byte array carried with the shift. This class stores and replaces it but never
        /// reads or compares its contents.
        /// </summary>
        private byte[] _concurrency;
        
        /// <summary>
        /// There are no constants for CreatedBy, UpdatedBy or Concurrency. The "ID"-suffixed
        /// spellings match the parameter names used in SqlParameters exactly.
        /// </summary>
        public static class ColumnNames
        {
            public const string TimeCardShiftId = "TimeCardShiftID";
            public const string TimeCardId = "TimeCardId";
            public const string SubCentreId = "SubCentreId";
            public const string DateShiftStarted = "DateShiftStarted";
            public const string DateShiftEnded = "DateShiftEnded";
            public const string Loading = "Loading";
            public const string OvertimeLoading = "OvertimeLoading";
            public const string HourlyRate = "HourlyRate";
            public const string EmployeeTypeId = "EmployeeTypeID";
        }

        /// <summary>
        /// The id is a non-nullable Int64, so an id that was never set is sent as 0 rather than
        /// null. Its parameter is input-output, so the command can write a value back into it.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter<Int64>("TimeCardShiftID", TimeCardShiftId),
                Utilities.MakeInputParameter<Int64>("TimeCardId", TimeCardId),
                Utilities.MakeInputParameter<int>("SubCentreId", SubCentreId),
                Utilities.MakeInputParameter<double>("HourlyRate", HourlyRate),
                Utilities.MakeInputParameter<int>("EmployeeTypeID", EmployeeTypeId),
                Utilities.MakeInputParameter<DateTime>("DateShiftStarted", DateShiftStarted),
                Utilities.MakeInputParameter<DateTime>("DateShiftEnded", DateShiftEnded),
                Utilities.MakeInputParameter<double>("Loading", Loading),
                Utilities.MakeInputParameter<double>("OvertimeLoading", OvertimeLoading)
            };
        }

        [DataMember]
        public long TimeCardShiftId
        {
            get { return _timeCardShiftId; }
            set
            {
                if (!TimeCardShiftId.Equals(value))
                {
                    _timeCardShiftId = value;
                    RaisePropertyChanged("TimeCardShiftId");
                }
            }
        }

        [DataMember]
        public long TimeCardId
        {
            get { return _timeCardId; }
            set
            {
                if (!TimeCardId.Equals(value))
                {
                    _timeCardId = value;
                    RaisePropertyChanged("TimeCardId");
                }
            }
        }
        
        [DataMember]
        public int SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }
        
        [DataMember]
        public DateTime DateShiftStarted
        {
            get { return _dateShiftStarted; }
            set
            {
                // No check ties the two dates together. DateShiftEnded may be set earlier than
                // DateShiftStarted, and both are stored as given.
                if (!DateShiftStarted.Equals(value))
                {
                    _dateShiftStarted = value;
                    RaisePropertyChanged("DateShiftStarted");
                }
            }
        }
        
        [DataMember]
        public DateTime DateShiftEnded
        {
            get { return _dateShiftEnded; }
            set
            {
                if (!DateShiftEnded.Equals(value))
                {
                    _dateShiftEnded = value;
                    RaisePropertyChanged("DateShiftEnded");
                }
            }
        }
        
        [DataMember]
        public double HourlyRate
        {
            get { return _hourlyRate; }
            set
            {
                // double.Equals compares exact bits. If 0.3 is stored and 0.1 + 0.2 is assigned,
                // the sum is 0.30000000000000004, so it counts as a change and is stored and
                // announced.
                if (!HourlyRate.Equals(value))
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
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
        public double Loading
        {
            get { return _loading; }
            set
            {
                if(!Loading.Equals(value))
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }
        
        [DataMember]
        public double OvertimeLoading
        {
            get { return _overtimeLoading; }
            set
            {
                if (!OvertimeLoading.Equals(value))
                {
                    _overtimeLoading = value;
                    RaisePropertyChanged("OvertimeLoading");
                }
            }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _createdBy; }
            set
            {
                if (!ReferenceEquals(CreatedBy, value))
                {
                    _createdBy = value;
                    RaisePropertyChanged("CreatedBy");
                }
            }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set
            {
                if (!ReferenceEquals(UpdatedBy, value))
                {
                    _updatedBy = value;
                    RaisePropertyChanged("UpdatedBy");
                }
            }
        }

        [DataMember]
        public byte[] Concurrency
        {
            get { return _concurrency; }
            set
            {
                // The array is compared by reference. A fresh array with identical bytes is stored
                // and announced as a change, while the current array mutated in place raises
                // nothing.
                if (!ReferenceEquals(Concurrency, value))
                {
                    _concurrency = value;
                    RaisePropertyChanged("Concurrency");
                }
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can change how notifications go out. Every setter in this class
        /// routes through it.
        /// </summary>
        protected virtual void RaisePropertyChanged(String propertyName)
        {
            // The delegate is captured once, so a handler detached on another thread after the
            // null check cannot turn the call into a null invocation.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
