/*
 * Declares a delegate that passes two typed values with the sender, and groups string constants
 * used as cache keys.
 */
using System;
using System.Web.SessionState;
using Planet.Torvovel.TimeClock.Web.UI;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    /// <summary>
    /// Its two type parameters keep it distinct from System.EventHandler&lt;TEventArgs&gt;.
    /// </summary>
    public delegate void EventHandler<T1, T2>(object sender, T1 t1, T2 t2);

    internal static class Globals
    {
        internal static class CacheKeys
        {
            internal const string ODS = "ODS";
            internal const string UserNameDictionaryCacheEntry = "UserNameDictionary";

            internal const string EmployeeDetailsChecked = "UEC";
        }
    }
}
