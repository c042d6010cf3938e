/*
 * Extends Service with one employee's week for that service: the employee id and name, the
 * week-ending date and a Productivity object for each of the seven days. A copy constructor lifts
 * an existing Service's fields into a new instance, and ServiceName is an alias over the inherited
 * Name. Each day property raises PropertyChanged only when its reference changes. GetProductivity
 * maps a Weekday.Day value onto the matching day's backing field.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ServiceWeek
        : Service
    {
        public ServiceWeek() { }  // parameterless constructor is required for serialization on service interface

        /// <summary>
        /// Convenience constructor that copies a service to a serviceweek isntance
        /// </summary>
        /// <param name="service">Service from which to copy properties</param>
        public ServiceWeek(Service service)
        {
            // Each assignment goes through a property setter, so PropertyChanged fires for values
            // that differ from the defaults. Passing a null service throws NullReferenceException
            // on this first read.
            this.RecordId = service.RecordId;
            this.OrganisationId = service.OrganisationId;
            this.CustomerId = service.CustomerId;
            this.Name = service.Name;
            // Only the properties assigned here are carried over. RateIsGstInclusive, AccountCode,
            // TimeAllows, RoomStatus, IsChanged and IsChecked keep their default values on the new
            // instance.
            this.Rate = service.Rate;
            this.DisplayIndex = service.DisplayIndex;
            this.IsLegacy = service.IsLegacy;
            this.CentreId = service.CentreId;
            this.DateCreated = service.DateCreated;
            this.DateUpdated = service.DateUpdated;
            this.CreatedBy = service.CreatedBy;
            this.UpdatedBy = service.UpdatedBy;
        }
        

        [DataMember]
        public string ServiceName
        {
            // ServiceName stores nothing itself: it reads and writes the inherited Name.
            get { return Name; }
            set
            {
                // object.Equals compares string contents, so the same text in a new instance is
                // skipped here. Otherwise the Name setter raises "Name", then "ServiceName" is
                // raised.
                if (!object.Equals(Name, value))
                {
                    Name = value;
                    RaisePropertyChanged("ServiceName");
                }
            }
        }

        /// <summary>
        /// This is a plain int, unlike the nullable EmployeeId on Recipient, so "no employee" can
        /// only be shown as 0.
        /// </summary>
        private int _employeeId; 
        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        private string _employeeName;
        [DataMember]
        public string EmployeeName
        {
            get { return _employeeName; }
            set
            {
                if (!object.ReferenceEquals(this.EmployeeName, value))
                {
                    _employeeName = value;
                    RaisePropertyChanged("EmployeeName");
                }
            }
        }

        private DateTime _dateWeekEnding;
        [DataMember]
        public DateTime DateWeekEnding
        {
            get { return _dateWeekEnding; }
            set
            {
                // Equality uses ticks only, so a week-ending date that differs only in Kind is not
                // stored.
                if (!DateWeekEnding.Equals(value))
                {
                    _dateWeekEnding = value;
                    RaisePropertyChanged("DateWeekEnding");
                }
            }
        }

        private Productivity _monday;
        [DataMember]
        public Productivity Monday
        {
            get { return _monday; }
            set
            {
                // Reference comparison: changing fields inside the existing Productivity raises no
                // Monday event. Only assigning a different object does.
                if (!object.ReferenceEquals(this.Monday, value))
                {
                    _monday = value;
                    RaisePropertyChanged("Monday");
                }
            }
        }

        private Productivity _tuesday;
        [DataMember]
        public Productivity Tuesday
        {
            get { return _tuesday; }
            set
            {
                if (!object.ReferenceEquals(this.Tuesday, value))
                {
                    _tuesday = value;
                    RaisePropertyChanged("Tuesday");
                }
            }
        }

        private Productivity _wednesday;
        [DataMember]
        public Productivity Wednesday
        {
            get { return _wednesday; }
            set
            {
                if (!object.ReferenceEquals(this.Wednesday, value))
                {
                    _wednesday = value;
                    RaisePropertyChanged("Wednesday");
                }
            }
        }

        private Productivity _thursday;
        [DataMember]
        public Productivity Thursday
        {
            get { return _thursday; }
            set
            {
                if (!object.ReferenceEquals(this.Thursday, value))
                {
                    _thursday = value;
                    RaisePropertyChanged("Thursday");
                }
            }
        }

        private Productivity _friday;
        [DataMember]
        public Productivity Friday
        {
            get { return _friday; }
            set
            {
                if (!object.ReferenceEquals(this.Friday, value))
                {
                    _friday = value;
                    RaisePropertyChanged("Friday");
                }
            }
        }

        private Productivity _saturday;
        [DataMember]
        public Productivity Saturday
        {
            get { return _saturday; }
            set
            {
                if (!object.ReferenceEquals(this.Saturday, value))
                {
                    _saturday = value;
                    RaisePropertyChanged("Saturday");
                }
            }
        }

        private Productivity _sunday;
        [DataMember]
        public Productivity Sunday
        {
            get { return _sunday; }
            set
            {
                if (!object.ReferenceEquals(this.Sunday, value))
                {
                    _sunday = value;
                    RaisePropertyChanged("Sunday");
                }
            }
        }

        /// <summary>
        /// Return the productivity object for the specified weekday
        /// </summary>
        /// <param name="day">The day of week representing the productivity</param>
        /// <returns>Productivity for the specified day of week</returns>
        public Productivity GetProductivity(Weekday.Day day)
        {
            // null is the result both for a day whose Productivity was never set and for any Day
            // value that no case matches.
            Productivity result = null;
            switch (day)
            {
                // The backing fields are read directly. Sunday is listed first, but that order has
                // no effect on the result.
                case Weekday.Day.Sunday: result = this._sunday; break;
                case Weekday.Day.Monday: result = this._monday; break;
                case Weekday.Day.Tuesday: result = this._tuesday; break;
                case Weekday.Day.Wednesday: result = this._wednesday; break;
                case Weekday.Day.Thursday: result = this._thursday; break;
                case Weekday.Day.Friday: result = this._friday; break;
                case Weekday.Day.Saturday: result = this._saturday; break;
            }
            return result;
        }
    }
}
