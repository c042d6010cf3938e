/*
 * Records a tag name with its version string, creation date and creator. It is serializable as a
 * data contract and raises property-change events itself rather than through a Record base.
 * TagVersionID, TagName and Version raise PropertyChanged on change, while DateCreated and
 * CreatedBy simply store values with no notification. The class builds no SQL parameters;
 * ColumnNames lists its five column names.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContractAttribute()]
    public class TagVersion : INotifyPropertyChanged
    {

        #region Constructors

        public TagVersion() { }
        
        #endregion

        #region Properties

        private int _tagVersionID;
        [DataMemberAttribute()]
        public int TagVersionID
        {
            get { return _tagVersionID; }
            set
            {
                // A plain int comparison; assigning an equal id raises nothing.
                if (TagVersionID != value)
                {
                    _tagVersionID = value;
                    RaisePropertyChanged("TagVersionID");
                }
            }
        }

        private string _tagName;
        [DataMemberAttribute()]
        public string TagName
        {
            get { return _tagName; }
            set
            {
                // Compared by reference, so a new string instance with the same text still raises
                // TagName.
                if (!object.ReferenceEquals(TagName, value))
                {
                    _tagName = value;
                    RaisePropertyChanged("TagName");
                }
            }
        }


        private string _version;
        [DataMemberAttribute()]
        public string Version
        {
            get { return _version; }
            set
            {
                if (!object.ReferenceEquals(Version, value))
                {
                    _version = value;
                    RaisePropertyChanged("Version");
                }
            }
        }


        private Nullable<DateTime> _dateCreated;
        [DataMemberAttribute()]
        public Nullable<DateTime> DateCreated
        {
            get
            {
                return _dateCreated;
            }
            // No change check and no event, so bound listeners do not see updates to DateCreated.
            set
            {
                _dateCreated = value;
            }
        }

        private string _createdBy;
        [DataMemberAttribute()]
        public string CreatedBy
        {
            get
            {
                // Returns string.Empty in place of null. Readers and the data contract serializer,
                // which reads through this getter, therefore get "" for an unset creator, while
                // the field itself stays null until assigned.
                return (_createdBy != null ? _createdBy : string.Empty);
            }
            set
            {
                _createdBy = value;
            }
        }

        #endregion
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the delegate first so that an unsubscribe on another thread between the test and
        /// the call cannot leave a null handler to invoke.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Column Names
        public static class ColumnNames
        {
            public const string TagVersionID = "TagVersionID";

            public const string TagName = "TagName";

            public const string Version = "Version";

            public const string DateCreated = "DateCreated";

            public const string CreatedBy = "CreatedBy";
        }

        #endregion
    }
}
