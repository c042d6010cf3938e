/*
 * Describes one accommodation type as a serializable record with a name, a display position, a
 * legacy flag and a deletability flag. It builds on the inherited Record for its id and change
 * notification. Each setter stores the new value and raises a property-changed notification only
 * when the value differs from the current one. SqlParameters turns the record into command
 * parameters: the id through MakeInputOutputParameter, and name, display index and legacy flag as
 * inputs, while CanDelete is kept out of them.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class AccommodationType : Record
    { 
        #region Private Variables

        private string _name;
        private int _displayIndex;
        private bool _isLegacy;
        private bool _canDelete;

        #endregion

        #region Override Functions

        public override SqlParameter[] SqlParameters()
        {
            return new[] {
                                Utilities.MakeInputOutputParameter("AccommodationTypeID", NullableRecordId),
                                Utilities.MakeInputParameter("Name", _name),
                                Utilities.MakeInputParameter("DisplayIndex", _displayIndex),
                                Utilities.MakeInputParameter("IsLegacy", _isLegacy)
                               };
        }
        #endregion

        #region Public Properties

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // ReferenceEquals compares string instances, not contents, so assigning an equal
                // but separately built string still replaces the field and raises Name.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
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
        #endregion

        /// <summary>
        /// Column name strings for reading this type; AccommodationTypeId keeps the upper-case ID
        /// spelling used by the id parameter.
        /// </summary>
        public static class ColumnNames
        {
            public const string AccommodationTypeId = "AccommodationTypeID";
            public const string Name = "Name";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
        }
    }
}
