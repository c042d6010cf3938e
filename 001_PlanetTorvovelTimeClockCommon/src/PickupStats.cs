/*
 * Declares four plain data holders for pickup and yield-event dates. None of them derives from
 * Record, raises change notifications or builds SQL parameters, so they are filled by setting
 * their auto-properties directly. PickupYieldEvent pairs each event field with a matching Last
 * field for the earlier occurrence and derives three read-only helpers from them.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PickupYieldEvent
    {
        #region Column names        
        /// <summary>
        /// Each constant's value is the same as the name of its property, including the Last fields
        /// and DayNumber.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string EventDate = "EventDate";
            public const string SiteEvent = "SiteEvent";
            public const string YieldEvent = "YieldEvent";
            public const string StartDate = "StartDate";
            public const string EndDate = "EndDate";
            public const string NbrDays = "NbrDays";
            public const string EventDateLast = "EventDateLast";
            public const string SiteEventLast = "SiteEventLast";
            public const string YieldEventLast = "YieldEventLast";
            public const string StartDateLast = "StartDateLast";
            public const string EndDateLast = "EndDateLast";
            public const string NbrDaysLast = "NbrDaysLast";
            public const string DayNumber = "DayNumber";
        }
        #endregion

        public int SiteId { get; set; }
        public DateTime EventDate { get; set; }
        public string SiteEvent { get; set; }
        public string YieldEvent { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int NbrDays { get; set; }
        /// <summary>
        /// The Last fields are nullable, so an event with no earlier occurrence leaves them null,
        /// while EventDate, StartDate and NbrDays, being value types, always hold a value.
        /// </summary>
        public DateTime? EventDateLast { get; set; }
        public string SiteEventLast { get; set; }
        public string YieldEventLast { get; set; }
        public DateTime? StartDateLast { get; set; }
        public DateTime? EndDateLast { get; set; }
        public int? NbrDaysLast { get; set; }
        public int? DayNumber { get; set; }

        /// <summary>
        /// The historical search reads last year's event under these names: its date, the start
        /// of its season, and whether it fell on the same weekday as this year's.
        /// </summary>
        public DateTime? HistoricalDate { get { return EventDateLast; } }
        /// <summary>
        /// Returns StartDateLast unchanged, so it is null whenever no earlier start is known.
        /// </summary>
        public DateTime? PreviousDate { get { return StartDateLast; } }
        /// <summary>
        /// False when EventDateLast is null; otherwise only the weekday is compared, so a Monday
        /// this year against a Monday last year gives true and a Monday against a Sunday gives
        /// false, whatever the times or years.
        /// </summary>
        public bool IsSameDayOfWeek { get { return EventDateLast.HasValue && EventDateLast.Value.DayOfWeek == EventDate.DayOfWeek; } }
    }


    [DataContract]
    public class PickupHistoricalDates
    {
        public int SiteId { get; set; }
        public DateTime Date { get; set; }
        public DateTime? RelevantDate { get; set; }
        public string RelevantEvent { get; set; }
        public DateTime? RelevantDateFrom { get; set; }
    }


    [DataContract]
    public class SmoothedPickupDates
    {
        public DateTime EventDate { get; set; }
        public DateTime Date { get; set; }
        public DateTime FromDate { get; set; }
        /// <summary>
        /// IsLastYear is an int rather than a bool, as is IsCurrentDemandLevel; both demand-level
        /// fields also appear on YE_Dates.
        /// </summary>
        public int IsLastYear { get; set; }
        public bool IsYieldEvent { get; set; }

        public bool IsAllSeasonSet { get; set; }
        public int RevPARDemandLevelId { get; set; }
        public int IsCurrentDemandLevel { get; set; } 
    }

    [DataContract]
    public class YE_Dates
    {
        /// <summary>
        /// Carries just the date plus the same season and demand-level fields as
        /// SmoothedPickupDates.
        /// </summary>
        public DateTime YE_Date { get; set; }
        public bool IsAllSeasonSet { get; set; }
        public int RevPARDemandLevelId { get; set; }
        public int IsCurrentDemandLevel { get; set; }
    }
}
