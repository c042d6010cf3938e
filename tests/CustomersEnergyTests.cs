/*
 * Exercises the customer, housekeeping, sales CRM, appointment, function, energy and guest
 * feedback features end to end against a shared database. Each fact builds its own organisation
 * through Place and gives every name a random suffix, so rows from other facts never match its
 * queries. Input the program enters itself goes through the services. Rows that outside systems
 * would feed are inserted with raw SQL through Database.Scalar. The assertions then check the
 * totals, orderings and filters that the services and data methods derive from those rows, and the
 * expected numbers are traced in the comments by each fact.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Automation;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;
using Enums = Planet.Torvovel.TimeClock.Common.Enums;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Customers and productivity, housekeeping, the sales CRM,
    /// appointments, functions, energy and guest feedback, through the
    /// services as the program joins them, then the rules of the data layer members they use.
    /// Rows that only the property, banquet and CRM systems feed are written straight to the
    /// database.
    /// </summary>
    public class CustomersEnergyTests
    {
        /// <summary>
        /// 10 February 2014 is a Monday and 16 February is the Sunday that ends its week; the
        /// week-ending arguments below are given Sunday.
        /// </summary>
        static readonly DateTime Monday = new DateTime(2014, 2, 10);
        static readonly DateTime Sunday = new DateTime(2014, 2, 16);

        /// <summary>
        /// Appends a space and the first 8 hex digits of a new Guid, so "Agent" becomes "Agent "
        /// plus 8 characters. Lookups by name then find only this fact's rows in the shared
        /// database.
        /// </summary>
        static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Runs SQL whose scalar result is the new row's id, as the "returning" clauses give it,
        /// and converts that result to int.
        /// </summary>
        static int Insert(string sql, params object[] values)
        {
            return Convert.ToInt32(Database.Scalar(sql, values));
        }

        /// <summary>
        /// An organisation with a site, a department of the budget type at it, a roster centre, a
        /// centre (type 3) and two sub-centres, and a signed-in user of the organisation.
        /// </summary>
        class Place
        {
            /// <summary>
            /// Ids of the rows the constructor creates, filled in its order. Each id is read from
            /// RecordId after the save assigns it.
            /// </summary>
            public int OrgId, SiteId, DepartmentId, RosterCentreId, CentreId, SubCentre1, SubCentre2;
            public Guid UserId;

            /// <summary>
            /// The department is saved with the given budget type, which lets the energy and guest
            /// feedback facts pass their own type. The department is linked to the site before the
            /// roster centre, centre and sub-centres are hung below it, so every later row can
            /// reach the site through that chain.
            /// </summary>
            public Place(int budgetTypeId)
            {
                Organisation organisation = new Organisation { Name = Unique("Reef Hotels"), CreatedBy = "setup" };
                General.SaveRecord(organisation);
                OrgId = (int)organisation.RecordId;
                Site site = new Site { Name = Unique("Reef Lodge"), OrganisationId = OrgId, CreatedBy = "setup" };
                General.SaveRecord(site);
                SiteId = (int)site.RecordId;
                DepartmentId = Save(new Department { OrganisationId = OrgId, Name = "Rooms", BudgetTypeId = budgetTypeId, CreatedBy = "setup" });
                Save(new SiteDepartment { SiteId = SiteId, DepartmentId = DepartmentId, CreatedBy = "setup" });
                RosterCentreId = Save(new RosterCentre { DepartmentId = DepartmentId, Name = "Housekeeping", CreatedBy = "setup" });
                CentreId = Save(new Centre { RosterCentreId = RosterCentreId, CentreTypeId = 3, Name = "Cleaning", CreatedBy = "setup" });
                SubCentre1 = Save(new SubCentre { CentreId = CentreId, Name = "East wing", DisplayIndex = 1, CreatedBy = "setup" });
                SubCentre2 = Save(new SubCentre { CentreId = CentreId, Name = "West wing", DisplayIndex = 2, CreatedBy = "setup" });
                // Signs in a fresh user of this organisation, whose id the permission-checked
                // queries take.
                UserId = SignIn(OrgId);
            }

            /// <summary>
            /// The last name gets a unique suffix, so two employees both named "Ann" in one fact
            /// are still separate rows.
            /// </summary>
            public int Employee(string firstName)
            {
                Employee employee = new Employee { FirstName = firstName, LastName = Unique("Lee"), SiteId = SiteId, CreatedBy = "setup" };
                EmployeeMethods.SaveRecord(employee);
                return (int)employee.RecordId;
            }

            /// <summary>
            /// A customerId of null is stored as 0, which gives a service with no customer. The
            /// service is saved through CustomerService.SaveService, and its id is read back from
            /// RecordId.
            /// </summary>
            public int Service(string name, decimal rate, int timeAllows, int? customerId = null)
            {
                Service service = new Service { OrganisationId = OrgId, CustomerId = customerId ?? 0, CentreId = CentreId, Name = name, Rate = rate, TimeAllows = timeAllows };
                new CustomerService().SaveService(new List<Service> { service }, "mgr");
                return (int)service.RecordId;
            }

            /// <summary>A role with a permission on a new component, held by the user over the site.</summary>
            public int Permission()
            {
                // The returned value is used by the facts as the component id that the
                // permission-checked report queries take.
                return Database.Grant(UserId, SiteId);
            }

            /// <summary>
            /// Saves any record through General.SaveRecord and returns the id the save gave it.
            /// </summary>
            static int Save(Common.Record record)
            {
                General.SaveRecord(record);
                return (int)record.RecordId;
            }
        }

        /// <summary>Signs in a new user of the organisation.</summary>
        static Guid SignIn(int orgId)
        {
            // "ce" plus 10 hex digits keeps the user name unique, and the email is built from it.
            string userName = "ce" + Guid.NewGuid().ToString("N").Substring(0, 10);
            AspUser user = new TimeClockMembershipService().SaveAspUser(new AspUser { UserName = userName, Password = "Reef2027!", Email = userName + "@example.test", IsApproved = true });
            // The user is tied to the organisation after it is saved, because the save is what
            // assigns UserId.
            SecurityMethods.UpdateAspUserOrganisationId(user.UserId, orgId);
            Hosting.SignIn(userName);
            return user.UserId;
        }

        /// <summary>
        /// The input: a customer of the site with a service at the centre (12.50, 30 minutes),
        /// and two employees' productivity on Monday (10 and 5).
        /// </summary>
        static int EnterProductivity(Place place, out int serviceId)
        {
            // The customer is linked to the site before its service is made. The two productivity
            // rows on Monday give quantities of 10 and 5, so a day total of 15 at a rate of 12.50,
            // which is 187.50. Several facts below rely on those figures.
            CustomerService customers = new CustomerService();
            Customer customer = customers.SaveCustomer(new Customer { OrganisationId = place.OrgId, Name = Unique("Acme Strata"), CreatedBy = "mgr" });
            customers.SaveSiteCustomer(new List<SiteCustomer> { new SiteCustomer { SiteId = place.SiteId, CustomerId = (int)customer.RecordId, IsAdded = true, CreatedBy = "mgr" } });
            serviceId = place.Service("Common areas", 12.5m, 30, (int)customer.RecordId);
            customers.SaveProductivityList(new List<Productivity>
            {
                new Productivity { SiteId = place.SiteId, CentreId = place.CentreId, EmployeeId = place.Employee("Ann"), ServiceId = serviceId, Date = Monday, Rate = 12.5m, Quantity = 10 },
                new Productivity { SiteId = place.SiteId, CentreId = place.CentreId, EmployeeId = place.Employee("Bob"), ServiceId = serviceId, Date = Monday, Rate = 12.5m, Quantity = 5 }
            });
            return (int)customer.RecordId;
        }

        [Fact]
        public void TheWeekOfACustomersServiceTotalsItsProductivityAndIsLockedByDay()
        {
            // Budget type 1 is the plain department type that most facts use.
            Place place = new Place(1);
            int customerId = EnterProductivity(place, out int serviceId);
            CustomerService customers = new CustomerService();

            // One service gives one week row, and Monday's quantity is 10 + 5 = 15; Tuesday, with
            // no rows, reads 0.
            ServiceWeek week = Assert.Single(customers.ListServiceWeek(customerId, null, false, null, place.SiteId, null, place.CentreId, null, Sunday, true));
            Assert.Equal(serviceId, week.ServiceId);
            Assert.Equal(15, week.Monday.Quantity);
            Assert.Equal(0, week.Tuesday.Quantity);
            // A Tuesday row with a quantity of 0 makes that day's average rate 0 instead of
            // failing on a zero total.
            customers.SaveProductivityList(new List<Productivity> { new Productivity { SiteId = place.SiteId, CentreId = place.CentreId, EmployeeId = place.Employee("Ann"), ServiceId = serviceId, Date = Monday.AddDays(1), Rate = 12.5m, Quantity = 0 } });
            Assert.Equal(0m, ProductivityMethods.GetDailyProductivitySummary(place.SiteId, place.CentreId, Monday.AddDays(1)).AverageRate);

            // Locking Monday for the customer's centre leaves one lock row for the week ending
            // Sunday, dated Monday.
            customers.SaveProductivityLock(place.SiteId, place.CentreId, customerId, null, Monday, true);
            ProductivityLock dayLock = Assert.Single(customers.ListProductivityLock(null, place.SiteId, place.CentreId, customerId, Sunday));
            Assert.True(dayLock.IsLocked);
            Assert.Equal(Monday, dayLock.Date);
        }

        [Fact]
        public void AnInvoiceBillsTheLockedDayAndUnlockingCreditsIt()
        {
            Place place = new Place(1);
            int customerId = EnterProductivity(place, out int serviceId);
            TimeClockDataService data = new TimeClockDataService();

            // Invoicing the week with a null invoice id creates a new invoice from the centre's
            // productivity. It has one line per service and centre, here quantity 15 at 12.50, and
            // it locks the billed day.
            Invoice invoice = data.SaveInvoice(Monday, "mgr", null, place.OrgId, place.SiteId, customerId, new List<int> { place.CentreId }, Sunday);
            int invoiceId = (int)invoice.RecordId;
            InvoiceDetail line = Assert.Single(data.ListInvoiceDetail(invoiceId, null, null, null, null, null, null));
            Assert.Equal(new[] { serviceId, place.CentreId }, new[] { line.ServiceId, line.CentreId });
            Assert.Equal(15, line.Quantity);
            Assert.Equal(12.5m, line.Rate);
            Assert.True(Assert.Single(new CustomerService().ListProductivityLock(null, place.SiteId, place.CentreId, customerId, Sunday)).IsLocked);

            // Saving again with the invoice's own id keeps that id and still leaves a single line,
            // so re-invoicing does not duplicate lines.
            Assert.Equal(invoiceId, (int)data.SaveInvoice(Monday, "mgr", invoiceId, place.OrgId, place.SiteId, customerId, new List<int> { place.CentreId }, Sunday).RecordId);
            Assert.Single(data.ListInvoiceDetail(invoiceId, null, null, null, null, null, null));

            // Unlocking Monday marks the invoice as credited and clears the lock. Monday's invoice
            // lines for the customer's centre then no longer list.
            new CustomerService().SaveProductivityLock(place.SiteId, place.CentreId, customerId, null, Monday, false);
            Invoice credited = Assert.Single(ProductivityMethods.ListInvoice(invoiceId, null, null, null, null, null, null));
            Assert.True(credited.IsCredited);
            Assert.False(Assert.Single(new CustomerService().ListProductivityLock(null, place.SiteId, place.CentreId, customerId, Sunday)).IsLocked);
            Assert.Empty(data.ListInvoiceDetail(null, place.SiteId, customerId, place.CentreId, Monday, null, false));
        }

        [Fact]
        public void AttendantsGetTheRoomsTheirCentreCleansAndTheirMinutesAddUp()
        {
            Place place = new Place(1);
            DateTime today = DateTime.Today;
            // Rooms 101 and 102 come in from the property system with status 4 and room 103 with
            // status 2.
            foreach (string[] room in new[] { new[] { "101", "4" }, new[] { "102", "4" }, new[] { "103", "2" } })
            {
                Database.Scalar("insert into PmsRoom (SiteId, Date, RoomName, RoomStatusId) values (@p0, @p1, @p2, @p3)", place.SiteId, today, room[0], int.Parse(room[1]));
            }
            int fullClean = place.Service("Full clean", 20, 30);
            int stayClean = place.Service("Stay clean", 10, 15);
            int ann = place.Employee("Ann"), bob = place.Employee("Bob");
            // Ann is rostered to the centre today from 08:00 to 16:00, so she is the only rostered
            // attendant. Bob has no roster.
            int rosterId = Insert("insert into Roster (EmployeeID, CentreID, DateWeekEnding) values (@p0, @p1, @p2) returning RosterID", ann, place.CentreId, today);
            Database.Scalar("insert into RosterShift (RosterID, RosterShiftStatusID, DateShiftStarts, DateShiftEnds) values (@p0, 1, @p1, @p2)", rosterId, today.AddHours(8), today.AddHours(16));
            RoomService rooms = new RoomService();

            // The import must run before the defaults and room lists, since the rooms are read
            // from the rows imported for today.
            rooms.ImportRoomBySite(place.OrgId, place.SiteId, today);
            rooms.SaveRoomServiceDefault((int)RoomStatus.Values.Checkout, fullClean, place.SiteId, null, "hk");
            rooms.SaveRoomServiceDefault((int)RoomStatus.Values.Stay, stayClean, place.SiteId, null, "hk");
            Assert.Equal(fullClean, rooms.ListRoomStatus(place.SiteId, true).Single(s => s.RecordId == (int)RoomStatus.Values.Checkout).ServiceId);
            Assert.Equal(ann, Assert.Single(new EmployeeService().ListRosteredRoomAttendant(place.SiteId, place.CentreId)).EmployeeId);
            // Each available room carries the default service of its status: both status-4 rooms
            // get the full clean and room 103 gets the stay clean.
            Assert.Equal(new[] { fullClean, fullClean, stayClean }, rooms.ListAvailableRoomForEmployee(place.SiteId, place.CentreId, today, ann, 1).Select(r => r.ServiceId));

            // Ann takes 101 and 102, and Bob is refused 101 because it is already held. Ann's
            // total is then 2 × 30 = 60 minutes, and only 103 is left available to Bob.
            Assert.True(rooms.SaveEmployeeService(ann, fullClean, place.SiteId, "101", place.CentreId, "hk"));
            Assert.True(rooms.SaveEmployeeService(ann, fullClean, place.SiteId, "102", place.CentreId, "hk"));
            Assert.False(rooms.SaveEmployeeService(bob, fullClean, place.SiteId, "101", place.CentreId, "hk"));
            Assert.Equal(60, rooms.GetServiceTotalMinutes(ann, place.SiteId));
            Assert.Equal(new[] { fullClean, fullClean }, rooms.ListEmployeeService(ann, place.SiteId, null, null, null, false).Select(s => s.ServiceId));
            Assert.Equal("103", Assert.Single(rooms.ListAvailableRoomForEmployee(place.SiteId, place.CentreId, today, bob, 1)).RoomName);

            Room room101 = rooms.ListRoom(place.SiteId, true).Single(r => r.RoomName == "101");
            // Recording the full clean of 101 sets its clean status to Cleaned.
            rooms.SaveRoomCleanStatus(room101.RoomId, place.SiteId, fullClean, "hk");
            Assert.Equal((int)CleanStatus.Values.Cleaned, rooms.ListRoom(place.SiteId, true).Single(r => r.RoomName == "101").CleanStatusId);
            // Releasing 102 leaves Ann only the full clean of 101, which is 30 minutes.
            rooms.DeleteEmployeeService(ann, place.SiteId, "102", place.CentreId, "hk");
            Assert.Equal(30, rooms.GetServiceTotalMinutes(ann, place.SiteId));
        }

        /// <summary>A profile of the type (1 agent, 2 company) that the CRM feeds.</summary>
        static int Profile(int typeId, string classification = null, int? salesPersonId = null)
        {
            // Every profile gets the same address, so the address formats can be compared below.
            // Its name is "Agent " or "Company " plus the unique suffix.
            return Insert(
                @"insert into Profile (ProfileName, ProfileTypeId, Classification, SalesPersonId, Address1, City, IsLegacy)
                  values (@p0, @p1, @p2, @p3, '1 Reef Road', 'Cairns', false) returning ProfileId",
                Unique(typeId == 1 ? "Agent" : "Company"), typeId, classification, salesPersonId);
        }

        static void Stay(int siteId, int? companyId, int? agentId, DateTime date, int roomNights, decimal accom, decimal total)
        {
            // Each stay is booked 20 days before its date, at 09:00, and it may name a company, an
            // agent, both or neither.
            Database.Scalar(
                @"insert into ProfileSale (SiteId, CompanyProfileId, AgentProfileId, Date, BookDate, RoomNights, AccomRevenue, TotalRevenue)
                  values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                siteId, companyId, agentId, date, date.AddDays(-20).AddHours(9), roomNights, accom, total);
        }

        [Fact]
        public void CustomerActivityIsDueTheClassificationsDaysAfterTheLastCall()
        {
            Place place = new Place(1);
            string classification = Unique("A");
            // The classification's NextMeetingDuration of 30 is the number of days after the last
            // activity that the next one falls due.
            new SaleService().SaveNextActivitySetup(new List<NextActivitySetup> { new NextActivitySetup { Classification = classification, NextMeetingDuration = 30 } });
            Assert.Equal(30, new SaleService().ListNextActivitySetup().Single(s => s.Classification == classification).NextMeetingDuration);
            int seller = place.Employee("Sue");
            int company = Profile(2, classification, seller);
            DateTime lastCall = DateTime.Today.AddDays(-5);
            Database.Scalar("insert into ProfileActivity (ProfileId, SiteId, EmployeeId, ActivityDate, Activity) values (@p0, @p1, @p2, @p3, 'Site visit')", company, place.SiteId, seller, lastCall);
            // This year's stay on Monday has 3 room nights and 600 total revenue, and the same
            // week a year before has 2 room nights. These two stays give the actual figures and
            // the last-year figures checked below.
            Stay(place.SiteId, company, null, Monday, 3, 450, 600);
            Stay(place.SiteId, company, null, Monday.AddYears(-1), 2, 300, 320);

            // The range runs from 9 days before Monday to 18 days after it, which takes in this
            // year's stay only.
            CustomerActivity activity = Assert.Single(new CustomerService().ListCustomerActivity(place.OrgId, place.SiteId, Monday.AddDays(-9), Monday.AddDays(18), 2, null, null, null));
            Assert.Equal(company, activity.CustomerId);
            Assert.Equal(seller, activity.SalesPersonId);
            Assert.Equal(3, activity.ActualRmNt);
            Assert.Equal(600, activity.ActualTotalRevenue);
            Assert.Equal(2, activity.LastRmNt);
            Assert.Equal("Site visit", activity.LastActivity);
            // The last call was 5 days ago, so the next activity is due 30 days after it, which is
            // 25 days from today.
            Assert.Equal(lastCall.AddDays(30), activity.NextActivityDue);
            Assert.Equal(CustomerNextActivityStatusType.NextActivity, activity.ActivityStatus);

            CompanyProfile profile = Assert.Single(new CustomerService().SelectCompanyProfile(place.SiteId, 2, seller));
            Assert.Equal(1, profile.NumberOfActivity);
            Assert.Equal(lastCall.AddDays(30), profile.NextActivityDate);
            // The company address joins the address and the city with a bare comma here, while the
            // company division list below uses ", ".
            Assert.Equal("1 Reef Road,Cairns", profile.CompanyAddress);
        }

        [Fact]
        public void ASalesPersonsForecastIsSpreadByDayAndTotalledByMonth()
        {
            Place place = new Place(1);
            int seller = place.Employee("Sue");
            int company = Profile(2, null, seller);
            Stay(place.SiteId, company, null, Monday, 3, 450, 600);
            Stay(place.SiteId, company, null, Monday.AddYears(-1), 2, 300, 320);
            SaleService sales = new SaleService();

            // January's 62 rooms at 100 are entered together with March's 10 rooms at 90. Only the
            // periods flagged IsChanged are meant to be written.
            sales.SaveSalesPersonForecast(new List<SalesPersonForecast> { new SalesPersonForecast { OrganisationId = place.OrgId, SiteId = place.SiteId, EmployeeId = seller, StartDate1 = new DateTime(2014, 1, 1), EndDate1 = new DateTime(2014, 1, 31), NbrRoom1 = 62, Rate1 = 100, IsChanged1 = true,
                StartDate3 = new DateTime(2014, 3, 1), EndDate3 = new DateTime(2014, 3, 31), NbrRoom3 = 10, Rate3 = 90, IsChanged3 = true } }, "sm");
            // The month is spread by day: 62 rooms over January's 31 days is 2 rooms on 15
            // January.
            Assert.Equal(2m, Convert.ToDecimal(Database.Scalar("select RoomCount from SalesPersonForecast where EmployeeId = @p0 and Date = '2014-01-15'", seller)));
            List<SalesPersonForecast> forecast = sales.ListSalesPersonForecast(place.OrgId, place.SiteId, new DateTime(2014, 1, 1), "M");
            SalesPersonForecast row = forecast.First(r => r.EmployeeId == seller && !r.ReadOnly);
            Assert.Equal(62, row.NbrRoom1);
            Assert.Equal(100, row.Rate1);
            // The user total is rooms times rate, 62 × 100 = 6200, and March's row gives 10 × 90 =
            // 900 when it is saved again below. The rounding to 6 places allows for the spread-out
            // daily values being summed back.
            Assert.Equal(6200, row.UserTotal1);
            Assert.Equal(new[] { 10m, 90m }, new[] { Math.Round(row.NbrRoom3, 6), Math.Round(row.Rate3, 6) });
            // The listed row comes back without its organisation, so OrganisationId is set again
            // before the row is saved.
            row.OrganisationId = place.OrgId;
            row.IsChanged3 = true;
            sales.SaveSalesPersonForecast(new List<SalesPersonForecast> { row }, "sm");
            Assert.Equal(900m, Math.Round(sales.ListSalesPersonForecast(place.OrgId, place.SiteId, new DateTime(2014, 1, 1), "M").First(r => r.EmployeeId == seller && !r.ReadOnly).UserTotal3, 6));
            Assert.Equal(new DateTime(2014, 2, 1), row.StartDate2);
            // The list ends with a row named "Total" after the sales persons' rows.
            Assert.Equal("Total", forecast.Last().Name);

            // Period 0 is this year's week and period 1 is last year's: 3 and 2 room nights. The
            // rate is accommodation revenue per room night, 450 / 3 = 150.
            List<PerformersSales> performers = sales.ListPerformersSales(place.SiteId, 2, false, Monday, Monday, 1);
            Assert.Equal(new[] { 0, 1 }, performers.Select(p => p.Period));
            Assert.Equal(new[] { 3, 2 }, performers.Select(p => p.Rmnt));
            Assert.Equal(150, performers[0].Rate);
            SalesPersonStatistics statistics = Assert.Single(sales.SelectSalesPersonStatistics(place.SiteId, Monday, Sunday, 2));
            Assert.Equal(seller, statistics.SalesPersonId);
            Assert.Equal(600, statistics.TotalRevenue);
            SalesBySalesPerson february = Assert.Single(sales.SelectSalesPersonActualsVsOther(place.OrgId, place.SiteId, Monday, Sunday, 2, 3, seller));
            // February's actuals are 450 accommodation and 600 total revenue. No forecast was
            // entered for February, so the forecast revenue is 0.
            Assert.Equal(new[] { 450d, 600d, 0d }, new[] { february.AccomRevenue, february.TotalRevenue, february.ForecastTotalRevenue });
        }

        [Fact]
        public void AppointmentsGoToTheMailboxCalendarAndAMissingUserIsReported()
        {
            string user = "sales" + Guid.NewGuid().ToString("N");
            DateTime start = new DateTime(2014, 2, 12, 10, 0, 0);
            List<Appointment> visits = new List<Appointment>
            {
                new Appointment { Subject = "Visit Acme", Body = "<b>Agenda</b>", StartTime = start, EndTime = start.AddHours(1) },
                new Appointment { Subject = "Visit Reef Tours", Body = "<b>Rates</b>", StartTime = start.AddDays(1), EndTime = start.AddDays(1).AddHours(1) }
            };

            Assert.Equal("Appointment Added.", new ExchangeService().CreateAppointment(user, "pw", visits));
            string calendar = Path.Combine(new Uri(System.Configuration.ConfigurationManager.AppSettings["ExchangeServerUrl"]).LocalPath, user, "Calendar");
            Assert.Equal(2, Directory.GetFiles(calendar).Length);
            Assert.Equal("The request failed: no credentials were given.", new ExchangeService().CreateAppointment("", "pw", visits));
            Assert.Equal(Enums.ExchangeServiceResult.AppointmentRejected, new ExchangeService().CreateAppointment_Old("", "pw", visits));
        }

        [Fact]
        public void FunctionRoomsQuotesAndBanquetsAreListedForTheirSiteAndPeriod()
        {
            Place place = new Place(1);
            TimeClockDataService data = new TimeClockDataService();
            // Both rooms are flagged IsChanged so that the save writes them.
            data.SaveFunctionRoom(new List<FunctionRoom>
            {
                new FunctionRoom { SiteId = place.SiteId, Name = "Ballroom", SquareMetre = 420, IsChanged = true, CreatedBy = "fn" },
                new FunctionRoom { SiteId = place.SiteId, Name = "Boardroom", SquareMetre = 60, IsChanged = true, CreatedBy = "fn" }
            });
            data.SaveFunctionQuote(new List<FunctionQuote>
            {
                new FunctionQuote { SiteId = place.SiteId, Name = "Acme conference", Date = Monday, ExpectedRevenue = 5000, IsChanged = true, CreatedBy = "fn" },
                new FunctionQuote { SiteId = place.SiteId, Name = "Reef wedding", Date = Monday.AddMonths(2), IsChanged = true, CreatedBy = "fn" }
            });
            List<FunctionRoom> functionRooms = data.ListFunctionRoomDetail(place.SiteId);
            Assert.Equal(new[] { "Ballroom", "Boardroom" }, functionRooms.Select(r => r.Name));
            // The wedding quote lies two months after Monday, so only the conference quote falls
            // in the week.
            Assert.Equal("Acme conference", Assert.Single(data.ListFunctionQuote(place.SiteId, Monday, Sunday)).Name);

            int ballroom = functionRooms[0].FunctionRoomId;
            // Three bookings go into the ballroom on Monday evening: two confirmed ones (1000 +
            // 200 and 500 with no other revenue) and one tentative one.
            foreach (object[] booking in new[] { new object[] { "Confirmed", 1000m, 200m }, new object[] { "Confirmed", 500m, null }, new object[] { "Tentative", 900m, 0m } })
            {
                Database.Scalar(
                    @"insert into BanquetReservation (SiteId, SubCentreId, FunctionRoomId, Date, Company, Status, BanquetRevenue, OtherRevenue, DateBooked)
                      values (@p0, @p1, @p2, @p3, 'Acme', @p4, @p5, @p6, @p7)",
                    place.SiteId, place.SubCentre1, ballroom, Monday.AddHours(18), booking[0], booking[1], booking[2], Monday.AddDays(-30));
            }
            // Filtering on "Confirmed" gives one ballroom row with 2 bookings. Its revenue is 1000
            // + 200 + 500 = 1700, so the null other revenue adds nothing. Without the status
            // filter the sub-centre shows 2 rows.
            BanquetReservation confirmed = Assert.Single(data.ListBanquetReservationDetail(place.SiteId, null, Monday, Sunday, null, "Confirmed"));
            Assert.Equal("Ballroom", confirmed.Room);
            Assert.Equal(420, confirmed.SquareMetre);
            Assert.Equal(1700, confirmed.TotalRevenue);
            Assert.Equal(2, confirmed.Bookings);
            Assert.Equal(2, data.ListBanquetReservationDetail(place.SiteId, place.SubCentre1, Monday, Sunday, null, null).Count);

            // A row with an existing FunctionRoomId updates that room. The list is ordered by
            // name, so the renamed ballroom now sorts after Boardroom.
            data.SaveFunctionRoom(new List<FunctionRoom> { new FunctionRoom { FunctionRoomId = ballroom, SiteId = place.SiteId, Name = "Grand ballroom", SquareMetre = 420, IsChanged = true, UpdatedBy = "fn" } });
            Assert.Equal(new[] { "Boardroom", "Grand ballroom" }, data.ListFunctionRoomDetail(place.SiteId).Select(r => r.Name));
        }

        static void EnterSales(Place place, int? subCentreId, DateTime start, DateTime end, decimal? quantity, double? total)
        {
            // Quantity is what the energy facts read as units delivered and total as its cost or
            // points. When the quantity is null the record carries RecordId 1 and no values, and
            // the last sales fact uses that form to remove the centre's sale for the period.
            new TimeClockDataService().SaveSalesTotal(new NamedSale { SiteId = place.SiteId, CentreId = place.CentreId, SubCentreId = subCentreId, DateOfSaleStart = start, DateOfSaleEnd = end, Quantity = quantity, Total = total, UpdatedBy = "mgr", RecordId = quantity == null ? 1 : (long?)null });
        }

        [Fact]
        public void EnergyOfTheEnergyDepartmentsSubCentresIsTotalledByPeriod()
        {
            // The department is of the EMS budget type, so its sub-centres are read as energy
            // meters.
            Place place = new Place((int)BudgetType.Type.EMS);
            DateTime january = new DateTime(2014, 1, 1);
            // Sub-centre 1 has 3100 units costing 620 over 1 to 31 January, which is 100 units a
            // day. Sub-centre 2 has 500 units costing 100 over the first ten days.
            EnterSales(place, place.SubCentre1, january, january.AddDays(30), 3100, 620);
            EnterSales(place, place.SubCentre2, january, january.AddDays(9), 500, 100);
            TimeClockDataService data = new TimeClockDataService();

            SiteStructureItem rosterCentre = Assert.Single(data.SelectEmsSiteStructureItems(place.SiteId));
            Assert.Equal(new[] { "East wing", "West wing" }, Assert.Single(rosterCentre.Children).Children.Select(s => s.DisplayName));
            SiteStructureItem centre = Assert.Single(data.SelectEmsCentres(place.SiteId));
            Assert.Equal(2, centre.Children.Count);
            // Unchecking one of the two sub-centres leaves the centre partly checked, so its state
            // reads Indeterminate.
            centre.Children[0].CheckState = ToggleState.Off;
            Assert.Equal(ToggleState.Indeterminate, centre.CheckState);

            // The monthly view puts the quantity in Value2 and the total in Value1, with one row
            // per sub-centre in the order given.
            List<DateValueItem> month = data.ListEmsSalesTotalAtSubCentre(place.SiteId, place.SubCentre1 + "," + place.SubCentre2, january, january.AddDays(30), (int)PeriodType.Monthly).ToList();
            Assert.Equal(new[] { 3100.0, 500.0 }, month.Select(m => m.Value2));
            Assert.Equal(new[] { 620.0, 100.0 }, month.Select(m => m.Value1));
            // Daily values for 1 to 3 January are 3100 / 31 = 100 units each.
            List<DateValueItem> days = data.SelectEnergySales(place.SiteId, january, january.AddDays(2), place.SubCentre1.ToString(), "", (int)Enums.SiteStructureLevel.SUBCENTRE, 1, "");
            Assert.Equal(new[] { 100.0, 100.0, 100.0 }, days.Select(d => d.Value2));
            List<DateValueItem> delivered = data.SelectEnergyDelivered(place.SiteId, january, january.AddDays(30), (int)PeriodType.Monthly, 1).ToList();
            // The delivered list puts the quantity in Value1, the cost in Value3 and the
            // sub-centre id in Id.
            Assert.Equal(new[] { 3100.0, 500.0 }, delivered.Select(d => d.Value1));
            Assert.Equal(new[] { 620.0, 100.0 }, delivered.Select(d => d.Value3));
            Assert.Equal(new long[] { place.SubCentre1, place.SubCentre2 }, delivered.Select(d => d.Id));
        }

        [Fact]
        public void GuestFeedbackAveragesThePointsOfEachSubCentreForAPermittedUser()
        {
            // The GuestFeedback member of KPIDataType is passed as the department's budget type,
            // so the department's sales are read as feedback points.
            Place place = new Place((int)KPIDataType.Values.GuestFeedback);
            DateTime day = new DateTime(2014, 1, 10);
            // Sub-centre 1 has 42 points over 10 responses, an average of 4.2. Sub-centre 2 has 36
            // points over 8 responses across two days, an average of 4.5.
            EnterSales(place, place.SubCentre1, day, day, 10, 42);
            EnterSales(place, place.SubCentre2, day, day.AddDays(1), 8, 36);
            int componentId = place.Permission();
            TimeClockDataService data = new TimeClockDataService();

            List<GuestFeedback> feedback = data.ListGuestFeedback(place.UserId, componentId, place.SiteId, place.RosterCentreId.ToString(), null, null, day, day.AddDays(5));
            Assert.Equal(new[] { place.SubCentre1, place.SubCentre2 }, feedback.Select(f => f.SubCentreId));
            Assert.Equal(new[] { 4.2m, 4.5m }, feedback.Select(f => f.EveragePoint));
            // Filtering by centre and sub-centre 2 on the first day alone still finds sub-centre
            // 2's entry, which starts that day.
            Assert.Equal(place.SubCentre2, Assert.Single(data.ListGuestFeedback(place.UserId, componentId, place.SiteId, null, place.CentreId.ToString(), place.SubCentre2, day, day)).SubCentreId);
            // A second user of the same organisation holds no permission, so the same query
            // returns nothing for that user.
            Assert.Empty(data.ListGuestFeedback(SignIn(place.OrgId), componentId, place.SiteId, place.RosterCentreId.ToString(), null, null, day, day));
        }

        [Fact]
        public void SalesTotalsAreSpreadByDaySummedByCentreAndSubCentreAndDeleted()
        {
            Place place = new Place(1);
            // The week's 70 units and 7000 are spread at 10 and 1000 a day. The later Monday-only
            // entry of 14 and 1400 replaces Monday's share, so the week reads 60 + 14 = 74 units
            // and 6000 + 1400 = 7400.
            EnterSales(place, null, Monday, Sunday, 70, 7000);
            EnterSales(place, place.SubCentre1, Monday, Monday.AddDays(1), 20, 2000);
            EnterSales(place, null, Monday, Monday, 14, 1400);

            Sale monday = RevenueMethods.GetSaleByCentre(place.SiteId, place.CentreId, null, Monday, Monday);
            Assert.Equal(14, monday.Quantity);
            // The cost per item is 1400 / 14 = 100.
            Assert.Equal(100, monday.CostPerItem);
            NamedSale week = Assert.Single(RevenueMethods.ListSalesTotal2(place.SiteId, place.RosterCentreId, null, null, Monday, Sunday, false));
            Assert.Equal(74, week.Quantity);
            Assert.Equal(7400, week.Total);
            Assert.Equal(20, Assert.Single(RevenueMethods.ListSaleBySubCentre(place.SiteId, place.CentreId, Monday, Sunday, false, false)).Quantity);
            // The sub-centre list is comma-separated with a trailing comma allowed; an empty list
            // selects nothing and totals 0.
            Assert.Equal(2000, RevenueMethods.GetSaleTotal(place.SiteId, place.CentreId, place.SubCentre1 + ",", Monday, Sunday).Total);
            Assert.Equal(0, RevenueMethods.GetSaleTotal(place.SiteId, place.CentreId, "", Monday, Sunday).Total);
            Assert.Equal(7400, new TimeClockDataService().GetSiteSales(place.SiteId, Monday, Sunday, true, 1));
            Assert.Equal(0, new TimeClockDataService().GetSiteSales(place.SiteId, Monday, Sunday, true, 2));

            // The delete form of EnterSales removes the centre's sales for the week. That leaves
            // only sub-centre 1's 2000 in the site's figures.
            EnterSales(place, null, Monday, Sunday, null, null);
            Assert.Empty(RevenueMethods.ListSalesTotal2(place.SiteId, place.RosterCentreId, null, null, Monday, Sunday, true));
            Assert.Equal(2000, new TimeClockDataService().GetSiteSales(place.SiteId, Monday, Sunday, false, 1));
        }

        [Fact]
        public void CustomersAreListedByTheirSiteLinksAndLegacyAndUnlinkedFromTheSite()
        {
            Place place = new Place(1);
            CustomerService customers = new CustomerService();
            // The names start with A, B and C so that the listed order can be checked by first
            // letter.
            Customer linked = customers.SaveCustomer(new Customer { OrganisationId = place.OrgId, Name = "A " + Unique("Linked"), CreatedBy = "mgr" });
            Customer unlinked = customers.SaveCustomer(new Customer { OrganisationId = place.OrgId, Name = "B " + Unique("Unlinked"), CreatedBy = "mgr" });
            Customer legacy = customers.SaveCustomer(new Customer { OrganisationId = place.OrgId, Name = "C " + Unique("Legacy"), IsLegacy = true, CreatedBy = "mgr" });
            customers.SaveSiteCustomer(new[] { linked, legacy }.Select(c => new SiteCustomer { SiteId = place.SiteId, CustomerId = (int)c.RecordId, IsAdded = true, CreatedBy = "mgr" }).ToList());
            // Giving the linked customer a service ties it to the centre, so it can no longer be
            // deleted.
            place.Service("Lobby", 10, 0, (int)linked.RecordId);
            Func<bool, bool, IEnumerable<string>> names = (withLegacy, withUnlinked) => customers.ListCustomer(place.SiteId, null, withLegacy, withUnlinked).Select(c => c.Name.Substring(0, 1));

            // Only site-linked, non-legacy customers are listed by default. The flags add the
            // unlinked customer or the legacy one.
            Assert.Equal(new[] { "A" }, names(false, false));
            Assert.Equal(new[] { "A", "B" }, names(false, true));
            Assert.Equal(new[] { "A", "C" }, names(true, false));
            Customer listed = customers.ListCustomer(null, (int)linked.RecordId, false, false).Single();
            Assert.Equal(new int?[] { place.CentreId }, listed.AssociatedCentreIds);
            Assert.False(listed.CanDelete);
            // CanDelete is read from the customer as SaveCustomer returned it, before any service
            // exists for it.
            Assert.True(unlinked.CanDelete);
            // The customer-service list takes in unlinked customers but leaves out legacy ones.
            Assert.Contains(unlinked.Name, customers.ListCustomerServiceEntity().Select(c => c.Name));
            Assert.DoesNotContain(legacy.Name, customers.ListCustomerServiceEntity().Select(c => c.Name));

            SiteCustomer link = customers.ListSiteCustomer(place.OrgId, place.SiteId, (int)linked.RecordId).Single();
            // Saving a site link flagged IsDeleted removes the link.
            link.IsDeleted = true;
            customers.SaveSiteCustomer(new List<SiteCustomer> { link });
            Assert.Empty(customers.ListSiteCustomer(place.OrgId, place.SiteId, (int)linked.RecordId));
        }

        [Fact]
        public void StaysGoToTheAgentOrTheCompanyThePriorityPutsFirst()
        {
            Place place = new Place(1);
            int seller = place.Employee("Sue");
            // The company has a sales person and the agent has none.
            int company = Profile(2, null, seller), agent = Profile(1);
            // Monday's stays are 2 room nights booked by both agent and company, 1 by the company
            // only and 4 by neither. A year earlier the company had 5. The budget row gives the
            // company 10 room nights for February.
            Stay(place.SiteId, company, agent, Monday, 2, 200, 250);
            Stay(place.SiteId, company, null, Monday, 1, 100, 120);
            Stay(place.SiteId, null, null, Monday, 4, 400, 480);
            Stay(place.SiteId, company, null, Monday.AddYears(-1), 5, 500, 600);
            Database.Scalar("insert into ProfileBudget (SiteId, ProfileId, Date, RoomNights, AccomRevenue, TotalRevenue) values (@p0, @p1, @p2, 10, 1000, 1200)", place.SiteId, company, Monday);
            Func<PriorityType, bool?, List<CustomerSalesByPeriod>> sales = (priority, othersOrUnassigned) =>
                new SaleService().SelectCustomerSalesByPeriod(place.OrgId, place.SiteId, Monday, Sunday, (int)priority, (int)PeriodType.Monthly, null, null, othersOrUnassigned);

            // Prioritising by agent credits only the agent's stay, 2 room nights. Prioritising by
            // company credits the company with 2 + 1 = 3 room nights, with 5 last year and a
            // budget of 10, in month 2 as the first period.
            CustomerSalesByPeriod byAgent = Assert.Single(sales(PriorityType.PrioritiseByAgent, null));
            Assert.Equal(new object[] { agent, 2.0 }, new object[] { byAgent.CustomerId, byAgent.RoomNights });
            CustomerSalesByPeriod byCompany = Assert.Single(sales(PriorityType.PrioritiseByCompany, null));
            Assert.Equal(new object[] { company, 3.0, 5.0, 10.0, 2, 1 }, new object[] { byCompany.CustomerId, byCompany.RoomNights, byCompany.RoomNightsLast, byCompany.RoomNightsBudget, byCompany.Period, byCompany.PeriodIndex });
            // The "all" priorities also keep the stay with neither party. By agent the 2014 rows
            // read 1, 2 and 4; by company the rows are the company's and one with customer id 0.
            Assert.Equal(new[] { 1.0, 2.0, 4.0 }, sales(PriorityType.AllPrioritisedByAgent, null).Where(s => s.Year == 2014).Select(s => s.RoomNights).OrderBy(n => n));
            Assert.Equal(new[] { 0, company }, sales(PriorityType.AllPrioritisedByCompany, null).Where(s => s.Year == 2014).Select(s => s.CustomerId).OrderBy(n => n));
            // Asking for others or unassigned alone gives one row named "Others".
            Assert.Equal("Others", Assert.Single(sales(PriorityType.AllPrioritisedByCompany, true)).CustomerName);
        }

        [Fact]
        public void TheServiceReportAddsOrHoldsTheSitesGstAndShowsOnlyPermittedSites()
        {
            Place place = new Place(1);
            int customerId = EnterProductivity(place, out int serviceId);
            // This service's rate of 110 already includes GST; the update below marks it so.
            int inclusive = place.Service("Windows", 110, 0, customerId);
            Database.Scalar("update Service set RateIsGstInclusive = true where ServiceID = @p0", inclusive);
            new CustomerService().SaveProductivityList(new List<Productivity> { new Productivity { SiteId = place.SiteId, CentreId = place.CentreId, EmployeeId = place.Employee("Cy"), ServiceId = inclusive, Date = Monday, Rate = 110, Quantity = 1 } });
            // The site's GST rate is 10 percent from 2010 on.
            Database.Scalar("insert into SiteMetaData (SiteId, MetaDataTypeId, DateStart, Value) values (@p0, @p1, '2010-01-01', 10)", place.SiteId, (int)MetaDataType.Values.GSTPercent);
            int componentId = place.Permission();
            CustomerService customers = new CustomerService();

            List<ServiceReportItem> report = customers.ListServiceReportItem(place.UserId, componentId, place.SiteId, place.CentreId.ToString(), customerId, Monday, Sunday, false);
            ServiceReportItem exclusive = report.Single(r => r.ServiceId == serviceId);
            // The exclusive service is 15 × 12.50 = 187.50, with 18.75 GST added to make 206.25.
            // The inclusive 110 is split into 100 and 10 GST.
            Assert.Equal(new[] { 15m, 187.5m, 18.75m, 206.25m }, new[] { exclusive.Quantity, exclusive.Total, exclusive.GST, exclusive.TotalIncGST });
            ServiceReportItem held = report.Single(r => r.ServiceId == inclusive);
            Assert.Equal(new[] { 100m, 10m, 110m }, new[] { held.Total, held.GST, held.TotalIncGST });

            // With the invoiced flag set, nothing is listed before an invoice exists; after the
            // week is invoiced, both services appear.
            Assert.Empty(customers.ListServiceReportItem(place.UserId, componentId, place.SiteId, null, customerId, Monday, Sunday, true));
            new TimeClockDataService().SaveInvoice(Monday, "mgr", null, place.OrgId, place.SiteId, customerId, new List<int> { place.CentreId }, Sunday);
            Assert.Equal(2, customers.ListServiceReportItem(place.UserId, componentId, place.SiteId, null, customerId, Monday, Sunday, true).Count);
            // A user without the permission sees none of the site's rows.
            Assert.Empty(customers.ListServiceReportItem(SignIn(place.OrgId), componentId, place.SiteId, null, customerId, Monday, Sunday, false));
        }

        [Fact]
        public void TheProductivityReportSetsHoursWorkedAgainstTheServicesTimeAllowances()
        {
            Place place = new Place(1);
            int componentId = place.Permission();
            int serviceId = place.Service("Full clean", 20, 30);
            int ann = place.Employee("Ann");
            new CustomerService().SaveProductivityList(new List<Productivity> { new Productivity { SiteId = place.SiteId, CentreId = place.CentreId, EmployeeId = ann, ServiceId = serviceId, Date = Monday, Rate = 20, Quantity = 6 } });
            // Ann's time card has one shift from 08:00 to 12:00 at 25 an hour with a loading of 5.
            int timeCardId = Insert("insert into TimeCard (EmployeeID, DateOfShift) values (@p0, @p1) returning TimeCardID", ann, Monday);
            Database.Scalar(
                "insert into TimeCardShift (TimeCardID, SubCentreID, HourlyRate, DateShiftStarted, DateShiftEnded, Loading) values (@p0, @p1, 25, @p2, @p3, 5)",
                timeCardId, place.SubCentre1, Monday.AddHours(8), Monday.AddHours(12));

            ProductivityReport row = Assert.Single(new TimeClockDataService().ListProductivityReport(place.UserId, componentId, place.SiteId, place.CentreId.ToString(), Monday, Sunday));
            // Hours are 4 and pay is 4 × 25 + 5 = 105. Revenue is 6 × 20 = 120, and the target is
            // 6 × 30 minutes = 3 hours. The variance is 180 − 240 = −60 minutes, and minutes per
            // room are 240 / 6 = 40.
            Assert.Equal(new[] { 4m, 105m, 120m, 6m, 3m, -60m, 40m }, new[] { row.Hours, row.Total, row.EmployeeRevenue, row.Quantity, row.TargetHrs, row.VarianceMin, row.MinPerRoom });
            Assert.Equal(Monday, row.DateOfShift);
        }

        [Fact]
        public void ProfilesAreFoundByNameAndTypeAndThoseWithoutAMapPositionAreListed()
        {
            Place place = new Place(1);
            int company = Profile(2), agent = Profile(1);
            Stay(place.SiteId, company, agent, Monday, 2, 200, 250);
            string name = (string)Database.Scalar("select ProfileName from Profile where ProfileId = @p0", company);

            // Substring(8) drops "Company " and leaves the unique suffix, which finds the company
            // as a type-2 profile and nothing as type 1.
            Assert.Equal(company, (int)Assert.Single(RevenueMethods.ListProfiles(null, 2, name.Substring(8), false)).RecordId);
            Assert.Empty(RevenueMethods.ListProfiles(null, 1, name.Substring(8), false));
            CompanyDivisionItem division = BudgetMethods.ListCompanyDivision().Single(d => d.Name == name);
            // The division lists the company's 2 room nights from the stay and joins its address
            // with ", ".
            Assert.Equal(new object[] { "Company", 2, "1 Reef Road, Cairns" }, new object[] { division.CompanyType, division.RoomNights, division.Address });

            Assert.Contains(company, MapMethods.ListMissingGeocodeProfile().Select(p => (int)p.RecordId));
            // Storing coordinates for the company takes it off the missing-geocode list, while the
            // agent stays on it.
            General.SaveRecord(new CustomerOrdinateCache { RecordId = company, Latitude = "-16.92", Longitude = "145.77" });
            Assert.DoesNotContain(company, MapMethods.ListMissingGeocodeProfile().Select(p => (int)p.RecordId));
            Assert.Contains(agent, MapMethods.ListMissingGeocodeProfile().Select(p => (int)p.RecordId));
        }

        [Fact]
        public void ARoomTheImportNoLongerNamesIsVacantAndDirtyRoomsCanComeFirst()
        {
            Place place = new Place(1);
            DateTime today = DateTime.Today;
            // Yesterday's import names rooms 201 and 202 with status 4. Today's import names only
            // 201, now with status 2.
            Database.Scalar("insert into PmsRoom (SiteId, Date, RoomName, RoomStatusId) values (@p0, @p1, '201', 4), (@p0, @p1, '202', 4), (@p0, @p2, '201', 2)", place.SiteId, today.AddDays(-1), today);
            RoomService rooms = new RoomService();
            rooms.ImportRoomBySite(place.OrgId, place.SiteId, today.AddDays(-1));
            rooms.ImportRoomBySite(place.OrgId, place.SiteId, today);

            // After today's import, room 201 has status 2 and room 202, which today's import no
            // longer names, reads status 1.
            Assert.Equal(new[] { 2, 1 }, rooms.ListRoom(place.SiteId, true).Select(r => r.RoomStatusId));
            Assert.Equal("201", Assert.Single(rooms.ListAvailableRoom(place.SiteId, false, today)).RoomName);
            Assert.Equal(2, rooms.ListAvailableRoom(place.SiteId, true, today).Count);
            Database.Scalar("update Room set CleanStatusId = @p1 where SiteId = @p0 and RoomName = '202'", place.SiteId, (int)CleanStatus.Values.Dirty);
            // With 202 marked dirty, the ordering argument 2 puts dirty rooms first. The argument
            // 1 keeps the room-name order.
            Assert.Equal(new[] { "202", "201" }, rooms.ListAvailableRoomForEmployee(place.SiteId, place.CentreId, today, 0, 2).Select(r => r.RoomName));
            Assert.Equal(new[] { "201", "202" }, rooms.ListAvailableRoomForEmployee(place.SiteId, place.CentreId, today, 0, 1).Select(r => r.RoomName));
            // The clean statuses have ids 1 to 6 in order.
            Assert.Equal(Enumerable.Range(1, 6), rooms.ListCleanStatus().Select(s => (int)s.RecordId));
        }
    }
}
