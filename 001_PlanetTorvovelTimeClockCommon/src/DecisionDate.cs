/*
 * Carries a single decision date inside a decision batch, identified by a batch id and a date id.
 * The properties are data members, and each raises PropertyChanged only when its value actually
 * changes. The class also implements IPublisherData and exposes ColumnNames constants for its
 * three fields.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DecisionDate : System.ComponentModel.INotifyPropertyChanged, IPublisherData
    {
        private int _decisionBatchId;
        [DataMember]
        public int DecisionBatchId
        {
            get { return _decisionBatchId; }
            set
            {
                // Setting the same batch id again is a no-op and raises no notification.
                if (!DecisionBatchId.Equals(value))
                {
                    _decisionBatchId = value;
                    RaisePropertyChanged("DecisionBatchId");
                }
            }
        }

        private int _decisionDateId;
        [DataMember]
        public int DecisionDateId
        {
            get { return _decisionDateId; }
            set
            {
                if (!DecisionDateId.Equals(value))
                {
                    _decisionDateId = value;
                    RaisePropertyChanged("DecisionDateId");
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
                // Dates that differ only in DateTimeKind compare equal here, so changing only the
                // Kind raises no event.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed event.  Controls who subscribe to this event will be notified.
        /// </summary>
        /// <param name="propertyName">Name of the property that has been changed.</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // A null event means no subscribers, and raising is then skipped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// These constants match the property names, so they can stand in for string literals.
        /// </summary>
        public static class ColumnNames
        {
            public const string DecisionBatchId = "DecisionBatchId";
            public const string DecisionDateId = "DecisionDateId";
            public const string Date = "Date";
        }

        /// <summary>
        /// A public parameterless constructor, leaving all fields at their defaults: ids are 0 and
        /// Date is DateTime.MinValue.
        /// </summary>
        public DecisionDate() { }
    }
}
