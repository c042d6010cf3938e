/*
 * Carries one row of a roster variance report: for a date, a roster centre and an employee, it
 * holds the rostered hours beside the time card hours. It is a serializable, change-notifying data
 * holder with no SQL parameters. ColumnNames supplies most of the names used in its change events.
 * Each setter writes its field and raises PropertyChanged only when the value changes.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RosterVarianceReportItem : INotifyPropertyChanged
    {
        private DateTime _date;
        private string _rosterCentre;
        private int _employeeId;
        private string _lastName;
        private string _firstName;
        /// <summary>
        /// Both hour totals are decimals held side by side. This type computes no difference
        /// between them.
        /// </summary>
        private decimal _rosterHours;
        private decimal _timeCardHours;
    
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged(ColumnNames.Date);
                }
            }
        }

        [DataMember]
        public string RosterCentre
        {
            get { return _rosterCentre; }
            set
            {
                // Strings are compared by reference, so an equal string from another instance
                // still replaces the field and raises the event.
                if (!ReferenceEquals(RosterCentre, value))
                {
                    _rosterCentre = value;
                    RaisePropertyChanged(ColumnNames.RosterCentre);
                }
            }
        }

        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    // Raises the literal EmployeeId. ColumnNames.EmployeeId is EmployeeID and
                    // differs in case.
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (!ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged(ColumnNames.LastName);
                }
            }
        }

        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (!ReferenceEquals(FirstName, value))
                {
                    _firstName = value;
                    RaisePropertyChanged(ColumnNames.FirstName);
                }
            }
        }

        [DataMember]
        public decimal RosterHours
        {
            get { return _rosterHours; }
            set
            {
                if (!RosterHours.Equals(value))
                {
                    _rosterHours = value;
                    RaisePropertyChanged(ColumnNames.RosterHours);
                }
            }
        }

        [DataMember]
        public decimal TimeCardHours
        {
            get { return _timeCardHours; }
            set
            {
                if (!TimeCardHours.Equals(value))
                {
                    _timeCardHours = value;
                    RaisePropertyChanged(ColumnNames.TimeCardHours);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps a listener removed on another thread from leaving a null
            // delegate between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Names used by the change events. EmployeeId is declared here, but the EmployeeId setter
        /// raises its own literal instead.
        /// </summary>
        public static class ColumnNames
        {
            public const string Date = "Date";
            public const string RosterCentre = "RosterCentre";
            public const string EmployeeId = "EmployeeID";
            public const string LastName = "LastName";
            public const string FirstName = "FirstName";
            public const string RosterHours = "RosterHours";
            public const string TimeCardHours = "TimeCardHours";
        }
    }
}
