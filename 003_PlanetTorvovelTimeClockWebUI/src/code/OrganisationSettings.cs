using System.Linq;
using System.Web.Security;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI.code
{
    /// <summary>
    /// The organisation a request works in: the signed-in user's own organisation, or for a user
    /// with none (a portal administrator) the organisation whose code the
    /// PortalAdminOrganisationCode setting gives.
    /// </summary>
    public class OrganisationSettings
    {
        public string OrganisationId
        {
            get
            {
                MembershipUser user = Membership.GetUser();
                if (user != null)
                {
                    AspUser aspUser = SecurityMethods.ListAspUser(null, user.ProviderUserKey.ToGuid(), null, false).FirstOrDefault();
                    if (aspUser != null && aspUser.OrganisationId.HasValue)
                    {
                        return aspUser.OrganisationId.Value.ToString();
                    }
                }
                Organisation organisation = OrganisationMethods.GetOrganisation(TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.PortalAdminOrganisationCode));
                return organisation == null ? null : organisation.OrganisationId.ToString();
            }
        }
    }
}
