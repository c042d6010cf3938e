/*
 * Holds a named competitive set. Its key is kept in the base Record's RecordId and exposed as
 * CompetitiveSetId, and SqlParameters turns the key and the name into SqlParameter objects.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CompetitiveSet : Record
    {
        public static class ColumnNames
        {
            public const string CompetitiveSetId = "CompetitiveSetId";
            public const string Name = "Name";  
        }


        //instance variables
        private string _name;

        public CompetitiveSet()
        { 
        }

        [DataMember]
        public int CompetitiveSetId
        {
            // Read from RecordId through Utilities.ToInt. The setter has no equality check, so
            // every assignment raises the event.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged(ColumnNames.CompetitiveSetId);
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set 
            {
                // Compared by reference, so the same text held in another string instance still
                // counts as a change.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        /// <summary>
        /// The key goes through MakeInputOutputParameter with NullableRecordId and the name through
        /// MakeInputParameter, both named by ColumnNames.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
		       {
			       Utilities.MakeInputOutputParameter(ColumnNames.CompetitiveSetId, NullableRecordId),
			       Utilities.MakeInputParameter(ColumnNames.Name, Name)  
		       };
        }
    }
}
