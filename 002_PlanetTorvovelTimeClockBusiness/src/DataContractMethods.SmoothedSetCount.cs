/*
 * Builds a comma-separated "DisplayName:count" summary of smoothed pickup dates per demand level,
 * ordered by the site season list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {
        #region smoothed
        private static string BuildSmoothedSetCount(List<SmoothedPickupDates> smoothedPickupDates, List<SiteSeason> siteSeaonList, bool getRecent)
        {
            string demand = string.Empty;

            // With getRecent, only last-year all-season sets count; otherwise only non-all-season
            // sets count. Example: three matching dates at level 2 give the pair (2, 3).
            List<KeyValuePair<int, int>> count = smoothedPickupDates.Where(i => ((getRecent && i.IsAllSeasonSet && i.IsLastYear == 1) || (!getRecent && !i.IsAllSeasonSet)))
                .GroupBy(i => new { i.RevPARDemandLevelId }, (demandKey, demandGroup) => new KeyValuePair<int, int>(demandKey.RevPARDemandLevelId, demandGroup.Count())).ToList();

            foreach (SiteSeason siteSeason in siteSeaonList)
            {
                // A season whose demand level has no matching dates is left out, and a season
                // listed twice is written twice.
                if (count.Exists(i => i.Key == siteSeason.DemandLevelId))
                {
                    KeyValuePair<int, int> keyValue = count.Where(i => i.Key == siteSeason.DemandLevelId).First();
                    demand = demand + siteSeason.DisplayName + ":" + keyValue.Value + ",";
                }

            }

            // Drops the trailing comma; when nothing matched, the empty string is returned.
            if (!String.IsNullOrEmpty(demand))
                demand = demand.Substring(0, demand.Length - 1);

            return demand;
        }
        #endregion
    }
}
