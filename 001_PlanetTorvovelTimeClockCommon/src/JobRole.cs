/*
 * Holds a job role record with a title and a description, keeps its id in the base RecordId, and
 * builds the parameters used to save it. Title and Description setters store and announce a new
 * value whenever a different string instance is assigned.
 */
using System.Runtime.Serialization;
using System.Data.SqlClient;


namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// JobRole DTO
    /// </summary>
    [DataContract]
    public class JobRole : Record
    {
        #region Column names
        /// <summary>
        ///  Model column names
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// The id column is spelled "JobRoleId" here and in the literal used by SqlParameters,
            /// so the two must be kept in step by hand.
            /// </summary>
            public const string JobRoleId = "JobRoleId";
            public const string Title = "Title";
            public const string Description = "Description";                      

        }
        #endregion

        #region Fields
        private string _title;

        private string _description;      

        #endregion

        #region Properties

        /// <summary>
        ///  JobRole Id
        /// </summary>
        [DataMember]
        public int JobRoleId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Every assignment is written and announced, even when the id is unchanged.
                RecordId = value;
                RaisePropertyChanged("JobRoleId");
            }
        }



        [DataMember]
        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                if (ReferenceEquals(Title, value) == false)
                {
                    this._title = value;
                    this.RaisePropertyChanged("Title");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                if (ReferenceEquals(Description, value) == false)
                {
                    this._description = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }

        #endregion
        
        public override SqlParameter[] SqlParameters()
        {
            // The id goes first as the input-output parameter from NullableRecordId; Title and
            // Description follow as inputs, and nothing here stops either from being null.
            var sqlParameters = new[]
                                    {
                                     Utilities.MakeInputOutputParameter<long?>("JobRoleId", NullableRecordId),
                                             Utilities.MakeInputParameter("Title", Title),
                                         Utilities.MakeInputParameter("Description", Description)                                      
                                    };

            return sqlParameters;

        }

    }
}
