// Stand-in for the Exchange Web Services Managed API (Microsoft.Exchange.WebServices.Data), which
// no package registry here serves, and for the Exchange server behind it. It holds only what
// ExchangeServiceMethods calls. The service's Url names a folder on this machine (a file: URL)
// that holds one folder a mailbox; Appointment.Save() stores the appointment as an XML file in the
// Calendar folder of the mailbox that the credentials name, where it can be read back.
using System;
using System.IO;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public abstract class ExchangeCredentials
    {
    }

    public sealed class WebCredentials : ExchangeCredentials
    {
        public WebCredentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; private set; }
        public string Password { get; private set; }
    }

    public class ExchangeService
    {
        public ExchangeCredentials Credentials { get; set; }
        public Uri Url { get; set; }

        /// <summary>The Calendar folder of the mailbox that the credentials name.</summary>
        internal string CalendarFolder()
        {
            WebCredentials credentials = Credentials as WebCredentials;
            if (Url == null || !Url.IsFile)
            {
                throw new InvalidOperationException("The service Url must name a mailbox folder (a file: URL).");
            }
            if (credentials == null || string.IsNullOrEmpty(credentials.Username))
            {
                throw new InvalidOperationException("The request failed: no credentials were given.");
            }
            return Path.Combine(Url.LocalPath, credentials.Username, "Calendar");
        }
    }

    public enum BodyType
    {
        HTML,
        Text
    }

    public class MessageBody
    {
        public BodyType BodyType { get; set; }
        public string Text { get; set; }
    }

    public class Appointment
    {
        readonly ExchangeService service;

        public Appointment(ExchangeService service)
        {
            this.service = service;
        }

        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        /// <summary>Stores the appointment in the mailbox's calendar.</summary>
        public void Save()
        {
            string folder = service.CalendarFolder();
            Directory.CreateDirectory(folder);
            XElement item = new XElement("Appointment",
                new XElement("Subject", Subject),
                new XElement("Start", Start.ToString("o")),
                new XElement("End", End.ToString("o")),
                Body == null ? null : new XElement("Body", new XAttribute("BodyType", Body.BodyType), Body.Text));
            item.Save(Path.Combine(folder, Guid.NewGuid().ToString("N") + ".xml"));
        }
    }
}
