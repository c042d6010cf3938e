/*
 * Plain data-contract holder for a KPI type group's id and two name values. It implements
 * INotifyPropertyChanged itself instead of deriving from Record, so it builds no SQL parameters.
 * Name and NameOld raise PropertyChanged only when the new string differs from the current one.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class KPITypeGroup :  INotifyPropertyChanged
    {
        /// <summary>
        /// Auto-property: changing the id raises no PropertyChanged event, unlike Name and NameOld.
        /// </summary>
        [DataMember]
        public int KPITypeGroupId { get; set; }
        #region Fields
        private string _name;
        #endregion

        #region Properties
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (Name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }


        private string _nameOld;
        [DataMember]
        public string NameOld
        {
            get { return _nameOld; }
            set
            {
                if (NameOld != value)
                {
                    _nameOld = value;
                    RaisePropertyChanged("NameOld");
                }
            }
        }


        #endregion


        public static class ColumnNames
        {
            public const string KPITypeGroupId = "KPITypeGroupId";
            public const string Name = "Name";
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Keeps the event's delegate field out of field-based serialization, so attached handlers
        /// are not serialized with the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion  INotifyPropertyChanged Members
    }
}
