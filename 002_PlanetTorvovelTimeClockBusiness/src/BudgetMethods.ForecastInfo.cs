/*
 * Builds a four-level forecast or extra-info tree (roster centre, centre, subcentre, microcentre)
 * from four flat lists read through DataLayer with the same filters. Each child is attached to its
 * parent by matching its parent id. The rows are flagged read-only, and then
 * ResetForecastBalanceRow or ResetExtraInfoBalanceRow is called bottom-up on each level's balance
 * row. It is handed the balance row's siblings and their parent row. The roster-centre lists are
 * then returned with their children filled in.
 */
using System;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public partial class BudgetMethods
    {
        /// <summary>
        /// Children are matched by parent id only, so a subcentre is attached to every centre that
        /// has the same CentreId. Each Where scans the whole child list, once per parent.
        /// </summary>
        public static List<DCForecastRC> ListDCForecastInfo(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId,
            int? microCentreId, DateTime dateStart, string periodType)
        {
            var db = new DataLayer();
            var rc = db.ListDCForecastRosterCentre(organisationId, siteId, rosterCentreId, dateStart, periodType);
            var centre = db.ListDCForecastCentre(organisationId, siteId, rosterCentreId, centreId, dateStart, periodType);
            var sc = db.ListDCForecastSubCentre(organisationId, siteId, rosterCentreId, centreId, subcentreId, dateStart, periodType);
            var mc = db.ListDCForecastMicroCentre(organisationId, siteId, rosterCentreId, centreId, subcentreId, microCentreId, dateStart, periodType);

            var result = new List<DCForecast>();

            // Every roster-centre row, including the grand total and balance rows, goes into
            // result, which becomes the sibling list for the final reset.
            foreach (var rcItem in rc)
            {
                result.Add(rcItem);
                rcItem.DCForecastCentres = centre.Where(c => c.RCId == rcItem.RCId).ToList();
                // An RCId of -1 marks the grand total row. It and any balance row are read-only,
                // so their centres never get a centre-level reset.
                rcItem.ReadOnly = rcItem.RCIsBalance || rcItem.RCId == -1;

                var centreRows = new List<DCForecast>();
                foreach (var centreItem in rcItem.DCForecastCentres)
                {
                    centreRows.Add(centreItem);
                    centreItem.DCForecastSCs = sc.Where(row => row.CentreId == centreItem.CentreId).ToList();
                    // Centre rows are read-only only when they are balance rows; they are not
                    // read-only merely because their roster centre is.
                    centreItem.ReadOnly = centreItem.CentreIsBalance;

                    var subcentreRows = new List<DCForecast>();
                    foreach (var scItem in centreItem.DCForecastSCs)
                    {
                        subcentreRows.Add(scItem);
                        scItem.DCForecastMCs = mc.Where(row => row.SCId == scItem.SCId).ToList();
                        scItem.ReadOnly = scItem.SCIsBalance;
                    }

                    // This runs after every subcentre of this centre has been attached, so the
                    // reset sees the complete sibling list. Count is checked before First, so a
                    // centre without a balance subcentre is skipped rather than throwing. If
                    // several subcentres are flagged as balance, only the first is passed.
                    if (!centreItem.ReadOnly && centreItem.DCForecastSCs.Count(row => row.SCIsBalance) > 0)
                    {
                        var subcentreBalanceRow = centreItem.DCForecastSCs.First(row => row.SCIsBalance);
                        ResetForecastBalanceRow(subcentreRows, subcentreBalanceRow, centreItem);
                    }
                }

                // This runs after the centre loop, so each centre's own subcentre reset has
                // already happened. The order is bottom-up: subcentre, then centre, then roster
                // centre.
                if (!rcItem.ReadOnly && rcItem.DCForecastCentres.Count(row => row.CentreIsBalance) > 0)
                {
                    var centreBalanceRow = rcItem.DCForecastCentres.First(row => row.CentreIsBalance);
                    ResetForecastBalanceRow(centreRows, centreBalanceRow, rcItem);
                }
            }

            // First throws InvalidOperationException if the data has no row with RCId -1 or no
            // roster balance row. Both rows must therefore always be present.
            var grandTotalRow = rc.First(row => row.RCId == -1);
            var rostderBalanceRow = rc.First(row => row.RCIsBalance);
            // The roster-level reset runs last and is given the grand total row as the parent.
            ResetForecastBalanceRow(result, rostderBalanceRow, grandTotalRow);

            // The rc list is returned, not result. It holds the same objects, now carrying their
            // child lists and ReadOnly flags.
            return rc;
        }

        /// <summary>
        /// Mirrors ListDCForecastInfo step for step, but uses the extra-info lists and
        /// ResetExtraInfoBalanceRow.
        /// </summary>
        public static List<DCExtraInfoRC> ListDCExtraInfo(int organisationId, int siteId, int? rosterCentreId, int? centreId, int? subcentreId,
            int? microCentreId, DateTime dateStart, string periodType)
        {
            var db = new DataLayer();
            var rc = db.ListDCExtraInfoRosterCentre(organisationId, siteId, rosterCentreId, dateStart, periodType);
            var centre = db.ListDCExtraInfoCentre(organisationId, siteId, rosterCentreId, centreId, dateStart, periodType);
            var sc = db.ListDCExtraInfoSubCentre(organisationId, siteId, rosterCentreId, centreId, subcentreId, dateStart, periodType);
            var mc = db.ListDCExtraInfoMicroCentre(organisationId, siteId, rosterCentreId, centreId, subcentreId, microCentreId, dateStart, periodType);

            var result = new List<DCExtraInfo>();

            foreach (var rcItem in rc)
            {
                result.Add(rcItem);
                rcItem.DCExtraInfoCentres = centre.Where(c => c.RCId == rcItem.RCId).ToList();
                rcItem.ReadOnly = rcItem.RCIsBalance || rcItem.RCId == -1;

                var centreRows = new List<DCExtraInfo>();
                foreach (var centreItem in rcItem.DCExtraInfoCentres)
                {
                    centreRows.Add(centreItem);
                    centreItem.DCExtraInfoSCs = sc.Where(row => row.CentreId == centreItem.CentreId).ToList();
                    centreItem.ReadOnly = centreItem.CentreIsBalance;

                    var subcentreRows = new List<DCExtraInfo>();
                    foreach (var scItem in centreItem.DCExtraInfoSCs)
                    {
                        subcentreRows.Add(scItem);
                        scItem.DCExtraInfoMCs = mc.Where(row => row.SCId == scItem.SCId).ToList();
                        scItem.ReadOnly = scItem.SCIsBalance;
                    }

                    // The same guard applies: the subcentre balance row is reset only when the
                    // centre is editable and a balance subcentre exists.
                    if (!centreItem.ReadOnly && centreItem.DCExtraInfoSCs.Count(row => row.SCIsBalance) > 0)
                    {
                        var subcentreBalanceRow = centreItem.DCExtraInfoSCs.First(row => row.SCIsBalance);
                        ResetExtraInfoBalanceRow(subcentreRows, subcentreBalanceRow, centreItem);
                    }
                }

                if (!rcItem.ReadOnly && rcItem.DCExtraInfoCentres.Count(row => row.CentreIsBalance) > 0)
                {
                    var centreBalanceRow = rcItem.DCExtraInfoCentres.First(row => row.CentreIsBalance);
                    ResetExtraInfoBalanceRow(centreRows, centreBalanceRow, rcItem);
                }
            }

            // As above, this needs both a grand total row (RCId -1) and a roster balance row, or
            // First throws.
            var grandTotalRow = rc.First(row => row.RCId == -1);
            var rostderBalanceRow = rc.First(row => row.RCIsBalance);
            ResetExtraInfoBalanceRow(result, rostderBalanceRow, grandTotalRow);

            return rc;
        }
    }
}
