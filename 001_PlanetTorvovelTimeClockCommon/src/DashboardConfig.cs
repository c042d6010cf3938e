/*
 * Carries one dashboard configuration as a serializable data contract. It ties a layout text and a
 * dashboard type to an organisation, site, site group, department, role and user, together with a
 * default flag, a description and a priority. Each property keeps a private field and raises
 * PropertyChanged through RaisePropertyChanged only when its setter sees a different value. The
 * constructor sets starting values through those setters. ColumnNames gives one string constant
 * per property for name-based access.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Contract for dashboard Configuration
    /// </summary>
    [DataContract]
    public class DashboardConfig : INotifyPropertyChanged
    {


        #region ColumnNames

        /// <summary>
        /// Column Name
        /// </summary>
        public class ColumnNames
        {
            /// <summary>
            /// Each constant's text matches the name of its property. The UsertName constant holds
            /// the text UserName, which is the name of the UserName property.
            /// </summary>
            public const string DashboardConfigId = "DashboardConfigId";
            public const string OrgId = "OrgId";
            public const string OrgName = "OrgName";
            public const string SiteId = "SiteId";
            public const string SiteName = "SiteName";
            public const string SiteGroupId = "SiteGroupId";
            public const string DepartmentId = "DepartmentId";
            public const string DepartmentName = "DepartmentName";
            public const string RoleId = "RoleId";
            public const string RoleName = "RoleName";
            public const string UsertName = "UserName";
            public const string DashboardType = "DashboardType";
            public const string LayoutXml = "LayoutXml";
            public const string IsDefault = "IsDefault";
            public const string Description = "Description";
            public const string Priority = "Priority";
        }


        #endregion

        #region Fields

        private int _dashboardConfigId;
        /// <summary>
        /// The nullable id fields and _priority start as null on a new instance, so an unset scope
        /// level reads as null rather than 0.
        /// </summary>
        private int? _orgId;
        private string _orgName;
        private int? _siteId;
        private string _siteName;
        private  int? _siteGroupId;
        private int? _departmentId;
        private string _departmentName;
        /// <summary>
        /// Unlike the numeric ids, the role id is a string, so its setter compares by reference
        /// like the name fields do.
        /// </summary>
        private string _roleId;
        private string _roleName;
        private string _userName;
        private DashboardType _dashboardType;
        private string _layoutXml;
        private bool _isDefault;
        private string _description;
        private int? _priority;
        #endregion

        #region Properties
        /// <summary>
        /// The constructor goes through the setters. DashboardConfigId 0 and Priority null already
        /// equal the defaults and change nothing, while Description moves from null to an empty
        /// string. No handler can be attached yet, so no notification reaches anyone.
        /// DataContractSerializer does not run constructors when it rebuilds an object, so a
        /// deserialized instance gets Description only from the payload.
        /// </summary>
        public DashboardConfig()
        {
            DashboardConfigId = 0;
            Description = string.Empty;
            Priority = null;
        }
        /// <summary>
        /// DashboardConfigId property
        /// </summary>
        [DataMember]
        public int DashboardConfigId
        {
            get { return _dashboardConfigId; }
            set
            {
                if (!DashboardConfigId.Equals(value))
                {
                    _dashboardConfigId = value;
                    RaisePropertyChanged("DashboardConfigId");
                }
            }
        }

        /// <summary>
        /// OrgId property
        /// </summary>
        [DataMember]
        public int? OrgId
        {
            get { return _orgId; }
            set
            {
                // Nullable Equals treats two nulls as equal and treats null as unequal to any
                // number. Going from null to 3, or from 3 to null, raises OrgId; null to null does
                // not.
                if (!OrgId.Equals(value))
                {
                    _orgId = value;
                    RaisePropertyChanged("OrgId");
                }
            }
        }

        /// <summary>
        /// OrgName property
        /// </summary>
        [DataMember]
        public string OrgName
        {
            get { return _orgName; }
            set
            {
                // This and every other string property here compare by reference, so assigning a
                // new string with the same text still counts as a change and raises the event.
                if (!ReferenceEquals(OrgName, value))
                {
                    _orgName = value;
                    RaisePropertyChanged("OrgName");
                }
            }
        }

        /// <summary>
        /// SiteId property
        /// </summary>
        [DataMember]
        public int? SiteId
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

        /// <summary>
        /// SiteName property
        /// </summary>
        [DataMember]
        public string SiteName
        {
            get { return _siteName; }
            set
            {
                if (!ReferenceEquals(SiteName, value))
                {
                    _siteName = value;
                    RaisePropertyChanged("SiteName");
                }
            }
        }

        /// <summary>
        /// SiteGroupId property
        /// </summary>
        [DataMember]
        public int? SiteGroupId
        {
            get { return _siteGroupId; }
            set
            {
                if (!SiteGroupId.Equals(value))
                {
                    _siteGroupId = value;
                    RaisePropertyChanged("SiteGroupId");
                }
            }
        }

        /// <summary>
        /// DepartmentId property
        /// </summary>
        [DataMember]
        public int? DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        /// <summary>
        /// DepartmentName property
        /// </summary>
        [DataMember]
        public string DepartmentName
        {
            get { return _departmentName; }
            set
            {
                if (!ReferenceEquals(DepartmentName, value))
                {
                    _departmentName = value;
                    RaisePropertyChanged("DepartmentName");
                }
            }
        }

        /// <summary>
        /// RoleId property
        /// </summary>
        [DataMember]
        public string RoleId
        {
            get { return _roleId; }
            set
            {
                if (!ReferenceEquals(RoleId, value))
                {
                    _roleId = value;
                    RaisePropertyChanged("RoleId");
                }
            }
        }

        /// <summary>
        /// RoleName property
        /// </summary>
        [DataMember]
        public string RoleName
        {
            get { return _roleName; }
            set
            {
                if (!ReferenceEquals(RoleName, value))
                {
                    _roleName = value;
                    RaisePropertyChanged("RoleName");
                }
            }
        }

        /// <summary>
        /// UserName property
        /// </summary>
        [DataMember]
        public string UserName
        {
            get { return _userName; }
            set
            {
                if (!ReferenceEquals(UserName, value))
                {
                    _userName = value;
                    RaisePropertyChanged("UserName");
                }
            }
        }  

        /// <summary>
        /// DashboardType property
        /// </summary>
        [DataMember]
        public DashboardType DashboardType
        {
            get { return _dashboardType; }
            set
            {
                if (!ReferenceEquals(DashboardType, value))
                {
                    _dashboardType = value;
                    RaisePropertyChanged("DashboardType");
                }
            }
        }

        /// <summary>
        /// LayoutXml property
        /// </summary>
        [DataMember]
        public string LayoutXml
        {
            get { return _layoutXml; }
            set
            {
                // The layout text is stored exactly as given, with no parsing or validation at
                // this point.
                if (!ReferenceEquals(LayoutXml, value))
                {
                    _layoutXml = value;
                    RaisePropertyChanged("LayoutXml");
                }
            }
        }

        /// <summary>
        /// IsDefault property
        /// </summary>
        [DataMember]
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                // The flag is stored per object. This class does nothing to coordinate IsDefault
                // across several configurations.
                if (!IsDefault.Equals(value))
                {
                    _isDefault = value;
                    RaisePropertyChanged("IsDefault");
                }
            }
        }

        /// <summary>
        /// Description property
        /// </summary>
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Priority property
        /// </summary>
        [DataMember]
        public int? Priority
        {
            get { return _priority; }
            set
            {
                // Priority stays null unless it is assigned. The class gives the number no range
                // or ordering rule, so zero, negative and null values are all stored as given.
                if (!Priority.Equals(value))
                {
                    _priority = value;
                    RaisePropertyChanged("Priority");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise PropertyChanged event
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Handlers receive this instance and the literal name from the setter. Each literal
            // equals the matching ColumnNames text, so a handler can switch on those constants.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
