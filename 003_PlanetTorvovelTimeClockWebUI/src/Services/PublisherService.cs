/*
 * WCF service that lists publishers and their per-site assignments and parameters, and saves site
 * publisher records together with their parameters. Each call goes unchanged to PublisherMethods.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using System.ServiceModel.Activation;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PublisherService
    {
        [OperationContract]
        public List<Publisher> ListPublisher()
        {
            return PublisherMethods.ListPublisher();
        }

        [OperationContract]
        public List<SitePublisher> ListSitePublisher(int organisationId)
        {
            return PublisherMethods.ListSitePublisher(organisationId);
        }

        /// <summary>
        /// The whole list goes to PublisherMethods in one call; nothing here checks it or splits it
        /// up.
        /// </summary>
        [OperationContract]
        public void SaveSitePublisherAndParameterList(List<SitePublisher> records)
        {
            PublisherMethods.SaveSitePublisherAndParameterList(records);
        }

        /// <summary>
        /// siteId may be null, while the publisher and organisation ids are required.
        /// </summary>
        [OperationContract]
        public List<SitePublisherParameter> ListSitePublisherParameter(int publisher, int organisationId, int? siteId)
        {
            return PublisherMethods.ListSitePublisherParameter(publisher, organisationId, siteId);
         }        
    }
}
