/*
 * Holds a language record: its id lives in the base RecordId, its name in a private field, and
 * SqlParameters turns the two into the parameters used to save it.
 */
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Language : Record
    {
        #region Column names
        /// <summary>
        ///  Model column names
        /// </summary>
        public class ColumnNames
        {
            public const string LanguageId = "LanguageId";
            public const string Name = "Name";
        }
        #endregion

        private string _name;

        public override SqlParameter[] SqlParameters()
        {
            // The id is the input-output parameter from NullableRecordId and Name the only input.
            var sqlParameters = new[]
                                    {
                                     Utilities.MakeInputOutputParameter<long?>("LanguageId", NullableRecordId),
                                     Utilities.MakeInputParameter("Name", Name)
                                     
                                    };

            return sqlParameters;
        }

         [DataMember]
        public int LanguageId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Assigning the id always raises LanguageId, even when it equals the current one.
                RecordId = value;
                RaisePropertyChanged("LanguageId");
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                if (ReferenceEquals(Name, value) == false)
                {
                    this._name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

    }
}
