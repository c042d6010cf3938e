/*
 * Holds one row of pickup, demand, occupancy and room-rate figures for a site and date, including
 * smoothed current and last values. Two read-only properties compute performance ratios from those
 * smoothed pairs on each read. Everything else is a plain auto-property with no validation or
 * change notification.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PickupPPMS
    {
  
        public int SiteId { get; set; }

        public int Availability { get; set; }

        public DateTime EventDate { get; set; }
        
        public DateTime Date { get; set; }

        public DateTime FromDate { get; set; }

        public decimal RoomSold { get; set; }

        public decimal Pickup { get; set; }

        public decimal PickupDuringConstraint { get; set; }

        public decimal OneDayDemand { get; set; }

        public decimal CurveOneDayDemand { get; set; }

        public decimal VeryShortDemand { get; set; }

        public decimal CurveVeryShortDemand { get; set; }

        public decimal ShortDemand { get; set; }

        public decimal CurveShortDemand { get; set; }

        public decimal CurveFromDemand { get; set; }

        public decimal PickupAccomRevenue { get; set; }

        public decimal PickupRoomRate { get; set; }

        public decimal ConstrainedPickup { get; set; }

        public decimal ConstrainedDays { get; set; }

        public decimal RateAdjustedPickupRoomsSold { get; set; }

        public decimal SmoothedRoomSold { get; set; }

        public decimal SmoothedPickupRoomSold { get; set; }

        public decimal SmoothedPickupRoomRate { get; set; }

        public decimal PersonNights { get; set; }

        public decimal AccomRevenue { get; set; }

        public decimal Occupancy { get; set; }

        public decimal OccupancyLast { get; set; }

        public decimal RoomRate { get; set; }

        public decimal RoomRateLast { get; set; }

        public decimal SmoothedOccupancy { get; set; }

        public decimal SmoothedRoomRate { get; set; }

        public decimal SmoothedOccupancyLast { get; set; }

        public decimal SmoothedRoomRateLast { get; set; }

        /// <summary>
        /// Divides SmoothedOccupancy by SmoothedOccupancyLast and returns 0 when the last value is
        /// 0, so decimal division cannot throw DivideByZeroException. For example, 0.80 over 0.64
        /// gives 1.25. Nothing is stored, so the result always follows the current pair.
        /// </summary>
        public decimal SmoothedOccupancyPerformanceRatio
        {
            get
            {
                decimal performanceRatio = 0;

                if (SmoothedOccupancyLast != 0)
                {
                    performanceRatio = SmoothedOccupancy / SmoothedOccupancyLast;
                }

                return performanceRatio;
            }
        }

        /// <summary>
        /// Same rule for room rate: 0 when SmoothedRoomRateLast is 0, otherwise for example 120
        /// over 100 gives 1.2. A result of 0 therefore also appears when SmoothedRoomRate itself is
        /// 0.
        /// </summary>
        public decimal SmoothedRoomRatePerformanceRatio
        {
            get
            {
                decimal performanceRatio = 0;

                if (SmoothedRoomRateLast != 0)
                {
                    performanceRatio = SmoothedRoomRate/SmoothedRoomRateLast;
                }

                return performanceRatio;
            }
        }

        public int Idx { get; set; }

        public int IsLastYear { get; set; }

        public PickupPPMS() { }
    }
}
