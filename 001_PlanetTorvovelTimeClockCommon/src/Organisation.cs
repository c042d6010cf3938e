/*
 * Holds an organisation's settings: name, contact information id, licence key, week start day,
 * time types, display order, time-card rounding, an authorisation code and locale ids. It also
 * carries display-only extras such as locale names, admin users and edit flags. The id is the
 * Record base's RecordId; SqlParameters sends it through the input-output helper along with the
 * sixteen other stored settings as inputs, while the extended properties are never passed. A new
 * instance gets week-start and time-type ids of 1, an empty licence key and a random six-letter
 * authorisation code from NewAuthorisationCode.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Organisation : Record, IRecordStatus
    {
        /// <summary>
        /// The seventeen names line up one-to-one with the parameters SqlParameters builds, so a
        /// new stored column needs an entry in both places.
        /// </summary>
        public static class ColumnNames
        {
            public const string OrganisationId = "OrganisationID";
            public const string Name = "Name";
            public const string ContactInformationId = "ContactInformationID";
            public const string LicenceKey = "LicenceKey";
            public const string WeekStartDayId = "WeekStartDayID";
            public const string SalesTimeTypeId = "SalesTimeTypeID";
            public const string TimeTypeId = "TimeTypeID";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
            public const string TimeCardStartRounding = "TimeCardStartRounding";
            public const string TimeCardEndRounding = "TimeCardEndRounding";
            public const string AuthorisationCode = "AuthorisationCode";
            //Language settings
            public const string LcidGeneral = "LcidGeneral";
            public const string LcidNumberFormat = "LcidNumberFormat";
            public const string LcidDateFormat = "LcidDateFormat";
            public const string DateFormatMY = "DateFormatMY";
            public const string LayoutLevel = "LayoutLevel";
        }
        /// <summary>
        /// Columns for the display names of the three locale ids; none of them is sent by
        /// SqlParameters.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string LcidGeneralName       = "LcidGeneralName";
            public const string LcidNumberFormatName  = "LcidNumberFormatName";
            public const string LcidDateFormatName    = "LcidDateFormatName";
        }
        /// <summary>
        /// Parameter order follows ColumnNames. The id alone uses the input-output helper, and it
        /// is given NullableRecordId rather than OrganisationId.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new []
                       {
                              Utilities.MakeInputOutputParameter("OrganisationID", NullableRecordId),
                              Utilities.MakeInputParameter("Name", Name),
                              Utilities.MakeInputParameter("ContactInformationID", ContactInformationId),
                              Utilities.MakeInputParameter("LicenceKey", LicenceKey),
                              Utilities.MakeInputParameter("WeekStartDayID", WeekStartDayId),
                              Utilities.MakeInputParameter("SalesTimeTypeID", SalesTimeTypeId),
                              Utilities.MakeInputParameter("TimeTypeID", TimeTypeId),
                              Utilities.MakeInputParameter("DisplayIndex", DisplayIndex),
                              Utilities.MakeInputParameter("IsLegacy", IsLegacy),
                              Utilities.MakeInputParameter("TimeCardStartRounding", TimeCardStartRounding),
                              Utilities.MakeInputParameter("TimeCardEndRounding", TimeCardEndRounding),
                              Utilities.MakeInputParameter("AuthorisationCode", AuthorisationCode),
                              Utilities.MakeInputParameter("LcidGeneral", LcidGeneral),
                              Utilities.MakeInputParameter("LcidNumberFormat", LcidNumberFormat),
                              Utilities.MakeInputParameter("LcidDateFormat", LcidDateFormat),
                              Utilities.MakeInputParameter("DateFormatMY", DateFormatMY),
                              Utilities.MakeInputParameter("LayoutLevel", LayoutLevel)
                       };
        }

        [DataMember()]
        public int OrganisationId
        {
            // OrganisationId is a view over RecordId through Utilities.ToInt. Its setter writes
            // RecordId and raises every time, even when given the same value.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("OrganisationId");
            }
        }
        [DataMember()]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings compare by reference, so an equal but distinct string still counts as a
                // change; this holds for every string property in the class.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        [DataMember()]
        public int ContactInformationId
        {
            get { return _contactInformationId; }
            set
            {
                // Ints compare by value, so reassigning the current value raises nothing; the same
                // holds for every int and bool property here.
                if (!ContactInformationId.Equals(value))
                {
                    _contactInformationId = value;
                    RaisePropertyChanged("ContactInformationId");
                }
            }
        }
        [DataMember()]
        public string LicenceKey
        {
            get { return _licenceKey; }
            set
            {
                // The constructor sets this to an empty string; later assignments accept null, and
                // null is passed to MakeInputParameter as it stands.
                if (!ReferenceEquals(LicenceKey, value))
                {
                    _licenceKey = value;
                    RaisePropertyChanged("LicenceKey");
                }
            }
        }
        [DataMember()]
        public int WeekStartDayId
        {
            get { return _weekStartDayId; }
            set
            {
                if (!WeekStartDayId.Equals(value))
                {
                    _weekStartDayId = value;
                    RaisePropertyChanged("WeekStartDayId");
                }
            }
        }
        [DataMember()]
        public int SalesTimeTypeId
        {
            get { return _salesTimeTypeId; }
            set
            {
                if (!SalesTimeTypeId.Equals(value))
                {
                    _salesTimeTypeId = value;
                    RaisePropertyChanged("SalesTimeTypeId");
                }
            }
        }
        [DataMember()]
        public int TimeTypeId
        {
            get { return _timeTypeId; }
            set
            {
                if (!TimeTypeId.Equals(value))
                {
                    _timeTypeId = value;
                    RaisePropertyChanged("TimeTypeId");
                }
            }
        }
        [DataMember()]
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
        [DataMember()]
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
        /// <summary>
        /// No range check is made: any int, including a negative one, is stored and sent as
        /// TimeCardStartRounding, and TimeCardEndRounding works the same way.
        /// </summary>
        [DataMember()]
        public int TimeCardStartRounding
        {
            get { return _timeCardStartRounding; }
            set
            {
                if (!TimeCardStartRounding.Equals(value))
                {
                    _timeCardStartRounding = value;
                    RaisePropertyChanged("TimeCardStartRounding");
                }
            }
        }
        [DataMember()]
        public int TimeCardEndRounding
        {
            get { return _timeCardEndRounding; }
            set
            {
                if (!TimeCardEndRounding.Equals(value))
                {
                    _timeCardEndRounding = value;
                    RaisePropertyChanged("TimeCardEndRounding");
                }
            }
        }
        [DataMember()]
        public string AuthorisationCode
        {
            get { return _authorisationCode; }
            set
            {
                // Set once by the constructor with a fresh code; after that it changes only when a
                // caller assigns it.
                if (!ReferenceEquals(AuthorisationCode, value))
                {
                    _authorisationCode = value;
                    RaisePropertyChanged("AuthorisationCode");
                }
            }
        }


        //Language settings

        [DataMember()]
        public int LcidGeneral
        {
            // Stored as a plain int; nothing here checks that it names a real culture, and the
            // same applies to LcidNumberFormat and LcidDateFormat.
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

        [DataMember()]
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

        [DataMember()]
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

        [DataMember()]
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

        [DataMember()]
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

        /// <summary>
        /// Runs after the base constructor and goes through the property setters, so each default
        /// raises PropertyChanged. ContactInformationId, DisplayIndex, the rounding values and the
        /// locale ids stay 0, and Name stays null. DataContractSerializer does not run constructors
        /// or field initializers, so deserialized instances take these values only from the
        /// payload.
        /// </summary>
        public Organisation() : base()
        {
            this.LicenceKey = string.Empty;
            this.WeekStartDayId = 1;
            this.SalesTimeTypeId = 1;
            this.TimeTypeId = 1;
            // Each new instance draws its own code from 26^6, about 309 million, possible codes,
            // so two organisations built one after another almost surely differ.
            this.AuthorisationCode = NewAuthorisationCode();
        }

        /// <summary>
        /// Builds a code of capital letters, one per random byte, so the six bytes give a
        /// six-character result such as "KQZBAM".
        /// </summary>
        private static string NewAuthorisationCode()
        {
            const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            var bytes = new byte[6];
            using (var rng = new RNGCryptoServiceProvider())
            {
                // Fills all six bytes at once; the provider is disposed as soon as they are read.
                rng.GetBytes(bytes);
            }
            var code = new char[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each byte, from 0 to 255, is reduced modulo 26 to index the alphabet. For
                // example, byte 200 gives 200 - 7*26 = 18, which picks S.
                code[i] = letters[bytes[i] % letters.Length];
            }
            return new string(code);
        }
        #region Extended Properties

        /// <summary>
        /// This and the properties below are carried in the data contract but are left out of
        /// SqlParameters.
        /// </summary>
        [DataMember()]
        public ContactInformation ContactInformation
        {
            get { return _contactInformation; }
            set
            {
                // ContactInformation and ContactInformationId are not linked in code, so setting
                // one leaves the other as it was.
                if (!ReferenceEquals(ContactInformation, value))
                {
                    _contactInformation = value;
                    RaisePropertyChanged("ContactInformation");
                }
            }
        }
        [DataMember()]
        public List<UserRoleAuth> OrgAdminUsers
        {
            get { return _orgAdminUsers; }
            set
            {
                // Change notification tracks only the list reference; adding or removing users in
                // place raises nothing.
                if (!ReferenceEquals(OrgAdminUsers, value))
                {
                    _orgAdminUsers = value;
                    RaisePropertyChanged("OrgAdminUsers");
                }
            }
        }
        [DataMember()]
        public bool CanDelete
        {
            // CanDelete, IsDeleted and IsChanged are plain flags: nothing in this class sets them
            // or acts on them.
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
        [DataMember()]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }
        [DataMember()]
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


        //Language settings - Extended properties

        [DataMember()]
        public string LcidGeneralName
        {
            // Pairs with LcidGeneral by name only, so setting either one leaves the other as it
            // was; the same holds for the number and date format names.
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

        [DataMember()]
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

        [DataMember()]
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


        int _organisationId = default(int);
        string _name;
        int _contactInformationId = default(int);
        /// <summary>
        /// Starts null, but the constructor replaces it with an empty string. A constructed
        /// Organisation therefore holds a non-null key until a caller assigns one.
        /// </summary>
        string _licenceKey = null;
        int _weekStartDayId = default (int);
        int _salesTimeTypeId = 0;
        int _timeTypeId = 0;
        int _displayIndex = default(int);
        bool _isLegacy = default(bool);
        int _timeCardStartRounding = 0;
        int _timeCardEndRounding = 0;
        /// <summary>
        /// Also starts null and is overwritten by the constructor with a generated code.
        /// </summary>
        string _authorisationCode = null;
        int _lcidGeneral = default(int);
        int _lcidNumberFormat = default(int);
        int _lcidDateFormat = default(int);
        string _dateFormatMY;
        int _layoutLevel;

        ContactInformation _contactInformation;
        /// <summary>
        /// Holds whatever list reference is assigned; the class neither creates nor copies it.
        /// </summary>
        List<UserRoleAuth> _orgAdminUsers;

        //Extended properties
        bool _canDelete = false;
        bool _isDeleted = false;
        bool _isChanged = false;
        
        //Language settings - Extended properties

        string _lcidGeneralName;
        string _lcidNumberFormatName;
        string _lcidDateFormatName;

        #endregion
    }
}
