/*
 * Holds one training course an employee attended as a serializable record: employee id, course,
 * cost and attendance date. Each setter raises a change notification, and SqlParameters turns the
 * values into named SQL parameters. The record's own id is kept in the base Record's RecordId
 * rather than in a field here.
 */
using System;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeTraining : Record
    {
        /// <summary>
        /// SqlParameters spells its parameter names as literal strings rather than using these
        /// constants, so renaming a constant does not change the parameters sent.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeTrainingId = "EmployeeTrainingID";
            public const string EmployeeId = "EmployeeID";
            public const string Course = "Course";
            public const string Cost = "Cost";
            public const string DateAttended = "DateAttended";
        }

        [DataMember]
        public Int32 EmployeeTrainingId
        {
            // The id is read back through Utilities.ToInt on RecordId. Unlike the other setters,
            // this one has no equality check, so every assignment raises the event.
            get { return Utilities.ToInt(this.RecordId); }
            set { this.RecordId = value; RaisePropertyChanged("EmployeeTrainingId"); }
        }

        private Int32 _employeeId;
        [DataMember]
        public Int32 EmployeeId
        {
            get { return this._employeeId; }
            set { if (!this.EmployeeId.Equals(value)) { this._employeeId = value; this.RaisePropertyChanged("EmployeeId"); } }
        }

        private String _course;
        [DataMember]
        public String Course
        {
            get { return this._course; }
            // Reference equality means equal text held in a different string instance still counts
            // as a change and raises the event.
            set { if (!Object.ReferenceEquals(this.Course, value)) { this._course = value; this.RaisePropertyChanged("Course"); } }
        }

        private Decimal _cost;
        [DataMember]
        public Decimal Cost
        {
            get { return this._cost; }
            set { if (!this.Cost.Equals(value)) { this._cost = value; this.RaisePropertyChanged("Cost"); } }
        }

        private DateTime _dateAttended;
        [DataMember]
        public DateTime DateAttended
        {
            get { return this._dateAttended; }
            set { if (!this.DateAttended.Equals(value)) { this._dateAttended = value; this.RaisePropertyChanged("DateAttended"); } }
        }

        public EmployeeTraining()
        {
        }

        public override SqlParameter[] SqlParameters()
        {
            // The id goes in as an input-output parameter built from NullableRecordId; the four
            // data values go in as plain inputs.
            SqlParameter[] sqlParameters = new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter("EmployeeTrainingID", this.NullableRecordId),
                Utilities.MakeInputParameter("EmployeeID", this.EmployeeId),
                Utilities.MakeInputParameter("Course", this.Course),
                Utilities.MakeInputParameter("Cost", this.Cost),
                Utilities.MakeInputParameter("DateAttended", this.DateAttended),
            };

            return sqlParameters;
        }
    }
}
