/*
 * Builds a small hotel per test in the test database, writes bookings, cancellations, forecasts,
 * events and mappings through Business and data methods, then reads them back through the services
 * and checks counts, rates and percentages. NewHotel creates the linked records every test needs;
 * Book writes one night of a booking with fixed amounts derived from rooms and price; NewChannel
 * adds further distribution channels. Each test owns its Hotel, and the only shared state is the
 * fixed Stay date. Within a test, every write comes before the reads that assert on it, and some
 * tests poll until a saved mapping shows up in the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Bookings, holdings and pickup, day markers, revenue streams, materialisation and
    /// displacement through the services and Business methods, over a site of
    /// each test's own.
    /// </summary>
    public class RevenuePickupTests
    {
        /// <summary>A site with ten rooms available, a PMS property code and a distribution channel of its own.</summary>
        class Hotel
        {
            /// <summary>
            /// Record ids that NewHotel fills in as it saves each record; ChannelId is the "Direct"
            /// channel, which Book uses unless a test passes another.
            /// </summary>
            public int OrganisationId, SiteId, PmsId, ChannelId, DepartmentId;
            public string PropCode;
        }

        /// <summary>
        /// Saves a chain in which each record needs the id of one saved before it: organisation,
        /// site, ten rooms of accommodation code KNG from 2000-01-01, a PMS linked to the site
        /// under PropCode, a department linked to the site, and the "Direct" channel. Each id is
        /// read back from RecordId after General.SaveRecord.
        /// </summary>
        static Hotel NewHotel()
        {
            // "P" plus nine hex digits gives a ten-character code, and a new Guid per call keeps
            // every name built from it, and every lookup by code, apart from other tests' rows in
            // the same database.
            Hotel h = new Hotel { PropCode = "P" + Guid.NewGuid().ToString("N").Substring(0, 9) };
            Organisation organisation = new Organisation { Name = "Org " + h.PropCode, CreatedBy = "setup" };
            General.SaveRecord(organisation);
            h.OrganisationId = (int)organisation.RecordId;
            Site site = new Site { Name = "Hotel " + h.PropCode, OrganisationId = h.OrganisationId, CreatedBy = "setup" };
            General.SaveRecord(site);
            h.SiteId = (int)site.RecordId;
            AccommodationCode code = new AccommodationCode { Code = "KNG", CreatedBy = "setup" };
            General.SaveRecord(code);
            // The availability of 10 is the figure the yield-level and PMS holdings checks divide
            // by; the pickup-momentum test saves 40 over it for the same accommodation code.
            new DataLayer().SaveAccommodationAvailability(new AccommodationEntry { SiteId = h.SiteId, AccommodationCodeId = (int)code.RecordId,
                StartDate = new DateTime(2000, 1, 1), Availability = 10, CurrentUser = "setup" });
            PMS pms = new PMS { Name = "PMS " + h.PropCode, CreatedBy = "setup" };
            General.SaveRecord(pms);
            h.PmsId = (int)pms.RecordId;
            // Links PropCode to this site, so the calls below that take the property code instead
            // of a site id find this hotel.
            General.SaveRecord(new SitePMS { SiteId = h.SiteId, PMSId = h.PmsId, PropCode = h.PropCode, StartDate = new DateTime(2000, 1, 1), CreatedBy = "setup" });
            Department department = new Department { OrganisationId = h.OrganisationId, Name = "Rooms", DepartmentBusinessAreaID = 2, CreatedBy = "setup" };
            General.SaveRecord(department);
            h.DepartmentId = (int)department.RecordId;
            General.SaveRecord(new SiteDepartment { SiteId = h.SiteId, DepartmentId = h.DepartmentId, CreatedBy = "setup" });
            // Book falls back to this channel, so bookings without an explicit channel land in
            // "Direct".
            h.ChannelId = NewChannel(h, "Direct");
            return h;
        }

        /// <summary>
        /// A channel is a RosterCentre in the hotel's department; its id is what Book passes as the
        /// channel and what results report as RosterCentreId.
        /// </summary>
        static int NewChannel(Hotel h, string name)
        {
            RosterCentre channel = new RosterCentre { DepartmentId = h.DepartmentId, Name = name, CreatedBy = "setup" };
            General.SaveRecord(channel);
            return (int)channel.RecordId;
        }

        /// <summary>One night of a booking as the booking feed stores it (DataContractMethods.SaveBookings' call).</summary>
        static void Book(Hotel h, int number, DateTime night, DateTime booked, int rooms, decimal price, string yieldLevel = "BAR",
            string roomType = "KNG", int? group = null, string source = "Web", int? channel = null)
        {
            // SaveBookings takes its arguments by position; the stay runs from night to the next
            // day, and the two money amounts are price * rooms + 20 and price * rooms. For 2 rooms
            // at 180 these are 380 and 360, which is why revenue checks below use price times
            // rooms.
            new DataLayer().SaveBookings(number, night, null, null, group, null, null, null, null, null,
                night, night.AddDays(1), "Doe", "Jo", h.PropCode, roomType, null, rooms, booked, null, null, price, null,
                price * rooms + 20, price * rooms, 15, 5, null,
                null, 0, null, null, null, null, null, "res1", null, null, null, null, null, null, null, null,
                "BAR1", "BAR", channel ?? h.ChannelId, "WEB", "10:00",
                null, h.SiteId, 10, h.OrganisationId, yieldLevel, null, "LEIS", null, source);
        }

        /// <summary>
        /// A fixed future stay date, a Tuesday, so bookings made days or weeks before it, and
        /// last-year dates derived from it, stay predictable.
        /// </summary>
        static readonly DateTime Stay = new DateTime(2030, 3, 5);

        [Fact]
        public void BookingFeedStoresCancelsAndDeletesNights()
        {
            Hotel h = NewHotel();
            Book(h, 1001, Stay, Stay.AddDays(-30), 2, 180);
            Book(h, 1001, Stay.AddDays(1), Stay.AddDays(-30), 2, 200);
            Book(h, 1002, Stay, Stay.AddDays(-30), 1, 150);
            // Booking 1002 is saved twice for the same night; the later check of 3 room nights,
            // not 4, expects the second save to replace the first.
            Book(h, 1002, Stay, Stay.AddDays(-30), 3, 150);
            // Cancels booking 1002 ten days before the stay, for the 3 rooms it now holds.
            DataContractMethods.SaveBuchCancellation(1002, h.SiteId, Stay.AddDays(-10), Stay, Stay, 3, "BAR1", 150, "pms");

            // Deletes night Stay of 1001 under the hotel's own property code.
            DataContractMethods.DeleteBooking(h.PropCode, 1001, Stay);
            // A delete under another property code must leave night Stay+1 of 1001 in place.
            DataContractMethods.DeleteBooking("other", 1001, Stay.AddDays(1));

            // Of the three nights booked on that day, 1001's first night is deleted and 1002 is
            // cancelled, so one row of 2 room nights is expected: 1001's second night.
            Booking day = new TimeClockDataService().ListBookingByBookDate(h.SiteId, Stay.AddDays(-30), Stay.AddDays(-30)).Single();
            Assert.Equal(h.PropCode, day.PropCode);
            Assert.Equal(2, day.RmNt);
            // Only 1002 is left on night Stay, with its cancellation date and 3 rooms.
            List<Booking> info = new TimeClockDataService().ListBookingInfo(h.SiteId, Stay, Stay.AddDays(-40), Stay);
            Assert.Equal(Stay.AddDays(-10), info.Single().CancellationDate);
            Assert.Equal(3, info.Single().RmNt);
        }

        [Fact]
        public void PickupMomentumShowsThePaceOfAStayDateBesideLastYear()
        {
            Hotel h = NewHotel();
            // Saves availability 40 for the site's existing accommodation code; RoomsAvailable of
            // 40 below expects it to replace the 10 that NewHotel saved.
            new DataLayer().SaveAccommodationAvailability(new AccommodationEntry { SiteId = h.SiteId, StartDate = new DateTime(2000, 1, 1), Availability = 40, CurrentUser = "setup",
                AccommodationCodeId = new DataLayer().ListAccommodationAvailability(h.SiteId, null, null, null).Single().AccommodationCodeId });
            int groups = NewChannel(h, "Groups");
            DateTime last = DataContractMethods.GetLastYearDate(Stay, 1);
            Book(h, 1, Stay, Stay.AddDays(-4), 2, 180, roomType: "KNG");
            Book(h, 2, Stay, Stay.AddDays(-8), 1, 120, roomType: "TWN", group: 77, channel: groups);
            // Booking 2 is on the books from 8 days out and leaves them 2 days out, so it counts
            // at 4 days out but not on the stay date.
            DataContractMethods.SaveBuchCancellation(2, h.SiteId, Stay.AddDays(-2), Stay, Stay, 1, "BAR1", 120, "pms");
            Book(h, 3, last, last.AddDays(-6), 4, 100);

            // Days out 1 to 10 are asked for, and 11 rows are expected, one per day from 10 days
            // out to the stay date itself.
            List<PickupMomentum> pace = new TimeClockDataService().ListPickupMomentum(h.SiteId, Stay, 1, 10, true, true, true, true);

            Assert.Equal(11, pace.Count);
            PickupMomentum fourOut = pace.Single(p => p.Date == Stay.AddDays(-4));
            Assert.Equal(4, fourOut.Period);
            Assert.Equal(40, fourOut.RoomsAvailable);
            // At 4 days out, booking 1 (2 rooms) and booking 2 (1 room, group) are held; last
            // year's 4-room booking was made 6 days out, so it is already held at the same point.
            Assert.Equal(3m, fourOut.Holdings);
            Assert.Equal(1m, fourOut.GroupHoldings);
            Assert.Equal(4m, fourOut.HoldingsLast);
            // (2 × 180 + 120) / 3 = 480 / 3 = 160, with the group booking included.
            Assert.Equal(160m, Math.Round(fourOut.AverageRate, 2));
            Assert.Equal(2, fourOut.Bookings.Single().RmNt);
            Assert.Null(fourOut.Bookings.Single().CancellationDate);
            // On the stay date only booking 1's 2 rooms remain, and only KNG is left in the
            // room-type split.
            Assert.Equal(2m, pace.Last().Holdings);
            Assert.Equal(1, pace.Single(p => p.Date == Stay.AddDays(-2)).CancelledBookings.Single().RmNt);
            Booking stream = pace.Single(p => p.Date == Stay.AddDays(-4)).HoldingsByRevStream.Single(b => b.RosterCentreId == groups);
            Assert.Equal("Groups", stream.Name);
            // The Groups stream holds 1 room against 40 available, so 1 / 40 = 2.5 percent.
            Assert.Equal(2.5m, stream.RmNtPercent);
            Assert.Equal(new[] { "KNG" }, pace.Last().HoldingsByRoomType.Select(b => b.RoomType));
        }

        /// <summary>
        /// Saves three bookings under two yield levels, one of them cancelled, then checks the
        /// per-level split and the PMS holdings, both as they stand now and as they stood at each
        /// booking date.
        /// </summary>
        [Fact]
        public void HoldingsByYieldLevelAndThePmsHoldingsCountWhatIsOnTheBooks()
        {
            Hotel h = NewHotel();
            General.SaveRecord(new SiteYieldLevel { SiteId = h.SiteId, Code = "LY", Name = "Low", Colour = "#00ff00", CreatedBy = "setup" });
            Book(h, 1, Stay, Stay.AddDays(-20), 2, 90, yieldLevel: "LY");
            Book(h, 2, Stay, Stay.AddDays(-10), 3, 200, yieldLevel: "BAR", group: 5);
            Book(h, 3, Stay, Stay.AddDays(-10), 1, 200, yieldLevel: "BAR");
            // Cancels the single-room BAR booking 5 days out, so it is excluded from current
            // holdings.
            DataContractMethods.SaveBuchCancellation(3, h.SiteId, Stay.AddDays(-5), Stay, Stay, 1, "BAR1", 200, "pms");

            List<Booking> levels = new TimeClockDataService().ListHoldingsByYieldLevel(h.SiteId, Stay, Stay, true);
            Booking low = levels.Single(b => b.YieldLevel == "LY");
            Assert.Equal("#00ff00", low.Colour);
            // 2 LY rooms out of the 10 available is 20 percent.
            Assert.Equal(20m, low.RmNtPercent);
            Assert.Equal(3, levels.Single(b => b.YieldLevel == "BAR").RmNt);

            DataLayer dl = new DataLayer();
            List<PickupPMS> current = dl.ListPMSHoldings(h.SiteId, Stay, Stay, "LY", "BAR");
            // 2 LY rooms plus 3 group BAR rooms give 5; the low-yield figure counts the LY rooms
            // and the group figure counts the group booking.
            Assert.Equal(5, current.Sum(p => p.Quantity));
            Assert.Equal(2, current.Sum(p => p.LowYieldQuantity ?? 0));
            Assert.Equal(3, current.Sum(p => p.GroupQuantity ?? 0));
            Assert.Equal(3, current.Sum(p => p.PublicQuantity));
            Assert.All(current, p => Assert.Equal(10, p.Availability));
            // Rows by booking date: 2 rooms at -20 and 4 at -10 sum to 6 up to 6 days out, and the
            // total of 5 expects the cancellation at -5 to take one room away in a later row.
            List<PickupPMS> asAt = dl.ListPMSHoldingsSubstituted(h.SiteId, Stay, Stay, "LY", "BAR");
            Assert.Equal(6, asAt.Where(p => p.BookDate <= Stay.AddDays(-6)).Sum(p => p.Quantity));
            Assert.Equal(5, asAt.Sum(p => p.Quantity));
        }

        /// <summary>
        /// Checks the inputs to pickup: forecast and budget figures, a yield event matched to last
        /// year's occurrence, and pickup results read from the cache table, first for a single date
        /// and then summed over a financial period.
        /// </summary>
        [Fact]
        public void PickupInputsComeFromForecastsEventsAndTheCache()
        {
            Hotel h = NewHotel();
            DateTime day = new DateTime(2029, 7, 10);
            General.SaveRecord(new Forecast { SiteId = h.SiteId, RosterCentreId = h.ChannelId, DateOfForecastStart = day, DateOfForecastEnd = day, Quantity = 7, Total = 1400, CreatedBy = "setup" });
            Budget budget = new Budget { SiteId = h.SiteId, Name = "2029", CreatedBy = "setup" };
            General.SaveRecord(budget);
            BudgetForecast budgetForecast = new BudgetForecast { BudgetId = (int)budget.RecordId, SiteId = h.SiteId, RosterCentreId = h.ChannelId, MicroCentreId = 8, DateOfForecastStart = day, DateOfForecastEnd = day, Quantity = 6, Total = 1080, CreatedBy = "setup" };
            General.SaveRecord(budgetForecast);
            // Reads the stored row straight from the database to check that MicroCentreId was
            // saved.
            Assert.Equal(8, Database.Scalar("select MicroCentreId from BudgetForecast where BudgetForecastID = @p0", (int)budgetForecast.RecordId));
            YieldEvent festival = new YieldEvent { SiteId = h.SiteId, Name = "Jazz festival", CreatedBy = "setup" };
            General.SaveRecord(festival);
            // This year's event runs from day-1 to day+1, three days with day as its second day.
            General.SaveRecord(new SiteEvent { SiteId = h.SiteId, DateStart = day.AddDays(-1), DateEnd = day.AddDays(1), Description = "Jazz", ExternalKeyId = (int)festival.RecordId, CreatedBy = "setup" });
            // Last year's event starts on day - 1 year + 2, so its second day, the one matching
            // day, is day - 1 year + 3, as checked below.
            General.SaveRecord(new SiteEvent { SiteId = h.SiteId, DateStart = day.AddYears(-1).AddDays(2), DateEnd = day.AddYears(-1).AddDays(4), Description = "Jazz 2028", ExternalKeyId = (int)festival.RecordId, CreatedBy = "setup" });
            DataLayer dl = new DataLayer();

            // RoomsSoldForecast comes from the Forecast (7 rooms) and AccomRevenueBudget from the
            // BudgetForecast total (1080).
            PickupForecastBudget figures = dl.ListPickupForecastBudget(h.SiteId, day, day).Single();
            Assert.Equal(7, figures.RoomsSoldForecast);
            Assert.Equal(1080m, figures.AccomRevenueBudget);
            PickupYieldEvent jazz = dl.ListPickupYieldEvent(h.SiteId, day, day, 1).Single();
            Assert.Equal("Jazz festival", jazz.YieldEvent);
            Assert.Equal(3, jazz.NbrDays);
            Assert.Equal(day.AddYears(-1).AddDays(3), jazz.EventDateLast);
            Assert.Equal("Jazz 2028", jazz.SiteEventLast);

            ParameterSetValues set = new ParameterSetValues { SiteId = h.SiteId, ParameterSetTypeId = 5, CreatedBy = "setup" };
            General.SaveRecord(set);
            // Writes one cached result straight into the table for day, with holdings 4 and total
            // pickup 9.
            Database.Scalar("insert into PickupCachedResults (ParameterSetValuesId, SiteId, DateEndPeriod, Holdings, TotalPickup) values (@p0, @p1, @p2, 4, 9)",
                (int)set.RecordId, h.SiteId, day);
            // A seven-day window around day holds only the one cached row.
            Pickup cached = dl.ListPickupDefault(h.OrganisationId, h.SiteId, day.AddDays(-3), day.AddDays(3), false).Single();
            Assert.Equal(9m, cached.TotalPickup);
            Assert.Equal(day, cached.DateEndPeriod);

            // A defined financial period that ends on 3 August holds July's rows, whose daily average is taken over July's 31 days.
            set.Date02 = day.AddMonths(-6);
            set.Date03 = day.AddMonths(6);
            General.SaveRecord(set);
            // One row for each July day except day itself, which already has its row, so all 31
            // days of July hold 4.
            Database.Scalar("insert into PickupCachedResults (ParameterSetValuesId, SiteId, DateEndPeriod, Holdings) select @p0, @p1, d, 4 from generate_series('2029-07-01'::timestamp, '2029-07-31', '1 day') d where d <> @p2",
                (int)set.RecordId, h.SiteId, day);
            General.SaveRecord(new FinancialPeriod { OrganisationId = h.OrganisationId, FinancialYear = 2029, PeriodNumber = 11, DateOfPeriodStart = new DateTime(2029, 7, 4), DateOfPeriodEnd = new DateTime(2029, 8, 3), CreatedBy = "setup" });
            Pickup july = DataContractMethods.ListPickupDefault(h.OrganisationId, h.SiteId, 3, true, new DateTime(2029, 7, 1), new DateTime(2029, 7, 31), false).Single();
            // The row is dated at the end of the financial period, and averaging 31 days of 4
            // gives 4.
            Assert.Equal(new DateTime(2029, 8, 3), july.DateEndPeriod);
            Assert.Equal(4m, july.Holdings);
        }

        [Fact]
        public void DayMarkerDecisionsKeepTheirJustifications()
        {
            Hotel h = NewHotel();
            PublisherMethods.SaveDayMarker(h.PropCode, Stay, 150);
            // Saving a day marker by property code also records a rate update time for the site,
            // which must be within the last five minutes.
            Assert.True(SiteMethods.GetSiteLastPMSRateUpdateDate(h.SiteId) > DateTime.Now.AddMinutes(-5));

            PmsDayMarker marker = new PmsDayMarker { SiteId = h.SiteId, PmsId = h.PmsId, Date = Stay, Rate = 189, JustificationList = new List<DayMarkerJustification> { new DayMarkerJustification { Justification = "Conference", NewRate = 189, RevPAR = 120 } } };
            // The new rate of 189 replaces the 150 saved above, and the justification is saved
            // with it.
            DataContractMethods.SavePmsDayMarker(marker, false, "rm", h.PropCode);

            TimeClockDataService service = new TimeClockDataService();
            PmsDayMarker saved = service.ListPmsDayMarker(h.SiteId, Stay, Stay, DateTime.Now.AddMinutes(1)).Single();
            Assert.Equal(189m, saved.Rate);
            DayMarkerJustification first = saved.JustificationList.Single();
            // The old rate is taken from the 150 marker that existed before, not from the
            // justification passed in, which gave none.
            Assert.Equal(150m, first.OldRate);
            Assert.Equal(120m, first.RevPAR);
            Assert.Equal(first.DayMarkerJustificationId, saved.JustificationLast.DayMarkerJustificationId);

            // Adds a second justification to the saved marker, and the next line replaces the
            // marker's own justification text.
            service.InsertDayMarkerJustification(saved.PmsDayMarkerId, "Rugby", 189, 199, "Manual", 195, 130, "rm");
            service.UpdatePmsDayMarkerJustification(saved.PmsDayMarkerId, "Conference + rugby");
            saved = service.ListPmsDayMarker(h.SiteId, Stay, Stay, null).Single();
            Assert.Equal("Conference + rugby", saved.Justification);
            Assert.Equal(new[] { "Conference", "Rugby" }, saved.JustificationList.Select(j => j.Justification));
            // With no date as the last argument, no latest justification is filled in, although
            // both justifications are listed in the order they were added.
            Assert.Null(saved.JustificationLast);
        }

        /// <summary>
        /// Maps the brand "expedia" onto a new channel and expects the booking whose source is
        /// "Expedia" to move to it, then deletes the mapping and expects the move to be undone.
        /// </summary>
        [Fact]
        public void RevenueStreamMappingsMoveTheBookingsOfABrand()
        {
            Hotel h = NewHotel();
            int online = NewChannel(h, "Online travel");
            // Only this booking's source matches the brand saved below; the "Phone" booking stays
            // in Direct.
            Book(h, 1, Stay, Stay.AddDays(-3), 2, 150, source: "Expedia");
            Book(h, 2, Stay, Stay.AddDays(-3), 1, 150, source: "Phone");

            YieldService yield = new YieldService();
            // The brand is saved in lower case while the booking source is capitalised, and the
            // test expects them to match.
            yield.SaveRevenueStreamBrand(new List<RevenueStreamBrand> { new RevenueStreamBrand { OrganisationId = h.OrganisationId, RosterCentreId = online, Brand = "expedia", IsChanged = true, UpdatedBy = "rm" } });

            RevenueStreamBrand brand = yield.ListRevenueStreamBrand(h.OrganisationId, null, null, null).Single();
            Assert.Equal("Online travel", brand.RosterCentre);
            // Zero days out gives one row, for the stay date; this sums its room nights in the
            // online stream.
            Func<int> onlineRooms = () => new TimeClockDataService().ListPickupMomentum(h.SiteId, Stay, 1, 0, false, false, true, false)
                .Single().HoldingsByRevStream.Where(b => b.RosterCentreId == online).Sum(b => b.RmNt);
            // Polls up to 50 times at 100 ms, about five seconds, until the mapping shows in the
            // results, then asserts.
            for (int i = 0; i < 50 && onlineRooms() == 0; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(2, onlineRooms());

            // Deletes by the listed mapping id; the next loop waits for the online stream to empty
            // again.
            yield.SaveRevenueStreamBrand(new List<RevenueStreamBrand> { new RevenueStreamBrand { RevenueStreamBrandId = brand.RevenueStreamBrandId, OrganisationId = h.OrganisationId, IsDeleted = true, UpdatedBy = "rm" } });
            for (int i = 0; i < 50 && onlineRooms() != 0; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(0, onlineRooms());
            Assert.Empty(yield.ListRevenueStreamBrand(h.OrganisationId, null, null, null));
        }

        /// <summary>
        /// Reads materialisation and market mix for two nights, with last year's night added, and
        /// checks room nights, revenue, percentages and rate.
        /// </summary>
        [Fact]
        public void MaterialisationAndMarketMixAddPastYears()
        {
            Hotel h = NewHotel();
            Book(h, 1, Stay, Stay.AddDays(-9), 2, 150);
            Book(h, 2, Stay.AddDays(1), Stay.AddDays(-9), 1, 100, roomType: "TWN");
            // Exactly one year before Stay, 4 rooms at 120; it appears in the materialisation rows
            // but not in the market mix, which covers only the requested nights.
            Book(h, 3, Stay.AddYears(-1), Stay.AddYears(-1).AddDays(-9), 4, 120);
            TimeClockDataService service = new TimeClockDataService();

            // Rows for both nights come first, then the last-year night, as the date check
            // expects.
            List<Materialisation> rows = service.SelectMaterialisation(h.SiteId, Stay, Stay.AddDays(1), h.ChannelId, null, null, 1, 1);
            Assert.Equal(new[] { Stay, Stay.AddDays(1), Stay.AddYears(-1) }, rows.Select(r => r.Date));
            Assert.Equal(new[] { 2, 1, 4 }, rows.Select(r => r.RoomNights));
            // 2 rooms at 150 give 300, the price * rooms amount Book writes, not the total with 20
            // added.
            Assert.Equal(300m, rows[0].AccomRevenue);
            Assert.Equal("Direct", rows[0].DistributionChannelDisplayName);
            // Asked for by booking date, the single row for 9 days out holds both nights booked
            // that day: 2 + 1 = 3.
            Assert.Equal(3, service.SelectMaterialisation(h.SiteId, Stay.AddDays(-9), Stay.AddDays(-9), null, null, null, 2, 0).Single().RoomNights);

            List<Market> market = service.SelectMarket(h.SiteId, Stay, Stay.AddDays(1), 0, null, 0);
            Assert.Equal(2, market.Count);
            // KNG holds 2 of the 3 room nights: 66.67 percent.
            Assert.Equal(66.67m, Math.Round(market.Single(m => m.RoomType == "KNG").RmNtPercent, 2));
            // 2030-03-04 is the Monday before the Tuesday stay.
            Assert.Equal(new DateTime(2030, 3, 4), market[0].DateWeekStarting);
            Assert.Equal(100m, market.Single(m => m.RoomType == "TWN").Rate);

            MaterialisationUngrouped rate = service.SelectMaterialisationUngrouped(h.SiteId, Stay, Stay.AddDays(1)).Single();
            Assert.Equal(h.ChannelId, rate.DistributionChannelId);
            // (300 + 100) / 3 room nights = 133.33.
            Assert.Equal(133.33m, Math.Round(rate.Rate, 2));
        }

        /// <summary>
        /// Computes displacement figures for the booked days, saves two named results, overwrites
        /// one, lists them and then deletes them by name.
        /// </summary>
        [Fact]
        public void DisplacementScenariosAreComputedSavedAndDeletedByName()
        {
            Hotel h = NewHotel();
            Book(h, 1, Stay, Stay.AddDays(-9), 2, 150);
            Book(h, 2, Stay, Stay.AddDays(-9), 1, 90);
            TimeClockDataService service = new TimeClockDataService();

            // One item is expected per day of the range, including Stay+1, which has no bookings
            // and shows 0 rooms.
            List<DisplacementAnalysisItem> items = service.ListDisplacementAnalysis(h.PmsId, h.SiteId, false, Stay, Stay.AddDays(1), null);
            Assert.Equal(2, items.Count);
            Assert.Equal(3m, items[0].Rooms);
            // (2 × 150 + 1 × 90) / 3 = 390 / 3 = 130.
            Assert.Equal(130m, items[0].Rate);
            Assert.Equal(30m, items[0].FBRevenue);
            Assert.Equal(0m, items[1].Rooms);
            // With the threshold flag set, the rate expected is the lower of the two, 90, and
            // rooms revenue is 3 × 90 = 270.
            DisplacementAnalysisItem floor = service.ListDisplacementAnalysis(h.PmsId, h.SiteId, true, Stay, Stay, null).Single();
            Assert.Equal(90m, floor.Rate);
            Assert.Equal(270m, floor.RoomsRevenue);

            string name = "Conf " + h.PropCode;
            service.SaveDisplacementAnalysisResult(new List<DisplacementAnalysisResult>
            {
                new DisplacementAnalysisResult { SiteId = h.SiteId, StartDate = Stay, EndDate = Stay, FOCRooms = 1, RevenueDelivered = 900, RoomsDisplaced = 3, RevenueDisplaced = 390, Calculation = 510, SaveName = name, DisplacementDataItem = items[0], MinimumThresholdItem = floor },
                new DisplacementAnalysisResult { SiteId = h.SiteId, StartDate = Stay.AddDays(1), EndDate = Stay.AddDays(1), RevenueDelivered = 400, SaveName = name }
            }, "rm");
            // Saving Stay+1 again under the same name replaces its 400 with 450, so two saved rows
            // remain, not three.
            service.SaveDisplacementAnalysisResult(new List<DisplacementAnalysisResult> { new DisplacementAnalysisResult { SiteId = h.SiteId, StartDate = Stay.AddDays(1), EndDate = Stay.AddDays(1), RevenueDelivered = 450, SaveName = name } }, "rm");

            Assert.Equal(new[] { name }, service.ListDisplacementAnalysisResultName(h.SiteId, null));
            List<DisplacementAnalysisResult> saved = service.ListDisplacementAnalysisResultByName(h.SiteId, name);
            Assert.Equal(new decimal?[] { 900, 450 }, saved.Select(r => r.RevenueDelivered));
            Assert.Equal(3m, saved[0].DisplacementDataItem.Rooms);
            Assert.Equal(90m, saved[0].MinimumThresholdItem.Rate);
            // Only the first result was saved with its data items; the second has none.
            Assert.Null(saved[1].DisplacementDataItem);
            Assert.Equal(2, service.ListDisplacementAnalysisResult(h.SiteId, Stay, Stay.AddDays(5)).Count);

            // After deleting by name, neither the saved results nor analysis filtered by that name
            // return anything.
            service.DeleteDisplacementAnalysisResultByName(h.SiteId, name);
            Assert.Empty(service.ListDisplacementAnalysisResultByName(h.SiteId, name));
            Assert.Empty(service.ListDisplacementAnalysis(h.PmsId, h.SiteId, false, Stay, Stay, name));
        }
        /// <summary>
        /// Books Stay on several dates around day, thirty days before Stay, and checks the pace for
        /// that day beside the week before and 364 days before, then the average rate of a
        /// two-night stay and the rooms sold by booking date.
        /// </summary>
        [Fact]
        public void BookingPaceComparesTheDayWithLastYearAndLastWeek()
        {
            Hotel h = NewHotel();
            DateTime day = Stay.AddDays(-30);
            Book(h, 1, Stay, day, 2, 150);
            Book(h, 2, Stay, day.AddDays(-3), 4, 110);
            // 364 days earlier is the same weekday a year before; this is a group booking.
            Book(h, 3, Stay, day.AddDays(-364), 3, 100, group: 9);
            Book(h, 4, Stay.AddDays(1), day.AddDays(-7), 1, 120);
            Book(h, 4, Stay.AddDays(2), day.AddDays(-7), 1, 160);

            Booking pace = DataContractMethods.ListBookingByBookDate(h.SiteId, day, day).Single();
            // 2 rooms booked on day; over the week, the 4 rooms booked 3 days earlier are added
            // for 6, while the booking made 7 days earlier falls outside.
            Assert.Equal(new[] { 2, 2, 6, 6 }, new[] { pace.RmNtCurrent, pace.RmNt, pace.RmNtCurrentWeeklyTotal, pace.RmNtCurrentWeeklyTotalExGroups });
            // Last year's only booking, 3 rooms, is a group, so its daily total without groups is
            // 0.
            Assert.Equal(new[] { 3, 0, 3 }, new[] { pace.RmNtLastYear, pace.RmNtLastYearDailyTotalExGroups, pace.RmNtLastYearWeeklyTotal });
            Assert.Equal(new[] { 2, 2 }, new[] { pace.RmNtRecent, pace.RmNtRecentWeeklyTotal });

            // The stay dates are passed as one string with ";" as the separator given before it.
            Booking stay = DataContractMethods.ListLatestBookingsWithAvgRateOfDate(h.OrganisationId, h.SiteId, ";", Stay.AddDays(1).ToString("yyyy-MM-dd") + "; " + Stay.AddDays(2).ToString("yyyy-MM-dd"), day.AddDays(-10), day).Single();
            Assert.Equal(4, stay.BuchNr);
            // The two one-room nights of booking 4 at 120 and 160 average 140.
            Assert.Equal(140m, stay.Price);
            Assert.Equal(2, stay.RmNtCurrent);
            Assert.Equal(2, stay.Nights);

            // Bookings 1 and 2 were made between day-5 and day; bookings 3 and 4 were made
            // earlier.
            List<BookingRoomSold> sold = DataContractMethods.ListBookingRoomSoldByDate(h.PropCode, day.AddDays(-5), day, day.AddDays(-5), 2, true);
            Assert.Equal(new[] { 1, 2 }, sold.Select(b => b.BuchNr).OrderBy(n => n));
            // This call also returns booking 4, made 7 days before day, and neither call returns
            // the group booking made a year before.
            Assert.Equal(new[] { 1, 2, 4 }, DataContractMethods.ListBookingRoomSoldByDate(h.PropCode, day, day, day.AddDays(-10), 2, false).Select(b => b.BuchNr).OrderBy(n => n));
        }

        /// <summary>
        /// Builds a legacy channel and, under Direct, an agent, a division and a micro centre, then
        /// checks the channel lists, the PMS mapping of the division, the PMS profiles of the micro
        /// centre, and the PMS lists of the site.
        /// </summary>
        [Fact]
        public void DistributionChannelsAndPmsMappingsFollowTheSiteStructure()
        {
            Hotel h = NewHotel();
            // A legacy channel in the same department: the site's channel list and the general
            // list must leave it out, while the organisation call with true counts it.
            General.SaveRecord(new RosterCentre { DepartmentId = h.DepartmentId, Name = "Old channel", IsLegacy = true, CreatedBy = "setup" });
            Centre agent = new Centre { RosterCentreId = h.ChannelId, Name = "Agent " + h.PropCode, CreatedBy = "setup" };
            General.SaveRecord(agent);
            SubCentre division = new SubCentre { CentreId = (int)agent.RecordId, Name = "Online", CreatedBy = "setup" };
            General.SaveRecord(division);
            MicroCentre micro = new MicroCentre { SubCentreId = (int)division.RecordId, Name = "Web", CreatedBy = "setup" };
            General.SaveRecord(micro);
            Book(h, 1, Stay, Stay.AddDays(-1), 1, 100);
            TimeClockDataService service = new TimeClockDataService();

            Assert.Equal(new[] { "Direct" }, service.SelectDistributionChannelsBySite(null, h.SiteId, false, false).Select(c => c.Name));
            // Direct and the legacy channel make 2.
            Assert.Equal(2, service.SelectDistributionChannelsBySite(h.OrganisationId, null, true, false).Count);
            Assert.Contains(service.SelectDistributionChannels(), c => c.DistributionChannelId == h.ChannelId && c.DisplayName == "Direct");
            Assert.DoesNotContain(service.SelectDistributionChannels(), c => c.DisplayName == "Old channel");
            Assert.Contains(service.SelectDistributionChannelsByRateCode(), c => c.DisplayName == "WEB");
            Assert.Contains(service.SelectDistributionChannelCompanyOrAgent(), i => i.Id == (int)agent.RecordId && i.Description == agent.Name);

            PMSDistributionChannel mapping = new PMSDistributionChannel { SubCentreId = (int)division.RecordId, PmsId = h.PmsId, PmsProfileType = "Source", PmsProfileKey = "WED", CreatedBy = "setup" };
            // The returned id must also be set on the object passed in, which the update below
            // relies on.
            int? mappingId = BudgetMethods.SavePMSDistributionChannel(mapping, "setup");
            Assert.Equal(mappingId, mapping.PMSDistributionChannelId);
            // Saving with the same id changes the key from WED to WEB instead of adding a second
            // mapping.
            BudgetMethods.SavePMSDistributionChannel(new PMSDistributionChannel { PMSDistributionChannelId = mapping.PMSDistributionChannelId, SubCentreId = (int)division.RecordId, PmsId = h.PmsId, PmsProfileType = "Source", PmsProfileKey = "WEB" }, "setup");
            Assert.Equal("WEB", BudgetMethods.ListPMSDistributionChannel(null, h.SiteId, null, null, null).Single().PmsProfileKey);
            // The mapping belongs to the division, so the agent centre itself has none.
            Assert.Null(BudgetMethods.GetPMSDistributionChannelByMapObject(h.SiteId, (int)agent.RecordId, null));

            // Sets HttpContext.Current to a request of the signed-in user "rm" before the service
            // calls that follow.
            Hosting.SignIn("rm");
            service.SaveDCMicroCentrePmsProfile(new MicroCentrePmsProfile { MicroCentreId = (int)micro.RecordId, PmsId = h.PmsId, PmsProfileType = "Company", PmsProfileKey = "ACME" });
            // A second save for the same micro centre, PMS and profile type must leave a single
            // profile, now ACME2.
            MicroCentrePmsProfile profile = service.SaveDCMicroCentrePmsProfile(new MicroCentrePmsProfile { MicroCentreId = (int)micro.RecordId, PmsId = h.PmsId, PmsProfileType = "Company", PmsProfileKey = "ACME2" });
            Assert.Equal("ACME2", service.ListMicroCentrePmsProfile(null, (int)micro.RecordId, h.PmsId).Single().PmsProfileKey);
            Assert.Equal((int)micro.RecordId, BudgetMethods.GetMicroCentrePmsProfile(profile.MicroCentrePmsProfileId, null, null).MicroCentreId);
            DistributionChannelDataItem node = new OrganisationService().ListDCMicroCentre((int)division.RecordId).Single();
            node.MappingNodeInfo.PmsProfileKey = "ACME3";
            // The division item and the edited micro-centre node are saved together, and the
            // node's new key ACME3 must be stored.
            service.SaveMicroCentrePmsProfiles(new List<DistributionChannelDataItem> { new DistributionChannelDataItem { Id = (int)division.RecordId, NodeType = DataItemType.SubCentre }, node });
            Assert.Equal("ACME3", service.ListMicroCentrePmsProfile(null, (int)micro.RecordId, h.PmsId).Single().PmsProfileKey);
            BudgetMethods.DeleteMicroCentrePmsProfiles(null, h.PmsId, (int)micro.RecordId);
            Assert.Empty(service.ListMicroCentrePmsProfile(null, (int)micro.RecordId, null));

            Assert.Contains(new SiteService().ListPMS(), p => p.PMSId == h.PmsId);
            Assert.Equal("PMS " + h.PropCode, new SiteService().ListSitePMSBySiteId(h.SiteId).Single().PMS);
            Assert.Equal(new[] { h.SiteId }, SiteMethods.ListSitePMS(h.OrganisationId, h.PmsId, false).Select(s => s.SiteId));
        }

        /// <summary>
        /// Links a demand level and yield profile to the site and checks the day markers for two
        /// dates; then books a past date of that demand level and checks the historical curve and
        /// historical pickup read back.
        /// </summary>
        [Fact]
        public void DayMarkersAndDemandCurvesComeFromTheSitesProfileAndHistory()
        {
            Hotel h = NewHotel();
            DemandLevel high = new DemandLevel { DisplayName = "High " + h.PropCode, CreatedBy = "setup" };
            General.SaveRecord(high);
            YieldProfile profile = new YieldProfile { DisplayName = "Summer " + h.PropCode, CreatedBy = "setup" };
            General.SaveRecord(profile);
            // Writes the profile-to-level link straight into the table and takes its returned id
            // for the rate below.
            int link = Convert.ToInt32(Database.Scalar("insert into YieldProfileDemandLevel (SiteId, YieldProfileId, DemandLevelId) values (@p0, @p1, @p2) returning YieldProfileDemandLevelId",
                h.SiteId, (int)profile.RecordId, (int)high.RecordId));
            General.SaveRecord(new YieldProfileRate { YieldProfileDemandLevelId = link, DateStart = Stay.AddDays(-10), Rate = 210, CreatedBy = "setup" });
            General.SaveRecord(new SiteDemandLevel { SiteId = h.SiteId, Date = Stay, DemandLevelId = (int)high.RecordId, CreatedBy = "setup" });

            List<SiteDayMarker> markers = new TimeClockDataService().ListSiteDayMarker(h.SiteId, Stay, Stay.AddDays(1));
            Assert.Equal(210m, markers[0].Rate);
            Assert.Equal(profile.DisplayName, markers[0].YieldProfileName);
            Assert.Equal(high.DisplayName, markers[0].DemandLevelName);
            // Only Stay has a demand level, so the second day's marker has none.
            Assert.Null(markers[1].DemandLevelId);

            DateTime past = new DateTime(2020, 6, 10);
            General.SaveRecord(new SiteDemandLevel { SiteId = h.SiteId, Date = past, DemandLevelId = (int)high.RecordId, CreatedBy = "setup" });
            // Of the 4 rooms on 2020-06-10, 2 were booked 20 days out and 2 were booked 3 days
            // out.
            Book(h, 1, past, past.AddDays(-20), 2, 100);
            Book(h, 2, past, past.AddDays(-3), 2, 100);
            General.SaveRecord(new SiteDemandCurve { SiteId = h.SiteId, DemandLevelId = (int)high.RecordId, DaysOut = 7, DemandPercent = 40, CreatedBy = "setup" });
            SiteDemandCurve point = new SiteService().ListHistoricalAverageCurve(h.SiteId, (int)high.RecordId).Single();
            Assert.Equal(40m, point.DemandPercent);
            // The saved curve keeps its 40, while the history gives 2 of 4 rooms on the books 7
            // days out: 50.
            Assert.Equal(50m, point.DemandPercentage);

            General.SaveRecord(new HistoricalPickup { SiteId = h.SiteId, Date = past, Quantity = 4, Availability = 10, RevPAR = 40, CreatedBy = "setup" });
            Assert.Equal(40m, new DataLayer().ListHistoricalPickup(h.SiteId, past, past).Single().RevPAR);
        }

        /// <summary>
        /// Checks that only booking rules overlapping the period are read, and that weekly centre
        /// revenue collects sales, forecast, last-year sales and holdings into the right week.
        /// </summary>
        [Fact]
        public void BookingRulesAndCentreRevenueAreReadForThePeriod()
        {
            Hotel h = NewHotel();
            RateAvailType closed = new RateAvailType { Name = "Closed " + h.PropCode, Description = "Closed to arrival", CreatedBy = "setup" };
            General.SaveRecord(closed);
            General.SaveRecord(new BookingRule { SiteId = h.SiteId, RateAvailTypeId = (int)closed.RecordId, DateStart = Stay, DateEnd = Stay.AddDays(2), Param1 = 2, CreatedBy = "setup" });
            General.SaveRecord(new BookingRule { SiteId = h.SiteId, RateAvailTypeId = (int)closed.RecordId, DateStart = Stay.AddDays(10), DateEnd = Stay.AddDays(12), CreatedBy = "setup" });
            // The first rule, Stay to Stay+2, overlaps Stay+1 to Stay+5; the second, from Stay+10,
            // does not.
            BookingRule rule = new YieldService().ListBookingRule(h.SiteId, null, Stay.AddDays(1), Stay.AddDays(5)).Single();
            Assert.Equal(closed.Name, rule.Status);
            Assert.Equal(2, rule.Param1);

            Centre bar = new Centre { RosterCentreId = h.ChannelId, Name = "Bar", CreatedBy = "setup" };
            General.SaveRecord(bar);
            int centreId = (int)bar.RecordId;
            General.SaveRecord(new Sale { SiteId = h.SiteId, CentreId = centreId, DateOfSaleStart = Stay, DateOfSaleEnd = Stay, Total = 300, CreatedBy = "setup" });
            General.SaveRecord(new Sale { SiteId = h.SiteId, CentreId = centreId, DateOfSaleStart = Stay.AddDays(8), DateOfSaleEnd = Stay.AddDays(8), Total = 50, CreatedBy = "setup" });
            // 364 days before Stay, the same weekday a year earlier; it is expected as last year's
            // revenue for the first week.
            General.SaveRecord(new Sale { SiteId = h.SiteId, CentreId = centreId, DateOfSaleStart = Stay.AddDays(-364), DateOfSaleEnd = Stay.AddDays(-364), Total = 120, CreatedBy = "setup" });
            General.SaveRecord(new Forecast { SiteId = h.SiteId, CentreId = centreId, DateOfForecastStart = Stay.AddDays(1), DateOfForecastEnd = Stay.AddDays(1), Total = 280, CreatedBy = "setup" });
            Book(h, 1, Stay, Stay.AddDays(-2), 3, 100);

            Guid user = Guid.NewGuid();
            // The user id is a fresh Guid that is not saved anywhere; it is only expected back on
            // each row.
            List<CentreRevenuePayroll> weeks = new TimeClockDataService().ListCentreRevenueAndPayroll(h.OrganisationId, h.SiteId, user, new List<int> { centreId }, Stay, Stay.AddDays(13), (int)PeriodType.Weekly);
            // Fourteen days from Stay give two weeks, starting at Stay and at Stay+7, so the sale
            // on Stay+8 falls in the second week.
            Assert.Equal(new[] { Stay, Stay.AddDays(7) }, weeks.Select(w => w.DateStart));
            Assert.Equal(new[] { 300m, 50m }, weeks.Select(w => w.ActualRevenue));
            Assert.Equal(280m, weeks[0].GMForecastRevenue);
            Assert.Equal(120m, weeks[0].ActualLastRevenue);
            Assert.Equal(3m, weeks[0].HoldingsActual);
            Assert.Equal("Bar", weeks[0].Name);
            Assert.Equal(user, weeks[0].UserId);
        }
    }
}
