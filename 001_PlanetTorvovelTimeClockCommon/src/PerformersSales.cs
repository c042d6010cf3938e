/*
 * Models one sales booking for data binding and data-contract serialization, raising
 * PropertyChanged when a stored value changes. Stored properties keep a backing field and raise
 * the event only when the new value differs, using a ColumnNames constant as the property name.
 * Derived properties such as day of week, month, quarter, year and formatted book date are
 * computed on each read from Date, BookDate or BookTime; their setters are empty. Changing Date
 * does not raise change events for the values derived from it, so bound views of those values are
 * not refreshed by the setter.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PerformersSales : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Backing fields for the stored properties only; derived properties have no field and are
        /// recomputed from the date fields.
        /// </summary>
        private int _siteId;
        private string _name;
        private DateTime _date;
        private DateTime _bookDate;
        private DateTime _bookTime;
        private decimal _rate;
        private int _rmnt;
        private decimal _accomRevenue;
        private bool _isAgent;
        private string _dateString;
        private DateTime _weekStart;
        private string _weekStartString;
        private int _period;
        private int _displayIndex;


        #endregion

        #region Constructors
        public PerformersSales() { }
        #endregion

        #region Properties

        /// <summary>
        /// Property Column Name = SiteId
        /// </summary>
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // Compares through the getter and assigns and notifies only on a real change, so
                // setting the same value twice raises a single event; every stored property
                // follows this pattern.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged(ColumnNames.SiteId);
                }
            }
        }

        /// <summary>
        /// Property Column Name = Name
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings are compared by reference here, so an equal string held in a different
                // instance still counts as a change and raises the event, while null to null does
                // not.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        /// <summary>
        /// Property Column Name = Date
        /// </summary>
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // Only Date itself is announced; DayOfWeek, MonthString, Quarter, Year and the
                // other values read from Date raise no event here.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged(ColumnNames.Date);
                }
            }
        }

        /// <summary>
        /// Property Column Name = BookDate
        /// </summary>
        [DataMember]
        public DateTime BookDate
        {
            get { return _bookDate; }
            set
            {
                if (!BookDate.Equals(value))
                {
                    _bookDate = value;
                    RaisePropertyChanged(ColumnNames.BookDate);
                }
            }
        }

        /// <summary>
        /// Property Column Name = BookTime
        /// </summary>
        [DataMember]
        public DateTime BookTime
        {
            get { return _bookTime; }
            set
            {
                if (!BookTime.Equals(value))
                {
                    _bookTime = value;
                    RaisePropertyChanged(ColumnNames.BookTime);
                }
            }
        }

        /// <summary>
        /// Property Column Name = Rate
        /// </summary>
        [DataMember]
        public decimal Rate
        {
            get { return _rate; }
            set
            {
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged(ColumnNames.Rate);
                }
            }
        }

        /// <summary>
        /// Property Column Name = Rmnt
        /// </summary>
        [DataMember]
        public int Rmnt
        {
            get { return _rmnt; }
            set
            {
                if (!Rmnt.Equals(value))
                {
                    _rmnt = value;
                    RaisePropertyChanged(ColumnNames.Rmnt);
                }
            }
        }

        /// <summary>
        /// Property Column Name = AccomRevenue
        /// </summary>
        [DataMember]
        public decimal AccomRevenue
        {
            get { return _accomRevenue; }
            set
            {
                if (!AccomRevenue.Equals(value))
                {
                    _accomRevenue = value;
                    RaisePropertyChanged(ColumnNames.AccomRevenue);
                }
            }
        }

        /// <summary>
        /// Property Column Name = IsAgent
        /// </summary>
        [DataMember]
        public bool IsAgent
        {
            get { return _isAgent; }
            set
            {
                if (!IsAgent.Equals(value))
                {
                    _isAgent = value;
                    RaisePropertyChanged(ColumnNames.IsAgent);
                }
            }
        }

        /// <summary>
        /// Property Column Name = DayOfWeekString
        /// </summary>
        [DataMember]
        public string DayOfWeekString
        {
            // Enum.ToString returns the member name, e.g. "Wednesday", in English whatever the
            // current culture.
            get { return Date.DayOfWeek.ToString(); }
            // The empty setter gives the data member a writable property while discarding any
            // incoming value, so the value always comes from Date.
            set { }
        }

        /// <summary>
        /// Property Column Name = DayOfWeek
        /// </summary>
        [DataMember]
        public int DayOfWeek
        {
            // Maps to 1 for Monday through 7 for Sunday: System.DayOfWeek has Sunday at 0 and
            // Saturday at 6, so Wednesday (3) gives 6 + 3 - 6 = 3 and Sunday is special-cased to
            // 7.
            get { return Date.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (6 + Date.DayOfWeek - System.DayOfWeek.Saturday); }
            set { }
        }

        [DataMember]
        public string DayOfWeekIntString
        {
            // Joins the number and name with two spaces, e.g. "3  Wednesday"; the leading digit
            // makes text sorting follow Monday-first order.
            get { return DayOfWeek + "  " + DayOfWeekString; }
            set { }
        }

        /// <summary>
        /// Property Column Name = DateString
        /// </summary>
        [DataMember]
        public string DateString
        {
            get { return _dateString; }
            set
            {
                // Same reference comparison as Name, so a new but equal string still notifies.
                if (!ReferenceEquals(DateString, value))
                {
                    _dateString = value;
                    RaisePropertyChanged(ColumnNames.DateString);
                }
            }
        }

        /// <summary>
        /// Property Column Name = WeekStart
        /// </summary>
        [DataMember]
        public DateTime WeekStart
        {
            get { return _weekStart; }
            set
            {
                if (!WeekStart.Equals(value))
                {
                    _weekStart = value;
                    RaisePropertyChanged(ColumnNames.WeekStart);
                }
            }
        }

        /// <summary>
        /// Property Column Name = WeekStartString
        /// </summary>
        [DataMember]
        public string WeekStartString
        {
            get { return _weekStartString; }
            set
            {
                if (!ReferenceEquals(WeekStartString, value))
                {
                    _weekStartString = value;
                    RaisePropertyChanged(ColumnNames.WeekStartString);
                }
            }
        }

        [DataMember]
        public string MonthString
        {
            // The "MMM" format uses the current culture, so month abbreviations can differ by
            // locale, unlike QuarterName's fixed English strings.
            get { return Date.ToString("MMM"); }
            set { }
        }

        [DataMember]
        public int Quarter
        {
            get
            {
                // Starts at 1 so January to March fall through the switch unchanged; an unset Date
                // (DateTime.MinValue, month 1) also yields 1.
                int _value = 1;

                switch (Date.Month)
                {
                    case 4:
                    case 5:
                    case 6:
                        _value = 2;
                        break;

                    case 7:
                    case 8:
                    case 9:
                        _value = 3;
                        break;

                    case 10:
                    case 11:
                    case 12:
                        _value = 4;
                        break;
                }
                return _value;
            }
            set { }
        }

        [DataMember]
        public string QuarterName
        {
            get
            {
                // Names each calendar quarter by its last month, e.g. Quarter 2 gives "Jun"; the
                // strings are fixed and not culture-formatted.
                string _value = "Mar";
                switch (Quarter)
                {
                    case 1:
                        _value = "Mar";
                        break;

                    case 2:
                        _value = "Jun";
                        break;

                    case 3:
                        _value = "Sep";
                        break;

                    case 4:
                        _value = "Dec";
                        break;
                }
                return _value;
            }
            set { }
        }

        [DataMember]
        public string QuarterString
        {
            // Number then name with two spaces, e.g. "3  Sep", so text sorting follows quarter
            // order.
            get { return Quarter.ToString() + "  " + QuarterName; }
            set { }
        }

        [DataMember]
        public int Year
        {
            // Read straight from Date, so an unset Date gives year 1.
            get { return Date.Year; }
            set { }
        }

        /// <summary>
        /// Property Column Name = Period
        /// </summary>
        [DataMember]
        public int Period
        {
            get { return _period; }
            set
            {
                if (!Period.Equals(value))
                {
                    _period = value;
                    RaisePropertyChanged(ColumnNames.Period);
                }
            }
        }

        /// <summary>
        /// Property Column Name = DisplayIndex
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

        [DataMember]
        public string BookDateString
        {
            // Day 5 of month 3 gives "05-03-" followed by the four-digit year; zero-padded so
            // strings line up.
            get { return BookDate.ToString("dd-MM-yyyy"); }
            set { }
        }

        [DataMember]
        public string BookHour
        {
            // Minutes are written as a literal "00", so 14:37 on 5 March becomes "05-Mar 14:00",
            // grouping bookings by hour; the month abbreviation follows the current culture.
            get { return BookTime.ToString("dd-MMM HH:00"); }
            set { }
        }

        #endregion

        #region Start Performance Improvement

        #region PropertyChange,End Reject Changes
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached; virtual, so a derived class can override how
        /// notifications are raised.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #endregion

        #region ColumnNames
        /// <summary>
        /// Property-name strings passed to RaisePropertyChanged; each must match its property's
        /// name exactly, or a binding listening for that property will not see the change.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string Name = "Name";
            public const string Date = "Date";
            public const string BookTime = "BookTime";
            public const string BookDate = "BookDate";
            public const string Rmnt = "Rmnt";
            public const string AccomRevenue = "AccomRevenue";
            public const string IsAgent = "IsAgent";
            public const string Rate = "Rate";
            public const string DayOfWeekString = "DayOfWeekString";
            public const string DayOfWeekIntString = "DayOfWeekIntString";
            public const string MonthString = "MonthString";
            public const string Quarter = "Quarter";
            public const string QuarterName = "QuarterName";
            public const string QuarterString = "QuarterString";
            public const string Year = "Year";
            public const string Period = "Period";
            public const string DateString = "DateString";
            public const string WeekStart = "WeekStart";
            public const string WeekStartString = "WeekStartString";
            public const string DisplayIndex = "DisplayIndex";
            public const string BookDateString = "BookDateString";
            public const string BookHour = "BookHour";
        }
        #endregion
    }
}
