namespace Planet.Torvovel.TimeClock.Common
{
    #region Using Directives

    using System;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// This class is used for handling the data which is held in the Departments Label table/>
    /// </summary>
    [DataContract()]
    public class DepartmentLabel : Record
    {
        #region Declaration Section

        private int _departmentId;
        private string _label1;
        private string _label2;
        private string _label3;
        /// <summary>
        /// IsDeleted and IsChanged are serialized, but SqlParameters does not send them and
        /// ColumnNames does not list them.
        /// </summary>
        private bool _isDeleted;
        private bool _isChanged;
        #endregion

        #region Constructors

        /// <summary>
        /// This contructor is used for creating a new standard record to populate with controls/>
        /// </summary>
        public DepartmentLabel()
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
            // The key is built with MakeInputOutputParameter from NullableRecordId. DepartmentId
            // is an int, so an unset department is sent as 0.
            SqlParameter[] sqlParams = {
                Utilities.MakeInputOutputParameter("DepartmentLabelId", NullableRecordId),
                Utilities.MakeInputParameter("DepartmentId", DepartmentId),
                Utilities.MakeInputParameter("Label1", Label1),
                Utilities.MakeInputParameter("Label2", Label2),
                Utilities.MakeInputParameter("Label3", Label3)
                                    };
            return sqlParams;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This value member holds the value of the database key DepartmentLabelId/>
        /// </summary>
        [DataMember()]
        public int DepartmentLabelId
        {
            // The key lives in the base RecordId. The setter always raises a notification, even
            // when the value has not changed.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("DepartmentLabelId");
            }
        }

        /// <summary>
        /// This value member holds the value of the database key DepartmentId/>
        /// </summary>
        [DataMember()]
        public int DepartmentId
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
        /// This value member holds the value of the database key Label1/>
        /// </summary>
        [DataMember()]
        public string Label1
        {
            get { return _label1; }
            set
            {
                // This compares references, so an equal label in a new string instance still
                // raises a notification, while null over null does not.
                if (object.ReferenceEquals(this.Label1, value) == false)
                {
                    _label1 = value;
                    RaisePropertyChanged("Label1");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key Label2/>
        /// </summary>
        [DataMember()]
        public string Label2
        {
            get { return _label2; }
            set
            {
                if (object.ReferenceEquals(this.Label2, value) == false)
                {
                    _label2 = value;
                    RaisePropertyChanged("Label2");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key Label3/>
        /// </summary>
        [DataMember()]
        public string Label3
        {
            get { return _label3; }
            set
            {
                if (object.ReferenceEquals(this.Label3, value) == false)
                {
                    _label3 = value;
                    RaisePropertyChanged("Label3");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key IsDeleted/>
        /// </summary>
        [DataMember()]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (this.IsDeleted.Equals(value) == false)
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key IsChanged/>
        /// </summary>
        [DataMember()]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // IsChanged only changes when it is assigned directly; the other setters never set
                // it. A notification is raised only when the flag actually flips.
                if (this.IsChanged.Equals(value) == false)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }
        #endregion

        #region Subclasses

        /// <summary>
        /// This class stores the database column names as constant strings/>
        /// </summary>
        public static class ColumnNames
        {
            ///<summary>
            ///This is a constant string variable which holds the value DepartmentLabelId/>
            ///</summary>
            public const string DepartmentLabelId = "DepartmentLabelId";

            ///<summary>
            ///This is a constant string variable which holds the value DepartmentId/>
            ///</summary>
            public const string DepartmentId = "DepartmentId";

            ///<summary>
            ///This is a constant string variable which holds the value Label1/>
            ///</summary>
            public const string Label1 = "Label1";

            ///<summary>
            ///This is a constant string variable which holds the value Label2/>
            ///</summary>
            public const string Label2 = "Label2";

            ///<summary>
            ///This is a constant string variable which holds the value Label3/>
            ///</summary>
            public const string Label3 = "Label3";
        }

        #endregion
    }
}
