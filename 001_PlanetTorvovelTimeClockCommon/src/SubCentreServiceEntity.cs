/*
 * Describes a sub-centre's service entry by id, name and display position as a serializable
 * object. It has its own change notification instead of the Record base, so it carries no SQL
 * parameters. Each setter raises a notification only when the value differs.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SubCentreServiceEntity : INotifyPropertyChanged
    {
        #region Private Variables

        private int _subCentreId;
        private string _name;
        private int _displayIndex;

        #endregion

        #region Public Functions

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The local copy stops a handler removed on another thread between the check and the
            // call from causing a null reference.
            var handler = PropertyChanged;

            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Public Properties

        [DataMember]
        public int SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // ReferenceEquals compares instances, so an equal string built separately still
                // counts as a change.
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

        #endregion

        #region ColumnNames

        /// <summary>
        /// Column names for reading these entries; SubCentreId maps to the upper-case SubCentreID
        /// column.
        /// </summary>
        public static class ColumnNames
        {
            public const string SubCentreId = "SubCentreID";
            public const string Name = "Name";
            public const string DisplayIndex = "DisplayIndex";
        }

        #endregion
    }
}
