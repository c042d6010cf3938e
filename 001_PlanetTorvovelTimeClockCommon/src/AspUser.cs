/*
 * Carries one membership user as a serializable data contract. It flattens the user and membership
 * columns, the linked employee and organisational scope, and a set of request and result fields
 * into one object. Every member is a DataMember auto-property, so nothing here validates or
 * derives a value; the code that fills or reads the object decides what each member holds.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// A membership user: its aspnet user and membership rows, with the employee and scope it
    /// is linked to. Its identity is the UserId Guid.
    /// </summary>
    [DataContract]
    public class AspUser
    {
        [DataMember] public Guid ApplicationId { get; set; }
        [DataMember] public Guid UserId { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public int PasswordFormat { get; set; }
        [DataMember] public string PasswordSalt { get; set; }
        [DataMember] public string MobilePIN { get; set; }
        /// <summary>
        /// LoweredEmail, like LoweredUserName below, is not derived from its partner here, so
        /// whoever fills the object keeps each pair in step.
        /// </summary>
        [DataMember] public string Email { get; set; }
        [DataMember] public string LoweredEmail { get; set; }
        [DataMember] public string PasswordQuestion { get; set; }
        [DataMember] public string PasswordAnswer { get; set; }
        [DataMember] public bool IsApproved { get; set; }
        [DataMember] public bool IsLockedOut { get; set; }
        /// <summary>
        /// None of the DateTime members can be null, so any one that is never set reads as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember] public DateTime CreationDate { get; set; }
        [DataMember] public DateTime LastLoginDate { get; set; }
        [DataMember] public DateTime LastPasswordChangedDate { get; set; }
        [DataMember] public DateTime LastLockoutDate { get; set; }
        [DataMember] public int FailedPasswordAttemptCount { get; set; }
        [DataMember] public DateTime FailedPasswordAttemptWindowStart { get; set; }
        [DataMember] public int FailedPasswordAnswerAttemptCount { get; set; }
        [DataMember] public DateTime FailedPasswordAnswerAttemptWindowStart { get; set; }
        [DataMember] public string Comment { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string LoweredUserName { get; set; }
        [DataMember] public string MobileAlias { get; set; }
        [DataMember] public bool IsAnonymous { get; set; }
        [DataMember] public DateTime LastActivityDate { get; set; }
        /// <summary>
        /// The nullable ints let a user have no linked employee, or no value at a scope level, as
        /// distinct from an id of 0.
        /// </summary>
        [DataMember] public int? EmployeeId { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public int? OrganisationId { get; set; }
        [DataMember] public int? SiteId { get; set; }
        [DataMember] public int? DepartmentId { get; set; }
        [DataMember] public int? RosterCentreId { get; set; }
        [DataMember] public int? CentreId { get; set; }
        [DataMember] public int? MinRoleLevel { get; set; }

        // What the client and the membership service exchange beside the stored columns.
        [DataMember] public string InputPassword { get; set; }
        [DataMember] public bool IsOnline { get; set; }
        [DataMember] public string ProviderName { get; set; }
        /// <summary>
        /// Typed as object, so when serialized its runtime value must be a primitive or a type the
        /// DataContractSerializer knows; otherwise serialization fails.
        /// </summary>
        [DataMember] public object ProviderUserKey { get; set; }
        [DataMember] public int? OldEmployeeId { get; set; }
        [DataMember] public UserPhoto UserPhoto { get; set; }
        [DataMember] public string ErrorMessage { get; set; }
        [DataMember] public bool IsResetPassword { get; set; }
        [DataMember] public string NewGenPassword { get; set; }
        [DataMember] public bool IsSavedQAError { get; set; }
    }
}
