/*
 * Static accessors for the signed-in user's organisation, site, membership key and name. Each
 * property recomputes its value on every read, so UserSiteId performs a membership lookup and a
 * site query each time.
 */
using System;
using Planet.Torvovel.TimeClock.Common;
using System.Web.Security;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Web.UI.code;
using System.Web;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    public static class Role
    {
        public static int? UserOrganisationId
        {
            get
            {
                int? output = null;
                OrganisationSettings settings = new OrganisationSettings();
                // An empty organisation id gives null. A non-numeric value makes Convert.ToInt32
                // throw a FormatException.
                if (!string.IsNullOrEmpty(settings.OrganisationId))
                    output = Convert.ToInt32(settings.OrganisationId);
                return output;
            }
        }

        public static int? UserSiteId
        {
            get
            {
                // Requires a signed-in membership user. The provider key is converted to a Guid
                // and then used to look up the employee's site.
                return SiteMethods.GetSiteIdForEmployee(Utilities.ToGuid(Membership.GetUser().ProviderUserKey));
            }
        }

        public static Guid UserUserId
        {
            get
            {
                return Utilities.ToGuid(Membership.GetUser().ProviderUserKey);
            }
        }

        public static string CurrentUser
        {
            get
            {
                return HttpContext.Current.User.Identity.Name;
            }
        }
    }
}
