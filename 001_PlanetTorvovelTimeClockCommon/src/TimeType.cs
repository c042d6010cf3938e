/*
 * Holds a named time type whose id is the base record's RecordId, with no id property of its own.
 * SqlParameters sends that id as input-output from NullableRecordId, plus Name as an input.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract]
	public class TimeType : Record
	{
		public static class ColumnNames
		{
			public const string TimeTypeId = "TimeTypeID";
			public const string Name = "Name";
		}

		private string _name;

		[DataMember]
		public string Name
		{
			get { return _name; }
			set
			{
				if (!String.ReferenceEquals(Name, value))
				{
					_name = value;
					RaisePropertyChanged("Name");
				}
			}
		}

		public override SqlParameter[] SqlParameters()
		{
			var parameters = new[]
			{
				Utilities.MakeInputOutputParameter("TimeTypeID", NullableRecordId), 
				Utilities.MakeInputParameter("Name", Name)
			};
			return parameters;
		}
	}
}
