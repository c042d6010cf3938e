/*
 * Serializable summary of a meeting on an itinerary report: company, meeting time, duration,
 * classification, salesperson and revenue figures.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ItineraryReportSumary
    {
        [DataMember]
        public string CompanyName
        {
            get;
            set;
        }

        [DataMember]
        public string CompanyAddress
        {
            get;
            set;
        }

        /// <summary>
        /// MeetingTime and Duration are the only typed members. They default to DateTime.MinValue
        /// and TimeSpan.Zero when never set.
        /// </summary>
        [DataMember]
        public DateTime MeetingTime
        {
            get;
            set;
        }

        [DataMember]
        public TimeSpan Duration
        {
            get;
            set;
        }

        [DataMember]
        public string Classification
        {
            get;
            set;
        }

        /// <summary>
        /// Counts and money figures from here on are carried as strings, so this class does no
        /// parsing, rounding or currency formatting.
        /// </summary>
        [DataMember]
        public string NumberOfActivity
        {
            get;
            set;
        }

        [DataMember]
        public string SalesPerson
        {
            get;
            set;
        }

        [DataMember]
        public string LastYearRmNt
        {
            get;
            set;
        }

        [DataMember]
        public string LastYearRevenue
        {
            get;
            set;
        }

        [DataMember]
        public string RmNtYTD
        {
            get;
            set;
        }

        [DataMember]
        public string RevenueYTD
        {
            get;
            set;
        }
    }
}
