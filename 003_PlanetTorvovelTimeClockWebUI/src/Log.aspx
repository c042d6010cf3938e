<%@ Page Language="C#" Inherits="Planet.Torvovel.TimeClock.Web.UI.Log" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>TimeClock - Log</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="divlogin" runat="server">
            <asp:Label ID="lblMessage" runat="server" />
            <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
            <asp:Button ID="btnSubmit" runat="server" Text="Open" />
        </div>
        <div id="divFilter" runat="server" visible="false">
            <asp:Label ID="Label1" runat="server" Text="Number of entries" />
            <asp:TextBox ID="txtNbrItems" runat="server" Text="20" />
            <asp:Button ID="btnLoad" runat="server" Text="Load" />
            <asp:GridView ID="gridLog" runat="server" />
        </div>
    </form>
</body>
</html>
