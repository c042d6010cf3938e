/*
 * Extension helpers for a data reader and for dates: a case-insensitive column lookup, rolling a
 * date back to a given weekday, and finding a month's last day.
 */
using System;
using System.Data;
using System.Security.Cryptography;


namespace Planet.Torvovel.TimeClock.Common
{
    static class Extensions
    {
        public static bool ColumnExists(this IDataReader dr, string ColumnName)
        {
            // A linear scan with ordinal, case-insensitive comparison; a reader with no fields
            // returns false.
            for (int fld = 0; fld < dr.FieldCount; fld++)
            {
                if (dr.GetName(fld).Equals(ColumnName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns this date if it has the weekStartDay, otherwise finds the previous day with that day.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime refdate, DayOfWeek weekStartDay)
        {
            var result = refdate;
            int maxIterations = 6;

            // Checks, then steps back, at most six times; this covers all seven weekdays and keeps
            // the time of day. For example, a Monday with weekStartDay Tuesday reaches Tuesday on
            // the sixth step.
            for (var b = 0; b > -maxIterations; b--)
            {
                if (result.DayOfWeek == weekStartDay)
                    break;
                result = result.AddDays(-1);
            }

            return result;
        }

        public static DateTime EndOfMonth(this DateTime refDate)
        {
            // Takes the first of the month, adds a month, then subtracts a day, dropping the time
            // to midnight. Any February day in a leap year gives the 29th.
            return new DateTime(refDate.Year, refDate.Month, 1).AddMonths(1).AddDays(-1);
        }
    }
}
