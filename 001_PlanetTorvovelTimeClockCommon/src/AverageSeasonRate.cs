/*
 * Carries one site's season-rate figures for a single date as a plain data-contract record, with
 * auto-properties and no change notification; ColumnNames holds the matching column-name strings,
 * which are identical to the property names.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class AverageSeasonRate
    {
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string AvgSeasonRate = "AvgSeasonRate";
            public const string AvgSeasonRateAS = "AvgSeasonRateAS";
            public const string AverageRevPAR4Weeks = "AverageRevPAR4Weeks";
            public const string AverageRoomSold4Weeks = "AverageRoomSold4Weeks"; 
        }

        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        /// <summary>
        /// All four figures are nullable, so null keeps a missing value distinct from zero.
        /// </summary>
        [DataMember]
        public decimal? AvgSeasonRate { get; set; }


        [DataMember]
        public decimal? AvgSeasonRateAS { get; set; }


        [DataMember]
        public decimal? AverageRevPAR4Weeks { get; set; }
        [DataMember]
        public decimal? AverageRoomSold4Weeks { get; set; } 
    }
}
