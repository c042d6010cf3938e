/*
 * Represents one performance review of an employee and keeps its own id in the base Record's
 * RecordId rather than in a private field. The other setters store and notify only on change.
 * SqlParameters turns the id, employee id, date, numeric outcome and comments into SQL parameters,
 * passing the id from NullableRecordId through the input/output helper. OutcomeLabel travels with
 * the serialized object but is not among the parameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeePerformanceReview : Record
    {
        public EmployeePerformanceReview()
            : base()
        {
        }

        [DataMember]
        public int EmployeePerformanceReviewId
        {
            // Reads RecordId through Utilities.ToInt and writes it back widened to long. The
            // setter has no equality check, so it raises the event on every assignment, including
            // an unchanged one.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = (long)value;
                RaisePropertyChanged("EmployeePerformanceReviewId");
            }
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


        private DateTime _reviewDate;
        [DataMember]
        public DateTime ReviewDate
        {
            get { return _reviewDate; }
            set
            {
                // DateTime.Equals compares ticks only, so a value with the same ticks but a
                // different Kind counts as unchanged and the stored Kind stays as it was.
                if (!ReviewDate.Equals(value))
                {
                    _reviewDate = value;
                    RaisePropertyChanged("ReviewDate");
                }
            }
        }


        private int _outcome;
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

        private string _comments;
        [DataMember]
        public string Comments
        {
            get { return _comments; }
            set
            {
                if (!Object.ReferenceEquals(Comments, value))
                {
                    _comments = value;
                    RaisePropertyChanged("Comments");
                }
            }
        }

        private string _outcomeLabel;
        [DataMember]
        public string OutcomeLabel
        {
            get { return _outcomeLabel; }
            set
            {
                if (!Object.ReferenceEquals(OutcomeLabel, value))
                {
                    _outcomeLabel = value;
                    RaisePropertyChanged("OutcomeLabel");
                }
            }
        }

        public override SqlParameter[] SqlParameters()
        {
            // Parameter order is fixed: the id first, then employee id, review date, outcome and
            // comments, using the ID spelling also found in ColumnNames.
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter("EmployeePerformanceReviewID", NullableRecordId),
                Utilities.MakeInputParameter("EmployeeID", EmployeeId),
                Utilities.MakeInputParameter("ReviewDate", ReviewDate),
                Utilities.MakeInputParameter("Outcome", Outcome),
                Utilities.MakeInputParameter("Comments", Comments)
            };
        }

        public static class ColumnNames
        {
            public const string EmployeePerformanceReviewId = "EmployeePerformanceReviewID";
            public const string EmployeeId = "EmployeeID";
            public const string ReviewDate = "ReviewDate";
            public const string Outcome = "Outcome";
            public const string Comments = "Comments";
        }

    }
}
