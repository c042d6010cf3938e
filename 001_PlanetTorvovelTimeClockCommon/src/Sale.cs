/*
 * Represents one sale as a serializable Record. It holds a site, an optional centre and
 * sub-centre, start and end dates, and a decimal quantity, with the cost per item, user total and
 * total as doubles plus a total type id. Every setter stores the value and raises a change
 * notification only when it differs. SqlParameters sends the inherited id as an input-output
 * SaleID parameter and the remaining fields as inputs; SaleId, a separate long, is not among them.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Sale : Record
    {
        #region Fields

        /// <summary>
        /// A separate long value from the inherited record id. Setting it does not touch RecordId,
        /// and the SaleID parameter is built from NullableRecordId, not from this field.
        /// </summary>
        private long _saleId;
        private int _siteId;
        /// <summary>
        /// Centre and sub-centre may be null, and are passed to SqlParameters in that nullable
        /// form.
        /// </summary>
        private int? _centreId;
        private int? _subCentreId;
        private DateTime _dateOfSaleStart;
        private DateTime _dateOfSaleEnd;
        /// <summary>
        /// Quantity is decimal while cost and totals are double, so any product of the two needs a
        /// conversion.
        /// </summary>
        private decimal _quantity;
        private double _costPerItem;
        /// <summary>
        /// UserTotal and Total are separate stored values; nothing in this class computes either
        /// from Quantity and CostPerItem.
        /// </summary>
        private double _userTotal;
        private double _total;
        private int _totalTypeId;

        #endregion

        #region Contructors

        /// <summary>
        /// Fields start at defaults: ids and amounts 0, dates DateTime.MinValue, and centre and
        /// sub-centre null.
        /// </summary>
        public Sale()
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public long SaleId
        {
            get { return _saleId; }
            set
            {
                if (!SaleId.Equals(value))
                {
                    _saleId = value;
                    RaisePropertyChanged("SaleId");
                }
            }
        }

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

        [DataMember]
        public int? CentreId
        {
            get { return _centreId; }
            set
            {
                // Nullable comparison: null equals null, and null against a value counts as a
                // change, with no exception on an empty current value.
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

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

        [DataMember]
        public DateTime DateOfSaleStart
        {
            get { return _dateOfSaleStart; }
            set
            {
                // DateOfSaleStart and DateOfSaleEnd are stored independently, and this class does
                // not relate one to the other.
                if (!DateOfSaleStart.Equals(value))
                {
                    _dateOfSaleStart = value;
                    RaisePropertyChanged("DateOfSaleStart");
                }
            }
        }

        [DataMember]
        public DateTime DateOfSaleEnd
        {
            get { return _dateOfSaleEnd; }
            set
            {
                if (!DateOfSaleEnd.Equals(value))
                {
                    _dateOfSaleEnd = value;
                    RaisePropertyChanged("DateOfSaleEnd");
                }
            }
        }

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

        [DataMember]
        public double CostPerItem
        {
            get { return _costPerItem; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so assigning NaN to a property already
                // holding NaN raises nothing; 0.0 and -0.0 also compare equal.
                if (!CostPerItem.Equals(value))
                {
                    _costPerItem = value;
                    RaisePropertyChanged("CostPerItem");
                }
            }
        }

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

        #endregion

        #region Overrides

        /// <summary>
        /// Reads the backing fields directly rather than the properties, which gives the same
        /// values since the getters add nothing. Parameter names use the ID spelling, e.g. SiteID
        /// and TotalTypeID.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[] {
                                Utilities.MakeInputOutputParameter("SaleID", NullableRecordId),
                                Utilities.MakeInputParameter("SiteID", _siteId),
                                Utilities.MakeInputParameter("CentreID", _centreId),
                                Utilities.MakeInputParameter("SubCentreID", _subCentreId),
                                Utilities.MakeInputParameter("DateOfSaleStart", _dateOfSaleStart),
                                Utilities.MakeInputParameter("DateOfSaleEnd", _dateOfSaleEnd),
                                Utilities.MakeInputParameter("Quantity", _quantity),
                                Utilities.MakeInputParameter("CostPerItem", _costPerItem),
                                Utilities.MakeInputParameter("UserTotal", _userTotal),
                                Utilities.MakeInputParameter("Total", _total),
                                Utilities.MakeInputParameter("TotalTypeID", _totalTypeId)
                               };
        }

        #endregion

        #region ColumnNames

        /// <summary>
        /// Column names for sale rows. Concurrency, DateCreated, DateUpdated, CreatedBy and
        /// UpdatedBy have no property or parameter in this class.
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// SaleId maps to the SaleID column, spelled like the id parameter.
            /// </summary>
            public const string SaleId = "SaleID";
            public const string SiteId = "SiteID";
            public const string CentreId = "CentreID";
            public const string SubCentreId = "SubCentreID";
            public const string DateOfSaleStart = "DateOfSaleStart";
            public const string DateOfSaleEnd = "DateOfSaleEnd";
            public const string Quantity = "Quantity";
            public const string CostPerItem = "CostPerItem";
            public const string UserTotal = "UserTotal";
            public const string Total = "Total";
            public const string TotalTypeId = "TotalTypeID";
            public const string Concurrency = "Concurrency";
            public const string DateCreated = "DateCreated";
            public const string DateUpdated = "DateUpdated";
            public const string CreatedBy = "CreatedBy";
            public const string UpdatedBy = "UpdatedBy";
        }

        #endregion
    }
}
