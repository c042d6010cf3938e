/*
 * Describes a row of a user list report as serializable data members: the organisation, site and
 * role values, a user name, and the last login and password change dates. Children holds further
 * UserListReportItem objects, so items can be nested into a tree of any depth, shaped by whoever
 * fills the lists. Each setter stores a value and raises PropertyChanged only when it differs:
 * ints and dates are compared by Equals, and strings and the child list by reference. ColumnNames
 * groups the column spellings that match the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    [DataContract]
    public class UserListReportItem : INotifyPropertyChanged {
        #region ColumnNames
        /// <summary>
        /// Constants such as "OrganisationID" and "SiteID" differ in case from the OrganisationId
        /// and SiteId properties.
        /// </summary>
        public static class ColumnNames {
            // organisation
            public const string OrganisationDisplayIndex = "OrganisationDisplayIndex";
            public const string OrganisationId = "OrganisationID";
            public const string Organisation = "Organisation";
            // site
            public const string SiteDisplayIndex = "SiteDisplayIndex";
            public const string SiteId = "SiteID";
            public const string Site = "Site";
            // role
            public const string RoleRank = "RoleRank";
            public const string RoleName = "RoleName";
            // user
            public const string UserName = "UserName";
            public const string LastLoginDate = "LastLoginDate";
            public const string LastPasswordChangedDate = "LastPasswordChangedDate";
        }
        #endregion ColumnNames

        #region Fields
        /// <summary>
        /// The display indexes and RoleRank are plain ints, and the class does no ordering with
        /// them itself.
        /// </summary>
        private int _organisationDisplayIndex;
        private int _organisationId;
        private string _organisation;
        private int _siteDisplayIndex;
        private int _siteId;
        private string _site;
        private int _roleRank;
        private string _roleName;
        private string _userName;
        /// <summary>
        /// These non-nullable DateTime fields start at DateTime.MinValue, so a row whose dates were
        /// never set shows that value rather than an empty date.
        /// </summary>
        private DateTime _lastLoginDate;
        private DateTime _lastPasswordChangedDate;
        /// <summary>
        /// This field is null until assigned, and the constructor creates no list, so callers must
        /// assign one before adding children.
        /// </summary>
        private List<UserListReportItem> _children;
        #endregion Fields

        #region Constructors
        public UserListReportItem() { }
        #endregion Constructors

        #region Properties
        [DataMember]
        public int OrganisationDisplayIndex {
            get {
                return _organisationDisplayIndex;
            }
            set {
                if (this.OrganisationDisplayIndex.Equals(value) != true) {
                    _organisationDisplayIndex = value;
                    RaisePropertyChanged("OrganisationDisplayIndex");
                }
            }
        }

        [DataMember]
        public int OrganisationId {
            get {
                return _organisationId;
            }
            set {
                if (this.OrganisationId.Equals(value) != true) {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        [DataMember]
        public string Organisation {
            get {
                return _organisation;
            }
            set {
                // Reference check: a new string with the same organisation text still replaces the
                // field and raises Organisation.
                if (!object.ReferenceEquals(this.Organisation, value)) {
                    _organisation = value;
                    RaisePropertyChanged("Organisation");
                }
            }
        }

        [DataMember]
        public int SiteDisplayIndex {
            get {
                return _siteDisplayIndex;
            }
            set {
                if (this.SiteDisplayIndex.Equals(value) != true) {
                    _siteDisplayIndex = value;
                    RaisePropertyChanged("SiteDisplayIndex");
                }
            }
        }

        [DataMember]
        public int SiteId {
            get {
                return _siteId;
            }
            set {
                if (this.SiteId.Equals(value) != true) {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public string Site {
            get {
                return _site;
            }
            set {
                if (!object.ReferenceEquals(this.Site, value)) {
                    _site = value;
                    RaisePropertyChanged("Site");
                }
            }
        }

        [DataMember]
        public int RoleRank {
            get {
                return _roleRank;
            }
            set {
                if (this.RoleRank.Equals(value) != true) {
                    _roleRank = value;
                    RaisePropertyChanged("RoleRank");
                }
            }
        }

        [DataMember]
        public string RoleName {
            get {
                return _roleName;
            }
            set {
                if (!object.ReferenceEquals(this.RoleName, value)) {
                    _roleName = value;
                    RaisePropertyChanged("RoleName");
                }
            }
        }

        [DataMember]
        public string UserName {
            get {
                return _userName;
            }
            set {
                if (!object.ReferenceEquals(this.UserName, value)) {
                    _userName = value;
                    RaisePropertyChanged("UserName");
                }
            }
        }

        [DataMember]
        public DateTime LastLoginDate {
            get {
                return _lastLoginDate;
            }
            set {
                // DateTime.Equals compares ticks, so a login time with the same ticks but a
                // different Kind counts as unchanged.
                if (this.LastLoginDate.Equals(value) != true) {
                    _lastLoginDate = value;
                    RaisePropertyChanged("LastLoginDate");
                }
            }
        }

        [DataMember]
        public DateTime LastPasswordChangedDate {
            get {
                return _lastPasswordChangedDate;
            }
            set {
                if (this.LastPasswordChangedDate.Equals(value) != true) {
                    _lastPasswordChangedDate = value;
                    RaisePropertyChanged("LastPasswordChangedDate");
                }
            }
        }
        /// <summary>
        /// The elements are of this same class and may have their own Children, which gives the
        /// nested structure.
        /// </summary>
        [DataMember]
        public List<UserListReportItem> Children {
            get {
                return _children;
            }
            set {
                // Only assigning a different list instance raises Children; re-assigning the same
                // list, or adding or removing items in it, raises nothing.
                if (this.Children != value) {
                    _children = value;
                    RaisePropertyChanged("Children");
                }
            }
        }
        #endregion Properties

        #region Methods

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers nothing happens; otherwise handlers receive this item and the
        /// property name passed by the setter.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion Methods

    }
}
