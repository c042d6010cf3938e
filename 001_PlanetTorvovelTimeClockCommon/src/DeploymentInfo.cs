/*
 * Holds build constants as compile-time strings; ToString formats them as "v" followed by Version,
 * then Date in parentheses.
 */
using System;
namespace Planet.Torvovel.TimeClock.Common
{
    public static class DeploymentInfo
    {
        public const string XapGuid = "8AD5829B-16AC-4CA0-B692-14C5CE0E3EC1";
        public const string MinRuntimeVersion = "4.0.60310.0";
        public const string Version = "2.16.0.3646";
        public const string Date = "11-Feb-2014";

        public static string ToString()
        {
            return string.Format("v{0} - ({1})", Version, Date);
        }
    }
}
