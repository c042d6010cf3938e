/*
 * Code-behind page class whose only member handles a password recovery control's SendingMail event
 * and leaves the message unchanged.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls.Expressions;

namespace Planet.Torvovel.TimeClock.Web.UI
{
     public class RecoverPassword : Page
    {
        protected void RecoverPwd_SendingMail(object sender, MailMessageEventArgs e)
        {
        }
    }

}
