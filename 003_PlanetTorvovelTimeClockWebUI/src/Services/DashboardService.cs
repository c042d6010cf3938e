/*
 * WCF service that reads, saves and deletes dashboard layouts, by id or by user name and dashboard
 * type, through EmployeeMethods. Clients send the dashboard type as an int, which is narrowed to a
 * byte before it becomes a DashboardType.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Web;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using System.ServiceModel.Activation;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class DashboardService
    {
        [OperationContract]
        public List<DashboardConfig> ListDefaultDashboardConfig(int dashboardType)
        {
            // In the default unchecked context, the byte cast keeps only the low 8 bits; for
            // example, 257 becomes 1. The enum cast does not check that the value is defined.
            var type = (DashboardType)(byte)dashboardType;
            return EmployeeMethods.ListDefaultDashboardConfig(type);
        }

        [OperationContract]
        public DashboardConfig GetDashboardConfigById(int dashboardConfig)
        {
            return EmployeeMethods.GetDashboardConfig(dashboardConfig);
        }

        [OperationContract]
        public DashboardConfig GetDashboardConfigByUserName(string userName, int dashboardType)
        {
            return EmployeeMethods.GetDashboardConfig(userName, (DashboardType)(int)(byte)dashboardType);
        }

        [OperationContract]
        public DashboardConfig SaveDashboardConfig(int? dashboardConfigId, int? orgId, int? siteId, int? siteGroupId, int? departmentId,
            string roleId, string userName, int dashboardType, string layoutXml, bool isDefault, string description, int? priority)
        {
            // A null or empty roleId becomes a null Guid. Any other text must parse as a Guid, or
            // the constructor throws FormatException.
            Guid? rloid = null;
            if (!string.IsNullOrEmpty(roleId))
            {
                rloid = new Guid(roleId);
            }
            // A null layoutXml is sent on as an empty string, so EmployeeMethods never receives
            // null for it from here.
            string xml = string.Empty;
            if (!string.IsNullOrEmpty(layoutXml))
            {
                xml = layoutXml;
            }
            return EmployeeMethods.SaveDashboardConfig(dashboardConfigId, orgId, siteId, siteGroupId, departmentId, rloid, userName, (DashboardType)(int)(byte)dashboardType, xml, isDefault, description, priority, Role.CurrentUser);
        }

        [OperationContract]
        public bool DeleteDashboardConfig(int dashboardConfigId)
        {
            return EmployeeMethods.DeleteDashboardConfig(dashboardConfigId);
        }
    }
}
