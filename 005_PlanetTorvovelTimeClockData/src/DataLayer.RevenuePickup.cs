using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Bookings from the PMS feed, holdings and pickup, day markers, materialisation and market
    /// mix, displacement analysis, revenue streams and the PMS mappings.
    /// </summary>
    /// <remarks>
    /// A booking row is one night (EventDate) of a booking number at a site. A night is on the
    /// books as at a date when it was booked on or before that date and not cancelled by then.
    /// A booking is a group booking when it carries a group number or group room nights. The
    /// rooms available at a site on a date are its accommodation availability then, as the yield
    /// screens count them (SiteAvailabilitySql). The distribution channels (revenue streams) are
    /// the roster centres of the departments of business area DistributionChannel; their centres
    /// are the companies and agents.
    /// </remarks>
    public partial class DataLayer
    {
        /// <summary>The rooms available at the site @siteId on the date.</summary>
        static string RoomsAvailable(string date)
        {
            return string.Format(SiteAvailabilitySql, "@siteId", date);
        }

        /// <summary>True for a group booking row of the alias b.</summary>
        const string IsGroup = "(b.GroupNumber is not null or coalesce(b.GroupRmNt, 0) > 0)";

        /// <summary>The business area of the departments whose roster centres are distribution channels.</summary>
        const int DistributionChannelArea = (int)DepartmentBusinessArea.DepartmentBusinessAreas.DistributionChannel;

        /// <summary>The roster centres that are distribution channels.</summary>
        static readonly string DistributionChannels =
            @"(select rc.RosterCentreId from RosterCentre rc join Department d on d.DepartmentID = rc.DepartmentId
               where d.DepartmentBusinessAreaID = " + DistributionChannelArea + ")";

        /// <summary>
        /// The same weekday a number of years before a date, on or after the same calendar date,
        /// as DataContractMethods.GetLastYearDate finds it.
        /// </summary>
        static string LastYear(string date, string years)
        {
            string back = "(" + date + " - make_interval(years => " + years + "))";
            return "(" + back + " + ((extract(dow from " + date + ")::int - extract(dow from " + back + ")::int + 7) % 7) * interval '1 day')::date";
        }

        /// <summary>
        /// A lateral join that sums the nights of the site's bookings for the stay date that are
        /// on the books as at asOf: rooms, group rooms, average rate, the average rate of those
        /// booked in the last seven days, and the average lead time.
        /// </summary>
        static string OnTheBooks(string alias, string stay, string asOf)
        {
            return "left join lateral (select coalesce(sum(b.RmNt), 0) as Holdings, coalesce(sum(b.RmNt) filter (where " + IsGroup + "), 0) as GroupHoldings, "
                + "coalesce(sum(b.AccomRevenue) / nullif(sum(b.RmNt), 0), 0) as AverageRate, "
                + "coalesce(sum(b.AccomRevenue) filter (where b.BookDate::date > " + asOf + " - 7) / nullif(sum(b.RmNt) filter (where b.BookDate::date > " + asOf + " - 7), 0), 0) as AverageRate7, "
                + "coalesce(avg(" + stay + " - b.BookDate::date), 0)::int as AverageLeadTime "
                + "from Booking b where b.SiteId = @siteId and b.EventDate::date = " + stay + " and b.BookDate::date <= " + asOf
                + " and (b.CancellationDate is null or b.CancellationDate::date > " + asOf + ")) " + alias + " on true ";
        }

        /// <summary>
        /// A lateral join with the room nights booked on a day of the rows of the CTE pace (book
        /// date bd, nights RmNt, group flag grp), and in the seven days ending that day, with and
        /// without groups.
        /// </summary>
        static string PaceTotals(string alias, string day)
        {
            return "left join lateral (select coalesce(sum(t.RmNt) filter (where t.bd = " + day + "), 0) as Daily, "
                + "coalesce(sum(t.RmNt) filter (where t.bd = " + day + " and not t.grp), 0) as DailyExGroups, "
                + "coalesce(sum(t.RmNt), 0) as Weekly, coalesce(sum(t.RmNt) filter (where not t.grp), 0) as WeeklyExGroups "
                + "from pace t where t.bd between " + day + " - 6 and " + day + ") " + alias + " on true ";
        }

        /// <summary>
        /// The pace columns: the current day's, the same weekday last year's (364 days before)
        /// and the same weekday last week's. RmNt is the current daily total.
        /// </summary>
        const string PaceColumns =
            @"cur.Daily as RmNt, cur.DailyExGroups as RmNtCurrentDailyTotalExGroups, cur.Weekly as RmNtCurrentWeeklyTotal,
              cur.WeeklyExGroups as RmNtCurrentWeeklyTotalExGroups,
              ly.Daily as RmNtLastYear, ly.Daily as RmNtLastYearDailyTotal, ly.DailyExGroups as RmNtLastYearDailyTotalExGroups,
              ly.Weekly as RmNtLastYearWeeklyTotal, ly.WeeklyExGroups as RmNtLastYearWeeklyTotalExGroups,
              rec.Daily as RmNtRecent, rec.Daily as RmNtRecentDailyTotal, rec.DailyExGroups as RmNtRecentDailyTotalExGroups,
              rec.Weekly as RmNtRecentWeeklyTotal, rec.WeeklyExGroups as RmNtRecentWeeklyTotalExGroups ";

        static string PaceJoins(string day)
        {
            return PaceTotals("cur", day) + PaceTotals("ly", day + " - 364") + PaceTotals("rec", day + " - 7");
        }

        #region Bookings

        /// <summary>
        /// Stores one night of a booking from the PMS feed, or replaces the one stored for the
        /// site, booking number and night. A booking sent again is no longer cancelled. Its revenue
        /// stream is its distribution channel until UpdateBookingRevenueStream maps it.
        /// </summary>
        public void SaveBookings(int bookingNumber, DateTime eventDate, string arg3, string arg4, int? groupNumber, string arg6, string arg7, string arg8, string arg9, string arg10, DateTime? arrDate, DateTime? depDate, string lastName, string firstname, string propCode, string roomType, string arg17, int? rmNt, DateTime bookDate, string arg20, string arg21, decimal? price, string arg23, decimal? totalRevenue, decimal? accomRevenue, decimal? fbRevenue, decimal? otherRevenue, string arg28, string arg29, int? groupRmNt, string arg31, string arg32, string arg33, string arg34, string arg35, string reservationist, string arg37, string arg38, string arg39, string arg40, string arg41, string arg42, string arg43, string arg44, string rateCodeDetail, string rateCodeGroup, int? distributionChannelId, string distributionChannelByRateCode, string departureTime, string arg50, int? siteId, decimal? gstPercent, int organisationId, string yieldLevelCode, string arg55, string market, string arg57, string sourceName)
        {
            Execute(
                @"insert into Booking (SiteId, OrganisationId, PropCode, BuchNr, EventDate, BookDate, ArrDate, DepDate, DepartureTime, LastName,
                                       FirstName, Reservationist, YieldLevelCode, DistributionChannelId, DistributionChannelByRateCode, RateCodeGroup,
                                       RateCodeDetail, RoomType, Market, SourceName, RmNt, Price, TotalRevenue, AccomRevenue, FBRevenue, OtherRevenue,
                                       GroupNumber, GroupRmNt, GstPercent, RosterCentreId, DateCreated)
                  values (@siteId, @organisationId, @propCode, @bookingNumber, @eventDate, @bookDate, @arrDate, @depDate, @departureTime, @lastName,
                          @firstname, @reservationist, @yieldLevelCode, @distributionChannelId, @distributionChannelByRateCode, @rateCodeGroup,
                          @rateCodeDetail, @roomType, @market, @sourceName, @rmNt, @price, @totalRevenue, @accomRevenue, @fbRevenue, @otherRevenue,
                          @groupNumber, @groupRmNt, @gstPercent, @distributionChannelId, localtimestamp)
                  on conflict (SiteId, BuchNr, EventDate) do update set
                      OrganisationId = excluded.OrganisationId, PropCode = excluded.PropCode, BookDate = excluded.BookDate, CancellationDate = null,
                      ArrDate = excluded.ArrDate, DepDate = excluded.DepDate, DepartureTime = excluded.DepartureTime, LastName = excluded.LastName,
                      FirstName = excluded.FirstName, Reservationist = excluded.Reservationist, YieldLevelCode = excluded.YieldLevelCode,
                      DistributionChannelId = excluded.DistributionChannelId, DistributionChannelByRateCode = excluded.DistributionChannelByRateCode,
                      RateCodeGroup = excluded.RateCodeGroup, RateCodeDetail = excluded.RateCodeDetail, RoomType = excluded.RoomType,
                      Market = excluded.Market, SourceName = excluded.SourceName, RmNt = excluded.RmNt, Price = excluded.Price,
                      TotalRevenue = excluded.TotalRevenue, AccomRevenue = excluded.AccomRevenue, FBRevenue = excluded.FBRevenue,
                      OtherRevenue = excluded.OtherRevenue, GroupNumber = excluded.GroupNumber, GroupRmNt = excluded.GroupRmNt,
                      GstPercent = excluded.GstPercent, RosterCentreId = coalesce(excluded.DistributionChannelId, Booking.RosterCentreId),
                      DateUpdated = localtimestamp",
                P("siteId", siteId), P("organisationId", organisationId), P("propCode", propCode), P("bookingNumber", bookingNumber),
                P("eventDate", eventDate), P("bookDate", bookDate), P("arrDate", arrDate), P("depDate", depDate), P("departureTime", departureTime),
                P("lastName", lastName), P("firstname", firstname), P("reservationist", reservationist), P("yieldLevelCode", yieldLevelCode),
                P("distributionChannelId", distributionChannelId), P("distributionChannelByRateCode", distributionChannelByRateCode),
                P("rateCodeGroup", rateCodeGroup), P("rateCodeDetail", rateCodeDetail), P("roomType", roomType), P("market", market),
                P("sourceName", sourceName), P("rmNt", rmNt), P("price", price), P("totalRevenue", totalRevenue), P("accomRevenue", accomRevenue),
                P("fbRevenue", fbRevenue), P("otherRevenue", otherRevenue), P("groupNumber", groupNumber), P("groupRmNt", groupRmNt),
                P("gstPercent", gstPercent));
        }

        /// <summary>
        /// Cancels the nights from eventDate to eventDate2 of a booking as at cancellationDate. A
        /// night not stored yet is stored as cancelled, booked on its cancellation date under the
        /// site's latest property code.
        /// </summary>
        public void SaveBookingCancellation(int bookingNumber, int siteId, DateTime cancellationDate, DateTime eventDate, DateTime eventDate2, int rmNt, string rateCodeDetail, decimal? price, string currentUser)
        {
            Execute(
                @"insert into Booking (SiteId, OrganisationId, PropCode, BuchNr, EventDate, BookDate, CancellationDate, RmNt, RateCodeDetail, Price,
                                       DateCreated, CreatedBy)
                  select @siteId, s.OrganisationID, (select sp.PropCode from SitePMS sp where sp.SiteId = @siteId order by sp.StartDate desc limit 1),
                         @bookingNumber, n::date::timestamp, @cancellationDate, @cancellationDate, @rmNt, @rateCodeDetail, @price, localtimestamp, @currentUser
                  from generate_series(@eventDate::date, @eventDate2::date, interval '1 day') n
                  left join Site s on s.SiteID = @siteId
                  on conflict (SiteId, BuchNr, EventDate) do update set CancellationDate = excluded.CancellationDate,
                      DateUpdated = localtimestamp, UpdatedBy = excluded.CreatedBy",
                P("bookingNumber", bookingNumber), P("siteId", siteId), P("cancellationDate", cancellationDate), P("eventDate", eventDate),
                P("eventDate2", eventDate2), P("rmNt", rmNt), P("rateCodeDetail", rateCodeDetail), P("price", price), P("currentUser", currentUser));
        }

        public void DeleteBooking(string propertyCode, int bookingNumer, DateTime eventDate)
        {
            Execute("delete from Booking where PropCode = @propertyCode and BuchNr = @bookingNumer and EventDate::date = @eventDate::date",
                P("propertyCode", propertyCode), P("bookingNumer", bookingNumer), P("eventDate", eventDate));
        }

        /// <summary>
        /// Moves the organisation's bookings to the revenue stream that their company or agent
        /// profile is mapped to, else to the one that their source (brand) is mapped to, else back
        /// to their own distribution channel.
        /// </summary>
        public void UpdateBookingRevenueStream(int organisationId)
        {
            Execute(
                @"update Booking b set RosterCentreId = coalesce(
                      (select p.RosterCentreId from RevenueStreamProfile p
                       where p.OrganisationId = @organisationId and p.ProfileId in (b.CompanyId, b.AgentId)
                       order by p.ProfileId = b.CompanyId desc, p.RevenueStreamProfileId limit 1),
                      (select r.RosterCentreId from RevenueStreamBrand r
                       where r.OrganisationId = @organisationId and lower(r.Brand) = lower(b.SourceName)
                       order by r.RevenueStreamBrandId limit 1),
                      b.DistributionChannelId)
                  where b.SiteId in (select SiteID from Site where OrganisationID = @organisationId)",
                P("organisationId", organisationId));
        }

        /// <summary>The columns that Factory.PopulateBookingList reads; bookDate is the date it shows.</summary>
        static string BookingColumns(string bookDate)
        {
            return @"select b.SiteId, b.PropCode, b.EventDate, " + bookDate + @" as BookDate, b.RmNt, b.Price, b.YieldLevelCode as YieldLevel,
                            b.RosterCentreId, b.RateCodeGroup as RateGroup, b.RateCodeDetail as RateCode, b.FirstName, b.LastName,
                            co.ProfileName as Company, ag.ProfileName as Agent
                     from Booking b
                     left join Profile co on co.ProfileId = b.CompanyId
                     left join Profile ag on ag.ProfileId = b.AgentId ";
        }

        /// <summary>The nights from dateStart to dtEnd that are on the books as at dfEnd.</summary>
        public List<Booking> ListBookings(int siteId, DateTime dfEnd, DateTime dateStart, DateTime dtEnd)
        {
            return ReadList<Booking>(
                BookingColumns("b.BookDate::date::timestamp") +
                @"where b.SiteId = @siteId and b.EventDate::date between @dateStart::date and @dtEnd::date and b.BookDate::date <= @dfEnd::date
                    and (b.CancellationDate is null or b.CancellationDate::date > @dfEnd::date)
                  order by b.EventDate, b.BuchNr",
                Factory.PopulateBookingList, P("siteId", siteId), P("dfEnd", dfEnd), P("dateStart", dateStart), P("dtEnd", dtEnd));
        }

        /// <summary>
        /// The nights of the stay date dateEnd cancelled from dateStart to dateEntry; a
        /// cancellation shows under the day it was made.
        /// </summary>
        public List<Booking> ListCancelledBookings(int siteId, DateTime dateEnd, DateTime dateStart, DateTime dateEntry)
        {
            return ReadList<Booking>(
                BookingColumns("b.CancellationDate::date::timestamp") +
                @"where b.SiteId = @siteId and b.EventDate::date = @dateEnd::date
                    and b.CancellationDate::date between @dateStart::date and @dateEntry::date
                  order by b.CancellationDate, b.BuchNr",
                Factory.PopulateBookingList, P("siteId", siteId), P("dateEnd", dateEnd), P("dateStart", dateStart), P("dateEntry", dateEntry));
        }

        /// <summary>The cancelled nights with stay dates from minDate to maxDate, under the day of their cancellation.</summary>
        public List<Booking> ListCancelledBookingsPeriod(int siteID, DateTime minDate, DateTime maxDate)
        {
            return ReadList<Booking>(
                BookingColumns("b.CancellationDate::date::timestamp") +
                @"where b.SiteId = @siteId and b.EventDate::date between @minDate::date and @maxDate::date and b.CancellationDate is not null
                  order by b.EventDate, b.BuchNr",
                Factory.PopulateBookingList, P("siteId", siteID), P("minDate", minDate), P("maxDate", maxDate));
        }

        /// <summary>The nights of the stay date eventDate booked from dateStart to dateEnd, with their cancellation dates.</summary>
        public List<Booking> ListBookingInfo(int siteId, DateTime eventDate, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<Booking>(
                @"select b.SiteId, b.PropCode, b.EventDate, b.BookDate::date::timestamp as BookDate, b.RmNt, b.Price, b.RateCodeDetail as RateCode,
                         b.CancellationDate
                  from Booking b
                  where b.SiteId = @siteId and b.EventDate::date = @eventDate::date and b.BookDate::date between @dateStart::date and @dateEnd::date
                  order by b.BookDate, b.BuchNr",
                Factory.PopulateBookingInfoList, P("siteId", siteId), P("eventDate", eventDate), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>The pace of each book date from bookDateStart to bookDateEnd at the site.</summary>
        public List<Booking> ListBookingByBookDate(int siteId, DateTime bookDateStart, DateTime bookDateEnd)
        {
            return ReadList<Booking>(
                @"with pace as (select b.BookDate::date as bd, b.RmNt, " + IsGroup + @" as grp from Booking b
                                where b.SiteId = @siteId and b.CancellationDate is null)
                  select @siteId as SiteId, (select sp.PropCode from SitePMS sp where sp.SiteId = @siteId order by sp.StartDate desc limit 1) as PropCode,
                         d.day::timestamp as BookDate, cur.Daily as RmNtCurrent, " + PaceColumns + @"
                  from (select n::date as day from generate_series(@bookDateStart::date, @bookDateEnd::date, interval '1 day') n) d
                  " + PaceJoins("d.day") + @"
                  order by d.day",
                Factory.PopulateBookingByBookDateList, P("siteId", siteId), P("bookDateStart", bookDateStart), P("bookDateEnd", bookDateEnd));
        }

        /// <summary>
        /// The numberReturn bookings made last under the property code, each with its nights,
        /// room nights (RmNtCurrent), average rate and the pace of its book date.
        /// </summary>
        public List<Booking> ListLatestBookings(string propCode, int numberReturn)
        {
            return ReadList<Booking>(
                @"with pace as (select b.BookDate::date as bd, b.RmNt, " + IsGroup + @" as grp from Booking b
                                where b.PropCode = @propCode and b.CancellationDate is null),
                  latest as (select b.BuchNr, max(b.PropCode) as PropCode, max(b.BookDate) as BookDate, min(b.ArrDate) as ArrDate,
                                    max(b.DepDate) as DepDate, coalesce(max(b.DepDate)::date - min(b.ArrDate)::date, count(*)::int) as Nights,
                                    sum(b.RmNt) as RmNtCurrent, avg(b.Price) as Price, max(b.RoomType) as RoomType, max(b.RateCodeDetail) as RateCode
                             from Booking b where b.PropCode = @propCode and b.CancellationDate is null
                             group by b.BuchNr order by max(b.BookDate) desc, b.BuchNr desc limit @numberReturn)
                  select l.BuchNr, l.PropCode, l.BookDate, l.ArrDate, l.DepDate, l.Nights, l.RmNtCurrent, " + PaceColumns + @",
                         l.Price, l.RoomType, l.RateCode
                  from latest l
                  " + PaceJoins("l.BookDate::date") + @"
                  order by l.BookDate desc, l.BuchNr desc",
                Factory.PopulateLatestBookingList, P("propCode", propCode), P("numberReturn", numberReturn));
        }

        /// <summary>
        /// The bookings of the organisation's site made from dateStart to dateEnd that stay on any
        /// of the dates in dateString (separated by dateSep), with their room nights and average
        /// rate on those dates and the pace of their book date.
        /// </summary>
        public List<Booking> ListLatestBookingsWithAvgRateOfDate(int organisationId, int siteId, string dateSep, string dateString, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<Booking>(
                @"with pace as (select b.BookDate::date as bd, b.RmNt, " + IsGroup + @" as grp from Booking b
                                where b.SiteId = @siteId and b.CancellationDate is null),
                  latest as (select b.BuchNr, max(b.PropCode) as PropCode, max(b.BookDate) as BookDate, min(b.ArrDate) as ArrDate,
                                    max(b.DepDate) as DepDate, coalesce(max(b.DepDate)::date - min(b.ArrDate)::date, count(*)::int) as Nights,
                                    sum(b.RmNt) as RmNtCurrent, avg(b.Price) as Price, max(b.RoomType) as RoomType, max(b.RateCodeDetail) as RateCode
                             from Booking b join Site s on s.SiteID = b.SiteId
                             where b.SiteId = @siteId and s.OrganisationID = @organisationId and b.CancellationDate is null
                               and b.BookDate::date between @dateStart::date and @dateEnd::date
                               and b.EventDate::date in (select trim(x)::date from unnest(string_to_array(@dateString, @dateSep)) x where trim(x) <> '')
                             group by b.BuchNr)
                  select l.BuchNr, l.PropCode, l.BookDate, l.ArrDate, l.DepDate, l.Nights, l.RmNtCurrent, " + PaceColumns + @",
                         l.Price, l.RoomType, l.RateCode
                  from latest l
                  " + PaceJoins("l.BookDate::date") + @"
                  order by l.BookDate desc, l.BuchNr desc",
                Factory.PopulateLatestBookingList, P("organisationId", organisationId), P("siteId", siteId), P("dateSep", dateSep),
                P("dateString", dateString), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// The bookings under the property code made since the last rate update that hold at
        /// least limitNumber room nights; with isWithinPeriod only those made from startDate to
        /// endDate.
        /// </summary>
        public List<BookingRoomSold> ListBookingRoomSoldByDate(string propCode, DateTime startDate, DateTime endDate, DateTime lastRateUpdateDate, int limitNumber, bool isWithinPeriod)
        {
            return ReadList<BookingRoomSold>(
                @"select b.BuchNr, min(b.ArrDate) as ArrDate, max(b.BookDate) as BookDate, sum(b.RmNt) as RmNt, max(b.LastName) as LastName,
                         sum(b.GroupRmNt) as GrpRmNt, max(b.DepDate) as DepDate, avg(b.Price) as RoomRate
                  from Booking b
                  where b.PropCode = @propCode and b.CancellationDate is null and b.BookDate > @lastRateUpdateDate
                    and (not @isWithinPeriod or b.BookDate between @startDate and @endDate)
                  group by b.BuchNr
                  having sum(b.RmNt) >= @limitNumber
                  order by min(b.ArrDate), b.BuchNr",
                Factory.PopulateBookingRoomSoldList, P("propCode", propCode), P("startDate", startDate), P("endDate", endDate),
                P("lastRateUpdateDate", lastRateUpdateDate), P("limitNumber", limitNumber), P("isWithinPeriod", isWithinPeriod));
        }

        /// <summary>
        /// The booking rules of a site (and rule) that overlap the period, with the codes of the
        /// rate code and room type they restrict and their availability type as status.
        /// </summary>
        public List<BookingRule> ListBookingRule(int? siteId, int? bookingRule, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<BookingRule>(
                @"select br.BookingRuleId, br.RateCodeRoomTypeId, br.SiteId, br.RateAvailTypeId, br.DateStart, br.DateEnd, br.Param1, br.Param2,
                         yl.Code as YieldLevelCode, rg.Code as RateGroupCode, rc.Code as RateCode, rt.Name as RoomTypeCode,
                         rat.Name as Status, rat.Description
                  from BookingRule br
                  left join RateCodeRoomType rcrt on rcrt.RateCodeRoomTypeId = br.RateCodeRoomTypeId
                  left join RateCode rc on rc.RateCodeId = rcrt.RateCodeId
                  left join RateGroup rg on rg.RateGroupId = rc.RateGroupId
                  left join SiteYieldLevel yl on yl.SiteYieldLevelId = rg.SiteYieldLevelId
                  left join RoomType rt on rt.RoomTypeId = rcrt.RoomTypeId
                  left join RateAvailType rat on rat.TypeId = br.RateAvailTypeId
                  where (@siteId is null or br.SiteId = @siteId) and (@bookingRule is null or br.BookingRuleId = @bookingRule)
                    and br.DateStart::date <= @dateEnd::date and coalesce(br.DateEnd, br.DateStart)::date >= @dateStart::date
                  order by br.DateStart, br.BookingRuleId",
                Factory.FillBookingRuleList, P("siteId", siteId), P("bookingRule", bookingRule), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        #endregion

        #region Holdings and pickup

        /// <summary>
        /// The nights of the stay dates from dateStart to dateEnd, summed for each stay date and
        /// book date. With asAtEachDate the cancelled nights stay in, booked on their book date and
        /// taken off on their cancellation date, so that the sums up to a date give the holdings
        /// as at that date; otherwise only the nights not cancelled count.
        /// </summary>
        static string PmsHoldings(bool asAtEachDate)
        {
            string moves = "select b.*, b.BookDate as MoveDate, 1 as Sign from Booking b where b.SiteId = @siteId and b.EventDate::date between @dateStart::date and @dateEnd::date";
            moves += asAtEachDate
                ? " union all select b.*, b.CancellationDate, -1 from Booking b where b.SiteId = @siteId and b.EventDate::date between @dateStart::date and @dateEnd::date and b.CancellationDate is not null"
                : " and b.CancellationDate is null";
            return
                @"with b as (" + moves + @"),
                  lowYield as (select trim(x) as Code from unnest(string_to_array(@lowYieldGroup, ',')) x),
                  publicRate as (select trim(x) as Code from unnest(string_to_array(@publicRateGroup, ',')) x)
                  select x.*, " + RoomsAvailable("x.Date") + @" as Availability,
                         exists (select 1 from SitePMS sp where sp.SiteId = @siteId and sp.StartDate::date = x.Date::date
                                        and exists (select 1 from SitePMS o where o.SiteId = @siteId and o.StartDate < sp.StartDate)) as IsChangeOverPeriod
                  from (
                  select @siteId as SiteId, b.EventDate::date::timestamp as Date, b.MoveDate::date::timestamp as BookDate,
                         sum(b.Sign * b.RmNt) as Quantity, coalesce(sum(b.Sign * b.AccomRevenue), 0) as AccomRevenue,
                         coalesce(sum(b.Sign * b.TotalRevenue), 0) as TotalRevenue,
                         sum(b.Sign * b.RmNt) filter (where " + IsGroup + @") as GroupQuantity,
                         sum(b.Sign * b.AccomRevenue) filter (where " + IsGroup + @") as GroupAccomRevenue,
                         sum(b.Sign * b.RmNt) filter (where b.YieldLevelCode in (select Code from lowYield)) as LowYieldQuantity,
                         coalesce(sum(b.Sign * b.RmNt) filter (where b.YieldLevelCode in (select Code from publicRate)), 0) as PublicQuantity,
                         sum(b.Sign * b.RmNt * (coalesce(b.Adults, 0) + coalesce(b.Child1, 0))) filter (where b.Adults is not null) as PersonNights
                  from b
                  group by b.EventDate::date, b.MoveDate::date) x
                  order by x.Date, x.BookDate";
        }

        /// <summary>
        /// The current holdings of each stay date by book date.
        /// </summary>
        public List<PickupPMS> ListPMSHoldings(int siteID, DateTime dateStart, DateTime dateEnd, string lowYieldGroup, string publicRateGroup)
        {
            return ReadList<PickupPMS>(PmsHoldings(false), Factory.PopulatePickupPMSList, P("siteId", siteID), P("dateStart", dateStart),
                P("dateEnd", dateEnd), P("lowYieldGroup", lowYieldGroup), P("publicRateGroup", publicRateGroup));
        }

        /// <summary>
        /// The holdings of each stay date by book date, with cancelled nights substituted by a
        /// booking and a cancellation movement, so that history shows what was on the books at
        /// each date.
        /// </summary>
        public List<PickupPMS> ListPMSHoldingsSubstituted(int siteID, DateTime dateStart, DateTime dateEnd, string lowYieldGroup, string publicRateGroup)
        {
            return ReadList<PickupPMS>(PmsHoldings(true), Factory.PopulatePickupPMSList, P("siteId", siteID), P("dateStart", dateStart),
                P("dateEnd", dateEnd), P("lowYieldGroup", lowYieldGroup), P("publicRateGroup", publicRateGroup));
        }

        /// <summary>
        /// The rooms sold and accommodation revenue forecast and budgeted for each date: the
        /// forecast and budget entered on the site's distribution channels, the budget of the
        /// latest budget that has figures for the date.
        /// </summary>
        public List<PickupForecastBudget> ListPickupForecastBudget(int siteID, DateTime dateStart, DateTime dateEnd)
        {
            string channelRows = " and x.RosterCentreID in " + DistributionChannels + " and x.CentreID is null and x.SubCentreID is null and x.DateOfForecastStart::date = d.day";
            return ReadList<PickupForecastBudget>(
                @"select @siteId as SiteId, d.day::timestamp as Date,
                         (select sum(x.Quantity) from Forecast x where x.SiteID = @siteId" + channelRows + @")::int as RoomsSoldForecast,
                         (select sum(x.Total) from Forecast x where x.SiteID = @siteId" + channelRows + @")::numeric as AccomRevenueForecast,
                         bud.RoomsSoldBudget, bud.AccomRevenueBudget
                  from (select n::date as day from generate_series(@dateStart::date, @dateEnd::date, interval '1 day') n) d
                  left join lateral (select sum(x.Quantity)::int as RoomsSoldBudget, sum(x.Total)::numeric as AccomRevenueBudget
                                     from BudgetForecast x
                                     where x.SiteID = @siteId" + channelRows + @"
                                       and x.BudgetID = (select max(y.BudgetID) from BudgetForecast y where y.SiteID = @siteId
                                                         and y.DateOfForecastStart::date = d.day)) bud on true
                  order by d.day",
                Factory.PopulatePickupForecastBudgetList, P("siteId", siteID), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// Each date from dateStart to dateEnd that a site event covers, with its yield event (the
        /// event's ExternalKeyId), and the occurrence of the same yield event (or the same event
        /// description) nearest to historicalYear years before, with the matching day in it.
        /// </summary>
        public List<PickupYieldEvent> ListPickupYieldEvent(int siteID, DateTime dateStart, DateTime dateEnd, int historicalYear)
        {
            return ReadList<PickupYieldEvent>(
                @"with ev as (select se.SiteEventId, se.ExternalKeyId, se.Description, se.DateStart, se.DateEnd,
                                     coalesce(se.DateEnd, se.DateStart)::date as LastDay, ye.Name as YieldName
                              from SiteEvent se left join YieldEvent ye on ye.YieldEventId = se.ExternalKeyId
                              where se.SiteId = @siteId)
                  select @siteId as SiteId, d.day::timestamp as EventDate, e.Description as SiteEvent, e.YieldName as YieldEvent,
                         e.DateStart as StartDate, e.DateEnd as EndDate, e.LastDay - e.DateStart::date + 1 as NbrDays,
                         least(l.DateStart::date + (d.day - e.DateStart::date), l.LastDay)::timestamp as EventDateLast,
                         l.Description as SiteEventLast, l.YieldName as YieldEventLast, l.DateStart as StartDateLast, l.DateEnd as EndDateLast,
                         l.LastDay - l.DateStart::date + 1 as NbrDaysLast
                  from (select n::date as day from generate_series(@dateStart::date, @dateEnd::date, interval '1 day') n) d
                  join ev e on d.day between e.DateStart::date and e.LastDay
                  left join lateral (select * from ev o
                                     where o.DateStart < e.DateStart
                                       and (case when coalesce(e.ExternalKeyId, 0) > 0 then o.ExternalKeyId = e.ExternalKeyId
                                                 else lower(o.Description) = lower(e.Description) end)
                                     order by abs(o.DateStart::date - (e.DateStart - make_interval(years => @historicalYear))::date), o.SiteEventId
                                     limit 1) l on true
                  order by d.day, e.DateStart, e.SiteEventId",
                Factory.PopulatePickupYieldEventList, P("siteId", siteID), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("historicalYear", historicalYear));
        }

        public List<HistoricalPickup> ListHistoricalPickup(int siteID, DateTime date, DateTime date2)
        {
            return ReadList<HistoricalPickup>(
                "select * from HistoricalPickup where SiteId = @siteId and Date::date between @date::date and @date2::date order by Date",
                Factory.PopulateHistoricalPickupList, P("siteId", siteID), P("date", date), P("date2", date2));
        }

        /// <summary>
        /// The site's demand curves, each point with the share of the final rooms of the past
        /// dates of its demand level that was on the books that many days out (DemandPercentage),
        /// averaged over those dates.
        /// </summary>
        public List<SiteDemandCurve> ListHistoricalAverageCurve(int? siteId, int? demandLevelId)
        {
            return ReadList<SiteDemandCurve>(
                @"select c.SiteDemandCurveId, c.SiteId, c.DaysOut, c.DemandLevelId, c.DemandPercent, coalesce(h.Percentage, 0) as DemandPercentage,
                         c.DateCreated, c.DateUpdated, c.CreatedBy, c.UpdatedBy
                  from SiteDemandCurve c
                  left join lateral (
                      select avg(x.BookedBy * 100.0 / x.Final) as Percentage
                      from (select (select sum(b.RmNt) from Booking b where b.SiteId = c.SiteId and b.EventDate::date = dl.Date::date
                                      and b.CancellationDate is null) as Final,
                                   (select coalesce(sum(b.RmNt), 0) from Booking b where b.SiteId = c.SiteId and b.EventDate::date = dl.Date::date
                                      and b.BookDate::date <= dl.Date::date - c.DaysOut
                                      and (b.CancellationDate is null or b.CancellationDate::date > dl.Date::date - c.DaysOut)) as BookedBy
                            from SiteDemandLevel dl
                            where dl.SiteId = c.SiteId and dl.DemandLevelId = c.DemandLevelId and dl.Date::date < localtimestamp::date) x
                      where x.Final > 0) h on true
                  where (@siteId is null or c.SiteId = @siteId) and (@demandLevelId is null or c.DemandLevelId = @demandLevelId)
                  order by c.SiteId, c.DemandLevelId, c.DaysOut",
                Factory.FillSiteDemandCurveList, P("siteId", siteId), P("demandLevelId", demandLevelId));
        }

        /// <summary>
        /// The booking pace of the stay date dateEnd over the daysOut days before it, each book
        /// date with what was on the books then, beside the same for the stay date historicalYear
        /// years before (same weekday) and the same number of days out.
        /// </summary>
        public List<PickupMomentum> ListPickupMomentum(int siteId, DateTime dateEnd, int historicalYear, int daysOut)
        {
            string stayLast = LastYear("@dateEnd::date", "@historicalYear");
            return ReadList<PickupMomentum>(
                @"select @siteId as SiteId, @dateEnd::date - d.day as Period, d.day::timestamp as Date, " + RoomsAvailable("@dateEnd::date") + @" as RoomsAvailable,
                         coalesce((select c.DemandPercent from SiteDemandCurve c
                                   join SiteDemandLevel dl on dl.SiteId = c.SiteId and dl.DemandLevelId = c.DemandLevelId
                                   where c.SiteId = @siteId and dl.Date::date = @dateEnd::date and c.DaysOut >= @dateEnd::date - d.day
                                   order by c.DaysOut limit 1), 0) as DemandPercent,
                         cur.Holdings, last.Holdings as HoldingsLast, cur.GroupHoldings, cur.AverageRate, last.AverageRate as AverageRateLast,
                         cur.AverageRate7, last.AverageRate7 as AverageRateLast7,
                         coalesce((select h.Availability from HistoricalPickup h where h.SiteId = @siteId and h.Date::date = " + stayLast + @"
                                   order by h.HistoricalPickupId desc limit 1), " + RoomsAvailable(stayLast) + @")::int as RoomsAvailableLast,
                         cur.AverageLeadTime, last.AverageLeadTime as AverageLeadTimeLast
                  from (select n::date as day from generate_series(@dateEnd::date - @daysOut, @dateEnd::date, interval '1 day') n) d
                  " + OnTheBooks("cur", "@dateEnd::date", "d.day") + OnTheBooks("last", stayLast, "(" + stayLast + " - (@dateEnd::date - d.day))") + @"
                  order by d.day",
                Factory.PopulatePickupMomentumList, P("siteId", siteId), P("dateEnd", dateEnd), P("historicalYear", historicalYear), P("daysOut", daysOut));
        }

        /// <summary>
        /// What was on the books of the stay date dateEnd at each book date from dateStart to
        /// dateEntry, by the column given (revenue stream or room type).
        /// </summary>
        static string HoldingsAtEachBookDate(string groupColumns, string selectColumns, string joins)
        {
            return
                @"select @siteId as SiteId, max(b.PropCode) as PropCode, @dateEnd::date::timestamp as EventDate, d.day::timestamp as BookDate,
                         sum(b.RmNt) as RmNt, " + selectColumns + @", avg(@dateEnd::date - b.BookDate::date)::int as AverageLeadTime,
                         coalesce(sum(b.AccomRevenue), 0) as AccomRevenue
                  from (select n::date as day from generate_series(@dateStart::date, @dateEntry::date, interval '1 day') n) d
                  join Booking b on b.SiteId = @siteId and b.EventDate::date = @dateEnd::date and b.BookDate::date <= d.day
                                and (b.CancellationDate is null or b.CancellationDate::date > d.day)
                                and (@rosterCentreId is null or b.RosterCentreId = @rosterCentreId)
                  " + joins + @"
                  group by d.day, " + groupColumns + @"
                  order by d.day, " + groupColumns;
        }

        /// <summary>The holdings of the stay date at each book date by revenue stream (of the stream rosterCentreId alone when given).</summary>
        public List<Booking> ListHoldingsByRevenueStream(int siteId, int? rosterCentreId, DateTime dateEnd, DateTime dateStart, DateTime dateEntry)
        {
            return ReadList<Booking>(
                HoldingsAtEachBookDate("b.RosterCentreId, rc.Name", "b.RosterCentreId, rc.Name", "left join RosterCentre rc on rc.RosterCentreId = b.RosterCentreId"),
                Factory.PopulateHoldingsByRevenueStreamList, P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateEnd", dateEnd),
                P("dateStart", dateStart), P("dateEntry", dateEntry));
        }

        /// <summary>The holdings of the stay date at each book date by room type (of the revenue stream rosterCentreId alone when given).</summary>
        public List<Booking> ListHoldingsByRoomType(int siteId, int? rosterCentreId, DateTime dateEnd, DateTime dateStart, DateTime dateEntry)
        {
            return ReadList<Booking>(
                HoldingsAtEachBookDate("b.RoomType", "b.RoomType", ""),
                Factory.PopulateHoldingsByRoomTypeList, P("siteId", siteId), P("rosterCentreId", rosterCentreId), P("dateEnd", dateEnd),
                P("dateStart", dateStart), P("dateEntry", dateEntry));
        }

        /// <summary>
        /// The current holdings of each stay date by yield level and rate group, with the level's
        /// colour and the share of the rooms available; with showRateCode also by rate code,
        /// room type and revenue stream.
        /// </summary>
        public List<Booking> ListHoldingsByYieldLevel(int siteId, DateTime dateStart, DateTime dateEnd, bool showRateCode)
        {
            return ReadList<Booking>(
                @"select @siteId as SiteId, x.EventDate, x.YieldLevel,
                         (select yl.Colour from SiteYieldLevel yl where yl.SiteId = @siteId and yl.Code = x.YieldLevel
                          order by coalesce(yl.IsLegacy, false), yl.SiteYieldLevelId desc limit 1) as Colour,
                         x.RosterCentreId, x.RateGroup, x.RateCode, x.RoomType, x.RmNt,
                         coalesce(x.RmNt * 100.0 / nullif(" + RoomsAvailable("x.EventDate") + @", 0), 0) as RmNtPercent
                  from (select b.EventDate::date::timestamp as EventDate, b.YieldLevelCode as YieldLevel, b.RateCodeGroup as RateGroup,
                               case when @showRateCode then b.RateCodeDetail end as RateCode,
                               case when @showRateCode then b.RoomType end as RoomType,
                               case when @showRateCode then b.RosterCentreId end as RosterCentreId,
                               sum(b.RmNt) as RmNt
                        from Booking b
                        where b.SiteId = @siteId and b.CancellationDate is null and b.EventDate::date between @dateStart::date and @dateEnd::date
                        group by 1, 2, 3, 4, 5, 6) x
                  order by x.EventDate, x.YieldLevel, x.RateGroup, x.RateCode, x.RoomType",
                Factory.PopulateHoldigsByYieldLevelList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("showRateCode", showRateCode));
        }

        /// <summary>
        /// The pickup figures stored in the pickup cache for the site's parameter set of type 5
        /// (the pickup interval), for the dates from dateStart to dateEnd.
        /// </summary>
        public List<Pickup> ListPickupDefault(int organisationID, int siteID, DateTime dateStart, DateTime dateEnd, bool noOffset)
        {
            return ReadList<Pickup>(
                @"select c.* from PickupCachedResults c
                  join ParameterSetValues p on p.ParameterSetValuesId = c.ParameterSetValuesId
                  where p.SiteId = @siteId and p.ParameterSetTypeId = 5 and c.DateEndPeriod::date between @dateStart::date and @dateEnd::date
                    and c.PickupCachedResultsId = (select max(o.PickupCachedResultsId) from PickupCachedResults o
                                                   where o.ParameterSetValuesId = c.ParameterSetValuesId and o.DateEndPeriod = c.DateEndPeriod)
                  order by c.DateEndPeriod",
                Factory.PopulatePickupList, P("siteId", siteID), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        #endregion

        #region Day markers

        public List<PmsDayMarker> ListPmsDayMarker(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<PmsDayMarker>(
                "select * from PmsDayMarker where SiteId = @siteId and Date::date between @dateStart::date and @dateEnd::date order by Date, PmsDayMarkerId",
                Factory.FillPmsDayMarkerList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// Saves the day marker; a new one for a site and date that already has a marker
        /// replaces that marker, as a site has one marker a day.
        /// </summary>
        public void SavePmsDayMarker(PmsDayMarker pmsDayMarker, string currentUser)
        {
            if (!pmsDayMarker.NullableRecordId.HasValue)
            {
                object existing = Scalar("select PmsDayMarkerId from PmsDayMarker where SiteId = @siteId and Date::date = @date::date order by PmsDayMarkerId limit 1",
                    P("siteId", pmsDayMarker.SiteId), P("date", pmsDayMarker.Date));
                if (existing != null)
                {
                    pmsDayMarker.RecordId = Convert.ToInt64(existing);
                }
            }
            SaveRecord(pmsDayMarker, currentUser);
        }

        /// <summary>The rate the PMS sends for a date: the day marker of the site that holds the property code then.</summary>
        public void SaveDayMarker(string propCode, DateTime date, decimal rate)
        {
            Execute(
                @"with site as (select sp.SiteId, sp.PMSId from SitePMS sp
                                where sp.PropCode = @propCode and sp.StartDate::date <= @date::date and (sp.EndDate is null or sp.EndDate::date >= @date::date)
                                order by sp.StartDate desc limit 1),
                  updated as (update PmsDayMarker m set Rate = @rate, DateUpdated = localtimestamp
                              where m.SiteId = (select SiteId from site) and m.Date::date = @date::date returning m.PmsDayMarkerId)
                  insert into PmsDayMarker (PmsId, SiteId, Date, Rate, DateCreated)
                  select s.PMSId, s.SiteId, @date::date, @rate, localtimestamp from site s where not exists (select 1 from updated)",
                P("propCode", propCode), P("date", date), P("rate", rate));
        }

        /// <summary>The last time a day-marker rate of the site was written, or DateTime.MinValue when none was.</summary>
        public DateTime GetSiteLastPMSRateUpdateDate(int siteId)
        {
            object last = Scalar("select max(coalesce(DateUpdated, DateCreated)) from PmsDayMarker where SiteId = @siteId", P("siteId", siteId));
            return last == null ? DateTime.MinValue : (DateTime)last;
        }

        public void InsertDayMarkerJustification(int pmsDayMarkerId, string justification, decimal? oldRate, decimal? newRate, string updateStatus, decimal? recommendedRate, decimal? revPAR, string currentUser)
        {
            Execute(
                @"insert into DayMarkerJustification (PmsDayMarkerId, Justification, OldRate, NewRate, UpdateStatus, RecommendedRate, RevPAR, DateCreated, CreatedBy)
                  values (@pmsDayMarkerId, @justification, @oldRate, @newRate, @updateStatus, @recommendedRate, @revPAR, localtimestamp, @currentUser)",
                P("pmsDayMarkerId", pmsDayMarkerId), P("justification", justification), P("oldRate", oldRate), P("newRate", newRate),
                P("updateStatus", updateStatus), P("recommendedRate", recommendedRate), P("revPAR", revPAR), P("currentUser", currentUser));
        }

        public void UpdatePmsDayMarkerJustification(int pmsDayMarkerId, string justification)
        {
            Execute("update PmsDayMarker set Justification = @justification, DateUpdated = localtimestamp where PmsDayMarkerId = @pmsDayMarkerId",
                P("pmsDayMarkerId", pmsDayMarkerId), P("justification", justification));
        }

        /// <summary>
        /// The justifications of the site's day markers from dateStart to dateEnd, oldest first;
        /// with dateFrom, the last one of each marker made on or before that date.
        /// </summary>
        public List<DayMarkerJustification> ListDayMarkerJustification(int siteId, DateTime dateStart, DateTime dateEnd, DateTime? dateFrom)
        {
            return ReadList<DayMarkerJustification>(
                @"select j.* from DayMarkerJustification j
                  join PmsDayMarker m on m.PmsDayMarkerId = j.PmsDayMarkerId
                  where m.SiteId = @siteId and m.Date::date between @dateStart::date and @dateEnd::date
                    and (@dateFrom is null or j.DayMarkerJustificationId = (
                           select max(o.DayMarkerJustificationId) from DayMarkerJustification o
                           where o.PmsDayMarkerId = j.PmsDayMarkerId and o.DateCreated <= @dateFrom))
                  order by m.Date, j.DateCreated, j.DayMarkerJustificationId",
                Factory.FillDayMarkerJustificationList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd), P("dateFrom", dateFrom));
        }

        /// <summary>
        /// Each date of the period with the site's demand level that day and the rate that the
        /// site's yield profile for that level gives the date.
        /// </summary>
        public List<SiteDayMarker> ListSiteDayMarker(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<SiteDayMarker>(
                @"select @siteId as SiteId, d.day::timestamp as Date, r.YieldProfileRateId, r.Rate, p.YieldProfileId, p.DisplayName as YieldProfileName,
                         dl.DemandLevelId, l.DisplayName as DemandLevelName
                  from (select n::date as day from generate_series(@dateStart::date, @dateEnd::date, interval '1 day') n) d
                  left join lateral (select * from SiteDemandLevel x where x.SiteId = @siteId and x.Date::date = d.day
                                     order by x.SiteDemandLevelId desc limit 1) dl on true
                  left join DemandLevel l on l.DemandLevelId = dl.DemandLevelId
                  left join lateral (select * from YieldProfileDemandLevel x where x.SiteId = @siteId and x.DemandLevelId = dl.DemandLevelId
                                     order by x.YieldProfileDemandLevelId desc limit 1) ypd on true
                  left join YieldProfile p on p.YieldProfileId = ypd.YieldProfileId
                  left join lateral (select * from YieldProfileRate x where x.YieldProfileDemandLevelId = ypd.YieldProfileDemandLevelId
                                       and x.DateStart::date <= d.day and (x.DateEnd is null or x.DateEnd::date >= d.day)
                                     order by x.DateStart desc, x.YieldProfileRateId desc limit 1) r on true
                  order by d.day",
                Factory.FillSiteDayMarkerList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        #endregion

        #region Displacement analysis

        /// <summary>
        /// The displacement figures of each date from startDate to endDate. Saved under a name,
        /// they are the saved ones; otherwise they are computed from the nights on the books:
        /// rooms, rooms revenue and its average rate, F&amp;B revenue and other spend. The
        /// minimum-threshold figures value the rooms at the lowest rate on the books that day.
        /// </summary>
        public List<DisplacementAnalysisItem> ListDisplacementAnalysis(int pmsId, int siteId, bool isMinimumThreshold, DateTime startDate, DateTime endDate, string saveName)
        {
            if (saveName != null)
            {
                return ReadList<DisplacementAnalysisItem>(
                    @"select * from DisplacementAnalysisItem
                      where SiteId = @siteId and SaveName = @saveName and coalesce(IsMinimumThreshold, false) = @isMinimumThreshold
                        and Date::date between @startDate::date and @endDate::date
                      order by Date, DisplacementAnalysisId",
                    Factory.FillDisplacementAnalysisList, P("siteId", siteId), P("saveName", saveName), P("isMinimumThreshold", isMinimumThreshold),
                    P("startDate", startDate), P("endDate", endDate));
            }
            return ReadList<DisplacementAnalysisItem>(
                @"select 0 as DisplacementAnalysisId, @pmsId as PmsId, @siteId as SiteId, d.day::timestamp as Date, null::numeric as FOCRooms,
                         case when @isMinimumThreshold then x.MinRate else x.RoomsRevenue / nullif(x.Rooms, 0) end as Rate, x.Rooms,
                         x.FBRevenue, case when @isMinimumThreshold then x.Rooms * x.MinRate else x.RoomsRevenue end as RoomsRevenue,
                         x.OtherSpend, null::numeric as ExtraProfit, @isMinimumThreshold as IsMinimumThreshold, null::text as SaveName,
                         null::timestamp as DateCreated, null::timestamp as DateUpdated, null::text as CreatedBy, null::text as UpdatedBy
                  from (select n::date as day from generate_series(@startDate::date, @endDate::date, interval '1 day') n) d
                  left join lateral (select coalesce(sum(b.RmNt), 0) as Rooms, coalesce(sum(b.AccomRevenue), 0) as RoomsRevenue,
                                            coalesce(sum(b.FBRevenue), 0) as FBRevenue, coalesce(sum(b.OtherRevenue), 0) as OtherSpend,
                                            min(b.Price) as MinRate
                                     from Booking b where b.SiteId = @siteId and b.EventDate::date = d.day and b.CancellationDate is null) x on true
                  order by d.day",
                Factory.FillDisplacementAnalysisList, P("pmsId", pmsId), P("siteId", siteId), P("isMinimumThreshold", isMinimumThreshold),
                P("startDate", startDate), P("endDate", endDate));
        }

        /// <summary>Saves the figures for each date from startDate to endDate under the name, replacing those saved before.</summary>
        public void SaveDisplacementAnalysis(int pmsId, int siteId, DateTime startDate, DateTime endDate, decimal? fOCRooms, decimal? rate, decimal? rooms, decimal? fBRevenue, decimal? roomsRevenue, decimal? otherSpend, decimal? extraProfit, bool isMinimumThreshold, string saveName, string currentUser)
        {
            Execute(
                @"with days as (select n::date as day from generate_series(@startDate::date, @endDate::date, interval '1 day') n),
                  gone as (delete from DisplacementAnalysisItem i using days
                           where i.SiteId = @siteId and i.SaveName is not distinct from @saveName
                             and coalesce(i.IsMinimumThreshold, false) = @isMinimumThreshold and i.Date::date = days.day)
                  insert into DisplacementAnalysisItem (PmsId, SiteId, Date, FOCRooms, Rate, Rooms, FBRevenue, RoomsRevenue, OtherSpend, ExtraProfit,
                                                        IsMinimumThreshold, SaveName, DateCreated, CreatedBy)
                  select @pmsId, @siteId, day, @fOCRooms, @rate, @rooms, @fBRevenue, @roomsRevenue, @otherSpend, @extraProfit,
                         @isMinimumThreshold, @saveName, localtimestamp, @currentUser
                  from days",
                P("pmsId", pmsId), P("siteId", siteId), P("startDate", startDate), P("endDate", endDate), P("fOCRooms", fOCRooms), P("rate", rate),
                P("rooms", rooms), P("fBRevenue", fBRevenue), P("roomsRevenue", roomsRevenue), P("otherSpend", otherSpend),
                P("extraProfit", extraProfit), P("isMinimumThreshold", isMinimumThreshold), P("saveName", saveName), P("currentUser", currentUser));
        }

        /// <summary>Saves the result for each date from startDate to endDate under the name, replacing the one saved before.</summary>
        public void SaveDisplacementAnalysisResult(int siteId, DateTime startDate, DateTime endDate, decimal? fOCRooms, decimal? revenueDelivered, decimal? fandBRevenueDelivered, decimal? otherRevenueDelivered, decimal? roomsDisplaced, decimal? revenueDisplaced, decimal? calculation, string saveName, string currentUser)
        {
            Execute(
                @"with days as (select n::date as day from generate_series(@startDate::date, @endDate::date, interval '1 day') n),
                  gone as (delete from DisplacementAnalysisResult r using days
                           where r.SiteId = @siteId and r.SaveName is not distinct from @saveName and r.Date::date = days.day)
                  insert into DisplacementAnalysisResult (SiteId, Date, FOCRooms, NonConstrainedRevenue, FandBRevenue, OtherRevenue, DisplacedRooms,
                                                          DisplacedRevenue, Calculation, SaveName, DateCreated, CreatedBy)
                  select @siteId, day, @fOCRooms, @revenueDelivered, @fandBRevenueDelivered, @otherRevenueDelivered, @roomsDisplaced,
                         @revenueDisplaced, @calculation, @saveName, localtimestamp, @currentUser
                  from days",
                P("siteId", siteId), P("startDate", startDate), P("endDate", endDate), P("fOCRooms", fOCRooms), P("revenueDelivered", revenueDelivered),
                P("fandBRevenueDelivered", fandBRevenueDelivered), P("otherRevenueDelivered", otherRevenueDelivered), P("roomsDisplaced", roomsDisplaced),
                P("revenueDisplaced", revenueDisplaced), P("calculation", calculation), P("saveName", saveName), P("currentUser", currentUser));
        }

        public List<DisplacementAnalysisResult> ListDisplacementAnalysisResult(int siteId, DateTime startDate, DateTime endDate)
        {
            return ReadList<DisplacementAnalysisResult>(
                @"select * from DisplacementAnalysisResult where SiteId = @siteId and Date::date between @startDate::date and @endDate::date
                  order by SaveName, Date",
                Factory.FillDisplacementAnalysisResultList, P("siteId", siteId), P("startDate", startDate), P("endDate", endDate));
        }

        public List<DisplacementAnalysisResult> ListDisplacementAnalysisResultByName(int siteId, string saveName)
        {
            return ReadList<DisplacementAnalysisResult>(
                "select * from DisplacementAnalysisResult where SiteId = @siteId and SaveName = @saveName order by Date",
                Factory.FillDisplacementAnalysisResultList, P("siteId", siteId), P("saveName", saveName));
        }

        /// <summary>The names that results are saved under.</summary>
        public List<string> ListDisplacementAnalysisResultName(int? siteId, string saveName)
        {
            return Read(
                @"select distinct SaveName from DisplacementAnalysisResult
                  where SaveName is not null and (@siteId is null or SiteId = @siteId) and (@saveName is null or SaveName = @saveName)
                  order by SaveName",
                reader =>
                {
                    List<string> names = new List<string>();
                    while (reader.Read())
                    {
                        names.Add(reader.GetString(0));
                    }
                    return names;
                },
                P("siteId", siteId), P("saveName", saveName));
        }

        /// <summary>Deletes the results saved under the name and the figures saved with them.</summary>
        public void DeleteDisplacementAnalysisResultByName(int siteId, string saveName)
        {
            Execute(
                @"with items as (delete from DisplacementAnalysisItem where SiteId = @siteId and SaveName = @saveName)
                  delete from DisplacementAnalysisResult where SiteId = @siteId and SaveName = @saveName",
                P("siteId", siteId), P("saveName", saveName));
        }

        #endregion

        #region Materialisation and market

        /// <summary>The booking's date in a materialisation report: its stay date for report type 1, else its book date.</summary>
        const string ReportDate = "(case when @reportTypeId = 1 then b.EventDate else b.BookDate end)::date";

        /// <summary>
        /// The room nights and revenue of the nights not cancelled, by date (stay date for report
        /// type 1, else book date), sales person, agent, company and distribution channel.
        /// </summary>
        public List<Materialisation> ListMaterialisation(int? siteId, DateTime dateStart, DateTime dateEnd, int? distributionChannelId, int? agentId, int? companyId, int reportTypeId)
        {
            return ReadList<Materialisation>(
                @"select " + ReportDate + @"::timestamp as Date, sum(b.RmNt) as RoomNights, coalesce(sum(b.AccomRevenue), 0) as AccomRevenue,
                         coalesce(sum(b.TotalRevenue), 0) as TotalRevenue, trim(e.FirstName || ' ' || coalesce(e.LastName, '')) as SalesPersonDisplayName,
                         b.AgentId, ag.ProfileName as AgentDisplayName, b.CompanyId, b.RosterCentreId as DistributionChannelId,
                         rc.Name as DistributionChannelDisplayName, co.ProfileName as CompanyDisplayName
                  from Booking b
                  left join Employee e on e.EmployeeID = b.SalesPersonId
                  left join Profile ag on ag.ProfileId = b.AgentId
                  left join Profile co on co.ProfileId = b.CompanyId
                  left join RosterCentre rc on rc.RosterCentreId = b.RosterCentreId
                  where b.CancellationDate is null and (@siteId is null or b.SiteId = @siteId)
                    and " + ReportDate + @" between @dateStart::date and @dateEnd::date
                    and (@distributionChannelId is null or b.RosterCentreId = @distributionChannelId)
                    and (@agentId is null or b.AgentId = @agentId) and (@companyId is null or b.CompanyId = @companyId)
                  group by 1, 5, b.AgentId, ag.ProfileName, b.CompanyId, co.ProfileName, b.RosterCentreId, rc.Name
                  order by 1, 10, 7, 5",
                Factory.PopulateMaterialisationList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("distributionChannelId", distributionChannelId), P("agentId", agentId), P("companyId", companyId), P("reportTypeId", reportTypeId));
        }

        /// <summary>The average rate of the site's nights stayed in the period by distribution channel, agent and sales person.</summary>
        public List<MaterialisationUngrouped> ListMaterialisationUngrouped(int siteId, DateTime dateStart, DateTime dateEnd)
        {
            return ReadList<MaterialisationUngrouped>(
                @"select b.RosterCentreId as DistributionChannelId, rc.Name as DistributionChannelDisplayName, b.AgentId, ag.ProfileName as AgentDisplayName,
                         b.SalesPersonId, trim(e.FirstName || ' ' || coalesce(e.LastName, '')) as SalesPersonDisplayName,
                         coalesce(sum(b.AccomRevenue) / nullif(sum(b.RmNt), 0), avg(b.Price), 0) as Rate
                  from Booking b
                  left join Employee e on e.EmployeeID = b.SalesPersonId
                  left join Profile ag on ag.ProfileId = b.AgentId
                  left join RosterCentre rc on rc.RosterCentreId = b.RosterCentreId
                  where b.SiteId = @siteId and b.CancellationDate is null and b.EventDate::date between @dateStart::date and @dateEnd::date
                  group by b.RosterCentreId, rc.Name, b.AgentId, ag.ProfileName, b.SalesPersonId, e.FirstName, e.LastName
                  order by 2, 4, 6",
                Factory.PopulateMaterialisationUngroupedList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd));
        }

        /// <summary>
        /// The market mix of the nights stayed in the period: by date, market, source, channel
        /// code, origin, agent, company, sales person and room type, with each group's share of
        /// the period's room nights, revenue and average rate. A distribution channel of 0 means
        /// all channels.
        /// </summary>
        public List<Market> ListMarket(int? siteId, DateTime dateStart, DateTime dateEnd, int distributionChannelId, string salesPersonDisplayName)
        {
            return ReadList<Market>(
                @"with b as (select b.*, trim(e.FirstName || ' ' || coalesce(e.LastName, '')) as SalesPerson
                             from Booking b left join Employee e on e.EmployeeID = b.SalesPersonId
                             where b.CancellationDate is null and (@siteId is null or b.SiteId = @siteId)
                               and b.EventDate::date between @dateStart::date and @dateEnd::date
                               and (@distributionChannelId = 0 or b.RosterCentreId = @distributionChannelId)),
                  m as (select b.EventDate::date as Date, b.Market, b.SourceName, b.DistributionChannelByRateCode, b.Country, b.Region,
                               ag.ProfileName as Agent, co.ProfileName as Corporate, b.SalesPerson, b.RoomType,
                               coalesce(sum(b.Adults), 0) as Adults, coalesce(sum(b.Child1), 0) as Child1, sum(b.RmNt) as RmNt,
                               coalesce(sum(b.TotalRevenue), 0) as TotalRevenue,
                               coalesce(sum(b.AccomRevenue) / nullif(sum(b.RmNt), 0), avg(b.Price), 0) as Rate
                        from b
                        left join Profile ag on ag.ProfileId = b.AgentId
                        left join Profile co on co.ProfileId = b.CompanyId
                        where (@salesPersonDisplayName is null or b.SalesPerson = @salesPersonDisplayName)
                        group by 1, 2, 3, 4, 5, 6, 7, 8, 9, 10)
                  select m.Date::timestamp as Date, (m.Date - ((extract(isodow from m.Date)::int - 1)))::timestamp as DateWeekStarting,
                         m.Market as MarketDisplayName, m.SourceName as SourceDisplayName,
                         m.DistributionChannelByRateCode as DistributionChannelByRateCodeDisplayName, m.Country, m.Region, m.Adults, m.Child1,
                         m.Agent as AgentDisplayName, m.Corporate as CorporateDisplayName, m.SalesPerson as SalesPersonDisplayName,
                         m.Rate, coalesce(m.Rate * 100 / nullif(avg(m.Rate) over (), 0), 0) as RatePercent,
                         m.RmNt, coalesce(m.RmNt * 100.0 / nullif(sum(m.RmNt) over (), 0), 0) as RmNtPercent,
                         m.TotalRevenue, coalesce(m.TotalRevenue * 100 / nullif(sum(m.TotalRevenue) over (), 0), 0) as TotalRevenuePercent,
                         m.RoomType
                  from m
                  order by m.Date, m.Market, m.SourceName, m.RoomType",
                Factory.PopulateMarketList, P("siteId", siteId), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("distributionChannelId", distributionChannelId), P("salesPersonDisplayName", salesPersonDisplayName));
        }

        #endregion

        #region Distribution channels and revenue streams

        /// <summary>The distribution channels (roster centres of the distribution-channel departments).</summary>
        public List<DistributionChannel> ListDistributionChannel()
        {
            return ReadList<DistributionChannel>(
                "select rc.RosterCentreId as DistributionChannelId, rc.Name as DisplayName from RosterCentre rc where rc.RosterCentreId in "
                + DistributionChannels + " and not coalesce(rc.IsLegacy, false) order by rc.DisplayIndex, rc.Name",
                Factory.PopulateDistributionChannelList);
        }

        /// <summary>The channel codes that the bookings carry by rate code, numbered in name order.</summary>
        public List<DistributionChannel> ListDistributionChannelByRateCode()
        {
            return ReadList<DistributionChannel>(
                @"select dense_rank() over (order by DistributionChannelByRateCode) as DistributionChannelId, DistributionChannelByRateCode as DisplayName
                  from (select distinct DistributionChannelByRateCode from Booking where DistributionChannelByRateCode is not null) c
                  order by 2",
                Factory.PopulateDistributionChannelList);
        }

        /// <summary>
        /// The distribution channels of the organisation's (or site's) departments; legacy ones
        /// with showLegacy, and the balance channel (the one holding the site's misc centre, as the
        /// GM's channel forecasts have it) with showBalance.
        /// </summary>
        public List<RosterCentreServiceEntity> ListDistributionChannelBySite(int? orgId, int? siteId, bool showLegacy, bool showBalance)
        {
            return ReadList<RosterCentreServiceEntity>(
                @"select rc.RosterCentreId, rc.Name, rc.DisplayIndex, rc.DepartmentId
                  from RosterCentre rc join Department d on d.DepartmentID = rc.DepartmentId
                  where d.DepartmentBusinessAreaID = @area and (@orgId is null or d.OrganisationID = @orgId)
                    and (@siteId is null or exists (select 1 from SiteDepartment sd where sd.DepartmentId = d.DepartmentID and sd.SiteId = @siteId))
                    and (@showLegacy or not coalesce(rc.IsLegacy, false))
                    and (@showBalance or not exists (select 1 from Centre mc join Site s on s.MiscAccountCode = mc.AccountCode
                                                     where mc.RosterCentreId = rc.RosterCentreId and s.OrganisationID = d.OrganisationID
                                                       and (@siteId is null or s.SiteID = @siteId)))
                  order by rc.DisplayIndex, rc.Name",
                Factory.PopulateRosterCentreServiceEntityList, P("orgId", orgId), P("siteId", siteId), P("showLegacy", showLegacy),
                P("showBalance", showBalance), P("area", DistributionChannelArea));
        }

        /// <summary>The companies and agents: the centres of the distribution channels.</summary>
        public List<LookupItem> SelectDistributionChannelCompanyOrAgent()
        {
            return Read(
                "select c.CentreId, c.Name from Centre c where c.RosterCentreId in " + DistributionChannels
                + " and not coalesce(c.IsLegacy, false) order by c.Name, c.CentreId",
                reader =>
                {
                    List<LookupItem> items = new List<LookupItem>();
                    Factory.PopulateLookupItemList(items, reader, "CentreId", "Name");
                    return items;
                });
        }

        public List<RevenueStreamBrand> ListRevenueStreamBrand(int? orgId, int? rosterCentreId, string brand, int? revenueStreamBrandId)
        {
            return ReadList<RevenueStreamBrand>(
                @"select r.*, rc.Name as RosterCentre from RevenueStreamBrand r
                  left join RosterCentre rc on rc.RosterCentreId = r.RosterCentreId
                  where (@orgId is null or r.OrganisationId = @orgId) and (@rosterCentreId is null or r.RosterCentreId = @rosterCentreId)
                    and (@brand is null or r.Brand = @brand) and (@revenueStreamBrandId is null or r.RevenueStreamBrandId = @revenueStreamBrandId)
                  order by r.Brand, r.RevenueStreamBrandId",
                Factory.PopulateRevenueStreamBrandList, P("orgId", orgId), P("rosterCentreId", rosterCentreId), P("brand", brand),
                P("revenueStreamBrandId", revenueStreamBrandId));
        }

        public List<RevenueStreamProfile> ListRevenueStreamProfile(int? orgId, int? rosterCentreId, int? profileId, int? revenueStreamProfileId)
        {
            return ReadList<RevenueStreamProfile>(
                @"select r.*, rc.Name as RosterCentre, p.ProfileName from RevenueStreamProfile r
                  left join RosterCentre rc on rc.RosterCentreId = r.RosterCentreId
                  left join Profile p on p.ProfileId = r.ProfileId
                  where (@orgId is null or r.OrganisationId = @orgId) and (@rosterCentreId is null or r.RosterCentreId = @rosterCentreId)
                    and (@profileId is null or r.ProfileId = @profileId) and (@revenueStreamProfileId is null or r.RevenueStreamProfileId = @revenueStreamProfileId)
                  order by p.ProfileName, r.RevenueStreamProfileId",
                Factory.PopulateRevenueStreamProfileList, P("orgId", orgId), P("rosterCentreId", rosterCentreId), P("profileId", profileId),
                P("revenueStreamProfileId", revenueStreamProfileId));
        }

        #endregion

        #region Centre revenue and payroll

        /// <summary>
        /// The revenue and payroll of the centres in the array @centreIds for each period of
        /// length @step from dateStart to dateEnd. From the stored rows: actual revenue (sales of
        /// the centre and its sub-centres), forecast and budget revenue (of the latest budget),
        /// last year's revenue (364 days before), the wages of the time cards (TimecardRevenue,
        /// ActualPayroll) and rosters (RosterRevenue), last year's time-card wages, and the
        /// site's room nights on the books (HoldingsActual, HoldingsActualLast). The rows are at
        /// the centre's KPI level. Figures with no stored source are left empty.
        /// </summary>
        const string CentreRevenuePayrollQuery =
            @"with periods as (select p::date as DateStart, least(p::date + @step::interval - interval '1 day', @dateEnd::date)::date as DateEnd
                               from generate_series(@dateStart::date, @dateEnd::date, @step::interval) p),
                   centres as (select c.CentreId, c.Name, c.DontShowSales from Centre c where c.CentreId = any(@centreIds)),
                   sales as (select s.DateOfSaleStart::date as Day, coalesce(s.CentreID, sc.CentreId) as CentreId, s.Total
                             from Sale s left join SubCentre sc on sc.SubCentreId = s.SubCentreID where s.SiteID = @siteId),
                   wages as (select t.DateShiftStarted::date as Day, sc.CentreId,
                                    extract(epoch from t.DateShiftEnded - t.DateShiftStarted) / 3600 * t.HourlyRate as Wage
                             from TimeCardShift t join SubCentre sc on sc.SubCentreId = t.SubCentreID
                             where t.DateShiftEnded is not null)
              select @siteId as SiteId, @userId as UserId, c.CentreId, c.Name, coalesce(c.DontShowSales, false) as DontShowSales,
                     p.DateStart::timestamp as Date, p.DateStart::timestamp as DateStart, p.DateEnd::timestamp as DateEnd,
                     (select sum(x.Total) from sales x where x.CentreId = c.CentreId and x.Day between p.DateStart and p.DateEnd) as ActualRevenue,
                     null::numeric as EstimateRevenue, f.Revenue as DMForecastRevenue, f.Revenue as GMForecastRevenue,
                     (select sum(x.Total) from BudgetForecast x where x.SiteID = @siteId and x.CentreID = c.CentreId
                        and x.DateOfForecastStart::date between p.DateStart and p.DateEnd
                        and x.BudgetID = (select max(y.BudgetID) from BudgetForecast y where y.SiteID = @siteId and y.CentreID = c.CentreId)) as BudgetRevenue,
                     (select sum(x.Total) from sales x where x.CentreId = c.CentreId and x.Day between p.DateStart - 364 and p.DateEnd - 364) as ActualLastRevenue,
                     null::numeric as EstimateLastRevenue,
                     tc.Wage as TimecardRevenue,
                     (select sum(extract(epoch from rs.DateShiftEnds - rs.DateShiftStarts) / 3600 * r.HourlyRate)
                      from Roster r join RosterShift rs on rs.RosterID = r.RosterID
                      where r.CentreID = c.CentreId and coalesce(rs.RosterShiftStatusID, 0) <> 2
                        and rs.DateShiftStarts::date between p.DateStart and p.DateEnd) as RosterRevenue,
                     null::numeric as GMForecastPayroll, null::numeric as BudgetPayroll, tc.Wage as ActualPayroll, tcl.Wage as ActualLastPayroll,
                     tcl.Wage as TimecardLastRevenue,
                     null::numeric as GFBActual, null::numeric as GFBForecast, null::numeric as GFBBudget, null::numeric as GFBActualLast,
                     null::numeric as GFBActualLastMonth, null::numeric as DivisorActual1, null::numeric as DivisorEstimate1,
                     null::numeric as DivisorForecast1, null::numeric as DivisorBudget1, null::numeric as DivisorActualLast1,
                     null::numeric as DivisorActual2, null::numeric as DivisorEstimate2, null::numeric as DivisorForecast2,
                     null::numeric as DivisorBudget2, null::numeric as DivisorActualLast2, null::text as DivisorKpiName, false as IsCustomKPIPL,
                     null::numeric as EstimateProfit, null::numeric as ActualProfit, null::numeric as ForecastProfit, null::numeric as BudgetProfit,
                     null::numeric as ActualLastProfit, null::numeric as EstimateLastProfit, null::numeric as EmployeeActual,
                     null::numeric as EmployeeForecast, null::numeric as EmployeeBudget, null::numeric as EmployeeActualLast,
                     null::numeric as EmployeeActualLastMonth, null::numeric as EnergyActual, null::numeric as EnergyForecast,
                     null::numeric as EnergyBudget, null::numeric as EnergyActualLast, null::numeric as CompetitorActual,
                     null::numeric as CompetitorForecast, null::numeric as CompetitorBudget, null::numeric as CompetitorActualLast,
                     (select sum(b.RmNt) from Booking b where b.SiteId = @siteId and b.CancellationDate is null
                        and b.EventDate::date between p.DateStart and p.DateEnd) as HoldingsActual,
                     null::numeric as HoldingsForecast, null::numeric as HoldingsBudget,
                     (select sum(b.RmNt) from Booking b where b.SiteId = @siteId and b.CancellationDate is null
                        and b.EventDate::date between p.DateStart - 364 and p.DateEnd - 364) as HoldingsActualLast,
                     null::int as CentreKpiId, null::int as KpiDataTypeId, @centreLevel as KpiLevel, c.CentreId as KpiLevelId, @siteId as KpiSiteId
              from centres c cross join periods p
              left join lateral (select sum(x.Total) as Revenue from Forecast x where x.SiteID = @siteId and x.CentreID = c.CentreId
                                   and x.DateOfForecastStart::date between p.DateStart and p.DateEnd) f on true
              left join lateral (select sum(w.Wage) as Wage from wages w where w.CentreId = c.CentreId and w.Day between p.DateStart and p.DateEnd) tc on true
              left join lateral (select sum(w.Wage) as Wage from wages w where w.CentreId = c.CentreId
                                   and w.Day between p.DateStart - 364 and p.DateEnd - 364) tcl on true
              order by c.Name, c.CentreId, p.DateStart";

        /// <summary>The revenue and payroll of one centre by day (1), week (2), month (3) or for the whole period (any other group type).</summary>
        public IEnumerable<CentreRevenuePayroll> ListCentreRevenueAndPayroll(int organisationId, int siteId, Guid userId, int centreId, DateTime dateStart, DateTime dateEnd, int dateGroupType)
        {
            string step = dateGroupType == (int)PeriodType.Daily ? "1 day"
                : dateGroupType == (int)PeriodType.Weekly ? "7 days"
                : dateGroupType == (int)PeriodType.Monthly ? "1 month"
                : "100 years";
            return ReadList<CentreRevenuePayroll>(CentreRevenuePayrollQuery, Factory.PopulateCentreRevenueAndPayrollList,
                P("siteId", siteId), P("userId", userId), P("centreIds", new[] { centreId }), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("step", step), P("centreLevel", (int)ForecastLevel.Centre));
        }

        /// <summary>The revenue and payroll of the centres in the comma list, each for the whole period.</summary>
        public List<CentreRevenuePayroll> ListCentreRevenueAndPayrollDefault(int organisationId, int siteId, Guid userId, string centerIdList, DateTime dateStart, DateTime dateEnd)
        {
            int[] centreIds = (centerIdList ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => int.Parse(i.Trim())).ToArray();
            return ReadList<CentreRevenuePayroll>(CentreRevenuePayrollQuery, Factory.PopulateCentreRevenueAndPayrollList,
                P("siteId", siteId), P("userId", userId), P("centreIds", centreIds), P("dateStart", dateStart), P("dateEnd", dateEnd),
                P("step", "100 years"), P("centreLevel", (int)ForecastLevel.Centre));
        }

        #endregion

        #region PMS and mappings

        public List<PMS> ListPMS()
        {
            return ReadList<PMS>("select * from PMS order by Name, PMSId", Factory.PopulatePMSList);
        }

        /// <summary>The room types that the PMS codes (their names) stand for.</summary>
        public List<PmsRoomType> ListPmsRoomType()
        {
            return ReadList<PmsRoomType>(
                @"select RoomTypeId as Id, Name as PmsKey, coalesce(Description, Name) as Name from RoomType
                  where not coalesce(IsLegacy, false) order by Name, RoomTypeId",
                Factory.FillPmsRoomTypeList);
        }

        public List<SitePMS> ListSitePMSBySiteId(int? siteId)
        {
            return ReadList<SitePMS>(
                @"select sp.*, p.Name as PMS from SitePMS sp left join PMS p on p.PMSId = sp.PMSId
                  where (@siteId is null or sp.SiteId = @siteId) order by sp.SiteId, sp.StartDate",
                Factory.PopulateSitePMSList, P("siteId", siteId));
        }

        /// <summary>The sites linked to a PMS (to the PMS given), of the organisation; legacy sites unless showLegacy is false.</summary>
        public List<Site> ListSitePMS(int? organisationId, int? pmsId, bool? showLegacy)
        {
            return ReadList<Site>(
                SiteQuery +
                @"where (@organisationId is null or s.OrganisationID = @organisationId)
                    and (@showLegacy is null or @showLegacy or not coalesce(s.IsLegacy, false))
                    and exists (select 1 from SitePMS sp where sp.SiteId = s.SiteID and (@pmsId is null or sp.PMSId = @pmsId))
                  order by s.DisplayIndex, s.Name",
                Factory.PopulateSiteList, P("organisationId", organisationId), P("pmsId", pmsId), P("showLegacy", showLegacy),
                P("lockingType", (int)MetaDataType.Values.DMForecastLockingHours), P("inflationType", (int)MetaDataType.Values.InflationForecastSpend));
        }

        /// <summary>The PMS codes mapped to centres and sub-centres; a site's are those of the centres of its departments.</summary>
        public List<PMSDistributionChannel> ListPMSDistributionChannel(int? pmsDistributionChannelId, int? siteId, int? centreId, int? subCentreId, int? pmsId)
        {
            return ReadList<PMSDistributionChannel>(
                @"select p.* from PMSDistributionChannel p
                  left join SubCentre sc on sc.SubCentreId = p.SubCentreId
                  left join Centre c on c.CentreId = coalesce(p.CentreId, sc.CentreId)
                  left join RosterCentre rc on rc.RosterCentreId = c.RosterCentreId
                  where (@pmsDistributionChannelId is null or p.PMSDistributionChannelId = @pmsDistributionChannelId)
                    and (@siteId is null or exists (select 1 from SiteDepartment sd where sd.DepartmentId = rc.DepartmentId and sd.SiteId = @siteId))
                    and (@centreId is null or p.CentreId = @centreId) and (@subCentreId is null or p.SubCentreId = @subCentreId)
                    and (@pmsId is null or p.PmsId = @pmsId)
                  order by p.PMSDistributionChannelId",
                Factory.PopulatePMSDistributionChannelList, P("pmsDistributionChannelId", pmsDistributionChannelId), P("siteId", siteId),
                P("centreId", centreId), P("subCentreId", subCentreId), P("pmsId", pmsId));
        }

        public void DeletePMSDistributionChannel(int? centreId, int? subCentreId)
        {
            Execute("delete from PMSDistributionChannel where (@centreId is null or CentreId = @centreId) and (@subCentreId is null or SubCentreId = @subCentreId)",
                P("centreId", centreId), P("subCentreId", subCentreId));
        }

        public List<MicroCentrePmsProfile> ListMicroCentrePmsProfile(int? microCentrePmsProfileId, int? microCentreId, int? pmsId)
        {
            return ReadList<MicroCentrePmsProfile>(
                @"select * from MicroCentrePmsProfile
                  where (@microCentrePmsProfileId is null or MicroCentrePmsProfileId = @microCentrePmsProfileId)
                    and (@microCentreId is null or MicroCentreId = @microCentreId) and (@pmsId is null or PmsId = @pmsId)
                  order by MicroCentrePmsProfileId",
                Factory.PopulateMicroCentrePmsProfileList, P("microCentrePmsProfileId", microCentrePmsProfileId), P("microCentreId", microCentreId),
                P("pmsId", pmsId));
        }

        /// <summary>The first profile of the id, micro-centre (id) and PMS (arg3) given, or null.</summary>
        public MicroCentrePmsProfile GetMicroCentrePmsProfile(int? microCentrePmsProfileId, int? microCentreId, int? pmsId)
        {
            return ListMicroCentrePmsProfile(microCentrePmsProfileId, microCentreId, pmsId).FirstOrDefault();
        }

        public void DeleteMicroCentrePmsProfile(int? microCentrePmsProfileId, int? pmsId, int? microCentreId)
        {
            Execute(
                @"delete from MicroCentrePmsProfile where (@microCentrePmsProfileId is null or MicroCentrePmsProfileId = @microCentrePmsProfileId)
                    and (@pmsId is null or PmsId = @pmsId) and (@microCentreId is null or MicroCentreId = @microCentreId)",
                P("microCentrePmsProfileId", microCentrePmsProfileId), P("pmsId", pmsId), P("microCentreId", microCentreId));
        }

        #endregion
    }
}
