/*
 * Carries one employee's review data across a data contract and tells listeners when a property
 * really changes. It does not inherit from Record; instead it declares its own PropertyChanged
 * event and RaisePropertyChanged, which each setter calls after storing a value that differs from
 * the old one. SqlParameters packs the employee id and the editable review fields into input
 * parameters named from ColumnNames. LastReviewDate and the history list are left out of that
 * array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeePerformanceReviewServiceEntity : INotifyPropertyChanged
    {
        #region Fields

        private int _employeeId;
        private DateTime? _lastReviewDate;
        private DateTime? _nextReviewDate;
        private string _trainingNeeds;
        private DateTime? _performanceReviewDate;
        private int? _performanceReviewOutcome;
        private string _performanceReviewComments;
        /// <summary>
        /// The history list is held by reference, and its setter compares identity only.
        /// </summary>
        private List<EmployeePerformanceReview> _performanceReviewHistory;

        #endregion

        #region Public Methods

        /// <summary>
        /// This is not an override, since this class has no base SqlParameters. The employee id
        /// goes in as an ordinary input parameter, unlike the input-output id of the Record-based
        /// types. LastReviewDate and PerformanceReviewHistory are not included, so they are only
        /// carried and notified.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            return new[]
                {
                    Utilities.MakeInputParameter(ColumnNames.EmployeeId, EmployeeId),
                    Utilities.MakeInputParameter(ColumnNames.NextReviewDate, NextReviewDate),
                    Utilities.MakeInputParameter(ColumnNames.TrainingNeeds, TrainingNeeds),
                    Utilities.MakeInputParameter(ColumnNames.PerformanceReviewDate, PerformanceReviewDate),
                    Utilities.MakeInputParameter(ColumnNames.PerformanceReviewOutcome, PerformanceReviewOutcome),
                    Utilities.MakeInputParameter(ColumnNames.PerformanceReviewComments, PerformanceReviewComments)
                };
        }

        #endregion

        #region Properties

        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    // This uses the literal property name because ColumnNames.EmployeeId ends in
                    // "ID" and would not match it.
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember]
        public DateTime? LastReviewDate
        {
            get { return _lastReviewDate; }
            set
            {
                // Nullable DateTime comparison ends in DateTime.Equals, which compares ticks only.
                // A value with the same ticks but a different Kind therefore counts as unchanged
                // and is not stored. Null over null does nothing.
                if (!LastReviewDate.Equals(value))
                {
                    _lastReviewDate = value;
                    RaisePropertyChanged(ColumnNames.LastReviewDate);
                }
            }
        }

        [DataMember]
        public DateTime? NextReviewDate
        {
            get { return _nextReviewDate; }
            set
            {
                if (!NextReviewDate.Equals(value))
                {
                    _nextReviewDate = value;
                    RaisePropertyChanged(ColumnNames.NextReviewDate);
                }
            }
        }

        [DataMember]
        public string TrainingNeeds
        {
            get { return _trainingNeeds; }
            set
            {
                // The reference comparison means an equal string held in a different instance is
                // still stored and notified.
                if (!ReferenceEquals(TrainingNeeds, value))
                {
                    _trainingNeeds = value;
                    RaisePropertyChanged(ColumnNames.TrainingNeeds);
                }
            }
        }

        [DataMember]
        public DateTime? PerformanceReviewDate
        {
            get { return _performanceReviewDate; }
            set
            {
                if (!PerformanceReviewDate.Equals(value))
                {
                    _performanceReviewDate = value;
                    RaisePropertyChanged(ColumnNames.PerformanceReviewDate);
                }
            }
        }

        [DataMember]
        public int? PerformanceReviewOutcome
        {
            get { return _performanceReviewOutcome; }
            set
            {
                // Null over null does nothing. Clearing a stored outcome of 2 to null stores null
                // and notifies, and so does setting 2 over null.
                if (!PerformanceReviewOutcome.Equals(value))
                {
                    _performanceReviewOutcome = value;
                    RaisePropertyChanged(ColumnNames.PerformanceReviewOutcome);
                }
            }
        }

        [DataMember]
        public string PerformanceReviewComments
        {
            get { return _performanceReviewComments; }
            set
            {
                if (!ReferenceEquals(PerformanceReviewComments, value))
                {
                    _performanceReviewComments = value;
                    RaisePropertyChanged(ColumnNames.PerformanceReviewComments);
                }
            }
        }

        [DataMember]
        public List<EmployeePerformanceReview> PerformanceReviewHistory
        {
            get { return _performanceReviewHistory; }
            set
            {
                // Only a different list object, or null over a list, raises a notification.
                // Changing the current list in place does not.
                if (!ReferenceEquals(PerformanceReviewHistory, value))
                {
                    _performanceReviewHistory = value;
                    RaisePropertyChanged("PerformanceReviewHistory");
                }
            }
        }


        #endregion

        #region ColumnNames

        /// <summary>
        /// Besides naming parameters, most setters use these constants as notification names. Each
        /// text matches its property name except EmployeeId, which ends in "ID".
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeID";
            public const string LastReviewDate = "LastReviewDate";
            public const string NextReviewDate = "NextReviewDate";
            public const string TrainingNeeds = "TrainingNeeds";
            public const string PerformanceReviewDate = "PerformanceReviewDate";
            public const string PerformanceReviewOutcome = "PerformanceReviewOutcome";
            public const string PerformanceReviewComments = "PerformanceReviewComments";
        }

        #endregion
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised once for each setter call that actually changes a stored value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a listener removed between the null
            // check and the call cannot leave a null to invoke. With no listeners, nothing
            // happens. Being virtual, derived classes can override how notifications go out.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
