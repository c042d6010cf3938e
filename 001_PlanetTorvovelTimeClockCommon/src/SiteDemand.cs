/*
 * Holds one site's demand record for one date entry as a serializable, change-notifying object. It
 * carries 7-day and 3-day demand and rate averages, site and system demand levels, yield-event
 * flags, creation and update stamps, and a list of demand-level history entries with a separate
 * latest entry. Each setter compares the new value with the current one and raises PropertyChanged
 * under a ColumnNames constant or a literal name. The comparison differs by property: value
 * equality for most, reference equality for the lists, the history entry and several nullable
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    [DataContract]
    public class SiteDemand : INotifyPropertyChanged {
        /// <summary>
        /// Constants match the property names and serve as the event names; HistoryList and
        /// HistoryLast have no constant and use literals instead.
        /// </summary>
        public static class ColumnNames {
            public const string DateEntry = "DateEntry";
            public const string SiteId = "SiteId";
            public const string AverageDailyDemand7 = "AverageDailyDemand7";
            public const string AverageRate7 = "AverageRate7";
            public const string AverageDailyDemand3 = "AverageDailyDemand3";
            public const string AverageRate3 = "AverageRate3";
            public const string SiteDemandLevelId = "SiteDemandLevelId";
            public const string SystemDemandLevelId = "SystemDemandLevelId";
            public const string TotalTypeId = "TotalTypeId";
            public const string UserDateUpdated = "UserDateUpdated";
            public const string DayMarkerRate = "DayMarkerRate";
            public const string DateCreated = "DateCreated";
            public const string DateUpdated = "DateUpdated";
            public const string IsYieldEvent = "IsYieldEvent";
            public const string IsYieldEventLastYear = "IsYieldEventLastYear";
            public const string AverageRevPAR4Weeks = "AverageRevPAR4Weeks";
        }

        private DateTime _dateEntry;

        [DataMember]
        public DateTime DateEntry {
            get {
                return _dateEntry;
            }
            set {
                // DateTime.Equals compares ticks only, so a value differing only in Kind (local
                // versus UTC) at the same tick count is treated as no change.
                if (!DateEntry.Equals(value)) {
                    _dateEntry = value;
                    RaisePropertyChanged(ColumnNames.DateEntry);
                }
            }
        }

        private int _siteId;

        [DataMember]
        public int SiteId {
            get {
                return _siteId;
            }
            set {
                if (!SiteId.Equals(value)) {
                    _siteId = value;
                    RaisePropertyChanged(ColumnNames.SiteId);
                }
            }
        }

        private decimal _averageDailyDemand7;

        [DataMember]
        public decimal AverageDailyDemand7 {
            get {
                return _averageDailyDemand7;
            }
            set {
                // Value comparison on decimal ignores trailing zeros: assigning 12.50 when 12.5 is
                // held raises nothing.
                if (!AverageDailyDemand7.Equals(value)) {
                    _averageDailyDemand7 = value;
                    RaisePropertyChanged(ColumnNames.AverageDailyDemand7);
                }
            }
        }

        private decimal _averageRate7;

        [DataMember]
        public decimal AverageRate7 {
            get {
                return _averageRate7;
            }
            set {
                if (!AverageRate7.Equals(value)) {
                    _averageRate7 = value;
                    RaisePropertyChanged(ColumnNames.AverageRate7);
                }
            }
        }

        private decimal _averageDailyDemand3;

        [DataMember]
        public decimal AverageDailyDemand3 {
            get {
                return _averageDailyDemand3;
            }
            set {

                // Same value test as the 7-day average, applied to the 3-day figure.
                if (!AverageDailyDemand3.Equals(value)) {
                    _averageDailyDemand3 = value;
                    RaisePropertyChanged(ColumnNames.AverageDailyDemand3);
                }
            }
        }

        private decimal _averageRate3;

        [DataMember]
        public decimal AverageRate3 {
            get {
                return _averageRate3;
            }
            set {
                if (!AverageRate3.Equals(value)) {
                    _averageRate3 = value;
                    RaisePropertyChanged(ColumnNames.AverageRate3);
                }
            }
        }

        private int _siteDemandLevelId;

        [DataMember]
        public int SiteDemandLevelId {
            get {
                return _siteDemandLevelId;
            }
            set {
                // A plain int, so it defaults to 0 before being set, unlike the nullable system
                // level below, which defaults to null.
                if (!SiteDemandLevelId.Equals(value)) {

                    _siteDemandLevelId = value;
                    RaisePropertyChanged(ColumnNames.SiteDemandLevelId);
                }
            }
        }

        private int? _systemDemandLevelId;

        [DataMember]
        public int? SystemDemandLevelId {
            get {
                return _systemDemandLevelId;
            }
            set {
                // Nullable Equals compares by value: null over null and 3 over 3 both count as no
                // change, while null over 3 raises the event.
                if (!SystemDemandLevelId.Equals(value)) {
                    _systemDemandLevelId = value;
                    RaisePropertyChanged(ColumnNames.SystemDemandLevelId);
                }
            }
        }

        private int? _totalTypeId;

        [DataMember]
        public int? TotalTypeId {
            get {
                return _totalTypeId;
            }
            set {
                // Same nullable value test as SystemDemandLevelId.
                if (!TotalTypeId.Equals(value)) {
                    _totalTypeId = value;
                    RaisePropertyChanged(ColumnNames.TotalTypeId);
                }
            }
        }

        private DateTime? _userDateUpdated;

        [DataMember]
        public DateTime? UserDateUpdated {
            get {
                return _userDateUpdated;
            }
            set {
                // Nullable DateTime compared by value, so the same tick count assigned again
                // raises nothing.
                if (!UserDateUpdated.Equals(value)) {
                    _userDateUpdated = value;
                    RaisePropertyChanged(ColumnNames.UserDateUpdated);
                }
            }
        }

        private decimal _dayMarkerRate;

        [DataMember]
        public decimal DayMarkerRate {
            get {
                return _dayMarkerRate;
            }
            set {
                if (!DayMarkerRate.Equals(value)) {
                    _dayMarkerRate = value;
                    RaisePropertyChanged(ColumnNames.DayMarkerRate);
                }
            }
        }

        private DateTime? _dateCreated;

        [DataMember]
        public DateTime? DateCreated {
            get {
                return _dateCreated;
            }
            set {
                // ReferenceEquals boxes each nullable DateTime separately. Two non-null values,
                // even equal ones, therefore never match, and every non-null assignment raises the
                // event. Null over null matches and raises nothing.
                if (!Object.ReferenceEquals(DateCreated, value)) {
                    _dateCreated = value;
                    RaisePropertyChanged(ColumnNames.DateCreated);
                }
            }
        }

        private DateTime? _dateUpdated;

        [DataMember]
        public DateTime? DateUpdated {
            get {
                return _dateUpdated;
            }
            set {
                // Same boxing behaviour as DateCreated: an equal non-null value still notifies.
                if (!Object.ReferenceEquals(DateUpdated, value)) {
                    _dateUpdated = value;
                    RaisePropertyChanged(ColumnNames.DateUpdated);
                }
            }
        }

        private bool? _isYieldEvent;

        [DataMember]
        public bool? IsYieldEvent {
            get {
                return _isYieldEvent;
            }
            set {
                // Boxed bool? values are compared by reference, so re-assigning true over true
                // still raises the event, while null over null does not.
                if (!Object.ReferenceEquals(IsYieldEvent, value)) {
                    _isYieldEvent = value;
                    RaisePropertyChanged(ColumnNames.IsYieldEvent);
                }
            }
        }

        private bool? _isYieldEventLastYear;

        [DataMember]
        public bool? IsYieldEventLastYear {
            get {
                return _isYieldEventLastYear;
            }
            set {
                // Same reference comparison as IsYieldEvent.
                if (!Object.ReferenceEquals(IsYieldEventLastYear, value)) {
                    _isYieldEventLastYear = value;
                    RaisePropertyChanged(ColumnNames.IsYieldEventLastYear);
                }
            }
        }

        private List<SiteDemandLevelHistory> _historyList;

        [DataMember]
        public List<SiteDemandLevelHistory> HistoryList {
            get {
                return _historyList;
            }
            set {
                // Only assigning a different list instance notifies; editing items inside the
                // current list raises nothing from this class.
                if (!Object.ReferenceEquals(HistoryList, value)) {
                    _historyList = value;
                    RaisePropertyChanged("HistoryList");
                }
            }
        }

        private SiteDemandLevelHistory _historyLast;

        [DataMember]
        public SiteDemandLevelHistory HistoryLast {
            get {
                return _historyLast;
            }
            set {
                // HistoryLast is stored independently of HistoryList; nothing here keeps it equal
                // to any element of the list.
                if (!Object.ReferenceEquals(HistoryLast, value)) {
                    _historyLast = value;
                    RaisePropertyChanged("HistoryLast");
                }
            }
        }

        private decimal? _averageRevPAR4Weeks;

        [DataMember]
        public decimal? AverageRevPAR4Weeks {
            get {
                return _averageRevPAR4Weeks;
            }
            set {
                // Boxed decimal? values compared by reference: an equal non-null average assigned
                // again still raises the event.
                if (!Object.ReferenceEquals(AverageRevPAR4Weeks, value)) {
                    _averageRevPAR4Weeks = value;
                    RaisePropertyChanged(ColumnNames.AverageRevPAR4Weeks);
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoked after each backing field is written; without a subscriber nothing is raised.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
