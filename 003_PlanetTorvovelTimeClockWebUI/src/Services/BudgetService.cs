/*
 * WCF service for budgets, forecasts, room forecasts, person-nights settings, centre KPI
 * day-of-week targets, operating statements, and estimate and occupancy imports. Every operation
 * hands its arguments to RevenueMethods, OrganisationMethods, RosterMethods or BudgetMethods and
 * returns their result. Only the variance roster does any work of its own: it fills in the user
 * when the client sends none. The save calls and ImportEstimates take the acting user name as a
 * plain argument from the client.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using System.ServiceModel.Activation;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class BudgetService
    {
        /// <summary>
        /// A null budgetId is passed to RevenueMethods.ListBudget as null, together with
        /// groupByBudgetId.
        /// </summary>
        [OperationContract]
        public List<Budget> ListBudget(int siteId, int? budgetId, bool groupByBudgetId)
        {
            return RevenueMethods.ListBudget(siteId, budgetId, groupByBudgetId);
        }

        [OperationContract]
        public List<BudgetType> ListBudgetType()
        {
            return OrganisationMethods.ListBudgetType();
        }

        #region Budget Variance Roster
        [OperationContract]
        public List<BudgetVariance> SelectBudgetVarianceRoster(Guid userID, int componentId, int siteId, string departmentIds, DateTime dateStart, DateTime dateEnd, decimal minValue)
        {
            // Guid.Empty means the client gave no user, and the roster is then built for
            // Role.UserUserId; any other Guid is used as given. For example, userID = Guid.Empty
            // with siteId = 4 becomes ListBudgetVarianceRoster(Role.UserUserId, componentId, 4,
            // ...).
            if (userID == Guid.Empty)
            {
                return RosterMethods.ListBudgetVarianceRoster(Role.UserUserId, componentId, siteId, departmentIds, dateStart, dateEnd, minValue);
            }
            else
            {
                return RosterMethods.ListBudgetVarianceRoster(userID, componentId, siteId, departmentIds, dateStart, dateEnd, minValue);
            }
        }
        #endregion


        #region Budget: Forecasting & Department Managers

        /// <summary>
        /// Returns whatever BudgetMethods.CheckExistsDMForecasts reports for this site, centre and
        /// week-ending date.
        /// </summary>
        [OperationContract]
        public bool CheckExistsDMForecasts(int siteId, int centreId, DateTime dateWeekEnding)
        {
            return BudgetMethods.CheckExistsDMForecasts(siteId, centreId, dateWeekEnding);
        }

        [OperationContract]
        public List<CentreTypeGroupForecast> ListForecastStructure(int organisationId, int siteId, int forecastLevelId, int centreTypeGroupId, int departmentId, int rosterCentreId, int centreId)
        {
            return BudgetMethods.ListForecastStructure(organisationId, siteId, forecastLevelId, centreTypeGroupId, departmentId, rosterCentreId, centreId);
        }

        /// <summary>
        /// Takes the same filter arguments as ListForecastStructure, in the same order, with year
        /// added last.
        /// </summary>
        [OperationContract]
        public List<CentreTypeGroupForecast> ListForecastData(int organisationId, int siteId, int forecastLevelId, int centreTypeGroupId,
            int departmentId, int rosterCentreId, int centreId, int year)
        {
            return BudgetMethods.ListForecastData(organisationId, siteId, forecastLevelId, centreTypeGroupId, departmentId, rosterCentreId, centreId, year);
        }


        /// <summary>
        /// The user name is whatever the client sends; unlike AwardService, it is not read from
        /// Role.
        /// </summary>
        [OperationContract]
        public void SaveCentreTypeGroupForecastList(List<CentreTypeGroupForecast> records, string currentUser)
        {
            BudgetMethods.SaveCentreTypeGroupForecast(records, currentUser);
        }

       

        #endregion

        #region Room Forecast
        /// <summary>
        /// userId is nullable and passed on as it is, without the Guid.Empty fallback that the
        /// variance roster applies.
        /// </summary>
        [OperationContract]
        public List<DCRoomForecastInflation> ListSourceForDCRoomForecast(Guid? userId, int componentId, int organisationId, int siteId, DateTime startDate, DateTime endDate, int sourceType, int periodType)
        {
            return BudgetMethods.ListSourceForDCRoomForecast(userId, componentId, organisationId, siteId, startDate, endDate, sourceType, periodType);
        }
        #endregion

        #region Person Nights

        [OperationContract]
        public List<PersonNightsConfig> ListPersonNightsConfig(int siteId)
        {
            return BudgetMethods.ListPersonNightsConfig(siteId);
        }

        /// <summary>
        /// Follows the same pattern as the forecast save: the list and the client-supplied user
        /// name go to BudgetMethods in one call.
        /// </summary>
        [OperationContract]
        public void SavePersonNightsConfigs(List<PersonNightsConfig> saveLists, string currentUser)
        {
            BudgetMethods.SavePersonNightsConfigs(saveLists, currentUser);
        }
        #endregion

        #region Centre KPI DOW Target

        [OperationContract]
        public List<CentreKPIDoWTarget> ListCentreKPIDoWTarget(int siteId, string centreIDs, string kpiDataTypeIDs)
        {
            return BudgetMethods.ListCentreKPIDoWTarget(siteId, centreIDs, kpiDataTypeIDs);
        }

        #endregion

        #region Operating Statement

        /// <summary>
        /// siteIds and both transaction type arguments are passed on as strings, without any
        /// parsing here.
        /// </summary>
        [OperationContract]
        public List<OperatingStatement> ListMonthlyOperatingStatement(int orgId, Guid userId, string siteIds, int reportType, int periodType, string transactionTypes, string transactionTypes2, DateTime startDate, DateTime endDate, bool distributionOnCosts)
        {
            return BudgetMethods.ListMonthlyOperatingStatement(orgId, userId, siteIds, reportType, periodType, transactionTypes, transactionTypes2, startDate, endDate, distributionOnCosts);
        }

        #endregion

        #region Estimate Import
        [OperationContract]
        public void ImportEstimates(int siteId, DateTime? dateStart, DateTime? dateEnd, string currentUser)
        {
            BudgetMethods.ImportEstimates(siteId, dateStart, dateEnd, currentUser);
        }
        #endregion

        #region Occupancy Import
        /// <summary>
        /// siteId may be null while organisationId is required. Both dates are required here,
        /// unlike ImportEstimates, where they are optional.
        /// </summary>
        [OperationContract]
        public void ImportOccupancy(int organisationId, int? siteId, DateTime dateStart, DateTime dateEnd)
        {
            BudgetMethods.ImportOccupancy(organisationId, siteId, dateStart, dateEnd);
        }
        #endregion

    }
}
