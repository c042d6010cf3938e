/*
 * Carries the link between an organisation, an optional site and a publisher, together with a list
 * of parameter objects and a deleted flag. SqlParameters turns only the four scalar ids into
 * procedure parameters. The list and the flag travel as serialized data members but are not sent
 * through that array. Each setter stores its field and raises PropertyChanged only when the new
 * value differs from the current one.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Collections.Generic;
namespace Planet.Torvovel.TimeClock.Common
{
[System.Runtime.Serialization.DataContract]
	public class SitePublisher: INotifyPropertyChanged {
        /// <summary>
        /// Specifies parameter array able to call stored procedure
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
			// Only the publisher-link id goes through MakeOutputParameter; organisation, site and
			// publisher go through MakeInputParameter. Changing the child list or IsDeleted has no
			// effect on what this array carries.
			return
				new[]
				{
					Utilities.MakeOutputParameter("SitePublisherId", this.SitePublisherId),
					Utilities.MakeInputParameter("OrganisationId", this.OrganisationId),
					Utilities.MakeInputParameter("SiteId", this.SiteId),
					Utilities.MakeInputParameter("PublisherId", this.PublisherId),
				};
		}
		
		/// <summary>
        /// SitePublisherId
        /// </summary>        
        public static class ColumnNames
        {
			
			/// <summary>
            /// SitePublisherId            
            /// </summary>    
            public const string SitePublisherId = "SitePublisherId";
			
			/// <summary>
            /// OrganisationId            
            /// </summary>    
            public const string OrganisationId = "OrganisationId";
			
			/// <summary>
            /// SiteId            
            /// </summary>    
            public const string SiteId = "SiteId";
			
			/// <summary>
            /// PublisherId            
            /// </summary>    
            public const string PublisherId = "PublisherId";
		}
		
        #region Private Members
			int _sitePublisherId;
			int _organisationId;
			/// <summary>
			/// Unlike the other ids, this one is nullable, so a link can exist with no site at all.
			/// </summary>
			int? _siteId;
			int _publisherId;
			/// <summary>
			/// No list is created by the constructor, so this stays null until assigned and readers
			/// must allow for that.
			/// </summary>
			List<SitePublisherParameter> _sitePublisherParameters;
			bool _isDeleted;
		#endregion
		
        #region Public Properties
					
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int SitePublisherId
		{
			get { return _sitePublisherId; }
			set
			{
				if(!SitePublisherId.Equals(value))
				{
					_sitePublisherId = value;
					RaisePropertyChanged("SitePublisherId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int OrganisationId
		{
			get { return _organisationId; }
			set
			{
				if(!OrganisationId.Equals(value))
				{
					_organisationId = value;
					RaisePropertyChanged("OrganisationId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int? SiteId
		{
			get { return _siteId; }
			set
			{
				// Nullable equality treats null as equal to null. Going from null to 5, or from 5
				// to null, counts as a change and raises the notice.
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
		public int PublisherId
		{
			get { return _publisherId; }
			set
			{
				if(!PublisherId.Equals(value))
				{
					_publisherId = value;
					RaisePropertyChanged("PublisherId");
				}
			}
		}
					
		
		/// <summary>
        ///SitePublisherParameter     
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public List<SitePublisherParameter> SitePublisherParameters
		{
			get { return _sitePublisherParameters; }
			set
			{
				// This compares by reference, so adding or removing items in the existing list
				// raises nothing. Only assigning a different list object does.
				if(!ReferenceEquals(SitePublisherParameters, value))
				{
					_sitePublisherParameters = value;
					RaisePropertyChanged("SitePublisherParameters");
				}
			}
		}
					
		
		/// <summary>
        ///Is Deleted     
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public bool IsDeleted
		{
			get { return _isDeleted; }
			set
			{
				if(!IsDeleted.Equals(value))
				{
					_isDeleted = value;
					RaisePropertyChanged("IsDeleted");
				}
			}
		}
		#endregion
		
		/// <summary>
		/// All fields keep their defaults: ids are 0, SiteId and the list are null, and IsDeleted
		/// is false.
		/// </summary>
		public SitePublisher()
		{
											 
		}
		#region INotifyPropertyChanged Members
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void RaisePropertyChanged(string propertyName)
		{
			// When nothing is subscribed the event is null, so no notice is raised.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
