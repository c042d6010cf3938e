/*
 * Represents a budget type record with a name, keeping its id in the base RecordId, building the
 * two SQL parameters that save it, and listing the numbered types in a nested enum.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class BudgetType : Record
    {
        #region Column names        
        public static class ColumnNames
        {
            public const string BudgetTypeId = "BudgetTypeID";
            public const string Name = "Name";
        }
        #endregion
        
        [DataMember]
        public int BudgetTypeId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Writes the base RecordId directly and raises BudgetTypeId on every assignment,
                // even when the id is unchanged.
                base.RecordId = value;
                RaisePropertyChanged("BudgetTypeId");
            }
        }
        private string _name;

        public override SqlParameter[] SqlParameters()
        {
            // The id is the input-output parameter taken from NullableRecordId; Name follows as a
            // plain input and may be null.
            var sqlParameters = new[]
            {
                Utilities.MakeInputOutputParameter<long?>("BudgetTypeID", NullableRecordId),
                Utilities.MakeInputParameter("Name", Name)
            };

            return sqlParameters;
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

        public enum Type
        {
            /// <summary>
            /// Numbering starts at 1, so default(Type), which is 0, is not a named member and
            /// cannot be told apart from an unset value by name.
            /// </summary>
            NA = 1,
            General = 2,
            PL = 3,
            PMS = 4,
            EMS = 5,
            GFB = 6,
            BS = 7
        }
    }
}
