/*
 * WCF service that gives clients accommodation codes and availability, plus country and language
 * lists. Each operation passes its arguments unchanged to AccommodationMethods or General and
 * returns their result, with no checks or state of its own.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Planet.Torvovel.TimeClock.Business;
using Planet.Torvovel.TimeClock.Common;
using System.ServiceModel.Activation;

namespace Planet.Torvovel.TimeClock.Web.UI.Services
{
    /// <summary>
    /// Every service class in this document uses this same contract namespace. Compatibility mode
    /// is Allowed rather than Required, so the service runs whether or not the host turns on
    /// ASP.NET compatibility.
    /// </summary>
    [ServiceContract(Namespace = "Planet.Torvovel.TimeClock.Common")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AccommodationService
    {
        [OperationContract]
        public List<AccommodationCode> ListAccommodationCode(int? accommodationCodeId, int? siteId, bool? includeLegacy)
        {
            return AccommodationMethods.ListAccommodationCode(accommodationCodeId, siteId, includeLegacy);
        }

        [OperationContract]
        public List<AccommodationAvailability> ListAccommodationAvailability(int siteId, int? accommodationCodeId, bool? isLegacy, DateTime? priorDate)
        {
            return AccommodationMethods.ListAccommodationAvailability(siteId, accommodationCodeId, isLegacy, priorDate);
        }

        [OperationContract]
        public void SaveAccommodationAvailability(AccommodationEntry entry)
        {
            AccommodationMethods.SaveAccommodationAvailability(entry);
        }
        
        [OperationContract]
        public List<Country> ListCountry()
        {
            return General.ListCountry();
        }

        [OperationContract]
        public List<Language> ListLanguage()
        {
            return General.ListLanguage();
        }
    }
}
