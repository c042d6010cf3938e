/*
 * Describes a roster shift status with a name, a legacy flag and an IsValidRosterShift flag. It is
 * keyed by the base Record's RecordId, exposed as RosterShiftStatusId, and it also carries its own
 * IsChanged flag. Setters raise PropertyChanged only on real changes, and SqlParameters sends the
 * key, the name and both flags.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RosterShiftStatus : Record
    {
        /// <summary>
        /// The status of a shift that was called off; a zero-length shift with it is not saved.
        /// </summary>
        public const int Cancelled = 2;

        public static class ColumnNames
        {
            public const string RosterShiftStatusId = "RosterShiftStatusID";
            public const string Name = "Name";
            public const string IsLegacy = "IsLegacy";
            public const string IsValidRosterShift = "IsValidRosterShift";
        }

        //instance variables
        private string _name;
        private bool _isLegacy;
        private bool _isValidRosterShift;
        /// <summary>
        /// Starts as false, and nothing in this class sets it, so it changes only when a caller
        /// assigns IsChanged. It is not among the values in SqlParameters.
        /// </summary>
        private bool _isChanged = false;

        public RosterShiftStatus()
        {
        }

        [DataMember]
        public int RosterShiftStatusId
        {
            // Kept in RecordId and read through Utilities.ToInt. The setter has no equality check,
            // so every assignment raises the event.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("RosterShiftStatusId");
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Compared by reference, so an equal name held in another string instance still
                // raises the event.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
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
                    RaisePropertyChanged(ColumnNames.IsLegacy);
                }
            }
        }

        [DataMember]
        public bool IsValidRosterShift
        {
            get { return _isValidRosterShift; }
            set
            {
                if (!IsValidRosterShift.Equals(value))
                {
                    _isValidRosterShift = value;
                    RaisePropertyChanged(ColumnNames.IsValidRosterShift);
                }
            }
        }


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

        #region Database operation methods
        /// <summary>
        /// Builds four parameters: the key through MakeInputOutputParameter with NullableRecordId,
        /// then Name, IsLegacy and IsValidRosterShift through MakeInputParameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
		       {
                   Utilities.MakeInputOutputParameter(ColumnNames.RosterShiftStatusId, NullableRecordId),
    			   Utilities.MakeInputParameter(ColumnNames.Name, Name),
                       Utilities.MakeInputParameter(ColumnNames.IsLegacy, IsLegacy),
                       Utilities.MakeInputParameter(ColumnNames.IsValidRosterShift, IsValidRosterShift)

		       };
        }
        #endregion Database operation methods

    }
}
