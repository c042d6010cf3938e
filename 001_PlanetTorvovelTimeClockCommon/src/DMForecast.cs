/*
 * Holds one forecast row as an object that can be bound to a UI and serialized. Each value sits in
 * a private field behind a property. A property's setter stores a new value and calls
 * RaisePropertyChanged only when it differs from the current one. The [DataContract] and
 * [DataMember] attributes mark every property for DataContractSerializer, and the nested
 * ColumnNames constants give string names that match most of the properties. No property reads or
 * writes another, and no call order is needed; listeners attach to PropertyChanged and hear each
 * changed property by name.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows;

using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DMForecast : INotifyPropertyChanged
    {
        /// <summary>
        /// Each constant's text equals the matching property name, so other code can name a column
        /// through a compile-checked member instead of a literal. SpendLastSource,
        /// SpendBudgetSource, SpendGMForecastSource, DateStart, DateEnd, IsChanged and IsReadOnly
        /// have no constant here.
        /// </summary>
        public static class ColumnNames
        {
            public const String OrganisationId = "OrganisationId";
            public const String SiteId = "SiteId";
            public const String CentreId = "CentreId";
            public const String Name = "Name";
            public const String DateEntry = "DateEntry";
            public const String DateWeekEnding = "DateWeekEnding";
            public const String WeekDayId = "WeekDayId";
            public const String NbrRoomLast = "NbrRoomLast";
            public const String RateLast = "RateLast";
            public const String UserTotalLast = "UserTotalLast";
            public const String NbrRoomBudget = "NbrRoomBudget";
            public const String RateBudget = "RateBudget";
            public const String UserTotalBudget = "UserTotalBudget";
            public const String NbrRoomForecast = "NbrRoomForecast";
            public const String RateForecast = "RateForecast";
            public const String UserTotalForecast = "UserTotalForecast";
            public const String NbrRoomForecastKPI = "NbrRoomForecastKPI";
            public const String RateForecastKPI = "RateForecastKPI";
            public const String UserTotalForecastKPI = "UserTotalForecastKPI";
            public const String MiscSubcentreId = "MiscSubcentreId";
            public const String KPITargetName = "KPITargetName";
            public const String RateEstimateLast = "RateEstimateLast";
            public const String EstimatedSpendWO = "EstimatedSpendWO";
            public const String EstimatedSpendF = "EstimatedSpendF";
            public const String EstimatedSpendB = "EstimatedSpendB";
            public const String EstimatedSpendE = "EstimatedSpendE";
            public const String EstimatedSpendWOName = "EstimatedSpendWOName";
            public const String EstimatedSpendFName = "EstimatedSpendFName";
            public const String EstimatedSpendBName = "EstimatedSpendBName";
            public const String EstimatedSpendEName = "EstimatedSpendEName";
            public const String IsOriginal = "IsOriginal";
            public const String ShowCaptureRate = "ShowCaptureRate";
            public const String GuestsInHouse = "GuestsInHouse";
            public const String CaptureRate = "CaptureRate";
            public const String ExternalWalkIns = "ExternalWalkIns";
            public const String ProjectedPersonNights = "ProjectedPersonNights";
            public const String RmntLast = "RmntLast";
            public const String PersonNightLast = "PersonNightLast";
        }

        /// <summary>
        /// Leaves every field at its default and raises no events: ints are 0, strings and nullable
        /// values are null, DateTimes are DateTime.MinValue and bools are false.
        /// </summary>
        public DMForecast(){}

        #region Data Members

        private int _organisationId;
        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            // Every setter in this class follows this pattern. It compares the new value with the
            // current one through the getter, and only on a difference writes the field and then
            // raises PropertyChanged. Setting 5 and then 5 again therefore raises one event, not
            // two.
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    // The name passed is a string literal, so renaming the property without
                    // editing this string makes listeners receive a name that matches no property.
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        private int _siteId;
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

        private String _name;
        [DataMember]
        public String Name
        {
            get { return _name; }
            set
            {
                // String setters compare by reference. A separate string instance with the same
                // text, such as one built at run time, still counts as a change and raises the
                // event, while null replaced by null does not.
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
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
                // DateTime.Equals compares ticks only, so two values for the same instant but with
                // a different Kind count as equal and raise nothing.
                if (!DateEntry.Equals(value))
                {
                    _dateEntry = value;
                    RaisePropertyChanged("DateEntry");
                }
            }
        }

        /// <summary>
        /// Stored exactly as given; nothing here moves it to the end of a week or checks it against
        /// DateEntry.
        /// </summary>
        private DateTime _dateWeekEnding;
        [DataMember]
        public DateTime DateWeekEnding
        {
            get { return _dateWeekEnding; }
            set
            {
                if (!DateWeekEnding.Equals(value))
                {
                    _dateWeekEnding = value;
                    RaisePropertyChanged("DateWeekEnding");
                }
            }
        }

        /// <summary>
        /// Plain int with no range check, so any value is kept, including the 0 a new object starts
        /// with.
        /// </summary>
        private int _weekDayId;
        [DataMember]
        public int WeekDayId
        {
            get { return _weekDayId; }
            set
            {
                if (!WeekDayId.Equals(value))
                {
                    _weekDayId = value;
                    RaisePropertyChanged("WeekDayId");
                }
            }
        }


        /// <summary>
        /// Nullable, so a missing figure stays null instead of becoming 0. The Last, Budget,
        /// Forecast and ForecastKPI groups each carry an NbrRoom, a Rate and a UserTotal value in
        /// this form.
        /// </summary>
        private Decimal? _nbrRoomLast;
        [DataMember]
        public Decimal? NbrRoomLast
        {
            get { return _nbrRoomLast; }
            set
            {
                // Nullable Equals treats null and null as equal and compares decimals by value.
                // Changing 2.0 to 2.00 raises nothing, while changing null to 0 does raise the
                // event.
                if (!NbrRoomLast.Equals(value))
                {
                    _nbrRoomLast = value;
                    RaisePropertyChanged("NbrRoomLast");
                }
            }
        }

        private Decimal? _rateLast;
        [DataMember]
        public Decimal? RateLast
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

        /// <summary>
        /// Held apart from NbrRoomLast and RateLast; nothing here computes it from them, so a total
        /// of 100 can sit beside 3 rooms at a rate of 40.
        /// </summary>
        private Decimal? _userTotalLast;
        [DataMember]
        public Decimal? UserTotalLast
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

        /// <summary>
        /// The Budget group repeats the Last group's three nullable decimals, each with its own
        /// field and its own change event.
        /// </summary>
        private Decimal? _nbrRoomBudget;
        [DataMember]
        public Decimal? NbrRoomBudget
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

        private Decimal? _rateBudget;
        [DataMember]
        public Decimal? RateBudget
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

        private Decimal? _userTotalBudget;
        [DataMember]
        public Decimal? UserTotalBudget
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

        private Decimal? _nbrRoomForecast;
        [DataMember]
        public Decimal? NbrRoomForecast
        {
            get { return _nbrRoomForecast; }
            set
            {
                if (!NbrRoomForecast.Equals(value))
                {
                    _nbrRoomForecast = value;
                    RaisePropertyChanged("NbrRoomForecast");
                }
            }
        }

        private Decimal? _rateForecast;
        [DataMember]
        public Decimal? RateForecast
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

        /// <summary>
        /// Like UserTotalLast, it is set directly and is not recomputed when NbrRoomForecast or
        /// RateForecast change.
        /// </summary>
        private Decimal? _userTotalForecast;
        [DataMember]
        public Decimal? UserTotalForecast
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

        /// <summary>
        /// The KPI values are separate fields; nothing in this class derives them from the matching
        /// Forecast values or keeps them in step with those values.
        /// </summary>
        private Decimal? _nbrRoomForecastKPI;
        [DataMember]
        public Decimal? NbrRoomForecastKPI
        {
            get { return _nbrRoomForecastKPI; }
            set
            {
                if (!NbrRoomForecastKPI.Equals(value))
                {
                    _nbrRoomForecastKPI = value;
                    RaisePropertyChanged("NbrRoomForecastKPI");
                }
            }
        }

        private Decimal? _rateForecastKPI;
        [DataMember]
        public Decimal? RateForecastKPI
        {
            get { return _rateForecastKPI; }
            set
            {
                if (!RateForecastKPI.Equals(value))
                {
                    _rateForecastKPI = value;
                    RaisePropertyChanged("RateForecastKPI");
                }
            }
        }

        private Decimal? _userTotalForecastKPI;
        [DataMember]
        public Decimal? UserTotalForecastKPI
        {
            get { return _userTotalForecastKPI; }
            set
            {
                if (!UserTotalForecastKPI.Equals(value))
                {
                    _userTotalForecastKPI = value;
                    RaisePropertyChanged("UserTotalForecastKPI");
                }
            }
        }

        /// <summary>
        /// A plain label beside the KPI numbers; it carries no link to them beyond sharing the
        /// object.
        /// </summary>
        private String _kPITargetName;
        [DataMember]
        public String KPITargetName
        {
            get { return _kPITargetName; }
            set
            {
                if (!Object.ReferenceEquals(KPITargetName, value))
                {
                    _kPITargetName = value;
                    RaisePropertyChanged("KPITargetName");
                }
            }
        }

        /// <summary>
        /// The first of three Source strings with no ColumnNames constant; it still carries
        /// [DataMember], so it is serialized along with the rest.
        /// </summary>
        private String _spendLastSource;
        [DataMember]
        public String SpendLastSource
        {
            get { return _spendLastSource; }
            set
            {
                if (!Object.ReferenceEquals(SpendLastSource, value))
                {
                    _spendLastSource = value;
                    RaisePropertyChanged("SpendLastSource");
                }
            }
        }

        private String _spendBudgetSource;
        [DataMember]
        public String SpendBudgetSource
        {
            get { return _spendBudgetSource; }
            set
            {
                if (!Object.ReferenceEquals(SpendBudgetSource, value))
                {
                    _spendBudgetSource = value;
                    RaisePropertyChanged("SpendBudgetSource");
                }
            }
        }
        /// <summary>
        /// The third Source string, held in the same way as the other two; setting it does not
        /// touch SpendLastSource or SpendBudgetSource.
        /// </summary>
        private String _spendGMForecastSource;
        [DataMember]
        public String SpendGMForecastSource
        {
            get { return _spendGMForecastSource; }
            set
            {
                if (!Object.ReferenceEquals(SpendGMForecastSource, value))
                {
                    _spendGMForecastSource = value;
                    RaisePropertyChanged("SpendGMForecastSource");
                }
            }
        }

        private Decimal? _rateEstimateLast;
        [DataMember]
        public Decimal? RateEstimateLast
        {
            get { return _rateEstimateLast; }
            set
            {
                if (!RateEstimateLast.Equals(value))
                {
                    _rateEstimateLast = value;
                    RaisePropertyChanged("RateEstimateLast");
                }
            }
        }

        /// <summary>
        /// The four EstimatedSpend amounts (WO, F, B and E) each pair by name with an
        /// EstimatedSpend…Name string further down. No code here links an amount to its label.
        /// </summary>
        private Decimal? _estimatedSpendWO;
        [DataMember]
        public Decimal? EstimatedSpendWO
        {
            get { return _estimatedSpendWO; }
            set
            {
                if (!EstimatedSpendWO.Equals(value))
                {
                    _estimatedSpendWO = value;
                    RaisePropertyChanged("EstimatedSpendWO");
                }
            }
        }

        private Decimal? _estimatedSpendF;
        [DataMember]
        public Decimal? EstimatedSpendF
        {
            get { return _estimatedSpendF; }
            set
            {
                if (!EstimatedSpendF.Equals(value))
                {
                    _estimatedSpendF = value;
                    RaisePropertyChanged("EstimatedSpendF");
                }
            }
        }

        private Decimal? _estimatedSpendB;
        [DataMember]
        public Decimal? EstimatedSpendB
        {
            get { return _estimatedSpendB; }
            set
            {
                if (!EstimatedSpendB.Equals(value))
                {
                    _estimatedSpendB = value;
                    RaisePropertyChanged("EstimatedSpendB");
                }
            }
        }

        private Decimal? _estimatedSpendE;
        [DataMember]
        public Decimal? EstimatedSpendE
        {
            get { return _estimatedSpendE; }
            set
            {
                if (!EstimatedSpendE.Equals(value))
                {
                    _estimatedSpendE = value;
                    RaisePropertyChanged("EstimatedSpendE");
                }
            }
        }

        /// <summary>
        /// Label for EstimatedSpendWO; changing the amount leaves this string as it was, and the
        /// reverse is also true.
        /// </summary>
        private String _estimatedSpendWOName;
        [DataMember]
        public String EstimatedSpendWOName
        {
            get { return _estimatedSpendWOName; }
            set
            {
                if (!Object.ReferenceEquals(EstimatedSpendWOName, value))
                {
                    _estimatedSpendWOName = value;
                    RaisePropertyChanged("EstimatedSpendWOName");
                }
            }
        }

        private String _estimatedSpendFName;
        [DataMember]
        public String EstimatedSpendFName
        {
            get { return _estimatedSpendFName; }
            set
            {
                if (!Object.ReferenceEquals(EstimatedSpendFName, value))
                {
                    _estimatedSpendFName = value;
                    RaisePropertyChanged("EstimatedSpendFName");
                }
            }
        }

        private String _estimatedSpendBName;
        [DataMember]
        public String EstimatedSpendBName
        {
            get { return _estimatedSpendBName; }
            set
            {
                if (!Object.ReferenceEquals(EstimatedSpendBName, value))
                {
                    _estimatedSpendBName = value;
                    RaisePropertyChanged("EstimatedSpendBName");
                }
            }
        }
        private String _estimatedSpendEName;
        [DataMember]
        public String EstimatedSpendEName
        {
            get { return _estimatedSpendEName; }
            set
            {
                if (!Object.ReferenceEquals(EstimatedSpendEName, value))
                {
                    _estimatedSpendEName = value;
                    RaisePropertyChanged("EstimatedSpendEName");
                }
            }
        }
        /// <summary>
        /// DateStart and DateEnd are plain DateTime, not nullable, so an unset one reads as
        /// DateTime.MinValue rather than null. Nothing here checks that DateStart comes before
        /// DateEnd.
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

        /// <summary>
        /// Serialized like the data values, but no other setter here turns it on. It changes only
        /// when assigned directly, and then raises PropertyChanged for itself.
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

        /// <summary>
        /// The other setters do not read this flag, so assignments to them still store and notify
        /// while it is true.
        /// </summary>
        private bool _isReadOnly;
        [DataMember]
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (!IsReadOnly.Equals(value))
                {
                    _isReadOnly = value;
                    RaisePropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// Independent flag; assigning other properties neither sets nor clears it.
        /// </summary>
        private bool _isOriginal;
        [DataMember]
        public bool IsOriginal
        {
            get { return _isOriginal; }
            set
            {
                if (!IsOriginal.Equals(value))
                {
                    _isOriginal = value;
                    RaisePropertyChanged("IsOriginal");
                }
            }
        }
        /// <summary>
        /// Set apart from CaptureRate; changing one does not change or notify the other.
        /// </summary>
        private bool _showCaptureRate;
        [DataMember]
        public bool ShowCaptureRate
        {
            get { return _showCaptureRate; }
            set
            {
                if (!ShowCaptureRate.Equals(value))
                {
                    _showCaptureRate = value;
                    RaisePropertyChanged("ShowCaptureRate");
                }
            }
        }
        
        /// <summary>
        /// GuestsInHouse and ExternalWalkIns are whole-number Int32? values, unlike CaptureRate and
        /// ProjectedPersonNights, which are Decimal?. Arithmetic mixing them lifts to decimal? and
        /// gives null if any operand is null, for example null + 2.5m is null.
        /// </summary>
        private Int32 ?_guestsInHouse;
        [DataMember]
        public Int32? GuestsInHouse
        {
            get { return _guestsInHouse; }
            set
            {
                if (!GuestsInHouse.Equals(value))
                {
                    _guestsInHouse = value;
                    RaisePropertyChanged("GuestsInHouse");
                }
            }
        }
        
        /// <summary>
        /// No bounds and no scaling, so 0.35 and 35 are both kept exactly as given.
        /// </summary>
        private Decimal? _captureRate;
        [DataMember]
        public Decimal? CaptureRate
        {
            get { return _captureRate; }
            set
            {
                if (!CaptureRate.Equals(value))
                {
                    _captureRate = value;
                    RaisePropertyChanged("CaptureRate");
                }
            }
        }

        /// <summary>
        /// Backs ExternalWalkIns even though its spelling differs from the property's, so search
        /// for _externalWalkInse when tracing direct writes.
        /// </summary>
        private Int32 ?_externalWalkInse;
        [DataMember]
        public Int32 ?ExternalWalkIns
        {
            get { return _externalWalkInse; }
            set
            {
                if (!ExternalWalkIns.Equals(value))
                {
                    _externalWalkInse = value;
                    RaisePropertyChanged("ExternalWalkIns");
                }
            }
        }

        /// <summary>
        /// Stored as given; nothing here computes it from GuestsInHouse, ExternalWalkIns or
        /// CaptureRate.
        /// </summary>
        private Decimal? _projectedPersonNights;
        [DataMember]
        public Decimal? ProjectedPersonNights
        {
            get { return _projectedPersonNights; }
            set
            {
                if (!ProjectedPersonNights.Equals(value))
                {
                    _projectedPersonNights = value;
                    RaisePropertyChanged("ProjectedPersonNights");
                }
            }
        }

        private Decimal? _rmntLast;
        [DataMember]
        public Decimal? RmntLast
        {
            get { return _rmntLast; }
            set
            {
                if (!RmntLast.Equals(value))
                {
                    _rmntLast = value;
                    RaisePropertyChanged("RmntLast");
                }
            }
        }

        /// <summary>
        /// Last of the nullable decimals; like the rest, null to null raises nothing and null to a
        /// number raises once.
        /// </summary>
        private Decimal? _personNightLast;
        [DataMember]
        public Decimal? PersonNightLast
        {
            get { return _personNightLast; }
            set
            {
                if (!PersonNightLast.Equals(value))
                {
                    _personNightLast = value;
                    RaisePropertyChanged("PersonNightLast");
                }
            }
        }

        #endregion // Data Members

        #region INotifyPropertyChanged members

#pragma warning disable 067
        /// <summary>
        /// Not marked [DataMember], so subscribers are not serialized and a deserialized copy
        /// starts with no listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 067

        /// <summary>
        /// With no subscribers it returns without doing anything. Otherwise handlers run on the
        /// caller's thread before the setter that called it returns, and a derived class can
        /// override it because it is protected virtual.
        /// </summary>
        protected virtual void RaisePropertyChanged(String propertyName) { if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); } }

        #endregion // INotifyPropertyChanged members
    }

}
