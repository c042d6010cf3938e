/*
 * Links a role, identified by a Guid, to a component with an optional write right, as a
 * serializable Record with change notification. Besides the three stored link values, it carries a
 * role name, a custom flag, a component name, and deleted and changed flags. SqlParameters sends
 * only the key and the three link values. ColumnNames names those four, and ColumnNamesExtended
 * names three of the extra values.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RoleComponentPermission : Record
    {

        /// <summary>
        /// This ID has its own field instead of mapping onto the inherited RecordId, and its setter
        /// raises PropertyChanged on every assignment. The setter writes only this field, while
        /// SqlParameters reads the key from NullableRecordId.
        /// </summary>
        private int _roleComponentPermissionId;
        [DataMember]
        public int RoleComponentPermissionId
        {
            get { return _roleComponentPermissionId; }
            set
            {
                _roleComponentPermissionId = value;
                RaisePropertyChanged("RoleComponentPermissionId");
            }
        }

        private Guid _roleId;
        [DataMember]
        public Guid RoleId
        {
            get { return _roleId; }
            set
            {
                // Guid inequality compares values, and an unset RoleId is Guid.Empty.
                if (RoleId != value)
                {
                    _roleId = value;
                    RaisePropertyChanged("RoleId");
                }
            }
        }

        private int _componentId;
        [DataMember]
        public int ComponentId
        {
            get { return _componentId; }
            set
            {
                if (ComponentId != value)
                {
                    _componentId = value;
                    RaisePropertyChanged("ComponentId");
                }
            }
        }

        private bool? _writeRight;
        [DataMember]
        public bool? WriteRight
        {
            get { return _writeRight; }
            set
            {
                // The lifted bool? comparison treats null as a distinct state. Moving between
                // null, false and true in any direction raises the event, while null to null does
                // not.
                if (WriteRight != value)
                {
                    _writeRight = value;
                    RaisePropertyChanged("WriteRight");
                }
            }
        }

        private string _roleName;
        [DataMember]
        public string RoleName
        {
            get { return _roleName; }
            set
            {
                // String setters compare by reference, so a new instance with the same text still
                // notifies.
                if (!ReferenceEquals(RoleName, value))
                {
                    _roleName = value;
                    RaisePropertyChanged("RoleName");
                }
            }
        }

        private bool _isCustom;
        [DataMember]
        public bool IsCustom
        {
            get { return _isCustom; }
            set
            {
                if (IsCustom != value)
                {
                    _isCustom = value;
                    RaisePropertyChanged("IsCustom");
                }
            }
        }

        private string _componentName;
        [DataMember]
        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                if (!ReferenceEquals(ComponentName, value))
                {
                    _componentName = value;
                    RaisePropertyChanged("ComponentName");
                }
            }
        }

        /// <summary>
        /// IsDeleted and IsChanged are serialized data members, but SqlParameters does not send
        /// them and neither column name class lists them.
        /// </summary>
        private bool _isDeleted;
        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (IsDeleted != value)
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (IsChanged != value)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }


        public override SqlParameter[] SqlParameters()
        {
            // Four parameters: first the key through the input-output helper from
            // NullableRecordId, then RoleId, ComponentId and WriteRight as inputs. A null
            // WriteRight is handed to Utilities unchanged.
            SqlParameter[] parameters = {            
				Utilities.MakeInputOutputParameter("RoleComponentPermissionId", NullableRecordId),
			    Utilities.MakeInputParameter("RoleId", RoleId), 
                Utilities.MakeInputParameter("ComponentId", ComponentId), 
                Utilities.MakeInputParameter("WriteRight", WriteRight)
                                        };
            return parameters;
        }

        public static class ColumnNames
        {
            public const string RoleComponentPermissionId = "RoleComponentPermissionId";
            public const string RoleId = "RoleId";
            public const string ComponentId = "ComponentId";
            public const string WriteRight = "WriteRight";
        }

        /// <summary>
        /// Names for values that SqlParameters never sends; RoleName, IsCustom and ComponentName
        /// appear only here.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string RoleName = "RoleName";
            public const string IsCustom = "IsCustom";
            public const string ComponentName = "ComponentName";
        }
    }
}
