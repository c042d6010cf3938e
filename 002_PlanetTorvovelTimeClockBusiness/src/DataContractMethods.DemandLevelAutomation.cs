/*
 * Recommends a daily demand level for a site by comparing projected RevPAR against the RevPAR
 * thresholds of its non-legacy seasons, and builds historical average demand curves per season.
 * AutomateDemandLevel loads pickups, existing demand levels and seasons once, then walks the range
 * a day at a time, handing each day's record to MakeSeasonRecommendationOneDay. That method
 * mutates the record in place and sets IsChanged, which decides whether the record is returned.
 * BuildHistoricalAverageDemandCurve splits historical days into RevPAR bands bounded by
 * consecutive season RevPARs, keeps the middle half of each band by low yield quantity, and
 * averages the per-day holdings curves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Planet.Torvovel.TimeClock.Business
{
    using Planet.Torvovel.TimeClock.Common;
    using Planet.Torvovel.TimeClock.Data;

    public static partial class DataContractMethods
    {
        #region Public Methods

        /// <summary>
        /// Automataically generate SiteDemandLevels
        /// </summary>
        /// <param name="organisationID"></param>
        /// <param name="siteID"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public static List<SiteDemandLevel> AutomateDemandLevel(int organisationID, int siteID, DateTime dateStart, DateTime dateEnd)
        {
            List<SiteDemandLevel> result = new List<SiteDemandLevel>();

            DataLayer dataLayer = new DataLayer();
            List<Pickup> pickups = dataLayer.ListPickupDefault(organisationID, siteID, dateStart, dateEnd, false);
            List<SiteDemandLevel> siteDemandLevels = dataLayer.ListSiteDemandLevelInPeriod(siteID, dateStart, dateEnd);
            List<SiteSeason> activeSiteSeasons = dataLayer.ListSiteSeason(siteID, null).Where(i => !i.IsLegacy).ToList();

            DateTime dateEntry = dateStart;
            while (dateEntry <= dateEnd)
            {
                // Matching is by exact DateTime equality, so a pickup whose DateEndPeriod carries
                // a time part is not found; with no pickup the projection is treated as 0.
                Pickup pickup = pickups.FirstOrDefault(i => i.DateEndPeriod == dateEntry);
                SiteDemandLevel siteDemandLevel = siteDemandLevels.FirstOrDefault(i => i.Date == dateEntry);
                // A fresh record has no stored id, so the per-day method treats it as new and
                // picks a season from scratch.
                if (siteDemandLevel == null)
                    siteDemandLevel = new SiteDemandLevel();

                // The record is a shared reference, so the changes made inside are visible here
                // without a return value.
                MakeSeasonRecommendationOneDay(siteID, dateEntry, pickup, siteDemandLevel, activeSiteSeasons);

                // Existing records that need no update are left out, as are days where the per-day
                // method hit an exception.
                if (siteDemandLevel.IsChanged)
                {
                    result.Add(siteDemandLevel);
                }
                dateEntry = dateEntry.AddDays(1);
            }
            return result;
        }
        /// <summary>
        /// Evaluate and calculate Recommended Season according Pickup and SiteDemandLevel
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="dateEntry"></param>
        /// <param name="pickup"></param>
        /// <param name="siteDemandLevel"></param>
        /// <param name="activeSiteSeasons"></param>
        public static void MakeSeasonRecommendationOneDay(int siteId, DateTime dateEntry, Pickup pickup, SiteDemandLevel siteDemandLevel, List<SiteSeason> activeSiteSeasons)
        {
            // Records stamped with this value were set by the automation; for them both
            // DemandLevelId and SystemDemandLevelId are kept in step, for any other value only
            // SystemDemandLevelId is updated.
            int TotalTypeId = 10;
            try
            {
                decimal avgProjectedRevPAR = (pickup != null) ? pickup.AvgProjectedRevPar : 0;

                SiteSeason siteSeason = null;
                // A replacement created here is local, so a caller passing null never sees the
                // result.
                if (siteDemandLevel == null)
                    siteDemandLevel = new SiteDemandLevel();

                // New records, or records whose level matches no active season, are assigned a
                // season directly instead of moved one step.
                if (siteDemandLevel.SiteDemandLevelId == 0 || activeSiteSeasons.Count(i => i.DemandLevelId == siteDemandLevel.DemandLevelId) == 0)
                {
                    siteDemandLevel.SiteId = siteId;
                    siteDemandLevel.Date = dateEntry;

                    // Picks the smallest season RevPAR at or above the projection: with seasons
                    // 50, 80 and 120 a projection of 70 gives 80, while 130 matches none, Min
                    // returns null and the default season is used.
                    decimal? foundRevPAR = activeSiteSeasons.Where(i => i.RevPAR >= avgProjectedRevPAR).Min(i => i.RevPAR);
                    if (foundRevPAR != null)
                        siteSeason = activeSiteSeasons.FirstOrDefault(i => i.RevPAR == foundRevPAR);
                    else
                        siteSeason = activeSiteSeasons.FirstOrDefault(i => i.IsDefault);
                    // If no default season exists, siteSeason is null here and the resulting
                    // exception leaves IsChanged false.
                    siteDemandLevel.SystemDemandLevelId = siteDemandLevel.DemandLevelId = siteSeason.DemandLevelId;
                    siteDemandLevel.TotalTypeId = TotalTypeId;
                    siteDemandLevel.IsChanged = true;
                }
                else
                {
                    // An existing record moves at most one season up or down from its current one
                    // per call.
                    SiteSeason currentSiteSeason = activeSiteSeasons.FirstOrDefault(i => i.DemandLevelId == siteDemandLevel.DemandLevelId);

                    // A current season without RevPAR throws here and is handled by the catch
                    // below.
                    decimal currentRevPAR = currentSiteSeason.RevPAR.Value;
                    if (avgProjectedRevPAR > currentRevPAR)
                    {
                        // Already at the highest RevPAR means there is nothing to step up to.
                        var maxRevPAR = activeSiteSeasons.Max(i => i.RevPAR);
                        if (maxRevPAR != null && maxRevPAR != currentRevPAR)
                        {
                            // Steps to the next higher season only: with 50, 80, 120, current 80
                            // and projection 200, the result is 120.
                            var nextMin = activeSiteSeasons.Where(j => j.RevPAR > currentRevPAR).Min(j => j.RevPAR);
                            if (nextMin != null)
                                siteSeason = activeSiteSeasons.FirstOrDefault(i => i.RevPAR == nextMin);
                        }
                    }
                    else if (avgProjectedRevPAR < currentRevPAR)
                    {
                        if (activeSiteSeasons.Count(i => i.RevPAR < currentRevPAR) > 0)
                        {
                            // Steps down only when the next lower season still covers the
                            // projection: current 120 with projection 60 moves to 80, but
                            // projection 90 stays at 120.
                            var previousMax = activeSiteSeasons.Where(i => i.RevPAR < currentRevPAR).Max(a => a.RevPAR);

                            if (previousMax != null && previousMax >= avgProjectedRevPAR)
                                siteSeason = activeSiteSeasons.FirstOrDefault(i => i.RevPAR == previousMax);
                        }
                        else
                        {
                            // No season is below the current one, so the lowest-RevPAR season is
                            // chosen.
                            var minRevPAR = activeSiteSeasons.Min(i => i.RevPAR);
                            siteSeason = activeSiteSeasons.FirstOrDefault(i => i.RevPAR == minRevPAR);
                        }
                    }

                    // No step was taken, so the current season stands.
                    if (siteSeason == null)
                        siteSeason = currentSiteSeason;

                    if (siteDemandLevel.TotalTypeId == TotalTypeId)
                    {
                        if (siteDemandLevel.SystemDemandLevelId != siteSeason.DemandLevelId || siteDemandLevel.SystemDemandLevelId == null || siteDemandLevel.DemandLevelId != siteSeason.DemandLevelId)
                        {
                            siteDemandLevel.DemandLevelId = siteSeason.DemandLevelId;
                            siteDemandLevel.SystemDemandLevelId = siteSeason.DemandLevelId;
                            siteDemandLevel.IsChanged = true;
                        }
                    }
                    else
                    {
                        // A level set outside the automation is kept; only the system
                        // recommendation is recorded.
                        if (siteDemandLevel.SystemDemandLevelId != siteSeason.DemandLevelId || siteDemandLevel.SystemDemandLevelId == null)
                        {
                            siteDemandLevel.SystemDemandLevelId = siteSeason.DemandLevelId;
                            siteDemandLevel.IsChanged = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure for the day marks the record unchanged so it is not returned.
                siteDemandLevel.IsChanged = false;
            }
        }
        /// <summary>
        /// Builds the Demand Curves
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <returns></returns>
        public static List<SiteDemandCurve> BuildHistoricalAverageDemandCurve(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            List<SiteDemandCurve> result = new List<SiteDemandCurve>();
            DataLayer dataLayer = new DataLayer();

            List<SiteSeason> siteSeasons = dataLayer.ListSiteSeason(siteId, null);
            // Seasons without RevPAR are dropped so the Value access below cannot throw.
            siteSeasons = siteSeasons.Where(i => !i.IsLegacy && i.RevPAR.HasValue).ToList();
            List<HistoricalPickup> historicalAvailabilities = dataLayer.ListHistoricalPickup(siteId, dateStart, dateEnd);
            List<PickupPMS> holdings = dataLayer.ListPMSHoldingsSubstituted( siteId, dateStart, dateEnd, string.Empty, string.Empty);

            foreach (SiteSeason siteSeason in siteSeasons)
            {
                decimal maxRevPAR = siteSeason.RevPAR.Value;
                // The band's lower bound is the next lower season RevPAR, or 0 for the lowest
                // season: with 50, 80, 120 the bands are [0,50), [50,80) and [80,120), and days at
                // 120 or more fall in no band.
                decimal? minRevPAR = siteSeasons.Where(i => i.RevPAR < maxRevPAR).Max(a => a.RevPAR);

                if (!minRevPAR.HasValue)
                    minRevPAR = 0;

                List<HistoricalPickup> seasonAvailabilities = historicalAvailabilities.Where(i => i.RevPAR >= minRevPAR && i.RevPAR < maxRevPAR).ToList();

                if (seasonAvailabilities.Count > 0)
                {
                    Dictionary<DateTime, List<SiteDemandCurve>> curvesPaired = new Dictionary<DateTime, List<SiteDemandCurve>>();
                    foreach (HistoricalPickup availability in seasonAvailabilities)
                    {
                        List<PickupPMS> availabilitiesHoldings = holdings.Where(i => i.Date == availability.Date).ToList();
                        List<SiteDemandCurve> curveHoldings = GetHoldingsCurveForOneDay(availability, availabilitiesHoldings);
                        // Add throws if two historical days in the band share a date.
                        curvesPaired.Add(availability.Date, curveHoldings);
                    }

                    /* Drop the lowest and highest quarter by low yield quantity */
                    int factor = seasonAvailabilities.Count / 4;
                    // With 10 days, factor is 2: the 6 lowest are kept, then the 4 highest of
                    // those, leaving ranks 3 to 6; fewer than 4 days gives factor 0 and an empty
                    // list.
                    seasonAvailabilities = seasonAvailabilities.OrderBy(i => i.LowYieldQuantity).Take(factor * 3).ToList();
                    seasonAvailabilities = seasonAvailabilities.OrderByDescending(i => i.LowYieldQuantity).Take(factor * 2).ToList();

                    // The join keeps only the paired curves whose dates survived the trimming.
                    var curvesPerSeason = ((IEnumerable<KeyValuePair<DateTime, List<SiteDemandCurve>>>)curvesPaired).Join(seasonAvailabilities, i => i.Key, j => j.Date, (i, j) => i).ToList();

                    result.AddRange(GetAverageDemandCurveForSeason(siteSeason, curvesPerSeason));
                }
            }
            // Curves from all seasons are appended in season order into one list.
            return result;
        }
        #endregion
    }
}
