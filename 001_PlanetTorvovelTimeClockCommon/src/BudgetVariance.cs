/*
 * Holds one row of a budget comparison for a department and weekday: the rostered wage, the target
 * wage and their variance, plus names and a display index. It does not derive from Record, so it
 * implements INotifyPropertyChanged itself and has no identity and no stored procedure parameters.
 * ColumnNames gives the column names it is mapped from. Variance is stored like the other values
 * rather than computed from the two wages, so it changes only when something sets it.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class BudgetVariance : INotifyPropertyChanged
    {
        #region Backing fields

        /// <summary>
        /// The backing fields are public, so assigning one directly changes the value without
        /// raising PropertyChanged. Go through the properties whenever bindings must update.
        /// </summary>
        public int _departmentId;

        public string _departmentName;

        public int _weekDayId;

        public string _weekDay;

        public int _displayIndex;

        public decimal _rosterWage;

        public decimal _targetWage;

        public decimal _variance;

        #endregion // Backing fields

        #region Fields for Linq2Sql mapping

        public static class ColumnNames
        {
            public const string DepartmentId = "DepartmentId";
            public const string DepartmentName = "DepartmentName";
            /// <summary>
            /// WeekDayID is spelled with a capital ID while DepartmentId is not, so lookups must
            /// use these strings exactly.
            /// </summary>
            public const string WeekDayId = "WeekDayID";
            public const string WeekDay = "WeekDay";
            public const string DisplayIndex = "DisplayIndex";
            public const string RosterWage = "RosterWage";
            public const string TargetWage = "TargetWage";
            public const string Variance = "Variance";
        }

        #endregion // Fields for Linq2Sql mapping

        #region Fields for DataContract serialization

        [DataMember]
        public int DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        [DataMember]
        public string DepartmentName
        {
            get { return _departmentName; }
            set
            {
                if (!ReferenceEquals(DepartmentName, value))
                {
                    _departmentName = value;
                    RaisePropertyChanged("DepartmentName");
                }
            }
        }

        [DataMember]
        public int WeekDayId
        {
            get { return _weekDayId; }
            set
            {
                if (!WeekDayId.Equals(value))
                {
                    _weekDayId = value;
                    RaisePropertyChanged("WeekDayId");
                }
            }
        }

        [DataMember]
        public string WeekDay
        {
            get { return _weekDay; }
            set
            {
                if (!ReferenceEquals(WeekDay, value))
                {
                    _weekDay = value;
                    RaisePropertyChanged("WeekDay");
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
        public decimal RosterWage
        {
            get { return _rosterWage; }
            set
            {
                // decimal.Equals compares numeric value and ignores scale, so 1.0 and 1.00 count
                // as equal and raise nothing.
                if (!RosterWage.Equals(value))
                {
                    _rosterWage = value;
                    RaisePropertyChanged("RosterWage");
                }
            }
        }

        [DataMember]
        public decimal TargetWage
        {
            get { return _targetWage; }
            set
            {
                if (!TargetWage.Equals(value))
                {
                    _targetWage = value;
                    RaisePropertyChanged("TargetWage");
                }
            }
        }

        [DataMember]
        public decimal Variance
        {
            get { return _variance; }
            set
            {
                if (!Variance.Equals(value))
                {
                    _variance = value;
                    RaisePropertyChanged("Variance");
                }
            }
        }

        #endregion // Fields for DataContract serialization

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Raised by each setter with the property's name, after the backing field has already been
        /// updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. It is virtual, so a subclass can extend or
        /// replace the notification.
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
