/*
 * Builds the ordered list of forecast sale rows for a budget view. AddVirtualOthers copies centre
 * and sub-centre rows into the result list in input order and, after each centre that has
 * sub-centre rows, appends a balancing OTHER row that CreateVirtualOther computes from rows
 * already in that list. AddRosterCentres then inserts each roster centre row ahead of the first
 * result row with the same RosterCentreId. CreateVirtualOther reads the result list, so
 * AddVirtualOthers calls it only after all of a centre's rows have been added.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Common;
using System.Data.SqlClient;
using Planet.Torvovel.TimeClock.Common.Enums;


namespace Planet.Torvovel.TimeClock.Business
{
    public partial class BudgetMethods
    {
        /// <summary>
        /// Treats each run of consecutive rows with the same CentreId as one centre: the first row
        /// of the run is the centre, and any further rows are its sub-centres. The input must
        /// therefore be sorted so that a centre's rows are adjacent, or a centre that reappears
        /// later starts a new run.
        /// </summary>
        private static void AddVirtualOthers(List<DCForecastSale> resultList, List<DCForecastSale> centreSubCentreList)
        {
            // Starts at 0, so a first row whose CentreId is 0 is counted as a sub-centre of a
            // centre that was never recorded.
            int lastCentreId = 0;
            DCForecastSale lastCentre = null;
            bool centreHasSubCentres = false;

            foreach (DCForecastSale subcc in centreSubCentreList)
            {
                // A change of CentreId ends the previous run and starts a new one.
                if (lastCentreId != subcc.CentreId)
                {
                    if (lastCentre != null)
                    {
                        if (centreHasSubCentres)
                        {
                            // Runs before the new centre's row is added, so the OTHER row lands
                            // directly after the previous centre's last sub-centre.
                            DCForecastSale other = CreateVirtualOther(lastCentre, resultList);

                            if (other != null)
                            {
                                resultList.Add(other);
                            }
                        }
                    }

                    lastCentreId = subcc.CentreId;
                    lastCentre = subcc;
                    centreHasSubCentres = false;
                }
                else
                {
                    // A repeat of the same CentreId means the current centre has at least one
                    // sub-centre row.
                    centreHasSubCentres = true;
                }

                // Each input row is copied once, whether it is a centre or a sub-centre.
                resultList.Add(subcc);
            }
            // The loop only closes a run when the next one starts, so the last centre is closed
            // here.
            if (lastCentre != null)
            {
                if (centreHasSubCentres)
                {
                    DCForecastSale other = CreateVirtualOther(lastCentre, resultList);

                    if (other != null)
                    {
                        resultList.Add(other);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the result list holds no row of type Others for the centre, and no
        /// OTHER row is then added. The sum counts every such row with that CentreId, including the
        /// centre's own row if its type is Others.
        /// </summary>
        private static DCForecastSale CreateVirtualOther(DCForecastSale company, List<DCForecastSale> resultList)
        {
            // Grouping by CentreId after filtering on one CentreId gives at most one group, so
            // FirstOrDefault yields either that single balance row or null.
            DCForecastSale result = (from total in
                                         (from d in resultList
                                          where
                                              d.DistributionChannelType == DistributionChannelType.Others
                                              && d.CentreId == company.CentreId
                                          group d by d.CentreId
                                         )
                                     select new DCForecastSale
                                     {
                                         // Each NbrRoomN is what is left of the centre's count
                                         // after the Others rows, and each RateN is the weighted
                                         // rate of that remainder. For example, a centre with 100
                                         // rooms at 50 and Others rows totalling 60 rooms at 40
                                         // gives 40 rooms at (5000 − 2400) / 40 = 65. When the
                                         // remainder is 0, the rate is set to 0 to avoid dividing
                                         // by zero.
                                         RosterCentreId = company.RosterCentreId,
                                         RosterCentreName = company.RosterCentreName,
                                         RosterCentreDisplayIndex = company.RosterCentreDisplayIndex,
                                         CentreId = company.CentreId,
                                         CentreName = company.CentreName,
                                         CentreDisplayIndex = company.CentreDisplayIndex,
                                         SubCentreId = 1,
                                         SubCentreName = string.Format("OTHER ({0})", company.CentreName),
                                         SubCentreDisplayIndex = 1,
                                         IsBalance = true,
                                         NbrRoom1 = company.NbrRoom1 - total.Sum(i => i.NbrRoom1),//first sum the total so that it sums all the items in the group, then the total group.sum
                                         NbrRoom2 = company.NbrRoom2 - total.Sum(i => i.NbrRoom2),
                                         NbrRoom3 = company.NbrRoom3 - total.Sum(i => i.NbrRoom3),
                                         NbrRoom4 = company.NbrRoom4 - total.Sum(i => i.NbrRoom4),
                                         NbrRoom5 = company.NbrRoom5 - total.Sum(i => i.NbrRoom5),
                                         NbrRoom6 = company.NbrRoom6 - total.Sum(i => i.NbrRoom6),
                                         NbrRoom7 = company.NbrRoom7 - total.Sum(i => i.NbrRoom7),
                                         NbrRoom8 = company.NbrRoom8 - total.Sum(i => i.NbrRoom8),
                                         NbrRoom9 = company.NbrRoom9 - total.Sum(i => i.NbrRoom9),
                                         NbrRoom10 = company.NbrRoom10 - total.Sum(i => i.NbrRoom10),
                                         NbrRoom11 = company.NbrRoom11 - total.Sum(i => i.NbrRoom11),
                                         NbrRoom12 = company.NbrRoom12 - total.Sum(i => i.NbrRoom12),
                                         Rate1 = (company.NbrRoom1 - total.Sum(i => i.NbrRoom1)) == 0 ? 0 : ((company.NbrRoom1 * company.Rate1) - total.Sum(i => i.Rate1 * i.NbrRoom1)) / (company.NbrRoom1 - total.Sum(i => i.NbrRoom1)),
                                         Rate2 = (company.NbrRoom2 - total.Sum(i => i.NbrRoom2)) == 0 ? 0 : ((company.NbrRoom2 * company.Rate2) - total.Sum(i => i.Rate2 * i.NbrRoom2)) / (company.NbrRoom2 - total.Sum(i => i.NbrRoom2)),
                                         Rate3 = (company.NbrRoom3 - total.Sum(i => i.NbrRoom3)) == 0 ? 0 : ((company.NbrRoom3 * company.Rate3) - total.Sum(i => i.Rate3 * i.NbrRoom3)) / (company.NbrRoom3 - total.Sum(i => i.NbrRoom3)),
                                         Rate4 = (company.NbrRoom4 - total.Sum(i => i.NbrRoom4)) == 0 ? 0 : ((company.NbrRoom4 * company.Rate4) - total.Sum(i => i.Rate4 * i.NbrRoom4)) / (company.NbrRoom4 - total.Sum(i => i.NbrRoom4)),
                                         Rate5 = (company.NbrRoom5 - total.Sum(i => i.NbrRoom5)) == 0 ? 0 : ((company.NbrRoom5 * company.Rate5) - total.Sum(i => i.Rate5 * i.NbrRoom5)) / (company.NbrRoom5 - total.Sum(i => i.NbrRoom5)),
                                         Rate6 = (company.NbrRoom6 - total.Sum(i => i.NbrRoom6)) == 0 ? 0 : ((company.NbrRoom6 * company.Rate6) - total.Sum(i => i.Rate6 * i.NbrRoom6)) / (company.NbrRoom6 - total.Sum(i => i.NbrRoom6)),
                                         Rate7 = (company.NbrRoom7 - total.Sum(i => i.NbrRoom7)) == 0 ? 0 : ((company.NbrRoom7 * company.Rate7) - total.Sum(i => i.Rate7 * i.NbrRoom7)) / (company.NbrRoom7 - total.Sum(i => i.NbrRoom7)),
                                         Rate8 = (company.NbrRoom8 - total.Sum(i => i.NbrRoom8)) == 0 ? 0 : ((company.NbrRoom8 * company.Rate8) - total.Sum(i => i.Rate8 * i.NbrRoom8)) / (company.NbrRoom8 - total.Sum(i => i.NbrRoom8)),
                                         Rate9 = (company.NbrRoom9 - total.Sum(i => i.NbrRoom9)) == 0 ? 0 : ((company.NbrRoom9 * company.Rate9) - total.Sum(i => i.Rate9 * i.NbrRoom9)) / (company.NbrRoom9 - total.Sum(i => i.NbrRoom9)),
                                         Rate10 = (company.NbrRoom10 - total.Sum(i => i.NbrRoom10)) == 0 ? 0 : ((company.NbrRoom10 * company.Rate10) - total.Sum(i => i.Rate10 * i.NbrRoom10)) / (company.NbrRoom10 - total.Sum(i => i.NbrRoom10)),
                                         Rate11 = (company.NbrRoom11 - total.Sum(i => i.NbrRoom11)) == 0 ? 0 : ((company.NbrRoom11 * company.Rate11) - total.Sum(i => i.Rate11 * i.NbrRoom11)) / (company.NbrRoom11 - total.Sum(i => i.NbrRoom11)),
                                         Rate12 = (company.NbrRoom12 - total.Sum(i => i.NbrRoom12)) == 0 ? 0 : ((company.NbrRoom12 * company.Rate12) - total.Sum(i => i.Rate12 * i.NbrRoom12)) / (company.NbrRoom12 - total.Sum(i => i.NbrRoom12))
                                     }).FirstOrDefault();

            return result;
        }

        /// <summary>
        /// Inserts each roster row in front of its first matching result row. This assumes
        /// rosterList follows the same order as resultList. For example, [A1, A2, B1] with roster
        /// [A, B] becomes [A, A1, A2, B, B1].
        /// </summary>
        private static void AddRosterCentres(List<DCForecastSale> resultList, List<DCForecastSale> rosterList)
        {
            int index = 0, idStart = 0;

            foreach (var rc in rosterList)
            {
                // The search starts at the last insert position, so roster centres that appear
                // earlier in resultList than idStart are not found.
                index = resultList.FindIndex(idStart, crc => crc.RosterCentreId == rc.RosterCentreId);

                if (index >= 0)
                {
                    // The roster row just inserted sits at this index. A later roster row with the
                    // same RosterCentreId would therefore be found here and placed ahead of it.
                    idStart = index;

                    resultList.Insert(index, rc);
                }
                else
                {
                    // If no row matches from idStart onward, the roster row goes to the end of the
                    // list.
                    resultList.Add(rc);
                }
            }
        }
    }
}
