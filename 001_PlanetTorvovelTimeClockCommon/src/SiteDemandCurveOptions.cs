/*
 * Holds one row of a site's demand curve, the holdback percentage at one demand level, and builds
 * the four parameters that save it. SiteDemandCurveOptionsId is another view of the base RecordId,
 * so either name reads and writes the same key.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// The holdback percentage of a site's demand curve at one demand level.
    /// </summary>
    [DataContract]
    public class SiteDemandCurveOptions : Record
    {
        public static class ColumnNames
        {
            public const string SiteDemandCurveOptionsId = "SiteDemandCurveOptionsId";
            public const string SiteId = "SiteId";
            public const string DemandLevelId = "DemandLevelId";
            public const string HoldbackPercent = "HoldbackPercent";
        }

        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.SiteDemandCurveOptionsId, NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId),
                           Utilities.MakeInputParameter(ColumnNames.DemandLevelId, DemandLevelId),
                           Utilities.MakeInputParameter(ColumnNames.HoldbackPercent, HoldbackPercent)
                       };
        }

        [DataMember]
        public int SiteDemandCurveOptionsId
        {
            get { return Utilities.ToInt(RecordId); }
            // Setting 5 stores RecordId 5. Setting 0 leaves NullableRecordId null, so the next
            // save sends no key and the row goes in as new.
            set { RecordId = value; RaisePropertyChanged("SiteDemandCurveOptionsId"); }
        }

        [DataMember] public int SiteId { get; set; }
        [DataMember] public int DemandLevelId { get; set; }
        [DataMember] public decimal HoldbackPercent { get; set; }
        /// <summary>
        /// The new keyword hides Record's flag. Code holding this object as a Record reads the base
        /// flag, which this property never sets.
        /// </summary>
        [DataMember] public new bool IsChanged { get; set; }
        [DataMember] public new bool IsDeleted { get; set; }
    }
}
