/*
 * Holds one archived copy of an employee's roster entry as a data-contract record, and turns it
 * into the SQL parameters used to save it. The record id lives in the base Record rather than in a
 * field here. The other columns sit in private fields, exposed through properties that raise
 * PropertyChanged only when the value really changes. A roster is built either empty or from a
 * current roster's values through the second constructor. Either way, SqlParameters reads the
 * fields directly, so whatever they hold at call time is what gets passed on.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ArchivedRoster : Record
    {

        /// <summary>
        /// Names shared by the columns and the SQL parameters; each constant is the name handed to
        /// Utilities when SqlParameters makes a parameter.
        /// </summary>
        public static class ColumnNames
        {
            public const string ArchivedRosterId = "ArchivedRosterID";
            public const string RosterId = "RosterID";
            public const string EmployeeId = "EmployeeID";
            public const string CentreId = "CentreID";
            public const string WeekDayId = "WeekDayID";
            public const string HourlyRate = "HourlyRate";
            public const string EmployeeTypeId = "EmployeeTypeID";
            public const string DateWeekEnding = "DateWeekEnding";
            public const string Loading = "Loading";
        }

        /// <summary>
        /// Builds the array in a fixed order. The id comes first, through MakeInputOutputParameter
        /// using NullableRecordId, followed by the eight data columns as input parameters read from
        /// the backing fields. The shift list is not part of the array.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.ArchivedRosterId.ToString(), NullableRecordId),
                                    Utilities.MakeInputParameter(ColumnNames.RosterId.ToString(), _rosterId),
                                    Utilities.MakeInputParameter(ColumnNames.EmployeeId.ToString(), _employeeId),
                                    Utilities.MakeInputParameter(ColumnNames.CentreId.ToString(), _centreId),
                                    Utilities.MakeInputParameter(ColumnNames.WeekDayId.ToString(), _weekDayId),
                                    Utilities.MakeInputParameter(ColumnNames.HourlyRate.ToString(), _hourlyRate),
                                    Utilities.MakeInputParameter(ColumnNames.EmployeeTypeId.ToString(), _employeeTypeId),
                                    Utilities.MakeInputParameter(ColumnNames.DateWeekEnding.ToString(), _dateWeekEnding),
                                    Utilities.MakeInputParameter(ColumnNames.Loading.ToString(), _loading)
                       };
        }

        /// <summary>
        /// Leaves every field at its default, so ArchivedRosterShifts is null until something
        /// assigns it.
        /// </summary>
        public ArchivedRoster() { }

        /// <summary>
        /// Constructor used to create an Archived Roster from a current Roster.
        /// </summary>
        public ArchivedRoster(DateTime dateWeekEnding, int employeeId,
                                int employeeTypeId, double hourlyRate, double loading, int centreId, Int64 rosterId, int weekdayId)
        {
            // Fields are set directly rather than through the properties, so no PropertyChanged
            // fires during construction. The archived id is not set here and is left to the base
            // Record.
            this._dateWeekEnding = dateWeekEnding;
            this._employeeId = employeeId;
            this._employeeTypeId = employeeTypeId;
            this._hourlyRate = hourlyRate;
            this._loading = loading;
            this._centreId = centreId;
            this._rosterId = rosterId;
            this._weekDayId = weekdayId;
        }

        private Int64 _rosterId;
        private int _employeeId;
        private int _centreId;
        private int _weekDayId;
        private double _hourlyRate;
        private int _employeeTypeId;
        private DateTime _dateWeekEnding;
        private double _loading;
        /// <summary>
        /// No default list is created, so readers of ArchivedRosterShifts must allow for null.
        /// </summary>
        private List<ArchivedRosterShift> _archivedRosterShifts;

        [DataMember()]
        public Int64 ArchivedRosterId
        {
            // The id is read from the base Record's RecordId and converted by Utilities.ToInt
            // before being returned as Int64.
            get
            {
                return Utilities.ToInt(RecordId);
            }
            // Unlike the other setters this one has no equality check, so assigning the same id
            // again still raises ArchivedRosterId.
            set
            {
                RecordId = value;
                RaisePropertyChanged("ArchivedRosterId");
            }
        }

        [DataMember()]
        public Int64 RosterId
        {
            get
            {
                return _rosterId;
            }
            set
            {
                // Compares against the current value first. Setting RosterId from 5 to 5 raises
                // nothing, while 5 to 6 stores the value and raises once; every value-type setter
                // below follows the same pattern.
                if (!RosterId.Equals(value))
                {
                    _rosterId = value;
                    RaisePropertyChanged("RosterId");
                }
            }
        }

        [DataMember()]
        public int EmployeeId
        {
            get
            {
                return _employeeId;
            }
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
        public int CentreId
        {
            get
            {
                return _centreId;
            }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        [DataMember()]
        public int WeekDayId
        {
            get
            {
                return _weekDayId;
            }
            set
            {
                if (!WeekDayId.Equals(value))
                {
                    _weekDayId = value;
                    RaisePropertyChanged("WeekDayId");
                }
            }
        }

        [DataMember()]
        public double HourlyRate
        {
            get
            {
                return _hourlyRate;
            }
            set
            {
                // double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0, so repeating
                // NaN or switching between the two zeros raises nothing.
                if (!HourlyRate.Equals(value))
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        [DataMember()]
        public int EmployeeTypeId
        {
            get
            {
                return _employeeTypeId;
            }
            set
            {
                if (!EmployeeTypeId.Equals(value))
                {
                    _employeeTypeId = value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        [DataMember()]
        public DateTime DateWeekEnding
        {
            get
            {
                return _dateWeekEnding;
            }
            set
            {
                if (!DateWeekEnding.Equals(value))
                {
                    _dateWeekEnding = value;
                    RaisePropertyChanged("DateWeekEnding");
                }
            }
        }

        [DataMember()]
        public double Loading
        {
            get
            {
                return _loading;
            }
            set
            {
                if (!Loading.Equals(value))
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }

        [DataMember()]
        public List<ArchivedRosterShift> ArchivedRosterShifts
        {
            get
            {
                return _archivedRosterShifts;
            }
            set
            {
                // Compared by reference. Replacing the list with a different list holding the same
                // shifts still raises, while adding items to the existing list raises nothing.
                if (!ReferenceEquals(ArchivedRosterShifts, value))
                {
                    _archivedRosterShifts = value;
                    RaisePropertyChanged("ArchivedRosterShifts");
                }
            }
        }
    }
}
