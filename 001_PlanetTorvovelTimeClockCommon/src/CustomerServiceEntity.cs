using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// A customer as the service lists it: its id and name.
    /// </summary>
    [DataContract]
    public class CustomerServiceEntity
    {
        [DataMember] public int CustomerId { get; set; }
        [DataMember] public string Name { get; set; }
    }
}
