/*
 * Holds one meeting's data for a report as plain settable properties (company, meeting time and
 * length, classification, salesperson and figures), with no logic of its own.
 */
using System;
using Telerik.Reporting;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Reporting
{
    internal class ItinerarySumary
    {
        public string CompanyName { get; set; }
        public string CompanyAddress { get; set; }
        public DateTime MeetingTime { get; set; }
        public TimeSpan Duration { get; set; }
        public string Classification { get; set; }
        /// <summary>
        /// This count and the figures below are strings, so they are shown as given and never
        /// parsed or computed here.
        /// </summary>
        public string NumberOfActivity { get; set; }
        public string SalesPerson { get; set; }
        public string LastYearRmNt { get; set; }
        public string LastYearRevenue { get; set; }
        public string RmNtYTD { get; set; }
        public string RevenueYTD { get; set; }
    }
}
