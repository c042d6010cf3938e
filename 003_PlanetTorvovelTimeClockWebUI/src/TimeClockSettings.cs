namespace Planet.Torvovel.TimeClock.Web.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using Planet.Torvovel.TimeClock.Common;
    
    /// <summary>
    /// Reference class for application settings
    /// </summary>
    public class TimeClockSettings
    {
        #region Nested types

        public enum DepartmentIcons
        {
            ezyEmployee,
            ezyTimecard,
            ezyRoster,
            ezyAward,
            ezyBudget,
            ezyEnergy,
            ezyCustomer,
            ezyCompetitor,
            ezyRevenue,
            ezyReport,
            ezyRates,
            ChangePassword,
            Logout
        }
        
        public enum GeneralUserIcons
        {
            ezyTimecard,
            ChangePassword,
            Logout
        }

        /// <summary>
        /// Modules
        /// </summary>
        [Flags]
        public enum Modules
        {
            /// <summary>
            /// Each member is a separate bit, so a set of modules combines with OR into one int,
            /// e.g. Timecard | Rostering = 2 | 4 = 6. A new module should take the next unused
            /// shift, 1 &lt;&lt; 11.
            /// </summary>
            EmployeeLists = 1 << 0,
            Timecard = 1 << 1,
            Rostering = 1 << 2,
            Budgeting = 1 << 3,
            Awards = 1 << 4,
            Reporting = 1 << 5,
            Rates = 1 << 6, //Rates
            Competitors = 1 << 7, //Competitors
            Energy = 1 << 8, //Energy
            Customers = 1 << 9, //Customers
            Revenue = 1 << 10 // Revenue
        }

        public enum OrganisationIcons
        {
            ezyEmployee,
            ezyTimecard,
            ezyRoster,
            ezyAward,
            ezyBudget,
            ezyEnergy,
            ezyCustomer,
            ezyCompetitor,
            ezyRevenue,
            ezyReport,
            ezyRates,
            OrganisationAdministration,
            ChangePassword,
            Logout
        }

        /// <summary>
        /// We can have more than one group to the same path.
        /// 
        /// Site Admin path: Security/SiteAdministration.aspx
        /// Menu Group: Administration
        /// Module Group: Administration
        /// Icon: Administration
        /// Task: Site Administration
        /// Status:  SiteAdministration
        /// 
        /// Portal Admin Path: Security/PortalAdministration.aspx
        /// Menu Group: Administration
        /// Module Group: Portal
        /// Icon: Administration
        /// Task: Portal Administration
        /// Status: PortalAdministration
        /// 
        /// Remember that the status is the string that is set to the lblTitle and is used by Module to hilite and expand specific
        /// menu options. IMPORTANT, the first value of this enum is always going to be mod_ezySoftware. This is so that when we
        /// iterate and include unallocated pages, unallocated pages have a set module. Don't move it from the top. We are also
        /// relying on this enum going from int to the Enum string value without any holes and in order. THE ORDER IS IMPORTANT
        /// Don't move this unless you know what you are doing.
        /// </summary>
        public enum PageGroup
        {
            EzySoftware, //Do not move me, See this regions remarks
            PortalAdministration,
            Administration,
            ChangePassword,
            EzyEmployee,
            EzyTimecard,
            EzyAward,
            EzyRoster,
            EzyBudget,
            EzyReport,
            EzyCompetitor, //Competitors
            EzyEnergy, //Energy
            EzyCustomer, //Customers
            EzyRevenue // Revenue
        }

        public enum PortalIcons
        {
            PortalAdministration,
            ChangePassword,
            Logout
        }

        /// <summary>
        /// List of settings
        /// </summary>
        public enum Setting
        {
            CookiePersistanceInMinutes,
            ListCacheDurationInSeconds,
            RootUrl,
            ReportPath,
            ReportServerUrl,
            ReportUsername,
            ReportPassword,
            ReportDomain,
            EnableAutoLoginComplete,
            EzyRatesUrl,
            ReportLocalization,
            DNNActive,
            DNNConnectionString,
            DNNPortalID,
            PortalAdminOrganisationCode,
            LayoutLevel,
            ExpirationMinutes,
            PickupYieldLevelDefault,
            PMSSystemType,
            DefaultTheme,
            MenuStyle
        }

        public enum SiteIcons
        {
            ezyEmployee,
            ezyTimecard,
            ezyRoster,
            ezyAward,
            ezyBudget,
            ezyEnergy,
            ezyCustomer,
            ezyCompetitor,
            ezyRevenue,
            ezyReport,
            ezyRates,
            SiteAdministration,
            ChangePassword,
            Logout
        }

        #endregion

        #region Module

        /// <summary>
        /// Get Count of Application Modules
        /// </summary>
        public static int GetModuleCount
        {
            // Counts declared names only, currently 11; combined values are never counted.
            get { return Enum.GetNames(typeof(Modules)).Length; }
        }

        /// <summary>
        /// Get Application Module Name with Index
        /// </summary>
        public static string[] GetModuleNames()
        {
            // Enum.GetNames orders names by value, and values here rise with declaration order, so
            // index i names the same member whose value GetModuleValue(i) returns.
            return Enum.GetNames(typeof(Modules));
        }

        /// <summary>
        /// Get Application Module Value with Index
        /// </summary>
        public static int GetModuleValue(int index)
        {
            // Index 0 gives 1 and index 10 gives 1024. An index outside 0 to GetModuleCount - 1
            // throws from Array.GetValue.
            return (int)Enum.GetValues(typeof(Modules)).GetValue(index);
        }

        public static string GetPageGroupName(int index)
        {
            // Maps an int straight to a PageGroup name, e.g. 0 gives "EzySoftware" and 5 gives
            // "EzyTimecard". An int with no member, such as 14 or -1, yields null rather than
            // throwing.
            return Enum.GetName(typeof(PageGroup), index);
        }
        #endregion

        #region Site

        /// <summary>
        /// Get Site Time Zone Offset
        /// </summary>
        public static double GetSiteServerTimeOffset(int siteId)
        {
            double offset = 0;
            // One cache entry per site, e.g. siteId 12 uses the key "SiteServerTimeOffset12".
            string cacheKey = "SiteServerTimeOffset" + siteId.ToString();
            // Needs a live request, since HttpContext.Current is null outside one.
            if (null == HttpContext.Current.Cache[cacheKey])
            {
                Site selectedSite = Business.SiteMethods.GetSite(siteId);
                offset = (double)selectedSite.ServerTimeOffset;
                // Stored through the indexer with no expiry, so a changed site offset is not
                // picked up until the cache drops the entry or the application restarts.
                HttpContext.Current.Cache[cacheKey] = offset;
            }
            else
            {
                offset = HttpContext.Current.Cache[cacheKey].ToDouble();
            }
            return offset;
        }

        #endregion

        #region Application Settings Methods

        /// <summary>
        /// Application settings
        /// </summary>
        private static Planet.Web.Configuration.ApplicationSettings _applicationSettings =
            new Planet.Web.Configuration.ApplicationSettings(typeof(Setting));

        
        /// <summary>
        /// Get application setting value by enum setting
        /// </summary>
        public static T GetValue<T>(Setting setting)
        {
            // The setting is passed as its integer value, so that number, not the member name,
            // identifies it; inserting or reordering Setting members changes which number each
            // name sends.
            return _applicationSettings.GetValue<T>((int)setting);
        }

        /// <summary>
        /// Initializes cache for application settings
        /// </summary>
        public static void CacheSettings()
        {
            _applicationSettings.CacheSettings();
        }

        #endregion
    }
}
