/*
 * Business-layer operations for site demand curves, demand levels, PMS day markers and their
 * justifications, yield profiles, distribution channels, sales people and materialisation. Most
 * public methods create a new DataLayer per call and return its result unchanged; a few combine
 * several queries or writes into one operation. The two private curve helpers turn raw pickup rows
 * into a per-day percentage curve and then average many such curves by days out. Saving a PMS day
 * marker runs a fixed sequence: fill the old rate, save the marker, record a decision, resolve the
 * marker id, insert new justifications, then update the yield allocation for that day.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {
        /// <summary>
        /// Builds a demand curve for one stay date as 91 points, days out 0 to 90. Each point is
        /// the cumulative quantity booked on or before that day, as a percentage of Availability.
        /// As a side effect it writes the value at 90 days out into
        /// historicalPickup.LowYieldQuantity.
        /// </summary>
        private static List<SiteDemandCurve> GetHoldingsCurveForOneDay(HistoricalPickup historicalPickup, List<PickupPMS> oneDayPickupPMS)
        {
            // The loop below includes both ends, so this window gives 91 points.
            int maxDaysOutToAnalyze = 90;
            List<SiteDemandCurve> demandCurveList = new List<SiteDemandCurve>();
            int balanceBefore = 0;
            for (int daysOutIndex = 0; daysOutIndex <= maxDaysOutToAnalyze; daysOutIndex++)
            {
                DateTime dateEntry = historicalPickup.Date.AddDays(-1 * daysOutIndex);
                // This is a running total going backwards in time, so it can only shrink or stay
                // the same as daysOutIndex grows. Rows with no BookDate are never counted.
                int roomsSold = oneDayPickupPMS.Where(i => i.BookDate != null && i.BookDate <= dateEntry).Sum(j => j.Quantity);

                // This runs only at day 0. If the booked rows add up to less than availability,
                // the shortfall is kept and added to every point, which lifts day 0 to exactly
                // 100%. Example: availability 100 and 80 booked by day 0 give a balance of 20, so
                // a day with 50 booked becomes 70. If the rows meet or exceed availability, the
                // balance stays 0.
                if (daysOutIndex == 0 && roomsSold < Convert.ToInt32(historicalPickup.Availability))
                {
                    balanceBefore = Convert.ToInt32(historicalPickup.Availability) - roomsSold;
                }
                roomsSold = roomsSold + balanceBefore;

                SiteDemandCurve sdc = new SiteDemandCurve();
                sdc.SiteId = historicalPickup.SiteId;
                sdc.DaysOut = daysOutIndex;
                // The percentage comes from the adjusted count. Example: 70 adjusted against
                // availability 100 gives 70, and 120 against 100 gives 120.
                sdc.DemandPercentage = (100 * Convert.ToDecimal(roomsSold)) / historicalPickup.Availability;
                // The 90-days-out figure includes the day-0 balance.
                if (daysOutIndex == maxDaysOutToAnalyze)
                {
                    historicalPickup.LowYieldQuantity = roomsSold;
                }

                //Add the demand data
                demandCurveList.Add(sdc);
            }

            // When any day before arrival already reached 100%, the curve is realigned so that the
            // furthest such day becomes day 0. The points between it and arrival are dropped, and
            // the far end is padded back to 91 points.
            if (demandCurveList.Count(i => i.DaysOut > 0 && i.DemandPercentage >= 100) > 0)
            {
                //Find the last sold out in demand level
                int maxSoldOutDayBack = demandCurveList.Where(i => i.DaysOut > 0 && i.DemandPercentage >= 100).Max(j => j.DaysOut);

                //shift days out for each day
                foreach (SiteDemandCurve sdcUpdate in demandCurveList)
                {
                    // Example: if the furthest sold-out day is 10, days 0 to 9 go negative and are
                    // removed, and days 10 to 90 become 0 to 80.
                    sdcUpdate.DaysOut = sdcUpdate.DaysOut - maxSoldOutDayBack;
                }

                //Remove everything before the last sold out
                demandCurveList = demandCurveList.Where(i => i.DaysOut >= 0).ToList();

                // The list is never empty here, because the sold-out point itself survives at day
                // 0. Where keeps ascending order, so the last entry holds the highest remaining
                // days out, 90 minus maxSoldOutDayBack.
                SiteDemandCurve sdcLast = demandCurveList[demandCurveList.Count - 1];

                // This appends maxSoldOutDayBack points, which brings the list back to days out 0
                // to 90. Each added point repeats the last percentage, so in the example days 81
                // to 90 copy the value at day 80.
                for (int daysOutIndex = 0; daysOutIndex < maxSoldOutDayBack; daysOutIndex++)
                {
                    SiteDemandCurve sdcAdd = new SiteDemandCurve();
                    sdcAdd.SiteId = historicalPickup.SiteId;
                    sdcAdd.DaysOut = sdcLast.DaysOut + daysOutIndex + 1;
                    sdcAdd.DemandPercentage = sdcLast.DemandPercentage;

                    demandCurveList.Add(sdcAdd);
                }
            }

            return demandCurveList;
        }
        /// <summary>
        /// Flattens every day's curve into one list, groups the points by DaysOut and averages
        /// DemandPercentage per group. Each result is stamped with the season's site and demand
        /// level, and the dates in the pairs are not used. If the curves differ in length, each
        /// days-out value is averaged only over the curves that contain it. Empty input gives an
        /// empty list.
        /// </summary>
        private static List<SiteDemandCurve> GetAverageDemandCurveForSeason(SiteSeason siteSeason, List<KeyValuePair<DateTime, List<SiteDemandCurve>>> dateCurveList)
        {
            List<SiteDemandCurve> demandCurveList = new List<SiteDemandCurve>();

            foreach (KeyValuePair<DateTime, List<SiteDemandCurve>> keypairCurveList in dateCurveList)
            {
                demandCurveList.AddRange(keypairCurveList.Value);

            }

            var values = from sdc_d in demandCurveList
                         group sdc_d by sdc_d.DaysOut into daysout
                         select new SiteDemandCurve
                         {
                             SiteId = siteSeason.SiteId,
                             DemandLevelId = siteSeason.DemandLevelId,
                             DaysOut = daysout.Key,
                             DemandPercentage = daysout.Average<SiteDemandCurve>(i=>i.DemandPercentage)
                         };

             return values.ToList();
        }

        /// <summary>
        /// Like most list and get methods in this class, this opens a fresh DataLayer and returns
        /// its result without changing it.
        /// </summary>
        public static List<Booking> ListHoldingsByYieldLevel(int siteId, DateTime dateStart, DateTime dateEnd, bool showRateCode)
        {
            DataLayer dl = new DataLayer();

            return dl.ListHoldingsByYieldLevel(siteId, dateStart, dateEnd, showRateCode);
        }

        public static List<SiteDemandLevel> ListSiteDemandLevel(int? siteId, DateTime date)
        {
            DataLayer dl = new DataLayer();

            return dl.ListSiteDemandLevel(siteId, date);
        }

        public static List<SiteDemandLevel> ListSiteDemandLevelInPeriod(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            DataLayer dl = new DataLayer();

            return dl.ListSiteDemandLevelInPeriod(siteId, dateStart, dateEnd);
        }

        public static List<SiteDemandCurve> ListSiteDemandCurve(int? siteId, int? demandLevelId)
        {
            DataLayer dl = new DataLayer();

            return dl.ListSiteDemandCurve(siteId, demandLevelId);
        }

        public static List<SiteDemandCurve> ListHistoricalAverageCurve(int? siteId, int? demandLevelId)
        {
            DataLayer dl = new DataLayer();

            return dl.ListHistoricalAverageCurve(siteId, demandLevelId);
        }

        public static List<SiteDemandCurveOptions> ListSiteDemandCurveOptions(int? siteId, int? demandLevelId)
        {
            DataLayer dl = new DataLayer();

            return dl.ListSiteDemandCurveOptions(siteId, demandLevelId);
 
        }

        public static DemandLevel GetSiteDemandLevel(int siteId, DateTime endDate)
        {
            DataLayer dl = new DataLayer();

            return dl.GetSiteDemandLevel(siteId, endDate);
        }

        public static List<DemandLevel> ListDemandLevel()
        {
            DataLayer dl = new DataLayer();

            return dl.ListDemandLevel();
        }

        public static List<SiteDemand> ListSiteDemand(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            DataLayer dl = new DataLayer();

            return dl.ListSiteDemand(siteId, dateStart, dateEnd);
        }

        public static List<SiteDayMarker> ListSiteDayMarker(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            DataLayer dl = new DataLayer();

            return dl.ListSiteDayMarker(siteId, dateStart, dateEnd);
        }

        /// <summary>
        /// Loads the day markers and attaches justifications from a query with no dateFrom. When
        /// dateFrom is given, a second query with it supplies JustificationLast for each marker.
        /// Nothing is attached if either the markers or the full justification list come back null.
        /// </summary>
        public static List<PmsDayMarker> ListPmsDayMarker(int siteId, DateTime dateStart, DateTime dateEnd, DateTime? dateFrom)
        {
            List<DayMarkerJustification> justificationAllList = null;
            List<DayMarkerJustification> justificationLastList = null;
            DataLayer dl = new DataLayer();

            List<PmsDayMarker> pmsDayMarkerList = dl.ListPmsDayMarker(siteId, dateStart, dateEnd);
            justificationAllList = dl.ListDayMarkerJustification(siteId, dateStart, dateEnd, null);
            if (dateFrom != null)
            {
                justificationLastList = dl.ListDayMarkerJustification(siteId, dateStart, dateEnd, dateFrom);
            }

            if (pmsDayMarkerList != null && justificationAllList != null)
            {
                foreach (PmsDayMarker daymaker in pmsDayMarkerList)
                {
                    // When no justification matches a marker, its JustificationList is left as the
                    // data layer returned it rather than set to an empty list.
                    if (justificationAllList.Count(item => item.PmsDayMarkerId == daymaker.PmsDayMarkerId) > 0)
                    {
                        daymaker.JustificationList = justificationAllList.Where(item => item.PmsDayMarkerId == daymaker.PmsDayMarkerId).ToList();
                    }

                    if (justificationLastList != null)
                    {
                        // This is the first matching justification from the dateFrom query, or
                        // null when none matches.
                        daymaker.JustificationLast = justificationLastList.Where(i => i.PmsDayMarkerId == daymaker.PmsDayMarkerId).FirstOrDefault();
                    }
                }
            }

            return pmsDayMarkerList;
        }

        /// <summary>
        /// Each item is saved with a decision record and then pushed into the yield allocation, one
        /// item at a time and in list order. A null list throws when the foreach starts.
        /// </summary>
        public static void SavePmsDayMarker(List<PmsDayMarker> saveList, string currentUser)
        {
            string propcode;

            foreach (PmsDayMarker daymarkerItem in saveList)
            {
                // The prop code is looked up for each item because it depends on both the site and
                // the date.
                propcode = SiteMethods.GetSitePropCode(null, daymarkerItem.SiteId, daymarkerItem.Date);

                //Save the daymarker
                SavePmsDayMarker(daymarkerItem, true, currentUser, propcode);
                //update yield allocation for that day
                UpdateAndPushYielAllocationWithNewDaymarker(daymarkerItem, currentUser, propcode);
           }       
        }

        /// <summary>
        /// Writes one PMS day marker and any new justifications attached to it. When updateDecision
        /// is true, it also records a Daymarker decision carrying the marker's Rate.
        /// </summary>
        public static void SavePmsDayMarker(PmsDayMarker pmsDayMarker, bool updateDecision, string currentUser, string propcode)
        {
            DataLayer dl = new DataLayer();

            if (pmsDayMarker.JustificationList != null && pmsDayMarker.JustificationList.Count > 0)
            {
                // This must run before the marker is saved. Until then the stored marker for this
                // site and date still holds the previous rate, which becomes OldRate of the first
                // justification. Only index 0 is filled.
                if (pmsDayMarker.JustificationList[0].OldRate == null)
                {
                    List<PmsDayMarker> pmsDayMarkerList = dl.ListPmsDayMarker(pmsDayMarker.SiteId, pmsDayMarker.Date, pmsDayMarker.Date);
                    if (pmsDayMarkerList != null && pmsDayMarkerList.Count > 0)
                    {
                        pmsDayMarker.JustificationList[0].OldRate = pmsDayMarkerList[0].Rate;
                    }
                }
            }

            dl.SavePmsDayMarker(pmsDayMarker, currentUser);

            if (updateDecision)
            {
                // Only the site, prop code, date, decision type, rate and user are passed, and
                // every other decision field is null.
                dl.SaveDecision(pmsDayMarker.SiteId, propcode, pmsDayMarker.Date, (int?)DecisionTypes.Daymarker, null, null, null, null, null, null, null, null, pmsDayMarker.Rate, null, null, currentUser);
            }

            int pmsDayMarkerId = pmsDayMarker.PmsDayMarkerId;
            // An id of zero or less is treated as a marker without an id, so it is looked up again
            // by site and date and the first match is used. If nothing is found, the id stays at
            // its original value and the justifications are inserted with it.
            if (pmsDayMarkerId <= 0)
            {
                List<PmsDayMarker> pmsDayMarkerList = dl.ListPmsDayMarker(pmsDayMarker.SiteId, pmsDayMarker.Date, pmsDayMarker.Date);
                if (pmsDayMarkerList != null && pmsDayMarkerList.Count > 0)
                {
                    pmsDayMarkerId = pmsDayMarkerList.FirstOrDefault().PmsDayMarkerId;
                }
            }

            if (pmsDayMarker.JustificationList != null)
            {
                foreach (DayMarkerJustification dmj in pmsDayMarker.JustificationList)
                {
                    // Only justifications without a record id are inserted. Ones that already
                    // exist are neither updated nor removed here.
                    if (!dmj.NullableRecordId.HasValue)
                    {
                        dl.InsertDayMarkerJustification(
                            pmsDayMarkerId
                            , dmj.Justification
                            , dmj.OldRate
                            , dmj.NewRate
                            , dmj.UpdateStatus
                            , dmj.RecommendedRate
                            , dmj.RevPAR
                            , currentUser
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Updates the yield allocation for the marker's site and date with the marker's Rate,
        /// attributed to currentUser.
        /// </summary>
        private static void UpdateAndPushYielAllocationWithNewDaymarker(PmsDayMarker pmsDayMarker, string currentUser, string propcode)
        {
            DataLayer dl = new DataLayer();
            //update yield allocation for current day
            dl.UpdateYieldAllocationWithNewDM(pmsDayMarker.SiteId, pmsDayMarker.Date, pmsDayMarker.Rate, currentUser);
        }


        /// <summary>
        /// Gathers everything the pickup-momentum view needs into one SitePKMInfo: demands with
        /// their level history, events, site and PMS day markers, metadata and seasons. dateFrom
        /// only selects which history entry and which justification count as the latest.
        /// </summary>
        public static SitePKMInfo GetSitePickupMomentumInfo(int siteId, DateTime dateStart, DateTime dateEnd, DateTime? dateFrom)
        {
            SitePKMInfo spi = new SitePKMInfo();
            DataLayer dl = new DataLayer();

            spi.SiteDemands = dl.ListSiteDemand(siteId, dateStart, dateEnd);
            List<SiteDemandLevelHistory> sdlHistoryAllList = dl.ListSiteDemandLevelHistory(siteId, dateStart, dateEnd, null);
            List<SiteDemandLevelHistory> sdlHistoryLastList = null;
            if (dateFrom != null)
            {
                sdlHistoryLastList = dl.ListSiteDemandLevelHistory(siteId, dateStart, dateEnd, dateFrom);
            }

            foreach (SiteDemand sd in spi.SiteDemands)
            {
                // History is matched to a demand by exact equality between its Date and DateEntry,
                // so a demand without matching history gets an empty list.
                sd.HistoryList = sdlHistoryAllList.Where(i => i.Date == sd.DateEntry).ToList();
                if (sdlHistoryLastList != null)
                {
                    sd.HistoryLast = sdlHistoryLastList.Where(i => i.Date == sd.DateEntry).FirstOrDefault();
                }
            }

            spi.SiteEvents = SiteMethods.ListSiteEventInRange(siteId, dateStart, dateEnd);
            spi.SiteDaymarkers = dl.ListSiteDayMarker(siteId, dateStart, dateEnd);
            // This goes through ListPmsDayMarker rather than the data layer directly, so the
            // justifications are attached as well.
            spi.PmsDayMarkers = ListPmsDayMarker(siteId, dateStart, dateEnd, dateFrom);
            // Metadata and seasons are not limited to the date range, because their filters are
            // passed as null.
            spi.SiteMetaDatas = dl.ListSiteMetaData(siteId,null, null, null);
            spi.SiteSeasonInfos = dl.ListSiteSeason(siteId, null);

            return spi;
        }

        public static void InsertDayMarkerJustification(int pmsDayMarkerId, string justification, decimal? oldRate, decimal? newRate, string updateStatus, decimal? recommendedRate, decimal? revPAR, string currentUser)
        {
            DataLayer dl = new DataLayer();

            dl.InsertDayMarkerJustification(pmsDayMarkerId, justification, oldRate, newRate, updateStatus, recommendedRate, revPAR, currentUser);
        }

        public static void UpdatePmsDayMarkerJustification(int pmsDayMarkerId, string justification)
        {
            DataLayer dl = new DataLayer();

            dl.UpdatePmsDayMarkerJustification(pmsDayMarkerId, justification);
        }

        public static List<YieldProfileRate> ListYieldProfileRate(int siteId, int? demandLevelId, int? yieldProfileId)
        {
            DataLayer dl = new DataLayer();

            return dl.ListYieldProfileRate(siteId, demandLevelId, yieldProfileId);
        }

        /// <summary>
        /// A flagged-deleted item is deleted whether or not it has a record id, and deletion takes
        /// priority over IsChanged. Unchanged items are skipped, and a null list does nothing.
        /// </summary>
        public static void SaveYieldProfileRate(List<YieldProfileRate> saveList, string currentUser)
        {
            DataLayer dl = new DataLayer();

            if (saveList != null)
            {
                foreach (YieldProfileRate yieldItem in saveList)
                {
                    if (yieldItem.IsDeleted)
                    {
                        dl.DeleteYieldProfileRate(yieldItem);
                    }
                    else if (yieldItem.IsChanged)
                    {
                        dl.SaveYieldProfileRate(yieldItem, currentUser);
                    }
                }
            }
        }

        public static List<YieldProfile> ListYieldProfile()
        {
            DataLayer dl = new DataLayer();

            return dl.ListYieldProfile();
        }

        /// <summary>
        /// Deletion requires both IsDeleted and a record id. An item flagged deleted without a
        /// record id falls through to the IsChanged check.
        /// </summary>
        public static void SaveYieldProfile(List<YieldProfile> saveList)
        {
            if (saveList != null)
            {
                foreach (YieldProfile yieldItem in saveList)
                {
                    if (yieldItem.IsDeleted && yieldItem.NullableRecordId.HasValue)
                    {
                        General.DeleteRecord(yieldItem);
                    }
                    else if (yieldItem.IsChanged)
                    {
                        General.SaveRecord(yieldItem);
                    }

                }
            }
        }

        /// <summary>
        /// After each item is saved or deleted, the yield allocation for its site and date is
        /// updated with its DemandLevelId and UpdatedBy. This happens for deleted items too.
        /// </summary>
        public static void SaveSiteDemandLevel(List<SiteDemandLevel> sdlList)
        {
            DataLayer dl = new DataLayer();

           if (sdlList != null)
           {
               foreach (SiteDemandLevel sdlItem in sdlList)
               {
                   SaveSiteDemandLevel(sdlItem);

                   dl.UpdateYieldAllocationWithNewSeason(sdlItem.SiteId, sdlItem.Date, sdlItem.DemandLevelId, sdlItem.UpdatedBy);

               }
           }
        }

        /// <summary>
        /// Deletes the level when it is flagged deleted and has a record id. Otherwise it saves the
        /// level and then inserts its attached history entry, if there is one.
        /// </summary>
        public static void SaveSiteDemandLevel(SiteDemandLevel sdlItem)
        {
            DataLayer dl = new DataLayer();

            if (sdlItem.IsDeleted && sdlItem.NullableRecordId.HasValue)
            {
                General.DeleteRecord(sdlItem);
            }
            else
            {
                General.SaveRecord(sdlItem);
                if (sdlItem.SiteDemandLevelHistory != null)
                {
                    SiteDemandLevelHistory sdlh = sdlItem.SiteDemandLevelHistory;
                    // The level's id is read after SaveRecord, and the history entry's
                    // SiteDemandLevelId is set from it before the insert.
                    sdlh.SiteDemandLevelId = sdlItem.SiteDemandLevelId;
                    dl.InsertSiteDemandLevelHistory(
                        sdlh.SiteDemandLevelId,
                        sdlh.Description,
                        sdlh.OldDemandLevelId,
                        sdlh.NewDemandLevelId,
                        sdlh.UpdateStatus,
                        sdlh.RecommendedDemandLevelId,
                        sdlh.CreatedBy);
                }
            }
        }

        /// <summary>
        /// To toggle back and from Manual to Automated
        /// </summary>
        /// <param name="toAutomated">which status to set moving towards (True for Automated, False for Manual)</param>
        /// <param name="reason">reason for change</param>
        /// <param name="currentUser">admin setting this</param>
        public static void RevertSiteDemandLevel(int siteId, DateTime dateStart, DateTime dateEnd, string demandLevelIds, bool toAutomated, string reason, string currentUser)
        {

            // The demandLevelIds string and the toAutomated flag are forwarded as given, with no
            // parsing or checking here.
            DataLayer dl = new DataLayer();
            dl.RevertSiteDemandLevel(siteId, dateStart, dateEnd, demandLevelIds, toAutomated, reason, currentUser);
        }
                
        /// <summary>
        /// Items flagged deleted and having a record id are deleted. Every other item is passed to
        /// SaveRecord without checking IsChanged, including a deleted item that has no record id.
        /// </summary>
        public static void SaveSiteDemandCurve(List<SiteDemandCurve> sdcList)
        {
            if (sdcList != null)
            {
                foreach (SiteDemandCurve sdcItem in sdcList)
                {
                    if (sdcItem.IsDeleted && sdcItem.NullableRecordId.HasValue)
                    {
                        General.DeleteRecord(sdcItem);
                    }
                    else
                    {
                        General.SaveRecord(sdcItem);
                    }

                }
            }
        }

        /// <summary>
        /// This follows the same rule as SaveSiteDemandCurve: deleted items with a record id are
        /// removed and all others are saved.
        /// </summary>
        public static void SaveSiteDemandCurveOptions(List<SiteDemandCurveOptions> sdcList)
        {
            if (sdcList != null)
            {
                foreach (SiteDemandCurveOptions sdcItem in sdcList)
                {
                    if (sdcItem.IsDeleted && sdcItem.NullableRecordId.HasValue)
                    {
                        General.DeleteRecord(sdcItem);
                    }
                    else
                    {
                        General.SaveRecord(sdcItem);
                    }

                }
            }
        }


        public static List<DistributionChannel> ListDistributionChannel()
        {
            DataLayer dl = new DataLayer();

            return dl.ListDistributionChannel();
        }

        public static List<DistributionChannel> ListDistributionChannelByRateCode()
        {
            DataLayer dl = new DataLayer();

            return dl.ListDistributionChannelByRateCode();
        }

        /// <summary>
        /// The rows are copied into a new list that holds the same SalesPerson objects. A photo is
        /// loaded only for ids greater than zero, so any other rows keep UserPhoto as loaded.
        /// </summary>
        public static List<SalesPerson> ListSalesPerson(bool selectSalesPersonWithSaleOnly)
        {
            DataLayer dl = new DataLayer();

            List<SalesPerson> salesPersonList = dl.ListSalesPerson(selectSalesPersonWithSaleOnly);

            List<SalesPerson> salesPersonListWithImage = new List<SalesPerson>(salesPersonList);

            foreach (SalesPerson spitem in salesPersonListWithImage)
            {
                if (spitem.SalesPersonId > 0)
                {
                    spitem.UserPhoto = EmployeeMethods.GetUserPhoto(null,null,spitem.SalesPersonId);
                }
            }           
            
            return salesPersonListWithImage;
        }

        /// <summary>
        /// Return the materialisation details for a site, a distribution channel selected with a status within a period
        /// </summary>
        /// <param name="siteId">
        /// A <see cref="System.Int32"/> value representing the siteId that we want to get details from
        /// </param>
        /// <param name="dateStart">
        /// A <see cref="DateTime"/> value representing the start date of the period that we fetch data from
        /// </param>
        /// <param name="dateEnd">
        /// A <see cref="DateTime"/> value representing the end date of the period that we fetch data from
        /// </param>
        /// <param name="distributionChannelId">
        /// A <see cref="System.Int32"/> value representing a distribution channel id
        /// </param>
        /// <param name="agentId">
        /// A <see cref="System.Int32"/> value representing an agent id
        /// </param> 
        /// <param name="companyId">
        /// A <see cref="System.Int32"/> value representing a company id
        /// </param>        
        /// <param name="historisYears">
        /// A <see cref="System.Int32"/> value representing the number of years we want to go back in history
        /// </param>
        public static List<Materialisation> SelectMaterialisation(int? siteId, DateTime dateStart, DateTime dateEnd, int? distributionChannelId, int? agentId, int? companyId, int reportTypeId, int historisYears)
        {
            DataLayer dl = new DataLayer();

            List<Materialisation> materialisationList = dl.ListMaterialisation(siteId, dateStart, dateEnd, distributionChannelId, agentId, companyId, reportTypeId);

            // History is fetched only when the current query returned a list and historisYears is
            // positive.
            if (materialisationList != null && historisYears > 0)
            {
                // Each pass repeats the query with the same window moved back i years. For
                // example, historisYears 2 adds the window one year back and then two years back.
                for (int i = 1; i < historisYears + 1; i++)
                {
                    List<Materialisation> materialisationHistoryList = dl.ListMaterialisation(
                        siteId,
                        dateStart.AddYears(-i),
                        dateEnd.AddYears(-i),
                        distributionChannelId,
                        agentId,
                        companyId,
                        reportTypeId);
                        
                        
                        
                    if (materialisationHistoryList != null)
                    {
                        foreach (Materialisation mtl in materialisationHistoryList)
                        {
                            // History rows are appended after the current rows and are not tagged
                            // with their year here.
                            materialisationList.Add(mtl);
                        }
                    }
                }
            }

            return materialisationList;
 
        }

        /// <summary>
        /// Return the materialisation with individual date
        /// </summary>
        /// <param name="siteId">
        /// A <see cref="System.Int32"/> value representing the siteId that we want to get details from
        /// </param>
        /// <param name="dateStart">
        /// A <see cref="DateTime"/> value representing the start date of the period that we fetch data from
        /// </param>
        /// <param name="dateEnd">
        /// A <see cref="DateTime"/> value representing the end date of the period that we fetch data from
        /// </param>
        public static List<MaterialisationUngrouped> SelectMaterialisationUngrouped(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            // The data layer's list is returned as it is, with no grouping or changes.
            DataLayer dl = new DataLayer();

            List<MaterialisationUngrouped> materialisationList = dl.ListMaterialisationUngrouped(siteId, dateStart, dateEnd);

            return materialisationList;

        }

    }
}
