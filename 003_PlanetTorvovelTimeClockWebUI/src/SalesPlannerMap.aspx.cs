/*
 * Page class with an empty load handler and no other server-side behaviour.
 */
namespace Planet.Torvovel.TimeClock.Web.UI
{
    using System;

    public class SalesPlannerMap : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
