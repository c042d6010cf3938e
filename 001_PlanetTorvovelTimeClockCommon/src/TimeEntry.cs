/*
 * Abstract base for timed entries of one employee, holding the employee id, rate, employee type,
 * loading and centre as change-notifying data members on top of the record base. The KnownType
 * attributes let a data-contract serializer accept TimeCard and Roster instances wherever a
 * TimeEntry is declared, so a new subtype sent over the wire needs its own KnownType entry here.
 */
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract, KnownType(typeof(TimeCard)), KnownType(typeof(Roster))]
    public abstract class TimeEntry : Record
    {
        #region Data members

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

        private double? _hourlyRate;

        [DataMember]
        public double? HourlyRate
        {
            get { return _hourlyRate; }

            set
            {
                // Nullable Equals: null to null is no change, 12.5 to null is; so clearing a rate
                // that was already null raises nothing.
                if (!HourlyRate.Equals(value))
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        private int? _employeeTypeId;

        [DataMember]
        public int? EmployeeTypeId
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

        private double _loading;

        [DataMember]
        public double Loading
        {
            get { return _loading; }

            set
            {
                // double.Equals treats NaN as equal to NaN, so assigning NaN twice notifies once.
                if (!Loading.Equals(value))
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }

        private int? _centreId;

        [DataMember]
        public int? CentreId
        {
            get { return _centreId; }

            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }
        
        #endregion
    }
}
