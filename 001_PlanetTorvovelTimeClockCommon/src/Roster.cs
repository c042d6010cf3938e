/*
 * Represents a weekly roster entry for an employee at a centre, built on TimeEntry. It adds the
 * week-ending date, a weekday id and a list of roster shifts. CentreId and EmployeeTypeId are
 * re-declared with new as non-nullable ints over the inherited nullable ones, so both readers and
 * SqlParameters see 0 instead of null. SqlParameters sends the key plus seven values, some of them
 * inherited from TimeEntry; the RosterShifts list is not among them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Roster : TimeEntry
    {
        private DateTime _dateWeekEnding;

        private int _weekDayId;

        private List<RosterShift> _rosterShifts;

        /// <summary>
        /// CentreId and EmployeeTypeId here resolve to the new non-nullable properties, so a null
        /// base value is sent as 0.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                    {
                        Utilities.MakeInputOutputParameter("RosterID", NullableRecordId),
                        Utilities.MakeInputParameter("EmployeeID", EmployeeId),
                        Utilities.MakeInputParameter("CentreID", CentreId),
                        Utilities.MakeInputParameter("WeekDayID", WeekdayId),
                        Utilities.MakeInputParameter("HourlyRate", HourlyRate),
                        Utilities.MakeInputParameter("EmployeeTypeID", EmployeeTypeId),
                        Utilities.MakeInputParameter("DateWeekEnding", DateWeekEnding),
                        Utilities.MakeInputParameter("Loading", Loading)  // TH-42591
                    };
        }

        #region Properties

        [DataMember]
        public new int CentreId
        {

            get { return base.CentreId ?? 0; }
            set
            {
                // The comparison runs on the nullable base value. With the base null and value 0,
                // null.Equals(0) is false, so the base becomes 0 and CentreId is raised even
                // though the getter already returned 0.
                if (base.CentreId.Equals(value) == false)
                {
                    base.CentreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }


        [DataMember]
        public new int EmployeeTypeId
        {
            get { return base.EmployeeTypeId ?? 0; }
            set
            {
                // Same rule as CentreId: writing 0 over a null base stores 0 and raises
                // EmployeeTypeId.
                if (base.EmployeeTypeId.Equals(value) == false)
                {
                    base.EmployeeTypeId = value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        [DataMember]
        public DateTime DateWeekEnding
        {
            get { return _dateWeekEnding; }
            set
            {
                if (DateWeekEnding.Equals(value) == false)
                {
                    _dateWeekEnding = value;
                    RaisePropertyChanged("DateWeekEnding");
                }
            }
        }

        [DataMember]
        public int WeekdayId
        {
            get { return _weekDayId; }
            set
            {
                if (WeekdayId.Equals(value) == false)
                {
                    _weekDayId = value;
                    RaisePropertyChanged("WeekdayId");
                }
            }
        }

        /// <summary>
        /// The list is compared by reference, so changes made inside the list raise nothing.
        /// </summary>
        [DataMember]
        public List<RosterShift> RosterShifts
        {
            get { return _rosterShifts; }
            set
            {
                if (RosterShifts != value)
                {
                    _rosterShifts = value;
                    RaisePropertyChanged("RosterShifts");
                }
            }
        }

        #endregion Properties

        #region Column names

        /// <summary>
        /// These names match the SqlParameters names, so the same strings serve both reading and
        /// writing.
        /// </summary>
        public static class ColumnNames
        {
            public const string RosterId = "RosterID";
            public const string EmployeeId = "EmployeeID";
            public const string CentreId = "CentreID";
            public const string WeekDayId = "WeekDayID";
            public const string HourlyRate = "HourlyRate";
            public const string EmployeeTypeId = "EmployeeTypeID";
            public const string DateWeekEnding = "DateWeekEnding";
            public const string Loading = "Loading"; // TH-42591 Adding new loading property
        }

        #endregion Column names
    }
}
