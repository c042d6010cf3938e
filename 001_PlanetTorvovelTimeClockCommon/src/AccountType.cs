/*
 * Carries an account type row: a Type string that raises change notifications, plus the inherited
 * record id, and turns both into SQL parameters for a stored-procedure call.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class AccountType : Record
    {
        #region Data members
        
        private string _type;

        #region Column names
        public static class ColumnNames
        {
            public const string AccountTypeId = "AccountTypeID";
            public const string Type = "Type";
        }
        #endregion

        #region Accessors

        [DataMember]
        public string Type
        {
            get { return _type; }

            set
            {
                // string.Equals compares by value, so assigning an equal string held in another
                // instance neither stores it nor raises a notification.
                if (!string.Equals(Type, value))
                {
                    _type = value;
                    RaisePropertyChanged(ColumnNames.Type);
                }
            }
        }
        #endregion
        #endregion

        public override SqlParameter[] SqlParameters()
        {
            return new[] {Utilities.MakeInputOutputParameter<long?>(ColumnNames.AccountTypeId, NullableRecordId),
                          Utilities.MakeInputParameter(ColumnNames.Type, _type)
                         };
        }
    }
}
