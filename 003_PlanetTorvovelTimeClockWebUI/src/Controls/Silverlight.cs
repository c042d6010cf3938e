using System.Web.UI;
using System.Web.UI.WebControls;

namespace Planet.Torvovel.TimeClock.Web.UI.Controls
{
    /// <summary>
    /// Hosts the Silverlight client: renders the plug-in's object tag for the application package
    /// that Source names.
    /// </summary>
    public class Silverlight : WebControl
    {
        public Silverlight() : base(HtmlTextWriterTag.Object)
        {
        }

        /// <summary>The path of the application package (.xap).</summary>
        public string Source { get; set; }

        /// <summary>The oldest plug-in version that runs the package.</summary>
        public string MinimumVersion { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute("data", "data:application/x-silverlight-2,");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "application/x-silverlight-2");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            RenderParam(writer, "source", ResolveUrl(Source ?? string.Empty));
            RenderParam(writer, "minRuntimeVersion", MinimumVersion);
            RenderParam(writer, "autoUpgrade", "true");
        }

        static void RenderParam(HtmlTextWriter writer, string name, string value)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, name);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, value ?? string.Empty);
            writer.RenderBeginTag("param");
            writer.RenderEndTag();
        }
    }
}
