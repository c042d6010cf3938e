/*
 * Holds one named, dated value for a chart, along with a preformatted display date, and notifies
 * listeners through INotifyPropertyChanged when any of them changes. It does not derive from
 * Record and builds no SQL parameters; ColumnNamesBase only gathers the names of its four values.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ChartDataItemBase : INotifyPropertyChanged
    {
        public static class ColumnNamesBase
        {
            public const string Name = "Name";
            public const string Date = "Date";
            public const string DisplayDate = "DisplayDate";
            public const string Value = "Value";
        }

        private string _name;
        private DateTime _date;
        private string _displayDate;
        private double _value;

        [DataMember()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Strings are compared by reference, so an equal string in a new instance still
                // stores and raises Name. DisplayDate uses the same check.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember()]
        public DateTime Date
        {
            get
            {
                return _date;
            }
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
        public string DisplayDate
        {
            get
            {
                return _displayDate;
            }
            set
            {
                if (!ReferenceEquals(DisplayDate, value))
                {
                    _displayDate = value;
                    RaisePropertyChanged("DisplayDate");
                }
            }
        }

        [DataMember()]
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (!Value.Equals(value))
                {
                    _value = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Virtual so derived items can change how notifications are raised; with no subscribers
        /// the call does nothing.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ChartDataItemBase()
        {

        }
    }
}
