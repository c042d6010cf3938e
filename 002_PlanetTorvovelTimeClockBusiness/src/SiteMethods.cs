/*
 * Static business methods for sites, exposed through DataObject attributes so data-source controls
 * can bind to them for select and update. Most methods build a fresh DataLayer per call and
 * forward their arguments unchanged. A few add logic on top: site lists are enriched with yield
 * levels and parameter sets, site events are flagged as yield events by name matching and saved by
 * reconciling against stored events, booking rows receive mail settings with a
 * site-over-organisation fallback, and editable lists are written item by item according to their
 * deleted and changed flags. Record saves and deletes elsewhere go through General.
 */
namespace Planet.Torvovel.TimeClock.Business
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Planet.Torvovel.TimeClock.Common;
    using Planet.Torvovel.TimeClock.Data;

    [DataObject]
    public static class SiteMethods
    {
        #region Shifts
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(ShiftLoading record)
        {
            General.DeleteRecord(record);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveRecord(ShiftLoading record)
        {
            General.SaveRecord(record);
        }
        #endregion

        #region Sites
        /// <summary>
        /// A positive siteGroupId takes precedence over organisationId; a null, zero or negative
        /// group falls back to listing by organisation.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Site> ListSites(int? organisationId, int? siteGroupId, bool? showLegacy, bool listParameterSetValues)
        {
            DataLayer dataLayer = new DataLayer();
            List<Site> sites = null;
            if (siteGroupId != null && siteGroupId > 0)
            {
                sites = dataLayer.ListSiteBySiteGroup(siteGroupId, showLegacy);
            }
            else
            {
                sites = dataLayer.ListSite(organisationId, showLegacy);
            }

            // Yield levels for all sites are fetched once and filtered per site in memory,
            // avoiding one query per site for this part.
            var ylList = dataLayer.ListSiteYieldLevel(null, false);
            // Parameter set loading sits inside this check, so when the yield level list is null
            // no parameter sets are attached either.
            if (ylList != null && sites != null)
            {
                foreach (var siteItem in sites)
                {
                    var filteredYlList = ylList.Where(i => i.SiteId == siteItem.SiteId);
                    // A site with no matching yield levels keeps whatever SiteYieldLevelList it
                    // already had.
                    if (filteredYlList != null && filteredYlList.Count() > 0)
                        siteItem.SiteYieldLevelList = filteredYlList.ToList();
                    if (listParameterSetValues)
                    {
                        // This is one query per site, and only the first returned entry is kept as
                        // the site's parameter set values.
                        var psList = dataLayer.ListParameterSetValues(siteItem.SiteId, 1);
                        if (psList != null && psList.Count > 0)
                            siteItem.ParameterSetValues = psList[0];
                    }
                }
            }

            return sites;
        }

        public static List<Site> ListSitePMS(int? organisationId, int? pmsId, bool? showLegacy)
        {
            DataLayer dataLayer = new DataLayer();           
            var siteList = dataLayer.ListSitePMS(organisationId, pmsId, showLegacy);                          
            return siteList;
        }

        public static int? GetSiteIdForEmployee(Guid userId)
        {
            DataLayer dataLayer = new DataLayer();
            var siteId = dataLayer.GetSiteIdForEmployee(userId);
            return siteId;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Site GetSite(int siteId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSite(siteId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static SiteAvailability GetSiteAvailability(int siteId, DateTime date)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSiteAvailability(siteId, date);
        }

        /// <summary>
        /// Saves every site but returns only those that had no record id on entry, so existing
        /// sites are written yet left out of the result.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static List<Site> SaveSites(List<Site> sites)
        {
            var result = new List<Site>();
            foreach (var site in sites)
            {
                // Captured before the save, because whether the site was new must reflect its
                // state at entry.
                var isNew = !site.NullableRecordId.HasValue;

                General.SaveRecord(site);

                if (isNew)
                {
                    if (site.LinkDepartments)
                    {
                        // Runs after the save, so it uses the SiteId of the stored site together
                        // with its CreatedBy value.
                        OrganisationMethods.InsertSiteDepartments(site.SiteId, site.CreatedBy);                        
                    }

                    result.Add(site);
                }
            }

            return result;
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveRecord(Site record)
        {
            General.SaveRecord(record);
        }
        #endregion

        #region Site Events

        /// <summary>
        /// Both event lists are passed through CheckIsYieldEvent before returning, so IsYieldEvent
        /// is always filled from the current yield event names.
        /// </summary>
        public static List<SiteEvent> ListSiteEvent(int siteId, DateTime dateWeekEnding)
        {
            DataLayer dataLayer = new DataLayer();
            var siteEventList = dataLayer.ListSiteEvent(siteId, dateWeekEnding);

            CheckIsYieldEvent(siteEventList, siteId, dataLayer);

            return siteEventList;
        }

        public static List<SiteEvent> ListSiteEventInRange(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            DataLayer dataLayer = new DataLayer();
            var siteEventList = dataLayer.ListSiteEventInRange(siteId, dateStart, dateEnd);

            CheckIsYieldEvent(siteEventList, siteId, dataLayer);

            return siteEventList;
        }

        /// <summary>
        /// Yield events are loaded only when there is at least one site event, then compared with
        /// every event in memory.
        /// </summary>
        private static void CheckIsYieldEvent(List<SiteEvent> siteEventList, int siteId, DataLayer dataLayer)
        {
            if (siteEventList != null && siteEventList.Count > 0)
            {
                // Get a list of yield events; an event matches when its description contains a yield event name.
                var yieldEventList = dataLayer.ListYieldEvent(siteId);
                foreach (var siteEvent in siteEventList)
                {
                    // Matching is a trimmed, case-insensitive substring test; a description such
                    // as " Easter Sunday Brunch " matches a yield event named "easter sunday",
                    // while an empty name or description never matches.
                    int count = yieldEventList.Count(i =>
                       !string.IsNullOrEmpty(i.Name) && !string.IsNullOrEmpty(siteEvent.Description)
                       && siteEvent.Description.Trim().ToLower().Contains(i.Name.Trim().ToLower()));

                    siteEvent.IsYieldEvent = count > 0;
                }
            }
        }

        /// <summary>
        /// Writes each item according to its flags; a null list does nothing.
        /// </summary>
        public static void SaveSiteEvents(List<SiteEvent> siteEventList)
        {
            DataLayer dataLayer = new DataLayer();

            if (siteEventList != null)
            {
                // remove deleted items
                foreach (var item in siteEventList)
                {
                    if (item.IsDeleted)
                    {
                        // A deleted item with a record id is removed and skipped; one flagged
                        // deleted that was never stored has no row, so it goes on to the IsChanged
                        // check like any other item.
                        if (item.NullableRecordId.HasValue)
                        {
                            dataLayer.DeleteSiteEvent(item);
                            continue;
                        }
                    }

                    if (item.IsChanged)
                    {
                        dataLayer.SaveSiteEvent(item);
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles a week's stored events against newEvents by EventDate: matched events are
        /// updated if their description changed, unmatched stored events are deleted, and whatever
        /// remains in newEvents is inserted; newEvents must not be null.
        /// </summary>
        public static void SaveSiteEvents(List<SiteEvent> newEvents, int siteId, DateTime dateWeekEnding)
        {
            DataLayer dataLayer = new DataLayer();
            var oldEvents = ListSiteEvent(siteId, dateWeekEnding);

            // delete any removed
            foreach (var oldEvent in oldEvents)
            {
                // Find returns the first event with the same date, so if two new events share a
                // date, only one is consumed here and the other is inserted later as a new row.
                var newEvent = newEvents.Find(e => e.EventDate == oldEvent.EventDate);
                if (newEvent != null)
                {
                    if (newEvent.Description != oldEvent.Description)
                    {
                        oldEvent.Description = newEvent.Description;
                        // The changed row is attributed to the CreatedBy of the incoming event,
                        // since that is the user supplying the edit.
                        oldEvent.UpdatedBy = newEvent.CreatedBy;
                        dataLayer.SaveRecord(oldEvent, oldEvent.UpdatedBy);
                    }

                    // Removing the matched event from the caller's list is what keeps it out of
                    // the insert loop below; the caller sees its list shortened.
                    newEvents.Remove(newEvent);
                }
                else
                {
                    // The table name is the event type's name after its last dot, so a type named
                    // A.B.SiteEvent yields SiteEvent; with no dot, LastIndexOf gives -1 and the
                    // whole name is used.
                    var tableName = oldEvent.GetType().ToString();
                    dataLayer.DeleteRecord(oldEvent.RecordId.ToLong(), tableName.Substring(tableName.LastIndexOf(".") + 1, tableName.Length - (tableName.LastIndexOf(".") + 1)));
                }
            }

            // save new items
            foreach (var newEvent in newEvents)
            {
                // Only events left unmatched reach this loop, and each one is saved under its own
                // CreatedBy.
                dataLayer.SaveRecord(newEvent, newEvent.CreatedBy);
            }
        }
        #endregion

        #region Forecast Events
        public static SiteStructure GetSiteStructure(int siteId, int? centreId, int? subCentreId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSiteStructure(siteId, centreId, subCentreId);
        }

        public static SiteStructure GetKpiTargetSiteStructure(int? centreKpiId, int? subCentreKpiId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetKpiTargetSiteStructure(centreKpiId, subCentreKpiId);
        }
        #endregion

        #region Site Meta Data
        public static List<MetaDataType> ListMetaDataType()
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListMetaDataType();
        }

        public static List<MetaDataTypeGroup> ListMetaDataTypeGroup()
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListMetaDataTypeGroup();
        }

        public static List<SiteMetaData> ListSiteMetaData(int? siteId, int? metaDataTypeId, int? metaDataTypeGroup, DateTime? dateStart)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListSiteMetaData(siteId, metaDataTypeId, metaDataTypeGroup, dateStart);
        }

        public static void SaveSiteMetaData(SiteMetaData entry)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveSiteMetaData(entry);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveSMSSettings(int siteId, string smsUsername, string smsPassword, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveSMSSettings(siteId, smsUsername, smsPassword, currentUser);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveSiteCultureSettings(int siteId, int lcidGeneral, int lcidNumberFormat, int lcidDateFormat, string dateFormatMY, int layoutLevel, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveSiteCultureSettings(siteId, lcidGeneral, lcidNumberFormat, lcidDateFormat, dateFormatMY, layoutLevel, currentUser);
        }

        #endregion

        #region Site Buch
        /// <summary>
        /// Organisation-wide mail settings are read once, then each row queries its own site
        /// settings, so there is one extra query per row.
        /// </summary>
        public static List<SiteBuch> ListSiteBuch(int organisationId, DateTime dateStart, DateTime dateEnd) 
        {
            var dataLayer = new DataLayer();

            var siteBuchList = dataLayer.ListSiteBuch(organisationId, dateStart, dateEnd);
            var orgMailSetting = dataLayer.GetMailSettings(organisationId, null);
            foreach (var siteBuch in siteBuchList)
            {
                var siteMailSetting = dataLayer.GetMailSettings(null, siteBuch.SiteId);
                // The site's settings win whenever they exist; otherwise the organisation's
                // settings are used for that row.
                FillMailSettingForSiteBuch(siteBuch, (siteMailSetting == null ? orgMailSetting : siteMailSetting));
            }
            return siteBuchList;
        }

        /// <summary>
        /// Copies the six mail fields onto the row, overwriting any earlier values; mailSetting
        /// must be non-null.
        /// </summary>
        private static void FillMailSettingForSiteBuch(SiteBuch siteBuch, MailSettings mailSetting)
        {
            siteBuch.MailServer = mailSetting.MailServer;
            siteBuch.MailUsername = mailSetting.MailUsername;
            siteBuch.MailPassword = mailSetting.MailPassword;
            siteBuch.MailPort = mailSetting.MailPort;
            siteBuch.MailSSLRequired = mailSetting.MailSSLRequired;
            siteBuch.MailSender = mailSetting.MailSender;
        }
        #endregion

        #region Rate Maintenance
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Int32 GetSiteOccupancyAmount(string propCode, DateTime startDate, DateTime endDate)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSiteOccupancyAmount(propCode, startDate, endDate);
        }

        #region Rate Maintenance new
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static SiteAvailability SelectSiteAvailability(int siteId, DateTime date)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.SelectSiteAvailability(siteId, date);
        }
        #endregion Rate Maintenance new
        #endregion

        #region PosSales access
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static DateTime GetSiteLastPMSRateUpdateDate(int siteId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSiteLastPMSRateUpdateDate(siteId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static DateTime GetSiteMinCompetitorRateDate(string propName)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSiteMinCompetitorRateDate(propName);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static DateTime GetSiteMaxCompetitorRateDate(string propName)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSiteMaxCompetitorRateDate(propName);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static String GetSitePropCode(int? organisationId, int siteId, DateTime currentDate)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSitePropCode(organisationId, siteId, currentDate);
        }

        public static void SaveSiteCompetitionPropname(int siteId, string compPropName, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveSiteCompetitionPropname(siteId, compPropName, currentUser);
        }

        public static string GetSiteCompetitionPropname(int siteId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSiteCompetitionPropname(siteId);
        }
        #endregion

        #region Parameter Values/Parameter Set Values
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void InitParameterSetValues(int siteId)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.InitParameterSetValues(siteId);
        }
        #endregion

        #region Site PMS
        public static List<SitePMS> ListSitePMSBySiteId(int? siteId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListSitePMSBySiteId(siteId);
        }

        /// <summary>
        /// Applies the same flag rules as SaveSiteEvents, but through General instead of the data
        /// layer.
        /// </summary>
        public static void SaveSitePMS(List<SitePMS> saveList)
        {
            if (saveList != null)
            {
                foreach (var item in saveList)
                {
                    if (item.IsDeleted)
                    {
                        // A deleted item that was never stored falls through to the IsChanged
                        // check instead of being skipped.
                        if (item.NullableRecordId.HasValue)
                        {
                            General.DeleteRecord(item);
                            continue;
                        }
                    }

                    if (item.IsChanged)
                    {
                        General.SaveRecord(item);
                    }
                }
            }
        }
        #endregion

        #region PMS
        public static List<PMS> ListPMS()
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListPMS();
        }
        #endregion

        public static int? GetSiteIdByPropCode(string propCode)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetSiteIdByPropCode(propCode);
        }

        public static decimal? GetGstPercentBySiteId(int siteId, DateTime date)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.GetGstPercentBySiteId(siteId, date);
        }

        #region Site Forecast Inflation
        public static List<SiteYearInflation> ListSiteYearInflation(int siteId, Int32 fromYear)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListSiteYearInflation(siteId, fromYear);
        }

        /// <summary>
        /// Saves every entry under currentUser, ignoring any change flags, and returns the same
        /// list instance; a null list is returned as null.
        /// </summary>
        public static List<SiteYearInflation> SaveSiteForecastInflation(List<SiteYearInflation> saveList, String currentUser)
        {
            if (saveList != null)
            {
                foreach (var entry in saveList)
                {
                    General.SaveRecord(entry, currentUser);
                }
            }
            
            return saveList;
        }
        #endregion
    }
}
