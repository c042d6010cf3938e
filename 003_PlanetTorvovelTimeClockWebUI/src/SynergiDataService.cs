/*
 * Implements ISynergiDataService by returning the site structure item lists that EnergyMethods
 * produces for a site, with no processing of its own.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SynergiDataService : ISynergiDataService
    {
        #region Energy SiteStructureItem Methods

        public List<SiteStructureItem> SelectEmsSiteStructureItems(int siteId)
        {
            var list = EnergyMethods.SelectEmsSiteStructureItems(siteId);
            return list;
        }

        /// <summary>
        /// utilityTypeInt is passed on unchanged as an int; no conversion to an enum happens here.
        /// </summary>
        public List<SiteStructureItem> SelectEnergyCentres(int siteId, int utilityTypeInt)
        {
            return EnergyMethods.SelectEnergyCentres(siteId, utilityTypeInt);
        }

        public List<SiteStructureItem> SelectEmsCentres(int siteId)
        {
            return EnergyMethods.SelectEmsCentres(siteId);
        }

        #endregion
    }
}
