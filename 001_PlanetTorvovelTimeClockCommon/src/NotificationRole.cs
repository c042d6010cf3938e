/*
 * Holds one notification role as a Record subclass with change-notifying properties, and turns its
 * stored values into SqlParameters for a database call. The id lives in the base record rather
 * than in a field of its own. RoleName, IsDeleted and IsChanged are serialised and notified but
 * are never sent as parameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract]
	public class NotificationRole : Record
	{
		private string _roleName;
		private bool _isDeleted;
		private bool _isChanged;

		[DataMember]
		public string RoleName
		{
			get { return _roleName; }
			set
			{
				// Uses string inequality, which compares text, so equal text in a different
				// instance counts as no change, unlike the reference checks in Booking.
				if (RoleName != value)
				{
					_roleName = value;
					RaisePropertyChanged("RoleName");
				}
			}
		}

		[DataMember]
		public bool IsDeleted
		{
			get { return _isDeleted; }
			set
			{
				if (IsDeleted != value)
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
				if (IsChanged != value)
				{
					_isChanged = value;
					RaisePropertyChanged("IsChanged");
				}
			}
		}

		public NotificationRole()
		{
		}

		[DataMember]
		public long NotificationRoleId
		{
			get { return RecordId.ToInt(); }
			set
			{
				// Unlike the other setters, this one has no equality check, so assigning the same
				// id again still raises the notification.
				RecordId = value;
				RaisePropertyChanged("NotificationRoleId");
			}
		}

		private int _organisationId;
		[DataMember]
		public int OrganisationId
		{
			get { return _organisationId; }
			set
			{
				if (!OrganisationId.Equals(value))
				{
					_organisationId = value;
					RaisePropertyChanged("OrganisationId");
				}
			}
		}

		private Guid _roleId;
		[DataMember]
		public Guid RoleId
		{
			get { return _roleId; }
			set
			{
				if (!RoleId.Equals(value))
				{
					_roleId = value;
					RaisePropertyChanged("RoleId");
				}
			}
		}

		private int _smsRuleTypeID;
		[DataMember]
		public int SMSRuleTypeID
		{
			get { return _smsRuleTypeID; }
			set
			{
				if (!SMSRuleTypeID.Equals(value))
				{
					_smsRuleTypeID = value;
					RaisePropertyChanged("SMSRuleTypeID");
				}
			}
		}

	  	/// <summary>
	  	/// Only the id goes in as input-output, through NullableRecordId, so a value the database
	  	/// writes back can return in it. The other three values are input only.
	  	/// </summary>
	  	public override SqlParameter[] SqlParameters()
		{
			return new[]
				{
					Utilities.MakeInputOutputParameter(ColumnNames.NotificationRoleId,  NullableRecordId),
					Utilities.MakeInputParameter(ColumnNames.OrganisationId, OrganisationId),
					Utilities.MakeInputParameter(ColumnNames.RoleId, RoleId),
					Utilities.MakeInputParameter(ColumnNames.SMSRuleTypeID, SMSRuleTypeID)
				};
		}

		#region Column Names

		new public static class ColumnNames
		{
			public const string NotificationRoleId = "NotificationRoleId";
			public const string OrganisationId = "OrganisationId";
			public const string RoleId = "RoleId";
			public const string SMSRuleTypeID = "SMSRuleTypeID";
		}
		/// <summary>
		/// RoleName sits apart from ColumnNames because it is not among the parameters that
		/// SqlParameters builds.
		/// </summary>
		new public static class ColumnNamesExtended
		{
			public const string RoleName = "RoleName";
		}
		#endregion
	}
}
