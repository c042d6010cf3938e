/*
 * Lists guest feedback by passing every filter argument unchanged to the data layer and returning
 * its list as is.
 */
using System;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;
using System.Web;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public static class GuestMethods
    {
        public static List<GuestFeedback> ListGuestFeedback(Guid userId, int componentId, int siteId, string rosterCentreIds, string centreIds, int? subCentreId, DateTime startDate, DateTime endDate)
        {
            // A new DataLayer is made on each call, so this class keeps no state between calls.
            return new DataLayer().ListGuestFeedback(userId, componentId, siteId, rosterCentreIds, centreIds, subCentreId, startDate, endDate);
        }
    }
}
