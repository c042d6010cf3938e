using System;
using System.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// Marked as a data object so designer data sources can bind to these static list and save
    /// methods.
    /// </summary>
    [DataObject(true)]
    public static class ProductivityMethods
    {
        #region Productivity

        /// <summary>
        /// List centre productivity , sales per head and labour
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="customerId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static List<Centre> ListCentreProductivity(int? siteId, int? customerId, DateTime? startDate, DateTime? endDate)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListCentreProductivity(siteId, customerId, startDate, endDate);
        }
        /// <summary>
        /// Save  the productivity record
        /// </summary>
        /// <param name="productivity"></param>
        /// <param name="currentUser"></param>

        public static void SaveProductivity(Productivity productivity, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();

            dataLayer.SaveRecord(productivity, currentUser);
        }

        /// <summary>
        /// Save  the ProductivityLock record
        /// </summary>
        /// <param name="productivityLock"></param>
        /// <param name="currentUser"></param>

        public static void SaveProductivityLock(ProductivityLock productivityLock, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();

            dataLayer.SaveRecord(productivityLock, currentUser);
        }

        /// <summary>
        /// Save the Invoice record
        /// </summary>
        /// <param name="invoice"></param>
        /// <param name="currentUser"></param>
        public static void SaveInvoice(Invoice invoice, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();

            dataLayer.SaveRecord(invoice, currentUser);
        }

        /// <summary>
        /// Save the Invoice Detail record
        /// </summary>
        /// <param name="invoiceDetail"></param>
        /// <param name="currentUser"></param>
        public static void SaveInvoiceDetail(InvoiceDetail invoiceDetail, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();

            dataLayer.SaveRecord(invoiceDetail, currentUser);
        }

        /// <summary>
        /// List all productivity by total quantity
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="departmentCentreId"></param>
        /// <param name="centreId"></param>
        /// <param name="dateofService"></param>
        /// <param name="customerId"></param>
        /// <returns></returns>
        public static List<Productivity> ListProductivityByCustomer(int? siteId, int? departmentCentreId, int? centreId, DateTime? dateofService, int? customerId)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListProductivityByCustomer(siteId, departmentCentreId, centreId, dateofService, customerId);
        }

        /// <summary>
        /// List all productivity by quantity
        /// </summary>
        /// <param name="productivityId"></param>
        /// <param name="siteId"></param>
        /// <param name="departmentCentreId"></param>
        /// <param name="centreId"></param>
        /// <param name="employeeId"></param>
        /// <param name="serviceId"></param>
        /// <param name="date"></param>
        /// <param name="dateWeekEnding"></param>
        /// <returns></returns>
        public static List<Productivity> ListProductivity(int? productivityId, int? siteId, int? departmentCentreId, int? centreId, int? employeeId, int? serviceId, DateTime? date, DateTime? dateWeekEnding)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListProductivity(productivityId, siteId, departmentCentreId, centreId, employeeId, serviceId, date, dateWeekEnding);
        }

        /// <summary>
        /// Returns null, not an empty summary, when the centre has no productivity on that date.
        /// </summary>
        public static DailyProductivitySummary GetDailyProductivitySummary(int siteId, int centreId, DateTime date)
        {
            DailyProductivitySummary summary = null;

            List<Productivity> productivities = ListProductivity(null, siteId, null, centreId, null, null, date, null);

            if (productivities.Count > 0)
            {
                // Grouping by the constant 1 puts every row in one group, so this is a single
                // total; for quantities 2 and 3 at rates 10 and 4 the summary holds quantity 5 and
                // value 2*10 + 3*4 = 32.
                summary = (from productivity in productivities
                           group productivity by 1 into groupedProductivities
                           select new DailyProductivitySummary(date,
                           groupedProductivities.Sum(sq => sq.Quantity),
                           groupedProductivities.Sum(st => st.Quantity * st.Rate))).First();
            }

            return summary;
        }


        #endregion

        #region ProductivityLock

        /// <summary>
        /// List all productivity Locks
        /// </summary>
        /// <param name="productivityLockId"></param>
        /// <param name="siteId"></param>
        /// <param name="centreId"></param>
        /// <param name="customerId"></param>
        /// <param name="dateWeekEnding"></param>
        /// <returns></returns>
        public static List<ProductivityLock> ListProductivityLock(int? productivityLockId, int? siteId, int? centreId, int? customerId, DateTime? dateWeekEnding)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListProductivityLock(productivityLockId, siteId, centreId, customerId, dateWeekEnding);
        }

        #endregion

        #region Invoice

        /// <summary>
        /// List all Invoices
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <param name="siteId"></param>
        /// <param name="customerId"></param>
        /// <param name="centreId"></param>
        /// <param name="date"></param>
        /// <param name="dateWeekEnding"></param>
        /// <param name="isCredited"></param>
        /// <returns></returns>
        public static List<Invoice> ListInvoice(int? invoiceId, int? siteId, int? customerId, int? centreId, DateTime? date, DateTime? dateWeekEnding, bool? isCredited)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListInvoice(invoiceId, siteId, customerId, centreId, date, dateWeekEnding, isCredited);
        }

        /// <summary>
        /// List all Invoice details
        /// </summary>
        /// <param name="invoiceId"></param>
        /// <param name="siteId"></param>
        /// <param name="customerId"></param>
        /// <param name="centreId"></param>
        /// <param name="date"></param>
        /// <param name="dateWeekEnding"></param>
        /// <param name="isCredited"></param>
        /// <returns></returns>
        public static List<InvoiceDetail> ListInvoiceDetail(int? invoiceId, int? siteId, int? customerId, int? centreId, DateTime? date, DateTime? dateWeekEnding, bool? isCredited)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListInvoiceDetail(invoiceId, siteId, customerId, centreId, date, dateWeekEnding, isCredited);
        }

        #endregion

        /// <summary>
        /// Values run from Sunday = 0 to Monday = 6, the reverse of DayOfWeek, so casting between
        /// the two gives the wrong day.
        /// </summary>
        public enum ProductivityDay
        {
            Sunday,
            Saturday,
            Friday,
            Thursday,
            Wednesday,
            Tuesday,
            Monday
        }

        /// <summary>
        /// Sets the lock flag for one centre and day; pl may be null, in which case the existing
        /// lock is found or a new one is built.
        /// </summary>
        public static void LockProductivity(ProductivityLock pl, int siteId, int centreId, int? customerId, DateTime lockDate, string currentUser, bool isLock)
        {
            //try to un lock prod if prod has been invoiced

            Invoice invoice = null;
            // Unlocking a day that an uncredited invoice already covers credits that invoice,
            // marks it unprinted and clears its export date, so it can be produced again; locking
            // never touches invoices.
            if (isLock == false && IsInvoiced(siteId, centreId, customerId, lockDate, out invoice) && invoice != null)
            {
                invoice.IsCredited = true;
                invoice.IsPrinted = false;
                invoice.DateOfExport = null;
                SaveInvoice(invoice, currentUser);
            }

            if (pl == null)
                pl = ListProductivityLock(null, siteId, centreId, customerId, lockDate.GetWeekEndingDate()).Find(item => item.Date == lockDate);

            if (pl == null)
                pl = new ProductivityLock() { SiteId = siteId, CentreId = centreId, CustomerId = customerId.Value, Date = lockDate };

            // The flag is set and saved whether the lock was passed in, found or newly made.
            pl.IsLocked = isLock;
            SaveProductivityLock(pl, currentUser);
        }

        /// <summary>
        /// A day counts as invoiced when an uncredited invoice line exists for it; only the first
        /// line's invoice is returned, even if lines point at several invoices.
        /// </summary>
        private static bool IsInvoiced(int siteId, int centreId, int? customerId, DateTime date, out Invoice invoice)
        {
            List<InvoiceDetail> details = ListInvoiceDetail(null, siteId, customerId, centreId, date, null, false);

            // An invoice id of zero or less means the line belongs to no saved invoice.
            if (details != null && details.Count > 0 && details.FirstOrDefault().InvoiceId > 0)
            {
                // This can still yield null if that invoice is already credited, while the method
                // returns true.
                invoice = ListInvoice(details.FirstOrDefault().InvoiceId, null, null, null, null, null, false).FirstOrDefault();
                return true;
            }
            else
            {
                invoice = null;
                return false;
            }
        }
    }
}
