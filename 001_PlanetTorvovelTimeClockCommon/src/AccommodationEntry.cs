/*
 * Holds one accommodation availability record: a site id, an accommodation code id, a start date,
 * an optional end date, an availability count and a user name. Each setter compares the new value
 * with the current one, and only when they differ does it store the value and raise
 * PropertyChanged, so bound views refresh only on real changes. IsValid is worked out from the
 * current values on every read and is never stored.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class AccommodationEntry : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The fields start at their defaults (0, DateTime.MinValue, null), which are the values
        /// IsValid rejects for the ids and the start date, so a newly built entry is invalid until
        /// those are set.
        /// </summary>
        private int _siteId;
        private int _accommodationCodeId;
        private System.DateTime _startDate;
        private System.DateTime? _endDate;
        private int _availability;
        private string _currentUser;

        #region Data Member Accessors For Propertygrid
        [DataMember]
        public int SiteId{
            get{return _siteId;}
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int AccommodationCodeId{
            get{return _accommodationCodeId;}
            set
            {
                if (!AccommodationCodeId.Equals(value))
                {
                    _accommodationCodeId = value;
                    RaisePropertyChanged("AccommodationCodeId");
                }
            }
        }

        [DataMember]
        public System.DateTime StartDate{
            get{return _startDate;}
            set
            {
                if (!StartDate.Equals(value))
                {
                    _startDate = value;
                    RaisePropertyChanged("StartDate");
                }
            }
        }

        [DataMember]
        public System.DateTime? EndDate{
            get{return _endDate;}
            set
            {
                // Nullable comparison: null over null counts as equal, so clearing an end date
                // that is already empty raises nothing, while a change between null and a date
                // raises.
                if (!EndDate.Equals(value))
                {
                    _endDate = value;
                    RaisePropertyChanged("EndDate");
                }
            }
        }

        [DataMember]
        public int Availability{
            get{return _availability;}
            set
            {
                if (!Availability.Equals(value))
                {
                    _availability = value;
                    RaisePropertyChanged("Availability");
                }
            }
        }

        [DataMember]
        public string CurrentUser{
            get{return _currentUser;}
            set
            {
                // Strings are compared by reference, not by text, so an equal string held in a
                // different instance still counts as a change and raises the event.
                if (!ReferenceEquals(CurrentUser, value))
                {
                    _currentUser = value;
                    RaisePropertyChanged("CurrentUser");
                }
            }
        }

        [DataMember]
        public bool IsValid
        {
            get
            {
                // Every check runs and each can only turn the flag off, so the result is true only
                // when all of them pass. For example, SiteId 4 with AccommodationCodeId 0 and a
                // real StartDate gives false.
                bool isValidObject = true;

                if (SiteId <= 0)
                {
                    isValidObject = false;
                }

                if (AccommodationCodeId <= 0)
                {
                    isValidObject = false;
                }
                
                if (StartDate == DateTime.MinValue)
                {
                    //1/1/0001 12:00:00 AM
                    isValidObject = false;
                }

                // A null EndDate is not equal to DateTime.MinValue, so an open-ended entry passes
                // this check. Only an explicit MinValue fails.
                if (EndDate == DateTime.MinValue)
                {
                    //1/1/0001 12:00:00 AM
                    isValidObject = false;
                }

                // An availability of zero is allowed; only a negative count fails.
                if (Availability < 0)
                {
                    isValidObject = false;
                }

                return isValidObject;
            }
            // The setter throws away its value, so a serializer can write this member without
            // changing the computed result.
            set{}
        }

        #endregion


        #region INotifyPropertyChanged Members
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // When nothing subscribes, the event field is null, so the raise is skipped instead of
            // throwing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged Members
    }
}
