/*
 * Static page-level entry points that pass a site-specific import or a financials completion run
 * straight to RevenueMethods.
 */
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    public class SiteImportPageMethods
    {
        public static void RunSiteImport(int siteId, CompleteFinancialsParams cfParams)
        {
            RevenueMethods.MyobSiteSpecificImport(siteId);
        }

        public static void RunCompleteFinancials(CompleteFinancialsParams cfParams)
        {
            RevenueMethods.CompleteFinancials(cfParams);
        }
    }
}
