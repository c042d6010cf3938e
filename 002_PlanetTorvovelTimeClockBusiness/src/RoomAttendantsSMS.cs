/*
 * Builds a room-attendant message set: the constructor fetches the SMS list for one site, date and
 * employee and passes it to ProcessSMSRule, swallowing any exception either step throws.
 */
using System;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    public class RoomAttendantsSMS : BaseSMS
    {
        public RoomAttendantsSMS(int siteId, DateTime eventDate, int employeeId)
        {
            try
            {
                List<SMS> smsList = SMSMethods.ListSMSRoomAttendant(siteId, eventDate, employeeId);
                ProcessSMSRule(smsList);
            }
            catch
            {
                //Do Nothing
            }
        }

 
    }
}
