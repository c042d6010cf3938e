/*
 * Holds a named yield event for a site as a Record whose id lives in the inherited RecordId, with
 * setters that raise PropertyChanged on change. SqlParameters sends the id, site and name, while
 * IsDeleted and IsChanged are serialized but are not among the parameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class YieldEvent : Record
    {
        #region Members

        int _siteId;
        string _name;

        bool _isDeleted;
        bool _isChanged;

        #endregion

        #region Properties

        public static class ColumnNames
        {
            public const string YieldEventId = "YieldEventId";
            public const string SiteId = "SiteId";
            public const string Name = "Name";
        };
        
        public override SqlParameter[] SqlParameters()
        {
            // The id goes as an input-output parameter built from NullableRecordId, the site and
            // name as input parameters, with names matching ColumnNames.
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter("YieldEventId", NullableRecordId),
                Utilities.MakeInputParameter("SiteId", SiteId),
                Utilities.MakeInputParameter("Name", Name)
            };
        }  
      
        [DataMember]
        public int YieldEventId
        {
            // Converted from RecordId with Utilities.ToInt; the setter has no equality check and
            // raises PropertyChanged even when the id is unchanged.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("YieldEventId");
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
        public string Name
        {
            get { return _name; }
            set
            {
                // Compared by reference, so an equal string in a different instance still raises
                // the event.
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        
        /// <summary>
        /// IsDeleted and IsChanged are set only by callers; the class never changes them itself.
        /// </summary>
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
        
        #endregion
    }
}
