/*
 * Describes an SMS rule type as a serializable Record with a type name, a parameter string and a
 * description, and turns it into four database parameters. Its key is the inherited RecordId,
 * exposed as SMSRuleTypeId, and its setters report changes through RaisePropertyChanged.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SMSRuleType : Record
    {


        /// <summary>
        /// Writes straight to RecordId and reads back through Utilities.ToInt, raising
        /// PropertyChanged on each assignment even when the value is unchanged.
        /// </summary>
        [DataMember]
        public int SMSRuleTypeId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("SMSRuleTypeId");
            }
        }

        private string _typeName;
        [DataMember]
        public string TypeName
        {
            get { return _typeName; }
            set
            {
                if (!ReferenceEquals(TypeName, value))
                {
                    _typeName = value;
                    RaisePropertyChanged("TypeName");
                }
            }
        }

        private string _params;
        [DataMember]
        public string Params
        {
            get { return _params; }
            set
            {
                // Params is one opaque string that this class neither parses nor validates, and
                // like the other string setters it compares by reference.
                if (!ReferenceEquals(Params, value))
                {
                    _params = value;
                    RaisePropertyChanged("Params");
                }
            }
        }

        private string _description;
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        public override SqlParameter[] SqlParameters()
        {
            // The key comes first through the input-output helper from NullableRecordId, and the
            // three text values follow as inputs named as in ColumnNames.
            SqlParameter[] parameters = {            
				Utilities.MakeInputOutputParameter("SMSRuleTypeID", NullableRecordId),
                Utilities.MakeInputParameter("TypeName", TypeName),
                Utilities.MakeInputParameter("Params", Params),
                Utilities.MakeInputParameter("Description", Description)
                                        };
            return parameters;
        }

        public static class ColumnNames
        {
            public const string SMSRuleTypeId = "SMSRuleTypeID";      
			public const string TypeName = "TypeName";
			public const string Params = "Params";
            public const string Description = "Description";
        }
    }
}
