/*
 * Extends TimeEntryShift with a long TimeCardId and builds nine SQL parameters from its own and
 * inherited fields. It hides the base's nullable HourlyRate and EmployeeTypeId with non-nullable
 * versions that read null as 0. SqlParameters reads the base values instead, so a null still goes
 * out as null.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System.Data.SqlClient;
    using System.Runtime.Serialization;

    [DataContract]
    public class TimeCardShift : TimeEntryShift
    {
        /// <summary>
        /// Column name in data model class
        /// </summary>
        public static class ColumnNames
        {
            public const string TimeCardShiftId = "TimeCardShiftID";

            public const string TimeCardId = "TimeCardID";

            public const string SubCentreId = "SubCentreID";

            public const string DateShiftStarted = "DateShiftStarted";

            public const string DateShiftEnded = "DateShiftEnded";

            public const string HourlyRate = "HourlyRate";

            public const string EmployeeTypeId = "EmployeeTypeID";

            public const string Loading = "Loading";

            public const string OvertimeLoading = "OvertimeLoading";
        }

        #region - Private members
        /// <summary>
        /// Defaults to 0 when never set, and that 0 is what SqlParameters sends.
        /// </summary>
        long _timeCardId;
        #endregion

        #region - Methods -

        /// <summary>
        /// Returns the Sql database parameters to be used when saving and deleting data
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // HourlyRate and EmployeeTypeID are read with base., so the nullable values are sent.
            // A rate that was never set goes out as null, not as the 0 the hiding property below
            // would return.
            return new[]
                {
                    Utilities.MakeInputOutputParameter("TimeCardShiftID", NullableRecordId),
                    Utilities.MakeInputParameter("TimeCardID", _timeCardId),
                    Utilities.MakeInputParameter("SubCentreID", SubCentreId),
                    Utilities.MakeInputParameter("HourlyRate", base.HourlyRate),
                    Utilities.MakeInputParameter("EmployeeTypeID", base.EmployeeTypeId),
                    Utilities.MakeInputParameter("DateShiftStarted", DateShiftStarted),
                    Utilities.MakeInputParameter("DateShiftEnded", DateShiftEnded),
                    Utilities.MakeInputParameter("Loading", Loading),
                    Utilities.MakeInputParameter("OvertimeLoading", OvertimeLoading)
                };
        }

        #endregion

        #region - Constructor -

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public TimeCardShift()
        {
        }

        #endregion

        #region - Table Mapping properties -

        [DataMember]
        public long TimeCardId
        {
            get
            {
                return _timeCardId;
            }

            set
            {
                if (TimeCardId != value)
                {
                    _timeCardId = value;
                    RaisePropertyChanged("TimeCardId");
                }
            }
        }

        /// <summary>
        /// Hides the nullable base property rather than overriding it, so code holding a
        /// TimeEntryShift reference still sees the double? version. The getter maps null to 0: base
        /// null gives 0, base 12.5 gives 12.5. The setter's comparison is lifted, so writing 0 over
        /// null counts as a change and stores 0.
        /// </summary>
        [DataMember]
        public new double HourlyRate
        {
            get
            {
                if (base.HourlyRate == null) return 0;
                return (double)base.HourlyRate;
            }

            set
            {
                if (base.HourlyRate != value)
                {
                    base.HourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        /// <summary>
        /// Uses the same mapping: a null base value reads as 0, and assigning 0 when the base is
        /// null stores 0 and raises "EmployeeTypeId".
        /// </summary>
        [DataMember]
        public new int EmployeeTypeId
        {
            get
            {
                if (base.EmployeeTypeId == null) return 0;
                return (int)base.EmployeeTypeId;
            }

            set
            {
                if (base.EmployeeTypeId != value)
                {
                    base.EmployeeTypeId = value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        #endregion
    }
}
