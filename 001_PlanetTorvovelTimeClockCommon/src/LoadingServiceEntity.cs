using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// A loading that applies to a shift or public holiday, as the service lists it.
    /// </summary>
    [DataContract]
    public class LoadingServiceEntity
    {
    }
}
