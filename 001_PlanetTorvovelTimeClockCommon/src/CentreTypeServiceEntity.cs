/*
 * Carries a centre type's id, name, group, previous group and display position as a data contract,
 * raising PropertyChanged when the name, either group value or the display index changes.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CentreTypeServiceEntity : INotifyPropertyChanged
    {
        #region Column Names

        /// <summary>
        /// Holds column names for four of the five data members; CentreTypeGroupIdOld has no entry
        /// here.
        /// </summary>
        public static class ColumnNames
        {
            public const string CentreTypeId = "CentreTypeId";
            public const string Name = "Name";
            public const string CentreTypeGroupId = "CentreTypeGroupId";
            public const string DisplayIndex = "DisplayIndex";
        }
        #endregion

        #region Private vars

        private string _name;
        private int? _centreTypeGroupId;
        private int? _centreTypeGroupIdOld;
        private int _displayIndex;

        #endregion

        #region Properties with notification implementation

        /// <summary>
        /// This is an auto-property, so changing the id raises no PropertyChanged, unlike the other
        /// members.
        /// </summary>
        [DataMember]
        public int CentreTypeId { get; set; }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Names are compared by reference, so an equal name in a new string instance still
                // counts as a change.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public int? CentreTypeGroupId
        {
            get { return _centreTypeGroupId; }
            set
            {
                // Nullable Equals treats two nulls as equal and a null and a value as different,
                // so setting null over null raises nothing, while setting 5 over null raises an
                // event.
                if (!CentreTypeGroupId.Equals(value))
                {
                    _centreTypeGroupId = value;
                    RaisePropertyChanged("CentreTypeGroupId");
                }
            }
        }

        /// <summary>
        /// Nothing in this class copies CentreTypeGroupId into this property; it changes only when
        /// it is assigned directly.
        /// </summary>
        [DataMember]
        public int? CentreTypeGroupIdOld
        {
            get { return _centreTypeGroupIdOld; }
            set
            {
                if (!CentreTypeGroupIdOld.Equals(value))
                {
                    _centreTypeGroupIdOld = value;
                    RaisePropertyChanged("CentreTypeGroupIdOld");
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

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
