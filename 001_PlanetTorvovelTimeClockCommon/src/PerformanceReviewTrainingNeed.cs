namespace Planet.Torvovel.TimeClock.Common
{
    #region Using Directives

    using System;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// This class is used for handling the data which is held in the PerformanceReviewTrainingNeed table/>
    /// </summary>
    [DataContract()]
    public class PerformanceReviewTrainingNeed : Record
    {
        #region Declaration Section

        /// <summary>
        /// Defaults to 0, and nothing here checks that it has been set before saving.
        /// </summary>
        private int _employeePerformanceReviewId;
        private string _trainingNeedTitle;
        private bool _isCompleted;
        /// <summary>
        /// Being an int, this is sent as 0 rather than null when it has never been set.
        /// </summary>
        private int _employeeTrainingId;
        #endregion

        #region Constructors

        /// <summary>
        /// This contructor is used for creating a new standard record to populate with controls/>
        /// </summary>
        public PerformanceReviewTrainingNeed()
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
            // The parameters read the backing fields directly, not the properties. The key is
            // built with MakeInputOutputParameter from NullableRecordId, and the names match
            // ColumnNames, so change both together.
            SqlParameter[] sqlParams = {
                Utilities.MakeInputOutputParameter("PerformanceReviewTrainingNeedID", NullableRecordId),
                Utilities.MakeInputParameter("EmployeePerformanceReviewID",_employeePerformanceReviewId),
                Utilities.MakeInputParameter("TrainingNeedTitle",_trainingNeedTitle),
                Utilities.MakeInputParameter("IsCompleted",_isCompleted),
                Utilities.MakeInputParameter("EmployeeTrainingID",_employeeTrainingId)
                                        };
            return sqlParams;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This value member holds the value of the database key PerformanceReviewTrainingNeedID/>
        /// </summary>
        [DataMember()]
        public int PerformanceReviewTrainingNeedId
        {
            // The key lives in the base RecordId. The setter always raises a notification, even
            // when the value has not changed.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("PerformanceReviewTrainingNeedId");
            }
        }

        /// <summary>
        /// This value member holds the value of the database key EmployeePerformanceReviewID/>
        /// </summary>
        [DataMember()]
        public int EmployeePerformanceReviewId
        {
            get { return _employeePerformanceReviewId; }
            set
            {
                if (this.EmployeePerformanceReviewId.Equals(value) == false)
                {
                    _employeePerformanceReviewId = value;
                    RaisePropertyChanged("EmployeePerformanceReviewId");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key TrainingNeedTitle/>
        /// </summary>
        [DataMember()]
        public string TrainingNeedTitle
        {
            get { return _trainingNeedTitle; }
            set
            {
                // This compares references, so an equal title in a new string instance still
                // raises a notification, while null over null does not.
                if (object.ReferenceEquals(this.TrainingNeedTitle, value) == false)
                {
                    _trainingNeedTitle = value;
                    RaisePropertyChanged("TrainingNeedTitle");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key IsCompleted/>
        /// </summary>
        [DataMember()]
        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                if (this.IsCompleted.Equals(value) == false)
                {
                    _isCompleted = value;
                    RaisePropertyChanged("IsCompleted");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key EmployeeTrainingID/>
        /// </summary>
        [DataMember()]
        public int EmployeeTrainingId
        {
            get { return _employeeTrainingId; }
            set
            {
                if (this.EmployeeTrainingId.Equals(value) == false)
                {
                    _employeeTrainingId = value;
                    RaisePropertyChanged("EmployeeTrainingId");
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
            ///This is a constant string variable which holds the value PerformanceReviewTrainingNeedID/>
            ///</summary>
            public const string PerformanceReviewTrainingNeedId = "PerformanceReviewTrainingNeedID";

            ///<summary>
            ///This is a constant string variable which holds the value EmployeePerformanceReviewID/>
            ///</summary>
            public const string EmployeePerformanceReviewId = "EmployeePerformanceReviewID";

            ///<summary>
            ///This is a constant string variable which holds the value TrainingNeedTitle/>
            ///</summary>
            public const string TrainingNeedTitle = "TrainingNeedTitle";

            ///<summary>
            ///This is a constant string variable which holds the value IsCompleted/>
            ///</summary>
            public const string IsCompleted = "IsCompleted";

            ///<summary>
            ///This is a constant string variable which holds the value EmployeeTrainingID/>
            ///</summary>
            public const string EmployeeTrainingId = "EmployeeTrainingID";
        }

        #endregion
    }
}
