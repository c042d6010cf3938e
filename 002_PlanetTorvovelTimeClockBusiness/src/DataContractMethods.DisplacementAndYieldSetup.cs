/*
 * Static business-layer methods that mostly create a DataLayer and pass their arguments straight
 * through to it. A few reads combine several queries in memory: market rows over earlier years,
 * forecast rows with their bookings, displacement results matched to analysis items by date, and
 * yield levels built into a tree of rate groups, rate codes and room types. List saves go item by
 * item, choosing between General.DeleteRecord and General.SaveRecord from the IsDeleted,
 * NullableRecordId and IsChanged flags. Other saves write each item through DataLayer. Nothing is
 * held between calls, and each method that needs the data layer creates its own instance.
 */
#region Using directives

using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

#endregion

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {
        /// <summary>
        /// Returns the market rows for the given range, then appends rows for the same range moved
        /// back by whole years. For example, historisYears = 2 adds the range one year back, then
        /// two years back, in that order after the current rows. If the first query returns null,
        /// no history is loaded and null is returned.
        /// </summary>
        public static List<Market> SelectMarket(int? siteId, System.DateTime dateStart, System.DateTime dateEnd, int distributionChannelId, string salesPersonDisplayName, int historisYears)
        {
            DataLayer dl = new DataLayer();
            List<Market> li = dl.ListMarket(siteId, dateStart, dateEnd, distributionChannelId, salesPersonDisplayName);
            if (li != null && historisYears > 0)
            {
                // Runs i from 1 to historisYears inclusive, so each earlier year is queried once,
                // most recent first.
                for (int i = 1; i < historisYears + 1 ; i++)
                {
                    // The start and end of the range both move by the same number of years, so
                    // each historic window is as long as the current one. DateTime.AddYears maps
                    // 29 February to 28 February in a non-leap year.
                    List<Market> li2 = dl.ListMarket(siteId, dateStart.AddYears(-i), dateEnd.AddYears(-i), distributionChannelId, salesPersonDisplayName);
                    // A null result for one historic year is skipped, and the remaining years are
                    // still queried.
                    if (li2 != null)
                    {
                        foreach (Market marketItem in li2)
                        {
                            li.Add(marketItem);
                        }
                    }
                }
            }

            return li;
        }

		/// <summary>
		/// Passes the lookup list from the data layer through unchanged.
		/// </summary>
		public static List<LookupItem> SelectDistributionChannelCompanyOrAgent()
		{
			DataLayer dl = new DataLayer();

            return dl.SelectDistributionChannelCompanyOrAgent();
		}

        /// <summary>
        /// Pure pass-through: all the period and date arguments go to the data layer as given.
        /// </summary>
        public static List<DCSummary> ListDCRevenueSummary(int organisationId, int siteId, bool useDefinedPeriods, int periodType, System.DateTime? dateFrom, System.DateTime dateStart, System.DateTime? dateEnd, int? rosterCentreId)
        { 
            DataLayer dl = new DataLayer();

            return dl.ListDCRevenueSummary(organisationId, siteId, useDefinedPeriods, periodType, dateFrom,dateStart, dateEnd, rosterCentreId);
        }

        /// <summary>
        /// Loads the forecast/actual rows with the final data-layer argument fixed at 1. It then
        /// loads the site's bookings once and gives each row the bookings for its own roster
        /// centre, so bookings need one query rather than one per row.
        /// </summary>
        public static List<DCForecastActual> ListDCForecastActual(int organisationId, int siteId, bool useDefinedPeriods, int periodType, System.DateTime? dateFrom, System.DateTime dateStart, System.DateTime? dateEnd)
        {
            DataLayer dl = new DataLayer();

            List<DCForecastActual> li = dl.ListDCForecastActual(organisationId, siteId, useDefinedPeriods, periodType, dateFrom, dateStart, dateEnd, 1);

            // The booking window starts at dateFrom, or at dateStart when dateFrom is absent. It
            // ends at dateEnd, or three years after dateStart when dateEnd is absent.
            System.DateTime dfEnd = dateFrom.HasValue ? dateFrom.Value : dateStart;
            System.DateTime dtEnd = dateEnd.HasValue ? dateEnd.Value : dateStart.AddYears(3);

            List<Booking> li2 = dl.ListBookings(siteId, dfEnd, dateStart, dtEnd);

            foreach(DCForecastActual item in li)
            {
                // Each row gets a new list filtered on RosterCentreId. A row with no matching
                // bookings gets an empty list, not null.
                item.Bookings = li2.Where(i => i.RosterCentreId == item.RosterCentreId).ToList();
            }

            return li;
        }

        /// <summary>
        /// Passes the arguments straight through, including the save name that the data layer may
        /// use to select a stored analysis.
        /// </summary>
        public static List<DisplacementAnalysisItem> ListDisplacementAnalysis(int pmsId, int siteId, bool isMinimumThreshold, System.DateTime startDate, System.DateTime endDate, string saveName)
        {
            DataLayer dl = new DataLayer();

            return dl.ListDisplacementAnalysis(pmsId, siteId, isMinimumThreshold, startDate, endDate, saveName);

        }

        /// <summary>
        /// Writes each item with its own data-layer call, in list order. Every item is stamped with
        /// the same currentUser.
        /// </summary>
        public static void SaveDisplacementAnalysis(List<DisplacementAnalysisItem> saveList, string currentUser)
        {
            DataLayer dl = new DataLayer();

            foreach (DisplacementAnalysisItem saveItem in saveList)
            {
                dl.SaveDisplacementAnalysis(saveItem.PmsId
                                            , saveItem.SiteId
                                            , saveItem.StartDate
                                            , saveItem.EndDate
                                            , saveItem.FOCRooms
                                            , saveItem.Rate
                                            , saveItem.Rooms
                                            , saveItem.FBRevenue
                                            , saveItem.RoomsRevenue
                                            , saveItem.OtherSpend
                                            , saveItem.ExtraProfit
                                            , saveItem.IsMinimumThreshold
                                            , saveItem.SaveName
                                            , currentUser                  
                                            );
            }

        }

        public static List<PmsRoomType> ListPmsRoomType()
        {
            DataLayer dl = new DataLayer();

            return dl.ListPmsRoomType();
        }

        /// <summary>
        /// Pass-through query of displacement results for a site over a date range.
        /// </summary>
        public static List<DisplacementAnalysisResult> ListDisplacementAnalysisResult(int siteId, System.DateTime startDate, System.DateTime endDate)
        {
            DataLayer dl = new DataLayer();

            return dl.ListDisplacementAnalysisResult(siteId, startDate, endDate);
        }

        /// <summary>
        /// Loads the results saved under a name, then attaches the matching analysis items to each
        /// result by date. Both the normal and minimum-threshold analyses are fetched for the
        /// name's full date span, with pmsId fixed at 2.
        /// </summary>
        public static List<DisplacementAnalysisResult> ListDisplacementAnalysisResultByName(int siteId, string saveName)
        {
            DataLayer dl = new DataLayer();

            List<DisplacementAnalysisResult> li = dl.ListDisplacementAnalysisResultByName(siteId, saveName);

            // The guard is needed because Min and Max throw on an empty sequence. A null or empty
            // list is returned as it came back.
            if (li != null && li.Count > 0)
            {
                // The span runs from the earliest to the latest result date. For example, results
                // on days 3, 1 and 7 give a span of day 1 to day 7, so both analysis queries cover
                // every result.
                System.DateTime startDate = li.Min(i => i.Date);
                System.DateTime endDate = li.Max(i => i.Date);

                // The only difference between the two queries is the isMinimumThreshold flag:
                // false feeds DisplacementDataItem and true feeds MinimumThresholdItem.
                List<DisplacementAnalysisItem> li2 = dl.ListDisplacementAnalysis(2, siteId, false, startDate, endDate, saveName);
                List<DisplacementAnalysisItem> li3 = dl.ListDisplacementAnalysis(2, siteId, true, startDate, endDate, saveName);

                if (li2 != null)
                {
                    foreach (DisplacementAnalysisResult itemResult in li)
                    {
                        // Takes the first item with an equal Date. Later items on the same date
                        // are ignored, and a result with no match keeps null.
                        itemResult.DisplacementDataItem = li2.FirstOrDefault(i => i.Date == itemResult.Date);
                    }
                }

                if (li3 != null)
                {
                    foreach (DisplacementAnalysisResult itemResult in li)
                    {
                        itemResult.MinimumThresholdItem = li3.FirstOrDefault(i => i.Date == itemResult.Date);
                    }
                }
           }

            return li;
        }

        /// <summary>
        /// Returns the saved names from the data layer; siteId may be null.
        /// </summary>
        public static List<string> ListDisplacementAnalysisResultName(int? siteId, string saveName)
        {
            DataLayer dl = new DataLayer();

            return dl.ListDisplacementAnalysisResultName(siteId, saveName);
        }

        /// <summary>
        /// For each result, writes the result row first, then any attached displacement item, then
        /// any attached minimum-threshold item. A null attachment is skipped.
        /// </summary>
        public static void SaveDisplacementAnalysisResult(List<DisplacementAnalysisResult> saveList, string currentUser)
        {
            DataLayer dl = new DataLayer();

            foreach (DisplacementAnalysisResult saveItem in saveList)
            {
                dl.SaveDisplacementAnalysisResult(saveItem.SiteId
                                                , saveItem.StartDate
                                                , saveItem.EndDate
                                                , saveItem.FOCRooms
                                                , saveItem.RevenueDelivered
                                                , saveItem.FandBRevenueDelivered
                                                , saveItem.OtherRevenueDelivered
                                                , saveItem.RoomsDisplaced
                                                , saveItem.RevenueDisplaced
                                                , saveItem.Calculation
                                                , saveItem.SaveName
                                                , currentUser
                                                );
                
                
                if (saveItem.DisplacementDataItem != null)
                {
                    DisplacementAnalysisItem saveData = saveItem.DisplacementDataItem;

                    // The attached item is written with the parent result's SiteId and SaveName
                    // rather than its own, so it is stored under the same site and name as the
                    // result it hangs from.
                    dl.SaveDisplacementAnalysis(saveData.PmsId
                                                , saveItem.SiteId
                                                , saveData.StartDate
                                                , saveData.EndDate
                                                , saveData.FOCRooms
                                                , saveData.Rate
                                                , saveData.Rooms
                                                , saveData.FBRevenue
                                                , saveData.RoomsRevenue
                                                , saveData.OtherSpend
                                                , saveData.ExtraProfit
                                                , saveData.IsMinimumThreshold
                                                , saveItem.SaveName
                                                , currentUser
                                                );
                }



                if (saveItem.MinimumThresholdItem != null)
                {
                    DisplacementAnalysisItem saveData = saveItem.MinimumThresholdItem;

                    // Same write as the displacement item above. The stored IsMinimumThreshold
                    // value comes from the attached item itself.
                    dl.SaveDisplacementAnalysis(saveData.PmsId
                                                , saveItem.SiteId
                                                , saveData.StartDate
                                                , saveData.EndDate
                                                , saveData.FOCRooms
                                                , saveData.Rate
                                                , saveData.Rooms
                                                , saveData.FBRevenue
                                                , saveData.RoomsRevenue
                                                , saveData.OtherSpend
                                                , saveData.ExtraProfit
                                                , saveData.IsMinimumThreshold
                                                , saveItem.SaveName
                                                , currentUser
                                                );
                }

            }

        }

        /// <summary>
        /// Removes the saved results for the site and name through a single data-layer call.
        /// </summary>
        public static void DeleteDisplacementAnalysisResultByName(int siteId, string saveName)
        {
            DataLayer dl = new DataLayer();

            dl.DeleteDisplacementAnalysisResultByName(siteId, saveName);

        }

        public static List<SiteSeason> ListSiteSeason(int? siteId, int? demandLevelId)
        {
            DataLayer dl = new DataLayer();

            return dl.ListSiteSeason(siteId, demandLevelId);
        }

        /// <summary>
        /// A null list does nothing. An item flagged deleted that has a record id is deleted and
        /// skipped. Any other item, including one flagged deleted with no record id, is saved only
        /// when IsChanged is set.
        /// </summary>
        public static void SaveSiteSeason(List<SiteSeason> siteSeasonList)
        {
            if (siteSeasonList != null)
            {
                foreach (SiteSeason item in siteSeasonList)
                {
                    if (item.IsDeleted)
                    {
                        if (item.NullableRecordId.HasValue)
                        {
							General.DeleteRecord(item as Record);
							// Skipping here stops the deleted record from reaching the IsChanged
							// save below.
							continue;
						}
					}

                    if (item.IsChanged)
                        General.SaveRecord(item);
                }
            }
        }

        /// <summary>
        /// Forwards the optional defaults and the user to the data layer in one call.
        /// </summary>
        public static void ImportDefaultDataForSiteSeason(bool? isLegacy, decimal? recommendedSeasonLevel, decimal? totalLowYield, string currentUser)
        {
            DataLayer d = new DataLayer();
            d.ImportDefaultDataForSiteSeason(isLegacy, recommendedSeasonLevel, totalLowYield, currentUser);
        }

        /// <summary>
        /// Loads the yield levels. When loadAllChildes is set, it loads all the site's rate groups,
        /// rate codes and room-type rows in three queries and links them in memory by id, instead
        /// of querying per parent. orgId is used only for the room-type query.
        /// </summary>
        public static List<SiteYieldLevel> ListSiteYieldLevel(int orgId, int? siteId, bool loadAllChildes, bool loadLegacy)
        {
            DataLayer dl = new DataLayer();

            List<SiteYieldLevel> syls = dl.ListSiteYieldLevel(siteId, loadLegacy);
            
            if(loadAllChildes)            
            {
                List<RateGroup> rgs = dl.ListRateGroup(siteId, null, loadLegacy);
                List<RateCode> rcs = dl.ListRateCode(siteId, null, null, loadLegacy);
                List<RateCodeRoomType> rcrts = dl.ListRateCodeRoomType(orgId, siteId, null, loadLegacy);
                
                foreach (SiteYieldLevel sylItem in syls)
                {
                    // Each level gets a new list of its own groups. A group, code or room-type row
                    // whose parent id matches no loaded parent is not attached anywhere.
                    sylItem.RateGroups = rgs.Where(rg => rg.SiteYieldLevelId == sylItem.SiteYieldLevelId).ToList();

                    foreach (RateGroup rgItem in sylItem.RateGroups)
                    {
                        rgItem.RateCodes = rcs.Where(rc => rc.RateGroupId == rgItem.RateGroupId).ToList();

                        foreach (RateCode rcItem in rgItem.RateCodes)
                        {
                            // Room-type rows are matched on RateCodeId only, so they need the
                            // codes from the same load.
                            rcItem.RateCodeRoomTypes = rcrts.Where(rt => rt.RateCodeId == rcItem.RateCodeId).ToList();
                        }
                    }
                }
            }


            return syls;
        }

        /// <summary>
        /// Same delete-or-save rule as SaveSiteSeason: a deleted item with a record id is removed,
        /// otherwise it is saved only if changed.
        /// </summary>
        public static void SaveSiteYieldLevel(List<SiteYieldLevel> siteYieldLevelList)
        {
            if (siteYieldLevelList != null)
            {
                foreach (SiteYieldLevel item in siteYieldLevelList)
                {
                    if (item.IsDeleted)
                    {
                        if (item.NullableRecordId.HasValue)
                        {
							General.DeleteRecord(item as Record);
							continue;
						}
					}

                    if (item.IsChanged)
                        General.SaveRecord(item);
                }
            }
        }

		/// <summary>
		/// Saves the level, and optionally each of its rate groups. The groups are saved with
		/// false, so their rate codes are not saved. SaveSiteYieldLevel(x, true) writes the level
		/// and its groups only.
		/// </summary>
		public static void SaveSiteYieldLevel(SiteYieldLevel saveItem, bool saveRateGroup)
		{
			if (saveItem != null)
			{
				General.SaveRecord(saveItem);

				if (saveRateGroup && saveItem.RateGroups != null)
				{
					foreach (RateGroup item in saveItem.RateGroups)
					{
						SaveRateGroup(item, false);
					}
				}
			}
		}

		/// <summary>
		/// Saves the group, and optionally its rate codes without their room types. Each call
		/// cascades at most one level down.
		/// </summary>
		public static void SaveRateGroup(RateGroup saveItem, bool saveRateCode)
		{
			if (saveItem != null)
			{
				General.SaveRecord(saveItem);

				if (saveRateCode && saveItem.RateCodes != null)
				{
					foreach (RateCode item in saveItem.RateCodes)
					{
						SaveRateCode(item, false);
					}
				}
			}
		}

		/// <summary>
		/// Saves the code, and optionally each of its room-type rows. A null collection skips that
		/// step.
		/// </summary>
		public static void SaveRateCode(RateCode saveItem, bool saveRCRT)
		{
			if (saveItem != null)
			{
				General.SaveRecord(saveItem);

				if (saveRCRT && saveItem.RateCodeRoomTypes != null)
				{
					foreach (RateCodeRoomType item in saveItem.RateCodeRoomTypes)
					{
						SaveRateCodeRoomType(item);
					}
				}
			}
		}

		/// <summary>
		/// A null item is ignored; otherwise the row goes to General.SaveRecord whatever its flags.
		/// </summary>
		public static void SaveRateCodeRoomType(RateCodeRoomType saveItem)
		{
			if (saveItem != null)
			{
				General.SaveRecord(saveItem);
			}
		}

        /// <summary>
        /// Pass-through list of parameter set types.
        /// </summary>
        public static List<ParameterSetType> ListParameterSetType()
        {
            DataLayer dl = new DataLayer();
            return dl.ListParameterSetType();
        }

        public static List<ParameterSetValues> ListParameterSetValues(int? siteId, int? parameterSetTypeId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListParameterSetValues(siteId, parameterSetTypeId);
        }

        /// <summary>
        /// Looks up values by a dashboard key string instead of by site and type.
        /// </summary>
        public static List<ParameterSetValues> ListParameterSetValuesByKey(string dashboardParamKey)
        {
            DataLayer dl = new DataLayer();
            return dl.ListParameterSetValuesByKey(dashboardParamKey);
        }

        /// <summary>
        /// Same delete-or-save rule as the other list saves: a deleted item with a record id is
        /// removed, and any other item is written only when IsChanged is set.
        /// </summary>
        public static void SaveParameterSetValues(List<ParameterSetValues> parameterSetValuesList)
        {
            if (parameterSetValuesList != null)
            {
                foreach (ParameterSetValues item in parameterSetValuesList)
                {
                    if (item.IsDeleted)
                    {
                        if (item.NullableRecordId.HasValue)
                        {
                            General.DeleteRecord(item as Record);
                            continue;
                        }
                    }

                    if (item.IsChanged)
                        General.SaveRecord(item);
                }
            }
        }

        /// <summary>
        /// Removes the cached results stored for one parameter set value id.
        /// </summary>
        public static void DeleteCachedResults(int parameterSetValueId)
        {
            DataLayer dl = new DataLayer();
			dl.DeleteCachedResults(parameterSetValueId);
        }

        /// <summary>
        /// The whole pickup list goes to the data layer in one call, keyed by the parameter set
        /// value id.
        /// </summary>
        public static void SaveBatchPickupCachedResults(int parameterSetValuesId, List<Pickup> pickupList, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.SaveBatchPickupCachedResults(parameterSetValuesId, pickupList, currentUser);
        }


        /// <summary>
        /// Single-item counterpart of the batch pickup save above.
        /// </summary>
        public static void SavePickupCachedResults(int parameterSetValuesId, Pickup pickup, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.SavePickupCachedResults(parameterSetValuesId, pickup, currentUser);
        }

        /// <summary>
        /// Batch save of dashboard rows in one data-layer call, keyed by the parameter set value
        /// id.
        /// </summary>
        public static void SaveBatchYieldDashboardCachedResults(int parameterSetValuesId, List<CentreRevenuePayroll> crpList, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.SaveBatchYieldDashboardCachedResults(parameterSetValuesId, crpList, currentUser);
        }



        /// <summary>
        /// Save Historical Average Curve Cached Results
        /// </summary>
        public static void SaveBatchHistoricalAverageCurveCachedResults(int parameterSetValuesId, List<SiteDemandCurve> hacList, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.SaveBatchHistoricalAverageCurveCachedResults(parameterSetValuesId, hacList, currentUser);
        }

        /// <summary>
        /// Returns the site's distinct events as the data layer supplies them.
        /// </summary>
        public static List<SiteEvent> ListDistinctSiteEvent(int siteId)
        {
            DataLayer dl = new DataLayer();

            return dl.ListDistinctSiteEvent(siteId);
        }

        public static List<YieldEvent> ListYieldEvent(int? siteId)
        {
            DataLayer dl = new DataLayer();

            return dl.ListYieldEvent(siteId);
        }

        /// <summary>
        /// Applies the usual delete-or-save rule to each event. It then calls UpdateYieldEventFlag
        /// once, whenever the list is not null, even if the list is empty or nothing changed.
        /// </summary>
        public static void SaveYieldEvent(List<YieldEvent> yieldEventList)
        {
            if (yieldEventList != null)
            {
                foreach (YieldEvent item in yieldEventList)
                {
                    if (item.IsDeleted)
                    {
                        if (item.NullableRecordId.HasValue)
                        {
                            General.DeleteRecord(item as Record);
                            continue;
                        }
                    }

                    if (item.IsChanged)
                        General.SaveRecord(item);
                }

                // Update YieldEvent Flag On Site event
                DataLayer dl = new DataLayer();
                // Runs after the loop, so the update follows every save and delete made above. It
                // takes no arguments, so it is not limited to the events in this list.
                dl.UpdateYieldEventFlag();
            }
        }

        /// <summary>
        /// Pass-through. subCentreId, bookedDateFrom and status are forwarded as given, including
        /// null.
        /// </summary>
        public static List<BanquetReservation> ListBanquetReservationDetail(int siteId, int? subCentreId, System.DateTime dateStart, System.DateTime dateEnd, System.DateTime? bookedDateFrom, string status)
        {
            DataLayer dl = new DataLayer();

            return dl.ListBanquetReservationDetail(siteId, subCentreId, dateStart, dateEnd, bookedDateFrom, status);
        }

        public static List<FunctionRoom> ListFunctionRoomDetail(int? siteId)
        {
            DataLayer dl = new DataLayer();

            return dl.ListFunctionRoomDetail(siteId);
        }

        /// <summary>
        /// Same delete-or-save rule: a deleted room with a record id is removed, and any other room
        /// is written only when IsChanged is set.
        /// </summary>
        public static void SaveFunctionRoom(List<FunctionRoom> functionRoomList)
        {
            if (functionRoomList != null)
            {
                foreach (FunctionRoom item in functionRoomList)
                {
                    if (item.IsDeleted)
                    {
                        if (item.NullableRecordId.HasValue)
                        {
                            General.DeleteRecord(item as Record);
                            continue;
                        }
                    }

                    if (item.IsChanged)
                        General.SaveRecord(item);
                }
            }
        }

    }
}
