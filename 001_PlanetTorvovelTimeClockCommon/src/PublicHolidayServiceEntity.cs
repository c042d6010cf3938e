/*
 * Carries one public holiday as a serializable data contract. It holds the holiday's id,
 * organisation, date and name, optional state and country ids, start and end times as text,
 * deleted and changed flags, and a list of LoadingServiceEntity items. Each setter stores a new
 * value and raises PropertyChanged through RaisePropertyChanged only when it differs from the
 * current one. ColumnNames supplies string keys for nine of the properties, leaving out IsDeleted
 * and LoadingList.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// DataContract for Service Entity
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class PublicHolidayServiceEntity : INotifyPropertyChanged
    {
        #region Column Name
        /// <summary>
        /// Column Name
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// The texts for PublicHolidayId and OrganisationId end in upper-case ID, unlike the
            /// property names. Any case-sensitive lookup by name must use these exact texts.
            /// </summary>
            public const string PublicHolidayId = "PublicHolidayID";
            public const string OrganisationId = "OrganisationID";
            public const string DateOfPublicHoliday = "DateOfPublicHoliday";
            public const string Name = "Name";
            public const string StateId = "StateId";
            public const string CountryId = "CountryId";
            public const string StartTime = "StartTime";
            public const string EndTime = "EndTime";
            public const string IsChanged = "IsChanged";
        }


        #endregion

        #region Fields
        private int _publicHolidayId;
        private int _organisationId;
        private string _name;
        /// <summary>
        /// There is no constructor, so the date stays at DateTime.MinValue and LoadingList stays
        /// null until they are assigned.
        /// </summary>
        private DateTime _dateOfPublicHoliday;
        private bool _isDeleted;
        private List<LoadingServiceEntity> _loadingList;
        private int? _stateId;
        private int? _countryId;
        /// <summary>
        /// Start and end times are kept as plain strings with no parsing. Neither their format nor
        /// whether EndTime comes after StartTime is checked here.
        /// </summary>
        private string _startTime;
        private string _endTime;
        private bool _isChanged;
        #endregion

        #region properties
        /// <summary>
        /// PublicHolidayId property
        /// </summary>
        [DataMember]
        public int PublicHolidayId
        {
            get { return _publicHolidayId; }
            set
            {
                if (!PublicHolidayId.Equals(value))
                {
                    _publicHolidayId = value;
                    RaisePropertyChanged("PublicHolidayId");
                }
            }
        }

        /// <summary>
        /// OrganisationId property
        /// </summary>
        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        /// <summary>
        /// Name property
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Name is compared by reference, so an equal string held in a different object
                // still raises the event.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// DateOfPublicHoliday property
        /// </summary>
        [DataMember]
        public DateTime DateOfPublicHoliday
        {
            get { return _dateOfPublicHoliday; }
            set
            {
                if (!DateOfPublicHoliday.Equals(value))
                {
                    _dateOfPublicHoliday = value;
                    RaisePropertyChanged("DateOfPublicHoliday");
                }
            }
        }

        /// <summary>
        /// IsDeleted property
        /// </summary>
        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// LoadingList property
        /// </summary>
        [DataMember]
        public List<LoadingServiceEntity> LoadingList
        {
            get { return _loadingList; }
            set
            {
                // Only assigning a different list object raises LoadingList. Adding, removing or
                // editing items in the current list goes unnoticed by this class.
                if (!ReferenceEquals(LoadingList, value))
                {
                    _loadingList = value;
                    RaisePropertyChanged("LoadingList");
                }
            }
        }

        /// <summary>
        /// StateId property
        /// </summary>
        [DataMember]
        public int? StateId
        {
            get { return _stateId; }
            set
            {
                // Nullable Equals treats two nulls as equal, so clearing an already null StateId
                // is silent, while any number replacing null raises the change.
                if (!StateId.Equals(value))
                {
                    _stateId = value;
                    RaisePropertyChanged("StateId");
                }
            }
        }

        /// <summary>
        /// CountryId property
        /// </summary>
        [DataMember]
        public int? CountryId
        {
            get { return _countryId; }
            set
            {
                if (!CountryId.Equals(value))
                {
                    _countryId = value;
                    RaisePropertyChanged("CountryId");
                }
            }
        }

        /// <summary>
        /// StartTime property
        /// </summary>
        [DataMember]
        public string StartTime
        {
            get { return _startTime; }
            set
            {
                if (!ReferenceEquals(StartTime, value))
                {
                    _startTime = value;
                    RaisePropertyChanged("StartTime");
                }
            }
        }

        /// <summary>
        /// EndTime property
        /// </summary>
        [DataMember]
        public string EndTime
        {
            get { return _endTime; }
            set
            {
                if (!ReferenceEquals(EndTime, value))
                {
                    _endTime = value;
                    RaisePropertyChanged("EndTime");
                }
            }
        }

        /// <summary>
        /// is Changed property
        /// </summary>
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                // IsChanged is only a stored flag: changing other properties does not set it, and
                // nothing here resets it. It changes only when a caller assigns it, and then
                // raises its own notification.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Call when a property value has been changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
