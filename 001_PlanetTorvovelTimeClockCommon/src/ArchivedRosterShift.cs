/*
 * Represents one archived roster shift as a Record subclass that can be serialized as a data
 * contract and turned into SQL parameters. The key lives in the inherited RecordId, while the
 * other eight values sit in private fields exposed through properties that raise PropertyChanged
 * when they change. SqlParameters reads those fields directly and puts the key first, followed by
 * the eight other values.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ArchivedRosterShift : Record
    {
        #region Private vars

        private long _archivedRosterId;
        private long _rosterShiftId;
        private long _rosterId;
        private int _rosterShiftStatusId;
        private int _shiftNumber;
        private DateTime _dateShiftStarts;
        private DateTime _dateShiftEnds;
        private double _loading;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default: ids and numbers are zero and both dates are
        /// DateTime.MinValue, and SqlParameters sends them as they are.
        /// </summary>
        public ArchivedRosterShift()
        {}

        /// <summary>
        /// Writes the fields directly, so no change notification fires and the inherited record key
        /// is left untouched.
        /// </summary>
        public ArchivedRosterShift(long archivedRosterId, DateTime dateShiftStarts, DateTime dateShiftEnds, double loading, long rosterId, long rosterShiftId, int rosterShiftStatusId, int shiftNumber)
        {
            _archivedRosterId = archivedRosterId;
            _dateShiftStarts = dateShiftStarts;
            _dateShiftEnds = dateShiftEnds;
            _loading = loading;
            _rosterId = rosterId;
            _rosterShiftId = rosterShiftId;
            _rosterShiftStatusId = rosterShiftStatusId;
            _shiftNumber = shiftNumber;
        }
        #endregion

        #region Column Names

        /// <summary>
        /// These strings match the literal names used in SqlParameters, but that method does not
        /// reference them, so a rename must be made in both places.
        /// </summary>
        public static class ColumnNames
        {
            public const string ArchivedRosterShiftId = "ArchivedRosterShiftID";
            public const string ArchivedRosterId = "ArchivedRosterId";
            public const string RosterShiftId = "RosterShiftID";
            public const string RosterId = "RosterID";
            public const string RosterShiftStatusId = "RosterShiftStatusID";
            public const string ShiftNumber = "ShiftNumber";
            public const string DateShiftStarts = "DateShiftStarts";
            public const string DateShiftEnds = "DateShiftEnds";
            public const string Loading = "Loading";
        }

        #endregion

        #region Properties with notification implementation

        [DataMember]
        public long ArchivedRosterShiftId
        {
            // The value is stored in the inherited RecordId and read back through Utilities.ToInt.
            // Unlike the other setters, this one raises its notification on every assignment, even
            // when the value is unchanged.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("ArchivedRosterShiftId");
            }
        }

        [DataMember]
        public long ArchivedRosterId
        {
            get { return _archivedRosterId; }
            set
            {
                // Assigning the value already held stores nothing and raises no event, and the
                // same guard is used by every setter below.
                if (!ArchivedRosterId.Equals(value))
                {
                    _archivedRosterId = value;
                    RaisePropertyChanged("ArchivedRosterId");
                }
            }
        }

        [DataMember]
        public long RosterShiftId
        {
            get { return _rosterShiftId; }
            set
            {
                if (!RosterShiftId.Equals(value))
                {
                    _rosterShiftId = value;
                    RaisePropertyChanged("RosterShiftId");
                }
            }
        }

        [DataMember]
        public long RosterId
        {
            get { return _rosterId; }
            set
            {
                if (!RosterId.Equals(value))
                {
                    _rosterId = value;
                    RaisePropertyChanged("RosterId");
                }
            }
        }

        [DataMember]
        public int RosterShiftStatusId
        {
            get { return _rosterShiftStatusId; }
            set
            {
                if (!RosterShiftStatusId.Equals(value))
                {
                    _rosterShiftStatusId = value;
                    RaisePropertyChanged("RosterShiftStatusId");
                }
            }
        }

        [DataMember]
        public int ShiftNumber
        {
            get { return _shiftNumber; }
            set
            {
                if (!ShiftNumber.Equals(value))
                {
                    _shiftNumber = value;
                    RaisePropertyChanged("ShiftNumber");
                }
            }
        }

        [DataMember]
        public DateTime DateShiftStarts
        {
            get { return _dateShiftStarts; }
            set
            {
                // DateTime.Equals compares ticks only, so a date that differs just in Kind is
                // treated as unchanged.
                if (!DateShiftStarts.Equals(value))
                {
                    _dateShiftStarts = value;
                    RaisePropertyChanged("DateShiftStarts");
                }
            }
        }

        [DataMember]
        public DateTime DateShiftEnds
        {
            get { return _dateShiftEnds; }
            set
            {
                if (!DateShiftEnds.Equals(value))
                {
                    _dateShiftEnds = value;
                    RaisePropertyChanged("DateShiftEnds");
                }
            }
        }

        [DataMember]
        public double Loading
        {
            get { return _loading; }
            set
            {
                // double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0, so neither
                // reassignment raises an event.
                if (!Loading.Equals(value))
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }
        #endregion

        #region SQL Params

        /// <summary>
        /// Builds the parameters from the backing fields rather than the properties, in a fixed
        /// order with the key first. The key goes through MakeInputOutputParameter as the nullable
        /// NullableRecordId, and the eight other values go through MakeInputParameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                                          Utilities.MakeInputOutputParameter<long?>("ArchivedRosterShiftID", NullableRecordId),
                                          Utilities.MakeInputParameter("ArchivedRosterId", _archivedRosterId),
                                          Utilities.MakeInputParameter("RosterShiftID", _rosterShiftId),
                                          Utilities.MakeInputParameter("RosterID", _rosterId),
                                          Utilities.MakeInputParameter("RosterShiftStatusID", _rosterShiftStatusId),
                                          Utilities.MakeInputParameter("ShiftNumber", _shiftNumber),
                                          Utilities.MakeInputParameter("DateShiftStarts", _dateShiftStarts),
                                          Utilities.MakeInputParameter("DateShiftEnds", _dateShiftEnds),
                                          Utilities.MakeInputParameter("Loading", _loading)
                                      };
        }

        #endregion
    }
}
