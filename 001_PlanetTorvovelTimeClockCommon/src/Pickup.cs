/*
 * Holds one site's room, occupancy and revenue figures for one period as an object that is
 * serialized by data contract and raises change notifications. Stored inputs (rooms, holdings,
 * pickup, wash, rates, revenues and their "Last" and forecast or budget counterparts) sit in
 * backing fields. Their setters raise PropertyChanged through RaisePropertyChanged only when the
 * value really changes. Every other figure is worked out from those inputs each time it is read:
 * percents of RoomsAvailable or RoomsAvailableLast, RevPar products, variances, and projected
 * holdings, RevPar and rate. The derived members have setters that ignore their input, so they are
 * written out with the stored ones without ever being stored. ColumnNames gives string constants
 * that match many of the property names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	/// <summary>
	/// Every public property below carries [DataMember], computed ones included, so serialized
	/// output holds the derived figures as well. On read, the empty setters drop those incoming
	/// values and the getters work them out again from the restored inputs.
	/// </summary>
	[DataContract]
	public class Pickup : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at their defaults (0, DateTime.MinValue, false or null) and change
        /// only through their property setters. Those setters compare against the current value
        /// first, so assigning the same value twice does not raise a second notification.
        /// </summary>
        private int _siteId;
        private int _period;
        private DateTime _dateEndPeriod;
        private DateTime _dateTodayAdjust;
        private int _roomsAvailable;
        private decimal _totalPickup;
        private decimal _totalPickupAS;
        private decimal _dayMarkerRate;
        private decimal _estimatedPickupRate;
        private decimal _estimatedPickupRateAS;
        private decimal _estimatedWash;
        private decimal _holdings;
        private decimal _roomsSoldForecast;
        private decimal _roomsSoldBudget;
        private decimal _roomsSoldLast;
        private decimal _personNightsLast;
        private decimal _personNights;
        private decimal _accomRevenue;
        private decimal _accomRevenueForecast;
        private decimal _accomRevenueBudget;
        private decimal _accomRevenueHoldingsLast;
        private decimal _accomRevenueLast;
        private decimal _holdingsLast;
        private decimal _rate;
        private decimal _holdingsRateLast;
        private decimal _rateLast;
        private int _roomsAvailableLast;
        private decimal _rateForecast;
        private decimal _rateBudget;
        private decimal _lo1Rate;
        private decimal _lowYieldHoldings;
		/// <summary>
		/// Holds the in-demand part of LowYieldHoldings; LowYieldHoldingsNotInDemand is the
		/// difference between the two.
		/// </summary>
		private decimal _lowYieldHoldingsInDemand;
        private decimal _groupWashLast;
        private int _kpiTypeId;
        private decimal _publicRatesBookings;
        private decimal _recentDemandPublic;
        private decimal _veryRecentDemandPublic;
        private decimal _recentDemandTotal;
        /// <summary>
        /// Nullable, so "no historical date" is null rather than DateTime.MinValue; the setter
        /// compares with Nullable Equals, so setting null over null raises nothing.
        /// </summary>
        private DateTime? _historicalDate;
        private string _historicalEvent;

        private decimal _groupHoldings;
        private decimal _groupAccomRevenue;
        private decimal _groupHoldingsLast;
        private decimal _groupAccomRevenueLast;
        private decimal _allotmentHoldings;
        private decimal _allotmentRevenue;
	    /// <summary>
	    /// These two counts are held as strings, not numbers, and their setters compare by
	    /// reference rather than by text.
	    /// </summary>
	    private string _smoothedDatesCount;
        private string _recentDemandLevelCount;
	    private bool _noOffset;
        /// <summary>
        /// Stored flag set from outside; nothing in this class reads it or recomputes TotalPickup
        /// from it.
        /// </summary>
        private bool _totalPickupWasZero;

        [DataMember]
        public int SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                // Reading the current value through the getter and comparing with Equals before
                // assigning keeps PropertyChanged for real changes only. Every stored numeric,
                // date and bool property below repeats this pattern.
                if (!(SiteId.Equals(value)))
                {
                    _siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int Period
        {
            get
            {
                return _period;
            }
            set
            {
                if (!(Period.Equals(value)))
                {
                    _period = value;
                    this.RaisePropertyChanged("Period");
                }
            }
        }

        [DataMember]
        public DateTime DateEndPeriod
        {
            get
            {
                return _dateEndPeriod;
            }
            set
            {
                if (!(DateEndPeriod.Equals(value)))
                {
                    _dateEndPeriod = value;
                    this.RaisePropertyChanged("DateEndPeriod");
                }
            }
        }

        [DataMember]
        public DateTime DateTodayAdjust
        {
            get
            {
                return _dateTodayAdjust;
            }
            set
            {
                if (!(DateTodayAdjust.Equals(value)))
                {
                    _dateTodayAdjust = value;
                    this.RaisePropertyChanged("DateTodayAdjust");
                }
            }
        }

        [DataMember]
        public int RoomsAvailable
        {
            get
            {
                return _roomsAvailable;
            }
            set
            {
                if (!(RoomsAvailable.Equals(value)))
                {
                    _roomsAvailable = value;
                    this.RaisePropertyChanged("RoomsAvailable");
                }
            }
        }

        /// <summary>
        /// Derived flag-like percent: 100 whenever there is at least one room available, 0
        /// otherwise. The setter is kept only so the member can be serialized and it discards
        /// whatever is assigned.
        /// </summary>
        [DataMember]
        public decimal RoomsAvailablePercent
        {
            get
            {
                // A negative RoomsAvailable also gives 0, the same as zero rooms.
                return RoomsAvailable > 0 ? 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal TotalPickup
        {
            get
            {
                return _totalPickup;
            }
            set
            {
                if (!(TotalPickup.Equals(value)))
                {
                    _totalPickup = value;
                    this.RaisePropertyChanged("TotalPickup");
                }
            }
        }

        /// <summary>
        /// Pickup as a share of the current available rooms; for example, TotalPickup 12 with
        /// RoomsAvailable 80 gives 12 / 80 * 100 = 15.
        /// </summary>
        [DataMember]
        public decimal TotalPickupPercent
        {
            get
            {
                // Decimal division by zero throws, so the RoomsAvailable > 0 guard returns 0
                // instead; the same guard protects every percent below that divides by
                // RoomsAvailable.
                return RoomsAvailable > 0 ? TotalPickup / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal TotalPickupAS
        {
            get
            {
                return _totalPickupAS;
            }
            set
            {
                if (!(TotalPickupAS.Equals(value)))
                {
                    _totalPickupAS = value;
                    this.RaisePropertyChanged("TotalPickupAS");
                }
            }
        }

        /// <summary>
        /// Same formula as TotalPickupPercent applied to TotalPickupAS; it is paired with
        /// EstimatedPickupRateAS in TotalPickupRevParAS and, through that, ProjectedRevParAS.
        /// </summary>
        [DataMember]
        public decimal TotalPickupASPercent
        {
            get
            {
                return RoomsAvailable > 0 ? TotalPickupAS / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal TotalPickupLast
        {
            get
            {
                // Last-period pickup with the last group wash added back; with RoomsSoldLast 90,
                // HoldingsLast 70 and GroupWashLast 5 this gives 90 - 70 + 5 = 25, where
                // PickupLast gives 20.
                return RoomsSoldLast - HoldingsLast + GroupWashLast;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal DayMarkerRate
        {
            get
            {
                return _dayMarkerRate;
            }
            set
            {
                if (!(DayMarkerRate.Equals(value)))
                {
                    _dayMarkerRate = value;
                    this.RaisePropertyChanged("DayMarkerRate");
                }
            }
        }

        [DataMember]
        public decimal EstimatedPickupRate
        {
            get
            {
                return _estimatedPickupRate;
            }
            set
            {
                if (!(EstimatedPickupRate.Equals(value)))
                {
                    _estimatedPickupRate = value;
                    this.RaisePropertyChanged("EstimatedPickupRate");
                }
            }
        }

        [DataMember]
        public decimal EstimatedPickupRateAS
        {
            get
            {
                return _estimatedPickupRateAS;
            }
            set
            {
                if (!(EstimatedPickupRateAS.Equals(value)))
                {
                    _estimatedPickupRateAS = value;
                    this.RaisePropertyChanged("EstimatedPickupRateAS");
                }
            }
        }

        [DataMember]
        public decimal EstimatedWash
        {
            get
            {
                return _estimatedWash;
            }
            set
            {
                if (!(EstimatedWash.Equals(value)))
                {
                    _estimatedWash = value;
                    this.RaisePropertyChanged("EstimatedWash");
                }
            }
        }

        /// <summary>
        /// EstimatedWash as a percent of current rooms, for example 4 of 80 rooms gives 5.
        /// </summary>
        [DataMember]
        public decimal EstimatedWashPercent
        {
            get
            {
                return RoomsAvailable > 0 ? EstimatedWash / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal Holdings
        {
            get
            {
                return _holdings;
            }
            set
            {
                if (!(Holdings.Equals(value)))
                {
                    _holdings = value;
                    this.RaisePropertyChanged("Holdings");
                }
            }
        }

        [DataMember]
        public decimal HoldingsLessEstimatedWash
        {
            get
            {
                // Not clamped: if EstimatedWash exceeds Holdings the result goes negative and
                // carries that sign into ProjectedHoldings.
                return Holdings - EstimatedWash;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal HoldingsLessEstimatedWashPercent
        {
            get
            {
                // Holdings minus wash over current rooms; with Holdings 56 and wash 4 on 80 rooms
                // this gives 52 / 80 * 100 = 65.
                return RoomsAvailable > 0 ? HoldingsLessEstimatedWash / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal PickupLast
        {
            get
            {
                // Rooms sold last period beyond what was held at the matching point; 90 sold and
                // 70 held gives 20. It is both the base of PickupLastPercent and the divisor of
                // PickupRateLast.
                return RoomsSoldLast - HoldingsLast;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal PickupLastPercent
        {
            get
            {
                // Divides by RoomsAvailableLast rather than RoomsAvailable, so last-period shares
                // stay on the last period's own room base.
                return RoomsAvailableLast > 0 ? PickupLast / (decimal)RoomsAvailableLast * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal PickupRevParLast
        {
            get
            {
                // Share of last rooms picked up times the pickup rate; 20 of 100 rooms is 20
                // percent, and at a PickupRateLast of 145 this gives 20 * 145 / 100 = 29.
                return PickupLastPercent * PickupRateLast / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RoomsSoldForecast
        {
            get
            {
                return _roomsSoldForecast;
            }
            set
            {
                if (!(RoomsSoldForecast.Equals(value)))
                {
                    _roomsSoldForecast = value;
                    this.RaisePropertyChanged("RoomsSoldForecast");
                }
            }
        }

        [DataMember]
        public decimal RoomsSoldForecastPercent
        {
            get
            {
                // Forecast rooms sold over current available rooms; 60 of 80 rooms gives 75.
                return RoomsAvailable > 0 ? RoomsSoldForecast / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RoomsSoldBudget
        {
            get
            {
                return _roomsSoldBudget;
            }
            set
            {
                if (!(RoomsSoldBudget.Equals(value)))
                {
                    _roomsSoldBudget = value;
                    this.RaisePropertyChanged("RoomsSoldBudget");
                }
            }
        }

        [DataMember]
        public decimal RoomsSoldBudgetPercent
        {
            get
            {
                // Budget rooms sold over current available rooms, with the same zero-room fallback
                // of 0.
                return RoomsAvailable > 0 ? RoomsSoldBudget / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RoomsSoldLast
        {
            get
            {
                return _roomsSoldLast;
            }
            set
            {
                if (!(RoomsSoldLast.Equals(value)))
                {
                    _roomsSoldLast = value;
                    this.RaisePropertyChanged("RoomsSoldLast");
                }
            }
        }

        [DataMember]
        public decimal PersonNightsLast
        {
            get
            {
                return _personNightsLast;
            }
            set
            {
                if (!(PersonNightsLast.Equals(value)))
                {
                    _personNightsLast = value;
                    this.RaisePropertyChanged("PersonNightsLast");
                }
            }
        }

        [DataMember]
        public decimal PickupLessWash
        {
            get
            {
                // Pickup net of the estimated wash; this can be negative when the wash is larger
                // than the pickup.
                return TotalPickup - EstimatedWash;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal PickupLessWashPercent
        {
            get
            {
                // PickupLessWash over current rooms; 12 pickup less 4 wash on 80 rooms gives 10.
                return RoomsAvailable > 0 ? PickupLessWash / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal TotalPickupRevPar
        {
            get
            {
                // Percent times rate over 100 is the same as pickup per available room times rate;
                // 15 percent at an EstimatedPickupRate of 120 gives 18.
                return TotalPickupPercent * EstimatedPickupRate / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal TotalPickupRevParAS
        {
            get
            {
                // AS counterpart of TotalPickupRevPar, built from TotalPickupASPercent and
                // EstimatedPickupRateAS.
                return TotalPickupASPercent * EstimatedPickupRateAS / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal PersonNights
        {
            get
            {
                return _personNights;
            }
            set
            {
                if (!(PersonNights.Equals(value)))
                {
                    _personNights = value;
                    this.RaisePropertyChanged("PersonNights");
                }
            }
        }

        [DataMember]
        public decimal HoldingsWithAllotment
        {
            get
            {
                // Current holdings plus allotment rooms; this total feeds
                // OccupancyWithAllotmentPercent.
                return Holdings + AllotmentHoldings;
            }
            set
            {
                //noop
            }
        }

        [DataMember]
        public decimal OccupancyWithAllotmentPercent
        {
            get
            {
                // Holdings 56 and AllotmentHoldings 3 on 80 rooms gives 59 / 80 * 100 = 73.75.
                return RoomsAvailable > 0 ? HoldingsWithAllotment / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal AccomRevenue
        {
            get
            {
                return _accomRevenue;
            }
            set
            {
                if (!(AccomRevenue.Equals(value)))
                {
                    _accomRevenue = value;
                    this.RaisePropertyChanged("AccomRevenue");
                }
            }
        }

        [DataMember]
        public decimal AccomRevenueForecast
        {
            get
            {
                return _accomRevenueForecast;
            }
            set
            {
                if (!(AccomRevenueForecast.Equals(value)))
                {
                    _accomRevenueForecast = value;
                    this.RaisePropertyChanged("AccomRevenueForecast");
                }
            }
        }

        [DataMember]
        public decimal AccomRevenueBudget
        {
            get
            {
                return _accomRevenueBudget;
            }
            set
            {
                if (!(AccomRevenueBudget.Equals(value)))
                {
                    _accomRevenueBudget = value;
                    this.RaisePropertyChanged("AccomRevenueBudget");
                }
            }
        }

        [DataMember]
        public decimal AccomRevenueHoldingsLast
        {
            get
            {
                return _accomRevenueHoldingsLast;
            }
            set
            {
                if (!(AccomRevenueHoldingsLast.Equals(value)))
                {
                    _accomRevenueHoldingsLast = value;
                    this.RaisePropertyChanged("AccomRevenueHoldingsLast");
                }
            }
        }

        [DataMember]
        public decimal AccomRevenueLast
        {
            get
            {
                return _accomRevenueLast;
            }
            set
            {
                if (!(AccomRevenueLast.Equals(value)))
                {
                    _accomRevenueLast = value;
                    this.RaisePropertyChanged("AccomRevenueLast");
                }
            }
        }

        [DataMember]
        public decimal RevParWithAllotment
        {
            get
            {
                // Uses the general Rate for the allotment rooms as well, not AllotmentRate, so it
                // is not the same as RevPar plus AllotmentRevPar unless the two rates match.
                return OccupancyWithAllotmentPercent * Rate / 100;
            }
            set
            {
                //noop
            }
        }

        [DataMember]
        public decimal HoldingsLast
        {
            get
            {
                return _holdingsLast;
            }
            set
            {
                if (!(HoldingsLast.Equals(value)))
                {
                    _holdingsLast = value;
                    this.RaisePropertyChanged("HoldingsLast");
                }
            }
        }

        [DataMember]
        public decimal HoldingsVariance
        {
            get
            {
                // A fraction, not a percent: Holdings 77 against HoldingsLast 70 gives 7 / 70 =
                // 0.1. It is 0 whenever HoldingsLast is zero or negative.
                return HoldingsLast > 0 ? (Holdings - HoldingsLast) / HoldingsLast : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal HoldingsLastPercent
        {
            get
            {
                // Last holdings over last available rooms; 70 of 100 rooms gives 70.
                return RoomsAvailableLast > 0 ? HoldingsLast / (decimal)RoomsAvailableLast * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal HoldingsRevParLast
        {
            get
            {
                // HoldingsLastPercent 70 at a HoldingsRateLast of 100 gives 70 * 100 / 100 = 70.
                return HoldingsLastPercent * HoldingsRateLast / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                if (!(Rate.Equals(value)))
                {
                    _rate = value;
                    this.RaisePropertyChanged("Rate");
                }
            }
        }

        [DataMember]
        public decimal HoldingsRateLast
        {
            get
            {
                return _holdingsRateLast;
            }
            set
            {
                if (!(HoldingsRateLast.Equals(value)))
                {
                    _holdingsRateLast = value;
                    this.RaisePropertyChanged("HoldingsRateLast");
                }
            }
        }

        [DataMember]
        public decimal RateLast
        {
            get
            {
                return _rateLast;
            }
            set
            {
                if (!(RateLast.Equals(value)))
                {
                    _rateLast = value;
                    this.RaisePropertyChanged("RateLast");
                }
            }
        }

        [DataMember]
        public decimal PickupRateLast
        {
            get
            {
                // Backs out the average rate of the rooms picked up after the holdings point:
                // total last revenue (RateLast * RoomsSoldLast) minus held revenue
                // (HoldingsRateLast * HoldingsLast), spread over PickupLast. With 110 * 90 = 9900
                // and 100 * 70 = 7000, the difference 2900 over 20 rooms gives 145. It returns 0
                // when PickupLast is zero or negative.
                return PickupLast > 0 ? (RateLast * RoomsSoldLast - HoldingsRateLast * HoldingsLast) / PickupLast : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RateVariance
        {
            get
            {
                // Fractional change of the projected rate against last period; ProjectedRate 121
                // with RateLast 110 gives 0.1. ZeroPosition reads this value.
                return RateLast > 0 ? (ProjectedRate - RateLast) / RateLast : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RevPARVariance
        {
            get
            {
                // Computes exactly what RevParVariance computes: the fractional change of
                // ProjectedRevPar over RevParLast, or 0 when RevParLast is not positive.
                return RevParLast > 0 ? (ProjectedRevPar - RevParLast) / RevParLast : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RevPar
        {
            get
            {
                // Occupancy from current holdings times Rate; 56 of 80 rooms is 70 percent, and at
                // Rate 120 this gives 84.
                return OccupancyPercent * Rate / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RevParLast
        {
            get
            {
                // Built on OccupancyLastPercent, which uses RoomsSoldLast, so it reflects final
                // last-period sales rather than HoldingsLast.
                return OccupancyLastPercent * RateLast / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RevParVariance
        {
            get
            {
                // For example, ProjectedRevPar 99.75 against RevParLast 95 gives 4.75 / 95 = 0.05.
                return RevParLast > 0 ? (ProjectedRevPar - RevParLast) / RevParLast : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RevParForecast
        {
            get
            {
                // Forecast occupancy percent times forecast rate; 75 percent at a forecast rate of
                // 120 gives 90.
                return RoomsSoldForecastPercent * RateForecast / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RevParBudget
        {
            get
            {
                // Same shape as RevParForecast, built from the budget rooms and budget rate.
                return RoomsSoldBudgetPercent * RateBudget / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal OccupancyPercent
        {
            get
            {
                // Current occupancy is based on Holdings, not on a rooms-sold figure; 56 of 80
                // gives 70.
                return RoomsAvailable > 0 ? Holdings / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal OccupancyLastPercent
        {
            get
            {
                // Last occupancy is based on RoomsSoldLast over RoomsAvailableLast; 90 of 100
                // gives 90.
                return RoomsAvailableLast > 0 ? RoomsSoldLast / (decimal)RoomsAvailableLast * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal OccupancyVariance
        {
            get
            {
                // A difference in percentage points, last minus current, so a positive value means
                // current occupancy is below last; 90 - 70 gives 20.
                return OccupancyLastPercent - OccupancyPercent;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public int RoomsAvailableLast
        {
            get
            {
                return _roomsAvailableLast;
            }
            set
            {
                if (!(RoomsAvailableLast.Equals(value)))
                {
                    _roomsAvailableLast = value;
                    this.RaisePropertyChanged("RoomsAvailableLast");
                }
            }
        }

        [DataMember]
        public decimal RateForecast
        {
            get
            {
                return _rateForecast;
            }
            set
            {
                if (!(RateForecast.Equals(value)))
                {
                    _rateForecast = value;
                    this.RaisePropertyChanged("RateForecast");
                }
            }
        }

        [DataMember]
        public decimal RateForecastPercent
        {
            get
            {
                return RoomsAvailable > 0 ? RateForecast / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RateBudget
        {
            get
            {
                return _rateBudget;
            }
            set
            {
                if (!(RateBudget.Equals(value)))
                {
                    _rateBudget = value;
                    this.RaisePropertyChanged("RateBudget");
                }
            }
        }

        [DataMember]
        public decimal RateBudgetPercent
        {
            get
            {
                return RoomsAvailable > 0 ? RateBudget / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal ProjectedHoldings
        {
            get
            {
                // Projected rooms are current holdings, less the wash, plus the pickup, plus
                // allotment; 56 - 4 + 12 + 3 = 67. This uses TotalPickup, not TotalPickupAS.
                return HoldingsLessEstimatedWash + TotalPickup + AllotmentHoldings;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal ProjectedOccupancyPercent
        {
            get
            {
                // 67 projected rooms on 80 available gives 83.75. This value is the divisor in
                // ProjectedRate.
                return RoomsAvailable > 0 ? ProjectedHoldings / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal Lo1Rate
        {
            get
            {
                return _lo1Rate;
            }
            set
            {
                if (!(Lo1Rate.Equals(value)))
                {
                    _lo1Rate = value;
                    this.RaisePropertyChanged("Lo1Rate");
                }
            }
        }

        [DataMember]
        public decimal LowYieldHoldings
        {
            get
            {
                return _lowYieldHoldings;
            }
            set
            {
                if (!(LowYieldHoldings.Equals(value)))
                {
                    _lowYieldHoldings = value;
                    this.RaisePropertyChanged("LowYieldHoldings");
                }
            }
        }

        [DataMember]
        public decimal LowYieldHoldingsPercent
        {
            get
            {
                // Low-yield holdings over current rooms; 8 of 80 gives 10.
                return RoomsAvailable > 0 ? LowYieldHoldings / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal LowYieldHoldingsInDemand
        {
            get
            {
                return _lowYieldHoldingsInDemand;
            }
            set
            {
                if (!(LowYieldHoldingsInDemand.Equals(value)))
                {
                    _lowYieldHoldingsInDemand = value;
                    this.RaisePropertyChanged("LowYieldHoldingsInDemand");
                }
            }
        }

        [DataMember]
        public decimal LowYieldHoldingsInDemandPercent
        {
            get
            {
                // In-demand low-yield holdings over current rooms; 2 of 80 gives 2.5.
                return RoomsAvailable > 0 ? LowYieldHoldingsInDemand / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal LowYieldHoldingsNotInDemand
        {
            get
            {
                // Not stored: it is the difference between the two stored low-yield figures and
                // goes negative if the in-demand part exceeds the total.
                return LowYieldHoldings - LowYieldHoldingsInDemand;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal LowYieldHoldingsNotInDemandPercent
        {
            get
            {
                // Subtracting two percents on the same RoomsAvailable base equals
                // LowYieldHoldingsNotInDemand over RoomsAvailable; 10 - 2.5 gives 7.5, and with
                // zero rooms both terms are 0.
                return LowYieldHoldingsPercent - LowYieldHoldingsInDemandPercent;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal ProjectedRevPar
        {
            get
            {
                // Mirrors ProjectedHoldings term by term in RevPar form: current RevPar, less the
                // wash at Rate, plus the pickup at its estimated rate, plus allotment. With RevPar
                // 84, GroupWashRevPar 6, TotalPickupRevPar 18 and AllotmentRevPar 3.75 this gives
                // 99.75.
                return RevPar - GroupWashRevPar + TotalPickupRevPar + AllotmentRevPar;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal ProjectedRevParAS
        {
            get
            {
                // Differs from ProjectedRevPar only in using TotalPickupRevParAS for the pickup
                // term.
                return RevPar - GroupWashRevPar + TotalPickupRevParAS + AllotmentRevPar;
            }
            set
            {
                // noop
            }
        }

        /// <summary>
        /// These three averages are plain auto-properties: they are stored as assigned, raise no
        /// PropertyChanged and are not recomputed here.
        /// </summary>
        [DataMember]
        public decimal AvgProjectedRevPar { get; set; }

        [DataMember]
        public decimal AvgProjectedHoldings { get; set; }

        [DataMember]
        public decimal AvgEstimateRate { get; set; }

        [DataMember]
        public decimal ProjectedRate
        {
            get
            {
                // Recovers a rate from RevPar and occupancy: 99.75 / 83.75 * 100 gives about
                // 119.10. It returns 0 when projected occupancy is zero or negative, which also
                // keeps RateVariance at -1 whenever RateLast is positive.
                return ProjectedOccupancyPercent > 0 ? ProjectedRevPar / ProjectedOccupancyPercent * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal GroupWash
        {
            get
            {
                // GroupWash has no storage of its own; it always reports EstimatedWash, so setting
                // EstimatedWash is the only way to change it.
                return EstimatedWash;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal GroupWashPercent
        {
            get
            {
                // Multiplies before dividing; since GroupWash is decimal, the int RoomsAvailable
                // is promoted and no integer truncation occurs: 4 * 100 / 80 gives 5.
                return RoomsAvailable > 0 ? GroupWash * 100 / RoomsAvailable : 0;
            }
            set
            {
                // NOOP
            }
        }

        [DataMember]
        public decimal GroupWashRevPar
        {
            get
            {
                // Wash per available room times Rate, the same value as GroupWashPercent * Rate /
                // 100; 4 / 80 * 120 gives 6. This is the term ProjectedRevPar subtracts.
                return RoomsAvailable > 0 ? GroupWash / RoomsAvailable * Rate : 0;
            }
            set
            {
                // NOOP
            }
        }

        [DataMember]
        public decimal GroupWashLast
        {
            get
            {
                return _groupWashLast;
            }
            set
            {
                if (!(GroupWashLast.Equals(value)))
                {
                    _groupWashLast = value;
                    this.RaisePropertyChanged("GroupWashLast");
                }
            }
        }

        [DataMember]
        public decimal GroupWashPercentLast
        {
            get
            {
                // Last group wash over last available rooms; 5 of 100 gives 5.
                return RoomsAvailableLast > 0 ? GroupWashLast * 100 / RoomsAvailableLast : 0;
            }
            set
            {
                // NOOP
            }
        }

        [DataMember]
        public decimal GroupWashRevParLast
        {
            get
            {
                // 5 / 100 * a RateLast of 110 gives 5.5; it is 0 when there are no last rooms.
                return RoomsAvailableLast > 0 ? GroupWashLast / RoomsAvailableLast * RateLast : 0;
            }
            set
            {
                // NOOP
            }
        }

        [DataMember]
        public int KpiTypeId
        {
            get
            {
                return _kpiTypeId;
            }
            set
            {
                if (!(KpiTypeId.Equals(value)))
                {
                    _kpiTypeId = value;
                    this.RaisePropertyChanged("KpiTypeId");
                }
            }
        }

        [DataMember]
        public decimal PublicRatesBookings
        {
            get
            {
                return _publicRatesBookings;
            }
            set
            {
                if (!(PublicRatesBookings.Equals(value)))
                {
                    _publicRatesBookings = value;
                    this.RaisePropertyChanged("PublicRatesBookings");
                }
            }
        }

        [DataMember]
        public decimal RecentDemandPublic
        {
            get
            {
                return _recentDemandPublic;
            }
            set
            {
                if (!(RecentDemandPublic.Equals(value)))
                {
                    _recentDemandPublic = value;
                    this.RaisePropertyChanged("RecentDemandPublic");
                }
            }
        }

        [DataMember]
        public decimal RecentDemandPublicPercent
        {
            get
            {
                // Recent public demand over current rooms; 6 of 80 gives 7.5.
                return RoomsAvailable > 0 ? RecentDemandPublic / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal VeryRecentDemandPublic
        {
            get
            {
                return _veryRecentDemandPublic;
            }
            set
            {
                if (!(VeryRecentDemandPublic.Equals(value)))
                {
                    _veryRecentDemandPublic = value;
                    this.RaisePropertyChanged("VeryRecentDemandPublic");
                }
            }
        }

        [DataMember]
        public decimal VeryRecentDemandPublicPercent
        {
            get
            {
                // Very recent public demand over current rooms, with the same zero-room fallback.
                return RoomsAvailable > 0 ? VeryRecentDemandPublic / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal RecentDemandTotal
        {
            get
            {
                return _recentDemandTotal;
            }
            set
            {
                if (!(RecentDemandTotal.Equals(value)))
                {
                    _recentDemandTotal = value;
                    this.RaisePropertyChanged("RecentDemandTotal");
                }
            }
        }

        [DataMember]
        public decimal RecentDemandTotalPercent
        {
            get
            {
                // Total recent demand over current rooms, with the same zero-room fallback.
                return RoomsAvailable > 0 ? RecentDemandTotal / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        /// <summary>
        /// Auto-property with no backing field or notification; it stays null until something
        /// assigns a list, so readers must allow for null.
        /// </summary>
        [DataMember]
        public List<Booking> YieldLevelHoldings { get; set; }

        [DataMember]
        public DateTime? HistoricalDate
        {
            get
            {
                return _historicalDate;
            }
            set
            {
                // Nullable Equals treats two nulls as equal and null against a date as different,
                // so clearing a set date raises the event.
                if (!(HistoricalDate.Equals(value)))
                {
                    _historicalDate = value;
                    RaisePropertyChanged("HistoricalDate");
                }
            }
        }

        [DataMember]
        public string HistoricalEvent
        {
            get
            {
                return _historicalEvent;
            }
            set
            {
                // Compares by reference, so assigning a different string instance with the same
                // text still counts as a change and raises the event; only the same instance or
                // null over null is skipped.
                if (!ReferenceEquals(HistoricalEvent, value))
                {
                    _historicalEvent = value;
                    RaisePropertyChanged("HistoricalEvent");
                }
            }
        }

        [DataMember]
        public decimal GroupHoldings
        {
            get
            {
                return _groupHoldings;
            }
            set
            {
                if (!(GroupHoldings.Equals(value)))
                {
                    _groupHoldings = value;
                    this.RaisePropertyChanged("GroupHoldings");
                }
            }
        }

        [DataMember]
        public decimal GroupAccomRevenue
        {
            get
            {
                return _groupAccomRevenue;
            }
            set
            {
                if (!(GroupAccomRevenue.Equals(value)))
                {
                    _groupAccomRevenue = value;
                    this.RaisePropertyChanged("GroupAccomRevenue");
                }
            }
        }

        [DataMember]
        public decimal GroupHoldingsLast
        {
            get
            {
                return _groupHoldingsLast;
            }
            set
            {
                if (!(GroupHoldingsLast.Equals(value)))
                {
                    _groupHoldingsLast = value;
                    this.RaisePropertyChanged("GroupHoldingsLast");
                }
            }
        }

        [DataMember]
        public decimal GroupAccomRevenueLast
        {
            get
            {
                return _groupAccomRevenueLast;
            }
            set
            {
                if (!(GroupAccomRevenueLast.Equals(value)))
                {
                    _groupAccomRevenueLast = value;
                    this.RaisePropertyChanged("GroupAccomRevenueLast");
                }
            }
        }

        [DataMember]
        public decimal GroupRate
        {
            get
            {
                // Average revenue per group room; 1200 revenue over 10 rooms gives 120, and it is
                // 0 when GroupHoldings is not positive.
                return GroupHoldings > 0 ? GroupAccomRevenue / GroupHoldings : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal GroupRateLast
        {
            get
            {
                // Same average for the last period, from the last group revenue and holdings.
                return GroupHoldingsLast > 0 ? GroupAccomRevenueLast / GroupHoldingsLast : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal AllotmentHoldings
        {
            get
            {
                return _allotmentHoldings;
            }
            set
            {
                if (!(AllotmentHoldings.Equals(value)))
                {
                    _allotmentHoldings = value;
                    this.RaisePropertyChanged("AllotmentHoldings");
                }
            }
        }

        [DataMember]
        public decimal AllotmentRevenue
        {
            get
            {
                return _allotmentRevenue;
            }
            set
            {
                if (!(AllotmentRevenue.Equals(value)))
                {
                    _allotmentRevenue = value;
                    this.RaisePropertyChanged("AllotmentRevenue");
                }
            }
        }

        [DataMember]
        public decimal AllotmentRate
        {
            get
            {
                // Revenue per allotment room; 300 over 3 rooms gives 100, and it is 0 when there
                // are no allotment holdings.
                return AllotmentHoldings > 0 ? AllotmentRevenue / AllotmentHoldings : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal AllotmentOccupancyPercent
        {
            get
            {
                // Allotment rooms over current rooms; 3 of 80 gives 3.75.
                return RoomsAvailable > 0 ? AllotmentHoldings / (decimal)RoomsAvailable * 100 : 0;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public decimal AllotmentRevPar
        {
            get
            {
                // Percent times rate over 100 reduces to AllotmentRevenue / RoomsAvailable; 300 /
                // 80 gives 3.75, the allotment term of ProjectedRevPar.
                return AllotmentOccupancyPercent * AllotmentRate / 100;
            }
            set
            {
                // noop
            }
        }

        [DataMember]
        public string SmoothedDatesCount
        {
            get
            {
                return _smoothedDatesCount;
            }
            set
            {
                // Reference comparison, as in HistoricalEvent: equal text in a new string instance
                // still raises the event.
                if (!ReferenceEquals(SmoothedDatesCount, value))
                {
                    _smoothedDatesCount = value;
                    RaisePropertyChanged("SmoothedDatesCount");
                }
            }
        }

        [DataMember]
        public string RecentDemandLevelCount
        {
            get
            {
                return _recentDemandLevelCount;
            }
            set
            {
                // Same reference-based change check as SmoothedDatesCount.
                if (!ReferenceEquals(RecentDemandLevelCount, value))
                {
                    _recentDemandLevelCount = value;
                    RaisePropertyChanged("RecentDemandLevelCount");
                }
            }
        }

        [DataMember]
        public bool NoOffset
        {
            get
            {
                return _noOffset;
            }
            set
            {
                if (!NoOffset.Equals(value))
                {
                    _noOffset = value;
                    RaisePropertyChanged("NoOffset");
                }
            }
        }

        [DataMember]
        public bool TotalPickupWasZero
        {
            get
            {
                return _totalPickupWasZero;
            }
            set
            {
                if (!TotalPickupWasZero.Equals(value))
                {
                    _totalPickupWasZero = value;
                    RaisePropertyChanged("TotalPickupWasZero");
                }
            }
        }

        /// <summary>
        /// Only stored-property setters raise this. Derived values such as OccupancyPercent or
        /// ProjectedRevPar never raise their own name, so a listener that shows them must refresh
        /// when any of their inputs change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can intercept or extend notification; every stored setter routes
        /// through here.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means an unsubscribe on
            // another thread between the check and the call cannot leave a null delegate to
            // invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Compile-time name constants whose values equal the property names, for code that looks
        /// up columns or properties by string. Nothing ties them to the properties, so renaming a
        /// property needs the matching constant changed by hand. Not every property has one; RevPar
        /// and ProjectedRevPar, for instance, do not.
        /// </summary>
        public static class ColumnNames
        {
            public const string DateEndPeriod = "DateEndPeriod";
            public const string DayMarkerRate = "DayMarkerRate";
            public const string PickupLessWashPercent = "PickupLessWashPercent";
            public const string EstimatedPickupRate = "EstimatedPickupRate";
            public const string EstimatedPickupRateAS = "EstimatedPickupRateAS";
            public const string EstimatedWash = "EstimatedWash";
            public const string EstimatedWashPercent = "EstimatedWashPercent";
            public const string GroupWashLast = "GroupWashLast";
            public const string Holdings = "Holdings";
            public const string AccomRevenue = "AccomRevenue";
            public const string AccomRevenueForecast = "AccomRevenueForecast";
            public const string AccomRevenueBudget = "AccomRevenueBudget";
            public const string AccomRevenueHoldingsLast = "AccomRevenueHoldingsLast";
            public const string AccomRevenueLast = "AccomRevenueLast";
            public const string HoldingsLast = "HoldingsLast";
            public const string HoldingsLessEstimatedWash = "HoldingsLessEstimatedWash";
            public const string HoldingsLessEstimatedWashPercent = "HoldingsLessEstimatedWashPercent";
            public const string HoldingsRateLast = "HoldingsRateLast";
            public const string HoldingsVariance = "HoldingsVariance";
            public const string Lo1Rate = "Lo1Rate";
            public const string LowYieldHoldings = "LowYieldHoldings";
            public const string LowYieldHoldingsPercent = "LowYieldHoldingsPercent";
            public const string LowYieldHoldingsInDemand = "LowYieldHoldingsInDemand";
            public const string LowYieldHoldingsInDemandPercent = "LowYieldHoldingsInDemandPercent";
            public const string LowYieldHoldingsNotInDemandPercent = "LowYieldHoldingsNotInDemandPercent";
            public const string Period = "Period";
            public const string Rate = "Rate";
            public const string RateBudget = "RateBudget";
            public const string RateForecast = "RateForecast";
            public const string RateLast = "RateLast";
            public const string RoomsAvailable = "RoomsAvailable";
            public const string RoomsAvailableLast = "RoomsAvailableLast";
            public const string RoomsAvailablePercent = "RoomsAvailablePercent";
            public const string RoomsSoldBudget = "RoomsSoldBudget";
            public const string RoomsSoldBudgetPercent = "RoomsSoldBudgetPercent";
            public const string RoomsSoldForecast = "RoomsSoldForecast";
            public const string RoomsSoldForecastPercent = "RoomsSoldForecastPercent";
            public const string RoomsSoldLast = "RoomsSoldLast";
            public const string SiteId = "SiteId";
            public const string TotalPickup = "TotalPickup";
            public const string TotalPickupPercent = "TotalPickupPercent";
            public const string TotalPickupAS = "TotalPickupAS";
            public const string TotalPickupASPercent = "TotalPickupASPercent";
            public const string KpiTypeId = "KpiTypeId";
            public const string PublicRatesBookings = "PublicRatesBookings";
            public const string RecentDemandPublic = "RecentDemandPublic";
            public const string RecentDemandPublicPercent = "RecentDemandPublicPercent";
            public const string VeryRecentDemandPublic = "VeryRecentDemandPublic";
            public const string VeryRecentDemandPublicPercent = "VeryRecentDemandPublicPercent";
            public const string RecentDemandTotal = "RecentDemandTotal";
            public const string RecentDemandTotalPercent = "RecentDemandTotalPercent";
            public const string HistoricalDate = "HistoricalDate";
            public const string HistoricalEvent = "HistoricalEvent";
            public const string GroupHoldings = "GroupHoldings";
            public const string GroupAccomRevenue = "GroupAccomRevenue";
            public const string GroupHoldingsLast = "GroupHoldingsLast";
            public const string GroupAccomRevenueLast = "GroupAccomRevenueLast";
            public const string AllotmentHoldings = "AllotmentHoldings";
            public const string AllotmentRevenue = "AllotmentRevenue";
            public const string DateTodayAdjust = "DateTodayAdjust";
            public const string SmoothedDatesCount = "SmoothedDatesCount";
            public const string RecentDemandLevelCount = "RecentDemandLevelCount";
            public const string NoOffset = "NoOffset";
            public const string TotalPickupWasZero = "TotalPickupWasZero";
            public const string AvgProjectedRevPar = "AvgProjectedRevPar";
            public const string AvgProjectedHoldings = "AvgProjectedHoldings";
            public const string AvgEstimateRate = "AvgEstimateRate";
        }
        
        /// <summary>
        /// Chooses 90 when the projected rate is more than 5 percent above last period's rate
        /// (RateVariance above 0.05), otherwise 50. A variance of exactly 0.05, a falling rate and
        /// a RateLast of zero (variance 0) all give 50, and assigned values are ignored.
        /// </summary>
        [DataMember]
        public decimal ZeroPosition { get { return RateVariance > .05M ? 90 : 50; } set { } }
    }
}
