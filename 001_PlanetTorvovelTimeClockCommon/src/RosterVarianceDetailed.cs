/*
 * Carries one employee's roster-versus-time-card comparison for a date and roster centre: rostered
 * and recorded hours, plus the rostered and recorded shift start and end times. Each property
 * setter reads the current value through its getter, then stores the new value and raises
 * PropertyChanged only when it differs, so bound views refresh field by field. No hours or
 * variance are computed here; both sets of figures come in as separate values.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RosterVarianceDetailed : INotifyPropertyChanged 
    {
        /// <summary>
        /// Column-name strings, each matching its property name exactly.
        /// </summary>
        public static class ColumnNames
        {
            public const string Date = "Date";
            public const string RosterCentre = "RosterCentre";
            public const string EmployeeId = "EmployeeId";

            public const string LastName = "LastName";

            public const string FirstName = "FirstName";

            public const string RosterHours = "RosterHours";

            public const string TimeCardHours = "TimeCardHours";

            public const string RosterShiftStart = "RosterShiftStart";

            public const string RosterShiftEnd = "RosterShiftEnd";

            public const string TimeCardShiftStart = "TimeCardShiftStart";

            public const string TimeCardShiftEnd = "TimeCardShiftEnd";
        }

        /// <summary>
        /// Each backing field is written only by its property setter, which is where change
        /// notification happens; writing a field directly would skip the event.
        /// </summary>
        private DateTime _date;
        private string _rosterCentre;
        private int _employeeId;
        private string _lastName;
        private string _firstName;
        /// <summary>
        /// Hours are doubles while shift boundaries are full DateTime values, and nothing keeps
        /// RosterHours consistent with RosterShiftEnd minus RosterShiftStart.
        /// </summary>
        private double _rosterHours;
        private double _timeCardHours;
        /// <summary>
        /// The roster and time-card start and end fields hold DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _rosterShiftStart;
        private DateTime _rosterShiftEnd;
        private DateTime _timeCardShiftStart;
        private DateTime _timeCardShiftEnd; 


        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set 
            { 
                // DateTime.Equals compares ticks only, so assigning the same instant with a
                // different Kind is treated as no change.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }        
            }
        }

        [DataMember]
        public string RosterCentre
        {
            get { return _rosterCentre; }
            set 
            { 
                // Reference comparison: an equal string held in a different instance is stored
                // again and raises the event, while null replacing null raises nothing.
                if (!ReferenceEquals(RosterCentre, value))
                {
                    _rosterCentre = value;
                    RaisePropertyChanged("RosterCentre");
                }        
            }
        }

        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // EmployeeId defaults to 0, so setting 0 on a fresh object raises nothing.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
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
                    RaisePropertyChanged("LastName");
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
                    RaisePropertyChanged("FirstName");
                }    
            }
        }

        [DataMember]
        public double RosterHours
        {
            get { return _rosterHours; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so repeated NaN assignments raise the
                // event only once.
                if (!RosterHours.Equals(value))
                {
                    _rosterHours = value;
                    RaisePropertyChanged("RosterHours");
                }        
            }
        }

        [DataMember]
        public double TimeCardHours
        {
            get { return _timeCardHours; }
            set 
            { 
                if (!TimeCardHours.Equals(value))
                {
                    _timeCardHours = value;
                    RaisePropertyChanged("TimeCardHours");
                }        
            }
        }

        [DataMember]
        public DateTime RosterShiftStart
        {
            get { return _rosterShiftStart; }
            set
            {
                if (!RosterShiftStart.Equals(value))
                {
                    _rosterShiftStart = value;
                    RaisePropertyChanged("RosterShiftStart");
                }            
            }
        }

        [DataMember]
        public DateTime RosterShiftEnd
        {
            get { return _rosterShiftEnd; }
            set
            {
                if (!RosterShiftEnd.Equals(value))
                {
                    _rosterShiftEnd = value;
                    RaisePropertyChanged("RosterShiftEnd");
                }        
            }
        }

        [DataMember]
        public DateTime TimeCardShiftStart
        {
            get { return _timeCardShiftStart; }
            set
            {
                if (!TimeCardShiftStart.Equals(value))
                {
                    _timeCardShiftStart = value;
                    RaisePropertyChanged("TimeCardShiftStart");
                }        
            }
        }

        [DataMember]
        public DateTime TimeCardShiftEnd
        {
            get { return _timeCardShiftEnd; }
            set
            {
                if (!TimeCardShiftEnd.Equals(value))
                {
                    _timeCardShiftEnd = value;
                    RaisePropertyChanged("TimeCardShiftEnd");
                }        
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires a property changed event
        /// </summary>
        /// <param name="propertyName">Property name</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The check skips raising when nothing has subscribed; the method is virtual, so a
            // derived type can change how notifications are raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
