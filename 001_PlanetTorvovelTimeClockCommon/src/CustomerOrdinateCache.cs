/*
 * Holds a cached longitude and latitude for a profile, both stored as strings, together with an
 * address and a last-updated time, and raises change notifications through the Record base.
 * ProfileId is stored as the base RecordId. SqlParameters sends only that id and the two
 * coordinates. Address and LastUpdatedDate travel through the data contract but are never passed
 * to SQL by this class.
 */
using System;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CustomerOrdinateCache : Record
    {
        public static class ColumnNames
        {
            public const string Longitude = "longitude";
            public const string Latitude = "latitude";
            public const string LastUpdatedDate = "LastUpdatedDate";
            public const string ProfileId = "ProfileId";
        }
        /// <summary>
        /// Names a column that has no matching entry in SqlParameters.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string Address = "Address";
        }


        string _address;
        [DataMember()]
        public string Address
        {
            get { return _address; }
            set
            {
                // ReferenceEquals decides whether to notify, not string equality, so assigning a
                // new string with the same text still raises Address.
                if (!ReferenceEquals(Address, value))
                {
                    _address = value;
                    RaisePropertyChanged("Address");
                }
            }
        }

        /// <summary>
        /// The id goes through MakeInputParameter here, not through the input-output helper that
        /// the other records in this set use for their ids.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                              Utilities.MakeInputParameter("ProfileId", NullableRecordId),
                              Utilities.MakeInputParameter("longitude", Longitude),
                              Utilities.MakeInputParameter("latitude", Latitude)
                       };
        }

        [DataMember()]
        public int ProfileId
        {
            // ProfileId reads and writes RecordId, and its setter raises on every call, even when
            // the value is unchanged.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("ProfileId");
            }
        }

        string _longitude;
        [DataMember()]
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

        string _latitude;
        [DataMember()]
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

        DateTime? _lastUpdatedDate;
        [DataMember()]
        public DateTime? LastUpdatedDate
        {
            get { return _lastUpdatedDate; }
            set
            {
                // Nullable Equals treats two nulls as equal, and DateTime equality compares ticks
                // only. So changing just the Kind of the same instant raises nothing.
                if (!LastUpdatedDate.Equals(value))
                {
                    _lastUpdatedDate = value;
                    RaisePropertyChanged("LastUpdatedDate");
                }
            }
        }

        public CustomerOrdinateCache():base()
        {

        }
    }
}
