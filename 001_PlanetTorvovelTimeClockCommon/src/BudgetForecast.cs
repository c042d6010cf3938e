/*
 * Models one budget forecast line: which budget, site and optional centre levels it belongs to,
 * the forecast's start and optional end date, and quantity, cost and total figures. Every property
 * stores its value in a private field and raises a change notification under the property's own
 * name only when the new value differs; the id instead reads and writes the inherited record id.
 * SqlParameters turns the id into an input-output parameter and each field into an input parameter
 * keyed by its ColumnNames constant. No figure is computed from another here: Total, UserTotal,
 * Quantity and CostPerItem are all stored exactly as assigned.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class BudgetForecast : Record
    {
        #region Column names

        public static class ColumnNames
        {
            public const string BudgetForecastId = "BudgetForecastID";
            public const string BudgetId = "BudgetID";
            public const string SiteId = "SiteID";
            public const string CentreId = "CentreID";
            public const string SubCentreId = "SubCentreID";
            public const string DateOfForecastStart = "DateOfForecastStart";
            public const string DateOfForecastEnd = "DateOfForecastEnd";
            public const string Quantity = "Quantity";
            public const string CostPerItem = "CostPerItem";
            public const string UserTotal = "UserTotal";
            public const string Total = "Total";
            public const string TotalTypeId = "TotalTypeID";
            public const string RosterCentreId = "RosterCentreID";
            public const string MicroCentreId = "MicroCentreId";
        }
        #endregion

        #region class members

        /// <summary>
        /// The id is read back through Utilities.ToInt; the setter has no equality check, so every
        /// assignment raises "BudgetForecastId".
        /// </summary>
        [DataMember]
        public long BudgetForecastId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("BudgetForecastId");
            }
        }

        /// <summary>
        /// BudgetId and SiteId are non-nullable, so an unset one is sent as 0 rather than null.
        /// </summary>
        private int _budgetId;
        [DataMember]
        public int BudgetId
        {
            get { return _budgetId; }
            set
            {
                if (!BudgetId.Equals(value))
                {
                    _budgetId = value;
                    RaisePropertyChanged("BudgetId");
                }
            }
        }

        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// Nullable Equals treats null and null as equal, so clearing an already-null centre raises
        /// nothing, while going from 5 to null does store and notify.
        /// </summary>
        private int? _centreId;
        [DataMember]
        public int? CentreId
        {
            get { return _centreId; }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }
        private int? _subCentreId;
        [DataMember]
        public int? SubCentreId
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

        /// <summary>
        /// DateTime.Equals compares ticks only, so assigning the same instant with a different
        /// DateTimeKind is treated as no change and the old Kind is kept.
        /// </summary>
        private DateTime _dateOfForecastStart;
        [DataMember]
        public DateTime DateOfForecastStart
        {
            get { return _dateOfForecastStart; }
            set
            {
                if (!DateOfForecastStart.Equals(value))
                {
                    _dateOfForecastStart = value;
                    RaisePropertyChanged("DateOfForecastStart");
                }
            }
        }

        /// <summary>
        /// A null end date is allowed and is handed to SqlParameters unchanged; nothing checks that
        /// a set end falls after DateOfForecastStart.
        /// </summary>
        private DateTime? _dateOfForecastEnd;
        [DataMember]
        public DateTime? DateOfForecastEnd
        {
            get { return _dateOfForecastEnd; }
            set
            {
                if (!DateOfForecastEnd.Equals(value))
                {
                    _dateOfForecastEnd = value;
                    RaisePropertyChanged("DateOfForecastEnd");
                }
            }
        }

        /// <summary>
        /// Quantity is decimal while the cost and total figures are double, so any product of them
        /// needs an explicit conversion.
        /// </summary>
        private decimal _quantity;
        [DataMember]
        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    RaisePropertyChanged("Quantity");
                }
            }
        }

        private double _costPerItem;
        [DataMember]
        public double CostPerItem
        {
            get { return _costPerItem; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so repeatedly assigning NaN raises one
                // notification, not one per assignment.
                if (!CostPerItem.Equals(value))
                {
                    _costPerItem = value;
                    RaisePropertyChanged("CostPerItem");
                }
            }
        }
        private double _userTotal;
        [DataMember]
        public double UserTotal
        {
            get { return _userTotal; }
            set
            {
                if (!UserTotal.Equals(value))
                {
                    _userTotal = value;
                    RaisePropertyChanged("UserTotal");
                }
            }
        }
        private double _total;
        [DataMember]
        public double Total
        {
            get { return _total; }
            set
            {
                if (!Total.Equals(value))
                {
                    _total = value;
                    RaisePropertyChanged("Total");
                }
            }
        }

        /// <summary>
        /// Plain int with no checked range; 0 is both the default and a value that raises nothing
        /// when first assigned.
        /// </summary>
        private int _totalTypeId;
        [DataMember]
        public int TotalTypeId
        {
            get { return _totalTypeId; }
            set
            {
                if (!TotalTypeId.Equals(value))
                {
                    _totalTypeId = value;
                    RaisePropertyChanged("TotalTypeId");
                }
            }
        }

        private int? _rosterCentreId;
        [DataMember]
        public int? RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }

        private int? _microCentreId;
        [DataMember]
        public int? MicroCentreId
        {
            get { return _microCentreId; }
            set
            {
                if (!MicroCentreId.Equals(value))
                {
                    _microCentreId = value;
                    RaisePropertyChanged("MicroCentreId");
                }
            }
        }

        public override SqlParameter[] SqlParameters()
        {
            // Parameters are listed in a different order from ColumnNames (RosterCentreId before
            // CentreId, MicroCentreId last); each carries its own name, and the nullable ids and
            // end date are passed as nullable values.
            return new[]{
                            Utilities.MakeInputOutputParameter<long?>(ColumnNames.BudgetForecastId, NullableRecordId),
                            Utilities.MakeInputParameter(ColumnNames.BudgetId,_budgetId),
                            Utilities.MakeInputParameter(ColumnNames.SiteId,_siteId),
                            Utilities.MakeInputParameter(ColumnNames.RosterCentreId,_rosterCentreId),
                            Utilities.MakeInputParameter(ColumnNames.CentreId,_centreId),
                            Utilities.MakeInputParameter(ColumnNames.SubCentreId,_subCentreId),
                            Utilities.MakeInputParameter(ColumnNames.DateOfForecastStart,_dateOfForecastStart),
                            Utilities.MakeInputParameter(ColumnNames.DateOfForecastEnd,_dateOfForecastEnd),
                            Utilities.MakeInputParameter(ColumnNames.Quantity,_quantity),
                            Utilities.MakeInputParameter(ColumnNames.CostPerItem,_costPerItem),
                            Utilities.MakeInputParameter(ColumnNames.UserTotal,_userTotal),
                            Utilities.MakeInputParameter(ColumnNames.Total,_total),
                            Utilities.MakeInputParameter(ColumnNames.TotalTypeId,_totalTypeId),
                            Utilities.MakeInputParameter(ColumnNames.MicroCentreId,_microCentreId)
            };
        }
        #endregion
    }
}
