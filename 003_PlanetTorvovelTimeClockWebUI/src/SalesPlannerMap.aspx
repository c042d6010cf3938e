<%@ Page Language="C#" AutoEventWireup="true" Inherits="Planet.Torvovel.TimeClock.Web.UI.SalesPlannerMap" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>TimeClock - Sales planner map</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="map"></div>
    </form>
</body>
</html>
