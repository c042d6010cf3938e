using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    /// <summary>
    /// Presents the object which will be stored in Session in a cross session.
    /// </summary>
    
    [DataContract]
    public class GlobalVariable
    {
        /// <summary>
        /// Gets or sets the app settings.
        /// </summary>
        /// <value>The app settings.</value>
        
        [DataMember]
        public AppSettings AppSettings { get; set; }

        /// <summary>
        /// Gets or sets the user login.
        /// </summary>
        /// <value>The user login.</value>
        
        [DataMember]
        public UserLogin UserLogin { get; set; }

        /// <summary>
        /// Gets or sets the application current date time.
        /// </summary>
        /// <value>The application current date time.</value>
        
        [DataMember]
        public DateTime? ApplicationCurrentDateTime { get; set; }

        /// <summary>
        /// Gets or sets the licenses.
        /// </summary>
        /// <value>The licenses.</value>
        /// 
        [DataMember]
        public List<License> Licenses { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is license valid.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is license valid; otherwise, <c>false</c>.
        /// </value>
        /// 
        [DataMember]
        public bool IsLicenseValid { get; set; }

        /// <summary>
        /// Gets or sets the tag version.
        /// </summary>
        /// <value>The tag version.</value>
        /// 
        [DataMember]
        public TagVersion TagVersion { get; set; }
    }
}
