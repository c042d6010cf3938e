/*
 * Describes a financial month by name, with a start and an end date. These are serialized as
 * DataMember properties and observable through PropertyChanged. It has no identity and no
 * ColumnNames, and nothing here checks that StartDate comes before EndDate or that the name
 * matches the range.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class FinancialMonth : INotifyPropertyChanged
    {
        #region Private fields

        private string _monthName;
        private DateTime _startDate;
        private DateTime _endDate;

        #endregion // Private fields

        #region Fields for DataContract serialization

        [DataMember]
        public string MonthName
        {
            get { return _monthName; }
            set
            {
                if (!ReferenceEquals(MonthName, value))
                {
                    _monthName = value;
                    RaisePropertyChanged("MonthName");
                }
            }
        }

        [DataMember]
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs only in Kind counts
                // as unchanged and raises nothing.
                if (!StartDate.Equals(value))
                {
                    _startDate = value;
                    RaisePropertyChanged("StartDate");
                }
            }
        }

        [DataMember]
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (!EndDate.Equals(value))
                {
                    _endDate = value;
                    RaisePropertyChanged("EndDate");
                }
            }
        }

        #endregion // Fields for DataContract serialization

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called by each setter after its field changes; without subscribers it does nothing.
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
