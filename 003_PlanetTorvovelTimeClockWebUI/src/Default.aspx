<%@ Page Language="C#" AutoEventWireup="true" Inherits="Planet.Torvovel.TimeClock.Web.UI.DefaultPage" %>
<%@ Register TagPrefix="tc" Namespace="Planet.Torvovel.TimeClock.Web.UI.Controls" Assembly="Planet.Torvovel.TimeClock.Web.UI" %>
<%@ Register TagPrefix="tc" TagName="MinWidthResizer" Src="~/Shared/SilverlightMinWidthResizer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>TimeClock</title>
    <meta http-equiv="X-UA-Compatible" content="IE=edge" />
</head>
<body>
    <form id="form1" runat="server">
        <tc:MinWidthResizer ID="minWidthResizer" runat="server" />
        <div id="silverlightHost">
            <tc:Silverlight ID="silverlightControlHost" runat="server" Source="~/ClientBin/Planet.Torvovel.TimeClock.xap" MinimumVersion="4.0.60310.0" Width="100%" Height="100%" />
        </div>
    </form>
</body>
</html>
