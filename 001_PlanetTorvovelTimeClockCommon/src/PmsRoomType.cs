/*
 * Holds a room type's id, PmsKey and name for data-contract transfer and binding, raising
 * PropertyChanged through RaisePropertyChanged whenever a setter receives a value that differs
 * from the stored one. All three notifications use the ColumnNames constants, which equal the
 * property names.
 */
using System;
using Planet.Torvovel.TimeClock.Common;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PmsRoomType : INotifyPropertyChanged
    {
        private int _id;
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (!Id.Equals(value))
                {
                    _id = value;
                    RaisePropertyChanged(ColumnNames.Id);
                }
            }
        }

        private string _pmsKey;
        [DataMember]
        public string PmsKey
        {
            get { return _pmsKey; }
            set
            {
                // Ordinal, case-sensitive comparison: "dbl" and "DBL" are different keys and
                // trigger a notification.
                if ((PmsKey != value))
                {
                    _pmsKey = value;
                    RaisePropertyChanged(ColumnNames.PmsKey);
                }
            }
        }

        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if ((Name != value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }
        public static class ColumnNames
        {
            public const string Id = "Id";
            public const string PmsKey = "PmsKey";
            public const string Name = "Name";
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no handler attached the call is a no-op; otherwise handlers run in subscription
        /// order before the setter returns.
        /// </summary>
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
