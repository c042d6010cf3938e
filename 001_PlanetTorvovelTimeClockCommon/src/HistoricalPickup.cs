/*
 * Holds one day's pickup figures for a site. These include the total quantity and its group,
 * low-yield and public parts, accommodation and total revenue, availability, a yield-event flag,
 * and optional demand-level and constrained values. It derives from Record, which supplies
 * RecordId, NullableRecordId and RaisePropertyChanged, and HistoricalPickupId reads and writes
 * RecordId instead of keeping a field. Every other setter stores and announces a value only when
 * it differs from the current one. SqlParameters turns the whole object into sixteen parameters,
 * one per ColumnNames constant and in the same order.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class HistoricalPickup : Record
    {
        /// <summary>
        /// These sixteen column names match one-to-one the parameter names built in SqlParameters,
        /// so renaming a database column means changing both places.
        /// </summary>
        public static class ColumnNames
        {
            public const string HistoricalPickupId = "HistoricalPickupId";
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string Quantity = "Quantity";
            public const string AccomRevenue = "AccomRevenue";
            public const string TotalRevenue = "TotalRevenue";
            public const string GroupQuantity = "GroupQuantity";
            public const string LowYieldQuantity = "LowYieldQuantity";
            public const string PublicQuantity = "PublicQuantity";
            public const string RevPAR = "RevPAR";
            public const string Availability = "Availability";
            public const string IsYieldEvent = "IsYieldEvent";
            public const string DemandLevelId = "DemandLevelId";
            public const string RevPARDemandLevelId = "RevPARDemandLevelId";
            public const string ConstrainedPickup = "ConstrainedPickup";
            public const string ConstrainedDays = "ConstrainedDays";
        }

        [DataMember]
        public int HistoricalPickupId
        {
            // ToInt narrows the inherited Int64 RecordId. This property has no backing field of
            // its own.
            get { return this.RecordId.ToInt(); }
            set
            {
                // Any int fits in Int64, so parsing its string form always succeeds. There is no
                // equality guard, so the event fires on every assignment, even of the same id.
                this.RecordId = Int64.Parse(value.ToString());
                this.RaisePropertyChanged("HistoricalPickupId");
            }
        }

        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return this._siteId; }
            set
            {
                if (!this.SiteId.Equals(value))
                {
                    this._siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        private DateTime _date;
        [DataMember]
        public DateTime Date
        {
            get { return this._date; }
            set
            {
                // DateTime comparison uses ticks only. The same instant with a different Kind
                // counts as unchanged, so the old Kind is kept.
                if (!this.Date.Equals(value))
                {
                    this._date = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }

        private int _quantity;
        [DataMember]
        public int Quantity
        {
            get { return this._quantity; }
            set
            {
                if (!this.Quantity.Equals(value))
                {
                    this._quantity = value;
                    this.RaisePropertyChanged("Quantity");
                }
            }
        }

        private decimal _accomRevenue;
        [DataMember]
        public decimal AccomRevenue
        {
            get { return this._accomRevenue; }
            set
            {
                // Decimal equality ignores trailing zeros. With 100.0 stored, assigning 100.00
                // compares equal, so nothing is stored and no event fires.
                if (!this.AccomRevenue.Equals(value))
                {
                    this._accomRevenue = value;
                    this.RaisePropertyChanged("AccomRevenue");
                }
            }
        }

        private decimal _totalRevenue;
        [DataMember]
        public decimal TotalRevenue
        {
            get { return this._totalRevenue; }
            set
            {
                if (!this.TotalRevenue.Equals(value))
                {
                    this._totalRevenue = value;
                    this.RaisePropertyChanged("TotalRevenue");
                }
            }
        }

        private int _groupQuantity;
        [DataMember]
        public int GroupQuantity
        {
            get { return this._groupQuantity; }
            set
            {
                if (!this.GroupQuantity.Equals(value))
                {
                    this._groupQuantity = value;
                    this.RaisePropertyChanged("GroupQuantity");
                }
            }
        }

        private int _lowYieldQuantity;
        [DataMember]
        public int LowYieldQuantity
        {
            get { return this._lowYieldQuantity; }
            set
            {
                if (!this.LowYieldQuantity.Equals(value))
                {
                    this._lowYieldQuantity = value;
                    this.RaisePropertyChanged("LowYieldQuantity");
                }
            }
        }

        private int _publicQuantity;
        [DataMember]
        public int PublicQuantity
        {
            get { return this._publicQuantity; }
            set
            {
                if (!this.PublicQuantity.Equals(value))
                {
                    this._publicQuantity = value;
                    this.RaisePropertyChanged("PublicQuantity");
                }
            }
        }

        private decimal _revPAR;
        [DataMember]
        public decimal RevPAR
        {
            get { return this._revPAR; }
            set
            {
                if (!this.RevPAR.Equals(value))
                {
                    this._revPAR = value;
                    this.RaisePropertyChanged("RevPAR");
                }
            }
        }

        private decimal _availability;
        [DataMember]
        public decimal Availability
        {
            get { return this._availability; }
            set
            {
                if (!this.Availability.Equals(value))
                {
                    this._availability = value;
                    this.RaisePropertyChanged("Availability");
                }
            }
        }

        private Boolean _isYieldEvent;
        [DataMember]
        public Boolean IsYieldEvent
        {
            get { return this._isYieldEvent; }
            set
            {
                // Boolean guard: only a flip between true and false is stored and raised.
                if (!this.IsYieldEvent.Equals(value))
                {
                    this._isYieldEvent = value;
                    this.RaisePropertyChanged("IsYieldEvent");
                }
            }
        }

        private Int32? _demandLevelId;
        [DataMember]
        public Int32? DemandLevelId
        {
            get { return this._demandLevelId; }
            set
            {
                // Nullable Int32 equality: null against null is equal, so clearing an already
                // empty level raises nothing. Null against 3, or 3 against 4, differs and raises
                // the event.
                if (!this.DemandLevelId.Equals(value))
                {
                    this._demandLevelId = value;
                    this.RaisePropertyChanged("DemandLevelId");
                }
            }
        }

        private Int32? _revPARDemandLevelId;
        [DataMember]
        public Int32? RevPARDemandLevelId
        {
            get { return this._revPARDemandLevelId; }
            set
            {
                if (!this.RevPARDemandLevelId.Equals(value))
                {
                    this._revPARDemandLevelId = value;
                    this.RaisePropertyChanged("RevPARDemandLevelId");
                }
            }
        }

        private Decimal? _constrainedPickup;
        [DataMember]
        public Decimal? ConstrainedPickup
        {
            get { return this._constrainedPickup; }
            set
            {
                // The same nullable rule applies to Decimal?: null and 0 are different values, so
                // setting 0 on an empty value is stored and announced.
                if (!this.ConstrainedPickup.Equals(value))
                {
                    this._constrainedPickup = value;
                    this.RaisePropertyChanged("ConstrainedPickup");
                }
            }
        }

        private Int32? _constrainedDays;
        [DataMember]
        public Int32? ConstrainedDays
        {
            get { return this._constrainedDays; }
            set
            {
                if (!this.ConstrainedDays.Equals(value))
                {
                    this._constrainedDays = value;
                    this.RaisePropertyChanged("ConstrainedDays");
                }
            }
        }

        /// <summary>
        /// NullableRecordId fills the identifier as the only input-output parameter. Every other
        /// value is an input parameter typed to match its property, and DemandLevelId,
        /// RevPARDemandLevelId, ConstrainedPickup and ConstrainedDays go out as nullable types, so
        /// null reaches the call unchanged in type.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] 
            { 
               Utilities.MakeInputOutputParameter<Nullable<Int64>>("HistoricalPickupId", this.NullableRecordId),
                Utilities.MakeInputParameter<Int32>("SiteId", this.SiteId),
                Utilities.MakeInputParameter<DateTime>("Date", this.Date),
                Utilities.MakeInputParameter<Int32>("Quantity", this.Quantity),
                Utilities.MakeInputParameter<Decimal>("AccomRevenue", this.AccomRevenue),
                Utilities.MakeInputParameter<Decimal>("TotalRevenue", this.TotalRevenue),
                Utilities.MakeInputParameter<Int32>("GroupQuantity", this.GroupQuantity),
                Utilities.MakeInputParameter<Int32>("LowYieldQuantity", this.LowYieldQuantity),
                Utilities.MakeInputParameter<Int32>("PublicQuantity", this.PublicQuantity),
                Utilities.MakeInputParameter<Decimal>("RevPAR", this.RevPAR),
                Utilities.MakeInputParameter<Decimal>("Availability", this.Availability),
                Utilities.MakeInputParameter<Boolean>("IsYieldEvent", this.IsYieldEvent),
                Utilities.MakeInputParameter<Int32?>("DemandLevelId", this.DemandLevelId),
                Utilities.MakeInputParameter<Int32?>("RevPARDemandLevelId", this.RevPARDemandLevelId),
                Utilities.MakeInputParameter<Decimal?>("ConstrainedPickup", this.ConstrainedPickup),
                Utilities.MakeInputParameter<Int32?>("ConstrainedDays", this.ConstrainedDays)
            };
        }
    }
}
