/*
 * Represents a country, made up of an id and a name, as a data-contract record that can produce
 * the SQL parameters to save it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
	public class Country : Record
	{

        public class ColumnNames
        {
            public const string CountryId = "CountryId";
            public const string Name = "Name";
        }

        /// <summary>
        /// The id goes first as an input-output parameter built from NullableRecordId, followed by
        /// the name read through its property.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.CountryId.ToString(),
                                                              NullableRecordId),
                                    Utilities.MakeInputParameter(ColumnNames.Name.ToString(), Name)
                       };
        }

        public Country()
        {
        }

	    private string _name;

        [DataMember()]
		public int CountryId
		{
			get
			{
				return Utilities.ToInt(RecordId);
			}
			set
			{
				// No equality guard, so reassigning the same id still raises CountryId.
				RecordId = value;
				RaisePropertyChanged("CountryId");
			}
		}

        [DataMember()]
		public String Name
		{
			get
			{
				return _name;
			}
			set
			{
				// Reference comparison: a new string instance with the same text still stores and
				// raises Name.
				if (!ReferenceEquals(Name, value))
				{
					_name = value;
					RaisePropertyChanged("Name");
				}
			}
		}

	}
}
