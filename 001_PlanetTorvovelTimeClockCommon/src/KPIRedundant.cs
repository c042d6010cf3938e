using System;
namespace Planet.Torvovel.TimeClock.Common
{
/// <summary>
/// Extends KPIBase with site, centre, type and action details. ColumnNames lists reader column
/// names, including some whose properties are not declared in this class.
/// </summary>
[System.Runtime.Serialization.DataContract]
	public class KPIRedundant: KPIBase {
		
		/// <summary>
        /// KPIRedundantID
        /// </summary>        
        public static class ColumnNames
        {
			
			/// <summary>
            /// KPIRedundantID            
            /// </summary>    
            public const string KPIRedundantID = "KPIRedundantID";
			
			/// <summary>
            /// CentreID            
            /// </summary>    
            public const string CentreId = "CentreID";
			
			/// <summary>
            /// SubCentreID            
            /// </summary>    
            public const string SubCentreId = "SubCentreID";
			
			/// <summary>
            /// SiteID            
            /// </summary>    
            public const string SiteId = "SiteID";
			
			/// <summary>
            /// SiteName            
            /// </summary>    
            public const string SiteName = "SiteName";
			
			/// <summary>
            /// KPIDataTypeID            
            /// </summary>    
            public const string KPIDataTypeId = "KPIDataTypeID";
			
			/// <summary>
            /// KPIDataTypeName            
            /// </summary>    
            public const string KPIDataTypeName = "KPIDataTypeName";
			
			/// <summary>
            /// BudgetId            
            /// </summary>    
            public const string BudgetId = "BudgetId";
			
			/// <summary>
            /// BudgetVersion            
            /// </summary>    
            public const string BudgetVersion = "BudgetVersion";
			
			/// <summary>
            /// Name            
            /// </summary>    
            public const string Name = "Name";
			
			/// <summary>
            /// KPI            
            /// </summary>    
            public const string KPI = "KPI";
			
			/// <summary>
            /// Percentage            
            /// </summary>    
            public const string Percentage = "Percentage";
			
			/// <summary>
            /// CoverCost            
            /// </summary>    
            public const string CoverCost = "CoverCost";
			
			/// <summary>
            /// DailyCost            
            /// </summary>    
            public const string DailyCost = "DailyCost";
			
			/// <summary>
            /// EstimatedSpend            
            /// </summary>    
            public const string EstimatedSpend = "EstimatedSpend";
			
			/// <summary>
            /// KPITypeID            
            /// </summary>    
            public const string KPITypeId = "KPITypeID";
			
			/// <summary>
            /// KPITypeName            
            /// </summary>    
            public const string KPITypeName = "KPITypeName";
			
			/// <summary>
            /// OnCost            
            /// </summary>    
            public const string OnCost = "OnCost";
			
			/// <summary>
            /// KpiLevel            
            /// </summary>    
            public const string KpiLevel = "KpiLevel";
			
			/// <summary>
            /// KpiLevelID            
            /// </summary>    
            public const string KpiLevelId = "KpiLevelID";
			
			/// <summary>
            /// KpiSiteID            
            /// </summary>    
            public const string KpiSiteId = "KpiSiteID";
			
			/// <summary>
            /// IsKeyRatio            
            /// </summary>    
            public const string IsKeyRatio = "IsKeyRatio";
			
			/// <summary>
            /// IsKeyImprovementRatio            
            /// </summary>    
            public const string IsKeyImprovementRatio = "IsKeyImprovementRatio";
			
			/// <summary>
            /// TimeOfDay            
            /// </summary>    
            public const string TimeOfDay = "TimeOfDay";
			
			/// <summary>
            /// ActionKey            
            /// </summary>    
            public const string ActionKey = "ActionKey";
			
			/// <summary>
            /// ActionDescription            
            /// </summary>    
            public const string ActionDescription = "ActionDescription";
			
			/// <summary>
            /// ActionDate            
            /// </summary>    
            public const string ActionDate = "ActionDate";
		}
		
        #region Private Members
			string _siteName;
			/// <summary>
			/// Nullable, so a KPI row can have no centre or sub-centre.
			/// </summary>
			int? _centreId;
			int? _subCentreId;
			/// <summary>
			/// Typed as nullable, so a row read without an on-cost value holds null.
			/// </summary>
			decimal? _onCost;
			string _kpiTypeName;
			string _kpiDataTypeName;
			/// <summary>
			/// Null means the row has no action attached. A set key is compared by value in its
			/// setter.
			/// </summary>
			Guid? _actionKey;
			string _actionDescription;
			/// <summary>
			/// Null means no action date; it is not tied to ActionKey, so either one can be set
			/// without the other.
			/// </summary>
			DateTime? _actionDate;
		#endregion
		
        #region Public Properties
					
		/// <summary>
        /// DbType: NVarChar	
		/// NOT NULL: True 	
		/// Maximum Size: 100
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string SiteName
		{
			get { return _siteName; }
			set
			{
				// A reference comparison, so a new string with the same text still raises
				// PropertyChanged.
				if(!ReferenceEquals(SiteName, value))
				{
					_siteName = value;
					RaisePropertyChanged("SiteName");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int? CentreId
		{
			get { return _centreId; }
			set
			{
				// Nullable Equals is null-safe: null to null raises no event, and null to a number
				// does.
				if(!CentreId.Equals(value))
				{
					_centreId = value;
					RaisePropertyChanged("CentreId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int? SubCentreId
		{
			get { return _subCentreId; }
			set
			{
				if(!SubCentreId.Equals(value))
				{
					_subCentreId = value;
					RaisePropertyChanged("SubCentreId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Decimal	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public decimal? OnCost
		{
			get { return _onCost; }
			set
			{
				// Nullable decimal comparison is by numeric value, so 1.0 and 1.00 count as equal.
				if(!OnCost.Equals(value))
				{
					_onCost = value;
					RaisePropertyChanged("OnCost");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: NVarChar	
		/// NOT NULL: True 	
		/// Maximum Size: 100
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string KPITypeName
		{
			get { return _kpiTypeName; }
			set
			{
				if(!ReferenceEquals(KPITypeName, value))
				{
					_kpiTypeName = value;
					RaisePropertyChanged("KPITypeName");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: NVarChar	
		/// NOT NULL: False 	
		/// Maximum Size: 100
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string KPIDataTypeName
		{
			get { return _kpiDataTypeName; }
			set
			{
				if(!ReferenceEquals(KPIDataTypeName, value))
				{
					_kpiDataTypeName = value;
					RaisePropertyChanged("KPIDataTypeName");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: UniqueIdentifier	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public Guid? ActionKey
		{
			get { return _actionKey; }
			set
			{
				// Guid Equals compares the value, not the instance, so assigning the same key
				// again raises no event.
				if(!ActionKey.Equals(value))
				{
					_actionKey = value;
					RaisePropertyChanged("ActionKey");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: NVarChar	
		/// NOT NULL: False 	
		/// Maximum Size: 500
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string ActionDescription
		{
			get { return _actionDescription; }
			set
			{
				if(!ReferenceEquals(ActionDescription, value))
				{
					_actionDescription = value;
					RaisePropertyChanged("ActionDescription");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: DateTime	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public DateTime? ActionDate
		{
			get { return _actionDate; }
			set
			{
				// DateTime Equals compares ticks only, so the same instant with a different Kind
				// still counts as equal.
				if(!ActionDate.Equals(value))
				{
					_actionDate = value;
					RaisePropertyChanged("ActionDate");
				}
			}
		}
		#endregion
		
		/// <summary>
		/// All the fields declared here start as null.
		/// </summary>
		public KPIRedundant()
		{
											
		}
	}
}
