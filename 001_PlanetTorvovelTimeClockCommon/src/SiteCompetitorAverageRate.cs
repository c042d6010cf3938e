using System;
using System.Data.SqlClient;
using System.ComponentModel;
namespace Planet.Torvovel.TimeClock.Common
{
[System.Runtime.Serialization.DataContract]
	public class SiteCompetitorAverageRate: Record {
        /// <summary>
        /// The id parameter is typed explicitly as long? and sent as input-output, so the procedure
        /// can return the id for a new row. All the other values are input only.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
			return
				new[]
				{
					Utilities.MakeInputOutputParameter<long?>("SiteCompetitorAverageRateId", this.NullableRecordId ),
					Utilities.MakeInputParameter("SiteId", this.SiteId),
					Utilities.MakeInputParameter("SourceId", this.SourceId),
					Utilities.MakeInputParameter("SourceName", this.SourceName),
					Utilities.MakeInputParameter("CurrencyCode", this.CurrencyCode),
					Utilities.MakeInputParameter("IsMain", this.IsMain),
					Utilities.MakeInputParameter("Date", this.Date),
					Utilities.MakeInputParameter("AverageRate", this.AverageRate),
					Utilities.MakeInputParameter("AverageRateMiddle", this.AverageRateMiddle),
				};
		    
		}
		
		/// <summary>
        /// SiteCompetitorAverageRateId
        /// </summary>        
        public static class ColumnNames
        {
			
			/// <summary>
            /// SiteCompetitorAverageRateId            
            /// </summary>    
            public const string SiteCompetitorAverageRateId = "SiteCompetitorAverageRateId";
			
			/// <summary>
            /// SiteId            
            /// </summary>    
            public const string SiteId = "SiteId";
			
			/// <summary>
            /// SourceId            
            /// </summary>    
            public const string SourceId = "SourceId";
			
			/// <summary>
            /// SourceName            
            /// </summary>    
            public const string SourceName = "SourceName";
			
			/// <summary>
            /// CurrencyCode            
            /// </summary>    
            public const string CurrencyCode = "CurrencyCode";
			
			/// <summary>
            /// IsMain            
            /// </summary>    
            public const string IsMain = "IsMain";
			
			/// <summary>
            /// Date            
            /// </summary>    
            public const string Date = "Date";
			
			/// <summary>
            /// AverageRate            
            /// </summary>    
            public const string AverageRate = "AverageRate";
			
			/// <summary>
            /// AverageRateMiddle            
            /// </summary>    
            public const string AverageRateMiddle = "AverageRateMiddle";
		}
		
        #region Private Members
			int _siteId;
			int _sourceId;
			string _sourceName;
			/// <summary>
			/// The column note limits this to 3 characters, so a longer code set here only fails
			/// once it reaches the database.
			/// </summary>
			string _currencyCode;
			bool _isMain;
			/// <summary>
			/// Only the date part matters in the database, which stores it as a Date column. Any
			/// time part is still kept by this property.
			/// </summary>
			DateTime _date;
			decimal _averageRate;
			/// <summary>
			/// Nullable, so a rate with no middle value reaches the procedure as null rather than
			/// zero.
			/// </summary>
			decimal? _averageRateMiddle;
		#endregion
		
        #region Public Properties
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int SiteCompetitorAverageRateId
		{
			// Reads the base record id, so this property and RecordId never disagree.
			get { return Utilities.ToInt(RecordId); }
			set
			{
				// Raises PropertyChanged on every assignment because there is no equality check
				// first.
				RecordId = value;
				RaisePropertyChanged("SiteCompetitorAverageRateId");
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int SiteId
		{
			get { return _siteId; }
			set
			{
				if(!SiteId.Equals(value))
				{
					_siteId = value;
					RaisePropertyChanged("SiteId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int SourceId
		{
			get { return _sourceId; }
			set
			{
				if(!SourceId.Equals(value))
				{
					_sourceId = value;
					RaisePropertyChanged("SourceId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: NVarChar	
		/// NOT NULL: True 	
		/// Maximum Size: 128
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string SourceName
		{
			get { return _sourceName; }
			set
			{
				if(!ReferenceEquals(SourceName, value))
				{
					_sourceName = value;
					RaisePropertyChanged("SourceName");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: NVarChar	
		/// NOT NULL: True 	
		/// Maximum Size: 3
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string CurrencyCode
		{
			get { return _currencyCode; }
			set
			{
				if(!ReferenceEquals(CurrencyCode, value))
				{
					_currencyCode = value;
					RaisePropertyChanged("CurrencyCode");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Bit	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public bool IsMain
		{
			get { return _isMain; }
			set
			{
				if(!IsMain.Equals(value))
				{
					_isMain = value;
					RaisePropertyChanged("IsMain");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Date	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public DateTime Date
		{
			get { return _date; }
			set
			{
				if(!Date.Equals(value))
				{
					_date = value;
					RaisePropertyChanged("Date");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Decimal	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public decimal AverageRate
		{
			get { return _averageRate; }
			set
			{
				// Decimal Equals compares numeric value, so 10.0 and 10.00 count as equal and
				// raise no event.
				if(!AverageRate.Equals(value))
				{
					_averageRate = value;
					RaisePropertyChanged("AverageRate");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Decimal	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public decimal? AverageRateMiddle
		{
			get { return _averageRateMiddle; }
			set
			{
				// Nullable comparison: moving from null to 0 counts as a change, and null to null
				// does not.
				if(!AverageRateMiddle.Equals(value))
				{
					_averageRateMiddle = value;
					RaisePropertyChanged("AverageRateMiddle");
				}
			}
		}
		#endregion
		
		public SiteCompetitorAverageRate()
		{
											
		}
		
        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
		
        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised, and the field change still stands.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
