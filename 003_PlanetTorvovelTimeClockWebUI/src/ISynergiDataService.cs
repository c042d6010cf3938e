/*
 * Defines a WCF service contract with three operations, each returning lists of site-structure
 * items for a site id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI {
    /// <summary>
    /// Client and service must agree on this contract namespace for messages to match.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    public interface ISynergiDataService
    {
        //Site Structure
        [OperationContract]
        List<SiteStructureItem> SelectEmsSiteStructureItems(int siteId);

        [OperationContract]
        List<SiteStructureItem> SelectEnergyCentres(int siteId, int utilityTypeInt);

        [OperationContract]
        List<SiteStructureItem> SelectEmsCentres(int siteId);
    }
}
