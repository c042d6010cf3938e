/*
 * Holds one employee's job-role entry as a Record subclass: employee id, first and last name, job
 * role and a display name. Setters store and notify only on change. FullName derives a display
 * value when none has been set, and SqlParameters packs the four stored fields into SQL parameters
 * in a fixed order.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeJobRole : Record
    {
        public EmployeeJobRole()
            : base()
        {
        }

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


        private string _firstName;
        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (!Object.ReferenceEquals(FirstName, value))
                {
                    _firstName = value;
                    RaisePropertyChanged("FirstName");
                }
            }
        }

        private string _lastName;
        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (!Object.ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        private string _jobRole;
        [DataMember]
        public string JobRole
        {
            get { return _jobRole; }
            set
            {
                if (!Object.ReferenceEquals(this.JobRole, value))
                {
                    _jobRole = value;
                    RaisePropertyChanged("JobRole");
                }
            }
        }

        private string _fullName;
        [DataMember]
        public string FullName
        {
            // When no full name was set (null or empty), the getter builds one from the fields on
            // every read. LastName "Smith" with FirstName "Ann" gives "Smith, Ann", and an empty
            // first name gives just "Smith". A null last name with "Ann" gives ", Ann".
            get 
            {
                if (string.IsNullOrEmpty(_fullName))
                {
                    string fn = _lastName;
                    if (!string.IsNullOrEmpty(_firstName))
                        fn = fn + ", " + _firstName;
                    return fn;
                }
                else
                    return _fullName; 
            }
            // This setter raises no PropertyChanged, and setting null or an empty string switches
            // the getter back to the derived form.
            set { _fullName = value; }
        }

        /// <summary>
        /// Sends EmployeeID, FirstName, LastName and JobRole. FullName is not sent, and no
        /// input/output parameter carries an id.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                Utilities.MakeInputParameter("EmployeeID", EmployeeId),
                Utilities.MakeInputParameter("FirstName", FirstName),
                Utilities.MakeInputParameter("LastName", LastName),
                Utilities.MakeInputParameter("JobRole", this.JobRole)
            };
        }

        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeID";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string JobRole = "JobRole";
        }

    }
}
