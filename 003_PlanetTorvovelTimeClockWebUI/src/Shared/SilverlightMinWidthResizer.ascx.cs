/*
 * Code-behind for a user control; it adds no server-side behaviour, since Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Planet.Torvovel.TimeClock.Web.UI.Shared
{
    public partial class SilverlightMinWidthResizer : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
