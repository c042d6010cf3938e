using System;
using System.Collections.Generic;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Licences, lookups and reference data.
    /// </summary>
    public partial class DataLayer
    {
        #region License

        /// <summary>The licences, with whether no site uses the licence key any more.</summary>
        public List<License> ListLicense(Guid? licenseKey)
        {
            return ReadList<License>(
                @"select l.*, not exists (select 1 from Site s where s.LicenseKey = l.LicenseKey) as CanDelete
                  from License l where (@licenseKey is null or l.LicenseKey = @licenseKey) order by l.LicenseId",
                Factory.PopulateLicenseList, P("licenseKey", licenseKey));
        }

        /// <summary>
        /// The licence keys of the sites the user works at: the employee's site, the sites that
        /// the user's authorisations name directly or through a site group, and every site of the
        /// user's organisation where an authorisation covers the whole organisation.
        /// </summary>
        public List<Guid> ListLicenseKeyByUserId(Guid userId)
        {
            return Read(
                @"select distinct s.LicenseKey from Site s
                  where s.LicenseKey is not null
                    and (s.SiteID in (select SiteID from Employee where UserID = @userId)
                         or exists (select 1 from UserRoleAuth a join aspnet_Users u on u.UserId = a.UserId
                                    where a.UserId = @userId
                                      and (a.SiteId = s.SiteID
                                           or a.SiteGroupId in (select SiteGroupId from SiteGroupSite where SiteId = s.SiteID)
                                           or (a.WholeOrg and u.OrganisationId = s.OrganisationID))))",
                reader =>
                {
                    List<Guid> keys = new List<Guid>();
                    while (reader.Read())
                    {
                        keys.Add(reader.GetGuid(0));
                    }
                    return keys;
                },
                P("userId", userId));
        }

        #endregion

        #region Lookups

        public TimeType GetTimeType(int timeTypeId)
        {
            return Read("select * from TimeType where TimeTypeID = @timeTypeId", Factory.TimeType, P("timeTypeId", timeTypeId));
        }

        public Weekday GetWeekday(int weekdayId)
        {
            return Read("select * from Weekday where WeekdayID = @weekdayId", Factory.Weekday, P("weekdayId", weekdayId));
        }

        public TagVersion GetLatestTagVersion()
        {
            return Read("select * from TagVersion order by TagVersionID desc limit 1", Factory.PopulateTagVersion);
        }

        #endregion
    }
}
