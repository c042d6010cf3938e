/*
 * A serializable record of one site's metadata entry that tells listeners about edits. Every
 * public property is a data-contract member backed by a private field. Each setter writes the
 * field and raises PropertyChanged only when the new value differs from what the getter currently
 * returns. Besides the entry's own values (site and type ids, display name, start date, nullable
 * decimal value, balance flag), it carries editing state: old and new start dates, a save type, a
 * user name and changed/new flags. Callers set and read that state; nothing in the class links it
 * to the other values. The nested ColumnNames constants cover only the first six properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Serialization is opt-in, so only members marked DataMember are written. The PropertyChanged
    /// event is not serialized, so a deserialized copy starts with no subscribers attached.
    /// </summary>
    [DataContractAttribute]
    public class SiteMetaData : INotifyPropertyChanged
    {
        #region MemberVariables

        private int _siteId;
        private int _metaDataTypeId;
        private string _displayName;
        private DateTime? _dateStart;
        private DateTime? _oldDateStart;
        private DateTime? _newDateStart;
        /// <summary>
        /// Nullable, so "no value" (null) and zero are distinct states.
        /// </summary>
        private decimal? _value;
        private bool _isBalance;
        private int _saveType;
        private string _currentUser;
        private bool _isChanged;
        private bool _isNew;

        #endregion

        #region Attributes

        [DataMemberAttribute()]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // The guard reads through the getter and compares by value, so assigning the id it
                // already holds changes nothing and raises no event.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMemberAttribute()]
        public int MetaDataTypeId
        {
            get { return _metaDataTypeId; }
            set
            {
                if (!MetaDataTypeId.Equals(value))
                {
                    _metaDataTypeId = value;
                    RaisePropertyChanged("MetaDataTypeId");
                }
            }
        }

        [DataMemberAttribute()]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                // Strings are compared by reference, not by text. A different string instance with
                // the same characters still counts as a change and raises DisplayName; assigning
                // the very same instance does not.
                if (!object.ReferenceEquals(DisplayName, value))
                {
                    _displayName = value;
                    RaisePropertyChanged("DisplayName");
                }
            }
        }

        [DataMemberAttribute()]
        public DateTime? DateStart
        {
            get { return _dateStart; }
            set
            {
                // Nullable<DateTime>.Equals treats two nulls as equal and a null against a date as
                // different, so clearing an already empty date raises nothing.
                if (!DateStart.Equals(value))
                {
                    _dateStart = value;
                    RaisePropertyChanged("DateStart");
                }
            }
        }

        [DataMemberAttribute()]
        public DateTime? OldDateStart
        {
            get { return _oldDateStart; }
            set
            {
                // Held separately from DateStart. Setting DateStart does not update OldDateStart
                // or NewDateStart, so callers fill them explicitly.
                if (!OldDateStart.Equals(value))
                {
                    _oldDateStart = value;
                    RaisePropertyChanged("OldDateStart");
                }
            }
        }

        [DataMemberAttribute()]
        public DateTime? NewDateStart
        {
            get { return _newDateStart; }
            set
            {
                if (!NewDateStart.Equals(value))
                {
                    _newDateStart = value;
                    RaisePropertyChanged("NewDateStart");
                }
            }
        }


        [DataMemberAttribute()]
        public decimal? Value
        {
            get { return _value; }
            set
            {
                // Moving from null to 0, or from 0 to null, counts as a change here and raises
                // Value.
                if (!Value.Equals(value))
                {
                    _value = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        [DataMemberAttribute()]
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

        [DataMemberAttribute()]
        public int SaveType
        {
            get { return _saveType; }
            set
            {
                if (!SaveType.Equals(value))
                {
                    _saveType = value;
                    RaisePropertyChanged("SaveType");
                }
            }
        }

        [DataMemberAttribute()]
        public string CurrentUser
        {
            get { return _currentUser; }
            set
            {
                // Uses the same reference comparison as DisplayName.
                if (!object.ReferenceEquals(CurrentUser, value))
                {
                    _currentUser = value;
                    RaisePropertyChanged("CurrentUser");
                }
            }
        }

        [DataMemberAttribute()]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // Set only from outside. No setter in this class turns IsChanged or IsNew on when
                // another property is edited.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        [DataMemberAttribute()]
        public bool IsNew
        {
            get { return _isNew; }
            set
            {
                if (!IsNew.Equals(value))
                {
                    _isNew = value;
                    RaisePropertyChanged("IsNew");
                }
            }
        }

        #endregion

        /// <summary>
        /// Name constants whose values equal the property names exactly. OldDateStart,
        /// NewDateStart, SaveType, CurrentUser, IsChanged and IsNew have no entry here.
        /// </summary>
        public class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string MetaDataTypeId = "MetaDataTypeId";
            public const string DisplayName = "DisplayName";
            public const string DateStart = "DateStart";
            public const string Value = "Value";
            public const string IsBalance = "IsBalance";
        }

        #region Notification Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this helper after storing its field. The null check skips raising
        /// when no handler is attached. The name passed must be the property's exact name for bound
        /// views to refresh. It is virtual, so a derived type can intercept or extend
        /// notifications.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
