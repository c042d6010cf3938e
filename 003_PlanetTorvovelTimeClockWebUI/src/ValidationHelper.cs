/*
 * Checks strings against a pattern for a signed number with one to three integer digits and up to
 * four decimals.
 */
using System.Text.RegularExpressions;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    public class ValidationHelper
    {
        
        /// <summary>
        /// For example, "-12.5" matches, while "1234" and "1.23456" do not.
        /// </summary>
        public const string EX_HOURLYRATE = @"^[\-]?\d{1,3}(\.\d{1,4})?$";
        

        public static bool Validate(string value, string expression)
        {
            Regex r = new Regex(EX_HOURLYRATE);
            return r.IsMatch(value);
        }
    }
}
