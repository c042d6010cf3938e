/*
 * Holds a metadata type group's display name and turns it into the parameters that save it.
 * RecordId is the group's key.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// A group of metadata types; RecordId is the MetaDataTypeGroupID.
    /// </summary>
    [DataContract]
    public class MetaDataTypeGroup : Record
    {
        public static class ColumnNames
        {
            public const string MetaDataTypeGroupId = "MetaDataTypeGroupID";
            public const string DisplayName = "DisplayName";
        }

        public override SqlParameter[] SqlParameters()
        {
            // The key goes first and as input-output, so the database can hand back the id it
            // assigns. It is null for a group not stored yet (NullableRecordId).
            return new[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.MetaDataTypeGroupId, NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.DisplayName, DisplayName)
                       };
        }

        [DataMember] public string DisplayName { get; set; }
    }
}
