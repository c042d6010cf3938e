/*
 * Describes one SMS rule for a site as a Record: its rule type, its targeting by role, employee or
 * department, its template text, its sending settings and its activation flag. Each setter stores
 * and raises PropertyChanged only on a change, except SMSRuleId, which writes straight through to
 * the inherited RecordId. SqlParameters turns the stored fields into the parameter array used to
 * save the rule, with the id as an input/output parameter. Recipients travels in the data contract
 * but is not part of that array.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SMSRule : Record
    {
        /// <summary>
        /// The values use "ID" casing (SMSRuleID, SMSRuleTypeID, SiteID) that the properties do
        /// not, and the same strings are typed again as literals in SqlParameters, so a rename must
        /// be made in both places.
        /// </summary>
        public static class ColumnNames
        {
            public const string SMSRuleId = "SMSRuleID";

            public const string SMSRuleTypeId = "SMSRuleTypeID";

            public const string SiteId = "SiteID";

            public const string Roles = "Roles";

            public const string TemplateData = "TemplateData";

            public const string SendDate = "SendDate";

            public const string Activated = "Activated";

            public const string NotificationMethod = "NotificationMethod";

            public const string ChangeType = "ChangeType";

            public const string Variance = "Variance";

            public const string Period = "Period";

            public const string EmployeeIds = "EmployeeIds";

            public const string DepartmentIds = "DepartmentIds";

            public const string NoSatisfiedRecordsToSend2ndMessages = "NoSatisfiedRecordsToSend2ndMessages";
        }

        private int _sMSRuleTypeId;
        private int _siteId; 
        private int _roles;
        private string _templateData;
        /// <summary>
        /// SendDate, Roles, NotificationMethod, Variance and Period are all plain ints here and are
        /// passed to SqlParameters unchanged.
        /// </summary>
        private int _sendDate;
        private bool _activated;
        private int _notificationMethod;
        private string _changeType;
        private int _variance;
        private int _period;
        private string _employeeIds;
        private string _departmentIds;
        private int _noSatisfiedRecordsToSend2ndMessages;
        /// <summary>
        /// Recipients is the only list-valued member and starts null, since the constructor leaves
        /// every field at its default.
        /// </summary>
        private List<AspUser> _recipients;


        public SMSRule()
        { 
        }


        [DataMember]
        public int SMSRuleId
        {
            // No separate field holds the id: the getter converts the inherited RecordId through
            // Utilities.ToInt on every read.
            get { return Planet.Torvovel.TimeClock.Common.Utilities.ToInt(RecordId); }
            set
            {
                // Unlike the other setters there is no equality check, so assigning the current id
                // still raises SMSRuleId; this setter itself raises no other name.
                RecordId = value;
                RaisePropertyChanged("SMSRuleId");
            }
        }

        [DataMember]
        public int SMSRuleTypeId
        {
            get { return _sMSRuleTypeId; }
            set
            {
                // Every value-typed property follows this pattern: the getter supplies the current
                // value, and the field and event change only when Equals reports a difference.
                if (!SMSRuleTypeId.Equals(value))
                {
                    _sMSRuleTypeId = value;
                    RaisePropertyChanged("SMSRuleTypeId");
                }
            }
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
        public int Roles
        {
            get { return _roles; }
            set
            {
                if (!Roles.Equals(value))
                {
                    _roles = value;
                    RaisePropertyChanged("Roles");
                }
            }
        }

        [DataMember]
        public string TemplateData
        {
            get { return _templateData; }
            set
            {
                // Compared by reference, so a new string with identical text still replaces the
                // field and raises TemplateData, while null replacing null raises nothing.
                if (!ReferenceEquals(TemplateData, value))
                {
                    _templateData = value;
                    RaisePropertyChanged("TemplateData");
                }
            }
        }

        [DataMember]
        public int SendDate
        {
            get { return _sendDate; }
            set
            {
                if (!SendDate.Equals(value))
                {
                    _sendDate = value;
                    RaisePropertyChanged("SendDate");
                }
            }
        }

        [DataMember]
        public bool Activated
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

        [DataMember]
        public int NotificationMethod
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

        [DataMember]
        public string ChangeType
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

        [DataMember]
        public int Variance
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

        [DataMember]
        public int Period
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

        [DataMember]
        public string EmployeeIds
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

        [DataMember]
        public string DepartmentIds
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

        [DataMember]
        public int NoSatisfiedRecordsToSend2ndMessages
        {
            get { return _noSatisfiedRecordsToSend2ndMessages; }
            set
            {
                if (!NoSatisfiedRecordsToSend2ndMessages.Equals(value))
                {
                    _noSatisfiedRecordsToSend2ndMessages = value;
                    RaisePropertyChanged("NoSatisfiedRecordsToSend2ndMessages");
                }
            }
        }

        [DataMember]
        public List<AspUser> Recipients
        {
            get { return _recipients; }
            set
            {
                // Reference comparison on the list: adding or removing users in the existing list
                // raises nothing; only assigning a different list object does.
                if (!ReferenceEquals(Recipients, value))
                {
                    _recipients = value;
                    RaisePropertyChanged("Recipients");
                }
            }
        }
        /// <summary>
        /// Builds the parameters in the fixed order below from the current property values; the
        /// names are the database-facing spellings, matching the ColumnNames values rather than the
        /// property names.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // The id goes in as NullableRecordId typed long? through MakeInputOutputParameter,
            // unlike every other entry, which passes a property value through MakeInputParameter;
            // Recipients has no entry.
            return new SqlParameter[] 
            {
                Utilities.MakeInputOutputParameter<long?>("SMSRuleID", NullableRecordId), 
                Utilities.MakeInputParameter<int>("SMSRuleTypeID", SMSRuleTypeId),
                Utilities.MakeInputParameter<int>("SiteID", SiteId),  
                Utilities.MakeInputParameter<int>("Roles", Roles),                            
                Utilities.MakeInputParameter<string>("TemplateData", TemplateData),
                Utilities.MakeInputParameter<int>("SendDate", SendDate),
                Utilities.MakeInputParameter<bool>("Activated", Activated),
                Utilities.MakeInputParameter<int>("NotificationMethod", NotificationMethod),
                Utilities.MakeInputParameter<string>("ChangeType", ChangeType),
                Utilities.MakeInputParameter<int>("Variance", Variance),
                Utilities.MakeInputParameter<int>("Period", Period),
                Utilities.MakeInputParameter<string>("EmployeeIds", EmployeeIds),
                Utilities.MakeInputParameter<string>("DepartmentIds", DepartmentIds),
                Utilities.MakeInputParameter<int>("NoSatisfiedRecordsToSend2ndMessages", NoSatisfiedRecordsToSend2ndMessages), 
            };
        }
    }
}
