/*
 * Describes a KPI type with a name, a display position, an ApplicableToWageOp flag and a group id.
 * The key is kept in the base Record's RecordId and exposed as KpiTypeId. Setters raise
 * PropertyChanged on real changes, and SqlParameters turns the key, name and group id into
 * SqlParameter objects. A nested Values enum lists numbered KPI kinds.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class KPIType : Record
    {
        public static class ColumnNames
        {
            public const string KpiTypeId = "KpiTypeId";
            public const string Name = "Name";   
            public const string KPITypeGroupId = "KPITypeGroupId";  
        }

        //instance variables
        private string _name;
        private int _displayIndex;
        private bool _applicableToWageOp;
        private int _kpiTypeGroupId;

        public KPIType()
        {
        }

        //KpiTypeId
        [DataMember]
        public int KpiTypeId
        {
            // The setter has no equality check, so each assignment raises the event, even when the
            // id is the same.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged(ColumnNames.KpiTypeId);
            }
        }

        /// <summary>
        /// Every member has an explicit number, so adding or reordering members leaves existing
        /// numbers unchanged. None is 0, which is also the default value of an unset variable of
        /// this type.
        /// </summary>
        public enum Values
        {
            None = 0,
            PercentSelectedSales = 1,
            CoversCost = 2,
            DailyCost = 3,
            Custom = 4, 
            Existing = 5,
            PercentTotalSales = 6,
            PercentHOP = 7,
            PercentGOP = 8,
            DailyCostPlusCoversCost = 9,
            DailyCostPlusCoversCostPlusEstimatedSpend = 10, 
            PercentageOfPropertyProfit = 11, 
            PercentageOfBusinessProfit = 12,     
            PercentageOfNetProfit = 13,     
            TargetOnlyRevenue = 14,     
            TargetOnlyCovers = 15,     
            TargetOnlySpend = 16,     
            TargetDivisorRevenue = 17,
            Occupancy = 18,
            Rate = 19,
            RevPAR = 20,
            OccupancyGrowth = 21,
            RateGrowth = 22,
            RevPARGrowth = 23
        }

        //Name
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Compared by reference, so an equal name held in another string instance still
                // raises the event.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                } 
            }
        }

        [DataMember]
        public int DisplayIndex  
        {
            get { return _displayIndex; }
            set
            {
                // Raised under the literal "DisplayIndex", which has no entry in ColumnNames.
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        [DataMember]
        public bool ApplicableToWageOp 
        {
            get { return _applicableToWageOp; }
            set
            {
                if (!ApplicableToWageOp.Equals(value))
                {
                    _applicableToWageOp = value;
                    RaisePropertyChanged("ApplicableToWageOp");
                }
            }
        }


        [DataMember]
        public int KPITypeGroupId
        {
            get { return _kpiTypeGroupId; }
            set
            {
                if (!KPITypeGroupId.Equals(value))
                {
                    _kpiTypeGroupId = value;
                    RaisePropertyChanged("KPITypeGroupId");
                }
            }
        }


        #region Database operation methods
        /// <summary>
        /// Only three values are sent: the key through MakeInputOutputParameter with
        /// NullableRecordId, then Name and KPITypeGroupId. DisplayIndex and ApplicableToWageOp are
        /// not among the parameters.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
		       {
                   Utilities.MakeInputOutputParameter(ColumnNames.KpiTypeId, NullableRecordId),
			       Utilities.MakeInputParameter(ColumnNames.Name, Name),  
                   Utilities.MakeInputParameter(ColumnNames.KPITypeGroupId, KPITypeGroupId)
		       };
        }
        #endregion

    }
}
