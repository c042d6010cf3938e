/*
 * Holds one set of SMS rule settings as a data contract with change notification. It carries
 * integer identifiers and counts, descriptive, template and id-list strings, an activation flag
 * and a list of SMSRule items. Each setter reads the current value through the getter and compares
 * it with the new one. Only if they differ does it store the value and raise PropertyChanged with
 * the property's name through RaisePropertyChanged. No setter touches another property, so the
 * fields can be filled in any order. Unlike the other types here, it has no ColumnNames table.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

#endregion


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SMSRuleServiceEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor does nothing. All fields start at their defaults (0, false, null), and
        /// because of the equality checks, assigning those same defaults afterwards raises no
        /// notification.
        /// </summary>
        public SMSRuleServiceEntity() { }

        private Int32 _sMSRuleTypeId;
        [DataMember]
        public Int32 SMSRuleTypeId
        {
            get { return _sMSRuleTypeId; }
            set
            {
                if (!SMSRuleTypeId.Equals(value))
                {
                    _sMSRuleTypeId = value;
                    RaisePropertyChanged("SMSRuleTypeId");
                }
            }
        }

        private Int32 _siteId;
        [DataMember]
        public Int32 SiteId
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

        private Int32 _roles;
        [DataMember]
        public Int32 Roles
        {
            get { return _roles; }
            set
            {
                // Roles is a plain integer. The class places no limit on its value and only checks
                // whether it changed.
                if (!Roles.Equals(value))
                {
                    _roles = value;
                    RaisePropertyChanged("Roles");
                }
            }
        }

        private String _description;
        [DataMember]
        public String Description
        {
            get { return _description; }
            set
            {
                // The check compares references, not text. A new string instance with the same
                // characters as the current description is stored and raises Description, while
                // null over null raises nothing.
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        private String _templateData;
        [DataMember]
        public String TemplateData
        {
            get { return _templateData; }
            set
            {
                if (!ReferenceEquals(TemplateData, value))
                {
                    _templateData = value;
                    RaisePropertyChanged("TemplateData");
                }
            }
        }

        private Boolean _activated;
        [DataMember]
        public Boolean Activated
        {
            get { return _activated; }
            set
            {
                if (!Activated.Equals(value))
                {
                    _activated = value;
                    RaisePropertyChanged("Activated");
                }
            }
        }

        private String _params;
        [DataMember]
        public String Params
        {
            get { return _params; }
            set
            {
                if (!ReferenceEquals(Params, value))
                {
                    _params = value;
                    RaisePropertyChanged("Params");
                }
            }
        }

        /// <summary>
        /// The setter stores the caller's list reference and does not copy it. The caller can still
        /// add or remove items through its own reference, and the list may be null.
        /// </summary>
        private List<SMSRule> _sMSRules;
        [DataMember]
        public List<SMSRule> SMSRules
        {
            get { return _sMSRules; }
            set
            {
                // Only assigning a different list instance raises SMSRules. Adding, removing or
                // editing items in the current list raises nothing from this class.
                if (!ReferenceEquals(SMSRules, value))
                {
                    _sMSRules = value;
                    RaisePropertyChanged("SMSRules");
                }
            }
        }

        private Int32 _notificationMethod;
        [DataMember]
        public Int32 NotificationMethod
        {
            get { return _notificationMethod; }
            set
            {
                if (!NotificationMethod.Equals(value))
                {
                    _notificationMethod = value;
                    RaisePropertyChanged("NotificationMethod");
                }
            }
        }

        private String _changeType;
        [DataMember]
        public String ChangeType
        {
            get { return _changeType; }
            set
            {
                if (!ReferenceEquals(ChangeType, value))
                {
                    _changeType = value;
                    RaisePropertyChanged("ChangeType");
                }
            }
        }

        /// <summary>
        /// Variance and Period are plain integers with no range checks. Negative values are stored
        /// like any other.
        /// </summary>
        private Int32 _variance;
        [DataMember]
        public Int32 Variance
        {
            get { return _variance; }
            set
            {
                if (!Variance.Equals(value))
                {
                    _variance = value;
                    RaisePropertyChanged("Variance");
                }
            }
        }

        private Int32 _period;
        [DataMember]
        public Int32 Period
        {
            get { return _period; }
            set
            {
                if (!Period.Equals(value))
                {
                    _period = value;
                    RaisePropertyChanged("Period");
                }
            }
        }

        /// <summary>
        /// Employee and department selections are each held as a single string. This class neither
        /// parses nor checks their contents, so their format is fixed only by the code that writes
        /// and reads them.
        /// </summary>
        private String _employeeIds;
        [DataMember]
        public String EmployeeIds
        {
            get { return _employeeIds; }
            set
            {
                if (!ReferenceEquals(EmployeeIds, value))
                {
                    _employeeIds = value;
                    RaisePropertyChanged("EmployeeIds");
                }
            }
        }

        private String _departmentIds;
        [DataMember]
        public String DepartmentIds
        {
            get { return _departmentIds; }
            set
            {
                if (!ReferenceEquals(DepartmentIds, value))
                {
                    _departmentIds = value;
                    RaisePropertyChanged("DepartmentIds");
                }
            }
        }

        private Int32 _noSatisfiedRecordsToSend2ndMessages;
        [DataMember]
        public Int32 NoSatisfiedRecordsToSend2ndMessages
        {
            get { return _noSatisfiedRecordsToSend2ndMessages; }
            set
            {
                // Integer equality decides whether to notify. Setting 3 when the value is already
                // 3 leaves it unchanged and raises nothing.
                if (!NoSatisfiedRecordsToSend2ndMessages.Equals(value))
                {
                    _noSatisfiedRecordsToSend2ndMessages = value;
                    RaisePropertyChanged("NoSatisfiedRecordsToSend2ndMessages");
                }
            }
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// All setters funnel through this method, and being virtual, it can be overridden to add
        /// work around every notification.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate before testing it means a handler removed on another thread
            // between the test and the call cannot lead to invoking a null delegate.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
