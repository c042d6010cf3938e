/*
 * Prices pay loadings on roster and timecard shifts, and offers static list, save and delete
 * operations that map site holidays, site awards, shift and holiday loadings and overtime rules
 * between stored records and flat service entities. An instance holds lookups of employees,
 * centres, rates, holidays, shift definitions and overtime rules; they are filled lazily and never
 * cleared. The batch and single-entry entry points first price each shift's public holiday loading
 * and shift loading, and collect the employees they touch. They then run an overtime pass for each
 * of those employees. The overtime pass reloads the employee's stored shifts, carries day, week
 * and fortnight hour totals forward in start order, and saves the shifts, so it has to follow the
 * pass that saves the shift loadings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Planet.Torvovel.TimeClock.Data;
using Common = Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
	/// <summary>
	/// The DataObject attribute lets design-time data source controls find this class and offer its
	/// DataObjectMethod-tagged static methods as select, update and delete operations.
	/// </summary>
	[System.ComponentModel.DataObject]
    public class LoadingMethods
    {
        /// <summary>
        /// Used by the instance calculation methods; the static methods each create their own
        /// DataLayer instead.
        /// </summary>
        private DataLayer _dataLayer = null;
        /// <summary>
        /// Reset to zero before each time entry is priced and then copied into that entry's
        /// Loading; within this class it is only ever assigned zero.
        /// </summary>
        private double _timeEntryLoading = 0;

        /// <key=Centre/value=Roster Centre/>
        private Dictionary<int, int> _rosterLookup = null;

        /// <key=Centre/value=Loading Category/>
        private Dictionary<int, int?> _loadingCategoryLookup = null;

        /// <key=Employee Id/value=Employee/>
        private Dictionary<int, Common.Employee> _employeeLookup = null;

        /// <key=Roster Centre/value=Department/>
        private Dictionary<int, int> _departmentLookup = null;

        /// <key=EmployeeId-DepartmentId/value=EmployeeRate/>
        private Dictionary<KeyValuePair<int, int>, Common.EmployeeRate> _employeeRateLookup = null;

        /// <key=SiteId/value=PublicHoliday/>
        private Dictionary<int, List<PublicHoliday>> _holidayLookup = null;

        /// <key=SiteId/value=Shifts/>
        private Dictionary<int, List<Shift>> _activeShiftLookup = null;

        /// <key=PublicHolidayId-LoadingCategoryId/value=PublicHolidayLoading/>
        private Dictionary<KeyValuePair<int, int>, Common.PublicHolidayLoading> _holidayLoadingLookup = null;

        /// <key=ShiftId-LoadingCategoryId/value=ShiftLoading/>
        private Dictionary<KeyValuePair<int, int>, Common.ShiftLoading> _shiftLoadingLookup = null;

        /// <key=SiteId/value=OvertimeRules/>
        private Dictionary<int, List<OvertimeRule>> _activeOvertimeRuleLookup = null;

        /// <key=SiteId|EmployeeTypeId/value=OvertimeLoadings in the same order as the cached rules/>
        private Dictionary<string, List<Common.OvertimeLoading>> _activeEmployeeTypeOvertimeLoadingLookup = null;

        /// <summary>
        /// Key is "SiteId|EmployeeTypeId"; the value is the site's active rules that have a
        /// positive loading for that employee type, index-aligned with the list under the same key
        /// in the overtime loading lookup.
        /// </summary>
        private Dictionary<string, List<Common.OvertimeRule>> _activeEmployeeTypeOvertimeRuleLookup = null; 


        /// <summary>
        /// Every cache starts empty and grows for the life of the instance with no eviction, null
        /// results included, so picking up changed records needs a new instance.
        /// </summary>
        public LoadingMethods()
        {
            _dataLayer = new DataLayer();
            _timeEntryLoading = 0;
            _rosterLookup = new Dictionary<int, int>();
            _loadingCategoryLookup = new Dictionary<int, int?>();
            _employeeLookup = new Dictionary<int, Common.Employee>();
            _holidayLookup = new Dictionary<int, List<PublicHoliday>>();
            _activeShiftLookup = new Dictionary<int, List<Shift>>();
            _holidayLoadingLookup = new Dictionary<KeyValuePair<int, int>, Common.PublicHolidayLoading>();
            _shiftLoadingLookup = new Dictionary<KeyValuePair<int, int>, Common.ShiftLoading>();
            _employeeRateLookup = new Dictionary<KeyValuePair<int, int>, Common.EmployeeRate>();
            _departmentLookup = new Dictionary<int, int>();
            _activeOvertimeRuleLookup = new Dictionary<int, List<OvertimeRule>>();
            _activeEmployeeTypeOvertimeLoadingLookup = new Dictionary<string, List<Common.OvertimeLoading>>();
	        _activeEmployeeTypeOvertimeRuleLookup = new Dictionary<string, List<Common.OvertimeRule>>();
        }

        #region loadings

        #region Special - Holidays and awards

        /// <summary>
        /// Reads straight from a new DataLayer on each call; the static members share none of the
        /// instance caches.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<Common.SitePublicHoliday> ListSitePublicHoliday(int siteId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListSitePublicHoliday(siteId);
        }

        /// <summary>
        /// Tagged as the Update operation for data-bound site public holiday lists; whether the
        /// record is inserted or updated is left to General.SaveRecord.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update, false)]
        public static void SaveRecord(Common.SitePublicHoliday sitePublicHoliday)
        {
            General.SaveRecord(sitePublicHoliday);
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Delete, false)]
        public static void DeleteRecord(Common.SitePublicHoliday sitePublicHoliday)
        {
            General.DeleteRecord(sitePublicHoliday);
        }

        /// <summary>
        /// Flattens each stored site public holiday into a service entity for binding or transport;
        /// an empty stored list gives an empty result.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<Common.SitePublicHolidayServiceEntity> ListSitePublicHolidayServiceEntity(int siteId)
        {
            List<Common.SitePublicHoliday> list = new DataLayer().ListSitePublicHoliday(siteId);
            List<Common.SitePublicHolidayServiceEntity> result = new List<Common.SitePublicHolidayServiceEntity>();
            foreach (Common.SitePublicHoliday sitePublicHoliday in list)
            {
                Common.SitePublicHolidayServiceEntity sphse = new Common.SitePublicHolidayServiceEntity();
                // NullableRecordId is used so an entity can carry no id;
                // SaveSitePublicHolidayServiceEntity copies it back into RecordId.
                sphse.SitePublicHolidayId = sitePublicHoliday.NullableRecordId;
                sphse.SiteId = sitePublicHoliday.SiteId;
                sphse.PublicHolidayId = sitePublicHoliday.PublicHolidayId;
                sphse.PublicHolidayName = sitePublicHoliday.PublicHolidayName;
                result.Add(sphse);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds a SitePublicHoliday from the flat entity and saves it with its audit fields
        /// filled.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update, false)]
        public static void SaveSitePublicHolidayServiceEntity(Common.SitePublicHolidayServiceEntity saveItem, string currentUser)
        {
            DateTime? currentDateTime = OrganisationMethods.GetApplicationCurrentDateTime();

            Common.SitePublicHoliday sitePublicHoliday = new Common.SitePublicHoliday();
            sitePublicHoliday.RecordId = saveItem.SitePublicHolidayId;
            sitePublicHoliday.PublicHolidayId = saveItem.PublicHolidayId;
            sitePublicHoliday.PublicHolidayName = saveItem.PublicHolidayName;
            sitePublicHoliday.SiteId = saveItem.SiteId;
            // Created and updated stamps both take the application's current time, or local server
            // time when no application time is returned; CreatedBy and UpdatedBy both get
            // currentUser, so which stamps survive an update is decided inside General.SaveRecord.
            sitePublicHoliday.DateCreated = currentDateTime.HasValue ? currentDateTime.Value : DateTime.Now;
            sitePublicHoliday.DateUpdated = currentDateTime.HasValue ? currentDateTime.Value : DateTime.Now;
            sitePublicHoliday.CreatedBy = currentUser;
            sitePublicHoliday.UpdatedBy = currentUser;

            LoadingMethods.SaveRecord(sitePublicHoliday);
        }

        /// <summary>
        /// Only the identifying and descriptive fields are copied; no audit fields are set for a
        /// delete.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Delete, false)]
        public static void DeleteSitePublicHolidayServiceEntity(Common.SitePublicHolidayServiceEntity deleteItem)
        {
            Common.SitePublicHoliday sitePublicHoliday = new Common.SitePublicHoliday();
            sitePublicHoliday.RecordId = deleteItem.SitePublicHolidayId;
            sitePublicHoliday.PublicHolidayId = deleteItem.PublicHolidayId;
            sitePublicHoliday.PublicHolidayName = deleteItem.PublicHolidayName;
            sitePublicHoliday.SiteId = deleteItem.SiteId;
            LoadingMethods.DeleteRecord(sitePublicHoliday);
        }

        /// <summary>
        /// Site awards are read through a new DataLayer on each call, with no caching.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<Common.SiteAward> ListSiteAward(int siteId)
        {
            DataLayer dl = new DataLayer();
	        return dl.ListSiteAward(siteId);
        }

        /// <summary>
        /// Same flattening as the public holiday entities; SiteAwardId holds NullableRecordId, so
        /// an unsaved award carries no id.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<Common.SiteAwardServiceEntity> ListSiteAwardServiceEntity(int siteId)
        {
            List<Common.SiteAward> list = new DataLayer().ListSiteAward(siteId);
            List<Common.SiteAwardServiceEntity> result = new List<Common.SiteAwardServiceEntity>();
            foreach (Common.SiteAward award in list)
            {
                Common.SiteAwardServiceEntity siteAwardSe = new Common.SiteAwardServiceEntity();
                siteAwardSe.AwardId = award.AwardId;
                siteAwardSe.SiteAwardId = award.NullableRecordId;
                siteAwardSe.SiteId = award.SiteId;
                siteAwardSe.AwardName = award.AwardName;
                result.Add(siteAwardSe);
            }

            return result;
        }

        /// <summary>
        /// Mirrors SaveSitePublicHolidayServiceEntity: both timestamps come from application time
        /// with a DateTime.Now fallback, and both user fields are set to currentUser.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update, false)]
        public static void SaveSiteAwardServiceEntity(Common.SiteAwardServiceEntity saveItem, string currentUser)
        {
            DateTime? currentDateTime = OrganisationMethods.GetApplicationCurrentDateTime();

            Common.SiteAward siteAward = new Common.SiteAward();
            siteAward.RecordId = saveItem.SiteAwardId;
            siteAward.AwardId = saveItem.AwardId;
            siteAward.AwardName = saveItem.AwardName;
            siteAward.SiteId = saveItem.SiteId;
            siteAward.DateCreated = currentDateTime.HasValue ? currentDateTime.Value : DateTime.Now;
            siteAward.DateUpdated = currentDateTime.HasValue ? currentDateTime.Value : DateTime.Now;
            siteAward.CreatedBy = currentUser;
            siteAward.UpdatedBy = currentUser;

            LoadingMethods.SaveRecord(siteAward);
        }

        /// <summary>
        /// Builds a SiteAward that carries its id, award and site, and passes it to the award
        /// overload of DeleteRecord.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Delete, false)]
        public static void DeleteSiteAwardServiceEntity(Common.SiteAwardServiceEntity deleteItem)
        {
            Common.SiteAward siteAward = new Common.SiteAward();
            siteAward.RecordId = deleteItem.SiteAwardId;
            siteAward.AwardId = deleteItem.AwardId;
            siteAward.AwardName = deleteItem.AwardName;
            siteAward.SiteId = deleteItem.SiteId;
            LoadingMethods.DeleteRecord(siteAward);
        }

        /// <summary>
        /// The overload is chosen by the SiteAward parameter type; it and the public holiday
        /// overload both forward to General.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update, false)]
        public static void SaveRecord(Common.SiteAward siteAward)
        {
            General.SaveRecord(siteAward);
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Delete, false)]
        public static void DeleteRecord(Common.SiteAward siteAward)
        {
            General.DeleteRecord(siteAward);
        }

        /// <summary>
        /// The award, award shift and shift helpers below are thin pass-throughs, each working on a
        /// new DataLayer.
        /// </summary>
        public static Common.Award GetAward(int awardId)
        {
            DataLayer dl = new DataLayer();
            return dl.GetAward(awardId);
        }

        public static void DeleteAward(int awardId)
        {
            DataLayer dl = new DataLayer();
            dl.DeleteAward(awardId);
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<Common.AwardShift> ListAwardShift(int awardId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListAwardShift(awardId);
        }

        public static void DeleteShift(int shiftId)
        {
            DataLayer dl = new DataLayer();
            dl.DeleteShift(shiftId);
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<Common.ShiftLoading> ListShiftLoading(int shiftId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListShiftLoading(shiftId);
        }

        public static Common.Shift GetShift(int shiftId)
        {
            DataLayer dl = new DataLayer();
            return dl.GetShift(shiftId);
        }

        /// <summary>
        /// Synchronises an award's stored shifts with the caller's list. Stored rows whose RecordId
        /// appears in the list are saved from the list, and stored rows missing from it are
        /// deleted. List items left over are then saved as new rows. The caller's list loses its
        /// matched items during the run, and on return the ref parameter points at a freshly read
        /// list rather than the one passed in.
        /// </summary>
        public static void SaveAwardShifts(int awardId, ref List<Common.AwardShift> awardShifts)
        {
            DataLayer dl = new DataLayer();

            //get existing
            List<Common.AwardShift> oldAwardShifts = dl.ListAwardShift(awardId);

            // save updated awardShifts
            foreach (Common.AwardShift oldAs in oldAwardShifts)
            {
                // Find returns the first item with that RecordId, so a duplicate id in the
                // incoming list is left behind and saved a second time in the next loop.
                Common.AwardShift newAs = awardShifts.Find(aws => aws.RecordId == oldAs.RecordId);

                if (newAs != null)
                {
                    General.SaveRecord(newAs);
                }
                else
                {
                    // A stored shift that is absent from the incoming list is deleted.
                    General.DeleteRecord(oldAs);
                }

                // Taking out the matched item leaves only items with no stored counterpart for the
                // second loop.
                awardShifts.Remove(newAs);
            }

            //save remaining new awardShifts
            foreach (Common.AwardShift newAs in awardShifts)
            {
                // Items whose RecordId matches no stored row, unsaved ones included, are saved
                // here.
                General.SaveRecord(newAs);
            }

            // reload to get new ids from saved things.
            awardShifts = dl.ListAwardShift(awardId);
        }

        /// <summary>
        /// Splits the combined Loading row into the record type its mode names. PublicHoliday mode
        /// saves a PublicHolidayLoading with the four per-employee-type percentages. Every other
        /// mode saves a ShiftLoading with its percentage, per-hour and per-timecard values.
        /// ParentId becomes the holiday or shift id, and reading its Value throws
        /// InvalidOperationException when ParentId is null.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update, false)]
        public static void SaveRecord(Common.Loading loading)
        {
            if (loading.LoadingMode == Common.Loading.Mode.PublicHoliday)
            {
                Common.PublicHolidayLoading pl = new Common.PublicHolidayLoading();
                pl.LoadingCategoryId = loading.LoadingCategoryId;
                pl.PublicHolidayId = loading.ParentId.Value;
                pl.Concurrency = loading.Concurrency;
                pl.CreatedBy = loading.CreatedBy;
                pl.DateCreated = loading.DateCreated;
                pl.DateUpdated = loading.DateUpdated;
                pl.LoadingPercentageForSalaried = loading.LoadingPercentageForSalaried;
                pl.LoadingPercentageForCasual = loading.LoadingPercentageForCasual;
                pl.LoadingPercentageForFulltime = loading.LoadingPercentageForFulltime;
                pl.LoadingPercentageForPartTime = loading.LoadingPercentageForPartTime;
                pl.RecordId = loading.RecordId;
                pl.UpdatedBy = loading.UpdatedBy;

                General.SaveRecord(pl);
            }
            else
            {
                Common.ShiftLoading sl = new Common.ShiftLoading();
                sl.LoadingCategoryId = loading.LoadingCategoryId;
                sl.ShiftId = loading.ParentId.Value;
                sl.Concurrency = loading.Concurrency;
                sl.CreatedBy = loading.CreatedBy;
                sl.DateCreated = loading.DateCreated;
                sl.DateUpdated = loading.DateUpdated;
                sl.LoadingPercentage = loading.LoadingPercentage;
                sl.LoadingPerHour = loading.LoadingPerHour;
                sl.LoadingPerTimecard = loading.LoadingPerTimecard;
                sl.RecordId = loading.RecordId;
                sl.UpdatedBy = loading.UpdatedBy;

                General.SaveRecord(sl);
            }
        }

        /// <summary>
        /// Builds one Loading row per loading category of the organisation, filling in values from
        /// the stored loading for the given holiday or shift when one exists. Categories without a
        /// stored loading appear with only their name, id, parent and mode set, so every category
        /// can be shown and edited. No categories, or a null category list, gives an empty result.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<Common.Loading> ListLoading(DataLayer dl, int organisationId, int? parentId, Common.Loading.Mode loadingMode)
        {
            List<Common.LoadingCategory> list = dl.ListLoadingCategory(organisationId);
            List<Common.Loading> result = new List<Common.Loading>();

            if (list != null && list.Count > 0)
            {
                if (loadingMode == Common.Loading.Mode.PublicHoliday)
                {
                    // A null parentId means nothing is stored yet, so an empty list stands in and
                    // every row comes back unfilled.
                    List<Common.PublicHolidayLoading> phloadings = parentId != null ? dl.ListPublicHolidayLoading((int)parentId) : new List<PublicHolidayLoading>();

                    foreach (Common.LoadingCategory category in list)
                    {
                        Common.Loading item = new Common.Loading();
                        item.LoadingCategory = category.Name;
                        item.LoadingCategoryId = (int)category.RecordId.Value;
                        item.ParentId = parentId;
                        item.LoadingMode = Common.Loading.Mode.PublicHoliday;
                        // The category RecordId is nullable and the comparison is lifted, so a
                        // category with no id matches nothing; if two stored loadings share a
                        // category, the first one found is used.
                        Common.PublicHolidayLoading phloading = phloadings.Find(ph => ph.LoadingCategoryId == category.RecordId);

                        if (phloading != null)
                        {
                            item.Concurrency = phloading.Concurrency;
                            item.CreatedBy = phloading.CreatedBy;
                            item.DateCreated = phloading.DateCreated;
                            item.DateUpdated = phloading.DateUpdated;
                            item.LoadingPercentageForCasual = phloading.LoadingPercentageForCasual;
                            item.LoadingPercentageForFulltime = phloading.LoadingPercentageForFulltime;
                            item.LoadingPercentageForPartTime = phloading.LoadingPercentageForPartTime;
                            item.LoadingPercentageForSalaried = phloading.LoadingPercentageForSalaried;
                            item.RecordId = phloading.NullableRecordId;
                            item.UpdatedBy = phloading.UpdatedBy;
                        }

                        result.Add(item);
                    }
                }
                else
                {
                    // Shift mode mirrors the holiday branch but copies the percentage, per-hour
                    // and per-timecard values instead of the per-employee-type percentages.
                    List<Common.ShiftLoading> sloadings = parentId != null ? dl.ListShiftLoading((int)parentId) : new List<ShiftLoading>();

                    foreach (Common.LoadingCategory category in list)
                    {
                        Common.Loading item = new Common.Loading();
                        item.LoadingCategory = category.Name;
                        item.LoadingCategoryId = (int)category.RecordId.Value;
                        item.ParentId = parentId;
                        item.LoadingMode = Common.Loading.Mode.Shift;
                        Common.ShiftLoading sl = sloadings.Find(s => s.LoadingCategoryId == category.RecordId);

                        if (sl != null)
                        {
                            item.Concurrency = sl.Concurrency;
                            item.CreatedBy = sl.CreatedBy;
                            item.DateCreated = sl.DateCreated;
                            item.DateUpdated = sl.DateUpdated;
                            item.LoadingPercentage = sl.LoadingPercentage;
                            item.LoadingPerHour = sl.LoadingPerHour;
                            item.LoadingPerTimecard = sl.LoadingPerTimecard;
                            item.RecordId = sl.NullableRecordId;
                            item.UpdatedBy = sl.UpdatedBy;
                        }

                        result.Add(item);
                    }
                }
            }

            return result;
        }
        #endregion

        #region Overtime

        /// <summary>
        /// Passes the organisation, site and legacy filter straight to the data layer.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
		public static List<OvertimeRule> ListOvertimeRule(int? organisationId, int? siteId, bool showLegacy)
		{
			DataLayer dl = new DataLayer();
			return dl.ListOvertimeRule(organisationId, siteId, showLegacy);
		}

        /// <summary>
        /// Turns each overtime rule into a service entity: the weekday mask is split into seven
        /// check boxes, the minute offsets become times, and the rule's per-employee-type loadings
        /// are attached.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<OvertimeRuleServiceEntity> ListOvertimeRuleServiceEntity(int organisationId, bool showLegacy)
        {
            List<OvertimeRule> list = new DataLayer().ListOvertimeRule(organisationId, null, showLegacy);
            List<OvertimeRuleServiceEntity> result = new List<OvertimeRuleServiceEntity>();

            foreach (OvertimeRule rule in list)
            {
                OvertimeRuleServiceEntity orse = new OvertimeRuleServiceEntity();
                // Convert.ToInt32 of a null RecordId gives 0, which SaveOvertimeLoading treats as
                // a new rule.
                orse.OvertimeRuleId = Convert.ToInt32(rule.RecordId);
                orse.OrganisationId = rule.OrganisationId;
                orse.Name = rule.Name;
                orse.TimeStartInMins = rule.TimeStartInMins;
                orse.TimeEndInMins = rule.TimeEndInMins;
                orse.ExceptTimeStartInMins = rule.ExceptTimeStartInMins;
                orse.ExceptTimeEndInMins = rule.ExceptTimeEndInMins;
                orse.WeekDays = rule.WeekDays;
                // WeekDays is a bit mask with Sunday 1, Monday 2, Tuesday 4 and so on up to
                // Saturday 64; a Monday-to-Friday rule stores 2+4+8+16+32 = 62.
                // CalculateOvertimeRuleFields builds the same mask back.
                orse.MondayChecked = !((2 & rule.WeekDays) == 0);
                orse.TuesdayChecked = !((4 & rule.WeekDays) == 0);
                orse.WednesdayChecked = !((8 & rule.WeekDays) == 0);
                orse.ThursdayChecked = !((16 & rule.WeekDays) == 0);
                orse.FridayChecked = !((32 & rule.WeekDays) == 0);
                orse.SaturdayChecked = !((64 & rule.WeekDays) == 0);
                orse.SundayChecked = !((1 & rule.WeekDays) == 0);
                orse.DisplayIndex = rule.DisplayIndex;
	            orse.MinHours = rule.MinHours;
	            orse.MinHoursType = rule.MinHoursType;

                orse.IsRDO = rule.IsRDO;
                orse.OTHoursWorked = rule.OTHoursWorked;
                orse.ApplicableHours = rule.ApplicableHours;
                orse.IsLegacy = rule.IsLegacy;

                orse.TimeStart = orse.ConvertFromMinutesToTime(orse.TimeStartInMins);
                orse.TimeEnd = orse.ConvertFromMinutesToTime(orse.TimeEndInMins);
                orse.ExceptTimeStart = orse.ConvertFromMinutesToTime(orse.ExceptTimeStartInMins);
                orse.ExceptTimeEnd = orse.ConvertFromMinutesToTime(orse.ExceptTimeEndInMins);
                // Equal start and end minutes, such as both zero, count as no time window being
                // defined.
                orse.IsTimeFilterDefined = (orse.TimeEndInMins != orse.TimeStartInMins);

                // Each rule triggers its own employee type read and overtime loading read, each
                // through a new DataLayer.
                orse.LoadingList = ListOvertimeLoadingServiceEntity(orse.OvertimeRuleId);

                result.Add(orse);
            }

            return result;
        }

        /// <summary>
        /// Saves the edited rule list. Rules flagged as deleted are removed, and their loadings are
        /// skipped. Every other rule has its minute and weekday fields rebuilt from the edited
        /// times and check boxes. The rule is saved first and each of its loadings is then saved
        /// against it, because a loading needs the rule's RecordId.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update, false)]
        public static void SaveOvertimeLoading(List<OvertimeRuleServiceEntity> ruleList, string currentUser)
        {
            foreach (OvertimeRuleServiceEntity ruleEntity in ruleList)
            {
                // A deleted rule is removed through a fresh DataLayer, and nothing else on it is
                // saved.
                if (ruleEntity.IsDeleted)
                {
                    DataLayer dataLayer = new DataLayer();

                    // Delete the overtime rule
                    dataLayer.DeleteOvertimeRule(ruleEntity.OvertimeRuleId);

                    continue;
                }

                // Must run before the copy below, because it refreshes the minute and WeekDays
                // fields from the edited TimeStart, TimeEnd and day check boxes.
                CalculateOvertimeRuleFields(ruleEntity);

                Common.OvertimeRule rule = new Common.OvertimeRule();

                // An id of zero or less leaves RecordId unset, so the rule is stored as new.
                if (ruleEntity.OvertimeRuleId > 0)
                {
                    rule.RecordId = ruleEntity.OvertimeRuleId;
                }

                rule.OrganisationId = ruleEntity.OrganisationId;
                rule.Name = ruleEntity.Name;
                rule.TimeStartInMins = ruleEntity.TimeStartInMins;
                rule.TimeEndInMins = ruleEntity.TimeEndInMins;
                rule.ExceptTimeStartInMins = ruleEntity.ExceptTimeStartInMins;
                rule.ExceptTimeEndInMins = ruleEntity.ExceptTimeEndInMins;
                rule.WeekDays = ruleEntity.WeekDays;
                rule.MinHours = ruleEntity.MinHours;
                rule.MinHoursType = ruleEntity.MinHoursType;

                rule.IsLegacy = ruleEntity.IsLegacy;
                rule.IsRDO = ruleEntity.IsRDO;                
                rule.OTHoursWorked = ruleEntity.OTHoursWorked;
                rule.ApplicableHours = ruleEntity.ApplicableHours;


                rule.DisplayIndex = ruleEntity.DisplayIndex;
                rule.UpdatedBy = currentUser;
                rule.CreatedBy = currentUser;

                General.SaveRecord(rule);

                foreach (OvertimeLoadingServiceEntity loadingEntity in ruleEntity.LoadingList)
                {
                    Common.OvertimeLoading loading = new Common.OvertimeLoading();
                    // For a new rule RecordId was never set above, so this can read an id only if
                    // General.SaveRecord fills one in on insert; without it, Value throws.
                    loading.OvertimeRuleId = (int)rule.RecordId.Value;
                    loading.EmployeeTypeId = loadingEntity.EmployeeTypeId;
                    loading.LoadingPercentage = loadingEntity.LoadingPercentage;

                    // A null or non-positive loading id marks a loading that is not yet stored, so
                    // it is saved as new.
                    if (loadingEntity.OvertimeLoadingId != null && loadingEntity.OvertimeLoadingId.Value > 0)
                    {
                        loading.RecordId = loadingEntity.OvertimeLoadingId.Value;
                    }

                    loading.UpdatedBy = currentUser;
                    loading.CreatedBy = currentUser;

                    General.SaveRecord(loading);
                }
            }
        }

        /// <summary>
        /// Converts the edited clock times into minutes since midnight and the seven day check
        /// boxes into the WeekDays mask. For example 17:30 becomes 17*60+30 = 1050, and Monday plus
        /// Saturday gives 2+64 = 66. Seconds are dropped.
        /// </summary>
        private static void CalculateOvertimeRuleFields(OvertimeRuleServiceEntity item)
        {
            item.TimeStartInMins = item.TimeStart.Hour * 60 + item.TimeStart.Minute;
            item.TimeEndInMins = item.TimeEnd.Hour * 60 + item.TimeEnd.Minute;
            item.ExceptTimeStartInMins = item.ExceptTimeStart.Hour * 60 + item.ExceptTimeStart.Minute;
            item.ExceptTimeEndInMins = item.ExceptTimeEnd.Hour * 60 + item.ExceptTimeEnd.Minute;

            // The mask is cleared first so it reflects only the current check boxes; each day adds
            // its own bit once.
            item.WeekDays = 0;
            item.WeekDays += (item.MondayChecked) ? 2 : 0;
            item.WeekDays += (item.TuesdayChecked) ? 4 : 0;
            item.WeekDays += (item.WednesdayChecked) ? 8 : 0;
            item.WeekDays += (item.ThursdayChecked) ? 16 : 0;
            item.WeekDays += (item.FridayChecked) ? 32 : 0;
            item.WeekDays += (item.SaturdayChecked) ? 64 : 0;
            item.WeekDays += (item.SundayChecked) ? 1 : 0;
        }

        /// <summary>
        /// Deletes the rule by id through a new DataLayer.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Delete, false)]
        public static void DeleteOvertimeRule(int overtimeRuleId)
        {
            DataLayer dl = new DataLayer();
            dl.DeleteOvertimeRule(overtimeRuleId);
        }

        /// <summary>
        /// Builds one overtime loading entity per employee type for a rule. Each entity gets the
        /// stored percentage and id when the rule has a loading for that type; types without one
        /// keep the default percentage and a null id. No employee types gives an empty list.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static List<OvertimeLoadingServiceEntity> ListOvertimeLoadingServiceEntity(int? overtimeRuleId)
        {
            DataLayer dl = new DataLayer();
            List<EmployeeType> listEmployeeType = dl.ListEmployeeType();
            List<OvertimeLoadingServiceEntity> result = new List<OvertimeLoadingServiceEntity>();

            if (listEmployeeType != null && listEmployeeType.Count != 0)
            {
                // A null rule id means the rule is unsaved, so no loadings are read and every row
                // comes back unfilled.
                List<OvertimeLoading> overtimeLoadings = overtimeRuleId != null ? dl.ListOvertimeLoading((int)overtimeRuleId.Value) : new List<OvertimeLoading>();

                foreach (EmployeeType employeeType in listEmployeeType)
                {
                    OvertimeLoadingServiceEntity entity = new OvertimeLoadingServiceEntity();
                    entity.OvertimeRuleId = overtimeRuleId;
                    entity.EmployeeTypeId = (int)employeeType.RecordId.Value;
                    entity.EmployeeType = employeeType.Name;

                    // If the rule has more than one stored loading for an employee type, the first
                    // one found wins.
                    OvertimeLoading ol = overtimeLoadings.Find(s => s.EmployeeTypeId == (int)employeeType.RecordId.Value);

                    if (ol != null)
                    {
                        entity.OvertimeLoadingId = ol.NullableRecordId;
                        entity.LoadingPercentage = ol.LoadingPercentage;
                    }

                    result.Add(entity);
                }
            }

            return result;
        }
        #endregion

        #region update loading

        /// <summary>
        /// Queues a loading recalculation. The job description is built first, then UpdateLoadings
        /// and its arguments are handed to General.CreateBatchJob, and the job id it returns is
        /// passed back. departmentIdList must not be null, because the description reads its Count.
        /// </summary>
        public int UpdateLoadingBatch(int siteId, List<int> departmentIdList, DateTime startDate, DateTime endDate, bool useLatestEmployeeRate, bool updateRoster, bool updateTimecard, string currentUser)
        {
            string jobParams = BuildUpdateLoadingBatchJobParams(siteId, departmentIdList, startDate, endDate);
            // The method group binds to the overload that takes a department list and returns int;
            // no other overload fits this delegate signature.
            Func<int, List<int>, DateTime, DateTime, bool, bool, bool, int> operation = UpdateLoadings;
            int jobId = General.CreateBatchJob(operation, currentUser, jobParams, siteId, departmentIdList, startDate, endDate, useLatestEmployeeRate, updateRoster, updateTimecard);

            return jobId;
        }

        /// <summary>
        /// Recalculates loadings for every department in the list, saving as it goes, and then runs
        /// one overtime pass per employee seen over the whole date range. Returns 0.
        /// </summary>
        public int UpdateLoadings(int siteId, List<int> departmentIdList, DateTime startDate, DateTime endDate, bool useLatestEmployeeRate, bool updateRoster, bool updateTimecard)
        {
            List<int> employeeIds = new List<int>();

            // A null or empty department list skips the shift pass, which leaves employeeIds empty
            // and so also skips overtime.
            if (departmentIdList != null && departmentIdList.Count > 0)
            {
                foreach (int departmentId in departmentIdList)
                {
                    this.UpdateShiftLoadings(null, siteId, departmentId, null, startDate, endDate, useLatestEmployeeRate, updateRoster, updateTimecard, true, ref employeeIds);
                }
            }

            // Overtime runs only after every department is priced, because it reloads and saves
            // the stored shifts and relies on their saved loadings. employeeIds holds no
            // duplicates, so each employee is processed once even across departments.
            foreach (int employeeId in employeeIds)
            {
                this.UpdateOvertime(siteId, employeeId, startDate, endDate, updateRoster, updateTimecard);
            }

            return 0;
        }

        /// <summary>
        /// Builds the job description from "Update Loadings : " and the site name. It adds the
        /// department name when exactly one department is given, or "All Departments" otherwise,
        /// and ends with both dates formatted as dd-MMM-yyyy.
        /// </summary>
        private string BuildUpdateLoadingBatchJobParams(int siteId, List<int> departmentIdList, DateTime startDate, DateTime endDate)
        {
            string result = string.Empty;
            Common.Site site = SiteMethods.GetSite(siteId);
            result += "Update Loadings : " + site.Name;

            // Any count other than one, zero included, is described as all departments.
            if (departmentIdList.Count == 1)
            {
                Common.Department department = DepartmentMethods.GetDepartment(departmentIdList[0]);
                result += (", " + department.Name);
            }
            else
            {
                result += ", All Departments";
            }

            // Both dates use the dd-MMM-yyyy pattern.
            result += ", From " + startDate.ToString("dd-MMM-yyyy") + " , To " + endDate.ToString("dd-MMM-yyyy");

            return result;
        }

        /// <summary>
        /// Single-department form. saveToDb controls only the roster saves; the timecard pass and
        /// the overtime pass save their records whatever its value.
        /// </summary>
        public void UpdateLoadings(int siteId, int departmentId, DateTime startDate, DateTime endDate, bool useLatestEmployeeRate, bool updateRoster, bool updateTimecard, bool saveToDb)
        {
            List<int> employeeIds = new List<int>();
            this.UpdateShiftLoadings(null, siteId, departmentId, null, startDate, endDate, useLatestEmployeeRate, updateRoster, updateTimecard, saveToDb, ref employeeIds);

            foreach (int employeeId in employeeIds)
            {
                this.UpdateOvertime(siteId, employeeId, startDate, endDate, updateRoster, updateTimecard);
            }
        }

        /// <summary>
        /// Prices one employee's given rosters for one week and runs roster overtime over the seven
        /// days ending at dateWeekEnding. Timecards are not touched, and the employee ids collected
        /// by the shift pass are not used here.
        /// </summary>
        public void UpdateRosterLoadings(int siteId, int employeeId, List<Roster> rosters, DateTime dateWeekEnding, bool useLatestEmployeeRate, bool saveToDb)
        {
            List<int> employeeIds = new List<int>();

            this.UpdateShiftLoadings(rosters, siteId, null, dateWeekEnding, null, null, useLatestEmployeeRate, true, false, saveToDb, ref employeeIds);

            // The overtime pass reads the employee's rosters as stored and saves their shifts, so
            // it works on the rosters passed in only once they are saved (saveToDb).
            this.UpdateOvertime(siteId, employeeId, dateWeekEnding.AddDays(-7), dateWeekEnding, true, false);
        }

        /// <summary>
        /// Runs the roster pass and then the timecard pass for a site, adding each employee met to
        /// employeeIds so the caller can run overtime for them afterwards.
        /// </summary>
        internal void UpdateShiftLoadings(List<Roster> rosters, int siteId, int? departmentId, DateTime? dateWeekEnding, DateTime? startDate, DateTime? endDate, bool useLatestEmployeeRate, bool updateRoster, bool updateTimecard, bool saveToDb, ref List<int> employeeIds)
        {
            #region Roster
            if (updateRoster)
            {
                this.UpdateRosterLoadings(rosters, siteId, departmentId, dateWeekEnding, startDate, endDate, useLatestEmployeeRate, saveToDb, ref employeeIds);
            }
            #endregion

            #region Timecard
            if (updateTimecard)
            {
                // The casts need startDate and endDate to be set whenever updateTimecard is true.
                List<TimeCard> listTimeCard = _dataLayer.ListTimeCard(siteId, departmentId, null, (DateTime)startDate, (DateTime)endDate);

                foreach (TimeCard timeCard in listTimeCard)
                {
                    if (!employeeIds.Contains(timeCard.EmployeeId))
                    {
                        employeeIds.Add(timeCard.EmployeeId);
                    }

                    List<TimeCardShift> timeCardShifts = _dataLayer.ListTimeCardShift((int)timeCard.RecordId);
                    // Shifts that are still running have no end time and are left out of both
                    // pricing and saving.
                    timeCardShifts = timeCardShifts.Where<TimeCardShift>(s => s.DateShiftEnded != null).ToList();

                    if (timeCardShifts != null && timeCardShifts.Count > 0)
                    {
                        // The identity converter upcasts each TimeCardShift to TimeEntryShift. The
                        // new list holds the same objects, so loadings written through it land on
                        // the shifts saved below.
                        List<TimeEntryShift> tes = timeCardShifts.ConvertAll<TimeEntryShift>(new Converter<TimeCardShift, TimeEntryShift>(delegate(TimeCardShift shift) { return shift; }));
                        UpdateShiftLoadings(timeCard, tes, useLatestEmployeeRate);

                        // The card and every ended shift are saved after pricing, whether or not
                        // their values changed.
                        General.SaveRecord(timeCard);

                        foreach (TimeCardShift shift in timeCardShifts)
                        {
                            General.SaveRecord(shift);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Prices valid rosters and clears the loading of shifts that do not count. When no rosters
        /// are passed, they are read for the site, department and date range. A shift counts when
        /// its status marks it valid and it is not a default shift; every other shift has its
        /// loading set to zero. A shift whose status id matches no status row falls into neither
        /// join, so it is left as it is.
        /// </summary>
        private void UpdateRosterLoadings(List<Roster> rosters, int siteId, int? departmentId, DateTime? dateWeekEnding, DateTime? startDate, DateTime? endDate, bool useLatestEmployeeRate, bool saveToDb, ref List<int> employeeIds)
        {
            if (rosters == null)
            {
                rosters = _dataLayer.ListRoster(siteId, departmentId, null, null, null, null, startDate, endDate);
            }

            // Statuses are read once and used for all rosters.
            List<RosterShiftStatus> rosterShiftStatusList = _dataLayer.ListRosterShiftStatus();

            foreach (Roster roster in rosters)
            {
                if (!employeeIds.Contains(roster.EmployeeId))
                {
                    employeeIds.Add(roster.EmployeeId);
                }

                // Shifts already attached to the roster are used as they are, which lets unsaved
                // in-memory rosters be priced without reading stored shifts.
                List<RosterShift> rosterShifts = roster.RosterShifts != null ? roster.RosterShifts : _dataLayer.ListRosterShift((int)roster.RecordId);

                // A deferred query over a list, so each enumeration below yields the same shift
                // objects in the same order; the index matching in the next method depends on
                // this.
                var validRosterShifts = from i in rosterShifts
                                        join j in rosterShiftStatusList
                                        on i.RosterShiftStatusId equals j.RosterShiftStatusId
                                        where j.IsValidRosterShift == true && i.IsDefault == false
                                        select i;

                if (validRosterShifts.Any())
                {
                    this.UpdateRosterLoadings(useLatestEmployeeRate, roster, validRosterShifts, saveToDb);
                }

                List<RosterShift> rosterShiftsLeave = (from i in rosterShifts
                                                       join j in rosterShiftStatusList
                                                       on i.RosterShiftStatusId equals j.RosterShiftStatusId
                                                       where j.IsValidRosterShift == false || i.IsDefault == true
                                                       select i).ToList();


                // Only a non-zero loading is changed, and it is saved only when saveToDb is set.
                rosterShiftsLeave.ForEach(delegate(RosterShift rs)
                {
                    if (rs.Loading != 0)
                    {
                        rs.Loading = 0;
                        if (saveToDb)
                        {
                            General.SaveRecord(rs);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Prices one roster's valid shifts. Without saveToDb the results stay in memory. With it,
        /// the roster and shift loadings are captured before and after pricing, and only the
        /// changed ones are saved. The roster is also saved whenever useLatestEmployeeRate is set,
        /// because the rate lookup may have written a new rate and type onto it.
        /// </summary>
        private void UpdateRosterLoadings(bool useLatestEmployeeRate, Roster roster, IEnumerable<RosterShift> validRosterShifts, bool saveToDb)
        {
            if (!saveToDb)
            {
                this.UpdateShiftLoadings(roster, validRosterShifts.Cast<TimeEntryShift>().ToList(), useLatestEmployeeRate);
            }
            else
            {
                // The snapshot is taken before pricing so changes can be detected; shift values
                // are stored in enumeration order.
                double originalRosterLoading = roster.Loading;
                List<double> originalRosterShiftLoadings = new List<double>();

                foreach (RosterShift originalRosterShift in validRosterShifts)
                {
                    originalRosterShiftLoadings.Add(originalRosterShift.Loading);
                }

                this.UpdateShiftLoadings(roster, validRosterShifts.Cast<TimeEntryShift>().ToList(), useLatestEmployeeRate);

                double updatedRosterLoading = roster.Loading;
                List<double> updatedRosterShiftLoadings = new List<double>();

                foreach (RosterShift updatedRosterShift in validRosterShifts)
                {
                    updatedRosterShiftLoadings.Add(updatedRosterShift.Loading);
                }

                // A rate refresh can change the roster's HourlyRate and EmployeeTypeId without
                // changing its Loading, so that case is saved too.
                if (useLatestEmployeeRate || originalRosterLoading != updatedRosterLoading)
                {
                    General.SaveRecord(roster);
                }

                // Index i in both snapshots refers to the same shift. For example, loadings [10,
                // 0] becoming [10, 5] saves only the second shift. Each ToList re-runs the query
                // to fetch that shift.
                for (int index = 0; index < originalRosterShiftLoadings.Count; index++)
                {
                    if (originalRosterShiftLoadings[index] != updatedRosterShiftLoadings[index])
                    {
                        General.SaveRecord(validRosterShifts.ToList()[index]);
                    }
                }
            }
        }
        #endregion

        #region update timeEntry/timeEntryShifts loading

        /// <summary>
        /// Prices one time entry's shifts and then runs overtime for the single day of that entry.
        /// The entry, its shifts, the employee and the employee's site must all exist, or
        /// InvalidProgramException is thrown.
        /// </summary>
        public void UpdateLoadings(TimeEntry timeEntry, List<TimeEntryShift> timeEntryShifts, bool useLatestEmployeeRate)
        {
            if (timeEntry == null || timeEntryShifts == null || timeEntryShifts.Count == 0)
            {
                throw new InvalidProgramException("TimeEntry or TimeEntryShifts are null or empty!");
            }

            int employeeId = timeEntry.EmployeeId;
            Employee employee = this.GetEmployee(employeeId);
            if (employee == null)
            {
                throw new InvalidProgramException("Could not get the object for the specified employee!");
            }

            int? siteId = employee.SiteId;
            if (!siteId.HasValue)
            {
                throw new InvalidProgramException("Employee does not have an associated site specified!");
            }

            int iSiteId = siteId.Value;
            this._timeEntryLoading = 0.0;

            // These flags choose which overtime pass runs below: roster overtime for a roster,
            // timecard overtime for a timecard.
            bool isRoster = timeEntry is Roster;
            bool isTimeCard = timeEntry is TimeCard;

            // Any entry that is not a TimeCard is read as a Roster, and its date is worked out
            // from the week-ending date and the weekday.
            DateTime shiftDate = DateTime.MinValue;
            if (isTimeCard)
            {
                shiftDate = (timeEntry as TimeCard).DateOfShift;
            }
            else
            {
                Roster r = timeEntry as Roster;
                shiftDate = Utilities.GetDate(r.DateWeekEnding, r.WeekdayId);
            }

            this.UpdateEmployeeLoadings(timeEntry, timeEntryShifts, useLatestEmployeeRate, employeeId, iSiteId);

            // Start and end are the same date, so overtime covers only that day's stored shifts,
            // reloaded from the data layer.
            this.UpdateOvertime(iSiteId, employee.EmployeeId, shiftDate, shiftDate, isRoster, isTimeCard);
        }
        #endregion

        #region update timeEntryShifts loadings

        /// <summary>
        /// Runs the same checks and pricing as the public UpdateLoadings but skips the overtime
        /// step; the batch and roster passes use it and run overtime once afterwards.
        /// </summary>
        internal void UpdateShiftLoadings(TimeEntry timeEntry, List<TimeEntryShift> timeEntryShifts, bool useLatestEmployeeRate)
        {
            if (timeEntry == null || timeEntryShifts == null || timeEntryShifts.Count == 0)
            {
                throw new InvalidProgramException("TimeEntry or TimeEntryShifts are null or empty!");
            }

            int employeeId = timeEntry.EmployeeId;
            Employee employee = this.GetEmployee(employeeId);
            if (employee == null)
            {
                throw new InvalidProgramException("Could not get the object for the specified employee!");
            }

            int? siteId = employee.SiteId;
            if (!siteId.HasValue)
            {
                throw new InvalidProgramException("Employee does not have an associated site specified!");
            }

            int iSiteId = siteId.Value;
            this._timeEntryLoading = 0.0;

            this.UpdateEmployeeLoadings(timeEntry, timeEntryShifts, useLatestEmployeeRate, employeeId, iSiteId);
        }
        #endregion

        #region Common
        /// <summary>
        /// Sets each shift's Loading to its shift loading plus its public holiday loading, then
        /// copies _timeEntryLoading onto the entry. For each shift the centre gives a loading
        /// category; without a category the shift's loading is zero. Otherwise the employee's rate
        /// and type are fixed first and the best public holiday loading is found. The shift loading
        /// is then priced on what remains after the holiday overlap is cut out, so the same hours
        /// are not loaded twice.
        /// </summary>
        private void UpdateEmployeeLoadings(TimeEntry timeEntry, List<TimeEntryShift> timeEntryShifts, bool useLatestEmployeeRate, int employeeId, int siteId)
        {
            // Both lists come from per-site caches, so repeated entries at one site read them only
            // once.
            List<PublicHoliday> listHolidays = ListPublicHoliday(siteId);
            List<Shift> listShiftDefs = ListActiveShiftDefs(siteId);

            // An empty list counts as present; all shift loadings are cleared only when both lists
            // are null.
            if (listHolidays != null || listShiftDefs != null)
            {
                foreach (TimeEntryShift employeeShift in timeEntryShifts)
                {
                    // A centre on the entry takes precedence over the shift's sub-centre.
                    int? centreId = GetCentreId(timeEntry, employeeShift);

                    int? loadingCategoryId = GetLoadingCategoryId(centreId);
                    double shiftLoading = 0.0;
                    double publicHolidayLoading = 0.0;

                    // A null centre also yields a null category, so the rate lookup below runs
                    // only with a centre.
                    if (loadingCategoryId != null)
                    {
                        // default to normal rate
                        double hourlyRate = 0;
                        EmployeeType.Value employeeType = EmployeeType.Value.Unknown;
                        this.SetEmployeeRateAndType(timeEntry, useLatestEmployeeRate, employeeId, employeeShift, centreId, ref hourlyRate, ref employeeType);

                        // Calculate Loading
                        List<Shift> applicableAwardShifts = null;

                        if (listShiftDefs != null)
                        {
                            // Shift definitions are narrowed to those that apply to the employee
                            // type just determined.
                            applicableAwardShifts = listShiftDefs.FindAll(s => s.IsApplicableEmployeeType(employeeType));
                        }

                        if (applicableAwardShifts == null)
                        {
                            applicableAwardShifts = new List<Shift>();
                        }

                        DateTime? currentDateTime = OrganisationMethods.GetApplicationCurrentDateTime();
                        // A shift with no end is priced up to the application's current time, or
                        // local time when none is returned.
                        DateTime dateEnd = employeeShift.DateShiftEnded != null ? employeeShift.DateShiftEnded.GetValueOrDefault() : currentDateTime != null ? currentDateTime.Value : DateTime.Now;
                        // Both values stay null when no holiday overlaps, which leaves the whole
                        // shift open to shift loading.
                        DateTime? exclusionDateStart = null;
                        DateTime? exclusionDateEnd = null;

                        if (listHolidays != null)
                        {
                            publicHolidayLoading = GetPublicHolidayLoading(employeeShift.DateShiftStarted, dateEnd, hourlyRate, employeeType, (int)loadingCategoryId, listHolidays, ref exclusionDateStart, ref exclusionDateEnd);
                        }

                        if (applicableAwardShifts != null)
                        {
                            // Sibling periods are the entry's other shifts, told apart from this
                            // one by their start or end. The end-time cast runs when ToList
                            // enumerates the query, so every other shift in the list needs an end
                            // time here.
                            var timeEntryShiftsPeriod = from tes in timeEntryShifts where
                                                            tes.DateShiftStarted != employeeShift.DateShiftStarted ||
                                                            tes.DateShiftEnded != employeeShift.DateShiftEnded
                                                        select new Tuple<DateTime, DateTime>(tes.DateShiftStarted, (DateTime)tes.DateShiftEnded);

                            shiftLoading = GetShiftLoadingExclusion(employeeShift.DateShiftStarted, dateEnd, hourlyRate, (int)loadingCategoryId, applicableAwardShifts, timeEntryShiftsPeriod.ToList(), exclusionDateStart, exclusionDateEnd);
                        }
                    }

                    // Loading is overwritten rather than added to, so repricing a shift replaces
                    // its earlier value.
                    employeeShift.Loading = shiftLoading + publicHolidayLoading;
                }
            }
            else
            {
                foreach (TimeEntryShift employeeShift in timeEntryShifts)
                {
                    employeeShift.Loading = 0;
                }
            }

            timeEntry.Loading = this._timeEntryLoading;
        }

        /// <summary>
        /// Decides the hourly rate and employee type used for pricing. With useLatestEmployeeRate,
        /// the current rate for the employee's department is looked up and written back; otherwise
        /// the values stored on the entry or its shifts are read. In both cases, whether the entry
        /// has its own HourlyRate decides whether the entry or the shift carries the values.
        /// </summary>
        private void SetEmployeeRateAndType(TimeEntry timeEntry, bool useLatestEmployeeRate, int employeeId, TimeEntryShift employeeShift, int? centreId, ref double hourlyRate, ref EmployeeType.Value employeeType)
        {
            if (useLatestEmployeeRate)
            {
                Common.EmployeeRate employeeRate = this.GetEmployeeRateFromCentreId(employeeId, centreId);
                if (employeeRate != null)
                {
                    employeeType = (EmployeeType.Value)employeeRate.EmployeeTypeId;
                    hourlyRate = employeeRate.HourlyRate;
                }
                else
                {
                    // When no rate is found, the code falls back to casual with a zero rate, so
                    // percentage-based loadings price to zero while per-hour shift loadings still
                    // apply.
                    employeeType = EmployeeType.Value.Casual;
                    hourlyRate = 0;
                }

                // An entry without an hourly rate keeps rates per shift, so the fresh values go on
                // the shift; otherwise the entry itself is updated.
                if (timeEntry.HourlyRate == null)
                {
                    employeeShift.HourlyRate = hourlyRate;
                    employeeShift.EmployeeTypeId = (int)employeeType;
                }
                else
                {
                    timeEntry.HourlyRate = hourlyRate;
                    timeEntry.EmployeeTypeId = (int)employeeType;
                }
            }
            else //useShiftRate
            {
                // Reading the stored type throws if the chosen record has no EmployeeTypeId.
                if (timeEntry.HourlyRate == null)
                {
                    hourlyRate = Utilities.ToDouble(employeeShift.HourlyRate);
                    employeeType = (EmployeeType.Value)employeeShift.EmployeeTypeId.Value;
                }
                else
                {
                    hourlyRate = Utilities.ToDouble(timeEntry.HourlyRate);
                    employeeType = (EmployeeType.Value)timeEntry.EmployeeTypeId.Value;
                }
            }
        }

        /// <summary>
        /// Cached by employee id. A null result is cached as well, so a missing employee is looked
        /// up only once per instance, and the callers throw on it.
        /// </summary>
        internal Common.Employee GetEmployee(int employeeId)
        {
            Common.Employee employee = null;

            if (_employeeLookup.ContainsKey(employeeId))
            {
                employee = _employeeLookup[employeeId];
            }
            else
            {
                employee = _dataLayer.GetEmployee(employeeId);
                _employeeLookup.Add(employeeId, employee);
            }

            return employee;
        }

        /// <summary>
        /// Maps a centre to its roster centre through OrganisationMethods and caches the answer per
        /// centre.
        /// </summary>
        internal int GetRosterCentreIdFromCentreId(int centreId)
        {
            int rosterCentreId;

            if (_rosterLookup.ContainsKey(centreId))
            {
                rosterCentreId = _rosterLookup[centreId];
            }
            else
            {
                Common.Centre centre = OrganisationMethods.GetCentre(centreId);
                rosterCentreId = centre.RosterCentreId;
                _rosterLookup.Add(centreId, rosterCentreId);
            }

            return rosterCentreId;
        }

        /// <summary>
        /// A null centre returns null without a lookup; a centre with no loading category caches
        /// null, so it is not read again.
        /// </summary>
        private int? GetLoadingCategoryId(int? centreId)
        {
            int? loadingCategoryId = null;

            if (centreId != null)
            {
                int iCentreId = Utilities.ToInt(centreId);

                if (_loadingCategoryLookup.ContainsKey(iCentreId))
                {
                    loadingCategoryId = _loadingCategoryLookup[iCentreId];
                }
                else
                {
                    Common.Centre centre = OrganisationMethods.GetCentre(iCentreId);
                    loadingCategoryId = centre.LoadingCategoryId;
                    _loadingCategoryLookup.Add(iCentreId, loadingCategoryId);
                }
            }

            return loadingCategoryId;
        }

        /// <summary>
        /// Not cached: when the entry has no centre, each shift triggers a sub-centre read through
        /// a new DataLayer.
        /// </summary>
        private int? GetCentreId(TimeEntry timeEntry, TimeEntryShift timeEntryShift)
        {
            int? centreId = timeEntry.CentreId != null ? timeEntry.CentreId : new DataLayer().GetSubCentre(Utilities.ToInt(timeEntryShift.SubCentreId)).CentreId;
            return centreId;
        }

        /// <summary>
        /// The site's active shift definitions are read once per instance and reused for every
        /// entry at that site.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        private List<Shift> ListActiveShiftDefs(int siteId)
        {
            List<Shift> shiftDefs = null;

            if (_activeShiftLookup.ContainsKey(siteId))
            {
                shiftDefs = _activeShiftLookup[siteId];
            }
            else
            {
                shiftDefs = _dataLayer.ListShiftForSite(siteId, false);
                _activeShiftLookup.Add(siteId, shiftDefs);
            }

            return shiftDefs;
        }

        /// <summary>
        /// The site's public holidays are read once per instance, with null passed as the first
        /// argument.
        /// </summary>
        private List<PublicHoliday> ListPublicHoliday(int siteId)
        {
            List<PublicHoliday> publicHolidays = null;

            if (_holidayLookup.ContainsKey(siteId))
            {
                publicHolidays = _holidayLookup[siteId];
            }
            else
            {
                publicHolidays = _dataLayer.ListPublicHoliday(null, siteId);
                _holidayLookup.Add(siteId, publicHolidays);
            }

            return publicHolidays;
        }

        /// <summary>
        /// KeyValuePair keys compare by both ints, so each pair of shift and category is read once.
        /// A missing loading is cached as null, and InitLoadingConfig treats null as no loading.
        /// </summary>
        private Common.ShiftLoading GetShiftLoading(int shiftId, int loadingCategoryId)
        {
            Common.ShiftLoading loading = null;

            KeyValuePair<int, int> kvp = new KeyValuePair<int, int>(shiftId, loadingCategoryId);

            if (_shiftLoadingLookup.ContainsKey(kvp))
            {
                loading = _shiftLoadingLookup[kvp];
            }
            else
            {
                loading = _dataLayer.GetShiftLoading(shiftId, loadingCategoryId);
                _shiftLoadingLookup.Add(kvp, loading);
            }

            return loading;
        }

        /// <summary>
        /// Maps a roster centre to its department, cached per roster centre.
        /// </summary>
        internal int GetDepartmentIdFromRosterCentreId(int rosterCentreId)
        {
            int departmentId;

            if (_departmentLookup.ContainsKey(rosterCentreId))
            {
                departmentId = _departmentLookup[rosterCentreId];
            }
            else
            {
                Common.RosterCentre centre = _dataLayer.GetRosterCentre(rosterCentreId);
                departmentId = centre.DepartmentId;
                _departmentLookup.Add(rosterCentreId, departmentId);
            }

            return departmentId;
        }

        /// <summary>
        /// Goes from centre to roster centre to department to rate, with each step cached, so
        /// pricing many shifts at one centre reads each record once.
        /// </summary>
        private Common.EmployeeRate GetEmployeeRateFromCentreId(int employeeId, int? centreId)
        {
            // The only caller reaches this with a loading category, which requires a centre; in a
            // Debug build a null centre stops here.
            Debug.Assert(centreId != null);

            int rosterCentreId = this.GetRosterCentreIdFromCentreId(centreId.Value);
            int departmentId = this.GetDepartmentIdFromRosterCentreId(rosterCentreId);
            EmployeeRate employeeRate = this.GetEmployeeRate(employeeId, departmentId);

            return employeeRate;
        }

        /// <summary>
        /// Rate per employee and department, with null results cached like the others.
        /// </summary>
        private Common.EmployeeRate GetEmployeeRate(int employeeId, int departmentId)
        {
            Common.EmployeeRate employeeRate = null;

            KeyValuePair<int, int> kvp = new KeyValuePair<int, int>(employeeId, departmentId);

            if (_employeeRateLookup.ContainsKey(kvp))
            {
                employeeRate = _employeeRateLookup[kvp];
            }
            else
            {
                employeeRate = _dataLayer.GetEmployeeRate(employeeId, departmentId);
                _employeeRateLookup.Add(kvp, employeeRate);
            }

            return employeeRate;
        }

        /// <summary>
        /// Returns one holiday's loading for a category and employee type as the stored percentage
        /// divided by 100. No stored row, or an employee type outside the four handled here, gives
        /// 0.
        /// </summary>
        private double GetPublicHolidayLoading(int publicHolidayId, int loadingCategoryId, EmployeeType.Value employeeType)
        {
            double loading = 0.0;

            KeyValuePair<int, int> kvp = new KeyValuePair<int, int>(publicHolidayId, loadingCategoryId);
            Common.PublicHolidayLoading phLoading = null;

            if (_holidayLoadingLookup.ContainsKey(kvp))
            {
                phLoading = _holidayLoadingLookup[kvp];
            }
            else
            {
                phLoading = _dataLayer.GetPublicHolidayLoading(publicHolidayId, loadingCategoryId);
                _holidayLoadingLookup.Add(kvp, phLoading);
            }

            // A null holiday loading row leaves the result at zero.
            if (phLoading != null)
            {
                switch (employeeType)
                {
                    case EmployeeType.Value.Casual: // casual                        
                        loading = phLoading.LoadingPercentageForCasual / 100;
                        break;
                    case EmployeeType.Value.Fulltime:
                        loading = phLoading.LoadingPercentageForFulltime / 100;
                        break;
                    case EmployeeType.Value.PartTime:
                        loading = phLoading.LoadingPercentageForPartTime / 100;
                        break;
                    case EmployeeType.Value.Salary:
                        loading = phLoading.LoadingPercentageForSalaried / 100;
                        break;
                }
            }

            return loading;
        }

        /// <summary>
        /// Holidays do not stack: the largest single holiday amount across all site holidays is
        /// returned, not their sum. The exclusion window passed back is whatever the holiday checks
        /// last wrote into the refs.
        /// </summary>
        private double GetPublicHolidayLoading(DateTime dateShiftStarted, DateTime dateShiftEnded, double employeeRate, EmployeeType.Value employeeType, int loadingCategory, List<PublicHoliday> publicHolidays, ref DateTime? exclusionDateStart, ref DateTime? exclusionDateEnd)
        {
            double maxResult = 0;

            foreach (PublicHoliday publicHoliday in publicHolidays)
            {
                double result = 0;

                GetPublicHolidayLoadingFullDay(dateShiftStarted, dateShiftEnded, employeeRate, employeeType, loadingCategory, ref exclusionDateStart, ref exclusionDateEnd, ref result, publicHoliday);

                // Only a strictly larger amount replaces the current maximum.
                if (maxResult < result)
                {
                    maxResult = result;
                }
            }

            return maxResult;
        }

        /// <summary>
        /// Prices one holiday against one shift. The holiday window starts at the holiday's date
        /// plus StartTime, or at midnight when StartTime is blank. It ends at the date plus
        /// EndTime, or at the next midnight when EndTime is blank. An end earlier than the start
        /// rolls into the next day, so 22:00 to 06:00 ends at 06:00 the following day. The overlap
        /// becomes the exclusion window and is paid as hours × rate × loading: 4 overlapping hours
        /// at rate 30 with loading 1.5 give 180.
        /// </summary>
        private void GetPublicHolidayLoadingFullDay(DateTime dateShiftStarted, DateTime dateShiftEnded, double employeeRate, EmployeeType.Value employeeType, int loadingCategory, ref DateTime? exclusionDateStart, ref DateTime? exclusionDateEnd, ref double result, PublicHoliday publicHoliday)
        {
            double loading = this.GetPublicHolidayLoading((int)publicHoliday.RecordId, loadingCategory, employeeType);
            
            // A holiday with no positive loading for this category and type is skipped and leaves
            // both the result and the window untouched.
            if (loading > 0)
            {
                DateTime holiday = publicHoliday.DateOfPublicHoliday;
                // StartTime and EndTime go through TimeSpan.Parse, so any non-empty value must be
                // a valid time span string.
                DateTime holidayStartTime = (String.IsNullOrEmpty(publicHoliday.StartTime) ? holiday : holiday.Add(TimeSpan.Parse(publicHoliday.StartTime)));
                DateTime holidayEndTime = (String.IsNullOrEmpty(publicHoliday.EndTime) ? holiday.AddDays(1) : holiday.Add(TimeSpan.Parse(publicHoliday.EndTime)));

                // Only an end strictly before the start is moved forward a day.
                if (holidayEndTime < holidayStartTime)
                {
                    holidayEndTime = holidayEndTime.AddDays(1);
                }

                if (Planet.Torvovel.TimeClock.Common.Utilities.IsDateRangeOverlap(dateShiftStarted, dateShiftEnded, holidayStartTime, holidayEndTime, ref exclusionDateStart, ref exclusionDateEnd))
                {
                    // Uses the overlap written back through the refs, not the holiday's full
                    // window.
                    TimeSpan overlappedHours = exclusionDateEnd.Value - exclusionDateStart.Value;
                    result = overlappedHours.TotalHours * employeeRate * loading;
                }
            }
        }

        /// <summary>
        /// Returns the parts of a shift that lie outside the exclusion window, keyed by start time.
        /// No window or no overlap returns the whole shift. An overlap in the middle returns the
        /// parts before and after it, an overlap at the start returns the part after, and one
        /// reaching the end returns the part before. Full cover returns nothing. For example, an
        /// 18:00 to 02:00 shift against a holiday starting at midnight returns 18:00 to midnight.
        /// </summary>
        private static Dictionary<DateTime, DateTime> RemoveExclusionDate(DateTime shiftStart, DateTime shiftEnd, DateTime? exclusionDateStart, DateTime? exclusionDateEnd)
        {
            Dictionary<DateTime, DateTime> result = new Dictionary<DateTime, DateTime>();
            // Starting values only; IsDateRangeOverlap replaces them with the overlap.
            DateTime? overlappedStart = new DateTime?(shiftStart);
            DateTime? overlappedEnd = new DateTime?(shiftEnd);

            if (exclusionDateStart.HasValue && exclusionDateEnd.HasValue && Utilities.IsDateRangeOverlap(shiftStart, shiftEnd, exclusionDateStart.Value, exclusionDateEnd.Value, ref overlappedStart, ref overlappedEnd))
            {
                if (shiftStart < overlappedStart.Value)
                {
                    result.Add(shiftStart, overlappedStart.Value);

                    if (overlappedEnd.Value < shiftEnd)
                    {
                        result.Add(overlappedEnd.Value, shiftEnd);
                    }
                }
                else if (shiftStart == overlappedStart.Value && overlappedEnd.Value < shiftEnd)
                {
                    // The overlap starts with the shift, so only the part after it remains.
                    result.Add(overlappedEnd.Value, shiftEnd);
                }
            }
            else
            {
                // No exclusion window, or no overlap with it, keeps the shift whole.
                result.Add(shiftStart, shiftEnd);
            }

            return result;
        }

        /// <summary>
        /// Prices shift loading on the first segment the dictionary enumerates once the holiday
        /// overlap is removed. Each minute pays its percentage of a minute's rate plus its flat
        /// per-minute amount. At rate 30, a 25 percent loading over 60 minutes gives 60 × 0.25 ×
        /// 0.5 = 7.5, and a per-hour loading of 4 over the same hour adds 60 × 4/60 = 4. A shift
        /// wholly inside the holiday gives 0.
        /// </summary>
        private double GetShiftLoadingExclusion(DateTime dateShiftStarted, DateTime dateShiftEnded, double employeeRate, int loadingCategory, List<Shift> shiftDefs, List<Tuple<DateTime, DateTime>> siblingPeriods, DateTime? exclusionDateStart, DateTime? exclusionDateEnd)
        {
            double shiftLoading = 0;

            Dictionary<DateTime, DateTime> splittedTimeEntryShifts = RemoveExclusionDate(dateShiftStarted, dateShiftEnded, exclusionDateStart, exclusionDateEnd);

            if (splittedTimeEntryShifts.Count > 0)
            {
                KeyValuePair<DateTime, DateTime> periodItem = splittedTimeEntryShifts.First<KeyValuePair<DateTime, DateTime>>();
                Tuple<DateTime, DateTime> periodTuple = new Tuple<DateTime, DateTime>(periodItem.Key, periodItem.Value);
                LoadingPercent[] applicableLoadingPercent = this.InitLoadingConfig(loadingCategory, shiftDefs, periodTuple, siblingPeriods);
                // The rate is per minute because the loading array has one slot per minute.
                double loadingHourlyRate = employeeRate / 60;

                for (int index = 0; index <= applicableLoadingPercent.GetUpperBound(0); index++)
                {
                    shiftLoading += (applicableLoadingPercent[index].LoadingPercentage / 100 * loadingHourlyRate) + (applicableLoadingPercent[index].HourlyLoading_OneMinute);
                }
            }

            return shiftLoading;
        }

        /// <summary>
        /// Builds one slot per whole minute of the period and fills it from every matching shift
        /// definition that has a loading for the category. Loadings do not add up. Each minute
        /// keeps the highest percentage and, separately, the highest flat per-minute amount, and
        /// the two may come from different definitions.
        /// </summary>
        private LoadingPercent[] InitLoadingConfig(
            int loadingCategory, 
            List<Shift> shiftDefs, 
            Tuple<DateTime, DateTime> periodItem, 
            List<Tuple<DateTime, DateTime>> siblingPeriods)
        {
            const double PER_HOUR_IS_60_MINS = 60.0;
            
            int lowerBoundIndex;
            int upperBoundIndex;
            double loadingPercentageExtract;

            DateTime dateEnd = periodItem.Item2;

            // The minute count is truncated, so a trailing partial minute gets no slot, and a
            // period shorter than a minute gives an empty array.
            int largestTimeIndex = (int)(dateEnd.Subtract(periodItem.Item1)).TotalMinutes;
            LoadingPercent[] loadingPercent = new LoadingPercent[largestTimeIndex];

            foreach (Shift shiftItem in shiftDefs)
            {
                DateTime? startTime = null, endTime = null;

                // startTime and endTime receive the window this definition applies to.
                if (this.IsMatchedShift(shiftItem, periodItem.Item1, periodItem.Item2, siblingPeriods, ref startTime, ref endTime))
                {
                    Common.ShiftLoading shiftLoading = this.GetShiftLoading((int)shiftItem.RecordId, loadingCategory);

                    if (shiftLoading != null)
                    {
                        DateTime shiftDateStarted = (DateTime)startTime;
                        // Offsets of the matched window from the period start. For example, with a
                        // period from 20:00 to 23:00 and a match from 22:00, slots 120 to 179 are
                        // filled. The matched window must lie inside the period, or the index runs
                        // out of range.
                        lowerBoundIndex = (int)shiftDateStarted.Subtract(periodItem.Item1).TotalMinutes;
                        upperBoundIndex = (int)(((DateTime)endTime).Subtract(periodItem.Item1).TotalMinutes);

                        for (int index = lowerBoundIndex; index < upperBoundIndex; index++)
                        {
                            // Array elements are variables, so setting a field on
                            // loadingPercent[index] changes the stored struct in place.
                            if (shiftLoading.LoadingPercentage > 0 && shiftLoading.LoadingPercentage > loadingPercent[index].LoadingPercentage)
                            {
                                loadingPercent[index].LoadingPercentage = shiftLoading.LoadingPercentage;
                            }

                            // A per-hour amount is spread evenly across the minutes, 60.0 to the
                            // hour.
                            if (shiftLoading.LoadingPerHour > 0)
                            {
                                loadingPercentageExtract = shiftLoading.LoadingPerHour / PER_HOUR_IS_60_MINS;

                                if (loadingPercentageExtract > loadingPercent[index].HourlyLoading_OneMinute)
                                {
                                    loadingPercent[index].HourlyLoading_OneMinute = loadingPercentageExtract;
                                }
                            }
                        }
                    }
                }
            }

            return loadingPercent;
        }

        /// <summary>
        /// Decides whether a shift definition applies and over which window. An intersect-only
        /// definition matches only where it overlaps the period. Any other definition matches the
        /// whole period if it overlaps the period, or any sibling shift of the same entry, by more
        /// than zero minutes. So a night definition touched by one shift of an entry loads every
        /// shift of that entry.
        /// </summary>
        private bool IsMatchedShift(Shift shiftItem, DateTime dateStart, DateTime dateEnd, List<Tuple<DateTime, DateTime>> siblingPeriods, ref DateTime? matchedDateStart, ref DateTime? matchedDateEnd)
        {
            bool isMatchedOvertimeRule = false;

            Tuple<DateTime, DateTime> newPeriod;

            // The intersect-only check ignores the sibling shifts.
            if (shiftItem.IsIntersectOnly)
            {
                isMatchedOvertimeRule = this.IsMatchedShift(shiftItem, dateStart, dateEnd, ref matchedDateStart, ref matchedDateEnd);
            }
            else
            {
                if (siblingPeriods == null)
                {
                    siblingPeriods = new List<Tuple<DateTime, DateTime>>();
                }

                // The current period is added once. siblingPeriods is the list built by the caller
                // and shared across the definitions checked for this period, so later checks find
                // the period already there.
                if (!siblingPeriods.Exists(i => i.Item1 == dateStart))
                {
                    newPeriod = new Tuple<DateTime, DateTime>(dateStart, dateEnd);
                    siblingPeriods.Add(newPeriod);
                }

                // Only a positive overlap counts; touching at a single instant is not enough.
                foreach (Tuple<DateTime, DateTime> siblingPeriod in siblingPeriods)
                {
                    if (IsMatchedShift(shiftItem, siblingPeriod.Item1, siblingPeriod.Item2, ref matchedDateStart, ref matchedDateEnd))
                    {
                        TimeSpan period = (TimeSpan)(matchedDateEnd.Value - matchedDateStart.Value);
                        if (period.TotalMinutes > 0)
                        {
                            // A match on any period sets the result window to the current period,
                            // so InitLoadingConfig can fill all its minutes.
                            matchedDateStart = new DateTime?(dateStart);
                            matchedDateEnd = new DateTime?(dateEnd);
                            isMatchedOvertimeRule = true;
                            break;
                        }
                    }
                }
            }

            return isMatchedOvertimeRule;
        }

        /// <summary>
        /// Finds the definition's window around the period and tests for overlap. When the start
        /// day applies, the window sits on the start date. When only the end day applies, it sits
        /// on the end date. When neither applies, there is no match. The overlap bounds are written
        /// back through the refs.
        /// </summary>
        private bool IsMatchedShift(Shift shiftItem, DateTime dateStart, DateTime dateEnd, ref DateTime? matchedDateStart, ref DateTime? matchedDateEnd)
        {
            bool isMatchedShiftPeriod = false;

            DayOfWeek dayOfWeekStart = dateStart.DayOfWeek;
            DayOfWeek dayOfWeekEnd = dateEnd.DayOfWeek;

            // Whether a day applies is decided by the definition's IsApplicableDayOfWeek.
            if (shiftItem.IsApplicableDayOfWeek(dayOfWeekStart))
            {
                DateTime shiftStartTime = new DateTime(dateStart.Year, dateStart.Month, dateStart.Day);
                DateTime shiftEndTime = new DateTime(dateStart.Year, dateStart.Month, dateStart.Day);

                // Without a time filter, both times stay at midnight, which the next step turns
                // into a full day.
                if (shiftItem.IsTimeFilterDefined)
                {
                    shiftStartTime = shiftStartTime.AddMinutes((double)shiftItem.TimeShiftStartInMins);
                    shiftEndTime = shiftEndTime.AddMinutes((double)shiftItem.TimeShiftEndInMins);
                }

                // An end at or before the start runs into the next day, so 22:00 to 06:00 ends at
                // 06:00 the day after, and an unfiltered definition spans 24 hours.
                if (shiftEndTime <= shiftStartTime)
                {
                    shiftEndTime = shiftEndTime.AddDays(1);
                }

                // for allDay shift in which both dayOfWeekStart and dayOfWeekEnd are applicable
                if (!shiftItem.IsTimeFilterDefined && shiftItem.IsApplicableDayOfWeek(dayOfWeekEnd))
                {
                    // An unfiltered definition that applies on both days grows to 48 hours to
                    // cover a shift that crosses midnight.
                    shiftEndTime = shiftEndTime.AddDays(1);
                }

                isMatchedShiftPeriod = Utilities.IsDateRangeOverlap(dateStart, dateEnd, shiftStartTime, shiftEndTime, ref matchedDateStart, ref matchedDateEnd);

                // An early-morning shift may fall in a window that began the evening before, such
                // as 01:00 to 05:00 inside 22:00 to 06:00, so the window moves back a day when the
                // previous day applies.
                if (!isMatchedShiftPeriod)
                {
                    DateTime prevDayOfDateStart = dateStart.AddDays(-1);
                    if (shiftItem.IsApplicableDayOfWeek(prevDayOfDateStart.DayOfWeek))
                    {
                        shiftStartTime = shiftStartTime.AddDays(-1);
                        shiftEndTime = shiftEndTime.AddDays(-1);
                    }
                }

                // Runs again after any move back; when the first test matched, the window is
                // unchanged and gives the same answer.
                isMatchedShiftPeriod = Utilities.IsDateRangeOverlap(dateStart, dateEnd, shiftStartTime, shiftEndTime, ref matchedDateStart, ref matchedDateEnd);
            }
            else if (shiftItem.IsApplicableDayOfWeek(dayOfWeekEnd))
            {
                // for allDay shift in which the dayOfWeekStart is NOT applicable but dayOfWeekEnd is applicable
                DateTime shiftStartTime = new DateTime(dateEnd.Year, dateEnd.Month, dateEnd.Day);
                DateTime shiftEndTime = new DateTime(dateEnd.Year, dateEnd.Month, dateEnd.Day);

                if (shiftItem.IsTimeFilterDefined)
                {
                    shiftStartTime = shiftStartTime.AddMinutes((double)shiftItem.TimeShiftStartInMins);
                    shiftEndTime = shiftEndTime.AddMinutes((double)shiftItem.TimeShiftEndInMins);
                }

                if (shiftEndTime <= shiftStartTime)
                {
                    shiftEndTime = shiftEndTime.AddDays(1);
                }

                isMatchedShiftPeriod = Utilities.IsDateRangeOverlap(dateStart, dateEnd, shiftStartTime, shiftEndTime, ref matchedDateStart, ref matchedDateEnd);
            }

            return isMatchedShiftPeriod;
        }
        #endregion


		#region Update Overtime loadings

        /// <summary>
        /// Routes to roster overtime, timecard overtime, or both.
        /// </summary>
        internal void UpdateOvertime(int siteId, int employeeId, DateTime startDate, DateTime endDate, bool updateRoster, bool updateTimeCard)
        {
            if (updateRoster)
            {
                this.UpdateRosterOvertime(siteId, employeeId, startDate, endDate);
            }

            if (updateTimeCard)
            {
                this.UpdateTimeCardOvertime(siteId, employeeId, startDate, endDate);
            }
        }

        /// <summary>
        /// Reads every roster of the employee in the range and gathers the valid non-default shifts
        /// from all of them into one start-ordered list for the overtime pass.
        /// </summary>
        private void UpdateRosterOvertime(int siteId, int employeeId, DateTime startDate, DateTime endDate)
        {
            // Shifts are read from storage rather than memory, which is why the loading pass must
            // have saved them first.
            List<Roster> rosters = _dataLayer.ListRoster(siteId, null, null, null, employeeId, null, startDate, endDate);
            List<RosterShift> rosterShifts = new List<RosterShift>();

            List<RosterShiftStatus> rosterShiftStatusList = _dataLayer.ListRosterShiftStatus();

            foreach (Roster roster in rosters)
            {
                List<RosterShift> tempList = _dataLayer.ListRosterShift(roster.RecordId.Value);

                var validRosterShifts = from i in tempList
                                        join j in rosterShiftStatusList
                                        on i.RosterShiftStatusId equals j.RosterShiftStatusId
                                        where j.IsValidRosterShift == true && i.IsDefault == false
                                        select i;

                if (validRosterShifts.Any())
                {
                    rosterShifts.AddRange(validRosterShifts);
                }
            }

            if (rosterShifts.Any())
            {
                List<EmployeeEntry> employeeEntryList = new List<EmployeeEntry>();
                employeeEntryList.Add(new EmployeeEntry { EmployeeId = employeeId, Shifts = rosterShifts.OrderBy(s => s.DateShiftStarted).ToList<TimeEntryShift>() });

                // The first roster's rate and type are written onto every gathered shift, so all
                // of them are priced at that rate. This runs after the entry is built and still
                // reaches those shifts, because the entry's list holds the same objects.
                foreach (RosterShift rosterShift in rosterShifts)
                {
                    rosterShift.EmployeeTypeId = rosters[0].EmployeeTypeId;
                    rosterShift.HourlyRate = rosters[0].HourlyRate;
                }

                this.UpdateOvertime(employeeEntryList);
            }
        }

        /// <summary>
        /// Works like roster overtime but for timecards: only ended shifts are used, and each keeps
        /// its own rate and type.
        /// </summary>
        private void UpdateTimeCardOvertime(int siteId, int employeeId, DateTime startDate, DateTime endDate)
        {
            List<TimeCard> timeCards = _dataLayer.ListTimeCard(siteId, null, employeeId, startDate, endDate);
            List<TimeCardShift> timeCardShifts = new List<TimeCardShift>();

            foreach (TimeCard timeCard in timeCards)
            {
                List<TimeCardShift> tempList = _dataLayer.ListTimeCardShift(timeCard.RecordId.Value);
                tempList = tempList.Where<TimeCardShift>(s => s.DateShiftEnded != null).ToList();

                if (tempList.Any())
                {
                    timeCardShifts.AddRange(tempList);
                }
            }

            if (timeCardShifts.Any())
            {
                List<EmployeeEntry> employeeEntryList = new List<EmployeeEntry>();
                employeeEntryList.Add(new EmployeeEntry { EmployeeId = employeeId, Shifts = timeCardShifts.OrderBy(s => s.DateShiftStarted).ToList<TimeEntryShift>() });

                this.UpdateOvertime(employeeEntryList);
            }
        }

        /// <summary>
        /// The site comes from the employee record rather than the caller; a missing employee or
        /// site throws InvalidProgramException.
        /// </summary>
        private void UpdateOvertime(List<EmployeeEntry> employeeShifts)
        {
            foreach (var employeeShift in employeeShifts)
            {
                Common.Employee employee = this.GetEmployee(employeeShift.EmployeeId);
                if (employee == null)
                {
                    throw new InvalidProgramException("Could not get the object for the specified employee!");
                }

                int? siteId = employee.SiteId;
                if (!siteId.HasValue)
                {
                    throw new InvalidProgramException("Employee does not have an associated site specified!");
                }

                this.UpdateEmployeeOvertime(siteId.Value, employee.EmployeeId, employeeShift.Shifts);
            }
        }

        /// <summary>
        /// Computes the overtime loading of one employee's shifts in start order and then saves
        /// them. Running totals of normal hours and of time-window overtime hours are kept for the
        /// current day, week and fortnight. They are seeded with earlier work in the fortnight and
        /// grow shift by shift, so each rule sees what was already worked before the shift. A null
        /// or empty list does nothing.
        /// </summary>
        private void UpdateEmployeeOvertime(int siteId, int employeeId, List<TimeEntryShift> shifts)
        {
            if (shifts == null || shifts.Count == 0)
                return;

            // The first shift decides the kind, and the save loop casts every shift to that kind,
            // so a mixed list fails there.
            bool isTimeCardShifts = shifts[0] is TimeCardShift;

            // Index 0 is the day, 1 the week and 2 the fortnight, matching a rule's MinHoursType
            // of 1, 2 and 3.
            double[] cnhs = new double[3];			// cnh : Cumulated Normal Hours
            double[] cnh_OTs = new double[3];		// cnh_OT : Cumulated Normal Hours by OvertimeRule Rate
            DateTime startDate = shifts[0].DateShiftStarted;
            // Starting one day back makes the day total clear on the first shift; the seeded week
            // and fortnight totals stay unless that shift opens a new week.
            DateTime previousShiftStart = startDate.AddDays(-1);

            // The fortnight alignment comes from the site's first listed award, or 1 when the site
            // has none.
            List<SiteAward> listAward = ListSiteAward(siteId);
            int fortnightStartWeek = 1;
            if (listAward != null && listAward.Count > 0)
            {
                fortnightStartWeek = listAward[0].FortnightStartWeek;
            }

            // Get cumulated working hours before startDate(current shift start)
            this.GetPreWorkingHours(siteId, employeeId, startDate, fortnightStartWeek, isTimeCardShifts, out cnhs, out cnh_OTs);

            // Calculate Overtimes for new shifts            
            foreach (TimeEntryShift shift in shifts)
            {
                // Reset working hours for new week/day
                this.ResetPaymentCycleWorkingHours(ref previousShiftStart, shift.DateShiftStarted, fortnightStartWeek, ref cnhs, ref cnh_OTs);

                // reset shift overtime loading
                shift.OvertimeLoading = 0;

                // Normal working hours for this shift
                double nh_si = 0;

                // Get Worked Hour for this Shift
                nh_si = this.GetWorkedHours(shift.DateShiftStarted, shift.DateShiftEnded.HasValue ? shift.DateShiftEnded.Value : shift.DateShiftStarted);

                // A shift with no end, or an end at or before its start, is skipped and keeps an
                // overtime loading of 0.
                if (nh_si <= 0) continue;

                // Get all OvertimeRules applicable to this Shift(Day, Time, EmployeeType)
                List<OvertimeRule> ovtRules = this.GetApplicableRules(siteId, shift);

                double ot_si = 0;	// working hours for this shift that qualify for OT programs

                // Each applicable rule adds its own amount, so rules stack on the same shift.
                foreach (OvertimeRule rule in ovtRules)
                {
                    double ot_OT = GetOvertimeLoading(rule, shift, cnhs, cnh_OTs, nh_si, out ot_si);
                    // Negative amounts are clamped, so one rule cannot reduce what another added.
                    ot_OT = Math.Max(ot_OT, 0);
                    shift.OvertimeLoading = shift.OvertimeLoading + ot_OT;
                }

                /// Increase Cumulative NormalHours variables
                cnhs[0] = cnhs[0] + nh_si;
                // The totals grow by the whole shift only after its rules are priced, so a shift's
                // own hours never count against its own thresholds.
                cnhs[1] = cnhs[1] + nh_si;
                cnhs[2] = cnhs[2] + nh_si;

                // ot_si holds what the last rule in the list returned and stays 0 when no rule
                // applies.
                cnh_OTs[0] = cnh_OTs[0] + ot_si;
                cnh_OTs[1] = cnh_OTs[1] + ot_si;
                cnh_OTs[2] = cnh_OTs[2] + ot_si;
            }

            // Save Shifts
            if (isTimeCardShifts)
            {
                // Every priced shift is saved, whether or not it changed.
                foreach (TimeCardShift shift in shifts)
                {
                    General.SaveRecord(shift);
                }
            }
            else
            {
                foreach (RosterShift shift in shifts)
                {
                    General.SaveRecord(shift);
                }
            }
        }

        /// <summary>
        /// Resets the totals by date: day totals when the date changes, week totals when the
        /// Monday week changes, and fortnight totals when the fortnight changes.
        /// </summary>
        private void ResetPaymentCycleWorkingHours(ref DateTime previousShiftStart, DateTime shiftStart, int fortnightStartWeek, ref double[] cnhs, ref double[] cnhOTs)
        {
            // Only calendar dates are compared, so two shifts starting on the same day share one
            // day total.
            if (shiftStart.Date != previousShiftStart.Date)
            {
                cnhs[0] = 0;
                cnhOTs[0] = 0;
            }

            // Week starts are compared by date so that time of day cannot trigger a reset.
            DateTime previousWeek = Utilities.GetWeekStartingDate(previousShiftStart).Date;
            DateTime currentWeek = Utilities.GetWeekStartingDate(shiftStart).Date;

            if (currentWeek != previousWeek)
            {
                cnhs[1] = 0;
                cnhOTs[1] = 0;

                // A fortnight starts in a week whose number has the same parity as
                // fortnightStartWeek; any other week belongs to the fortnight that began the week
                // before. With fortnightStartWeek 1, weeks 9 and 10 form one fortnight that starts
                // at week 9.
                DateTime previousFortnight = Utilities.GetWeekNumber(previousWeek) % 2 == fortnightStartWeek % 2 ? previousWeek : previousWeek.AddDays(-7);
                DateTime currentFortnight = Utilities.GetWeekNumber(currentWeek) % 2 == fortnightStartWeek % 2 ? currentWeek : currentWeek.AddDays(-7);

                // The fortnight is checked only when the week changes, because a fortnight cannot
                // change inside a week.
                if (currentFortnight != previousFortnight)
                {
                    cnhs[2] = 0;
                    cnhOTs[2] = 0;
                }
            }

            // Updated last so the next call compares against this shift.
            previousShiftStart = shiftStart;
        }

        /// <summary>
        /// Rebuilds the week and fortnight totals from the employee's stored shifts between the
        /// start of the current fortnight and the day before startDate. Each earlier shift goes
        /// through the rules only to learn its time-window hours. Timecard shifts come from
        /// timecards, and roster shifts from valid non-default roster shifts, matching the kind
        /// being priced. When startDate is itself the fortnight start, or nothing earlier is found,
        /// the totals stay zero.
        /// </summary>
        private void GetPreWorkingHours(int siteId, int employeeId, DateTime startDate, int fortnightStartWeek, bool isTimeCardShifts, out double[] cnhs, out double[] cnhOTs)
        {
            cnhs = new double[3];
            cnhOTs = new double[3];

            DateTime startDateWeek = Utilities.GetWeekStartingDate(startDate);
            DateTime startDateFortnight = startDateWeek;

            // Same parity rule as ResetPaymentCycleWorkingHours: a week that is off the
            // fortnight's parity moves the start back seven days.
            if (Utilities.GetWeekNumber(startDate) % 2 != fortnightStartWeek % 2)
            {
                startDateFortnight = startDateWeek.AddDays(-7);
            }

            if (startDate != startDateFortnight)
            {
                List<TimeEntryShift> shifts = new List<TimeEntryShift>();

                if (isTimeCardShifts)
                {
                    // The read stops at the day before startDate, so the shifts being priced are
                    // not counted twice.
                    List<TimeCard> timeCards = _dataLayer.ListTimeCard(siteId, null, employeeId, startDateFortnight, startDate.AddDays(-1));

                    if (timeCards == null || timeCards.Count == 0)
                        return;

                    foreach (TimeCard timeCard in timeCards)
                    {
                        List<TimeCardShift> timeCardShiftsTemp = _dataLayer.ListTimeCardShift(((TimeEntry)timeCard).RecordId.Value);
                        timeCardShiftsTemp = timeCardShiftsTemp.Where<TimeCardShift>(s => s.DateShiftEnded != null).ToList();

                        if (timeCardShiftsTemp != null || timeCardShiftsTemp.Count > 0)
                        {
                            shifts.AddRange(timeCardShiftsTemp);
                        }
                    }
                }
                else
                {
                    // Roster shifts are picked with the same validity test the loading pass uses.
                    List<Roster> rosters = _dataLayer.ListRoster(siteId, null, null, null, employeeId, null, startDateFortnight, startDate.AddDays(-1));
                    List<RosterShiftStatus> rosterShiftStatusList = _dataLayer.ListRosterShiftStatus();

                    foreach (Roster roster in rosters)
                    {
                        List<RosterShift> rosterShiftList = roster.RosterShifts != null ? roster.RosterShifts : _dataLayer.ListRosterShift(roster.RecordId.Value);

                        var validRosterShifts = from i in rosterShiftList
                                                join j in rosterShiftStatusList
                                                on i.RosterShiftStatusId equals j.RosterShiftStatusId
                                                where j.IsValidRosterShift == true && i.IsDefault == false
                                                select i;

                        shifts.AddRange(validRosterShifts);
                    }

                    // As in the roster overtime pass, the first roster's rate and type go onto
                    // every earlier shift.
                    foreach (TimeEntryShift item in shifts)
                    {
                        item.EmployeeTypeId = rosters[0].EmployeeTypeId;
                        item.HourlyRate = rosters[0].HourlyRate;
                    }
                }

                if (shifts.Count == 0)
                    return;

                // Sorted because the totals depend on start order.
                shifts = shifts.OrderBy(s => s.DateShiftStarted).ToList();
                DateTime date = shifts[0].DateShiftStarted;
                // Starting from the first shift means that shift does not trigger a reset.
                DateTime previousShiftStart = date;

                foreach (TimeEntryShift shift in shifts)
                {
                    // Reset working hours for new week/day
                    this.ResetPaymentCycleWorkingHours(ref previousShiftStart, shift.DateShiftStarted, fortnightStartWeek, ref cnhs, ref cnhOTs);

                    double nhSi = 0;

                    // Get Worked Hour for this Shift
                    nhSi = this.GetWorkedHours(shift.DateShiftStarted, shift.DateShiftEnded.HasValue ? shift.DateShiftEnded.Value : shift.DateShiftStarted);

                    // Shifts with no positive length add nothing.
                    if (nhSi <= 0) continue;

                    // Get all OvertimeRules applicable to this Shift(Day, Time, EmployeeType)
                    List<OvertimeRule> ovtRules = this.GetApplicableRules(siteId, shift);

                    double otSi = 0;	// working hours for this shift that qualify for OT programs

                    foreach (OvertimeRule rule in ovtRules)
                    {
                        // The amount is discarded; only the hours passed out through otSi feed the
                        // totals, and they come from the last rule evaluated.
                        this.GetOvertimeLoading(rule, shift, cnhs, cnhOTs, nhSi, out otSi);
                    }

                    /// Increase Cumulative NormalHours variables
                    cnhs[1] = cnhs[1] + nhSi;
                    // The day total is not carried; the caller clears it on its first shift
                    // anyway.
                    cnhs[2] = cnhs[2] + nhSi;

                    cnhOTs[1] = cnhOTs[1] + otSi;
                    cnhOTs[2] = cnhOTs[2] + otSi;
                }

                // The totals are brought up to startDate, so a week or fortnight that ended
                // before it is not counted again.
                this.ResetPaymentCycleWorkingHours(ref previousShiftStart, startDate, fortnightStartWeek, ref cnhs, ref cnhOTs);
            }
        }

        /// <summary>
        /// Prices one rule for one shift and passes out the hours it counted. A rule with MinHours
        /// above zero is a threshold on the day, week or fortnight total chosen by MinHoursType,
        /// and only hours beyond MinHours count. Any other rule is a time window, and hours inside
        /// the rule's times, apart from its excepted times, count. In both cases a non-zero
        /// OTHoursWorked or ApplicableHours narrows the counted hours to the band from
        /// OTHoursWorked to OTHoursWorked + ApplicableHours, where ApplicableHours of 0 means no
        /// upper end.
        /// </summary>
        private double GetOvertimeLoading(OvertimeRule rule, TimeEntryShift shift, double[] cnhs, double[] cnhOTs, double nhSi, out double otSi)
        {
            // Read for every rule, so every rule's MinHoursType must be 1, 2 or 3 to stay inside
            // the three totals.
            double cnh = cnhs[(int)rule.MinHoursType - 1];
            double nh_OT = 0, compensationNormalWorkingHours = 0;

            otSi = 0;

            #region to be called during loading calculation
            if (rule.MinHours > 0)
            {
                double normalWorkingHours = 0;

                // Example: with a weekly MinHours of 38, 36 hours already worked and a 4-hour
                // shift give 36 + 4 − 38 = 2 overtime hours; with 40 hours already worked, all 4
                // count.
                if (cnh <= rule.MinHours)
                {
                    normalWorkingHours = Math.Max(0, cnh + nhSi - rule.MinHours);
                }
                else
                {
                    normalWorkingHours = nhSi;
                }

                // Simple OvertimeLoading
                if (rule.OTHoursWorked == 0 && rule.ApplicableHours == 0)
                {
                    nh_OT = normalWorkingHours;
                }
                else
                {
                    // This is the number of hours already past the threshold before this shift, so
                    // the band is placed along the running overtime count; with 36 hours worked
                    // and a threshold of 38 it is 0.
                    double compensationWorkedHours = Math.Max(0, cnh - rule.MinHours);
                    double ruleOTHoursWorked = rule.OTHoursWorked;
                    // double.MaxValue stands for a band with no upper end.
                    double ruleApplicableHours = (rule.ApplicableHours == 0) ? double.MaxValue : (ruleOTHoursWorked + rule.ApplicableHours);

                    double rangeStart = compensationWorkedHours;
                    double rangeEnd = rangeStart + normalWorkingHours;

                    if (ruleApplicableHours > rangeStart && rangeEnd > ruleOTHoursWorked)
                    {
                        // The overlap of the band with this shift's overtime range. Continuing the
                        // example, the range is 0 to 2. A rule for the first 2 overtime hours
                        // (OTHoursWorked 0, ApplicableHours 2) counts min(2,2) − max(0,0) = 2. A
                        // rule from hour 2 upward counts 0, because a range ending at 2 does not
                        // go beyond 2.
                        nh_OT = Math.Min(ruleApplicableHours, rangeEnd) - Math.Max(ruleOTHoursWorked, rangeStart);
                    }
                    else
                    {
                        nh_OT = 0;
                    }
                }
            }
            else
            {
                // The end-time cast has a value here because the callers skip shifts with a
                // missing end before calling.
                otSi = Utilities.GetOTHours(shift.DateShiftStarted, (DateTime)shift.DateShiftEnded, rule.TimeStartInMins
                    , rule.TimeEndInMins, rule.ExceptTimeStartInMins, rule.ExceptTimeEndInMins);

                // Time-window bands run along the day's total of time-window overtime hours.
                double cnhOT = cnhOTs[0];

                if (rule.OTHoursWorked == 0 && rule.ApplicableHours == 0)
                {
                    nh_OT = otSi;
                }
                else
                {
                    double compensationWorkedHours = cnhOT;
                    double ruleOTHoursWorked = rule.OTHoursWorked;
                    double ruleApplicableHours = (rule.ApplicableHours == 0) ? double.MaxValue : (ruleOTHoursWorked + rule.ApplicableHours);

                    double rangeStart = compensationWorkedHours;
                    double rangeEnd = rangeStart + otSi;

                    if (ruleApplicableHours > rangeStart && rangeEnd > ruleOTHoursWorked)
                    {
                        nh_OT = Math.Min(ruleApplicableHours, rangeEnd) - Math.Max(ruleOTHoursWorked, rangeStart);
                    }
                    else
                    {
                        nh_OT = 0;
                    }
                }
            }
            #endregion

            // Only the part of the rule's percentage above 100 is paid here, because base pay
            // already covers the hours; a rule at or below 100 pays nothing.
            double compensatedRuleRates = Math.Max(rule.LoadingPercentage - 100, 0) / 100;
            double result = nh_OT * (shift.HourlyRate.HasValue ? shift.HourlyRate.Value : 0) * compensatedRuleRates;
            // Passes back the counted hours rather than the raw window hours, so the running
            // totals grow by what was actually counted.
            otSi = nh_OT;

            return result;
        }

        /// <summary>
        /// Site rules are cached per instance in the same cache the two-argument overload uses, so
        /// whichever reads first serves both.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        private List<OvertimeRule> ListActiveOvertimeRules(int siteId)
        {
            List<OvertimeRule> overtimeRules = null;
            if (this._activeOvertimeRuleLookup.ContainsKey(siteId))
            {
                overtimeRules = this._activeOvertimeRuleLookup[siteId];
            }
            else
            {
                overtimeRules = this._dataLayer.ListOvertimeRule(null, siteId, false);
                this._activeOvertimeRuleLookup.Add(siteId, overtimeRules);
            }

            return overtimeRules;
        }

        private List<OvertimeRule> GetApplicableRules(int siteId, TimeEntryShift shift)
        {
            // A shift with no employee type is matched against type 0.
            List<OvertimeRule> activeRules = ListActiveOvertimeRules(siteId, (shift.EmployeeTypeId.HasValue ? shift.EmployeeTypeId.Value : 0));            

            List<OvertimeRule> applicableRules = new List<OvertimeRule>();

            foreach (OvertimeRule rule in activeRules)
            {
                // The day of week is taken from the shift start, so a shift that runs past
                // midnight is judged by the day it began.
                if (rule.IsApplicableDayOfWeek(shift.DateShiftStarted.DayOfWeek)
                        && CheckMatchRDO(shift, rule)
                    )
                {
                    applicableRules.Add(rule);
                }
            }

            return applicableRules;
        }

        /// <summary>
        /// The rule list is filtered to rules with a positive loading for this employee type and
        /// cached per site and type. The shared rule objects have their LoadingPercentage set for
        /// that type each time the list is returned.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select, false)]
        private List<OvertimeRule> ListActiveOvertimeRules(int siteId, int employeeTypeId)
        {
            List<OvertimeRule> overtimeRules = null;
            // This is the same per-site cache the one-argument overload uses.
            if (this._activeOvertimeRuleLookup.ContainsKey(siteId))
            {
                overtimeRules = this._activeOvertimeRuleLookup[siteId];
            }
            else
            {
                overtimeRules = this._dataLayer.ListOvertimeRule(null, siteId, false);
                this._activeOvertimeRuleLookup.Add(siteId, overtimeRules);
            }

            List<OvertimeRule> resultRules = new List<OvertimeRule>();
            // The cache key joins site and type, for example "5|2" for site 5 and type 2.
            string siteEmployeeTypeKey = string.Format("{0}|{1}", siteId, employeeTypeId);

            if (_activeEmployeeTypeOvertimeRuleLookup.ContainsKey(siteEmployeeTypeKey))
            {
                resultRules = _activeEmployeeTypeOvertimeRuleLookup[siteEmployeeTypeKey];
                List<Common.OvertimeLoading> resultLoadings = _activeEmployeeTypeOvertimeLoadingLookup[siteEmployeeTypeKey];

                // The rule objects are shared by every employee type's list at this site, and
                // building another type's list overwrites LoadingPercentage, so the cached
                // percentages are written back before the list is handed out.
                for (int index = 0; index < resultRules.Count; index++)
                {
                    resultRules[index].LoadingPercentage = resultLoadings[index].LoadingPercentage;
                }
            }
            else
            {
                List<Common.OvertimeLoading> resultLoadings = new List<Common.OvertimeLoading>();

                foreach (Common.OvertimeRule rule in overtimeRules)
                {
                    List<Common.OvertimeLoading> loadings = _dataLayer.ListOvertimeLoading((int)rule.RecordId.Value);
                    foreach (Common.OvertimeLoading loading in loadings)
                    {
                        // Only loadings for this type with a positive percentage qualify, so rules
                        // without such a loading are left out; a rule with two qualifying loadings
                        // is added twice.
                        if (loading.EmployeeTypeId == employeeTypeId && loading.LoadingPercentage > 0)
                        {
                            rule.LoadingPercentage = loading.LoadingPercentage;
                            resultRules.Add(rule);
                            resultLoadings.Add(loading);
                        }
                    }
                }

                _activeEmployeeTypeOvertimeRuleLookup.Add(siteEmployeeTypeKey, resultRules);
                _activeEmployeeTypeOvertimeLoadingLookup.Add(siteEmployeeTypeKey, resultLoadings);
            }

            return resultRules;
        }

        /// <summary>
        /// The shift is taken as not being a rostered day off, so only rules whose IsRDO is false
        /// match; the shift argument is not read.
        /// </summary>
        private bool CheckMatchRDO(TimeEntryShift shift, OvertimeRule rule)
        {
            bool isRdo = false;
            return (isRdo == rule.IsRDO);
        }

        /// <summary>
        /// Returns hours as a fraction, so 7 hours 30 minutes give 7.5; an end before the start
        /// gives a negative value, which the callers skip.
        /// </summary>
        private double GetWorkedHours(DateTime dateShiftStarted, DateTime dateShiftEnded)
        {
            return (dateShiftEnded - dateShiftStarted).TotalHours;
        }
        #endregion

        #region local classes
        /// <summary>
        /// Groups one employee's start-ordered shifts for the overtime pass. Only EmployeeId and
        /// Shifts are filled in this class, and the pass reads rate and type from each shift.
        /// </summary>
        private class EmployeeEntry
        {
            public int EmployeeId { get; set; }
            public int EmployeeTypeId { get; set; }
            public double HourlyRate { get; set; }
            public List<TimeEntryShift> Shifts { get; set; }
        }
        #endregion
        #endregion

        #region local structure
        /// <summary>
        /// One per minute of a priced period, holding the highest shift loading percentage and the
        /// highest flat per-minute amount found for that minute.
        /// </summary>
        private struct LoadingPercent
        {
            internal double LoadingPercentage;
            internal double HourlyLoading_OneMinute;
        }
        #endregion
    }
}
