<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>TimeClock - Sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Login ID="Login1" runat="server" MembershipProvider="SimpleProvider" DestinationPageUrl="~/Default.aspx" />
    </form>
</body>
</html>
