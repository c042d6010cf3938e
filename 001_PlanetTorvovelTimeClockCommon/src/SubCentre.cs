/*
 * Models a sub-centre that belongs to a centre: a name, a description, two account codes, a
 * display order, a legacy flag and a balance flag, plus the delete status, children flag and last
 * message that IRecordStatus needs. Every settable value goes through a setter that notifies only
 * when the value changes, except the id, which always notifies. SqlParameters sends the key and
 * the editable columns. The status members, the message and IsBalance are not part of what it
 * sends. DisplayNameWithStatus is worked out from Name and IsLegacy on each read.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SubCentre : Record, IRecordStatus
    {
        #region Fields (IRecordstatus)
        /// <summary>
        /// State for IRecordStatus, kept apart from the storage region. None of it is included in
        /// SqlParameters.
        /// </summary>
        private bool _canDelete;
        private bool _hasChildren;
        private String _message;
        #endregion

        /// <summary>
        /// Column names for the sub-centre itself. CanDelete appears both here and in
        /// ColumnNamesExtended, with the same text.
        /// </summary>
        public static class ColumnNames
        {
            public const string SubCentreId = "SubCentreId";
            public const string CentreId = "CentreId";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string AccountCode = "AccountCode";
            public const string AccountCode2 = "AccountCode2";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
            public const string CanDelete = "CanDelete";
        }

        /// <summary>
        /// Names for the status columns that accompany a sub-centre but are not sent by
        /// SqlParameters.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string CanDelete = "CanDelete";
            public const string HasChildren = "HasChildren";
        }

        #region Properties

        #region Storage
        private int _centreId;
        private string _name;
        private string _description;
        private string _accountCode;
        private string _accountCode2;
        private int _displayIndex;
        private bool _isLegacy;
        /// <summary>
        /// IsBalance has no entry in ColumnNames and is not sent by SqlParameters.
        /// </summary>
        private bool _isBalance;
        #endregion

        #region IRecordStatus
        [DataMember]
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                if (!CanDelete.Equals(value))
                {
                    _canDelete = value;
                    RaisePropertyChanged("CanDelete");
                }
            }
        }

        [DataMember]
        public bool HasChildren
        {
            get { return _hasChildren; }
            set
            {
                if (!HasChildren.Equals(value))
                {
                    _hasChildren = value;
                    RaisePropertyChanged("HasChildren");
                }
            }
        }

        [DataMember]
        public String DisplayNameWithStatus
        {
            get
            {
                // Built on each read, e.g. Name "Stores" with IsLegacy true gives "Stores
                // (Inactive)". A null Name with IsLegacy true gives " (Inactive)" because
                // concatenation treats null as empty, while a null Name with IsLegacy false
                // returns null.
                if (!IsLegacy)
                    return Name;
                else return Name + " (Inactive)";
            }
            // Assignments are ignored, so a deserialised value never overrides the one worked out
            // from Name and IsLegacy.
            set
            {
                // Do nothing needed for WCF
            }
        }

        /// <summary>
        /// Last error message
        /// </summary>
        [DataMember]
        public String Message
        {
            get { return _message; }
            set
            {
                // Reference comparison, as for the other string setters: equal text in a new
                // instance still notifies.
                if (!Object.ReferenceEquals(Message, value))
                {
                    _message = value;
                    RaisePropertyChanged("Message");
                }
            }
        }
        #endregion

        [DataMember]
        public int SubCentreId
        {
            // The key is stored in the base record, and setting it notifies even when the value is
            // unchanged.
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("SubCentreId");
            }
        }

        [DataMember]
        public int CentreId
        {
            get { return _centreId; }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Names with equal text but different instances count as changes, the same as in
                // the other string setters.
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!Object.ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public string AccountCode
        {
            get { return _accountCode; }
            set
            {
                if (!Object.ReferenceEquals(AccountCode, value))
                {
                    _accountCode = value;
                    RaisePropertyChanged("AccountCode");
                }
            }
        }

        [DataMember]
        public string AccountCode2
        {
            get { return _accountCode2; }
            set
            {
                if (!Object.ReferenceEquals(AccountCode2, value))
                {
                    _accountCode2 = value;
                    RaisePropertyChanged("AccountCode2");
                }
            }
        }

        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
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
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        [DataMember]
        public bool IsBalance
        {
            get { return _isBalance; }
            set
            {
                if (!IsBalance.Equals(value))
                {
                    _isBalance = value;
                    RaisePropertyChanged("IsBalance");
                }
            }
        }

        #endregion

        public SubCentre() { }

        /// <summary>
        /// Parameter names are literals rather than ColumnNames entries, so renaming a constant
        /// does not change what is sent. The order differs from ColumnNames: Description comes
        /// after both account codes.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter<Int64?>("SubCentreId", NullableRecordId),
                Utilities.MakeInputParameter<Int32>("CentreId", CentreId),
                Utilities.MakeInputParameter<String>("Name", Name),
                Utilities.MakeInputParameter<String>("AccountCode", AccountCode),
                Utilities.MakeInputParameter<String>("AccountCode2", AccountCode2),
                Utilities.MakeInputParameter<String>("Description", Description),
                Utilities.MakeInputParameter<Int32>("DisplayIndex", DisplayIndex),
                Utilities.MakeInputParameter<bool>("IsLegacy", IsLegacy)
            };
        }
    }
}
