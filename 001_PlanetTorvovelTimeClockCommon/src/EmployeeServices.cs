/*
 * Holds one employee service entry (site, room number, event date, order and extra-guest count) as
 * a data-contract object that raises PropertyChanged itself instead of deriving from Record. Each
 * setter reads the current value through its getter and only assigns and notifies on a real
 * change. There is no record ID and no SqlParameters method, so the class only carries and reports
 * values.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeServices: INotifyPropertyChanged
    {
        #region ColumnNames
        /// <summary>
        /// These constants use Id casing, for example EmployeeId, while EmployeeSatisfaction writes
        /// EmployeeID.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeId";
            public const string ServiceId = "ServiceId";
            public const string SiteId = "SiteId";
            public const string RoomNumber = "RoomNumber";
            public const string EventDate = "EventDate";
            public const string ServiceOrder = "ServiceOrder";
            public const string ExtraGuests = "ExtraGuests";
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a subscriber that detaches
        /// between the check and the call cannot leave a null delegate to invoke. The method is
        /// virtual, so a subclass can add behaviour to each notification.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region EmployeeId
        private int _employeeId;
        [DataMember]
        public int EmployeeId
        {
            get
            {
                return _employeeId;
            }
            set
            {
                // Re-assigning the current value raises nothing. Every setter in this class
                // follows this pattern.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }
        #endregion

        #region ServiceId
        private int _serviceId;
        [DataMember]
        public int ServiceId
        {
            get
            {
                return _serviceId;
            }
            set
            {
                if (!ServiceId.Equals(value))
                {
                    _serviceId = value;
                    RaisePropertyChanged("ServiceId");
                }
            }
        }
        #endregion

        #region SiteId
        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get
            {
                return _siteId;
            }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }
        #endregion

        #region RoomNumber
        private string _roomNumber;
        [DataMember]
        public string RoomNumber
        {
            get
            {
                return _roomNumber;
            }
            set
            {
                // Ordinal string comparison: changing null to an empty room number counts as a
                // change and notifies.
                if (RoomNumber != value)
                {
                    _roomNumber = value;
                    RaisePropertyChanged("RoomNumber");
                }
            }
        }
        #endregion

        #region EventDate
        private DateTime _eventDate;
        [DataMember]
        public DateTime EventDate
        {
            get
            {
                return _eventDate;
            }
            set
            {
                // DateTime.Equals looks only at ticks, so a value with the same ticks but a
                // different Kind is ignored and the stored Kind stays.
                if (!EventDate.Equals(value))
                {
                    _eventDate = value;
                    RaisePropertyChanged("EventDate");
                }
            }
        }
        #endregion

        #region ServiceOrder
        private int _serviceOrder;
        [DataMember]
        public int ServiceOrder
        {
            get
            {
                return _serviceOrder;
            }
            set
            {
                if (!ServiceOrder.Equals(value))
                {
                    _serviceOrder = value;
                    RaisePropertyChanged("ServiceOrder");
                }
            }
        }
        #endregion

        #region ExtraGuests
        private int _extraGuests;
        [DataMember]
        public int ExtraGuests
        {
            get
            {
                return _extraGuests;
            }
            set
            {
                if (!ExtraGuests.Equals(value))
                {
                    _extraGuests = value;
                    RaisePropertyChanged("ExtraGuests");
                }
            }
        }
        #endregion

        public EmployeeServices()
        {
        }
    }
}
