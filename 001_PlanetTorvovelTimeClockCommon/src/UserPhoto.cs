/*
 * Pairs a stored user photo (file name and image bytes, keyed to a user Guid) with display details
 * about the user's employee number, site, name and job title, for serialization and data binding.
 * Unlike the Record-based types, it keeps its own id field, and its SqlParameters is not an
 * override. Only the four photo columns become SQL parameters; the employee, site and name fields
 * travel only through serialization. Each setter stores and announces a value only when it
 * differs, and FullName is computed from LastName and FirstName.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class UserPhoto : INotifyPropertyChanged
    {
        public static class ColumnNames
        {
            public const string UserPhotoId = "UserPhotoId";
            public const string UserId = "UserId";
            public const string ImageFileName = "ImageFileName";
            public const string ImageContent = "ImageContent";
            public const string SiteId = "SiteId";
            public const string SiteName = "SiteName";
            public const string EmployeeId = "EmployeeId";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string JobTitle = "JobTitle";
        }

        /// <summary>
        /// UserPhotoId is sent as a plain input parameter, not input-output. EmployeeId, SiteId,
        /// SiteName, FirstName, LastName, JobTitle and IsChanged are left out of the call.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] 
            { 
                Utilities.MakeInputParameter<int>("UserPhotoId", this.UserPhotoId),
                Utilities.MakeInputParameter<Guid>("UserId", this.UserId),
                Utilities.MakeInputParameter<string>("ImageFileName", this.ImageFileName),
                Utilities.MakeInputParameter<byte[]>("ImageContent", this.ImageContent)
            };
        }

        private int _userPhotoId;
        [DataMember]
        public int UserPhotoId
        {
            get { return this._userPhotoId; }
            set
            {
                if (!this.UserPhotoId.Equals(value))
                {
                    this._userPhotoId = value;
                    this.RaisePropertyChanged("UserPhotoId");
                }
            }
        }

        private Guid _userId;
        [DataMember]
        public Guid UserId
        {
            get { return this._userId; }
            set
            {
                if (!this.UserId.Equals(value))
                {
                    this._userId = value;
                    this.RaisePropertyChanged("UserId");
                }
            }
        }

        private string _imageFileName;
        [DataMember]
        public string ImageFileName
        {
            get { return this._imageFileName; }
            set
            {
                if (!ReferenceEquals(this.ImageFileName, value))
                {
                    this._imageFileName = value;
                    this.RaisePropertyChanged("ImageFileName");
                }
            }
        }

        private byte[] _imageContent;
        [DataMember]
        public byte[] ImageContent
        {
            get { return this._imageContent; }
            set
            {
                // The byte array is compared by reference. Editing bytes inside the current array
                // raises nothing, while a new array with identical bytes counts as a change.
                if (!ReferenceEquals(this.ImageContent, value))
                {
                    this._imageContent = value;
                    this.RaisePropertyChanged("ImageContent");
                }
            }
        }

        private int? _employeeId;
        [DataMember]
        public int? EmployeeId
        {
            get { return this._employeeId; }
            set
            {
                // Nullable equality: null against null is equal, while null against a number
                // differs and raises the event.
                if (!this.EmployeeId.Equals(value))
                {
                    this._employeeId = value;
                    this.RaisePropertyChanged("EmployeeId");
                }
            }
        }

        private int? _siteId;
        [DataMember]
        public int? SiteId
        {
            get { return this._siteId; }
            set
            {
                if (!this.SiteId.Equals(value))
                {
                    this._siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        private string _siteName;
        [DataMember]
        public string SiteName
        {
            get { return this._siteName; }
            set
            {
                if (!ReferenceEquals(this.SiteName, value))
                {
                    this._siteName = value;
                    this.RaisePropertyChanged("SiteName");
                }
            }
        }

        private string _firstName;
        [DataMember]
        public string FirstName
        {
            get { return this._firstName; }
            set
            {
                if (!ReferenceEquals(this.FirstName, value))
                {
                    this._firstName = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }

        private string _lastName;
        [DataMember]
        public string LastName
        {
            get { return this._lastName; }
            set
            {
                if (!ReferenceEquals(this.LastName, value))
                {
                    this._lastName = value;
                    this.RaisePropertyChanged("LastName");                }
            }
        }

        [DataMember]
        public string FullName
        {
            get 
            {
                // Starts from LastName and appends ", " plus FirstName only when FirstName has
                // text. LastName "L" with FirstName "F" gives "L, F", and with an empty FirstName
                // gives "L". A null LastName with FirstName "F" concatenates as empty text and
                // gives ", F".
                string fullName = this.LastName;
                if (!String.IsNullOrEmpty(this.FirstName))
                {
                    fullName = fullName + ", " + this.FirstName;
                }
                return fullName;
            }
            set
            {
             // dont' set we don't want it serialized
            }
        }

        private string _jobTitle;
        [DataMember]
        public string JobTitle
        {
            get { return this._jobTitle; }
            set
            {
                if (!ReferenceEquals(this.JobTitle, value))
                {
                    this._jobTitle = value;
                    this.RaisePropertyChanged("JobTitle");
                }
            }
        }

        private bool _isChanged;
        /// <summary>
        /// No other setter here touches IsChanged. It changes only when assigned directly, and it
        /// is guarded and announced like the other properties.
        /// </summary>
        [DataMember]
        public bool IsChanged
        {
            get { return this._isChanged; }
            set
            {
                if (!this.IsChanged.Equals(value))
                {
                    this._isChanged = value;
                    this.RaisePropertyChanged("IsChanged");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // A local copy of the handler cannot turn null between the check and the call.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
