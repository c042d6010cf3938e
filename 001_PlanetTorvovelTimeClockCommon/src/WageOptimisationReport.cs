/*
 * A serializable report row that carries wage, sales, forecast and target figures for a site,
 * centre, department and weekday, with optional employee and shift fields, and raises change
 * notifications. Most properties are plain field wrappers whose setters raise PropertyChanged only
 * when the value changes. The display properties Spend, Roster, CoverCostDisplay,
 * ActualWageDisplay, ActualCoverCostDisplay and Target instead compute their values from the raw
 * figures, unless a value has been assigned, in which case the stored value wins. ActualSpend,
 * Target10PercentMore, Target10PercentLess and SalariedPercent are always computed and discard
 * assignments. The raw figures (wages, quantities, sales, OnCost, KPITypeId, DailyCost, Result)
 * therefore need to be filled before the computed properties are read. Rows can nest through
 * NonNormalRosters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Computed members are written out as their current getter results. When read back by the
    /// data-contract serializer, those values pass through the setters. The ActualWageDisplay,
    /// ActualCoverCostDisplay and Target setters store unconditionally, so after a round trip those
    /// three hold fixed values that no longer follow the raw figures.
    /// </summary>
    [DataContractAttribute]
    public class WageOptimisationReport : INotifyPropertyChanged
    {
        #region MemberVariables

        private int _siteId;
        private string _site;
        private int _siteDisplayIndex;
        private int _rosterCentreId;
        private string _rCName;
        private bool _isGrouped;
        private int _centreId;
        private string _cName;
        private int _cDisplayIndex;
        private bool _hasWageOptimisation;
        private bool _dontShowSalesOnWO;
        private int _departmentId;
        private int _departmentDisplayIndex;
        private int _quantity;
        private double _forecast;
        private double _sundry;
        private double _rosterWages;
        private double _actualWages;
        private double _salariedWages;
        private double _actualQuantity;
        private decimal _actualSales;
        private decimal _result;
        private int _kPITypeId;
        private decimal _onCost;
        private decimal _percentage;
        private decimal _coverCost;
        private decimal _dailyCost;
        private decimal _estimatedSpend;
        private string _weekday;
        private int _weekdayId;
        private int _weekdayDisplayIndex;

        /// <summary>
        /// Nullable override fields for the computed properties below. Null means derive the value
        /// from the raw figures; any non-null value is returned as it is. The matching setters take
        /// a plain double, so once an override is stored, the property cannot put it back to null.
        /// </summary>
        private double? _spend;
        private double? _roster;
        private double? _coverCostDisplay;
        private string _coverCostExplaination;
        private double? _actualWageDisplay;
        private double? _actualCoverCostDisplay;
        private double? _target;
        private double _targetUpper;
        private double _targetLower;
        private double _excessHoursRoster;
        private double _excessHoursTimecards;
        private double _timeCardTarget;
        private double _timeCardtargetUpper;
        private double _timeCardTargetLower;
        private bool _isHoliday;
        private int _employeeId;
        private string _employeeName;
        private int _rosterShiftStatusId;
        private string _rosterShiftStatus;
        private decimal _loadingTotal;
        private decimal _shiftCostTotal;
        private decimal _hoursTotal;
        /// <summary>
        /// Child rows of this same type. The field stays null until a list is assigned.
        /// </summary>
        private List<WageOptimisationReport> _nonNormalRosters;

        private WageOpJustification _wageOpJustificationItem;



        #endregion

        #region Attributes

        [DataMemberAttribute()]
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

        [DataMemberAttribute()]
        public string Site
        {
            get { return _site; }
            set
            {
                // Strings are compared by reference, so an equal text held in a new instance still
                // raises Site. The other string properties below behave the same way.
                if (!object.ReferenceEquals(this.Site, value))
                {
                    _site = value;
                    RaisePropertyChanged("Site");
                }
            }
        }

        [DataMemberAttribute()]
        public int SiteDisplayIndex
        {
            get { return _siteDisplayIndex; }
            set
            {
                if (!SiteDisplayIndex.Equals(value))
                {
                    _siteDisplayIndex = value;
                    RaisePropertyChanged("SiteDisplayIndex");
                }
            }
        }

        [DataMemberAttribute()]
        public int RosterCentreId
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

        [DataMemberAttribute()]
        public string RCName
        {
            get { return _rCName; }
            set
            {
                if (!object.ReferenceEquals(RCName, value))
                {
                    _rCName = value;
                    RaisePropertyChanged("RCName");
                }
            }
        }

        [DataMemberAttribute()]
        public bool IsGrouped
        {
            get { return _isGrouped; }
            set
            {
                if (!IsGrouped.Equals(value))
                {
                    _isGrouped = value;
                    RaisePropertyChanged("IsGrouped");
                }
            }
        }

        [DataMemberAttribute()]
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

        [DataMemberAttribute()]
        public string CName
        {
            get { return _cName; }
            set
            {
                if (!object.ReferenceEquals(CName, value))
                {
                    _cName = value;
                    RaisePropertyChanged("CName");
                }
            }
        }

        [DataMemberAttribute()]
        public int CDisplayIndex
        {
            get { return _cDisplayIndex; }
            set
            {
                if (!CDisplayIndex.Equals(value))
                {
                    _cDisplayIndex = value;
                    RaisePropertyChanged("CDisplayIndex");
                }
            }
        }

        [DataMemberAttribute()]
        public Boolean HasWageOptimisation
        {
            get { return _hasWageOptimisation; }
            set
            {
                if (!HasWageOptimisation.Equals(value))
                {
                    _hasWageOptimisation = value;
                    RaisePropertyChanged("HasWageOptimisation");
                }
            }
        }

        [DataMemberAttribute()]
        public bool DontShowSalesOnWO
        {
            get { return _dontShowSalesOnWO; }
            set
            {
                if (!DontShowSalesOnWO.Equals(value))
                {
                    _dontShowSalesOnWO = value;
                    RaisePropertyChanged("DontShowSalesOnWO");
                }
            }
        }

        [DataMemberAttribute()]
        public int DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        [DataMemberAttribute()]
        public int DepartmentDisplayIndex
        {
            get { return _departmentDisplayIndex; }
            set
            {
                if (!DepartmentDisplayIndex.Equals(value))
                {
                    _departmentDisplayIndex = value;
                    RaisePropertyChanged("DepartmentDisplayIndex");
                }
            }
        }

        /// <summary>
        /// Integer divisor for Spend and for the unit-based branches of CoverCostDisplay. Each of
        /// those computations guards against zero, either by testing for it or, for KPI types 9 and
        /// 10, by requiring at least 20 units.
        /// </summary>
        [DataMemberAttribute()]
        public int Quantity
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

        /// <summary>
        /// Numerator of Spend. Together with Sundry it forms the denominator of CoverCostDisplay's
        /// general ratio.
        /// </summary>
        [DataMemberAttribute()]
        public double Forecast
        {
            get { return _forecast; }
            set
            {
                if (!this.Forecast.Equals(value))
                {
                    _forecast = value;
                    RaisePropertyChanged("Forecast");
                }
            }
        }

        [DataMemberAttribute()]
        public double Sundry
        {
            get { return _sundry; }
            set
            {
                if (!Sundry.Equals(value))
                {
                    _sundry = value;
                    RaisePropertyChanged("Sundry");
                }
            }
        }

        [DataMemberAttribute()]
        public double RosterWages
        {
            get { return _rosterWages; }
            set
            {
                if (!RosterWages.Equals(value))
                {
                    _rosterWages = value;
                    RaisePropertyChanged("RosterWages");
                }
            }
        }

        [DataMemberAttribute()]
        public double ActualWages
        {
            get { return _actualWages; }
            set
            {
                if (!ActualWages.Equals(value))
                {
                    _actualWages = value;
                    RaisePropertyChanged("ActualWages");
                }
            }
        }

        [DataMemberAttribute()]
        public double SalariedWages
        {
            get { return _salariedWages; }
            set
            {
                if (!SalariedWages.Equals(value))
                {
                    _salariedWages = value;
                    RaisePropertyChanged("SalariedWages");
                }
            }
        }

        [DataMemberAttribute()]
        public double ActualQuantity
        {
            get { return _actualQuantity; }
            set
            {
                if (!ActualQuantity.Equals(value))
                {
                    _actualQuantity = value;
                    RaisePropertyChanged("ActualQuantity");
                }
            }
        }

        [DataMemberAttribute()]
        public decimal ActualSales
        {
            get { return _actualSales; }
            set
            {
                if (!ActualSales.Equals(value))
                {
                    _actualSales = value;
                    RaisePropertyChanged("ActualSales");
                }
            }
        }

        [DataMemberAttribute()]
        public decimal Result
        {
            get { return _result; }
            set
            {
                if (!Result.Equals(value))
                {
                    _result = value;
                    RaisePropertyChanged("Result");
                }
            }
        }

        /// <summary>
        /// Selects the formula in CoverCostDisplay and ActualCoverCostDisplay. The values 2, 9 and
        /// 10 take their own branches; every other value, including 0, takes the general
        /// wages-to-revenue ratio.
        /// </summary>
        [DataMemberAttribute()]
        public int KPITypeId
        {
            get { return _kPITypeId; }
            set
            {
                if (!KPITypeId.Equals(value))
                {
                    _kPITypeId = value;
                    RaisePropertyChanged("KPITypeId");
                }
            }
        }

        /// <summary>
        /// A fraction added to 1 to form a multiplier, so 0.15 scales by 1.15. Roster,
        /// ActualWageDisplay, Target and the general branches of both cover-cost properties use it;
        /// the KPI 2, 9 and 10 branches do not.
        /// </summary>
        [DataMemberAttribute()]
        public decimal OnCost
        {
            get { return _onCost; }
            set
            {
                if (!OnCost.Equals(value))
                {
                    _onCost = value;
                    RaisePropertyChanged("OnCost");
                }
            }
        }

        [DataMemberAttribute()]
        public decimal Percentage
        {
            get { return _percentage; }
            set
            {
                if (!Percentage.Equals(value))
                {
                    _percentage = value;
                    RaisePropertyChanged("Percentage");
                }
            }
        }

        [DataMemberAttribute()]
        public decimal CoverCost
        {
            get { return _coverCost; }
            set
            {
                if (!CoverCost.Equals(value))
                {
                    _coverCost = value;
                    RaisePropertyChanged("CoverCost");
                }
            }
        }

        /// <summary>
        /// Subtracted from wages only in the KPI 9 and 10 branches of the cover-cost properties.
        /// </summary>
        [DataMemberAttribute()]
        public decimal DailyCost
        {
            get { return _dailyCost; }
            set
            {
                if (!DailyCost.Equals(value))
                {
                    _dailyCost = value;
                    RaisePropertyChanged("DailyCost");
                }
            }
        }

        [DataMemberAttribute()]
        public decimal EstimatedSpend
        {
            get { return _estimatedSpend; }
            set
            {
                if (!EstimatedSpend.Equals(value))
                {
                    _estimatedSpend = value;
                    RaisePropertyChanged("EstimatedSpend");
                }
            }
        }

        [DataMemberAttribute()]
        public string Weekday
        {
            get { return _weekday; }
            set
            {
                if (!object.ReferenceEquals(this.Weekday, value))
                {
                    _weekday = value;
                    RaisePropertyChanged("Weekday");
                }
            }
        }

        [DataMemberAttribute()]
        public int WeekdayId
        {
            get { return _weekdayId; }
            set
            {
                if (!WeekdayId.Equals(value))
                {
                    _weekdayId = value;
                    RaisePropertyChanged("WeekdayId");
                }
            }
        }

        [DataMemberAttribute()]
        public int WeekdayDisplayIndex
        {
            get { return _weekdayDisplayIndex; }
            set
            {
                if (!WeekdayDisplayIndex.Equals(value))
                {
                    _weekdayDisplayIndex = value;
                    RaisePropertyChanged("WeekdayDisplayIndex");
                }
            }
        }

        [DataMemberAttribute()]
        public double Spend
        {
            get
            {
                // A stored override takes precedence over the derived average.
                if(_spend != null)
                {
                    return (double)_spend;
                }
                // Forecast per unit. For example, Forecast 1000 with Quantity 40 gives 25.
                // Quantity 0 returns 0.0 instead of dividing by zero.
                if (Quantity != 0)
                {
                    return this.Forecast / Quantity;
                }
                else
                {
                    return 0.0;
                }
            }
            set
            {
                // Compared against the getter's current result, which may be the derived value.
                // Assigning exactly what is currently derived stores nothing, and the property
                // keeps following Forecast and Quantity. Any other value is pinned in _spend from
                // then on.
                if (!Spend.Equals(value))
                {
                    _spend = value;
                    RaisePropertyChanged("Spend");
                }
            }
        }

        [DataMemberAttribute()]
        public double Roster
        {
            get
            {
                if (_roster != null)
                {
                    return (double)_roster;
                }
                // Roster wages raised by the on-cost fraction. For example, RosterWages 2000 with
                // OnCost 0.15 gives 2000 × 1.15 = 2300.
                return (double)((this.RosterWages) * (1.0 + Convert.ToDouble(this.OnCost)));
            }
            set
            {
                // Uses the same compare-against-getter rule as Spend, so assigning the currently
                // derived amount leaves the value derived.
                if (!this.Roster.Equals(value))
                {
                    _roster = value;
                    RaisePropertyChanged("Roster");
                }
            }
        }

        [DataMemberAttribute()]
        public double CoverCostDisplay
        {
            get
            {
                if (_coverCostDisplay != null)
                {
                    return (double)_coverCostDisplay;
                }
                // KPI type 2 skips this block and uses wages per unit further down. Types 9 and 10
                // use a per-unit figure net of DailyCost. Every other type uses a ratio of loaded
                // wages to revenue.
                if (KPITypeId != 2)
                {
                    if (KPITypeId == 9 || KPITypeId == 10)
                    {
                        // Below 20 units the result is reported as 0 rather than computed, which
                        // also keeps the division away from zero. For example, RosterWages 1500,
                        // DailyCost 300 and Quantity 40 give (1500 − 300) / 40 = 30, while
                        // Quantity 19 gives 0.
                        if (Quantity >= 20)
                        {
                            return (RosterWages - Convert.ToDouble(DailyCost)) / (Quantity);
                        }
                        else
                        {
                            return 0;
                        }

                    }
                    // Loaded roster wages over forecast plus sundry. For example, 2000 × 1.15 /
                    // (9000 + 1000) = 0.23. A zero denominator returns 0.
                    if (this.Forecast + this.Sundry != 0)
                    {
                        return (this.RosterWages * (1.0 + Convert.ToDouble(this.OnCost)) / (this.Forecast + this.Sundry));
                    }
                    else
                    {
                        return 0;
                    }
                }
                // KPI type 2 gives roster wages per unit with no on-cost loading, for example 1200
                // / 60 = 20. A Quantity of 0 returns 0.
                if (this.Quantity != 0)
                {
                    return this.RosterWages / this.Quantity;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Compares against the getter like Spend, so assigning the currently derived
                // figure does not pin it.
                if (!CoverCostDisplay.Equals(value))
                {
                    _coverCostDisplay = value;
                    RaisePropertyChanged("CoverCostDisplay");
                }
            }
        }

        [DataMemberAttribute()]
        public string CoverCostExplaination
        {
            get { return _coverCostExplaination; }
            set
            {
                if (!object.ReferenceEquals(CoverCostExplaination, value))
                {
                    _coverCostExplaination = value;
                    RaisePropertyChanged("CoverCostExplaination");
                }
            }
        }

        [DataMemberAttribute()]
        public double ActualSpend
        {
            get
            {
                // Average actual sales per unit, for example 5000 / 200 = 25. When ActualQuantity
                // is zero or negative, the getter returns ActualQuantity itself, so a negative
                // count comes back unchanged rather than as 0.
                if (ActualQuantity > 0)
                    return Convert.ToDouble(ActualSales) / ActualQuantity;
                else
                    return ActualQuantity;
            }
            // This empty setter accepts and discards any value, so the member can still be
            // assigned and deserialized while the getter always recomputes.
            set
            {

            }
        }

        [DataMemberAttribute()]
        public double ActualWageDisplay
        {
            get
            {
                if(_actualWageDisplay != null)
                {
                    return (double)_actualWageDisplay;
                }
                // Actual wages raised by the on-cost fraction. For example, 2400 × 1.15 = 2760.
                return (double)((this.ActualWages) * (1.0 + Convert.ToDouble(this.OnCost)));
            }
            // Stores directly, with no change check and no PropertyChanged. Listeners are not told
            // about an assignment, and every assignment pins the value.
            set
            {
                _actualWageDisplay = value;
            }
        }

        [DataMemberAttribute()]
        public double ActualCoverCostDisplay
        {
            get
            {
                if (_actualCoverCostDisplay != null)
                {
                    return (double)_actualCoverCostDisplay;
                }
                // Mirrors CoverCostDisplay using actual figures. The 9/10 branch uses ActualWages
                // and ActualQuantity with the same 20-unit floor, for example (1300 − 300) / 25 =
                // 40.
                if (KPITypeId != 2)
                {
                    if (KPITypeId == 9 || KPITypeId == 10)
                    {
                        if (ActualQuantity >= 20)
                        {
                            return (ActualWages - Convert.ToDouble(DailyCost)) / (ActualQuantity);
                        }
                        else
                        {
                            return 0;
                        }

                    }
                    // The general branch divides by ActualSales alone, with no sundry term as on
                    // the forecast side. For example, 2100 × 1.15 / 10500 = 0.23. Zero sales
                    // return 0.
                    if (this.ActualSales != 0)
                    {
                        return (Convert.ToDouble(this.ActualWages) * (1.0 + Convert.ToDouble(this.OnCost)) / Convert.ToDouble(this.ActualSales));
                    }
                    else
                    {
                        return 0;
                    }
                }
                // KPI type 2 gives actual wages per actual unit without on-cost, for example 900 /
                // 45 = 20. Zero returns 0.
                if (this.ActualQuantity != 0)
                {
                    return Convert.ToDouble(this.ActualWages) / Convert.ToDouble(this.ActualQuantity);
                }
                else
                {
                    return 0;
                }
            }
            // Same as ActualWageDisplay: the value is stored unconditionally and no notification
            // is raised.
            set
            {
                _actualCoverCostDisplay = value;
            }
        }

        [DataMemberAttribute()]
        public double Target
        {
            get
            {
                if(_target != null)
                {
                    return (double)_target;
                }
                // Result raised by the on-cost fraction, for example 0.20 × 1.15 = 0.23. The
                // setter below stores an override with no change check and no notification.
                return Convert.ToDouble(Result) * (1.0 + Convert.ToDouble(this.OnCost));
            }
            set
            {
                _target = value;
            }
        }

        [DataMemberAttribute()]
        public double Target10PercentMore
        {
            get
            {
               // A band 10% either side of Target, however Target was obtained. For example,
               // Target 0.23 gives 0.253 here and 0.207 in Target10PercentLess. Nothing raises a
               // notification for either name, and their empty setters discard assignments.
               return this.Target * 1.1;
            }
            set
            {
            }
        }

        [DataMemberAttribute()]
        public double Target10PercentLess
        {
            get
            {
                return this.Target * 0.9;
            }
            set
            {
            }
        }

        /// <summary>
        /// Stored independently. Nothing in this class ties TargetUpper or TargetLower to Target or
        /// to the ±10% properties.
        /// </summary>
        [DataMemberAttribute()]
        public double TargetUpper
        {
            get { return _targetUpper; }
            set
            {
                if (!TargetUpper.Equals(value))
                {
                    _targetUpper = value;
                    RaisePropertyChanged("TargetUpper");
                }
            }
        }

        [DataMemberAttribute()]
        public double TargetLower
        {
            get { return _targetLower; }
            set
            {
                if (!TargetLower.Equals(value))
                {
                    _targetLower = value;
                    RaisePropertyChanged("TargetLower");
                }
            }
        }

        [DataMemberAttribute()]
        public double SalariedPercent
        {
            get
            {
                // Returns a fraction, not a percentage: salaried 600 out of actual 2400 gives
                // 0.25. It reads the fields directly, so an ActualWageDisplay override has no
                // effect. Zero or negative actual wages give 0.
                double spPercent = 0.00;
                if (_actualWages > 0)
                {
                    spPercent = (_salariedWages / _actualWages);
                }
                return spPercent;
            }
            set
            {

            }
        }

        [DataMemberAttribute()]
        public double ExcessHoursRoster
        {
            get { return _excessHoursRoster; }
            set
            {
                if (!ExcessHoursRoster.Equals(value))
                {
                    _excessHoursRoster = value;
                    RaisePropertyChanged("ExcessHoursRoster");
                }
            }
        }

        [DataMemberAttribute()]
        public double ExcessHoursTimecards
        {
            get { return _excessHoursTimecards; }
            set
            {
                if (!ExcessHoursTimecards.Equals(value))
                {
                    _excessHoursTimecards = value;
                    RaisePropertyChanged("ExcessHoursTimecards");
                }
            }
        }

        /// <summary>
        /// TimeCardTarget and its upper and lower bounds are plain stored values with no
        /// computation tied to the roster targets.
        /// </summary>
        [DataMemberAttribute()]
        public double TimeCardTarget
        {
            get { return _timeCardTarget; }
            set
            {
                if (!TimeCardTarget.Equals(value))
                {
                    _timeCardTarget = value;
                    RaisePropertyChanged("TimeCardTarget");
                }
            }
        }

        [DataMemberAttribute()]
        public double TimeCardTargetUpper
        {
            get { return _timeCardtargetUpper; }
            set
            {
                if (!TimeCardTargetUpper.Equals(value))
                {
                    _timeCardtargetUpper = value;
                    RaisePropertyChanged("TimeCardTargetUpper");
                }
            }
        }

        [DataMemberAttribute()]
        public double TimeCardTargetLower
        {
            get { return _timeCardTargetLower; }
            set
            {
                if (!TimeCardTargetLower.Equals(value))
                {
                    _timeCardTargetLower = value;
                    RaisePropertyChanged("TimeCardTargetLower");
                }
            }
        }

        [DataMemberAttribute()]
        public bool IsHoliday
        {
            get { return _isHoliday; }
            set
            {
                if (!IsHoliday.Equals(value))
                {
                    _isHoliday = value;
                    RaisePropertyChanged("IsHoliday");
                }
            }
        }

        [DataMemberAttribute()]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMemberAttribute()]
        public string EmployeeName
        {
            get { return _employeeName; }
            set
            {
                if (!object.ReferenceEquals(EmployeeName, value))
                {
                    _employeeName = value;
                    RaisePropertyChanged("EmployeeName");
                }
            }
        }

        [DataMemberAttribute()]
        public int RosterShiftStatusId
        {
            get { return _rosterShiftStatusId; }
            set
            {
                if (!RosterShiftStatusId.Equals(value))
                {
                    _rosterShiftStatusId = value;
                    RaisePropertyChanged("RosterShiftStatusId");
                }
            }
        }

        [DataMemberAttribute()]
        public string RosterShiftStatus
        {
            get { return _rosterShiftStatus; }
            set
            {
                if (!object.ReferenceEquals(this.RosterShiftStatus, value))
                {
                    _rosterShiftStatus = value;
                    RaisePropertyChanged("RosterShiftStatus");
                }
            }
        }

        [DataMemberAttribute()]
        public decimal LoadingTotal
        {
            get { return _loadingTotal; }
            set
            {
                if (!LoadingTotal.Equals(value))
                {
                    _loadingTotal = value;
                    RaisePropertyChanged("LoadingTotal");
                }
            }
        }

        [DataMemberAttribute()]
        public decimal ShiftCostTotal
        {
            get { return _shiftCostTotal; }
            set
            {
                if (!ShiftCostTotal.Equals(value))
                {
                    _shiftCostTotal = value;
                    RaisePropertyChanged("ShiftCostTotal");
                }
            }
        }

        [DataMemberAttribute()]
        public decimal HoursTotal
        {
            get { return _hoursTotal; }
            set
            {
                if (!HoursTotal.Equals(value))
                {
                    _hoursTotal = value;
                    RaisePropertyChanged("HoursTotal");
                }
            }
        }

        [DataMemberAttribute()]
        public List<WageOptimisationReport> NonNormalRosters
        {
            get { return _nonNormalRosters; }
            set
            {
                // Only assigning a different list instance raises NonNormalRosters. Adding or
                // removing items in the current list raises nothing.
                if (!object.ReferenceEquals(NonNormalRosters, value))
                {
                    _nonNormalRosters = value;
                    RaisePropertyChanged("NonNormalRosters");
                }
            }
        }

        [DataMemberAttribute()]
        public WageOpJustification WageOpJustificationItem
        {
            get { return _wageOpJustificationItem; }
            set
            {
                // Uses reference comparison, so only assigning a different object raises the
                // event; changes made inside the current object do not.
                if (!object.ReferenceEquals(WageOpJustificationItem, value))
                {
                    _wageOpJustificationItem = value;
                    RaisePropertyChanged("WageOpJustificationItem");
                }
            }
        }



        #endregion

        /// <summary>
        /// Static holder of name constants for the raw fields. The values do not always match the
        /// property names: identifier entries such as SiteID, CentreID, KPITypeID and
        /// RosterShiftStatusID end in upper-case ID, while EmployeeId does not. DisplayIndex has no
        /// matching property, and the computed properties have no entries.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteID";
            public const string Site = "Site";
            public const string SiteDisplayIndex = "SiteDisplayIndex";
            public const string RosterCentreId = "RosterCentreID";
            public const string RCName = "RCName";
            public const string IsGrouped = "IsGrouped";
            public const string CentreId = "CentreID";
            public const string CName = "CName";
            public const string CDisplayIndex = "CDisplayIndex";
            public const string HasWageOptimisation = "HasWageOptimisation";
            public const string DontShowSalesOnWO = "DontShowSalesOnWO";
            public const string DepartmentId = "DepartmentID";
            public const string DepartmentDisplayIndex = "DepartmentDisplayIndex";
            public const string Quantity = "Quantity";
            public const string Forecast = "Forecast";
            public const string Sundry = "Sundry";
            public const string RosterWages = "RosterWages";
            public const string ActualWages = "ActualWages";
            public const string SalariedWages = "SalariedWages";
            public const string ActualQuantity = "ActualQuantity";
            public const string ActualSales = "ActualSales";
            public const string Result = "Result";
            public const string KPITypeId = "KPITypeID";
            public const string OnCost = "OnCost";
            public const string Percentage = "Percentage";
            public const string CoverCost = "CoverCost";
            public const string DailyCost = "DailyCost";
            public const string EstimatedSpend = "EstimatedSpend";
            public const string Weekday = "Weekday";
            public const string WeekdayId = "WeekdayID";
            public const string WeekdayDisplayIndex = "WeekdayDisplayIndex";
            public const string DisplayIndex = "DisplayIndex";
            public const string TimeCardTarget = "TimeCardTarget";
            public const string IsHoliday = "IsHoliday";
            public const string EmployeeId = "EmployeeId";
            public const string EmployeeName = "EmployeeName";
            public const string RosterShiftStatusId = "RosterShiftStatusID";
            public const string RosterShiftStatus = "RosterShiftStatus";
            public const string LoadingTotal = "LoadingTotal";
            public const string ShiftCostTotal = "ShiftCostTotal";
            public const string HoursTotal = "HoursTotal";
        }

        #region Notification Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called by every change-checked setter after it stores its field. The ActualWageDisplay,
        /// ActualCoverCostDisplay and Target setters never reach it.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
