/*
 * A serializable, change-notifying carrier for a roster centre's id, name, display position and
 * department, implementing INotifyPropertyChanged itself with no record base or SQL mapping.
 * Setters store and raise only on a differing value, using ColumnNames constants that equal the
 * property names.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RosterCentreServiceEntity : INotifyPropertyChanged
    {
        #region Column names

        /// <summary>
        /// The constants serve only as notification names in this class; they carry no database
        /// binding here.
        /// </summary>
        public static class ColumnNames
        {
            public const string RosterCentreId = "RosterCentreId";
            public const string Name = "Name";
            public const string DisplayIndex = "DisplayIndex";
            public const string DepartmentId = "DepartmentId";

        }
        #endregion

        #region Data members

        private int _rosterCentreId;

        private string _name;

        private int _displayIndex;
        
        private int _departmentId;

        [DataMember]
        public int RosterCentreId
        {
            get { return _rosterCentreId; }

            set
            {
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged(ColumnNames.RosterCentreId);
                }
            }
        }


        [DataMember]
        public string Name
        {
            get { return _name; }

            set
            {
                // ReferenceEquals compares instances, so assigning the same text from a new string
                // still stores it and notifies.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }

            set
            {
                // No range is enforced; zero or negative indexes are stored as given, and 0 on a
                // new instance raises nothing because it equals the default.
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged(ColumnNames.DisplayIndex);
                }
            }
        }

        [DataMember]
        public int DepartmentId
        {
            get { return _departmentId; }

            set
            {
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged(ColumnNames.DepartmentId);
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Without this check an instance with no subscribers would throw on the first change.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
