/*
 * Holds one data row for a date: display names for market, source, channel, country, region,
 * agent, corporate and sales person, plus rate, room-night and revenue figures with their
 * percentages, guest counts and room type. Stored values raise a property-changed notification
 * only when they change. Read-only calendar views derived from Date sit on top of them (weekday
 * name and number, month, quarter and year), along with a guest type that falls back to a value
 * worked out from the adult and child counts. The class implements change notification itself
 * rather than inheriting it, and sends nothing to SQL. ColumnNames lists every serialized member,
 * derived ones included.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Market : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// _date feeds every calendar property below; changing Date changes all of them, though
        /// only Date itself is announced.
        /// </summary>
        private DateTime _date;
        private DateTime _dateWeekStarting;
        private string _marketDisplayName;
        private string _sourceDisplayName;
        private string _distributionChannelByRateCodeDisplayName;
        private string _country;
        private string _region;
        private string _agentDisplayName;
        private string _corporateDisplayName;
        private string _salesPersonDisplayName;
        /// <summary>
        /// Rate, room-night and revenue values are decimal, and each has a matching percent field
        /// set independently; nothing here computes the percentages from the totals.
        /// </summary>
        private decimal _rate;
        private decimal _ratePercent;
        private decimal _rmNt;
        private decimal _rmNtPercent;
        private decimal _totalRevenue;
        private decimal _totalRevenuePercent;
        private int _adults;
        private int _child1;
        private string _roomType;
        /// <summary>
        /// _guestType stays null until set; while it is null or empty, the GuestType getter derives
        /// its answer from _adults and _child1.
        /// </summary>
        private string _guestType;

        #endregion

        #region Contructors

        /// <summary>
        /// Every field starts at its type default, so Date is DateTime.MinValue until set, and the
        /// derived calendar members describe that date (quarter 1, year 1).
        /// </summary>
        public Market()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Always reports "Market"; the empty setter only lets the serializer accept the member,
        /// and any assigned value is dropped.
        /// </summary>
        [DataMember]
        public string ObjectName { get { return "Market"; } set {} }

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs just in Kind counts
                // as unchanged and is not stored.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        [DataMember]
        public DateTime DateWeekStarting
        {
            get { return _dateWeekStarting; }
            set
            {
                if (!DateWeekStarting.Equals(value))
                {
                    _dateWeekStarting = value;
                    RaisePropertyChanged("DateWeekStarting");
                }
            }
        }

        [DataMember]
        public string MarketDisplayName
        {
            get { return _marketDisplayName; }
            set
            {
                if (!ReferenceEquals(MarketDisplayName, value))
                {
                    _marketDisplayName = value;
                    RaisePropertyChanged("MarketDisplayName");
                }
            }
        }

        [DataMember]
        public string SourceDisplayName
        {
            get { return _sourceDisplayName; }
            set
            {
                if (!ReferenceEquals(SourceDisplayName, value))
                {
                    _sourceDisplayName = value;
                    RaisePropertyChanged("SourceDisplayName");
                }
            }
        }

        [DataMember]
        public string DistributionChannelByRateCodeDisplayName
        {
            get { return _distributionChannelByRateCodeDisplayName; }
            set
            {
                if (!ReferenceEquals(DistributionChannelByRateCodeDisplayName, value))
                {
                    _distributionChannelByRateCodeDisplayName = value;
                    RaisePropertyChanged("DistributionChannelByRateCodeDisplayName");
                }
            }
        }

        [DataMember]
        public string Country
        {
            get { return _country; }
            set
            {
                if (!ReferenceEquals(Country, value))
                {
                    _country = value;
                    RaisePropertyChanged("Country");
                }
            }
        }

        [DataMember]
        public string Region
        {
            get { return _region; }
            set
            {
                if (!ReferenceEquals(Region, value))
                {
                    _region = value;
                    RaisePropertyChanged("Region");
                }
            }
        }

        [DataMember]
        public string AgentDisplayName
        {
            get { return _agentDisplayName; }
            set
            {
                if (!ReferenceEquals(AgentDisplayName, value))
                {
                    _agentDisplayName = value;
                    RaisePropertyChanged("AgentDisplayName");
                }
            }
        }

        [DataMember]
        public string CorporateDisplayName
        {
            get { return _corporateDisplayName; }
            set
            {
                if (!ReferenceEquals(CorporateDisplayName, value))
                {
                    _corporateDisplayName = value;
                    RaisePropertyChanged("CorporateDisplayName");
                }
            }
        }

        [DataMember]
        public string SalesPersonDisplayName
        {
            get { return _salesPersonDisplayName; }
            set
            {
                if (!ReferenceEquals(SalesPersonDisplayName, value))
                {
                    _salesPersonDisplayName = value;
                    RaisePropertyChanged("SalesPersonDisplayName");
                }
            }
        }

        [DataMember]
        public decimal Rate
        {
            get { return _rate; }
            set
            {
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }

        [DataMember]
        public decimal RatePercent
        {
            get { return _ratePercent; }
            set
            {
                if (!RatePercent.Equals(value))
                {
                    _ratePercent = value;
                    RaisePropertyChanged("RatePercent");
                }
            }
        }

        [DataMember]
        public decimal RmNt
        {
            get { return _rmNt; }
            set
            {
                if (!RmNt.Equals(value))
                {
                    _rmNt = value;
                    RaisePropertyChanged("RmNt");
                }
            }
        }

        [DataMember]
        public decimal RmNtPercent
        {
            get { return _rmNtPercent; }
            set
            {
                if (!RmNtPercent.Equals(value))
                {
                    _rmNtPercent = value;
                    RaisePropertyChanged("RmNtPercent");
                }
            }
        }

        [DataMember]
        public decimal TotalRevenue
        {
            get { return _totalRevenue; }
            set
            {
                if (!TotalRevenue.Equals(value))
                {
                    _totalRevenue = value;
                    RaisePropertyChanged("TotalRevenue");
                }
            }
        }

        [DataMember]
        public decimal TotalRevenuePercent
        {
            get { return _totalRevenuePercent; }
            set
            {
                if (!TotalRevenuePercent.Equals(value))
                {
                    _totalRevenuePercent = value;
                    RaisePropertyChanged("TotalRevenuePercent");
                }
            }
        }

        [DataMember]
        public int Adults
        {
            get { return _adults; }
            set
            {
                // The count setters raise only their own names; listeners of GuestType are not
                // told when Adults or Child1 change.
                if (!Adults.Equals(value))
                {
                    _adults = value;
                    RaisePropertyChanged("Adults");
                }
            }
        }

        [DataMember]
        public int Child1
        {
            get { return _child1; }
            set
            {
                if (!Child1.Equals(value))
                {
                    _child1 = value;
                    RaisePropertyChanged("Child1");
                }
            }
        }

        [DataMember]
        public string RoomType
        {
            get { return _roomType; }
            set
            {
                if (!ReferenceEquals(RoomType, value))
                {
                    _roomType = value;
                    RaisePropertyChanged("RoomType");
                }
            }

        }

        [DataMember]
        public string GuestType
        {
            get
            {
                // A null or empty stored value switches to the derived guest type, so setting
                // GuestType to null or "" restores the automatic value rather than blanking it.
                if (String.IsNullOrEmpty(_guestType))
                {
                    string value = string.Empty;

                    // Children are checked first, so any child gives Family whatever the adult
                    // count: Adults 2 with Child1 1 gives Family. Without children, exactly 2
                    // adults is Couple, more than 2 is Threesome, and 0, 1 or a negative count
                    // falls through to Single.
                    if (Child1 > 0)
                        value = "Family";
                    else if (Adults == 2)
                        value = "Couple";
                    else if (Adults > 2)
                        value = "Threesome";
                    else
                        value = "Single";

                    // The derived value is returned but never written to _guestType, so it keeps
                    // following later changes to Adults and Child1.
                    return value;
                }

                return _guestType;
            }
            set
            {
                // The comparison is against the getter's result, which may be the derived string;
                // passing back that same string instance leaves _guestType null and raises
                // nothing.
                if (!ReferenceEquals(GuestType, value))
                {
                    _guestType = value;
                    RaisePropertyChanged("GuestType");
                }
            }
        }

        /// <summary>
        /// Enum name of the weekday, such as Wednesday; DayOfWeek.ToString returns the enum member
        /// name regardless of culture.
        /// </summary>
        [DataMember]
        public string DayOfWeekString { get { return Date.DayOfWeek.ToString(); } set { } }

        /// <summary>
        /// Numbers the week from Monday. Sunday, 0 in System.DayOfWeek, becomes 7, and any other
        /// day works out to its own enum value because 6 + n - 6 = n, so Wednesday (3) gives 3 and
        /// Saturday (6) gives 6.
        /// </summary>
        [DataMember]
        public int DayOfWeek { get { return Date.DayOfWeek == System.DayOfWeek.Sunday ? 7 : 6 + (int)Date.DayOfWeek - 6; } set { } }

        /// <summary>
        /// Joins number and name with two spaces, e.g. "3  Wednesday"; the leading digit makes a
        /// text sort of these strings follow Monday-to-Sunday order.
        /// </summary>
        [DataMember]
        public string DayOfWeekIntString { get { return DayOfWeek + "  " + DayOfWeekString; } set { } }

        /// <summary>
        /// Abbreviated month name for Date, formatted with the current culture, so the text depends
        /// on the culture of the running thread.
        /// </summary>
        [DataMember]
        public string MonthString { get { return Date.ToString("MMM"); } set { } }

        [DataMember]
        public int Quarter
        {
            get
            {
                // Starts at 1 so that January to March, which no case lists, fall through to
                // quarter one; for example, May gives 2 and November gives 4.
                int quarter = 1;

                switch (Date.Month)
                {
                    case 4:
                    case 5:
                    case 6:
                        quarter = 2;
                        break;
                    case 7:
                    case 8:
                    case 9:
                        quarter = 3;
                        break;
                    case 10:
                    case 11:
                    case 12:
                        quarter = 4;
                        break;
                }

                return quarter;
            }
            set { }
        }

        [DataMember]
        public string QuarterName
        {
            get
            {

                // Each quarter is named by the abbreviation of its last month. These strings are
                // fixed English, unlike MonthString, which follows the culture. The default
                // matches case 1, so the switch only matters for quarters 2 to 4.
                string name = "Mar";

                switch (Quarter)
                {
                    case 1:
                        name = "Mar";
                        break;
                    case 2:
                        name = "Jun";
                        break;
                    case 3:
                        name = "Sep";
                        break;
                    case 4:
                        name = "Dec";
                        break;
                }

                return name;
            }
            set { }
        }

        /// <summary>
        /// Quarter number and name with two spaces, e.g. "3  Sep" for an August date.
        /// </summary>
        [DataMember]
        public string QuarterString { get { return Quarter + "  " + QuarterName; } set { } }

        /// <summary>
        /// Calendar year of Date; like the other derived members, its setter ignores input.
        /// </summary>
        [DataMember]
        public int Year { get { return Date.Year; } set { } }

        #endregion

        #region Public Functions

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copies the delegate to a local first, so a handler removed by another thread between
            // the null test and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region ColumnNames

        /// <summary>
        /// Names of every serialized member, stored and derived, for use as column keys; ObjectName
        /// is included alongside the data fields.
        /// </summary>
        public static class ColumnNames
        {
            public const string Date = "Date";
            public const string DateWeekStarting = "DateWeekStarting";
            public const string MarketDisplayName = "MarketDisplayName";
            public const string SourceDisplayName = "SourceDisplayName";
            public const string DistributionChannelByRateCodeDisplayName = "DistributionChannelByRateCodeDisplayName";
            public const string Country = "Country";
            public const string Region = "Region";
            public const string Adults = "Adults";
            public const string Child1 = "Child1";
            public const string GuestType = "GuestType";
            public const string AgentDisplayName = "AgentDisplayName";
            public const string CorporateDisplayName = "CorporateDisplayName";
            public const string SalesPersonDisplayName = "SalesPersonDisplayName";
            public const string Rate = "Rate";
            public const string RatePercent = "RatePercent";
            public const string RmNt = "RmNt";
            public const string RmNtPercent = "RmNtPercent";
            public const string TotalRevenue = "TotalRevenue";
            public const string TotalRevenuePercent = "TotalRevenuePercent";
            public const string RoomType = "RoomType";
            public const string DayOfWeekString = "DayOfWeekString";
            public const string DayOfWeekIntString = "DayOfWeekIntString";
            public const string MonthString = "MonthString";
            public const string Quarter = "Quarter";
            public const string QuarterName = "QuarterName";
            public const string QuarterString = "QuarterString";
            public const string Year = "Year";
            public const string ObjectName = "ObjectName";
        }

        #endregion
    }
}
