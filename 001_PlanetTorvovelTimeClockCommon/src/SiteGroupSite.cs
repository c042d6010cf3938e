/*
 * Holds the link of one site to one site group and builds the parameters that save it. SiteName
 * and GroupName travel with the record for display but are not among the saved parameters.
 * SiteGroupSiteId reads and writes the base RecordId.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Links a site to a site group; SiteName and GroupName come from those tables.
    /// </summary>
    [DataContract]
    public class SiteGroupSite : Record
    {
        public static class ColumnNames
        {
            public const string SiteGroupSiteId = "SiteGroupSiteId";
            public const string SiteGroupId = "SiteGroupId";
            public const string SiteId = "SiteId";
            public const string SiteName = "SiteName";
            public const string GroupName = "GroupName";
        }

        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.SiteGroupSiteId, NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.SiteGroupId, SiteGroupId),
                           Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId)
                       };
        }

        [DataMember]
        public int SiteGroupSiteId
        {
            get { return Utilities.ToInt(RecordId); }
            // Assigning 0 leaves NullableRecordId null, so the link is sent without a key when
            // saved. A positive id is sent as the key.
            set { RecordId = value; RaisePropertyChanged("SiteGroupSiteId"); }
        }

        [DataMember] public int SiteGroupId { get; set; }
        [DataMember] public int SiteId { get; set; }
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string GroupName { get; set; }
        /// <summary>
        /// Hides Record.IsChanged. The base flag, seen through a Record reference, is not set by
        /// this property.
        /// </summary>
        [DataMember] public new bool IsChanged { get; set; }
        [DataMember] public new bool IsDeleted { get; set; }
    }
}
