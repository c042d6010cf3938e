using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// What starting a shift did: how many shifts of the new shift's roster centre the time card
    /// holds (a new one is saved only below three), the shift's start time and its roster centre.
    /// </summary>
    [DataContract]
    public class TimeCartActionStatus
    {
        [DataMember] public int ShiftCounts { get; set; }
        [DataMember] public DateTime NewDateTime { get; set; }
        [DataMember] public RosterCentre NewShiftRosterCentre { get; set; }
    }
}
