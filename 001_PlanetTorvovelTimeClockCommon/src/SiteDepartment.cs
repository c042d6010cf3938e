/*
 * Describes one link between a site and a department as a Record that can hand its values to SQL
 * Server as parameters. SiteDepartmentId is carried by the base record id rather than a field of
 * its own, while SiteId and DepartmentId use the compare-store-notify setters. SqlParameters packs
 * the id and both keys, and TypeName reports the runtime type's full name.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract]
	public class SiteDepartment : Record
	{
		public static class ColumnNames
		{
			public const string SiteId = "SiteId";
			public const string DepartmentId = "DepartmentId";
			public const string SiteDepartmentId = "SiteDepartmentId";
		}
	
		/// <summary>
		/// Returns three parameters whose names match the ColumnNames strings. The id is an
		/// input/output parameter typed as nullable Int64 and built from NullableRecordId, while
		/// SiteId and DepartmentId are input only.
		/// </summary>
		public override SqlParameter[] SqlParameters()
		{
			return new SqlParameter[]
			{
				Utilities.MakeInputOutputParameter<Int64?>("SiteDepartmentId", NullableRecordId),
				Utilities.MakeInputParameter("SiteId", SiteId),
				Utilities.MakeInputParameter("DepartmentId", DepartmentId)
			};
		}

		[DataMember]
		public int SiteDepartmentId
		{
			get { return Utilities.ToInt(RecordId); }
			// Unlike the other setters, this one has no equality check, so every assignment writes
			// RecordId and raises SiteDepartmentId even when the value is unchanged.
			set
			{
				RecordId = value;
				RaisePropertyChanged("SiteDepartmentId");
			}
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

		private int _departmentId;

		[DataMember]
		public int DepartmentId
		{
			get { return _departmentId; }
			set
			{
				if (!DepartmentId.Equals(value))
				{
					_departmentId = value;
					RaisePropertyChanged("DepartmentId");
				}
			}
		}

		/// <summary>
		/// The full name of the record's type, whose last part names its table.
		/// </summary>
		public string TypeName
		{
			// GetType reads the runtime type, so a derived class reports its own full name rather
			// than this one.
			get { return GetType().FullName; }
		}
	}
}
