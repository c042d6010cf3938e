/*
 * Abstract shift data shared by the two KnownType subclasses: an optional sub-centre, hourly rate
 * and employee type, a start time, an optional end time and two loading values. Each setter stores
 * a value only when it changes and raises a notification through the Record base. DateShiftStarts
 * and DateShiftEnds are second names for the start and end, reading and writing the same storage
 * as DateShiftStarted and DateShiftEnded.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// KnownType lets DataContract serialization rebuild a TimeCardShift or RosterShift where the
    /// declared type is TimeEntryShift.
    /// </summary>
    [DataContract, KnownType(typeof(TimeCardShift)), KnownType(typeof(RosterShift))]
    public abstract class TimeEntryShift : Record
    {
        #region - Private members

        int? _subCentreId;
        double? _hourlyRate;
        int? _employeeTypeId;
        /// <summary>
        /// The start is non-nullable and holds DateTime.MinValue until set; the end is nullable.
        /// </summary>
        DateTime _dateShiftStarted;
        DateTime? _dateShiftEnded;
        DateTime _dateShiftStarts;
        DateTime _dateShiftEnds;
        double _loading;
        double _overtimeLoading;

        #endregion

        #region - Constructor -

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        protected TimeEntryShift()
        {
        }

        #endregion

        #region - Table Mapping properties -

        [DataMember]
        public int? SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (SubCentreId != value)
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }

        [DataMember]
        public double? HourlyRate
        {
            get { return _hourlyRate; }
            set
            {
                if (HourlyRate != value)
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        [DataMember]
        public int? EmployeeTypeId
        {
            get { return _employeeTypeId; }
            set
            {
                if (EmployeeTypeId != value)
                {
                    _employeeTypeId = value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        [DataMember]
        public DateTime DateShiftStarted
        {
            get { return _dateShiftStarted; }
            set
            {
                if (DateShiftStarted != value)
                {
                    _dateShiftStarted = value;
                    RaisePropertyChanged("DateShiftStarted");
                }
            }
        }

        [DataMember]
        public DateTime? DateShiftEnded
        {
            get { return _dateShiftEnded; }
            set
            {
                if (DateShiftEnded != value)
                {
                    _dateShiftEnded = value;
                    RaisePropertyChanged("DateShiftEnded");
                }
            }
        }

        /// <summary>
        /// Shares _dateShiftStarted with DateShiftStarted, so writing either one changes both. A
        /// write here raises only "DateShiftStarts", not "DateShiftStarted".
        /// </summary>
        [DataMember]
        public DateTime DateShiftStarts
        {
            get { return _dateShiftStarted; }
            set
            {
                if (DateShiftStarts != value)
                {
                    _dateShiftStarted = value;
                    RaisePropertyChanged("DateShiftStarts");
                }
            }
        }

        /// <summary>
        /// Writes go through the DateShiftEnded setter, so one change raises "DateShiftEnded" and
        /// then "DateShiftEnds". Reads convert the nullable end with ToDateTime.
        /// </summary>
        [DataMember]
        public DateTime DateShiftEnds
        {
            get { return DateShiftEnded.ToDateTime(); }
            set
            {
                if (DateShiftEnded != value)
                {
                    DateShiftEnded = value;
                    RaisePropertyChanged("DateShiftEnds");
                }
            }
        }

        /// <summary>
        /// Stored as given with no range check; nothing in this class relates it to HourlyRate.
        /// </summary>
        [DataMember]
        public double Loading
        {
            get
            {
                return _loading;
            }

            set
            {
                if (Loading != value)
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }

        /// <summary>
        /// Same as Loading: a plain double, compared exactly before it is stored.
        /// </summary>
        [DataMember]
        public double OvertimeLoading
        {
            get
            {
                return _overtimeLoading;
            }

            set
            {
                if (OvertimeLoading != value)
                {
                    _overtimeLoading = value;
                    RaisePropertyChanged("OvertimeLoading");
                }
            }
        }

        #endregion
    }
}
