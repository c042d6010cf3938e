/*
 * Turns booking and pickup changes into data-layer calls, resolving site, property code, GST and
 * yield level where the caller does not supply them. UpdatePickupCache rebuilds pickup figures for
 * the date span of a save list and writes back only the dates in that list. SaveBookings sends a
 * cancelled booking to the cancellation path and returns. Otherwise it fills in tax and yield
 * details before the full save. The remaining methods create a new DataLayer per call and forward
 * their arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public static partial class DataContractMethods
    {
        /// <summary>
        /// A null or empty list does nothing, and so does a site with no parameter set. Otherwise
        /// one site and one date span are derived from the list, pickups are rebuilt over that
        /// span, and only matching dates are cached.
        /// </summary>
        public static void UpdatePickupCache(string currentUser, List<DateValueItem> saveList)
        {
            if (saveList != null && saveList.Count > 0)
            {
                // Only one site is handled per call; if the list mixes sites, the highest SiteId
                // is used for all of them.
                int siteId = saveList.Max(i => i.SiteId);
                DateTime minDate = saveList.Min(i => i.Date);
                DateTime maxDate = saveList.Max(i => i.Date);

                DataLayer dl = new DataLayer();
                List<ParameterSetValues> paramSetList = dl.ListParameterSetValues(siteId, 5);
                if (paramSetList != null && paramSetList.Count > 0)
                {
                    // Only the first parameter set is read; each null column falls back to the
                    // fixed default after ??, and processDate falls back to today.
                    ParameterSetValues parameterSetValues = paramSetList[0];
                    int organisationId = parameterSetValues.Int01 ?? 34;
                    int pTypeId = parameterSetValues.Int02 ?? 0;
                    int typeId = parameterSetValues.Int03 ?? 0;
                    int centreId = parameterSetValues.Int04 ?? 1;
                    bool onlyNewBooking = parameterSetValues.Bit01 ?? false;
                    decimal cutoffDay = parameterSetValues.Dec01 ?? 30;
                    decimal p1 = parameterSetValues.Dec02 ?? -5;
                    decimal p2 = parameterSetValues.Dec03 ?? -5;

                    string taskType = parameterSetValues.Str01;
                    DateTime processDate = parameterSetValues.Date01 ?? DateTime.Today;

                    List<Pickup> pickupList = DataContractMethods.BuildPickupData(organisationId, siteId, processDate,
                       minDate, maxDate, cutoffDay, p1, centreId, taskType, p2, false);

                    // Pickups are built for every period in the span, but a period is cached only
                    // if the save list has an item with exactly that date. For example, saved
                    // dates of the 3rd and 5th build periods for the 3rd to the 5th, and the 4th
                    // is skipped. Each check scans the whole save list.
                    foreach (Pickup pickupItem in pickupList)
                    {
                        //if this record is not in cache, do not save during update process
                        if (saveList.Count(i => i.Date == pickupItem.DateEndPeriod) > 0)
                        {
                            // save results
                            dl.SavePickupCachedResults(parameterSetValues.ParameterSetValuesId, pickupItem, currentUser);
                        }
                    }
                }
            }
        }

        public static List<Booking> ListLatestBookings(int organisationId, int siteId, DateTime date, int numberReturn)
        {
            // The property code is looked up for the given date, so the same site can map to a
            // different code on another date.
            string propCode = SiteMethods.GetSitePropCode(organisationId, siteId, date);

            DataLayer dl = new DataLayer();
            return dl.ListLatestBookings(propCode, numberReturn);
        }

        public static List<Booking> ListLatestBookingsWithAvgRateOfDate(int organisationId, int siteId, string dateSep, string dateString, DateTime dateStart, DateTime dateEnd)
        {
            DataLayer dl = new DataLayer();
            return dl.ListLatestBookingsWithAvgRateOfDate(organisationId, siteId, dateSep, dateString, dateStart, dateEnd);
        }

        public static List<BookingRoomSold> ListBookingRoomSoldByDate(string propCode, DateTime startDate, DateTime endDate, DateTime lastRateUpdateDate, int limitNumber, bool isWithinPeriod)
        {
            DataLayer dl = new DataLayer();
            return dl.ListBookingRoomSoldByDate(propCode, startDate, endDate, lastRateUpdateDate, limitNumber, isWithinPeriod);
        }

        public static List<Booking> ListBookingInfo(int siteId, DateTime eventDate, DateTime dateStart, DateTime dateEnd)
        {
            DataLayer dl = new DataLayer();
            return dl.ListBookingInfo(siteId, eventDate, dateStart, dateEnd);
        }

        public static List<Booking> ListBookingByBookDate(int siteId, DateTime bookDateStart, DateTime bookDateEnd)
        {
            DataLayer dl = new DataLayer();
            return dl.ListBookingByBookDate(siteId, bookDateStart, bookDateEnd);
        }
        public static void DeleteBooking(string propertyCode, int bookingNumer, DateTime eventDate)
        {
            DataLayer dl = new DataLayer();
            dl.DeleteBooking(propertyCode, bookingNumer, eventDate);
        }

        public static void SaveBookings(string propCode, int bookingNumber, DateTime eventDate, DateTime bookDate,
            DateTime? cancellationDate, DateTime? arrDate, DateTime? depDate, string departureTime, string lastName, string firstname, string reservationist,
            string yieldLevelCode, int? distributionChannelId, string distributionChannelByRateCode, string rateCodeGroup, string rateCodeDetail,
            string roomType, string market, string sourceName, int? rmNt, decimal? price, decimal? totalRevenue, decimal? accomRevenue, decimal? fbRevenue, decimal? otherRevenue, 
            int? groupNumber, int? groupRmNt, string currentUser)
        {
            DataLayer dl = new DataLayer();
            var siteId = SiteMethods.GetSiteIdByPropCode(propCode);

            // An unknown property code, or a site id of zero or less, makes the call do nothing,
            // with no error.
            if (siteId.HasValue && siteId > 0)
            {
                // A cancellation is recorded instead of a booking, with eventDate as both start
                // and end and a null rmNt sent as 0. The early return means the booking row itself
                // is not saved.
                if (cancellationDate != null)
                {
                    dl.SaveBookingCancellation(bookingNumber, siteId.Value, cancellationDate.Value, eventDate, eventDate, rmNt ?? 0, rateCodeDetail, price, currentUser);
                    return;
                }

                Site site = SiteMethods.GetSite(siteId.Value);
                var appCurrDateTime = OrganisationMethods.GetApplicationCurrentDateTime();
                // GST is taken for the application's current date, falling back to today, not for
                // the event or booking date.
                DateTime appCurrDate = appCurrDateTime.HasValue ? appCurrDateTime.Value.Date : DateTime.Today;
                decimal? gstPercent = SiteMethods.GetGstPercentBySiteId(siteId.Value, appCurrDate);
                // A yield level is derived only when none was given and a rate code exists. The
                // group code is preferred over the detail code, and the first match wins. For
                // example, a group "" with detail "X" looks up "X". No match leaves the yield
                // level empty.
                if (string.IsNullOrEmpty(yieldLevelCode) && (!string.IsNullOrEmpty(rateCodeGroup) || !string.IsNullOrEmpty(rateCodeDetail)))
                {
                    string rateCode = !string.IsNullOrEmpty(rateCodeGroup) ? rateCodeGroup : rateCodeDetail;
                    var rateCodeList = dl.ListRateCodeByCode(siteId.Value, rateCode);
                    if (rateCodeList.Count > 0) { yieldLevelCode = rateCodeList[0].YieldLevelCode; }
                }

                dl.SaveBookings(bookingNumber, eventDate, null, null, groupNumber, null, null, null, null, null,
                    arrDate, depDate, lastName, firstname, propCode, roomType, null, rmNt, bookDate, null, null, price, null, 
                    totalRevenue, accomRevenue, fbRevenue, otherRevenue, null,
                    null, groupRmNt, null, null, null, null, null, reservationist, null, null, null, null, null, null, null, null,
                    rateCodeDetail, rateCodeGroup, distributionChannelId, distributionChannelByRateCode, departureTime,
                    null, siteId, gstPercent, site.OrganisationId, yieldLevelCode, null, market, null, sourceName);
            }
        }

        /// <summary>
        /// Passes historicalId into the same cancellation save that SaveBookings fills with the
        /// booking number.
        /// </summary>
        public static void SaveBuchCancellation(int historicalId, int siteId, DateTime cancellationDate, DateTime dateStart, DateTime dateEnd, int rmNt, string rateCode, decimal? rate, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.SaveBookingCancellation(historicalId, siteId, cancellationDate, dateStart, dateEnd, rmNt, rateCode, rate, currentUser);
        }
    }
}
