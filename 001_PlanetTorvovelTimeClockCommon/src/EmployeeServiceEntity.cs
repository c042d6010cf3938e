using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// An employee as the service lists it: its id and name.
    /// </summary>
    [DataContract]
    public class EmployeeServiceEntity
    {
        [DataMember] public int EmployeeId { get; set; }
        [DataMember] public string Name { get; set; }
    }
}
