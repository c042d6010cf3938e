/*
 * Passes competitor statistics, competitive sets and competitor average rates between callers and
 * the data layer, creating a fresh DataLayer for each call. The list methods forward their filters
 * unchanged. The two save methods walk the caller's list and store items one at a time, but
 * statistics and average rates are saved by different routes with different checks.
 */
using System;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
  public class CompetitorMethods
  {

    public static List<SiteCompetitorStatistics> ListSiteCompetitorStatistics(int siteId, int compSetId, int startMonth, int startYear, 
                                                                                int endMonth, int endYear)
    {

      return new DataLayer().ListSiteCompetitorStatistics(siteId, compSetId, startMonth, startYear, endMonth, endYear);
    }

    /// <summary>
    /// Writes every row through one shared DataLayer and stamps each write with currentUser. An
    /// empty list writes nothing, and a null list throws NullReferenceException at the foreach.
    /// </summary>
    public static void SaveSiteCompetitorStatistics(List<SiteCompetitorStatistics> saveList, string currentUser)
    {
      var dataLayer = new DataLayer();
      foreach (var siteCompetitorStatistics in saveList)
      {
        // A row missing any of its four key values (site, competitive set, year, month) is skipped
        // without error rather than failing the batch. The occupancy, ADR and rank fields are
        // passed on unchecked.
        if (siteCompetitorStatistics.SiteId != null && siteCompetitorStatistics.CompetitiveSetId != null &&
            siteCompetitorStatistics.Year != null && siteCompetitorStatistics.Month != null)
        {
          dataLayer.SaveSiteCompetitorStatistics(siteCompetitorStatistics.SiteId.Value,
                                                 siteCompetitorStatistics.CompetitiveSetId.Value,
                                                 siteCompetitorStatistics.Year.Value,
                                                 siteCompetitorStatistics.Month.Value,
                                                 siteCompetitorStatistics.Occupancy,
                                                 siteCompetitorStatistics.OccupancyCompetitiveSet,
                                                 siteCompetitorStatistics.OccupancyRank,
                                                 siteCompetitorStatistics.Adr,
                                                 siteCompetitorStatistics.AdrCompetitiveSet,
                                                 siteCompetitorStatistics.AdrRank,
                                                 siteCompetitorStatistics.RevParRank,
                                                 siteCompetitorStatistics.RevParGrowthRank,
                                                 currentUser);
        }
      }
    }

    public static List<CompetitiveSet> ListCompetitiveSets()
    {

      return new DataLayer().ListCompetitiveSets();
    }

    public static List<SiteCompetitorAverageRate> ListSiteCompetitorAverageRate(int siteId, int? sourceId, string currencyCode, DateTime dateStard, DateTime dateEnd)
    {
      
      return new DataLayer().ListSiteCompetitorAverageRate(siteId, sourceId, currencyCode, dateStard, dateEnd);
    }

    /// <summary>
    /// Unlike the statistics save, rows here get no null-key check and no user stamp. Each item
    /// goes to General.SaveRecord in turn, so a throw part-way stops the loop after the earlier
    /// items have already been passed on.
    /// </summary>
    public static void SaveSiteCompetitorAverageRate(List<SiteCompetitorAverageRate> saveList)
    {
      foreach (var siteCompetitorAverageRate in saveList)
      {
        General.SaveRecord(siteCompetitorAverageRate);   
      }
    }
  }
}
