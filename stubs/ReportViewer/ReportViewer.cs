// Stand-in for Microsoft's ReportViewer web control (Microsoft.Reporting.WebForms) and the SQL
// Server Reporting Services server behind it, which can't be had here. It holds the members that
// the report viewer page uses; in place of the report it shows the report path, the server and
// the parameters it was given.
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Reporting.WebForms
{
    public interface IReportServerCredentials
    {
        bool GetFormsCredentials(out Cookie authCookie, out string userName, out string password, out string authority);
        WindowsIdentity ImpersonationUser { get; }
        ICredentials NetworkCredentials { get; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class ServerReport
    {
        readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public string ReportPath { get; set; }
        public Uri ReportServerUrl { get; set; }
        public IReportServerCredentials ReportServerCredentials { get; set; }

        public IList<ReportParameter> Parameters
        {
            get { return parameters; }
        }

        public void SetParameters(IEnumerable<ReportParameter> values)
        {
            parameters.AddRange(values);
        }

        /// <summary>No report server stands behind this stand-in, so there is nothing to fetch.</summary>
        public void Refresh()
        {
        }
    }

    public class ReportViewer : WebControl
    {
        readonly ServerReport serverReport = new ServerReport();

        public ReportViewer() : base(HtmlTextWriterTag.Div)
        {
        }

        public ServerReport ServerReport
        {
            get { return serverReport; }
        }

        /// <summary>Shows which report of which server was asked for, with its parameters.</summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Dl);
            Item(writer, "Report", serverReport.ReportPath);
            Item(writer, "Server", serverReport.ReportServerUrl == null ? null : serverReport.ReportServerUrl.ToString());
            foreach (ReportParameter parameter in serverReport.Parameters)
            {
                Item(writer, parameter.Name, parameter.Value);
            }
            writer.RenderEndTag();
        }

        static void Item(HtmlTextWriter writer, string name, string value)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Dt);
            writer.WriteEncodedText(name ?? string.Empty);
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Dd);
            writer.WriteEncodedText(value ?? string.Empty);
            writer.RenderEndTag();
        }
    }
}
