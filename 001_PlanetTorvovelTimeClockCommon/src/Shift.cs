/*
 * Holds one shift definition as a Record: a start and end time kept as minutes, bitmask ints for
 * the week days and employee types it applies to, and flags and an ordering value. StartOfShift
 * and EndOfShift present the minute values as HH:mm text and parse text back through the private
 * converters, while IsTimeFilterDefined is computed from the two minute values. SqlParameters
 * reads the private fields directly to build the command parameters. IsApplicableDayOfWeek and
 * IsApplicableEmployeeType map a .NET DayOfWeek or an EmployeeType.Value to one flag bit and test
 * it against the stored mask.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Class which represents one shift record
    /// </summary>
    [DataContract]
    public class Shift : Record
    {
        #region ColumnNames
        public static class ColumnNames
        {
            /// <summary>
            /// Several setters below pass these constants as notification names, which matches the
            /// properties because their text equals the property names, e.g. "WeekDays". ShiftId
            /// and OrganisationId end in upper-case ID and are not used that way.
            /// </summary>
            public const string ShiftId = "ShiftID";
            public const string OrganisationId = "OrganisationID";
            public const string Name = "Name";
            public const string TimeShiftStartInMins = "TimeShiftStartInMins";
            public const string TimeShiftEndInMins = "TimeShiftEndInMins";
            public const string EmployeeTypes = "EmployeeTypes";
            public const string WeekDays = "WeekDays";
            public const string IsIntersectOnly = "IsIntersectOnly";
            public const string IsLegacy = "IsLegacy";
            public const string DisplayIndex = "DisplayIndex";
        }
        #endregion

        #region Day of week constants
        /// <summary>
        /// Constants to use to define which days each shift is valid for.
        /// These can be bitwise-or'ed together to define multiple days.
        /// e.g.: 
        ///     // Valid: Monday, Wednesday, Thursday, Friday, Sat and Sunday
        ///     _weekDays = WeekDayValues.Monday | WeekDayValues.Wednesday | WeekDayValues.Thursday | WeekDayValues.Friday | WeekDayValues.Saturday | WeekDayValues.Sunday;
        ///     
        /// </summary>
        [Flags]
        public enum WeekDayValues
        {
            /// <summary>
            /// Each day is one bit, with Sunday lowest, so a mask's value is the sum of its days;
            /// e.g. Monday | Wednesday | Friday is 0x02 + 0x08 + 0x20 = 0x2A.
            /// </summary>
            None           =   0x00,  // 00000000
            Sunday         =   0x01,  // 00000001 
            Monday         =   0x02,  // 00000010
            Tuesday        =   0x04,  // 00000100
            Wednesday      =   0x08,  // 00001000
            Thursday       =   0x10,  // 00010000
            Friday         =   0x20,  // 00100000
            Saturday       =   0x40,  // 01000000
            /// <summary>
            /// EntireWeek sets all seven day bits, 0x01 through 0x40, giving 0x7F = 127.
            /// </summary>
            EntireWeek     =   0x7f   // 01111111
        }
        #endregion

        #region Employee type constants
        /// <summary>
        /// Constants to use to define which employee types each shift is valid for.
        /// These can be bitwise-or'ed together to define multiple employee types.
        /// e.g.: 
        ///     // Valid: fulltime, salary and part-time employees
        ///     _employeeTypes = EmployeeTypeValues.Fulltime | EmployeeTypeValues.Salary | EmployeeTypeValues.PartTime;
        ///     
        /// </summary>
        [Flags]
        public enum EmployeeTypeValues
        {
            None = 0,
            Salary = 1,
            Fulltime = 2,
            PartTime = 4,
            Casual = 8,

            /// <summary>
            /// AllEmployees is 1 | 2 | 4 | 8 = 15 and NonSalaried is 2 | 4 | 8 = 14, so the two
            /// differ only in the Salary bit.
            /// </summary>
            AllEmployees = Salary | Fulltime | PartTime | Casual,
            NonSalaried = Fulltime | PartTime | Casual
        }
        #endregion
        #region Sql Parameters
        /// <summary>
        /// Make sql parameters for this class
        /// </summary>
        /// <returns></returns>
        public override SqlParameter[] SqlParameters()
        {
            // Reads the private fields, so values set through StartOfShift, EndOfShift or the int
            // properties go out the same way, and the masks go as plain ints. ShiftId is
            // input-output so the command can write a value back. AwardId is not among these
            // parameters.
            return new[]
            {
                Utilities.MakeInputOutputParameter(ColumnNames.ShiftId, NullableRecordId),
                Utilities.MakeInputParameter(ColumnNames.OrganisationId, _organisationId),
                Utilities.MakeInputParameter(ColumnNames.Name, _name),
                Utilities.MakeInputParameter(ColumnNames.TimeShiftStartInMins, _timeShiftStartInMins),
                Utilities.MakeInputParameter(ColumnNames.TimeShiftEndInMins, _timeShiftEndInMins),
                Utilities.MakeInputParameter(ColumnNames.EmployeeTypes, _employeeTypes),
                Utilities.MakeInputParameter(ColumnNames.WeekDays, _weekDays),
                Utilities.MakeInputParameter(ColumnNames.DisplayIndex, _displayIndex),
                Utilities.MakeInputParameter(ColumnNames.IsIntersectOnly, _isIntersectOnly),
                Utilities.MakeInputParameter(ColumnNames.IsLegacy, _isLegacy)
            };
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// StartOfShift is text. The getter returns "HH:mm", e.g. 570 gives "09:30", and the setter
        /// accepts that form or four digits without a colon, e.g. "0930". Anything else
        /// stores 0.
        /// </summary>
        [DataMember]
        public string StartOfShift
        {
            get { return ConvertFromMinutesToTime(_timeShiftStartInMins); }
            set
            {
                // Because text that fails to parse becomes 0, setting "" on a shift that starts at
                // 09:30 moves the start to 00:00 and raises the notification.
                var newTimeShiftStartInMins = ConvertFromTimeToMinutes(value);
                if (!TimeShiftStartInMins.Equals(newTimeShiftStartInMins))
                {
                    // Only the StartOfShift notification is raised here, and the
                    // TimeShiftStartInMins setter raises none for StartOfShift. Listeners bound to
                    // one view of the start time are therefore not told when it changes through
                    // the other.
                    _timeShiftStartInMins = newTimeShiftStartInMins;
                    RaisePropertyChanged("StartOfShift");
                }
            }
        }

        [DataMember]
        public string EndOfShift
        {
            get { return ConvertFromMinutesToTime(_timeShiftEndInMins); }
            set
            {
                var newTimeShiftEndInMins = ConvertFromTimeToMinutes(value);
                // Compares with the field directly, which gives the same result as reading the
                // TimeShiftEndInMins property, as the start setter does.
                if (!_timeShiftEndInMins.Equals(newTimeShiftEndInMins))
                {
                    _timeShiftEndInMins = newTimeShiftEndInMins;
                    RaisePropertyChanged("EndOfShift");
                }
            }
        }

        /// <summary>
        /// Return true if the shift start and end times differ.
        /// Filter times are disabled when the user sets them equal to each
        /// other (a useless filter to be sure!).
        /// </summary>
        [DataMember]
        public bool IsTimeFilterDefined
        {
            // Filter is disabled when the start and end times are the same.
            get { return !(_timeShiftEndInMins==_timeShiftStartInMins); }
            // No reason to set this property.
            set { }
        }

        /// <summary>
        /// Under Nullable Equals, null and a value never compare equal, so switching between no
        /// award and award 0 raises the notification.
        /// </summary>
        private int? _awardId;
        [DataMember]
        public int? AwardId
        {
            get { return _awardId; }
            set
            {
                if (!AwardId.Equals(value))
                {
                    _awardId = value;
                    RaisePropertyChanged("AwardId");
                }
            }
        }
        #endregion

        #region IsApplicableDayOfWeek method & helpers

        /// <summary>
        /// Maps the .NET day to its flag with an explicit switch rather than from the DayOfWeek
        /// number. Any value outside the seven named days, e.g. (DayOfWeek)7, returns false.
        /// </summary>
        public bool IsApplicableDayOfWeek(DayOfWeek dayOfWeek)
        {
            int day;
            switch (dayOfWeek)
            {
                case DayOfWeek.Friday:
                    day = (int) WeekDayValues.Friday;
                    break;
                case DayOfWeek.Monday:
                    day = (int) WeekDayValues.Monday;
                    break;
                case DayOfWeek.Saturday:
                    day = (int) WeekDayValues.Saturday;
                    break;
                case DayOfWeek.Sunday:
                    day = (int) WeekDayValues.Sunday;
                    break;
                case DayOfWeek.Thursday:
                    day = (int) WeekDayValues.Thursday;
                    break;
                case DayOfWeek.Tuesday:
                    day = (int) WeekDayValues.Tuesday;
                    break;
                case DayOfWeek.Wednesday:
                    day = (int) WeekDayValues.Wednesday;
                    break;
                default:
                    return false;
            }
            // Reads WeekDays. With a mask of 0x2A (Monday, Wednesday, Friday), Wednesday gives
            // 0x2A & 0x08 = 0x08 and returns true, while Tuesday gives 0x2A & 0x04 = 0 and returns
            // false; a mask of 0 matches no day.
            return (WeekDays & day) == day;
        }
        #endregion

        #region IsApplicableEmployeeType
        /// <summary>
        /// Each EmployeeType.Value case tests its matching bit in _employeeTypes; values with no
        /// case return false.
        /// </summary>
        public bool IsApplicableEmployeeType(EmployeeType.Value employeeTypeValue)
        {
            switch (employeeTypeValue)
            {
                case EmployeeType.Value.Casual:
                    return (_employeeTypes & (int) EmployeeTypeValues.Casual) == (int) EmployeeTypeValues.Casual;
                case EmployeeType.Value.Fulltime:
                    return (_employeeTypes & (int) EmployeeTypeValues.Fulltime) == (int) EmployeeTypeValues.Fulltime;
                case EmployeeType.Value.PartTime:
                    return (_employeeTypes & (int) EmployeeTypeValues.PartTime) == (int) EmployeeTypeValues.PartTime;
                case EmployeeType.Value.Salary:
                    // For example, with NonSalaried stored, 14 & 1 = 0, so a salaried employee
                    // gets false, while 14 & 2 = 2 gives true for full time.
                    return (_employeeTypes & (int) EmployeeTypeValues.Salary) == (int) EmployeeTypeValues.Salary;
                default:
                    return false;
            }

        }
        #endregion
        #region Private helpers for getters
        private static string ConvertFromMinutesToTime(int minutes)
        {
            // Integer division splits the minutes, e.g. 1065 gives 17 and 45 and so "17:45".
            // Values of 1440 or more are not wrapped, so 1500 gives "25:00".
            var hours = minutes/60;
            var mins = minutes - (hours*60);

            return
                hours.ToString("D2", CultureInfo.InvariantCulture) + ":" + mins.ToString("D2", CultureInfo.InvariantCulture);
        }

        private static int ConvertFromTimeToMinutes(string time)
        {
            // Accepts "HHmm" or "HH:mm"; null, empty or other lengths return 0. Each
            // pair goes through Utilities.ToInt, and hours or minutes out of range are kept, e.g.
            // "0175" gives 135.
            if (time != null && time.Length == 5 && time[2] == ':')
                time = time.Remove(2, 1);
            // After the colon is removed, "17:45" becomes "1745" and takes this branch: 17 * 60 +
            // 45 = 1065.
            if (!string.IsNullOrEmpty(time) && time.Length == 4)
            {
                var hours = Utilities.ToInt(time.Substring(0, 2));
                var mins = Utilities.ToInt(time.Substring(2, 2));

                return hours*60 + mins;
            }

            return 0;
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Start and end are minutes counted from 00:00, as the converters show. The two are
        /// independent, so an end earlier than the start is stored as given.
        /// </summary>
        private int _organisationId;
        private string _name;
        private int _timeShiftStartInMins;
        private int _timeShiftEndInMins;
        /// <summary>
        /// _employeeTypes and _weekDays hold EmployeeTypeValues and WeekDayValues masks as plain
        /// ints, so any int is accepted, including bits that no enum member names.
        /// </summary>
        private int _employeeTypes;
        private int _weekDays;
        private bool _isIntersectOnly;
        private bool _isLegacy;
        private int _displayIndex;

        #endregion

        #region Public Properties
        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        [DataMember]
        public int TimeShiftStartInMins
        {
            get { return _timeShiftStartInMins; }
            set
            {
                if (!TimeShiftStartInMins.Equals(value))
                {
                    _timeShiftStartInMins = value;
                    RaisePropertyChanged(ColumnNames.TimeShiftStartInMins);
                }
            }
        }

        [DataMember]
        public int TimeShiftEndInMins
        {
            get { return _timeShiftEndInMins; }
            set
            {
                if (!TimeShiftEndInMins.Equals(value))
                {
                    _timeShiftEndInMins = value;
                    RaisePropertyChanged(ColumnNames.TimeShiftEndInMins);
                }
            }
        }

        /// <summary>
        /// Takes a raw int mask, so an EmployeeTypeValues combination must be cast, e.g.
        /// (int)EmployeeTypeValues.NonSalaried, which is 14.
        /// </summary>
        [DataMember]
        public int EmployeeTypes
        {
            get { return _employeeTypes; }
            set
            {
                if (!EmployeeTypes.Equals(value))
                {
                    _employeeTypes = value;
                    RaisePropertyChanged(ColumnNames.EmployeeTypes);
                }
            }
        }

        /// <summary>
        /// Setting WeekDays changes what IsApplicableDayOfWeek returns, since that method reads
        /// this property; a value of 127 covers the whole week.
        /// </summary>
        [DataMember]
        public int WeekDays
        {
            get { return _weekDays; }
            set
            {
                if (!WeekDays.Equals(value))
                {
                    _weekDays = value;
                    RaisePropertyChanged(ColumnNames.WeekDays);
                }
            }
        }

        [DataMember]
        public bool IsIntersectOnly
        {
            get { return _isIntersectOnly; }
            set
            {
                if (!IsIntersectOnly.Equals(value))
                {
                    _isIntersectOnly = value;
                    RaisePropertyChanged(ColumnNames.IsIntersectOnly);
                }
            }
        }

        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged(ColumnNames.IsLegacy);
                }
            }
        }

        /// <summary>
        /// DisplayIndex is stored and sent to the database, but nothing here sorts by it.
        /// </summary>
        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged(ColumnNames.DisplayIndex);
                }
            }
        }
        #endregion
    }
}
