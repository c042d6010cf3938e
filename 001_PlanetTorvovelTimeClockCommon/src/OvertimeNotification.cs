/*
 * Carries a site id, an employee name and a centre name as a serializable object that raises
 * PropertyChanged whenever a setter receives a different value. Unlike the Record-based classes,
 * it implements INotifyPropertyChanged itself and builds no SQL parameters, while ColumnNames
 * supplies its column name strings.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class OvertimeNotification : INotifyPropertyChanged
    {
        private int _siteId;
        private string _employeeName;
        private string _centreName;
        public static class ColumnNames
        {
            public const string SiteId = "SiteID";
            public const string EmployeeName = "EmployeeName";
            public const string CentreName = "CentreName";
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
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
        public string EmployeeName
        {
            get { return _employeeName; }
            set
            {
                // Strings are compared by reference, so an equal string held in a different
                // instance still raises EmployeeName; the same holds for CentreName.
                if (!ReferenceEquals(EmployeeName, value))
                {
                    _employeeName = value;
                    RaisePropertyChanged("EmployeeName");
                }
            }
        }

        [DataMember]
        public string CentreName
        {
            get { return _centreName; }
            set
            {
                if (!ReferenceEquals(CentreName, value))
                {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                }
            }
        }

        #region EVENTS
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion EVENTS

        #region METHODS
        /// <summary>
        /// Virtual, so a derived class can change how notifications are sent. It does nothing when
        /// PropertyChanged has no subscribers.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion METHODS
    }
}
