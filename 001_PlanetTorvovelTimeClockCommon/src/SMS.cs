/*
 * Holds the settings of one SMS rule together with the recipient and shift details that go with
 * it, as a serializable object that raises PropertyChanged when a setter stores a new value. It
 * implements notification itself rather than inheriting Record and builds no SQL parameters, so
 * other code fills and reads it. Employees and departments each come in a single and a plural
 * form: a nullable ID alongside a string of IDs. ColumnNames maps the properties to database
 * column spellings.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SMS : INotifyPropertyChanged
    {
        /// <summary>
        /// Value-typed fields start at 0 or DateTime.MinValue. The nullable ones start as null, so
        /// an unset employee, department or check date can be told apart from ID 0.
        /// </summary>
        private int _sMSRuleId;
        private int _sMSRuleTypeId;
        private int _siteId;
        private string _sMSUsername;
        /// <summary>
        /// Kept as a plain string and marked as a data member like the rest, so it is included
        /// whenever the object is serialized.
        /// </summary>
        private string _sMSPassword;
        private int _roles;
        private string _content;
        private int? _employeeId;
        private string _mobileNumber;
        private string _employeeIds;
        private int? _departmentId;
        private string _departmentIds;
        private string _firstName;
        private string _lastName;
        private DateTime _startShift;
        private DateTime? _lastCheckedDate;

        public SMS()
        {
        }

        /// <summary>
        /// SMSRuleId and SMSRuleTypeId are separate ints with no link kept between them; each
        /// setter checks only its own value.
        /// </summary>
        [DataMember]
        public int SMSRuleId
        {
            get
            {
                return _sMSRuleId;
            }
            set
            {
                if (!SMSRuleId.Equals(value))
                {
                    _sMSRuleId = value;
                    RaisePropertyChanged("SMSRuleId");
                }
            }
        }

        [DataMember]
        public int SMSRuleTypeId
        {
            get
            {
                return _sMSRuleTypeId;
            }
            set
            {
                if (!SMSRuleTypeId.Equals(value))
                {
                    _sMSRuleTypeId = value;
                    RaisePropertyChanged("SMSRuleTypeId");
                }
            }
        }

        [DataMember]
        public int SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public string SMSUsername
        {
            get
            {
                return _sMSUsername;
            }
            set
            {
                // Strings are compared by reference, so an equal but distinct string instance
                // still replaces the field and raises a notification.
                if (!ReferenceEquals(SMSUsername, value))
                {
                    _sMSUsername = value;
                    RaisePropertyChanged("SMSUsername");
                }
            }
        }

        [DataMember]
        public string SMSPassword
        {
            get
            {
                return _sMSPassword;
            }
            set
            {
                if (!ReferenceEquals(SMSPassword, value))
                {
                    _sMSPassword = value;
                    RaisePropertyChanged("SMSPassword");
                }
            }
        }

        /// <summary>
        /// An int with no range check; any value, including a negative one, is stored as given.
        /// </summary>
        [DataMember]
        public int Roles
        {
            get
            {
                return _roles;
            }
            set
            {
                if (!Roles.Equals(value))
                {
                    _roles = value;
                    RaisePropertyChanged("Roles");
                }
            }
        }

        /// <summary>
        /// Content is stored as given; no length or character checks run before the notification
        /// fires.
        /// </summary>
        [DataMember]
        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                if (!ReferenceEquals(Content, value))
                {
                    _content = value;
                    RaisePropertyChanged("Content");
                }
            }
        }

        /// <summary>
        /// Nullable Equals treats null as equal to null and a number as equal only to the same
        /// number. Notifications therefore fire only when the value itself changes or when it
        /// changes between set and unset.
        /// </summary>
        [DataMember]
        public int? EmployeeId
        {
            get
            {
                return _employeeId;
            }
            set
            {
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        /// <summary>
        /// MobileNumber is kept as free text; its format is not checked here.
        /// </summary>
        [DataMember]
        public string MobileNumber
        {
            get
            {
                return _mobileNumber;
            }
            set
            {
                if (!ReferenceEquals(MobileNumber, value))
                {
                    _mobileNumber = value;
                    RaisePropertyChanged("MobileNumber");
                }
            }
        }

        /// <summary>
        /// Stored as one string, unlike the single nullable EmployeeId; this class does not parse
        /// or check its contents.
        /// </summary>
        [DataMember]
        public string EmployeeIds
        {
            get
            {
                return _employeeIds;
            }
            set
            {
                if (!ReferenceEquals(EmployeeIds, value))
                {
                    _employeeIds = value;
                    RaisePropertyChanged("EmployeeIds");
                }
            }
        }

        [DataMember]
        public int? DepartmentId
        {
            get
            {
                return _departmentId;
            }
            set
            {
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        [DataMember]
        public string DepartmentIds
        {
            get
            {
                return _departmentIds;
            }
            set
            {
                if (!ReferenceEquals(DepartmentIds, value))
                {
                    _departmentIds = value;
                    RaisePropertyChanged("DepartmentIds");
                }
            }
        }

        [DataMember]
        public string FirstName
        {
            get
            {
                return _firstName;
            }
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
        public string LastName
        {
            get
            {
                return _lastName;
            }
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
        public DateTime StartShift
        {
            get
            {
                return _startShift;
            }
            set
            {
                // StartShift is a non-nullable DateTime, so an unset shift reads as
                // DateTime.MinValue rather than null.
                if (!StartShift.Equals(value))
                {
                    _startShift = value;
                    RaisePropertyChanged("StartShift");
                }
            }
        }

        [DataMember]
        public DateTime? LastCheckedDate
        {
            get { return _lastCheckedDate; }
            set
            {
                // Uses the lifted != operator rather than Equals, which gives the same result for
                // nullable dates: null against null counts as equal, and two dates are compared by
                // value.
                if (_lastCheckedDate != value)
                {
                    _lastCheckedDate = value;
                    RaisePropertyChanged("LastCheckedDate");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The handler is read once into a local so a concurrent unsubscribe cannot null it
            // between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Several constants differ in case from their property names, for example SMSRuleId maps
        /// to "SMSRuleID" and SiteId to "SiteID", so lookups must use the constant, not the
        /// property name. LastCheckedDate has no constant here.
        /// </summary>
        public static class ColumnNames
        {
            public const string SMSRuleId = "SMSRuleID";
            public const string SMSRuleTypeId = "SMSRuleTypeID";
            public const string SiteId = "SiteID";
            public const string SMSUsername = "SMSUsername";
            public const string SMSPassword = "SMSPassword";
            public const string Roles = "Roles";
            public const string Content = "Content";
            public const string EmployeeId = "EmployeeID";
            public const string MobileNumber = "MobileNumber";
            public const string EmployeeIds = "EmployeeIds";
            public const string DepartmentId = "DepartmentID";
            public const string DepartmentIds = "DepartmentIds";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string StartShift = "StartShift";
        }
    }
}
