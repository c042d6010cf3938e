/*
 * Represents a service entry that belongs to an organisation and a customer, with a name, rate,
 * GST flag, account code, display order, legacy flag and optional centre. It builds on Record: the
 * service's id is not stored here but mapped onto the base class's RecordId. Each of its own
 * properties raises PropertyChanged only when its value actually changes. SqlParameters turns the
 * persisted fields into SqlParameter objects through the Utilities helpers, using the same column
 * names listed in ColumnNames. A few properties, such as the UI flags IsChanged and IsChecked and
 * RoomStatus, are data members but are not part of the SQL parameter set.
 */
using System;
using System.Runtime.Serialization;
using System.Data.SqlClient;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Service : Record
    {
        /// <summary>
        /// ServiceId has no backing field of its own. Reads and writes pass through the inherited
        /// RecordId, so the two always show the same id.
        /// </summary>
        [DataMember]
        public int ServiceId
        {
            // RecordId is a long and is converted to int through Utilities.ToInt on every read.
            get { return Utilities.ToInt(this.RecordId); }
            set
            {
                // Widening an int to a long is lossless, so any ServiceId round-trips through
                // RecordId unchanged.
                this.RecordId = (long)value;
                // Unlike the other setters, there is no equality check here: assigning the current
                // id still raises ServiceId.
                RaisePropertyChanged("ServiceId");
            }
        }

        private int _organisationId;
        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        private int _customerId;
        [DataMember]
        public int CustomerId
        {
            get { return _customerId; }
            set
            {
                if (!CustomerId.Equals(value))
                {
                    _customerId = value;
                    RaisePropertyChanged("CustomerId");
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
                if (!object.ReferenceEquals(this.Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        private decimal _rate;
        [DataMember]
        public decimal Rate
        {
            get { return _rate; }
            set
            {
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }

        /// <summary>
        /// This flag only records whether Rate already includes GST. Nothing in this class adjusts
        /// Rate according to it.
        /// </summary>
        private bool _rateIsGstInclusive;
        [DataMember]
        public bool RateIsGstInclusive
        {
            get { return _rateIsGstInclusive; }
            set
            {
                if (!RateIsGstInclusive.Equals(value))
                {
                    _rateIsGstInclusive = value;
                    RaisePropertyChanged("RateIsGstInclusive");
                }
            }
        }

        private string _accountCode;
        [DataMember]
        public string AccountCode
        {
            get { return _accountCode; }
            set
            {
                if (!object.ReferenceEquals(this.AccountCode, value))
                {
                    _accountCode = value;
                    RaisePropertyChanged("AccountCode");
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

        private bool _isLegacy;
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

        /// <summary>
        /// Nullable comparison: setting CentreId from null to null raises nothing, and from null to
        /// 0 raises an event because null and 0 differ.
        /// </summary>
        private int? _centreId;
        [DataMember]
        public int? CentreId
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


        /// <summary>
        /// The id constants use the "ID" spelling, such as "ServiceID", while RoomStatus and
        /// TimeAllows keep their property names. Code that looks columns up by string should use
        /// these constants rather than the property names.
        /// </summary>
        public static class ColumnNames
        {
            public const string ServiceId = "ServiceID";
            public const string OrganisationId = "OrganisationID";
            public const string CustomerId = "CustomerID";
            public const string Name = "Name";
            public const string Rate = "Rate";
            public const string RateIsGstInclusive = "RateIsGstInclusive";
            public const string AccountCode = "AccountCode";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
            public const string CentreId = "CentreId";
            public const string RoomStatus = "RoomStatus";
            public const string TimeAllows = "TimeAllows";
        }

        /// <summary>
        /// IsChanged and IsChecked are serialized data members but are not sent to SQL by
        /// SqlParameters.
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

        private bool _isChecked;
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
        /// RoomStatus has a column name constant but is likewise left out of the SqlParameters
        /// array.
        /// </summary>
        private int _roomStatus;
        [DataMember]
        public int RoomStatus
        {
            get { return _roomStatus; }
            set
            {
                if (!this.RoomStatus.Equals(value))
                {
                    _roomStatus = value;
                    RaisePropertyChanged("RoomStatus");
                }
            }
        }

        private int _timeAllows;
        [DataMember]
        public int TimeAllows
        {
            get { return _timeAllows; }
            set
            {
                if (!TimeAllows.Equals(value))
                {
                    _timeAllows = value;
                    RaisePropertyChanged("TimeAllows");
                }
            }
        }

        /// <summary>
        /// A parameterless constructor leaves Rate at 0, the flags false and CentreId null.
        /// </summary>
        public Service()
        {
        }

        /// <summary>
        /// Gets the sql parameters for this service
        /// </summary>
        /// <returns></returns>
        public override SqlParameter[] SqlParameters()
        {
            // Only ServiceID is built as an input/output parameter, and it takes NullableRecordId
            // rather than ServiceId. Every other value is input only. The order here is the array
            // order that callers receive.
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter("ServiceID", this.NullableRecordId),
                Utilities.MakeInputParameter<int>("OrganisationID", this.OrganisationId),
                Utilities.MakeInputParameter<int>("CustomerID", this.CustomerId),
                Utilities.MakeInputParameter<string>("Name", this.Name),
                Utilities.MakeInputParameter<decimal>("Rate", this.Rate),
                Utilities.MakeInputParameter<bool>("RateIsGstInclusive", this.RateIsGstInclusive),
                Utilities.MakeInputParameter<string>("AccountCode", this.AccountCode),
                Utilities.MakeInputParameter<int>("DisplayIndex", this.DisplayIndex),
                Utilities.MakeInputParameter<bool>("IsLegacy", this.IsLegacy),
                Utilities.MakeInputParameter<int?>("CentreId", this.CentreId),
                Utilities.MakeInputParameter<int>("TimeAllows", this.TimeAllows),
            };
        }
    }
}
