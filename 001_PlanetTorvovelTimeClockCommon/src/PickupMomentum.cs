/*
 * Holds one period of a pickup report for a site as a serializable data contract. It carries room
 * availability, holdings, average rates, lead times, demand and group holdings (most with a Last
 * counterpart), plus four lists of Booking records. Stored values follow one pattern: a setter
 * writes its field and calls RaisePropertyChanged only when the new value differs. Three
 * percentage properties are computed in their getters from the stored counts rather than stored,
 * and their setters discard whatever is assigned. ColumnNames gives string keys for the scalar and
 * percentage values but none for the lists.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// DataContract for Pick Up Momentum Report
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class PickupMomentum : INotifyPropertyChanged
    {
        #region ColumnNames

        /// <summary>
        /// Column Name
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// There are eighteen constants, one for each scalar property including the three
            /// computed percentages. None exists for Bookings, CancelledBookings,
            /// HoldingsByRevStream or HoldingsByRoomType. Each text equals its property name.
            /// </summary>
            public const string SiteId = "SiteId";
            public const string Period = "Period";
            public const string Date = "Date";
            public const string RoomsAvailable = "RoomsAvailable";
            public const string RoomsAvailableLast = "RoomsAvailableLast";
            public const string Holdings = "Holdings";
            public const string HoldingsLast = "HoldingsLast";
            public const string AverageRate = "AverageRate";
            public const string AverageRateLast = "AverageRateLast";
            public const string AverageRate7 = "AverageRate7";
            public const string AverageRateLast7 = "AverageRateLast7";
            public const string AverageLeadTime = "AverageLeadTime";
            public const string AverageLeadTimeLast = "AverageLeadTimeLast";
            public const string DemandPercent = "DemandPercent";
            public const string GroupHoldings = "GroupHoldings";
            public const string RoomsAvailablePercent = "RoomsAvailablePercent";
            public const string HoldingsPercent = "HoldingsPercent";
            public const string HoldingsLastPercent = "HoldingsLastPercent";
        }

        #endregion

        #region Fields

        /// <summary>
        /// There is no constructor, so every number starts at zero, Date starts at
        /// DateTime.MinValue, and the four list fields stay null until a list is assigned. Code
        /// that reads the lists must handle null as well as an empty list.
        /// </summary>
        private int _siteId;
        private int _period;
        private DateTime _date;
        private int _roomsAvailable;
        private int _roomsAvailableLast;
        /// <summary>
        /// Holdings values are decimal while the room counts are int, so the percentage getters
        /// divide a decimal by an int and keep fractional holdings.
        /// </summary>
        private decimal _holdings;
        private decimal _holdingsLast;
        private decimal _averageRate;
        private decimal _averageRateLast;
        private decimal _averageRate7;
        private decimal _averageRateLast7;
        private decimal _demandPercent;
        private decimal _averageLeadTime;
        private decimal _averageLeadTimeLast;
        private decimal _groupHoldings;
        private List<Booking> _bookings;
        private List<Booking> _cancelledBookings;
        private List<Booking> _holdingsByRevStream;
        private List<Booking> _holdingsByRoomType;
        #endregion

        #region Properties

        /// <summary>
        /// SiteId property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int SiteId
        {
            get
            {
                return this._siteId;
            }
            set
            {
                if ((this.SiteId.Equals(((int)(value))) != true))
                {
                    this._siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// Period property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int Period
        {
            get
            {
                return this._period;
            }
            set
            {
                if ((this.Period.Equals(((int)(value))) != true))
                {
                    this._period = value;
                    this.RaisePropertyChanged("Period");
                }
            }
        }

        /// <summary>
        /// Date property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public System.DateTime Date
        {
            get
            {
                return this._date;
            }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind. Assigning a value with the
                // same ticks but a different Kind therefore counts as no change, and the stored
                // Kind stays as it was.
                if ((this.Date.Equals(((System.DateTime)(value))) != true))
                {
                    this._date = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// RoomsAvailable property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int RoomsAvailable
        {
            get
            {
                return this._roomsAvailable;
            }
            set
            {
                if ((this.RoomsAvailable.Equals(((int)(value))) != true))
                {
                    this._roomsAvailable = value;
                    this.RaisePropertyChanged("RoomsAvailable");
                }
            }
        }

        /// <summary>
        /// RoomsAvailableLast property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int RoomsAvailableLast
        {
            get
            {
                return this._roomsAvailableLast;
            }
            set
            {
                if ((this.RoomsAvailableLast.Equals(((int)(value))) != true))
                {
                    this._roomsAvailableLast = value;
                    this.RaisePropertyChanged("RoomsAvailableLast");
                }
            }
        }

        /// <summary>
        /// Holdings property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal Holdings
        {
            get
            {
                return this._holdings;
            }
            set
            {
                if ((this.Holdings.Equals(((decimal)(value))) != true))
                {
                    this._holdings = value;
                    this.RaisePropertyChanged("Holdings");
                }
            }
        }

        /// <summary>
        /// HoldingsLast property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal HoldingsLast
        {
            get
            {
                return this._holdingsLast;
            }
            set
            {
                if ((this.HoldingsLast.Equals(((decimal)(value))) != true))
                {
                    this._holdingsLast = value;
                    this.RaisePropertyChanged("HoldingsLast");
                }
            }
        }

        /// <summary>
        /// AverageRate property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal AverageRate
        {
            get
            {
                return this._averageRate;
            }
            set
            {
                if ((this.AverageRate.Equals(((decimal)(value))) != true))
                {
                    this._averageRate = value;
                    this.RaisePropertyChanged("AverageRate");
                }
            }
        }

        /// <summary>
        /// AverageRateLast property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal AverageRateLast
        {
            get
            {
                return this._averageRateLast;
            }
            set
            {
                if ((this.AverageRateLast.Equals(((decimal)(value))) != true))
                {
                    this._averageRateLast = value;
                    this.RaisePropertyChanged("AverageRateLast");
                }
            }
        }

        /// <summary>
        /// AverageRate7 property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal AverageRate7
        {
            get
            {
                return this._averageRate7;
            }
            set
            {
                if ((this.AverageRate7.Equals(((decimal)(value))) != true))
                {
                    this._averageRate7 = value;
                    this.RaisePropertyChanged("AverageRate7");
                }
            }
        }

        /// <summary>
        /// AverageRateLast7 property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal AverageRateLast7
        {
            get
            {
                return this._averageRateLast7;
            }
            set
            {
                if ((this.AverageRateLast7.Equals(((decimal)(value))) != true))
                {
                    this._averageRateLast7 = value;
                    this.RaisePropertyChanged("AverageRateLast7");
                }
            }
        }

        /// <summary>
        /// DemandPercent property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal DemandPercent
        {
            get
            {
                return this._demandPercent;
            }
            set
            {
                if ((this.DemandPercent.Equals(((decimal)(value))) != true))
                {
                    this._demandPercent = value;
                    this.RaisePropertyChanged("DemandPercent");
                }
            }
        }

        /// <summary>
        /// AverageLeadTime property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal AverageLeadTime
        {
            get
            {
                return this._averageLeadTime;
            }
            set
            {
                if ((this.AverageLeadTime.Equals(((decimal)(value))) != true))
                {
                    this._averageLeadTime = value;
                    this.RaisePropertyChanged("AverageLeadTime");
                }
            }
        }

        /// <summary>
        /// AverageLeadTimeLast property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal AverageLeadTimeLast
        {
            get
            {
                return this._averageLeadTimeLast;
            }
            set
            {
                if ((this.AverageLeadTimeLast.Equals(((decimal)(value))) != true))
                {
                    this._averageLeadTimeLast = value;
                    this.RaisePropertyChanged("AverageLeadTimeLast");
                }
            }
        }

        /// <summary>
        /// GroupHoldings property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal GroupHoldings
        {
            get
            {
                return this._groupHoldings;
            }
            set
            {
                if ((this.GroupHoldings.Equals(((decimal)(value))) != true))
                {
                    this._groupHoldings = value;
                    this.RaisePropertyChanged("GroupHoldings");
                }
            }
        }

        /// <summary>
        /// Bookings property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public List<Booking> Bookings
        {
            get
            {
                return this._bookings;
            }
            set
            {
                // The list properties compare references. Adding or removing items in the list
                // returned here raises no event; only assigning a different list object does. The
                // getter hands out the stored list itself, so a caller that edits it changes this
                // object's data.
                if ((object.ReferenceEquals(this.Bookings, value) != true))
                {
                    this._bookings = value;
                    this.RaisePropertyChanged("Bookings");
                }
            }
        }
        /// <summary>
        /// Cancelled bookings property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public List<Booking> CancelledBookings
        {
            get
            {
                return this._cancelledBookings;
            }
            set
            {
                if ((object.ReferenceEquals(this.CancelledBookings, value) != true))
                {
                    this._cancelledBookings = value;
                    this.RaisePropertyChanged("CancelledBookings");
                }
            }
        }

        /// <summary>
        /// HoldingsByRevStream property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public List<Booking> HoldingsByRevStream
        {
            get
            {
                return this._holdingsByRevStream;
            }
            set
            {
                if ((object.ReferenceEquals(this.HoldingsByRevStream, value) != true))
                {
                    this._holdingsByRevStream = value;
                    this.RaisePropertyChanged("HoldingsByRevStream");
                }
            }
        }

        /// <summary>
        /// HoldingsByRoomType property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public List<Booking> HoldingsByRoomType
        {
            get
            {
                return this._holdingsByRoomType;
            }
            set
            {
                if ((object.ReferenceEquals(this.HoldingsByRoomType, value) != true))
                {
                    this._holdingsByRoomType = value;
                    this.RaisePropertyChanged("HoldingsByRoomType");
                }
            }
        }



        #endregion

        #region Percentage Value

        /// <summary>
        /// RoomsAvailablePercent property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal RoomsAvailablePercent
        {
            // Returns 100 whatever RoomsAvailable holds, even 0. The empty setter keeps the member
            // writable but discards every value assigned, including one that
            // DataContractSerializer reads from a payload, so the getter's result is the only
            // value ever seen.
            get
            {
                return 100;
            }
            set { }
        }

        /// <summary>
        /// HoldingsPercent property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal HoldingsPercent
        {
            get
            {
                // A zero or negative room count returns 0 without dividing. Without this guard, a
                // RoomsAvailable of 0 would throw DivideByZeroException, because decimal division
                // by zero throws.
                if (RoomsAvailable <= 0)
                    return 0;

                // Example: Holdings 45 and RoomsAvailable 60 give 45 / 60 = 0.75, times 100 = 75.
                // The division comes first, so a repeating quotient such as 1 / 3 is rounded to
                // decimal precision before scaling, giving 33.333… rather than an exact third.
                // Setting Holdings or RoomsAvailable raises only those names, never
                // HoldingsPercent, so a bound view has to re-read this value itself.
                return ((Holdings / RoomsAvailable) * 100);
            }
            // Assignments are dropped, so a percentage sent in a payload is replaced by the one
            // computed from the current counts.
            set { }
        }

        /// <summary>
        /// HoldingsLastPercent property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal HoldingsLastPercent
        {
            get
            {
                // Same guard as HoldingsPercent, applied to the Last count, so a zero or negative
                // RoomsAvailableLast yields 0.
                if (RoomsAvailableLast <= 0)
                    return 0;

                // Example: HoldingsLast 30 and RoomsAvailableLast 40 give 0.75 times 100 = 75. The
                // value depends only on the two Last fields and is never notified when they
                // change.
                return ((HoldingsLast / RoomsAvailableLast) * 100);
            }
            set { }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise PropertyChanged event
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Only the stored properties call this method; the three computed percentages never
            // appear as names in its notifications.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
   
}
