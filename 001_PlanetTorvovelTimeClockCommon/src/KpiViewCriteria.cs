/*
 * Groups the filters and comparison switches for a KPI view into one data contract made of plain
 * auto-properties, which raise no change events.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class KpiViewCriteria
    {
        

        [DataMember]
        public int OrganisationId { get; set; }

        [DataMember]
        public bool ShowSubCentreLevelKpis { get; set; }

        [DataMember]
        public bool ShowCentreLevelKpis { get; set; }

        [DataMember]
        public bool ShowNonLinkedDepartments { get; set; }

        [DataMember]
        public bool ShowZeros { get; set; }

        [DataMember]
        public string NameLike { get; set; }

        /// <summary>
        /// Each of these id lists is null unless it is set, so readers must tell a missing list
        /// apart from an empty one.
        /// </summary>
        [DataMember]
        public List<string> SiteIds { get; set; }

        [DataMember]
        public List<string> KpiTypeIds { get; set; }

        [DataMember]
        public List<string> KpiDataTypeIds { get; set; }

        [DataMember]
        public List<string> CentreTypeIds { get; set; }

        [DataMember]
        public List<string> DepartmentIds { get; set; }

        /// <summary>
        /// Nullable, so null stands for no id at all, which is distinct from an id of zero.
        /// </summary>
        [DataMember]
        public int? CompareKpiDataTypeId1 { get; set; }

        [DataMember]
        public int? CompareKpiDataTypeId2 { get; set; }

        [DataMember]
        public bool CompareKpiTypeIds { get; set; }

        [DataMember]
        public bool CompareFactors { get; set; }
    }
}
