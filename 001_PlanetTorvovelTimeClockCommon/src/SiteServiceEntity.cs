using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// A site as the service lists it: its id and name, and for the competition lists the
    /// competition property name.
    /// </summary>
    [DataContract]
    public class SiteServiceEntity
    {
        [DataMember] public int SiteId { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string CompetitionPropname { get; set; }
    }
}
