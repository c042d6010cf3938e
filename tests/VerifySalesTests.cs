/*
 * Sets up a customer with two services at one site, records a day of work for each, saves the
 * site's GST and invoices the week, then edits one quantity. The service report is read twice, as
 * invoiced and as live, to show that the invoice kept its quantities and GST while the live view
 * follows the edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Web.UI;
using Planet.Torvovel.TimeClock.Web.UI.Services;
using Xunit;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// The sales jobs end to end across the areas that write and read their rows.
    /// </summary>
    public class VerifySalesTests
    {
        /// <summary>
        /// Monday and the Sunday after it bound the single week that is worked, invoiced and
        /// reported.
        /// </summary>
        static readonly DateTime Monday = new DateTime(2014, 2, 10);
        static readonly DateTime Sunday = new DateTime(2014, 2, 16);

        /// <summary>
        /// Stamps the creator, saves through General.SaveRecord and returns the id the save set on
        /// the record, so nested calls can pass a parent's id straight into its child.
        /// </summary>
        static int Save(Common.Record record)
        {
            record.CreatedBy = "setup";
            General.SaveRecord(record);
            return (int)record.RecordId.Value;
        }

        /// <summary>
        /// The site's GST that SiteService saves (reference data) is added to, or held
        /// in, the billing of the customer's invoiced week, which keeps the quantities invoiced
        /// when a locked day is edited afterwards.
        /// </summary>
        [Fact]
        public void TheInvoicedBillingTakesTheSitesSavedGstAndKeepsTheInvoicedQuantities()
        {
            string name = "VS" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int org = Save(new Organisation { Name = name });
            int site = Save(new Site { Name = name, OrganisationId = org });
            int department = Save(new Department { Name = name, OrganisationId = org });
            Save(new SiteDepartment { SiteId = site, DepartmentId = department });
            int centre = Save(new Centre { Name = name, CentreTypeId = 3, RosterCentreId = Save(new RosterCentre { Name = name, DepartmentId = department }) });
            Employee employee = new Employee { FirstName = "Ann", LastName = name, SiteId = site, CreatedBy = "setup" };
            EmployeeMethods.SaveRecord(employee);
            // The rows below give the signed-in user a new role with write right on a new
            // component at this site. These are the user, component and site the report is later
            // read with.
            AspUser user = new TimeClockMembershipService().SaveAspUser(new AspUser { UserName = name.ToLower(), Password = "Reef2027!", Email = name + "@example.test", IsApproved = true, OrganisationId = org });
            Hosting.SignIn(name.ToLower());
            int component = Convert.ToInt32(Database.Scalar("insert into Component (Name) values (@p0) returning ComponentId", name));
            object role = Database.Scalar("insert into aspnet_Roles (ApplicationId, RoleName, LoweredRoleName) select ApplicationId, @p0, lower(@p0) from aspnet_Applications limit 1 returning RoleId", name);
            Database.Scalar("insert into RoleComponentPermission (RoleId, ComponentId, WriteRight) values (@p0, @p1, true)", role, component);
            Database.Scalar("insert into UserRoleAuth (UserId, RoleId, SiteId) values (@p0, @p1, @p2)", user.UserId, role, site);

            CustomerService customers = new CustomerService();
            int customer = (int)customers.SaveCustomer(new Customer { OrganisationId = org, Name = name, CreatedBy = "mgr" }).RecordId;
            List<Service> services = new List<Service>
            {
                new Service { OrganisationId = org, CustomerId = customer, CentreId = centre, Name = "Common areas", Rate = 12.5m },
                new Service { OrganisationId = org, CustomerId = customer, CentreId = centre, Name = "Windows", Rate = 40m, RateIsGstInclusive = true }
            };
            customers.SaveService(services, "mgr");
            // Each service gets one day of work on Monday at its own rate; 10 - 7 * i gives
            // quantity 10 to the first service and 3 to the second.
            List<Productivity> work = services.Select((s, i) => new Productivity { SiteId = site, CentreId = centre, EmployeeId = (int)employee.RecordId, ServiceId = (int)s.RecordId, Date = Monday, Rate = s.Rate, Quantity = 10 - 7 * i }).ToList();
            customers.SaveProductivityList(work);
            // The GST of 10 percent starts before the worked week, so it applies to Monday.
            new SiteService().SaveSiteMetaData(new List<SiteMetaData> { new SiteMetaData { SiteId = site, MetaDataTypeId = (int)MetaDataType.Values.GSTPercent, DateStart = new DateTime(2014, 1, 1), Value = 10, CurrentUser = "mgr" } });

            // Invoicing the week fixes the quantities the invoiced report reads; the first
            // quantity is then raised from 10 to 12.
            new TimeClockDataService().SaveInvoice(Monday, "mgr", null, org, site, customer, new List<int> { centre }, Sunday);
            work[0].Quantity = 12;
            customers.SaveProductivityList(work.Take(1).ToList());

            List<ServiceReportItem> invoiced = customers.ListServiceReportItem(user.UserId, component, site, null, customer, Monday, Sunday, true);
            // Per row: quantity, total, GST and total with GST. The first service is GST
            // exclusive: 10 x 12.5 = 125, plus 10 percent is 12.5, giving 137.5. The second is GST
            // inclusive: 3 x 40 = 120 already holds the tax, so 120 / 1.1 = 109.09 before GST and
            // 10.91 of GST.
            Assert.Equal(new[] { 10m, 125m, 12.5m, 137.5m, 3m, 109.09m, 10.91m, 120m },
                invoiced.SelectMany(r => new[] { r.Quantity, r.Total, r.GST, r.TotalIncGST }));
            // With the invoiced flag false, the same report shows the edited quantity of 12.
            Assert.Equal(12, customers.ListServiceReportItem(user.UserId, component, site, null, customer, Monday, Sunday, false)[0].Quantity);
        }
    }
}
