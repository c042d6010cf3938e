using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    /// <summary>
    /// Represents the application settings 
    /// </summary>
    
    [DataContract]
    public class AppSettings
    {
        /// <summary>
        /// Gets or sets the report server URL.
        /// </summary>
        /// <value>The report server URL.</value>
        
        [DataMember]
        public string ReportServerUrl { get; set; }
        
        /// <summary>
        /// Gets or sets the report localization.
        /// </summary>
        /// <value>The report localization.</value>
        
        [DataMember]
        public string ReportLocalization { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the culture info.
        /// </summary>
        /// <value>The name of the culture info.</value>
        
        [DataMember]
        public string CultureInfoName { get; set; }
        
        /// <summary>
        /// Gets or sets the layout level.
        /// </summary>
        /// <value>The layout level.</value>
        
        [DataMember]
        public int LayoutLevel
        { get; set; }

        /// <summary>
        /// Gets or sets the expiration minutes.
        /// </summary>
        /// <value>The expiration minutes.</value>
        /// 
        [DataMember]
        public int ExpirationMinutes
        { get; set; }

        /// <summary>
        /// Gets or sets the default pickup yield level value.
        /// </summary>
        /// <value>The default pickup yield level value.</value>
        /// 
        [DataMember]
        public bool PickupYieldLevelDefault
        { get; set; }

        /// <summary>
        /// Gets or sets the PMS Type for the application.
        /// </summary>
        /// <value>The PMS Type for the application.</value>
        /// 
        [DataMember]
        public string PMSSystemType
        { get; set; }

        /// <summary>
        /// Gets or sets the default theme for the application.
        /// </summary>
        /// <value>The default theme for the application.</value>
        /// 
        [DataMember]
        public string DefaultTheme
        { get; set; }

        /// <summary>
        /// Gets or sets the Menu style for the application.
        /// </summary>
        /// <value>The Menu style for the application.</value>
        /// 
        [DataMember]
        public string MenuStyle
        { get; set; }
    }
}
