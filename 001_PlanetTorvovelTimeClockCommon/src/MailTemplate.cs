/*
 * Describes an email template record for a site: the template type, the subject, the body data and
 * the To, CC and BCC address strings. It extends Record, whose RecordId serves as the template key
 * through MailTemplateId, and it reports changes through the inherited RaisePropertyChanged.
 * SqlParameters packs the current values into eight parameters for a database call, and
 * ColumnNames gives the matching column names.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class MailTemplate : Record
    {
        /// <summary>
        /// The key goes first through the input-output helper and is built from NullableRecordId
        /// rather than MailTemplateId. The seven other values use the input helper, with names that
        /// match the ColumnNames constants.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            SqlParameter[] parameters = {            
				Utilities.MakeInputOutputParameter("MailTemplateID", NullableRecordId),
                Utilities.MakeInputParameter("MailTemplateTypeID", MailTemplateTypeId),
                Utilities.MakeInputParameter("SiteID", SiteId),
                Utilities.MakeInputParameter("Subject", Subject),
			    Utilities.MakeInputParameter("TemplateData", TemplateData), 
                Utilities.MakeInputParameter("To", To), 
                Utilities.MakeInputParameter("CC", CC), 
                Utilities.MakeInputParameter("BCC", BCC)
                                        };
            return parameters;
        }

        public MailTemplate()
        {
        }

        /// <summary>
        /// Stores straight into the inherited RecordId and reads back through Utilities.ToInt.
        /// Unlike the other setters, it raises PropertyChanged on every assignment, even when the
        /// value is the same.
        /// </summary>
        [DataMember]
        public int MailTemplateId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("MailTemplateId");
            }
        }

        private int _mailTemplateTypeId;
        [DataMember]
        public int MailTemplateTypeId
        {
            get { return _mailTemplateTypeId; }
            set
            {
                // Integers are compared by value, here and in SiteId below, so reassigning the
                // same ID raises nothing.
                if (!MailTemplateTypeId.Equals(value))
                {
                    _mailTemplateTypeId = value;
                    RaisePropertyChanged("MailTemplateTypeId");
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

        private string _subject;
        [DataMember]
        public string Subject
        {
            get { return _subject; }
            set
            {
                // ReferenceEquals checks identity, so a new string with the same text as the
                // current subject still fires PropertyChanged. TemplateData, To, CC and BCC behave
                // the same way.
                if (!ReferenceEquals(Subject, value))
                {
                    _subject = value;
                    RaisePropertyChanged("Subject");
                }
            }
        }

        private string _templateData;
        [DataMember]
        public string TemplateData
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

        /// <summary>
        /// To, CC and BCC are each held as a single string, and this class does no splitting or
        /// address checks.
        /// </summary>
        private string _to;
        [DataMember]
        public string To
        {
            get { return _to; }
            set
            {
                if (!ReferenceEquals(To, value))
                {
                    _to = value;
                    RaisePropertyChanged("To");
                }
            }
        }

        private string _cC;
        [DataMember]
        public string CC
        {
            get { return _cC; }
            set
            {
                if (!ReferenceEquals(CC, value))
                {
                    _cC = value;
                    RaisePropertyChanged("CC");
                }
            }
        }

        private string _bCC;
        [DataMember]
        public string BCC
        {
            get { return _bCC; }
            set
            {
                if (!ReferenceEquals(BCC, value))
                {
                    _bCC = value;
                    RaisePropertyChanged("BCC");
                }
            }
        }

        /// <summary>
        /// Column names for the eight persisted fields, written with the same casing as the
        /// parameter names.
        /// </summary>
        public static class ColumnNames
        {
            public const string MailTemplateId = "MailTemplateID";
            public const string MailTemplateTypeId = "MailTemplateTypeID";
            public const string SiteId = "SiteID";
            public const string Subject = "Subject";
            public const string TemplateData = "TemplateData";
            public const string To = "To";
            public const string CC = "CC";
            public const string BCC = "BCC";
        }
    }
}
