/*
 * Holds a state's id, full name and short name as a serializable object that raises
 * PropertyChanged only when a value changes, with ColumnNames strings that match the property
 * names one for one.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Represents a State
    /// </summary>
    [DataContract]
    public class State : INotifyPropertyChanged
    {
        #region Columns

        public static class ColumnNames
        {
            public const string StateId = "StateId";
            public const string Name = "Name";
            public const string ShortName = "ShortName";
        };

        #endregion

        #region Members

        private int _stateId;
        private string _name;
        private string _shortName;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the id at 0 and both names null until they are set.
        /// </summary>
        public State()
        { }

        #endregion

        #region Properties

        [DataMember]
        public int StateId
        {
            get { return _stateId; }
            set
            {
                if (!StateId.Equals(value))
                {
                    _stateId = value;
                    RaisePropertyChanged("StateId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Names are compared by reference, so a different string with the same text still
                // counts as a change.
                if (!Object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public string ShortName
        {
            get { return _shortName; }
            set
            {
                if (!Object.ReferenceEquals(ShortName, value))
                {
                    _shortName = value;
                    RaisePropertyChanged("ShortName");
                }
            }
        }


        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached, and is virtual so a derived class may override
        /// it.
        /// </summary>
        protected virtual void RaisePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        
    }
}
