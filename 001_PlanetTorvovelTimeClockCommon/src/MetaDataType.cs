/*
 * Represents a metadata type record: a display name and a group id, with its own id kept in the
 * base record's RecordId. The class builds the SQL parameters to save these values. The nested
 * Values enum names a fixed set of integers.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class MetaDataType : Record
    {
        public static class ColumnNames
        {
            /// <summary>
            /// The column and parameter name use the upper-case ID spelling, while the property is
            /// MetaDataTypeId; SqlParameters repeats the same "MetaDataTypeID" literal.
            /// </summary>
            public const string MetaDataTypeId = "MetaDataTypeID";
            public const string DisplayName = "DisplayName";
            public const string MetaDataTypeGroupId = "MetaDataTypeGroupId";
        }

        /// <summary>
        /// Each member has an explicit number, so its place in the list does not set its value. The
        /// numbers 8 to 14 have no name, and PickupRateWeighting is 36 although it is listed before
        /// 29. A new member needs a number not already taken; casting an unnamed number such as 10
        /// still yields a Values value, just one without a name.
        /// </summary>
        public enum Values
        {
            GSTPercent = 1,
            LO1Rate = 2,
            PauseMultiplierId = 3,
            DMChangeHours = 4,
			YieldMediumDemandPeriod = 5,
			YieldTooFarOutPeriod = 6,
			YieldHighDemandPeriod = 7,			
            Revenue = 15,
            Payroll = 16,
            Guest = 17,
            Custom = 18,
            Profit = 19,
            Employee = 20,
            Energy = 21,
            StartingGroupWash = 22,
            Competitor = 23,
            Holdings = 24,
            MidStayBreakDays = 25,
            DMForecastLockingHours = 26,
            PickupRateWeightingDaymarker = 27,
            PickupRateWeightingCompetitor = 28,
            PickupRateWeighting = 36,
            SeasonWeightingAllSeasonsRevPAR = 29,
            SeasonWeightingCachedProjectionRevPAR = 30,
            SeasonWeightingLastYearRevPAR = 31,
            SeasonWeightingRecentRevPAR = 32,
            DisplacementAnalysisDaymarkerPercentage = 33,
            InflationForecastSpend = 34,
            MinEmployeeFeebackRatio = 35
        };

        [DataMember]
        public int MetaDataTypeId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // There is no equality check, so every assignment raises MetaDataTypeId, equal or
                // not.
                RecordId = value;
                RaisePropertyChanged("MetaDataTypeId");
            }
        }

        private string _displayName;
        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (!String.ReferenceEquals(DisplayName, value))
                {
                    _displayName = value;
                    RaisePropertyChanged("DisplayName");
                }
            }
        }
        
        private int _metaDataTypeGroupId;
        [DataMember]
        public int MetaDataTypeGroupId
        {
            get { return _metaDataTypeGroupId; }
            set
            {
                if (!MetaDataTypeGroupId.Equals(value))
                {
                    _metaDataTypeGroupId = value;
                    RaisePropertyChanged("MetaDataTypeGroupId");
                }
            }
        }

        /// <summary>
        /// The id goes first as an input-output parameter from NullableRecordId, followed by
        /// DisplayName and the group id as inputs.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
						{
                Utilities.MakeInputOutputParameter("MetaDataTypeID", NullableRecordId),
                Utilities.MakeInputParameter("DisplayName", DisplayName),
		        Utilities.MakeInputParameter("MetaDataTypeGroupId", MetaDataTypeGroupId)
		    };
        }
    }
}
