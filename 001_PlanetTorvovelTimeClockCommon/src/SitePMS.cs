/*
 * Records which PMS serves a site over a date range: site id, PMS id, a property code, the PMS
 * name, a start date and an optional end date. All backing fields are declared together at the
 * top, while the row's own id lives in the base Record's RecordId. Setters store and notify only
 * when the value changes, except the id setter, which always does. SqlParameters sends the id
 * through the input/output helper, then site, PMS id, property code and both dates. The PMS name
 * and the deleted/changed flags are not sent.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SitePMS : Record 
    {

        private int _siteId;
        private int _pmsId;
        private string _propCode;
        private string _pms;
        /// <summary>
        /// StartDate is a non-nullable DateTime that holds DateTime.MinValue until set, while
        /// EndDate may be null.
        /// </summary>
        private DateTime _startDate;
        private DateTime? _endDate;
        private bool _isDeleted;
        private bool _isChanged;

        [DataMember]
        public int SitePMSId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Writes the int widened to long into RecordId and raises the event even when the
                // id is unchanged.
                RecordId = (long)value;
                RaisePropertyChanged("SitePMSId");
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
        public int PMSId
        {
            get { return _pmsId; }
            set
            {
                if (!PMSId.Equals(value))
                {
                    _pmsId = value;
                    RaisePropertyChanged("PMSId");
                }
            }
        }

        [DataMember]
        public string PropCode
        {
            get { return _propCode; }
            set
            {
                if (!Object.ReferenceEquals(PropCode, value))
                {
                    _propCode = value;
                    RaisePropertyChanged("PropCode");
                }
            }
        }

        /// <summary>
        /// PMS holds a string next to the numeric PMSId, but no setter keeps the two in step, and
        /// SqlParameters leaves PMS out.
        /// </summary>
        [DataMember]
        public string PMS
        {
            get { return _pms; }
            set
            {
                if (!Object.ReferenceEquals(this.PMS, value))
                {
                    _pms = value;
                    RaisePropertyChanged("PMS");
                }
            }
        }

        [DataMember]
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (!StartDate.Equals(value))
                {
                    _startDate = value;
                    RaisePropertyChanged("StartDate");
                }
            }
        }

        [DataMember]
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                // DateTime? Equals matches null only with null and otherwise compares ticks, so
                // setting the same instant with a different Kind raises nothing.
                if (!EndDate.Equals(value))
                {
                    _endDate = value;
                    RaisePropertyChanged("EndDate");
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

        public override SqlParameter[] SqlParameters()
        {
            // EndDate is passed as the nullable value itself, while StartDate always has a value,
            // MinValue if never set.
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter("SitePMSId", NullableRecordId),
                Utilities.MakeInputParameter("SiteId", SiteId),
                Utilities.MakeInputParameter("PMSId", PMSId),
                Utilities.MakeInputParameter("PropCode", PropCode),
                Utilities.MakeInputParameter("StartDate", StartDate),
                Utilities.MakeInputParameter("EndDate", EndDate)
            };
        }

        public static class ColumnNames
        {
            public const string SitePMSId = "SitePMSId";
            public const string SiteId = "SiteId";
            public const string PMSId = "PMSId";
            public const string PropCode = "PropCode";
            public const string StartDate = "StartDate";
            public const string EndDate = "EndDate";
            public const string PMS = "PMS";
        }

    }
}
