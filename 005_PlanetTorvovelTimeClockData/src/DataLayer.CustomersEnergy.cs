using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Npgsql;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Customers, services and productivity, invoices, sales, sales people and customer profiles,
    /// function rooms and banquets, housekeeping rooms, energy and guest feedback.
    /// </summary>
    public partial class DataLayer
    {
        #region Shared parts

        /// <summary>
        /// True when the user (@userId) may see the site for the component (@componentId): one of
        /// the user's authorisations whose role has a permission on the component covers the site
        /// itself, a group holding it or its whole organisation, or the user holds such a role by
        /// membership in the site's organisation.
        /// </summary>
        static string UserSeesSite(string siteColumn)
        {
            // The site column is pasted into the SQL as text, so callers pass a column reference
            // or parameter name such as "p.SiteId" or "@siteId", and must bind @userId and
            // @componentId themselves. Joining Site to the user's row means an unknown user or
            // site makes the whole test false. The role-membership branch counts only when the
            // user's organisation equals the site's organisation. Example: a user authorised on a
            // site group that holds site 7, whose role has a permission on component 12, sees rows
            // of site 7 when @componentId is 12.
            return @"exists (select 1 from Site us join aspnet_Users uu on uu.UserId = @userId
                      where us.SiteID = " + siteColumn + @"
                        and (exists (select 1 from UserRoleAuth ua
                                     join RoleComponentPermission up on up.RoleId = ua.RoleId and up.ComponentId = @componentId
                                     where ua.UserId = uu.UserId
                                       and (ua.SiteId = us.SiteID
                                            or ua.SiteGroupId in (select SiteGroupId from SiteGroupSite where SiteId = us.SiteID)
                                            or (ua.WholeOrg and uu.OrganisationId = us.OrganisationID)))
                             or exists (select 1 from aspnet_UsersInRoles ur
                                        join RoleComponentPermission up on up.RoleId = ur.RoleId and up.ComponentId = @componentId
                                        where ur.UserId = uu.UserId and uu.OrganisationId = us.OrganisationID)))";
        }

        /// <summary>The centres of the site: those of the departments the site has.</summary>
        const string CentreOfSite =
            @"exists (select 1 from RosterCentre src join SiteDepartment ssd on ssd.DepartmentId = src.DepartmentId
                      where src.RosterCentreId = c.RosterCentreId and ssd.SiteId = @siteId)";

        /// <summary>The period number of a date for @periodType (PeriodType): day of the year, week, month, quarter or year.</summary>
        static string PeriodOf(string date)
        {
            // The caller must bind @periodType and pass an expression that yields a date or
            // timestamp, which is pasted three-to-five times into the case. Values 1, 2, 4 and 5
            // pick day of year, week, quarter and year; anything else, including 3 and null, falls
            // through to the month. The cast to integer lets the result be grouped on and compared
            // between the CTEs that use it, for example a date in the fourth month gives 4 under
            // any period type that falls through to month.
            return "(case @periodType when 1 then extract(doy from " + date + ") when 2 then extract(week from " + date + ")"
                + " when 4 then extract(quarter from " + date + ") when 5 then extract(year from " + date + ")"
                + " else extract(month from " + date + ") end)::integer";
        }

        /// <summary>The date_trunc unit of a date group type (PeriodType numbering).</summary>
        static string DateGroupUnit(int dateGroupType)
        {
            // The returned word is bound as @unit and used both by date_trunc and, in
            // ListEmsSalesTotalAtSubCentre, as '1 ' || @unit to build an interval, so it must stay
            // a valid PostgreSQL unit name. Example: Monthly gives "month", so a bucket runs from
            // the first of a month to the day before the next first.
            switch (dateGroupType)
            {
                case (int)PeriodType.Weekly: return "week";
                case (int)PeriodType.Monthly: return "month";
                case (int)PeriodType.Quarterly: return "quarter";
                case (int)PeriodType.Annually: return "year";
                // Daily and any number not matched above both land here, so an unknown group type
                // yields per-day totals instead of an error.
                default: return "day";
            }
        }

        #endregion

        #region Customers

        /// <summary>
        /// CanDelete is true only when no SiteCustomer, Service or Invoice row names the customer.
        /// The text ends with a space after the alias so callers can append their own where clause
        /// directly.
        /// </summary>
        const string CustomerQuery =
            @"select c.*, not exists (select 1 from SiteCustomer sc where sc.CustomerId = c.CustomerID)
                          and not exists (select 1 from Service s where s.CustomerID = c.CustomerID)
                          and not exists (select 1 from Invoice i where i.CustomerID = c.CustomerID) as CanDelete
              from Customer c ";

        public Customer GetCustomer(int organisationId, int customerId)
        {
            // Tying the customer id to the organisation means an id belonging to another
            // organisation matches no row.
            return Read(CustomerQuery + "where c.OrganisationID = @organisationId and c.CustomerID = @customerId",
                Factory.PopulateCustomer, P("organisationId", organisationId), P("customerId", customerId));
        }

        /// <summary>
        /// The organisation's customers linked to the site (to any site without one), and with
        /// includeUnlinked also those linked to no site.
        /// </summary>
        public List<Customer> ListCustomer(int organisationId, int? siteId, int? customerId, bool includeLegacy, bool includeUnlinked)
        {
            // A null site matches customers linked to any site; with a site, a customer linked
            // only elsewhere is left out. includeUnlinked adds customers with no SiteCustomer row
            // at all, and a null IsLegacy counts as not legacy. Example: site 3 with
            // includeUnlinked returns customers linked to site 3 plus those linked nowhere, but
            // not one linked only to site 4.
            return ReadList<Customer>(CustomerQuery +
                @"where c.OrganisationID = @organisationId
                    and (@customerId is null or c.CustomerID = @customerId)
                    and (@includeLegacy or not coalesce(c.IsLegacy, false))
                    and (exists (select 1 from SiteCustomer sc where sc.CustomerId = c.CustomerID and (@siteId is null or sc.SiteId = @siteId))
                         or (@includeUnlinked and not exists (select 1 from SiteCustomer sc where sc.CustomerId = c.CustomerID)))
                  order by c.Name",
                Factory.PopulateCustomerList,
                P("organisationId", organisationId), P("siteId", siteId), P("customerId", customerId),
                P("includeLegacy", includeLegacy), P("includeUnlinked", includeUnlinked));
        }

        /// <summary>The centres that the customer's services belong to.</summary>
        public List<int?> ListCustomerAssociation(int? customerId, int? centreId)
        {
            // Here the customer test has no null escape, so a null customerId compares with "="
            // null and returns an empty list. Distinct keeps one id when several services share a
            // centre, and null centres are excluded, so the list holds no nulls although its type
            // allows them.
            return Read(
                @"select distinct s.CentreId from Service s
                  where s.CustomerID = @customerId and s.CentreId is not null and (@centreId is null or s.CentreId = @centreId)
                  order by s.CentreId",
                reader =>
                {
                    // The list is filled in the query's order, ascending centre id.
                    List<int?> ids = new List<int?>();
                    while (reader.Read())
                    {
                        // Each row carries one column, the centre id, converted with ToNInt.
                        ids.Add(reader[0].ToNInt());
                    }
                    return ids;
                },
                P("customerId", customerId), P("centreId", centreId));
        }

        public List<SiteCustomer> ListSiteCustomer(int organisationId, int? siteId, int? customerId)
        {
            // The join to Customer is there only to restrict by organisation and to sort each
            // site's links by customer name.
            return ReadList<SiteCustomer>(
                @"select sc.* from SiteCustomer sc join Customer c on c.CustomerID = sc.CustomerId
                  where c.OrganisationID = @organisationId and (@siteId is null or sc.SiteId = @siteId)
                    and (@customerId is null or sc.CustomerId = @customerId)
                  order by sc.SiteId, c.Name",
                Factory.PopulateSiteCustomerList, P("organisationId", organisationId), P("siteId", siteId), P("customerId", customerId));
        }

        public void DeleteSiteCustomer(int siteCustomerId)
        {
            // Removing the link changes what ListCustomer returns for that site and can turn the
            // customer's CanDelete true; an unknown id deletes nothing.
            Execute("delete from SiteCustomer where SiteCustomerId = @siteCustomerId", P("siteCustomerId", siteCustomerId));
        }

        /// <summary>The customers still in use, by name.</summary>
        public List<CustomerServiceEntity> ListCustomerServiceEntity()
        {
            // No organisation filter is applied, so the names come from every organisation; a null
            // IsLegacy counts as in use.
            return ReadList<CustomerServiceEntity>(
                "select CustomerID, Name from Customer where not coalesce(IsLegacy, false) order by Name",
                Factory.PopulateCustomerServiceEntityList);
        }

        #endregion

        #region Services and productivity

        const string ServiceFilter =
            @"(@organisationId is null or s.OrganisationID = @organisationId)
              and (@customerId is null or s.CustomerID = @customerId)
              and (@serviceId is null or s.ServiceID = @serviceId)
              and (@includeLegacy or not coalesce(s.IsLegacy, false))";

        public List<Service> ListService(int? organisationId, int? customerId, int? serviceId, int? centreId, bool includeLegacy)
        {
            // A null centreId keeps services at every centre as well as those with no centre; with
            // a centre, only that centre's services remain.
            return ReadList<Service>(
                "select s.* from Service s where " + ServiceFilter + " and (@centreId is null or s.CentreId = @centreId) order by s.DisplayIndex, s.Name",
                Factory.PopulateServiceList,
                P("organisationId", organisationId), P("customerId", customerId), P("serviceId", serviceId), P("centreId", centreId),
                P("includeLegacy", includeLegacy));
        }

        public List<Service> ListServiceByCentreIds(int? organisationId, int? customerId, int? serviceId, string centreIds, bool includeLegacy)
        {
            // The ids are matched with any(@centreIds), so the parameter must arrive as an array;
            // when it is null every service passes, including those with no centre.
            return ReadList<Service>(
                "select s.* from Service s where " + ServiceFilter + " and (@centreIds is null or s.CentreId = any(@centreIds)) order by s.DisplayIndex, s.Name",
                Factory.PopulateServiceList,
                P("organisationId", organisationId), P("customerId", customerId), P("serviceId", serviceId), Ids("centreIds", centreIds),
                P("includeLegacy", includeLegacy));
        }

        /// <summary>
        /// Productivity filtered by what is given; the department centre is the roster centre of
        /// the row's centre, and a week ending takes the seven days up to it.
        /// </summary>
        public List<Productivity> ListProductivity(int? productivityId, int? siteId, int? departmentCentreId, int? centreId, int? employeeId, int? serviceId, DateTime? date, DateTime? dateWeekEnding)
        {
            // The left join to Centre keeps rows without a centre unless departmentCentreId is
            // given, where a missing centre fails the test. Dates are compared as dates, so time
            // of day is ignored. The week window runs from six days before the week ending through
            // that day, seven days inclusive; date and dateWeekEnding may both be given, and a row
            // must then meet both.
            return ReadList<Productivity>(
                @"select p.* from Productivity p left join Centre c on c.CentreId = p.CentreId
                  where (@productivityId is null or p.ProductivityID = @productivityId)
                    and (@siteId is null or p.SiteId = @siteId)
                    and (@departmentCentreId is null or c.RosterCentreId = @departmentCentreId)
                    and (@centreId is null or p.CentreId = @centreId)
                    and (@employeeId is null or p.EmployeeId = @employeeId)
                    and (@serviceId is null or p.ServiceId = @serviceId)
                    and (@date is null or p.Date::date = @date::date)
                    and (@dateWeekEnding is null or p.Date::date between @dateWeekEnding::date - 6 and @dateWeekEnding::date)
                  order by p.Date, p.EmployeeId, p.ProductivityID",
                Factory.FillProductivityList,
                P("productivityId", productivityId), P("siteId", siteId), P("departmentCentreId", departmentCentreId), P("centreId", centreId),
                P("employeeId", employeeId), P("serviceId", serviceId), P("date", date), P("dateWeekEnding", dateWeekEnding));
        }

        /// <summary>Every employee's productivity on the customer's services in the week.</summary>
        public List<Productivity> ListProductivityAllEmployees(int? productivityId, int? siteId, int? departmentCentreId, int? centreId, int? customerId, int? serviceId, DateTime? dateWeekEnding)
        {
            // No employee filter is applied, so all employees' rows come back. The left join to
            // Service keeps rows without a service unless customerId is given, which then drops
            // them since their customer is null.
            return ReadList<Productivity>(
                @"select p.* from Productivity p
                  left join Centre c on c.CentreId = p.CentreId
                  left join Service s on s.ServiceID = p.ServiceId
                  where (@productivityId is null or p.ProductivityID = @productivityId)
                    and (@siteId is null or p.SiteId = @siteId)
                    and (@departmentCentreId is null or c.RosterCentreId = @departmentCentreId)
                    and (@centreId is null or p.CentreId = @centreId)
                    and (@customerId is null or s.CustomerID = @customerId)
                    and (@serviceId is null or p.ServiceId = @serviceId)
                    and (@dateWeekEnding is null or p.Date::date between @dateWeekEnding::date - 6 and @dateWeekEnding::date)
                  order by p.Date, p.EmployeeId, p.ProductivityID",
                Factory.FillProductivityList,
                P("productivityId", productivityId), P("siteId", siteId), P("departmentCentreId", departmentCentreId), P("centreId", centreId),
                P("customerId", customerId), P("serviceId", serviceId), P("dateWeekEnding", dateWeekEnding));
        }

        /// <summary>The productivity at the site's centres in the period, for a user who may see the site.</summary>
        public List<Productivity> ListProductivityAllEmployeesForProductivityReport(int siteId, DateTime startDate, DateTime endDate, Guid userId, int componentId, string centreIds)
        {
            // Both dates are required and inclusive by day. Because the permission test runs
            // against each row's site, which must equal @siteId, a user who may not see the site
            // gets an empty list rather than an error. A null centre list keeps every centre.
            return ReadList<Productivity>(
                @"select p.* from Productivity p
                  where p.SiteId = @siteId and p.Date::date between @startDate::date and @endDate::date
                    and (@centreIds is null or p.CentreId = any(@centreIds))
                    and " + UserSeesSite("p.SiteId") + @"
                  order by p.Date, p.EmployeeId, p.ProductivityID",
                Factory.FillProductivityList,
                P("siteId", siteId), P("startDate", startDate), P("endDate", endDate), P("userId", userId), P("componentId", componentId),
                Ids("centreIds", centreIds));
        }

        /// <summary>
        /// The customer's productivity totalled by centre, service and day: the quantity of all
        /// employees together.
        /// </summary>
        public List<Productivity> ListProductivityByCustomer(int? siteId, int? departmentCentreId, int? centreId, DateTime? dateofService, int? customerId)
        {
            // Rows are grouped on the full Date value, so entries of one day with different times
            // stay in separate rows. EmployeeID is a typed null so the mapper gets the usual
            // columns. Quantity is summed; the other columns only pick one value by min or max.
            // The inner join to Service drops rows without a service. Example: two employees doing
            // 5 and 7 of one service at one centre at the same time give one row of 12, carrying
            // the lower ProductivityID.
            return ReadList<Productivity>(
                @"select min(p.ProductivityID) as ProductivityID, p.SiteId, p.CentreId, null::integer as EmployeeID, p.ServiceId, p.Date,
                         max(p.Rate) as Rate, sum(p.Quantity) as Quantity, max(p.InvoiceId) as InvoiceID, max(p.DateExported) as DateExported,
                         min(p.DateCreated) as DateCreated, max(p.DateUpdated) as DateUpdated, min(p.CreatedBy) as CreatedBy, max(p.UpdatedBy) as UpdatedBy
                  from Productivity p
                  join Service s on s.ServiceID = p.ServiceId
                  left join Centre c on c.CentreId = p.CentreId
                  where (@siteId is null or p.SiteId = @siteId)
                    and (@departmentCentreId is null or c.RosterCentreId = @departmentCentreId)
                    and (@centreId is null or p.CentreId = @centreId)
                    and (@dateofService is null or p.Date::date = @dateofService::date)
                    and (@customerId is null or s.CustomerID = @customerId)
                  group by p.SiteId, p.CentreId, p.ServiceId, p.Date
                  order by p.Date, p.CentreId, p.ServiceId",
                Factory.FillProductivityList,
                P("siteId", siteId), P("departmentCentreId", departmentCentreId), P("centreId", centreId), P("dateofService", dateofService),
                P("customerId", customerId));
        }

        public List<ProductivityLock> ListProductivityLock(int? productivityLockId, int? siteId, int? centreId, int? customerId, DateTime? dateWeekEnding)
        {
            // The same seven-day window as productivity is used, so a lock found here covers the
            // days that ListProductivity returns for that week ending.
            return ReadList<ProductivityLock>(
                @"select l.* from ProductivityLock l
                  where (@productivityLockId is null or l.ProductivityLockID = @productivityLockId)
                    and (@siteId is null or l.SiteId = @siteId)
                    and (@centreId is null or l.CentreId = @centreId)
                    and (@customerId is null or l.CustomerId = @customerId)
                    and (@dateWeekEnding is null or l.Date::date between @dateWeekEnding::date - 6 and @dateWeekEnding::date)
                  order by l.Date, l.CentreId",
                Factory.FillProductivityLockList,
                P("productivityLockId", productivityLockId), P("siteId", siteId), P("centreId", centreId), P("customerId", customerId),
                P("dateWeekEnding", dateWeekEnding));
        }

        /// <summary>The centres with productivity at the site on the customer's services in the period.</summary>
        public List<Centre> ListCentreProductivity(int? siteId, int? customerId, DateTime? startDate, DateTime? endDate)
        {
            // Each centre appears once however many rows it has, because the test is an exists. A
            // null start or end leaves that side of the range open.
            return ReadList<Centre>(
                @"select c.* from Centre c
                  where exists (select 1 from Productivity p join Service s on s.ServiceID = p.ServiceId
                                where p.CentreId = c.CentreId and (@siteId is null or p.SiteId = @siteId)
                                  and (@customerId is null or s.CustomerID = @customerId)
                                  and (@startDate is null or p.Date::date >= @startDate::date)
                                  and (@endDate is null or p.Date::date <= @endDate::date))
                  order by c.DisplayIndex, c.Name",
                Factory.PopulateCentreList, P("siteId", siteId), P("customerId", customerId), P("startDate", startDate), P("endDate", endDate));
        }

        /// <summary>
        /// The billing of the period by site, centre, customer and service: the quantities done
        /// (or, with invoiced, those on invoices not credited) at the service's rate, with the GST
        /// that the site's GST percentage at the period's end adds or, for a GST-inclusive rate,
        /// holds.
        /// </summary>
        public List<ServiceReportItem> ListServiceReportItem(Guid userId, int componentId, int siteId, string centreIds, int? customerId, DateTime startDate, DateTime endDate, bool invoiced)
        {
            // Only one half of the item CTE yields rows: productivity when not invoiced, else
            // lines of invoices not credited. Amount uses the service's current rate, not any rate
            // stored on the row. GST is the latest GSTPercent value starting by the period's end,
            // undated values used only when no dated one qualifies, and 0 when none exists.
            // Example at 10 percent, 10 units at 11: inclusive gives Total 100, GST 10,
            // TotalIncGST 110; exclusive gives 110, 11 and 121. Each figure is rounded to two
            // places separately.
            return ReadList<ServiceReportItem>(
                @"with item as (
                      select p.SiteId, p.CentreId, p.ServiceId, p.Quantity from Productivity p
                      where not @invoiced and p.SiteId = @siteId and p.Date::date between @startDate::date and @endDate::date
                      union all
                      select i.SiteId, d.CentreId, d.ServiceId, d.Quantity from InvoiceDetail d join Invoice i on i.InvoiceID = d.InvoiceId
                      where @invoiced and not coalesce(i.IsCredited, false) and i.SiteId = @siteId
                        and d.Date::date between @startDate::date and @endDate::date),
                  line as (
                      select x.SiteId, x.CentreId, x.ServiceId, sum(x.Quantity) as Quantity, sum(x.Quantity) * s.Rate as Amount,
                             coalesce(s.RateIsGstInclusive, false) as Inclusive,
                             coalesce((select m.Value from SiteMetaData m where m.SiteId = x.SiteId and m.MetaDataTypeId = @gstType
                                         and (m.DateStart is null or m.DateStart::date <= @endDate::date)
                                       order by m.DateStart desc nulls last limit 1), 0) as Gst
                      from item x join Service s on s.ServiceID = x.ServiceId
                      where (@centreIds is null or x.CentreId = any(@centreIds)) and (@customerId is null or s.CustomerID = @customerId)
                      group by x.SiteId, x.CentreId, x.ServiceId, s.Rate, s.RateIsGstInclusive)
                  select l.SiteId as SiteID, si.Name as Site, l.Quantity,
                         round(case when l.Inclusive then l.Amount / (1 + l.Gst / 100) else l.Amount end, 2) as Total,
                         round(case when l.Inclusive then l.Amount - l.Amount / (1 + l.Gst / 100) else l.Amount * l.Gst / 100 end, 2) as GST,
                         round(case when l.Inclusive then l.Amount else l.Amount * (1 + l.Gst / 100) end, 2) as TotalIncGST,
                         s.ServiceID, s.Name as Service, s.Rate, s.DisplayIndex, l.CentreId as CentreID, c.Name as CentreName,
                         cu.CustomerID, cu.Name as Customer, cu.BusinessName,
                         concat_ws(', ', ci.Address, ci.City, ci.State, ci.Postcode) as Address
                  from line l
                  join Site si on si.SiteID = l.SiteId
                  join Service s on s.ServiceID = l.ServiceId
                  left join Centre c on c.CentreId = l.CentreId
                  left join Customer cu on cu.CustomerID = s.CustomerID
                  left join ContactInformation ci on ci.ContactInformationID = cu.ContactInformationId
                  where " + UserSeesSite("l.SiteId") + @"
                  order by cu.Name, c.Name, s.DisplayIndex, s.Name",
                Factory.PopulateServiceReportItemList,
                P("userId", userId), P("componentId", componentId), P("siteId", siteId), Ids("centreIds", centreIds), P("customerId", customerId),
                P("startDate", startDate), P("endDate", endDate), P("invoiced", invoiced), P("gstType", (int)MetaDataType.Values.GSTPercent));
        }

        /// <summary>
        /// Each employee's day at each of the site's centres: the hours of the time card shifts
        /// worked at the centre's sub-centres and what they cost (hours at the shift's rate plus
        /// its loading), against the productivity done there: the quantity, its value, the target
        /// hours that the services' time allowances give, and the minutes over or under them.
        /// No on-cost is kept, so Oncost is 0.
        /// </summary>
        public List<ProductivityReport> ListProductivityReport(Guid userId, int componentId, int siteId, string centreIds, DateTime startDate, DateTime endDate)
        {
            // Hours come from the shift's start and end in seconds over 3600; open shifts are
            // skipped and a shift counts wholly on the day it started, at its sub-centre's centre,
            // for employees of the site. Cost is hours times rate plus loading per shift;
            // HourlyRate is averaged. The day CTE unions both sides so a day with shifts but no
            // productivity, or the reverse, still appears with zeros. Example: 7.5 hours and 15
            // rooms allowed 30 minutes each give Target_Hrs 7.5, Variance_Min 0 and MinPerRoom 30;
            // MinPerRoom is 0 when nothing was done.
            return ReadList<ProductivityReport>(
                @"with shift as (
                      select tc.EmployeeID, sc.CentreId, ts.DateShiftStarted::date as Day,
                             sum(extract(epoch from ts.DateShiftEnded - ts.DateShiftStarted) / 3600) as Hours,
                             avg(ts.HourlyRate) as HourlyRate, sum(coalesce(ts.Loading, 0)) as Loading,
                             sum(extract(epoch from ts.DateShiftEnded - ts.DateShiftStarted) / 3600 * coalesce(ts.HourlyRate, 0) + coalesce(ts.Loading, 0)) as Cost
                      from TimeCardShift ts
                      join TimeCard tc on tc.TimeCardID = ts.TimeCardID
                      join SubCentre sc on sc.SubCentreId = ts.SubCentreID
                      join Employee e on e.EmployeeID = tc.EmployeeID
                      where e.SiteID = @siteId and ts.DateShiftEnded is not null
                        and ts.DateShiftStarted::date between @startDate::date and @endDate::date
                        and (@centreIds is null or sc.CentreId = any(@centreIds))
                      group by tc.EmployeeID, sc.CentreId, ts.DateShiftStarted::date),
                  work as (
                      select p.EmployeeId, p.CentreId, p.Date::date as Day, sum(p.Quantity) as Quantity, sum(p.Quantity * p.Rate) as Revenue,
                             sum(p.Quantity * coalesce(s.TimeAllows, 0)) as TargetMinutes
                      from Productivity p left join Service s on s.ServiceID = p.ServiceId
                      where p.SiteId = @siteId and p.Date::date between @startDate::date and @endDate::date
                        and (@centreIds is null or p.CentreId = any(@centreIds))
                      group by p.EmployeeId, p.CentreId, p.Date::date),
                  day as (select EmployeeID, CentreId, Day from shift union select EmployeeId, CentreId, Day from work)
                  select si.SiteID, si.Name as Site, k.CentreId as CentreID, c.Name as CentreName, k.EmployeeID, e.LastName, e.FirstName,
                         coalesce(sh.Hours, 0) as Hours, coalesce(sh.HourlyRate, 0) as HourlyRate, coalesce(sh.Loading, 0) as Loading,
                         0 as Oncost, coalesce(sh.Cost, 0) as Total, coalesce(w.Revenue, 0) as EmployeeRevenue, coalesce(w.Quantity, 0) as Quantity,
                         coalesce(w.TargetMinutes, 0) / 60.0 as Target_Hrs,
                         coalesce(w.TargetMinutes, 0) - coalesce(sh.Hours, 0) * 60 as Variance_Min,
                         case when coalesce(w.Quantity, 0) = 0 then 0 else coalesce(sh.Hours, 0) * 60 / w.Quantity end as MinPerRoom,
                         k.Day as DateOfShift
                  from day k
                  join Site si on si.SiteID = @siteId
                  join Employee e on e.EmployeeID = k.EmployeeID
                  left join Centre c on c.CentreId = k.CentreId
                  left join shift sh on sh.EmployeeID = k.EmployeeID and sh.CentreId = k.CentreId and sh.Day = k.Day
                  left join work w on w.EmployeeId = k.EmployeeID and w.CentreId = k.CentreId and w.Day = k.Day
                  where " + UserSeesSite("si.SiteID") + @"
                  order by c.Name, e.LastName, e.FirstName, k.Day",
                Factory.PopulateProductivityReportList,
                P("userId", userId), P("componentId", componentId), P("siteId", siteId), Ids("centreIds", centreIds),
                P("startDate", startDate), P("endDate", endDate));
        }

        #endregion

        #region Invoices

        const string InvoiceFilter =
            @"(@invoiceId is null or i.InvoiceID = @invoiceId)
              and (@siteId is null or i.SiteId = @siteId)
              and (@customerId is null or i.CustomerID = @customerId)
              and (@isCredited is null or coalesce(i.IsCredited, false) = @isCredited)";

        const string InvoiceDetailFilter =
            @"(@centreId is null or d.CentreId = @centreId)
              and (@date is null or d.Date::date = @date::date)
              and (@dateWeekEnding is null or d.Date::date between @dateWeekEnding::date - 6 and @dateWeekEnding::date)";

        /// <summary>The invoices, those with a line at the centre and on the date or in the week where one is given.</summary>
        public List<Invoice> ListInvoice(int? invoiceId, int? siteId, int? customerId, int? centreId, DateTime? date, DateTime? dateWeekEnding, bool? isCredited)
        {
            // The line test only runs when a centre, date or week is given; without them invoices
            // pass on their header alone, including those with no lines. With them, one matching
            // line is enough and the invoice still appears once, because the test is an exists.
            return ReadList<Invoice>(
                "select i.* from Invoice i where " + InvoiceFilter + @"
                   and ((@centreId is null and @date is null and @dateWeekEnding is null)
                        or exists (select 1 from InvoiceDetail d where d.InvoiceId = i.InvoiceID and " + InvoiceDetailFilter + @"))
                 order by i.DateOfInvoice, i.InvoiceID",
                Factory.FillInvoiceList,
                P("invoiceId", invoiceId), P("siteId", siteId), P("customerId", customerId), P("centreId", centreId), P("date", date),
                P("dateWeekEnding", dateWeekEnding), P("isCredited", isCredited));
        }

        /// <summary>The lines of the invoices that match, where the line is at the centre and on the date or in the week.</summary>
        public List<InvoiceDetail> ListInvoiceDetail(int? invoiceId, int? siteId, int? customerId, int? centreId, DateTime? date, DateTime? dateWeekEnding, bool? isCredited)
        {
            // Both filters apply directly to the joined rows, so a line is returned only when its
            // own invoice passes the header tests and the line itself passes the centre and date
            // tests.
            return ReadList<InvoiceDetail>(
                "select d.* from InvoiceDetail d join Invoice i on i.InvoiceID = d.InvoiceId where " + InvoiceFilter + " and " + InvoiceDetailFilter + @"
                 order by d.InvoiceId, d.Date, d.InvoiceDetailId",
                Factory.FillInvoiceDetailList,
                P("invoiceId", invoiceId), P("siteId", siteId), P("customerId", customerId), P("centreId", centreId), P("date", date),
                P("dateWeekEnding", dateWeekEnding), P("isCredited", isCredited));
        }

        #endregion

        #region Sales

        /// <summary>The day rows of the period @dateStart to @dateEnd.</summary>
        const string SaleDays = "s.DateOfSaleStart::date = s.DateOfSaleEnd::date and s.DateOfSaleStart::date between @dateStart::date and @dateEnd::date";

        /// <summary>The day rows of a period; without @getFinancials only the totals the users entered.</summary>
        const string SaleRows = SaleDays + " and (@getFinancials or s.TotalTypeID in (1, 2))";

        /// <summary>
        /// The rows of a sale query summed over the period into one Sale a centre or sub-centre; with
        /// @getRange (grouped by day as well) one a day, dated that day.
        /// </summary>
        const string SaleTotals =
            @"select min(s.SaleID) as SaleID, s.SiteID, s.CentreID, s.SubCentreID,
                     case when @getRange then min(s.DateOfSaleStart) else @dateStart::timestamp end as DateOfSaleStart,
                     case when @getRange then max(s.DateOfSaleEnd) else @dateEnd::timestamp end as DateOfSaleEnd,
                     sum(s.Quantity) as Quantity,
                     case when sum(s.Quantity) <> 0 then sum(s.UserTotal) / sum(s.Quantity) else max(s.CostPerItem) end as CostPerItem,
                     sum(s.UserTotal) as UserTotal, sum(s.Total) as Total, min(s.TotalTypeID) as TotalTypeID,
                     min(s.DateCreated) as DateCreated, max(s.DateUpdated) as DateUpdated, min(s.CreatedBy) as CreatedBy, max(s.UpdatedBy) as UpdatedBy
              from Sale s ";

        public Sale GetSale(long saleId, int siteId)
        {
            // Requiring the site as well means a sale id from another site matches nothing.
            return Read("select * from Sale where SaleID = @saleId and SiteID = @siteId", Factory.Sale, P("saleId", saleId), P("siteId", siteId));
        }

        /// <summary>The sale entered for exactly that period at the centre, or at its sub-centre where one is given.</summary>
        public Sale GetSaleByCentre(int siteId, int centreId, int? subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // "is not distinct from" lets a null subCentreId match the centre-level row, whose
            // SubCentreID is null, where "=" would match nothing. Both start and end must fall on
            // exactly those days, so a row spanning a different period is not found. When
            // duplicates exist the lowest SaleID wins.
            return Read(
                @"select * from Sale where SiteID = @siteId and CentreID = @centreId and SubCentreID is not distinct from @subCentreId
                    and DateOfSaleStart::date = @dateStart::date and DateOfSaleEnd::date = @dateEnd::date
                  order by SaleID limit 1",
                Factory.Sale, P("siteId", siteId), P("centreId", centreId), P("subCentreId", subCentreId),
                P("dateStart", currentDateStart), P("dateEnd", currentDateEnd));
        }

        public Sale GetSaleBySubCentre(int siteId, int subCentreId, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // The sub-centre id alone identifies the row, so no centre is needed; the same
            // exact-period and lowest-id rules as GetSaleByCentre apply.
            return Read(
                @"select * from Sale where SiteID = @siteId and SubCentreID = @subCentreId
                    and DateOfSaleStart::date = @dateStart::date and DateOfSaleEnd::date = @dateEnd::date
                  order by SaleID limit 1",
                Factory.Sale, P("siteId", siteId), P("subCentreId", subCentreId), P("dateStart", currentDateStart), P("dateEnd", currentDateEnd));
        }

        /// <summary>The quantity and value of the listed sub-centres' day sales in the period (zero when none).</summary>
        public Sale GetSaleTotal(int siteId, int centreId, string subCentres, DateTime currentDateStart, DateTime currentDateEnd)
        {
            // Only single-day rows inside the period count, so a row spanning several days is
            // ignored. Total here is the summed UserTotal, not the Total column. A null list makes
            // any() match nothing and gives zeros, as does an empty period.
            return Read(
                @"select coalesce(sum(s.Quantity), 0) as Quantity, coalesce(sum(s.UserTotal), 0) as Total from Sale s
                  where s.SiteID = @siteId and s.CentreID = @centreId and s.SubCentreID = any(@subCentres) and " + SaleDays,
                Factory.TotalSale, P("siteId", siteId), P("centreId", centreId), Ids("subCentres", subCentres),
                P("dateStart", currentDateStart), P("dateEnd", currentDateEnd));
        }

        /// <summary>
        /// The value of the site's day sales in the period at the centres of departments of the
        /// budget type: the centre-level sales, and with centreLevelOnly false also the sub-centre
        /// sales of centres that have no centre-level sale then.
        /// </summary>
        public double GetSiteSales(int siteId, DateTime dateStart, DateTime dateEnd, bool centreLevelOnly, int budgetTypeId)
        {
            // A centre-level row always counts. A sub-centre row counts only with centreLevelOnly
            // false and only when its centre has no centre-level day row anywhere in the period, a
            // test over the whole period rather than day by day. Example: a centre with a
            // centre-level row on one day and sub-centre rows on six others counts only that one
            // row. The coalesce keeps the conversion away from null.
            return Convert.ToDouble(Scalar(
                @"select coalesce(sum(s.UserTotal), 0) from Sale s
                  join Centre c on c.CentreId = s.CentreID
                  join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  join Department d on d.DepartmentID = rc.DepartmentId
                  where s.SiteID = @siteId and d.BudgetTypeID = @budgetTypeId and " + SaleDays + @"
                    and (s.SubCentreID is null
                         or (not @centreLevelOnly
                             and not exists (select 1 from Sale cs where cs.SiteID = s.SiteID and cs.CentreID = s.CentreID and cs.SubCentreID is null
                                             and cs.DateOfSaleStart::date = cs.DateOfSaleEnd::date
                                             and cs.DateOfSaleStart::date between @dateStart::date and @dateEnd::date)))",
                P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("centreLevelOnly", centreLevelOnly), P("budgetTypeId", budgetTypeId)));
        }

        /// <summary>The centre-level sales of the roster centre's centres, one total a centre (with getRange one a day).</summary>
        public List<Sale> ListSale(int siteId, int rosterCentreId, DateTime dateStart, DateTime dateEnd, bool getRange, bool getFinancials)
        {
            // SaleTotals also needs @getRange, @dateStart and @dateEnd. With getRange false the
            // grouping case is null for every row, giving one total per centre dated with the
            // period's ends; with it true there is one group per day. The "5" sorts by the fifth
            // select column, DateOfSaleStart. Example: three days of 10, 20 and 30 items worth
            // 100, 200 and 300 give Quantity 60 and CostPerItem 10; a zero quantity keeps the
            // largest stored CostPerItem.
            return ReadList<Sale>(SaleTotals +
                @"join Centre c on c.CentreId = s.CentreID
                  where s.SiteID = @siteId and c.RosterCentreId = @rosterCentreId and s.SubCentreID is null and " + SaleRows + @"
                  group by s.SiteID, s.CentreID, s.SubCentreID, case when @getRange then s.DateOfSaleStart::date end order by s.CentreID, 5",
                Factory.FillSaleList, P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("getRange", getRange), P("getFinancials", getFinancials));
        }

        /// <summary>The sub-centre sales of the centre, one total a sub-centre (with getRange one a day).</summary>
        public List<Sale> ListSaleBySubCentre(int siteId, int centreId, DateTime dateStart, DateTime dateEnd, bool getRange, bool getFinancials)
        {
            // Same totals as ListSale but over the centre's sub-centre rows, grouped per
            // sub-centre and, with getRange, per day.
            return ReadList<Sale>(SaleTotals +
                @"where s.SiteID = @siteId and s.CentreID = @centreId and s.SubCentreID is not null and " + SaleRows + @"
                  group by s.SiteID, s.CentreID, s.SubCentreID, case when @getRange then s.DateOfSaleStart::date end order by s.SubCentreID, 5",
                Factory.FillSaleList, P("siteId", siteId), P("centreId", centreId), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("getRange", getRange), P("getFinancials", getFinancials));
        }

        /// <summary>
        /// Sale totals of the period: a total for each centre of the roster centre (centre-level
        /// sales), or for each sub-centre of the centre (of the listed ones, where listed).
        /// </summary>
        public List<NamedSale> ListSalesTotal2(int siteId, int? rosterCentreId, int? centreId, string subCentreIDList, DateTime dateOfSaleStart, DateTime dateOfSaleEnd, bool getFinancials)
        {
            // getRange is bound false only because SaleTotals refers to it, so there is never a
            // day grouping here. The roster centre filter keeps centre-level rows and the centre
            // filter keeps sub-centre rows, so the two exclude each other and only one should be
            // given; with neither, both kinds of row for the site come back. A null sub-centre
            // list keeps them all.
            return ReadList<NamedSale>(SaleTotals +
                @"join Centre c on c.CentreId = s.CentreID
                  where s.SiteID = @siteId and " + SaleDays + @" and (@getFinancials or s.TotalTypeID in (1, 2))
                    and (@rosterCentreId is null or (c.RosterCentreId = @rosterCentreId and s.SubCentreID is null))
                    and (@centreId is null or (s.CentreID = @centreId and s.SubCentreID is not null))
                    and (@subCentreIds is null or s.SubCentreID = any(@subCentreIds))
                  group by s.SiteID, s.CentreID, s.SubCentreID order by s.CentreID, s.SubCentreID",
                Factory.FillSalesTotalList, P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("centreId", centreId),
                Ids("subCentreIds", subCentreIDList), P("dateStart", dateOfSaleStart), P("dateEnd", dateOfSaleEnd), P("getFinancials", getFinancials),
                P("getRange", false));
        }

        /// <summary>The listed centres' centre-level sales day by day, by transaction type (of the listed ones, where listed).</summary>
        public IEnumerable<NamedSale> ListSalesTotalAtCentre(int siteId, string centreIdList, DateTime dateStart, DateTime dateEnd, bool getRange, bool getFinancials, string transactionTypeIds)
        {
            // Rows are grouped by centre, day and transaction type, and the day is truncated to
            // midnight. Unlike SaleTotals, CostPerItem is null, not a stored value, when the
            // summed quantity is zero. The financial switch comes through SaleRows, and a null
            // type list keeps every transaction type.
            return ReadList<NamedSale>(
                @"select min(s.SaleID) as SaleID, s.SiteID, s.CentreID, null::integer as SubCentreID,
                         s.DateOfSaleStart::date::timestamp as DateOfSaleStart, max(s.DateOfSaleEnd) as DateOfSaleEnd,
                         sum(s.Quantity) as Quantity, sum(s.UserTotal) / nullif(sum(s.Quantity), 0) as CostPerItem, sum(s.UserTotal) as UserTotal,
                         s.TransactionTypeId
                  from Sale s
                  where s.SiteID = @siteId and s.CentreID = any(@centreIds) and s.SubCentreID is null and " + SaleRows + @"
                    and (@transactionTypeIds is null or s.TransactionTypeId = any(@transactionTypeIds))
                  group by s.SiteID, s.CentreID, s.DateOfSaleStart::date, s.TransactionTypeId
                  order by s.CentreID, 5",
                Factory.FillSalesTotalList, P("siteId", siteId), Ids("centreIds", centreIdList), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("getRange", getRange), P("getFinancials", getFinancials), Ids("transactionTypeIds", transactionTypeIds));
        }

        /// <summary>The listed sub-centres' sales day by day, by transaction type (of the listed ones, where listed).</summary>
        public IEnumerable<NamedSale> ListSalesTotalAtSubCentre(int siteId, string subCentreIdList, DateTime dateStart, DateTime dateEnd, string transactionTypeIds)
        {
            // SaleDays is used rather than SaleRows, so every total type is included here whatever
            // the caller wants for financials; grouping is by sub-centre, day and transaction
            // type, and a null type list keeps all types.
            return ReadList<NamedSale>(
                @"select min(s.SaleID) as SaleID, s.SiteID, s.CentreID, s.SubCentreID,
                         s.DateOfSaleStart::date::timestamp as DateOfSaleStart, max(s.DateOfSaleEnd) as DateOfSaleEnd,
                         sum(s.Quantity) as Quantity, sum(s.UserTotal) / nullif(sum(s.Quantity), 0) as CostPerItem, sum(s.UserTotal) as UserTotal,
                         s.TransactionTypeId
                  from Sale s
                  where s.SiteID = @siteId and s.SubCentreID = any(@subCentreIds) and " + SaleDays + @"
                    and (@transactionTypeIds is null or s.TransactionTypeId = any(@transactionTypeIds))
                  group by s.SiteID, s.CentreID, s.SubCentreID, s.DateOfSaleStart::date, s.TransactionTypeId
                  order by s.SubCentreID, 5",
                Factory.FillSalesTotalList, P("siteId", siteId), Ids("subCentreIds", subCentreIdList), P("dateStart", dateStart), P("dateEnd", dateEnd),
                Ids("transactionTypeIds", transactionTypeIds));
        }

        /// <summary>
        /// Spreads a sales total over the days of the period: each day's row at the centre (or
        /// sub-centre) takes the daily quantity and value, existing day rows being updated.
        /// </summary>
        public void SaveSalesTotal(int siteId, int centreId, int? subCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd, double quantityAvg, double costPerItem, double totalAvg, int totalTypeId, string updatedBy)
        {
            // One command holds two statements: the update rewrites existing day rows of the
            // period, then the insert adds a row for each day of generate_series that still has
            // none. Every day gets the same quantity and value as passed, in both UserTotal and
            // Total, so callers supply the daily figure. Example: a seven-day period with rows on
            // two days updates two and inserts five. Rows spanning several days are neither
            // updated nor counted as present, and a start after the end changes nothing.
            Execute(
                @"update Sale s set Quantity = @quantity, CostPerItem = @costPerItem, UserTotal = @total, Total = @total, TotalTypeID = @totalTypeId,
                         DateUpdated = localtimestamp, UpdatedBy = @updatedBy
                  where s.SiteID = @siteId and s.CentreID = @centreId and s.SubCentreID is not distinct from @subCentreId and " + SaleDays + @";
                  insert into Sale (SiteID, CentreID, SubCentreID, DateOfSaleStart, DateOfSaleEnd, Quantity, CostPerItem, UserTotal, Total, TotalTypeID, DateCreated, CreatedBy)
                  select @siteId, @centreId, @subCentreId, d, d, @quantity, @costPerItem, @total, @total, @totalTypeId, localtimestamp, @updatedBy
                  from generate_series(@dateStart::date::timestamp, @dateEnd::date::timestamp, interval '1 day') d
                  where not exists (select 1 from Sale s where s.SiteID = @siteId and s.CentreID = @centreId and s.SubCentreID is not distinct from @subCentreId
                                    and s.DateOfSaleStart::date = d::date and s.DateOfSaleEnd::date = d::date)",
                P("siteId", siteId), P("centreId", centreId), P("subCentreId", subCentreId), P("dateStart", dateOfSaleStart), P("dateEnd", dateOfSaleEnd),
                P("quantity", quantityAvg), P("costPerItem", costPerItem), P("total", totalAvg), P("totalTypeId", totalTypeId), P("updatedBy", updatedBy));
        }

        /// <summary>Deletes the centre's (or sub-centre's) sales that lie within the period.</summary>
        public void DeleteSales(int siteId, int centreId, int? subCentreId, DateTime dateOfSaleStart, DateTime dateOfSaleEnd)
        {
            // Rows lying wholly inside the period go, multi-day ones included; a row crossing
            // either end is kept. A null subCentreId deletes only centre-level rows.
            Execute(
                @"delete from Sale where SiteID = @siteId and CentreID = @centreId and SubCentreID is not distinct from @subCentreId
                    and DateOfSaleStart::date >= @dateStart::date and DateOfSaleEnd::date <= @dateEnd::date",
                P("siteId", siteId), P("centreId", centreId), P("subCentreId", subCentreId), P("dateStart", dateOfSaleStart), P("dateEnd", dateOfSaleEnd));
        }

        #endregion

        #region Sales people and customer profiles

        /// <summary>The employees who sell: those a profile is given to, who call on profiles or who forecast sales.</summary>
        const string SalesPeople =
            @"(select SalesPersonId from Profile where SalesPersonId is not null
               union select EmployeeId from ProfileActivity where EmployeeId is not null
               union select EmployeeId from SalesPersonForecast where EmployeeId is not null)";

        /// <summary>
        /// The stays at the organisation's sites (@organisationId, null for any; @siteId, null for
        /// all), each given to the profile that @priorityType (PriorityType) puts first: the agent
        /// (1), the company (2), or either, the agent (3) or the company (4) first, where a stay
        /// with neither goes to no profile (ProfileId null, the others).
        /// </summary>
        const string AttributedSales =
            @"sale as (
                  select x.* from (
                      select ps.SiteId, ps.Date, ps.BookDate, ps.RoomNights, ps.AccomRevenue, ps.TotalRevenue, ps.AgentProfileId, ps.CompanyProfileId,
                             case @priorityType when 1 then ps.AgentProfileId when 2 then ps.CompanyProfileId
                                                when 3 then coalesce(ps.AgentProfileId, ps.CompanyProfileId)
                                                else coalesce(ps.CompanyProfileId, ps.AgentProfileId) end as ProfileId
                      from ProfileSale ps join Site ss on ss.SiteID = ps.SiteId
                      where (@organisationId is null or ss.OrganisationID = @organisationId) and (@siteId is null or ps.SiteId = @siteId)) x
                  where x.ProfileId is not null or @priorityType in (3, 4))";

        /// <summary>The latest activity with the profile at the organisation's sites (@organisationId, @siteId) as la.</summary>
        const string LatestActivity =
            @"left join lateral (select a.Activity, a.ActivityDate, a.ClearedDate, a.NextActivityDate
                                 from ProfileActivity a join Site sa on sa.SiteID = a.SiteId
                                 where a.ProfileId = p.ProfileId and (@organisationId is null or sa.OrganisationID = @organisationId)
                                   and (@siteId is null or a.SiteId = @siteId)
                                 order by a.ActivityDate desc nulls last, a.ProfileActivityId desc limit 1) la on true
              left join NextActivitySetup nas on nas.Classification = p.Classification ";

        /// <summary>The next activity: the one the latest activity set, else the classification's interval after it.</summary>
        const string NextActivity =
            "case when la.ActivityDate is not null then coalesce(la.NextActivityDate, la.ActivityDate + make_interval(days => nas.NextMeetingDuration)) end";

        /// <summary>
        /// Expects an Employee joined as sp by a left join; stays with no profile and profiles
        /// without a sales person both read "Unassigned", and a missing first or last name is
        /// skipped by concat_ws.
        /// </summary>
        const string SalesPersonName =
            "case when sp.EmployeeID is null then 'Unassigned' else concat_ws(' ', sp.FirstName, sp.LastName) end";

        /// <summary>The employees that sell, with the sites they work at; with selectSalesPersonWithSaleOnly only those whose profiles have stays.</summary>
        public List<SalesPerson> ListSalesPerson(bool selectSalesPersonWithSaleOnly)
        {
            // The union in SalesPeople removes duplicate ids, so each employee appears once with
            // their own site. With withSaleOnly, an employee qualifies when any stay names a
            // profile given to them as company or agent, whatever priority a report would use. "2"
            // sorts by display name.
            return ReadList<SalesPerson>(
                @"select e.EmployeeID as SalesPersonId, concat_ws(' ', e.FirstName, e.LastName) as SalesPersonDisplayName, e.SiteID as SiteId
                  from Employee e
                  where e.EmployeeID in " + SalesPeople + @" and not coalesce(e.IsLegacy, false)
                    and (not @withSaleOnly or exists (select 1 from ProfileSale ps join Profile p on p.ProfileId in (ps.CompanyProfileId, ps.AgentProfileId)
                                                      where p.SalesPersonId = e.EmployeeID))
                  order by 2",
                Factory.PopulateSalesPersonList, P("withSaleOnly", selectSalesPersonWithSaleOnly));
        }

        /// <summary>
        /// The organisation's users who administer it (an authorisation over the whole
        /// organisation) or sell (at the site, where one is given).
        /// </summary>
        public List<AspUser> ListOrgAdminAndSalesPerson(int orgId, int? siteId)
        {
            // Each user's employee row is the lateral pick ordered by IsLegacy then newest id, so
            // a non-legacy row wins, and a null IsLegacy sorts after both. The organisation comes
            // from the user, else the employee's site. DepartmentId is that of the employee's
            // latest rate; the roster centre and centre are typed nulls. A user with no employee
            // row still qualifies through a whole-organisation authorisation.
            return ReadList<AspUser>(
                @"select u.ApplicationId, u.UserId, m.Password, m.PasswordFormat, m.PasswordSalt, m.MobilePIN, m.Email, m.LoweredEmail,
                         m.PasswordQuestion, m.PasswordAnswer, m.IsApproved, m.IsLockedOut, m.CreateDate, m.LastLoginDate,
                         m.LastPasswordChangedDate, m.LastLockoutDate, m.FailedPasswordAttemptCount, m.FailedPasswordAttemptWindowStart,
                         m.FailedPasswordAnswerAttemptCount, m.FailedPasswordAnswerAttemptWindowStart, m.Comment, u.UserName,
                         u.LoweredUserName, u.MobileAlias, u.IsAnonymous, u.LastActivityDate, e.EmployeeID as EmployeeId, e.FirstName,
                         e.LastName, u.OrganisationId, e.SiteID as SiteId, rate.DepartmentId, null::integer as RosterCentreId, null::integer as CentreId
                  from aspnet_Users u
                  join aspnet_Membership m on m.UserId = u.UserId
                  left join lateral (select * from Employee where UserID = u.UserId order by IsLegacy, EmployeeID desc limit 1) e on true
                  left join Site s on s.SiteID = e.SiteID
                  left join lateral (select DepartmentId from EmployeeRate where EmployeeId = e.EmployeeID
                                     order by EmployeeRateId desc limit 1) rate on true
                  where coalesce(u.OrganisationId, s.OrganisationID) = @orgId
                    and (exists (select 1 from UserRoleAuth a where a.UserId = u.UserId and a.WholeOrg)
                         or (e.EmployeeID in " + SalesPeople + @" and (@siteId is null or e.SiteID = @siteId)))
                  order by u.UserName",
                Factory.FillAspUserList, P("orgId", orgId), P("siteId", siteId));
        }

        /// <summary>
        /// Each sales person's room nights and revenue at the site in the period, the stays being
        /// given to profiles by the priority; stays of profiles without a sales person go to an
        /// unassigned row.
        /// </summary>
        public List<SalesPersonStatistics> SelectSalesPersonStatistics(int siteId, DateTime startDate, DateTime endDate, PriorityType reportType)
        {
            // organisationId is bound as a typed null only because AttributedSales refers to it,
            // which turns the organisation test off. The date range is applied to the attributed
            // stays here. Stays with no profile, kept only under priorities 3 and 4, and profiles
            // without a sales person group under a null id and read "Unassigned".
            return ReadList<SalesPersonStatistics>(
                "with " + AttributedSales + @"
                 select p.SalesPersonId, " + SalesPersonName + @" as SalesPersonDisplayName,
                        sum(x.RoomNights) as RoomSold, sum(x.AccomRevenue) as AccomRevenue, sum(x.TotalRevenue) as TotalRevenue
                 from sale x
                 left join Profile p on p.ProfileId = x.ProfileId
                 left join Employee sp on sp.EmployeeID = p.SalesPersonId
                 where x.Date::date between @startDate::date and @endDate::date
                 group by p.SalesPersonId, sp.EmployeeID, sp.FirstName, sp.LastName
                 order by 2",
                Factory.PopulateSalesPersonStatisticsList,
                P("organisationId", (int?)null), P("siteId", (int?)siteId), P("priorityType", reportType), P("startDate", startDate), P("endDate", endDate));
        }

        /// <summary>
        /// A sales person's room nights and accommodation revenue by period, from the stays of the
        /// profiles given to them, beside their forecast at the site.
        /// </summary>
        public List<SalesBySalesPerson> SelectSalesPersonActualsVsOther(int organisationId, int siteId, DateTime dateStart, DateTime dateEnd, PriorityType priorityType, PeriodType periodType, int salesPersonId)
        {
            // Actuals are the stays of profiles given to this sales person; the forecast is their
            // SalesPersonForecast rows at the organisation and site, valued as RoomCount times
            // Rate, used for both forecast revenues. The full join on year and period keeps
            // periods present on only one side, with zeros for the other. Example under months:
            // stays only in month 4 and forecast only in month 5 give two rows. Period is returned
            // as text but sorted as a number.
            return ReadList<SalesBySalesPerson>(
                "with " + AttributedSales + @",
                 actual as (
                     select extract(year from x.Date)::integer as Year, " + PeriodOf("x.Date") + @" as Period,
                            sum(x.RoomNights) as RoomNights, sum(x.AccomRevenue) as AccomRevenue, sum(x.TotalRevenue) as TotalRevenue
                     from sale x join Profile p on p.ProfileId = x.ProfileId
                     where p.SalesPersonId = @salesPersonId and x.Date::date between @dateStart::date and @dateEnd::date
                     group by 1, 2),
                 forecast as (
                     select extract(year from f.Date)::integer as Year, " + PeriodOf("f.Date") + @" as Period,
                            sum(f.RoomCount) as RoomNights, sum(f.RoomCount * f.Rate) as Revenue
                     from SalesPersonForecast f
                     where f.OrganisationId = @organisationId and f.SiteId = @siteId and f.EmployeeId = @salesPersonId
                       and f.Date::date between @dateStart::date and @dateEnd::date
                     group by 1, 2)
                 select Period::text as Period, Year, coalesce(a.RoomNights, 0) as RoomNights, coalesce(a.AccomRevenue, 0) as AccomRevenue, coalesce(a.TotalRevenue, 0) as TotalRevenue,
                        coalesce(f.RoomNights, 0) as ForecastRoomNights, coalesce(f.Revenue, 0) as ForecastAccomRevenue,
                        coalesce(f.Revenue, 0) as ForecastTotalRevenue
                 from actual a full join forecast f using (Year, Period)
                 order by Year, Period::integer",
                Factory.PopulateSalesBySalesPersonList,
                P("organisationId", (int?)organisationId), P("siteId", (int?)siteId), P("priorityType", priorityType), P("periodType", periodType),
                P("dateStart", dateStart), P("dateEnd", dateEnd), P("salesPersonId", salesPersonId));
        }

        /// <summary>
        /// Each customer's room nights and revenue by period: this period's, the same period a
        /// year before (at this year's period) and the budget; stays given to profiles by the
        /// priority, the others in one row of no customer.
        /// </summary>
        public List<CustomerSalesByPeriod> SelectCustomerSalesByPeriod(int organisationId, int? siteId, DateTime dateStart, DateTime dateEnd, PriorityType priorityType, PeriodType periodType, int? salesPersonId, int? customerId, bool? isOthersOrUnAssigned)
        {
            // last takes the same range a year earlier and adds one to its year, so its rows share
            // keys with this year's periods. Budgets are limited to the profile type under
            // priorities 1 and 2. Joins on "is not distinct from" let the null profile of
            // unattributed stays match its own figures; it comes out as 0 "Others", and a profile
            // without a parent is its own master. PeriodIndex numbers each distinct year and
            // period from 1. A salesPersonId of -1 selects stays with no sales person, and
            // isOthersOrUnAssigned true keeps only those.
            return ReadList<CustomerSalesByPeriod>(
                "with " + AttributedSales + @",
                 cur as (select x.ProfileId, extract(year from x.Date)::integer as Year, " + PeriodOf("x.Date") + @" as Period,
                                sum(x.RoomNights) as RoomNights, sum(x.AccomRevenue) as AccomRevenue, sum(x.TotalRevenue) as TotalRevenue
                         from sale x where x.Date::date between @dateStart::date and @dateEnd::date group by 1, 2, 3),
                 last as (select x.ProfileId, extract(year from x.Date)::integer + 1 as Year, " + PeriodOf("x.Date") + @" as Period,
                                 sum(x.RoomNights) as RoomNights, sum(x.AccomRevenue) as AccomRevenue, sum(x.TotalRevenue) as TotalRevenue
                          from sale x where x.Date::date between (@dateStart - interval '1 year')::date and (@dateEnd - interval '1 year')::date
                          group by 1, 2, 3),
                 budget as (select b.ProfileId, extract(year from b.Date)::integer as Year, " + PeriodOf("b.Date") + @" as Period,
                                   sum(b.RoomNights) as RoomNights, sum(b.AccomRevenue) as AccomRevenue, sum(b.TotalRevenue) as TotalRevenue
                            from ProfileBudget b join Site sb on sb.SiteID = b.SiteId join Profile bp on bp.ProfileId = b.ProfileId
                            where sb.OrganisationID = @organisationId and (@siteId is null or b.SiteId = @siteId)
                              and b.Date::date between @dateStart::date and @dateEnd::date
                              and (@priorityType not in (1, 2) or bp.ProfileTypeId = @priorityType)
                            group by 1, 2, 3),
                 k as (select ProfileId, Year, Period from cur union select ProfileId, Year, Period from last
                       union select ProfileId, Year, Period from budget)
                 select coalesce(k.ProfileId, 0) as CustomerId, coalesce(p.ProfileName, 'Others') as CustomerName,
                        coalesce(m.ProfileId, p.ProfileId, 0) as MasterId, coalesce(m.ProfileName, p.ProfileName, 'Others') as MasterName,
                        k.Period, k.Year,
                        coalesce(c.RoomNights, 0) as RoomNights, coalesce(c.AccomRevenue, 0) as AccomRevenue, coalesce(c.TotalRevenue, 0) as TotalRevenue,
                        coalesce(l.RoomNights, 0) as RoomNightsLast, coalesce(l.AccomRevenue, 0) as AccomRevenueLast, coalesce(l.TotalRevenue, 0) as TotalRevenueLast,
                        coalesce(b.RoomNights, 0) as RoomNightsBudget, coalesce(b.AccomRevenue, 0) as AccomRevenueBudget, coalesce(b.TotalRevenue, 0) as TotalRevenueBudget,
                        dense_rank() over (order by k.Year, k.Period) as PeriodIndex
                 from k
                 left join Profile p on p.ProfileId = k.ProfileId
                 left join Profile m on m.ProfileId = p.ParentProfileId
                 left join cur c on c.ProfileId is not distinct from k.ProfileId and c.Year = k.Year and c.Period = k.Period
                 left join last l on l.ProfileId is not distinct from k.ProfileId and l.Year = k.Year and l.Period = k.Period
                 left join budget b on b.ProfileId is not distinct from k.ProfileId and b.Year = k.Year and b.Period = k.Period
                 where (@customerId is null or k.ProfileId = @customerId)
                   and (@salesPersonId is null or coalesce(p.SalesPersonId, -1) = @salesPersonId)
                   and (@isOthersOrUnAssigned is null or (p.ProfileId is null or p.SalesPersonId is null) = @isOthersOrUnAssigned)
                 order by 2, k.Year, k.Period",
                Factory.PopulateCustomerSalesByPeriodList,
                P("organisationId", (int?)organisationId), P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("priorityType", priorityType), P("periodType", periodType), P("salesPersonId", salesPersonId), P("customerId", customerId),
                P("isOthersOrUnAssigned", isOthersOrUnAssigned));
        }

        /// <summary>
        /// The follow-up list: each customer (profile of the priority's type) that has stays,
        /// budget or activities at the organisation's sites, with this period's, last year's and
        /// the budget's figures, the latest activity and the next one due.
        /// </summary>
        public List<CustomerActivity> ListCustomerActivity(int? orgId, int? siteId, DateTime dateStart, DateTime dateEnd, int priorityType, int? salesPersonId, int? customerId, bool? isUnAssignedOrOthers)
        {
            // total covers every attributed stay at the sites and picks this period's and the
            // previous year's figures with filters, so a profile with stays only outside both
            // windows still qualifies and shows zeros. The extra null row appears only when
            // unattributed stays exist; budgets join on "=", so that row gets none. Budgets here
            // are not limited by profile type. The latest activity is fetched per profile; with no
            // activity the next one due is null, as it also is when no setup exists for the
            // classification and no next date was set.
            return ReadList<CustomerActivity>(
                "with " + AttributedSales + @",
                 total as (
                     select x.ProfileId,
                            sum(x.RoomNights) filter (where x.Date::date between @dateStart::date and @dateEnd::date) as ActualRmNt,
                            sum(x.AccomRevenue) filter (where x.Date::date between @dateStart::date and @dateEnd::date) as ActualAccomRevenue,
                            sum(x.TotalRevenue) filter (where x.Date::date between @dateStart::date and @dateEnd::date) as ActualTotalRevenue,
                            sum(x.RoomNights) filter (where x.Date::date between (@dateStart - interval '1 year')::date and (@dateEnd - interval '1 year')::date) as LastRmNt,
                            sum(x.AccomRevenue) filter (where x.Date::date between (@dateStart - interval '1 year')::date and (@dateEnd - interval '1 year')::date) as LastAccomRevenue,
                            sum(x.TotalRevenue) filter (where x.Date::date between (@dateStart - interval '1 year')::date and (@dateEnd - interval '1 year')::date) as LastTotalRevenue
                     from sale x group by x.ProfileId),
                 budget as (
                     select b.ProfileId, sum(b.RoomNights) as RoomNights, sum(b.AccomRevenue) as AccomRevenue, sum(b.TotalRevenue) as TotalRevenue
                     from ProfileBudget b join Site sb on sb.SiteID = b.SiteId
                     where (@organisationId is null or sb.OrganisationID = @organisationId) and (@siteId is null or b.SiteId = @siteId)
                       and b.Date::date between @dateStart::date and @dateEnd::date
                     group by b.ProfileId),
                 customer as (
                     select p.ProfileId from Profile p
                     where (@priorityType not in (1, 2) or p.ProfileTypeId = @priorityType)
                       and (p.ProfileId in (select ProfileId from total) or p.ProfileId in (select ProfileId from budget)
                            or exists (select 1 from ProfileActivity a join Site sa on sa.SiteID = a.SiteId
                                       where a.ProfileId = p.ProfileId and (@organisationId is null or sa.OrganisationID = @organisationId)
                                         and (@siteId is null or a.SiteId = @siteId)))
                     union all
                     select null where exists (select 1 from total where ProfileId is null))
                 select coalesce(k.ProfileId, 0) as CustomerId, coalesce(p.ProfileName, 'Others') as CustomerName,
                        coalesce(m.ProfileId, p.ProfileId, 0) as MasterId, coalesce(m.ProfileName, p.ProfileName, 'Others') as MasterName,
                        coalesce(p.SalesPersonId, -1) as SalesPersonId, " + SalesPersonName + @" as SalesPersonName,
                        coalesce(t.ActualAccomRevenue, 0) as ActualAccomRevenue, coalesce(t.ActualTotalRevenue, 0) as ActualTotalRevenue,
                        coalesce(t.ActualRmNt, 0) as ActualRmNt, coalesce(t.LastAccomRevenue, 0) as LastAccomRevenue,
                        coalesce(t.LastTotalRevenue, 0) as LastTotalRevenue, coalesce(t.LastRmNt, 0) as LastRmNt,
                        coalesce(b.AccomRevenue, 0) as BudgetAccomRevenue, coalesce(b.TotalRevenue, 0) as BudgetTotalRevenue,
                        coalesce(b.RoomNights, 0) as budgetRmNt,
                        la.Activity as LastActivity, la.ActivityDate as LastActivityDate, la.ClearedDate,
                        " + NextActivity + @" as NextActivityDue, p.Classification as CustomerClassification
                 from customer k
                 left join Profile p on p.ProfileId = k.ProfileId
                 left join Profile m on m.ProfileId = p.ParentProfileId
                 left join Employee sp on sp.EmployeeID = p.SalesPersonId
                 left join total t on t.ProfileId is not distinct from k.ProfileId
                 left join budget b on b.ProfileId = k.ProfileId
                 " + LatestActivity + @"
                 where (@customerId is null or k.ProfileId = @customerId)
                   and (@salesPersonId is null or coalesce(p.SalesPersonId, -1) = @salesPersonId)
                   and (@isUnAssignedOrOthers is null or (p.ProfileId is null or p.SalesPersonId is null) = @isUnAssignedOrOthers)
                 order by 2",
                Factory.FillCustomerActivityList,
                P("organisationId", orgId), P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("priorityType", priorityType),
                P("salesPersonId", salesPersonId), P("customerId", customerId), P("isUnAssignedOrOthers", isUnAssignedOrOthers));
        }

        /// <summary>
        /// The company profiles (of the priority's type) with stays or activities at the
        /// organisation's sites, or given to a sales person who works there: address, map
        /// position, sales person, room nights and revenue of last year and this year to date (by
        /// the database's date), and the last, cleared and next activity.
        /// </summary>
        public List<CompanyProfile> SelectCompanyProfile(int orgId, int? siteId, int? salesPersonId, PriorityType priorityType)
        {
            // Year to date runs from the start of the current year through today by the database's
            // clock, and last year is the whole previous calendar year, so results shift with the
            // database session's date. A profile qualifies when it is in use, of the priority's
            // type under 1 or 2, and has attributed stays, activities at the organisation's sites,
            // or a sales person working at one. Map position is null until a cache row exists, and
            // NumberOfActivity counts activities at those sites.
            return ReadList<CompanyProfile>(
                "with " + AttributedSales + @",
                 total as (
                     select x.ProfileId,
                            sum(x.RoomNights) filter (where x.Date >= date_trunc('year', localtimestamp) and x.Date::date <= localtimestamp::date) as RmNtYTD,
                            sum(x.TotalRevenue) filter (where x.Date >= date_trunc('year', localtimestamp) and x.Date::date <= localtimestamp::date) as TotalRevenueYTD,
                            sum(x.RoomNights) filter (where x.Date >= date_trunc('year', localtimestamp) - interval '1 year' and x.Date < date_trunc('year', localtimestamp)) as RmNtLast,
                            sum(x.TotalRevenue) filter (where x.Date >= date_trunc('year', localtimestamp) - interval '1 year' and x.Date < date_trunc('year', localtimestamp)) as TotalRevenueLast
                     from sale x where x.ProfileId is not null group by x.ProfileId)
                 select p.ProfileId as CompanyId, p.ProfileName as CompanyName, p.ParentProfileId, m.ProfileName as ParentProfileName,
                        p.Address1, p.Address2, p.City, p.Region, p.Country, p.Telephone, p.Fax, pt.Name as ProfileType, p.Classification,
                        (select count(*) from ProfileActivity a join Site sa on sa.SiteID = a.SiteId
                         where a.ProfileId = p.ProfileId and sa.OrganisationID = @organisationId and (@siteId is null or a.SiteId = @siteId)) as NumberOfActivity,
                        g.latitude as Latitude, g.longitude as Longitude,
                        coalesce(p.SalesPersonId, -1) as SalesPersonId, " + SalesPersonName + @" as SalesPersonName,
                        coalesce(t.RmNtLast, 0) as RmNtLast, coalesce(t.TotalRevenueLast, 0) as TotalRevenueLast,
                        coalesce(t.RmNtYTD, 0) as RmNtYTD, coalesce(t.TotalRevenueYTD, 0) as TotalRevenueYTD,
                        la.ActivityDate as LastActivityDate, la.ClearedDate, " + NextActivity + @" as NextActivityDate
                 from Profile p
                 left join Profile m on m.ProfileId = p.ParentProfileId
                 left join ProfileType pt on pt.ProfileTypeId = p.ProfileTypeId
                 left join CustomerOrdinateCache g on g.ProfileId = p.ProfileId
                 left join Employee sp on sp.EmployeeID = p.SalesPersonId
                 left join total t on t.ProfileId = p.ProfileId
                 " + LatestActivity + @"
                 where not coalesce(p.IsLegacy, false)
                   and (@priorityType not in (1, 2) or p.ProfileTypeId = @priorityType)
                   and (t.ProfileId is not null
                        or exists (select 1 from ProfileActivity a join Site sa on sa.SiteID = a.SiteId
                                   where a.ProfileId = p.ProfileId and sa.OrganisationID = @organisationId and (@siteId is null or a.SiteId = @siteId))
                        or exists (select 1 from Site ss where ss.SiteID = sp.SiteID and ss.OrganisationID = @organisationId
                                   and (@siteId is null or ss.SiteID = @siteId)))
                   and (@salesPersonId is null or coalesce(p.SalesPersonId, -1) = @salesPersonId)
                 order by p.ProfileName",
                Factory.CompanyProfileList,
                P("organisationId", (int?)orgId), P("siteId", siteId), P("salesPersonId", salesPersonId), P("priorityType", priorityType));
        }

        /// <summary>
        /// The revenue of the year's stays at the site (all sites without one) by profile and
        /// period, the stays given to profiles by the mode (a PriorityType).
        /// </summary>
        public List<SalesCompanyAgentForecast> ListSalesForecastCompanyAgent(int? siteId, int year, int mode, PeriodType periodType)
        {
            // The organisation is bound null, so stays at every site count when siteId is null.
            // Year filters by the stay's calendar year and is echoed back as a column, and mode is
            // passed in as the priority type. Stays given to no profile group under 0 "Others".
            return ReadList<SalesCompanyAgentForecast>(
                "with " + AttributedSales + @"
                 select coalesce(x.ProfileId, 0) as ProfileId, coalesce(p.ProfileName, 'Others') as CustomerName,
                        " + PeriodOf("x.Date") + @" as Period, @year as Year, sum(x.TotalRevenue) as Sales
                 from sale x left join Profile p on p.ProfileId = x.ProfileId
                 where extract(year from x.Date) = @year
                 group by 1, 2, 3
                 order by 2, 3",
                Factory.PopulateSalesCompanyAgentForecastList,
                P("organisationId", (int?)null), P("siteId", siteId), P("year", year), P("priorityType", mode), P("periodType", periodType));
        }

        public List<SalesForecastType> ListSalesForecastType()
        {
            // Sorted by id, not by name.
            return ReadList<SalesForecastType>("select TypeID, TypeName, Mode from SalesForecastType order by TypeID", Factory.PopulateSalesForecastTypeList);
        }

        public List<SalesForecastSource> ListSalesForecastSource()
        {
            // Sorted by name.
            return ReadList<SalesForecastSource>("select SourceID, SourceName from SalesForecastSource order by SourceName", Factory.PopulateSalesForecastSourceList);
        }

        /// <summary>
        /// The site's stays in the period by the agents (isAgentCompany 1), the companies (2) or
        /// either, the company first (any other); with isHoldings under the name of the holding
        /// (parent) profile.
        /// </summary>
        public List<PerformersSales> ListPerformersSales(int siteId, int isAgentCompany, bool isHoldings, DateTime dateStart, DateTime dateEnd)
        {
            // The inner join on the chosen profile drops stays lacking it: under 1 or 2 those
            // without an agent or a company, otherwise only those with neither. Rate is revenue
            // over room nights, 0 when there are none; 3 nights worth 450 give 150. IsAgent is
            // true when the chosen profile is the agent, which under the either mode means the
            // stay had no company. BookTime keeps the full timestamp and BookDate only its day.
            return ReadList<PerformersSales>(
                @"select ps.SiteId, case when @isHoldings then coalesce(m.ProfileName, p.ProfileName) else p.ProfileName end as Name,
                         ps.Date, ps.BookDate as BookTime, ps.BookDate::date as BookDate, ps.RoomNights as Rmnt, ps.AccomRevenue,
                         case when ps.RoomNights <> 0 then ps.AccomRevenue / ps.RoomNights else 0 end as Rate,
                         p.ProfileId is not distinct from ps.AgentProfileId as IsAgent
                  from ProfileSale ps
                  join Profile p on p.ProfileId = case @isAgentCompany when 1 then ps.AgentProfileId when 2 then ps.CompanyProfileId
                                                                     else coalesce(ps.CompanyProfileId, ps.AgentProfileId) end
                  left join Profile m on m.ProfileId = p.ParentProfileId
                  where ps.SiteId = @siteId and ps.Date::date between @dateStart::date and @dateEnd::date
                  order by ps.Date, 2",
                Factory.PopulatePerformersSalesList,
                P("siteId", siteId), P("isAgentCompany", isAgentCompany), P("isHoldings", isHoldings), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// The forecast of each sales person of the organisation (of the site) in twelve periods
        /// from dateStart (periodType D, W, M, Q or Y; months otherwise): room nights, value and
        /// the rate they give, from the forecasts saved for the site (the organisation's own
        /// without one), or with sitesTotal those of all its sites together.
        /// </summary>
        public List<SalesPersonForecast> ListSalesPersonForecast(int organisationId, int? siteId, DateTime dateStart, string periodType, bool sitesTotal)
        {
            // The step is bound as text and cast to an interval in SQL, so it must stay a valid
            // PostgreSQL interval literal.
            string step;
            // Only the first letter of the trimmed, uppercased type counts, so "week" and "Weekly"
            // both give 'W'; null or empty yields the default character and therefore a month.
            switch ((periodType ?? "").Trim().ToUpperInvariant().FirstOrDefault())
            {
                case 'D': step = "1 day"; break;
                case 'W': step = "1 week"; break;
                case 'Q': step = "3 months"; break;
                // 'A' is taken as a second spelling of a year step.
                case 'Y': case 'A': step = "1 year"; break;
                default: step = "1 month"; break;
            }
            // Twelve groups of five columns are appended to the final select, one group per slot,
            // matching the numbered columns the forecast mapper reads.
            StringBuilder slots = new StringBuilder();
            // The count of twelve must match generate_series(1, 12) in the slot CTE; a larger loop
            // would read slots that never exist and give empty columns.
            for (int i = 1; i <= 12; i++)
            {
                // Each column uses max with a filter on the slot number because there is at most
                // one value row per person and slot, so max just lifts that value into its column.
                // Rate is value over rooms, 0 when there are no rooms, and each slot's own start
                // and end dates travel with every row.
                slots.AppendFormat(
                    @", coalesce(max(v.NbrRoom) filter (where sl.i = {0}), 0) as NbrRoom{0}
                      , case when coalesce(max(v.NbrRoom) filter (where sl.i = {0}), 0) = 0 then 0
                             else max(v.UserTotal) filter (where sl.i = {0}) / max(v.NbrRoom) filter (where sl.i = {0}) end as Rate{0}
                      , coalesce(max(v.UserTotal) filter (where sl.i = {0}), 0) as UserTotal{0}
                      , max(sl.StartDate) filter (where sl.i = {0}) as StartDate{0}
                      , max(sl.EndDate) filter (where sl.i = {0}) as EndDate{0}", i);
            }
            // Slot n starts at dateStart plus n-1 steps and ends the day before the next slot
            // starts; under months, a start on the first gives whole calendar months. Forecast
            // dates are compared with these midnight timestamps, so a row with a time later on the
            // last day falls outside its slot. With sitesTotal, every site-level forecast of the
            // organisation is summed; otherwise only rows for the site, or organisation-level rows
            // when siteId is null. The cross join gives each sales person all twelve slots, with
            // zeros where nothing was forecast.
            return Read(
                @"with slot as (
                      select i, (@dateStart::date + (i - 1) * @step::interval)::timestamp as StartDate,
                             (@dateStart::date + i * @step::interval - interval '1 day')::timestamp as EndDate
                      from generate_series(1, 12) i),
                  person as (
                      select e.EmployeeID, concat_ws(' ', e.FirstName, e.LastName) as Name from Employee e join Site s on s.SiteID = e.SiteID
                      where s.OrganisationID = @organisationId and (@siteId is null or e.SiteID = @siteId) and not coalesce(e.IsLegacy, false)
                        and e.EmployeeID in " + SalesPeople + @"),
                  value as (
                      select f.EmployeeId, sl.i, sum(f.RoomCount) as NbrRoom, sum(f.RoomCount * f.Rate) as UserTotal
                      from SalesPersonForecast f join slot sl on f.Date between sl.StartDate and sl.EndDate
                      where f.OrganisationId = @organisationId
                        and ((@sitesTotal and f.SiteId is not null) or (not @sitesTotal and f.SiteId is not distinct from @siteId))
                      group by f.EmployeeId, sl.i)
                  select p.Name, p.EmployeeID as EmployeeId" + slots + @"
                  from person p cross join slot sl left join value v on v.EmployeeId = p.EmployeeID and v.i = sl.i
                  group by p.EmployeeID, p.Name
                  order by p.Name",
                reader =>
                {
                    List<SalesPersonForecast> list = new List<SalesPersonForecast>();
                    // The mapper is handed siteId along with the reader and fills the list in
                    // place, which is then returned.
                    Factory.PopulateSalesPersonForecastList(list, siteId, reader);
                    return list;
                },
                P("organisationId", organisationId), P("siteId", siteId), P("dateStart", dateStart), P("step", step), P("sitesTotal", sitesTotal));
        }

        /// <summary>Replaces the sales person's forecast on each day of the period with the daily room count and the rate.</summary>
        public void SaveSalesPersonForecast(int organisationId, int? siteId, int employeeId, DateTime startDate, DateTime endDate, decimal roomCount, decimal rate, string currentUser)
        {
            // The delete and the insert run in one command, so the period's days are replaced, not
            // added to. A null siteId targets the organisation-level rows through "is not distinct
            // from". Each day receives the full room count and rate, not a share; saving 10 rooms
            // a day over a week yields seven rows, which ListSalesPersonForecast reads back as 70
            // rooms and 70 times the rate for that week's slot.
            Execute(
                @"delete from SalesPersonForecast where OrganisationId = @organisationId and SiteId is not distinct from @siteId and EmployeeId = @employeeId
                    and Date::date between @startDate::date and @endDate::date;
                  insert into SalesPersonForecast (OrganisationId, SiteId, EmployeeId, Date, RoomCount, Rate, DateCreated, CreatedBy)
                  select @organisationId, @siteId, @employeeId, d, @roomCount, @rate, localtimestamp, @currentUser
                  from generate_series(@startDate::date::timestamp, @endDate::date::timestamp, interval '1 day') d",
                P("organisationId", organisationId), P("siteId", siteId), P("employeeId", employeeId), P("startDate", startDate), P("endDate", endDate),
                P("roomCount", roomCount), P("rate", rate), P("currentUser", currentUser));
        }

        public List<NextActivitySetup> ListNextActivitySetup()
        {
            // NextMeetingDuration is the number of days NextActivity adds to the latest activity
            // date when that activity set no next date.
            return ReadList<NextActivitySetup>(
                "select ClassificationId, Classification, ClassificationText, NextMeetingDuration from NextActivitySetup order by Classification",
                Factory.PopulateNextActivitySetupList);
        }

        /// <summary>Sets the days to the next meeting with a customer of the classification, adding the classification when new.</summary>
        public void SaveNextActivitySetup(string classification, int nextMeetingDurationInDay)
        {
            // The upsert depends on a unique constraint on Classification; DateCreated keeps its
            // first value and only DateUpdated changes on update.
            Execute(
                @"insert into NextActivitySetup (Classification, NextMeetingDuration, DateCreated) values (@classification, @duration, localtimestamp)
                  on conflict (Classification) do update set NextMeetingDuration = excluded.NextMeetingDuration, DateUpdated = localtimestamp",
                P("classification", classification), P("duration", nextMeetingDurationInDay));
        }

        /// <summary>The profiles, by id, type or a part of the name, those in use unless showLegacy.</summary>
        public List<Profile> ListProfiles(int? profileId, int? profileTypeId, string searchText, bool showLegacy)
        {
            // The text is matched anywhere in the profile, first or last name with ilike,
            // case-insensitively; a percent sign or underscore in it acts as a wildcard. A null
            // text skips the search, and a null IsLegacy counts as in use.
            return ReadList<Profile>(
                @"select p.* from Profile p
                  where (@profileId is null or p.ProfileId = @profileId)
                    and (@profileTypeId is null or p.ProfileTypeId = @profileTypeId)
                    and (@searchText is null or p.ProfileName ilike '%' || @searchText || '%' or p.FirstName ilike '%' || @searchText || '%'
                         or p.LastName ilike '%' || @searchText || '%')
                    and (@showLegacy or not coalesce(p.IsLegacy, false))
                  order by p.ProfileName",
                Factory.PopulateProfileList, P("profileId", profileId), P("profileTypeId", profileTypeId), P("searchText", searchText), P("showLegacy", showLegacy));
        }

        /// <summary>The profiles in use that have an address but no map position yet.</summary>
        public List<CustomerOrdinateCache> ListMissingGeocodeProfile()
        {
            // A profile needs at least one address part, and either no cache row or a cache row
            // missing a coordinate. The address joins the present parts with bare commas, skipping
            // nulls; LastUpdatedDate falls back to the cache row's creation date.
            return ReadList<CustomerOrdinateCache>(
                @"select p.ProfileId, g.longitude, g.latitude, coalesce(g.DateUpdated, g.DateCreated) as LastUpdatedDate,
                         concat_ws(',', p.Address1, p.Address2, p.City, p.Region, p.Country) as Address
                  from Profile p left join CustomerOrdinateCache g on g.ProfileId = p.ProfileId
                  where not coalesce(p.IsLegacy, false) and coalesce(p.Address1, p.Address2, p.City, p.Region, p.Country) is not null
                    and (g.ProfileId is null or g.latitude is null or g.longitude is null)
                  order by p.ProfileId",
                Factory.PopulateCustomerOrdinateCacheList);
        }

        /// <summary>The profiles of the property systems, with their room nights, to map onto distribution channels.</summary>
        public List<CompanyDivisionItem> ListCompanyDivision()
        {
            // RoomNights counts stays of every site and date where the profile is company or
            // agent. The key is the historical id when present, else the profile id, as text; the
            // profile type's name fills both type columns, and PmsId is 0 when none is set. The
            // biggest profiles come first.
            return Read(
                @"select coalesce(p.PmsId, 0) as PmsId, p.ProfileName as CompanyName, m.ProfileName as MasterName,
                         concat_ws(', ', p.Address1, p.Address2, p.City, p.Region, p.Country) as Address,
                         pt.Name as PmsProfileType, coalesce(p.HistoricalId, p.ProfileId)::text as PmsProfileKey, pt.Name as CompanyType,
                         (select coalesce(sum(ps.RoomNights), 0) from ProfileSale ps
                          where p.ProfileId in (ps.CompanyProfileId, ps.AgentProfileId)) as RoomNights,
                         pms.Name as PmsSource
                  from Profile p
                  left join Profile m on m.ProfileId = p.ParentProfileId
                  left join ProfileType pt on pt.ProfileTypeId = p.ProfileTypeId
                  left join PMS pms on pms.PMSId = p.PmsId
                  where not coalesce(p.IsLegacy, false)
                  order by RoomNights desc, p.ProfileName",
                reader =>
                {
                    // Columns are read by the names in CompanyDivisionItem.ColumnNames, so those
                    // constants must match the aliases the query gives.
                    List<CompanyDivisionItem> list = new List<CompanyDivisionItem>();
                    while (reader.Read())
                    {
                        // ToInt and Utilities.ToString convert each raw value as it is read, one
                        // item per row in the query's order.
                        list.Add(new CompanyDivisionItem
                        {
                            PmsId = reader[CompanyDivisionItem.ColumnNames.PmsId].ToInt(),
                            Name = Utilities.ToString(reader[CompanyDivisionItem.ColumnNames.Name]),
                            MasterName = Utilities.ToString(reader[CompanyDivisionItem.ColumnNames.MasterName]),
                            Address = Utilities.ToString(reader[CompanyDivisionItem.ColumnNames.Address]),
                            PmsProfileType = Utilities.ToString(reader[CompanyDivisionItem.ColumnNames.PmsProfileType]),
                            PmsProfileKey = Utilities.ToString(reader[CompanyDivisionItem.ColumnNames.PmsProfileKey]),
                            CompanyType = Utilities.ToString(reader[CompanyDivisionItem.ColumnNames.CompanyType]),
                            RoomNights = reader[CompanyDivisionItem.ColumnNames.RoomNights].ToInt(),
                            PmsSource = Utilities.ToString(reader[CompanyDivisionItem.ColumnNames.PmsSource])
                        });
                    }
                    return list;
                });
        }

        #endregion

        #region Function rooms and banquets

        public List<FunctionRoom> ListFunctionRoomDetail(int? siteId)
        {
            // A null site lists every site's function rooms.
            return ReadList<FunctionRoom>("select * from FunctionRoom where @siteId is null or SiteId = @siteId order by Name",
                Factory.PopulateFunctionRoomList, P("siteId", siteId));
        }

        /// <summary>The quotes dated in the period.</summary>
        public List<FunctionQuote> ListFunctionQuote(int? siteId, DateTime dateStart, DateTime dateEnd)
        {
            // Quotes are compared by day, so both ends of the period are included; a null site
            // keeps every site.
            return ReadList<FunctionQuote>(
                @"select * from FunctionQuote where (@siteId is null or SiteId = @siteId) and Date::date between @dateStart::date and @dateEnd::date
                  order by Date, FunctionQuoteId",
                Factory.PopulateFunctionQuoteList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// The site's function bookings in the period, by day, room, company, source, contact and
        /// status: their revenue summed (total = banquet + other) and how many they are.
        /// </summary>
        public List<BanquetReservation> ListBanquetReservationDetail(int siteId, int? subCentreId, DateTime dateStart, DateTime dateEnd, DateTime? bookedDateFrom, string status)
        {
            // Bookings of one day sharing room, company, source, contact and status merge into one
            // row whose Bookings is the count. TotalRevenue counts a null part as zero while the
            // separate sums skip nulls. bookedDateFrom is compared with the full timestamp, not by
            // day, and the order is by day, room, then company.
            return ReadList<BanquetReservation>(
                @"select b.SiteId, b.SubCentreId, sc.Name as SubCentre, b.Date::date::timestamp as Date, b.Company, fr.Name as Room, fr.SquareMetre,
                         b.Source, b.Contact, b.Status, b.StatusString, sum(b.BanquetRevenue) as BanquetRevenue, sum(b.OtherRevenue) as OtherRevenue,
                         sum(coalesce(b.BanquetRevenue, 0) + coalesce(b.OtherRevenue, 0)) as TotalRevenue, min(b.DateBooked) as DateBooked,
                         count(*) as Bookings
                  from BanquetReservation b
                  left join SubCentre sc on sc.SubCentreId = b.SubCentreId
                  left join FunctionRoom fr on fr.FunctionRoomId = b.FunctionRoomId
                  where b.SiteId = @siteId and (@subCentreId is null or b.SubCentreId = @subCentreId)
                    and b.Date::date between @dateStart::date and @dateEnd::date
                    and (@bookedDateFrom is null or b.DateBooked >= @bookedDateFrom)
                    and (@status is null or b.Status = @status)
                  group by b.SiteId, b.SubCentreId, sc.Name, b.Date::date, b.Company, fr.Name, fr.SquareMetre, b.Source, b.Contact, b.Status, b.StatusString
                  order by 4, 6, 5",
                Factory.PopulateBanquetReservationList,
                P("siteId", siteId), P("subCentreId", subCentreId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("bookedDateFrom", bookedDateFrom),
                P("status", status));
        }

        #endregion

        #region Rooms

        /// <summary>The centres whose services carry a time allowance: those whose employees clean rooms.</summary>
        const string RoomAttendantCentre =
            "exists (select 1 from Service rs where rs.CentreId = {0} and rs.TimeAllows > 0 and not coalesce(rs.IsLegacy, false))";

        /// <summary>
        /// EventDate is compared with this by equality, so EventDate must be stored without a time
        /// of day; both SaveEmployeeService and SaveRoomAttendantPriority store a bare date.
        /// </summary>
        const string Today = "localtimestamp::date";

        public List<Room> ListRoom(int siteId, bool includeContracted)
        {
            // A null Contracted counts as not contracted, so such rooms show even without
            // includeContracted.
            return ReadList<Room>(
                "select r.* from Room r where r.SiteId = @siteId and (@includeContracted or not coalesce(r.Contracted, false)) order by r.RoomName",
                Factory.PopulateRoomList, P("siteId", siteId), P("includeContracted", includeContracted));
        }

        /// <summary>The site's rooms that no attendant has on the date, the vacant ones only with showVacant.</summary>
        public List<Room> ListAvailableRoom(int siteId, bool showVacant, DateTime date)
        {
            // A room is taken when any attendant's row on that day carries its name at the site,
            // so rooms are matched by name rather than id. Without showVacant, rooms in Vacant
            // status are dropped, but a room with no status is kept.
            return ReadList<Room>(
                @"select r.* from Room r
                  where r.SiteId = @siteId and (@showVacant or r.RoomStatusId is distinct from @vacant)
                    and not exists (select 1 from EmployeeServices es where es.SiteId = r.SiteId and es.RoomNumber = r.RoomName
                                    and es.EventDate::date = @date::date)
                  order by r.RoomName",
                Factory.PopulateRoomList, P("siteId", siteId), P("showVacant", showVacant), P("date", date), P("vacant", (int)RoomStatus.Values.Vacant));
        }

        /// <summary>
        /// The rooms an attendant of the centre can be given on the date: those nobody has yet,
        /// each with the centre's service that its status (and type) needs by default; the rooms
        /// that prefer the attendant first, then by room (sortType 1) or dirty rooms first by room
        /// type (2).
        /// </summary>
        public List<Room> ListAvailableRoomForEmployee(int siteId, int centreId, DateTime date, int employeeId, int sortType)
        {
            // The default service must belong to the centre and match the room's status; a default
            // for the room's own type beats the general one, and 0 means none. Rooms preferring
            // the attendant sort first; the coalesce turns the null that "in" gives with empty
            // preference slots into false. Under sortType 2, dirty rooms come next, since false
            // sorts before true, then room type; any other sortType leaves those keys null, so
            // only preference and room name order the list.
            return ReadList<Room>(
                @"select r.*, coalesce(def.ServiceId, 0) as ServiceId
                  from Room r
                  left join lateral (select d.ServiceId from RoomServiceDefault d join Service s on s.ServiceID = d.ServiceId
                                     where d.SiteId = r.SiteId and d.RoomStatusId = r.RoomStatusId and s.CentreId = @centreId
                                       and (d.RoomTypeId is null or d.RoomTypeId = r.RoomTypeId)
                                     order by d.RoomTypeId nulls last limit 1) def on true
                  where r.SiteId = @siteId
                    and not exists (select 1 from EmployeeServices es where es.SiteId = r.SiteId and es.RoomNumber = r.RoomName
                                    and es.EventDate::date = @date::date)
                  order by coalesce(@employeeId in (r.PreferentialEmployeeId, r.PreferentialEmployeeId2, r.PreferentialEmployeeId3), false) desc,
                           case when @sortType = 2 then r.CleanStatusId is distinct from @dirty end,
                           case when @sortType = 2 then r.RoomTypeId end, r.RoomName",
                Factory.PopulateRoomList, P("siteId", siteId), P("centreId", centreId), P("date", date), P("employeeId", employeeId), P("sortType", sortType),
                P("dirty", (int)CleanStatus.Values.Dirty));
        }

        /// <summary>
        /// Gives the room to the attendant today with the service (replacing the attendant's
        /// service there); false when another attendant already has the room today.
        /// </summary>
        public bool SaveEmployeeService(int employeeId, int serviceId, int siteId, string roomNumber, int centreId, string currentUser)
        {
            // The update touches the attendant's own rows for the room today, while the insert
            // runs only when nobody has the room today; the service order is one above the
            // attendant's highest today, or 1 for the first room, so holding orders 1 and 2 gives
            // the new room 3. Both CTEs see the table as it was before the statement. A room held
            // by another attendant matches neither, the count is 0 and false is returned.
            return Convert.ToInt32(Scalar(
                @"with changed as (
                      update EmployeeServices set ServiceId = @serviceId, CentreId = @centreId, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                      where SiteId = @siteId and RoomNumber = @roomNumber and EventDate = " + Today + @" and EmployeeId = @employeeId
                      returning 1),
                  added as (
                      insert into EmployeeServices (EmployeeId, ServiceId, SiteId, CentreId, RoomNumber, EventDate, ServiceOrder, DateCreated, CreatedBy)
                      select @employeeId, @serviceId, @siteId, @centreId, @roomNumber, " + Today + @",
                             coalesce((select max(ServiceOrder) from EmployeeServices
                                       where EmployeeId = @employeeId and SiteId = @siteId and EventDate = " + Today + @"), 0) + 1,
                             localtimestamp, @currentUser
                      where not exists (select 1 from EmployeeServices where SiteId = @siteId and RoomNumber = @roomNumber and EventDate = " + Today + @")
                      returning 1)
                  select (select count(*) from changed) + (select count(*) from added)",
                P("employeeId", employeeId), P("serviceId", serviceId), P("siteId", siteId), P("roomNumber", roomNumber), P("centreId", centreId),
                P("currentUser", currentUser))) > 0;
        }

        /// <summary>The services of the attendant's rooms today (of the room, where one is given), in the attendant's order.</summary>
        public List<Service> ListEmployeeService(int employeeId, int siteId, string roomNumber, int? organisationId, int? centreId, bool includeLegacy)
        {
            // RoomStatus comes from the room with that name at the site and is null when none
            // exists. Rows with no ServiceOrder sort after ordered ones, then by room.
            return ReadList<Service>(
                @"select s.*, r.RoomStatusId as RoomStatus from EmployeeServices es
                  join Service s on s.ServiceID = es.ServiceId
                  left join Room r on r.SiteId = es.SiteId and r.RoomName = es.RoomNumber
                  where es.EmployeeId = @employeeId and es.SiteId = @siteId and es.EventDate = " + Today + @"
                    and (@roomNumber is null or es.RoomNumber = @roomNumber)
                    and (@organisationId is null or s.OrganisationID = @organisationId)
                    and (@centreId is null or es.CentreId = @centreId)
                    and (@includeLegacy or not coalesce(s.IsLegacy, false))
                  order by es.ServiceOrder nulls last, es.RoomNumber",
                Factory.PopulateServiceList,
                P("employeeId", employeeId), P("siteId", siteId), P("roomNumber", roomNumber), P("organisationId", organisationId),
                P("centreId", centreId), P("includeLegacy", includeLegacy));
        }

        /// <summary>Takes the room back from the attendant today (the centre's services there).</summary>
        public void DeleteEmployeeService(int employeeId, int siteId, string roomNumber, int centreId, string currentUser)
        {
            // Only rows of that centre go, so services of other centres in the same room today
            // stay with the attendant.
            Execute(
                @"delete from EmployeeServices where EmployeeId = @employeeId and SiteId = @siteId and RoomNumber = @roomNumber
                    and CentreId = @centreId and EventDate = " + Today,
                P("employeeId", employeeId), P("siteId", siteId), P("roomNumber", roomNumber), P("centreId", centreId));
        }

        /// <summary>The minutes that the services of the attendant's rooms today allow.</summary>
        public int GetServiceTotalMinutes(int employeeId, int siteId)
        {
            // Rooms given on other days do not count; with no rows today the total is 0.
            return Convert.ToInt32(Scalar(
                @"select coalesce(sum(s.TimeAllows), 0) from EmployeeServices es join Service s on s.ServiceID = es.ServiceId
                  where es.EmployeeId = @employeeId and es.SiteId = @siteId and es.EventDate = " + Today,
                P("employeeId", employeeId), P("siteId", siteId)));
        }

        /// <summary>Sets the order of the attendant's service in the room on the day, giving it to them when not yet.</summary>
        public void SaveRoomAttendantPriority(int employeeId, int serviceId, int siteId, string roomNumber, DateTime eventDate, int serviceOrder)
        {
            // The insert runs only when the update changed nothing, so the call sets the order of
            // an existing assignment or creates one. The centre is taken from the service. The day
            // is cut to its date on insert, keeping the equality tests against Today working.
            Execute(
                @"with changed as (
                      update EmployeeServices set ServiceOrder = @serviceOrder, DateUpdated = localtimestamp
                      where EmployeeId = @employeeId and ServiceId = @serviceId and SiteId = @siteId and RoomNumber = @roomNumber
                        and EventDate::date = @eventDate::date
                      returning 1)
                  insert into EmployeeServices (EmployeeId, ServiceId, SiteId, CentreId, RoomNumber, EventDate, ServiceOrder, DateCreated)
                  select @employeeId, @serviceId, @siteId, (select CentreId from Service where ServiceID = @serviceId), @roomNumber, @eventDate::date,
                         @serviceOrder, localtimestamp
                  where not exists (select 1 from changed)",
                P("employeeId", employeeId), P("serviceId", serviceId), P("siteId", siteId), P("roomNumber", roomNumber), P("eventDate", eventDate),
                P("serviceOrder", serviceOrder));
        }

        /// <summary>Marks the room cleaned, and the service done in it today.</summary>
        public void SaveRoomCleanStatus(int roomId, int siteId, int serviceId, string currentUser)
        {
            // The room is found by id and site; its service rows today are found by the room's
            // name, for every attendant holding that service there. An unknown room id makes the
            // name subquery null, and no service row changes.
            Execute(
                @"update Room set CleanStatusId = @cleaned, DateUpdated = localtimestamp, UpdatedBy = @currentUser where RoomId = @roomId and SiteId = @siteId;
                  update EmployeeServices set DateCleaned = localtimestamp, DateUpdated = localtimestamp, UpdatedBy = @currentUser
                  where SiteId = @siteId and ServiceId = @serviceId and EventDate = " + Today + @"
                    and RoomNumber = (select RoomName from Room where RoomId = @roomId)",
                P("roomId", roomId), P("siteId", siteId), P("serviceId", serviceId), P("currentUser", currentUser),
                P("cleaned", (int)CleanStatus.Values.Cleaned));
        }

        /// <summary>Sets the service that rooms of the status (and room type, where one is given) need at the site.</summary>
        public void SaveRoomServiceDefault(int roomStatusId, int serviceId, int siteId, int? roomTypeId, string currentUser)
        {
            // The upsert needs a unique constraint over site, status and room type; UpdatedBy on
            // update takes the incoming CreatedBy, the current user. ListAvailableRoomForEmployee,
            // ListRoomStatus and ListRoomTypeServiceDefault read these defaults.
            Execute(
                @"insert into RoomServiceDefault (SiteId, RoomStatusId, RoomTypeId, ServiceId, DateCreated, CreatedBy)
                  values (@siteId, @roomStatusId, @roomTypeId, @serviceId, localtimestamp, @currentUser)
                  on conflict (SiteId, RoomStatusId, RoomTypeId)
                  do update set ServiceId = excluded.ServiceId, DateUpdated = localtimestamp, UpdatedBy = excluded.CreatedBy",
                P("roomStatusId", roomStatusId), P("serviceId", serviceId), P("siteId", siteId), P("roomTypeId", roomTypeId), P("currentUser", currentUser));
        }

        /// <summary>The room statuses, each with the service its rooms need at the site (0 for none).</summary>
        public List<RoomStatus> ListRoomStatus(int siteId)
        {
            // Only the site-wide default, whose room type is null, is shown for each status;
            // type-specific defaults appear in ListRoomTypeServiceDefault instead.
            return ReadList<RoomStatus>(
                @"select rs.*, coalesce(d.ServiceId, 0) as ServiceId from RoomStatus rs
                  left join RoomServiceDefault d on d.SiteId = @siteId and d.RoomStatusId = rs.RoomStatusId and d.RoomTypeId is null
                  where not coalesce(rs.IsLegacy, false)
                  order by rs.RoomStatusId",
                Factory.PopulateRoomStatusList, P("siteId", siteId));
        }

        /// <summary>The site's room types, each with the service its rooms of the status need (0 for none).</summary>
        public List<RoomType> ListRoomTypeServiceDefault(int siteId, int roomStatusId)
        {
            // Types of the site itself and organisation-wide ones with no site are both listed;
            // the join to Site only supplies the organisation, so an unknown site gives an empty
            // list.
            return ReadList<RoomType>(
                @"select rt.*, coalesce(d.ServiceId, 0) as ServiceId from RoomType rt
                  join Site s on s.SiteID = @siteId
                  left join RoomServiceDefault d on d.SiteId = @siteId and d.RoomStatusId = @roomStatusId and d.RoomTypeId = rt.RoomTypeId
                  where (rt.SiteId = @siteId or (rt.SiteId is null and rt.OrganisationId = s.OrganisationID)) and not coalesce(rt.IsLegacy, false)
                  order by rt.Name",
                Factory.PopulateRoomTypeList, P("siteId", siteId), P("roomStatusId", roomStatusId));
        }

        /// <summary>The organisation's room types (of its sites), of the site where one is given.</summary>
        public List<RoomType> ListRoomType(int orgId, int? siteId, int? roomTypeId, bool loadLegacy)
        {
            // With a site given, organisation-wide types drop out, because their null SiteId fails
            // the site test.
            return ReadList<RoomType>(
                @"select rt.* from RoomType rt
                  where (rt.OrganisationId = @orgId or rt.SiteId in (select SiteID from Site where OrganisationID = @orgId))
                    and (@siteId is null or rt.SiteId = @siteId)
                    and (@roomTypeId is null or rt.RoomTypeId = @roomTypeId)
                    and (@loadLegacy or not coalesce(rt.IsLegacy, false))
                  order by rt.Name",
                Factory.PopulateRoomTypeList, P("orgId", orgId), P("siteId", siteId), P("roomTypeId", roomTypeId), P("loadLegacy", loadLegacy));
        }

        public List<CleanStatus> ListCleanStatus()
        {
            // Sorted by id.
            return ReadList<CleanStatus>("select * from CleanStatus order by CleanStatusId", Factory.PopulateCleanStatusList);
        }

        /// <summary>
        /// Takes the site's rooms on the date from the property system's report: adds the rooms it
        /// names that the site lacks, sets each room's status and type as reported, and makes the
        /// rooms it does not name that day vacant.
        /// </summary>
        public void ImportRoomBySite(int organisationId, int siteId, DateTime date)
        {
            // The insert keeps, per room name, the report row with the highest id and adds only
            // names the site lacks, marked not contracted. It runs first, so the update then
            // covers every room, new ones included. Each room's status comes from the latest
            // report row that day, else Vacant; its type stays unchanged when unreported. Example:
            // a report naming rooms 101 and 102 at a site holding 101 and 103 adds 102, sets 101
            // as reported and makes 103 vacant. A site outside the organisation is left untouched.
            Execute(
                @"insert into Room (SiteId, RoomName, RoomTypeId, RoomStatusId, Contracted, DateCreated)
                  select distinct on (p.RoomName) p.SiteId, p.RoomName, p.RoomTypeId, p.RoomStatusId, false, localtimestamp
                  from PmsRoom p join Site s on s.SiteID = p.SiteId and s.OrganisationID = @organisationId
                  where p.SiteId = @siteId and p.Date::date = @date::date
                    and not exists (select 1 from Room r where r.SiteId = p.SiteId and r.RoomName = p.RoomName)
                  order by p.RoomName, p.PmsRoomId desc;
                  update Room r
                  set RoomStatusId = coalesce((select q.RoomStatusId from PmsRoom q where q.SiteId = r.SiteId and q.Date::date = @date::date
                                                 and q.RoomName = r.RoomName order by q.PmsRoomId desc limit 1), @vacant),
                      RoomTypeId = coalesce((select q.RoomTypeId from PmsRoom q where q.SiteId = r.SiteId and q.Date::date = @date::date
                                               and q.RoomName = r.RoomName order by q.PmsRoomId desc limit 1), r.RoomTypeId),
                      DateUpdated = localtimestamp
                  where r.SiteId = @siteId and exists (select 1 from Site s where s.SiteID = @siteId and s.OrganisationID = @organisationId)",
                P("organisationId", organisationId), P("siteId", siteId), P("date", date), P("vacant", (int)RoomStatus.Values.Vacant));
        }

        /// <summary>The site's employees rostered in room cleaning centres, each with the centre of their latest such roster.</summary>
        public List<RoomAttendant> ListRoomAttendant(int siteId)
        {
            // The lateral pick keeps the latest roster by week ending, then id, among rosters at
            // room cleaning centres; as an inner lateral join it drops employees never rostered in
            // one. The photo is optional.
            return ReadList<RoomAttendant>(
                @"select e.EmployeeID as EmployeeId, r.CentreId, e.FirstName, e.LastName, ph.ImageContent
                  from Employee e
                  join lateral (select ro.CentreID as CentreId from Roster ro
                                where ro.EmployeeID = e.EmployeeID and " + string.Format(RoomAttendantCentre, "ro.CentreID") + @"
                                order by ro.DateWeekEnding desc, ro.RosterID desc limit 1) r on true
                  left join UserPhoto ph on ph.UserId = e.UserID
                  where e.SiteID = @siteId and not coalesce(e.IsLegacy, false)
                  order by e.LastName, e.FirstName",
                Factory.PopulateRoomAttendantList, P("siteId", siteId));
        }

        /// <summary>The site's employees with a valid shift (as the rosters count one) in the centre today.</summary>
        public List<RoomAttendant> ListRosteredRoomAttendant(int siteId, int centreId)
        {
            // A shift counts when it starts today at the centre and its status either marks it
            // valid or is missing. Legacy employees are not excluded here, and CentreId simply
            // echoes the argument.
            return ReadList<RoomAttendant>(
                @"select e.EmployeeID as EmployeeId, @centreId as CentreId, e.FirstName, e.LastName, ph.ImageContent
                  from Employee e
                  left join UserPhoto ph on ph.UserId = e.UserID
                  where e.SiteID = @siteId
                    and exists (select 1 from Roster ro join RosterShift rs on rs.RosterID = ro.RosterID
                                where ro.EmployeeID = e.EmployeeID and ro.CentreID = @centreId and rs.DateShiftStarts::date = " + Today + @"
                                  and coalesce((select IsValidRosterShift from RosterShiftStatus where RosterShiftStatusID = rs.RosterShiftStatusID), true))
                  order by e.LastName, e.FirstName",
                Factory.PopulateRoomAttendantList, P("siteId", siteId), P("centreId", centreId));
        }

        /// <summary>
        /// The organisation's room cleaning centres of the centre type group (3 payroll; at the site's departments,
        /// the department, roster centre or centre where given); legacy ones with showLegacy, only
        /// those of budgeting departments with budgetingOnly.
        /// </summary>
        public List<CentreServiceEntity> ListCentreByRoomAttendant(int organisationId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, int centreTypeId, bool showLegacy, bool budgetingOnly)
        {
            // centreTypeId is bound as @centreTypeGroupId and compared with the group, not the
            // type, of each centre. CentreOfSite needs @siteId and the centre aliased c. A null
            // IsBudgeting counts as not budgeting, and a centre qualifies only when a non-legacy
            // service of it has a time allowance.
            return ReadList<CentreServiceEntity>(
                @"select c.CentreId, c.RosterCentreId, rc.DepartmentId, c.Name, c.DisplayIndex
                  from Centre c
                  join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  join Department d on d.DepartmentID = rc.DepartmentId
                  where d.OrganisationID = @organisationId
                    and (@siteId is null or " + CentreOfSite + @")
                    and (@departmentId is null or rc.DepartmentId = @departmentId)
                    and (@rosterCentreId is null or c.RosterCentreId = @rosterCentreId)
                    and (@centreId is null or c.CentreId = @centreId)
                    and c.CentreTypeId in (select CentreTypeID from CentreType where CentreTypeGroupId = @centreTypeGroupId)
                    and (@showLegacy or not coalesce(c.IsLegacy, false))
                    and (not @budgetingOnly or coalesce(d.IsBudgeting, false))
                    and " + string.Format(RoomAttendantCentre, "c.CentreId") + @"
                  order by c.DisplayIndex, c.Name",
                Factory.PopulateCentreServiceEntityList,
                P("organisationId", organisationId), P("siteId", siteId), P("departmentId", departmentId), P("rosterCentreId", rosterCentreId),
                P("centreId", centreId), P("centreTypeGroupId", centreTypeId), P("showLegacy", showLegacy), P("budgetingOnly", budgetingOnly));
        }

        /// <summary>Each listed employee's productivity at the site's centre: the quantity done on an average working day.</summary>
        public List<EmployeeProductivity> ListEmployeeProductivity(int siteId, int centreId, string employeeIds)
        {
            // The total is divided by the number of distinct days with rows, so days without
            // productivity do not lower it: 60 rooms over 4 days gives 15. All dates are used, and
            // the cast avoids integer division. A null list keeps every employee at the centre.
            return ReadList<EmployeeProductivity>(
                @"select p.EmployeeId, sum(p.Quantity)::double precision / count(distinct p.Date::date) as Productivity
                  from Productivity p
                  where p.SiteId = @siteId and p.CentreId = @centreId and (@employeeIds is null or p.EmployeeId = any(@employeeIds))
                  group by p.EmployeeId
                  order by p.EmployeeId",
                Factory.PopulateEmployeeProductivityList, P("siteId", siteId), P("centreId", centreId), Ids("employeeIds", employeeIds));
        }

        #endregion

        #region Energy

        /// <summary>The centres (as c) of the site's energy departments, those whose budget type is EMS.</summary>
        const string EnergyStructure =
            @"from Site s
              join SiteDepartment sd on sd.SiteId = s.SiteID
              join Department d on d.DepartmentID = sd.DepartmentId and d.BudgetTypeID = @energy and not coalesce(d.IsLegacy, false)
              join RosterCentre rc on rc.DepartmentId = d.DepartmentID and not coalesce(rc.IsLegacy, false)
              join Centre c on c.RosterCentreId = rc.RosterCentreId and not coalesce(c.IsLegacy, false) ";

        public IEnumerable<Centre> ListEmsCentre(int siteId)
        {
            // Distinct keeps one row per centre should the joins reach it more than once; @energy
            // must be bound to the EMS budget type, and legacy departments, roster centres and
            // centres are left out.
            return ReadList<Centre>(
                "select distinct c.*, rc.DepartmentId " + EnergyStructure + "where s.SiteID = @siteId order by c.DisplayIndex, c.Name",
                Factory.PopulateCentreList, P("siteId", siteId), P("energy", (int)BudgetType.Type.EMS));
        }

        public IEnumerable<SubCentre> ListEmsSubCentre(int siteId)
        {
            // Legacy sub-centres are excluded as well, and rows sort by centre, then display order
            // and name.
            return ReadList<SubCentre>(
                "select distinct sc.* " + EnergyStructure + @"join SubCentre sc on sc.CentreId = c.CentreId and not coalesce(sc.IsLegacy, false)
                 where s.SiteID = @siteId order by sc.CentreId, sc.DisplayIndex, sc.Name",
                Factory.FillSubCentreList, P("siteId", siteId), P("energy", (int)BudgetType.Type.EMS));
        }

        /// <summary>The site's energy structure: a row for each sub-centre, with its centre, roster centre, department and their names.</summary>
        public List<SiteStructure> SelectEmsSiteStructure(int siteId)
        {
            // The inner join to SubCentre leaves out centres without sub-centres. The mapper is
            // called with true as its third argument.
            return ReadList<SiteStructure>(
                @"select s.OrganisationID as OrganisationId, s.SiteID as SiteId, d.DepartmentID as DepartmentId, rc.RosterCentreId, c.CentreId,
                         sc.SubCentreId, o.Name as OrganisationName, s.Name as SiteName, d.Name as DepartmentName, rc.Name as RosterCentreName,
                         c.Name as CentreName, sc.Name as SubCentreName, c.DisplayIndex as CentreDisplayIndex, sc.DisplayIndex as SubCentreDisplayIndex
                  " + EnergyStructure + @"
                  join SubCentre sc on sc.CentreId = c.CentreId and not coalesce(sc.IsLegacy, false)
                  join Organisation o on o.OrganisationID = s.OrganisationID
                  where s.SiteID = @siteId
                  order by rc.DisplayIndex, c.DisplayIndex, sc.DisplayIndex",
                (list, reader) => Factory.PopulateSiteStructureList(list, reader, true),
                P("siteId", siteId), P("energy", (int)BudgetType.Type.EMS));
        }

        /// <summary>The listed sub-centres' sales totalled by day, week, month, quarter or year (dateGroupType as PeriodType).</summary>
        public List<NamedSale> ListEmsSalesTotalAtSubCentre(int siteId, string subCentreIdList, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            // Each bucket starts at date_trunc of the sale day and ends a unit later less one day.
            // Only day rows inside the period are summed, so a period starting mid-month gives a
            // first bucket dated on that month's first day but holding only the days in range.
            // CostPerItem is null when quantity sums to zero.
            return ReadList<NamedSale>(
                @"select min(s.SaleID) as SaleID, s.SiteID, s.CentreID, s.SubCentreID, date_trunc(@unit, s.DateOfSaleStart) as DateOfSaleStart,
                         date_trunc(@unit, s.DateOfSaleStart) + ('1 ' || @unit)::interval - interval '1 day' as DateOfSaleEnd,
                         sum(s.Quantity) as Quantity, sum(s.UserTotal) / nullif(sum(s.Quantity), 0) as CostPerItem, sum(s.UserTotal) as UserTotal
                  from Sale s
                  where s.SiteID = @siteId and s.SubCentreID = any(@subCentreIds) and " + SaleDays + @"
                  group by s.SiteID, s.CentreID, s.SubCentreID, date_trunc(@unit, s.DateOfSaleStart)
                  order by s.SubCentreID, 5",
                Factory.FillSalesTotalList, P("siteId", siteId), Ids("subCentreIds", subCentreIdList), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("unit", DateGroupUnit(dateGroupType)));
        }

        /// <summary>
        /// The energy delivered at the site: the sales of its energy sub-centres in the period,
        /// totalled by sub-centre and by day, week, month, quarter or year.
        /// </summary>
        public List<DateValueItem> SelectEnergyDelivered(int siteId, DateTime dateStartUtc, DateTime dateEndUtc, int dateGroupType)
        {
            // The sub-centre subquery reuses EnergyStructure, whose own alias s refers to Site
            // inside it. Start and end are compared by day only. Rows sort by bucket then
            // sub-centre, and CostPerItem is null when quantity sums to zero.
            return ReadList<DateValueItem>(
                @"select date_trunc(@unit, s.DateOfSaleStart) as DateOfSaleStart, s.SubCentreID, s.SiteID, sum(s.Quantity) as Quantity,
                         sum(s.UserTotal) / nullif(sum(s.Quantity), 0) as CostPerItem, sum(s.UserTotal) as Total
                  from Sale s
                  where s.SiteID = @siteId and " + SaleDays + @"
                    and s.SubCentreID in (select sc.SubCentreId " + EnergyStructure + @" join SubCentre sc on sc.CentreId = c.CentreId
                                          where s.SiteID = @siteId)
                  group by date_trunc(@unit, s.DateOfSaleStart), s.SubCentreID, s.SiteID
                  order by 1, 2",
                Factory.PopulateEmsDateValueItemList, P("siteId", siteId), P("dateStart", dateStartUtc), P("dateEnd", dateEndUtc),
                P("unit", DateGroupUnit(dateGroupType)), P("energy", (int)BudgetType.Type.EMS));
        }

        #endregion

        #region Guest feedback

        /// <summary>
        /// The guest feedback of the site's sub-centres (of the listed roster centres and centres,
        /// or the one sub-centre) in the period, for a user who may see the site: the average
        /// points per response, from the feedback entered as their sales (points over quantity).
        /// </summary>
        public List<GuestFeedback> ListGuestFeedback(Guid userId, int componentId, int siteId, string rosterCentreIds, string centreIds, int? subCentreId, DateTime startDate, DateTime endDate)
        {
            // Every non-legacy sub-centre of the site's centres is listed, even with no feedback;
            // its average is then null, as it is when quantities sum to zero. Example: 45 points
            // over 10 responses gives 4.5. The permission test runs on @siteId, so a user who may
            // not see the site gets an empty list, and null lists keep every roster centre and
            // centre.
            return ReadList<GuestFeedback>(
                @"select @siteId as SiteId, rc.RosterCentreId as RosterCentreID, rc.Name as RCName, rc.DisplayIndex as RCDisplayIndex,
                         c.CentreId as CentreID, c.Name as CName, c.DisplayIndex as CDisplayIndex,
                         sc.SubCentreId as SubCentreID, sc.Name as SCName, sc.DisplayIndex as SCDisplayIndex,
                         (select sum(s.UserTotal) / nullif(sum(s.Quantity), 0) from Sale s
                          where s.SiteID = @siteId and s.SubCentreID = sc.SubCentreId and " + SaleDays + @") as EveragePoint
                  from SubCentre sc
                  join Centre c on c.CentreId = sc.CentreId
                  join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  where " + CentreOfSite + @"
                    and (@rosterCentreIds is null or rc.RosterCentreId = any(@rosterCentreIds))
                    and (@centreIds is null or c.CentreId = any(@centreIds))
                    and (@subCentreId is null or sc.SubCentreId = @subCentreId)
                    and not coalesce(sc.IsLegacy, false)
                    and " + UserSeesSite("@siteId") + @"
                  order by rc.DisplayIndex, c.DisplayIndex, sc.DisplayIndex",
                Factory.PopulateGuestFeedbackList,
                P("userId", userId), P("componentId", componentId), P("siteId", siteId), Ids("rosterCentreIds", rosterCentreIds),
                Ids("centreIds", centreIds), P("subCentreId", subCentreId), P("dateStart", startDate), P("dateEnd", endDate));
        }

        #endregion
    }
}
