/*
 * Describes one kind of mail template: a name, a parameter string and a description. The id is
 * kept in the base Record's RecordId, and each setter raises a change notification. SqlParameters
 * builds the named SQL parameters for the id, the name and the description.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class MailTemplateType : Record
    {
        /// <summary>
        /// The template types that the mailers ask for by id (payroll is 1).
        /// </summary>
        public const int OvertimeNotification = 2;
        /// <summary>
        /// These are plain id values compared against MailTemplateTypeId; no type checks that a
        /// matching row exists.
        /// </summary>
        public const int EmployeeFeedback = 3;

        public static class ColumnNames
        {
            public const string MailTemplateTypeId = "MailTemplateTypeID";
            public const string TemplateName = "TemplateName";
            public const string Params = "Params";
            public const string Description = "Description";
        }

        [DataMember]
        public Int32 MailTemplateTypeId
        {
            // ToInt converts the base RecordId. The setter raises the event on every assignment,
            // even when the id is unchanged.
            get { return Utilities.ToInt(this.RecordId); }
            set { this.RecordId = value; RaisePropertyChanged("MailTemplateTypeId"); }
        }

        private String _templateName;
        [DataMember]
        public String TemplateName
        {
            get { return this._templateName; }
            // String.ReferenceEquals compares references, not text, so assigning an equal but
            // distinct string still raises TemplateName.
            set { if (!String.ReferenceEquals(this.TemplateName, value)) { this._templateName = value; this.RaisePropertyChanged("TemplateName"); } }
        }

        private String _params;
        [DataMember]
        public String Params
        {
            get { return this._params; }
            set { if (!String.ReferenceEquals(this.Params, value)) { this._params = value; this.RaisePropertyChanged("Params"); } }
        }

        private String _description;
        [DataMember]
        public String Description
        {
            get { return this._description; }
            set { if (!String.ReferenceEquals(this.Description, value)) { this._description = value; this.RaisePropertyChanged("Description"); } }
        }

        public MailTemplateType()
        {
        }

        public override SqlParameter[] SqlParameters()
        {
            // Only the id, TemplateName and Description become parameters. The id is input-output
            // and is built from NullableRecordId.
            SqlParameter[] sqlParameters = new SqlParameter[] 
            {
                Utilities.MakeInputOutputParameter("MailTemplateTypeID", this.NullableRecordId),
                Utilities.MakeInputParameter("TemplateName", this.TemplateName),
                Utilities.MakeInputParameter("Description", this.Description),
            };

            return sqlParameters;
        }
    }
}
