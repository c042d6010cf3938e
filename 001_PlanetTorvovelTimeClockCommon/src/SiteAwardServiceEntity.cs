/*
 * Pairs a site with an award by id and carries the award's name, with a nullable key of its own;
 * each setter stores and raises PropertyChanged only when the new value differs from the current
 * one.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteAwardServiceEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// The key column is spelled "SiteAwardID", while the other names match their properties
        /// exactly.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteAwardId = "SiteAwardID";
            public const string SiteId = "SiteId";
            public const string AwardId = "AwardId";
            public const string AwardName = "AwardName";
        }
        /// <summary>
        /// Unlike SiteId and AwardId, the key is nullable, so an entity can exist with no
        /// SiteAwardId at all.
        /// </summary>
        private Nullable<long> _siteAwardId;
        private int _siteId;
        private int _awardId;
        private string _awardName;


        [DataMember]
        public Nullable<long> SiteAwardId
        {
            get { return _siteAwardId; }
            set
            {
                // Nullable Equals treats two nulls as equal and a null against any value as
                // different, so clearing an unset key raises nothing while clearing a set one
                // raises SiteAwardId.
                if (!SiteAwardId.Equals(value))
                {
                    _siteAwardId = value;
                    RaisePropertyChanged("SiteAwardId");
                }
            }
        }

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

        [DataMember]
        public int AwardId
        {
            get { return _awardId; }
            set 
            { 
                if (!AwardId.Equals(value))
                {
                    _awardId = value;
                    RaisePropertyChanged("AwardId");
                }        
            }
        }

        [DataMember]
        public string AwardName
        {
            get { return _awardName; }
            set
            {
                // Reference comparison, so equal text in a new string instance still raises
                // AwardName.
                if (!ReferenceEquals(AwardName, value))
                {
                    _awardName = value;
                    RaisePropertyChanged("AwardName");
                }
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires a property changed event
        /// </summary>
        /// <param name="propertyName">Property name</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
