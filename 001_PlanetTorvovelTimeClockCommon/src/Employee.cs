namespace Planet.Torvovel.TimeClock.Common
{
    #region Using Directives

    using System;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// This class is used for handling the data which is held in the Employee table/>
    /// </summary>
    [DataContract()]
    public class Employee : Record
    {
        #region Subclasses

        /// <summary>
        /// This class stores the database column names as constant strings/>
        /// </summary>
        public static class ColumnNames
        {
            ///<summary>
            ///This is a constant string variable which holds the value of the 'EmployeeID' column name/>
            ///</summary>
            public const string EmployeeId = "EmployeeID";

            ///<summary>
            ///This is a constant string variable which holds the value of the 'SiteID' column name/>
            ///</summary>
            public const string SiteId = "SiteID";

            ///<summary>
            ///This is a constant string variable which holds the value of the 'FirstName' column name/>
            ///</summary>
            public const string FirstName = "FirstName";

            ///<summary>
            ///This is a constant string variable which holds the value of the 'LastName' column name/>
            ///</summary>
            public const string LastName = "LastName";

            ///<summary>
            ///This is a constant string variable which holds the value of the 'UserId' column name/>
            ///</summary>
            public const string UserId = "UserID";

            ///<summary>
            ///This is a constant string variable which holds the value of the 'StandardHoursPerWeek' column name/>
            ///</summary>
            public const string StandardHoursPerWeek = "StandardHoursPerWeek";

            ///<summary>
            ///This is a constant string variable which holds the value of the 'SpecialPermissionFlags' column name/>
            ///</summary>
            public const string SpecialPermissionFlags = "SpecialPermissionFlags";

            ///<summary>
            ///This is a constant string variable which holds the value of the 'IsLegacy' column name/>
            ///</summary>
            public const string IsLegacy = "IsLegacy";
        }

        /// <summary>
        /// This class stores the database column names as constant strings/>
        /// </summary>
        public static class ColumnNamesExtended
        {
            /// <summary>
            /// These columns are not in ColumnNames, and SqlParameters does not send them.
            /// </summary>
            public const string DepartmentId = "DepartmentId";
            public const string RosterCentreId = "RosterCentreId";
            public const string CentreId = "CentreId";
            public const string EmailAddress = "EmailAddress";
            public const string MinRoleLevel = "MinRoleLevel";
        }

        /// <summary>
        /// A list of special permissions
        /// </summary>
        [Flags]
        public enum SpecialPermission
        {
            /// <summary>
            /// This is a Flags enum, so each new permission needs its own bit (the next is
            /// 0x00000002). That lets values be combined and tested with a bitwise AND.
            /// </summary>
            CompleteFinancials = 0x00000001
        }
        #endregion

        #region Declaration Section
        private string _firstName;
        private string _lastName;
        private string _fullName;
        private EmployeeDetails _employeeDetails;
        private int? _departmentId;
        private int? _rosterCentreId;
        private int? _centreId;
        private string _emailAddress;
        private int? _siteId;
        private Guid? _userId;
        private decimal _standardHoursPerWeek;
        private bool _isLegacy;
        #endregion

        #region Constructors

        /// <summary>
        /// This contructor is used for creating a new standard record to populate with controls/>
        /// </summary>
        public Employee()
            : base()
        {
        }

        #endregion

        #region Details Methods

        /// <summary>
        /// This method returns an array of Sql Parameters which is used by the data access layer/>
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // Only the key, SiteID, FirstName, LastName, UserID, StandardHoursPerWeek and IsLegacy
            // are sent. DepartmentId, RosterCentreId, CentreId, EmailAddress, MinRoleLevel,
            // FullName and EmployeeDetails are not written through this method.
            SqlParameter[] sqlParams = {
                Utilities.MakeInputOutputParameter("EmployeeID", NullableRecordId),
                Utilities.MakeInputParameter("SiteID", SiteId),
                Utilities.MakeInputParameter("FirstName", FirstName),
                Utilities.MakeInputParameter("LastName", LastName),
                Utilities.MakeInputParameter("UserID", UserId),
                Utilities.MakeInputParameter("StandardHoursPerWeek", StandardHoursPerWeek),
                Utilities.MakeInputParameter("IsLegacy", IsLegacy)
            };

            return sqlParams;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This value member holds the value of the database key EmployeeID/>
        /// </summary>
        [DataMember()]
        public int EmployeeId
        {
            // The key lives in the base RecordId. The setter always raises a notification, even
            // when the value has not changed.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("EmployeeId");
            }
        }

        /// <summary>
        /// This value member holds the value of the database key SiteID/>
        /// </summary>
        [DataMember()]
        public int? SiteId
        {
            get { return _siteId; }
            set
            {
                if (this.SiteId.Equals(value) == false)
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key FirstName/>
        /// </summary>
        [DataMember()]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // This compares references, so an equal name in a new string instance still raises
                // a notification, while null over null does not.
                if (object.ReferenceEquals(FirstName, value) == false)
                {
                    _firstName = value;
                    RaisePropertyChanged("FirstName");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key LastName/>
        /// </summary>
        [DataMember()]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (object.ReferenceEquals(LastName, value) == false)
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        /// <summary>
        /// This value member holds the full name, built from LastName and FirstName when not set/>
        /// </summary>
        [DataMember()]
        public string FullName
        {
            get
            {
                // An explicitly set name is used only when it is non-empty. Otherwise the name is
                // built as "LastName, FirstName", so "B" and "A" give "B, A". If FirstName is
                // empty, only LastName is returned, which may be null. If LastName is null and
                // FirstName is "A", the result is ", A".
                if (string.IsNullOrEmpty(_fullName))
                {
                    string fullName = _lastName;
                    if (!string.IsNullOrEmpty(_firstName))
                        fullName += ", " + _firstName;
                    return fullName;
                }
                else
                    return _fullName;
            }
            // Setting this raises no notification, and assigning null or "" falls back to the
            // built name. Once a non-empty value is set, later changes to FirstName or LastName no
            // longer show here.
            set { _fullName = value; }
        }

        [DataMember()]
        public EmployeeDetails EmployeeDetails
        {
            get { return _employeeDetails; }
            set
            {
                // This compares references, so an equal but separate details object still raises a
                // notification. Edits made inside the same object raise nothing here.
                if (object.ReferenceEquals(this.EmployeeDetails, value) == false)
                {
                    _employeeDetails = value;
                    RaisePropertyChanged("EmployeeDetails");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key UserID/>
        /// </summary>
        [DataMember()]
        public Guid? UserId
        {
            get { return _userId; }
            set
            {
                if (this.UserId.Equals(value) == false)
                {
                    _userId = value;
                    RaisePropertyChanged("UserId");
                }
            }
        }
        
        /// <summary>
        /// This value member holds the value of the database key StandardHoursPerWeek.
        /// </summary>
        [DataMember()]
        public decimal StandardHoursPerWeek
        {
            get { return _standardHoursPerWeek; }
            set
            {
                // decimal.Equals ignores scale, so assigning 40m over 40.0m raises no notification
                // and keeps the old scale.
                if (this.StandardHoursPerWeek.Equals(value) == false)
                {
                    _standardHoursPerWeek = value;
                    RaisePropertyChanged("StandardHoursPerWeek");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key DepartmentId.
        /// </summary>
        [DataMember()]
        public int? DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (this.DepartmentId.Equals(value) == false)
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key RosterCentreId.
        /// </summary>
        [DataMember()]
        public int? RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                if (this.RosterCentreId.Equals(value) == false)
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key CentreId.
        /// </summary>
        [DataMember()]
        public int? CentreId
        {
            get { return _centreId; }
            set
            {
                if (this.CentreId.Equals(value) == false)
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }
        
        [DataMember()]
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (object.ReferenceEquals(this.EmailAddress, value) == false)
                {
                    _emailAddress = value;
                    RaisePropertyChanged("EmailAddress");
                }
            }
        }

        /// <summary>
        /// This is an auto-property, so changes to it raise no notification.
        /// </summary>
        [DataMember()]
        public int? MinRoleLevel
        {
            get;
            set;
        }

        /// <summary>
        /// This value member holds the value of the database key IsLegacy/>
        /// </summary>
        [DataMember()]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (this.IsLegacy.Equals(value) == false)
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        #endregion
    }
}
