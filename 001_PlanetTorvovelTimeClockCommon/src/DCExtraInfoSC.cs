/*
 * Carries centre fields and SC fields (an id, a name, a display index and a balance flag for each)
 * plus a list of DCExtraInfoMC items, as a serializable DCExtraInfo subtype. Each setter stores a
 * value only when it changes and then calls RaisePropertyChanged, which this class inherits. Most
 * setters pass a ColumnNames string, while CentreId, SCId and DCExtraInfoMCs pass their property
 * names as literals.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DCExtraInfoSC : DCExtraInfo
    {
        /// <summary>
        /// Column name in data model class
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// The id constants end in uppercase "ID" ("CentreID", "SCID"). The CentreId and SCId
            /// setters raise "CentreId" and "SCId", so those event names match the properties, not
            /// these constants.
            /// </summary>
            public const string CentreId = "CentreID";
            public const string CentreName = "CentreName";
            public const string CentreDisplayIndex = "CentreDisplayIndex";
             public const string CentreIsBalance = "CentreIsBalance";
            public const string SCId = "SCID";
            public const string SCName = "SCName";
            public const string SCDisplayIndex = "SCDisplayIndex";
            public const string SCIsBalance = "SCIsBalance";
        }

        /// <summary>
        /// Plain backing fields for the eight scalar properties; with the empty constructor they
        /// start at 0, null and false.
        /// </summary>
        int _centreId;        string _centreName;        int _centreDisplayIndex;        bool _centreIsBalance;
        int _scId;        string _scName;        int _scDisplayIndex; bool _scIsBalance;

        /// <summary>
        /// Left null by the constructor, so code reading DCExtraInfoMCs must handle a missing list.
        /// </summary>
        List<DCExtraInfoMC> _dcExtraInfoMCs;

        #region - Constructor -

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DCExtraInfoSC()
        {
        }

        #endregion
        #region - Table Mapping properties -

        /// <summary>
        /// All eight scalar properties sit on this one line and share one pattern: compare with the
        /// current value, store, then raise a notification. Example: with CentreIsBalance false,
        /// setting true stores it and raises "CentreIsBalance"; setting true again raises nothing.
        /// </summary>
        [DataMember]        public int CentreId        {            get { return _centreId; }            set            {                if (CentreId != value)                {                    _centreId = value;                    RaisePropertyChanged("CentreId");                }            }        }        [DataMember]        public string CentreName        {            get { return _centreName; }            set            {                if (CentreName != value)                {                    _centreName = value;                    RaisePropertyChanged(ColumnNames.CentreName);                }            }        }        [DataMember]        public int CentreDisplayIndex        {            get { return _centreDisplayIndex; }            set            {                if (CentreDisplayIndex != value)                {                    _centreDisplayIndex = value;                    RaisePropertyChanged(ColumnNames.CentreDisplayIndex);                }            }        }        [DataMember]        public bool CentreIsBalance        {            get { return _centreIsBalance; }            set            {                if (CentreIsBalance != value)                {                    _centreIsBalance = value;                    RaisePropertyChanged(ColumnNames.CentreIsBalance);                }            }        }        [DataMember]        public int SCId        {            get { return _scId; }            set            {                if (SCId != value)                {                    _scId = value;                    RaisePropertyChanged("SCId");                }            }        }        [DataMember]        public string SCName        {            get { return _scName; }            set            {                if (SCName != value)                {                    _scName = value;                    RaisePropertyChanged(ColumnNames.SCName);                }            }        }        [DataMember]        public int SCDisplayIndex        {            get { return _scDisplayIndex; }            set            {                if (SCDisplayIndex != value)                {                    _scDisplayIndex = value;                    RaisePropertyChanged(ColumnNames.SCDisplayIndex);                }            }        }        [DataMember]        public bool SCIsBalance        {            get { return _scIsBalance; }            set            {                if (SCIsBalance != value)                {                    _scIsBalance = value;                    RaisePropertyChanged(ColumnNames.SCIsBalance);                }            }        }
        /// <summary>
        /// The setter compares list references, not contents. Adding or removing items in the
        /// current list raises no notification, while assigning a different list with identical
        /// items still counts as a change.
        /// </summary>
        [DataMember]
        public List<DCExtraInfoMC> DCExtraInfoMCs
        {
            get { return _dcExtraInfoMCs; }
            set
            {
                if (DCExtraInfoMCs != value)
                {
                    _dcExtraInfoMCs = value;
                    RaisePropertyChanged("DCExtraInfoMCs");
                }
            }
        }

        #endregion

    }
}
