/*
 * Represents one rate group on the Record base. The ID sits in the inherited RecordId, each scalar
 * setter assigns and raises PropertyChanged only on a change, and SqlParameters packs the saveable
 * fields as SQL parameters. The class also carries a YieldLevelCode, a RateCodes list and
 * IsDeleted and IsChanged flags. None of these is sent as a parameter, so they exist only on the
 * object and in serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RateGroup: Record
    {


        #region ColumnNames
        /// <summary>
        /// The parameter names in SqlParameters are literals equal to these strings, not references
        /// to them.
        /// </summary>
        public static class ColumnNames
        {
            public const string RateGroupId = "RateGroupId";
            public const string SiteYieldLevelId = "SiteYieldLevelId";
            public const string Code = "Code";
            public const string Description = "Description";
            public const string YieldLevelCode = "YieldLevelCode";
            public const string IsLegacy = "IsLegacy";
        }
        #endregion

        #region SqlParameters
        /// <summary>
        /// Returns five parameters: the ID through MakeInputOutputParameter with NullableRecordId,
        /// then SiteYieldLevelId, Code, Description and IsLegacy through MakeInputParameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
                       {
                           Utilities.MakeInputOutputParameter("RateGroupId", NullableRecordId),
                           Utilities.MakeInputParameter("SiteYieldLevelId", SiteYieldLevelId),
                           Utilities.MakeInputParameter("Code", Code),
                           Utilities.MakeInputParameter("Description", Description),
                           Utilities.MakeInputParameter("IsLegacy", IsLegacy)
                       };
        }
        #endregion

        #region RateGroupId
        [DataMember]
        public int RateGroupId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // No equality check here, so re-assigning the same ID still raises the event.
                RecordId = value;
                RaisePropertyChanged("RateGroupId");
            }
        }
        #endregion
        #region SiteYieldLevelId
        private int _siteYieldLevelId;
        [DataMember]
        public int SiteYieldLevelId
        {
            get { return _siteYieldLevelId; }
            set
            {
                if (!SiteYieldLevelId.Equals(value))
                {
                    _siteYieldLevelId = value;
                    RaisePropertyChanged("SiteYieldLevelId");
                }
            }
        }
        #endregion
        #region Code
        private string _code;
        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                if (Code != value)
                {
                    _code = value;
                    RaisePropertyChanged("Code");
                }
            }
        }
        #endregion
        #region Description
        private string _description;
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (Description != value)
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }
        #endregion
        #region YieldLevelCode
        private string _yieldLevelCode;
        [DataMember]
		public string YieldLevelCode
        {
            get { return _yieldLevelCode; }
			set
            {
				// Ordinal comparison, so null and an empty string differ and switching between
				// them raises the event.
				if (YieldLevelCode != value)
				{
					_yieldLevelCode = value; 
					RaisePropertyChanged("YieldLevelCode");
				}
			}
		}
        #endregion
        #region IsLegacy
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
        #endregion

        #region RateCodes
        private List<RateCode> _rateCodes;
        [DataMember]
        public List<RateCode> RateCodes
        {
            get { return _rateCodes; }
            set
            {
                // List != compares references, so assigning a new list with the same items raises
                // the event, while adding to or removing from the current list raises nothing.
                if (RateCodes != value)
                {
                    _rateCodes = value;
                    RaisePropertyChanged("RateCodes");
                }
            }
        }
        #endregion

        #region IsDeleted
        private bool _isDeleted;
        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Setting IsDeleted changes only this flag. No setter in this class removes the
                // group or touches IsChanged.
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }
        #endregion

        #region IsChanged
        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // None of the other setters here assign IsChanged, so changing Code or Description
                // leaves it as it was until something sets it directly.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }
        #endregion

        public RateGroup()
        {
        }
    }
}
