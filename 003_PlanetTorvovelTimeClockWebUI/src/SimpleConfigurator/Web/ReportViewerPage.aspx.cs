/*
 * Shows a report from a report server in a ReportViewer, taking the report name and every report
 * parameter from the query string. The setup happens in Page_Init, so the viewer is configured
 * before Page_Load and later events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;

namespace SimpleConfigurator.Web
{
    public partial class ReportViewerPage : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Page_Init(object sender, EventArgs e)
        {
            // The ReportName value is appended directly to the ReportPath setting, so the setting
            // must end with its own separator; for example, "/Reports/" plus "Sales" gives
            // "/Reports/Sales".
            this.myReportViewer.ServerReport.ReportPath = TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.ReportPath) + Request.QueryString["ReportName"];
            this.myReportViewer.ServerReport.ReportServerUrl = new Uri(TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.ReportServerUrl));
            this.myReportViewer.ServerReport.ReportServerCredentials = new MyCustomCredentials();

            List<ReportParameter> parameters = new List<ReportParameter>();
            string key, value;
            foreach (var k in Request.QueryString.Keys)
            {
                key = k.ToString();
                // Every query-string key except ReportName becomes a report parameter of the same
                // name, and an empty value is sent as null. For example,
                // ?ReportName=X&Site=&Area=7 gives Site = null and Area = "7".
                value = string.IsNullOrEmpty(Request.QueryString[key]) ? null : Request.QueryString[key];
                
                if (key != "ReportName")
                {
                    parameters.Add(new ReportParameter(key, value)); //Parameter name matches the variable name
                }
            }

            this.myReportViewer.ServerReport.SetParameters(parameters.ToArray());
            this.myReportViewer.ServerReport.Refresh();
        }
    }
}
