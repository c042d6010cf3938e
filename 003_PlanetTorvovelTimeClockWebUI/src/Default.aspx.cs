/*
 * Code-behind for the default page, whose markup hosts a Silverlight control; Page_Load does
 * nothing.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Business;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    public partial class DefaultPage : System.Web.UI.Page
    {
        
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
