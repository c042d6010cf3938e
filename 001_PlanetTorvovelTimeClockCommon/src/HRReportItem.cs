using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// One row of an HR report (bonus and training, staff absentee or turnover rate) for a site
    /// department over a period; each report fills only its own figures.
    /// </summary>
    [DataContract]
    public class HRReportItem
    {
        [DataMember] public int SiteId { get; set; }
        [DataMember] public int DepartmentId { get; set; }
        [DataMember] public DateTime PeriodStart { get; set; }
        [DataMember] public DateTime PeriodEnd { get; set; }
        [DataMember] public int NbrEmployee { get; set; }
        [DataMember] public decimal BonusAmount { get; set; }
        [DataMember] public int NbrStaffBonus { get; set; }
        [DataMember] public decimal TrainingCost { get; set; }
        [DataMember] public int NbrStaffTraining { get; set; }
        [DataMember] public int NbrTrainingDays { get; set; }
        [DataMember] public decimal ShiftBaseWage { get; set; }
        [DataMember] public decimal TotalLoading { get; set; }
        [DataMember] public decimal TotalStaffCost { get; set; }
        [DataMember] public int NbrNormalWorking { get; set; }
        [DataMember] public int NbrStaffHoliday { get; set; }
        [DataMember] public int NbrStaffSick { get; set; }
        [DataMember] public decimal TurnoverRate { get; set; }
    }
}
