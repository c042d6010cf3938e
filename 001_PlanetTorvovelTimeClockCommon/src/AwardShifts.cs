using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Represents a record for Award shift.
    /// </summary>
    [DataContract]
    public partial class AwardShift : Record
    {
        #region Private data members

        string _shiftName;

        #endregion

        #region Public Properties

        /// <summary>
        /// The name of the shift.
        /// </summary>
        [DataMember]
        public string ShiftName
        {
            get { return _shiftName; }
            set
            {
                // Compared by reference, so a new string with the same text still raises the
                // event.
                if (!ReferenceEquals(ShiftName, value))
                {
                    _shiftName = value;

                    RaisePropertyChanged("ShiftName");
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents a record of details for a AwardShift of the record.
    /// </summary>
    public partial class AwardShift
    {
        #region Column constants

        /// <summary>
        /// Each name here is repeated as a literal in SqlParameters, so keep both in step.
        /// </summary>
        public static class ColumnNames
        {
            public const string AwardShiftId = "AwardShiftID";
            public const string AwardId = "AwardID";
            public const string ShiftId = "ShiftID";
        }

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public AwardShift()
            : base()
        {
        }

        #region Private data members

        int _awardId;
        int _shiftId;        

        #endregion
        
        #region Public properties

        /// <summary>
        /// The current record id of this entity.
        /// </summary>
        [DataMember]
        public int AwardShiftId
        {
            get { return Utilities.ToInt(this.RecordId); }
            // Always raises the event, with no check that the id changed. The value is stored as
            // RecordId.
            set
            {
                this.RecordId = value;
                RaisePropertyChanged("AwardShiftId");
            }
        }

       
        /// <summary>
        /// Corresponds to the AwardId column in the database.
        /// </summary>
        [DataMember]
        public int AwardId
        {
            get { return _awardId; }
            set
            {
                if (!AwardId.Equals(value))
                {
                    _awardId = value;
                    RaisePropertyChanged("AwardId");
                }
            }
        }

        /// <summary>
        /// Corresponds to the ShiftId column in the database.
        /// </summary>
        [DataMember]
        public int ShiftId
        {
            get { return _shiftId; }
            set
            {
                if (!ShiftId.Equals(value))
                {
                    _shiftId = value;
                    RaisePropertyChanged("ShiftId");
                }
            }
        }                        

        #endregion

        /// <summary>
        /// Returns a parameter array containing all of the InputParameters the object has. 
        /// </summary>		
        public override SqlParameter[] SqlParameters()
        {
            // Reads the fields directly, which hold the same values the AwardId and ShiftId
            // properties return. The id is input-output so the stored procedure can write a value
            // back into it.
            return new SqlParameter[] 
        {     
            Utilities.MakeInputOutputParameter("AwardShiftID", NullableRecordId),
            Utilities.MakeInputParameter("AwardID", _awardId),
            Utilities.MakeInputParameter("ShiftID", _shiftId)
        };
        }
    }
}
