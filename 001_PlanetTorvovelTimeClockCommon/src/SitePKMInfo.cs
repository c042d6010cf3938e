/*
 * Groups six lists about a site (demands, events, site and PMS day markers, metadata and seasons)
 * into one serializable object that raises PropertyChanged. The class holds and hands back the
 * list objects and does not copy them or look at their contents. All six lists start as null, and
 * a list counts as changed only when a different list object is assigned.
 */
#region Namespaces

using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SitePKMInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// No field is initialised, so each list is null until a caller assigns one.
        /// </summary>
        private List<SiteDemand> _siteDemands;
        private List<SiteEvent> _siteEvents;
        private List<SiteDayMarker> _siteDaymarkers;
        private List<PmsDayMarker> _pmsDayMarkers;
        private List<SiteMetaData> _siteMetaDatas;
        private List<SiteSeason> _siteSeasonInfos;

        /// <summary>
        /// This leaves every list null, so readers must test for null before enumerating.
        /// DataContractSerializer does not call this constructor when deserializing.
        /// </summary>
        public SitePKMInfo()
        { }

        [DataMember]
        public List<SiteDemand> SiteDemands
        {
            get
            {
                return this._siteDemands;
            }
            set
            {
                // The comparison is by reference, so adding or removing demands in the current
                // list raises no event. Only assigning a different list object does.
                if (!object.ReferenceEquals(this.SiteDemands, value))
                {
                    this._siteDemands = value;
                    this.RaisePropertyChanged("SiteDemands");
                }
            }
        }

        [DataMember]
        public List<SiteEvent> SiteEvents
        {
            get
            {
                return this._siteEvents;
            }
            set
            {
                if (!object.ReferenceEquals(this.SiteEvents, value))
                {
                    this._siteEvents = value;
                    this.RaisePropertyChanged("SiteEvents");
                }
            }
        }

        [DataMember]
        public List<SiteDayMarker> SiteDaymarkers
        {
            get
            {
                return this._siteDaymarkers;
            }
            set
            {
                // The event name is the property's own spelling, SiteDaymarkers, with a lower-case
                // m, which differs from PmsDayMarkers.
                if (!object.ReferenceEquals(this.SiteDaymarkers, value))
                {
                    this._siteDaymarkers = value;
                    this.RaisePropertyChanged("SiteDaymarkers");
                }
            }
        }

        [DataMember]
        public List<PmsDayMarker> PmsDayMarkers
        {
            get
            {
                return this._pmsDayMarkers;
            }
            set
            {
                if (!object.ReferenceEquals(this.PmsDayMarkers, value))
                {
                    this._pmsDayMarkers = value;
                    this.RaisePropertyChanged("PmsDayMarkers");
                }
            }
        }

        [DataMember]
        public List<SiteMetaData> SiteMetaDatas
        {
            get
            {
                return this._siteMetaDatas;
            }
            set
            {
                if (!object.ReferenceEquals(this.SiteMetaDatas, value))
                {
                    this._siteMetaDatas = value;
                    this.RaisePropertyChanged("SiteMetaDatas");
                }
            }
        }

        [DataMember]
        public List<SiteSeason> SiteSeasonInfos
        {
            get
            {
                return this._siteSeasonInfos;
            }
            set
            {
                // Assigning the list already held, or null over null, is ignored.
                if (!object.ReferenceEquals(this.SiteSeasonInfos, value))
                {
                    this._siteSeasonInfos = value;
                    this.RaisePropertyChanged("SiteSeasonInfos");
                }
            }
        }

        #region "INotifyPropertyChanged implementation"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is called only from the setters, after the new list has been stored.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no handler attached the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
