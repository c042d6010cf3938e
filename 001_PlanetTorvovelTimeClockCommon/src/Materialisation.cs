/*
 * Holds one date's room nights and revenue figures, together with the sales person, agent, company
 * and distribution channel names and IDs. It also derives grouping values from that date. The
 * stored fields follow the notify-on-change pattern of the other classes. DayOfWeekString,
 * DayOfWeek, DayOfWeekIntString, MonthString, Quarter, QuarterName, QuarterString and Year are
 * recomputed from Date on every read and ignore whatever is assigned. ObjectName always returns a
 * fixed label, and ColumnNames lists stored and derived values alike.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Materialisation : INotifyPropertyChanged
    {
        #region Private fields

        /// <summary>
        /// Date is the single source for every derived property. Changing it raises only Date, so
        /// listeners on Quarter, Year and the other derived values receive no notification of their
        /// own.
        /// </summary>
        private DateTime _date;

        private int _roomNights;

        private decimal _accomRevenue;

        private decimal _totalRevenue;

        private string _salesPersonDisplayName;

        private int _agentId;

        private string _agentDisplayName;

        private int _companyId;

        private string _companyDisplayName;

        private int _distributionChannelId;

        private string _distributionChannelDisplayName;

        #endregion // Private fields

        #region Fields for DataContract serialization

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        [DataMember]
        public int RoomNights
        {
            get { return _roomNights; }
            set
            {
                if (!RoomNights.Equals(value))
                {
                    _roomNights = value;
                    RaisePropertyChanged("RoomNights");
                }
            }
        }

        [DataMember]
        public decimal AccomRevenue
        {
            get { return _accomRevenue; }
            set
            {
                if (!AccomRevenue.Equals(value))
                {
                    _accomRevenue = value;
                    RaisePropertyChanged("AccomRevenue");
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
        public int AgentId
        {
            get { return _agentId; }
            set
            {
                if (!AgentId.Equals(value))
                {
                    _agentId = value;
                    RaisePropertyChanged("AgentId");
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
        public int CompanyId
        {
            get { return _companyId; }
            set
            {
                if (!CompanyId.Equals(value))
                {
                    _companyId = value;
                    RaisePropertyChanged("CompanyId");
                }
            }
        }

        [DataMember]
        public string CompanyDisplayName
        {
            get { return _companyDisplayName; }
            set
            {
                if (!ReferenceEquals(CompanyDisplayName, value))
                {
                    _companyDisplayName = value;
                    RaisePropertyChanged("CompanyDisplayName");
                }
            }
        }

        [DataMember]
        public int DistributionChannelId
        {
            get { return _distributionChannelId; }
            set
            {
                if (!DistributionChannelId.Equals(value))
                {
                    _distributionChannelId = value;
                    RaisePropertyChanged("DistributionChannelId");
                }
            }
        }

        [DataMember]
        public string DistributionChannelDisplayName
        {
            get { return _distributionChannelDisplayName; }
            set
            {
                if (!ReferenceEquals(DistributionChannelDisplayName, value))
                {
                    _distributionChannelDisplayName = value;
                    RaisePropertyChanged("DistributionChannelDisplayName");
                }
            }
        }

        #endregion // Fields for DataContract serialization

        #region Fields for Linq2Sql mapping

        /// <summary>
        /// Includes names for the derived values and ObjectName. DayOfWeek has no entry, so only
        /// its string forms can be looked up by name.
        /// </summary>
        public static class ColumnNames
        {
            public const string Date = "Date";
            public const string RoomNights = "RoomNights";
            public const string AccomRevenue = "AccomRevenue";
            public const string TotalRevenue = "TotalRevenue";
            public const string SalesPersonDisplayName = "SalesPersonDisplayName";
            public const string AgentId = "AgentId";
            public const string AgentDisplayName = "AgentDisplayName";
            public const string CompanyId = "CompanyId";
            public const string CompanyDisplayName = "CompanyDisplayName";
            public const string DistributionChannelId = "DistributionChannelId";
            public const string DistributionChannelDisplayName = "DistributionChannelDisplayName";
            public const string DayOfWeekString = "DayOfWeekString";
            public const string DayOfWeekIntString = "DayOfWeekIntString";
            public const string MonthString = "MonthString";
            public const string Quarter = "Quarter";
            public const string QuarterName = "QuarterName";
            public const string QuarterString = "QuarterString";
            public const string Year = "Year";
            public const string ObjectName = "ObjectName";
        }

        #endregion // Fields for Linq2Sql mapping

        #region MateririalisationController functionality extension

        /// <summary>
        /// Derived from Date. The empty setter accepts and drops any value, so DataContract
        /// deserialization can write the member while the getter stays its only source.
        /// </summary>
        [DataMember]
        public string DayOfWeekString
        {
            get
            {
                // Uses the enum member name, so the text does not depend on culture; for example,
                // a Monday gives Monday.
                return Date.DayOfWeek.ToString();
            }
            set
            {
            }
        }

        [DataMember]
        public int DayOfWeek
        {
            // System.DayOfWeek runs from Sunday = 0 to Saturday = 6, and 6 + n - 6 leaves n
            // unchanged. Monday 1 through Saturday 6 pass straight through, and only Sunday is
            // remapped from 0 to 7.
            get
            {
                // Day of Week. Mon = 1, Sun = 7
                return Date.DayOfWeek == System.DayOfWeek.Sunday ? 7 : 6 + (int)Date.DayOfWeek - 6;
            }
            set
            {
            }
        }

        [DataMember]
        public string DayOfWeekIntString
        {
            get
            {
                // Joins the number and the name with two spaces, for example 1  Monday. Because
                // the number is a single digit, text sorting puts Monday first and Sunday last.
                return DayOfWeek + "  " + DayOfWeekString;
            }
            set
            {
            }
        }

        [DataMember]
        public string MonthString
        {
            get
            {
                // The MMM format gives the abbreviated month name in the current culture, so the
                // text depends on the thread's culture, for example Jan under English.
                return Date.ToString("MMM");
            }
            set
            {
            }
        }

        [DataMember]
        public int Quarter
        {
            get
            {
                // Months 1 to 3 match no case and keep the starting value 1. For example, August
                // hits case 8 and gives 3.
                int Quarter = 1;
                switch (Date.Month)
                {
                    case 4:
                    case 5:
                    case 6:
                        Quarter = 2;
                        break;
                    case 7:
                    case 8:
                    case 9:
                        Quarter = 3;
                        break;
                    case 10:
                    case 11:
                    case 12:
                        Quarter = 4;
                        break;
                }
                return Quarter;
            }
            set
            {
            }
        }

        [DataMember]
        public string QuarterName
        {
            get
            {
                // Each quarter is labeled with the abbreviation of its last calendar month, so
                // quarter 2 gives Jun. Quarter only ever returns 1 to 4, so the starting value Mar
                // is always overwritten by a case, and these labels are fixed English text.
                string QuarterName = "Mar";
                switch (Quarter)
                {
                    case 1:
                        QuarterName = "Mar";
                        break;
                    case 2:
                        QuarterName = "Jun";
                        break;
                    case 3:
                        QuarterName = "Sep";
                        break;
                    case 4:
                        QuarterName = "Dec";
                        break;
                }
                return QuarterName;
            }
            set
            {
            }
        }

        [DataMember]
        public string QuarterString
        {
            get
            {
                // For example, a November date gives 4  Dec, again with two spaces between the
                // parts.
                return Quarter.ToString() + "  " + QuarterName;
            }
            set
            {
            }
        }

        [DataMember]
        public int Year
        {
            get
            {
                // The calendar year of Date; the quarters likewise follow calendar months starting
                // in January.
                return Date.Year;
            }
            set
            {
            }
        }

        [DataMember]
        public string ObjectName
        {
            get
            {
                // A constant label naming the type. Any assignment is dropped, as with the derived
                // properties.
                return "Materialisation";
            }
            set
            {
            }
        }

        #endregion // MateririalisationController

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called only by the stored properties' setters, so the derived properties never raise it
        /// themselves.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion // INotifyPropertyChanged implementation
    }
}
