/*
 * A rate code record holding a code and description under a rate group and a legacy flag. It also
 * carries read-side extras: the group and yield level codes, attached room types and edit flags.
 * RateCodeId lives in the Record base's RecordId. SqlParameters sends it through the input-output
 * helper together with the group id, code, description and legacy flag, in that order.
 * RateGroupCode, YieldLevelCode and the extended properties are not sent.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RateCode : Record
    {
        /// <summary>
        /// RateGroupCode and YieldLevelCode appear here but have no parameter in SqlParameters,
        /// unlike the other five.
        /// </summary>
        public static class ColumnNames
        {
            public const string RateCodeId      = "RateCodeId";
            public const string RateGroupId     = "RateGroupId";
            public const string Code            = "Code";
            public const string Description     = "Description";
            public const string RateGroupCode   = "RateGroupCode";
            public const string YieldLevelCode  = "YieldLevelCode";
            public const string IsLegacy = "IsLegacy";
        }
        /// <summary>
        /// Builds five parameters whose names repeat the ColumnNames strings; only the id uses the
        /// input-output helper.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                              Utilities.MakeInputOutputParameter("RateCodeId", NullableRecordId),
                              Utilities.MakeInputParameter("RateGroupId", RateGroupId),
                              Utilities.MakeInputParameter("Code", Code),
                              Utilities.MakeInputParameter("Description", Description),
                              Utilities.MakeInputParameter("IsLegacy", IsLegacy)
                       };
        }

        [DataMember()]
        public int RateCodeId
        {
            // Reads RecordId through Utilities.ToInt. The setter writes RecordId and raises on
            // every call, whether or not the value changed.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("RateCodeId");
            }
        }
        [DataMember()]
        public int RateGroupId
        {
            get { return _rateGroupId; }
            set
            {
                // Compares ints by value, so reassigning the same group id raises nothing.
                if (!RateGroupId.Equals(value))
                {
                    _rateGroupId = value;
                    RaisePropertyChanged("RateGroupId");
                }
            }
        }
        [DataMember()]
        public string Code
        {
            get { return _code; }
            set
            {
                // Uses reference comparison, so a new string with the same characters still raises
                // Code; Description and the other strings behave alike.
                if (!ReferenceEquals(Code, value))
                {
                    _code = value;
                    RaisePropertyChanged("Code");
                }
            }
        }
        [DataMember()]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }
        [DataMember()]
        public string YieldLevelCode
        {
            get { return _yieldLevelCode; }
            set
            {
                if (!ReferenceEquals(YieldLevelCode, value))
                {
                    _yieldLevelCode = value;
                    RaisePropertyChanged("YieldLevelCode");
                }
            }
        }
        [DataMember()]
        public string RateGroupCode
        {
            // Kept separately from RateGroupId, so setting one does not update the other.
            get { return _rateGroupCode; }
            set
            {
                if (!ReferenceEquals(RateGroupCode, value))
                {
                    _rateGroupCode = value;
                    RaisePropertyChanged("RateGroupCode");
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

        int _rateGroupId;
        string _code;
        string _description;
        string _yieldLevelCode;
        string _rateGroupCode;
        bool _isLegacy;


        #region Extended Properties

        /// <summary>
        /// The room type list starts null. Notifications fire only when the list reference changes,
        /// not when items are added or removed.
        /// </summary>
        List<RateCodeRoomType> _rateCodeRoomTypes;
        bool _isDeleted = default(bool);
        bool _isChanged = default(bool);
        [DataMember()]
        public List<RateCodeRoomType> RateCodeRoomTypes
        {
            get { return _rateCodeRoomTypes; }
            set
            {
                if (!ReferenceEquals(RateCodeRoomTypes, value))
                {
                    _rateCodeRoomTypes = value;
                    RaisePropertyChanged("RateCodeRoomTypes");
                }
            }
        }
        [DataMember()]
        public bool IsDeleted
        {
            // IsDeleted and IsChanged are flags that nothing in this class sets or reads.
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

        

        #endregion

        /// <summary>
        /// Leaves every field at its default: ids 0, strings and the room type list null, and flags
        /// false.
        /// </summary>
        public RateCode()
            : base()
        {

        }
    }
}
