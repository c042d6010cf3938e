/*
 * Reads energy sales, delivered energy and the centre structures they belong to for one site,
 * shaping the results into chart items or site-structure trees. Each public method creates a new
 * DataLayer, runs one or more queries and either projects the rows into DateValueItem objects or
 * passes centre and sub-centre lists to Factory.CreateSiteStructureHierarchy. Sales queries branch
 * on the requested structure level, and delivered-energy queries can repeat the same date range
 * for earlier years. No state is shared between calls, so the methods can be called in any order.
 */
namespace Planet.Torvovel.TimeClock.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Enums = Planet.Torvovel.TimeClock.Common.Enums;
    using Planet.Torvovel.TimeClock.Common;
    using Planet.Torvovel.TimeClock.Data;

    public static class EnergyMethods
    {
        /// <summary>
        /// Picks the centre or sub-centre query from structureLevel and returns a LINQ query over
        /// its rows, so the projection below runs only when the caller enumerates the result, and
        /// runs again on each enumeration.
        /// </summary>
        public static IEnumerable<DateValueItem> SelectEnergySales(
            int siteId, DateTime dateStart, DateTime dateEnd, string subCentreIdList, string centreIdList, Enums.SiteStructureLevel structureLevel, string transactionTypeIds)
        {
            bool isCentreLevel = structureLevel == Enums.SiteStructureLevel.CENTRE;

            IEnumerable<NamedSale> namedSale = isCentreLevel ?
                        SelectEnergySalesAtCentre(siteId, dateStart, dateEnd, centreIdList, transactionTypeIds) : 
                        SelectEnergySalesAtSubCentre(siteId, dateStart, dateEnd, subCentreIdList, transactionTypeIds);

            var dateValueItemList = from dataSourceItem in namedSale
                                    select new DateValueItem
                                    {
                                        // At centre level the Id comes from CentreId, and at any
                                        // other level from SubCentreId; that value, Total and
                                        // Quantity are read through .Value, so a row with a null
                                        // there throws InvalidOperationException during
                                        // enumeration rather than here.
                                        Id = (isCentreLevel ? dataSourceItem.CentreId : dataSourceItem.SubCentreId.Value),
                                        Name = dataSourceItem.Name,
                                        TypeId = dataSourceItem.TransactionTypeId,
                                        Date = dataSourceItem.DateOfSaleStart,
                                        DisplayDate = dataSourceItem.DisplayDate,
                                        Value1 = dataSourceItem.Total.Value,
                                        Value2 = dataSourceItem.Quantity.Value.ToDouble()
                                    };
            return dateValueItemList;
        }

        private static IEnumerable<NamedSale> SelectEnergySalesAtCentre(
            int siteId, DateTime dateStart, DateTime dateEnd, string centreIdList, string transactionTypeIds)
        {
            IEnumerable<NamedSale> namedSale =
                new DataLayer().ListSalesTotalAtCentre(
                siteId, centreIdList, dateStart, dateEnd, false, true, transactionTypeIds);
            return namedSale;
        }

        private static IEnumerable<NamedSale> SelectEnergySalesAtSubCentre(
            int siteId, DateTime dateStart, DateTime dateEnd, string subCentreIdList, string transactionTypeIds)
        {
            IEnumerable<NamedSale> namedSale =
                new DataLayer().ListSalesTotalAtSubCentre(
                siteId, subCentreIdList, dateStart, dateEnd, transactionTypeIds);
            return namedSale;
        }

        /// <summary>
        /// Same projection as SelectEnergySales, but always keyed on SubCentreId and without a
        /// TypeId; the list is fetched eagerly while the projection is still deferred.
        /// </summary>
        public static IEnumerable<DateValueItem> ListEmsSalesTotalAtSubCentre(int siteId, string subCentreIdList, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            List<NamedSale> namedSale = new DataLayer().ListEmsSalesTotalAtSubCentre(siteId, subCentreIdList, dateStart, dateEnd, dateGroupType);

            var dateValueItemList = from dataSourceItem in namedSale
                                    select new DateValueItem
                                    {
                                        Id = dataSourceItem.SubCentreId.Value,
                                        Name = dataSourceItem.Name,
                                        Date = dataSourceItem.DateOfSaleStart,
                                        DisplayDate = dataSourceItem.DisplayDate,
                                        Value1 = dataSourceItem.Total.Value,
                                        Value2 = dataSourceItem.Quantity.Value.ToDouble()
                                    };
            return dateValueItemList;
        }

        public static List<Centre> ListEnergyCentres(int siteId, Enums.UtilityType utilityType)
        {
            var dataLayer = new DataLayer();
            // Electricity selects roster centre 221 and every other utility type selects 295;
            // ListEnergySubCentres repeats this choice, so the two must change together or the
            // centre and sub-centre lists come from different roster centres.
            Int32 rosterCentreId = utilityType == Enums.UtilityType.Electricity ? 221 : 295;

            var centreList = dataLayer.ListCentreByRosterCentre(rosterCentreId, false, true, siteId, null);
            return centreList;
        }

        public static List<SubCentre> ListEnergySubCentres(int siteId, Enums.UtilityType utilityType)
        {
            var dataLayer = new DataLayer();

            Int32 rosterCentreId = utilityType == Enums.UtilityType.Electricity ? 221 : 295;
            var subCentreList = dataLayer.ListSubCentre(rosterCentreId, siteId);
            return subCentreList;
        }

        private static IEnumerable<SubCentre> ListEmsSubCentre(int siteId)
        {
            var dataLayer = new DataLayer();
            return dataLayer.ListEmsSubCentre(siteId);
        }

        private static IEnumerable<Centre> ListEmsCentre(int siteId)
        {
            var dataLayer = new DataLayer();
            return dataLayer.ListEmsCentre(siteId);
        }

        /// <summary>
        /// Builds the tree from separate centre and sub-centre lists, whereas
        /// SelectEmsSiteStructureItems builds it from flat structure lines with RosterCentre as the
        /// top level.
        /// </summary>
        public static List<SiteStructureItem> SelectEmsCentres(int siteId)
        {
            var emsCentres = ListEmsCentre(siteId);
            var emsSubCentres = ListEmsSubCentre(siteId);

            return Factory.CreateSiteStructureHierarchy(emsCentres, emsSubCentres);
        }

        public static List<SiteStructureItem> SelectEmsSiteStructureItems(int siteId)
        {
            var dataLayer = new DataLayer();
            var siteStructureLines = dataLayer.SelectEmsSiteStructure(siteId);

            return Factory.CreateSiteStructureHierarchy(siteStructureLines, Enums.SiteStructureLevel.RosterCentre);
        }

        /// <summary>
        /// Rows for the requested range come first, followed by one block per earlier year, all in
        /// the single list returned.
        /// </summary>
        public static IEnumerable<DateValueItem> SelectEnergyDelivered(int siteId, DateTime dateStartUtc, DateTime dateEndUtc, int dateGroupType, int historicYears)
        {
            var dataLayer = new DataLayer();
            List<DateValueItem> namedSale = dataLayer.SelectEnergyDelivered(siteId, dateStartUtc, dateEndUtc, dateGroupType);

            //Load any historic data
            for (int i = 1; i <= historicYears; i++)
            {
                namedSale.AddRange(dataLayer.SelectEnergyDelivered(siteId, dateStartUtc.AddYears(-1 * i), dateEndUtc.AddYears(-1 * i), dateGroupType));
            }

            return namedSale;
        }

        public static List<SiteStructureItem> SelectEnergyCentres(int siteId, int utilityTypeInt)
        {
            // The integer arrives from the caller and is converted to the enum here before the
            // same utility type drives both the centre and sub-centre queries.
            var utilityType = Enum<Enums.UtilityType>.Parse(utilityTypeInt);
            var centreList = ListEnergyCentres(siteId, utilityType);
            var subCentreList = ListEnergySubCentres(siteId, utilityType);
            return Factory.CreateSiteStructureHierarchy(centreList, subCentreList);
        }
    }
}
