/*
 * Carries a distribution channel's numeric ID and display name for serialization and data binding.
 * Its own RaisePropertyChanged fires whenever a setter finds a new value. ColumnNames gives the
 * two column names it maps to.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DistributionChannel : INotifyPropertyChanged
    {
        #region Private fields

        private int _distributionChannelId;
        private string _displayName;

        #endregion // Private fields

        #region Fields for DataContract serialization

        [DataMember]
        public int DistributionChannelId
        {
            get { return _distributionChannelId; }
            set
            {
                // The ID compares with Equals, so reassigning the same number raises nothing,
                // while the display name setter compares by reference.
                if (!DistributionChannelId.Equals(value))
                {
                    _distributionChannelId = value;
                    RaisePropertyChanged("DistributionChannelId");
                }
            }
        }

        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (!ReferenceEquals(DisplayName, value))
                {
                    _displayName = value;
                    RaisePropertyChanged("DisplayName");
                }
            }
        }

        #endregion // Fields for DataContract serialization

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the event field is null, and the call is skipped.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion // INotifyPropertyChanged implementation
        #region Fields for Linq2Sql mapping
        /// <summary>
        /// Both names equal their property names, and DistributionChannelId is the same string
        /// Materialisation uses for its own column.
        /// </summary>
        public static class ColumnNames
        {
            public const string DistributionChannelId = "DistributionChannelId";
            public const string DisplayName = "DisplayName";
        }
        #endregion // Fields for Linq2Sql mapping
    }
}
