/*
 * WCF service that passes customer, site-customer, service, productivity and lock operations
 * through to CustomerMethods, ProductivityMethods and General. Some operations take the
 * organisation from Role.UserOrganisationId or the user from Role.CurrentUser instead of from a
 * parameter. Those operations need HttpContext, which WCF supplies only when the host runs in
 * ASP.NET compatibility mode. The attribute permits that mode but does not require it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class CustomerService
    {
        [OperationContract]
        public List<Customer> ListCustomer(int? siteId, int? customerId, bool includeLegacy, bool includeUnlinked)
        {
            // Casting the nullable organisation id throws InvalidOperationException when the
            // organisation setting is empty.
            return CustomerMethods.ListCustomer((int)Role.UserOrganisationId, siteId, customerId, includeLegacy, includeUnlinked);
        }

        [OperationContract]
        public Customer SaveCustomer(Customer customer)
        {
            General.SaveRecord(customer);
            // Reloads the saved customer by its RecordId with legacy and unlinked records
            // included, so the customer is found whatever its status. Returns null if the reload
            // finds nothing.
            List<Customer> customers = CustomerMethods.ListCustomer(customer.OrganisationId, null, Utilities.ToNInt(customer.RecordId), true, true);
            if (customers.Count > 0)
                return customers[0];
            else
                return null;
        }

        [OperationContract]
        public List<SiteCustomer> ListSiteCustomer(int organisationId, int? siteId, int? customerId)
        {
            return CustomerMethods.ListSiteCustomer(organisationId, siteId, customerId);
        }

        [OperationContract]
        public void SaveSiteCustomer(List<SiteCustomer> saveList)
        {
            // An item flagged deleted with an existing record id is deleted. Otherwise an item
            // flagged added is saved. Any other item is left as it is.
            foreach (SiteCustomer sc in saveList)
            {
                if (sc.IsDeleted == true && sc.NullableRecordId.HasValue)
                {
                    CustomerMethods.DeleteSiteCustomer(Convert.ToInt32(sc.NullableRecordId));
                }
                else if (sc.IsAdded == true)
                {
                    // Each new link is saved under its own CreatedBy value instead of the current
                    // request's user.
                    CustomerMethods.SaveSiteCustomer(sc, sc.CreatedBy);
                }
            }
        }

        [OperationContract]
        public List<CustomerActivity> ListCustomerActivity(int? orgId, int? siteId, DateTime dateStart, DateTime dateEnd, int priorityType, int? salesPersonId, int? customerId, bool? isUnAsssignedOrOthers)
        {
            return CustomerMethods.ListCustomerActivity(orgId, siteId, dateStart, dateEnd, priorityType, salesPersonId, customerId, isUnAsssignedOrOthers);
        }

        [OperationContract]
        public List<CustomerServiceEntity> ListCustomerServiceEntity()
        {
            return CustomerMethods.ListCustomerServiceEntity();
        }

        [OperationContract]
        public List<ServiceReportItem> ListServiceReportItem(Guid userId, int componentId, int siteId, string centreIds
            , int? customerId, DateTime startDate, DateTime endDate, bool invoiced)
        {
            return CustomerMethods.ListServiceReportItem(userId, componentId, siteId, centreIds, customerId, startDate, endDate, invoiced);
        }

        [OperationContract]
        public List<CompanyProfile> SelectCompanyProfile(int? siteId, int priorityType, int? salesPersonId)
        {
            // The int is cast straight to PriorityType, so out-of-range values are not rejected
            // here.
            return CustomerMethods.SelectCompanyProfile((int)Role.UserOrganisationId, siteId, (PriorityType)priorityType, salesPersonId);
        }

        [OperationContract]
        public List<ServiceWeek> ListServiceWeek(int? customerId, int? serviceId, bool includeLegacy, int? productivityId
            , int? siteId, int? departmentCentreId, int? centreId, int? employeeId, DateTime dateWeekEnding, bool showServiceTotals)
        {
            // The nullable organisation id is passed through uncast, so an empty organisation
            // setting does not throw here as it does in ListCustomer.
            return CustomerMethods.ListServiceWeek(Role.UserOrganisationId, customerId, serviceId, includeLegacy, productivityId, siteId, departmentCentreId, centreId, employeeId
                , dateWeekEnding, showServiceTotals);
        }

        [OperationContract]
        public List<ServiceWeek> ListServiceWeekAllEmployees(int? customerId, int? serviceId, bool includeLegacy, int? productivityId
            , int? siteId, int? departmentCentreId, int? centreId, DateTime dateWeekEnding, List<Employee> employeeList)
        {
            return CustomerMethods.ListServiceWeekAllEmployees(Role.UserOrganisationId, customerId, serviceId, includeLegacy, productivityId, siteId, departmentCentreId
                , centreId, dateWeekEnding, employeeList);
        }

        [OperationContract]
        public List<ServiceWeek> ListServiceWeekAllEmployeesForProductivityReport(Guid userId, int componentId, string centreIds, DateTime startDate, DateTime endDate, int siteId, List<Employee> employeeList)
        {
            // The organisation comes from the signed-in user, while userId is supplied by the
            // caller.
            return CustomerMethods.ListServiceWeekAllEmployeesForProductivityReport(Role.UserOrganisationId, userId, componentId, centreIds, startDate, endDate, siteId, employeeList);
        }

        /// <summary>
        /// Returns the list of Services (the records relating to the link between a Customer and a Productivity)
        /// and includes some other information from the Customer and Productivity records
        /// </summary>
        /// <param name="organisationId"></param>
        /// <param name="customerId">optional</param>
        /// <param name="serviceId">optional</param>
        /// <param name="centreId">optional</param>
        /// <param name="includeLegacy">optional</param>
        /// <returns></returns>
        [OperationContract]
        public List<Service> ListService(int? organisationId, int? customerId, int? serviceId, int? centreId, bool? includeLegacy)
        {
            return CustomerMethods.ListService(organisationId, customerId, serviceId, centreId, includeLegacy);
        }

        [OperationContract]
        public void SaveService(List<Service> savedServices, string currentUser)
        {
            // The user recorded for the save comes from the caller, unlike SaveProductivityList,
            // which uses Role.CurrentUser.
            CustomerMethods.SaveServiceList(savedServices, currentUser);
        }

        [OperationContract]
        public List<ProductivityLock> ListProductivityLock(int? productivityLockId, int? siteId, int? centreId, int? customerId, DateTime? dateWeekEnding)
        {
            return ProductivityMethods.ListProductivityLock(productivityLockId, siteId, centreId, customerId, dateWeekEnding);
        }

        /// <summary>
        /// Locks or unlocks productivity (/invoice) - called from Customer Productivity Summary page
        /// </summary>
        /// <param name="lockDate">date to lock or unlock - could be for any day of the across the full 7 day custognmer window period</param>
        /// <param name="currentUser"></param>
        /// <param name="toLock">lock or unlock action</param>
        /// <param name="isInvoiced">if the record is currently invoiced (so unlock it from this invoice)</param>
        /// <param name="invoiceId">the record's invoice Id</param>
        /// <param name="productivityLock">the ProudctivityLock object (only needed if apply the lock at the Customer Productivity Edit window level as well)</param>
        [OperationContract]
        public void LockProductivity(DateTime lockDate, string currentUser, bool toLock, bool isInvoiced, int? invoiceId, ProductivityLock productivityLock)
        {
            // Only an unlock of a record that is invoiced and has an invoice id touches the
            // invoice. The invoice is marked credited, not printed, and its export date is cleared
            // before it is saved again.
            if (!toLock && isInvoiced == true && invoiceId != null)
            {
                Invoice i = ProductivityMethods.ListInvoice(invoiceId, null, null, null, null, null, false).FirstOrDefault(); //the actual invoice record
                i.IsCredited = true;
                i.IsPrinted = false;
                i.DateOfExport = null; //need this so can apply this record to another future invoice and it will be included in export again
                ProductivityMethods.SaveInvoice(i, currentUser);
            }

            // The invoice step and the lock step are independent. For example, toLock false,
            // isInvoiced true, invoiceId 5 and a supplied lock credit invoice 5 and save the lock
            // with IsLocked false in the same call.
            if (productivityLock != null)
            {
                productivityLock.IsLocked = toLock;
                ProductivityMethods.SaveProductivityLock(productivityLock, currentUser);
            }
        }

        [OperationContract]
        public void SaveProductivityLock(int siteId, int centreId, int customerId, ProductivityLock pl, DateTime dateToLock, bool isLock)
        {
            // The business method takes its arguments in a different order and records the change
            // under Role.CurrentUser.
            ProductivityMethods.LockProductivity(pl, siteId, centreId, customerId, dateToLock, Role.CurrentUser, isLock);
        }

        [OperationContract]
        public List<Productivity> SaveProductivityList(List<Productivity> saveList)
        {
            // Items are saved one at a time under the current user. An exception stops the loop,
            // so later items are not saved. The method returns the same list instance it received.
            saveList.ForEach(p => ProductivityMethods.SaveProductivity(p, Role.CurrentUser));
            return saveList;
        }
    }
}
