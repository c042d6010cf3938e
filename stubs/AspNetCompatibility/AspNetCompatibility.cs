// Host glue for Mono, standing in for what IIS does in WCF's ASP.NET compatibility mode, which
// Mono accepts in the configuration but ignores: its service operations would see no
// HttpContext.Current and no Session. SessionServiceHandlerFactory wraps Mono's own .svc handler
// factory so that each service request acquires session state; AspNetContextBehavior (registered
// as the service behaviour "aspNetContext") sets HttpContext.Current to the request's context
// and the thread's culture to the one the globalization section names around each operation.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;

namespace Planet.Torvovel.TimeClock.Web.Host
{
    /// <summary>
    /// The .svc handler factory: Mono's own, with handlers that require session state.
    /// </summary>
    public class SessionServiceHandlerFactory : IHttpHandlerFactory
    {
        readonly IHttpHandlerFactory inner = (IHttpHandlerFactory)Activator.CreateInstance(
            typeof(ServiceHost).Assembly.GetType("System.ServiceModel.Channels.SvcHttpHandlerFactory", true), true);

        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            return new SessionHandler(inner.GetHandler(context, requestType, url, pathTranslated));
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
            SessionHandler session = handler as SessionHandler;
            inner.ReleaseHandler(session == null ? handler : session.Inner);
        }

        class SessionHandler : IHttpHandler, IRequiresSessionState
        {
            public readonly IHttpHandler Inner;

            public SessionHandler(IHttpHandler inner)
            {
                Inner = inner;
            }

            public bool IsReusable
            {
                get { return false; }
            }

            public void ProcessRequest(HttpContext context)
            {
                Inner.ProcessRequest(context);
            }
        }
    }

    /// <summary>
    /// Sets HttpContext.Current, for the time of each operation, to the ASP.NET context of the
    /// request that Mono's channel carries, and the culture to the one the request's own thread
    /// has under IIS: that of the globalization section.
    /// </summary>
    public class AspNetContextBehavior : BehaviorExtensionElement, IServiceBehavior
    {
        public override Type BehaviorType
        {
            get { return typeof(AspNetContextBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new AspNetContextBehavior();
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers)
            {
                foreach (EndpointDispatcher endpoint in channelDispatcher.Endpoints)
                {
                    foreach (DispatchOperation operation in endpoint.DispatchRuntime.Operations)
                    {
                        operation.CallContextInitializers.Add(new ContextInitializer());
                    }
                }
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        class ContextInitializer : ICallContextInitializer
        {
            const BindingFlags Internal = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
            {
                object[] previous = { HttpContext.Current, Thread.CurrentThread.CurrentCulture, Thread.CurrentThread.CurrentUICulture };
                HttpContext.Current = RequestContextOf(OperationContext.Current) ?? HttpContext.Current;
                GlobalizationSection globalization = (GlobalizationSection)WebConfigurationManager.GetSection("system.web/globalization");
                Thread.CurrentThread.CurrentCulture = new CultureInfo(globalization.Culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(globalization.UICulture);
                return previous;
            }

            public void AfterInvoke(object correlationState)
            {
                object[] previous = (object[])correlationState;
                HttpContext.Current = (HttpContext)previous[0];
                Thread.CurrentThread.CurrentCulture = (CultureInfo)previous[1];
                Thread.CurrentThread.CurrentUICulture = (CultureInfo)previous[2];
            }

            /// <summary>The HttpContext behind Mono's request context, if the request came through ASP.NET.</summary>
            static HttpContext RequestContextOf(OperationContext operation)
            {
                object request = operation == null ? null : operation.RequestContext;
                object info = Property(request, "Context");
                return Property(info, "Source") as HttpContext;
            }

            static object Property(object target, string name)
            {
                PropertyInfo property = target == null ? null : target.GetType().GetProperty(name, Internal);
                return property == null ? null : property.GetValue(target, null);
            }
        }
    }
}
