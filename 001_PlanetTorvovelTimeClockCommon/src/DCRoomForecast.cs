/*
 * Holds a flat record of identifiers, dates, flags and nullable decimal figures as a data contract
 * that raises change notifications. Each property has a private backing field and a setter that
 * reads the current value through the getter and compares it with the incoming one. Only when they
 * differ does the setter store the value and call RaisePropertyChanged with the property's name,
 * which hands it to any PropertyChanged subscribers. No setter reads or changes another property,
 * so the values can be assigned in any order. ColumnNames gives the column name strings for the
 * members it lists.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Only members marked DataMember are serialized. The PropertyChanged event and its handlers
    /// are not, so a deserialized copy starts with no subscribers, and the setters that run while
    /// it is filled notify nobody.
    /// </summary>
    [DataContract]
    public class DCRoomForecast : INotifyPropertyChanged
    {
        /// <summary>
        /// Inside the class each backing field is assigned only by its own setter, so every change
        /// made through the public properties goes through the equality check and notification.
        /// </summary>
        private int _siteId;

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            // Comparing before assigning keeps repeated sets silent. Setting SiteId to 5 twice
            // raises one notification. Setting 0 on a new instance raises none, because 0 is
            // already the default.
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    // The literal must match the property name exactly. If the property is renamed
                    // and this string is not, listeners bound to the new name stop refreshing.
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        private int _rosterCentreId;

        [DataMember]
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

        private string _name;

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // ReferenceEquals compares instances, not text. Assigning a different string
                // object with the same characters still stores it and raises Name. Assigning null
                // when the field is already null raises nothing.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        private int _displayIndex;

        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        private bool _isBalance;

        [DataMember]
        public bool IsBalance
        {
            get { return _isBalance; }
            set
            {
                if (!IsBalance.Equals(value))
                {
                    _isBalance = value;
                    RaisePropertyChanged("IsBalance");
                }
            }
        }

        private DateTime _dateEntry;

        [DataMember]
        public DateTime DateEntry
        {
            get { return _dateEntry; }
            set
            {
                // DateTime.Equals compares ticks only. A value that differs from the current one
                // only in Kind (Utc versus Local at the same ticks) counts as equal, so it is
                // ignored and the old Kind is kept.
                if (!DateEntry.Equals(value))
                {
                    _dateEntry = value;
                    RaisePropertyChanged("DateEntry");
                }
            }
        }

        /// <summary>
        /// The nullable decimals let a missing figure (null) be told apart from a zero figure.
        /// Nullable equality treats two nulls as equal, but null and 0 as different, so clearing a
        /// 0 to null raises a notification.
        /// </summary>
        private decimal? _nbrRoomLast;

        [DataMember]
        public decimal? NbrRoomLast
        {
            get { return _nbrRoomLast; }
            set
            {
                // Decimal equality ignores scale. After 1.0 is stored, a set of 1.00 compares
                // equal, leaves 1.0 in place and raises nothing, so a change only in trailing
                // zeros is never seen by listeners.
                if (!NbrRoomLast.Equals(value))
                {
                    _nbrRoomLast = value;
                    RaisePropertyChanged("NbrRoomLast");
                }
            }
        }

        private decimal? _rateLast;

        [DataMember]
        public decimal? RateLast
        {
            get { return _rateLast; }
            set
            {
                if (!RateLast.Equals(value))
                {
                    _rateLast = value;
                    RaisePropertyChanged("RateLast");
                }
            }
        }

        private decimal? _userTotalLast;

        [DataMember]
        public decimal? UserTotalLast
        {
            get { return _userTotalLast; }
            set
            {
                if (!UserTotalLast.Equals(value))
                {
                    _userTotalLast = value;
                    RaisePropertyChanged("UserTotalLast");
                }
            }
        }

        private decimal? _nbrRoomPLLast;

        [DataMember]
        public decimal? NbrRoomPLLast
        {
            get { return _nbrRoomPLLast; }
            set
            {
                if (!NbrRoomPLLast.Equals(value))
                {
                    _nbrRoomPLLast = value;
                    RaisePropertyChanged("NbrRoomPLLast");
                }
            }
        }

        private decimal? _ratePLLast;

        [DataMember]
        public decimal? RatePLLast
        {
            get { return _ratePLLast; }
            set
            {
                if (!RatePLLast.Equals(value))
                {
                    _ratePLLast = value;
                    RaisePropertyChanged("RatePLLast");
                }
            }
        }

        private decimal? _userTotalPLLast;

        [DataMember]
        public decimal? UserTotalPLLast
        {
            get { return _userTotalPLLast; }
            set
            {
                if (!UserTotalPLLast.Equals(value))
                {
                    _userTotalPLLast = value;
                    RaisePropertyChanged("UserTotalPLLast");
                }
            }
        }

        private decimal? _nbrRoomBudget;

        [DataMember]
        public decimal? NbrRoomBudget
        {
            get { return _nbrRoomBudget; }
            set
            {
                if (!NbrRoomBudget.Equals(value))
                {
                    _nbrRoomBudget = value;
                    RaisePropertyChanged("NbrRoomBudget");
                }
            }
        }

        private decimal? _rateBudget;

        [DataMember]
        public decimal? RateBudget
        {
            get { return _rateBudget; }
            set
            {
                if (!RateBudget.Equals(value))
                {
                    _rateBudget = value;
                    RaisePropertyChanged("RateBudget");
                }
            }
        }

        private decimal? _userTotalBudget;

        [DataMember]
        public decimal? UserTotalBudget
        {
            get { return _userTotalBudget; }
            set
            {
                if (!UserTotalBudget.Equals(value))
                {
                    _userTotalBudget = value;
                    RaisePropertyChanged("UserTotalBudget");
                }
            }
        }

        private decimal? _nbrRoomForecast;

        [DataMember]
        public decimal? NbrRoomForecast
        {
            get { return _nbrRoomForecast; }
            set
            {
                // The same rule holds for every nullable decimal here. Going from 12 to null or
                // from null to 12 raises NbrRoomForecast, and going from 12 to 12.00 does not.
                if (!NbrRoomForecast.Equals(value))
                {
                    _nbrRoomForecast = value;
                    RaisePropertyChanged("NbrRoomForecast");
                }
            }
        }

        private decimal? _rateForecast;

        [DataMember]
        public decimal? RateForecast
        {
            get { return _rateForecast; }
            set
            {
                if (!RateForecast.Equals(value))
                {
                    _rateForecast = value;
                    RaisePropertyChanged("RateForecast");
                }
            }
        }

        private decimal? _userTotalForecast;

        [DataMember]
        public decimal? UserTotalForecast
        {
            get { return _userTotalForecast; }
            set
            {
                if (!UserTotalForecast.Equals(value))
                {
                    _userTotalForecast = value;
                    RaisePropertyChanged("UserTotalForecast");
                }
            }
        }

        private decimal? _nbrRoomDCLast;

        [DataMember]
        public decimal? NbrRoomDCLast
        {
            get { return _nbrRoomDCLast; }
            set
            {
                if (!NbrRoomDCLast.Equals(value))
                {
                    _nbrRoomDCLast = value;
                    RaisePropertyChanged("NbrRoomDCLast");
                }
            }
        }

        private decimal? _rateDCLast;

        [DataMember]
        public decimal? RateDCLast
        {
            get { return _rateDCLast; }
            set
            {
                if (!RateDCLast.Equals(value))
                {
                    _rateDCLast = value;
                    RaisePropertyChanged("RateDCLast");
                }
            }
        }

        private decimal? _userTotalDCLast;

        [DataMember]
        public decimal? UserTotalDCLast
        {
            get { return _userTotalDCLast; }
            set
            {
                if (!UserTotalDCLast.Equals(value))
                {
                    _userTotalDCLast = value;
                    RaisePropertyChanged("UserTotalDCLast");
                }
            }
        }

        private decimal? _holdings;

        [DataMember]
        public decimal? Holdings
        {
            get { return _holdings; }
            set
            {
                if (!Holdings.Equals(value))
                {
                    _holdings = value;
                    RaisePropertyChanged("Holdings");
                }
            }
        }

        private decimal? _groupHoldings;

        [DataMember]
        public decimal? GroupHoldings
        {
            get { return _groupHoldings; }
            set
            {
                if (!GroupHoldings.Equals(value))
                {
                    _groupHoldings = value;
                    RaisePropertyChanged("GroupHoldings");
                }
            }
        }

        private decimal? _holdingLessEstimateWash;

        [DataMember]
        public decimal? HoldingLessEstimateWash
        {
            get { return _holdingLessEstimateWash; }
            set
            {
                if (!HoldingLessEstimateWash.Equals(value))
                {
                    _holdingLessEstimateWash = value;
                    RaisePropertyChanged("HoldingLessEstimateWash");
                }
            }
        }

        /// <summary>
        /// DateStart and DateEnd are independent fields. No setter checks that DateStart falls on
        /// or before DateEnd, so any order between them is kept only by the code that assigns them.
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

        private int _miscSubcentreId;

        [DataMember]
        public int MiscSubcentreId
        {
            get { return _miscSubcentreId; }
            set
            {
                if (!MiscSubcentreId.Equals(value))
                {
                    _miscSubcentreId = value;
                    RaisePropertyChanged("MiscSubcentreId");
                }
            }
        }

        /// <summary>
        /// Nothing in this class sets IsChanged. Changing any other property leaves it as it was,
        /// so it changes only when a caller assigns it. Being a DataMember, its value travels with
        /// the serialized object.
        /// </summary>
        private bool _isChanged;

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        private bool _matchesPLOnDate;

        [DataMember]
        public bool MatchesPLOnDate
        {
            get { return _matchesPLOnDate; }
            set
            {
                if (!MatchesPLOnDate.Equals(value))
                {
                    _matchesPLOnDate = value;
                    RaisePropertyChanged("MatchesPLOnDate");
                }
            }
        }

        /// <summary>
        /// The constants are separate strings from the property names. Renaming a property changes
        /// neither its constant here nor the literal passed to RaisePropertyChanged.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            /// <summary>
            /// This string ends in "ID" in capitals while the property ends in "Id", so the
            /// constant, not the property name, gives this column's exact spelling.
            /// </summary>
            public const string RosterCentreId = "RosterCentreID";
            public const string Name = "Name";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsBalance = "IsBalance";
            public const string DateEntry = "DateEntry";
            public const string NbrRoomLast = "NbrRoomLast";
            public const string RateLast = "RateLast";
            public const string UserTotalLast = "UserTotalLast";
            public const string NbrRoomBudget = "NbrRoomBudget";
            public const string RateBudget = "RateBudget";
            public const string UserTotalBudget = "UserTotalBudget";
            public const string NbrRoomForecast = "NbrRoomForecast";
            public const string RateForecast = "RateForecast";
            public const string UserTotalForecast = "UserTotalForecast";
            public const string NbrRoomDCLast = "NbrRoomDCLast";
            public const string RateDCLast = "RateDCLast";
            public const string UserTotalDCLast = "UserTotalDCLast";
            public const string MiscSubcentreId = "MiscSubcentreId";
            public const string MatchesPLOnDate = "MatchesPLOnDate";
            public const string NbrRoomPLLast = "NbrRoomPLLast";
            public const string UserTotalPLLast = "UserTotalPLLast";
            public const string Holdings = "Holdings";
            public const string GroupHoldings = "GroupHoldings";
        }

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// The event is null until something subscribes. With no subscribers, the setters still
        /// store values, but RaisePropertyChanged does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter routes through this method, so an override in a subclass sees each
        /// notification, but only for values that actually changed.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The delegate is copied to a local before the null test. If a handler is removed on
            // another thread between the test and the call, the call still goes to the copied
            // delegate rather than a null one.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
