using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Organisations, sites, centres and departments.
    /// </summary>
    public partial class DataLayer
    {
        #region Organisation

        /// <summary>The organisation with the names of its cultures.</summary>
        const string OrganisationQuery =
            @"select o.*, cg.Name as LcidGeneralName, cn.Name as LcidNumberFormatName, cd.Name as LcidDateFormatName
              from Organisation o
              left join Culture cg on cg.LCID = o.LcidGeneral
              left join Culture cn on cn.LCID = o.LcidNumberFormat
              left join Culture cd on cd.LCID = o.LcidDateFormat ";

        public Organisation GetOrganisation(int organisationId)
        {
            return Read(OrganisationQuery + "where o.OrganisationID = @organisationId", Factory.PopulateOrganisation,
                P("organisationId", organisationId));
        }

        /// <summary>The organisation whose authorisation code this is (case aside).</summary>
        public Organisation GetOrganisation(string authorisationCode)
        {
            return Read(OrganisationQuery + "where lower(o.AuthorisationCode) = lower(@authorisationCode)", Factory.PopulateOrganisation,
                P("authorisationCode", authorisationCode));
        }

        #endregion

        #region Site

        /// <summary>
        /// The site with its mail settings, country and culture names; its number of rooms, whether
        /// nothing hangs on it yet, and its forecast locking hours and spend inflation from the
        /// site's latest metadata.
        /// </summary>
        const string SiteQuery =
            @"select s.*, ms.MailServer, ms.MailPort, ms.MailUsername, ms.MailPassword, ms.MailSender, ms.MailSSLRequired,
                     (select count(*) from Room r where r.SiteId = s.SiteID) as NumberOfRooms,
                     not exists (select 1 from Employee e where e.SiteID = s.SiteID)
                       and not exists (select 1 from SiteDepartment sd where sd.SiteId = s.SiteID) as CanDelete,
                     co.Name as CountryName, cg.Name as LcidGeneralName, cn.Name as LcidNumberFormatName, cd.Name as LcidDateFormatName,
                     coalesce((select m.Value from SiteMetaData m where m.SiteId = s.SiteID and m.MetaDataTypeId = @lockingType
                               order by m.DateStart desc nulls last limit 1), 0) as DMForecastLocking,
                     (select m.Value from SiteMetaData m where m.SiteId = s.SiteID and m.MetaDataTypeId = @inflationType
                      order by m.DateStart desc nulls last limit 1) as InflationForecastSpend
              from Site s
              left join MailSettings ms on ms.SiteID = s.SiteID
              left join Country co on co.CountryId = s.CountryId
              left join Culture cg on cg.LCID = s.LcidGeneral
              left join Culture cn on cn.LCID = s.LcidNumberFormat
              left join Culture cd on cd.LCID = s.LcidDateFormat ";

        public Site GetSite(int siteId)
        {
            return Read(SiteQuery + "where s.SiteID = @siteId", Factory.PopulateSite, P("siteId", siteId),
                P("lockingType", (int)MetaDataType.Values.DMForecastLockingHours), P("inflationType", (int)MetaDataType.Values.InflationForecastSpend));
        }

        #endregion
    }
}
