/*
 * Bundles a site id with that site's MailSettings and a list of MailTemplate items for
 * serialization; the plain auto-properties raise no change events.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    [DataContract]
    public class MailService {

        public MailService() {

        }

        [DataMember]
        public int SiteId { get; set; }

        [DataMember]
        public MailSettings MailSettings { get; set; }

        [DataMember]
        public List<MailTemplate> MailTemplates { get; set; }
    }
}
