using System;
using System.Linq;
using System.Web;
using System.Web.Services.Protocols;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// The revenue jobs end to end across the areas that each part of them rests on.
    /// </summary>
    public class VerifyRevenueTests
    {
        /// <summary>
        /// A booking sent through the PMS feed is held in the pickup under the rate
        /// group and rate code it was sent with and the yield level of its rate group, as a
        /// share of the rooms the site's accommodation availability gives it.
        /// </summary>
        [Fact]
        public void AFedBookingIsHeldUnderItsRateCodesAndYieldLevelAgainstTheRoomsAvailable()
        {
            string prop = "V" + Guid.NewGuid().ToString("N").Substring(0, 9);
            Organisation organisation = new Organisation { Name = "Org " + prop, CreatedBy = "setup" };
            General.SaveRecord(organisation);
            Site site = new Site { Name = "Hotel " + prop, OrganisationId = (int)organisation.RecordId, CreatedBy = "setup" };
            General.SaveRecord(site);
            int siteId = (int)site.RecordId;
            General.SaveRecord(new SitePMS { SiteId = siteId, PMSId = 2, PropCode = prop, StartDate = new DateTime(2000, 1, 1), CreatedBy = "setup" });
            SiteYieldLevel level = new SiteYieldLevel { SiteId = siteId, Code = "A", CreatedBy = "setup" };
            General.SaveRecord(level);
            RateGroup group = new RateGroup { SiteYieldLevelId = (int)level.RecordId, Code = "BAR", CreatedBy = "setup" };
            General.SaveRecord(group);
            General.SaveRecord(new RateCode { RateGroupId = (int)group.RecordId, Code = "BAR1", CreatedBy = "setup" });
            AccommodationCode code = new AccommodationCode { Code = "KNG", CreatedBy = "setup" };
            General.SaveRecord(code);
            AccommodationMethods.SaveAccommodationAvailability(new AccommodationEntry { SiteId = siteId, AccommodationCodeId = (int)code.RecordId,
                StartDate = new DateTime(2000, 1, 1), Availability = 50, CurrentUser = "setup" });
            string token = Guid.NewGuid().ToString();
            HttpRuntime.Cache.Insert(token, "pms");
            DateTime night = new DateTime(2031, 5, 6);

            new ImportService { CustomSoapHeader = new SecuredWebServiceHeader { AuthenticatedToken = token } }.SaveBooking(prop, 501, night,
                night.AddDays(-20), null, night, night.AddDays(1), "10:00", "Doe", "Jo", "res1", null, null, "BAR", "BAR", "BAR1", "KNG", "LEIS",
                "Web", 5, 150, 750, 750, 0, 0, null, null, "pms");

            Booking held = new TimeClockDataService().ListHoldingsByYieldLevel(siteId, night, night, true).Single();
            Assert.Equal("A", held.YieldLevel);
            Assert.Equal("BAR", held.RateGroup);
            Assert.Equal("BAR1", held.RateCode);
            Assert.Equal(10m, held.RmNtPercent);

            // A token the service never gave out is refused, rather than the booking being dropped silently.
            Assert.Throws<SoapException>(() => new ImportService { CustomSoapHeader = new SecuredWebServiceHeader { AuthenticatedToken = Guid.NewGuid().ToString() } }
                .DeleteBooking(prop, 501, night));
            Assert.Single(new TimeClockDataService().ListHoldingsByYieldLevel(siteId, night, night, true));
        }
    }
}
