/*
 * Holds one dated record, keyed by site and type, carrying a name, a display string for the date
 * and three double values. It is serialized through its [DataMember] properties. Each setter
 * stores the new value and raises PropertyChanged only when the value differs from the current
 * one, so bound listeners hear about real changes only. Numbers and dates are compared by value,
 * while strings are compared by reference. The nested ColumnNames constants give fixed string
 * names for the columns, so callers need not repeat literals.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Under [DataContract], only members marked [DataMember] are serialized, so the
    /// PropertyChanged event and its subscribers never travel with the data.
    /// </summary>
    [DataContract]
    public class DateValueItem
        : INotifyPropertyChanged
    {
        private long _id;
        [DataMember]
        public long Id
        {
            get { return _id; }
            set
            {
                // long.Equals compares by value, so assigning the Id it already holds raises no
                // event.
                if (!Id.Equals(value))
                {
                    _id = value;
                    RaisePropertyChanged("Id");
                }
            }
        }

        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        private int _typeId;
        [DataMember]
        public int TypeId
        {
            get { return _typeId; }
            set
            {
                if (!TypeId.Equals(value))
                {
                    _typeId = value;
                    RaisePropertyChanged("TypeId");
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
                // Reference comparison means a new string instance with the same text still counts
                // as a change and raises the event. Assigning null when the name is already null
                // raises nothing.
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        private DateTime _date;
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so a Local and a Utc value
                // with the same ticks count as equal and raise no event.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        private string _displayDate;
        [DataMember]
        public string DisplayDate
        {
            get { return _displayDate; }
            set
            {
                if (!Object.ReferenceEquals(DisplayDate, value))
                {
                    _displayDate = value;
                    RaisePropertyChanged("DisplayDate");
                }
            }
        }

        private double _value1;
        [DataMember]
        public double Value1
        {
            get { return _value1; }
            set
            {
                // double.Equals treats NaN as equal to NaN, unlike ==. Assigning NaN twice in a
                // row therefore raises the event only the first time.
                if (!Value1.Equals(value))
                {
                    _value1 = value;
                    RaisePropertyChanged("Value1");
                }
            }
        }

        private double _value2;
        [DataMember]
        public double Value2
        {
            get { return _value2; }
            set
            {
                if (!Value2.Equals(value))
                {
                    _value2 = value;
                    RaisePropertyChanged("Value2");
                }
            }
        }
        
        private double _value3;
        [DataMember]
        public double Value3
        {
            get { return _value3; }
            set
            {
                if (!Value3.Equals(value))
                {
                    _value3 = value;
                    RaisePropertyChanged("Value3");
                }
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber that unsubscribes between
            // the null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Each constant's text matches its property name exactly, so these can be used wherever a
        /// column or property is named by string.
        /// </summary>
        public static class ColumnNames
        {
            public const string Id = "Id";
            public const string SiteId = "SiteId";
            public const string TypeId = "TypeId";
            public const string Name = "Name";
            public const string Date = "Date";
            public const string DisplayDate = "DisplayDate";
            public const string Value1 = "Value1";
            public const string Value2 = "Value2";
            public const string Value3 = "Value3";
            public const string Value4 = "Value4";
        }
    }
}
