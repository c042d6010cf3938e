/*
 * Links a site to an award as a serializable record, with the award name and a fortnight start
 * week carried alongside. The link's id is kept in the base Record's RecordId. Setters raise
 * change notifications only when a value differs. SqlParameters sends only the id, site and award,
 * so AwardName and FortnightStartWeek travel in the data contract but are never written by that
 * method.
 */
using System;

using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteAward : Record
    {
        public static class ColumnNames
        {
            public const string SiteAwardId = "SiteAwardID";
            public const string SiteId = "SiteID";
            public const string AwardId = "AwardID";
        }

        /// <summary>
        /// This has no entry in ColumnNames and is not among the SQL parameters. Only a caller that
        /// sets it fills it.
        /// </summary>
        private string _awardName;
        [DataMember]
        public string AwardName
        {
            get
            {
                return this._awardName;
            }
            set
            {
                if (!string.ReferenceEquals(this.AwardName, value))
                {
                    this._awardName = value;
                    this.RaisePropertyChanged("AwardName");
                }
            }
        }
     
        /// <summary>
        /// This is a plain int with no range check here, so any value is accepted. It defaults to
        /// 0.
        /// </summary>
        private int _fortnightStartWeek;
        [DataMember]
        public int FortnightStartWeek
        {
            get
            {
                return this._fortnightStartWeek;
            }
            set
            {
                if (!int.Equals(this.FortnightStartWeek, value))
                {
                    this._fortnightStartWeek = value;
                    this.RaisePropertyChanged("FortnightStartWeek");
                }
            }
        }
       
        
        /// <summary>
        /// It reads the _siteId and _awardId backing fields directly, which gives the same values
        /// as the SiteId and AwardId getters. The id is input-output, built from NullableRecordId.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
            {
                    Utilities.MakeInputOutputParameter("SiteAwardID", this.NullableRecordId)
                ,   Utilities.MakeInputParameter("SiteID", this._siteId)
                ,   Utilities.MakeInputParameter("AwardID", this._awardId)
            };
        }
        public SiteAward(){ }

        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get
            {
                return this._siteId;
            }
            set
            {
                // Value comparison, so assigning the same site id raises nothing.
                if (!int.Equals(this.SiteId, value))
                {
                    this._siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        private int _awardId;
        [DataMember]
        public int AwardId
        {
            get
            {
                return this._awardId;
            }
            set
            {
                // Value comparison, so assigning the same award id raises nothing.
                if (!int.Equals(this.AwardId, value))
                {
                    this._awardId = value;
                    this.RaisePropertyChanged("AwardId");
                }
            }
        }
    }
}
