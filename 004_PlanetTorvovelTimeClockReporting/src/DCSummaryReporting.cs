/*
 * Builds a twelve-period room summary, with totals, from a list of DCForecastGM rows and an
 * available-room count. Everything is computed once in the constructor: the period dates and the
 * grand-total rooms sold come from the first row, while room revenue is summed over every row.
 * Average rate, revenue per available room and occupancy are then derived per period and overall.
 * The results are public settable properties, and setting one later does not update the others.
 */
using System;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Reporting
{
    public class DCSummaryReporting
    {
        /// <summary>
        /// roomAvai is the divisor for the RevPAR figures and has no zero guard. A value of 0 makes
        /// the decimal division on RoomRevenue throw DivideByZeroException.
        /// </summary>
        public DCSummaryReporting(List<DCForecastGM> forecastGMList, int roomAvai)
        {
            // With an empty list nothing is computed, so every decimal property stays 0 and every
            // DateTitle stays null.
            if (forecastGMList.Count > 0)
            {
                // Period dates are read from the first row only, so this code treats every row as
                // sharing the same twelve periods.
                DateTitle1 = GetDateTitle(forecastGMList[0].StartDate1, forecastGMList[0].EndDate1);
                DateTitle2 = GetDateTitle(forecastGMList[0].StartDate2, forecastGMList[0].EndDate2);
                DateTitle3 = GetDateTitle(forecastGMList[0].StartDate3, forecastGMList[0].EndDate3);
                DateTitle4 = GetDateTitle(forecastGMList[0].StartDate4, forecastGMList[0].EndDate4);
                DateTitle5 = GetDateTitle(forecastGMList[0].StartDate5, forecastGMList[0].EndDate5);
                DateTitle6 = GetDateTitle(forecastGMList[0].StartDate6, forecastGMList[0].EndDate6);
                DateTitle7 = GetDateTitle(forecastGMList[0].StartDate7, forecastGMList[0].EndDate7);
                DateTitle8 = GetDateTitle(forecastGMList[0].StartDate8, forecastGMList[0].EndDate8);
                DateTitle9 = GetDateTitle(forecastGMList[0].StartDate9, forecastGMList[0].EndDate9);
                DateTitle10 = GetDateTitle(forecastGMList[0].StartDate10, forecastGMList[0].EndDate10);
                DateTitle11 = GetDateTitle(forecastGMList[0].StartDate11, forecastGMList[0].EndDate11);
                DateTitle12 = GetDateTitle(forecastGMList[0].StartDate12, forecastGMList[0].EndDate12);


                // Each row adds its rooms multiplied by its rate for each period, so the revenue
                // is a sum over all rows. For example, rows of 10 rooms at 100 and 5 rooms at 200
                // give 2000 for that period.
                foreach (var item in forecastGMList)
                {
                    RoomRevenue1 += (item.NbrRoom1 * item.Rate1);
                    RoomRevenue2 += (item.NbrRoom2 * item.Rate2);
                    RoomRevenue3 += (item.NbrRoom3 * item.Rate3);
                    RoomRevenue4 += (item.NbrRoom4 * item.Rate4);
                    RoomRevenue5 += (item.NbrRoom5 * item.Rate5);
                    RoomRevenue6 += (item.NbrRoom6 * item.Rate6);
                    RoomRevenue7 += (item.NbrRoom7 * item.Rate7);
                    RoomRevenue8 += (item.NbrRoom8 * item.Rate8);
                    RoomRevenue9 += (item.NbrRoom9 * item.Rate9);
                    RoomRevenue10 += (item.NbrRoom10 * item.Rate10);
                    RoomRevenue11 += (item.NbrRoom11 * item.Rate11);
                    RoomRevenue12 += (item.NbrRoom12 * item.Rate12);
                }
                // The total is the plain sum of the twelve period revenues, taken after the loop
                // has finished accumulating them.
                RoomRevenueTotal = RoomRevenue1 + RoomRevenue2 + RoomRevenue3 + RoomRevenue4 + RoomRevenue5 + RoomRevenue6 + RoomRevenue7 + RoomRevenue8 + RoomRevenue9 + RoomRevenue10 + RoomRevenue11 + RoomRevenue12;
                // Rooms sold also come from the first row's GrandTotal fields, not from summing
                // NbrRoom across rows. This sold total is the divisor for ARRTotal and the
                // numerator for OccupancyTotal.
                var roomSoldTotal = forecastGMList[0].GrandTotalRoom1 + forecastGMList[0].GrandTotalRoom2 + forecastGMList[0].GrandTotalRoom3 + forecastGMList[0].GrandTotalRoom4 + forecastGMList[0].GrandTotalRoom5 + forecastGMList[0].GrandTotalRoom6 + forecastGMList[0].GrandTotalRoom7 + forecastGMList[0].GrandTotalRoom8 + forecastGMList[0].GrandTotalRoom9 + forecastGMList[0].GrandTotalRoom10 + forecastGMList[0].GrandTotalRoom11 + forecastGMList[0].GrandTotalRoom12;
                // A period with no rooms sold gets an average rate of 0 instead of dividing by
                // zero. For example, revenue 1000 with 8 rooms sold gives 125.
                ARR1 = forecastGMList[0].GrandTotalRoom1 == 0 ? 0 : RoomRevenue1 / forecastGMList[0].GrandTotalRoom1;
                ARR2 = forecastGMList[0].GrandTotalRoom2 == 0 ? 0 : RoomRevenue2 / forecastGMList[0].GrandTotalRoom2;
                ARR3 = forecastGMList[0].GrandTotalRoom3 == 0 ? 0 : RoomRevenue3 / forecastGMList[0].GrandTotalRoom3;
                ARR4 = forecastGMList[0].GrandTotalRoom4 == 0 ? 0 : RoomRevenue4 / forecastGMList[0].GrandTotalRoom4;
                ARR5 = forecastGMList[0].GrandTotalRoom5 == 0 ? 0 : RoomRevenue5 / forecastGMList[0].GrandTotalRoom5;
                ARR6 = forecastGMList[0].GrandTotalRoom6 == 0 ? 0 : RoomRevenue6 / forecastGMList[0].GrandTotalRoom6;
                ARR7 = forecastGMList[0].GrandTotalRoom7 == 0 ? 0 : RoomRevenue7 / forecastGMList[0].GrandTotalRoom7;
                ARR8 = forecastGMList[0].GrandTotalRoom8 == 0 ? 0 : RoomRevenue8 / forecastGMList[0].GrandTotalRoom8;
                ARR9 = forecastGMList[0].GrandTotalRoom9 == 0 ? 0 : RoomRevenue9 / forecastGMList[0].GrandTotalRoom9;
                ARR10 = forecastGMList[0].GrandTotalRoom10 == 0 ? 0 : RoomRevenue10 / forecastGMList[0].GrandTotalRoom10;
                ARR11 = forecastGMList[0].GrandTotalRoom11 == 0 ? 0 : RoomRevenue11 / forecastGMList[0].GrandTotalRoom11;
                ARR12 = forecastGMList[0].GrandTotalRoom12 == 0 ? 0 : RoomRevenue12 / forecastGMList[0].GrandTotalRoom12;
                // The overall rate is total revenue over total rooms sold, which weights each
                // period by its rooms. It is not the mean of ARR1 to ARR12.
                ARRTotal = roomSoldTotal == 0 ? 0 : RoomRevenueTotal / roomSoldTotal;

                // The period length counts both end dates. For example, the 1st to the 7th gives a
                // TimeSpan of 6 days, plus 1, which is 7. TimeSpan.Days keeps only whole days, and
                // an end date before the start gives a count of 0 or less.
                var days1 = forecastGMList[0].EndDate1.Subtract(forecastGMList[0].StartDate1).Days + 1;
                var days2 = forecastGMList[0].EndDate2.Subtract(forecastGMList[0].StartDate2).Days + 1;
                var days3 = forecastGMList[0].EndDate3.Subtract(forecastGMList[0].StartDate3).Days + 1;
                var days4 = forecastGMList[0].EndDate4.Subtract(forecastGMList[0].StartDate4).Days + 1;
                var days5 = forecastGMList[0].EndDate5.Subtract(forecastGMList[0].StartDate5).Days + 1;
                var days6 = forecastGMList[0].EndDate6.Subtract(forecastGMList[0].StartDate6).Days + 1;
                var days7 = forecastGMList[0].EndDate7.Subtract(forecastGMList[0].StartDate7).Days + 1;
                var days8 = forecastGMList[0].EndDate8.Subtract(forecastGMList[0].StartDate8).Days + 1;
                var days9 = forecastGMList[0].EndDate9.Subtract(forecastGMList[0].StartDate9).Days + 1;
                var days10 = forecastGMList[0].EndDate10.Subtract(forecastGMList[0].StartDate10).Days + 1;
                var days11 = forecastGMList[0].EndDate11.Subtract(forecastGMList[0].StartDate11).Days + 1;
                var days12 = forecastGMList[0].EndDate12.Subtract(forecastGMList[0].StartDate12).Days + 1;
                // The total day count feeds only the two overall figures, RevPARTotal and
                // OccupancyTotal.
                var totalDays = days1 + days2 + days3 + days4 + days5 + days6 + days7 + days8 + days9 + days10 + days11 + days12;

                // Revenue per available room is period revenue over rooms multiplied by days. For
                // example, 7000 with 50 rooms over 7 days gives 7000 / 350 = 20.
                RevPAR1 = RoomRevenue1 / (roomAvai * days1);
                RevPAR2 = RoomRevenue2 / (roomAvai * days2);
                RevPAR3 = RoomRevenue3 / (roomAvai * days3);
                RevPAR4 = RoomRevenue4 / (roomAvai * days4);
                RevPAR5 = RoomRevenue5 / (roomAvai * days5);
                RevPAR6 = RoomRevenue6 / (roomAvai * days6);
                RevPAR7 = RoomRevenue7 / (roomAvai * days7);
                RevPAR8 = RoomRevenue8 / (roomAvai * days8);
                RevPAR9 = RoomRevenue9 / (roomAvai * days9);
                RevPAR10 = RoomRevenue10 / (roomAvai * days10);
                RevPAR11 = RoomRevenue11 / (roomAvai * days11);
                RevPAR12 = RoomRevenue12 / (roomAvai * days12);
                // The overall RevPAR uses the summed revenue and the summed days, not an average
                // of the period figures.
                RevPARTotal = RoomRevenueTotal / (roomAvai * totalDays);

                // Occupancy is rooms sold over the room-nights available in that period. For
                // example, 245 sold with 50 rooms over 7 days gives 245 / 350. How this division
                // rounds depends on the type of GrandTotalRoom.
                Occupancy1 = forecastGMList[0].GrandTotalRoom1 / (roomAvai * days1);
                Occupancy2 = forecastGMList[0].GrandTotalRoom2 / (roomAvai * days2);
                Occupancy3 = forecastGMList[0].GrandTotalRoom3 / (roomAvai * days3);
                Occupancy4 = forecastGMList[0].GrandTotalRoom4 / (roomAvai * days4);
                Occupancy5 = forecastGMList[0].GrandTotalRoom5 / (roomAvai * days5);
                Occupancy6 = forecastGMList[0].GrandTotalRoom6 / (roomAvai * days6);
                Occupancy7 = forecastGMList[0].GrandTotalRoom7 / (roomAvai * days7);
                Occupancy8 = forecastGMList[0].GrandTotalRoom8 / (roomAvai * days8);
                Occupancy9 = forecastGMList[0].GrandTotalRoom9 / (roomAvai * days9);
                Occupancy10 = forecastGMList[0].GrandTotalRoom10 / (roomAvai * days10);
                Occupancy11 = forecastGMList[0].GrandTotalRoom11 / (roomAvai * days11);
                Occupancy12 = forecastGMList[0].GrandTotalRoom12 / (roomAvai * days12);
                // The overall occupancy divides the first row's total rooms sold by roomAvai
                // multiplied by the summed days of all twelve periods.
                OccupancyTotal = roomSoldTotal / (roomAvai * totalDays);
            }
        }

        /// <summary>
        /// Formats a label as day/month for each end, with no zero padding and no year. For
        /// example, 5 March to 11 March becomes "5/3 --&gt; 11/3".
        /// </summary>
        private string GetDateTitle(DateTime startDate, DateTime endDate)
        {
            return startDate.Day + "/" + startDate.Month + " --> " + endDate.Day + "/" + endDate.Month;
        }

        /// <summary>
        /// Each period n from 1 to 12 has five matching properties: Occupancy, ARR, RoomRevenue,
        /// RevPAR and DateTitle. All five are filled by the constructor from the same period's
        /// dates and figures.
        /// </summary>
        public decimal Occupancy1 { get; set; }

        public decimal ARR1 { get; set; }

        public decimal RoomRevenue1 { get; set; }

        public decimal RevPAR1 { get; set; }

        /// <summary>
        /// This label comes from GetDateTitle and stays null when the list is empty.
        /// </summary>
        public string DateTitle1 { get; set; }

        public decimal Occupancy2 { get; set; }

        public decimal ARR2 { get; set; }

        public decimal RoomRevenue2 { get; set; }

        public decimal RevPAR2 { get; set; }

        public string DateTitle2 { get; set; }

        public decimal Occupancy3 { get; set; }

        public decimal ARR3 { get; set; }

        public decimal RoomRevenue3 { get; set; }

        public decimal RevPAR3 { get; set; }

        public string DateTitle3 { get; set; }

        public decimal Occupancy4 { get; set; }

        public decimal ARR4 { get; set; }

        public decimal RoomRevenue4 { get; set; }

        public decimal RevPAR4 { get; set; }

        public string DateTitle4 { get; set; }

        public decimal Occupancy5 { get; set; }

        public decimal ARR5 { get; set; }

        public decimal RoomRevenue5 { get; set; }

        public decimal RevPAR5 { get; set; }

        public string DateTitle5 { get; set; }

        public decimal Occupancy6 { get; set; }

        public decimal ARR6 { get; set; }

        public decimal RoomRevenue6 { get; set; }

        public decimal RevPAR6 { get; set; }

        public string DateTitle6 { get; set; }

        public decimal Occupancy7 { get; set; }

        public decimal ARR7 { get; set; }

        public decimal RoomRevenue7 { get; set; }

        public decimal RevPAR7 { get; set; }

        public string DateTitle7 { get; set; }

        public decimal Occupancy8 { get; set; }

        public decimal ARR8 { get; set; }

        public decimal RoomRevenue8 { get; set; }

        public decimal RevPAR8 { get; set; }

        public string DateTitle8 { get; set; }

        public decimal Occupancy9 { get; set; }

        public decimal ARR9 { get; set; }

        public decimal RoomRevenue9 { get; set; }

        public decimal RevPAR9 { get; set; }

        public string DateTitle9 { get; set; }

        public decimal Occupancy10 { get; set; }

        public decimal ARR10 { get; set; }

        public decimal RoomRevenue10 { get; set; }

        public decimal RevPAR10 { get; set; }

        public string DateTitle10 { get; set; }

        public decimal Occupancy11 { get; set; }

        public decimal ARR11 { get; set; }

        public decimal RoomRevenue11 { get; set; }

        public decimal RevPAR11 { get; set; }

        public string DateTitle11 { get; set; }

        public decimal Occupancy12 { get; set; }

        public decimal ARR12 { get; set; }

        public decimal RoomRevenue12 { get; set; }

        public decimal RevPAR12 { get; set; }

        public string DateTitle12 { get; set; }

        /// <summary>
        /// The four total properties have no DateTitle counterpart. They combine all twelve periods
        /// using summed revenue, summed rooms sold and summed days.
        /// </summary>
        public decimal OccupancyTotal { get; set; }

        public decimal ARRTotal { get; set; }

        public decimal RoomRevenueTotal { get; set; }

        public decimal RevPARTotal { get; set; }

    }
}
