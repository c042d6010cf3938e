/*
 * Represents a KPI set for one sub-centre. It builds on KPIBase for the shared KPI fields and adds
 * the sub-centre id plus two target lists. SqlParameters flattens the inherited fields and the
 * sub-centre id into nineteen parameters. The two target lists are serialized as data members but
 * go into no parameter. Setters raise change events only on change, using literal property names.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SubCentreKPI : KPIBase
    { 
        private int _subCentreId;
        /// <summary>
        /// Null until assigned, since the field has no initializer, so callers reading the list
        /// must allow for null.
        /// </summary>
        private List<SubCentreKPITarget> _subCentreKPITargets;
        /// <summary>
        /// Also null until assigned, and also absent from SqlParameters.
        /// </summary>
        private List<CentreKPIDoWTarget> _centreKPIDoWTargets;

        #region Sql Parameters
        /// <summary>
        /// Apart from SubCentreId, every value comes from inherited members. The record id, taken
        /// from NullableRecordId, goes first as the only input-output parameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
            {
                Utilities.MakeInputOutputParameter(ColumnNames.SubCentreKPIId, NullableRecordId),
                Utilities.MakeInputParameter(ColumnNames.SubCentreId, SubCentreId),    
                Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId),    
                Utilities.MakeInputParameter(ColumnNames.KPIDataTypeId, KPIDataTypeId),
                Utilities.MakeInputParameter(ColumnNames.BudgetId, BudgetId),
                Utilities.MakeInputParameter(ColumnNames.BudgetVersion, BudgetVersion),
                Utilities.MakeInputParameter(ColumnNames.Name, Name),   
                Utilities.MakeInputParameter(ColumnNames.KPI, KPI), 
                Utilities.MakeInputParameter(ColumnNames.Percentage, Percentage),
                Utilities.MakeInputParameter(ColumnNames.CoverCost, CoverCost),
                Utilities.MakeInputParameter(ColumnNames.DailyCost, DailyCost),
                Utilities.MakeInputParameter(ColumnNames.EstimatedSpend, EstimatedSpend),
                Utilities.MakeInputParameter(ColumnNames.KPITypeId, KPITypeId),
                Utilities.MakeInputParameter(ColumnNames.KpiLevel, KpiLevel),
                Utilities.MakeInputParameter(ColumnNames.KpiLevelId, KpiLevelId),
                Utilities.MakeInputParameter(ColumnNames.KpiSiteId, KpiSiteId),
                Utilities.MakeInputParameter(ColumnNames.IsKeyRatio, IsKeyRatio),
                Utilities.MakeInputParameter(ColumnNames.IsKeyImprovementRatio, IsKeyImprovementRatio),
                Utilities.MakeInputParameter(ColumnNames.TimeOfDay, TimeOfDay)
            };
        }
        #endregion

        #region Data Members
        [DataMember]
        public int SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }

        [DataMember]
        public List<SubCentreKPITarget> SubCentreKPITargets
        {
            get { return _subCentreKPITargets; }
            set
            {
                // Compared by reference, so adding or removing items in the same list raises no
                // event. Only assigning a different list does.
                if (!ReferenceEquals(SubCentreKPITargets, value))
                {
                    _subCentreKPITargets = value;
                    RaisePropertyChanged("SubCentreKPITargets");
                }
            }
        }

        [DataMember]
        public List<CentreKPIDoWTarget> CentreKPIDoWTargets
        {
            get { return _centreKPIDoWTargets; }
            set
            {
                if (!ReferenceEquals(CentreKPIDoWTargets, value))
                {
                    _centreKPIDoWTargets = value;
                    RaisePropertyChanged("CentreKPIDoWTargets");
                }
            }
        }

        /// <summary>
        /// Parameter names for SqlParameters. BudgetId keeps a lowercase d, while most other id
        /// constants end in ID.
        /// </summary>
        public static class ColumnNames
        {
            public const string SubCentreKPIId = "SubCentreKPIID";
            public const string SubCentreId = "SubCentreID";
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
            public const string KpiLevel = "KpiLevel";
            public const string KpiLevelId = "KpiLevelID";
            public const string KpiSiteId = "KpiSiteID";
            public const string IsKeyRatio = "IsKeyRatio";
            public const string IsKeyImprovementRatio = "IsKeyImprovementRatio";
            public const string TimeOfDay = "TimeOfDay";
        }
        #endregion
    }
}
