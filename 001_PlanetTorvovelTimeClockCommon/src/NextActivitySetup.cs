/*
 * Holds the next-activity settings for one classification: its id, its classification and text
 * strings, and a next-meeting duration. It is a data-contract object that implements
 * INotifyPropertyChanged directly instead of deriving from Record. Each setter stores the value
 * and raises PropertyChanged only when it differs, so repeated assignments from bindings stay
 * silent. There is no SqlParameters method, and ColumnNames lists one column name for each of the
 * four properties.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class NextActivitySetup : INotifyPropertyChanged
    {
        private int _classificationId;

        private string _classification;

        private string _classificationText;

        /// <summary>
        /// Plain integer; this class fixes no unit for it.
        /// </summary>
        private int _nextMeetingDuration;

        [DataMember]
        public int ClassificationId
        {
            get { return _classificationId; }
            set
            {
                // int.Equals compares by value, so setting the same id raises nothing.
                if (ClassificationId.Equals(value) == false)
                {
                    _classificationId = value;
                    RaisePropertyChanged("ClassificationId");
                }
            }
        }

        [DataMember]
        public string Classification
        {
            get { return _classification; }
            set
            {
                if (Classification != value)
                {
                    _classification = value;
                    RaisePropertyChanged("Classification");
                }
            }
        }

        [DataMember]
        public string ClassificationText
        {
            get { return _classificationText; }
            set
            {
                if (ClassificationText != value)
                {
                    _classificationText = value;
                    RaisePropertyChanged("ClassificationText");
                }
            }
        }

        [DataMember]
        public int NextMeetingDuration
        {
            get { return _nextMeetingDuration; }
            set
            {
                if (NextMeetingDuration.Equals(value) == false)
                {
                    _nextMeetingDuration = value;
                    RaisePropertyChanged("NextMeetingDuration");
                }
            }
        }



        #region INotifyPropertyChanged Members

        /// <summary>
        /// Keeps handler references out of field-based serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises only when at least one handler is attached. The setters call it after the field
        /// has changed, so handlers read the new value.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion  INotifyPropertyChanged Members


        #region Column names

        /// <summary>
        /// Unlike the ColumnNames classes elsewhere in the document, this one is not static, though
        /// it holds only constants.
        /// </summary>
        public class ColumnNames
        {
            public const string ClassificationId = "ClassificationId";
            public const string Classification = "Classification";
            public const string ClassificationText = "ClassificationText";
            public const string NextMeetingDuration = "NextMeetingDuration";
        }
        #endregion Column names
    }
}
