/*
 * Holds a PMS row whose id lives in the inherited record identifier while the name sits in a local
 * field, and turns both into stored-procedure parameters through Utilities.
 */
using System;
using System.Data.SqlClient;
namespace Planet.Torvovel.TimeClock.Common
{
[System.Runtime.Serialization.DataContract]
	public class PMS : Record
	{
	

	        #region Private Members
			string _name;
		#endregion
		
		/// <summary>
		/// The id is built as an input-output parameter from the nullable record id, so the
		/// procedure can hand a key back; the name is input only.
		/// </summary>
		public override SqlParameter[] SqlParameters()
		{
		    return new[] { 
				Utilities.MakeInputOutputParameter("PMSId", NullableRecordId),
		        Utilities.MakeInputParameter("Name", this.Name),
			};
		}
		
		/// <summary>
        /// PMSID
        /// </summary>        
        public static class ColumnNames
        {
			
			/// <summary>
            /// PMSId            
            /// </summary>    
            public const string PMSId = "PMSId";
			
			/// <summary>
            /// Name            
            /// </summary>    
            public const string Name = "Name";
		}
		
        #region Public Properties
		
		/// <summary>
        /// DbType: int     	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int PMSId
		{
			get { return Utilities.ToInt(RecordId); }
			set
			{
				// There is no equality check here, so every assignment, even of the current id,
				// raises the change notice.
				RecordId = value;
				RaisePropertyChanged("PMSId");
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: True 	
		/// Maximum Size: 50
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string Name
		{
			get { return _name; }
			set
			{
				// This compares by reference, so an equal string held in a different instance
				// still counts as a change.
				if(!ReferenceEquals(Name, value))
				{
					_name = value;
					RaisePropertyChanged("Name");
				}
			}
		}
		#endregion
		
		public PMS()
		{
											
		}
		
	}
}
