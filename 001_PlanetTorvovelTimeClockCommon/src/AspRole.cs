/*
 * Carries a role as a serializable data contract. Every property is a DataMember auto-property,
 * and none of them checks or derives its value.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// A membership role; its identity is the RoleId Guid within ApplicationId.
    /// </summary>
    [DataContract]
    public class AspRole
    {
        [DataMember] public Guid ApplicationId { get; set; }
        [DataMember] public Guid RoleId { get; set; }
        [DataMember] public string RoleName { get; set; }
        /// <summary>
        /// LoweredRoleName is not computed from RoleName here, so whoever fills the object has to
        /// keep the two in step.
        /// </summary>
        [DataMember] public string LoweredRoleName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public bool IsCustom { get; set; }
        [DataMember] public bool CanDelete { get; set; }
        [DataMember] public bool IsChanged { get; set; }
        [DataMember] public bool IsDeleted { get; set; }
    }
}
