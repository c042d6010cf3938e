/*
 * Holds one forecast line for a site. It has optional roster, centre, sub-centre and micro-centre
 * ids, start and end dates, a quantity, a cost per item, a user total, a total and a total type
 * id. Each setter stores the value and raises PropertyChanged only when the new value differs from
 * the current one. SqlParameters builds SqlParameter objects straight from the backing fields and
 * takes the key from the base Record rather than from ForecastId.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Forecast : Record
    {
        /// <summary>
        /// Column names used as parameter names in SqlParameters. For the date, amount and
        /// micro-centre properties they also serve as property-change event names, while the id
        /// properties raise literal strings instead.
        /// </summary>
        public static class ColumnNames
        {
            public const string ForecastId = "ForecastID";               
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

        //instance variables
        private int _forecastId;         
        private int _siteId;
        /// <summary>
        /// The four centre ids are nullable, so a forecast can leave any of them unset, and an
        /// unset id stays null rather than becoming 0.
        /// </summary>
        private int? _rosterCentreId;
        private int? _centreId;
        private int? _subCentreId;
        private System.DateTime _dateOfForecastStart;
        private System.DateTime _dateOfForecastEnd;
        /// <summary>
        /// Quantity is a decimal while the money amounts are doubles, so the amount setters compare
        /// exact binary values.
        /// </summary>
        private decimal _quantity;
        private double _costPerItem;
        private double _userTotal;
        private double _total;
        private int _totalTypeId;
        private int? _microCentreId;
        
        public Forecast()
        { 
        }

        /// <summary>
        /// Kept in its own field, separate from the base class's RecordId. SqlParameters sends
        /// NullableRecordId as the key, so setting this property alone does not change the key that
        /// is sent.
        /// </summary>
        [DataMember]
        public int ForecastId
        {
            get { return _forecastId; }
            set
            {
                if (!ForecastId.Equals(value))
                {
                    _forecastId = value;
                    RaisePropertyChanged("ForecastId");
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
        public int? RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                // Nullable comparison: null to 5 or 5 to null raises, setting 5 and then 5 again
                // raises only once, and null over null raises nothing.
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }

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
        public System.DateTime DateOfForecastStart
        {
            get { return _dateOfForecastStart; }
            set
            {
                if (!DateOfForecastStart.Equals(value))
                {
                    _dateOfForecastStart = value;
                    RaisePropertyChanged(ColumnNames.DateOfForecastStart);
                }
            }
        }

        [DataMember]
        public System.DateTime DateOfForecastEnd
        {
            get { return _dateOfForecastEnd; }
            set
            {
                if (!DateOfForecastEnd.Equals(value))
                {
                    _dateOfForecastEnd = value;
                    RaisePropertyChanged(ColumnNames.DateOfForecastEnd);
                }
            }
        }

        [DataMember]
        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                // decimal.Equals compares by value and ignores scale, so 1.00m replacing 1.0m is
                // not a change and raises nothing.
                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    RaisePropertyChanged(ColumnNames.Quantity);
                }
            }
        }

        [DataMember]
        public double CostPerItem
        {
            get { return _costPerItem; }
            set
            {
                // double.Equals matches exact values, so 0.1 + 0.2 replacing 0.3 counts as a
                // change and raises, while NaN over NaN counts as equal.
                if (!CostPerItem.Equals(value))
                {
                    _costPerItem = value;
                    RaisePropertyChanged(ColumnNames.CostPerItem);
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
                    RaisePropertyChanged(ColumnNames.UserTotal);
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
                    RaisePropertyChanged(ColumnNames.Total);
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

        [DataMember]
        public int? MicroCentreId
        {
            get { return _microCentreId; }
            set
            {
                if (!MicroCentreId.Equals(value))
                {
                    _microCentreId = value;
                    RaisePropertyChanged(ColumnNames.MicroCentreId);
                }
            }
        }


        /// <summary>
        /// Builds twelve parameters in a fixed order, read from the backing fields. The key goes
        /// through MakeInputOutputParameter with NullableRecordId. The nullable centre ids are
        /// passed to MakeInputParameter as int? values, and every other value goes through
        /// MakeInputParameter as well.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
		       {
                   Utilities.MakeInputOutputParameter(ColumnNames.ForecastId, NullableRecordId),   
                   Utilities.MakeInputParameter(ColumnNames.SiteId, _siteId),         
                   Utilities.MakeInputParameter(ColumnNames.RosterCentreId, _rosterCentreId),  
                   Utilities.MakeInputParameter(ColumnNames.CentreId, _centreId),  
                   Utilities.MakeInputParameter(ColumnNames.SubCentreId, _subCentreId),  
                   Utilities.MakeInputParameter(ColumnNames.DateOfForecastStart, _dateOfForecastStart),         
                   Utilities.MakeInputParameter(ColumnNames.DateOfForecastEnd, _dateOfForecastEnd),         
                   Utilities.MakeInputParameter(ColumnNames.Quantity, _quantity),         
                   Utilities.MakeInputParameter(ColumnNames.CostPerItem, _costPerItem),         
                   Utilities.MakeInputParameter(ColumnNames.UserTotal, _userTotal),         
                   Utilities.MakeInputParameter(ColumnNames.Total, _total),         
                   Utilities.MakeInputParameter(ColumnNames.TotalTypeId, _totalTypeId)
		       };
        }
    }
}
