/*
 * Models a room at a site: its name, type, room and clean statuses, and the assigned employee with
 * name and image. It also holds a group name, service data, up to three preferential employee ids,
 * and IsDeleted and IsChanged flags. The object can be serialized and raises change notifications.
 * Every setter other than RoomId and FullName stores and raises PropertyChanged only when the
 * incoming value differs. Value types are compared by Equals or !=, while strings and the image
 * are compared by reference. RoomId reads and writes the base RecordId. SqlParameters sends the id
 * and nine room fields; everything else stays on the object.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Room : Record
    {
        #region FIELDS
        private int _siteId;
        private string _roomName;
        private int _roomTypeId;
        private int _roomStatusId;
        private int _cleanStatusId;
        private int _employeeId;
        private string _firstName;
        private string _lastName;
        private byte[] _imageContent;
        private string _historicalCleanStatus;
        private bool _isDeleted;
        /// <summary>
        /// _isDeleted and _isChanged have no entry in ColumnNames and are not sent by
        /// SqlParameters, so they exist only on the object and its serialized form.
        /// </summary>
        private bool _isChanged;
        private int _departed;
        private bool _contracted;
        private string _groupName;
        private int _serviceId;
        private int? _serviceOrder;
        private int? _preferentialEmployeeId;
        private int? _preferentialEmployeeId2;
        private int? _preferentialEmployeeId3;
        #endregion FIELDS

        #region PROPERTIES
        [DataMember]
        public int RoomId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Assigns and raises RoomId on every call, with no change check.
                RecordId = value;
                RaisePropertyChanged("RoomId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // int Equals matches ==, so assigning the current SiteId again raises nothing.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public string RoomName
        {
            get { return _roomName; }
            set
            {
                if (!ReferenceEquals(RoomName, value))
                {
                    _roomName = value;
                    RaisePropertyChanged("RoomName");
                }
            }
        }

        [DataMember]
        public int RoomTypeId
        {
            get { return _roomTypeId; }
            set
            {
                if (!RoomTypeId.Equals(value))
                {
                    _roomTypeId = value;
                    RaisePropertyChanged("RoomTypeId");
                }
            }
        }

        [DataMember]
        public int RoomStatusId
        {
            get { return _roomStatusId; }
            set
            {
                if (!RoomStatusId.Equals(value))
                {
                    _roomStatusId = value;
                    RaisePropertyChanged("RoomStatusId");
                }                
            }
        }

        [DataMember]
        public int CleanStatusId
        {
            get { return _cleanStatusId; }
            set
            {
                if (!CleanStatusId.Equals(value))
                {
                    _cleanStatusId = value;
                    RaisePropertyChanged("CleanStatusId");
                }                
            }
        }

        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // EmployeeId is a plain int, so a room with no employee assigned reads as 0 rather
                // than null, unlike the nullable preferential ids.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }                
            }
        }

        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // Setting FirstName or LastName changes what FullName returns, but no
                // PropertyChanged is raised for FullName itself.
                if (!ReferenceEquals(FirstName, value))
                {
                    _firstName = value;
                    RaisePropertyChanged("FirstName");
                }
            }
        }

        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (!ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        [DataMember]
        public byte[] ImageContent
        {
            get { return _imageContent; }
            set
            {
                // Changes are detected by array reference. Writing bytes into the existing array
                // raises nothing, while a new array with identical bytes raises ImageContent.
                if (!ReferenceEquals(ImageContent, value))
                {
                    _imageContent = value;
                    RaisePropertyChanged("ImageContent");
                }
            }
        }

        [DataMember]
        public string HistoricalCleanStatus
        {
            get { return _historicalCleanStatus; }
            set
            {
                // HistoricalCleanStatus is a string held apart from the int CleanStatusId, and
                // SqlParameters does not send it.
                if (!ReferenceEquals(HistoricalCleanStatus, value))
                {
                    _historicalCleanStatus = value;
                    RaisePropertyChanged("HistoricalCleanStatus");
                }
            }
        }

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Compared with != here; for bool this gives the same result as the Equals check
                // used by Contracted.
                if (IsDeleted != value)
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (IsChanged != value)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        [DataMember]
        public string FullName
        {
            get
            {
                // FullName uses "Last, First" order: LastName "B" with FirstName "A" gives "B, A".
                // A null or empty FirstName leaves LastName alone, possibly null. A null LastName
                // with FirstName "A" gives ", A", because concatenating null yields an empty
                // string.
                string fullName = LastName;
                if (!string.IsNullOrEmpty(FirstName))
                {
                    fullName += ", " + FirstName;
                }

                return fullName;
            }
            // The setter discards its value, so an assigned or deserialized FullName is dropped
            // and each read recomputes it from the name parts.
            set { }
        }

        [DataMember]
        public int Departed
        {
            get { return _departed; }
            set 
            {
                if (!Departed.Equals(value))
                {
                    _departed = value;
                    RaisePropertyChanged("Departed");
                }                
            }
        }

        [DataMember]
        public bool Contracted
        {
            get { return _contracted; }
            set
            {
                if (!Contracted.Equals(value))
                {
                    _contracted = value;
                    RaisePropertyChanged("Contracted");
                }
            }
        }

        [DataMember]
        public string GroupName
        {
            get { return _groupName; }
            set 
            {
                if (!ReferenceEquals(GroupName, value))
                {
                    _groupName = value;
                    RaisePropertyChanged("GroupName");
                }                
            }
        }

        [DataMember]
        public int ServiceId
        {
            get { return _serviceId; }
            set
            {
                if (!ServiceId.Equals(value))
                {
                    _serviceId = value;
                    RaisePropertyChanged("ServiceId");
                }                
            }
        }

        [DataMember]
        public int? ServiceOrder
        {
            get { return _serviceOrder; }
            set
            {
                // Nullable Equals treats two nulls as equal. Setting null over null raises
                // nothing, while 3 to null or null to 3 raises ServiceOrder.
                if (!ServiceOrder.Equals(value))
                {
                    _serviceOrder = value;
                    RaisePropertyChanged("ServiceOrder");
                }                
            }
        }

        /// <summary>
        /// The three preferential employee slots are independent nullable ids. Nothing here stops
        /// the same id from appearing in more than one slot.
        /// </summary>
        [DataMember]
        public int? PreferentialEmployeeId
        {
            get { return _preferentialEmployeeId; }
            set
            {
                if (!PreferentialEmployeeId.Equals(value))
                {
                    _preferentialEmployeeId = value;
                    RaisePropertyChanged("PreferentialEmployeeId");
                }
            }
        }

        [DataMember]
        public int? PreferentialEmployeeId2
        {
            get { return _preferentialEmployeeId2; }
            set
            {
                if (!PreferentialEmployeeId2.Equals(value))
                {
                    _preferentialEmployeeId2 = value;
                    RaisePropertyChanged("PreferentialEmployeeId2");
                }
            }
        }

        [DataMember]
        public int? PreferentialEmployeeId3
        {
            get { return _preferentialEmployeeId3; }
            set
            {
                if (!PreferentialEmployeeId3.Equals(value))
                {
                    _preferentialEmployeeId3 = value;
                    RaisePropertyChanged("PreferentialEmployeeId3");
                }
            }
        }
        #endregion PROPERTIES

        #region METHODS
        /// <summary>
        /// The order is RoomId as an input-output parameter from NullableRecordId, then SiteId,
        /// RoomName, RoomStatusId, CleanStatusId, Contracted, GroupName and the three preferential
        /// ids. RoomTypeId, EmployeeId, ServiceId, ServiceOrder, Departed, HistoricalCleanStatus,
        /// the name parts and ImageContent are not sent, even though ColumnNames lists them.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            SqlParameter[] parameters =
            {
                Utilities.MakeInputOutputParameter("RoomId", NullableRecordId),
                Utilities.MakeInputParameter("SiteId", SiteId), 
                Utilities.MakeInputParameter("RoomName", RoomName),
                Utilities.MakeInputParameter("RoomStatusId", RoomStatusId), 
                Utilities.MakeInputParameter("CleanStatusId", CleanStatusId), 
                Utilities.MakeInputParameter("Contracted", Contracted),
                Utilities.MakeInputParameter("GroupName", GroupName),
                Utilities.MakeInputParameter("PreferentialEmployeeId", PreferentialEmployeeId),
                Utilities.MakeInputParameter("PreferentialEmployeeId2", PreferentialEmployeeId2),
                Utilities.MakeInputParameter("PreferentialEmployeeId3", PreferentialEmployeeId3)
            };

            return parameters;
        }

        /// <summary>
        /// Column name strings. SqlParameters repeats some of these values as literals rather than
        /// using the constants, so a change here does not reach the parameters. IsDeleted,
        /// IsChanged and FullName have no entry.
        /// </summary>
        public static class ColumnNames
        {
            public const string RoomId = "RoomId";
            public const string SiteId = "SiteId";
            public const string RoomName = "RoomName";
            public const string RoomTypeId = "RoomTypeId";
            public const string RoomStatusId = "RoomStatusId";
            public const string CleanStatusId = "CleanStatusId";
            public const string Contracted = "Contracted";
            public const string GroupName = "GroupName";
            public const string EmployeeId = "EmployeeId";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string ImageContent = "ImageContent";
            public const string Departed = "Departed";
            public const string ServiceId = "ServiceId";
            public const string ServiceOrder = "ServiceOrder";
            public const string PreferentialEmployeeId = "PreferentialEmployeeId";
            public const string PreferentialEmployeeId2 = "PreferentialEmployeeId2";
            public const string PreferentialEmployeeId3 = "PreferentialEmployeeId3";
            public const string HistoricalCleanStatus = "HistoricalCleanStatus";   
        }

        #endregion METHODS
    }
}
