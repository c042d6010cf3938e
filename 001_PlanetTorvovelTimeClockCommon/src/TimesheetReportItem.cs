/*
 * Carries one timesheet report line, an employee's shift with its centre, rate and loadings, as a
 * data contract that tells listeners when a stored value changes. Most properties pair a private
 * field with a setter that stores the value and raises PropertyChanged only when the new value
 * differs from the current one. FullName and ShiftPayTotal instead compute their value from other
 * properties each time they are read, and discard anything assigned to them. ColumnNames supplies
 * string keys for properties, for code that reads them from data columns.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class TimesheetReportItem : INotifyPropertyChanged
    {
        #region ColumnNames

        /// <summary>
        /// Some keys differ from property names: EmployeeId maps to EmployeeID and TimeCardId to
        /// TimeCardID. ShiftPayTotal has a key even though the property is computed, and FullName
        /// has none.
        /// </summary>
        public static class ColumnNames
        {
            public const string Department = "Department";
            public const string RosterCentre = "RosterCentre";
            public const string Centre = "Centre";
            public const string EmployeeId = "EmployeeID";
            public const string LastName = "LastName";
            public const string FirstName = "FirstName";
            public const string EmploymentType = "EmploymentType";
            public const string StandardHoursPerWeek = "StandardHoursPerWeek";
            public const string TimeCardId = "TimeCardID";
            public const string HourlyRate = "HourlyRate";
            public const string AdditionalLoading = "AdditionalLoading";
            public const string DateOfShift = "DateOfShift";
            public const string DateShiftStarted = "DateShiftStarted";
            public const string DateShiftEnded = "DateShiftEnded";
            public const string ShiftDuration = "ShiftDuration";
            public const string Loading = "Loading";
            public const string OvertimeLoading = "OvertimeLoading";
            public const string TotalAdditionalLoading = "TotalAdditionalLoading";
            public const string ShiftPayTotal = "ShiftPayTotal";
        }

        #endregion

        private string _department;
        [DataMember]
        public string Department
        {
            get { return _department; }
            set
            {
                // Strings compare by reference, so an equal string in a new instance still counts
                // as a change and raises the event; the same holds for every string property here.
                if (!ReferenceEquals(Department, value))
                {
                    _department = value;
                    RaisePropertyChanged("Department");
                }
            }
        }

        private string _rosterCentre;
        [DataMember]
        public string RosterCentre
        {
            get { return _rosterCentre; }
            set
            {
                if (!ReferenceEquals(RosterCentre, value))
                {
                    _rosterCentre = value;
                    RaisePropertyChanged("RosterCentre");
                }
            }
        }

        private string _centre;
        [DataMember]
        public string Centre
        {
            get { return _centre; }
            set
            {
                if (!ReferenceEquals(Centre, value))
                {
                    _centre = value;
                    RaisePropertyChanged("Centre");
                }
            }
        }

        private int _employeeId;
        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // Compares the backing field rather than the property; with this plain getter the
                // result is the same.
                if (!_employeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        /// <summary>
        /// Serialized as a member but never stored: the getter builds "LastName, FirstName" on each
        /// read, and gives ", " when both are null. The empty setter supplies the set accessor a
        /// data member needs, and any incoming value is dropped. Changing LastName or FirstName
        /// raises only that name, not FullName.
        /// </summary>
        [DataMember]
        public string FullName
        {
            get { return string.Format("{0}, {1}", LastName, FirstName); }
            set { }
        }

        private string _lastName;
        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (!ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        private string _firstName;
        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (!ReferenceEquals(FirstName, value))
                {
                    _firstName = value;
                    RaisePropertyChanged("FirstName");
                }
            }
        }

        private string _employmentType;
        [DataMember]
        public string EmploymentType
        {
            get { return _employmentType; }
            set
            {
                if (!ReferenceEquals(EmploymentType, value))
                {
                    _employmentType = value;
                    RaisePropertyChanged("EmploymentType");
                }
            }
        }

        private decimal _standardHoursPerWeek;
        [DataMember]
        public decimal StandardHoursPerWeek
        {
            get { return _standardHoursPerWeek; }
            set
            {
                // Decimal equality is by value, so assigning 38.00 over 38 raises nothing and
                // keeps the old scale; the other decimal properties behave alike.
                if (!StandardHoursPerWeek.Equals(value))
                {
                    _standardHoursPerWeek = value;
                    RaisePropertyChanged("StandardHoursPerWeek");
                }
            }
        }

        private int _timeCardId;
        [DataMember]
        public int TimeCardId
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

        private decimal _hourlyRate;
        [DataMember]
        public decimal HourlyRate
        {
            get { return _hourlyRate; }
            set
            {
                if (!HourlyRate.Equals(value))
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        private decimal _additionalLoading;
        [DataMember]
        public decimal AdditionalLoading
        {
            get { return _additionalLoading; }
            set
            {
                if (!AdditionalLoading.Equals(value))
                {
                    _additionalLoading = value;
                    RaisePropertyChanged("AdditionalLoading");
                }
            }
        }

        /// <summary>
        /// DateOfShift, DateShiftStarted and DateShiftEnded are stored independently; nothing here
        /// checks their order or derives ShiftDuration from them. DateTime.Equals ignores Kind, so
        /// the same ticks with a different Kind count as no change and the old Kind stays.
        /// </summary>
        private DateTime _dateOfShift;
        [DataMember]
        public DateTime DateOfShift
        {
            get { return _dateOfShift; }
            set
            {
                if (!DateOfShift.Equals(value))
                {
                    _dateOfShift = value;
                    RaisePropertyChanged("DateOfShift");
                }
            }
        }

        private DateTime _dateShiftStarted;
        [DataMember]
        public DateTime DateShiftStarted
        {
            get { return _dateShiftStarted; }
            set
            {
                if (!DateShiftStarted.Equals(value))
                {
                    _dateShiftStarted = value;
                    RaisePropertyChanged("DateShiftStarted");
                }
            }
        }

        private DateTime _dateShiftEnded;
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

        private decimal _shiftDuration;
        [DataMember]
        public decimal ShiftDuration
        {
            get { return _shiftDuration; }
            set
            {
                if (!ShiftDuration.Equals(value))
                {
                    _shiftDuration = value;
                    RaisePropertyChanged("ShiftDuration");
                }
            }
        }

        private decimal _loading;
        [DataMember]
        public decimal Loading
        {
            get { return _loading; }
            set
            {
                if (!Loading.Equals(value))
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }

        private decimal _overtimeLoading;
        [DataMember]
        public decimal OvertimeLoading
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

        /// <summary>
        /// Stored as assigned; nothing in this class sums AdditionalLoading, Loading or
        /// OvertimeLoading into it.
        /// </summary>
        private decimal _totalAdditionalLoading;
        [DataMember]
        public decimal TotalAdditionalLoading
        {
            get { return _totalAdditionalLoading; }
            set
            {
                if (!TotalAdditionalLoading.Equals(value))
                {
                    _totalAdditionalLoading = value;
                    RaisePropertyChanged("TotalAdditionalLoading");
                }
            }
        }

        /// <summary>
        /// Computed on every read as HourlyRate times ShiftDuration; for example, 25.50 × 7.5 gives
        /// 191.25. AdditionalLoading, Loading, OvertimeLoading and TotalAdditionalLoading play no
        /// part. Like FullName, it drops assigned values, and no event fires for it when HourlyRate
        /// or ShiftDuration changes.
        /// </summary>
        [DataMember]
        public decimal ShiftPayTotal
        {
            get { return HourlyRate*ShiftDuration; }
            set { }
        }

        /// <summary>
        /// Raised synchronously from a setter after the field is updated, so handlers read the new
        /// value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Protected and virtual so a derived class can raise the same event or change how it is
        /// raised.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a handler that is unsubscribed on another thread
            // after the null check from leaving a null to call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
