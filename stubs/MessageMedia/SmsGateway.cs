// Stand-in for the MessageMedia SMS gateway, which can't be had here. It takes a message for a
// mobile number with the account's credentials and, in place of sending it, records it in an
// outbox: a folder named by the appSetting "SmsOutboxFolder", one text file a message, where it
// can be read back.
using System;
using System.Configuration;
using System.IO;

namespace MessageMedia
{
    public class SmsGateway
    {
        public const string OutboxSetting = "SmsOutboxFolder";

        readonly string username;
        readonly string password;

        public SmsGateway(string username, string password)
        {
            this.username = username;
            this.password = password;
        }

        /// <summary>
        /// Sends content to the mobile number. An account without a user name or password, or a
        /// message without a number, is refused.
        /// </summary>
        public void SendMessage(string mobileNumber, string content)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                throw new InvalidOperationException("The SMS account's user name and password are required.");
            }
            if (string.IsNullOrEmpty(mobileNumber))
            {
                throw new ArgumentException("A mobile number is required.", "mobileNumber");
            }
            string outbox = ConfigurationManager.AppSettings[OutboxSetting];
            if (string.IsNullOrEmpty(outbox))
            {
                throw new ConfigurationErrorsException("The appSetting " + OutboxSetting + " is not set.");
            }
            outbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, outbox);
            Directory.CreateDirectory(outbox);
            string name = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".txt";
            File.WriteAllText(Path.Combine(outbox, name),
                "Account: " + username + Environment.NewLine + "To: " + mobileNumber + Environment.NewLine + Environment.NewLine + content);
        }
    }
}
