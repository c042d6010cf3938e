/*
 * Byte enum for a customer's next-activity state, NoStatus being zero.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    public enum CustomerNextActivityStatusType : byte
    {
        NoStatus = 0,
        PassedActivity = 1,
        NextActivity = 2,
        OverdueActivity = 3
    }
}
