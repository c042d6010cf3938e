namespace SimpleConfigurator.Web
{
    public partial class ReportViewerPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager;

        protected global::Microsoft.Reporting.WebForms.ReportViewer myReportViewer;
    }
}
