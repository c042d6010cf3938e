/*
 * Represents a sales person for binding: an id, display name, site id and photo. Each setter
 * raises PropertyChanged only when the stored value changes. UserIds holds fixed negative id
 * values under names for special cases.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Class that represents a sales person
    /// </summary>
    [DataContract]
    public class SalesPerson : INotifyPropertyChanged
    {
        public static class ColumnNames
        {
            public const string SalesPersonId = "SalesPersonId";
            /// <summary>
            /// The DisplayName property maps to the column text "SalesPersonDisplayName", not
            /// "DisplayName".
            /// </summary>
            public const string DisplayName = "SalesPersonDisplayName";
            public const string SiteId = "SiteId";
        }

        public static class UserIds
        {
            /// <summary>
            /// These values are negative and distinct, but the declaration order differs from the
            /// numeric order: JointlyAssigned is -3 and NoSalesUser is -2.
            /// </summary>
            public const int Unassigned = -1;
            public const int JointlyAssigned = -3;
            public const int NoSalesUser = -2;
        }

        private int _salesPersonId;
        [DataMember]
        public int SalesPersonId
        {
            get { return _salesPersonId; }
            set
            {
                if (!SalesPersonId.Equals(value))
                {
                    _salesPersonId = value;
                    RaisePropertyChanged("SalesPersonId");
                }
            }
        }



        private string _displayName;
        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                // As with the other string setters, an equal string held in a new instance still
                // counts as a change.
                if (!ReferenceEquals(DisplayName, value))
                {
                    _displayName = value;
                    RaisePropertyChanged("DisplayName");
                }
            }
        }


        private int _siteId;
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

        private UserPhoto _userPhoto;
        [DataMember]
        public UserPhoto UserPhoto
        {
            get { return _userPhoto; }
            set
            {
                // UserPhoto is compared by reference, so changes made inside the same UserPhoto
                // object raise no notification here; only assigning a different instance does.
                if (!ReferenceEquals(UserPhoto, value))
                {
                    _userPhoto = value;
                    RaisePropertyChanged("UserPhoto");
                }
            }
        }

        #region PropertyChanged implementation
        /// <summary>
        /// Propertychanged event we implement to ensure data binding updates work
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when no handler is attached; the names passed are property names.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

}
