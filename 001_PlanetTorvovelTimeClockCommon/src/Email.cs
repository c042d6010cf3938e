using System;
using System.ComponentModel;
namespace Planet.Torvovel.TimeClock.Common
{
/// <summary>
/// Holds one e-mail alert rule together with the mail server settings used to send it and the
/// recipient fields (employee, department and e-mail address) it targets.
/// </summary>
public class Email: INotifyPropertyChanged
    {
		
		/// <summary>
        /// SMSRuleID
        /// </summary>        
        public static class ColumnNames
        {
			
			/// <summary>
            /// SMSRuleID            
            /// </summary>    
            public const string SMSRuleId = "SMSRuleID";
			
			/// <summary>
            /// SMSRuleTypeId            
            /// </summary>    
            public const string SMSRuleTypeId = "SMSRuleTypeId";
			
			/// <summary>
            /// SiteID            
            /// </summary>    
            public const string SiteId = "SiteID";
			
			/// <summary>
            /// MailServer            
            /// </summary>    
            public const string MailServer = "MailServer";
			
			/// <summary>
            /// MailPort            
            /// </summary>    
            public const string MailPort = "MailPort";
			
			/// <summary>
            /// MailUsername            
            /// </summary>    
            public const string MailUsername = "MailUsername";
			
			/// <summary>
            /// MailPassword            
            /// </summary>    
            public const string MailPassword = "MailPassword";
			
			/// <summary>
            /// MailSender            
            /// </summary>    
            public const string MailSender = "MailSender";
			
			/// <summary>
            /// MailSSLRequired            
            /// </summary>    
            public const string MailSSLRequired = "MailSSLRequired";
			
			/// <summary>
            /// Roles            
            /// </summary>    
            public const string Roles = "Roles";
			
			/// <summary>
            /// Description            
            /// </summary>    
            public const string Description = "Description";
			
			/// <summary>
            /// Content            
            /// </summary>    
            public const string Content = "Content";
			
			/// <summary>
            /// EmployeeID            
            /// </summary>    
            public const string EmployeeId = "EmployeeID";
			
			/// <summary>
            /// EmailAddress            
            /// </summary>    
            public const string EmailAddress = "EmailAddress";
			
			/// <summary>
            /// EmployeeIds            
            /// </summary>    
            public const string EmployeeIds = "EmployeeIds";
			
			/// <summary>
            /// DepartmentID            
            /// </summary>    
            public const string DepartmentId = "DepartmentID";
			
			/// <summary>
            /// DepartmentIds            
            /// </summary>    
            public const string DepartmentIds = "DepartmentIds";
			
			/// <summary>
            /// FirstName            
            /// </summary>    
            public const string FirstName = "FirstName";
			
			/// <summary>
            /// LastName            
            /// </summary>    
            public const string LastName = "LastName";
			
			/// <summary>
            /// StartShift            
            /// </summary>    
            public const string StartShift = "StartShift";
			
			/// <summary>
            /// Recurring            
            /// </summary>    
            public const string Recurring = "Recurring";
		}
		
        #region Private Members
			/// <summary>
			/// The setters below write straight to these fields and raise PropertyChanged only
			/// after the field holds the new value, so a listener that reads the property inside
			/// the handler sees the updated value.
			/// </summary>
			int _sMSRuleId;
			int _sMSRuleTypeId;
			int _siteId;
			string _mailServer;
			int _mailPort;
			string _mailUsername;
			string _mailPassword;
			string _mailSender;
			bool _mailSSLRequired;
			int _roles;
			string _description;
			string _content;
			/// <summary>
			/// The employee and department are nullable, so a rule can be stored with no single
			/// employee or department set; null stays distinct from zero.
			/// </summary>
			int? _employeeId;
			string _emailAddress;
			/// <summary>
			/// Unlike EmployeeId, this is a single string, sized to 128 characters by the column
			/// notes above.
			/// </summary>
			string _employeeIds;
			int? _departmentId;
			string _departmentIds;
			string _firstName;
			string _lastName;
			/// <summary>
			/// Not nullable, so a rule read without a start shift holds DateTime.MinValue rather
			/// than null.
			/// </summary>
			DateTime _startShift;
			int _recurring;
			bool _isBodyHtml;
			/// <summary>
			/// Null means no check date has been recorded for this rule.
			/// </summary>
			DateTime? _lastCheckedDate;
		#endregion
		
		/// <summary>
		/// All fields keep their defaults until set: strings and nullable values start as null,
		/// numbers at zero and flags false.
		/// </summary>
		public Email()
		{
											
		}
		
        #region Public Properties
					
		/// <summary>
        /// DbType: int     	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int SMSRuleId
		{
			get { return _sMSRuleId; }
			set
			{
				// For value types, Equals compares by value, so assigning the current value raises
				// no PropertyChanged event.
				if(!SMSRuleId.Equals(value))
				{
					_sMSRuleId = value;
					RaisePropertyChanged("SMSRuleId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: int     	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int SMSRuleTypeId
		{
			get { return _sMSRuleTypeId; }
			set
			{
				if(!SMSRuleTypeId.Equals(value))
				{
					_sMSRuleTypeId = value;
					RaisePropertyChanged("SMSRuleTypeId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: int     	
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
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 64
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string MailServer
		{
			get { return _mailServer; }
			set
			{
				// For strings this compares references, not text, so assigning an equal but
				// separate string still counts as a change and raises PropertyChanged.
				if(!ReferenceEquals(MailServer, value))
				{
					_mailServer = value;
					RaisePropertyChanged("MailServer");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: int     	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int MailPort
		{
			get { return _mailPort; }
			set
			{
				// Zero is a possible value here because int defaults to 0 when no port has been
				// assigned.
				if(!MailPort.Equals(value))
				{
					_mailPort = value;
					RaisePropertyChanged("MailPort");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 64
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string MailUsername
		{
			get { return _mailUsername; }
			set
			{
				if(!ReferenceEquals(MailUsername, value))
				{
					_mailUsername = value;
					RaisePropertyChanged("MailUsername");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 64
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string MailPassword
		{
			get { return _mailPassword; }
			set
			{
				if(!ReferenceEquals(MailPassword, value))
				{
					_mailPassword = value;
					RaisePropertyChanged("MailPassword");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 64
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string MailSender
		{
			get { return _mailSender; }
			set
			{
				if(!ReferenceEquals(MailSender, value))
				{
					_mailSender = value;
					RaisePropertyChanged("MailSender");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: bit     	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public bool MailSSLRequired
		{
			get { return _mailSSLRequired; }
			set
			{
				if(!MailSSLRequired.Equals(value))
				{
					_mailSSLRequired = value;
					RaisePropertyChanged("MailSSLRequired");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int Roles
		{
			get { return _roles; }
			set
			{
				if(!Roles.Equals(value))
				{
					_roles = value;
					RaisePropertyChanged("Roles");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 64
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string Description
		{
			get { return _description; }
			set
			{
				if(!ReferenceEquals(Description, value))
				{
					_description = value;
					RaisePropertyChanged("Description");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: Max
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string Content
		{
			get { return _content; }
			set
			{
				if(!ReferenceEquals(Content, value))
				{
					_content = value;
					RaisePropertyChanged("Content");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: int     	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int? EmployeeId
		{
			get { return _employeeId; }
			set
			{
				// Nullable Equals handles null on either side without throwing: null against null
				// is equal, and null against a number is not.
				if(!EmployeeId.Equals(value))
				{
					_employeeId = value;
					RaisePropertyChanged("EmployeeId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 64
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string EmailAddress
		{
			get { return _emailAddress; }
			set
			{
				if(!ReferenceEquals(EmailAddress, value))
				{
					_emailAddress = value;
					RaisePropertyChanged("EmailAddress");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 128
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string EmployeeIds
		{
			get { return _employeeIds; }
			set
			{
				if(!ReferenceEquals(EmployeeIds, value))
				{
					_employeeIds = value;
					RaisePropertyChanged("EmployeeIds");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: int     	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int? DepartmentId
		{
			get { return _departmentId; }
			set
			{
				// Same nullable comparison as EmployeeId: moving between null and a value raises
				// the event, while null to null does not.
				if(!DepartmentId.Equals(value))
				{
					_departmentId = value;
					RaisePropertyChanged("DepartmentId");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 128
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string DepartmentIds
		{
			get { return _departmentIds; }
			set
			{
				if(!ReferenceEquals(DepartmentIds, value))
				{
					_departmentIds = value;
					RaisePropertyChanged("DepartmentIds");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 64
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string FirstName
		{
			get { return _firstName; }
			set
			{
				if(!ReferenceEquals(FirstName, value))
				{
					_firstName = value;
					RaisePropertyChanged("FirstName");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: String  	
		/// NOT NULL: False 	
		/// Maximum Size: 64
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public string LastName
		{
			get { return _lastName; }
			set
			{
				if(!ReferenceEquals(LastName, value))
				{
					_lastName = value;
					RaisePropertyChanged("LastName");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: DateTime	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public DateTime StartShift
		{
			get { return _startShift; }
			set
			{
				if(!ReferenceEquals(StartShift, value))
				{
					_startShift = value;
					RaisePropertyChanged("StartShift");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: Int	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public int Recurring
		{
			get { return _recurring; }
			set
			{
				if(!Recurring.Equals(value))
				{
					_recurring = value;
					RaisePropertyChanged("Recurring");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: bit     	
		/// NOT NULL: True 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public bool IsBodyHtml
		{
			get { return _isBodyHtml; }
			set
			{
				if(!ReferenceEquals(IsBodyHtml, value))
				{
					_isBodyHtml = value;
					RaisePropertyChanged("IsBodyHtml");
				}
			}
		}
					
		
		/// <summary>
        /// DbType: DateTime	
		/// NOT NULL: False 	
		/// 
        /// </summary>
		[System.Runtime.Serialization.DataMember]
		public DateTime? LastCheckedDate
		{
			get { return _lastCheckedDate; }
			set
			{
				if(!ReferenceEquals(LastCheckedDate, value))
				{
					_lastCheckedDate = value;
					RaisePropertyChanged("LastCheckedDate");
				}
			}
		}
		#endregion
		
		#region INotifyPropertyChanged Members
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void RaisePropertyChanged(string propertyName)
		{
			// With no subscribers the event is null, and setters then change only the field.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
