/*
 * Records one training need raised in an employee's performance review as a serializable object
 * that notifies listeners of changes. It holds the need's own id, the review it belongs to, a
 * title, a completed flag, a linked employee training id and a deleted flag. Each setter stores a
 * new value and raises PropertyChanged only when the value differs from the current one.
 * ColumnNames supplies the column spellings, where id columns end in upper-case ID.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PerformanceReviewTrainingServiceEntity : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// The ids are plain Int32, so a new object reports 0 for each until it is set. Unlike a
        /// nullable id, this cannot show "not assigned" separately from 0.
        /// </summary>
        private Int32 _performanceReviewTrainingNeedId;
        private Int32 _employeePerformanceReviewId;
        private String _trainingNeedTitle;
        /// <summary>
        /// Defaults to false on a new object, as does _isDeleted.
        /// </summary>
        private Boolean _isCompleted;
        /// <summary>
        /// Non-nullable like the other ids, so a need with no linked training still reads 0 here.
        /// </summary>
        private Int32 _employeeTrainingId;
        /// <summary>
        /// Deletion is only a flag on the object; nothing in this class removes it or its data.
        /// </summary>
        private Boolean _isDeleted;
        #endregion

        #region Construct
        /// <summary>
        /// Sets nothing, so every field keeps its type default: ids 0, flags false, title null.
        /// </summary>
        public PerformanceReviewTrainingServiceEntity()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the PerformanceReviewTrainingNeedId.
        /// </summary>
        /// <value>The PerformanceReviewTrainingNeedId.</value>
        [DataMember]
        public Int32 PerformanceReviewTrainingNeedId
        {
            get { return _performanceReviewTrainingNeedId; }
            set
            {
                // Int32 Equals compares values, so setting the same id again raises nothing.
                if (!PerformanceReviewTrainingNeedId.Equals(value))
                {
                    _performanceReviewTrainingNeedId = value;
                    this.RaisePropertyChanged("PerformanceReviewTrainingNeedId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the EmployeePerformanceReviewId.
        /// </summary>
        /// <value>The EmployeePerformanceReviewId.</value>
        [DataMember]
        public Int32 EmployeePerformanceReviewId
        {
            get { return _employeePerformanceReviewId; }
            set
            {
                if (!EmployeePerformanceReviewId.Equals(value))
                {
                    _employeePerformanceReviewId = value;
                    this.RaisePropertyChanged("EmployeePerformanceReviewId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the TrainingNeedTitle.
        /// </summary>
        /// <value>The TrainingNeedTitle.</value>
        [DataMember]
        public String TrainingNeedTitle
        {
            get { return _trainingNeedTitle; }
            set
            {
                // Compares references: the same string instance is ignored, but an equal title in
                // a new string instance still raises TrainingNeedTitle.
                if (!object.ReferenceEquals(TrainingNeedTitle, value))
                {
                    _trainingNeedTitle = value;
                    this.RaisePropertyChanged("TrainingNeedTitle");
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsCompleted.
        /// </summary>
        /// <value>The IsCompleted.</value>
        [DataMember]
        public Boolean IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                // Boolean Equals is a value comparison. Setting true twice raises the event once,
                // on the first change from false.
                if (!IsCompleted.Equals(value))
                {
                    _isCompleted = value;
                    this.RaisePropertyChanged("IsCompleted");
                }
            }
        }

        /// <summary>
        /// Gets or sets the EmployeeTrainingId.
        /// </summary>
        /// <value>The EmployeeTrainingId.</value>
        [DataMember]
        public Int32 EmployeeTrainingId
        {
            get { return _employeeTrainingId; }
            set
            {
                // Setting the id that is already held raises nothing, for example 0 on a fresh
                // object.
                if (!EmployeeTrainingId.Equals(value))
                {
                    _employeeTrainingId = value;
                    this.RaisePropertyChanged("EmployeeTrainingId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsDeleted.
        /// </summary>
        /// <value>The IsDeleted.</value>
        [DataMember]
        public Boolean IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Marking an already deleted item as deleted raises no event, so listeners see
                // only real transitions.
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }
        }

        #endregion

        protected virtual void RaisePropertyChanged(String propertyName)
        {
            // Without subscribers the event field is null, and this check skips the call.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The event is not a DataMember, so subscriptions are not part of the serialized data.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region ColumnNames
        /// <summary>
        /// Column spellings use upper-case ID where the properties use Id, for example
        /// EmployeeTrainingId maps to EmployeeTrainingID.
        /// </summary>
        public static class ColumnNames
        {
            public const string PerformanceReviewTrainingNeedId = "PerformanceReviewTrainingNeedID";
            public const string EmployeePerformanceReviewId = "EmployeePerformanceReviewID";
            public const string TrainingNeedTitle = "TrainingNeedTitle";
            public const string IsCompleted = "IsCompleted";
            /// <summary>
            /// Its column name is EmployeeTrainingID, while the property is EmployeeTrainingId.
            /// </summary>
            public const string EmployeeTrainingId = "EmployeeTrainingID";
        }
        #endregion
    }
}
