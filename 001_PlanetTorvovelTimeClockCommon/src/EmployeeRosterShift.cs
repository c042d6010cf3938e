/*
 * Holds one employee's roster data for a week as a serializable data contract that tells listeners
 * when its properties change. Each settable property stores into its private field and raises
 * PropertyChanged with its own name only when the new value differs. The ints, the bool, the
 * DateTime and the decimal compare by value, while the strings, the list and the byte array
 * compare by reference. FullName is not stored but rebuilt from LastName and FirstName on every
 * read, and the nested ColumnNames class keeps the fixed column-name strings together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Planet.Torvovel.TimeClock.Common
{
    #region EmployeeRosterShift

    [DataContract]
    public class EmployeeRosterShift : INotifyPropertyChanged
    {
        #region Member Variables
        
        /// <summary>
        /// Fixed column names gathered in one place, each value spelled the same as its constant's
        /// name; there are more constants here than properties on the class.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string CentreId = "CentreId";
            public const string EmployeeId = "EmployeeId";
            public const string FirstName = "FirstName";
            public const string LastName = "LastName";
            public const string WeekdayId = "WeekdayId";
            public const string ShiftNumber = "ShiftNumber";
            public const string RosterId = "RosterId";
            public const string EmployeeTypeId = "EmployeeTypeId";
            public const string DateWeekEnding = "DateWeekEnding";
            public const string HourlyRate = "HourlyRate";
            public const string RLoading = "RLoading";
            public const string RDateCreated = "RDateCreated";
            public const string RDateUpdated = "RDateUpdated";
            public const string RCreatedBy = "RCreatedBy";
            public const string RUpdatedBy = "RUpdatedBy";
            public const string RosterShiftId = "RosterShiftId";
            public const string RosterShiftStatusId = "RosterShiftStatusId";
            public const string DateShiftStart = "DateShiftStart";
            public const string DateShiftEnd = "DateShiftEnd";
            public const string RSLoading = "RSLoading";
            public const string RSDateCreated = "RSDateCreated";
            public const string RSDateUpdated = "RSDateUpdated";
            public const string RSCreatedBy = "RSCreatedBy";
            public const string RSUpdatedBy = "RSUpdatedBy";
            public const string ImageContent = "ImageContent";            
            public const string ProductivityRating = "ProductivityRating";
        }

        private int _siteId;
        private int _centreId;
        private int _employeeId;
        private string _firstName;
        private string _lastName;
        /// <summary>
        /// Only stored and reported by this class; nothing here reads it to pick a rate or type.
        /// </summary>
        private bool _useLatestEmployeeRateAndType;
        private DateTime _dateWeekEnding;
        /// <summary>
        /// Holds the caller's list instance itself, so adding or removing rosters raises no event;
        /// only assigning a different list does.
        /// </summary>
        private List<Roster> _rosters;
        private byte[] _imageContent;
        private decimal _productivityRating;

        #endregion

        #region Properties

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // Equals on the int compares values, so assigning the same id twice raises
                // PropertyChanged only once.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int CentreId
        {
            get { return _centreId; }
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
        public int EmployeeId
        {
            get { return _employeeId; }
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
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                // Reference comparison: a different string instance with the same text still
                // counts as a change and raises the event, while reassigning the same instance
                // does not.
                if (!Object.ReferenceEquals(FirstName, value))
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
                if (!Object.ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        [DataMember]
        public bool UseLatestEmployeeRateAndType
        {
            get { return _useLatestEmployeeRateAndType; }
            set
            {
                if (!UseLatestEmployeeRateAndType.Equals(value))
                {
                    _useLatestEmployeeRateAndType = value;
                    RaisePropertyChanged("UseLatestEmployeeRateAndType");
                }
            }
        }

        [DataMember]
        public DateTime DateWeekEnding
        {
            get { return _dateWeekEnding; }
            set
            {
                if (!DateWeekEnding.Equals(value))
                {
                    _dateWeekEnding = value;
                    RaisePropertyChanged("DateWeekEnding");
                }
            }
        }

        [DataMember]
        public List<Roster> Rosters
        {
            get { return _rosters; }
            set
            {
                // Only a new list reference counts as a change; editing the current list in place
                // is invisible to listeners.
                if (!Object.ReferenceEquals(Rosters, value))
                {
                    _rosters = value;
                    RaisePropertyChanged("Rosters");
                }
            }
        }

        [DataMember]
        public byte[] ImageContent
        {
            get { return _imageContent; }
            set
            {
                // The array is compared by reference, so a copy with identical bytes still raises
                // the event, and writing into the held array raises none.
                if (!Object.ReferenceEquals(ImageContent, value))
                {
                    _imageContent = value;
                    RaisePropertyChanged("ImageContent");
                }
            }
        }

        [DataMember]
        public decimal ProductivityRating
        {
            get { return _productivityRating; }
            set
            {
                // decimal Equals compares numerically, so changing 1.0m to 1.00m is treated as no
                // change and raises nothing.
                if (!ProductivityRating.Equals(value))
                {
                    _productivityRating = value;
                    RaisePropertyChanged("ProductivityRating");
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read as "LastName, FirstName"; for example LastName "B" and FirstName
        /// "A" give "B, A". With a null or empty FirstName the result is LastName alone, which may
        /// itself be null.
        /// </summary>
        [DataMember]
        public string FullName
        {
            get
            {
                var fullNameValue = LastName;

                if (!string.IsNullOrEmpty(FirstName))
                {
                    fullNameValue = fullNameValue + ", " + FirstName;
                }

                return fullNameValue;
            }
            // The setter discards whatever is assigned and raises nothing, so an assigned or
            // deserialized FullName never replaces the one built from the name fields.
            set { }
        }           

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the event to a local first means a handler removed on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler ed = PropertyChanged;
            if (ed != null)
            {
                ed(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    #endregion
}
