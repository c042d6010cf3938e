/*
 * Pairs a component id, stored as the base Record's RecordId, with a name, and builds the
 * parameters that carry both to SQL.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContractAttribute()]
    public class Component : Record
    {
        public static class ColumnNames
        {
            public const string ComponentId = "ComponentId";

            public const string Name = "Name";
        }

        /// <summary>
        /// Writing the id goes straight to RecordId and raises ComponentId even when the value is
        /// unchanged.
        /// </summary>
        [DataMemberAttribute()]
        public int ComponentId
        {
            get { return Utilities.ToInt(this.RecordId); }
            set
            {
                this.RecordId = value;
                this.RaisePropertyChanged("ComponentId");
            }
        }

        private string _name;
        [DataMemberAttribute()]
        public string Name
        {
            get { return _name; }
            set
            {
                // Reference comparison: the same string instance is ignored, but equal text in a
                // new instance raises Name again.
                if (!object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }


        /// <summary>
        /// The id is sent as an input-output parameter taken from NullableRecordId, which
        /// ComponentId reads and writes through RecordId.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]{
			Utilities.MakeInputOutputParameter("ComponentId", this.NullableRecordId)
			,Utilities.MakeInputParameter("Name", this.Name)
			};

        }
    }
}
