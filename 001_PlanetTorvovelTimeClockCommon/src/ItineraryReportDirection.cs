/*
 * Serializable leg of an itinerary report that carries the start and destination names and
 * addresses, the distance and the travel time as plain strings, along with the route steps.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ItineraryReportDirection
    {
        [DataMember]
        public string StartLocation
        {
            get;
            set;
        }

        [DataMember]
        public string StartAddress
        {
            get;
            set;
        }

        [DataMember]
        public string DestinationLocation
        {
            get;
            set;
        }

        [DataMember]
        public string DestinationAddress
        {
            get;
            set;
        }

        [DataMember]
        public string Distance
        {
            get;
            set;
        }

        [DataMember]
        public string TravelTime
        {
            get;
            set;
        }

        [DataMember]
        public string StepsInHtml
        {
            get;
            set;
        }

        /// <summary>
        /// Steps has no initializer, so it stays null until a caller assigns a list. Nothing here
        /// keeps it in step with StepsInHtml.
        /// </summary>
        [DataMember]
        public List<string> Steps
        {
            get;
            set;
        }
    }
}
