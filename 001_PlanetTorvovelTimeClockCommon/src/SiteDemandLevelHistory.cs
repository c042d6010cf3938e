/*
 * Records one change of a site's demand level. It holds the site, the date, the level id in
 * effect, a description, the old, new and recommended level ids with their names, and an update
 * status. It is a Record that can be serialized and raises change notifications, with its id kept
 * in the base RecordId. Each value setter guards the store and the PropertyChanged call behind a
 * comparison with the current value. SqlParameters sends the id, the current level id, the
 * description, the old, new and recommended level ids, and the status. The site, the date and the
 * level names are not sent.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteDemandLevelHistory : Record
    {
        private int _siteId;
        private DateTime _date;
        private int _siteDemandLevelId;
        private string _description;
        private int? _oldDemandLevelId;
        private string _oldDemandLevelName;
        private int? _newDemandLevelId;
        private string _newDemandLevelName;
        private string _updateStatus;
        private int? _recommendedDemandLevelId;
        private string _recommendedDemandLevelName;

        [DataMember]
        public int SiteDemandLevelHistoryId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Assigns and raises on every call; there is no change check for the id.
                RecordId = value;
                RaisePropertyChanged("SiteDemandLevelHistoryId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // SiteId is held on the object but not passed to SQL, so changing it alone does
                // not alter what SqlParameters produces.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime.Equals compares ticks only, so changing just the Kind of Date with the
                // same ticks, such as Local to Utc, raises nothing and keeps the old Kind.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        [DataMember]
        public int SiteDemandLevelId
        {
            // SiteDemandLevelId is a non-nullable int, so it reads 0 when never set, unlike the
            // nullable old, new and recommended ids, which read null.
            get { return _siteDemandLevelId; }
            set
            {
                if (!SiteDemandLevelId.Equals(value))
                {
                    _siteDemandLevelId = value;
                    RaisePropertyChanged("SiteDemandLevelId");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                // Description is compared by reference, so an equal string held in a new instance
                // still raises Description.
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public int? OldDemandLevelId
        {
            get { return _oldDemandLevelId; }
            set
            {
                if (!ReferenceEquals(OldDemandLevelId, value))
                {
                    _oldDemandLevelId = value;
                    RaisePropertyChanged("OldDemandLevelId");
                }
            }
        }

        /// <summary>
        /// Each level name is stored independently of its id, here and for the new and recommended
        /// levels; nothing in this class keeps a name in step with its id.
        /// </summary>
        [DataMember]
        public string OldDemandLevelName
        {
            get { return _oldDemandLevelName; }
            set
            {
                if (!ReferenceEquals(OldDemandLevelName, value))
                {
                    _oldDemandLevelName = value;
                    RaisePropertyChanged("OldDemandLevelName");
                }
            }
        }

        [DataMember]
        public int? NewDemandLevelId
        {
            get { return _newDemandLevelId; }
            set
            {
                if (!ReferenceEquals(NewDemandLevelId, value))
                {
                    _newDemandLevelId = value;
                    RaisePropertyChanged("NewDemandLevelId");
                }
            }
        }

        [DataMember]
        public string NewDemandLevelName
        {
            get { return _newDemandLevelName; }
            set
            {
                if (!ReferenceEquals(NewDemandLevelName, value))
                {
                    _newDemandLevelName = value;
                    RaisePropertyChanged("NewDemandLevelName");
                }
            }
        }

        [DataMember]
        public string UpdateStatus
        {
            get { return _updateStatus; }
            set
            {
                // UpdateStatus is a free string; no set of allowed values is enforced here.
                if (!ReferenceEquals(UpdateStatus, value))
                {
                    _updateStatus = value;
                    RaisePropertyChanged("UpdateStatus");
                }
            }
        }

        [DataMember]
        public int? RecommendedDemandLevelId
        {
            get { return _recommendedDemandLevelId; }
            set
            {
                if (!ReferenceEquals(RecommendedDemandLevelId, value))
                {
                    _recommendedDemandLevelId = value;
                    RaisePropertyChanged("RecommendedDemandLevelId");
                }
            }
        }

        [DataMember]
        public string RecommendedDemandLevelName
        {
            get { return _recommendedDemandLevelName; }
            set
            {
                if (!ReferenceEquals(RecommendedDemandLevelName, value))
                {
                    _recommendedDemandLevelName = value;
                    RaisePropertyChanged("RecommendedDemandLevelName");
                }
            }
        }

        /// <summary>
        /// Builds seven parameters in order: the id as an input-output parameter from
        /// NullableRecordId, then SiteDemandLevelId, Description, OldDemandLevelId,
        /// NewDemandLevelId, UpdateStatus and RecommendedDemandLevelId. SiteId, Date and the three
        /// level names are not sent, although ColumnNames lists them.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            SqlParameter[] parameters =
            {
                Utilities.MakeInputOutputParameter("SiteDemandLevelHistoryId", NullableRecordId),
                Utilities.MakeInputParameter("SiteDemandLevelId", SiteDemandLevelId),
                Utilities.MakeInputParameter("Description", Description),
                Utilities.MakeInputParameter("OldDemandLevelId", OldDemandLevelId),
                Utilities.MakeInputParameter("NewDemandLevelId", NewDemandLevelId),
                Utilities.MakeInputParameter("UpdateStatus", UpdateStatus),
                Utilities.MakeInputParameter("RecommendedDemandLevelId", RecommendedDemandLevelId),                
            };

            return parameters;
        }

        /// <summary>
        /// Holds twelve column name strings, the id plus the eleven data properties. SqlParameters
        /// repeats some of these values as literals rather than using the constants, so editing one
        /// does not change the other.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteDemandLevelHistoryId = "SiteDemandLevelHistoryId";
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string SiteDemandLevelId = "SiteDemandLevelId";
            public const string Description = "Description";
            public const string OldDemandLevelId = "OldDemandLevelId";
            public const string OldDemandLevelName = "OldDemandLevelName";
            public const string NewDemandLevelId = "NewDemandLevelId";
            public const string NewDemandLevelName = "NewDemandLevelName";
            public const string UpdateStatus = "UpdateStatus";
            public const string RecommendedDemandLevelId = "RecommendedDemandLevelId";
            public const string RecommendedDemandLevelName = "RecommendedDemandLevelName"; 
        }
    }
}
