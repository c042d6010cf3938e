/*
 * Exposes yield, booking-rule, demand-level and revenue-stream data to clients as WCF operations.
 * Each operation hands its arguments unchanged to a static method on RevenueMethods or
 * DataContractMethods and returns its result, if any. The class has no fields, so calls share no
 * state and need no set order. ListYieldSummary is the only operation that takes a value from
 * Role, the user's organisation, while the others use only what the caller passes in.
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
    /// Uses the same contract namespace and ASP.NET compatibility setting as the site service, so
    /// both contracts share one XML namespace for clients.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
    public class YieldService
    {
        #region Yield

        [OperationContract]
        public List<RateAvailability> ListYieldSummary(int siteId, bool useDefinedPeriods, int periodType, DateTime dateStart, DateTime? dateEnd)
        {
            // The organisation comes from Role rather than the caller, so a client can only
            // summarise sites in its own organisation's context. dateEnd may be null and is passed
            // on as is, with its meaning left to RevenueMethods.
            return RevenueMethods.ListYieldSummary(Role.UserOrganisationId.Value, siteId, useDefinedPeriods, periodType, dateStart, dateEnd);
        }

        
        [OperationContract]
        public List<RateAvailType> ListRateAvailType()
        {
            return RevenueMethods.ListRateAvailType();
        }


        [OperationContract]
        public List<BookingRule> ListBookingRule(int? siteId, int? bookingRule, DateTime dateStart, DateTime dateEnd)
        {
            return RevenueMethods.ListBookingRule(siteId, bookingRule, dateStart, dateEnd);
        }


        [OperationContract]
        public void SaveBookingRuleList(List<BookingRule> saveList)
        {
            RevenueMethods.SaveBookingRuleList(saveList);
        }

        
        [OperationContract]
        public List<YieldProfileRate> ListYieldProfileRate(int siteId,  int? demandLevelId, int? yieldProfileId)
        {
            return DataContractMethods.ListYieldProfileRate(siteId, demandLevelId, yieldProfileId);
        }



        /// <summary>
        /// The user recorded against the saved rates is the caller-supplied currentUser and is not
        /// checked against Role here.
        /// </summary>
        [OperationContract]
        public void SaveYieldProfileRate(List<YieldProfileRate> saveList, string currentUser)
        {
            DataContractMethods.SaveYieldProfileRate(saveList, currentUser);
        }

        [OperationContract]
        public List<YieldProfile> ListYieldProfile()
        {
            return DataContractMethods.ListYieldProfile();
        }

        [OperationContract]
        public void SaveYieldProfile(List<YieldProfile> saveList)
        {
            DataContractMethods.SaveYieldProfile(saveList);
        }

        [OperationContract]
        public List<YieldEvent> ListYieldEvent(int? siteId)
        {
            return DataContractMethods.ListYieldEvent(siteId);
        }


        [OperationContract]
        public void SaveYieldEvent(List<YieldEvent> yieldEventList)
        {
            DataContractMethods.SaveYieldEvent(yieldEventList);
        }

        /// <summary>
        /// Yield level, rate group, rate and room type are all matched by string code, and the date
        /// range is required while the demand level may be null.
        /// </summary>
        [OperationContract]
        public List<YieldAllocationTemplate> ListYieldAllocationTemplate(int siteId, int? ypDemandLevelId, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode, DateTime dateStart, DateTime dateEnd)
        {
            return RevenueMethods.ListYieldAllocationTemplate(siteId, ypDemandLevelId, yieldLevelCode, rateGroupCode, rateCode, roomTypeCode, dateStart, dateEnd);
        }



        [OperationContract]
        public void SaveYieldAllocationTemplate(List<YieldAllocationTemplate> saveList)
        {
            RevenueMethods.SaveYieldAllocationTemplate(saveList);
        }

        
        /// <summary>
        /// setStatus is forwarded to RevenueMethods.ListYieldAllocation, so a plain list request
        /// can cause whatever that flag does in the business layer.
        /// </summary>
        [OperationContract]
        public List<YieldAllocation> ListYieldAllocation(int siteId, DateTime date, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode, bool setStatus)
        {
            return RevenueMethods.ListYieldAllocation(siteId, date, yieldLevelCode, rateGroupCode, rateCode, roomTypeCode, setStatus);
        }



        [OperationContract]
        public void SaveYieldAllocation(List<YieldAllocation> saveList)
        {
            RevenueMethods.SaveYieldAllocation(saveList);
        }

        
        /// <summary>
        /// Demand levels are saved through RevenueMethods here, while the site service lists them
        /// through DataContractMethods.ListDemandLevel.
        /// </summary>
        [OperationContract]
        public void SaveDemandLevel(List<DemandLevel> saveList, string currentUser)
        {
            RevenueMethods.SaveDemandLevel(saveList, currentUser);
        }



        [OperationContract]
        public List<RevenueStreamBrand> ListRevenueStreamBrand(int? orgId, int? rosterCentreId, string brand, int? revenueStreamBrandId)
        {
            return RevenueMethods.ListRevenueStreamBrand(orgId, rosterCentreId, brand, revenueStreamBrandId);
        }

        [OperationContract]
        public void SaveRevenueStreamBrand(List<RevenueStreamBrand> saveList)
        {
            RevenueMethods.SaveRevenueStreamBrand(saveList);
        }


        [OperationContract]
        public List<RevenueStreamProfile> ListRevenueStreamProfile(int? orgId, int? rosterCentreId, int? profileId, int? revenueStreamProfileId)
        {
            return RevenueMethods.ListRevenueStreamProfile(orgId, rosterCentreId, profileId, revenueStreamProfileId);
        }


        [OperationContract]
        public void SaveRevenueStreamProfile(List<RevenueStreamProfile> saveList)
        {
            RevenueMethods.SaveRevenueStreamProfile(saveList);
        }

        /// <summary>
        /// showLegacy is a required bool here, whereas the site service's ListSiteBySiteGroup takes
        /// a nullable one.
        /// </summary>
        [OperationContract]
        public List<Profile> ListProfiles(int? profileId, int? profileTypeId, string searchText, bool showLegacy)
        {
            return RevenueMethods.ListProfiles(profileId, profileTypeId, searchText, showLegacy);
        }       

        #endregion

    }
}
