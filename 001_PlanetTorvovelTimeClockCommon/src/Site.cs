/*
 * Holds the settings of one site as a serializable record: identity, names and rating,
 * working-hour limits, financial date ranges, mail and SMS settings, locale ids, and several
 * display or lookup values. Nearly every setter compares the new value with the current one and
 * raises a change notification only on a difference. Numbers, dates and nullables are compared by
 * value; strings, lists and objects are compared by reference. SiteId instead maps onto the base
 * RecordId. Two text properties wrap decimals for editing, DisplayNameWithStatus derives a label
 * from Name and IsLegacy, and SqlParameters sends a subset of the properties to the database.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Globalization;
using System;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Site : Record, IRecordStatus
    {
        /// <summary>
        /// Backing fields for the properties below; SqlParameters reads only some of them, and the
        /// rest are carried only by their DataMember properties.
        /// </summary>
        private int _organisationId;
        private string _name;
        private decimal? _starRating;
        private bool _isResort;
        private decimal _standardHoursPerWeek;
        private int _maximumShiftHours;
        private int _lengthOfBreak;
        private decimal _serverTimeOffset;
        private int _displayIndex;
        private DateTime _completeFinancialsDateStart;
        private DateTime _completeFinancialsDateEnd;
        private DateTime _completeFinancialsBudgetDateStart;
        private DateTime _completeFinancialsBudgetDateEnd;
        private bool _isLegacy;
        private string _abbreviatedName;
        private int _salesForecastSourceId;
        /// <summary>
        /// The SMS and mail values, including the passwords, are held and serialized like the other
        /// properties but are not included in SqlParameters.
        /// </summary>
        private string _sMSUsername;
        private string _sMSPassword;
        private string _mailServer;
        private int _mailPort;
        private string _mailUsername;
        private string _mailPassword;
        private string _mailSender;
        private bool _mailSSLRequired;
        private Guid _licenseKey;
        private int _countryId;
        private int _lcidGeneral;
        private int _lcidNumberFormat;
        private int _lcidDateFormat;
        private string _dateFormatMY;
        private int _layoutLevel;
        private string _miscAccountCode;
        /// <summary>
        /// Kept as a nullable date so an unset value stays null rather than DateTime.MinValue.
        /// </summary>
        private DateTime? _dateIndividualCodesStarted;
        private int _yieldOverbookingCount;
        /// <summary>
        /// From here down, the fields back values that SqlParameters does not write.
        /// </summary>
        private bool _canDelete;
        private bool _linkDepartments;
        private int _numberOfRooms;
        private List<SiteYieldLevel> _siteYieldLevelList;
        private ParameterSetValues _parameterSetValues;
        private bool _isChanged;
        private bool _isChecked;
        private string _countryName;
        private string _culture;
        private string _lcidGeneralName;
        private string _lcidNumberFormatName;
        private string _lcidDateFormatName;
        private int _dmForecastLocking;
        private decimal _inflationForecastSpend;

        /// <summary>
        /// Leaves every field at its default: null strings, list and objects, zero numbers,
        /// DateTime.MinValue dates and false flags.
        /// </summary>
        public Site()
        { }

        #region Public Static Methods

        /// <summary>
        /// Some constants, such as HotelId, CompanyName and TradingName, have no matching property
        /// in this class.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteID";
            public const string OrganisationId = "OrganisationID";
            public const string HotelId = "HotelID";
            public const string Name = "Name";
            public const string CompanyName = "CompanyName";
            public const string TradingName = "TradingName";
            public const string StarRating = "StarRating";
            public const string IsResort = "IsResort";
            public const string SystemDsn = "SystemDsn";
            public const string PropCode = "PropCode";
            public const string OldPropCode = "OldPropCode";
            public const string PosSiteId = "PosSiteID";
            public const string StandardHoursPerWeek = "StandardHoursPerWeek";
            public const string MaximumShiftHours = "MaximumShiftHours";
            public const string LengthOfBreak = "LengthOfBreak";
            public const string ServerTimeOffset = "ServerTimeOffset";
            public const string DisplayIndex = "DisplayIndex";
            public const string OnCostPercent = "OnCostPercent";
            public const string ABN = "ABN";
            public const string InvoiceTerms = "InvoiceTerms";
            public const string RemittanceAccountNumber = "RemittanceAccountNumber";
            public const string RemittanceBSB = "RemittanceBSB";
            public const string Address = "Address";
            public const string State = "State";
            public const string Postcode = "Postcode";
            public const string CompleteFinancialsDateStart = "CompleteFinancialsDateStart";
            public const string CompleteFinancialsDateEnd = "CompleteFinancialsDateEnd";
            public const string CompleteFinancialsBudgetDateStart = "CompleteFinancialsBudgetDateStart";
            public const string CompleteFinancialsBudgetDateEnd = "CompleteFinancialsBudgetDateEnd";
            public const string CompetitionPropName = "CompetitionPropName";
            public const string IsLegacy = "IsLegacy";
            public const string AbbreviatedName = "AbbreviatedName";
            public const string SalesForecastSourceId = "SalesForecastSourceId";
            public const string SMSUsername = "SMSUsername";
            public const string SMSPassword = "SMSPassword";
            public const string MailServer = "MailServer";
            public const string MailPort = "MailPort";
            public const string MailUsername = "MailUsername";
            public const string MailPassword = "MailPassword";
            public const string MailSender = "MailSender";
            public const string MailSSLRequired = "MailSSLRequired";
            public const string LicenseKey = "LicenseKey";
            public const string CountryId = "CountryId";
            public const string LcidGeneral = "LcidGeneral";
            public const string LcidNumberFormat = "LcidNumberFormat";
            public const string LcidDateFormat = "LcidDateFormat";
            public const string DateFormatMY = "DateFormatMY";
            public const string LayoutLevel = "LayoutLevel";
            public const string MiscAccountCode = "MiscAccountCode";
            public const string DateIndividualCodesStarted = "DateIndividualCodesStarted";
            public const string YieldOverbookingCount = "YieldOverbookingCount";
        }

        /// <summary>
        /// Constants for extra columns behind properties that SqlParameters does not write, such as
        /// CanDelete, CountryName and the locale display names; LinkDepartments, IsChanged and
        /// IsChecked have no constant here.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string CanDelete = "CanDelete";
            public const string NumberOfRooms = "NumberOfRooms";
            public const string CountryName = "CountryName";
            public const string Culture = "Culture";
            public const string LcidGeneralName = "LcidGeneralName";
            public const string LcidNumberFormatName = "LcidNumberFormatName";
            public const string LcidDateFormatName = "LcidDateFormatName";
            public const string DMForecastLocking = "DMForecastLocking";
            public const string InflationForecastSpend = "InflationForecastSpend";
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reads and writes the base RecordId rather than its own field, and raises SiteId on every
        /// assignment, even when the value is the same.
        /// </summary>
        [DataMember]
        public int SiteId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;

                RaisePropertyChanged("SiteId");
            }
        }

        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                // Int setters follow one compare-then-notify pattern: assigning the current value
                // is a no-op and raises nothing.
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        /// <summary>
        /// Compared by reference, so an equal string held in a different instance still replaces
        /// the field and raises the notification; every string property below behaves the same way.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Nullable comparison treats two nulls as equal and a null against a value as different,
        /// so clearing an already empty rating raises nothing.
        /// </summary>
        [DataMember]
        public decimal? StarRating
        {
            get { return _starRating; }
            set
            {
                if (!StarRating.Equals(value))
                {
                    _starRating = value;
                    RaisePropertyChanged("StarRating");
                }
            }
        }

        [DataMember]
        public bool IsResort
        {
            get { return _isResort; }
            set
            {
                if (!IsResort.Equals(value))
                {
                    _isResort = value;
                    RaisePropertyChanged("IsResort");
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so changing 38 to 38.00 raises no notification
        /// and keeps the stored value's scale.
        /// </summary>
        [DataMember]
        public decimal StandardHoursPerWeek
        {
            get { return _standardHoursPerWeek; }
            set
            {
                if (!StandardHoursPerWeek.Equals(value))
                {
                    _standardHoursPerWeek = value;
                    RaisePropertyChanged("StandardHoursPerWeek");
                }
            }
        }

        [DataMember]
        public int MaximumShiftHours
        {
            get { return _maximumShiftHours; }
            set
            {
                if (!MaximumShiftHours.Equals(value))
                {
                    _maximumShiftHours = value;
                    RaisePropertyChanged("MaximumShiftHours");
                }
            }
        }

        [DataMember]
        public int LengthOfBreak
        {
            get { return _lengthOfBreak; }
            set
            {
                if (!LengthOfBreak.Equals(value))
                {
                    _lengthOfBreak = value;
                    RaisePropertyChanged("LengthOfBreak");
                }
            }
        }

        /// <summary>
        /// Also written through ServerTimeOffsetText, whose setter relies on this equality check to
        /// detect changes.
        /// </summary>
        [DataMember]
        public decimal ServerTimeOffset
        {
            get { return _serverTimeOffset; }
            set
            {
                if (!ServerTimeOffset.Equals(value))
                {
                    _serverTimeOffset = value;
                    RaisePropertyChanged("ServerTimeOffset");
                }
            }
        }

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

        /// <summary>
        /// DateTime.Equals compares ticks only, so a value that differs just in Kind counts as
        /// equal and is not stored; the other three date setters behave the same way.
        /// </summary>
        [DataMember]
        public DateTime CompleteFinancialsDateStart
        {
            get { return _completeFinancialsDateStart; }
            set
            {
                if (!CompleteFinancialsDateStart.Equals(value))
                {
                    _completeFinancialsDateStart = value;
                    RaisePropertyChanged("CompleteFinancialsDateStart");
                }
            }
        }

        [DataMember]
        public DateTime CompleteFinancialsDateEnd
        {
            get { return _completeFinancialsDateEnd; }
            set
            {
                if (!CompleteFinancialsDateEnd.Equals(value))
                {
                    _completeFinancialsDateEnd = value;
                    RaisePropertyChanged("CompleteFinancialsDateEnd");
                }
            }
        }

        [DataMember]
        public DateTime CompleteFinancialsBudgetDateStart
        {
            get { return _completeFinancialsBudgetDateStart; }
            set
            {
                if (!CompleteFinancialsBudgetDateStart.Equals(value))
                {
                    _completeFinancialsBudgetDateStart = value;
                    RaisePropertyChanged("CompleteFinancialsBudgetDateStart");
                }
            }
        }

        [DataMember]
        public DateTime CompleteFinancialsBudgetDateEnd
        {
            get { return _completeFinancialsBudgetDateEnd; }
            set
            {
                if (!CompleteFinancialsBudgetDateEnd.Equals(value))
                {
                    _completeFinancialsBudgetDateEnd = value;
                    RaisePropertyChanged("CompleteFinancialsBudgetDateEnd");
                }
            }
        }

        /// <summary>
        /// Drives DisplayNameWithStatus, but setting it raises only IsLegacy; no notification is
        /// raised for DisplayNameWithStatus.
        /// </summary>
        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        [DataMember]
        public string AbbreviatedName
        {
            get { return _abbreviatedName; }
            set
            {
                if (!ReferenceEquals(AbbreviatedName, value))
                {
                    _abbreviatedName = value;
                    RaisePropertyChanged("AbbreviatedName");
                }
            }
        }

        [DataMember]
        public int SalesForecastSourceId
        {
            get { return _salesForecastSourceId; }
            set
            {
                if (!SalesForecastSourceId.Equals(value))
                {
                    _salesForecastSourceId = value;
                    RaisePropertyChanged("SalesForecastSourceId");
                }
            }
        }

        [DataMember]
        public string SMSUsername
        {
            get { return _sMSUsername; }
            set
            {
                if (!ReferenceEquals(SMSUsername, value))
                {
                    _sMSUsername = value;
                    RaisePropertyChanged("SMSUsername");
                }
            }
        }

        [DataMember]
        public string SMSPassword
        {
            get { return _sMSPassword; }
            set
            {
                if (!ReferenceEquals(SMSPassword, value))
                {
                    _sMSPassword = value;
                    RaisePropertyChanged("SMSPassword");
                }
            }
        }

        [DataMember]
        public string MailServer
        {
            get { return _mailServer; }
            set
            {
                if (!ReferenceEquals(MailServer, value))
                {
                    _mailServer = value;
                    RaisePropertyChanged("MailServer");
                }
            }
        }

        /// <summary>
        /// Zero until assigned, like the other int settings; the setter checks no range.
        /// </summary>
        [DataMember]
        public int MailPort
        {
            get { return _mailPort; }
            set
            {
                if (!MailPort.Equals(value))
                {
                    _mailPort = value;
                    RaisePropertyChanged("MailPort");
                }
            }
        }

        [DataMember]
        public string MailUsername
        {
            get { return _mailUsername; }
            set
            {
                if (!ReferenceEquals(MailUsername, value))
                {
                    _mailUsername = value;
                    RaisePropertyChanged("MailUsername");
                }
            }
        }

        [DataMember]
        public string MailPassword
        {
            get { return _mailPassword; }
            set
            {
                if (!ReferenceEquals(MailPassword, value))
                {
                    _mailPassword = value;
                    RaisePropertyChanged("MailPassword");
                }
            }
        }

        [DataMember]
        public string MailSender
        {
            get { return _mailSender; }
            set
            {
                if (!ReferenceEquals(MailSender, value))
                {
                    _mailSender = value;
                    RaisePropertyChanged("MailSender");
                }
            }
        }

        [DataMember]
        public bool MailSSLRequired
        {
            get { return _mailSSLRequired; }
            set
            {
                if (!MailSSLRequired.Equals(value))
                {
                    _mailSSLRequired = value;
                    RaisePropertyChanged("MailSSLRequired");
                }
            }
        }

        /// <summary>
        /// Compared with Guid.Equals, so only a different key value raises the notification; it is
        /// one of the values SqlParameters sends.
        /// </summary>
        [DataMember]
        public Guid LicenseKey
        {
            get { return _licenseKey; }
            set
            {
                if (!LicenseKey.Equals(value))
                {
                    _licenseKey = value;
                    RaisePropertyChanged("LicenseKey");
                }
            }
        }

        [DataMember]
        public int CountryId
        {
            get { return _countryId; }
            set
            {
                if (!CountryId.Equals(value))
                {
                    _countryId = value;
                    RaisePropertyChanged("CountryId");
                }
            }
        }

        /// <summary>
        /// The three Lcid ids are stored as plain ints without validation; the matching Name
        /// properties further down are separate fields and are not derived from these.
        /// </summary>
        [DataMember]
        public int LcidGeneral
        {
            get { return _lcidGeneral; }
            set
            {
                if (!LcidGeneral.Equals(value))
                {
                    _lcidGeneral = value;
                    RaisePropertyChanged("LcidGeneral");
                }
            }
        }

        [DataMember]
        public int LcidNumberFormat
        {
            get { return _lcidNumberFormat; }
            set
            {
                if (!LcidNumberFormat.Equals(value))
                {
                    _lcidNumberFormat = value;
                    RaisePropertyChanged("LcidNumberFormat");
                }
            }
        }

        [DataMember]
        public int LcidDateFormat
        {
            get { return _lcidDateFormat; }
            set
            {
                if (!LcidDateFormat.Equals(value))
                {
                    _lcidDateFormat = value;
                    RaisePropertyChanged("LcidDateFormat");
                }
            }
        }

        [DataMember]
        public string DateFormatMY
        {
            get { return _dateFormatMY; }
            set
            {
                if (!ReferenceEquals(DateFormatMY, value))
                {
                    _dateFormatMY = value;
                    RaisePropertyChanged("DateFormatMY");
                }
            }
        }

        [DataMember]
        public int LayoutLevel
        {
            get { return _layoutLevel; }
            set
            {
                if (!LayoutLevel.Equals(value))
                {
                    _layoutLevel = value;
                    RaisePropertyChanged("LayoutLevel");
                }
            }
        }

        [DataMember]
        public string MiscAccountCode
        {
            get { return _miscAccountCode; }
            set
            {
                if (!ReferenceEquals(MiscAccountCode, value))
                {
                    _miscAccountCode = value;
                    RaisePropertyChanged("MiscAccountCode");
                }
            }
        }

        /// <summary>
        /// Compared by value, so null against null raises nothing; serialized, but not passed to
        /// SqlParameters.
        /// </summary>
        [DataMember]
        public DateTime? DateIndividualCodesStarted
        {
            get { return _dateIndividualCodesStarted; }
            set
            {
                if (!DateIndividualCodesStarted.Equals(value))
                {
                    _dateIndividualCodesStarted = value;
                    RaisePropertyChanged("DateIndividualCodesStarted");
                }
            }
        }

        [DataMember]
        public int YieldOverbookingCount
        {
            get { return _yieldOverbookingCount; }
            set
            {
                if (!YieldOverbookingCount.Equals(value))
                {
                    _yieldOverbookingCount = value;
                    RaisePropertyChanged("YieldOverbookingCount");
                }
            }
        }

        /// <summary>
        /// Each property from here to the end has a constant in ColumnNamesExtended or none at all;
        /// SqlParameters writes none of them.
        /// </summary>
        [DataMember]
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                if (!CanDelete.Equals(value))
                {
                    _canDelete = value;
                    RaisePropertyChanged("CanDelete");
                }
            }
        }

        [DataMember]
        public bool LinkDepartments
        {
            get { return _linkDepartments; }
            set
            {
                if (!LinkDepartments.Equals(value))
                {
                    _linkDepartments = value;
                    RaisePropertyChanged("LinkDepartments");
                }
            }
        }

        [DataMember]
        public int NumberOfRooms
        {
            get { return _numberOfRooms; }
            set
            {
                if (!NumberOfRooms.Equals(value))
                {
                    _numberOfRooms = value;
                    RaisePropertyChanged("NumberOfRooms");
                }
            }
        }

        /// <summary>
        /// The text form of StandardHoursPerWeek. Reading and writing use the same scale.
        /// </summary>
        [DataMember]
        public string StandardHoursPerWeekText
        {
            // Formats with the standard F specifier under the current culture, using that
            // culture's decimal digits and separator: 38 gives 38.00 under en-US and 38,00 under
            // de-DE.
            get
            {
                return StandardHoursPerWeek.ToString("F", CultureInfo.CurrentCulture);
            }

            // Routes through StandardHoursPerWeek, so a notification is raised for
            // StandardHoursPerWeek when the value changes, but never for StandardHoursPerWeekText
            // itself.
            set
            {
                // The parsed number is stored unscaled, so the text "38.00" sets 38.00 hours.
                // The result depends on how Utilities.ToDecimal handles empty or non-numeric text.
                StandardHoursPerWeek = Utilities.ToDecimal(value);
            }
        }

        /// <summary>
        /// The text form of ServerTimeOffset. As with StandardHoursPerWeekText, no scaling is
        /// applied, so "9.5" sets 9.5.
        /// </summary>
        [DataMember]
        public string ServerTimeOffsetText
        {
            // Uses the same F formatting as StandardHoursPerWeekText, so an offset of 9.5 reads
            // back as 9.50 under en-US.
            get
            {
                return ServerTimeOffset.ToString("F", CultureInfo.CurrentCulture);
            }

            set
            {
                // Goes through the ServerTimeOffset equality check, so text that parses to the
                // stored value, such as 9.50 when 9.5 is held, changes nothing and raises nothing.
                ServerTimeOffset = Utilities.ToDecimal(value);
            }
        }

        /// <summary>
        /// Recomputed from Name and IsLegacy on each read; the empty setter ignores assigned
        /// values.
        /// </summary>
        [DataMember]
        public string DisplayNameWithStatus
        {
            get
            {
                // A legacy site named Harbour shows as Harbour (Inactive); with a null Name the
                // result is just the suffix, because string concatenation treats null as empty.
                if (IsLegacy == true)
                {
                    return Name + " (Inactive)";
                }
                else
                {
                    return Name;
                }
            }
            set { }
        }

        /// <summary>
        /// Returns the held list itself, not a copy, so callers that add or remove items change
        /// this site's list without raising any notification.
        /// </summary>
        [DataMember]
        public List<SiteYieldLevel> SiteYieldLevelList
        {
            get
            {
                return _siteYieldLevelList;
            }
            set
            {
                if (!ReferenceEquals(SiteYieldLevelList, value))
                {
                    _siteYieldLevelList = value;
                    RaisePropertyChanged("SiteYieldLevelList");
                }
            }
        }

        /// <summary>
        /// Reference comparison only: assigning the same instance again after editing it raises
        /// nothing; only a different instance replaces the field.
        /// </summary>
        [DataMember]
        public ParameterSetValues ParameterSetValues
        {
            get { return _parameterSetValues; }
            set
            {
                if (!ReferenceEquals(ParameterSetValues, value))
                {
                    _parameterSetValues = value;
                    RaisePropertyChanged("ParameterSetValues");
                }
            }
        }

        /// <summary>
        /// IsChanged and IsChecked are plain flags with change notification; within this class only
        /// their own accessors read or set them.
        /// </summary>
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

        [DataMember]
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (!IsChecked.Equals(value))
                {
                    _isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// Held separately from CountryId; changing CountryId leaves this name as it was until it
        /// is set too.
        /// </summary>
        [DataMember]
        public string CountryName
        {
            get { return _countryName; }
            set
            {
                if (!ReferenceEquals(CountryName, value))
                {
                    _countryName = value;
                    RaisePropertyChanged("CountryName");
                }
            }
        }

        /// <summary>
        /// Stored as a string only; StandardHoursPerWeekText and ServerTimeOffsetText format with
        /// CultureInfo.CurrentCulture, not with this value.
        /// </summary>
        [DataMember]
        public string Culture
        {
            get { return _culture; }
            set
            {
                if (!ReferenceEquals(Culture, value))
                {
                    _culture = value;
                    RaisePropertyChanged("Culture");
                }
            }
        }

        /// <summary>
        /// A display name kept alongside LcidGeneral; changing LcidGeneral does not update it, so
        /// the two can differ until both are assigned.
        /// </summary>
        [DataMember]
        public string LcidGeneralName
        {
            get { return _lcidGeneralName; }
            set
            {
                if (!ReferenceEquals(LcidGeneralName, value))
                {
                    _lcidGeneralName = value;
                    RaisePropertyChanged("LcidGeneralName");
                }
            }
        }

        [DataMember]
        public string LcidNumberFormatName
        {
            get { return _lcidNumberFormatName; }
            set
            {
                if (!ReferenceEquals(LcidNumberFormatName, value))
                {
                    _lcidNumberFormatName = value;
                    RaisePropertyChanged("LcidNumberFormatName");
                }
            }
        }

        [DataMember]
        public string LcidDateFormatName
        {
            get { return _lcidDateFormatName; }
            set
            {
                if (!ReferenceEquals(LcidDateFormatName, value))
                {
                    _lcidDateFormatName = value;
                    RaisePropertyChanged("LcidDateFormatName");
                }
            }
        }

        /// <summary>
        /// Stored as a plain int with the usual compare-then-notify setter; SqlParameters does not
        /// send it.
        /// </summary>
        [DataMember]
        public int DMForecastLocking
        {
            get { return _dmForecastLocking; }
            set
            {
                if (!DMForecastLocking.Equals(value))
                {
                    _dmForecastLocking = value;
                    RaisePropertyChanged("DMForecastLocking");
                }
            }
        }

        /// <summary>
        /// Decimal equality means scale-only differences, such as 2.5 against 2.50, raise no
        /// notification and keep the stored scale.
        /// </summary>
        [DataMember]
        public decimal InflationForecastSpend
        {
            get { return _inflationForecastSpend; }
            set
            {
                if (!InflationForecastSpend.Equals(value))
                {
                    _inflationForecastSpend = value;
                    RaisePropertyChanged("InflationForecastSpend");
                }
            }
        }

        #endregion

        #region Base Class Method Overrides

        /// <summary>
        /// Builds the parameter array in a fixed order: SiteID goes through
        /// MakeInputOutputParameter with NullableRecordId, every other entry is an input parameter
        /// built from its property getter, and the mail, SMS and extended properties are left out.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter("SiteID", NullableRecordId),
                Utilities.MakeInputParameter("OrganisationID", OrganisationId),
                Utilities.MakeInputParameter("Name", Name),
                Utilities.MakeInputParameter("StarRating", StarRating),
                Utilities.MakeInputParameter("IsResort", IsResort),
                Utilities.MakeInputParameter("StandardHoursPerWeek", StandardHoursPerWeek),
                Utilities.MakeInputParameter("MaximumShiftHours", MaximumShiftHours),
                Utilities.MakeInputParameter("LengthOfBreak", LengthOfBreak),
                Utilities.MakeInputParameter("ServerTimeOffset", ServerTimeOffset),
                Utilities.MakeInputParameter("DisplayIndex", DisplayIndex),
                Utilities.MakeInputParameter("CompleteFinancialsDateStart", CompleteFinancialsDateStart),
                Utilities.MakeInputParameter("CompleteFinancialsDateEnd", CompleteFinancialsDateEnd),
                Utilities.MakeInputParameter("CompleteFinancialsBudgetDateStart", CompleteFinancialsBudgetDateStart),
                Utilities.MakeInputParameter("CompleteFinancialsBudgetDateEnd", CompleteFinancialsBudgetDateEnd),
                Utilities.MakeInputParameter("IsLegacy", IsLegacy),
                Utilities.MakeInputParameter("AbbreviatedName", AbbreviatedName),
                Utilities.MakeInputParameter("SalesForecastSourceId", SalesForecastSourceId),
                Utilities.MakeInputParameter("LicenseKey", LicenseKey),
                Utilities.MakeInputParameter("CountryId", CountryId),
                Utilities.MakeInputParameter("LcidGeneral", LcidGeneral),
                Utilities.MakeInputParameter("LcidNumberFormat", LcidNumberFormat),
                Utilities.MakeInputParameter("LcidDateFormat", LcidDateFormat),
                Utilities.MakeInputParameter("DateFormatMY", DateFormatMY),
                Utilities.MakeInputParameter("LayoutLevel", LayoutLevel),
                Utilities.MakeInputParameter("MiscAccountCode", MiscAccountCode),
                Utilities.MakeInputParameter("YieldOverbookingCount", YieldOverbookingCount)
            };
        }

        #endregion
    }
}
