/*
 * Hooks the ASP.NET application lifecycle. Settings are cached once at startup. Each page request
 * gets a handler that moves any X-UA-Compatible meta tag to the front of the head just before
 * rendering. Unhandled errors are logged with the request URL and then cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.SessionState;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {            
            TimeClockSettings.CacheSettings();
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs for every request before its handler. Only Page handlers get the PreRenderComplete
        /// hook, so requests for other handlers pass through untouched.
        /// </summary>
        void Application_PreRequestHandlerExecute(object src, EventArgs e)
        {
            Page p = Context.Handler as Page;

            if (p != null)
            {
                p.PreRenderComplete += (object sender, EventArgs ee) =>
                {
                    Page page = sender as Page;
                    // Header is null when the page has no server-side head element, and in that
                    // case nothing is moved.
                    if (page.Header != null)
                    {
                        var headerControl =
                            page.Header.Controls
                                .Cast<Control>()
                                .FirstOrDefault(c => c is System.Web.UI.HtmlControls.HtmlMeta 
                                    && ((System.Web.UI.HtmlControls.HtmlMeta)c).HttpEquiv == "X-UA-Compatible");

                        if (headerControl != null)
                        {
                            page.Header.Controls.Remove(headerControl); 
                            // Removing and reinserting at index 0 places the tag ahead of every
                            // other head control, including scripts or stylesheets added during
                            // earlier page events.
                            page.Header.Controls.AddAt(0, headerControl);
                        }
                    }
                    
                };
            }
        }
        
        protected void Application_Error(object sender, EventArgs e)
        {
            Exception exc = Server.GetLastError();
            try
            {
                Logger.Instance.Error(Context.Request.Url.ToString(), exc);
                // ClearError comes after logging. If the logger throws, the empty catch skips
                // ClearError and ASP.NET's normal error handling still runs.
                Server.ClearError();
            }
            catch { }
        }  
    }
}
