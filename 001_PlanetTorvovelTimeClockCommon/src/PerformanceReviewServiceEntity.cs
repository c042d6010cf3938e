/*
 * Carries one employee performance review, with its id, employee id, review date, outcome code and
 * comments, plus a list of training entries, as a serializable data contract. Each setter stores
 * the new value and raises PropertyChanged under the property's name only when it differs. The
 * ints and the DateTime are compared by value, while the comment string and the list are compared
 * by reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Planet.Torvovel.TimeClock.Common
{
    #region PerformanceReviewServiceEntity

    [DataContract]
    public class PerformanceReviewServiceEntity : INotifyPropertyChanged
    {
        #region Member Variables
        
        /// <summary>
        /// These values end in an uppercase "ID", so they differ in case from the matching property
        /// names and cannot be swapped for them where lookups are case-sensitive.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeePerformanceReviewId = "EmployeePerformanceReviewID";
            public const string EmployeeId = "EmployeeID";
            public const string ReviewDate = "ReviewDate";
            public const string Outcome = "Outcome";
            public const string Comments = "Comments";
        }

        private int _employeePerformanceReviewId;
        private int _employeeId;
        private DateTime _reviewDate;
        /// <summary>
        /// Stored as a plain int; this class puts no range or meaning on the number.
        /// </summary>
        private int _outcome;
        private string _comments;
		private List<PerformanceReviewTrainingServiceEntity> _performanceReviewTrainingNeed;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every field at its default: the ids and Outcome are zero, ReviewDate is
        /// DateTime.MinValue, and Comments and the training list are null.
        /// </summary>
        public PerformanceReviewServiceEntity()
        {
        }
        #endregion

        #region Properties

        [DataMember]
        public int EmployeePerformanceReviewId
        {
            get { return _employeePerformanceReviewId; }
            set
            {
                if (!EmployeePerformanceReviewId.Equals(value))
                {
                    _employeePerformanceReviewId = value;
                    RaisePropertyChanged("EmployeePerformanceReviewId");
                }
            }
        }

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

        [DataMember]
        public DateTime ReviewDate
        {
            get { return _reviewDate; }
            set
            {
                if (!ReviewDate.Equals(value))
                {
                    _reviewDate = value;
                    RaisePropertyChanged("ReviewDate");
                }
            }
        }

        [DataMember]
        public int Outcome
        {
            get { return _outcome; }
            set
            {
                if (!Outcome.Equals(value))
                {
                    _outcome = value;
                    RaisePropertyChanged("Outcome");
                }
            }
        }

        [DataMember]
        public string Comments
        {
            get { return _comments; }
            set
            {
                // Compared by reference, so equal text held in a new string instance still raises
                // the event.
                if (!Object.ReferenceEquals(Comments, value))
                {
                    _comments = value;
                    RaisePropertyChanged("Comments");
                }
            }
        }

        /// <summary>
        /// Starts null, so a caller must assign a list before adding to it; changes made inside the
        /// list raise no event, only assigning a different list does.
        /// </summary>
        [DataMember()]
        public List<PerformanceReviewTrainingServiceEntity> PerformanceReviewTrainingNeed
        {
            get { return _performanceReviewTrainingNeed; }
            set
            {
                if (!Object.ReferenceEquals(PerformanceReviewTrainingNeed, value))
                {
                    _performanceReviewTrainingNeed = value;
                    RaisePropertyChanged("PerformanceReviewTrainingNeed");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
	        // The local copy keeps the delegate from turning null between the check and the call
	        // if a handler is removed concurrently.
	        PropertyChangedEventHandler ed = PropertyChanged;
            if (ed != null)
            {
                ed(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    #endregion
}
