/*
 * Carries one culture row (identifier, short, English and native names, and layout level) between
 * SQL and serialized clients, relying on the Record base for its identifier and change
 * notification. SqlParameters turns the current values into five parameters, and the identifier,
 * taken from NullableRecordId, is the only input-output one. Lcid has no field of its own and
 * reads and writes the inherited RecordId. DisplayName is computed from EnglishName and Name.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Helper object for storing culture values from SQL.
    /// </summary>
    [DataContract]
    public class Culture : Record
    {
        /// <summary>
        /// Parameter names match the ColumnNames constants, and the array keeps the order listed
        /// here.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter<Nullable<Int64>>("LCID", this.NullableRecordId),
                Utilities.MakeInputParameter<String>("Name", this.Name),
                Utilities.MakeInputParameter<String>("EnglishName", this.EnglishName),
                Utilities.MakeInputParameter<String>("NativeName", this.NativeName),
                Utilities.MakeInputParameter<Int32>("LayoutLevel", this.LayoutLevel)
            };
        }

        /// <summary>
        /// Identifiers for Cultures.
        /// </summary>
        public enum Values
        {
            /// <summary>
            /// English (United States) culture identifier.
            /// </summary>
            Default = 1033
        }

        /// <summary>
        /// Names of columns in the corresponding Sql objects.
        /// </summary>
        public static class ColumnNames
        {
            public const String Lcid = "LCID";
            public const String Name = "Name";
            public const String EnglishName = "EnglishName";
            public const String NativeName = "NativeName";
            public const String LayoutLevel = "LayoutLevel";
        }

        /// <summary>
        /// English name and Name.
        /// </summary>
        [DataMember]
        public String DisplayName
        {
            get
            {
                // Builds "EnglishName (Name)": EnglishName "English" and Name "en-US" give
                // "English (en-US)". String.Format writes a null argument as empty text, so with
                // both names null the result is " ()".
                return String.Format("{0} ({1})", this.EnglishName, this.Name);
            }
            set
            {
                // explicitly don't set the value since we don't want it serialized and clobbered other values
            }
        }

        /// <summary>
        /// Lcid property.
        /// </summary>
        [DataMember]
        public Int32 Lcid
        {
            // Narrows the inherited RecordId with ToInt, so Lcid always reflects the same
            // identifier that SqlParameters sends.
            get { return this.RecordId.ToInt(); }
            set
            {
                // Every int converts to Int64 through this string round trip, so the parse cannot
                // fail. There is no equality guard here, so the event is raised even when the
                // value is unchanged.
                this.RecordId = Int64.Parse(value.ToString());
                this.RaisePropertyChanged("Lcid");
            }
        }

        private String _name;
        /// <summary>
        /// Name property.
        /// </summary>
        [DataMember]
        public String Name
        {
            get { return this._name; }
            set
            {
                // Reference comparison: an equal string in a new instance still counts as a change
                // and raises the event.
                if (!ReferenceEquals(this.Name, value))
                {
                    this._name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        private String _englishName;
        /// <summary>
        /// EnglishName property.
        /// </summary>
        [DataMember]
        public String EnglishName
        {
            get { return this._englishName; }
            set
            {
                if (!ReferenceEquals(this.EnglishName, value))
                {
                    this._englishName = value;
                    this.RaisePropertyChanged("EnglishName");
                }
            }
        }

        private String _nativeName;
        /// <summary>
        /// NativeName property.
        /// </summary>
        [DataMember]
        public String NativeName
        {
            get { return this._nativeName; }
            set
            {
                if (!ReferenceEquals(this.NativeName, value))
                {
                    this._nativeName = value;
                    this.RaisePropertyChanged("NativeName");
                }
            }
        }

        private Int32 _layoutLevel;
        /// <summary>
        /// LayoutLevel property.
        /// </summary>
        [DataMember]
        public Int32 LayoutLevel
        {
            get { return this._layoutLevel; }
            set
            {
                // Int32 equality guard: only a different level is stored and announced.
                if (!this.LayoutLevel.Equals(value))
                {
                    this._layoutLevel = value;
                    this.RaisePropertyChanged("LayoutLevel");
                }
            }
        }
    }
}
