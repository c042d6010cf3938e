/*
 * Carries company profile data as a serialisable object that raises change notifications, with no
 * database parameter building of its own. Each property stores a new value and raises
 * PropertyChanged only when it differs. Ints are compared with Equals and strings by reference.
 * ColumnNames supplies the column names for reading these values. Only one of those names differs
 * from its property name.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract()]
    public class CompanyDivisionItem
       : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Every constant matches its property name except Name, whose column is "CompanyName".
        /// Code that reads a row by these constants therefore fills Name from the CompanyName
        /// column.
        /// </summary>
        public static class ColumnNames
        {
            public const string PmsId = "PmsId";
            public const string Name = "CompanyName";
            public const string MasterName = "MasterName";
            public const string Address = "Address";
            public const string PmsProfileType = "PmsProfileType";
            public const string PmsProfileKey = "PmsProfileKey";
            public const string CompanyType = "CompanyType";
            public const string RoomNights = "RoomNights";
            public const string PmsSource = "PmsSource";
        }

        #region Fields
        /// <summary>
        /// All the strings start as null and both ints as 0, because the constructor sets nothing.
        /// </summary>
        private int _pmsId;
        private string _name;
        private string _masterName;
        private string _address;
        private string _pmsProfileType;
        private string _pmsProfileKey;
        private string _companyType;
        private int _roomNights;
        private string _pmsSource;
        #endregion

        #region Constructors

        public CompanyDivisionItem() { }

        #endregion

        #region Events
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when there are no subscribers. The event is declared here because this
        /// class has no base type to supply one.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Properties
        [System.Runtime.Serialization.DataMember()]
        public int PmsId
        {
            get { return _pmsId; }
            set
            {
                // Stores and notifies only when the new id differs from the current one.
                if ((PmsId.Equals(value) == false))
                {
                    _pmsId = value;
                    RaisePropertyChanged("PmsId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Name
        {
            get { return _name; }
            set
            {
                // The string setters in this class compare by reference. Replacing a value with an
                // equal string from another instance still raises the event, while reassigning the
                // identical instance does not.
                if ((object.ReferenceEquals(Name, value) == false))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string MasterName
        {
            get { return _masterName; }
            set
            {
                if ((object.ReferenceEquals(MasterName, value) == false))
                {
                    _masterName = value;
                    RaisePropertyChanged("MasterName");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Address
        {
            get { return _address; }
            set
            {
                if ((object.ReferenceEquals(Address, value) == false))
                {
                    _address = value;
                    RaisePropertyChanged("Address");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string PmsProfileType
        {
            get { return _pmsProfileType; }
            set
            {
                if ((object.ReferenceEquals(PmsProfileType, value) == false))
                {
                    _pmsProfileType = value;
                    RaisePropertyChanged("PmsProfileType");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string PmsProfileKey
        {
            get { return _pmsProfileKey; }
            set
            {
                if ((object.ReferenceEquals(PmsProfileKey, value) == false))
                {
                    _pmsProfileKey = value;
                    RaisePropertyChanged("PmsProfileKey");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string CompanyType
        {
            get { return _companyType; }
            set
            {
                if ((object.ReferenceEquals(CompanyType, value) == false))
                {
                    _companyType = value;
                    RaisePropertyChanged("CompanyType");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int RoomNights
        {
            get { return _roomNights; }
            set
            {
                // A count held as int with no range check, so negative values are stored as given.
                if ((RoomNights.Equals(value) == false))
                {
                    _roomNights = value;
                    RaisePropertyChanged("RoomNights");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string PmsSource
        {
            get { return _pmsSource; }
            set
            {
                // Same reference check as the other string properties. Setting null when the value
                // is already null raises nothing.
                if ((object.ReferenceEquals(PmsSource, value) == false))
                {
                    _pmsSource = value;
                    RaisePropertyChanged("PmsSource");
                }
            }
        }
        #endregion

    }

}
