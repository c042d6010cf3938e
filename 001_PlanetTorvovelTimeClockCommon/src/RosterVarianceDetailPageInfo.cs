/*
 * Pairs the roster shifts with the timecard shifts for one page; both lists stay null until
 * assigned.
 */
using System.Collections.Generic;

namespace Planet.Torvovel.TimeClock.Common
{
    public class RosterVarianceDetailPageInfo
    {
        public List<RosterVarianceDetailed> RosterShifts
        {
            get;
            set;
        }
        public List<RosterVarianceDetailed> TimecardShifts
        {
            get;
            set;
        }
    }
}
