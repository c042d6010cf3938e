/*
 * Links a site to a customer as a record whose id is the base RecordId. It also holds IsAdded and
 * IsDeleted flags, which are serialized but not saved. SqlParameters sends the id as input-output
 * from NullableRecordId, plus the two foreign ids.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteCustomer : Record
    {

        public static class ColumnNames 
        {
            public const string SiteCustomerId = "SiteCustomerId";
            public const string SiteId = "SiteId";
            public const string CustomerId = "CustomerId";
			/// <summary>
			/// Concurrency and the audit columns are named here, but this class has no properties
			/// for them and SqlParameters does not send them.
			/// </summary>
			public const string Concurrency = "Concurrency";
			public const string DateCreated = "DateCreated";
			public const string DateUpdated = "DateUpdated";
			public const string CreatedBy = "CreatedBy";
			public const string UpdatedBy = "UpdatedBy";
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

        private int _customerId;
        [DataMember]
        public int CustomerId
        {
            get { return _customerId; }
            set
            {
                if (!CustomerId.Equals(value))
                {
                    _customerId = value;
                    RaisePropertyChanged("CustomerId");
                }
            }
        }

        /// <summary>
        /// IsAdded and IsDeleted can both be true at once; nothing here ties them together, and
        /// neither one reaches the parameters.
        /// </summary>
        private bool _isAdded;
        [DataMember]
        public bool IsAdded
        {
            get { return _isAdded; }
            set
            {
                if (!IsAdded.Equals(value))
                {
                    _isAdded = value;
                    RaisePropertyChanged("IsAdded");
                }
            }
        }
        
        private bool _isDeleted;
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
        
        public override SqlParameter[] SqlParameters()
		{
			var parameters = new[]
            {
                Utilities.MakeInputOutputParameter("SiteCustomerId", NullableRecordId), 
                Utilities.MakeInputParameter("SiteId", SiteId), 
                Utilities.MakeInputParameter("CustomerId", CustomerId)
            };
			return parameters;
		}
    }
}
