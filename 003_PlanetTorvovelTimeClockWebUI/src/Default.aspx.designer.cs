namespace Planet.Torvovel.TimeClock.Web.UI
{
    public partial class DefaultPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Planet.Torvovel.TimeClock.Web.UI.Controls.Silverlight silverlightControlHost;
    }
}
