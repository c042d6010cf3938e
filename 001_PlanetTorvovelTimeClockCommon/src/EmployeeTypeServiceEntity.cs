/*
 * Holds an employee type as a serializable data contract that tells bound listeners about edits.
 * Each property keeps a private backing field. Its setter compares the new value with the current
 * one and, only when they differ, writes the field and raises PropertyChanged under the property's
 * name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeTypeServiceEntity : INotifyPropertyChanged
    {
        private int _employeeTypeId;

        [DataMember]
        public int EmployeeTypeId
        {
            get
            {
                return _employeeTypeId;
            }
            set
            {
                // An equal value skips the write, so assigning the same id again raises no event.
                if (!EmployeeTypeId.Equals(value))
                {
                    _employeeTypeId = value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        private string _name;

        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // ReferenceEquals compares instances, so an equal string held in a different
                // instance still counts as a change and raises the event.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        private int _displayIndex;

        [DataMember]
        public int DisplayIndex
        {
            get
            {
                return _displayIndex;
            }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        private bool _isLegacy;

        [DataMember]
        public bool IsLegacy
        {
            get
            {
                return _isLegacy;
            }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
