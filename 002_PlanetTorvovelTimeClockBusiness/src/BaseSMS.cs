using System.Collections.Generic;
using MessageMedia;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// Base of the SMS alerts: sends the messages that a rule lists through the SMS gateway.
    /// </summary>
    public class BaseSMS
    {
        /// <summary>
        /// Sends each message that was not sent already, with its site's SMS account, and archives
        /// it so that it is not sent twice.
        /// </summary>
        protected void ProcessSMSRule(List<SMS> smsList)
        {
            foreach (SMS sms in smsList)
            {
                if (SMSMethods.CheckSMSSent(sms.Content, sms.MobileNumber, sms.LastCheckedDate))
                {
                    continue;
                }
                new SmsGateway(sms.SMSUsername, sms.SMSPassword).SendMessage(sms.MobileNumber, sms.Content);
                SMSMethods.SaveArchivedSMS(sms.Content, sms.MobileNumber);
            }
        }
    }
}
