/*
 * Tests of Common that need no database. They feed Factory readers from in-memory tables and check
 * how database nulls and missing columns are mapped. They build a site tree from flat rows and
 * check its levels and parent links. They also pin the values that entities compute from their
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Common.Enums;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Common's own rules: the Factory readers and the computed properties of its entities.
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// The first array gives the column names and each later array gives one row in the same
        /// order. Every column is typed object, so the Factory readers see the stored values as
        /// they are, including DBNull. The first array must hold only strings, because the loop
        /// casts each entry to string.
        /// </summary>
        static IDataReader Reader(params object[][] columnsThenRows)
        {
            DataTable table = new DataTable();
            foreach (string name in columnsThenRows[0])
            {
                table.Columns.Add(name, typeof(object));
            }
            foreach (object[] row in columnsThenRows.Skip(1))
            {
                table.Rows.Add(row);
            }
            return table.CreateDataReader();
        }

        /// <summary>
        /// The position of each name must match the position of its value in AspUserRow. There is
        /// deliberately no MinRoleLevel column here, so the fallback for a missing column can be
        /// tested.
        /// </summary>
        static readonly object[] AspUserColumns =
        {
            "ApplicationId", "UserId", "Password", "PasswordFormat", "PasswordSalt", "MobilePIN", "Email", "LoweredEmail",
            "PasswordQuestion", "PasswordAnswer", "IsApproved", "IsLockedOut", "CreateDate", "LastLoginDate",
            "LastPasswordChangedDate", "LastLockoutDate", "FailedPasswordAttemptCount", "FailedPasswordAttemptWindowStart",
            "FailedPasswordAnswerAttemptCount", "FailedPasswordAnswerAttemptWindowStart", "Comment", "UserName",
            "LoweredUserName", "MobileAlias", "IsAnonymous", "LastActivityDate", "EmployeeId", "FirstName", "LastName",
            "OrganisationId", "SiteId", "DepartmentId", "RosterCentreId", "CentreId"
        };

        /// <summary>
        /// The organisation is a parameter so that one row can carry a value and another can carry
        /// DBNull. The UserId is given as a string, and the test below expects it back as a Guid.
        /// </summary>
        static object[] AspUserRow(Guid userId, object organisationId)
        {
            DateTime created = new DateTime(2026, 3, 4);
            return new object[]
            {
                Guid.NewGuid(), userId.ToString(), "pw", 1, "salt", DBNull.Value, "a@b.c", "a@b.c", "q", "a", true, false, created,
                created, created, created, 0, created, 0, created, DBNull.Value, "Ann", "ann", DBNull.Value, false, created,
                DBNull.Value, "Ann", "Lee", organisationId, 7, DBNull.Value, DBNull.Value, DBNull.Value
            };
        }

        [Fact]
        public void AspUserReaderKeepsDatabaseNullsAndFallsBackToLevel1000WithoutTheColumn()
        {
            Guid userId = Guid.NewGuid();
            // The list starts with one stale entry. After filling from two rows it holds exactly
            // two users, so the fill does not keep what was already there.
            List<AspUser> users = new List<AspUser> { new AspUser() };
            Factory.FillAspUserList(users, Reader(AspUserColumns, AspUserRow(userId, 3), AspUserRow(Guid.NewGuid(), DBNull.Value)));

            Assert.Equal(2, users.Count);
            Assert.Equal(userId, users[0].UserId);
            Assert.Equal(3, users[0].OrganisationId);
            Assert.Null(users[1].OrganisationId);
            Assert.Null(users[0].EmployeeId);
            Assert.Equal(new DateTime(2026, 3, 4), users[0].CreationDate);
            // The reader has no MinRoleLevel column, so the user falls back to level 1000.
            Assert.Equal(1000, users[0].MinRoleLevel);

            object[] columns = AspUserColumns.Concat(new object[] { "MinRoleLevel" }).ToArray();
            object[] row = AspUserRow(userId, 3).Concat(new object[] { DBNull.Value }).ToArray();
            // This time the column exists but holds DBNull. The asserted result is null rather
            // than the 1000 fallback, and the list again holds only the newly read row.
            Factory.FillAspUserList(users, Reader(columns, row));
            Assert.Null(Assert.Single(users).MinRoleLevel);
        }

        [Fact]
        public void RecordReaderTakesItsKeyAndAuditColumns()
        {
            IDataReader reader = Reader(
                new object[] { "ContactInformationID", "Address", "City", "State", "Postcode", "CountryID", "PhoneNumber", "FaxNumber", "DateCreated", "DateUpdated", "CreatedBy", "UpdatedBy" },
                new object[] { 12, "1 Quay St", "Cairns", "QLD", "4870", DBNull.Value, "07", DBNull.Value, new DateTime(2026, 1, 2), DBNull.Value, "ann", DBNull.Value });

            // The reader holds one row, so this call consumes it. The asserted values show the
            // mapping: ContactInformationID becomes both RecordId and NullableRecordId, a DBNull
            // CountryID becomes 0, and a DBNull FaxNumber becomes null.
            ContactInformation contact = Factory.ContactInformation(reader);

            Assert.Equal(12L, contact.RecordId);
            Assert.Equal(12L, contact.NullableRecordId);
            Assert.Equal("Cairns", contact.City);
            Assert.Equal(0, contact.CountryId);
            Assert.Null(contact.FaxNumber);
            Assert.Equal(new DateTime(2026, 1, 2), contact.DateCreated);
            Assert.Null(contact.DateUpdated);
            Assert.Equal("ann", contact.CreatedBy);
            // A second call on the same reader finds no row left and returns null.
            Assert.Null(Factory.ContactInformation(reader));
        }

        [Fact]
        public void SiteStructureHierarchyNestsEachLevelOnceWithParentLinks()
        {
            // Four flat rows cover two roster centres, three centres and four sub-centres. The
            // first roster centre repeats on three rows and one centre repeats on two, which tests
            // that repeated levels merge into one node.
            List<SiteStructure> rows = new List<SiteStructure>
            {
                new SiteStructure { RosterCentreId = 1, RosterCentreName = "Rooms", CentreId = 10, CentreName = "Front", SubCentreId = 100, SubCentreName = "Desk" },
                new SiteStructure { RosterCentreId = 1, RosterCentreName = "Rooms", CentreId = 10, CentreName = "Front", SubCentreId = 101, SubCentreName = "Porter" },
                new SiteStructure { RosterCentreId = 1, RosterCentreName = "Rooms", CentreId = 11, CentreName = "Back", SubCentreId = 110, SubCentreName = "Laundry" },
                new SiteStructure { RosterCentreId = 2, RosterCentreName = "Food", CentreId = 20, CentreName = "Bar", SubCentreId = 200, SubCentreName = "Pool bar" }
            };

            // The tree is built starting from the roster centre level. Nodes keep the order in
            // which their ids first appear in the rows.
            List<SiteStructureItem> tree = Factory.CreateSiteStructureHierarchy(rows, SiteStructureLevel.RosterCentre);

            Assert.Equal(new[] { 1, 2 }, tree.Select(i => i.Id));
            SiteStructureItem front = tree[0].Children.Single(c => c.Id == 10);
            Assert.Equal((int)SiteStructureLevel.Centre, front.SiteStructureLevelId);
            Assert.Equal(new[] { 100, 101 }, front.Children.Select(c => c.Id));
            Assert.Same(tree[0], front.Parent);
            Assert.Same(front, front.Children[1].Parent);
            // Starting from the Centre level yields null, so this call only builds a tree from the
            // roster centre level.
            Assert.Null(Factory.CreateSiteStructureHierarchy(rows, SiteStructureLevel.Centre));
        }

        [Fact]
        public void ComputedClassificationsFollowTheirIds()
        {
            // These are the asserted mappings from roster centre id to utility type, including
            // None for 0.
            Assert.Equal(UtilityType.Electricity, new Centre { RosterCentreId = 221 }.UtilityType);
            Assert.Equal(UtilityType.Gas, new Centre { RosterCentreId = 295 }.UtilityType);
            Assert.Equal(UtilityType.None, new Centre { RosterCentreId = 0 }.UtilityType);

            // The channel type depends on how many of the three ids are set and on IsBalance. All
            // three set with balance gives DivisionBalance. Two ids without balance gives
            // CompanyAgent. One id with balance gives DistributionChannelBalance, and none with
            // balance gives PnL.
            Assert.Equal(DistributionChannelType.DivisionBalance, new DCForecastSale { RosterCentreId = 1, CentreId = 2, SubCentreId = 3, IsBalance = true }.DistributionChannelType);
            Assert.Equal(DistributionChannelType.CompanyAgent, new DCForecastSale { RosterCentreId = 1, CentreId = 2 }.DistributionChannelType);
            Assert.Equal(DistributionChannelType.DistributionChannelBalance, new DCForecastSale { RosterCentreId = 1, IsBalance = true }.DistributionChannelType);
            Assert.Equal(DistributionChannelType.PnL, new DCForecastSale { IsBalance = true }.DistributionChannelType);
        }
    }
}
