<%@ Page Language="C#" AutoEventWireup="true" Inherits="SimpleConfigurator.Web.ReportViewerPage" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>TimeClock - Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager" runat="server" />
        <rsweb:ReportViewer ID="myReportViewer" runat="server" Width="100%" />
    </form>
</body>
</html>
