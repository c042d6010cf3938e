/*
 * Represents one site's demand level for a date as a Record-based data contract that notifies on
 * change and can be saved through SQL parameters. The id lives in the base RecordId and is exposed
 * as SiteDemandLevelId. The other values sit in private fields whose setters call the inherited
 * RaisePropertyChanged only on a real change. SqlParameters sends just seven stored values. The
 * two name strings, the IsDeleted, IsNew and IsChanged flags and the history object travel only in
 * the serialized contract. No setter touches those flags, so whatever marks a row as new, changed
 * or deleted must set them itself.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteDemandLevel : Record
    {
        /// <summary>
        /// DemandLevelName and SystemDemandLevelName have constants here but are not among the
        /// parameters SqlParameters sends.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteDemandLevelId = "SiteDemandLevelId";
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string DemandLevelId = "DemandLevelId";
            public const string DemandLevelName = "DemandLevelName";
            public const string SystemDemandLevelId = "SystemDemandLevelId";
            public const string TotalTypeId = "TotalTypeId";
            public const string UserDateUpdated = "UserDateUpdated";
            public const string SystemDemandLevelName = "SystemDemandLevelName";
        }

        /// <summary>
        /// The id is the input-output parameter, taken from NullableRecordId. SystemDemandLevelId
        /// and UserDateUpdated are passed as nullable types, so an unset value stays null instead
        /// of becoming 0 or DateTime.MinValue.
        /// </summary>
        public override SqlParameter[] SqlParameters()
		{
		    return new[]
		    {
                Utilities.MakeInputOutputParameter<Nullable<long>>("SiteDemandLevelId", NullableRecordId),
		    	Utilities.MakeInputParameter<int>("SiteId", SiteId),
		    	Utilities.MakeInputParameter<DateTime>("Date", Date),
		    	Utilities.MakeInputParameter<int>("DemandLevelId", DemandLevelId),
		    	Utilities.MakeInputParameter<Nullable<int>>("SystemDemandLevelId", SystemDemandLevelId),
		    	Utilities.MakeInputParameter<int>("TotalTypeId", TotalTypeId),
		    	Utilities.MakeInputParameter<Nullable<DateTime>>("UserDateUpdated", UserDateUpdated),
		    };
		}
		
	    private int _siteId;
		private DateTime _date;
		private int _demandLevelId;
		private string _demandLevelName;
		private int? _systemDemandLevelId;
		private int _totalTypeId;
		private DateTime? _userDateUpdated;
		private string _systemDemandLevelName;
	    private bool _isDeleted;
	    private bool _isNew;
	    private bool _isChanged;
	    private SiteDemandLevelHistory _siteDemandLevelHistory;

	    [DataMember]
		public int SiteDemandLevelId
		{
            // The id is stored in the base as RecordId and converted to int through
            // Utilities.ToInt on every read.
            get { return Utilities.ToInt(RecordId); }
            // There is no equality check, so re-assigning the current id still raises
            // SiteDemandLevelId.
            set { RecordId = value; RaisePropertyChanged("SiteDemandLevelId"); }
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
		public DateTime Date
		{
			get { return _date; }
			set
			{
				// DateTime.Equals compares ticks and ignores Kind. Replacing a Local date with a
				// Utc date of the same ticks is treated as unchanged, so the old Kind is kept and
				// nothing is raised.
				if (!Date.Equals(value))
				{
					_date = value;
					RaisePropertyChanged("Date");
				}
			}
		}
		 
		[DataMember]
		public int DemandLevelId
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
        
        [DataMember]
        public int? SystemDemandLevelId
        {
            get { return _systemDemandLevelId; }
            set
            {
                if (!SystemDemandLevelId.Equals(value))
                {
                    _systemDemandLevelId = value;
                    RaisePropertyChanged("SystemDemandLevelId");
                }
            }
        }
		 
		[DataMember]
		public int TotalTypeId
		{
			get { return _totalTypeId; }
			set
			{
				if (!TotalTypeId.Equals(value))
				{
					_totalTypeId = value;
					RaisePropertyChanged("TotalTypeId");
				}
			}
		}
		
		[DataMember]
		public DateTime? UserDateUpdated
		{
			get { return _userDateUpdated; }
			set
			{
				// Null to null counts as equal. A date to null, or null to a date, is a change and
				// raises the event.
				if (!UserDateUpdated.Equals(value))
				{
					_userDateUpdated = value;
					RaisePropertyChanged("UserDateUpdated");
				}
			}
		}
        
		[DataMember]
		public string SystemDemandLevelName
		{
			get { return _systemDemandLevelName; }
			set
			{
				if (!ReferenceEquals(SystemDemandLevelName, value))
				{
					_systemDemandLevelName = value;
					RaisePropertyChanged("SystemDemandLevelName");
				}
			}
		}

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }
        
        [DataMember]
        public bool IsNew
        {
            get { return _isNew; }
            set
            {
                if (!IsNew.Equals(value))
                {
                    _isNew = value;
                    RaisePropertyChanged("IsNew");
                }
            }
        }
        
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        /// <summary>
        /// The history object is compared by reference. Assigning a different instance raises the
        /// event even if its contents match, while changes made inside the current instance raise
        /// nothing here.
        /// </summary>
        [DataMember]
        public SiteDemandLevelHistory SiteDemandLevelHistory
        {
            get { return _siteDemandLevelHistory; }
            set
            {
                if (!ReferenceEquals(SiteDemandLevelHistory, value))
                {
                    _siteDemandLevelHistory = value;
                    RaisePropertyChanged("SiteDemandLevelHistory");
                }
            }
        }
    }
}
