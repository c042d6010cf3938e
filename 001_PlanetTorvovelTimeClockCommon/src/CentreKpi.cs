/*
 * Extends the shared KPI record with a centre id, an on-cost figure and two target lists, and
 * supplies its own complete parameter list for saving. Its SqlParameters replaces the KPIBase
 * version instead of adding to it: it repeats each base parameter and adds the id, CentreID,
 * BudgetVersion, OnCost and TimeOfDay, which the base list lacks. The two target lists are carried
 * on the object and raise notifications only when replaced; no parameters are built from them
 * here.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Centre KPI DTO.
    /// </summary>
    [DataContract]
    public class CentreKPI : KPIBase
    {
        #region Fields and properties
        private int _centreId;
        private decimal? _onCost;
        private List<CentreKPITarget> _centreKPITargets;
        private List<CentreKPIDoWTarget> _centreKPIDoWTargets;

        #endregion

        #region Column names
        /// <summary>
        /// Being a nested class with the same name, this hides KPIBase.ColumnNames, so
        /// CentreKPI.ColumnNames resolves to this fuller list that repeats the base names and adds
        /// the centre-specific ones.
        /// </summary>
        public static class ColumnNames
        {
            public const string CentreKPIId = "CentreKPIID";
            public const string CentreId = "CentreID";
            public const string SiteId = "SiteID";
            public const string KPIDataTypeId = "KPIDataTypeID";
            public const string BudgetId = "BudgetId";
            public const string BudgetVersion = "BudgetVersion";
            public const string Name = "Name";
            public const string KPI = "KPI";
            public const string Percentage = "Percentage";
            public const string CoverCost = "CoverCost";
            public const string DailyCost = "DailyCost";
            public const string EstimatedSpend = "EstimatedSpend";
            public const string KPITypeId = "KPITypeID";
            public const string OnCost = "OnCost";
            public const string KpiLevel = "KpiLevel";
            public const string KpiLevelId = "KpiLevelID";
            public const string KpiSiteId = "KpiSiteID";
            public const string IsKeyRatio = "IsKeyRatio";
            public const string IsKeyImprovementRatio = "IsKeyImprovementRatio";
            public const string TimeOfDay = "TimeOfDay";
        }
        #endregion

        public override SqlParameter[] SqlParameters()
        {
            // The base method is not called, so a parameter added to KPIBase.SqlParameters must
            // also be added here or centre KPIs will be saved without it; the id comes first as an
            // input-output parameter from NullableRecordId.
            var sqlParameters = new[]
                                    {
                                     Utilities.MakeInputOutputParameter<long?>("CentreKPIID", NullableRecordId),
                                     Utilities.MakeInputParameter("CentreID", CentreId),
                                    Utilities.MakeInputParameter("SiteID", SiteId),                    
                    Utilities.MakeInputParameter("KPIDataTypeID", KPIDataTypeId),
                    Utilities.MakeInputParameter("BudgetId", BudgetId),
                    Utilities.MakeInputParameter("BudgetVersion", BudgetVersion),
                    Utilities.MakeInputParameter("Name", Name),
                    Utilities.MakeInputParameter("KPI", KPI),
		            Utilities.MakeInputParameter("Percentage", Percentage), 
		            Utilities.MakeInputParameter("CoverCost", CoverCost), 
		            Utilities.MakeInputParameter("DailyCost", DailyCost), 
		            Utilities.MakeInputParameter("EstimatedSpend", EstimatedSpend), 
		            Utilities.MakeInputParameter("KPITypeID", KPITypeId),
                    Utilities.MakeInputParameter("OnCost", OnCost),
                    Utilities.MakeInputParameter("KpiLevel", KpiLevel),
                    Utilities.MakeInputParameter("KpiLevelID", KpiLevelId),
                    Utilities.MakeInputParameter("KpiSiteID", KpiSiteId),
                    Utilities.MakeInputParameter("IsKeyRatio", IsKeyRatio),
                    Utilities.MakeInputParameter("IsKeyImprovementRatio", IsKeyImprovementRatio),            
                    Utilities.MakeInputParameter("TimeOfDay", TimeOfDay)

                                    };

            return sqlParameters;
        }

        #region Properties

        [DataMember]
        public int CentreId
        {
            get
            {
                return this._centreId;
            }

            set
            {
                // Assigning the centre id already held is ignored and raises nothing.
                if (CentreId != value)
                {
                    this._centreId = value;
                    this.RaisePropertyChanged("CentreId");
                }
            }
        }
        
        [DataMember]
        public decimal? OnCost
        {
            get
            {
                return this._onCost;
            }

            set
            {
                // Lifted decimal comparison: null and 0 differ, so null to 0 raises OnCost, while
                // 1.0 to 1.00 compares equal and is neither stored nor announced.
                if (OnCost != value)
                {
                    this._onCost = value;
                    this.RaisePropertyChanged("OnCost");
                }
            }
        }
        
        [DataMember]
        public List<CentreKPITarget> CentreKPITargets
        {
            get
            {
                return this._centreKPITargets;
            }

            set
            {
                // Only the list reference is compared, so replacing the list with another instance
                // raises the notification but adding to or removing from the current list does
                // not.
                if (ReferenceEquals(CentreKPITargets, value) == false)
                {
                    this._centreKPITargets = value;
                    this.RaisePropertyChanged("CentreKPITargets");
                }
            }
        }
        
        [DataMember]
        public List<CentreKPIDoWTarget> CentreKPIDoWTargets
        {
            get
            {
                return this._centreKPIDoWTargets;
            }

            set
            {
                // Same reference rule as CentreKPITargets: in-place edits to the day-of-week
                // target list raise nothing.
                if (ReferenceEquals(CentreKPIDoWTargets, value) == false)
                {
                    this._centreKPIDoWTargets = value;
                    this.RaisePropertyChanged("CentreKPIDoWTargets");
                }
            }
        }

        #endregion
    }
}
