/*
 * Describes a person who can receive messages: an optional employee id, first and last names,
 * mobile number, email address, optional department id, a user Guid and a list of role
 * authorisations. Each setter assigns its field and raises PropertyChanged only when the new value
 * differs from the current one. Comparison depends on the type: nullable ints use Nullable.Equals,
 * the Guid uses !=, and strings and the list use reference equality. ColumnNames maps properties
 * to column names, and some of these differ in case from the property names.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;


namespace Planet.Torvovel.TimeClock.Common
{
    public class Recipient
        : INotifyPropertyChanged
    {
        /// <summary>
        /// The empty constructor leaves both ids null, the strings and the role list null, and
        /// UserId as Guid.Empty.
        /// </summary>
        public Recipient()
        {
        }

        private int? _employeeId;
        [System.Runtime.Serialization.DataMember]
        public int? EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // Nullable<int>.Equals treats null and null as equal and null and 5 as different.
                // Clearing an id that is already null raises nothing.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        private string _firstName;
        [System.Runtime.Serialization.DataMember]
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
        [System.Runtime.Serialization.DataMember]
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

        private string _mobile;
        [System.Runtime.Serialization.DataMember]
        public string Mobile
        {
            get { return _mobile; }
            set
            {
                if (!Object.ReferenceEquals(Mobile, value))
                {
                    _mobile = value;
                    RaisePropertyChanged("Mobile");
                }
            }
        }

        private string _emailAddress;
        [System.Runtime.Serialization.DataMember]
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (!Object.ReferenceEquals(EmailAddress, value))
                {
                    _emailAddress = value;
                    RaisePropertyChanged("EmailAddress");
                }
            }
        }

        private int? _departmentId;
        [System.Runtime.Serialization.DataMember]
        public int? DepartmentId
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

        private Guid _userId;
        [System.Runtime.Serialization.DataMember]
        public Guid UserId
        {
            get { return _userId; }
            set
            {
                // Guid's != compares all 16 bytes by value, so reassigning an equal Guid is
                // ignored.
                if (UserId != value)
                {
                    _userId = value;
                    RaisePropertyChanged("UserId");
                }
            }
        }

        private List<UserRoleAuth> _userRolesAuth;
        [System.Runtime.Serialization.DataMember]
        public List<UserRoleAuth> UserRolesAuth
        {
            get { return _userRolesAuth; }
            set
            {
                // Only replacing the list instance raises UserRolesAuth. Adding or removing roles
                // in the existing list changes its contents without any notification.
                if (!Object.ReferenceEquals(UserRolesAuth, value))
                {
                    _userRolesAuth = value;
                    RaisePropertyChanged("UserRolesAuth");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public static class ColumnNames
        {
            /// <summary>
            /// The column is named "EmployeeID", with a capital D, unlike the property EmployeeId.
            /// Use the constant rather than the property name when addressing the column.
            /// </summary>
            public const string EmployeeId = "EmployeeID";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string Mobile = "Mobile";
            public const string EmailAddress = "EmailAddress";
            /// <summary>
            /// DepartmentID follows the same capitalised-ID spelling as EmployeeID.
            /// </summary>
            public const string DepartmentId = "DepartmentID";
            public const string UserId = "UserId";
        }
    }
}
