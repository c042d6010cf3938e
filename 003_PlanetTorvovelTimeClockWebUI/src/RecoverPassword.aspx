<%@ Page Language="C#" Inherits="Planet.Torvovel.TimeClock.Web.UI.RecoverPassword" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>TimeClock - Recover password</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:PasswordRecovery ID="RecoverPwd" runat="server" MembershipProvider="SimpleProvider" OnSendingMail="RecoverPwd_SendingMail">
            <MailDefinition BodyFileName="~/EmailTemplates/RecoverPassword.txt" Subject="Your password has been reset..." />
        </asp:PasswordRecovery>
    </form>
</body>
</html>
