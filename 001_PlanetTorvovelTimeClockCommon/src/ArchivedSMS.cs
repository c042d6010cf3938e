/*
 * Holds one archived text message, its content and phone number, for data-contract serialization
 * and for saving through SQL parameters. The id lives in the inherited record id: SMSId reads it
 * through Utilities.ToInt and writes it straight back, and SqlParameters sends it as an
 * input-output parameter alongside the two strings.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ArchivedSMS : Record
    {
        #region Data members

        private string _content;

        private string _phoneNumber;


        #region Column names

        public static class ColumnNames
        {
            public const string SMSId = "SMSID";
            public const string Content = "Content";
            public const string PhoneNumber = "PhoneNumber";
        }

        #endregion

        #region Accessors

        [DataMember]
        public int SMSId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // The setter has no equality check, so every assignment raises "SMSId", even when
                // the id is unchanged.
                RecordId = value;
                RaisePropertyChanged("SMSId");
            }
        }

        [DataMember]
        public string Content
        {
            get { return _content; }

            set
            {
                // ReferenceEquals compares instances, not text, so an equal string in a different
                // instance is stored and still raises a notification.
                if (!ReferenceEquals(Content, value))
                {
                    _content = value;
                    RaisePropertyChanged(ColumnNames.Content);
                }
            }
        }

        [DataMember]
        public string PhoneNumber
        {
            get { return _phoneNumber; }

            set
            {
                if (!ReferenceEquals(PhoneNumber, value))
                {
                    _phoneNumber = value;
                    RaisePropertyChanged(ColumnNames.PhoneNumber);
                }
            }
        }

        #endregion

        #endregion

        public override SqlParameter[] SqlParameters()
        {
            return new[] {Utilities.MakeInputOutputParameter<long?>(ColumnNames.SMSId, NullableRecordId),
                          Utilities.MakeInputParameter(ColumnNames.Content, Content),
                          Utilities.MakeInputParameter(ColumnNames.PhoneNumber, PhoneNumber)
                          };
        }
    }
}
