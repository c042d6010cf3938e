/*
 * Holds one lookup entry as a Record subclass: a Key with display Text and an optional decimal
 * Value under a LookupTypeId, with nullable OrganisationId and SiteId. Its id is stored in the
 * inherited RecordId. Other values sit in properties that raise PropertyChanged only on a real
 * change. SqlParameters turns them into SQL parameters in a fixed order.
 */
using System;
using System.Data.SqlClient;

using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class LookupValue : Record
    {

        public static class ColumnNames
        {
            public const String LookupValueId = "LookupValueId";
            public const String LookupTypeId = "LookupTypeId";
            public const String OrganisationId = "OrganisationId";
            public const String SiteId = "SiteId";
            public const String Key = "Key";
            public const String Text = "Text";
            public const String Value = "Value";
            public const String DisplayIndex = "DisplayIndex";
        }

        #region Functions

        /// <summary>
        /// The id goes first as an input-output long? built from NullableRecordId, then the seven
        /// other columns in ColumnNames order. IsDeleted and IsChanged are not sent. A null
        /// OrganisationId or SiteId is handed to MakeInputParameter as null, not as 0.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                   Utilities.MakeInputOutputParameter<long?>("LookupValueId", NullableRecordId)
                  ,Utilities.MakeInputParameter("LookupTypeId", LookupTypeId)
                  ,Utilities.MakeInputParameter("OrganisationId", OrganisationId)
                  ,Utilities.MakeInputParameter("SiteId", SiteId)
                 , Utilities.MakeInputParameter("Key", Key)
                 , Utilities.MakeInputParameter("Text", Text)
                 , Utilities.MakeInputParameter("Value", Value)
                 , Utilities.MakeInputParameter("DisplayIndex", DisplayIndex)               
            };
        }
        #endregion // Functions

        #region Data Members

        [DataMember]
        public int LookupValueId
        {
            // Reads the inherited RecordId through Utilities.ToInt. The setter writes RecordId and
            // raises the event on every call, with no equality check.
            get { return Utilities.ToInt(RecordId); }
            set { RecordId = value; RaisePropertyChanged("LookupValueId"); }
        }

        private int _lookupTypeId;
        [DataMember]
        public int LookupTypeId
        {
            get { return _lookupTypeId; }
            set
            {
                if (!LookupTypeId.Equals(value))
                {
                    _lookupTypeId = value;
                    RaisePropertyChanged("LookupTypeId");
                }
            }
        }

        /// <summary>
        /// Int32?, so null and 0 are distinct here: setting null and then 0 raises PropertyChanged
        /// twice.
        /// </summary>
        private Int32? _organisationId;
        [DataMember]
        public Int32? OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        private Int32? _siteId;
        [DataMember]
        public Int32? SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        private String _key;
        [DataMember]
        public String Key
        {
            get { return _key; }
            set
            {
                // Compared by reference, as with the other strings, so assigning an equal but
                // separate string instance still raises the event.
                if (!Object.ReferenceEquals(Key, value))
                {
                    _key = value;
                    RaisePropertyChanged("Key");
                }
            }
        }

        private String _text;
        [DataMember]
        public String Text
        {
            get { return _text; }
            set
            {
                if (!Object.ReferenceEquals(Text, value))
                {
                    _text = value;
                    RaisePropertyChanged("Text");
                }
            }
        }

        private Decimal? _value;
        [DataMember]
        public Decimal? Value
        {
            get { return _value; }
            set
            {
                // Value on the left is the property, read through its getter; value on the right
                // is the setter's incoming argument. So this compares the stored decimal with the
                // new one by value.
                if (!Value.Equals(value))
                {
                    _value = value;
                    RaisePropertyChanged("Value");
                }
            }
        }


        /// <summary>
        /// Sent to SQL as a plain int; nothing here checks it for uniqueness or range, so
        /// duplicates and negatives are passed through.
        /// </summary>
        private int _displayIndex;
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


        private bool _isDeleted;
        [DataMember]
        public bool IsDeleted
        {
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


        private bool _isChanged;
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

        #endregion // Data Members



    }
  

}
