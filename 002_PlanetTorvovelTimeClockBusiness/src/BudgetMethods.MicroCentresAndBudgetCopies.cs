/*
 * Business-layer operations for distribution-channel forecasts, budget KPI snapshots, and the
 * centre, sub-centre and micro-centre tree with its PMS profile mappings. Most methods build a new
 * DataLayer per call and forward to it, or to RevenueMethods and General. Budget locking,
 * restoring and creation follow one order: archive the current budget KPIs, delete them, copy
 * forecast KPIs in (or restore an archived set), stamp the budget's update time, and optionally
 * run complete financials. Saving a micro centre's PMS profile first deletes that micro centre's
 * existing profiles. Room forecast listing regroups daily rows into weekly or monthly periods,
 * then computes holdings less estimate wash for every row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using System.Net.Mail;

namespace Planet.Torvovel.TimeClock.Business
{
    public partial class BudgetMethods
    {
        /// <summary>
        /// Each sale row carries twelve slots (dates, room count, rate); only slots whose IsChanged
        /// flag is set are saved. One DataLayer is made per row and shared by that row's slot
        /// saves.
        /// </summary>
        public static void SaveDCForecastCnSC(int siteId, List<DCForecastSale> saveList, string currentUser)
        {
            foreach (DCForecastSale sale in saveList)
            {
                DataLayer dataLayer = new DataLayer();
                // Total type 1 is used for a centre-level row, and 2 when the row has a positive
                // sub-centre id.
                int totalTypeID = 1;
                if (sale.SubCentreId > 0)
                {
                    totalTypeID = 2;
                }
                // An id of 0 is sent to the data layer as null, not as the value 0.
                int? centreId = sale.CentreId == 0 ? null : (int?)sale.CentreId;
                int? subCentreId = sale.SubCentreId == 0 ? null : (int?)sale.SubCentreId;
                if (sale.IsChanged1)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate1, sale.EndDate1, sale.NbrRoom1, sale.Rate1, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged2)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate2, sale.EndDate2, sale.NbrRoom2, sale.Rate2, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged3)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate3, sale.EndDate3, sale.NbrRoom3, sale.Rate3, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged4)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate4, sale.EndDate4, sale.NbrRoom4, sale.Rate4, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged5)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate5, sale.EndDate5, sale.NbrRoom5, sale.Rate5, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged6)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate6, sale.EndDate6, sale.NbrRoom6, sale.Rate6, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged7)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate7, sale.EndDate7, sale.NbrRoom7, sale.Rate7, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged8)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate8, sale.EndDate8, sale.NbrRoom8, sale.Rate8, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged9)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate9, sale.EndDate9, sale.NbrRoom9, sale.Rate9, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged10)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate10, sale.EndDate10, sale.NbrRoom10, sale.Rate10, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged11)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate11, sale.EndDate11, sale.NbrRoom11, sale.Rate11, totalTypeID, currentUser, dataLayer);
                }
                if (sale.IsChanged12)
                {
                    SaveDCForecastCnSCItem(siteId, centreId, subCentreId, sale.StartDate12, sale.EndDate12, sale.NbrRoom12, sale.Rate12, totalTypeID, currentUser, dataLayer);
                }
            }
        }

        /// <summary>
        /// The room count arrives as a total for the whole slot and is stored as a per-day value
        /// over an inclusive day count. For example, a start on day 1 and an end on day 7 give 6 +
        /// 1 = 7 days, so 70 rooms become 10 per day. Days counts whole days only, so time-of-day
        /// parts are dropped. An end date exactly one day before the start makes the divisor 0, and
        /// the decimal division then throws DivideByZeroException.
        /// </summary>
        private static void SaveDCForecastCnSCItem(int siteID, int? centreId, int? subCentreId, DateTime startDate, DateTime endDate, decimal nbrRooms, decimal rate, int totalTypeID, string user, DataLayer dataLayer)
        {
            int forecastDays = endDate.Subtract(startDate).Days + 1;
            decimal nbrRoomsPerDay = nbrRooms / forecastDays;
            dataLayer.SaveDCForecastCnSC(siteID, centreId, subCentreId, startDate, endDate, nbrRoomsPerDay, rate, totalTypeID, user);
        }

        public static List<DCSummary> ListDCForecastSummaryForGM(int organisationId, int siteId, bool useDefinedPeriods, int periodType, DateTime dateStart, DateTime? dateEnd)
        {
            DataLayer dataLayer = new DataLayer();
            List<DCSummary> forecasts = dataLayer.ListDCForecastSummaryForGM(organisationId, siteId, useDefinedPeriods, periodType, dateStart, dateEnd);
            return forecasts;
        }

        /// <summary>
        /// The site's estimate KPIs are deleted before the forecast set is copied in, and no budget
        /// id or version is attached to the copy.
        /// </summary>
        public static void CopyForecastKpisToEstimates(int siteId, string currentUser)
        {
            RevenueMethods.DeleteKpis(siteId, Common.KPIDataType.Values.Estimates);
            RevenueMethods.CopyKpisByKpiDataType(siteId, Common.KPIDataType.Values.Forecast, Common.KPIDataType.Values.Estimates, null, null, currentUser);
        }

        /// <summary>
        /// This is the reverse of CopyForecastKpisToEstimates: existing forecast KPIs are deleted,
        /// then the estimates are copied in as forecast.
        /// </summary>
        public static void CopyEstimatesKpisToForecast(int siteId, string currentUser)
        {
            RevenueMethods.DeleteKpis(siteId, Common.KPIDataType.Values.Forecast);
            RevenueMethods.CopyKpisByKpiDataType(siteId, Common.KPIDataType.Values.Estimates, Common.KPIDataType.Values.Forecast, null, null, currentUser);
        }

        /// <summary>
        /// The version stamped on the new budget KPIs is one above the passed value. The increment
        /// is local to this byte parameter, and 255 wraps to 0 unless checked arithmetic is on. The
        /// current budget KPIs are archived before they are deleted, so the previous version can
        /// still be restored through RestoreBudget.
        /// </summary>
        public static void LockKpis(int siteId, int budgetId, byte budgetVersion, string currentUser, bool runCompleteFinancials, CompleteFinancialsParams cfParams)
        {
            budgetVersion += 1;
            RevenueMethods.ArchiveBudgetKpis(siteId, currentUser);
            RevenueMethods.DeleteKpis(siteId, Common.KPIDataType.Values.Budget);
            RevenueMethods.CopyKpisByKpiDataType(siteId, Common.KPIDataType.Values.Forecast, Common.KPIDataType.Values.Budget, budgetId, budgetVersion, currentUser);
            ResetBudgetDateUpdated(budgetId, currentUser);
            if (runCompleteFinancials)
            {
                RevenueMethods.CompleteFinancials(cfParams);
            }
        }

        /// <summary>
        /// The archived version passed in is restored as given, with no increment. The live budget
        /// KPIs are archived first, so the set being replaced is kept as well.
        /// </summary>
        public static void RestoreBudget(int siteId, int budgetId, byte budgetVersion, string currentUser, bool runCompleteFinancials, CompleteFinancialsParams cfParams)
        {
            RevenueMethods.ArchiveBudgetKpis(siteId, currentUser);
            RevenueMethods.DeleteKpis(siteId, Common.KPIDataType.Values.Budget);
            RevenueMethods.RestoreArchivedBudgetKpis(siteId, budgetId, budgetVersion, currentUser);
            ResetBudgetDateUpdated(budgetId, currentUser);
            if (runCompleteFinancials)
            {
                RevenueMethods.CompleteFinancials(cfParams);
            }
        }

        /// <summary>
        /// The budget is stamped with the application's configured current time, or the machine's
        /// local time when none is returned.
        /// </summary>
        private static void ResetBudgetDateUpdated(int budgetId, string currentUser)
        {
            Budget budget = RevenueMethods.GetBudget(budgetId);
            DateTime? currentDt = OrganisationMethods.GetApplicationCurrentDateTime();
            budget.DateUpdated = (currentDt == null) ? DateTime.Now : (DateTime)currentDt;
            budget.UpdatedBy = currentUser;
            General.SaveRecord(budget);

        }

        /// <summary>
        /// The budget row is saved first because its new RecordId is needed as the budget id for
        /// the KPI copy, the forecast copy and complete financials. A new budget always starts at
        /// version 1. Unlike LockKpis and RestoreBudget, this method writes the new budget id into
        /// cfParams before calling CompleteFinancials, so cfParams must be non-null when
        /// runCompleteFinancials is true.
        /// </summary>
        public static void InsertNewBudget(int siteId, string budgetName, DateTime dateStart, DateTime dateEnd, string currentUser, bool runCompleteFinancials, CompleteFinancialsParams cfParams)
        {
            Budget budget = new Budget();
            budget.CreatedBy = currentUser;
            budget.DateStart = dateStart;
            budget.DateEnd = dateEnd;
            budget.Name = budgetName;
            budget.SiteId = siteId;
            General.SaveRecord(budget);
            // RecordId is filled in by SaveRecord. Casting a null value here throws
            // InvalidOperationException.
            var budgetId = (int)budget.RecordId;
            byte budgetVersion = 1;
            RevenueMethods.ArchiveBudgetKpis(siteId, currentUser);
            RevenueMethods.DeleteKpis(siteId, Common.KPIDataType.Values.Budget);
            RevenueMethods.CopyKpisByKpiDataType(siteId, Common.KPIDataType.Values.Forecast, Common.KPIDataType.Values.Budget, budgetId, budgetVersion, currentUser);
            ResetBudgetDateUpdated(budgetId, currentUser);
            // The forecasts are copied over the new budget's own date range, after the KPI
            // snapshot has been made.
            RevenueMethods.CopyForecastsToBudget(siteId, dateStart, dateEnd, budgetId, currentUser);
            if (runCompleteFinancials)
            {
                cfParams.BudgetId = budgetId;
                RevenueMethods.CompleteFinancials(cfParams);
            }
        }

        /// <summary>
        /// Roster-centre PMS records are converted into distribution-channel tree items.
        /// </summary>
        public static List<DistributionChannelDataItem> ListRosterCentrePms()
        {
            DataLayer dataLayer = new DataLayer();
            List<RosterCentre> records = dataLayer.ListRosterCentrePms(false);
            List<DistributionChannelDataItem> collection = DistributionChannelDataItem.GetCollection(records);
            return collection;
        }

        public static void SaveMicroCentrePmsProfiles(string currentUser, List<DistributionChannelDataItem> updatedList)
        {
            foreach (DistributionChannelDataItem item in updatedList)
            {
                // Only micro centre nodes carry a mapping. It is saved anew as the micro centre's
                // only profile.
                if (item.MappingNodeInfo != null)
                {
                    // SaveDCMicroCentrePmsProfile deletes every profile of this micro centre
                    // before saving, so the old id is cleared rather than reused.
                    item.MappingNodeInfo.RecordId = null;
                    SaveDCMicroCentrePmsProfile(item.MappingNodeInfo, currentUser);
                }
            }
        }

        public static void MoveMicroCentre(int sourceMicroCentreId, int destinationSubCentreId)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.MoveMicroCentre(sourceMicroCentreId, destinationSubCentreId);
        }

        /// <summary>
        /// The micro centre is reloaded by the item's Id, so only the name changes. The display
        /// name from the tree item becomes the stored name.
        /// </summary>
        public static void RenameDCMicroCentre(DistributionChannelDataItem microCentre, string currentUser)
        {
            MicroCentre modelItem = GetMicroCentre(microCentre.Id);
            modelItem.Name = microCentre.DisplayName;
            SaveMicroCentre(modelItem, currentUser);
        }

        public static void DeleteRecord(MicroCentre record)
        {
            General.DeleteRecord(record);
        }

        /// <summary>
        /// The micro centre's PMS profiles are deleted by micro-centre id alone before the record
        /// itself is deleted, so no profile is left referring to a removed id.
        /// </summary>
        public static void DeleteMicroCentre(MicroCentre microCentre)
        {
            DeleteMicroCentrePmsProfiles(null, null, microCentre.MicroCentreId);
            DeleteRecord(microCentre);
        }

        /// <summary>
        /// SaveRecord sets RecordId; copying it into MicroCentreId lets callers read the new id
        /// after an insert. The same object is returned.
        /// </summary>
        public static MicroCentre SaveMicroCentre(MicroCentre microCentre, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveRecord(microCentre, currentUser);
            microCentre.MicroCentreId = (int)microCentre.RecordId;
            return microCentre;
        }

        public static List<MicroCentre> ListMicroCentre(int? microCentreId, int? subCentreId, bool? showLegacy)
        {
            DataLayer dataLayer = new DataLayer();
            List<MicroCentre> records = dataLayer.ListMicroCentre(microCentreId, subCentreId, showLegacy);
            return records;
        }

        /// <summary>
        /// Only non-legacy micro centres of the sub-centre are listed. PopulateMappingNodeInfo then
        /// fills each tree item's mapping from the converted collection.
        /// </summary>
        public static List<DistributionChannelDataItem> ListDCMicroCentre(int subCentreId)
        {
            List<MicroCentre> itemDetails = ListMicroCentre(null, subCentreId, false);
            List<DistributionChannelDataItem> collection = DistributionChannelDataItem.GetCollection(itemDetails);
            PopulateMappingNodeInfo(collection);
            return collection;
        }

        public static MicroCentre GetMicroCentre(int microCentreId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetMicroCentre(microCentreId);
        }

        /// <summary>
        /// The micro centre is saved, a micro-centre tree node is built from the saved record, and
        /// one PMS profile is created from the source item's PMS id, key and type. Because the
        /// profile goes through SaveDCMicroCentrePmsProfile, it replaces any profiles the micro
        /// centre already had. The returned node carries the saved profile, including its new id,
        /// as MappingNodeInfo.
        /// </summary>
        public static DistributionChannelDataItem SaveDCMicroCentre(MicroCentre microCentre, CompanyDivisionItem sourceDataItem, string currentUser)
        {
            DistributionChannelDataItem newItem = new DistributionChannelDataItem();
            MicroCentre microCentreRecord = SaveMicroCentre(microCentre, currentUser);
            newItem.Id = microCentreRecord.MicroCentreId;
            newItem.ParentId = microCentreRecord.SubCentreId;
            newItem.NodeType = Common.DataItemType.MicroCentre;
            newItem.DisplayName = microCentreRecord.Name;
            MicroCentrePmsProfile microCentrePmsProfile = new MicroCentrePmsProfile()
            {
                MicroCentreId = microCentreRecord.MicroCentreId,
                PmsId = sourceDataItem.PmsId,
                PmsProfileKey = sourceDataItem.PmsProfileKey,
                PmsProfileType = sourceDataItem.PmsProfileType
            };
            MicroCentrePmsProfile dbMicroCentrePmsProfile = SaveDCMicroCentrePmsProfile(microCentrePmsProfile, currentUser);
            newItem.MappingNodeInfo = dbMicroCentrePmsProfile;
            return newItem;
        }

        public static void DeleteRecord(MicroCentrePmsProfile record)
        {
            General.DeleteRecord(record);
        }

        /// <summary>
        /// This makes the same data-layer call as DeleteMicroCentrePmsProfiles. Note the argument
        /// order (pmsId before microCentreId), which differs from the List and Get methods below.
        /// </summary>
        public static void DeleteMicroCentrePmsProfile(int? microCentrePmsProfileId, int? pmsId, int? microCentreId)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.DeleteMicroCentrePmsProfile(microCentrePmsProfileId, pmsId, microCentreId);
        }

        /// <summary>
        /// The saved profile's RecordId is copied into MicroCentrePmsProfileId, and the same object
        /// is returned.
        /// </summary>
        public static MicroCentrePmsProfile SaveMicroCentrePmsProfile(MicroCentrePmsProfile microCentrePmsProfile, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveRecord(microCentrePmsProfile, currentUser);
            microCentrePmsProfile.MicroCentrePmsProfileId = (int)microCentrePmsProfile.RecordId;
            return microCentrePmsProfile;
        }

        /// <summary>
        /// Here the filter order is microCentreId then pmsId, the reverse of the delete methods.
        /// </summary>
        public static List<MicroCentrePmsProfile> ListMicroCentrePmsProfile(int? microCentrePmsProfileId, int? microCentreId, int? pmsId)
        {
            DataLayer dataLayer = new DataLayer();
            List<MicroCentrePmsProfile> records = dataLayer.ListMicroCentrePmsProfile(microCentrePmsProfileId, microCentreId, pmsId);
            return records;
        }

        public static MicroCentrePmsProfile GetMicroCentrePmsProfile(int? microCentrePmsProfileId, int? microCentreId, int? pmsId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetMicroCentrePmsProfile(microCentrePmsProfileId, microCentreId, pmsId);
        }

        public static void DeleteMicroCentrePmsProfiles(int? microCentrePmsProfileId, int? pmsId, int? microCentreId)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.DeleteMicroCentrePmsProfile(microCentrePmsProfileId, pmsId, microCentreId);
        }

        /// <summary>
        /// The micro centre ends up with exactly the one profile saved here. The delete and the
        /// save are separate calls, so if the save throws, the micro centre is left with no
        /// profile.
        /// </summary>
        public static MicroCentrePmsProfile SaveDCMicroCentrePmsProfile(MicroCentrePmsProfile microCentrePmsProfile, string currentUser)
        {
            DeleteMicroCentrePmsProfile(null, null, microCentrePmsProfile.MicroCentreId);
            MicroCentrePmsProfile profile = SaveMicroCentrePmsProfile(microCentrePmsProfile, currentUser);
            return profile;
        }

        public static SubCentre GetSubCentre(int subCentreId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSubCentre(subCentreId);
        }

        /// <summary>
        /// The sub-centre is reloaded by Id; only its name is replaced with the item's display name
        /// before saving.
        /// </summary>
        public static void RenameDCSubCentre(DistributionChannelDataItem subCentre, string currentUser)
        {
            SubCentre modelItem = GetSubCentre(subCentre.Id);
            modelItem.Name = subCentre.DisplayName;
            SaveSubCentre(modelItem, currentUser);
        }

        public static SubCentre SaveSubCentre(SubCentre subCentre, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveRecord(subCentre, currentUser);
            subCentre.SubCentreId = (int)subCentre.RecordId;
            return subCentre;
        }

        /// <summary>
        /// Every sub-centre created here gets one micro-centre child, named and described after the
        /// source item. That child has an empty account code, display index 1 and is not legacy. It
        /// is saved with its PMS profile through SaveDCMicroCentre, and its node is added under the
        /// new sub-centre node, whose parent is the centre.
        /// </summary>
        public static DistributionChannelDataItem SaveDCSubCentre(SubCentre subCentre, CompanyDivisionItem sourceDataItem, string currentUser)
        {
            DistributionChannelDataItem newItem = new DistributionChannelDataItem();
            SubCentre subCentreRecord = SaveSubCentre(subCentre, currentUser);
            newItem.Id = subCentreRecord.SubCentreId;
            newItem.NodeType = DataItemType.SubCentre;
            newItem.DisplayName = subCentreRecord.Name;
            newItem.ParentId = subCentreRecord.CentreId;
            MicroCentre microCentre = new MicroCentre()
            {
                SubCentreId = subCentreRecord.SubCentreId,
                Name = sourceDataItem.Name,
                Description = sourceDataItem.Name,
                AccountCode = string.Empty,
                DisplayIndex = 1,
                IsLegacy = false
            };
            DistributionChannelDataItem savedMicroCentre = SaveDCMicroCentre(microCentre, sourceDataItem, currentUser);
            newItem.Children.Add(savedMicroCentre);
            return newItem;
        }

        public static Centre GetCentre(int centreId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetCentre(centreId);
        }

        /// <summary>
        /// The centre is saved through General.SaveRecord with the user. No id is copied back,
        /// because the record already exists.
        /// </summary>
        public static void RenameDCCentre(DistributionChannelDataItem centre, string currentUser)
        {
            Centre modelItem = GetCentre(centre.Id);
            modelItem.Name = centre.DisplayName;
            General.SaveRecord(modelItem, currentUser);
        }

        /// <summary>
        /// The occupancy and room-rate adjustment percents are passed through unchanged to the data
        /// layer copy.
        /// </summary>
        public static void CopyForecastsFromLastYear(int siteId, DateTime dateStart, DateTime dateEnd, decimal adjustOccupancyPercent, decimal adjustRoomRatePercent, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.CopyForecastsFromLastYear(siteId, dateStart, dateEnd, adjustOccupancyPercent, adjustRoomRatePercent, currentUser);
        }

        /// <summary>
        /// For periodType 1, each daily row becomes its own period and is returned directly. Types
        /// 2 and 3 build weekly or monthly periods from the daily rows. Any other periodType
        /// returns an empty list, which SetEstimateWash then leaves unchanged.
        /// </summary>
        public static List<DCRoomForecast> ListDCRoomForecast(Guid? userId, int componentId, int organisationId, int siteId, string rosterCentreIds, bool? showLegacy, bool? showBalance, int periodType, DateTime startDate, DateTime endDate)
        {
            DataLayer dataLayer = new DataLayer();
            List<DCRoomForecast> records = dataLayer.ListDCRoomForecast(userId, componentId, organisationId, siteId, rosterCentreIds, showLegacy, showBalance, startDate, endDate);
            List<DCRoomForecast> result = new List<DCRoomForecast>();
            if (periodType == 1)
            {
                foreach (DCRoomForecast forecast in records)
                {
                    forecast.DateStart = forecast.DateEnd = forecast.DateEntry;
                    // Last year's rate is last year's total divided by its room count, or 0 when
                    // no rooms were recorded, which avoids dividing by zero.
                    forecast.RatePLLast = forecast.NbrRoomPLLast == 0 ? 0 : (forecast.UserTotalPLLast / forecast.NbrRoomPLLast);
                    result.Add(forecast);
                }
            }
            else if (periodType == 2)
            {
                // Weeks start at startDate and step by 7 days. A week is made only while its start
                // is before endDate, so the last week may run past endDate, and a week is never
                // started on endDate itself. For example, with a start on day 1 and an end on day
                // 15, the weeks are days 1–7 and 8–14.
                for (DateTime currentDateStart = startDate; currentDateStart < endDate; currentDateStart = currentDateStart.AddDays(7))
                {
                    DateTime currentDateEnd = currentDateStart.AddDays(6);
                    CreateNewPeriodDCRoomForecast(records, siteId, currentDateStart, currentDateEnd, result);
                }
            }
            else if (periodType == 3)
            {
                // Months step with AddMonths from startDate, and each ends the day before the next
                // one starts. A start on the 31st moves to the last day of a shorter following
                // month, and later periods keep that earlier day of the month.
                for (DateTime currentDateStart = startDate; currentDateStart < endDate; currentDateStart = currentDateStart.AddMonths(1))
                {
                    DateTime currentDateEnd = currentDateStart.AddMonths(1).AddDays(-1);
                    CreateNewPeriodDCRoomForecast(records, siteId, currentDateStart, currentDateEnd, result);
                }
            };
            SetEstimateWash(siteId, result);
            return result;
        }

        /// <summary>
        /// The wash is applied only when both parameter set 5 and site metadata 6 return at least
        /// one entry; otherwise HoldingLessEstimateWash is left as it was. Wash length defaults to
        /// 90 days and wash percent to 30, which is then divided by 100. Holdings are reduced by
        /// percent × time factor × group holdings, where the time factor is 1 beyond the wash
        /// length and days remaining divided by wash length within it. For example, a length of 90,
        /// a percent of 30, 45 days remaining, holdings of 100 and group holdings of 40 give 100 −
        /// 0.3 × 0.5 × 40 = 94.
        /// </summary>
        private static void SetEstimateWash(int siteId, List<DCRoomForecast> result)
        {
            DataLayer dataLayer = new DataLayer();
            DateTime? currentDateTime = dataLayer.GetApplicationCurrentDateTime();
            if (currentDateTime == null)
            {
                currentDateTime = DateTime.Now;
            };
            DateTime currDt = (DateTime)currentDateTime;
            List<ParameterSetValues> paramSetValues = DataContractMethods.ListParameterSetValues(siteId, 5);
            List<SiteMetaData> siteMetaData = dataLayer.ListSiteMetaData(siteId, 6, null, null);
            if ((paramSetValues != null) && (paramSetValues.Count > 0) && (siteMetaData != null) && (siteMetaData.Count > 0))
            {
                ParameterSetValues paramSetValue = paramSetValues[0];
                SiteMetaData metaData = siteMetaData[0];
                int washLength = metaData == null || metaData.Value == null ? 90 : Convert.ToInt32(metaData.Value.Value);
                decimal washPercent = paramSetValue.Dec01 == null ? 30 : (decimal)paramSetValue.Dec01;
                washPercent = washPercent / 100;
                foreach (DCRoomForecast record in result)
                {
                    decimal holdings = record.Holdings == null ? 0 : (decimal)record.Holdings;
                    decimal groupHoldings = record.GroupHoldings == null ? 0 : (decimal)record.GroupHoldings;
                    // Days remaining run from the application's current time to the row's entry
                    // date. An entry date in the past gives a negative count, which makes the
                    // factor negative, so the term is added to holdings rather than subtracted.
                    double daysRemaining = record.DateEntry.Subtract(currDt).TotalDays;
                    // The fractional day count is passed through Utilities.ToRoundNDecimal with 0
                    // places before being converted to int, so the factor moves in whole-day
                    // steps.
                    int intDaysRemaining = Convert.ToInt32(Utilities.ToRoundNDecimal(daysRemaining, 0));
                    decimal percentRooms = intDaysRemaining > washLength ? 1 : (Convert.ToDecimal(intDaysRemaining) / Convert.ToDecimal(washLength));
                    record.HoldingLessEstimateWash = holdings - washPercent * percentRooms * groupHoldings;
                }
            }
        }
    }
}
