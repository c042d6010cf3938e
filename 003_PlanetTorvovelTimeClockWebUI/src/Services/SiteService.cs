/*
 * Exposes site data to clients as WCF operations, and each one hands its arguments unchanged to a
 * static business-layer method in SiteMethods, OrganisationMethods, SecurityMethods,
 * DataContractMethods or LoadingMethods, returning whatever that method returns. The class has no
 * fields, so calls share no state here and need no particular order. Most operations take their
 * filters, save lists and user name from the caller. ListSite and SaveSiteAwardServiceEntity
 * instead read the organisation or current user from Role on the server. SaveSiteMetaData is the
 * only operation with logic of its own, a loop that saves items one at a time.
 */
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;

using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Web.Configuration;


namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    /// <summary>
    /// The contract namespace sets the XML namespace clients see for these operations, and Allowed
    /// lets the service run whether or not ASP.NET compatibility mode is switched on in
    /// configuration.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public class SiteService
    {
        #region Site Data

        /// <summary>
        /// Every filter is handed on as received, nulls included, so how a missing organisation,
        /// group or legacy flag narrows the list is decided entirely inside SiteMethods.ListSites.
        /// </summary>
        [OperationContract]
        public List<Site> ListSites(int? organisationId, int? siteGroupId, bool? legacy, bool listParameterSetValues)
        {
            return SiteMethods.ListSites(organisationId, siteGroupId, legacy, listParameterSetValues);
        }
        

        [OperationContract]
        public Site GetSite(int siteId)
        {
            return SiteMethods.GetSite(siteId);
        }


        /// <summary>
        /// The caller gets back the list that SiteMethods.SaveSites returns, not its own input, so
        /// any values the business layer sets during the save reach the client only through this
        /// return value.
        /// </summary>
        [OperationContract]
        public List<Site> SaveSites(List<Site> sites)
        {
            return SiteMethods.SaveSites(sites);
        }
        

        /// <summary>
        /// The organisation comes from Role for the current user and cannot be chosen by the
        /// caller, which only picks the site.
        /// </summary>
        [OperationContract]
        public List<SiteServiceEntity> ListSite(int? siteId)
        {
            int orgId = Role.UserOrganisationId.Value;
            // The third argument is fixed at true for every call through this operation, so
            // clients have no way to pass another value.
            return OrganisationMethods.ListSite(orgId, siteId, true);
        }

        /// <summary>
        /// Unlike ListSite, the organisation here is a caller-supplied, nullable argument and is
        /// not taken from Role.
        /// </summary>
        [OperationContract]
        public List<SiteGroup> ListSiteGroup(int? orgId, int? siteGroupId)
        {
            return SecurityMethods.ListSiteGroup(orgId, siteGroupId);
        }


        [OperationContract]
        public void SaveSiteGroups(List<SiteGroup> saveList)
        {
            SecurityMethods.SaveSiteGroups(saveList);
        }

        [OperationContract]
        public List<Site> ListSiteBySiteGroup(int? siteGroupId, bool? showLegacy)
        {
            return SecurityMethods.ListSiteBySiteGroup(siteGroupId, showLegacy);
        }

        
        [OperationContract]
        public List<SiteGroupSite> ListSiteGroupSite(int? siteGroupId, int? siteId)
        {
            return SecurityMethods.ListSiteGroupSite(siteGroupId, siteId);
        }

        [OperationContract]
        public void SaveSiteGroupSites(List<SiteGroupSite> saveList)
        {
            SecurityMethods.SaveSiteGroupSites(saveList);
        }

        /// <summary>
        /// This overload takes a single required date with an optional site, while
        /// ListSiteDemandLevelInPeriod below requires the site and takes a start and end date.
        /// </summary>
        [OperationContract]
        public List<SiteDemandLevel> ListSiteDemandLevel(int? siteId, DateTime date)
        {
            return DataContractMethods.ListSiteDemandLevel(siteId, date);
        }
        [OperationContract]
        public List<SiteDemandLevel> ListSiteDemandLevelInPeriod(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return DataContractMethods.ListSiteDemandLevelInPeriod(siteId, dateStart, dateEnd);
        }

        [OperationContract]
        public List<SiteDemandCurve> ListSiteDemandCurve(int? siteId, int? demandLevelId)
        {
            return DataContractMethods.ListSiteDemandCurve(siteId, demandLevelId);
        }

        [OperationContract]
        public List<SiteDemandCurve> ListHistoricalAverageCurve(int? siteId, int? demandLevelId)
        {
            return DataContractMethods.ListHistoricalAverageCurve(siteId, demandLevelId);
        }

        [OperationContract]
        public List<SiteDemandCurveOptions> ListSiteDemandCurveOptions(int? siteId, int? demandLevelId)
        {
            return DataContractMethods.ListSiteDemandCurveOptions(siteId, demandLevelId);
        }

        [OperationContract]
        public DemandLevel GetSiteDemandLevel(int siteId, DateTime endDate)
        {
            return DataContractMethods.GetSiteDemandLevel(siteId, endDate);
        }

        [OperationContract]
        public List<DemandLevel> ListDemandLevel()
        {
            return DataContractMethods.ListDemandLevel();
        }

        [OperationContract]
        public void SaveSiteDemandLevel(List<SiteDemandLevel> sdlList)
        {
            DataContractMethods.SaveSiteDemandLevel(sdlList);
        }

        /// <summary>
        /// The demand levels to revert arrive as one string, whose format is parsed by
        /// DataContractMethods, and the user recorded for the change is whatever the caller sends
        /// in currentUser.
        /// </summary>
        [OperationContract]
        public void RevertSiteDemandLevel(int siteId, DateTime dateStart, DateTime dateEnd, string demandLevelIds, bool toAutomated, string reason, string currentUser)
        {
            DataContractMethods.RevertSiteDemandLevel(siteId, dateStart, dateEnd, demandLevelIds, toAutomated, reason, currentUser);
        }

        [OperationContract]
        public void SaveSiteDemandCurve(List<SiteDemandCurve> sdcList)
        {
            DataContractMethods.SaveSiteDemandCurve(sdcList);
        }

        [OperationContract]
        public void SaveSiteDemandCurveOptions(List<SiteDemandCurveOptions> sdcList)
        {
            DataContractMethods.SaveSiteDemandCurveOptions(sdcList);
        }

        [OperationContract]
        public List<SiteDemand> ListSiteDemand(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return DataContractMethods.ListSiteDemand(siteId, dateStart, dateEnd);
        }

        [OperationContract]
        public List<SiteSeason> ListSiteSeason(int? siteId, int? demandLevelId)
        {
            return DataContractMethods.ListSiteSeason(siteId, demandLevelId);
        }

        [OperationContract]
        public void SaveSiteSeason(List<SiteSeason> siteSeasonList)
        {
            DataContractMethods.SaveSiteSeason(siteSeasonList);
        }

        /// <summary>
        /// This import takes no site id, unlike the other season operations, so which sites it
        /// touches is left to DataContractMethods.
        /// </summary>
        [OperationContract]
        public void ImportDefaultDataForSiteSeason(bool? isLegacy, decimal? recommendedSeasonLevel, decimal? totalLowYield, string currentUser)
        {
            DataContractMethods.ImportDefaultDataForSiteSeason(isLegacy, recommendedSeasonLevel, totalLowYield, currentUser);
        }

        /// <summary>
        /// The distinct event list is served by DataContractMethods, while the dated event queries
        /// and saves below go through SiteMethods.
        /// </summary>
        [OperationContract]
        public List<SiteEvent> ListDistinctSiteEvent(int siteId)
        {
            return DataContractMethods.ListDistinctSiteEvent(siteId);
        }

        [OperationContract]
        public List<SiteEvent> ListSiteEvent(int siteId, DateTime dateWeekEnding)
        {
            return SiteMethods.ListSiteEvent(siteId, dateWeekEnding);
        }

        [OperationContract]
        public List<SiteEvent> ListSiteEventInRange(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return SiteMethods.ListSiteEventInRange(siteId, dateStart, dateEnd);
        }

        [OperationContract]
        public void SaveSiteEvents(List<SiteEvent> siteEventList)
        {
            SiteMethods.SaveSiteEvents(siteEventList);
        }

        
        [OperationContract]
        public List<SiteAwardServiceEntity> ListSiteAwardServiceEntity(int siteId)
        {
            return LoadingMethods.ListSiteAwardServiceEntity(siteId);
        }

        [OperationContract]
        public void SaveSiteAwardServiceEntity(SiteAwardServiceEntity saveItem)
        {
            // The user attached to the save is read from Role on the server rather than passed by
            // the client, unlike operations such as SaveSiteCompetitionPropname that take
            // currentUser as an argument.
            LoadingMethods.SaveSiteAwardServiceEntity(saveItem, Role.CurrentUser); 
        }

        [OperationContract]
        public void DeleteSiteAwardServiceEntity(SiteAwardServiceEntity deleteItem)
        {
            LoadingMethods.DeleteSiteAwardServiceEntity(deleteItem);
        }

        [OperationContract]
        public List<SiteMetaData> ListSiteMetaData(int? siteId, int? metaDataTypeId, int? metaDataTypeGroup, DateTime? dateStart)
        {
            return SiteMethods.ListSiteMetaData(siteId, metaDataTypeId, metaDataTypeGroup, dateStart);
        }

        /// <summary>
        /// Items are sent to the business layer one call per item, in list order.
        /// </summary>
        [OperationContract]
        public void SaveSiteMetaData(List<SiteMetaData> savelist)
        {
            // An empty list makes no calls, and a null list makes the foreach throw a
            // NullReferenceException. If one save throws, the items after it are never sent, while
            // those before it have already been passed on.
            foreach (SiteMetaData md in savelist)
            {
                SiteMethods.SaveSiteMetaData(md);
            }
        }

        [OperationContract]
        public List<MetaDataType> ListMetaDataType()
        {
            return SiteMethods.ListMetaDataType();
        }

        [OperationContract]
        public List<MetaDataTypeGroup> ListMetaDataTypeGroup()
        {
            return SiteMethods.ListMetaDataTypeGroup();
        }


        [OperationContract]
        public string GetSiteCompetitionPropname(int siteId)
        {
            return SiteMethods.GetSiteCompetitionPropname(siteId);
        }


        [OperationContract]
        public void SaveSiteCompetitionPropname(int siteId, string compPropName, string currentUser)
        {
            SiteMethods.SaveSiteCompetitionPropname(siteId, compPropName, currentUser);
        }


        /// <summary>
        /// Only the site id is passed, so what values are initialised and from where is decided by
        /// SiteMethods.InitParameterSetValues.
        /// </summary>
        [OperationContract]
        public void InitParameterSetValues(int siteId)
        {
            SiteMethods.InitParameterSetValues(siteId);
        }


        /// <summary>
        /// The general, number and date culture ids are passed as three separate values, so a site
        /// can mix them, together with a separate month-year format string and layout level.
        /// </summary>
        [OperationContract]
        public void SaveSiteCultureSettings(int siteId, int lcidGeneral, int lcidNumberFormat, int lcidDateFormat, string dateFormatMY, int layoutLevel, string currentUser)
        {
            SiteMethods.SaveSiteCultureSettings(siteId, lcidGeneral, lcidNumberFormat, lcidDateFormat, dateFormatMY, layoutLevel, currentUser);
        }


        [OperationContract]
        public List<SitePMS> ListSitePMSBySiteId(int? siteId)
        {
            return SiteMethods.ListSitePMSBySiteId(siteId);
        }


        [OperationContract]
        public void SaveSitePMS(List<SitePMS> saveList)
        {
            SiteMethods.SaveSitePMS(saveList);
        }


        [OperationContract]
        public List<PMS> ListPMS()
        {
            return SiteMethods.ListPMS();
        }

        [OperationContract]
        public List<SiteYearInflation> ListSiteYearInflation(int siteId, int fromYear)
        {
            return SiteMethods.ListSiteYearInflation(siteId,fromYear);
        }

        /// <summary>
        /// Like SaveSites, this returns the list produced by the business layer after saving, not
        /// the list the caller sent.
        /// </summary>
        [OperationContract]
        public List<SiteYearInflation> SaveSiteForecastInflation(List<SiteYearInflation> saveList, string currentUser)
        {
            return SiteMethods.SaveSiteForecastInflation(saveList, currentUser);
        }

        #endregion
    }
}
