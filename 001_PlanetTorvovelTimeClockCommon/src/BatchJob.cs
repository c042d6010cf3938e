/*
 * Holds one batch job record as a data-contract object whose settable properties raise a change
 * notification, and turns its values into SQL parameters for saving. The job id lives in the base
 * record's RecordId and is read back through Utilities.ToInt, while every other value sits in a
 * private field behind its property. SqlParameters reads the current property values at the moment
 * it runs, so it should be called only after all fields are set. The id goes through
 * MakeInputOutputParameter from NullableRecordId and every other value through MakeInputParameter.
 */
using System;
using System.Runtime.Serialization;
using System.Data.SqlClient;


namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// BatchJob DTO
    /// </summary>
    [DataContract]
    public class BatchJob : Record
    {
        #region Column names
        /// <summary>
        ///  Model column names
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// SqlParameters repeats these names as string literals instead of reading these
            /// constants, so renaming a column means changing both places by hand.
            /// </summary>
            public const string BatchJobId = "BatchJobID";
            public const string BatchJobStatusID = "BatchJobStatusID";
            public const string StartTime = "StartTime";
            public const string EndTime = "EndTime";
            public const string JobName = "JobName";
            public const string Params = "Params";
            public const string Message = "Message";
        } 
        #endregion

        #region Fields
        private int _batchJobStatusID;
        
        private string _jobName;

        private string _params;

        private DateTime _startTime;

        private DateTime? _endTime;

        private string _message;

        /// <summary>
        /// Status has a property and a change notification but no entry in SqlParameters, so it is
        /// never part of the parameter list built below.
        /// </summary>
        private string _status;

        #endregion

        #region Properties

        /// <summary>
        ///  BatchJob Id
        /// </summary>
        [DataMember]
        public int BatchJobId
        {
            get { return Utilities.ToInt(RecordId); }
            // The id setter writes straight into the base RecordId and raises BatchJobId on every
            // assignment, with no check for an unchanged value, unlike the other setters.
            set
            {
                RecordId = value;
                RaisePropertyChanged("BatchJobId");
            }
        }


        [DataMember]
        public int BatchJobStatusID
        {
            get
            {
                return this._batchJobStatusID;
            }

            set
            {
                // Notification fires only when the status id really differs, so assigning the same
                // id twice in a row raises a single event.
                if (BatchJobStatusID != value)
                {
                    this._batchJobStatusID = value;
                    this.RaisePropertyChanged("BatchJobStatusID");
                }
            }
        }
         
        [DataMember]
        public string JobName
        {
            get
            {
                return this._jobName;
            }

            set
            {
                // Strings are compared by reference, not by text: a new string equal in content to
                // the current one is still stored and announced, and only the same instance is
                // ignored.
                if (ReferenceEquals(JobName, value) == false)
                {
                    this._jobName = value;
                    this.RaisePropertyChanged("JobName");
                }
            }
        }

        [DataMember]
        public string Params
        {
            get
            {
                return this._params;
            }

            set
            {
                if (ReferenceEquals(Params, value) == false)
                {
                    this._params = value;
                    this.RaisePropertyChanged("Params");
                }
            }
        }


        [DataMember]
        public DateTime StartTime
        {
            get
            {
                return this._startTime;
            }

            set
            {
                // DateTime equality compares ticks only, so a value that differs from the current
                // one just in its Kind counts as unchanged and is not stored.
                if (StartTime != value)
                {
                    this._startTime = value;
                    this.RaisePropertyChanged("StartTime");
                }
            }
        }
         

        [DataMember]
        public DateTime? EndTime
        {
            get
            {
                return this._endTime;
            }

            set
            {
                // Lifted nullable comparison: null to null is unchanged, while a date replacing
                // null, or null replacing a date, counts as a change and is announced.
                if (EndTime != value)
                {
                    this._endTime = value;
                    this.RaisePropertyChanged("EndTime");
                }
            }
        }
         
        [DataMember]
        public string Message
        {
            get
            {
                return this._message;
            }

            set
            {
                if (ReferenceEquals(Message, value) == false)
                {
                    this._message = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }

        [DataMember]
        public string Status
        {
            get
            {
                return this._status;
            }

            set
            {
                if (ReferenceEquals(Status, value) == false)
                {
                    this._status = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }

        #endregion

        public override SqlParameter[] SqlParameters()
        {
            // EndTime is passed as a nullable DateTime, so a job without an end time hands its
            // null to MakeInputParameter; Status is absent from this list.
            var sqlParameters = new[]
                                    {
                                     Utilities.MakeInputOutputParameter<long?>("BatchJobID", NullableRecordId),
                                             Utilities.MakeInputParameter("BatchJobStatusID", BatchJobStatusID),
                                             Utilities.MakeInputParameter("StartTime", StartTime),
                                             Utilities.MakeInputParameter("EndTime", EndTime),                                             
                                             Utilities.MakeInputParameter("JobName", JobName),
                                             Utilities.MakeInputParameter("Params", Params),
                                             Utilities.MakeInputParameter("Message", Message)                                       
                                    };

            return sqlParameters;

        }
    }
}
