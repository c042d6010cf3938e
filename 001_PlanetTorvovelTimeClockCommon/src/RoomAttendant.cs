/*
 * Models a room attendant as a serializable object that raises PropertyChanged whenever a setter
 * stores a different value, so bound views can refresh. It implements the notification itself
 * instead of inheriting Record, and it has no SqlParameters method, so saving is not handled here.
 * FullName is derived on each read from LastName and FirstName rather than stored. ColumnNames
 * covers the identity, name and image columns; the photo, role and preferential-employee members
 * have no constant here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RoomAttendant : INotifyPropertyChanged
    {
        private int _employeeId;
        private int _centreId;
        private string _firstName;
        private string _lastName;
        private byte[] _imageContent;
        private UserPhoto _userPhoto;
        private List<UserRoleAuth> _userRoleAuths;
        private int? _preferentialEmployeeId;
        private int? _preferentialEmployeeId2;
        private int? _preferentialEmployeeId3;

        public RoomAttendant()
        {
        }

        [DataMember]
        public int EmployeeId
        {
            get
            {
                return _employeeId;
            }
            set
            {
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember]
        public int CentreId
        {
            get
            {
                return _centreId;
            }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        [DataMember]
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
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
            get
            {
                return _lastName;
            }
            set
            {
                if (!ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        /// <summary>
        /// The image bytes are held by reference, not copied. The check compares array identity, so
        /// replacing the array with an identical copy raises a notification, while changing bytes
        /// inside the current array raises none.
        /// </summary>
        [DataMember]
        public byte[] ImageContent
        {
            get
            {
                return _imageContent;
            }
            set
            {
                if (!ReferenceEquals(ImageContent, value))
                {
                    _imageContent = value;
                    RaisePropertyChanged("ImageContent");
                }
            }
        }

        [DataMember]
        public UserPhoto UserPhoto
        {
            get
            {
                return _userPhoto;
            }
            set
            {
                if (!ReferenceEquals(UserPhoto, value))
                {
                    _userPhoto = value;
                    RaisePropertyChanged("UserPhoto");
                }
            }
        }

        /// <summary>
        /// Only replacing the list raises a notification; adding or removing items in the existing
        /// list changes nothing the setter sees.
        /// </summary>
        [DataMember]
        public List<UserRoleAuth> UserRoleAuths
        {
            get
            {
                return _userRoleAuths;
            }
            set
            {
                if (!ReferenceEquals(UserRoleAuths, value))
                {
                    _userRoleAuths = value;
                    RaisePropertyChanged("UserRoleAuths");
                }
            }
        }

        /// <summary>
        /// Computed on every read: starts from LastName and appends a comma, a space and FirstName
        /// only when FirstName has text. LastName "Last" with FirstName "First" gives "Last,
        /// First"; with FirstName null or empty it gives "Last"; with LastName null and FirstName
        /// "First" it gives ", First".
        /// </summary>
        [DataMember]
        public string FullName
        {
            get
            {
                var fullname = LastName;
                if (!String.IsNullOrEmpty(FirstName))
                {
                    fullname += ", "
                          + FirstName;
                }
                return fullname;
            }
            // DataContractSerializer requires a set accessor on a data member, so this one exists
            // but discards whatever it is given, including values read back during
            // deserialization.
            set
            {
            }
        }

      /// <summary>
      /// Three nullable slots, each compared with Equals, so setting null over null or the same
      /// number again raises nothing.
      /// </summary>
      [DataMember]
      public int? PreferentialEmployeeId
      {
        get
        {
          return _preferentialEmployeeId;
        }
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
        get
        {
          return _preferentialEmployeeId2;
        }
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
        get
        {
          return _preferentialEmployeeId3;
        }
        set
        {
          if (!PreferentialEmployeeId3.Equals(value))
          {
            _preferentialEmployeeId3 = value;
            RaisePropertyChanged("PreferentialEmployeeId3");
          }
        }
      }

      public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means a subscriber detaching
            // between the check and the call cannot leave a null delegate to invoke. With no
            // subscribers, the event args are never created.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeId";
            public const string CentreId = "CentreId";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string ImageContent = "ImageContent";
        }
    }
}
