/*
 * Holds one overtime rule for an organisation as a serializable object that raises PropertyChanged
 * only when a property's value changes. The stored form keeps times as minutes past midnight and
 * days as a single WeekDays integer, while the client properties hold the same ideas as seven day
 * check boxes and DateTime times. Nothing in the class keeps the two forms in step, so callers
 * convert with ConvertFromMinutesToTime and ConvertFromTimeToMinutes and set both sides
 * themselves. Unlike the Record-based entities it builds no SQL parameters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class OvertimeRuleServiceEntity : INotifyPropertyChanged
    {
        #region Members

        int _organisationId;
        string _name;
        int _displayIndex;
        bool _isLegacy;
        int _timeStartInMins;
        int _timeEndInMins;
        int _exceptTimeStartInMins;
        int _exceptTimeEndInMins;
        int _weekDays;
        int _minHours;
        int _minHoursType;
        bool _isRDO;
        int _oTHoursWorked;
        int _applicableHours;
        List<OvertimeLoadingServiceEntity> _loadingList;
        /// <summary>
        /// IsDeleted and IsChanged have no entry in ColumnNames, and the class never sets them
        /// itself; they change only when a caller assigns them.
        /// </summary>
        bool _isDeleted;
        bool _isChanged;

        #region Client Properties

        /// <summary>
        /// Day check boxes for the client; they are independent fields and are neither derived from
        /// nor written back to WeekDays.
        /// </summary>
        bool _mondayChecked;
        bool _tuesdayChecked;
        bool _wednesdayChecked;
        bool _thursdayChecked;
        bool _fridayChecked;
        bool _saturdayChecked;
        bool _sundayChecked;

        /// <summary>
        /// Client times held as whole DateTime values, of which only hour and minute matter to
        /// ConvertFromTimeToMinutes.
        /// </summary>
        DateTime _timeStart;
        DateTime _timeEnd;
        DateTime _exceptTimeStart;
        DateTime _exceptTimeEnd;
        bool _isTimeFilterDefined;

        #endregion

        #endregion

        #region Properties

        public static class ColumnNames
        {
            /// <summary>
            /// The OvertimeRuleID and OrganisationID column names use an upper-case ID and so
            /// differ in case from the property names.
            /// </summary>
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
        };

        /// <summary>
        /// Day bits for a WeekDays mask: Sunday is 1, Monday 2, doubling up to Saturday 64, and
        /// EntireWeek is 127. A rule for Monday and Friday is 2 | 32 = 34, and a day is present
        /// when (mask &amp; (int)day) is not 0.
        /// </summary>
        public enum WeekDayValues
        {
            None = 0,
            Sunday = (1 << 0),
            Monday = (1 << 1),
            Tuesday = (1 << 2),
            Wednesday = (1 << 3),
            Thursday = (1 << 4),
            Friday = (1 << 5),
            Saturday = (1 << 6),
            EntireWeek = (Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday),
        };

        /// <summary>
        /// An auto-property, so unlike every other property here it raises no PropertyChanged when
        /// set.
        /// </summary>
        [DataMember]
        public int OvertimeRuleId { get; set; }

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
                // Name is compared by reference, so an equal string held in a different instance
                // still counts as a change and raises the event.
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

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

        /// <summary>
        /// Minutes past midnight; only 0 to 1439 converts through ConvertFromMinutesToTime without
        /// throwing, and 9:30 is 570.
        /// </summary>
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

        /// <summary>
        /// No check ties the end to TimeStartInMins, so an end earlier than the start is stored as
        /// given.
        /// </summary>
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

        /// <summary>
        /// The except window uses the same minutes-past-midnight scale as the main window.
        /// </summary>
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
        /// A combination of WeekDayValues bits held as a plain int; the setter does no range check,
        /// so bits above 127 are stored as given.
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
                    RaisePropertyChanged("WeekDays");
                }
            }
        }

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

        /// <summary>
        /// Compared by reference: adding to or removing from the same list raises nothing, only
        /// assigning another list does.
        /// </summary>
        [DataMember]
        public List<OvertimeLoadingServiceEntity> LoadingList
        {
            get { return _loadingList; }
            set
            {
                if (!Object.ReferenceEquals(LoadingList, value))
                {
                    _loadingList = value;
                    RaisePropertyChanged("LoadingList");
                }
            }
        }

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Setting IsChanged raises PropertyChanged for IsChanged only; assigning other properties
        /// never sets it.
        /// </summary>
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        #region Client Properties

        /// <summary>
        /// These client-only members are also marked DataMember, so they are serialized along with
        /// the stored fields.
        /// </summary>
        [DataMember]
        public bool MondayChecked
        {
            get { return _mondayChecked; }
            set
            {
                if (!MondayChecked.Equals(value))
                {
                    _mondayChecked = value;
                    RaisePropertyChanged("MondayChecked");
                }
            }
        }

        [DataMember]
        public bool TuesdayChecked
        {
            get { return _tuesdayChecked; }
            set
            {
                if (!TuesdayChecked.Equals(value))
                {
                    _tuesdayChecked = value;
                    RaisePropertyChanged("TuesdayChecked");
                }
            }
        }

        [DataMember]
        public bool WednesdayChecked
        {
            get { return _wednesdayChecked; }
            set
            {
                if (!WednesdayChecked.Equals(value))
                {
                    _wednesdayChecked = value;
                    RaisePropertyChanged("WednesdayChecked");
                }
            }
        }

        [DataMember]
        public bool ThursdayChecked
        {
            get { return _thursdayChecked; }
            set
            {
                if (!ThursdayChecked.Equals(value))
                {
                    _thursdayChecked = value;
                    RaisePropertyChanged("ThursdayChecked");
                }
            }
        }

        [DataMember]
        public bool FridayChecked
        {
            get { return _fridayChecked; }
            set
            {
                if (!FridayChecked.Equals(value))
                {
                    _fridayChecked = value;
                    RaisePropertyChanged("FridayChecked");
                }
            }
        }

        [DataMember]
        public bool SaturdayChecked
        {
            get { return _saturdayChecked; }
            set
            {
                if (!SaturdayChecked.Equals(value))
                {
                    _saturdayChecked = value;
                    RaisePropertyChanged("SaturdayChecked");
                }
            }
        }

        [DataMember]
        public bool SundayChecked
        {
            get { return _sundayChecked; }
            set
            {
                if (!SundayChecked.Equals(value))
                {
                    _sundayChecked = value;
                    RaisePropertyChanged("SundayChecked");
                }
            }
        }

        [DataMember]
        public DateTime TimeStart
        {
            get { return _timeStart; }
            set
            {
                if (!TimeStart.Equals(value))
                {
                    _timeStart = value;
                    RaisePropertyChanged("TimeStart");
                }
            }
        }

        [DataMember]
        public DateTime TimeEnd
        {
            get { return _timeEnd; }
            set
            {
                if (!TimeEnd.Equals(value))
                {
                    _timeEnd = value;
                    RaisePropertyChanged("TimeEnd");
                }
            }
        }

        [DataMember]
        public DateTime ExceptTimeStart
        {
            get { return _exceptTimeStart; }
            set
            {
                if (!ExceptTimeStart.Equals(value))
                {
                    _exceptTimeStart = value;
                    RaisePropertyChanged("ExceptTimeStart");
                }
            }
        }

        [DataMember]
        public DateTime ExceptTimeEnd
        {
            get { return _exceptTimeEnd; }
            set
            {
                if (!ExceptTimeEnd.Equals(value))
                {
                    _exceptTimeEnd = value;
                    RaisePropertyChanged("ExceptTimeEnd");
                }
            }
        }

        /// <summary>
        /// Set by callers only; the class does not derive it from whether the time fields hold
        /// values.
        /// </summary>
        [DataMember]
        public bool IsTimeFilterDefined
        {
            get { return _isTimeFilterDefined; }
            set
            {
                if (!IsTimeFilterDefined.Equals(value))
                {
                    _isTimeFilterDefined = value;
                    RaisePropertyChanged("IsTimeFilterDefined");
                }
            }
        }

        #endregion

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised from every property setter except OvertimeRuleId, carrying the property name as a
        /// string, which has to match the property for data bindings to pick it up.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a derived class may override it; it does nothing when no handler is
        /// attached, and each setter calls it after storing the new value so handlers read the new
        /// state.
        /// </summary>
        protected virtual void RaisePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region ConvertFromTimeToMinutes

        /// <summary>
        /// Splits minutes into whole hours and the remainder and puts them on today's date: 570
        /// gives hours 9 and mins 30, so today at 09:30. Minutes of 1440 or more give an hour of 24
        /// or more, and negative minutes give a negative component, and either makes the DateTime
        /// constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public DateTime ConvertFromMinutesToTime(int minutes)
        {
            int hours = minutes / 60;
            int mins = minutes - (hours * 60);
            DateTime today = DateTime.Today;
            DateTime timeToReturn = new DateTime(today.Year, DateTime.Today.Month, DateTime.Today.Day, hours, mins, 0);
            return timeToReturn;
        }

        /// <summary>
        /// Keeps only hour and minute: 17:45:59 on any date gives 17 * 60 + 45 = 1065, dropping the
        /// seconds and the date.
        /// </summary>
        public int ConvertFromTimeToMinutes(DateTime time)
        {
            // Hour is 0 to 23 and Minute 0 to 59, so the result is 0 to 1439 and always converts
            // back through ConvertFromMinutesToTime.
            return (time.Hour * 60) + time.Minute;
        }

        #endregion

    }
}
