/*
 * Holds one row of per-centre revenue, payroll, profit and KPI figures as a data-contract object
 * that tells listeners when its values change. Most values live in a private field behind a
 * property whose setter compares the incoming value with the current one through the getter and
 * only on a difference stores it and calls RaisePropertyChanged with the property's name.
 * GrossProfit is not stored: it is worked out on every read from EstimateRevenue and
 * TimecardRevenue. The Competitor and Holdings figures and the five Kpi integer properties are
 * auto-properties that store values without any notification. The nested ColumnNames class holds
 * one string constant for each stored value, spelled like the matching property.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Every public property carries DataMember, so the serializer reads and writes each of them,
    /// including the computed GrossProfit. PropertyChanged itself is an event, not a data member,
    /// so subscribers are never serialized.
    /// </summary>
    [DataContract]
    public class CentreRevenuePayroll : INotifyPropertyChanged
    {
        /// <summary>
        /// Each constant's string is exactly its own identifier, and each has a property of the
        /// same spelling on this class. GrossProfit has no constant because it is derived rather
        /// than read as a column. Renaming a property without renaming its constant breaks that
        /// one-to-one match.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string UserId = "UserId";

            public const string CentreId = "CentreId";
            public const string Name = "Name";

            public const string Date = "Date";
            /// <summary>
            /// DontShowSales is a flag column, unlike the numeric revenue columns around it.
            /// </summary>
            public const string DontShowSales = "DontShowSales";

            public const string DateStart = "DateStart";
            public const string DateEnd = "DateEnd";

            public const string ActualRevenue = "ActualRevenue";
            public const string EstimateRevenue = "EstimateRevenue";
            public const string DMForecastRevenue = "DMForecastRevenue";
            public const string GMForecastRevenue = "GMForecastRevenue";
            public const string BudgetRevenue = "BudgetRevenue";
            public const string ActualLastRevenue = "ActualLastRevenue";
            public const string EstimateLastRevenue = "EstimateLastRevenue";

            public const string TimecardRevenue = "TimecardRevenue";
            public const string TimecardLastRevenue = "TimecardLastRevenue";
            public const string RosterRevenue = "RosterRevenue";

            public const string GMForecastPayroll = "GMForecastPayroll";
            public const string BudgetPayroll = "BudgetPayroll";
            public const string ActualPayroll = "ActualPayroll";
            public const string ActualLastPayroll = "ActualLastPayroll";

            public const string GFBActual = "GFBActual";
            public const string GFBForecast = "GFBForecast";
            public const string GFBBudget = "GFBBudget";
            public const string GFBActualLast = "GFBActualLast";
            public const string GFBActualLastMonth = "GFBActualLastMonth";

            public const string DivisorActual1 = "DivisorActual1";
            public const string DivisorEstimate1 = "DivisorEstimate1";
            public const string DivisorForecast1 = "DivisorForecast1";
            public const string DivisorBudget1 = "DivisorBudget1";
            public const string DivisorActualLast1 = "DivisorActualLast1";

            public const string DivisorActual2 = "DivisorActual2";
            public const string DivisorEstimate2 = "DivisorEstimate2";
            public const string DivisorForecast2 = "DivisorForecast2";
            public const string DivisorBudget2 = "DivisorBudget2";
            public const string DivisorActualLast2 = "DivisorActualLast2";
            /// <summary>
            /// DivisorKpiName is the only text column among the divisor entries; the other ten are
            /// decimals split into a set ending in 1 and a set ending in 2.
            /// </summary>
            public const string DivisorKpiName = "DivisorKpiName";

            /// <summary>
            /// IsCustomKPIPL is a boolean column grouped apart from both the divisor and profit
            /// columns.
            /// </summary>
            public const string IsCustomKPIPL = "IsCustomKPIPL";

            public const string EstimateProfit = "EstimateProfit";
            public const string ActualProfit = "ActualProfit";
            public const string ForecastProfit = "ForecastProfit";
            public const string BudgetProfit = "BudgetProfit";
            public const string ActualLastProfit = "ActualLastProfit";
            public const string EstimateLastProfit = "EstimateLastProfit";

            public const string EmployeeActual = "EmployeeActual";
            public const string EmployeeForecast = "EmployeeForecast";
            public const string EmployeeBudget = "EmployeeBudget";
            public const string EmployeeActualLast = "EmployeeActualLast";
            public const string EmployeeActualLastMonth = "EmployeeActualLastMonth";

            public const string EnergyActual = "EnergyActual";
            public const string EnergyForecast = "EnergyForecast";
            public const string EnergyBudget = "EnergyBudget";
            public const string EnergyActualLast = "EnergyActualLast";

            public const string CompetitorActual = "CompetitorActual";
            public const string CompetitorForecast = "CompetitorForecast";
            public const string CompetitorBudget = "CompetitorBudget";
            public const string CompetitorActualLast = "CompetitorActualLast";

            public const string HoldingsActual = "HoldingsActual";
            public const string HoldingsForecast = "HoldingsForecast";
            public const string HoldingsBudget = "HoldingsBudget";
            public const string HoldingsActualLast = "HoldingsActualLast";

            /// <summary>
            /// These five KPI columns back plain integer auto-properties, so setting them raises no
            /// PropertyChanged.
            /// </summary>
            public const string CentreKpiId = "CentreKpiId";
            public const string KpiDataTypeId = "KpiDataTypeId";
            public const string KpiLevel = "KpiLevel";
            public const string KpiLevelId = "KpiLevelId";
            public const string KpiSiteId = "KpiSiteId";
        }

        /// <summary>
        /// Sets nothing, so a new object starts with every numeric value at zero, UserId at
        /// Guid.Empty, all dates at DateTime.MinValue, both strings null and both flags false.
        /// Because setters compare against these defaults, assigning a zero, false or default date
        /// to a fresh object raises no event.
        /// </summary>
        public CentreRevenuePayroll()
        {
        }

        /// <summary>
        /// Backing fields like this one are written only by their own property setter, never
        /// directly elsewhere in the class, so every stored change to them goes through the notify
        /// path.
        /// </summary>
        private int _siteId;

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            // The setter pattern used by all notifying properties: compare, store, then notify.
            // Storing before raising matters, because a handler that reads SiteId back inside the
            // event sees the new value rather than the old one.
            set
            {
                // int.Equals is a plain value test, so assigning 5 when 5 is already stored does
                // nothing and raises no event.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// Guid equality is by value, so a fresh Guid built from the same bytes as the stored one
        /// counts as no change.
        /// </summary>
        private Guid _userId;

        [DataMember]
        public Guid UserId
        {
            get { return _userId; }
            set
            {
                if (!UserId.Equals(value))
                {
                    _userId = value;
                    RaisePropertyChanged("UserId");
                }
            }
        }

        private int _centreId;

        [DataMember]
        public int CentreId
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

        /// <summary>
        /// A null name is allowed and is the starting value.
        /// </summary>
        private string _name;

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // ReferenceEquals tests identity, not text. Setting a different string instance
                // with the same characters counts as a change and raises PropertyChanged, while
                // setting the very same instance, or null over null, does nothing.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks only and ignores Kind. Setting a Utc value whose ticks
        /// match a stored Local value is therefore treated as no change, and the stored Kind stays
        /// as it was.
        /// </summary>
        private DateTime _date;

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // Because the comparison ignores Kind, switching only the Kind of an otherwise
                // equal date is silently dropped here.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// Same compare-store-notify setter as the other flags; toggling false to true raises
        /// DontShowSales once.
        /// </summary>
        private bool _dontShowSales;
        [DataMember]
        public bool DontShowSales
        {
            get { return _dontShowSales; }
            set
            {
                if (!DontShowSales.Equals(value))
                {
                    _dontShowSales = value;
                    RaisePropertyChanged("DontShowSales");
                }
            }
        }

        /// <summary>
        /// DateStart and DateEnd are stored independently; no setter checks that DateStart is not
        /// after DateEnd.
        /// </summary>
        private DateTime _dateStart;

        [DataMember]
        public DateTime DateStart
        {
            get { return _dateStart; }
            set
            {
                if (!DateStart.Equals(value))
                {
                    _dateStart = value;
                    RaisePropertyChanged("DateStart");
                }
            }
        }

        /// <summary>
        /// Like DateStart, this follows the ticks-only DateTime comparison.
        /// </summary>
        private DateTime _dateEnd;

        [DataMember]
        public DateTime DateEnd
        {
            get { return _dateEnd; }
            set
            {
                if (!DateEnd.Equals(value))
                {
                    _dateEnd = value;
                    RaisePropertyChanged("DateEnd");
                }
            }
        }

        /// <summary>
        /// Each decimal figure starts at zero and may be negative; no setter limits the range.
        /// </summary>
        private decimal _estimateRevenue;

        [DataMember]
        public decimal EstimateRevenue
        {
            get { return _estimateRevenue; }
            set
            {
                // decimal.Equals compares numeric value, not scale. With 1.0m stored, assigning
                // 1.00m is equal, so the field keeps 1.0m and no event fires; a display that
                // formats by scale keeps showing one decimal place.
                if (!EstimateRevenue.Equals(value))
                {
                    _estimateRevenue = value;
                    RaisePropertyChanged("EstimateRevenue");
                }
            }
        }

        private decimal _actualRevenue;

        [DataMember]
        public decimal ActualRevenue
        {
            get { return _actualRevenue; }
            set
            {
                if (!ActualRevenue.Equals(value))
                {
                    _actualRevenue = value;
                    RaisePropertyChanged("ActualRevenue");
                }
            }
        }

        /// <summary>
        /// The DM and GM forecast revenues are separate fields; setting one never touches the
        /// other.
        /// </summary>
        private decimal _dmForecastRevenue;

        [DataMember]
        public decimal DMForecastRevenue
        {
            get { return _dmForecastRevenue; }
            set
            {
                if (!DMForecastRevenue.Equals(value))
                {
                    _dmForecastRevenue = value;
                    RaisePropertyChanged("DMForecastRevenue");
                }
            }
        }

        /// <summary>
        /// Independent of DMForecastRevenue; both can hold different values for the same row.
        /// </summary>
        private decimal _gmForecastRevenue;

        [DataMember]
        public decimal GMForecastRevenue
        {
            get { return _gmForecastRevenue; }
            set
            {
                if (!GMForecastRevenue.Equals(value))
                {
                    _gmForecastRevenue = value;
                    RaisePropertyChanged("GMForecastRevenue");
                }
            }
        }

        private decimal _budgetRevenue;

        [DataMember]
        public decimal BudgetRevenue
        {
            get { return _budgetRevenue; }
            set
            {
                if (!BudgetRevenue.Equals(value))
                {
                    _budgetRevenue = value;
                    RaisePropertyChanged("BudgetRevenue");
                }
            }
        }

        private decimal _actualLastRevenue;

        [DataMember]
        public decimal ActualLastRevenue
        {
            get { return _actualLastRevenue; }
            set
            {
                if (!ActualLastRevenue.Equals(value))
                {
                    _actualLastRevenue = value;
                    RaisePropertyChanged("ActualLastRevenue");
                }
            }
        }

        private decimal _estimateLastRevenue;

        [DataMember]
        public decimal EstimateLastRevenue
        {
            get { return _estimateLastRevenue; }
            set
            {
                if (!EstimateLastRevenue.Equals(value))
                {
                    _estimateLastRevenue = value;
                    RaisePropertyChanged("EstimateLastRevenue");
                }
            }
        }

        /// <summary>
        /// TimecardRevenue is subtracted from EstimateRevenue in the GrossProfit getter, so its
        /// value affects that result.
        /// </summary>
        private decimal _timecardRevenue;

        [DataMember]
        public decimal TimecardRevenue
        {
            get { return _timecardRevenue; }
            set
            {
                if (!TimecardRevenue.Equals(value))
                {
                    _timecardRevenue = value;
                    RaisePropertyChanged("TimecardRevenue");
                }
            }
        }

        private decimal _timecardLastRevenue;

        [DataMember]
        public decimal TimecardLastRevenue
        {
            get { return _timecardLastRevenue; }
            set
            {
                if (!TimecardLastRevenue.Equals(value))
                {
                    _timecardLastRevenue = value;
                    RaisePropertyChanged("TimecardLastRevenue");
                }
            }
        }

        private decimal _rosterRevenue;

        [DataMember]
        public decimal RosterRevenue
        {
            get { return _rosterRevenue; }
            set
            {
                if (!RosterRevenue.Equals(value))
                {
                    _rosterRevenue = value;
                    RaisePropertyChanged("RosterRevenue");
                }
            }
        }

        /// <summary>
        /// Payroll figures hold their values as given; nothing here relates them to the revenue
        /// figures.
        /// </summary>
        private decimal _gmForecastPayroll;

        [DataMember]
        public decimal GMForecastPayroll
        {
            get { return _gmForecastPayroll; }
            set
            {
                if (!GMForecastPayroll.Equals(value))
                {
                    _gmForecastPayroll = value;
                    RaisePropertyChanged("GMForecastPayroll");
                }
            }
        }

        private decimal _budgetPayroll;

        [DataMember]
        public decimal BudgetPayroll
        {
            get { return _budgetPayroll; }
            set
            {
                if (!BudgetPayroll.Equals(value))
                {
                    _budgetPayroll = value;
                    RaisePropertyChanged("BudgetPayroll");
                }
            }
        }

        private decimal _actualPayroll;

        [DataMember]
        public decimal ActualPayroll
        {
            get { return _actualPayroll; }
            set
            {
                if (!ActualPayroll.Equals(value))
                {
                    _actualPayroll = value;
                    RaisePropertyChanged("ActualPayroll");
                }
            }
        }

        private decimal _actualLastPayroll;

        [DataMember]
        public decimal ActualLastPayroll
        {
            get { return _actualLastPayroll; }
            set
            {
                if (!ActualLastPayroll.Equals(value))
                {
                    _actualLastPayroll = value;
                    RaisePropertyChanged("ActualLastPayroll");
                }
            }
        }

        /// <summary>
        /// GrossProfit has no backing field and its value is recomputed on each read. When
        /// EstimateRevenue or TimecardRevenue changes, PropertyChanged is raised only under those
        /// names, not under GrossProfit, so listeners keyed on GrossProfit get no event of their
        /// own.
        /// </summary>
        [DataMember]
        public decimal GrossProfit
        {
            // Example: EstimateRevenue 1000 and TimecardRevenue 350 give 650; if TimecardRevenue
            // is 1200 the result is -200, since nothing clamps it at zero.
            get{ return EstimateRevenue - TimecardRevenue; }
            // The setter exists so the serializer can assign the incoming value on read; that
            // value is discarded and the getter keeps returning the subtraction.
            set {  }
        }

        /// <summary>
        /// The field name uses a different casing from its GFB siblings, but it backs GFBActual and
        /// is written only by that setter.
        /// </summary>
        private decimal _gfBActual;

        [DataMember]
        public decimal GFBActual
        {
            get { return _gfBActual; }
            set
            {
                if (!GFBActual.Equals(value))
                {
                    _gfBActual = value;
                    RaisePropertyChanged("GFBActual");
                }
            }
        }

        private decimal _gfbForecast;

        [DataMember]
        public decimal GFBForecast
        {
            get { return _gfbForecast; }
            set
            {
                if (!GFBForecast.Equals(value))
                {
                    _gfbForecast = value;
                    RaisePropertyChanged("GFBForecast");
                }
            }
        }

        private decimal _gfbBudget;

        [DataMember]
        public decimal GFBBudget
        {
            get { return _gfbBudget; }
            set
            {
                if (!GFBBudget.Equals(value))
                {
                    _gfbBudget = value;
                    RaisePropertyChanged("GFBBudget");
                }
            }
        }

        private decimal _gfbActualLast;

        [DataMember]
        public decimal GFBActualLast
        {
            get { return _gfbActualLast; }
            set
            {
                if (!GFBActualLast.Equals(value))
                {
                    _gfbActualLast = value;
                    RaisePropertyChanged("GFBActualLast");
                }
            }
        }

        private decimal _gfbActualLastMonth;

        [DataMember]
        public decimal GFBActualLastMonth
        {
            get { return _gfbActualLastMonth; }
            set
            {
                if (!GFBActualLastMonth.Equals(value))
                {
                    _gfbActualLastMonth = value;
                    RaisePropertyChanged("GFBActualLastMonth");
                }
            }
        }

        /// <summary>
        /// The divisor properties are plain stored decimals; this class never divides by them, so a
        /// zero divisor is stored and returned without complaint.
        /// </summary>
        private decimal _divisorActual1;

        [DataMember]
        public decimal DivisorActual1
        {
            get { return _divisorActual1; }
            set
            {
                if (!DivisorActual1.Equals(value))
                {
                    _divisorActual1 = value;
                    RaisePropertyChanged("DivisorActual1");
                }
            }
        }

        private decimal _divisorForecast1;

        [DataMember]
        public decimal DivisorForecast1
        {
            get { return _divisorForecast1; }
            set
            {
                if (!DivisorForecast1.Equals(value))
                {
                    _divisorForecast1 = value;
                    RaisePropertyChanged("DivisorForecast1");
                }
            }
        }

        private decimal _divisorEstimate1;

        [DataMember]
        public decimal DivisorEstimate1
        {
            get { return _divisorEstimate1; }
            set
            {
                if (!DivisorEstimate1.Equals(value))
                {
                    _divisorEstimate1 = value;
                    RaisePropertyChanged("DivisorEstimate1");
                }
            }
        }

        private decimal _divisorBudget1;

        [DataMember]
        public decimal DivisorBudget1
        {
            get { return _divisorBudget1; }
            set
            {
                if (!DivisorBudget1.Equals(value))
                {
                    _divisorBudget1 = value;
                    RaisePropertyChanged("DivisorBudget1");
                }
            }
        }

        private decimal _divisorActualLast1;

        [DataMember]
        public decimal DivisorActualLast1
        {
            get { return _divisorActualLast1; }
            set
            {
                if (!DivisorActualLast1.Equals(value))
                {
                    _divisorActualLast1 = value;
                    RaisePropertyChanged("DivisorActualLast1");
                }
            }
        }

        /// <summary>
        /// The set ending in 2 mirrors the set ending in 1 field for field and is stored
        /// independently of it.
        /// </summary>
        private decimal _divisorActual2;

        [DataMember]
        public decimal DivisorActual2
        {
            get { return _divisorActual2; }
            set
            {
                if (!DivisorActual2.Equals(value))
                {
                    _divisorActual2 = value;
                    RaisePropertyChanged("DivisorActual2");
                }
            }
        }

        private decimal _divisorEstimate2;

        [DataMember]
        public decimal DivisorEstimate2
        {
            get { return _divisorEstimate2; }
            set
            {
                if (!DivisorEstimate2.Equals(value))
                {
                    _divisorEstimate2 = value;
                    RaisePropertyChanged("DivisorEstimate2");
                }
            }
        }

        private decimal _divisorForecast2;

        [DataMember]
        public decimal DivisorForecast2
        {
            get { return _divisorForecast2; }
            set
            {
                if (!DivisorForecast2.Equals(value))
                {
                    _divisorForecast2 = value;
                    RaisePropertyChanged("DivisorForecast2");
                }
            }
        }

        private decimal _divisorBudget2;

        [DataMember]
        public decimal DivisorBudget2
        {
            get { return _divisorBudget2; }
            set
            {
                if (!DivisorBudget2.Equals(value))
                {
                    _divisorBudget2 = value;
                    RaisePropertyChanged("DivisorBudget2");
                }
            }
        }

        private decimal _divisorActualLast2;

        [DataMember]
        public decimal DivisorActualLast2
        {
            get { return _divisorActualLast2; }
            set
            {
                if (!DivisorActualLast2.Equals(value))
                {
                    _divisorActualLast2 = value;
                    RaisePropertyChanged("DivisorActualLast2");
                }
            }
        }

        /// <summary>
        /// Like Name, this string uses reference comparison in its setter, so an equal but separate
        /// string instance raises a change.
        /// </summary>
        private string _divisorKpiName;

        [DataMember]
        public string DivisorKpiName
        {
            get { return _divisorKpiName; }
            set
            {
                // ReferenceEquals makes null over null a no-op, and a new string with the same
                // text a change.
                if (!ReferenceEquals(DivisorKpiName, value))
                {
                    _divisorKpiName = value;
                    RaisePropertyChanged("DivisorKpiName");
                }
            }
        }

        private decimal _estimateProfit;

        [DataMember]
        public decimal EstimateProfit
        {
            get { return _estimateProfit; }
            set
            {
                if (!EstimateProfit.Equals(value))
                {
                    _estimateProfit = value;
                    RaisePropertyChanged("EstimateProfit");
                }
            }
        }

        /// <summary>
        /// The only flag besides DontShowSales; it starts as false like every bool here.
        /// </summary>
        private bool _isCustomKPIPL;

        [DataMember]
        public bool IsCustomKPIPL
        {
            get { return _isCustomKPIPL; }
            set
            {
                if (!IsCustomKPIPL.Equals(value))
                {
                    _isCustomKPIPL = value;
                    RaisePropertyChanged("IsCustomKPIPL");
                }
            }
        }

        private decimal _actualProfit;

        [DataMember]
        public decimal ActualProfit
        {
            get { return _actualProfit; }
            set
            {
                if (!ActualProfit.Equals(value))
                {
                    _actualProfit = value;
                    RaisePropertyChanged("ActualProfit");
                }
            }
        }

        private decimal _forecastProfit;

        [DataMember]
        public decimal ForecastProfit
        {
            get { return _forecastProfit; }
            set
            {
                if (!ForecastProfit.Equals(value))
                {
                    _forecastProfit = value;
                    RaisePropertyChanged("ForecastProfit");
                }
            }
        }

        private decimal _budgetProfit;

        [DataMember]
        public decimal BudgetProfit
        {
            get { return _budgetProfit; }
            set
            {
                if (!BudgetProfit.Equals(value))
                {
                    _budgetProfit = value;
                    RaisePropertyChanged("BudgetProfit");
                }
            }
        }

        private decimal _actualLastProfit;

        [DataMember]
        public decimal ActualLastProfit
        {
            get { return _actualLastProfit; }
            set
            {
                if (!ActualLastProfit.Equals(value))
                {
                    _actualLastProfit = value;
                    RaisePropertyChanged("ActualLastProfit");
                }
            }
        }

        private decimal _estimateLastProfit;

        [DataMember]
        public decimal EstimateLastProfit
        {
            get { return _estimateLastProfit; }
            set
            {
                if (!EstimateLastProfit.Equals(value))
                {
                    _estimateLastProfit = value;
                    RaisePropertyChanged("EstimateLastProfit");
                }
            }
        }

        /// <summary>
        /// The Employee figures include a last-month value alongside last-year style fields, like
        /// the GFB group.
        /// </summary>
        private decimal _employeeActual;

        [DataMember]
        public decimal EmployeeActual
        {
            get { return _employeeActual; }
            set
            {
                if (!EmployeeActual.Equals(value))
                {
                    _employeeActual = value;
                    RaisePropertyChanged("EmployeeActual");
                }
            }
        }

        private decimal _employeeForecast;

        [DataMember]
        public decimal EmployeeForecast
        {
            get { return _employeeForecast; }
            set
            {
                if (!EmployeeForecast.Equals(value))
                {
                    _employeeForecast = value;
                    RaisePropertyChanged("EmployeeForecast");
                }
            }
        }

        private decimal _employeeBudget;

        [DataMember]
        public decimal EmployeeBudget
        {
            get { return _employeeBudget; }
            set
            {
                if (!EmployeeBudget.Equals(value))
                {
                    _employeeBudget = value;
                    RaisePropertyChanged("EmployeeBudget");
                }
            }
        }

        private decimal _employeeActualLast;

        [DataMember]
        public decimal EmployeeActualLast
        {
            get { return _employeeActualLast; }
            set
            {
                if (!EmployeeActualLast.Equals(value))
                {
                    _employeeActualLast = value;
                    RaisePropertyChanged("EmployeeActualLast");
                }
            }
        }

        private decimal _employeeActualLastMonth;

        [DataMember]
        public decimal EmployeeActualLastMonth
        {
            get { return _employeeActualLastMonth; }
            set
            {
                if (!EmployeeActualLastMonth.Equals(value))
                {
                    _employeeActualLastMonth = value;
                    RaisePropertyChanged("EmployeeActualLastMonth");
                }
            }
        }

        /// <summary>
        /// Energy figures come in four variants, without the last-month value that the Employee and
        /// GFB groups carry.
        /// </summary>
        private decimal _energyActual;

        [DataMember]
        public decimal EnergyActual
        {
            get { return _energyActual; }
            set
            {
                if (!EnergyActual.Equals(value))
                {
                    _energyActual = value;
                    RaisePropertyChanged("EnergyActual");
                }
            }
        }

        private decimal _energyForecast;

        [DataMember]
        public decimal EnergyForecast
        {
            get { return _energyForecast; }
            set
            {
                if (!EnergyForecast.Equals(value))
                {
                    _energyForecast = value;
                    RaisePropertyChanged("EnergyForecast");
                }
            }
        }

        private decimal _energyBudget;

        [DataMember]
        public decimal EnergyBudget
        {
            get { return _energyBudget; }
            set
            {
                if (!EnergyBudget.Equals(value))
                {
                    _energyBudget = value;
                    RaisePropertyChanged("EnergyBudget");
                }
            }
        }

        private decimal _energyActualLast;

        [DataMember]
        public decimal EnergyActualLast
        {
            get { return _energyActualLast; }
            set
            {
                if (!EnergyActualLast.Equals(value))
                {
                    _energyActualLast = value;
                    RaisePropertyChanged("EnergyActualLast");
                }
            }
        }

        /// <summary>
        /// From here on, properties are auto-implemented: assignments are stored directly and raise
        /// no PropertyChanged, so bound views do not refresh on their own when these change.
        /// </summary>
        [DataMember]
        public decimal CompetitorActual { get; set; }

        [DataMember]
        public decimal CompetitorForecast { get; set; }

        [DataMember]
        public decimal CompetitorBudget { get; set; }

        [DataMember]
        public decimal CompetitorActualLast { get; set; }

        /// <summary>
        /// Holdings values behave like the Competitor values: plain storage with no change
        /// notification.
        /// </summary>
        [DataMember]
        public decimal HoldingsActual { get; set; }

        [DataMember]
        public decimal HoldingsForecast { get; set; }

        [DataMember]
        public decimal HoldingsBudget { get; set; }

        [DataMember]
        public decimal HoldingsActualLast { get; set; }

        /// <summary>
        /// The KPI identifiers are integers with no notification; a default of zero is
        /// indistinguishable from an assigned zero.
        /// </summary>
        [DataMember]
        public int CentreKpiId { get; set; }

        [DataMember]
        public int KpiDataTypeId { get; set; }

        [DataMember]
        public int KpiLevel { get; set; }

        [DataMember]
        public int KpiLevelId { get; set; }

        [DataMember]
        public int KpiSiteId { get; set; }

        #region INotifyPropertyChanged

        /// <summary>
        /// Starts with no subscribers; handlers are attached by whatever binds to this object.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every notifying setter routes through this method with its own property name as a
        /// literal string, so a renamed property whose string is not updated raises events under
        /// the old name. Being protected virtual lets a subclass change how the event is raised.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The null test skips raising when nothing is subscribed, so setters on an unobserved
            // object simply store values.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
