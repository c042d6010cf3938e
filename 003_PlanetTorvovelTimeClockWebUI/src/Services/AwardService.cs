/*
 * WCF service that lists, saves and deletes an organisation's awards, passing each call to
 * business methods.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using System.ServiceModel.Activation;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AwardService
    {
        [OperationContract]
        public List<AwardServiceEntity> ListAwardServiceEntity(int organisationId)
        {
            return OrganisationMethods.ListAwardServiceEntity(organisationId);
        }

        [OperationContract]
        public void SaveAwardServiceEntity(List<AwardServiceEntity> awardList)
        {
            // Role.CurrentUser is passed along with the list, so the acting user comes from the
            // server side rather than from the request.
            OrganisationMethods.SaveAwardServiceEntity(awardList, Role.CurrentUser);
        }

        [OperationContract]
        public void DeleteAward(int awardId)
        {
            // Deletion goes through LoadingMethods, not OrganisationMethods like the other two
            // operations.
            LoadingMethods.DeleteAward(awardId);
        }
    }
}
