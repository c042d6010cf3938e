/*
 * Carries one row of values for data-contract transfer and binding: a site id, three groups that
 * each pair an id with a name and a display index (RosterCentreId with RCName and RCDisplayIndex,
 * CentreId with CName and CDisplayIndex, SubCentreId with SCName and SCDisplayIndex), and a
 * decimal EveragePoint. Every setter checks the new value against the current one and raises
 * PropertyChanged only on a change. The three id properties notify under their literal property
 * names, every other property under its ColumnNames constant.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class GuestFeedback : INotifyPropertyChanged
    {
        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // int Equals: assigning the current SiteId, including the default 0 on a new
                // object, raises nothing.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged(ColumnNames.SiteId);
                }
            }
        }

        private int _rosterCentreId;
        [DataMember]
        public int RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }
        private string _rCName;
        [DataMember]
        public string RCName
        {
            get { return _rCName; }
            set
            {
                // String != compares contents ordinally, so a new string with the same characters
                // is no change, while "A" to "a" is a change; null to "" also counts as a change.
                if ((RCName != value))
                {
                    _rCName = value;
                    RaisePropertyChanged(ColumnNames.RCName);
                }
            }
        }
        private int _rCDisplayIndex;
        [DataMember]
        public int RCDisplayIndex
        {
            get { return _rCDisplayIndex; }
            set
            {
                // A plain int with no range check; negative display indexes are stored as given.
                if (!RCDisplayIndex.Equals(value))
                {
                    _rCDisplayIndex = value;
                    RaisePropertyChanged(ColumnNames.RCDisplayIndex);
                }
            }
        }

        private int _centreId;
        [DataMember]
        public int CentreId
        {
            get { return _centreId; }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        private string _cName;
        [DataMember]
        public string CName
        {
            get { return _cName; }
            set
            {
                if ((CName != value))
                {
                    _cName = value;
                    RaisePropertyChanged(ColumnNames.CName);
                }
            }
        }

        private int _cDisplayIndex;
        [DataMember]
        public int CDisplayIndex
        {
            get { return _cDisplayIndex; }
            set
            {
                if (!CDisplayIndex.Equals(value))
                {
                    _cDisplayIndex = value;
                    RaisePropertyChanged(ColumnNames.CDisplayIndex);
                }
            }
        }

        private int _subCentreId;
        [DataMember]
        public int SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }

        private string _sCName;
        [DataMember]
        public string SCName
        {
            get { return _sCName; }
            set
            {
                if ((SCName != value))
                {
                    _sCName = value;
                    RaisePropertyChanged(ColumnNames.SCName);
                }
            }
        }
        private int _sCDisplayIndex;
        [DataMember]
        public int SCDisplayIndex
        {
            get { return _sCDisplayIndex; }
            set
            {
                if (!SCDisplayIndex.Equals(value))
                {
                    _sCDisplayIndex = value;
                    RaisePropertyChanged(ColumnNames.SCDisplayIndex);
                }
            }
        }

        private decimal _everagePoint;
        [DataMember]
        public decimal EveragePoint
        {
            get { return _everagePoint; }
            set
            {
                // decimal Equals ignores trailing zeros: 4.5 and 4.50 are equal, so no
                // notification is raised.
                if (!EveragePoint.Equals(value))
                {
                    _everagePoint = value;
                    RaisePropertyChanged(ColumnNames.EveragePoint);
                }
            }
        }

        /// <summary>
        /// The id constants end in "ID" ("RosterCentreID", "CentreID", "SubCentreID") while their
        /// setters raise "RosterCentreId" and similar, so a listener filtering on these constants
        /// never matches an id change.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string RosterCentreId = "RosterCentreID";
            public const string RCName = "RCName";
            public const string RCDisplayIndex = "RCDisplayIndex";
            public const string CentreId = "CentreID";
            public const string CName = "CName";
            public const string CDisplayIndex = "CDisplayIndex";
            public const string SubCentreId = "SubCentreID";
            public const string SCName = "SCName";
            public const string SCDisplayIndex = "SCDisplayIndex";
            public const string EveragePoint = "EveragePoint";
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs handlers synchronously on the caller's thread; with no subscribers the new value is
        /// stored silently.
        /// </summary>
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
