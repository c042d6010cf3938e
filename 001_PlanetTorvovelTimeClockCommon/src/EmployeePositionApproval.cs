/*
 * Records who approved an employee's position, with the approver's name, title and date, tied to
 * an employee id. The approval id lives in the Record base's RecordId and goes to SQL through the
 * input-output helper. EmployeeId, the two names and the date go as plain inputs, in that order.
 * Each setter raises PropertyChanged only when its value differs, except the id setter, which
 * always raises.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeePositionApproval : Record
    {
        public static class ColumnNames
        {
            public const string EmployeePositionApprovalId = "EmployeePositionApprovalID";
            public const string EmployeeId = "EmployeeID";
            public const string ApprovalByName = "ApprovalByName";
            public const string ApprovalByTitle = "ApprovalByTitle";
            public const string ApprovalDate = "ApprovalDate";
        }
        /// <summary>
        /// Parameter names repeat the ColumnNames strings exactly; the approval id is the only one
        /// built with MakeInputOutputParameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
            {
                              Utilities.MakeInputOutputParameter("EmployeePositionApprovalID", NullableRecordId),
                              Utilities.MakeInputParameter("EmployeeID", EmployeeId),
                              Utilities.MakeInputParameter("ApprovalByName", ApprovalByName),
                              Utilities.MakeInputParameter("ApprovalByTitle", ApprovalByTitle),
                              Utilities.MakeInputParameter("ApprovalDate", ApprovalDate)
            };
        }
        /// <summary>
        /// Leaves ApprovalDate at DateTime.MinValue, EmployeeId at 0 and both strings null until
        /// they are set.
        /// </summary>
        public EmployeePositionApproval()
        {
        }

        [DataMember()]
        public int EmployeePositionApprovalId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("EmployeePositionApprovalId");
            }
        }
        [DataMember()]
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
        [DataMember()]
        public string ApprovalByName
        {
            get { return _approvalByName; }
            set
            {
                // Uses reference comparison, so assigning an equal but separate string still
                // raises ApprovalByName; ApprovalByTitle behaves the same way.
                if (!ReferenceEquals(ApprovalByName, value))
                {
                    _approvalByName = value;
                    RaisePropertyChanged("ApprovalByName");
                }
            }
        }
        [DataMember()]
        public string ApprovalByTitle
        {
            get { return _approvalByTitle; }
            set
            {
                if (!ReferenceEquals(ApprovalByTitle, value))
                {
                    _approvalByTitle = value;
                    RaisePropertyChanged("ApprovalByTitle");
                }
            }
        }
        [DataMember()]
        public DateTime ApprovalDate
        {
            get { return _approvalDate; }
            set
            {
                // DateTime.Equals compares ticks only, so changing just the Kind of the same
                // moment leaves the field as it was and raises nothing.
                if (!ApprovalDate.Equals(value))
                {
                    _approvalDate = value;
                    RaisePropertyChanged("ApprovalDate");
                }
            }
        }

        #region Private Properties
        /// <summary>
        /// Backing fields for the properties above; EmployeePositionApprovalId has none because it
        /// reads RecordId.
        /// </summary>
        int _employeeId;
        string _approvalByName;
        string _approvalByTitle;
        DateTime _approvalDate;
        #endregion
    }
}
