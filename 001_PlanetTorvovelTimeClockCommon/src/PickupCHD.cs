/*
 * Carries one site-and-date row of holdings, revenue, demand and allotment figures as plain
 * auto-properties. Nothing is validated, derived or change-notified, and the class has no
 * ColumnNames or SqlParameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PickupCHD
    {
        public int SiteId { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Availability is an int, while the holdings, demand and revenue figures are decimal, so
        /// only the latter keep fractional values.
        /// </summary>
        public int Availability { get; set; }

        public decimal Holdings { get; set; }

        public decimal AccomRevenue { get; set; }

        public decimal GroupHoldings { get; set; }

        public decimal GroupAccomRevenue { get; set; }

        public decimal LowYieldHoldings { get; set; }

        public decimal LowYieldHoldingsInDemand { get; set; }

        public decimal PublicHoldings { get; set; }

        public decimal RecentDemandPublic { get; set; }

        public decimal VeryRecentDemandPublic { get; set; }

        public decimal RecentDemandTotal { get; set; }

        public decimal RecentDemandGroup { get; set; }

        public decimal AllotmentHoldings { get; set; }

        public decimal AllotmentRevenue { get; set; }

        public bool IsChangeOverPeriod { get; set; }

        public decimal PersonNights { get; set; }

        public PickupCHD()
        {

        }
    }
}
