/*
 * Describes one grant of a role to a user as a serialized record. The grant is scoped by optional
 * ids for site group, site, department, roster centre and centre, plus a nullable WholeOrg flag.
 * It also carries display names and flags that sit beside those ids. The class derives from
 * Record, whose RaisePropertyChanged every setter calls and whose NullableRecordId is used as the
 * record key. SqlParameters turns the grant into SQL parameters, but it sends only the key and the
 * id and flag fields. The name properties match ColumnNamesExtended, and IsDeleted, IsChanged and
 * WriteRight appear in neither list.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Data.SqlClient;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class UserRoleAuth : Record
    {

        #region Fields
        /// <summary>
        /// The string fields up to _centre back the name-side properties listed in
        /// ColumnNamesExtended. None of them is sent by SqlParameters.
        /// </summary>
        private string _userName;
        private string _roleName;
        private Boolean _isCustom;
        private string _siteGroup;
        private string _site;
        private string _department;
        private string _rosterCentre;
        private string _centre;
        /// <summary>
        /// Nullable flag, so "not set" is distinct from false. It is serialized but is not among
        /// the SQL parameters.
        /// </summary>
        private Boolean? _writeRight;
        private Boolean _isDeleted;
        /// <summary>
        /// No other setter in this class sets IsChanged, so changing a property leaves this flag as
        /// it was.
        /// </summary>
        private Boolean _isChanged;
        /// <summary>
        /// Int32 here, while SqlParameters sends the base record's Int64? NullableRecordId under
        /// the name UserRoleAuthId. Setting this property therefore does not change the value that
        /// is sent.
        /// </summary>
        private Int32 _userRoleAuthId;
        /// <summary>
        /// Guid keys default to Guid.Empty on a new object until they are assigned.
        /// </summary>
        private Guid _userId;
        private Guid _roleId;
        /// <summary>
        /// The scope fields from here down are nullable, so any level of the organisation can be
        /// left unset (null) and is sent as such.
        /// </summary>
        private Boolean? _wholeOrg;
        private Int32? _siteGroupId;
        private Int32? _siteId;
        private Int32? _departmentId;
        private Int32? _rosterCentreId;
        private Int32? _centreId;

        #endregion

        #region Extended Properties



        /// <summary>
        /// Gets or sets the UserName.
        /// </summary>
        /// <value>The UserName.</value>
        [DataMember]
        public string UserName
        {
            get { return _userName; }
            set
            {
                // Compares references, not text. An equal name in a new string instance still
                // raises UserName.
                if (!object.ReferenceEquals(UserName, value))
                {
                    _userName = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the RoleName.
        /// </summary>
        /// <value>The RoleName.</value>
        [DataMember]
        public string RoleName
        {
            get { return _roleName; }
            set
            {
                if (!object.ReferenceEquals(RoleName, value))
                {
                    _roleName = value;
                    this.RaisePropertyChanged("RoleName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsCustom.
        /// </summary>
        /// <value>The IsCustom.</value>
        [DataMember]
        public Boolean IsCustom
        {
            get { return _isCustom; }
            set
            {
                // Plain bool comparison: only a flip between false and true stores the value and
                // raises IsCustom.
                if (IsCustom != value)
                {
                    _isCustom = value;
                    this.RaisePropertyChanged("IsCustom");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SiteGroup.
        /// </summary>
        /// <value>The SiteGroup.</value>
        [DataMember]
        public string SiteGroup
        {
            get { return _siteGroup; }
            set
            {
                // Same reference rule as the other name properties. This name is independent of
                // SiteGroupId, and neither setter updates the other.
                if (!object.ReferenceEquals(this.SiteGroup, value))
                {
                    _siteGroup = value;
                    this.RaisePropertyChanged("SiteGroup");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Site.
        /// </summary>
        /// <value>The Site.</value>
        [DataMember]
        public string Site
        {
            get { return _site; }
            set
            {
                // Setting Site does not touch SiteId, and SiteId does not touch Site. The two are
                // kept apart.
                if (!object.ReferenceEquals(this.Site, value))
                {
                    _site = value;
                    this.RaisePropertyChanged("Site");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Department.
        /// </summary>
        /// <value>The Department.</value>
        [DataMember]
        public string Department
        {
            get { return _department; }
            set
            {
                if (!object.ReferenceEquals(this.Department, value))
                {
                    _department = value;
                    this.RaisePropertyChanged("Department");
                }
            }
        }

        /// <summary>
        /// Gets or sets the RosterCentre.
        /// </summary>
        /// <value>The RosterCentre.</value>
        [DataMember]
        public string RosterCentre
        {
            get { return _rosterCentre; }
            set
            {
                if (!object.ReferenceEquals(this.RosterCentre, value))
                {
                    _rosterCentre = value;
                    this.RaisePropertyChanged("RosterCentre");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Centre.
        /// </summary>
        /// <value>The Centre.</value>
        [DataMember]
        public string Centre
        {
            get { return _centre; }
            set
            {
                if (!object.ReferenceEquals(this.Centre, value))
                {
                    _centre = value;
                    this.RaisePropertyChanged("Centre");
                }
            }
        }

        /// <summary>
        /// Gets or sets the WriteRight.
        /// </summary>
        /// <value>The WriteRight.</value>
        [DataMember]
        public Boolean? WriteRight
        {
            get { return _writeRight; }
            set
            {
                // Lifted != on bool?. Null to null is no change. Null to false is a change,
                // because null and false differ. For example, setting false on a new object raises
                // WriteRight.
                if (WriteRight != value)
                {
                    _writeRight = value;
                    this.RaisePropertyChanged("WriteRight");
                }
            }
        }



        #region Internal Properties
        /// <summary>
        /// Gets or sets the IsDeleted.
        /// </summary>
        /// <value>The IsDeleted.</value>
        [DataMember]
        public Boolean IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Value comparison, so repeated deletes raise the event only once.
                if (IsDeleted != value)
                {
                    _isDeleted = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsChanged.
        /// </summary>
        /// <value>The IsChanged.</value>
        [DataMember]
        public Boolean IsChanged
        {
            get { return _isChanged; }
            set
            {
                // Raises IsChanged only on a real flip of the flag.
                if (IsChanged != value)
                {
                    _isChanged = value;
                    this.RaisePropertyChanged("IsChanged");
                }
            }
        }
        #endregion
        #endregion

        #region Construct
        public UserRoleAuth()
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the UserRoleAuthId.
        /// </summary>
        /// <value>The UserRoleAuthId.</value>
        [DataMember]
        public int UserRoleAuthId
        {
            get { return _userRoleAuthId; }
            set
            {
                // No equality check: every assignment, even of the id already held, stores it and
                // raises UserRoleAuthId.
                _userRoleAuthId = value;
                this.RaisePropertyChanged("UserRoleAuthId");
            }
        }

        /// <summary>
        /// Gets or sets the UserId.
        /// </summary>
        /// <value>The UserId.</value>
        [DataMember]
        public Guid UserId
        {
            get { return _userId; }
            set
            {
                // Guid != compares by value. Setting an equal Guid raises nothing, and setting
                // Guid.Empty on a new object also raises nothing.
                if (UserId != value)
                {
                    _userId = value;
                    this.RaisePropertyChanged("UserId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the RoleId.
        /// </summary>
        /// <value>The RoleId.</value>
        [DataMember]
        public Guid RoleId
        {
            get { return _roleId; }
            set
            {
                if (RoleId != value)
                {
                    _roleId = value;
                    this.RaisePropertyChanged("RoleId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the WholeOrg.
        /// </summary>
        /// <value>The WholeOrg.</value>
        [DataMember]
        public Boolean? WholeOrg
        {
            get { return _wholeOrg; }
            set
            {
                // Same lifted comparison as WriteRight: setting null over null is ignored, and
                // setting true or false over null raises WholeOrg.
                if (WholeOrg != value)
                {
                    _wholeOrg = value;
                    this.RaisePropertyChanged("WholeOrg");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SiteGroupId.
        /// </summary>
        /// <value>The SiteGroupId.</value>
        [DataMember]
        public Int32? SiteGroupId
        {
            get { return _siteGroupId; }
            set
            {
                // Lifted != on int?. For example, setting null over 5 raises the event, and
                // setting 5 over 5 does not.
                if (SiteGroupId != value)
                {
                    _siteGroupId = value;
                    this.RaisePropertyChanged("SiteGroupId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        /// <value>The SiteId.</value>
        [DataMember]
        public Int32? SiteId
        {
            get { return _siteId; }
            set
            {
                // Same nullable comparison as SiteGroupId.
                if (SiteId != value)
                {
                    _siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the DepartmentId.
        /// </summary>
        /// <value>The DepartmentId.</value>
        [DataMember]
        public Int32? DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (DepartmentId != value)
                {
                    _departmentId = value;
                    this.RaisePropertyChanged("DepartmentId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the RosterCentreId.
        /// </summary>
        /// <value>The RosterCentreId.</value>
        [DataMember]
        public Int32? RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                if (RosterCentreId != value)
                {
                    _rosterCentreId = value;
                    this.RaisePropertyChanged("RosterCentreId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the CentreId.
        /// </summary>
        /// <value>The CentreId.</value>
        [DataMember]
        public Int32? CentreId
        {
            get { return _centreId; }
            set
            {
                if (CentreId != value)
                {
                    _centreId = value;
                    this.RaisePropertyChanged("CentreId");
                }
            }
        }
        #endregion

        #region Sql

        #region Parameters

        /// <summary>
        /// Builds a new parameter array on each call from the current property values. Parameter
        /// names match the ColumnNames constants.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // The key comes first and is the only parameter built through
            // MakeInputOutputParameter. It takes its value from NullableRecordId rather than the
            // UserRoleAuthId property. The remaining eight are input parameters, and null ids are
            // passed on as given.
            SqlParameter[] parameters = { 
                Utilities.MakeInputOutputParameter<Int64?>("UserRoleAuthId", NullableRecordId),
                Utilities.MakeInputParameter<Guid>("UserId", UserId ),
                Utilities.MakeInputParameter<Guid>("RoleId", RoleId ),
                Utilities.MakeInputParameter<Boolean?>("WholeOrg", WholeOrg ),
                Utilities.MakeInputParameter<Int32?>("SiteGroupId", SiteGroupId ),
                Utilities.MakeInputParameter<Int32?>("SiteId", SiteId ),
                Utilities.MakeInputParameter<Int32?>("DepartmentId", DepartmentId ),
                Utilities.MakeInputParameter<Int32?>("RosterCentreId", RosterCentreId ),
                Utilities.MakeInputParameter<Int32?>("CentreId", CentreId )
                             };


            return parameters;
        }




        #endregion

        #region ColumnNames

        /// <summary>
        /// Columns that correspond one-to-one with the SQL parameter names in SqlParameters.
        /// </summary>
        public static class ColumnNames
        {
            public const string UserRoleAuthId = "UserRoleAuthId";
            public const string UserId = "UserId";
            public const string RoleId = "RoleId";
            public const string WholeOrg = "WholeOrg";
            public const string SiteGroupId = "SiteGroupId";
            public const string SiteId = "SiteId";
            public const string DepartmentId = "DepartmentId";
            public const string RosterCentreId = "RosterCentreId";
            public const string CentreId = "CentreId";
        }

        /// <summary>
        /// Columns for the name and flag properties, which sit beside the ids and are not sent by
        /// SqlParameters.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string UserName = "UserName";

            public const string RoleName = "RoleName";

            public const string IsCustom = "IsCustom";

            public const string SiteGroup = "SiteGroup";

            public const string Site = "Site";

            public const string Department = "Department";

            public const string RosterCentre = "RosterCentre";

            public const string Centre = "Centre";
        }
        #endregion
        #endregion
    }
}
