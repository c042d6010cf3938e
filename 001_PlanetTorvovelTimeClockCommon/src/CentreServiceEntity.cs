/*
 * A serializable, change-notifying carrier for a centre's ids, name and display position, with no
 * database mapping of its own. It implements INotifyPropertyChanged directly instead of inheriting
 * a record base, so every setter calls its own RaisePropertyChanged. Each setter stores and
 * notifies only when the value differs, and the name sent is the ColumnNames constant, which here
 * matches the property name exactly.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CentreServiceEntity : INotifyPropertyChanged
    {
        #region Column names

        /// <summary>
        /// These constants double as property-change names; changing one to differ from its
        /// property would make notifications carry a name no property has.
        /// </summary>
        public static class ColumnNames
        {
            public const string CentreId = "CentreId";
            public const string RosterCentreId = "RosterCentreId";
            public const string DepartmentId = "DepartmentId";
            public const string Name = "Name";
            public const string DisplayIndex = "DisplayIndex";

        }
        #endregion

        #region Data members

        private int _centreId;

        private int _rosterCentreId;

        private int _departmentId;
        
        private string _name;

        private int _displayIndex;

        [DataMember]
        public int CentreId
        {
            get { return _centreId; }

            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged(ColumnNames.CentreId);
                }
            }
        }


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
        
        [DataMember]
        public string Name
        {
            get { return _name; }

            set
            {
                // Reference comparison, so an equal string in another instance still counts as a
                // change.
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
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged(ColumnNames.DisplayIndex);
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can change how notifications are sent.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The null check skips raising when nobody has subscribed; without it the call would
            // throw NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
