/*
 * Pairs a transaction type id, kept in the base Record's RecordId, with a name. It builds the id
 * and name parameters for SQL and declares a nested enum of type values.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContractAttribute()]
    public class TransactionTypes : Record
    {

        public static class ColumnNames
        {
            public const string TransactionTypeId = "TransactionTypeId";

            public const string Name = "Name";
        }

        /// <summary>
        /// None = 0 is the enum's default value, so an unassigned TransactionType field reads as
        /// None; the other members are fixed at 1 to 4.
        /// </summary>
        public enum TransactionType
        {
            None = 0,
            Actual = 1,
            Estimate = 2,
            Forecast = 3,
            Budget = 4
        }

        #region Constructors

        public TransactionTypes() : base() { }

        #endregion

        #region Properties

        [DataMemberAttribute()]
        public int TransactionTypeId
        {
            // Reads RecordId through Utilities.ToInt; the setter writes RecordId and raises the
            // event without checking for a change.
            get { return Utilities.ToInt(this.RecordId); }
            set
            {
                this.RecordId = value;
                this.RaisePropertyChanged("TransactionTypeId");
            }
        }

        private string _name;
        [DataMemberAttribute()]
        public string Name
        {
            get { return _name; }
            set
            {
                // Reference comparison: equal text in a new string instance still raises Name.
                if (!object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        #endregion

        #region Methods

        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]{
			Utilities.MakeInputOutputParameter("TransactionTypeId", this.NullableRecordId)
			,Utilities.MakeInputParameter("Name", this.Name)
			};

        }

        #endregion
    }
}
