/*
 * Holds one accommodation availability row for a site, an accommodation code and a date. The row
 * can be serialized through DataContract, and change notifications are raised through the Record
 * base. ColumnNames gives the column names used for mapping. The properties wrap private fields
 * and notify only when the setter's comparison finds a new value. SqlParameters turns the current
 * state into the parameter array for the stored procedures. The row's identity is the base class's
 * RecordId rather than a field here, so the ID property and the ID parameter read the same shared
 * value.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Only the properties marked DataMember are serialized; the private fields behind them are
    /// not.
    /// </summary>
    [DataContract]
    public class AccommodationAvailability : Record
    {
        #region Private fields

        private int _siteId;

        private int _accommodationCodeId;

        private DateTime _date;

        private int _availability;

        private bool _isLegacy;

        private string _name;

        private string _accountCode;

        private string _code;

        private int _totalAvailability;

        #endregion // Private fields

        #region Fields for Linq2Sql mapping
        /// <summary>
        /// One constant per mapped column. The ID column name belongs to RecordId, which has no
        /// private field of its own in this class.
        /// </summary>
        public static class ColumnNames
        {
            public const string AccommodationAvailabilityId = "AccommodationAvailabilityID";
            public const string SiteId = "SiteID";
            public const string AccommodationCodeId = "AccommodationCodeID";
            public const string Date = "Date";
            public const string Availability = "Availability";
            public const string IsLegacy = "IsLegacy";
            public const string Name = "Name";
            public const string AccountCode = "AccountCode";
            public const string Code = "Code";
            public const string TotalAvailability = "TotalAvailability";
        }
        #endregion // Fields for Linq2Sql mapping

        #region Fields for DataContract serialization

        [DataMember]
        public int AccommodationAvailabilityId
        {
            // The ID is stored by the base class as RecordId and converted on read with ToInt, so
            // this property and NullableRecordId always describe the same identity.
            get { return RecordId.ToInt(); }
            set
            {
                // Unlike the other setters, this one assigns and raises notification even when the
                // new ID equals the current one.
                RecordId = value;
                RaisePropertyChanged("AccommodationAvailabilityId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // Value types compare with Equals, so setting the same number again leaves the
                // field alone and raises nothing.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int AccommodationCodeId
        {
            get { return _accommodationCodeId; }
            set
            {
                if (!AccommodationCodeId.Equals(value))
                {
                    _accommodationCodeId = value;
                    RaisePropertyChanged("AccommodationCodeId");
                }
            }
        }

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        [DataMember]
        public int Availability
        {
            get { return _availability; }
            set
            {
                if (!Availability.Equals(value))
                {
                    _availability = value;
                    RaisePropertyChanged("Availability");
                }
            }
        }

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
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings compare by reference here, so an equal string held in a different
                // instance is still assigned and still raises Name.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string AccountCode
        {
            get { return _accountCode; }
            set
            {
                if (!ReferenceEquals(AccountCode, value))
                {
                    _accountCode = value;
                    RaisePropertyChanged("AccountCode");
                }
            }
        }

        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                if (!ReferenceEquals(Code, value))
                {
                    _code = value;
                    RaisePropertyChanged("Code");
                }
            }
        }

        [DataMember]
        public int TotalAvailability
        {
            get { return _totalAvailability; }
            set
            {
                if (!TotalAvailability.Equals(value))
                {
                    _totalAvailability = value;
                    RaisePropertyChanged("TotalAvailability");
                }
            }
        }

        #endregion // Fields for DataContract serialization

        /// <summary>
        /// Does nothing beyond the base constructor, so every field starts at its default: zero IDs
        /// and counts, DateTime.MinValue for Date, false for IsLegacy and null strings.
        /// </summary>
        public AccommodationAvailability()
            : base()
        {

        }

        #region SqlParameters implementation

        #region CRUD stored procedures parameters

        /// <summary>
        /// Builds the stored procedure parameters from the current property values. The ID goes in
        /// through MakeInputOutputParameter with NullableRecordId, and every other value is passed
        /// through MakeInputParameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // Name and AccountCode have no parameter here, so values set on them are not passed to
            // the procedures. The parameter names repeat the ColumnNames strings as literals, so a
            // renamed column must change in both places.
            return new SqlParameter[] { 
                Utilities.MakeInputOutputParameter<long?>("AccommodationAvailabilityID", NullableRecordId),
                Utilities.MakeInputParameter<int>("SiteID", SiteId),
                Utilities.MakeInputParameter<int>("AccommodationCodeID", AccommodationCodeId),
                Utilities.MakeInputParameter<DateTime>("Date", Date),
                Utilities.MakeInputParameter<int>("Availability", Availability),
                Utilities.MakeInputParameter<bool>("IsLegacy", IsLegacy),
                Utilities.MakeInputParameter<string>("Code", Code),
                Utilities.MakeInputParameter<int>("TotalAvailability", TotalAvailability) };
        }

        #endregion // Select, Update, Insert, Delete stored procedure parameters

        #endregion // SqlParameters implementation
    }
}
