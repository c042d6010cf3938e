/*
 * Two tests call Business methods directly and check their results. The appointment test finds
 * what was saved by reading the XML file that the call writes under the configured server folder.
 * The activity test runs one calculation over a table of last and next contact offsets around a
 * fixed moment.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Business rules that run without the data layer's areas.
    /// </summary>
    public class BusinessTests
    {
        [Fact]
        public void CreateAppointmentStoresItInTheUsersCalendar()
        {
            // A fresh user name gives the calendar folder exactly one file, which the Single call
            // below depends on.
            string user = "sales" + Guid.NewGuid().ToString("N");
            DateTime start = new DateTime(2027, 2, 3, 9, 30, 0);

            ExchangeServiceMethods.CreateAppointment(user, "secret", new Common.Appointment { Subject = "Visit Reef Tours", Body = "<p>Rates for 2027</p>", StartTime = start, EndTime = start.AddHours(1) });

            // The configured server URL is read through its LocalPath, so in tests it points at a
            // folder, and each user's calendar sits below it.
            string calendar = Path.Combine(new Uri(System.Configuration.ConfigurationManager.AppSettings["ExchangeServerUrl"]).LocalPath, user, "Calendar");
            XElement stored = XElement.Load(Directory.GetFiles(calendar).Single());
            Assert.Equal("Visit Reef Tours", (string)stored.Element("Subject"));
            Assert.Equal(start, DateTime.Parse((string)stored.Element("Start")));
            // The body is stored as HTML, and its markup comes back as the element's text rather
            // than as child elements.
            Assert.Equal("HTML", (string)stored.Element("Body").Attribute("BodyType"));
            Assert.Equal("<p>Rates for 2027</p>", (string)stored.Element("Body"));
        }

        [Fact]
        public void NextActivityStatusFollowsTheLastAndNextContact()
        {
            DateTime now = new DateTime(2026, 6, 15, 12, 0, 0);
            // Each offset is a number of days from now, so status(-20, -3) means the last contact
            // was 20 days ago and the next was due 3 days ago.
            Func<int, int, CustomerNextActivityStatusType> status = (lastDays, nextDays) =>
                CustomerMethods.CalculateCustomerNextActivityType(now, null, now.AddDays(lastDays), now.AddDays(nextDays));

            Assert.Equal(CustomerNextActivityStatusType.NoStatus, CustomerMethods.CalculateCustomerNextActivityType(now, null, null, null));
            // The assertions pin the cases: no dates at all gives NoStatus. An old last contact
            // gives Overdue when the next date has passed, Passed when it is 3 days ahead, and
            // NoStatus when it is 30 days ahead. A recent last contact gives Passed for a next
            // date in the past and NextActivity for one 30 days ahead.
            Assert.Equal(CustomerNextActivityStatusType.OverdueActivity, status(-20, -3));
            Assert.Equal(CustomerNextActivityStatusType.PassedActivity, status(-20, 3));
            Assert.Equal(CustomerNextActivityStatusType.NoStatus, status(-20, 30));
            Assert.Equal(CustomerNextActivityStatusType.PassedActivity, status(-5, -10));
            Assert.Equal(CustomerNextActivityStatusType.NextActivity, status(-5, 30));
        }
    }
}
