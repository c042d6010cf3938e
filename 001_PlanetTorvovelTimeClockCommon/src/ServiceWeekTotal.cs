/*
 * Pairs a ServiceWeek object with a total quantity as a serializable, change-notifying value. It
 * is not a Record and builds no SQL parameters.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Data.SqlClient;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ServiceWeekTotal : INotifyPropertyChanged
    {
        private ServiceWeek _serviceWeek;
        [DataMember]
        public ServiceWeek ServiceWeek
        {
            get { return _serviceWeek; }
            set 
            {
                // Compared by reference, so a distinct ServiceWeek with equal contents still
                // replaces the stored one and notifies.
                if (!Object.ReferenceEquals(this.ServiceWeek, value))
                {
                    _serviceWeek = value;
                    RaisePropertyChanged("ServiceWeek");
                }
            }
        }

        private int _totalQuantity;
        [DataMember]
        public int TotalQuantity
        {
            get { return _totalQuantity; }
            set 
            {
                if (!TotalQuantity.Equals(value))
                {
                    _totalQuantity = value;
                    RaisePropertyChanged("TotalQuantity");
                }
            }
        }

        /// <summary>
        /// Only TotalQuantity has a column-name constant; the ServiceWeek member has none.
        /// </summary>
        public static class ColumnNames
        {
            public const string TotalQuantity = "TotalQuantity";
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A guarded raise like the one in the other standalone classes: nothing happens when no
        /// handler is attached.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
