/*
 * Holds one employee's record as a serializable data contract, tells listeners about each change,
 * and turns the values into SQL input parameters for a database command. Each public property
 * wraps a private backing field. Its setter compares the new value with the current one, stores it
 * only if it differs, then calls RaisePropertyChanged with the property's name so bound views can
 * refresh. SqlParameters reads the properties at the moment it is called and pairs each value with
 * a name from the nested ColumnNames class through Utilities.MakeInputParameter, so the properties
 * should be set before it is called.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// DataContract means a DataContractSerializer carries only the [DataMember] properties below;
    /// the PropertyChanged event is not a data member, so subscribers never travel with a
    /// serialized copy.
    /// </summary>
    [DataContract]
    public class EmployeeDetails : INotifyPropertyChanged
    {
        /// <summary>
        /// Constants that match database table columns.
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// The same string becomes the parameter name in SqlParameters, so changing a value
            /// here also renames the parameter the command receives, and it must stay matched on
            /// the database side.
            /// </summary>
            public const string EmployeeId = "EmployeeID";
            public const string FirstName = "FirstName";
            public const string UserId = "UserID";
            public const string StandardHoursPerWeek = "StandardHoursPerWeek";
            public const string IsLegacy = "IsLegacy";
            public const string LastName = "LastName";
            public const string Address1 = "Address1";
            public const string Address2 = "Address2";
            public const string City = "City";
            public const string State = "State";
            public const string Postcode = "Postcode";
            public const string Mobile = "Mobile";
            public const string DOB = "DOB";
            public const string Sex = "Sex";
            public const string JobTitle = "JobTitle";
            public const string DateHired = "DateHired";
            public const string DateTerminated = "DateTerminated";
            public const string SuperannuationFund = "SuperannuationFund";
            public const string SuperannuationFundNumber = "SuperannuationFundNumber";
            public const string BankAccountNumber = "BankAccountNumber";
            public const string BSB = "BSB";
            public const string TaxFileNumber = "TaxFileNumber";
            public const string ContactFirstName = "ContactFirstName";
            public const string ContactLastName = "ContactLastName";
            public const string ContactAddress1 = "ContactAddress1";
            public const string ContactAddress2 = "ContactAddress2";
            public const string ContactCity = "ContactCity";
            public const string ContactState = "ContactState";
            public const string ContactPostcode = "ContactPostcode";
            public const string ContactPhone = "ContactPhone";
            public const string ContractReceived = "ContractReceived";
            public const string TaxDetailsReceived = "TaxDetailsReceived";
            public const string FirstAidCert = "FirstAidCert";
            public const string RSABadge = "RSABadge";
            public const string LastReviewDate = "LastReviewDate";
            public const string NextReviewDate = "NextReviewDate";
            public const string ContractExpiry = "ContractExpiry";
            public const string VisaStatus = "VisaStatus";
            public const string EmailAddress = "EmailAddress";
            public const string CountryId = "CountryId";
            public const string CountryName = "CountryName";
            public const string ContactCountryId = "ContactCountryId";
            public const string ContactCountryName = "ContactCountryName";
            public const string EmergencyNote = "EmergencyNote";
            public const string JobRoleId = "JobRoleId";
            public const string JobRole = "JobRole";
            public const string BirthCountryId = "BirthCountryId";
            public const string BirthCountryName = "BirthCountryName";
            public const string FluentLanguageIds = "FluentLanguageIds";
        }


        /// <summary>
        /// Builds one input parameter for 40 of the 49 names in ColumnNames. The superannuation,
        /// bank account, BSB and tax file fields, LastReviewDate and the three country-name
        /// properties have no entry, so values set on them are not sent through this array.
        /// EmployeeId is a plain input, so no value comes back into it. Example: a fresh instance
        /// with only FirstName set to "Ann" still yields all 40 parameters, with 0 passed for
        /// EmployeeId and StandardHoursPerWeek, false for the bools and null for the other strings
        /// and nullables.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            // Each parameter carries its own name, so binding by name does not depend on this
            // order, which follows ColumnNames except that LastName comes before UserId. The
            // values are read now, so a later property change needs a fresh call.
            return new []
            {
                Utilities.MakeInputParameter(ColumnNames.EmployeeId, EmployeeId),
                Utilities.MakeInputParameter(ColumnNames.FirstName, FirstName),
                Utilities.MakeInputParameter(ColumnNames.LastName, LastName),
                Utilities.MakeInputParameter(ColumnNames.UserId, UserId),
                Utilities.MakeInputParameter(ColumnNames.StandardHoursPerWeek, StandardHoursPerWeek),
                Utilities.MakeInputParameter(ColumnNames.IsLegacy, IsLegacy),
                Utilities.MakeInputParameter(ColumnNames.Address1, Address1),
                Utilities.MakeInputParameter(ColumnNames.Address2, Address2),
                Utilities.MakeInputParameter(ColumnNames.City, City),
                Utilities.MakeInputParameter(ColumnNames.State, State),
                Utilities.MakeInputParameter(ColumnNames.Postcode, Postcode),
                Utilities.MakeInputParameter(ColumnNames.Mobile, Mobile),
                Utilities.MakeInputParameter(ColumnNames.DOB, DOB),
                Utilities.MakeInputParameter(ColumnNames.Sex, Sex),
                Utilities.MakeInputParameter(ColumnNames.JobTitle, JobTitle),
                Utilities.MakeInputParameter(ColumnNames.DateHired, DateHired),
                Utilities.MakeInputParameter(ColumnNames.DateTerminated, DateTerminated),
                Utilities.MakeInputParameter(ColumnNames.ContactFirstName, ContactFirstName),
                Utilities.MakeInputParameter(ColumnNames.ContactLastName, ContactLastName),
                Utilities.MakeInputParameter(ColumnNames.ContactAddress1, ContactAddress1),
                Utilities.MakeInputParameter(ColumnNames.ContactAddress2, ContactAddress2),
                Utilities.MakeInputParameter(ColumnNames.ContactCity, ContactCity),
                Utilities.MakeInputParameter(ColumnNames.ContactState,ContactState),
                Utilities.MakeInputParameter(ColumnNames.ContactPostcode,ContactPostcode),
                Utilities.MakeInputParameter(ColumnNames.ContactPhone,ContactPhone),
                Utilities.MakeInputParameter(ColumnNames.ContractReceived,ContractReceived),
                Utilities.MakeInputParameter(ColumnNames.TaxDetailsReceived, TaxDetailsReceived),
                Utilities.MakeInputParameter(ColumnNames.FirstAidCert,FirstAidCert),
                Utilities.MakeInputParameter(ColumnNames.RSABadge,RSABadge),
                Utilities.MakeInputParameter(ColumnNames.NextReviewDate, NextReviewDate),
                Utilities.MakeInputParameter(ColumnNames.ContractExpiry, ContractExpiry),
                Utilities.MakeInputParameter(ColumnNames.VisaStatus, VisaStatus),
                Utilities.MakeInputParameter(ColumnNames.EmailAddress, EmailAddress),
                Utilities.MakeInputParameter(ColumnNames.CountryId, CountryId),
                Utilities.MakeInputParameter(ColumnNames.ContactCountryId, ContactCountryId),
                Utilities.MakeInputParameter(ColumnNames.EmergencyNote, EmergencyNote),
                Utilities.MakeInputParameter(ColumnNames.JobRoleId, JobRoleId),
                Utilities.MakeInputParameter(ColumnNames.JobRole, JobRole),
                Utilities.MakeInputParameter(ColumnNames.BirthCountryId, BirthCountryId),
                Utilities.MakeInputParameter(ColumnNames.FluentLanguageIds, FluentLanguageIds)
            };
        }

        #region Fields

        /// <summary>
        /// Backing fields start at their type defaults, so a new instance has EmployeeId 0,
        /// StandardHoursPerWeek 0, every bool false and every string and nullable value null.
        /// </summary>
        private int _employeeId;
        private string _firstName;
        private string _lastName;
        private Guid? _userId;
        private decimal _standardHoursPerWeek;
        private bool _isLegacy;
        private string _address1;
        private string _address2;
        private string _city;
        private int? _state;
        private string _postcode;
        private string _mobile;
        private DateTime? _dOB;
        private int? _sex;
        private string _jobTitle;
        private DateTime? _dateHired;
        private DateTime? _dateTerminated;
        private string _superannuationFund;
        private string _superannuationFundNumber;
        private string _bankAccountNumber;
        private string _bSB;
        private string _taxFileNumber;
        private string _contactFirstName;
        private string _contactLastName;
        private string _contactAddress1;
        private string _contactAddress2;
        private string _contactCity;
        private int? _contactState;
        private string _contactPostcode;
        private string _contactPhone;
        private bool _contractReceived;
        private bool _taxDetailsReceived;
        private bool _firstAidCert;
        private bool _rSABadge;
        private DateTime? _lastReviewDate;
        private DateTime? _nextReviewDate;
        private DateTime? _contractExpiry;
        /// <summary>
        /// VisaStatus has no null state, so until it is assigned it holds 0 and SqlParameters
        /// passes 0 for it.
        /// </summary>
        private int _visaStatus;
        private string _emailAddress;
        /// <summary>
        /// CountryId and ContactCountryId are non-nullable and default to 0, while BirthCountryId
        /// and JobRoleId are nullable, so only the latter can hold null to mean "not set".
        /// </summary>
        private int _countryId;
        private string _countryName;
        private int _contactCountryId;
        private string _contactCountryName;
        private string _emergencyNote;
        private int? _jobRoleId;
        private string _jobRole;
        private int? _birthCountryId;
        private string _birthCountryName;
        /// <summary>
        /// FluentLanguageIds is held as one string and is passed to SqlParameters as a single
        /// value.
        /// </summary>
        private string _fluentLanguageIds;
        #endregion

        #region Properties

        /// <summary>
        /// Every property below has the same shape. The setter compares against the current value
        /// through the getter and returns early when they are equal, so no event fires. Otherwise
        /// it stores the value and raises PropertyChanged. Value-type and nullable properties use
        /// Equals, which compares values, so a nullable that is null and is set to null again
        /// counts as equal.
        /// </summary>
        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // Example: with EmployeeId 7, assigning 7 returns here with no event; assigning 8
                // stores 8 and raises one PropertyChanged for "EmployeeId".
                if (EmployeeId.Equals(value)) return;

                _employeeId = value;
                // The string must match the property name exactly because binding listeners match
                // on it; renaming the property without updating this literal leaves bound views
                // stale.
                RaisePropertyChanged("EmployeeId");
            }
        }

        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // String properties compare by reference, not by content. Assigning a different
                // string instance with the same text, such as one built at run time, still stores
                // it and raises PropertyChanged. Re-assigning the same instance, or null over
                // null, does not.
                if (ReferenceEquals(FirstName, value)) return;

                _firstName = value;
                RaisePropertyChanged("FirstName");
            }
        }

        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (ReferenceEquals(LastName, value)) return;

                _lastName = value;
                RaisePropertyChanged("LastName");
            }
        }

        [DataMember]
        public Guid? UserId
        {
            get { return _userId; }
            set
            {
                // Guid? compares by value, so null over null and an equal Guid both return early.
                if (UserId.Equals(value)) return;

                _userId = value;
                RaisePropertyChanged("UserId");
            }
        }

        [DataMember]
        public decimal StandardHoursPerWeek
        {
            get { return _standardHoursPerWeek; }
            set
            {
                // Decimal equality ignores trailing zeros. With 38m stored, assigning 38.0m
                // returns here with no event, and the field keeps 38m rather than 38.0m.
                if (StandardHoursPerWeek.Equals(value)) return;

                _standardHoursPerWeek = value;
                RaisePropertyChanged("StandardHoursPerWeek");
            }
        }

        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (IsLegacy.Equals(value)) return;

                _isLegacy = value;
                RaisePropertyChanged("IsLegacy");
            }
        }

        [DataMember]
        public string Address1
        {
            get { return _address1; }
            set
            {
                if (ReferenceEquals(Address1, value)) return;

                _address1 = value;
                RaisePropertyChanged("Address1");
            }
        }

        [DataMember]
        public string Address2
        {
            get { return _address2; }
            set
            {
                if (ReferenceEquals(Address2, value)) return;

                _address2 = value;
                RaisePropertyChanged("Address2");
            }
        }

        [DataMember]
        public string City
        {
            get { return _city; }
            set
            {
                if (ReferenceEquals(City, value)) return;

                _city = value;
                RaisePropertyChanged("City");
            }
        }

        [DataMember]
        public int? State
        {
            get { return _state; }
            set
            {
                // State is stored as an int?, not text; null and a number are distinct, so moving
                // from null to 0 raises the event.
                if (State.Equals(value)) return;

                _state = value;
                RaisePropertyChanged("State");
            }
        }

        [DataMember]
        public string Postcode
        {
            get { return _postcode; }
            set
            {
                if (ReferenceEquals(Postcode, value)) return;

                _postcode = value;
                RaisePropertyChanged("Postcode");
            }
        }

        [DataMember]
        public string Mobile
        {
            get { return _mobile; }
            set
            {
                if (ReferenceEquals(Mobile, value)) return;

                _mobile = value;
                RaisePropertyChanged("Mobile");
            }
        }

        [DataMember]
        public DateTime? DOB
        {
            get { return _dOB; }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so the same clock time
                // assigned with a different DateTimeKind returns here and the old Kind is kept.
                if (DOB.Equals(value)) return;

                _dOB = value;
                RaisePropertyChanged("DOB");
            }
        }

        [DataMember]
        public int? Sex
        {
            get { return _sex; }
            set
            {
                if (Sex.Equals(value)) return;

                _sex = value;
                RaisePropertyChanged("Sex");
            }
        }

        [DataMember]
        public string JobTitle
        {
            get { return _jobTitle; }
            set
            {
                if (ReferenceEquals(JobTitle, value)) return;

                _jobTitle = value;
                RaisePropertyChanged("JobTitle");
            }
        }

        [DataMember]
        public DateTime? DateHired
        {
            get { return _dateHired; }
            set
            {
                if (DateHired.Equals(value)) return;

                _dateHired = value;
                RaisePropertyChanged("DateHired");
            }
        }

        [DataMember]
        public DateTime? DateTerminated
        {
            get { return _dateTerminated; }
            set
            {
                // Nothing here checks DateTerminated against DateHired; any pair, including a
                // termination earlier than the hire date, is stored and sent as given.
                if (DateTerminated.Equals(value)) return;

                _dateTerminated = value;
                RaisePropertyChanged("DateTerminated");
            }
        }

        [DataMember]
        public string SuperannuationFund
        {
            get { return _superannuationFund; }
            set
            {
                if (ReferenceEquals(SuperannuationFund, value)) return;

                _superannuationFund = value;
                RaisePropertyChanged("SuperannuationFund");
            }
        }

        [DataMember]
        public string SuperannuationFundNumber
        {
            get { return _superannuationFundNumber; }
            set
            {
                if (ReferenceEquals(SuperannuationFundNumber, value)) return;

                _superannuationFundNumber = value;
                RaisePropertyChanged("SuperannuationFundNumber");
            }
        }

        [DataMember]
        public string BankAccountNumber
        {
            get { return _bankAccountNumber; }
            set
            {
                if (ReferenceEquals(BankAccountNumber, value)) return;

                _bankAccountNumber = value;
                RaisePropertyChanged("BankAccountNumber");
            }
        }

        [DataMember]
        public string BSB
        {
            get { return _bSB; }
            set
            {
                if (ReferenceEquals(BSB, value)) return;

                _bSB = value;
                RaisePropertyChanged("BSB");
            }
        }

        [DataMember]
        public string TaxFileNumber
        {
            get { return _taxFileNumber; }
            set
            {
                if (ReferenceEquals(TaxFileNumber, value)) return;

                _taxFileNumber = value;
                RaisePropertyChanged("TaxFileNumber");
            }
        }

        [DataMember]
        public string ContactFirstName
        {
            get { return _contactFirstName; }
            set
            {
                if (ReferenceEquals(ContactFirstName, value)) return;

                _contactFirstName = value;
                RaisePropertyChanged("ContactFirstName");
            }
        }

        [DataMember]
        public string ContactLastName
        {
            get { return _contactLastName; }
            set
            {
                if (ReferenceEquals(ContactLastName, value)) return;

                _contactLastName = value;
                RaisePropertyChanged("ContactLastName");
            }
        }

        [DataMember]
        public string ContactAddress1
        {
            get { return _contactAddress1; }
            set
            {
                if (ReferenceEquals(ContactAddress1, value)) return;

                _contactAddress1 = value;
                RaisePropertyChanged("ContactAddress1");
            }
        }

        [DataMember]
        public string ContactAddress2
        {
            get { return _contactAddress2; }
            set
            {
                if (ReferenceEquals(ContactAddress2, value)) return;

                _contactAddress2 = value;
                RaisePropertyChanged("ContactAddress2");
            }
        }

        [DataMember]
        public string ContactCity
        {
            get { return _contactCity; }
            set
            {
                if (ReferenceEquals(ContactCity, value)) return;

                _contactCity = value;
                RaisePropertyChanged("ContactCity");
            }
        }

        [DataMember]
        public int? ContactState
        {
            get { return _contactState; }
            set
            {
                if (ContactState.Equals(value)) return;

                _contactState = value;
                RaisePropertyChanged("ContactState");
            }
        }

        [DataMember]
        public string ContactPostcode
        {
            get { return _contactPostcode; }
            set
            {
                if (ReferenceEquals(ContactPostcode, value)) return;

                _contactPostcode = value;
                RaisePropertyChanged("ContactPostcode");
            }
        }

        [DataMember]
        public string ContactPhone
        {
            get { return _contactPhone; }
            set
            {
                if (ReferenceEquals(ContactPhone, value)) return;

                _contactPhone = value;
                RaisePropertyChanged("ContactPhone");
            }
        }

        [DataMember]
        public bool ContractReceived
        {
            get { return _contractReceived; }
            set
            {
                if (ContractReceived.Equals(value)) return;

                _contractReceived = value;
                RaisePropertyChanged("ContractReceived");
            }
        }

        [DataMember]
        public bool TaxDetailsReceived
        {
            get { return _taxDetailsReceived; }
            set
            {
                if (TaxDetailsReceived.Equals(value)) return;

                _taxDetailsReceived = value;
                RaisePropertyChanged("TaxDetailsReceived");
            }
        }

        [DataMember]
        public bool FirstAidCert
        {
            get { return _firstAidCert; }
            set
            {
                if (FirstAidCert.Equals(value)) return;

                _firstAidCert = value;
                RaisePropertyChanged("FirstAidCert");
            }
        }

        [DataMember]
        public bool RSABadge
        {
            get { return _rSABadge; }
            set
            {
                if (RSABadge.Equals(value)) return;

                _rSABadge = value;
                RaisePropertyChanged("RSABadge");
            }
        }

        [DataMember]
        public DateTime? LastReviewDate
        {
            get { return _lastReviewDate; }
            set
            {
                if (LastReviewDate.Equals(value)) return;

                _lastReviewDate = value;
                RaisePropertyChanged("LastReviewDate");
            }
        }

        [DataMember]
        public DateTime? NextReviewDate
        {
            get { return _nextReviewDate; }
            set
            {
                if (NextReviewDate.Equals(value)) return;

                _nextReviewDate = value;
                RaisePropertyChanged("NextReviewDate");
            }
        }

        [DataMember]
        public DateTime? ContractExpiry
        {
            get { return _contractExpiry; }
            set
            {
                if (ContractExpiry.Equals(value)) return;

                _contractExpiry = value;
                RaisePropertyChanged("ContractExpiry");
            }
        }

        [DataMember]
        public int VisaStatus
        {
            get { return _visaStatus; }
            set
            {
                if (VisaStatus.Equals(value)) return;

                _visaStatus = value;
                RaisePropertyChanged("VisaStatus");
            }
        }

        [DataMember]
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (ReferenceEquals(EmailAddress, value)) return;

                _emailAddress = value;
                RaisePropertyChanged("EmailAddress");
            }
        }

        [DataMember]
        public int CountryId
        {
            get { return _countryId; }
            set
            {
                if (CountryId.Equals(value)) return;

                _countryId = value;
                RaisePropertyChanged("CountryId");
            }
        }

        /// <summary>
        /// CountryName is handled like any other string, and nothing here keeps it in step with
        /// CountryId, so changing the Id leaves the name as it was.
        /// </summary>
        [DataMember]
        public string CountryName
        {
            get { return _countryName; }
            set
            {
                if (ReferenceEquals(CountryName, value)) return;

                _countryName = value;
                RaisePropertyChanged("CountryName");
            }
        }

        [DataMember]
        public int ContactCountryId
        {
            get { return _contactCountryId; }
            set
            {
                if (ContactCountryId.Equals(value)) return;

                _contactCountryId = value;
                RaisePropertyChanged("ContactCountryId");
            }
        }

        [DataMember]
        public string ContactCountryName
        {
            get { return _contactCountryName; }
            set
            {
                if (ReferenceEquals(ContactCountryName, value)) return;

                _contactCountryName = value;
                RaisePropertyChanged("ContactCountryName");
            }
        }

        [DataMember]
        public string EmergencyNote
        {
            get { return _emergencyNote; }
            set
            {
                if (ReferenceEquals(EmergencyNote, value)) return;

                _emergencyNote = value;
                RaisePropertyChanged("EmergencyNote");
            }
        }

        [DataMember]
        public int? JobRoleId
        {
            get { return _jobRoleId; }
            set
            {
                if (JobRoleId.Equals(value)) return;

                _jobRoleId = value;
                RaisePropertyChanged("JobRoleId");
            }
        }

        /// <summary>
        /// Unlike the country names, JobRole is sent alongside JobRoleId in SqlParameters, so both
        /// values reach the database and nothing here checks that they agree.
        /// </summary>
        [DataMember]
        public string JobRole
        {
            get { return _jobRole; }
            set
            {
                if (ReferenceEquals(JobRole, value)) return;

                _jobRole = value;
                RaisePropertyChanged("JobRole");
            }
        }

        [DataMember]
        public int? BirthCountryId
        {
            get { return _birthCountryId; }
            set
            {
                if (BirthCountryId.Equals(value)) return;

                _birthCountryId = value;
                RaisePropertyChanged("BirthCountryId");
            }
        }

        [DataMember]
        public string BirthCountryName
        {
            get { return _birthCountryName; }
            set
            {
                if (ReferenceEquals(BirthCountryName, value)) return;

                _birthCountryName = value;
                RaisePropertyChanged("BirthCountryName");
            }
        }

        [DataMember]
        public string FluentLanguageIds
        {
            get { return _fluentLanguageIds; }
            set
            {
                if (ReferenceEquals(FluentLanguageIds, value)) return;

                _fluentLanguageIds = value;
                RaisePropertyChanged("FluentLanguageIds");
            }
        }
        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with this instance as the sender. Every setter routes through
        /// here, so a subclass can override this protected virtual method to intercept or add to
        /// each notification.
        /// </summary>
        protected virtual void RaisePropertyChanged(String propertyName)
        {
            // The event is null until a handler subscribes, and invoking it then would throw a
            // NullReferenceException; with no subscribers the call does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
