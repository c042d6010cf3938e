using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Runs the service classes as the web application hosts them: a request of a signed-in
    /// user, with the tests' configuration read as the application's Web.config.
    /// </summary>
    static class Hosting
    {
        /// <summary>
        /// Makes the test domain look like the web application's to ASP.NET before anything reads
        /// the configuration: its root is the tests' folder, whose Web.config is the tests'
        /// App.config, so the configuration stays the same once a test sets HttpContext.Current.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/");
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appId", "timeclock-tests");
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
        }

        /// <summary>A request of the signed-in user, as ASP.NET hands it to the services.</summary>
        internal static void SignIn(string userName)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/TimeClockMembershipService.svc", ""), new HttpResponse(TextWriter.Null))
            {
                User = new GenericPrincipal(new GenericIdentity(userName ?? string.Empty), new string[0])
            };
        }

        /// <summary>A request for the application's root, which maps virtual paths into the tests' folder.</summary>
        internal class RootRequest : SimpleWorkerRequest
        {
            public RootRequest() : base("/", AppDomain.CurrentDomain.BaseDirectory, "", "", TextWriter.Null)
            {
            }

            public override string MapPath(string path)
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.TrimStart('~', '/'));
            }
        }

        /// <summary>A request for the application's root, for what maps paths of the site.</summary>
        internal static void RequestRoot()
        {
            HttpContext.Current = new HttpContext(new RootRequest());
        }
    }
}
