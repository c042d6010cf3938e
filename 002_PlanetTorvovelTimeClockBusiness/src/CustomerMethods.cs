/*
 * Business-layer entry points for services, customers, site-customer links and customer activity.
 * Most methods create a fresh DataLayer and pass their parameters straight through to it. The
 * weekly methods first load the matching services, then load productivity rows and lay them out as
 * one ServiceWeek per service, or per employee and service. The Monday to Sunday slots are filled
 * by date offsets back from the week-ending date. The activity and company-profile methods load
 * rows, then give each one a status from CalculateCustomerNextActivityType, using a single
 * application "now" read before the loop. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
	public static class CustomerMethods
	{
		/// <summary>
		/// Return a list of Services matching the supplied parameters
		/// </summary>
		public static List<Service> ListService(int? organisationId, int? customerId, int? serviceId, int? centreId, bool? includeLegacy)
		{
			DataLayer dataObject = new DataLayer();
			// A null includeLegacy is passed on as false, so a caller that omits it gets the same
			// result as one that passes false.
			return dataObject.ListService(organisationId, customerId, serviceId, centreId, includeLegacy.GetValueOrDefault(false));
		}

		public static List<Service> ListServiceByCentreIds(int? organisationId, int? customerId, int? serviceId, string centreIds, bool? includeLegacy)
		{
			DataLayer dataObject = new DataLayer();
			// centreIds is handed through as a single string; its format is whatever
			// DataLayer.ListServiceByCentreIds expects.
			return dataObject.ListServiceByCentreIds(organisationId, customerId, serviceId, centreIds, includeLegacy.GetValueOrDefault(false));
		}

		/// <summary>
		/// Builds one ServiceWeek per matching service, with its own productivity query per
		/// service. showServiceTotals chooses between summing all rows for each day and taking the
		/// first row found for each day.
		/// </summary>
		public static List<ServiceWeek> ListServiceWeek(int? organisationId, int? customerId, int? serviceId, bool? includeLegacy, int? productivityId, int? siteId, int? departmentCentreId, int? centreId, int? employeeId, DateTime? dateWeekEnding, bool showServiceTotals)
		{
			DataLayer dataObject = new DataLayer();
			List<ServiceWeek> serviceWeekList = new List<ServiceWeek>();
			List<Service> serviceList = ListService(organisationId, customerId, serviceId, centreId, includeLegacy);
			List<Productivity> productivityList = new List<Productivity>();

			if (serviceList != null)
			{
				// dateWeekEnding must have a value whenever services are found, or .Value throws.
				// The days are fixed offsets back from it. For example, a week ending on a Sunday
				// gives a Monday six days earlier, and the Sunday slot is the week-ending date
				// itself.
				System.DateTime dtMonday = dateWeekEnding.Value.AddDays(-6);
				System.DateTime dtTuesday = dateWeekEnding.Value.AddDays(-5);
				System.DateTime dtWednesday = dateWeekEnding.Value.AddDays(-4);
				System.DateTime dtThursday = dateWeekEnding.Value.AddDays(-3);
				System.DateTime dtFriday = dateWeekEnding.Value.AddDays(-2);
				System.DateTime dtSaturday = dateWeekEnding.Value.AddDays(-1);
				System.DateTime dtSunday = dateWeekEnding.Value;

				foreach (var service in serviceList)
				{
					ServiceWeek serviceWeek = new ServiceWeek(service);
					serviceWeek.DateWeekEnding = Utilities.ToDateTime(dateWeekEnding);
					productivityList.Clear();
					// Productivity is queried per service, keyed by the service's RecordId
					// converted to int, so N services cost N data calls.
					productivityList = dataObject.ListProductivity(productivityId, siteId, departmentCentreId, centreId, employeeId, Utilities.ToInt(serviceWeek.RecordId), null, serviceWeek.DateWeekEnding);

					if (productivityList != null)
					{
						// Totals mode builds a new Productivity for every day, even days with no
						// rows, where the sum is 0. For example, two rows on Tuesday with
						// quantities 3 and 4 give Tuesday a Quantity of 7. centreId must have a
						// value in this mode, because centreId.Value is read for every day.
						if (showServiceTotals)
						{
							serviceWeek.Sunday = new Productivity() { Quantity = productivityList.Where(p => p.Date == dtSunday).Sum(p => p.Quantity), CentreId = centreId.Value, Date = dtSunday };
							serviceWeek.Saturday = new Productivity() { Quantity = productivityList.Where(p => p.Date == dtSaturday).Sum(p => p.Quantity), CentreId = centreId.Value, Date = dtSaturday };
							serviceWeek.Friday = new Productivity() { Quantity = productivityList.Where(p => p.Date == dtFriday).Sum(p => p.Quantity), CentreId = centreId.Value, Date = dtFriday };
							serviceWeek.Thursday = new Productivity() { Quantity = productivityList.Where(p => p.Date == dtThursday).Sum(p => p.Quantity), CentreId = centreId.Value, Date = dtThursday };
							serviceWeek.Wednesday = new Productivity() { Quantity = productivityList.Where(p => p.Date == dtWednesday).Sum(p => p.Quantity), CentreId = centreId.Value, Date = dtWednesday };
							serviceWeek.Tuesday = new Productivity() { Quantity = productivityList.Where(p => p.Date == dtTuesday).Sum(p => p.Quantity), CentreId = centreId.Value, Date = dtTuesday };
							serviceWeek.Monday = new Productivity() { Quantity = productivityList.Where(p => p.Date == dtMonday).Sum(p => p.Quantity), CentreId = centreId.Value, Date = dtMonday };
						}
						else
						{
							// Detail mode keeps only the first row whose Date exactly equals each
							// day, including time of day. Days with no matching row are set to
							// null, and any further rows for that day are ignored.
							serviceWeek.Sunday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding);
							serviceWeek.Saturday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-1)));
							serviceWeek.Friday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-2)));
							serviceWeek.Thursday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-3)));
							serviceWeek.Wednesday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-4)));
							serviceWeek.Tuesday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-5)));
							serviceWeek.Monday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-6)));
						}
					}
					// The service is added even when the productivity query returned null, so
					// every listed service appears in the result.
					serviceWeekList.Add(serviceWeek);
				}
			}

			return serviceWeekList;
		}

		/// <summary>
		/// Same layout as ListServiceWeek, but for every employee crossed with every service,
		/// giving employees × services entries, all served from one productivity query.
		/// </summary>
		public static List<ServiceWeek> ListServiceWeekAllEmployees(int? organisationId, int? customerId, int? serviceId, bool? includeLegacy, int? productivityId, int? siteId, int? departmentCentreId, int? centreId, DateTime? dateWeekEnding, List<Employee> employeeList)
		{
			DataLayer dataObject = new DataLayer();
			List<ServiceWeek> serviceWeekList = new List<ServiceWeek>();
			List<Service> serviceList = ListService(organisationId, customerId, serviceId, centreId, includeLegacy);

			// If either list is null or empty, no query is made and an empty list is returned.
			if (employeeList != null && employeeList.Count > 0 && serviceList != null && serviceList.Count > 0)
			{
				// One fetch covers all employees. The rows are then split in memory by employee,
				// service and day, instead of querying once per pair as ListServiceWeek does.
				var productivityList = dataObject.ListProductivityAllEmployees(productivityId, siteId, departmentCentreId, centreId, customerId, null, dateWeekEnding);
				
				foreach (var employee in employeeList)
				{
					foreach (var service in serviceList)
					{
						ServiceWeek serviceWeek = new ServiceWeek(service);
						serviceWeek.EmployeeId = employee.EmployeeId;
						serviceWeek.EmployeeName = employee.FullName;
						serviceWeek.DateWeekEnding = Utilities.ToDateTime(dateWeekEnding);
						// Each slot takes the first row matching the exact date, the employee and
						// the service. A pair with no row for a day gets null for that day.
						serviceWeek.Sunday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding && p.EmployeeId == employee.EmployeeId && p.ServiceId == service.ServiceId);
						serviceWeek.Saturday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-1)) && p.EmployeeId == employee.EmployeeId && p.ServiceId == service.ServiceId);
						serviceWeek.Friday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-2)) && p.EmployeeId == employee.EmployeeId && p.ServiceId == service.ServiceId);
						serviceWeek.Thursday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-3)) && p.EmployeeId == employee.EmployeeId && p.ServiceId == service.ServiceId);
						serviceWeek.Wednesday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-4)) && p.EmployeeId == employee.EmployeeId && p.ServiceId == service.ServiceId);
						serviceWeek.Tuesday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-5)) && p.EmployeeId == employee.EmployeeId && p.ServiceId == service.ServiceId);
						serviceWeek.Monday = productivityList.FirstOrDefault(p => p.Date == serviceWeek.DateWeekEnding.AddDays(Utilities.ToDouble(-6)) && p.EmployeeId == employee.EmployeeId && p.ServiceId == service.ServiceId);
						serviceWeekList.Add(serviceWeek);
					}
				}
			}

			return serviceWeekList;
		}

		/// <summary>
		/// Collapses a whole date range into one figure per employee and service. Every matching
		/// row between startDate and endDate is summed into the Sunday slot, dated endDate. Only
		/// that slot is set here, and DateWeekEnding is not set.
		/// </summary>
		public static List<ServiceWeek> ListServiceWeekAllEmployeesForProductivityReport(int? organisationId, Guid userId, int componentId, string centreIds, DateTime startDate, DateTime endDate, int siteId, List<Employee> employeeList)
		{
			DataLayer dataObject = new DataLayer();
			List<ServiceWeek> serviceWeekList = new List<ServiceWeek>();
			// Services are selected by centre list alone. Customer and service filters are null
			// and legacy services are excluded.
			List<Service> serviceList = ListServiceByCentreIds(organisationId, null, null, centreIds, false);

			if (employeeList != null && employeeList.Count > 0 && serviceList != null && serviceList.Count > 0)
			{
				var productivityList = dataObject.ListProductivityAllEmployeesForProductivityReport(siteId, startDate, endDate, userId, componentId, centreIds);

				foreach (var employee in employeeList)
				{
					foreach (var service in serviceList)
					{
						ServiceWeek serviceWeek = new ServiceWeek(service);
						serviceWeek.EmployeeId = employee.EmployeeId;
						serviceWeek.EmployeeName = employee.FullName;
						// The sum ignores row dates, so three rows of 2, 5 and 1 anywhere in the
						// range give a Quantity of 8. serviceWeek.CentreId must have a value, or
						// .Value throws.
						serviceWeek.Sunday = new Productivity() { Quantity = productivityList.Where(p => p.EmployeeId == employee.EmployeeId && p.ServiceId == service.ServiceId).Sum(p => p.Quantity), CentreId = serviceWeek.CentreId.Value, Date = endDate };
						serviceWeekList.Add(serviceWeek);
					}
				}
			}

			return serviceWeekList;
		}

		/// <summary>
		/// Persist a list of Service records
		/// </summary>
		public static void SaveServiceList(List<Service> services, string currentUser)
		{
			// Services are saved one at a time, in list order, each through its own DataLayer. An
			// exception stops the loop at the failing item.
			foreach (Service service in services)
			{
				SaveService(service, currentUser);
			}
		}

		/// <summary>
		/// Persists a Service record
		/// </summary>
		public static void SaveService(Service service, string currentUser)
		{
			DataLayer dataObject = new DataLayer();
			dataObject.SaveRecord(service, currentUser);
		}

		public static Customer GetCustomer(int organisationId, int customerId)
		{
			DataLayer dataObject = new DataLayer();
			return dataObject.GetCustomer(organisationId, customerId);
		}

		public static List<Customer> ListCustomer(int organisationId, int? siteId, int? customerId, bool includeLegacy, bool includeUnlinked)
		{
			DataLayer dataObject = new DataLayer();
			var customerList = dataObject.ListCustomer(organisationId, siteId, customerId, includeLegacy, includeUnlinked);
			foreach (var customer in customerList)
			{
				// Each customer's associated centre ids are loaded with a separate call, so N
				// customers cost N + 1 data calls.
				customer.AssociatedCentreIds = dataObject.ListCustomerAssociation(Utilities.ToNInt(customer.NullableRecordId), null);
			}
			return customerList;
		}

		public static List<SiteCustomer> ListSiteCustomer(int organisationId, int? siteId, int? customerId)
		{
			DataLayer dataObject = new DataLayer();
			return dataObject.ListSiteCustomer(organisationId, siteId, customerId);
		}

		public static void SaveCustomer(Customer customer, string currentUser)
		{
			DataLayer dataObject = new DataLayer();
			dataObject.SaveRecord(customer, currentUser);
		}

		public static void SaveSiteCustomer(SiteCustomer siteCustomer, string currentUser)
		{
			DataLayer dataObject = new DataLayer();
			dataObject.SaveRecord(siteCustomer, currentUser);
		}

		public static void DeleteSiteCustomer(int siteCustomerId)
		{
			DataLayer dataObject = new DataLayer();
			dataObject.DeleteSiteCustomer(siteCustomerId);
		}

		public static List<CustomerServiceEntity> ListCustomerServiceEntity()
		{
			DataLayer dataObject = new DataLayer();
			return dataObject.ListCustomerServiceEntity();
		}

		public static List<ServiceReportItem> ListServiceReportItem(Guid userId, int componentId, int siteId, string centreIds, int? customerId, DateTime startDate, DateTime endDate, bool invoiced)
		{
			DataLayer dataObject = new DataLayer();
			return dataObject.ListServiceReportItem(userId, componentId, siteId, centreIds, customerId, startDate, endDate, invoiced);
		}


		public static List<CustomerActivity> ListCustomerActivity(int? orgId, int? siteId, DateTime dateStart, DateTime dateEnd, int priorityType, int? salesPersonId, int? customerId, bool? isUnAssignedOrOthers)
		{
			// The application time is read once, so every activity in this call is judged against
			// the same instant.
			DateTime? appNow = OrganisationMethods.GetApplicationCurrentDateTime(); // For business logic calc move into business methods level
			DataLayer dataObject = new DataLayer();
			var activities = dataObject.ListCustomerActivity(orgId, siteId, dateStart, dateEnd, priorityType, salesPersonId, customerId, isUnAssignedOrOthers);

			// Calculate the status
			activities.ForEach((item) =>
			{
				// List.ForEach updates the loaded items in place, and the same list is returned.
				item.ActivityStatus = CalculateCustomerNextActivityType(appNow, item.ClearedDate, item.LastActivityDate,
					item.NextActivityDue);
			});

			return activities;
		}

		public static List<CompanyProfile> SelectCompanyProfile(int orgId, int? siteId, PriorityType priorityType, int? salesPersonId)
		{
			// As in ListCustomerActivity, one "now" is shared by all profiles, here paired with
			// each item's NextActivityDate.
			DateTime? appNow = OrganisationMethods.GetApplicationCurrentDateTime(); // For business logic calc move into business methods level
			DataLayer dataObject = new DataLayer();
			var companyprofiles = dataObject.SelectCompanyProfile(orgId, siteId, salesPersonId, priorityType);

			// Calculate the status
			companyprofiles.ForEach(item =>
			{
				item.ActivityStatus = CalculateCustomerNextActivityType(appNow, item.ClearedDate, item.LastActivityDate,
					item.NextActivityDate);
			});

			return companyprofiles;
		}

		/// <summary>
		/// Classifies a customer from whole-day distances between now and the last and next
		/// activity dates, using a 14-day window. TimeSpan.Days truncates toward zero, so a gap of
		/// 14.9 days in the past gives -14 and still counts as within the window.
		/// </summary>
		public static CustomerNextActivityStatusType CalculateCustomerNextActivityType(DateTime? appNow, DateTime? clearDate, DateTime? lastActivityDate, DateTime? nextActivityDate)
		{
			// A missing next date, or one equal to DateTime.MinValue, is treated as "nothing
			// planned" and gets NoStatus before any arithmetic.
			if (!nextActivityDate.HasValue || nextActivityDate.Value == DateTime.MinValue)
				return CustomerNextActivityStatusType.NoStatus;

			// If no application time is supplied, the local machine clock is used.
			var now = appNow.HasValue ? appNow.Value : DateTime.Now;
			// A missing last activity date is taken as DateTime.MinValue, so it counts as more
			// than 14 days back.
			var lastActivity = lastActivityDate.GetValueOrDefault();  // the date of the last contact with the customer
			var nextActivity = nextActivityDate.Value; // the date of the next planned contact

			// Both values are negative for past dates. For example, a last contact 20 days ago
			// gives -20, and a next contact 3 days ahead gives 3.
			int lastDays = lastActivity.Subtract(now).Days;  // days between now and the last activity ( negative when in the past )
			int nextDays = nextActivity.Subtract(now).Days;   // days between now and the next activity

			// A stale last contact, more than 14 days back, with the next contact already past is
			// Overdue. For example, lastDays -20 with nextDays -2.
			if (lastDays < -14 && nextDays < 0)
				return CustomerNextActivityStatusType.OverdueActivity;

			// A stale last contact with the next contact due within the coming 14 days, from today
			// through day 14, is PassedActivity.
			if (lastDays < -14 && nextDays >= 0 && nextDays <= 14)
				return CustomerNextActivityStatusType.PassedActivity;

			if (lastDays < -14 && nextDays > 14)
				return CustomerNextActivityStatusType.NoStatus;

			// With recent or future last contact, lastDays of -14 or more, a next date up to 14
			// days in the past through today is PassedActivity. For example, lastDays -3 with
			// nextDays -10.
			if (lastDays >= -14 && nextDays >= -14 && nextDays <= 0)
				return CustomerNextActivityStatusType.PassedActivity;

			// A recent last contact with the next date 1 to 14 days ahead is also PassedActivity.
			if (lastDays >= -14 && nextDays > 0 && nextDays <= 14)
				return CustomerNextActivityStatusType.PassedActivity;

			// A recent last contact with the next date more than 14 days ahead is NextActivity.
			// For example, lastDays -5 with nextDays 20. Cases left uncovered, such as a recent
			// last contact with the next date more than 14 days past, fall through to NoStatus.
			if (lastDays >= -14 && nextDays > 14)
				return CustomerNextActivityStatusType.NextActivity;

			// Fall through
			return CustomerNextActivityStatusType.NoStatus;
		}

	}
}
