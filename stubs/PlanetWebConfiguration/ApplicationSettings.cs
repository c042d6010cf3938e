// Stand-in for Planet.Web.Configuration.ApplicationSettings, a library of the maker's that can't
// be had here. It holds only what TimeClockSettings calls: the appSettings named by the members of
// an enum, read on CacheSettings() (or on first use) and converted to the type asked for.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Globalization;

namespace Planet.Web.Configuration
{
    public class ApplicationSettings
    {
        readonly Type settingsEnum;
        Dictionary<int, string> cache;

        /// <param name="settingsEnum">The enum whose member names are the appSettings keys.</param>
        public ApplicationSettings(Type settingsEnum)
        {
            this.settingsEnum = settingsEnum;
        }

        /// <summary>Reads every setting that the enum names into the cache.</summary>
        public void CacheSettings()
        {
            Dictionary<int, string> values = new Dictionary<int, string>();
            foreach (object member in Enum.GetValues(settingsEnum))
            {
                values[Convert.ToInt32(member)] = ConfigurationManager.AppSettings[Enum.GetName(settingsEnum, member)];
            }
            cache = values;
        }

        /// <summary>
        /// The setting converted to T; a setting that is not there gives T's default.
        /// </summary>
        public T GetValue<T>(int setting)
        {
            if (cache == null)
            {
                CacheSettings();
            }
            string value;
            if (!cache.TryGetValue(setting, out value) || value == null)
            {
                return default(T);
            }
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }
    }
}
