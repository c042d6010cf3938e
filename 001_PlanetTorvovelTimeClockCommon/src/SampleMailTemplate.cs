/*
 * Holds one mail template on the Record base: a title, content, and a mail type given both as text
 * and as an ID. The template ID is stored in the inherited RecordId and the other fields in
 * private members whose setters notify only on change. SqlParameters sends all five values as SQL
 * parameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SampleMailTemplate: Record
    {
        #region ColumnNames
        public static class ColumnNames
        {
            public const string SampleMailTemplateId = "SampleMailTemplateID";
            public const string MailType = "MailType";
            public const string MailTypeId = "MailTypeID";
            public const string TemplateTitle = "TemplateTitle";
            public const string TemplateContent = "TemplateContent";
        }
        #endregion

        #region SqlParameters
        /// <summary>
        /// Every column in ColumnNames has a parameter here, in the same order: the ID via
        /// MakeInputOutputParameter with NullableRecordId and the rest via MakeInputParameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
                       {
                           Utilities.MakeInputOutputParameter("SampleMailTemplateID", NullableRecordId),
                           Utilities.MakeInputParameter("MailType", MailType),
                           Utilities.MakeInputParameter("MailTypeID", MailTypeId),
                           Utilities.MakeInputParameter("TemplateTitle", TemplateTitle),
                           Utilities.MakeInputParameter("TemplateContent", TemplateContent)
                       };
        }
        #endregion

        public SampleMailTemplate()
        {
        }

        #region SampleMailTemplateId
        [DataMember]
        public int SampleMailTemplateId
        {
            // Reads the ID back from RecordId through Utilities.ToInt, since this class has no
            // backing field for it.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Assigns without an equality check, so setting the same ID still raises the
                // event.
                RecordId = value;
                RaisePropertyChanged("SampleMailTemplateId");
            }
        }
        #endregion

        #region MailType
        private string _mailType;
        [DataMember]
        public string MailType
        {
            get { return _mailType; }
            set
            {
                // MailType and MailTypeId have separate setters and nothing here keeps them
                // consistent, so changing one leaves the other as it was.
                if (MailType != value)
                {
                    _mailType = value;
                    RaisePropertyChanged("MailType");
                }
            }
        }
        #endregion

        #region MailTypeId
        private int _mailTypeId;
        [DataMember]
        public int MailTypeId
        {
            get { return _mailTypeId; }
            set
            {
                if (!MailTypeId.Equals(value))
                {
                    _mailTypeId = value;
                    RaisePropertyChanged("MailTypeId");
                }
            }
        }
        #endregion

        #region TemplateTitle
        private string _templateTitle;
        [DataMember]
        public string TemplateTitle
        {
            get { return _templateTitle; }
            set
            {
                if (TemplateTitle != value)
                {
                    _templateTitle = value;
                    RaisePropertyChanged("TemplateTitle");
                }
            }
        }
        #endregion

        #region TemplateContent
        private string _templateContent;
        [DataMember]
        public string TemplateContent
        {
            get { return _templateContent; }
            set
            {
                // String != compares contents ordinally, so for long template bodies of equal
                // length each assignment may compare the whole text before deciding whether to
                // notify.
                if (TemplateContent != value)
                {
                    _templateContent = value;
                    RaisePropertyChanged("TemplateContent");
                }
            }
        }
        #endregion
    }
}
