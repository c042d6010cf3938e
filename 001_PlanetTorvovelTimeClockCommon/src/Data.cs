/*
 * Defines data objects that hold time-card status, lookup pairs, forecast figures, day markers and
 * yield profiles, so views can bind to them and they can be serialized. Every property follows one
 * pattern: a private backing field, a getter that returns it, and a setter that compares the
 * stored value with the new one, assigns it and raises PropertyChanged with the property name as a
 * literal string. Value types (int, decimal, DateTime, bool and their nullable forms) are compared
 * with Equals, while strings, lists and objects are compared with ReferenceEquals. The two classes
 * derived from Record keep their id in the base RecordId and build SqlParameter arrays for a
 * database call. The nested ColumnNames classes hold string constants whose values equal the
 * property names.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Holds a status, an optional shift start time and the current time card, raising
    /// PropertyChanged for each one only when its setter's test finds a difference.
    /// </summary>
    public class TimeCardStatus : INotifyPropertyChanged
    {
        #region Status
        private TimeCardStatusTypes _status;
        [DataMember]
        public TimeCardStatusTypes Status
        {
            get
            {
                return _status;
            }
            set
            {
                // The event is skipped only when the stored and incoming values are the very same
                // object, because the test is identity and not equality.
                if (!object.ReferenceEquals(this.Status, value))
                {
                    this._status = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }

        #region DateShiftStarted
        private DateTime? _dateShiftStarted;
        [DataMember]
        public DateTime? DateShiftStarted
        {
            get
            {
                return this._dateShiftStarted;
            }
            set
            {
                // Nullable Equals treats two nulls as equal and treats null against a value as
                // different. So setting null twice raises the event once, and assigning the same
                // date and time again raises nothing.
                if (!this.DateShiftStarted.Equals(value))
                {
                    this._dateShiftStarted = value;
                    this.RaisePropertyChanged("DateShiftStarted");
                }
            }
        }
        #endregion

        #region CurrentTimeCard
        private TimeCard _currentTimeCard;
        [DataMember]
        public TimeCard CurrentTimeCard
        {
            get
            {
                return this._currentTimeCard;
            }
            set
            {
                // The test is identity, so a different TimeCard instance with identical contents
                // still counts as a change and raises the event.
                if (!object.ReferenceEquals(this.CurrentTimeCard, value))
                {
                    this._currentTimeCard = value;
                    this.RaisePropertyChanged("CurrentTimeCard");
                }
            }
        }
        #endregion
        #endregion
        #region RaisePropertyChanged
        /// <summary>
        /// Handlers attached here receive this object as sender and the changed property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Property names are passed as literal strings, so renaming a property means updating the
        /// matching string in its setter, or listeners will hear the old name.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Invoking an event with no subscribers would throw a NullReferenceException, so with
            // no handlers the call does nothing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }

    /// <summary>
    /// An id and description pair with change notification. It declares its own event and helper
    /// rather than inheriting them.
    /// </summary>
    public class LookupItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The constant values are the same text as the property names below, so a column named
        /// this way lines up with the property of that name.
        /// </summary>
        public static class ColumnNames
        {
            public const string Id = "Id";
            public const string Description = "Description";
        }
        #region Id
        private int _id;
        [DataMember]
        public int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                // Assigning the id already held is a no-op, for example setting 5 when the id is
                // already 5 raises nothing.
                if (!this.Id.Equals(value))
                {
                    this._id = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        #endregion

        #region Description
        private string _description;
        [DataMember]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                // A new string with the same text is a different object and still raises the
                // event. Only the same instance, or null replacing null, is skipped.
                if (!object.ReferenceEquals(this.Description, value))
                {
                    this._description = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        #endregion

        #region RaisePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    /// <summary>
    /// Carries one row of room-night figures, percentages and average rates for a centre. The
    /// region names group them into active, forecast (F), budget (B), last-year,
    /// last-year-at-date-from and pickup (PK) figures, plus a bookings list. Because the class has
    /// DataContract, only members marked DataMember take part in data-contract serialization.
    /// </summary>
    [DataContract]
    public class DCForecastActual : INotifyPropertyChanged
    {
        /// <summary>
        /// Nothing is initialised, so every int and decimal starts at 0, and DisplayName and
        /// Bookings start as null.
        /// </summary>
        public DCForecastActual()
        {
        }

        /// <summary>
        /// Each constant's value equals the property of the same name. Bookings has no entry here.
        /// </summary>
        public static class ColumnNames
        {
            public const string RosterCentreId = "RosterCentreId";
            public const string CentreId = "CentreId";
            public const string SubCentreId = "SubCentreId";
            public const string DisplayName = "DisplayName";
            public const string RoomNights = "RoomNights";
            public const string RoomNightsPercent = "RoomNightsPercent";
            public const string AverageRate = "AverageRate";
            public const string FRoomNights = "FRoomNights";
            public const string FRoomNightsPercent = "FRoomNightsPercent";
            public const string FAverageRate = "FAverageRate";
            public const string BRoomNights = "BRoomNights";
            public const string BRoomNightsPercent = "BRoomNightsPercent";
            public const string BAverageRate = "BAverageRate";
            public const string RoomNightsLast = "RoomNightsLast";
            public const string RoomNightsPercentLast = "RoomNightsPercentLast";
            public const string AverageRateLast = "AverageRateLast";
            public const string RoomNightsLastAtDateFrom = "RoomNightsLastAtDateFrom";
            public const string RoomNightsPercentLastAtDateFrom = "RoomNightsPercentLastAtDateFrom";
            public const string AverageRateLastAtDateFrom = "AverageRateLastAtDateFrom";
            public const string PKRoomNightsForecast = "PKRoomNightsForecast";
            public const string PKRoomNightsPercentForecast = "PKRoomNightsPercentForecast";
            public const string PKAverageRateForecast = "PKAverageRateForecast";
            public const string PKRoomNightsBudget = "PKRoomNightsBudget";
            public const string PKRoomNightsPercentBudget = "PKRoomNightsPercentBudget";
            public const string PKAverageRateBudget = "PKAverageRateBudget";
            public const string PKRoomNightsLast = "PKRoomNightsLast";
            public const string PKRoomNightsPercentLast = "PKRoomNightsPercentLast";
            public const string PKAverageRateLast = "PKAverageRateLast";
        }

        #region Identifier properties.

        #region RosterCentreId
        private int _rosterCentreId;

        [DataMember]
        public int RosterCentreId
        {
            get { return _rosterCentreId; }
            // The getter is read and compared with Equals before the field is written. Every int
            // and decimal property in this class repeats this one-line pattern.
            set { if (!this.RosterCentreId.Equals(value)) { this._rosterCentreId = value; this.RaisePropertyChanged("RosterCentreId"); } }

        }
        #endregion

        #region CentreId
        private int _centreId;

        [DataMember]
        public int CentreId
        {
            get { return _centreId; }
            set { if (!this.CentreId.Equals(value)) { this._centreId = value; this.RaisePropertyChanged("CentreId"); } }

        }
        #endregion

        #region SubCentreId
        private int _subCentreId;

        [DataMember]
        public int SubCentreId
        {
            get { return this._subCentreId; }
            set { if (!this.SubCentreId.Equals(value)) { this._subCentreId = value; this.RaisePropertyChanged("SubCentreId"); } }
        }
        #endregion

        #region DisplayName
        private string _displayName;

        [DataMember]
        public string DisplayName
        {
            get { return this._displayName; }
            // The identity test applies here too, so an equal but separate string still raises the
            // event.
            set { if (!object.ReferenceEquals(this.DisplayName, value)) { this._displayName = value; this.RaisePropertyChanged("DisplayName"); } }
        }
        #endregion

        #endregion

        #region Active properties.

        #region RoomNights
        private int _roomNights;

        [DataMember]
        public int RoomNights
        {
            get { return this._roomNights; }
            // This int and the two decimals after it form a triple (count, percent, rate), and
            // each later group repeats the same three types under its own prefix or suffix.
            set { if (!this.RoomNights.Equals(value)) { this._roomNights = value; this.RaisePropertyChanged("RoomNights"); } }
        }
        #endregion

        #region RoomNightsPercent
        private decimal _roomNightsPercent;

        [DataMember]
        public decimal RoomNightsPercent
        {
            get { return this._roomNightsPercent; }
            // decimal Equals compares numeric value and ignores scale, so going from 12.5m to
            // 12.50m raises no event and keeps the old representation.
            set { if (!this.RoomNightsPercent.Equals(value)) { this._roomNightsPercent = value; this.RaisePropertyChanged("RoomNightsPercent"); } }
        }
        #endregion

        #region AverageRate
        private decimal _averageRate;

        [DataMember]
        public decimal AverageRate
        {
            get { return this._averageRate; }
            set { if (!this.AverageRate.Equals(value)) { this._averageRate = value; this.RaisePropertyChanged("AverageRate"); } }
        }
        #endregion

        #endregion

        #region Forecast properties.

        #region FRoomNights
        private int _fRoomNights;

        [DataMember]
        public int FRoomNights
        {
            get { return this._fRoomNights; }
            // The F-prefixed triple is the forecast counterpart of RoomNights, RoomNightsPercent
            // and AverageRate.
            set { if (!this.FRoomNights.Equals(value)) { this._fRoomNights = value; this.RaisePropertyChanged("FRoomNights"); } }
        }
        #endregion

        #region FRoomNightsPercent
        private decimal _fRoomNightsPercent;

        [DataMember]
        public decimal FRoomNightsPercent
        {
            get { return this._fRoomNightsPercent; }
            set { if (!this.FRoomNightsPercent.Equals(value)) { this._fRoomNightsPercent = value; this.RaisePropertyChanged("FRoomNightsPercent"); } }
        }
        #endregion

        #region FAverageRate
        private decimal _fAverageRate;

        [DataMember]
        public decimal FAverageRate
        {
            get { return this._fAverageRate; }
            set { if (!this.FAverageRate.Equals(value)) { this._fAverageRate = value; this.RaisePropertyChanged("FAverageRate"); } }
        }
        #endregion

        #endregion

        #region Budget properties.

        #region BRoomNights
        private int _bRoomNights;

        [DataMember]
        public int BRoomNights
        {
            get { return this._bRoomNights; }
            // The B-prefixed triple is the budget counterpart, with the same types and the same
            // change test.
            set { if (!this.BRoomNights.Equals(value)) { this._bRoomNights = value; this.RaisePropertyChanged("BRoomNights"); } }
        }
        #endregion

        #region BRoomNightsPercent
        private decimal _bRoomNightsPercent;

        [DataMember]
        public decimal BRoomNightsPercent
        {
            get { return this._bRoomNightsPercent; }
            set { if (!this.BRoomNightsPercent.Equals(value)) { this._bRoomNightsPercent = value; this.RaisePropertyChanged("BRoomNightsPercent"); } }
        }
        #endregion

        #region BAverageRate
        private decimal _bAverageRate;

        [DataMember]
        public decimal BAverageRate
        {
            get { return this._bAverageRate; }
            set { if (!this.BAverageRate.Equals(value)) { this._bAverageRate = value; this.RaisePropertyChanged("BAverageRate"); } }
        }
        #endregion

        #endregion

        #region LastYear properties.

        #region RoomNightsLast
        private int _roomNightsLast;

        [DataMember]
        public int RoomNightsLast
        {
            get { return this._roomNightsLast; }
            // The Last-suffixed triple is the last-year counterpart of the active figures.
            set { if (!this.RoomNightsLast.Equals(value)) { this._roomNightsLast = value; this.RaisePropertyChanged("RoomNightsLast"); } }
        }
        #endregion

        #region RoomNightsPercentLast
        private decimal _roomNightsPercentLast;

        [DataMember]
        public decimal RoomNightsPercentLast
        {
            get { return this._roomNightsPercentLast; }
            set { if (!this.RoomNightsPercentLast.Equals(value)) { this._roomNightsPercentLast = value; this.RaisePropertyChanged("RoomNightsPercentLast"); } }
        }
        #endregion

        #region AverageRateLast
        private decimal _averageRateLast;

        [DataMember]
        public decimal AverageRateLast
        {
            get { return this._averageRateLast; }
            set { if (!this.AverageRateLast.Equals(value)) { this._averageRateLast = value; this.RaisePropertyChanged("AverageRateLast"); } }
        }
        #endregion

        #endregion

        #region LastYearAtDateFrom properties.

        #region RoomNightsLastAtDateFrom
        private int _roomNightsLastAtDateFrom;

        [DataMember]
        public int RoomNightsLastAtDateFrom
        {
            get { return this._roomNightsLastAtDateFrom; }
            // This triple carries the last-year figures under the AtDateFrom suffix, kept apart
            // from the plain Last values above.
            set { if (!this.RoomNightsLastAtDateFrom.Equals(value)) { this._roomNightsLastAtDateFrom = value; this.RaisePropertyChanged("RoomNightsLastAtDateFrom"); } }
        }
        #endregion

        #region RoomNightsPercentLastAtDateFrom
        private decimal _roomNightsPercentLastAtDateFrom;

        [DataMember]
        public decimal RoomNightsPercentLastAtDateFrom
        {
            get { return this._roomNightsPercentLastAtDateFrom; }
            set { if (!this.RoomNightsPercentLastAtDateFrom.Equals(value)) { this._roomNightsPercentLastAtDateFrom = value; this.RaisePropertyChanged("RoomNightsPercentLastAtDateFrom"); } }
        }
        #endregion

        #region AverageRateLastAtDateFrom
        private decimal _averageRateLastAtDateFrom;

        [DataMember]
        public decimal AverageRateLastAtDateFrom
        {
            get { return this._averageRateLastAtDateFrom; }
            set { if (!this.AverageRateLastAtDateFrom.Equals(value)) { this._averageRateLastAtDateFrom = value; this.RaisePropertyChanged("AverageRateLastAtDateFrom"); } }
        }
        #endregion

        #endregion

        #region Pickup properties.

        #region PKRoomNightsForecast
        private int _pKRoomNightsForecast;

        [DataMember]
        public int PKRoomNightsForecast
        {
            get { return this._pKRoomNightsForecast; }
            // The pickup group holds three triples, one each for Forecast, Budget and Last, so
            // nine properties in all.
            set { if (!this.PKRoomNightsForecast.Equals(value)) { this._pKRoomNightsForecast = value; this.RaisePropertyChanged("PKRoomNightsForecast"); } }
        }
        #endregion

        #region PKRoomNightsPercentForecast
        private decimal _pKRoomNightsPercentForecast;

        [DataMember]
        public decimal PKRoomNightsPercentForecast
        {
            get { return this._pKRoomNightsPercentForecast; }
            set { if (!this.PKRoomNightsPercentForecast.Equals(value)) { this._pKRoomNightsPercentForecast = value; this.RaisePropertyChanged("PKRoomNightsPercentForecast"); } }
        }
        #endregion

        #region PKAverageRateForecast
        private decimal _pKAverageRateForecast;

        [DataMember]
        public decimal PKAverageRateForecast
        {
            get { return this._pKAverageRateForecast; }
            set { if (!this.PKAverageRateForecast.Equals(value)) { this._pKAverageRateForecast = value; this.RaisePropertyChanged("PKAverageRateForecast"); } }
        }
        #endregion

        #region PKRoomNightsBudget
        private int _pKRoomNightsBudget;

        [DataMember]
        public int PKRoomNightsBudget
        {
            get { return this._pKRoomNightsBudget; }
            set { if (!this.PKRoomNightsBudget.Equals(value)) { this._pKRoomNightsBudget = value; this.RaisePropertyChanged("PKRoomNightsBudget"); } }
        }
        #endregion

        #region PKRoomNightsPercentBudget
        private decimal _pKRoomNightsPercentBudget;

        [DataMember]
        public decimal PKRoomNightsPercentBudget
        {
            get { return this._pKRoomNightsPercentBudget; }
            set { if (!this.PKRoomNightsPercentBudget.Equals(value)) { this._pKRoomNightsPercentBudget = value; this.RaisePropertyChanged("PKRoomNightsPercentBudget"); } }
        }
        #endregion

        #region PKAverageRateBudget
        private decimal _pKAverageRateBudget;

        [DataMember]
        public decimal PKAverageRateBudget
        {
            get { return this._pKAverageRateBudget; }
            set { if (!this.PKAverageRateBudget.Equals(value)) { this._pKAverageRateBudget = value; this.RaisePropertyChanged("PKAverageRateBudget"); } }
        }
        #endregion

        #region PKRoomNightsLast
        private int _pKRoomNightsLast;

        [DataMember]
        public int PKRoomNightsLast
        {
            get { return this._pKRoomNightsLast; }
            set { if (!this.PKRoomNightsLast.Equals(value)) { this._pKRoomNightsLast = value; this.RaisePropertyChanged("PKRoomNightsLast"); } }
        }
        #endregion

        #region PKRoomNightsPercentLast
        private decimal _pKRoomNightsPercentLast;

        [DataMember]
        public decimal PKRoomNightsPercentLast
        {
            get { return this._pKRoomNightsPercentLast; }
            set { if (!this.PKRoomNightsPercentLast.Equals(value)) { this._pKRoomNightsPercentLast = value; this.RaisePropertyChanged("PKRoomNightsPercentLast"); } }
        }
        #endregion

        #region PKAverageRateLast
        private decimal _pKAverageRateLast;

        [DataMember]
        public decimal PKAverageRateLast
        {
            get { return this._pKAverageRateLast; }
            set { if (!this.PKAverageRateLast.Equals(value)) { this._pKAverageRateLast = value; this.RaisePropertyChanged("PKAverageRateLast"); } }
        }
        #endregion

        #endregion

        #region Bookings

        /// <summary>
        /// The identity test means adding to or removing from the current list raises no event.
        /// Only assigning a different list object, or null, does.
        /// </summary>
        [DataMember]
        public List<Booking> Bookings
        {
            get { return this._bookings; }
            set { if (!object.ReferenceEquals(this.Bookings, value)) { this._bookings = value; this.RaisePropertyChanged("Bookings"); } }
        }
        /// <summary>
        /// The backing field comes after the property here, which C# allows, since member order
        /// within a class does not matter.
        /// </summary>
        private List<Booking> _bookings;
        #endregion

        #region RaisePropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds an employee id to the members inherited from DCForecast. The RaisePropertyChanged it
    /// calls comes from that base class.
    /// </summary>
    [DataContract]
    public class SalesPersonForecast : DCForecast
    {
        /// <summary>
        /// Within this class the name ColumnNames resolves to this nested class, which lists only
        /// EmployeeId.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeId";
        }

        public SalesPersonForecast()
        {
        }

        #region EmployeeId
        private int _employeeId;

        [DataMember]
        public int EmployeeId
        {
            get { return this._employeeId; }
            // Setting the id already held raises nothing, in the same way as the other int
            // setters.
            set { if (!this.EmployeeId.Equals(value)) { this._employeeId = value; this.RaisePropertyChanged("EmployeeId"); } }
        }
        #endregion
    }

    /// <summary>
    /// A dated rate with justification details for a PMS and site. Its id lives in the Record base
    /// class, and SqlParameters supplies the values for a database call.
    /// </summary>
    [DataContract]
    public class PmsDayMarker : Record
    {
        public static class ColumnNames
        {
            public const string PmsDayMarkerId = "PmsDayMarkerId";
            public const string PmsId = "PmsId";
            public const string SiteId = "SiteId";
            public const string Date = "Date";
            public const string Rate = "Rate";
            public const string Justification = "Justification";
            public const string NotRecommended = "NotRecommended";
            public const string LatestPublishedRate = "LatestPublishedRate";
            public const string LatestPublishedDate = "LatestPublishedDate";
        }

        /// <summary>
        /// There is no backing field here: the id is written into base.RecordId and read back
        /// through Utilities.ToInt.
        /// </summary>
        [DataMember]
        public int PmsDayMarkerId
        {
            get
            {
                return Utilities.ToInt(base.RecordId);
            }
            set
            {
                // Unlike the other setters there is no equality test, so every assignment raises
                // PmsDayMarkerId, even when the value is unchanged.
                base.RecordId = value;

                this.RaisePropertyChanged("PmsDayMarkerId");
            }
        }

        #region PmsId
        private int _pmsId;

        [DataMember]
        public int PmsId
        {
            get
            {
                return _pmsId;
            }
            set
            {
                // The usual Equals test applies, so reassigning the same PmsId raises nothing.
                if (!this.PmsId.Equals(value))
                {
                    _pmsId = value;

                    this.RaisePropertyChanged("PmsId");
                }
            }
        }
        #endregion

        #region SiteId
        private int _siteId;

        [DataMember]
        public int SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                if (!this.SiteId.Equals(value))
                {
                    _siteId = value;

                    this.RaisePropertyChanged("SiteId");
                }
            }
        }
        #endregion

        #region Date
        private DateTime _date;

        [DataMember]
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                // DateTime Equals compares the tick count, so the same instant assigned again
                // raises nothing.
                if (!this.Date.Equals(value))
                {
                    _date = value;

                    this.RaisePropertyChanged("Date");
                }
            }
        }
        #endregion

        #region Rate
        private decimal _rate;

        [DataMember]
        public decimal Rate
        {
            get
            {
                return _rate;
            }
            set
            {
                // As with the forecast decimals, 100m and 100.00m compare equal here and no event
                // fires.
                if (!this.Rate.Equals(value))
                {
                    _rate = value;

                    this.RaisePropertyChanged("Rate");
                }
            }
        }
        #endregion

        #region Justification
        private string _justification;

        [DataMember]
        public string Justification
        {
            get
            {
                return _justification;
            }
            set
            {
                if (!Object.ReferenceEquals(this.Justification, value))
                {
                    _justification = value;

                    this.RaisePropertyChanged("Justification");
                }
            }
        }
        #endregion

        #region NotRecommended
        private bool? _notRecommended;

        [DataMember]
        public bool? NotRecommended
        {
            get
            {
                return _notRecommended;
            }
            set
            {
                // Nullable bool has three states (null, false and true), and a move between any
                // two of them, such as null to false, counts as a change.
                if (!this.NotRecommended.Equals(value))
                {
                    _notRecommended = value;

                    this.RaisePropertyChanged("NotRecommended");
                }
            }
        }
        #endregion

        #region JustificationList
        /// <summary>
        /// This list and JustificationLast have no ColumnNames entry and are not included in
        /// SqlParameters.
        /// </summary>
        private List<DayMarkerJustification> _justificationList;

        [DataMember]
        public List<DayMarkerJustification> JustificationList
        {
            get
            {
                return _justificationList;
            }
            set
            {
                if (!Object.ReferenceEquals(this.JustificationList, value))
                {
                    _justificationList = value;

                    this.RaisePropertyChanged("JustificationList");
                }
            }
        }
        #endregion

        #region JustificationLast
        private DayMarkerJustification _justificationLast;

        [DataMember]
        public DayMarkerJustification JustificationLast
        {
            get
            {
                return _justificationLast;
            }
            set
            {
                // A different justification object with the same contents still counts as a change
                // under the identity test.
                if (!Object.ReferenceEquals(this.JustificationLast, value))
                {
                    _justificationLast = value;

                    this.RaisePropertyChanged("JustificationLast");
                }
            }
        }
        #endregion

        #region LatestPublishedDate

        /// <summary>
        /// The two LatestPublished properties appear in ColumnNames but are not sent by
        /// SqlParameters.
        /// </summary>
        [DataMember]
        public DateTime? LatestPublishedDate
        {
            get { return _latestPublishedDate; }
            set { if (!this.LatestPublishedDate.Equals(value)) { _latestPublishedDate = value; this.RaisePropertyChanged("LatestPublishedDate"); } }
        }
        private DateTime? _latestPublishedDate;
        #endregion

        #region LatestPublishedRate

        [DataMember]
        public decimal? LatestPublishedRate
        {
            get { return _latestPublishedRate; }
            set { if (!this.LatestPublishedRate.Equals(value)) { _latestPublishedRate = value; this.RaisePropertyChanged("LatestPublishedRate"); } }
        }
        private decimal? _latestPublishedRate;
        #endregion
        #region SqlParameters

        /// <summary>
        /// Builds seven parameters whose names match the ColumnNames constants. The id goes first
        /// as an input-output parameter carrying NullableRecordId, so the call can both pass an id
        /// in and carry a value back. The remaining six go as input only, in the order PmsId,
        /// SiteId, Date, Rate, Justification, NotRecommended.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {  
                Utilities.MakeInputOutputParameter<long?>("PmsDayMarkerId", this.NullableRecordId),
                Utilities.MakeInputParameter<int>("PmsId", this.PmsId),
                Utilities.MakeInputParameter<int>("SiteId", this.SiteId),
                Utilities.MakeInputParameter<DateTime>("Date", this.Date),
                Utilities.MakeInputParameter<decimal>("Rate", this.Rate),
                Utilities.MakeInputParameter<string>("Justification", this.Justification),
                Utilities.MakeInputParameter<bool?>("NotRecommended", this.NotRecommended),
            };
        }
        #endregion
    }

    /// <summary>
    /// A named profile with delete and change flags. Its id lives in the Record base class, and
    /// only the id and name go into its SQL parameters.
    /// </summary>
    [DataContract]
    public class YieldProfile : Record
    {
        public static class ColumnNames
        {
            public const string YieldProfileId = "YieldProfileId";
            public const string DisplayName = "DisplayName";
            public const string CanDelete = "CanDelete";
        }

        #region YieldProfileId

        /// <summary>
        /// The id is stored in base.RecordId like PmsDayMarkerId, and the setter likewise raises
        /// the event on every assignment.
        /// </summary>
        [DataMember]
        public int YieldProfileId
        {
            get
            {
                return Utilities.ToInt(base.RecordId);
            }
            set
            {
                base.RecordId = value;
                RaisePropertyChanged("YieldProfileId");
            }
        }

        #endregion

        #region DisplayName
        private string _displayName;
        [DataMember]
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                if (!object.ReferenceEquals(this.DisplayName, value))
                {
                    this._displayName = value;
                    this.RaisePropertyChanged("DisplayName");
                }
            }
        }
        #endregion

        #region CanDelete
        /// <summary>
        /// CanDelete has a ColumnNames entry but is not sent by SqlParameters.
        /// </summary>
        private bool _canDelete;
        [DataMember]
        public bool CanDelete
        {
            get
            {
                return this._canDelete;
            }
            set
            {
                if (!this.CanDelete.Equals(value))
                {
                    this._canDelete = value;
                    this.RaisePropertyChanged("CanDelete");
                }
            }
        }
        #endregion

        #region IsDeleted
        /// <summary>
        /// IsDeleted has no ColumnNames entry and is not sent by SqlParameters.
        /// </summary>
        private bool _isDeleted;
        [DataMember]
        public bool IsDeleted
        {
            get
            {
                return this._isDeleted;
            }
            set
            {
                if (!this.IsDeleted.Equals(value))
                {
                    this._isDeleted = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }
        }
        #endregion

        #region IsChanged
        /// <summary>
        /// No other setter in this class touches this flag, so it only changes when a caller
        /// assigns it.
        /// </summary>
        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get
            {
                return this._isChanged;
            }
            set
            {
                if (!this.IsChanged.Equals(value))
                {
                    this._isChanged = value;
                    this.RaisePropertyChanged("IsChanged");
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns two parameters: the id as input-output from NullableRecordId, and DisplayName as
        /// input. None of the three flags is included.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {  
                Utilities.MakeInputOutputParameter<long?>("YieldProfileId", this.NullableRecordId),
                Utilities.MakeInputParameter<string>("DisplayName", this.DisplayName),
            };
        }
    }
}
