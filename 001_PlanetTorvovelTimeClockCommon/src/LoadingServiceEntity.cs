using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// A loading that applies to a shift or public holiday, as the service lists it: the loading
    /// of its category with the percentages for each employee type.
    /// </summary>
    [DataContract]
    public class LoadingServiceEntity
    {
        /// <summary>The kinds of item a loading belongs to, as Loading.Mode numbers them.</summary>
        public enum Mode
        {
            PublicHoliday = 0,
            Shift = 1
        }

        [DataMember] public long? LoadingId { get; set; }
        [DataMember] public int? ParentId { get; set; }
        [DataMember] public int LoadingCategoryId { get; set; }
        [DataMember] public string LoadingCategory { get; set; }
        [DataMember] public Mode LoadingMode { get; set; }
        [DataMember] public double LoadingPercentage { get; set; }
        [DataMember] public double LoadingPercentageForSalaried { get; set; }
        [DataMember] public double LoadingPercentageForCasual { get; set; }
        [DataMember] public double LoadingPercentageForPartTime { get; set; }
        [DataMember] public double LoadingPercentageForFulltime { get; set; }
        [DataMember] public double LoadingPerHour { get; set; }
        [DataMember] public double LoadingPerTimecard { get; set; }
    }
}
