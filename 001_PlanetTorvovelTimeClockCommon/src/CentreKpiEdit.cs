/*
 * Pairs an existing CentreKPI with a new start date and an optional new end date, and has no
 * behaviour of its own.
 */
using System;

namespace Planet.Torvovel.TimeClock.Common
{
    public class CentreKpiEdit
    {
        public CentreKPI OldCentreKpi { get; set; }
        public DateTime NewKpiDateStart { get; set; }
        public DateTime? NewKpiDateEnd { get; set; }
    }
}
