/*
 * Holds one appointment's subject, body, start time and end time as a data-contract object that
 * raises PropertyChanged when a setter stores a value different from the current one.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Appointment : INotifyPropertyChanged
    {
        #region Private Vars
        private string _subject;
        private string _body;
        private DateTime _startTime;
        private DateTime _endTime;
        #endregion

        #region Properties
        [DataMember]
        public string Subject
        {
            get { return _subject; }
            set
            {
                // Strings are compared by reference, so an equal text held in a different string
                // instance is still stored and announced; only the same instance, or null over
                // null, is skipped.
                if (!ReferenceEquals(Subject, value))
                {
                    _subject = value;
                    RaisePropertyChanged("Subject");
                }
            }
        }
        [DataMember]
        public string Body
        {
            get { return _body; }
            set
            {
                if (!ReferenceEquals(Body, value))
                {
                    _body = value;
                    RaisePropertyChanged("Body");
                }
            }
        }
        [DataMember]
        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                // The DateTime inequality operator compares ticks only, so a value that differs
                // from the current one just in Kind counts as unchanged and is not stored.
                if (_startTime != value)
                {
                    _startTime = value;
                    RaisePropertyChanged("StartTime");
                }
            }
        }
        [DataMember]
        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    RaisePropertyChanged("EndTime");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
