/*
 * Carries one company's profile for display and binding: contact and address details, the parent
 * profile, the assigned sales person, last-year and year-to-date revenue and RmNt counts, and
 * activity dates and status. Each setter compares the new value with the current one. Only when
 * they differ does it store the value and raise PropertyChanged with the property's name through
 * RaisePropertyChanged. Unlike the Record-based classes it builds no SQL parameters, and
 * ColumnNames is not referenced inside the class.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CompanyProfile : INotifyPropertyChanged
    {
        public static class ColumnNames
        {
            /// <summary>
            /// Some constant names differ from the text they hold, so code matching a column must
            /// go by the string value rather than the member name.
            /// </summary>
            public const string CompanyId = "CompanyId";
            public const string CompanyName = "CompanyName";
            public const string ParentProfileId = "ParentProfileId";
            public const string ParentProfileName = "ParentProfileName";
            public const string CompanyAddress = "CompanyAddress";
            public const string Address1 = "Address1";
            public const string Address2 = "Address2";
            public const string City = "City";
            public const string Region = "Region";
            public const string Country = "Country";
            public const string Telephone = "Telephone";
            public const string Fax = "Fax";
            public const string ProfileType = "ProfileType";
            public const string Classification = "Classification";
            public const string NumberOfActivity = "NumberOfActivity";
            public const string Longitude = "Longitude";
            public const string Latitude = "Latitude";
            public const string SalesPersonId = "SalesPersonId";
            /// <summary>
            /// The member name ends in Names, but the column text is the singular
            /// "SalesPersonName".
            /// </summary>
            public const string SalesPersonNames = "SalesPersonName";
            /// <summary>
            /// The LastYear suffix appears only in the member names; the column text is "RmNtLast"
            /// and "TotalRevenueLast", which match the RmNtLast and TotalRevenueLast property
            /// names.
            /// </summary>
            public const string RmNtLastYear = "RmNtLast";
            public const string TotalRevenueLastYear = "TotalRevenueLast";
            public const string RmNtYTD = "RmNtYTD";
            public const string TotalRevenueYTD = "TotalRevenueYTD";
            public const string LastActivityDate = "LastActivityDate";
            public const string ClearedDate = "ClearedDate";
            public const string NextActivityDate = "NextActivityDate";
            public const string IsLastActivityCleared = "IsLastActivityCleared";
            public const string ActivityStatus = "ActivityStatus";
        }

        /// <summary>
        /// Value-type fields such as this start at 0, so an unassigned id reads as 0, and assigning
        /// 0 raises no notification because Equals finds no change.
        /// </summary>
        private int _companyId;
        [DataMember]
        public int CompanyId
        {
            get { return _companyId; }
            set
            {
                // int.Equals compares values, so setting the same id twice raises the event once.
                if (!CompanyId.Equals(value))
                {
                    _companyId = value;
                    RaisePropertyChanged("CompanyId");
                }
            }
        }

        private string _companyName;
        [DataMember]
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                // Strings are compared by reference, not text. A new string with the same
                // characters counts as a change and raises the event, while null assigned over
                // null does not.
                if (!ReferenceEquals(CompanyName, value))
                {
                    _companyName = value;
                    RaisePropertyChanged("CompanyName");
                }
            }
        }

        private string _companyAddress;
        [DataMember]
        public string CompanyAddress
        {
            get { return _companyAddress; }
            set
            {
                // CompanyAddress is kept separately from Address1, Address2, Address3, City,
                // Region and Country. Nothing here builds it from the others, so setting the parts
                // leaves CompanyAddress unchanged.
                if (!ReferenceEquals(CompanyAddress, value))
                {
                    _companyAddress = value;
                    RaisePropertyChanged("CompanyAddress");
                }
            }
        }

        /// <summary>
        /// ParentProfileId and ParentProfileName are independent fields; changing the id does not
        /// update the name, and each raises its own notification.
        /// </summary>
        private int _parentProfileId;
        [DataMember]
        public int ParentProfileId
        {
            get { return _parentProfileId; }
            set
            {
                if (!ParentProfileId.Equals(value))
                {
                    _parentProfileId = value;
                    RaisePropertyChanged("ParentProfileId");
                }
            }
        }

        private string _parentProfileName;
        [DataMember]
        public string ParentProfileName
        {
            get { return _parentProfileName; }
            set
            {
                if (!ReferenceEquals(ParentProfileName, value))
                {
                    _parentProfileName = value;
                    RaisePropertyChanged("ParentProfileName");
                }
            }
        }

        private string _address1;
        [DataMember]
        public string Address1
        {
            get { return _address1; }
            set
            {
                if (!ReferenceEquals(Address1, value))
                {
                    _address1 = value;
                    RaisePropertyChanged("Address1");
                }
            }
        }

        private string _address2;
        [DataMember]
        public string Address2
        {
            get { return _address2; }
            set
            {
                if (!ReferenceEquals(Address2, value))
                {
                    _address2 = value;
                    RaisePropertyChanged("Address2");
                }
            }
        }

        /// <summary>
        /// Address3 has no entry in ColumnNames, unlike Address1 and Address2.
        /// </summary>
        private string _address3;
        [DataMember]
        public string Address3
        {
            get { return _address3; }
            set
            {
                if (!ReferenceEquals(Address3, value))
                {
                    _address3 = value;
                    RaisePropertyChanged("Address3");
                }
            }
        }

        private string _city;
        [DataMember]
        public string City
        {
            get { return _city; }
            set
            {
                if (!ReferenceEquals(City, value))
                {
                    _city = value;
                    RaisePropertyChanged("City");
                }
            }
        }

        private string _region;
        [DataMember]
        public string Region
        {
            get { return _region; }
            set
            {
                if (!ReferenceEquals(Region, value))
                {
                    _region = value;
                    RaisePropertyChanged("Region");
                }
            }
        }

        private string _country;
        [DataMember]
        public string Country
        {
            get { return _country; }
            set
            {
                if (!ReferenceEquals(Country, value))
                {
                    _country = value;
                    RaisePropertyChanged("Country");
                }
            }
        }

        private string _telephone;
        [DataMember]
        public string Telephone
        {
            get { return _telephone; }
            set
            {
                if (!ReferenceEquals(Telephone, value))
                {
                    _telephone = value;
                    RaisePropertyChanged("Telephone");
                }
            }
        }

        private string _fax;
        [DataMember]
        public string Fax
        {
            get { return _fax; }
            set
            {
                if (!ReferenceEquals(Fax, value))
                {
                    _fax = value;
                    RaisePropertyChanged("Fax");
                }
            }
        }

        private string _profileType;
        [DataMember]
        public string ProfileType
        {
            get { return _profileType; }
            set
            {
                if (!ReferenceEquals(ProfileType, value))
                {
                    _profileType = value;
                    RaisePropertyChanged("ProfileType");
                }
            }
        }

        /// <summary>
        /// Longitude and Latitude are stored as text with no parsing or range check, so any string
        /// is accepted, including null or empty.
        /// </summary>
        private string _longitude;
        [DataMember]
        public string Longitude
        {
            get { return _longitude; }
            set
            {
                if (!ReferenceEquals(Longitude, value))
                {
                    _longitude = value;
                    RaisePropertyChanged("Longitude");
                }
            }
        }

        private string _latitude;
        [DataMember]
        public string Latitude
        {
            get { return _latitude; }
            set
            {
                if (!ReferenceEquals(Latitude, value))
                {
                    _latitude = value;
                    RaisePropertyChanged("Latitude");
                }
            }
        }

        private string _classification;
        [DataMember]
        public string Classification
        {
            get { return _classification; }
            set
            {
                if (!ReferenceEquals(Classification, value))
                {
                    _classification = value;
                    RaisePropertyChanged("Classification");
                }
            }
        }

        /// <summary>
        /// A plain int count; nothing clamps it, so negative values are stored as given.
        /// </summary>
        private int _numberOfActivity;
        [DataMember]
        public int NumberOfActivity
        {
            get { return _numberOfActivity; }
            set
            {
                if (!NumberOfActivity.Equals(value))
                {
                    _numberOfActivity = value;
                    RaisePropertyChanged("NumberOfActivity");
                }
            }
        }

        /// <summary>
        /// SalesPersonId and the SalesPerson name are separate fields. Changing the id does not
        /// update the name, and each raises its own notification.
        /// </summary>
        private int _salesPersonId;
        [DataMember]
        public int SalesPersonId
        {
            get { return _salesPersonId; }
            set
            {
                if (!SalesPersonId.Equals(value))
                {
                    _salesPersonId = value;
                    RaisePropertyChanged("SalesPersonId");
                }
            }
        }

        /// <summary>
        /// The notification name is "SalesPerson", matching the property, while the related column
        /// text is "SalesPersonName".
        /// </summary>
        private string _salesPerson;
        [DataMember]
        public string SalesPerson
        {
            get { return _salesPerson; }
            set
            {
                if (!ReferenceEquals(SalesPerson, value))
                {
                    _salesPerson = value;
                    RaisePropertyChanged("SalesPerson");
                }
            }
        }

        /// <summary>
        /// double.Equals treats NaN as equal to NaN, so assigning NaN twice raises one
        /// notification; 0.0 and -0.0 also count as equal.
        /// </summary>
        private double _totalRevenueLast;
        [DataMember]
        public double TotalRevenueLast
        {
            get { return _totalRevenueLast; }
            set
            {
                if (!TotalRevenueLast.Equals(value))
                {
                    _totalRevenueLast = value;
                    RaisePropertyChanged("TotalRevenueLast");
                }
            }
        }

        /// <summary>
        /// RmNtLast and RmNtYTD are whole-number counts held as int, while the revenue figures
        /// beside them are double.
        /// </summary>
        private int _rmNtLast;
        [DataMember]
        public int RmNtLast
        {
            get { return _rmNtLast; }
            set
            {
                if (!RmNtLast.Equals(value))
                {
                    _rmNtLast = value;
                    RaisePropertyChanged("RmNtLast");
                }
            }
        }

        private double _totalRevenueYTD;
        [DataMember]
        public double TotalRevenueYTD
        {
            get { return _totalRevenueYTD; }
            set
            {
                if (!TotalRevenueYTD.Equals(value))
                {
                    _totalRevenueYTD = value;
                    RaisePropertyChanged("TotalRevenueYTD");
                }
            }
        }

        private int _rmNtYTD;
        [DataMember]
        public int RmNtYTD
        {
            get { return _rmNtYTD; }
            set
            {
                if (!RmNtYTD.Equals(value))
                {
                    _rmNtYTD = value;
                    RaisePropertyChanged("RmNtYTD");
                }
            }
        }

        private DateTime? _lastActivityDate;
        [DataMember]
        public DateTime? LastActivityDate
        {
            get { return _lastActivityDate; }
            set
            {
                // Nullable<DateTime>.Equals treats two nulls as equal and otherwise compares the
                // values, so clearing an already null date raises nothing. DateTime equality
                // compares ticks only, so the same instant with a different Kind counts as
                // unchanged.
                if (!LastActivityDate.Equals(value))
                {
                    _lastActivityDate = value;
                    RaisePropertyChanged("LastActivityDate");
                }
            }
        }
        private DateTime? _clearedDate;
        [DataMember]
        public DateTime? ClearedDate
        {
            get { return _clearedDate; }
            set
            {
                if (!ClearedDate.Equals(value))
                {
                    _clearedDate = value;
                    RaisePropertyChanged("ClearedDate");
                }
            }
        }

        /// <summary>
        /// No ordering is enforced between LastActivityDate, ClearedDate and NextActivityDate; each
        /// setter checks only its own value.
        /// </summary>
        private DateTime? _nextActivityDate;
        [DataMember]
        public DateTime? NextActivityDate
        {
            get { return _nextActivityDate; }
            set
            {
                if (!NextActivityDate.Equals(value))
                {
                    _nextActivityDate = value;
                    RaisePropertyChanged("NextActivityDate");
                }
            }
        }

        private CustomerNextActivityStatusType _activityStatus;
        [DataMember]
        public CustomerNextActivityStatusType ActivityStatus
        {
            get { return _activityStatus; }
            set
            {
                // The change test compares references, not values, in the same way as the string
                // setters.
                if (!ReferenceEquals(ActivityStatus, value))
                {
                    _activityStatus = value;
                    RaisePropertyChanged("ActivityStatus");
                }
            }
        }


        /// <summary>
        /// Bindings and other listeners subscribe here; every setter in the class reports through
        /// this one event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. The name passed is the property name, not the
        /// ColumnNames text, and derived classes can override this to add their own handling.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
