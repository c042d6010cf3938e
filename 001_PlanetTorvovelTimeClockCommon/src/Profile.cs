/*
 * Represents a profile record that can be serialized and raises change notifications. It holds a
 * name, a legacy flag, historical and parent profile ids, and a person's first and last name.
 * Value setters store and raise PropertyChanged only when the value differs, while ProfileId maps
 * straight onto the base RecordId. SqlParameters sends the id and four profile fields but not the
 * name parts. FullName is recomputed from FirstName and LastName on every read.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Profile : Record
    {
        #region FIELDS
        private string _profileName;    
        private bool _isLegacy;
        private int? _historicalId;
        private int? _parentProfileId;
        private string _firstName;
        private string _lastName;
        #endregion FIELDS
    
        #region PROPERTIES
        /// <summary>
        /// The order is the id as an input-output parameter from NullableRecordId, then IsLegacy,
        /// HistoricalId, ParentProfileId and ProfileName. FirstName, LastName and FullName are not
        /// sent.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            SqlParameter[] parameters =
            {
                Utilities.MakeInputOutputParameter("ProfileId", NullableRecordId),
                Utilities.MakeInputParameter("IsLegacy", IsLegacy), 
                Utilities.MakeInputParameter("HistoricalId", HistoricalId), 
                Utilities.MakeInputParameter("ParentProfileId", ParentProfileId),
                Utilities.MakeInputParameter("ProfileName", ProfileName)
            };

            return parameters;
        }    
    
        [DataMember]
        public int ProfileId
        {
            get { return Utilities.ToInt(RecordId); }
            // Assigns and raises ProfileId on every call, with no change check.
            set 
            {
                RecordId = value;
                RaisePropertyChanged("ProfileId");
            }
        }

        [DataMember]
        public string ProfileName
        {
            get { return _profileName; }
            set
            {
                if (!ReferenceEquals(ProfileName, value))
                {
                    _profileName = value;
                    RaisePropertyChanged("ProfileName");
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
        public int? HistoricalId
        {
            get { return _historicalId; }
            set
            {
                if (!HistoricalId.Equals(value))
                {
                    _historicalId = value;
                    RaisePropertyChanged("HistoricalId");
                }                
            }
        }

        [DataMember]
        public int? ParentProfileId
        {
            get { return _parentProfileId; }
            set
            {
                // Nullable Equals makes null to null a no-op, while clearing a parent id from 7 to
                // null raises ParentProfileId.
                if (!ParentProfileId.Equals(value))
                {
                    _parentProfileId = value;
                    RaisePropertyChanged("ParentProfileId");
                }                
            }
        }

        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // Setting FirstName or LastName changes what FullName returns, but no
                // PropertyChanged is raised for FullName itself.
                if (!ReferenceEquals(FirstName, value))
                {
                    _firstName = value;
                    RaisePropertyChanged("FirstName");
                }
            }
        }

        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (!ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        [DataMember]
        public string FullName
        {
            get
            {
                // FullName joins the parts in "First Last" order: FirstName "A" with LastName "B"
                // gives "A B". A null or empty FirstName returns LastName alone, which may itself
                // be null. A null LastName with FirstName "A" gives "A " with a trailing space.
                if (!string.IsNullOrEmpty(FirstName))
                {
                    return FirstName + " " + LastName;
                }

                return LastName;
            }

            // The setter discards its value, so an assigned or deserialized FullName is dropped
            // and each read recomputes it.
            set { }
        }
        #endregion PROPERTIES

        #region EVENTS
        /// <summary>
        /// Setters in this class resolve RaisePropertyChanged to the method declared below, which
        /// raises this event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion EVENTS

        #region METHODS
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }      
        #endregion METHODS

        #region INNER CLASSES
        /// <summary>
        /// FirstName and LastName have column names here even though SqlParameters does not send
        /// them. The parameter names in SqlParameters are separate literals, not these constants.
        /// </summary>
        public static class ColumnNames
        {
            public const string ProfileId = "ProfileId";
            public const string ProfileName = "ProfileName";
            public const string IsLegacy = "IsLegacy";
            public const string HistoricalId = "HistoricalId";
            public const string ParentProfileId = "ParentProfileId";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
        }
    
        #endregion INNER CLASSES
    }
}
