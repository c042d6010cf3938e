/*
 * Returns what a fresh DataLayer's ListMissingGeocodeProfile gives, as CustomerOrdinateCache rows,
 * with no filtering here.
 */
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
  public class MapMethods
  {
    public static List<CustomerOrdinateCache> ListMissingGeocodeProfile()
    {
      var dataLayer = new DataLayer();
      return dataLayer.ListMissingGeocodeProfile();
    }
  }
}
