using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Npgsql;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Organisations, sites, centres and departments. The structure belongs to the organisation:
    /// department, roster centre, centre, sub-centre and micro-centre; a site works with the
    /// departments that SiteDepartment links to it.
    /// </summary>
    public partial class DataLayer
    {
        /// <summary>The budget types of departments that this area picks out (BudgetType.Type).</summary>
        const int PmsBudgetType = (int)BudgetType.Type.PMS, FeedbackBudgetType = (int)BudgetType.Type.GFB;

        /// <summary>Whether the department d is linked to the site @siteId (or no site is given).</summary>
        const string AtSite = " (@siteId is null or exists (select 1 from SiteDepartment sd where sd.SiteId = @siteId and sd.DepartmentId = d.DepartmentID)) ";

        /// <summary>Whether the employee @employeeId has a pay rate in the department d (or no employee is given).</summary>
        const string ForEmployee = " (@employeeId is null or exists (select 1 from EmployeeRate er where er.EmployeeId = @employeeId and er.DepartmentId = d.DepartmentID)) ";

        /// <summary>Whether anything is recorded against the centre c: sales, forecasts, budgets or rosters.</summary>
        const string CentreHasTransactions =
            @"(exists (select 1 from Sale x where x.CentreID = c.CentreId) or exists (select 1 from Forecast x where x.CentreID = c.CentreId)
               or exists (select 1 from BudgetForecast x where x.CentreID = c.CentreId) or exists (select 1 from Roster x where x.CentreID = c.CentreId))";

        /// <summary>Whether anything is recorded against the sub-centre sc: sales, forecasts, budgets or time cards.</summary>
        const string SubCentreHasTransactions =
            @"(exists (select 1 from Sale x where x.SubCentreID = sc.SubCentreId) or exists (select 1 from Forecast x where x.SubCentreID = sc.SubCentreId)
               or exists (select 1 from BudgetForecast x where x.SubCentreID = sc.SubCentreId) or exists (select 1 from TimeCardShift x where x.SubCentreID = sc.SubCentreId))";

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

        public List<Organisation> ListOrganisation()
        {
            return ReadList<Organisation>(OrganisationQuery + "order by o.DisplayIndex, o.Name", Factory.PopulateOrganisationList);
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

        /// <summary>The metadata types that SiteQuery reads, with the parameters of the caller.</summary>
        static NpgsqlParameter[] SiteParameters(params NpgsqlParameter[] parameters)
        {
            return parameters.Concat(new[] { P("lockingType", (int)MetaDataType.Values.DMForecastLockingHours),
                P("inflationType", (int)MetaDataType.Values.InflationForecastSpend) }).ToArray();
        }

        public Site GetSite(int siteId)
        {
            return Read(SiteQuery + "where s.SiteID = @siteId", Factory.PopulateSite, SiteParameters(P("siteId", siteId)));
        }

        /// <summary>The sites of the organisation; legacy sites only when showLegacy is not false.</summary>
        public List<Site> ListSite(int? organisationId, bool? showLegacy)
        {
            return ReadList<Site>(SiteQuery +
                @"where (@organisationId is null or s.OrganisationID = @organisationId)
                    and (@showLegacy is null or @showLegacy or not coalesce(s.IsLegacy, false))
                  order by s.DisplayIndex, s.Name",
                Factory.PopulateSiteList, SiteParameters(P("organisationId", organisationId), P("showLegacy", showLegacy)));
        }

        /// <summary>
        /// The organisation's sites for a pick list: one site when siteId is given. listSites and
        /// arg5 (sites with their competition names) change nothing here.
        /// </summary>
        public List<SiteServiceEntity> ListSite(int? organisationId, bool showLegacy, int? siteId, bool listSites, bool arg5)
        {
            return ReadList<SiteServiceEntity>(
                @"select s.SiteID, s.Name from Site s
                  where (@organisationId is null or s.OrganisationID = @organisationId) and (@siteId is null or s.SiteID = @siteId)
                    and (@showLegacy or not coalesce(s.IsLegacy, false))
                  order by s.DisplayIndex, s.Name",
                Factory.PopulateSiteServiceEntityList, P("organisationId", organisationId), P("siteId", siteId), P("showLegacy", showLegacy));
        }

        /// <summary>The sites of the site group (every site when none is given).</summary>
        public List<Site> ListSiteBySiteGroup(int? siteGroupId, bool? showLegacy)
        {
            return ReadList<Site>(SiteQuery +
                @"where (@siteGroupId is null or exists (select 1 from SiteGroupSite gs where gs.SiteGroupId = @siteGroupId and gs.SiteId = s.SiteID))
                    and (@showLegacy is null or @showLegacy or not coalesce(s.IsLegacy, false))
                  order by s.DisplayIndex, s.Name",
                Factory.PopulateSiteList, SiteParameters(P("siteGroupId", siteGroupId), P("showLegacy", showLegacy)));
        }

        public List<SiteDepartment> ListSiteDepartment(int? siteId)
        {
            return ReadList<SiteDepartment>(
                "select * from SiteDepartment where (@siteId is null or SiteId = @siteId) order by SiteDepartmentId",
                Factory.FillSiteDepartmentList, P("siteId", siteId));
        }

        /// <summary>Links every current department of the site's organisation that is not linked to the site yet.</summary>
        public void InsertSiteDepartments(int siteID, string currentUser)
        {
            Execute(
                @"insert into SiteDepartment (SiteId, DepartmentId, DateCreated, CreatedBy)
                  select s.SiteID, d.DepartmentID, localtimestamp, @currentUser
                  from Site s join Department d on d.OrganisationID = s.OrganisationID
                  where s.SiteID = @siteId and not coalesce(d.IsLegacy, false)
                    and not exists (select 1 from SiteDepartment sd where sd.SiteId = s.SiteID and sd.DepartmentId = d.DepartmentID)
                  order by d.DisplayIndex, d.DepartmentID",
                P("siteId", siteID), P("currentUser", currentUser));
        }

        /// <summary>
        /// The site groups with a site of the organisation, or with no site yet; a group can be
        /// deleted while no user authorisation names it.
        /// </summary>
        public List<SiteGroup> ListSiteGroup(int? orgId, int? siteGroupId)
        {
            return ReadList<SiteGroup>(
                @"select g.*, not exists (select 1 from UserRoleAuth a where a.SiteGroupId = g.SiteGroupId) as CanDelete
                  from SiteGroup g
                  where (@siteGroupId is null or g.SiteGroupId = @siteGroupId)
                    and (@orgId is null
                         or exists (select 1 from SiteGroupSite gs join Site s on s.SiteID = gs.SiteId where gs.SiteGroupId = g.SiteGroupId and s.OrganisationID = @orgId)
                         or not exists (select 1 from SiteGroupSite gs where gs.SiteGroupId = g.SiteGroupId))
                  order by g.GroupName, g.SiteGroupId",
                Factory.FillSiteGroupList, P("orgId", orgId), P("siteGroupId", siteGroupId));
        }

        public List<SiteGroupSite> ListSiteGroupSite(int? siteGroupId, int? siteId)
        {
            return ReadList<SiteGroupSite>(
                @"select gs.*, s.Name as SiteName, g.GroupName
                  from SiteGroupSite gs
                  left join Site s on s.SiteID = gs.SiteId
                  left join SiteGroup g on g.SiteGroupId = gs.SiteGroupId
                  where (@siteGroupId is null or gs.SiteGroupId = @siteGroupId) and (@siteId is null or gs.SiteId = @siteId)
                  order by g.GroupName, s.Name",
                Factory.FillSiteGroupSiteList, P("siteGroupId", siteGroupId), P("siteId", siteId));
        }

        /// <summary>The site's GST percentage in force on the date, from its metadata.</summary>
        public decimal? GetGstPercentBySiteId(int siteId, DateTime date)
        {
            return (decimal?)Scalar(
                @"select Value from SiteMetaData where SiteId = @siteId and MetaDataTypeId = @gstType and (DateStart is null or DateStart <= @date)
                  order by DateStart desc nulls last limit 1",
                P("siteId", siteId), P("gstType", (int)MetaDataType.Values.GSTPercent), P("date", date));
        }

        /// <summary>
        /// The on-cost percentage of the site: that of its latest centre KPI that carries one, or 0.
        /// </summary>
        public decimal GetSiteOnCostPercent(int siteId)
        {
            return (decimal?)Scalar(
                "select OnCost from CentreKPI where SiteID = @siteId and OnCost is not null order by CentreKPIID desc limit 1",
                P("siteId", siteId)) ?? 0m;
        }

        /// <summary>
        /// The site's general manager: a current employee of the site whose job role (else job
        /// title) is General Manager, as the employees' pages tell managers.
        /// </summary>
        public int? GetSiteGeneralManagerID(int siteId)
        {
            return Scalar(
                @"select e.EmployeeID from Employee e left join JobRole j on j.JobRoleId = e.JobRoleId
                  where e.SiteID = @siteId and not coalesce(e.IsLegacy, false) and lower(coalesce(j.Title, e.JobTitle)) = lower(@gm)
                  order by e.EmployeeID limit 1",
                P("siteId", siteId), P("gm", "General Manager")).ToNInt();
        }

        /// <summary>
        /// The site with the organisation above it and, given a sub-centre or a centre, the
        /// department, roster centre and centre above that.
        /// </summary>
        public SiteStructure GetSiteStructure(int siteId, int? centreId, int? subCentreId)
        {
            return Read(
                @"select s.OrganisationID as OrganisationId, s.SiteID as SiteId, d.DepartmentID as DepartmentId, rc.RosterCentreId,
                         c.CentreId, sc.SubCentreId, o.Name as OrganisationName, s.Name as SiteName, d.Name as DepartmentName,
                         rc.Name as RosterCentreName, c.Name as CentreName, sc.Name as SubCentreName,
                         c.DisplayIndex as CentreDisplayIndex, sc.DisplayIndex as SubCentreDisplayIndex
                  from Site s
                  join Organisation o on o.OrganisationID = s.OrganisationID
                  left join SubCentre sc on sc.SubCentreId = @subCentreId
                  left join Centre c on c.CentreId = coalesce(sc.CentreId, @centreId)
                  left join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  left join Department d on d.DepartmentID = rc.DepartmentId
                  where s.SiteID = @siteId",
                reader => Factory.PopulateSiteStructure(reader, true),
                P("siteId", siteId), P("centreId", centreId), P("subCentreId", subCentreId));
        }

        #endregion

        #region Department

        /// <summary>
        /// The departments; one can be deleted while it has no roster centre and no pay rate names
        /// it, and it has transactions once a centre beneath it has.
        /// </summary>
        const string DepartmentRows =
            @"select d.*,
                     not exists (select 1 from RosterCentre r where r.DepartmentId = d.DepartmentID)
                       and not exists (select 1 from EmployeeRate er where er.DepartmentId = d.DepartmentID) as CanDelete,
                     exists (select 1 from RosterCentre r join Centre c on c.RosterCentreId = r.RosterCentreId
                             where r.DepartmentId = d.DepartmentID and " + CentreHasTransactions + @") as HasTransactions
              from Department d ";

        public Department GetDepartment(int departmentId)
        {
            return Read(DepartmentRows + "where d.DepartmentID = @departmentId", Factory.PopulateDepartment, P("departmentId", departmentId));
        }

        /// <summary>The rostering departments of the organisation at the site (arg3 employee, arg4 showLegacy, arg5 budget type, arg6 rostering).</summary>
        public List<Department> ListDepartment(int organisationId, int siteId, int? arg3, bool arg4, int? arg5, bool arg6)
        {
            return ListDepartment(organisationId, siteId, arg3, arg4, null, arg6, arg5);
        }

        /// <summary>
        /// The departments of the organisation, at the site, where the employee has a pay rate; a
        /// budgeting, rostering or budget type filter keeps the departments that match it.
        /// </summary>
        public List<Department> ListDepartment(int? organisationId, int? siteId, int? employeeId, bool? showLegacy, bool? showBudgeting, bool? showRostering, int? budgetTypeId)
        {
            return ReadList<Department>(DepartmentRows +
                @"where (@organisationId is null or d.OrganisationID = @organisationId) and" + AtSite + "and" + ForEmployee + @"
                    and (@showLegacy is null or @showLegacy or not coalesce(d.IsLegacy, false))
                    and (@showBudgeting is null or d.IsBudgeting = @showBudgeting)
                    and (@showRostering is null or d.IsRostering = @showRostering)
                    and (@budgetTypeId is null or d.BudgetTypeID = @budgetTypeId)
                  order by d.DisplayIndex, d.Name",
                Factory.PopulateDepartmentList,
                P("organisationId", organisationId), P("siteId", siteId), P("employeeId", employeeId), P("showLegacy", showLegacy),
                P("showBudgeting", showBudgeting), P("showRostering", showRostering), P("budgetTypeId", budgetTypeId));
        }

        public List<Department> ListDepartmentByOrganisationId(int organisationId)
        {
            return ListDepartment(organisationId, null, null, null, null, null, null);
        }

        public List<Department> ListDepartmentByOrganisationId(int organisationId, bool showLegacy)
        {
            return ListDepartment(organisationId, null, null, showLegacy, null, null, null);
        }

        /// <summary>The departments at the site; with showRostering only those that roster.</summary>
        public List<Department> ListDepartmentByRostering(int? siteId, bool? showLegacy, bool showRostering)
        {
            return ListDepartment(null, siteId, null, showLegacy, null, showRostering ? true : (bool?)null, null);
        }

        /// <summary>Deletes the department with its links to sites and its labels.</summary>
        public void DeleteDepartment(long recordId)
        {
            Execute(
                @"delete from SiteDepartment where DepartmentId = @departmentId;
                  delete from DepartmentLabel where DepartmentId = @departmentId;
                  delete from Department where DepartmentID = @departmentId",
                P("departmentId", recordId));
        }

        public void UpdateDepartmentDisplayIndex(int departmentId, int displayIndex)
        {
            UpdateDisplayIndex("Department", "DepartmentID", "OrganisationID", departmentId, displayIndex);
        }

        public List<DepartmentGroup> ListDepartmentGroup()
        {
            return ReadList<DepartmentGroup>("select * from DepartmentGroup order by DisplayIndex, Name", Factory.FillDepartmentGroupList);
        }

        public List<DepartmentBusinessArea> ListDepartmentBusinessArea()
        {
            return ReadList<DepartmentBusinessArea>("select * from DepartmentBusinessArea order by Name", Factory.FillDepartmentBusinessAreaList);
        }

        public List<DepartmentLabel> ListDepartmentLabel(int? departmentId)
        {
            return ReadList<DepartmentLabel>(
                "select * from DepartmentLabel where (@departmentId is null or DepartmentId = @departmentId) order by DepartmentId, DepartmentLabelId",
                Factory.PopulateDepartmentLabelList, P("departmentId", departmentId));
        }

        #endregion

        #region Roster centre

        /// <summary>The roster centres with their department; one can be deleted while no centre, forecast or budget hangs on it.</summary>
        const string RosterCentreRows =
            @"select r.*,
                     not exists (select 1 from Centre c where c.RosterCentreId = r.RosterCentreId)
                       and not exists (select 1 from Forecast f where f.RosterCentreID = r.RosterCentreId)
                       and not exists (select 1 from BudgetForecast f where f.RosterCentreID = r.RosterCentreId) as CanDelete
              from RosterCentre r
              left join Department d on d.DepartmentID = r.DepartmentId ";

        const string RosterCentreFilter =
            @"where (@organisationId is null or d.OrganisationID = @organisationId) and" + AtSite + @"
                and (@departmentId is null or r.DepartmentId = @departmentId)
                and (@rosterCentreId is null or r.RosterCentreId = @rosterCentreId)
                and (@budgetTypeId is null or d.BudgetTypeID = @budgetTypeId)
                and (@showLegacy is null or @showLegacy or not coalesce(r.IsLegacy, false)) ";

        List<RosterCentre> ListRosterCentre(int? organisationId, int? siteId, int? departmentId, int? rosterCentreId, int? budgetTypeId, bool? showLegacy)
        {
            return ReadList<RosterCentre>(RosterCentreRows + RosterCentreFilter + "order by r.DisplayIndex, r.Name",
                Factory.FillRosterCentreList,
                P("organisationId", organisationId), P("siteId", siteId), P("departmentId", departmentId), P("rosterCentreId", rosterCentreId),
                P("budgetTypeId", budgetTypeId), P("showLegacy", showLegacy));
        }

        public RosterCentre GetRosterCentre(int rosterCentreId)
        {
            return Read(RosterCentreRows + "where r.RosterCentreId = @rosterCentreId", Factory.RosterCentre, P("rosterCentreId", rosterCentreId));
        }

        public RosterCentre GetRosterCentreByCentreId(int centreId)
        {
            return Read(RosterCentreRows + "where r.RosterCentreId = (select RosterCentreId from Centre where CentreId = @centreId)",
                Factory.RosterCentre, P("centreId", centreId));
        }

        public List<RosterCentre> ListRosterCentre(int? siteId, int? departmentId, bool? showLegacy)
        {
            return ListRosterCentre(null, siteId, departmentId, null, null, showLegacy);
        }

        /// <summary>The roster centres of the organisation for a pick list; arg4 is showLegacy.</summary>
        public List<RosterCentreServiceEntity> ListRosterCentre(int? organisationId, int? siteId, int? departmentId, bool arg4)
        {
            return ListRosterCentreByCentreType(organisationId, siteId, departmentId, null, arg4);
        }

        /// <summary>The current roster centres that hold a current centre of the centre type group arg4 (3: payroll).</summary>
        public List<RosterCentreServiceEntity> ListRosterCentreByCentreType(int? organisationId, int? siteId, int? departmentId, int arg4)
        {
            return ListRosterCentreByCentreType(organisationId, siteId, departmentId, arg4, false);
        }

        List<RosterCentreServiceEntity> ListRosterCentreByCentreType(int? organisationId, int? siteId, int? departmentId, int? centreTypeGroupId, bool showLegacy)
        {
            return ReadList<RosterCentreServiceEntity>(
                "select r.RosterCentreId, r.Name, r.DisplayIndex, r.DepartmentId from RosterCentre r left join Department d on d.DepartmentID = r.DepartmentId " +
                RosterCentreFilter +
                @"and (@centreTypeGroupId is null or exists (select 1 from Centre c join CentreType ct on ct.CentreTypeID = c.CentreTypeId
                                                             where c.RosterCentreId = r.RosterCentreId and ct.CentreTypeGroupId = @centreTypeGroupId
                                                               and not coalesce(c.IsLegacy, false)))
                  order by r.DisplayIndex, r.Name",
                Factory.PopulateRosterCentreServiceEntityList,
                P("organisationId", organisationId), P("siteId", siteId), P("departmentId", departmentId), P("rosterCentreId", (int?)null),
                P("budgetTypeId", (int?)null), P("showLegacy", showLegacy), P("centreTypeGroupId", centreTypeGroupId));
        }

        /// <summary>The distribution channels: the roster centres of the PMS departments; arg1 is showLegacy.</summary>
        public List<RosterCentre> ListRosterCentrePms(bool arg1)
        {
            return ListRosterCentre(null, null, null, null, PmsBudgetType, arg1);
        }

        /// <summary>The roster centres of the guest feedback departments.</summary>
        public List<RosterCentre> ListFeedbackRosterCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, bool? showLegacy)
        {
            return ListRosterCentre(orgId, siteId, deptId, rosterCentreId, FeedbackBudgetType, showLegacy);
        }

        public void UpdateRosterCentreDisplayIndex(int sourceRosterCentreID, int displayIndex)
        {
            UpdateDisplayIndex("RosterCentre", "RosterCentreId", "DepartmentId", sourceRosterCentreID, displayIndex);
        }

        #endregion

        #region Centre

        /// <summary>
        /// The centres with their department and centre type group; one can be deleted while it
        /// has no sub-centre and nothing recorded against it. HasCentreKpis and HasSubCentreKpis
        /// tell whether it or one of its sub-centres has a KPI at @kpiSiteId of @kpiDataTypeId.
        /// </summary>
        const string CentreRows =
            @"select c.*, rc.DepartmentId, ct.CentreTypeGroupId,
                     not (" + CentreHasTransactions + @" or exists (select 1 from SubCentre x where x.CentreId = c.CentreId)) as CanDelete,
                     exists (select 1 from CentreKPI k where k.CentreID = c.CentreId and (@kpiSiteId is null or k.SiteID = @kpiSiteId)
                             and (@kpiDataTypeId is null or k.KPIDataTypeID = @kpiDataTypeId)) as HasCentreKpis,
                     exists (select 1 from SubCentreKPI k join SubCentre x on x.SubCentreId = k.SubCentreID
                             where x.CentreId = c.CentreId and (@kpiSiteId is null or k.SiteID = @kpiSiteId)
                             and (@kpiDataTypeId is null or k.KPIDataTypeID = @kpiDataTypeId)) as HasSubCentreKpis
              from Centre c
              left join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
              left join Department d on d.DepartmentID = rc.DepartmentId
              left join CentreType ct on ct.CentreTypeID = c.CentreTypeId ";

        /// <summary>The centres that every filter given keeps; with showWithKpi only those with a KPI of their own or of a sub-centre.</summary>
        List<Centre> ListCentre(int? organisationId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, int? employeeId, bool? showLegacy,
            bool? showWithKpi, bool? showBudgeting, int? kpiDataTypeId, int? centreTypeGroupId, bool? hasWageOp, int? budgetTypeId)
        {
            return ReadList<Centre>(CentreRows +
                @"where (@organisationId is null or d.OrganisationID = @organisationId) and" + AtSite + "and" + ForEmployee + @"
                    and (@departmentId is null or rc.DepartmentId = @departmentId)
                    and (@rosterCentreId is null or c.RosterCentreId = @rosterCentreId)
                    and (@centreId is null or c.CentreId = @centreId)
                    and (@showLegacy is null or @showLegacy or not coalesce(c.IsLegacy, false))
                    and (@showBudgeting is null or d.IsBudgeting = @showBudgeting)
                    and (@centreTypeGroupId is null or ct.CentreTypeGroupId = @centreTypeGroupId)
                    and (@hasWageOp is null or c.HasWageOptimisation = @hasWageOp)
                    and (@budgetTypeId is null or d.BudgetTypeID = @budgetTypeId)
                  order by c.DisplayIndex, c.Name",
                (list, reader) =>
                {
                    Factory.PopulateCentreList(list, reader);
                    if (showWithKpi == true)
                    {
                        list.RemoveAll(c => !c.HasCentreKpis && !c.HasSubCentreKpis);
                    }
                },
                P("organisationId", organisationId), P("siteId", siteId), P("kpiSiteId", siteId), P("departmentId", departmentId),
                P("rosterCentreId", rosterCentreId), P("centreId", centreId), P("employeeId", employeeId), P("showLegacy", showLegacy),
                P("showBudgeting", showBudgeting), P("kpiDataTypeId", kpiDataTypeId), P("centreTypeGroupId", centreTypeGroupId),
                P("hasWageOp", hasWageOp), P("budgetTypeId", budgetTypeId));
        }

        public Centre GetCentre(int centreId)
        {
            return Read(CentreRows + "where c.CentreId = @centreId", Factory.PopulateCentre,
                P("centreId", centreId), P("kpiSiteId", (int?)null), P("kpiDataTypeId", (int?)null));
        }

        /// <summary>The centres of the roster centre.</summary>
        public List<Centre> ListCentre(int rosterCentreId)
        {
            return ListCentre(null, null, null, rosterCentreId, null, null, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// The organisation's centres for a pick list (arg5 employee, arg6 centre type group,
        /// arg7 showLegacy, arg8 showWithKpi).
        /// </summary>
        public List<CentreServiceEntity> ListCentre(int organisationId, int? siteId, int? departmentId, int? rosterCentreId, int? arg5, int arg6, bool arg7, bool arg8, bool? hasWageOp)
        {
            return ListCentre(organisationId, siteId, departmentId, rosterCentreId, null, arg5, arg7, arg8, null, null, arg6, hasWageOp, null)
                .Select(ToServiceEntity).ToList();
        }

        public List<Centre> ListCentre(int? rosterCentreId, int? siteId, bool? showLegacy, int? employeeId, int? departmentId, bool? showWithKpi, bool? showBudgeting, int? kpiDataTypeID, int? centreTypeGroupId, bool? hasWageOp)
        {
            return ListCentre(null, siteId, departmentId, rosterCentreId, null, employeeId, showLegacy, showWithKpi, showBudgeting, kpiDataTypeID, centreTypeGroupId, hasWageOp, null);
        }

        public List<CentreServiceEntity> ListCentreByRosterCentre(int rosterCentreId, bool? showLegacy)
        {
            return ListCentreByRosterCentre(rosterCentreId, showLegacy, true).Select(ToServiceEntity).ToList();
        }

        /// <summary>The centres of the roster centre (arg3 changes nothing here).</summary>
        public List<Centre> ListCentreByRosterCentre(int rosterCentreId, bool? showLegacy, bool arg3)
        {
            return ListCentre(null, null, null, rosterCentreId, null, null, showLegacy, null, null, null, null, null, null);
        }

        /// <summary>The centres of the roster centre at the site (arg2 is showLegacy).</summary>
        public List<Centre> ListCentreByRosterCentre(int rosterCentreId, bool arg2, bool showCentreWithKPI, int? siteId, int? kpiDataTypeId)
        {
            return ListCentre(null, siteId, null, rosterCentreId, null, null, arg2, showCentreWithKPI, null, kpiDataTypeId, null, null, null);
        }

        /// <summary>The centres of the guest feedback departments.</summary>
        public List<Centre> ListFeedbackCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, int? centreId, bool? showLegacy)
        {
            return ListCentre(orgId, siteId, deptId, rosterCentreId, centreId, null, showLegacy, null, null, null, null, null, FeedbackBudgetType);
        }

        static CentreServiceEntity ToServiceEntity(Centre centre)
        {
            return new CentreServiceEntity { CentreId = centre.CentreId, RosterCentreId = centre.RosterCentreId, DepartmentId = centre.DepartmentId, Name = centre.Name, DisplayIndex = centre.DisplayIndex };
        }

        public bool CanDeleteCentre(int centreId)
        {
            return (bool?)Scalar(
                "select not (" + CentreHasTransactions + " or exists (select 1 from SubCentre x where x.CentreId = c.CentreId)) from Centre c where c.CentreId = @centreId",
                P("centreId", centreId)) ?? false;
        }

        /// <summary>Deletes the centre with its sub-centres and their micro-centres and PMS profiles.</summary>
        public void DeleteCentre(int centreId, string currentUser)
        {
            Execute(
                @"delete from MicroCentrePmsProfile where MicroCentreId in
                    (select m.MicroCentreId from MicroCentre m join SubCentre s on s.SubCentreId = m.SubCentreId where s.CentreId = @centreId);
                  delete from MicroCentre where SubCentreId in (select SubCentreId from SubCentre where CentreId = @centreId);
                  delete from SubCentre where CentreId = @centreId;
                  delete from Centre where CentreId = @centreId",
                P("centreId", centreId));
        }

        public void UpdateCentreDisplayIndex(int sourceCentreID, int displayIndex)
        {
            UpdateDisplayIndex("Centre", "CentreId", "RosterCentreId", sourceCentreID, displayIndex);
        }

        #endregion

        #region Centre type

        public List<CentreType> ListCentreType()
        {
            return ReadList<CentreType>("select * from CentreType order by DisplayIndex, Name", Factory.FillCentreTypeList);
        }

        public List<CentreTypeServiceEntity> ListCentreTypeSeviceEntity()
        {
            return ReadList<CentreTypeServiceEntity>(
                "select CentreTypeID as CentreTypeId, Name, CentreTypeGroupId, DisplayIndex from CentreType order by DisplayIndex, Name",
                Factory.PopulateCentreTypeServiceEntityList);
        }

        public List<CentreTypeGroup> ListCentreTypeGroups()
        {
            return ReadList<CentreTypeGroup>("select * from CentreTypeGroup order by DisplayIndex, Name", Factory.PopulateCentreTypeGroupList);
        }

        /// <summary>Writes the centre type's name, group and display order; a type without an id is added.</summary>
        public void SaveCentreType(CentreTypeServiceEntity item, string currentUser)
        {
            Execute(item.CentreTypeId > 0
                    ? @"update CentreType set Name = @name, CentreTypeGroupId = @centreTypeGroupId, DisplayIndex = @displayIndex,
                               DateUpdated = localtimestamp, UpdatedBy = @currentUser
                        where CentreTypeID = @centreTypeId"
                    : @"insert into CentreType (Name, CentreTypeGroupId, DisplayIndex, DateCreated, CreatedBy)
                        values (@name, @centreTypeGroupId, @displayIndex, localtimestamp, @currentUser)",
                P("centreTypeId", item.CentreTypeId), P("name", item.Name), P("centreTypeGroupId", item.CentreTypeGroupId),
                P("displayIndex", item.DisplayIndex), P("currentUser", currentUser));
        }

        #endregion

        #region Sub-centre and micro-centre

        /// <summary>The sub-centres; one can be deleted while nothing is recorded against it.</summary>
        const string SubCentreRows =
            @"select sc.*, not " + SubCentreHasTransactions + @" as CanDelete
              from SubCentre sc
              left join Centre c on c.CentreId = sc.CentreId
              left join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
              left join Department d on d.DepartmentID = rc.DepartmentId ";

        /// <summary>
        /// The sub-centres that every filter given keeps; with showWithKpi only those with a KPI at
        /// the site of the data type; those with an accommodation code only with hasAccommodationCode
        /// (the sales grid asks for them unless it shows the accommodation alone).
        /// </summary>
        List<SubCentre> ListSubCentre(int? organisationId, int? siteId, int? departmentId, int? rosterCentreId, int? centreId, int? subCentreId,
            bool? showLegacy, bool showWithKpi, int? kpiDataTypeId, bool hasAccommodationCode, int? budgetTypeId, string orderBy)
        {
            return ReadList<SubCentre>(SubCentreRows +
                @"where (@organisationId is null or d.OrganisationID = @organisationId) and" + AtSite + @"
                    and (@departmentId is null or rc.DepartmentId = @departmentId)
                    and (@rosterCentreId is null or c.RosterCentreId = @rosterCentreId)
                    and (@centreId is null or sc.CentreId = @centreId)
                    and (@subCentreId is null or sc.SubCentreId = @subCentreId)
                    and (@showLegacy is null or @showLegacy or not coalesce(sc.IsLegacy, false))
                    and (not @showWithKpi or exists (select 1 from SubCentreKPI k where k.SubCentreID = sc.SubCentreId
                                                     and (@siteId is null or k.SiteID = @siteId) and (@kpiDataTypeId is null or k.KPIDataTypeID = @kpiDataTypeId)))
                    and (@hasAccommodationCode or not exists (select 1 from AccommodationCode a where a.SubCentreId = sc.SubCentreId))
                    and (@budgetTypeId is null or d.BudgetTypeID = @budgetTypeId)
                  order by " + orderBy,
                Factory.FillSubCentreList,
                P("organisationId", organisationId), P("siteId", siteId), P("departmentId", departmentId), P("rosterCentreId", rosterCentreId),
                P("centreId", centreId), P("subCentreId", subCentreId), P("showLegacy", showLegacy), P("showWithKpi", showWithKpi),
                P("kpiDataTypeId", kpiDataTypeId), P("hasAccommodationCode", hasAccommodationCode), P("budgetTypeId", budgetTypeId));
        }

        const string SubCentreOrder = "sc.DisplayIndex, sc.Name";

        public SubCentre GetSubCentre(int subCentreId)
        {
            return Read(SubCentreRows + "where sc.SubCentreId = @subCentreId", Factory.PopulateSubCentre, P("subCentreId", subCentreId));
        }

        /// <summary>Every sub-centre, by name.</summary>
        public List<SubCentre> ListSubCentre()
        {
            return ListSubCentre(null, null, null, null, null, null, null, false, null, true, null, "sc.Name, sc.SubCentreId");
        }

        /// <summary>The sub-centres of the roster centre's centres at the site.</summary>
        public List<SubCentre> ListSubCentre(int rosterCentreId, int siteId)
        {
            return ListSubCentre(null, siteId, null, rosterCentreId, null, null, false, false, null, true, null, "c.DisplayIndex, c.Name, " + SubCentreOrder);
        }

        public List<SubCentreServiceEntity> ListSubCentre(int? centreId, bool? showLegacy)
        {
            return ListSubCentre(centreId, showLegacy, null, null, null)
                .Select(sc => new SubCentreServiceEntity { SubCentreId = sc.SubCentreId, Name = sc.Name, DisplayIndex = sc.DisplayIndex }).ToList();
        }

        public List<SubCentre> ListSubCentre(int? centreId, bool? showLegacy, bool? showSubCentreWithKPI, int? siteId, int? kpiDataTypeId)
        {
            return ListSubCentre(null, siteId, null, null, centreId, null, showLegacy, showSubCentreWithKPI == true, kpiDataTypeId, true, null, SubCentreOrder);
        }

        /// <summary>The sub-centres of the centre (arg2 is showLegacy).</summary>
        public List<SubCentre> ListSubCentre(int centreId, bool arg2, bool showSubCentreWithKPI, int? siteId, int? kpiDataTypeId, bool hasAccommodationCode)
        {
            return ListSubCentre(null, siteId, null, null, centreId, null, arg2, showSubCentreWithKPI, kpiDataTypeId, hasAccommodationCode, null, SubCentreOrder);
        }

        /// <summary>The sub-centres of the guest feedback departments.</summary>
        public List<SubCentre> ListFeedbackSubCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, int? centreId, int? subCentreId, bool? showLegacy)
        {
            return ListSubCentre(orgId, siteId, deptId, rosterCentreId, centreId, subCentreId, showLegacy, false, null, true, FeedbackBudgetType, SubCentreOrder);
        }

        public bool CanDeleteSubCentre(int subCentreId)
        {
            return (bool?)Scalar("select not " + SubCentreHasTransactions + " from SubCentre sc where sc.SubCentreId = @subCentreId",
                P("subCentreId", subCentreId)) ?? false;
        }

        /// <summary>Deletes the sub-centre with its micro-centres and their PMS profiles.</summary>
        public void DeleteSubCentre(int subCentreId, string currentUser)
        {
            Execute(
                @"delete from MicroCentrePmsProfile where MicroCentreId in (select MicroCentreId from MicroCentre where SubCentreId = @subCentreId);
                  delete from MicroCentre where SubCentreId = @subCentreId;
                  delete from SubCentre where SubCentreId = @subCentreId",
                P("subCentreId", subCentreId));
        }

        public void UpdateSubCentreDisplayIndex(int sourceSubCentreID, int displayIndex)
        {
            UpdateDisplayIndex("SubCentre", "SubCentreId", "CentreId", sourceSubCentreID, displayIndex);
        }

        /// <summary>The micro-centres, of the sub-centre that subCentreId names when given.</summary>
        public List<MicroCentre> ListMicroCentre(int? microCentreId, int? subCentreId, bool? showLegacy)
        {
            return ReadList<MicroCentre>(
                @"select * from MicroCentre
                  where (@microCentreId is null or MicroCentreId = @microCentreId) and (@subCentreId is null or SubCentreId = @subCentreId)
                    and (@showLegacy is null or @showLegacy or not coalesce(IsLegacy, false))
                  order by DisplayIndex, Name",
                Factory.PopulateMicroCentreList, P("microCentreId", microCentreId), P("subCentreId", subCentreId), P("showLegacy", showLegacy));
        }

        public MicroCentre GetMicroCentre(int microCentreId)
        {
            return ListMicroCentre(microCentreId, null, null).FirstOrDefault();
        }

        #endregion

        #region Restructure

        /// <summary>
        /// Renumbers the item's siblings (the rows with the same parent) 1, 2, ... with the item at
        /// the position displayIndex and the others in their order.
        /// </summary>
        static void UpdateDisplayIndex(string table, string key, string parent, int id, int displayIndex)
        {
            Execute(string.Format(
                @"with s as (select {1} as id,
                                    case when {1} = @id then 2 * @displayIndex - 1
                                         else 2 * row_number() over (partition by {1} = @id order by DisplayIndex, Name, {1}) end as pos
                             from {0}
                             where {2} is not distinct from (select {2} from {0} where {1} = @id) and exists (select 1 from {0} where {1} = @id))
                  update {0} t set DisplayIndex = o.idx
                  from (select id, row_number() over (order by pos, id) as idx from s) o
                  where t.{1} = o.id",
                table, key, parent),
                P("id", id), P("displayIndex", displayIndex));
        }

        /// <summary>
        /// Moves the centre to the end of the roster centre, and its centre type group forecasts
        /// with it. Its forecasts and budgets stay as they are: those of a centre carry no roster
        /// centre, which marks the forecasts of a distribution channel.
        /// </summary>
        public void MoveCentre(int sourceCentreID, int destinationRosterCentreID)
        {
            Execute(
                @"update Centre set RosterCentreId = @destination,
                         DisplayIndex = coalesce((select max(DisplayIndex) from Centre where RosterCentreId = @destination and CentreId <> @source), 0) + 1
                  where CentreId = @source;
                  update CentreTypeGroupForecast set RosterCentreID = @destination,
                         DepartmentID = (select DepartmentId from RosterCentre where RosterCentreId = @destination)
                  where CentreID = @source",
                P("source", sourceCentreID), P("destination", destinationRosterCentreID));
        }

        /// <summary>Moves the roster centre to the end of the department, with its centre type group forecasts.</summary>
        public void MoveRosterCentre(int sourceRosterCentreID, int destinationDepartmentID)
        {
            Execute(
                @"update RosterCentre set DepartmentId = @destination,
                         DisplayIndex = coalesce((select max(DisplayIndex) from RosterCentre where DepartmentId = @destination and RosterCentreId <> @source), 0) + 1
                  where RosterCentreId = @source;
                  update CentreTypeGroupForecast set DepartmentID = @destination where RosterCentreID = @source",
                P("source", sourceRosterCentreID), P("destination", destinationDepartmentID));
        }

        /// <summary>
        /// Moves the sub-centre to the end of the centre; its sales, forecasts, budgets and centre
        /// type group forecasts follow it to the centre and that centre's roster centre.
        /// </summary>
        public void MoveSubCentre(int sourceSubCentreID, int destinationCentreID)
        {
            Execute(
                @"update SubCentre set CentreId = @destination,
                         DisplayIndex = coalesce((select max(DisplayIndex) from SubCentre where CentreId = @destination and SubCentreId <> @source), 0) + 1
                  where SubCentreId = @source;
                  update Sale set CentreID = @destination where SubCentreID = @source;
                  update Forecast set CentreID = @destination, RosterCentreID = (select RosterCentreId from Centre where CentreId = @destination)
                  where SubCentreID = @source;
                  update BudgetForecast set CentreID = @destination, RosterCentreID = (select RosterCentreId from Centre where CentreId = @destination)
                  where SubCentreID = @source;
                  update CentreTypeGroupForecast g set CentreID = @destination, RosterCentreID = c.RosterCentreId, DepartmentID = rc.DepartmentId
                  from Centre c left join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  where c.CentreId = @destination and g.SubCentreID = @source",
                P("source", sourceSubCentreID), P("destination", destinationCentreID));
        }

        /// <summary>Moves the micro-centre to the end of the sub-centre.</summary>
        public void MoveMicroCentre(int sourceMicroCentreId, int destinationSubCentreId)
        {
            Execute(
                @"update MicroCentre set SubCentreId = @destination,
                         DisplayIndex = coalesce((select max(DisplayIndex) from MicroCentre where SubCentreId = @destination and MicroCentreId <> @source), 0) + 1
                  where MicroCentreId = @source",
                P("source", sourceMicroCentreId), P("destination", destinationSubCentreId));
        }

        /// <summary>
        /// Merges the source centre into the destination, in one transaction, and returns the key
        /// of the run. The source's sub-centres, rosters, targets and authorisations go to the
        /// destination; its sales and its forecasts and budgets go along when keepSaleData and
        /// keepForecastData are not 0, else they are dropped. Its wage optimisation is dropped when
        /// useDestinationWageOptimisation, else it replaces the destination's on the same days. Its
        /// KPIs go along, except those the destination already has (same site, data type, KPI type,
        /// budget, version and time of day, the key of a centre's KPIs): these are kept in
        /// KPIRedundant under the run's key and dropped.
        /// </summary>
        public Guid MergeCentres(int sourceCentreID, int destinationCentreID, int keepSaleData, int keepForecastData, bool useDestinationWageOptimisation)
        {
            Guid roll = Guid.NewGuid();
            const string Collides =
                @"exists (select 1 from CentreKPI d where d.CentreID = @destination and d.SiteID is not distinct from k.SiteID
                          and d.KPIDataTypeID is not distinct from k.KPIDataTypeID and d.KPITypeID is not distinct from k.KPITypeID
                          and d.BudgetId is not distinct from k.BudgetId and d.BudgetVersion is not distinct from k.BudgetVersion
                          and d.TimeOfDay is not distinct from k.TimeOfDay)";
            const string SameDay =
                "d.SiteID is not distinct from s.SiteID and d.DateWeekEnding is not distinct from s.DateWeekEnding and d.WeekdayID is not distinct from s.WeekdayID";
            Execute(
                @"insert into KPIRedundant (CentreID, SiteID, KPIDataTypeID, BudgetId, BudgetVersion, Name, KPI, Percentage, CoverCost, DailyCost,
                         EstimatedSpend, KPITypeID, OnCost, KpiLevel, KpiLevelID, KpiSiteID, IsKeyRatio, IsKeyImprovementRatio, TimeOfDay,
                         ActionKey, ActionDescription, ActionDate, DateCreated)
                  select k.CentreID, k.SiteID, k.KPIDataTypeID, k.BudgetId, k.BudgetVersion, k.Name, k.KPI, k.Percentage, k.CoverCost, k.DailyCost,
                         k.EstimatedSpend, k.KPITypeID, k.OnCost, k.KpiLevel, k.KpiLevelID, k.KpiSiteID, k.IsKeyRatio, k.IsKeyImprovementRatio, k.TimeOfDay,
                         @roll, 'Merge of centre ' || @source || ' into centre ' || @destination, localtimestamp, localtimestamp
                  from CentreKPI k where k.CentreID = @source and " + Collides + @";
                  delete from CentreKPITarget where CentreKPIID in (select k.CentreKPIID from CentreKPI k where k.CentreID = @source and " + Collides + @");
                  delete from CentreKPI k where k.CentreID = @source and " + Collides + @";
                  update CentreKPI set CentreID = @destination where CentreID = @source;
                  update Sale set CentreID = @destination where CentreID = @source and @keepSaleData <> 0;
                  delete from Sale where CentreID = @source;
                  update Forecast set CentreID = @destination where CentreID = @source and @keepForecastData <> 0;
                  update BudgetForecast set CentreID = @destination where CentreID = @source and @keepForecastData <> 0;
                  delete from Forecast where CentreID = @source;
                  delete from BudgetForecast where CentreID = @source;
                  delete from WageOptimisation d where not @useDestination and d.CentreID = @destination
                    and exists (select 1 from WageOptimisation s where s.CentreID = @source and " + SameDay + @");
                  delete from WageOpJustification d where not @useDestination and d.CentreID = @destination
                    and exists (select 1 from WageOpJustification s where s.CentreID = @source and " + SameDay + @");
                  update WageOptimisation set CentreID = @destination where CentreID = @source and not @useDestination;
                  update WageOpJustification set CentreID = @destination where CentreID = @source and not @useDestination;
                  delete from WageOptimisation where CentreID = @source;
                  delete from WageOpJustification where CentreID = @source;
                  update SubCentre set CentreId = @destination where CentreId = @source;
                  update Roster set CentreID = @destination where CentreID = @source;
                  update CentreKPIDoWTarget set CentreID = @destination where CentreID = @source;
                  update UserRoleAuth set CentreId = @destination where CentreId = @source;
                  delete from Centre where CentreId = @source",
                P("source", sourceCentreID), P("destination", destinationCentreID), P("keepSaleData", keepSaleData),
                P("keepForecastData", keepForecastData), P("useDestination", useDestinationWageOptimisation), P("roll", roll));
            return roll;
        }

        /// <summary>
        /// Merges the source roster centre into the destination: each of its centres is merged
        /// into the destination's centre of the same name (keeping sales and forecasts) or else
        /// moved there; its own forecasts, budgets, room data and authorisations follow, and it is
        /// deleted.
        /// </summary>
        public void MergeRosterCentres(int sourceRosterCentreID, int destinationRosterCentreID, bool useDestinationWageOptimisation)
        {
            List<Centre> destinationCentres = ListCentre(destinationRosterCentreID);
            foreach (Centre centre in ListCentre(sourceRosterCentreID))
            {
                Centre match = destinationCentres.FirstOrDefault(c => string.Equals(c.Name, centre.Name, StringComparison.OrdinalIgnoreCase));
                if (match != null)
                {
                    MergeCentres(centre.CentreId, match.CentreId, 1, 1, useDestinationWageOptimisation);
                }
                else
                {
                    MoveCentre(centre.CentreId, destinationRosterCentreID);
                }
            }
            Execute(
                @"update Forecast set RosterCentreID = @destination where RosterCentreID = @source;
                  update BudgetForecast set RosterCentreID = @destination where RosterCentreID = @source;
                  update RosterRoomData set RosterCentreID = @destination where RosterCentreID = @source;
                  update CentreTypeGroupForecast set RosterCentreID = @destination,
                         DepartmentID = (select DepartmentId from RosterCentre where RosterCentreId = @destination)
                  where RosterCentreID = @source;
                  update UserRoleAuth set RosterCentreId = @destination where RosterCentreId = @source;
                  delete from RosterCentre where RosterCentreId = @source",
                P("source", sourceRosterCentreID), P("destination", destinationRosterCentreID));
        }

        #endregion

        #region Distribution channels

        /// <summary>
        /// The grid of the distribution channels of the site @siteId over twelve periods from
        /// @dateStart (days when @periodType starts with D, weeks with W, else months): one row a
        /// channel (a roster centre of a PMS department of the site; the one holding the site's
        /// misc account code is the balance), and the total row (id -1) of the site's rooms, the
        /// figures of the centres of its primary departments. The site's departments are those
        /// linked to it, or all the organisation's while none is.
        /// </summary>
        const string ChannelGrid =
            @"with periods as (
                select n, PStart,
                       case upper(left(@periodType, 1)) when 'D' then PStart when 'W' then PStart + interval '6 days'
                            else PStart + interval '1 month' - interval '1 day' end as PEnd
                from (select n, (case upper(left(@periodType, 1)) when 'D' then @dateStart::date + (n - 1)
                                      when 'W' then @dateStart::date + 7 * (n - 1)
                                      else (@dateStart::date + (n - 1) * interval '1 month')::date end)::timestamp as PStart
                      from generate_series(1, 12) n) p),
              siteDepartments as (
                select d.* from Department d join Site s on s.OrganisationID = d.OrganisationID
                where s.SiteID = @siteId
                  and (not exists (select 1 from SiteDepartment x where x.SiteId = s.SiteID)
                       or exists (select 1 from SiteDepartment x where x.SiteId = s.SiteID and x.DepartmentId = d.DepartmentID))),
              primaryCentres as (
                select pc.CentreId from Centre pc join RosterCentre prc on prc.RosterCentreId = pc.RosterCentreId
                join siteDepartments pd on pd.DepartmentID = prc.DepartmentId where pd.IsPrimary),
              channels as (
                select rc.RosterCentreId as RCID, rc.Name as RCName, rc.DisplayIndex as RCDisplayIndex,
                       exists (select 1 from Centre mc where mc.RosterCentreId = rc.RosterCentreId
                               and mc.AccountCode = (select MiscAccountCode from Site where SiteID = @siteId)) as RCIsBalance
                from RosterCentre rc join siteDepartments d on d.DepartmentID = rc.DepartmentId and d.BudgetTypeID = @pmsBudgetType
                where not coalesce(rc.IsLegacy, false)),
              entries as (
                select * from channels where @rosterCentreId is null or RCID = @rosterCentreId or RCIsBalance
                union all select -1, 'Total', -1, false) ";

        /// <summary>Whether the row f (of a table with CentreID and SubCentreID) is one of the site's primary centres' rooms.</summary>
        const string OfPrimaryCentres =
            "(f.CentreID in (select CentreId from primaryCentres) or f.SubCentreID in (select SubCentreId from SubCentre where CentreId in (select CentreId from primaryCentres)))";

        /// <summary>
        /// The room nights, average rate and revenue of each distribution channel of the site in
        /// twelve periods from dateStart, from the forecasts kept for the channel (the day by day
        /// rows the GM's forecast writes), beside the total row of the site's rooms forecast.
        /// </summary>
        public List<DCForecastRC> ListDCForecastRosterCentre(int organisationId, int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            StringBuilder columns = new StringBuilder();
            for (int n = 1; n <= 12; n++)
            {
                columns.AppendFormat(
                    @", coalesce(sum(v.Quantity) filter (where v.n = {0}), 0) as NbrRoom{0},
                      coalesce(sum(v.Total) filter (where v.n = {0}) / nullif(sum(v.Quantity) filter (where v.n = {0}), 0), 0) as Rate{0},
                      coalesce(sum(v.Total) filter (where v.n = {0}), 0) as UserTotal{0},
                      min(v.PStart) filter (where v.n = {0}) as StartDate{0}, min(v.PEnd) filter (where v.n = {0}) as EndDate{0}", n);
            }
            return ReadList<DCForecastRC>(ChannelGrid +
                "select e.RCID, e.RCName, e.RCDisplayIndex, e.RCIsBalance" + columns + @"
                 from entries e cross join periods p
                 cross join lateral (select p.n, p.PStart, p.PEnd, sum(f.Quantity) as Quantity, sum(f.UserTotal) as Total from Forecast f
                                     where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4)
                                       and f.DateOfForecastStart >= p.PStart and f.DateOfForecastStart < p.PEnd + interval '1 day'
                                       and ((e.RCID = -1 and " + OfPrimaryCentres + @") or (e.RCID <> -1 and f.RosterCentreID = e.RCID))) v
                 group by e.RCID, e.RCName, e.RCDisplayIndex, e.RCIsBalance
                 order by e.RCDisplayIndex, e.RCName, e.RCID",
                (list, reader) => Factory.PopulateDCForecastRosterCentreList(list, siteId, reader),
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateStart", dateStart), P("periodType", periodType ?? ""),
                P("pmsBudgetType", PmsBudgetType));
        }

        /// <summary>
        /// For each distribution channel of the site, over the whole span of the twelve periods
        /// from dateStart: the room nights, average rate and revenue sold a year before (the sales
        /// of the channel's centres and sub-centres) and budgeted for it (in the site's latest
        /// budget over the span), beside the total row of the site's rooms.
        /// </summary>
        public List<DCExtraInfoRC> ListDCExtraInfoRosterCentre(int organisationId, int siteId, int? rosterCentreId, DateTime dateStart, string periodType)
        {
            return ReadList<DCExtraInfoRC>(ChannelGrid +
                @", span as (select min(PStart) as SpanStart, max(PEnd) as SpanEnd from periods)
                 select e.RCID, e.RCName, e.RCDisplayIndex, e.RCIsBalance, span.SpanStart as StartDate, span.SpanEnd as EndDate,
                        l.Quantity as NbrRoomLast, coalesce(l.Total / nullif(l.Quantity, 0), 0) as RateLast, l.Total as UserTotalLast,
                        b.Quantity as NbrRoomBudget, coalesce(b.Total / nullif(b.Quantity, 0), 0) as RateBudget, b.Total as UserTotalBudget
                 from entries e cross join span
                 cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from Sale f
                                     where f.SiteID = @siteId and coalesce(f.TotalTypeID, 0) not in (3, 4)
                                       and f.DateOfSaleStart >= span.SpanStart - interval '1 year'
                                       and f.DateOfSaleStart < span.SpanEnd - interval '1 year' + interval '1 day'
                                       and ((e.RCID = -1 and " + OfPrimaryCentres + @")
                                            or f.CentreID in (select CentreId from Centre where RosterCentreId = e.RCID)
                                            or f.SubCentreID in (select x.SubCentreId from SubCentre x join Centre y on y.CentreId = x.CentreId
                                                                 where y.RosterCentreId = e.RCID))) l
                 cross join lateral (select coalesce(sum(f.Quantity), 0) as Quantity, coalesce(sum(f.UserTotal), 0) as Total from BudgetForecast f
                                     where f.BudgetID = (select BudgetID from Budget where SiteID = @siteId and DateStart <= span.SpanEnd
                                                         and DateEnd >= span.SpanStart order by BudgetID desc limit 1)
                                       and coalesce(f.TotalTypeID, 0) not in (3, 4)
                                       and f.DateOfForecastStart >= span.SpanStart and f.DateOfForecastStart < span.SpanEnd + interval '1 day'
                                       and ((e.RCID = -1 and " + OfPrimaryCentres + @") or (e.RCID <> -1 and f.RosterCentreID = e.RCID))) b
                 order by e.RCDisplayIndex, e.RCName, e.RCID",
                (list, reader) => Factory.PopulateDCExtraInfoRosterCentreList(list, siteId, reader),
                P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateStart", dateStart), P("periodType", periodType ?? ""),
                P("pmsBudgetType", PmsBudgetType));
        }

        #endregion
    }
}
