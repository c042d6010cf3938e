/*
 * Holds one public holiday for an organisation as a serialisable record whose ID lives in the base
 * record's RecordId, and turns it into SQL parameters for saving. Each property setter stores the
 * new value and raises a change notification only when the value differs, so bound views refresh
 * just on real edits. SqlParameters then reads the current values into one array.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PublicHoliday : Record
    {
        /// <summary>
        /// Database column names for the fields; the values match the parameter names built in
        /// SqlParameters, which are spelled out there rather than taken from here.
        /// </summary>
        public static class ColumnNames
        {
            public const string PublicHolidayId = "PublicHolidayID";
            public const string OrganisationId = "OrganisationID";
            public const string DateOfPublicHoliday = "DateOfPublicHoliday";
            public const string Name = "Name";
            public const string StateId = "StateId";
            public const string CountryId = "CountryId";
            public const string StartTime = "StartTime";
            public const string EndTime = "EndTime";
        }

        private int _organisationId;
        private DateTime _dateOfPublicHoliday;
        private String _name;
        private Int32? _stateId;
        private Int32? _countryId;
        private String _startTime;
        private String _endTime;

        [DataMember]
        public int PublicHolidayId
        {
            // The ID is kept in the base class's RecordId and converted back through
            // Utilities.ToInt.
            get { return Utilities.ToInt(RecordId); }
            // Unlike the other setters, this one raises a notification even when the same ID is
            // assigned again.
            set
            {
                RecordId = value;
                RaisePropertyChanged("PublicHolidayId");
            }
        }

        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (OrganisationId.Equals(value))
                    return;

                _organisationId = value;
                RaisePropertyChanged("OrganisationId");
            }
        }

        [DataMember]
        public DateTime DateOfPublicHoliday
        {
            get { return _dateOfPublicHoliday; }
            set
            {
                if (DateOfPublicHoliday.Equals(value))
                    return;

                _dateOfPublicHoliday = value;
                RaisePropertyChanged("DateOfPublicHoliday");
            }
        }

        [DataMember]
        public String Name
        {
            get { return _name; }
            set
            {
                // Strings are compared by reference, so assigning an equal but separate string
                // still stores it and raises a notification, while assigning null over null does
                // nothing.
                if (ReferenceEquals(Name, value))
                    return;

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        [DataMember]
        public Int32? StateId
        {
            get { return _stateId; }
            set
            {
                // Nullable Equals treats two nulls as equal and null versus a number as different,
                // so clearing a set state raises a notification.
                if (StateId.Equals(value))
                    return;

                _stateId = value;
                RaisePropertyChanged("StateId");
            }
        }
        
        [DataMember]
        public Int32? CountryId
        {
            get { return _countryId; }
            set
            {
                if (CountryId.Equals(value))
                    return;

                _countryId = value;
                RaisePropertyChanged("CountryId");
            }
        }

        [DataMember]
        public String StartTime
        {
            get { return _startTime;  }
            set
            {
                // Start and end times are kept as plain strings and passed to SQL as strings, with
                // no parsing here.
                if (ReferenceEquals(StartTime, value))
                    return;

                _startTime = value;
                RaisePropertyChanged("StartTime");
            }
        }

        [DataMember]
        public String EndTime
        {
            get { return _endTime; }
            set
            {
                if (ReferenceEquals(EndTime, value))
                    return;

                _endTime = value;
                RaisePropertyChanged("EndTime");
            }
        }

        public override SqlParameter[] SqlParameters()
        {
            // The ID goes out as an input-output parameter built from NullableRecordId, while
            // every other field is input only; the nullable state and country IDs pass through as
            // Int32?.
            return new[]
                       {
                           Utilities.MakeInputOutputParameter<Int64?>("PublicHolidayID", NullableRecordId),
                           Utilities.MakeInputParameter<Int32>("OrganisationID", OrganisationId),
                           Utilities.MakeInputParameter<DateTime>("DateOfPublicHoliday", DateOfPublicHoliday),
                           Utilities.MakeInputParameter<String>("Name", Name),
                           Utilities.MakeInputParameter<Int32?>("StateId", StateId),
                           Utilities.MakeInputParameter<Int32?>("CountryId",CountryId),
                           Utilities.MakeInputParameter<String>("StartTime",StartTime),
                           Utilities.MakeInputParameter<String>("EndTime",EndTime)
                       };
        }
    }
}
