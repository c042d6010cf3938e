using System;
using System.Data.SqlClient;
using System.ComponentModel;
namespace Planet.Torvovel.TimeClock.Common
{
/// <summary>
/// One ratio row per site, month and weekday. The class has no SqlParameters method, so persistence
/// is handled elsewhere.
/// </summary>
[System.Runtime.Serialization.DataContract]
	public class PersonNightsConfig: INotifyPropertyChanged {
	
        #region Public Properties
					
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
		public int MonthNumber
		{
			get { return _monthNumber; }
			set
			{
				// Nothing here limits the month to the range 1 to 12; any int is accepted.
				if(!MonthNumber.Equals(value))
				{
					_monthNumber = value;
					RaisePropertyChanged("MonthNumber");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: NVarChar	
		/// NOT NULL: True 	
		/// Maximum Size: 50
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string MonthName
		{
			get { return _monthName; }
			set
			{
				if(!ReferenceEquals(MonthName, value))
				{
					_monthName = value;
					RaisePropertyChanged("MonthName");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int WeekdayId
		{
			get { return _weekdayId; }
			set
			{
				if(!WeekdayId.Equals(value))
				{
					_weekdayId = value;
					RaisePropertyChanged("WeekdayId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: NVarChar	
		/// NOT NULL: True 	
		/// Maximum Size: 50
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string Weekday
		{
			get { return _weekday; }
			set
			{
				if(!ReferenceEquals(Weekday, value))
				{
					_weekday = value;
					RaisePropertyChanged("Weekday");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Decimal	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public decimal? Ratio
		{
			get { return _ratio; }
			set
			{
				// Nullable, so a missing ratio stays null instead of becoming zero.
				if(!Ratio.Equals(value))
				{
					_ratio = value;
					RaisePropertyChanged("Ratio");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Decimal	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public decimal? RatioLast
		{
			get { return _ratioLast; }
			set
			{
				if(!RatioLast.Equals(value))
				{
					_ratioLast = value;
					RaisePropertyChanged("RatioLast");
				}
			}
		}
		
		/// <summary>
        /// Has this person nights configuration been changed?
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public bool IsChanged
		{
			// Not set by the other setters; code that edits a row must set this flag itself, or
			// the change is not marked.
			get { return _isChanged; }
			set
			{
				// Setting the flag to its current value raises no event.
				if(!IsChanged.Equals(value))
				{
					_isChanged = value;
					RaisePropertyChanged("IsChanged");
				}
			}
		}
		#endregion
		
		/// <summary>
		/// IsChanged starts false, and the ratios start as null.
		/// </summary>
		public PersonNightsConfig()
		{
											
		}
		

		/// <summary>
        /// SiteId
        /// </summary>        
        public static class ColumnNames
        {
			
			/// <summary>
            /// SiteId            
            /// </summary>    
            public const string SiteId = "SiteId";
			
			/// <summary>
            /// MonthNumber            
            /// </summary>    
            public const string MonthNumber = "MonthNumber";
			
			/// <summary>
            /// MonthName            
            /// </summary>    
            public const string MonthName = "MonthName";
			
			/// <summary>
            /// WeekdayId            
            /// </summary>    
            public const string WeekdayId = "WeekdayId";
			
			/// <summary>
            /// Weekday            
            /// </summary>    
            public const string Weekday = "Weekday";
			
			/// <summary>
            /// Ratio            
            /// </summary>    
            public const string Ratio = "Ratio";
			
			/// <summary>
            /// RatioLast            
            /// </summary>    
            public const string RatioLast = "RatioLast";
		}
        #region Private Members
			/// <summary>
			/// Declared after the properties; field order here has no effect on serialization,
			/// which follows the DataMember properties.
			/// </summary>
			int _siteId;
			int _monthNumber;
			string _monthName;
			int _weekdayId;
			string _weekday;
			decimal? _ratio;
			decimal? _ratioLast;
			bool _isChanged;
		#endregion
		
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
            // Only subscribed listeners are notified; with none, the call does nothing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
