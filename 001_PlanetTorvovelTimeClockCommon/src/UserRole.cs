/*
 * Holds a role's id, name and application id as strings in a data contract that raises
 * PropertyChanged when one of them is given a different string instance. ColumnNames lists the
 * matching column names.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Runtime.Serialization;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class UserRole : INotifyPropertyChanged
    {
        /// <summary>
        /// All three values are strings, even the ids, so the class does no numeric or format
        /// checking on them.
        /// </summary>
        private string _roleId;
        private string _roleName;
        private string _applicationId;

        [DataMember]
        public string RoleId
        {
            get { return _roleId; }
            set
            {
                // ReferenceEquals tests identity, not content. The same text held in a new string
                // instance is stored and raises RoleId, while null over null raises nothing.
                if (!ReferenceEquals(RoleId, value))
                {
                    _roleId = value;
                    RaisePropertyChanged("RoleId");
                }
            }
        }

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

        [DataMember]
        public string ApplicationId
        {
            get { return _applicationId; }
            set
            {
                if (!ReferenceEquals(ApplicationId, value))
                {
                    _applicationId = value;
                    RaisePropertyChanged("ApplicationId");
                }
            }
        }

        public static class ColumnNames
        {
            public const string RoleId = "RoleId";
            public const string RoleName = "RoleName";
            public const string ApplicationId = "ApplicationId";
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this only after storing the new value, so handlers reading the
        /// property see the updated value.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
       
        #endregion
       
    }
}
