/*
 * Holds one rostered shift as a serializable record built on TimeEntryShift. It keeps
 * roster-specific ids alongside the start and end DateTimes, loading and audit fields, which are
 * set through the base class. Setters store a new value and raise a change notification only when
 * it differs; RosterShiftId is the exception and raises on every assignment. Several read-only
 * views derive from DateShiftStarts and DateShiftEnds: time-of-day strings and spans, hours worked
 * across midnight, and a midnight-to-midnight default flag. SqlParameters packs the identifiers,
 * dates and loadings into parameters for a database command.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RosterShift : TimeEntryShift
    {
        private long _rosterId;
        private int _rosterShiftStatusId;
        private int _shiftNumber;
        private int _employeeId;
        private string _centreName;
        /// <summary>
        /// Hours added when the end time of day is earlier than the start, so the shift is treated
        /// as ending on the following day; see HoursWorked.
        /// </summary>
        private double NextDay = 24d;

        #region Constructors

        public RosterShift()
        {
        }

        /// <summary>
        /// Sets the roster fields directly and the shared shift, loading and audit fields through
        /// their properties; EmployeeId, CentreName and the record id stay at their defaults.
        /// </summary>
        public RosterShift(
            long rosterId,
            int rosterShiftStatusId,
            int shiftNumber,
            DateTime dateShiftStarts,
            DateTime dateShiftEnds,
            double loading,
            string createdBy,
            string updatedBy,
            DateTime? dateCreated,
            DateTime? dateUpdated)
        {
            _rosterId = rosterId;
            _rosterShiftStatusId = rosterShiftStatusId;
            _shiftNumber = shiftNumber;
            DateShiftStarts = dateShiftStarts;
            DateShiftEnds = dateShiftEnds;
            Loading = loading;
            CreatedBy = createdBy;
            UpdatedBy = updatedBy;
            DateCreated = dateCreated;
            DateUpdated = dateUpdated;
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// SqlParameters spells these same parameter names as literals, so renaming a constant here
        /// does not rename the parameter there.
        /// </summary>
        public static class ColumnNames
        {
            public const string RosterShiftId = "RosterShiftID";
            public const string RosterId = "RosterID";
            public const string RosterShiftStatusId = "RosterShiftStatusID";
            public const string ShiftNumber = "ShiftNumber";
            public const string DateShiftStarts = "DateShiftStarts";
            public const string DateShiftEnds = "DateShiftEnds";
            public const string Loading = "Loading";
            public const string OvertimeLoading = "OvertimeLoading";
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Reads and writes the base RecordId rather than its own field, and raises RosterShiftId
        /// on every assignment, even when the value is unchanged.
        /// </summary>
        [DataMember]
        public long RosterShiftId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;

                RaisePropertyChanged("RosterShiftId");
            }
        }

        [DataMember]
        public long RosterId
        {
            get { return _rosterId; }
            set
            {
                // Compares through the getter, so assigning the current value leaves the field
                // alone and raises nothing.
                if (!RosterId.Equals(value))
                {
                    _rosterId = value;
                    RaisePropertyChanged("RosterId");
                }
            }
        }

        [DataMember]
        public int RosterShiftStatusId
        {
            get { return _rosterShiftStatusId; }
            set
            {
                if (!RosterShiftStatusId.Equals(value))
                {
                    _rosterShiftStatusId = value;
                    RaisePropertyChanged("RosterShiftStatusId");
                }
            }
        }

        [DataMember]
        public int ShiftNumber
        {
            get { return _shiftNumber; }
            set
            {
                if (!ShiftNumber.Equals(value))
                {
                    _shiftNumber = value;
                    RaisePropertyChanged("ShiftNumber");
                }
            }
        }

        /// <summary>
        /// Uses only the time of day of DateShiftStarts and drops the date part; the empty setter
        /// ignores any assigned value, so deserializing keeps the value derived from
        /// DateShiftStarts.
        /// </summary>
        [DataMember]
        public string TimeShiftStarts
        {
            get
            {
                return DateShiftStarts.TimeOfDay.ToString();
            }
            set
            {              
            }
        }

        [DataMember]
        public string TimeShiftEnds
        {
            get
            {
                return DateShiftEnds.TimeOfDay.ToString();
            }
            set
            {
            }
        }

        [DataMember]
        public TimeSpan TimeShiftStartsAsTimeSpan
        {
            get
            {
                return DateShiftStarts.TimeOfDay;
            }
            set
            {
            }
        }

        [DataMember]
        public TimeSpan TimeShiftEndsAsTimeSpan
        {
            get
            {
                return DateShiftEnds.TimeOfDay;
            }
            set
            {
            }
        }

        /// <summary>
        /// Works from times of day only, so the dates themselves are ignored and the result always
        /// lies from 0 up to, but not including, 24.
        /// </summary>
        [DataMember]
        public double HoursWorked
        {
            get
            {
                double timeShiftStarts = TimeShiftStartsAsTimeSpan.TotalHours;
                double timeShiftEnds = TimeShiftEndsAsTimeSpan.TotalHours;

                // A start later than the end means the shift crosses midnight: 22:00 to 06:00
                // gives 6 + 24 - 22 = 8 hours, while 09:00 to 17:30 takes the other branch for
                // 8.5; equal times give 0, not 24.
                if (timeShiftStarts > timeShiftEnds)
                {
                    return timeShiftEnds + NextDay - timeShiftStarts;
                }
                else
                {
                    return timeShiftEnds - timeShiftStarts;
                }
            }
            set
            {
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

        /// <summary>
        /// Compared by reference, so an equal string held in a different instance still counts as a
        /// change and raises the notification.
        /// </summary>
        [DataMember]
        public string CentreName
        {
            get { return _centreName; }
            set
            {
                if (!ReferenceEquals(CentreName, value))
                {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                }
            }
        }

        /// <summary>
        /// True only when both start and end format as 00:00 in hours and minutes, so seconds are
        /// not considered; such a shift gives 0 from HoursWorked.
        /// </summary>
        [DataMember]
        public bool IsDefault
        {
            get {
                return DateShiftStarts.ToString("HH:mm") == "00:00" &&
                    DateShiftEnds.ToString("HH:mm") == "00:00";
            }
            set
            {
            }
        }

        #endregion

        #region Base Class Method Overrides

        /// <summary>
        /// RosterShiftID goes through MakeInputOutputParameter with NullableRecordId, while every
        /// other value is an input parameter; EmployeeId and CentreName are not sent.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter("RosterShiftID", NullableRecordId),
                Utilities.MakeInputParameter("RosterID", _rosterId),
                Utilities.MakeInputParameter("RosterShiftStatusID", _rosterShiftStatusId),
                Utilities.MakeInputParameter("ShiftNumber", _shiftNumber),
                Utilities.MakeInputParameter("DateShiftStarts", DateShiftStarts),
                Utilities.MakeInputParameter("DateShiftEnds", DateShiftEnds),
                Utilities.MakeInputParameter("Loading", Loading),
                Utilities.MakeInputParameter("OvertimeLoading", OvertimeLoading)
            };
        }

        #endregion
    }
}
