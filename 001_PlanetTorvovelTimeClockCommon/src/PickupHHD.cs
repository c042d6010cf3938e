/*
 * Carries one site-and-date row of past figures, together with a HistoricalDate and
 * HistoricalEvent text, as plain auto-properties with no validation, derived values or change
 * notification.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PickupHHD
    {
        public int SiteId { get; set; }

        public DateTime Date { get; set; }

        public int Availability { get; set; }

        public DateTime HistoricalDate { get; set; }

        public string HistoricalEvent { get; set; }

        public decimal HoldingsLast { get; set; }

        public decimal AccomRevenue { get; set; }

        public decimal GroupHoldings { get; set; }

        public decimal GroupAccomRevenue { get; set; }

        public decimal LowYieldHoldings { get; set; }

        public decimal PersonNightsLast { get; set; }

        public PickupHHD() { }
    }
}
