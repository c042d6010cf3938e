/*
 * Holds a rate availability type record with an optional mode, a name, a pattern and a
 * description, and builds the parameters that save it. The id sits in the base RecordId and is
 * sent under the column name TypeId rather than the property name. Each setter stores and
 * announces only a changed value, strings by reference.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RateAvailType : Record
    {
        #region Column names        
        public static class ColumnNames
        {
            /// <summary>
            /// The constant is named RateAvailTypeId but its value is "TypeId", the same literal
            /// SqlParameters uses for the id.
            /// </summary>
            public const string RateAvailTypeId = "TypeId";
            public const string mode = "mode";
            public const string Name = "Name";
            public const string Pattern = "Pattern";
            public const string Description = "Description";
         }
         #endregion

        #region fields

        /// <summary>
        /// Mode is nullable, so a type with no mode hands null to the mode parameter.
        /// </summary>
        private int? _mode;
        private string _name;
        private string _pattern;
        private string _description;

        public override SqlParameter[] SqlParameters()
        {
            // The literals here, including the lowercase "mode", must match ColumnNames by hand;
            // Description is listed before Pattern, unlike the field order.
            var sqlParameters = new[]
            {
                Utilities.MakeInputOutputParameter<long?>("TypeId", NullableRecordId),
                Utilities.MakeInputParameter("mode", Mode),
                Utilities.MakeInputParameter("Name", Name),
                Utilities.MakeInputParameter("Description", Description),
                Utilities.MakeInputParameter("Pattern", Pattern)
            };

            return sqlParameters;
        }
        #endregion 

        #region properties
        [DataMember]
        public int RateAvailTypeId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Writes base.RecordId and raises RateAvailTypeId on every assignment, with no
                // check for an unchanged id.
                base.RecordId = value;
                RaisePropertyChanged("RateAvailTypeId");
            }
        }

        [DataMember]
        public int? Mode
        {
            get
            {
                return this._mode;
            }

            set
            {
                // Null and 0 are different modes here, so going from null to 0 raises Mode.
                if (Mode != value)
                {
                    this._mode = value;
                    this.RaisePropertyChanged("Mode");
                }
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

        [DataMember]
        public string Pattern
        {
            get
            {
                return this._pattern;
            }

            set
            {
                if (ReferenceEquals(Pattern, value) == false)
                {
                    this._pattern = value;
                    this.RaisePropertyChanged("Pattern");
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
    }
}
