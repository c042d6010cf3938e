/*
 * Recomputes a read-only balance row as the parent row minus the sum of every editable row,
 * separately for each of 12 months in three parallel sets of fields: the plain fields, the Last
 * fields and the Budget fields. For each month and set, the room count and the user total are
 * subtracted, and the balance rate is derived from those two differences. After that, the same
 * method fills the yearly room, user-total and rate figures on every row in the list, whether or
 * not a balance was computed. The work is done in place on the DCForecast objects passed in, and
 * nothing is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Planet.Torvovel.TimeClock.Common;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Business
{
    #region File Class
    public partial class BudgetMethods
    {
        #region ResetForcastBalanceRow
        /// <summary>
        /// The balance row is cleared first and marked read-only, and only then are the editable
        /// rows summed. The summing query runs after that flag is set, so a balance row that also
        /// sits in resultList is left out of its own total. The parent row's own figures are used
        /// only as the minuend. Whether the parent is counted among the summed rows depends only on
        /// its ReadOnly flag. resultList must not be null: the query and the final loop both
        /// enumerate it.
        /// </summary>
        private static void ResetForecastBalanceRow(List<DCForecast> resultList, DCForecast balanceRow, DCForecast parentRow)
        {
            // When either row is null, the whole balance step is skipped and the balance row is
            // left untouched. The yearly totals below still run for every row in resultList,
            // because that loop sits outside this check.
            if (parentRow != null && balanceRow != null)
            {
                // ReadOnly Row =  Value is Balance formular , Can not update 
                balanceRow.ReadOnly = true;
                // Reset Balance Forecast Row
                balanceRow.NbrRoom1 = balanceRow.NbrRoom2 = balanceRow.NbrRoom3 = balanceRow.NbrRoom4 = balanceRow.NbrRoom5 = balanceRow.NbrRoom6 = balanceRow.NbrRoom7 = balanceRow.NbrRoom8 = balanceRow.NbrRoom9 = balanceRow.NbrRoom10 = balanceRow.NbrRoom11 = balanceRow.NbrRoom12 = decimal.Zero;
                // Every monthly figure of the balance row is zeroed before the totals are taken.
                // If no editable rows exist, the later subtraction is skipped and the row ends as
                // all zeros, with no stale values from an earlier call. It does not end as a copy
                // of the parent.
                balanceRow.Rate1 = balanceRow.Rate2 = balanceRow.Rate3 = balanceRow.Rate4 = balanceRow.Rate5 = balanceRow.Rate6 = balanceRow.Rate7 = balanceRow.Rate8 = balanceRow.Rate9 = balanceRow.Rate10 = balanceRow.Rate11 = balanceRow.Rate12 = decimal.Zero;
                // The user totals must be cleared too, because each balance rate is later derived
                // from the user total and room count of the same month.
                balanceRow.UserTotal1 = balanceRow.UserTotal2 = balanceRow.UserTotal3 = balanceRow.UserTotal4 = balanceRow.UserTotal5 = balanceRow.UserTotal6 = balanceRow.UserTotal7 = balanceRow.UserTotal8 = balanceRow.UserTotal9 = balanceRow.UserTotal10 = balanceRow.UserTotal11 = balanceRow.UserTotal12 = decimal.Zero;
                // last year
                balanceRow.NbrRoom1Last = balanceRow.NbrRoom2Last = balanceRow.NbrRoom3Last = balanceRow.NbrRoom4Last = balanceRow.NbrRoom5Last = balanceRow.NbrRoom6Last = balanceRow.NbrRoom7Last = balanceRow.NbrRoom8Last = balanceRow.NbrRoom9Last = balanceRow.NbrRoom10Last = decimal.Zero;
                // Only months 1 to 10 of the Last set are cleared in this group of lines. Months
                // 11 and 12 of Last are cleared on the combined lines below, together with all
                // twelve Budget months. Together, these lines leave every month of all three sets
                // at zero.
                balanceRow.Rate1Last = balanceRow.Rate2Last = balanceRow.Rate3Last = balanceRow.Rate4Last = balanceRow.Rate5Last = balanceRow.Rate6Last = balanceRow.Rate7Last = balanceRow.Rate8Last = balanceRow.Rate9Last = balanceRow.Rate10Last = decimal.Zero;
                balanceRow.UserTotal1Last = balanceRow.UserTotal2Last = balanceRow.UserTotal3Last = balanceRow.UserTotal4Last = balanceRow.UserTotal5Last = balanceRow.UserTotal6Last = balanceRow.UserTotal7Last = balanceRow.UserTotal8Last = balanceRow.UserTotal9Last = balanceRow.UserTotal10Last = decimal.Zero;

                // Rate11- 12: last year and budget
                balanceRow.Rate11Last = balanceRow.Rate12Last = balanceRow.Rate1Budget = balanceRow.Rate2Budget = balanceRow.Rate3Budget = balanceRow.Rate4Budget = balanceRow.Rate5Budget = balanceRow.Rate6Budget = balanceRow.Rate7Budget = balanceRow.Rate8Budget = balanceRow.Rate9Budget = balanceRow.Rate10Budget = balanceRow.Rate11Budget = balanceRow.Rate12Budget = decimal.Zero;
                // NbrRoom11-12 last year and budget
                balanceRow.NbrRoom11Last = balanceRow.NbrRoom12Last = balanceRow.NbrRoom1Budget = balanceRow.NbrRoom2Budget = balanceRow.NbrRoom3Budget = balanceRow.NbrRoom4Budget = balanceRow.NbrRoom5Budget = balanceRow.NbrRoom6Budget = balanceRow.NbrRoom7Budget = balanceRow.NbrRoom8Budget = balanceRow.NbrRoom9Budget = balanceRow.NbrRoom10Budget = balanceRow.NbrRoom11Budget = balanceRow.NbrRoom12Budget = decimal.Zero;
                // UserTotal11-12 last year and budget
                balanceRow.UserTotal11Last = balanceRow.UserTotal12Last = balanceRow.UserTotal1Budget = balanceRow.UserTotal2Budget = balanceRow.UserTotal3Budget = balanceRow.UserTotal4Budget = balanceRow.UserTotal5Budget = balanceRow.UserTotal6Budget = balanceRow.UserTotal7Budget = balanceRow.UserTotal8Budget = balanceRow.UserTotal9Budget = balanceRow.UserTotal10Budget = balanceRow.UserTotal11Budget = balanceRow.UserTotal12Budget = decimal.Zero;

                // Get total of all normal row
                var forecastGrp = from row in resultList
                                  where row.ReadOnly == false
                                  group row by 1 into grpRow
                                  select new DCForecast()
                                  {
                                      // The query is deferred and keeps only rows whose ReadOnly
                                      // flag is false. Grouping by the constant 1 puts all of them
                                      // into one group, so the result has exactly one summed row
                                      // when any editable row exists and none when there are none.
                                      // Each user-total field here is built as the sum of room
                                      // count times rate per row, not from the rows' stored user
                                      // totals. For example, rows of 40 rooms at 90 and 30 rooms
                                      // at 110 give NbrRoom1 = 70 and UserTotal1 = 3600 + 3300 =
                                      // 6900.
                                      NbrRoom1 = grpRow.Sum(r => r.NbrRoom1),
                                      NbrRoom2 = grpRow.Sum(r => r.NbrRoom2),
                                      NbrRoom3 = grpRow.Sum(r => r.NbrRoom3),
                                      NbrRoom4 = grpRow.Sum(r => r.NbrRoom4),
                                      NbrRoom5 = grpRow.Sum(r => r.NbrRoom5),
                                      NbrRoom6 = grpRow.Sum(r => r.NbrRoom6),
                                      NbrRoom7 = grpRow.Sum(r => r.NbrRoom7),
                                      NbrRoom8 = grpRow.Sum(r => r.NbrRoom8),
                                      NbrRoom9 = grpRow.Sum(r => r.NbrRoom9),
                                      NbrRoom10 = grpRow.Sum(r => r.NbrRoom10),
                                      NbrRoom11 = grpRow.Sum(r => r.NbrRoom11),
                                      NbrRoom12 = grpRow.Sum(r => r.NbrRoom12),

                                      Rate1 = grpRow.Sum(r => r.Rate1),
                                      Rate2 = grpRow.Sum(r => r.Rate2),
                                      Rate3 = grpRow.Sum(r => r.Rate3),
                                      Rate4 = grpRow.Sum(r => r.Rate4),
                                      Rate5 = grpRow.Sum(r => r.Rate5),
                                      Rate6 = grpRow.Sum(r => r.Rate6),
                                      Rate7 = grpRow.Sum(r => r.Rate7),
                                      Rate8 = grpRow.Sum(r => r.Rate8),
                                      Rate9 = grpRow.Sum(r => r.Rate9),
                                      Rate10 = grpRow.Sum(r => r.Rate10),
                                      Rate11 = grpRow.Sum(r => r.Rate11),
                                      Rate12 = grpRow.Sum(r => r.Rate12),

                                      UserTotal1 = grpRow.Sum(r => r.NbrRoom1 * r.Rate1),
                                      UserTotal2 = grpRow.Sum(r => r.NbrRoom2 * r.Rate2),
                                      UserTotal3 = grpRow.Sum(r => r.NbrRoom3 * r.Rate3),
                                      UserTotal4 = grpRow.Sum(r => r.NbrRoom4 * r.Rate4),
                                      UserTotal5 = grpRow.Sum(r => r.NbrRoom5 * r.Rate5),
                                      UserTotal6 = grpRow.Sum(r => r.NbrRoom6 * r.Rate6),
                                      UserTotal7 = grpRow.Sum(r => r.NbrRoom7 * r.Rate7),
                                      UserTotal8 = grpRow.Sum(r => r.NbrRoom8 * r.Rate8),
                                      UserTotal9 = grpRow.Sum(r => r.NbrRoom9 * r.Rate9),
                                      UserTotal10 = grpRow.Sum(r => r.NbrRoom10 * r.Rate10),
                                      UserTotal11 = grpRow.Sum(r => r.NbrRoom11 * r.Rate11),
                                      UserTotal12 = grpRow.Sum(r => r.NbrRoom12 * r.Rate12),

                                      NbrRoom1Last = grpRow.Sum(r => r.NbrRoom1Last),
                                      NbrRoom2Last = grpRow.Sum(r => r.NbrRoom2Last),
                                      NbrRoom3Last = grpRow.Sum(r => r.NbrRoom3Last),
                                      NbrRoom4Last = grpRow.Sum(r => r.NbrRoom4Last),
                                      NbrRoom5Last = grpRow.Sum(r => r.NbrRoom5Last),
                                      NbrRoom6Last = grpRow.Sum(r => r.NbrRoom6Last),
                                      NbrRoom7Last = grpRow.Sum(r => r.NbrRoom7Last),
                                      NbrRoom8Last = grpRow.Sum(r => r.NbrRoom8Last),
                                      NbrRoom9Last = grpRow.Sum(r => r.NbrRoom9Last),
                                      NbrRoom10Last = grpRow.Sum(r => r.NbrRoom10Last),
                                      NbrRoom11Last = grpRow.Sum(r => r.NbrRoom11Last),
                                      NbrRoom12Last = grpRow.Sum(r => r.NbrRoom12Last),

                                      Rate1Last = grpRow.Sum(r => r.Rate1Last),
                                      Rate2Last = grpRow.Sum(r => r.Rate2Last),
                                      Rate3Last = grpRow.Sum(r => r.Rate3Last),
                                      Rate4Last = grpRow.Sum(r => r.Rate4Last),
                                      Rate5Last = grpRow.Sum(r => r.Rate5Last),
                                      Rate6Last = grpRow.Sum(r => r.Rate6Last),
                                      Rate7Last = grpRow.Sum(r => r.Rate7Last),
                                      Rate8Last = grpRow.Sum(r => r.Rate8Last),
                                      Rate9Last = grpRow.Sum(r => r.Rate9Last),
                                      Rate10Last = grpRow.Sum(r => r.Rate10Last),
                                      Rate11Last = grpRow.Sum(r => r.Rate11Last),
                                      Rate12Last = grpRow.Sum(r => r.Rate12Last),

                                      UserTotal1Last = grpRow.Sum(r => r.NbrRoom1Last * r.Rate1Last),
                                      UserTotal2Last = grpRow.Sum(r => r.NbrRoom2Last * r.Rate2Last),
                                      UserTotal3Last = grpRow.Sum(r => r.NbrRoom3Last * r.Rate3Last),
                                      UserTotal4Last = grpRow.Sum(r => r.NbrRoom4Last * r.Rate4Last),
                                      UserTotal5Last = grpRow.Sum(r => r.NbrRoom5Last * r.Rate5Last),
                                      UserTotal6Last = grpRow.Sum(r => r.NbrRoom6Last * r.Rate6Last),
                                      UserTotal7Last = grpRow.Sum(r => r.NbrRoom7Last * r.Rate7Last),
                                      UserTotal8Last = grpRow.Sum(r => r.NbrRoom8Last * r.Rate8Last),
                                      UserTotal9Last = grpRow.Sum(r => r.NbrRoom9Last * r.Rate9Last),
                                      UserTotal10Last = grpRow.Sum(r => r.NbrRoom10Last * r.Rate10Last),
                                      UserTotal11Last = grpRow.Sum(r => r.NbrRoom11Last * r.Rate11Last),
                                      UserTotal12Last = grpRow.Sum(r => r.NbrRoom12Last * r.Rate12Last),

                                      NbrRoom1Budget = grpRow.Sum(r => r.NbrRoom1Budget),
                                      NbrRoom2Budget = grpRow.Sum(r => r.NbrRoom2Budget),
                                      NbrRoom3Budget = grpRow.Sum(r => r.NbrRoom3Budget),
                                      NbrRoom4Budget = grpRow.Sum(r => r.NbrRoom4Budget),
                                      NbrRoom5Budget = grpRow.Sum(r => r.NbrRoom5Budget),
                                      NbrRoom6Budget = grpRow.Sum(r => r.NbrRoom6Budget),
                                      NbrRoom7Budget = grpRow.Sum(r => r.NbrRoom7Budget),
                                      NbrRoom8Budget = grpRow.Sum(r => r.NbrRoom8Budget),
                                      NbrRoom9Budget = grpRow.Sum(r => r.NbrRoom9Budget),
                                      NbrRoom10Budget = grpRow.Sum(r => r.NbrRoom10Budget),
                                      NbrRoom11Budget = grpRow.Sum(r => r.NbrRoom11Budget),
                                      NbrRoom12Budget = grpRow.Sum(r => r.NbrRoom12Budget),

                                      Rate1Budget = grpRow.Sum(r => r.Rate1Budget),
                                      Rate2Budget = grpRow.Sum(r => r.Rate2Budget),
                                      Rate3Budget = grpRow.Sum(r => r.Rate3Budget),
                                      Rate4Budget = grpRow.Sum(r => r.Rate4Budget),
                                      Rate5Budget = grpRow.Sum(r => r.Rate5Budget),
                                      Rate6Budget = grpRow.Sum(r => r.Rate6Budget),
                                      Rate7Budget = grpRow.Sum(r => r.Rate7Budget),
                                      Rate8Budget = grpRow.Sum(r => r.Rate8Budget),
                                      Rate9Budget = grpRow.Sum(r => r.Rate9Budget),
                                      Rate10Budget = grpRow.Sum(r => r.Rate10Budget),
                                      Rate11Budget = grpRow.Sum(r => r.Rate11Budget),
                                      Rate12Budget = grpRow.Sum(r => r.Rate12Budget),

                                      UserTotal1Budget = grpRow.Sum(r => r.NbrRoom1Budget * r.Rate1Budget),
                                      UserTotal2Budget = grpRow.Sum(r => r.NbrRoom2Budget * r.Rate2Budget),
                                      UserTotal3Budget = grpRow.Sum(r => r.NbrRoom3Budget * r.Rate3Budget),
                                      UserTotal4Budget = grpRow.Sum(r => r.NbrRoom4Budget * r.Rate4Budget),
                                      UserTotal5Budget = grpRow.Sum(r => r.NbrRoom5Budget * r.Rate5Budget),
                                      UserTotal6Budget = grpRow.Sum(r => r.NbrRoom6Budget * r.Rate6Budget),
                                      UserTotal7Budget = grpRow.Sum(r => r.NbrRoom7Budget * r.Rate7Budget),
                                      UserTotal8Budget = grpRow.Sum(r => r.NbrRoom8Budget * r.Rate8Budget),
                                      UserTotal9Budget = grpRow.Sum(r => r.NbrRoom9Budget * r.Rate9Budget),
                                      UserTotal10Budget = grpRow.Sum(r => r.NbrRoom10Budget * r.Rate10Budget),
                                      UserTotal11Budget = grpRow.Sum(r => r.NbrRoom11Budget * r.Rate11Budget),
                                      UserTotal12Budget = grpRow.Sum(r => r.NbrRoom12Budget * r.Rate12Budget),
                                  };

                // Count() is what actually runs the query. An empty result means there are no
                // editable rows, and the zeroed balance row is then kept as is.
                if (forecastGrp.Count() > 0)
                {
                    // First() enumerates the deferred query a second time and takes its single
                    // summed row. Both enumerations see the same ReadOnly flags, because nothing
                    // in between changes them.
                    var totalRow = forecastGrp.First();

                    // Update balance
                    balanceRow.NbrRoom1 = parentRow.NbrRoom1 - totalRow.NbrRoom1;
                    // Each month's room balance is what the parent holds minus what the editable
                    // rows have already claimed. With a parent of 100 rooms and the two rows above
                    // totalling 70, the balance is 30. If the rows claim more than the parent
                    // holds, the result is negative, and nothing here clamps it.
                    balanceRow.NbrRoom2 = parentRow.NbrRoom2 - totalRow.NbrRoom2;
                    balanceRow.NbrRoom3 = parentRow.NbrRoom3 - totalRow.NbrRoom3;
                    balanceRow.NbrRoom4 = parentRow.NbrRoom4 - totalRow.NbrRoom4;
                    balanceRow.NbrRoom5 = parentRow.NbrRoom5 - totalRow.NbrRoom5;
                    balanceRow.NbrRoom6 = parentRow.NbrRoom6 - totalRow.NbrRoom6;
                    balanceRow.NbrRoom7 = parentRow.NbrRoom7 - totalRow.NbrRoom7;
                    balanceRow.NbrRoom8 = parentRow.NbrRoom8 - totalRow.NbrRoom8;
                    balanceRow.NbrRoom9 = parentRow.NbrRoom9 - totalRow.NbrRoom9;
                    balanceRow.NbrRoom10 = parentRow.NbrRoom10 - totalRow.NbrRoom10;
                    balanceRow.NbrRoom11 = parentRow.NbrRoom11 - totalRow.NbrRoom11;
                    balanceRow.NbrRoom12 = parentRow.NbrRoom12 - totalRow.NbrRoom12;

                    // The parent's stored user total is used directly, while the subtracted total
                    // was built from room times rate on each editable row. Continuing the example,
                    // a parent UserTotal1 of 10000 minus 6900 leaves a balance UserTotal1 of 3100.
                    balanceRow.UserTotal1 = parentRow.UserTotal1 - totalRow.UserTotal1;
                    balanceRow.UserTotal2 = parentRow.UserTotal2 - totalRow.UserTotal2;
                    balanceRow.UserTotal3 = parentRow.UserTotal3 - totalRow.UserTotal3;
                    balanceRow.UserTotal4 = parentRow.UserTotal4 - totalRow.UserTotal4;
                    balanceRow.UserTotal5 = parentRow.UserTotal5 - totalRow.UserTotal5;
                    balanceRow.UserTotal6 = parentRow.UserTotal6 - totalRow.UserTotal6;
                    balanceRow.UserTotal7 = parentRow.UserTotal7 - totalRow.UserTotal7;
                    balanceRow.UserTotal8 = parentRow.UserTotal8 - totalRow.UserTotal8;
                    balanceRow.UserTotal9 = parentRow.UserTotal9 - totalRow.UserTotal9;
                    balanceRow.UserTotal10 = parentRow.UserTotal10 - totalRow.UserTotal10;
                    balanceRow.UserTotal11 = parentRow.UserTotal11 - totalRow.UserTotal11;
                    balanceRow.UserTotal12 = parentRow.UserTotal12 - totalRow.UserTotal12;

                    // The balance rate is recovered as user total divided by rooms, so 3100 / 30
                    // gives about 103.33. A month whose room balance is zero or negative gets rate
                    // 0, which avoids dividing by zero and also covers the case where the editable
                    // rows claimed more rooms than the parent. A positive room balance paired with
                    // a negative user total gives a negative rate.
                    balanceRow.Rate1 = balanceRow.NbrRoom1 > decimal.Zero ? balanceRow.UserTotal1 / balanceRow.NbrRoom1 : decimal.Zero;
                    balanceRow.Rate2 = balanceRow.NbrRoom2 > decimal.Zero ? balanceRow.UserTotal2 / balanceRow.NbrRoom2 : decimal.Zero;
                    balanceRow.Rate3 = balanceRow.NbrRoom3 > decimal.Zero ? balanceRow.UserTotal3 / balanceRow.NbrRoom3 : decimal.Zero;
                    balanceRow.Rate4 = balanceRow.NbrRoom4 > decimal.Zero ? balanceRow.UserTotal4 / balanceRow.NbrRoom4 : decimal.Zero;
                    balanceRow.Rate5 = balanceRow.NbrRoom5 > decimal.Zero ? balanceRow.UserTotal5 / balanceRow.NbrRoom5 : decimal.Zero;
                    balanceRow.Rate6 = balanceRow.NbrRoom6 > decimal.Zero ? balanceRow.UserTotal6 / balanceRow.NbrRoom6 : decimal.Zero;
                    balanceRow.Rate7 = balanceRow.NbrRoom7 > decimal.Zero ? balanceRow.UserTotal7 / balanceRow.NbrRoom7 : decimal.Zero;
                    balanceRow.Rate8 = balanceRow.NbrRoom8 > decimal.Zero ? balanceRow.UserTotal8 / balanceRow.NbrRoom8 : decimal.Zero;
                    balanceRow.Rate9 = balanceRow.NbrRoom9 > decimal.Zero ? balanceRow.UserTotal9 / balanceRow.NbrRoom9 : decimal.Zero;
                    balanceRow.Rate10 = balanceRow.NbrRoom10 > decimal.Zero ? balanceRow.UserTotal10 / balanceRow.NbrRoom10 : decimal.Zero;
                    balanceRow.Rate11 = balanceRow.NbrRoom11 > decimal.Zero ? balanceRow.UserTotal11 / balanceRow.NbrRoom11 : decimal.Zero;
                    balanceRow.Rate12 = balanceRow.NbrRoom12 > decimal.Zero ? balanceRow.UserTotal12 / balanceRow.NbrRoom12 : decimal.Zero;

                    // last year
                    balanceRow.NbrRoom1Last = parentRow.NbrRoom1Last - totalRow.NbrRoom1Last;
                    // The Last room counts follow the same parent-minus-editable-sum rule as the
                    // plain set, month by month. They are independent of the plain and Budget
                    // figures.
                    balanceRow.NbrRoom2Last = parentRow.NbrRoom2Last - totalRow.NbrRoom2Last;
                    balanceRow.NbrRoom3Last = parentRow.NbrRoom3Last - totalRow.NbrRoom3Last;
                    balanceRow.NbrRoom4Last = parentRow.NbrRoom4Last - totalRow.NbrRoom4Last;
                    balanceRow.NbrRoom5Last = parentRow.NbrRoom5Last - totalRow.NbrRoom5Last;
                    balanceRow.NbrRoom6Last = parentRow.NbrRoom6Last - totalRow.NbrRoom6Last;
                    balanceRow.NbrRoom7Last = parentRow.NbrRoom7Last - totalRow.NbrRoom7Last;
                    balanceRow.NbrRoom8Last = parentRow.NbrRoom8Last - totalRow.NbrRoom8Last;
                    balanceRow.NbrRoom9Last = parentRow.NbrRoom9Last - totalRow.NbrRoom9Last;
                    balanceRow.NbrRoom10Last = parentRow.NbrRoom10Last - totalRow.NbrRoom10Last;
                    balanceRow.NbrRoom11Last = parentRow.NbrRoom11Last - totalRow.NbrRoom11Last;
                    balanceRow.NbrRoom12Last = parentRow.NbrRoom12Last - totalRow.NbrRoom12Last;

                    // The Last user totals subtract a sum of room-times-rate products per editable
                    // row from the parent's stored Last total, just as in the plain set.
                    balanceRow.UserTotal1Last = parentRow.UserTotal1Last - totalRow.UserTotal1Last;
                    balanceRow.UserTotal2Last = parentRow.UserTotal2Last - totalRow.UserTotal2Last;
                    balanceRow.UserTotal3Last = parentRow.UserTotal3Last - totalRow.UserTotal3Last;
                    balanceRow.UserTotal4Last = parentRow.UserTotal4Last - totalRow.UserTotal4Last;
                    balanceRow.UserTotal5Last = parentRow.UserTotal5Last - totalRow.UserTotal5Last;
                    balanceRow.UserTotal6Last = parentRow.UserTotal6Last - totalRow.UserTotal6Last;
                    balanceRow.UserTotal7Last = parentRow.UserTotal7Last - totalRow.UserTotal7Last;
                    balanceRow.UserTotal8Last = parentRow.UserTotal8Last - totalRow.UserTotal8Last;
                    balanceRow.UserTotal9Last = parentRow.UserTotal9Last - totalRow.UserTotal9Last;
                    balanceRow.UserTotal10Last = parentRow.UserTotal10Last - totalRow.UserTotal10Last;
                    balanceRow.UserTotal11Last = parentRow.UserTotal11Last - totalRow.UserTotal11Last;
                    balanceRow.UserTotal12Last = parentRow.UserTotal12Last - totalRow.UserTotal12Last;

                    // Last rates use the same positive-room guard. A month with no remaining Last
                    // rooms, or a negative number of them, reports a rate of 0 rather than
                    // dividing by zero or by a negative count.
                    balanceRow.Rate1Last = balanceRow.NbrRoom1Last > decimal.Zero ? balanceRow.UserTotal1Last / balanceRow.NbrRoom1Last : decimal.Zero;
                    balanceRow.Rate2Last = balanceRow.NbrRoom2Last > decimal.Zero ? balanceRow.UserTotal2Last / balanceRow.NbrRoom2Last : decimal.Zero;
                    balanceRow.Rate3Last = balanceRow.NbrRoom3Last > decimal.Zero ? balanceRow.UserTotal3Last / balanceRow.NbrRoom3Last : decimal.Zero;
                    balanceRow.Rate4Last = balanceRow.NbrRoom4Last > decimal.Zero ? balanceRow.UserTotal4Last / balanceRow.NbrRoom4Last : decimal.Zero;
                    balanceRow.Rate5Last = balanceRow.NbrRoom5Last > decimal.Zero ? balanceRow.UserTotal5Last / balanceRow.NbrRoom5Last : decimal.Zero;
                    balanceRow.Rate6Last = balanceRow.NbrRoom6Last > decimal.Zero ? balanceRow.UserTotal6Last / balanceRow.NbrRoom6Last : decimal.Zero;
                    balanceRow.Rate7Last = balanceRow.NbrRoom7Last > decimal.Zero ? balanceRow.UserTotal7Last / balanceRow.NbrRoom7Last : decimal.Zero;
                    balanceRow.Rate8Last = balanceRow.NbrRoom8Last > decimal.Zero ? balanceRow.UserTotal8Last / balanceRow.NbrRoom8Last : decimal.Zero;
                    balanceRow.Rate9Last = balanceRow.NbrRoom9Last > decimal.Zero ? balanceRow.UserTotal9Last / balanceRow.NbrRoom9Last : decimal.Zero;
                    balanceRow.Rate10Last = balanceRow.NbrRoom10Last > decimal.Zero ? balanceRow.UserTotal10Last / balanceRow.NbrRoom10Last : decimal.Zero;
                    balanceRow.Rate11Last = balanceRow.NbrRoom11Last > decimal.Zero ? balanceRow.UserTotal11Last / balanceRow.NbrRoom11Last : decimal.Zero;
                    balanceRow.Rate12Last = balanceRow.NbrRoom12Last > decimal.Zero ? balanceRow.UserTotal12Last / balanceRow.NbrRoom12Last : decimal.Zero;

                    // budget
                    balanceRow.NbrRoom1Budget = parentRow.NbrRoom1Budget - totalRow.NbrRoom1Budget;
                    // The Budget set repeats the same subtraction. A Budget month where the
                    // editable rows exceed the parent leaves a negative balance here.
                    balanceRow.NbrRoom2Budget = parentRow.NbrRoom2Budget - totalRow.NbrRoom2Budget;
                    balanceRow.NbrRoom3Budget = parentRow.NbrRoom3Budget - totalRow.NbrRoom3Budget;
                    balanceRow.NbrRoom4Budget = parentRow.NbrRoom4Budget - totalRow.NbrRoom4Budget;
                    balanceRow.NbrRoom5Budget = parentRow.NbrRoom5Budget - totalRow.NbrRoom5Budget;
                    balanceRow.NbrRoom6Budget = parentRow.NbrRoom6Budget - totalRow.NbrRoom6Budget;
                    balanceRow.NbrRoom7Budget = parentRow.NbrRoom7Budget - totalRow.NbrRoom7Budget;
                    balanceRow.NbrRoom8Budget = parentRow.NbrRoom8Budget - totalRow.NbrRoom8Budget;
                    balanceRow.NbrRoom9Budget = parentRow.NbrRoom9Budget - totalRow.NbrRoom9Budget;
                    balanceRow.NbrRoom10Budget = parentRow.NbrRoom10Budget - totalRow.NbrRoom10Budget;
                    balanceRow.NbrRoom11Budget = parentRow.NbrRoom11Budget - totalRow.NbrRoom11Budget;
                    balanceRow.NbrRoom12Budget = parentRow.NbrRoom12Budget - totalRow.NbrRoom12Budget;

                    // The Budget user-total balance feeds only the Budget rate below. The yearly
                    // Budget total later recomputes its figure from rooms and rates rather than
                    // reading these fields.
                    balanceRow.UserTotal1Budget = parentRow.UserTotal1Budget - totalRow.UserTotal1Budget;
                    balanceRow.UserTotal2Budget = parentRow.UserTotal2Budget - totalRow.UserTotal2Budget;
                    balanceRow.UserTotal3Budget = parentRow.UserTotal3Budget - totalRow.UserTotal3Budget;
                    balanceRow.UserTotal4Budget = parentRow.UserTotal4Budget - totalRow.UserTotal4Budget;
                    balanceRow.UserTotal5Budget = parentRow.UserTotal5Budget - totalRow.UserTotal5Budget;
                    balanceRow.UserTotal6Budget = parentRow.UserTotal6Budget - totalRow.UserTotal6Budget;
                    balanceRow.UserTotal7Budget = parentRow.UserTotal7Budget - totalRow.UserTotal7Budget;
                    balanceRow.UserTotal8Budget = parentRow.UserTotal8Budget - totalRow.UserTotal8Budget;
                    balanceRow.UserTotal9Budget = parentRow.UserTotal9Budget - totalRow.UserTotal9Budget;
                    balanceRow.UserTotal10Budget = parentRow.UserTotal10Budget - totalRow.UserTotal10Budget;
                    balanceRow.UserTotal11Budget = parentRow.UserTotal11Budget - totalRow.UserTotal11Budget;
                    balanceRow.UserTotal12Budget = parentRow.UserTotal12Budget - totalRow.UserTotal12Budget;

                    // The Budget rate is zero whenever the Budget room balance is not positive.
                    // The yearly Budget total below then counts that month as zero revenue, even
                    // if the user-total balance for it is nonzero.
                    balanceRow.Rate1Budget = balanceRow.NbrRoom1Budget > decimal.Zero ? balanceRow.UserTotal1Budget / balanceRow.NbrRoom1Budget : decimal.Zero;
                    balanceRow.Rate2Budget = balanceRow.NbrRoom2Budget > decimal.Zero ? balanceRow.UserTotal2Budget / balanceRow.NbrRoom2Budget : decimal.Zero;
                    balanceRow.Rate3Budget = balanceRow.NbrRoom3Budget > decimal.Zero ? balanceRow.UserTotal3Budget / balanceRow.NbrRoom3Budget : decimal.Zero;
                    balanceRow.Rate4Budget = balanceRow.NbrRoom4Budget > decimal.Zero ? balanceRow.UserTotal4Budget / balanceRow.NbrRoom4Budget : decimal.Zero;
                    balanceRow.Rate5Budget = balanceRow.NbrRoom5Budget > decimal.Zero ? balanceRow.UserTotal5Budget / balanceRow.NbrRoom5Budget : decimal.Zero;
                    balanceRow.Rate6Budget = balanceRow.NbrRoom6Budget > decimal.Zero ? balanceRow.UserTotal6Budget / balanceRow.NbrRoom6Budget : decimal.Zero;
                    balanceRow.Rate7Budget = balanceRow.NbrRoom7Budget > decimal.Zero ? balanceRow.UserTotal7Budget / balanceRow.NbrRoom7Budget : decimal.Zero;
                    balanceRow.Rate8Budget = balanceRow.NbrRoom8Budget > decimal.Zero ? balanceRow.UserTotal8Budget / balanceRow.NbrRoom8Budget : decimal.Zero;
                    balanceRow.Rate9Budget = balanceRow.NbrRoom9Budget > decimal.Zero ? balanceRow.UserTotal9Budget / balanceRow.NbrRoom9Budget : decimal.Zero;
                    balanceRow.Rate10Budget = balanceRow.NbrRoom10Budget > decimal.Zero ? balanceRow.UserTotal10Budget / balanceRow.NbrRoom10Budget : decimal.Zero;
                    balanceRow.Rate11Budget = balanceRow.NbrRoom11Budget > decimal.Zero ? balanceRow.UserTotal11Budget / balanceRow.NbrRoom11Budget : decimal.Zero;
                    balanceRow.Rate12Budget = balanceRow.NbrRoom12Budget > decimal.Zero ? balanceRow.UserTotal12Budget / balanceRow.NbrRoom12Budget : decimal.Zero;
                }
            }
            // Calculate Yearly totals
            foreach (DCForecast row in resultList)
            {
                //Yearly Total
                row.YearTotalRoom = row.NbrRoom1 + row.NbrRoom2 + row.NbrRoom3 + row.NbrRoom4 + row.NbrRoom5 + row.NbrRoom6 + row.NbrRoom7 + row.NbrRoom8 + row.NbrRoom9 + row.NbrRoom10 + row.NbrRoom11 + row.NbrRoom12;

                // The yearly user total is rebuilt from room count times rate for each month, not
                // from the stored UserTotal fields. For the balance row, rooms times the derived
                // rate returns the monthly user total up to decimal rounding, so 30 × (3100 / 30)
                // comes back a hair under 3100. A balance month with non-positive rooms has rate 0
                // and adds nothing, even if its user total is nonzero. Decimal arithmetic throws
                // OverflowException rather than wrapping if a product or sum exceeds its range.
                row.YearTotalUserTotal = row.NbrRoom1 * row.Rate1 + row.NbrRoom2 * row.Rate2 + row.NbrRoom3 * row.Rate3 + row.NbrRoom4 * row.Rate4 + row.NbrRoom5 * row.Rate5 + row.NbrRoom6 * row.Rate6 + row.NbrRoom7 * row.Rate7 + row.NbrRoom8 * row.Rate8 + row.NbrRoom9 * row.Rate9 + row.NbrRoom10 * row.Rate10 + row.NbrRoom11 * row.Rate11 + row.NbrRoom12 * row.Rate12;

                // The yearly rate is a room-weighted average, not the mean of the twelve monthly
                // rates. For example, 10 rooms at 50 plus 30 rooms at 70 give 2600 / 40 = 65,
                // where the plain mean would be 60. Only an exact zero room total is guarded, so a
                // negative yearly room total still divides.
                row.YearTotalRate = row.YearTotalRoom == decimal.Zero ? decimal.Zero : row.YearTotalUserTotal / row.YearTotalRoom;

                // The prior-year room total is the plain sum of the twelve Last room counts.
                // Negative balance months reduce it.
                row.YearTotalRoomLast = row.NbrRoom1Last + row.NbrRoom2Last + row.NbrRoom3Last + row.NbrRoom4Last + row.NbrRoom5Last + row.NbrRoom6Last + row.NbrRoom7Last + row.NbrRoom8Last + row.NbrRoom9Last + row.NbrRoom10Last + row.NbrRoom11Last + row.NbrRoom12Last;

                // As with the plain set, the Last yearly user total is rebuilt from each month's
                // rooms times rate, so it matches the stored Last user totals only where those
                // were themselves rooms times rate.
                row.YearTotalUserTotalLast = row.NbrRoom1Last * row.Rate1Last + row.NbrRoom2Last * row.Rate2Last + row.NbrRoom3Last * row.Rate3Last + row.NbrRoom4Last * row.Rate4Last + row.NbrRoom5Last * row.Rate5Last + row.NbrRoom6Last * row.Rate6Last + row.NbrRoom7Last * row.Rate7Last + row.NbrRoom8Last * row.Rate8Last + row.NbrRoom9Last * row.Rate9Last + row.NbrRoom10Last * row.Rate10Last + row.NbrRoom11Last * row.Rate11Last + row.NbrRoom12Last * row.Rate12Last;

                // This is a room-weighted average rate for the prior year, set to 0 when the Last
                // room total is exactly zero.
                row.YearTotalRateLast = row.YearTotalRoomLast == decimal.Zero ? decimal.Zero : row.YearTotalUserTotalLast / row.YearTotalRoomLast;

                // The budget room total sums all twelve Budget months, including any negative
                // balances.
                row.YearTotalRoomBudget = row.NbrRoom1Budget + row.NbrRoom2Budget + row.NbrRoom3Budget + row.NbrRoom4Budget + row.NbrRoom5Budget + row.NbrRoom6Budget + row.NbrRoom7Budget + row.NbrRoom8Budget + row.NbrRoom9Budget + row.NbrRoom10Budget + row.NbrRoom11Budget + row.NbrRoom12Budget;

                // The Budget yearly user total is recomputed from rooms times rate per month. This
                // is the figure the Budget yearly rate below divides.
                row.YearTotalUserTotalBudget = row.NbrRoom1Budget * row.Rate1Budget + row.NbrRoom2Budget * row.Rate2Budget + row.NbrRoom3Budget * row.Rate3Budget + row.NbrRoom4Budget * row.Rate4Budget + row.NbrRoom5Budget * row.Rate5Budget + row.NbrRoom6Budget * row.Rate6Budget + row.NbrRoom7Budget * row.Rate7Budget + row.NbrRoom8Budget * row.Rate8Budget + row.NbrRoom9Budget * row.Rate9Budget + row.NbrRoom10Budget * row.Rate10Budget + row.NbrRoom11Budget * row.Rate11Budget + row.NbrRoom12Budget * row.Rate12Budget;

                // This is a room-weighted Budget rate for the year, set to 0 only when the Budget
                // room total is exactly zero. It is computed last for each row, after the other
                // yearly figures it depends on.
                row.YearTotalRateBudget = row.YearTotalRoomBudget == decimal.Zero ? decimal.Zero : row.YearTotalUserTotalBudget / row.YearTotalRoomBudget;
            }
        }
        #endregion
    }

    #endregion
}
