/*
 * Carries one site's occupancy, rate and RevPAR figures in actual, forecast, budget and Last
 * forms, plus a competitor budget and a base index, as a serialisable data contract. It is a plain
 * set of auto-properties with no change notification and no SQL parameter building.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CompetitorSummary
    {
        /// <summary>
        /// BaseIndex starts at 100 for every new summary; the other numeric members start at zero.
        /// </summary>
        public CompetitorSummary() { BaseIndex = 100;}
        
        /// <summary>
        /// Names of the source columns. BaseIndex and DateString have no entry here.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string Name = "Name";
            public const string Date = "Date";
            public const string PeriodEnd = "PeriodEnd";
            public const string KpiTypeId = "KpiTypeId";
            public const string OccupancyActual = "OccupancyActual";
            public const string RateActual = "RateActual";
            public const string RevPARActual = "RevPARActual";
            public const string OccupancyForecast = "OccupancyForecast";
            public const string RateForecast = "RateForecast";
            public const string RevPARForecast = "RevPARForecast";
            public const string OccupancyBudget = "OccupancyBudget";
            public const string RateBudget = "RateBudget";
            public const string RevPARBudget = "RevPARBudget";
            public const string CompetitorBudget = "CompetitorBudget";
            public const string OccupancyActualLast = "OccupancyActualLast";
            public const string RateActualLast = "RateActualLast";
            public const string RevPARActualLast = "RevPARActualLast";
        }

        [DataMember] public int SiteId { get; set; }
        [DataMember] public String Name { get; set; }
        [DataMember] public DateTime Date { get; set; }
        /// <summary>
        /// Derived from Date as the current culture's abbreviated month name, so a March date shows
        /// "Mar" under an English culture. The empty setter lets the serializer handle the member
        /// and throws away any incoming value.
        /// </summary>
        [DataMember] public string DateString { get { return Date.ToString("MMM"); } set { } }
        [DataMember] public DateTime PeriodEnd { get; set; }
        [DataMember] public int KpiTypeId { get; set; }
        [DataMember] public decimal BaseIndex { get; set; }
        [DataMember] public decimal OccupancyActual { get; set; }
        [DataMember] public decimal RateActual { get; set; }
        [DataMember] public decimal RevPARActual { get; set; }
        [DataMember] public decimal OccupancyForecast { get; set; }
        [DataMember] public decimal RateForecast { get; set; }
        [DataMember] public decimal RevPARForecast { get; set; }
        [DataMember] public decimal OccupancyBudget { get; set; }
        [DataMember] public decimal RateBudget { get; set; }
        [DataMember] public decimal RevPARBudget { get; set; }
        [DataMember] public decimal CompetitorBudget { get; set; }
        [DataMember] public decimal OccupancyActualLast { get; set; }
        [DataMember] public decimal RateActualLast { get; set; }
        [DataMember] public decimal RevPARActualLast { get; set; }
        
    }
}
