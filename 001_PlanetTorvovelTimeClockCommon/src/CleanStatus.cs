/*
 * Describes a clean-status lookup row with an id, a name and a legacy flag, plus an IsChecked flag
 * that lives only on the object. Setters store a new value and raise a change notification only
 * when it differs, and SqlParameters maps id, name and IsLegacy into the parameters for a database
 * write.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract]
	public class CleanStatus : Record
	{
        public static class ColumnNames
        {
            public const string CleanStatusId = "CleanStatusId";
            public const string Name = "Name";
            public const string IsLegacy = "IsLegacy";
        }

		[DataMember]
		public int CleanStatusId
		{
			get { return RecordId.ToInt(); }
			set
			{
				// Writes through RecordId and raises on every assignment, with no equality check.
				RecordId = value;
				RaisePropertyChanged("CleanStatusId");
			}
		}

		string _name;
		[DataMember]
		public string Name
		{
			get { return _name; }
			set
			{
				if (!ReferenceEquals(Name, value))
				{
					_name = value;
					RaisePropertyChanged("Name");
				}
			}
		}

		bool _isLegacy;
		[DataMember]
		public bool IsLegacy
		{
			get { return _isLegacy; }
			set
			{
				if (!IsLegacy.Equals(value))
				{
					_isLegacy = value;
					RaisePropertyChanged("IsLegacy");
				}
			}
		}

		bool _isChecked;
		[DataMember]
		public bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				if (!IsChecked.Equals(value))
				{
					_isChecked = value;
					RaisePropertyChanged("IsChecked");
				}
			}
		}

		/// <summary>
		/// IsChecked is not among the parameters, so it is never written to the database.
		/// </summary>
		public override SqlParameter[] SqlParameters()
		{
			return new[]
                       {
							Utilities.MakeInputOutputParameter("CleanStatusId", NullableRecordId), 
							Utilities.MakeInputParameter("Name", Name), 
							Utilities.MakeInputParameter("IsLegacy", IsLegacy)
                       };
		}

		/// <summary>
		/// Members after Cleaned number on implicitly, so Dirty is 2, OutOfService 3, Checked 4,
		/// Touched 5 and CleaningInProgress 6, while Mixed is pinned at 100; inserting a member
		/// mid-list would shift every implicit value after it.
		/// </summary>
		public enum Values
		{
			[SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
			Cleaned = 1,
            [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
			Dirty,
            [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
			OutOfService,
            [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
			Checked,
            [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
			Touched,
            [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
			CleaningInProgress,
            [SuppressMessage("Microsoft.Design", "CA1028:EnumStorageShouldBeInt32")]
			Mixed = 100
		}
	}
}
