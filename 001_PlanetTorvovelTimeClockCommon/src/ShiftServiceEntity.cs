/*
 * Describes a shift as a set of serializable, change-notifying values: identity and naming, start
 * and end times as minute counts, DateTime start and end values, an optional award id and a list
 * of loadings. Which days and which employee types the shift covers are held twice: once as the
 * bit sets WeekDays and EmployeeTypes, and again as separate boolean flags. IsApplicableDayOfWeek
 * and IsApplicableEmployeeType test only the bit sets, using the same bit layout as the
 * WeekDayValues and EmployeeTypeValues enums. Two static helpers convert between a minute count
 * and a time on today's date. Every setter raises PropertyChanged only when the stored value
 * actually changes.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ShiftServiceEntity : INotifyPropertyChanged
    {
        #region "Constants"

        /// <summary>
        /// There are ten keys, matching the first ten stored values. StartOfShift, EndOfShift, the
        /// per-day and per-type flags, AwardId, LoadingList, IsDeleted and IsChanged have no key
        /// here.
        /// </summary>
        public static class ColumnNames
        {
            public const string ShiftId = "ShiftID";
            public const string OrganisationId = "OrganisationID";
            public const string Name = "Name";
            public const string TimeShiftStartInMins = "TimeShiftStartInMins";
            public const string TimeShiftEndInMins = "TimeShiftEndInMins";
            public const string EmployeeTypes = "EmployeeTypes";
            public const string WeekDays = "WeekDays";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsIntersectOnly = "IsIntersectOnly";
            public const string IsLegacy = "IsLegacy";            
        }

        #endregion 
        
        #region "Private fields"

        private int _shiftId;
        private int _organisationId;
        private string _name;
        /// <summary>
        /// These hold times of day as minute counts, for example 570 for 09:30.
        /// ConvertFromMinutesToTime and ConvertFromTimeToMinutes translate between this form and
        /// DateTime.
        /// </summary>
        private int _timeShiftStartInMins;
        private int _timeShiftEndInMins;
        /// <summary>
        /// _employeeTypes uses the EmployeeTypeValues bits and _weekDays uses the WeekDayValues
        /// bits.
        /// </summary>
        private int _employeeTypes;
        private int _weekDays;
        private int _displayIndex;
        private bool _isIntersectOnly;
        private bool _isLegacy;
        private DateTime _startOfShift;
        private DateTime _endOfShift;
        private bool _isTimeFilterDefined;
        private int? _awardId;
        /// <summary>
        /// This starts as null, because the class has no constructor that creates the list.
        /// </summary>
        private List<LoadingServiceEntity> _loadingList;
        /// <summary>
        /// The boolean type and day flags are independent of _employeeTypes and _weekDays. Nothing
        /// in this class keeps them in step, so a caller that changes one form must update the
        /// other itself.
        /// </summary>
        private bool _isSalaried;
        private bool _isFulltime;
        private bool _isPartTime;
        private bool _isCasual;
        private bool _mondayChecked;
        private bool _tuesdayChecked;
        private bool _wednesdayChecked;
        private bool _thursdayChecked;
        private bool _fridayChecked;
        private bool _saturdayChecked;
        private bool _sundayChecked;
        private bool _isEntireShift;

        /// <summary>
        /// These are plain flags. No other setter touches IsChanged, so it changes only when
        /// assigned directly.
        /// </summary>
        private bool _isDeleted;
        private bool _isChanged;

        #endregion

        #region "Properties"

        [DataMember]
        public int ShiftId
        {
            get
            {
                return this._shiftId;
            }
            set
            {
                if (!this.ShiftId.Equals(value))
                {
                    this._shiftId = value;
                    this.RaisePropertyChanged("ShiftId");
                }
            }
        }

        [DataMember]
        public int OrganisationId
        {
            get
            {
                return this._organisationId;
            }
            set
            {
                if (!this.OrganisationId.Equals(value))
                {
                    this._organisationId = value;
                    this.RaisePropertyChanged("OrganisationId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (!object.ReferenceEquals(this.Name, value))
                {
                    this._name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public int TimeShiftStartInMins
        {
            get
            {
                return this._timeShiftStartInMins;
            }
            set
            {
                if (!this.TimeShiftStartInMins.Equals(value))
                {
                    this._timeShiftStartInMins = value;
                    this.RaisePropertyChanged("TimeShiftStartInMins");
                }
            }
        }

        [DataMember]
        public int TimeShiftEndInMins
        {
            get
            {
                return this._timeShiftEndInMins;
            }
            set
            {
                if (!this.TimeShiftEndInMins.Equals(value))
                {
                    this._timeShiftEndInMins = value;
                    this.RaisePropertyChanged("TimeShiftEndInMins");
                }
            }
        }

        /// <summary>
        /// For example, 0xE means Fulltime, PartTime and Casual but not Salary, and
        /// IsApplicableEmployeeType then answers false for Salary.
        /// </summary>
        [DataMember]
        public int EmployeeTypes
        {
            get
            {
                return this._employeeTypes;
            }
            set
            {
                if (!this.EmployeeTypes.Equals(value))
                {
                    this._employeeTypes = value;
                    this.RaisePropertyChanged("EmployeeTypes");
                }
            }
        }

        /// <summary>
        /// Setting this does not alter the Salary bit in EmployeeTypes.
        /// </summary>
        [DataMember]
        public bool IsSalaried
        {
            get
            {
                return this._isSalaried;
            }
            set
            {
                if (!this.IsSalaried.Equals(value))
                {
                    this._isSalaried = value;
                    this.RaisePropertyChanged("IsSalaried");
                }
            }
        }

        [DataMember]
        public bool IsFulltime
        {
            get
            {
                return this._isFulltime;
            }
            set
            {
                if (!this.IsFulltime.Equals(value))
                {
                    this._isFulltime = value;
                    this.RaisePropertyChanged("IsFulltime");
                }
            }
        }

        [DataMember]
        public bool IsPartTime
        {
            get
            {
                return this._isPartTime;
            }
            set
            {
                if (!this.IsPartTime.Equals(value))
                {
                    this._isPartTime = value;
                    this.RaisePropertyChanged("IsPartTime");
                }
            }
        }

        [DataMember]
        public bool IsCasual
        {
            get
            {
                return this._isCasual;
            }
            set
            {
                if (!this.IsCasual.Equals(value))
                {
                    this._isCasual = value;
                    this.RaisePropertyChanged("IsCasual");
                }
            }
        }

        /// <summary>
        /// For example, 0x3E (0x2 + 0x4 + 0x8 + 0x10 + 0x20) means Monday to Friday, and 0x7F means
        /// the whole week.
        /// </summary>
        [DataMember]
        public int WeekDays
        {
            get
            {
                return this._weekDays;
            }
            set
            {
                if (!this.WeekDays.Equals(value))
                {
                    this._weekDays = value;
                    this.RaisePropertyChanged("WeekDays");
                }
            }
        }

        /// <summary>
        /// Setting this does not alter the Monday bit in WeekDays, and IsApplicableDayOfWeek
        /// ignores it.
        /// </summary>
        [DataMember]
        public bool MondayChecked
        {
            get
            {
                return this._mondayChecked;
            }
            set
            {
                if (!this.MondayChecked.Equals(value))
                {
                    this._mondayChecked = value;
                    this.RaisePropertyChanged("MondayChecked");
                }
            }
        }

        [DataMember]
        public bool TuesdayChecked
        {
            get
            {
                return this._tuesdayChecked;
            }
            set
            {
                if (!this.TuesdayChecked.Equals(value))
                {
                    this._tuesdayChecked = value;
                    this.RaisePropertyChanged("TuesdayChecked");
                }
            }
        }

        [DataMember]
        public bool WednesdayChecked
        {
            get
            {
                return this._wednesdayChecked;
            }
            set
            {
                if (!this.WednesdayChecked.Equals(value))
                {
                    this._wednesdayChecked = value;
                    this.RaisePropertyChanged("WednesdayChecked");
                }
            }
        }

        [DataMember]
        public bool ThursdayChecked
        {
            get
            {
                return this._thursdayChecked;
            }
            set
            {
                if (!this.ThursdayChecked.Equals(value))
                {
                    this._thursdayChecked = value;
                    this.RaisePropertyChanged("ThursdayChecked");
                }
            }
        }

        [DataMember]
        public bool FridayChecked
        {
            get
            {
                return this._fridayChecked;
            }
            set
            {
                if (!this.FridayChecked.Equals(value))
                {
                    this._fridayChecked = value;
                    this.RaisePropertyChanged("FridayChecked");
                }
            }
        }

        [DataMember]
        public bool SaturdayChecked
        {
            get
            {
                return this._saturdayChecked;
            }
            set
            {
                if (!this.SaturdayChecked.Equals(value))
                {
                    this._saturdayChecked = value;
                    this.RaisePropertyChanged("SaturdayChecked");
                }
            }
        }

        [DataMember]
        public bool SundayChecked
        {
            get
            {
                return this._sundayChecked;
            }
            set
            {
                if (!this.SundayChecked.Equals(value))
                {
                    this._sundayChecked = value;
                    this.RaisePropertyChanged("SundayChecked");
                }
            }
        }

        [DataMember]
        public int DisplayIndex
        {
            get
            {
                return this._displayIndex;
            }
            set
            {
                if (!this.DisplayIndex.Equals(value))
                {
                    this._displayIndex = value;
                    this.RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        /// <summary>
        /// The getter and setter use the field without "this.", which behaves the same as the other
        /// properties.
        /// </summary>
        [DataMember]
        public bool IsIntersectOnly
        {
            get
            {
                return _isIntersectOnly;
            }
            set
            {
                if (!this.IsIntersectOnly.Equals(value))
                {
                    _isIntersectOnly = value;
                    this.RaisePropertyChanged("IsIntersectOnly");
                }
            }
        }

        [DataMember]
        public bool IsEntireShift
        {
            get
            {
                return this._isEntireShift;
            }
            set
            {
                if (!this.IsEntireShift.Equals(value))
                {
                    this._isEntireShift = value;
                    this.RaisePropertyChanged("IsEntireShift");
                }
            }
        }

        [DataMember]
        public bool IsLegacy
        {
            get
            {
                return _isLegacy;
            }
            set
            {
                if (!this.IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    this.RaisePropertyChanged("IsLegacy");
                }
            }
        }

        /// <summary>
        /// Date with Time value of the shift start
        /// </summary>
        [DataMember]
        public DateTime StartOfShift
        {
            get
            {
                return this._startOfShift;
            }
            set
            {
                // DateTime.Equals compares ticks only, so a value with the same ticks but a
                // different Kind counts as unchanged and is not stored.
                if (!this.StartOfShift.Equals(value))
                {
                    this._startOfShift = value;
                    this.RaisePropertyChanged("StartOfShift");
                }
            }
        }

        /// <summary>
        /// Date with time value of the shift end
        /// </summary>
        [DataMember]
        public DateTime EndOfShift
        {
            get
            {
                return this._endOfShift;
            }
            set
            {
                if (!this.EndOfShift.Equals(value))
                {
                    this._endOfShift = value;
                    this.RaisePropertyChanged("EndOfShift");
                }
            }
        }

        /// <summary>
        /// True if shift has all needed info for intersecting with demands
        /// </summary>
        [DataMember]
        public bool IsTimeFilterDefined
        {
            get
            {
                return this._isTimeFilterDefined;
            }
            set
            {
                if (!this.IsTimeFilterDefined.Equals(value))
                {
                    this._isTimeFilterDefined = value;
                    this.RaisePropertyChanged("IsTimeFilterDefined");
                }
            }
        }

        /// <summary>
        /// Identifies the award for paying / billing a shift (leave or work)
        /// </summary>
        [DataMember]
        public int? AwardId
        {
            get
            {
                return this._awardId;
            }
            set
            {
                // Nullable equality applies: null over null raises nothing, while moving between
                // null and a number, or between two different numbers, raises the event.
                if (!this.AwardId.Equals(value))
                {
                    this._awardId = value;
                    this.RaisePropertyChanged("AwardId");
                }
            }
        }

        [DataMember]
        public List<LoadingServiceEntity> LoadingList
        {
            get
            {
                return this._loadingList;
            }
            set
            {
                // Only replacing the list object counts as a change. Adding to or removing from
                // the current list raises no event.
                if (!object.ReferenceEquals(this.LoadingList, value))
                {
                    this._loadingList = value;
                    this.RaisePropertyChanged("LoadingList");
                }
            }
        }

        [DataMember]
        public bool IsDeleted
        {
            get
            {
                return this._isDeleted;
            }
            set
            {
                if (!this.IsDeleted.Equals(value))
                {
                    this._isDeleted = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get
            {
                return this._isChanged;
            }
            set
            {
                // Setting this flag raises PropertyChanged itself.
                if (!this.IsChanged.Equals(value))
                {
                    this._isChanged = value;
                    this.RaisePropertyChanged("IsChanged");
                }
            }
        }

        #endregion

        #region "Enums"

        /// <summary>
        /// Represents the days of a week
        /// </summary>
        public enum WeekDayValues
        {
            /// <summary>
            /// Not matching any of the days of the week
            /// </summary>
            None = 0,

            /// <summary>
            /// Equivalent to DayOfWeek = Sunday
            /// </summary>
            Sunday = 0x1,

            /// <summary>
            /// Equivalent to DayOfWeek = Monday
            /// </summary>
            Monday = 0x2,

            /// <summary>
            /// Equivalent to DayOfWeek = Tuesday
            /// </summary>
            Tuesday = 0x4,

            /// <summary>
            /// Equivalent to DayOfWeek = Wednesday
            /// </summary>
            Wednesday = 0x8,

            /// <summary>
            /// Equivalent to DayOfWeek = Thursday
            /// </summary>
            Thursday = 0x10,

            /// <summary>
            /// Equivalent to DayOfWeek = Friday
            /// </summary>
            Friday = 0x20,

            /// <summary>
            /// Equivalent to DayOfWeek = Saturday
            /// </summary>
            Saturday = 0x40,

            /// <summary>
            /// Same as Monday through Sunday
            /// </summary>
            EntireWeek = 0x7F
        };

        /// <summary>
        /// The list of EmployeeTypes as defined in the database
        /// </summary>
        public enum EmployeeTypeValues
        {
            /// <summary>
            /// A shift with EmployeeTypes of 0 fails IsApplicableEmployeeType for every type.
            /// </summary>
            None = 0,

            /// <summary>
            /// Salaried
            /// </summary>
            Salary = 0x1,

            /// <summary>
            /// Bits 0x2, 0x4 and 0x8 combine to the NonSalaried value 0xE, and adding 0x1 gives
            /// AllEmployees, 0xF.
            /// </summary>
            Fulltime = 0x2,

            PartTime = 0x4,

            Casual = 0x8,

            /// <summary>
            /// Same as Salaried, Fulltime, PartTime and Casual
            /// </summary>
            AllEmployees = 0xF,

            /// <summary>
            /// Same as Fulltime, PartTime and Casual
            /// </summary>
            NonSalaried = 0xE
        };

        #endregion

        #region "INotifyPropertyChanged implementation"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is raised only after the field has been assigned, so handlers read the new value.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Returns true only when the bit for the given day is set in WeekDays. The separate day
        /// flags play no part in the answer.
        /// </summary>
        public bool IsApplicableDayOfWeek(DayOfWeek dayOfWeek)
        {
            int weekDay;

            // The bits follow 1 << (int)dayOfWeek, since System.DayOfWeek numbers Sunday as 0
            // through Saturday as 6. Sunday gives 0x1 and Saturday gives 0x40, matching
            // WeekDayValues.
            switch (dayOfWeek)
            {
                case DayOfWeek.Friday:
                    weekDay = 0x20;
                    break;
                case DayOfWeek.Monday:
                    weekDay = 0x2;
                    break;
                case DayOfWeek.Saturday:
                    weekDay = 0x40;
                    break;
                case DayOfWeek.Sunday:
                    weekDay = 0x1;
                    break;
                case DayOfWeek.Thursday:
                    weekDay = 0x10;
                    break;
                case DayOfWeek.Tuesday:
                    weekDay = 0x4;
                    break;
                case DayOfWeek.Wednesday:
                    weekDay = 0x8;
                    break;
                // A value outside Sunday to Saturday, such as (DayOfWeek)7, returns false without
                // reading WeekDays.
                default:
                    return false;
            }
            // For example, with WeekDays 0x3E, Saturday gives 0x40 & 0x3E = 0, so the result is
            // false, while Monday gives 0x2 & 0x3E = 0x2, so it is true. With WeekDays 0 every day
            // is false.
            return (this.WeekDays & weekDay) == weekDay;
        }

        /// <summary>
        /// Tests one EmployeeTypes bit, chosen by the type, using the same values as
        /// EmployeeTypeValues (Salary 0x1, Fulltime 0x2, PartTime 0x4, Casual 0x8). The boolean
        /// type flags play no part in the answer.
        /// </summary>
        public bool IsApplicableEmployeeType(EmployeeType.Value employeeTypeValue)
        {
            switch (employeeTypeValue)
            {
                case EmployeeType.Value.Casual:
                    return (this.EmployeeTypes & 0x8) == 0x8;
                case EmployeeType.Value.Fulltime:
                    return (this.EmployeeTypes & 0x2) == 0x2;
                case EmployeeType.Value.PartTime:
                    return (this.EmployeeTypes & 0x4) == 0x4;
                case EmployeeType.Value.Salary:
                    return (this.EmployeeTypes & 0x1) == 0x1;
                // Any other enum value is treated as not applicable.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Turns a minute count into that time of day on today's local date, with seconds at 0.
        /// </summary>
        public static DateTime ConvertFromMinutesToTime(int minutes)
        {
            // Integer division truncates, so 570 gives hour 9 and minute 570 - 540 = 30, which is
            // 09:30.
            int hour = minutes/60;
            int minute = minutes - (hour * 60);
            // The hour must be 0 to 23 and the minute 0 to 59. A count of 1440 or more, or any
            // negative count (-30 gives hour 0 and minute -30), makes the DateTime constructor
            // throw ArgumentOutOfRangeException.
            return new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, hour, minute, 0);
        }

        /// <summary>
        /// Keeps only the hour and minute, dropping the date and the seconds, so 23:59:59 on any
        /// day gives 1439.
        /// </summary>
        public static int ConvertFromTimeToMinutes(DateTime time)
        {
            return (time.Hour * 60) + time.Minute;
        }

        #endregion
    }
}
