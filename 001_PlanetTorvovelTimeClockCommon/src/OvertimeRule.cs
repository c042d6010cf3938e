/*
 * Models an overtime rule for an organisation as a serializable Record. A rule has a name, start
 * and end times, an excepted time range, a weekday bit mask, minimum-hours settings, flags and a
 * loading percentage. The nested flag enums give the bit values used to build and read masks, and
 * IsApplicableDayOfWeek tests a System.DayOfWeek against the stored WeekDays mask. Every setter
 * except OvertimeRuleId raises PropertyChanged only when the value differs, and Name compares by
 * reference. SqlParameters turns fifteen of the fields into database parameters named as in
 * ColumnNames, and the rule's key lives in the inherited RecordId.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Overtime value object
    /// </summary>
    [DataContract]
    public class OvertimeRule : Record
    {
        /// <summary>
        /// Each employee type takes its own bit: Salary 1, Fulltime 2, PartTime 4 and Casual 8.
        /// AllEmployees is 15, and NonSalaried is 14, which is every bit except Salary.
        /// </summary>
        [Flags]
        public enum EmployeeTypeValues
        {
            None = 0,
            Salary = 1 << 0,
            Fulltime = 1 << 1,
            PartTime = 1 << 2,
            Casual = 1 << 3,
            AllEmployees = Salary | Fulltime | PartTime | Casual,
            NonSalaried = Fulltime | PartTime | Casual
        }

        /// <summary>
        /// Bits run in System.DayOfWeek order, so each day's value is 1 shifted left by that day's
        /// DayOfWeek number: Sunday is 1, Monday 2, and so on up to Saturday 64. EntireWeek is 127.
        /// WeekDays stores a combination of these as a plain int.
        /// </summary>
        [Flags]
        public enum WeekDayValues
        {
            None = 0,
            Sunday = 1 << 0,
            Monday = 1 << 1,
            Tuesday = 1 << 2,
            Wednesday = 1 << 3,
            Thursday = 1 << 4,
            Friday = 1 << 5,
            Saturday = 1 << 6,
            EntireWeek = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday
        }

        private double _loadingPercentage;
        [DataMember]
        public double LoadingPercentage
        {
            get { return _loadingPercentage; }
            set
            {
                // double.Equals compares exactly and, unlike ==, treats NaN as equal to NaN, so
                // setting NaN twice raises the event only once.
                if (!LoadingPercentage.Equals(value))
                {
                    _loadingPercentage = value;
                    RaisePropertyChanged("LoadingPercentage");
                }
            }
        }

        /// <summary>
        /// Returns true when the day's bit is set in WeekDays. For example, with WeekDays 34
        /// (Monday 2 plus Friday 32), Friday gives 32 &amp; 34 = 32, which is true, and Sunday
        /// gives 1 &amp; 34 = 0, which is false. With WeekDays 0 every day is false, and with 127
        /// every day is true.
        /// </summary>
        public bool IsApplicableDayOfWeek(DayOfWeek dayOfWeek)
        {
            int expectedWeekDay;

            // The switch maps each named DayOfWeek to its WeekDayValues bit explicitly. An integer
            // cast outside the seven defined days falls to the default and returns false without
            // testing any bit.
            switch (dayOfWeek)
            {
                case DayOfWeek.Friday:
                    expectedWeekDay = (int)WeekDayValues.Friday;
                    break;
                case DayOfWeek.Monday:
                    expectedWeekDay = (int)WeekDayValues.Monday;
                    break;
                case DayOfWeek.Saturday:
                    expectedWeekDay = (int)WeekDayValues.Saturday;
                    break;
                case DayOfWeek.Sunday:
                    expectedWeekDay = (int)WeekDayValues.Sunday;
                    break;
                case DayOfWeek.Thursday:
                    expectedWeekDay = (int)WeekDayValues.Thursday;
                    break;
                case DayOfWeek.Tuesday:
                    expectedWeekDay = (int)WeekDayValues.Tuesday;
                    break;
                case DayOfWeek.Wednesday:
                    expectedWeekDay = (int)WeekDayValues.Wednesday;
                    break;
                default:
                    return false;
            }

            // Comparing the masked result with the expected bit rather than with zero gives the
            // same answer here, because each expected value has exactly one bit set.
            return (WeekDays & expectedWeekDay) == expectedWeekDay;
        }

        #region SqlParameters
        /// <summary>
        /// The key is the only input-output parameter and is built from the inherited
        /// NullableRecordId. The other fourteen go in as input parameters named as in the
        /// ColumnNames constants, and WeekDays is passed as its raw int mask. LoadingPercentage is
        /// serialized but is not among these parameters.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            SqlParameter[] parameters = {            
				Utilities.MakeInputOutputParameter("OvertimeRuleID", NullableRecordId),
 			    Utilities.MakeInputParameter("OrganisationID", OrganisationId), 
                Utilities.MakeInputParameter("Name", Name), 
                Utilities.MakeInputParameter("TimeStartInMins", TimeStartInMins), 
                Utilities.MakeInputParameter("TimeEndInMins", TimeEndInMins),
                Utilities.MakeInputParameter("ExceptTimeStartInMins", ExceptTimeStartInMins), 
                Utilities.MakeInputParameter("ExceptTimeEndInMins", ExceptTimeEndInMins), 
                Utilities.MakeInputParameter("WeekDays", WeekDays), 
                Utilities.MakeInputParameter("MinHours", MinHours), 
                Utilities.MakeInputParameter("MinHoursType", MinHoursType), 
                Utilities.MakeInputParameter("IsLegacy", IsLegacy),
                Utilities.MakeInputParameter("IsRDO", IsRDO),
                Utilities.MakeInputParameter("OTHoursWorked", OTHoursWorked), 
                Utilities.MakeInputParameter("ApplicableHours", ApplicableHours),
                Utilities.MakeInputParameter("DisplayIndex", DisplayIndex)
                                        };
            return parameters;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Maps onto the inherited RecordId and reads back through Utilities.ToInt. The setter
        /// raises PropertyChanged on every assignment, with no equality check.
        /// </summary>
        [DataMember]
        public int OvertimeRuleId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("OvertimeRuleId");
            }
        }

        private int _organisationId;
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

        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // ReferenceEquals compares string identity, so an equal name held in a different
                // string instance still counts as a change.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The four time fields are plain ints with no range checks. Nothing here requires the
        /// start to come before the end or the excepted range to lie inside it.
        /// </summary>
        private int _timeStartInMins;
        [DataMember]
        public int TimeStartInMins
        {
            get { return _timeStartInMins; }
            set
            {
                if (!TimeStartInMins.Equals(value))
                {
                    _timeStartInMins = value;
                    RaisePropertyChanged("TimeStartInMins");
                }
            }
        }

        private int _timeEndInMins;
        [DataMember]
        public int TimeEndInMins
        {
            get { return _timeEndInMins; }
            set
            {
                if (!TimeEndInMins.Equals(value))
                {
                    _timeEndInMins = value;
                    RaisePropertyChanged("TimeEndInMins");
                }
            }
        }

        private int _exceptTimeStartInMins;
        [DataMember]
        public int ExceptTimeStartInMins
        {
            get { return _exceptTimeStartInMins; }
            set
            {
                if (!ExceptTimeStartInMins.Equals(value))
                {
                    _exceptTimeStartInMins = value;
                    RaisePropertyChanged("ExceptTimeStartInMins");
                }
            }
        }

        private int _exceptTimeEndInMins;
        [DataMember]
        public int ExceptTimeEndInMins
        {
            get { return _exceptTimeEndInMins; }
            set
            {
                if (!ExceptTimeEndInMins.Equals(value))
                {
                    _exceptTimeEndInMins = value;
                    RaisePropertyChanged("ExceptTimeEndInMins");
                }
            }
        }

        /// <summary>
        /// Holds a combination of WeekDayValues bits as an int and is read by
        /// IsApplicableDayOfWeek. A value outside 0 to 127 is stored unchanged, since the setter
        /// checks only for a change.
        /// </summary>
        private int _weekDays;
        [DataMember]
        public int WeekDays
        {
            get { return _weekDays; }
            set
            {
                if (!WeekDays.Equals(value))
                {
                    _weekDays = value;
                    RaisePropertyChanged("WeekDays");
                }
            }
        }

        private int _minHours;
        [DataMember]
        public int MinHours
        {
            get { return _minHours; }
            set
            {
                if (!MinHours.Equals(value))
                {
                    _minHours = value;
                    RaisePropertyChanged("MinHours");
                }
            }
        }

        private int _minHoursType;
        [DataMember]
        public int MinHoursType
        {
            get { return _minHoursType; }
            set
            {
                if (!MinHoursType.Equals(value))
                {
                    _minHoursType = value;
                    RaisePropertyChanged("MinHoursType");
                }
            }
        }


        /// <summary>
        /// Bool setters compare with Equals, so assigning the current value again raises nothing.
        /// </summary>
        private bool _isLegacy;
        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }


        private bool _isRDO;
        [DataMember]
        public bool IsRDO
        {
            get { return _isRDO; }
            set
            {
                if (!IsRDO.Equals(value))
                {
                    _isRDO = value;
                    RaisePropertyChanged("IsRDO");
                }
            }
        }

        private int _oTHoursWorked;
        [DataMember]
        public int OTHoursWorked
        {
            get { return _oTHoursWorked; }
            set
            {
                if (!OTHoursWorked.Equals(value))
                {
                    _oTHoursWorked = value;
                    RaisePropertyChanged("OTHoursWorked");
                }
            }
        }

        private int _applicableHours;
        [DataMember]
        public int ApplicableHours
        {
            get { return _applicableHours; }
            set
            {
                if (!ApplicableHours.Equals(value))
                {
                    _applicableHours = value;
                    RaisePropertyChanged("ApplicableHours");
                }
            }
        }

        private int _displayIndex;
        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }
        #endregion

        /// <summary>
        /// Fifteen column names, one per parameter in SqlParameters and spelled the same, with the
        /// upper-case ID in OvertimeRuleID and OrganisationID.
        /// </summary>
        public static class ColumnNames
        {
            public const string OvertimeRuleId = "OvertimeRuleID";
            public const string OrganisationId = "OrganisationID";
            public const string Name = "Name";
            public const string TimeStartInMins = "TimeStartInMins";
            public const string TimeEndInMins = "TimeEndInMins";
            public const string ExceptTimeStartInMins = "ExceptTimeStartInMins";
            public const string ExceptTimeEndInMins = "ExceptTimeEndInMins";
            public const string WeekDays = "WeekDays";
            public const string MinHours = "MinHours";
            public const string MinHoursType = "MinHoursType";
            public const string IsLegacy = "IsLegacy";
            public const string IsRDO = "IsRDO";
            public const string OTHoursWorked = "OTHoursWorked";
            public const string ApplicableHours = "ApplicableHours";
            public const string DisplayIndex = "DisplayIndex";
        }
    }
}
