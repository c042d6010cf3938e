/*
 * Runs the data layer against the test database and checks each effect with a direct query through
 * the Database helper. The tests cover the generic save and delete of a record, including its
 * audit columns, and saves through named database functions. They also cover a unique-key failure,
 * entities saved into their own rows through Business methods, and the clock, table lock and
 * timeout checks. Each test makes its own rows, so the tests do not depend on one another's data.
 */
using System;
using System.Data;
using Npgsql;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// The data layer's core against the test database: the generic save and delete of a Record,
    /// the named save functions, and the clock, lock and timeout checks.
    /// </summary>
    public class DataCoreTests
    {
        /// <summary>
        /// The raw SQL result is mapped with the same Factory reader the code under test uses. The
        /// id is passed as an int parameter, and when no row matches the result is null, which the
        /// delete check below relies on.
        /// </summary>
        static Country ReadCountry(long id)
        {
            return Database.Query(Factory.Country, "select * from country where countryid = @p0", (int)id);
        }

        [Fact]
        public void SaveInsertsThenUpdatesWithAuditColumnsAndDeleteRemoves()
        {
            DataLayer dataLayer = new DataLayer();
            Country country = new Country { Name = "Fiji" };

            // The first save of a record with no id inserts it and writes back the new key.
            // DateCreated is set, DateUpdated is left null, and CreatedBy comes from the user
            // argument.
            dataLayer.SaveRecord(country, "ann");

            Assert.True(country.RecordId > 0);
            Country stored = ReadCountry(country.RecordId.Value);
            Assert.Equal("Fiji", stored.Name);
            Assert.Equal("ann", stored.CreatedBy);
            Assert.NotNull(stored.DateCreated);
            Assert.Null(stored.DateUpdated);

            long firstId = country.RecordId.Value;
            country.Name = "Fiji Islands";
            // Saving again with the key set updates the same row. CreatedBy keeps the first user,
            // while UpdatedBy and DateUpdated record the second save.
            dataLayer.SaveRecord(country, "bob");

            Assert.Equal(firstId, country.RecordId);
            stored = ReadCountry(firstId);
            Assert.Equal("Fiji Islands", stored.Name);
            Assert.Equal("ann", stored.CreatedBy);
            Assert.Equal("bob", stored.UpdatedBy);
            Assert.NotNull(stored.DateUpdated);

            Country other = new Country { Name = "Samoa" };
            dataLayer.SaveRecord(other, "ann");
            // A second country is saved first so that the delete can be shown to remove only the
            // row with the given id from the named table.
            dataLayer.DeleteRecord(firstId, "Country");

            Assert.Null(ReadCountry(firstId));
            Assert.Equal("Samoa", ReadCountry(other.RecordId.Value).Name);
        }

        [Fact]
        public void NamedSaveFunctionsReturnTheKeyAndKeepOneDefaultSeason()
        {
            DataLayer dataLayer = new DataLayer();
            Site site = new Site { Name = "Reef Lodge", OrganisationId = 1 };
            // The third argument names the database function that performs the save, and that
            // function still writes the new key back into the record.
            dataLayer.SaveRecord(site, "ann", "procSaveSite2");
            Assert.True(site.RecordId > 0);
            Assert.Equal("Reef Lodge", Database.Scalar("select name from site where siteid = @p0", (int)site.RecordId.Value));

            SiteSeason low = new SiteSeason { SiteId = site.SiteId, DisplayName = "Low", IsDefault = true };
            SiteSeason high = new SiteSeason { SiteId = site.SiteId, DisplayName = "High", IsDefault = true };
            dataLayer.SaveRecord(low, "ann", "procSaveSiteSeason3");
            dataLayer.SaveRecord(high, "ann", "procSaveSiteSeason3");

            // Both seasons were saved as default, yet only the later one is left flagged. Saving a
            // default season through this function therefore clears the flag on the site's other
            // seasons.
            Assert.Equal("High", Database.Scalar("select string_agg(displayname, ',') from siteseason where siteid = @p0 and isdefault", site.SiteId));
            high.Rate = 120m;
            // Saving again through the same function updates the existing season in place, as the
            // new rate read back by its id shows.
            dataLayer.SaveRecord(high, "bob", "procSaveSiteSeason3");
            Assert.Equal(120m, Database.Scalar("select rate from siteseason where siteseasonid = @p0", high.SiteSeasonId));
        }

        [Fact]
        public void SaveThatBreaksAUniqueKeyReportsADuplicate()
        {
            DataLayer dataLayer = new DataLayer();
            // A random centre id stops rows left by earlier runs from colliding with the first
            // save.
            int centreId = new Random().Next(1000, int.MaxValue);
            CentreKPI first = new CentreKPI { CentreId = centreId, KPIDataTypeId = 2, BudgetId = 5, Name = "Covers" };
            CentreKPI second = new CentreKPI { CentreId = centreId, KPIDataTypeId = 2, BudgetId = 5, Name = "Covers again" };
            dataLayer.SaveRecord(first, "ann");

            // The second record repeats the first one's centre, data type and budget. The database
            // refuses it, and the failure comes back as a DataException whose message contains
            // Duplicate and whose inner exception is the PostgresException. The failed record gets
            // no key.
            DataException error = Assert.Throws<DataException>(() => dataLayer.SaveRecord(second, "ann"));

            Assert.Contains("Duplicate", error.Message);
            Assert.IsType<PostgresException>(error.InnerException);
            Assert.Null(second.NullableRecordId);
        }

        [Fact]
        public void EntitiesWithoutARecordKeySaveIntoTheirRows()
        {
            Employee employee = new Employee { FirstName = "Ann", LastName = "Lee", CreatedBy = "setup" };
            // An employee is saved through the Business methods. RecordId is then set, and it
            // serves as the key for reading the employee's details.
            Business.EmployeeMethods.SaveRecord(employee);
            EmployeeDetails details = Business.EmployeeMethods.GetEmployeeDetails((int)employee.RecordId);
            details.Mobile = "0400 111 222";
            details.EmailAddress = "ann@example.test";

            // Saving the details writes to the employee row itself, as shown by the mobile number
            // read back and by UpdatedBy set to the user passed in.
            Business.EmployeeMethods.SaveRecord(details, "bob");

            Assert.Equal("0400 111 222", Business.EmployeeMethods.GetEmployeeDetails((int)employee.RecordId).Mobile);
            Assert.Equal("bob", Database.Scalar("select updatedby from employee where employeeid = @p0", (int)employee.RecordId));

            TimeCard card = new TimeCard { EmployeeId = (int)employee.RecordId, DateOfShift = new DateTime(2027, 2, 1), CreatedBy = "ann" };
            Business.General.SaveRecord(card);
            TimeCardShiftServiceEntity shift = new TimeCardShiftServiceEntity { TimeCardId = card.RecordId.Value, SubCentreId = 3, DateShiftStarted = new DateTime(2027, 2, 1, 9, 0, 0), Loading = 1.5, CreatedBy = "ann" };
            // The shift entity exposes TimeCardShiftId. The first save fills it, and a later save
            // with the id set updates the same row, so the id does not change.
            Business.TimeCardMethods.SaveRecord(shift);
            long shiftId = shift.TimeCardShiftId;
            shift.Loading = 2;
            shift.UpdatedBy = "bob";
            Business.TimeCardMethods.SaveRecord(shift);

            Assert.True(shiftId > 0);
            Assert.Equal(shiftId, shift.TimeCardShiftId);
            Assert.Equal(2d, Database.Scalar("select loading from timecardshift where timecardshiftid = @p0", (int)shiftId));
        }

        [Fact]
        public void ClockLockAndTimeoutChecksAskTheDatabase()
        {
            DataLayer dataLayer = new DataLayer();
            DateTime? now = dataLayer.GetApplicationCurrentDateTime();
            // The database clock is compared with the local clock, allowing five minutes for any
            // difference between the two machines.
            Assert.True(now.HasValue && Math.Abs((now.Value - DateTime.Now).TotalMinutes) < 5);

            Assert.False(dataLayer.IsTableLocked("Budget"));
            using (NpgsqlConnection connection = Database.Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                // The exclusive lock lasts until the transaction ends. The data layer's check runs
                // on its own connection and sees the lock while it is held. Disposing the
                // transaction without a commit releases the lock, which the check after the block
                // confirms.
                new NpgsqlCommand("lock table budget in exclusive mode", connection, transaction).ExecuteNonQuery();
                Assert.True(dataLayer.IsTableLocked("Budget"));
            }
            Assert.False(dataLayer.IsTableLocked("Budget"));

            DebugMethodsData debug = new DebugMethodsData();
            // A 50 ms span with 5 passes, while a 6 second span with 1 throws.
            debug.CheckTimeout(TimeSpan.FromMilliseconds(50), 5);
            Assert.ThrowsAny<Exception>(() => debug.CheckTimeout(TimeSpan.FromSeconds(6), 1));
        }
    }
}
