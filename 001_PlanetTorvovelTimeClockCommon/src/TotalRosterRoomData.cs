/*
 * Holds three whole-number counts for one weekday, the weekday id, total stays and total
 * checkouts, as a serialisable object with change notification. Each setter stores and notifies
 * only when its value changes.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract()]
    public class TotalRosterRoomData
       : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// All three start at 0 because the constructor assigns nothing.
        /// </summary>
        private int _weekdayId;
        private int _totalStays;
        private int _totalCheckouts;

        public TotalRosterRoomData()
        {
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no handler is attached to PropertyChanged.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int WeekdayId
        {
            get { return _weekdayId; }
            set
            {
                // Equal values are ignored, so assigning the current weekday id raises no event.
                if ((WeekdayId.Equals(value) == false))
                {
                    _weekdayId = value;
                    RaisePropertyChanged("WeekdayId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int TotalStays
        {
            get { return _totalStays; }
            set
            {
                if ((TotalStays.Equals(value) == false))
                {
                    _totalStays = value;
                    RaisePropertyChanged("TotalStays");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int TotalCheckouts
        {
            get { return _totalCheckouts; }
            set
            {
                // Counts are not range checked, so a negative value is stored and announced like
                // any other change.
                if ((TotalCheckouts.Equals(value) == false))
                {
                    _totalCheckouts = value;
                    RaisePropertyChanged("TotalCheckouts");
                }
            }
        }
    }
}
