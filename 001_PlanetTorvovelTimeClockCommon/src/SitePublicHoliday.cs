/*
 * Links a site to a public holiday by their ids and carries the holiday's name for display; the
 * link's own id is the base RecordId. SqlParameters sends that id as input-output, plus the two
 * ids as inputs; PublicHolidayName is not sent.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SitePublicHoliday : Record
    {

        public static class ColumnNames 
        {
            public const string SitePublicHolidayId = "SitePublicHolidayID";
            public const string SiteId = "SiteID";
            public const string PublicHolidayId = "PublicHolidayID";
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

        private int _publicHolidayId;
        [DataMember]
        public int PublicHolidayId
        {
            get { return _publicHolidayId; }
            set
            {
                if (!PublicHolidayId.Equals(value))
                {
                    _publicHolidayId = value;
                    RaisePropertyChanged("PublicHolidayId");
                }
            }
        }
        
        private string _publicHolidayName;
        [DataMember]
        public string PublicHolidayName
        {
            get { return _publicHolidayName; }
            set
            {
                // The comparison is by reference, so an equal name held in a different string
                // instance still raises PublicHolidayName.
                if (!String.ReferenceEquals(PublicHolidayName, value))
                {
                    _publicHolidayName = value;
                    RaisePropertyChanged("PublicHolidayName");
                }
            }
        }
        
        /// <summary>
        /// Reads the backing fields rather than the properties; the values are the same, because
        /// the getters return those fields unchanged.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            var parameters = new[]
            {
                Utilities.MakeInputOutputParameter("SitePublicHolidayID", NullableRecordId), 
                Utilities.MakeInputParameter("SiteID", _siteId), 
                Utilities.MakeInputParameter("PublicHolidayID", _publicHolidayId)
            };
            return parameters;
        }
    }
}
