/*
 * Holds a site id, a date and thirteen nullable amounts as one serializable record built on
 * Record. Each property setter compares the incoming value with the current one and only when they
 * differ stores it and calls RaisePropertyChanged with the property's name, so repeated
 * assignments of the same value stay silent. SqlParameters turns the same backing fields into SQL
 * parameters, with the inherited record id as the single input-output parameter. ColumnNames keeps
 * the column names as string constants for code that reads or builds rows.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// With DataContract, serialization takes only the members marked DataMember: the fifteen
    /// properties below, not the private fields behind them.
    /// </summary>
    [DataContract]
    public class CostOfSales : Record
    {
        #region Constructors

        public CostOfSales()
        {
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Until set, _siteId is 0 and _dateForCostOfSale is DateTime.MinValue, and SqlParameters
        /// sends these defaults as they are.
        /// </summary>
        private int _siteId;
        private DateTime _dateForCostOfSale;
        /// <summary>
        /// A null amount stays distinct from 0, and SqlParameters hands each nullable field
        /// straight to MakeInputParameter.
        /// </summary>
        private double? _accommodation;
        private double? _telephone;
        private double? _breakfast;
        private double? _conference;
        private double? _food;
        private double? _beverage;
        private double? _administration;
        private double? _marketing;
        private double? _maintenance;
        private double? _energy;
        private double? _contractLaundry;
        private double? _contractRooms;
        private double? _resortShop;

        #endregion

        #region Properties

        [DataMember]
        public Int32 SiteId
        {
            get { return _siteId; }
            set
            {
                // The check reads the current value through the getter, so assigning 7 to SiteId
                // twice stores it once and raises one notification.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }
        [DataMember]
        public DateTime DateForCostOfSale
        {
            get { return _dateForCostOfSale; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs just in Kind counts
                // as equal and is neither stored nor announced.
                if (!DateForCostOfSale.Equals(value))
                {
                    _dateForCostOfSale = value;
                    RaisePropertyChanged("DateForCostOfSale");
                }
            }
        }
        [DataMember]
        public double? Accommodation
        {
            get { return _accommodation; }
            set
            {
                // Nullable Equals treats null and null as equal, so clearing an amount that is
                // already null raises nothing, while 12.5 to null or null to 12.5 does raise;
                // double.Equals also treats NaN as equal to NaN.
                if (!Accommodation.Equals(value))
                {
                    _accommodation = value;
                    RaisePropertyChanged("Accommodation");
                }
            }
        }
        [DataMember]
        public double? Telephone
        {
            get { return _telephone; }
            set
            {
                if (!Telephone.Equals(value))
                {
                    _telephone = value;
                    RaisePropertyChanged("Telephone");
                }
            }
        }
        [DataMember]
        public double? Breakfast
        {
            get { return _breakfast; }
            set
            {
                if (!Breakfast.Equals(value))
                {
                    _breakfast = value;
                    RaisePropertyChanged("Breakfast");
                }
            }
        }
        [DataMember]
        public double? Conference
        {
            get { return _conference; }
            set
            {
                if (!Conference.Equals(value))
                {
                    _conference = value;
                    RaisePropertyChanged("Conference");
                }
            }
        }
        [DataMember]
        public double? Food
        {
            get { return _food; }
            set
            {
                if (!Food.Equals(value))
                {
                    _food = value;
                    RaisePropertyChanged("Food");
                }
            }
        }
        [DataMember]
        public double? Beverage
        {
            get { return _beverage; }
            set
            {
                if (!Beverage.Equals(value))
                {
                    _beverage = value;
                    RaisePropertyChanged("Beverage");
                }
            }
        }
        [DataMember]
        public double? Administration
        {
            get { return _administration; }
            set
            {
                if (!Administration.Equals(value))
                {
                    _administration = value;
                    RaisePropertyChanged("Administration");
                }
            }
        }
        [DataMember]
        public double? Marketing
        {
            get { return _marketing; }
            set
            {
                if (!Marketing.Equals(value))
                {
                    _marketing = value;
                    RaisePropertyChanged("Marketing");
                }
            }
        }
        [DataMember]
        public double? Maintenance
        {
            get { return _maintenance; }
            set
            {
                if (!Maintenance.Equals(value))
                {
                    _maintenance = value;
                    RaisePropertyChanged("Maintenance");
                }
            }
        }
        [DataMember]
        public double? Energy
        {
            get { return _energy; }
            set
            {
                if (!Energy.Equals(value))
                {
                    _energy = value;
                    RaisePropertyChanged("Energy");
                }
            }
        }
        [DataMember]
        public double? ContractLaundry
        {
            get { return _contractLaundry; }
            set
            {
                if (!ContractLaundry.Equals(value))
                {
                    _contractLaundry = value;
                    RaisePropertyChanged("ContractLaundry");
                }
            }
        }
        [DataMember]
        public double? ContractRooms
        {
            get { return _contractRooms; }
            set
            {
                if (!ContractRooms.Equals(value))
                {
                    _contractRooms = value;
                    RaisePropertyChanged("ContractRooms");
                }
            }
        }
        [DataMember]
        public double? ResortShop
        {
            get { return _resortShop; }
            set
            {
                if (!ResortShop.Equals(value))
                {
                    _resortShop = value;
                    RaisePropertyChanged("ResortShop");
                }
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Reads the backing fields directly, not the properties. The id comes from the inherited
        /// NullableRecordId and is the only input-output parameter, so a value can come back into
        /// it, while every amount is input only. Parameter names are literals written apart from
        /// ColumnNames, so renaming a column means editing both places.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // The id comes first, and the rest follow the same order as the private fields.
            return new[]
			{
				Utilities.MakeInputOutputParameter("CostOfSalesID", NullableRecordId),
                Utilities.MakeInputParameter("SiteID", _siteId),
                Utilities.MakeInputParameter("DateForCostOfSale", _dateForCostOfSale),
                Utilities.MakeInputParameter("Accommodation", _accommodation),
                Utilities.MakeInputParameter("Telephone", _telephone),
                Utilities.MakeInputParameter("Breakfast", _breakfast),
                Utilities.MakeInputParameter("Conference", _conference),
                Utilities.MakeInputParameter("Food", _food),
                Utilities.MakeInputParameter("Beverage", _beverage),
                Utilities.MakeInputParameter("Administration", _administration),
                Utilities.MakeInputParameter("Marketing", _marketing),
                Utilities.MakeInputParameter("Maintenance", _maintenance),
                Utilities.MakeInputParameter("Energy", _energy),
                Utilities.MakeInputParameter("ContractLaundry", _contractLaundry),
                Utilities.MakeInputParameter("ContractRooms", _contractRooms),
                Utilities.MakeInputParameter("ResortShop", _resortShop)
			};
        }

        #endregion

        #region Column Names

        /// <summary>
        /// These strings repeat the parameter names used in SqlParameters, including the "ID"
        /// casing of CostOfSalesID and SiteID, which differs from the property names SiteId and the
        /// rest.
        /// </summary>
        public static class ColumnNames
        {
            public const string CostOfSalesId = "CostOfSalesID";
            public const string SiteId = "SiteID";
            public const string DateForCostOfSale = "DateForCostOfSale";
            public const string Accommodation = "Accommodation";
            public const string Telephone = "Telephone";
            public const string Breakfast = "Breakfast";
            public const string Conference = "Conference";
            public const string Food = "Food";
            public const string Beverage = "Beverage";
            public const string Administration = "Administration";
            public const string Marketing = "Marketing";
            public const string Maintenance = "Maintenance";
            public const string Energy = "Energy";
            public const string ContractLaundry = "ContractLaundry";
            public const string ContractRooms = "ContractRooms";
            public const string ResortShop = "ResortShop";
        }

        #endregion
    }
}
