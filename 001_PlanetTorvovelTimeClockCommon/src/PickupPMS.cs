/*
 * Holds one site-and-date row of quantities and revenues as plain auto-properties, with a
 * ColumnNames set whose strings match the property names one for one. Date, Availability,
 * Quantity, AccomRevenue, TotalRevenue and IsChangeOverPeriod are non-nullable. BookDate and the
 * group, low-yield, public, allotment and person-night figures are nullable, so a missing value
 * stays null instead of becoming zero.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PickupPMS
    {
        #region ColumnNames
        /// <summary>
        /// Each constant equals its property name, so this set and the property list must be kept
        /// in step by hand.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string BookDate = "BookDate";
            public const string Availability = "Availability";
            public const string Quantity = "Quantity";
            public const string AccomRevenue = "AccomRevenue";
            public const string TotalRevenue = "TotalRevenue";
            public const string GroupQuantity = "GroupQuantity";
            public const string GroupAccomRevenue = "GroupAccomRevenue";
            public const string LowYieldQuantity = "LowYieldQuantity";
            public const string LowYieldQuantityInDemand = "LowYieldQuantityInDemand";
            public const string PublicQuantity = "PublicQuantity";
            public const string Allotment = "Allotment";
            public const string AllotmentRevenue = "AllotmentRevenue";
            public const string PersonNights = "PersonNights";
            public const string IsChangeOverPeriod = "IsChangeOverPeriod";
        }
        #endregion

        #region SiteId
        public int SiteId { get; set; }
        #endregion

        #region Date
        public DateTime Date { get; set; }
        #endregion

        #region BookDate
        /// <summary>
        /// Reading .Value when no book date is present throws InvalidOperationException, so callers
        /// check HasValue first.
        /// </summary>
        public DateTime? BookDate { get; set; }
        #endregion
        
        #region Availability
        public int Availability { get; set; }
        #endregion

        #region Quantity
        public int Quantity { get; set; }
        #endregion

        #region AccomRevenue
        public decimal AccomRevenue { get; set; }
        #endregion

        #region TotalRevenue
        public decimal TotalRevenue { get; set; }
        #endregion

        #region GroupQuantity
        /// <summary>
        /// The remaining counts and revenues are nullable. Lifted arithmetic on them gives null if
        /// either side is null: for example, GroupQuantity null plus 5 is null, not 5.
        /// </summary>
        public int? GroupQuantity { get; set; }
        #endregion

        #region GroupAccomRevenue
        public decimal? GroupAccomRevenue { get; set; }
        #endregion

        #region LowYieldQuantity
        public int? LowYieldQuantity { get; set; }
        #endregion

        #region LowYieldQuantityInDemand
        public int? LowYieldQuantityInDemand { get; set; }
        #endregion

        #region PublicQuantity
        public int? PublicQuantity { get; set; }
        #endregion

        #region Allotment
        public int? Allotment { get; set; }
        #endregion

        #region AllotmentRevenue
        public decimal? AllotmentRevenue { get; set; }
        #endregion

        #region PersonNights
        public int? PersonNights { get; set; }
        #endregion

        #region IsChangeOverPeriod
        public bool IsChangeOverPeriod { get; set; }
        #endregion

        public PickupPMS() { }
    }
}
