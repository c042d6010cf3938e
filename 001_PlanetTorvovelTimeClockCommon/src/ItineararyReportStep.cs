/*
 * Serializable step of an itinerary report made of three free-text strings: Action, Direction and
 * Place, each null until assigned.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ItineararyReportStep
    {
        [DataMember]
        public string Action
        {
            get;
            set;
        }

        [DataMember]
        public string Direction
        {
            get;
            set;
        }

        [DataMember]
        public string Place
        {
            get;
            set;
        }

    }
}
