/*
 * Records, for one site and date, an optional yield profile rate, rate, yield profile and demand
 * level, each with its name where one applies. The type is a data contract that notifies on
 * change. Each setter compares the incoming value with the current one and stores it and raises
 * PropertyChanged only when they differ. ColumnNames gives the matching column name strings.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteDayMarker : INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor leaves every field at its default: SiteId 0, Date at DateTime.MinValue,
        /// and all nullable and string members null.
        /// </summary>
        public SiteDayMarker()
        {
        }

        private int _siteId;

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

        private DateTime _date;

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime.Equals compares ticks only. Assigning the same instant with a different
                // Kind is treated as no change, and the old Kind stays.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// The nullable ids let "no value" (null) be told apart from an id of 0. Nullable equality
        /// sees null and 0 as different, so either change raises a notification.
        /// </summary>
        private int? _yieldProfileRateId;

        [DataMember]
        public int? YieldProfileRateId
        {
            get { return _yieldProfileRateId; }
            set
            {
                if (!YieldProfileRateId.Equals(value))
                {
                    _yieldProfileRateId = value;
                    RaisePropertyChanged("YieldProfileRateId");
                }
            }
        }

        private decimal? _rate;

        [DataMember]
        public decimal? Rate
        {
            get { return _rate; }
            set
            {
                // A nullable decimal compares by value, ignoring scale. Storing 1.5 and then
                // setting 1.50 raises nothing and keeps 1.5.
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }

        private int? _yieldProfileId;

        [DataMember]
        public int? YieldProfileId
        {
            get { return _yieldProfileId; }
            set
            {
                if (!YieldProfileId.Equals(value))
                {
                    _yieldProfileId = value;
                    RaisePropertyChanged("YieldProfileId");
                }
            }
        }

        private string _yieldProfileName;

        [DataMember]
        public string YieldProfileName
        {
            get { return _yieldProfileName; }
            set
            {
                // Names are compared by reference. An equal string held in a different instance is
                // stored again and raises YieldProfileName.
                if (!ReferenceEquals(YieldProfileName, value))
                {
                    _yieldProfileName = value;
                    RaisePropertyChanged("YieldProfileName");
                }
            }
        }

        private int? _demandLevelId;

        [DataMember]
        public int? DemandLevelId
        {
            get { return _demandLevelId; }
            set
            {
                if (!DemandLevelId.Equals(value))
                {
                    _demandLevelId = value;
                    RaisePropertyChanged("DemandLevelId");
                }
            }
        }

        private string _demandLevelName;

        [DataMember]
        public string DemandLevelName
        {
            get { return _demandLevelName; }
            set
            {
                if (!ReferenceEquals(DemandLevelName, value))
                {
                    _demandLevelName = value;
                    RaisePropertyChanged("DemandLevelName");
                }
            }
        }

        /// <summary>
        /// Each string here spells its member's name exactly, including the "Id" casing, unlike the
        /// "ID" forms used by some of the other types.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string YieldProfileRateId = "YieldProfileRateId";
            public const string Rate = "Rate";
            public const string YieldProfileId = "YieldProfileId";
            public const string YieldProfileName = "YieldProfileName";
            public const string DemandLevelId = "DemandLevelId";
            public const string DemandLevelName = "DemandLevelName";
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Reading the event into a local first keeps a concurrent unsubscribe from turning the
            // delegate null between the check and the call.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
