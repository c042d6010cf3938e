using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    /// <summary>
    /// Represents the User and application level info required to be cached across the pages in a user session
    /// </summary>
    
    [DataContract]
    public class UserLogin
    {
        /// <summary>
        /// Gets or sets the user organisation id.
        /// </summary>
        /// <value>The user organisation id.</value>

        [DataMember]
        public int UserOrganisationId { get; set; }

        /// <summary>
        /// Gets or sets the user site id.
        /// </summary>
        /// <value>The user site id.</value>
        
        [DataMember]
        public int? UserSiteId { get; set; }

        /// <summary>
        /// Gets or sets the user employee id.
        /// </summary>
        /// <value>The user employee id.</value>
        
        [DataMember]
        public int? UserEmployeeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user owner.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user owner; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserOwner { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user CF administrator.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user CF administrator; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserCFAdministrator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user organisation administrator.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user organisation administrator; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserOrganisationAdministrator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user department manager.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user department manager; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserDepartmentManager { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user site administrator.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user site administrator; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserSiteAdministrator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user general user.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user general user; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserGeneralUser { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user portal administrator.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user portal administrator; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserPortalAdministrator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user sale manager.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user sale manager; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserSaleManager { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user sale person.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user sale person; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserSalePerson { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is data entry officer.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is data entry officer; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsDataEntryOfficer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user assistant general manager.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user assistant general manager; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserAssistantGeneralManager { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user security administrator.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user security administrator; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserSecurityAdministrator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user roster member.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user roster member; otherwise, <c>false</c>.
        /// </value>
        
        [DataMember]
        public bool IsUserRosterMember { get; set; }

        /// <summary>
        /// Gets or sets the site offset hours.
        /// </summary>
        /// <value>The site offset hours.</value>
        
        [DataMember]
        public double SiteOffsetHours { get; set; }

        /// <summary>
        /// Gets or sets the user user id.
        /// </summary>
        /// <value>The user user id.</value>
        
        [DataMember]
        public Guid UserUserId { get; set; }

        /// <summary>
        /// Gets or sets the user organisation.
        /// </summary>
        /// <value>The user organisation.</value>
        
        [DataMember]
        public Organisation UserOrganisation { get; set; }

        /// <summary>
        /// Gets or sets the user site.
        /// </summary>
        /// <value>The user site.</value>
        
        [DataMember]
        public Site UserSite { get; set; }

        /// <summary>
        /// Gets or sets the user sale time type.
        /// </summary>
        /// <value>The user sale time type.</value>
        
        [DataMember]
        public TimeType UserSaleTimeType { get; set; }

        /// <summary>
        /// Gets or sets the user time type.
        /// </summary>
        /// <value>The user time type.</value>
        
        [DataMember]
        public TimeType UserTimeType { get; set; }

        /// <summary>
        /// Gets or sets the user organisation weekday.
        /// </summary>
        /// <value>The user organisation weekday.</value>
        
        [DataMember]
        public string UserOrganisationWeekday { get; set; }

        /// <summary>
        /// Gets or sets the asp user.
        /// </summary>
        /// <value>The asp user.</value>
        
        [DataMember]
        public AspUser AspUser { get; set; }

        /// <summary>
        /// Gets or sets the role component permissions.
        /// </summary>
        /// <value>The role component permissions.</value>
        
        [DataMember]
        public List<RoleComponentPermission> RoleComponentPermissions { get; set; }

        /// <summary>
        /// Gets or sets the user role auths.
        /// </summary>
        /// <value>The user role auths.</value>
        
        [DataMember]
        public List<UserRoleAuth> UserRoleAuths { get; set; }

        /// <summary>
        /// Gets or sets the license keys.
        /// </summary>
        /// <value>The license keys.</value>
        /// 
        [DataMember]
        public List<Guid> UserLicenseKeys { get; set; }

        /// <summary>
        /// Gets or sets the user module types.
        /// </summary>
        /// <value>The user module types.</value>
        /// 
        [DataMember]
        public List<ModuleTypes> UserModuleTypes { get; set; }

        /// <summary>
        /// Gets or sets the competitor source types.
        /// </summary>
        /// <value>The competitor source types.</value>
        /// 
        [DataMember]
        public List<CompetitorSourceTypes> CompetitorSourceTypes { get; set; }
    }
}
