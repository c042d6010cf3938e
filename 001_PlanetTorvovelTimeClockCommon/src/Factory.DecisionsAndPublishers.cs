/*
 * Maps rows from an IDataReader into booking, room, room type, notification role, yield
 * allocation, publisher, recipient, PMS and decision objects for the partial Factory class. Most
 * types follow the same pattern: a public method advances the reader by one row and returns a new
 * object, or null when the reader is null or has no more rows. An overload with the same name then
 * copies that row's columns into the object through Utilities converters. A list method clears the
 * caller's list and calls the single-row method until it returns null. Because each call consumes
 * a row, list order follows the result set, and columns guarded by ColumnExists are optional while
 * all others must be in the query.
 */
using System.Collections.Generic;
using System.Data;

namespace Planet.Torvovel.TimeClock.Common
{
  public static partial class Factory
  {

    /// <summary>
    /// Returns null when the reader is null or Read reports no more rows, so callers can loop on
    /// it; the two-argument overload below is picked by argument count and does the column mapping.
    /// </summary>
    public static Booking PopulateHoldingsByRoomType(IDataReader reader)
    {
      Booking booking = null;

      if (reader != null && reader.Read())
      {
        booking = new Booking();

        PopulateHoldingsByRoomType(booking, reader);
      }

      return booking;
    }

    /// <summary>
    /// SiteId through RoomType are required columns and are read from every row; the two guarded
    /// columns are optional, and Price is derived last because it depends on both RmNt and
    /// AccomRevenue.
    /// </summary>
    private static void PopulateHoldingsByRoomType(Booking input, IDataReader reader)
    {
      input.SiteId = Utilities.ToInt(reader["SiteId"]);
      input.PropCode = Utilities.ToString(reader["PropCode"]);
      input.EventDate = Utilities.ToDateTime(reader["EventDate"]);
      input.BookDate = Utilities.ToDateTime(reader["BookDate"]);
      input.RmNt = Utilities.ToInt(reader["RmNt"]);
      input.RoomType = Utilities.ToString(reader["RoomType"]);

      // When the query omits AverageLeadTime, the Booking keeps whatever value it already had for
      // it.
      if (reader.ColumnExists("AverageLeadTime"))
        input.AverageLeadTime = Utilities.ToInt(reader["AverageLeadTime"]);

      // AccomRevenue feeds the Price computed just below: with AccomRevenue 500 and RmNt 4, Price
      // is 500 / 4 = 125. When RmNt is 0 or negative, Price is set to 0, which also keeps the
      // division from running with a zero divisor; a missing AccomRevenue column leaves the
      // Booking's existing value in the division.
      if (reader.ColumnExists("AccomRevenue"))
        input.AccomRevenue = Utilities.ToInt(reader["AccomRevenue"]);

      // Compute Price
      input.Price = input.RmNt > 0 ? input.AccomRevenue / input.RmNt : 0;
    }

    /// <summary>
    /// Clearing first means the list ends up holding only this reader's rows, in reader order. A
    /// null reader leaves the list empty, and a null list throws on Clear.
    /// </summary>
    public static void PopulateHoldigsByYieldLevelList(List<Booking> list, IDataReader reader)
    {
      list.Clear();

      Booking item = PopulateHoldigsByYieldLevel(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateHoldigsByYieldLevel(reader);
      }
    }

    /// <summary>
    /// Same read-one-row contract as the room-type variant: a new Booking per successful Read, null
    /// once the rows run out.
    /// </summary>
    public static Booking PopulateHoldigsByYieldLevel(IDataReader reader)
    {
      Booking booking = null;

      if (reader != null && reader.Read())
      {
        booking = new Booking();

        PopulateHoldigsByYieldLevel(booking, reader);
      }

      return booking;
    }

    /// <summary>
    /// All ten columns are required here; unlike the room-type mapper there are no optional columns
    /// and no Price derivation, so fields such as PropCode and BookDate are not set.
    /// </summary>
    private static void PopulateHoldigsByYieldLevel(Booking input, IDataReader reader)
    {
      input.SiteId = Utilities.ToInt(reader["SiteId"]);
      input.EventDate = Utilities.ToDateTime(reader["EventDate"]);
      input.YieldLevel = Utilities.ToString(reader["YieldLevel"]);
      input.Colour = Utilities.ToString(reader["Colour"]);
      input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
      input.RateGroup = Utilities.ToString(reader["RateGroup"]);
      input.RateCode = Utilities.ToString(reader["RateCode"]);
      input.RoomType = Utilities.ToString(reader["RoomType"]);
      input.RmNt = Utilities.ToInt(reader["RmNt"]);
      // RmNtPercent is read as a decimal, while RmNt itself is read as an int.
      input.RmNtPercent = Utilities.ToDecimal(reader["RmNtPercent"]);

    }


    /// <summary>
    /// The list is rebuilt from scratch; each PopulateRoom call advances the reader, so nothing
    /// else should read from it during the loop.
    /// </summary>
    public static void PopulateRoomList(List<Room> list, IDataReader reader)
    {
      list.Clear();

      Room item = PopulateRoom(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateRoom(reader);
      }
    }

    /// <summary>
    /// Returns null for a null or exhausted reader, which is what ends the loop in
    /// PopulateRoomList.
    /// </summary>
    public static Room PopulateRoom(IDataReader reader)
    {
      Room room = null;

      if (reader != null && reader.Read())
      {
        room = new Room();

        PopulateRoom(room, reader);
      }

      return room;
    }

    /// <summary>
    /// The columns from RoomId through GroupName must be present in every room query; the guarded
    /// block that follows adds optional employee, image, clean-history and service data.
    /// </summary>
    private static void PopulateRoom(Room input, IDataReader reader)
    {
      input.RoomId = Utilities.ToInt(reader["RoomId"]);
      input.SiteId = Utilities.ToInt(reader["SiteId"]);
      input.RoomName = Utilities.ToString(reader["RoomName"]);
      input.RoomTypeId = Utilities.ToInt(reader["RoomTypeId"]);
      input.RoomStatusId = Utilities.ToInt(reader["RoomStatusId"]);
      input.CleanStatusId = Utilities.ToInt(reader["CleanStatusId"]);
      // The three preferential employee columns are read with ToNInt, while the other ids in this
      // mapper use ToInt.
      input.PreferentialEmployeeId = Utilities.ToNInt(reader["PreferentialEmployeeId"]);
      input.PreferentialEmployeeId2 = Utilities.ToNInt(reader["PreferentialEmployeeId2"]);
      input.PreferentialEmployeeId3 = Utilities.ToNInt(reader["PreferentialEmployeeId3"]);
      input.Contracted = Utilities.ToBool(reader["Contracted"]);
      input.GroupName = Utilities.ToString(reader["GroupName"]);

      // Each guarded column below is set only when the result set has it, so queries with and
      // without these joins can share this mapper; a missing column leaves the Room's existing
      // value.
      if (reader.ColumnExists("Departed"))
        input.Departed = Utilities.ToInt(reader["Departed"]);

      if (reader.ColumnExists("EmployeeId"))
        input.EmployeeId = Utilities.ToInt(reader["EmployeeId"]);

      if (reader.ColumnExists("FirstName"))
        input.FirstName = Utilities.ToString(reader["FirstName"]);

      if (reader.ColumnExists("LastName"))
        input.LastName = Utilities.ToString(reader["LastName"]);

      // ImageContent goes through ToByteArray rather than a string or number converter.
      if (reader.ColumnExists("ImageContent"))
        input.ImageContent = Utilities.ToByteArray(reader["ImageContent"]);

      if (reader.ColumnExists("HistoricalCleanStatus"))
        input.HistoricalCleanStatus = Utilities.ToString(reader["HistoricalCleanStatus"]);

      if (reader.ColumnExists("ServiceId"))
        input.ServiceId = Utilities.ToInt(reader["ServiceId"]);

      if (reader.ColumnExists("ServiceOrder"))
        input.ServiceOrder = Utilities.ToInt(reader["ServiceOrder"]);
    }

    /// <summary>
    /// Single-row reader for RoomType; the two-argument overload does the mapping after a
    /// successful Read.
    /// </summary>
    public static RoomType PopulateRoomType(IDataReader reader)
    {
      RoomType roomType = null;

      if (reader != null && reader.Read())
      {
        roomType = new RoomType();
        PopulateRoomType(roomType, reader);
      }

      return roomType;
    }

    /// <summary>
    /// PopulateRecord runs first so the shared record fields are filled before the type-specific
    /// ones.
    /// </summary>
    private static void PopulateRoomType(RoomType input, IDataReader reader)
    {
      PopulateRecord(input, reader);

      // The chained assignment gives RecordId and RoomTypeId the same value, for example both 7
      // for a row with RoomTypeId 7. Because it runs after PopulateRecord, this is the value left
      // in RecordId.
      input.RecordId = input.RoomTypeId = Utilities.ToInt(reader["RoomTypeId"]);
      input.Name = Utilities.ToString(reader["Name"]);
      input.Description = Utilities.ToString(reader["Description"]);
      input.IsLegacy = Utilities.ToBool(reader["IsLegacy"]);
      // OrganisationId and SiteId use ToNInt here, unlike the ToInt SiteId reads in most other
      // mappers in this class.
      input.OrganisationId = Utilities.ToNInt(reader["OrganisationId"]);
      input.SiteId = Utilities.ToNInt(reader["SiteId"]);

      // HistoricalId and ServiceId are optional; absent columns leave their current values.
      if (reader.ColumnExists("HistoricalId"))
        input.HistoricalId = Utilities.ToInt(reader["HistoricalId"]);

      if (reader.ColumnExists("ServiceId"))
        input.ServiceId = Utilities.ToInt(reader["ServiceId"]);
    }

    /// <summary>
    /// Clears the list and then appends one RoomType per remaining row until PopulateRoomType
    /// returns null.
    /// </summary>
    public static void PopulateRoomTypeList(List<RoomType> list, IDataReader reader)
    {
      list.Clear();

      RoomType item = PopulateRoomType(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateRoomType(reader);
      }
    }
    /// <summary>
    /// Named after the type rather than with a Populate prefix; FillNotificationRoleList calls it
    /// once per row.
    /// </summary>
    public static NotificationRole NotificationRole(IDataReader reader)
    {
      NotificationRole item = null;

      if (reader != null && reader.Read())
      {
        item = new NotificationRole();

        PopulateNotificationRole(item, reader);
      }

      return item;
    }

    /// <summary>
    /// This overload is public, so a caller can fill an existing instance from the current row
    /// without advancing the reader, provided it has already called Read itself.
    /// </summary>
    public static void PopulateNotificationRole(NotificationRole input, IDataReader reader)
    {
      PopulateRecord(input, reader);

      // RecordId mirrors NotificationRoleId, and is set after PopulateRecord.
      input.RecordId = input.NotificationRoleId = Utilities.ToInt(reader["NotificationRoleId"]);
      input.OrganisationId = Utilities.ToInt(reader["OrganisationId"]);
      // RoleId is read with ToGuid, while the other ids in this mapper are ints.
      input.RoleId = Utilities.ToGuid(reader["RoleId"]);
      input.RoleName = Utilities.ToString(reader["RoleName"]);
      input.SMSRuleTypeID = Utilities.ToInt(reader["SMSRuleTypeID"]);

    }
    /// <summary>
    /// Same clear-then-loop pattern as the other list methods, built on NotificationRole(reader).
    /// </summary>
    public static void FillNotificationRoleList(List<NotificationRole> list, IDataReader reader)
    {
      list.Clear();

      NotificationRole item = NotificationRole(reader);
      while (item != null)
      {
        list.Add(item);
        item = NotificationRole(reader);
      }
    }
    /// <summary>
    /// Returns a new template for the next row, or null when the reader is null or exhausted.
    /// </summary>
    public static YieldAllocationTemplate PopulateYieldAllocationTemplate(IDataReader reader)
    {
      YieldAllocationTemplate yieldAllocationTemplate = null;

      if (reader != null && reader.Read())
      {
        yieldAllocationTemplate = new YieldAllocationTemplate();
        PopulateYieldAllocationTemplate(yieldAllocationTemplate, reader);
      }

      return yieldAllocationTemplate;
    }

    /// <summary>
    /// PopulateRecord is called first, then RecordId is overwritten with the template id; every
    /// column read here is required.
    /// </summary>
    private static void PopulateYieldAllocationTemplate(YieldAllocationTemplate input, IDataReader reader)
    {
      PopulateRecord(input, reader);

      input.RecordId = input.YieldAllocationTemplateId = Utilities.ToInt(reader["YieldAllocationTemplateID"]);
      input.SiteId = Utilities.ToInt(reader["SiteId"]);

      input.Availability = Utilities.ToInt(reader["Availability"]);
      input.YieldProfileDemandLevelId = Utilities.ToInt(reader["YieldProfileDemandLevelId"]);
      input.DemandLevelId = Utilities.ToInt(reader["DemandLevelId"]);
      input.SeasonName = Utilities.ToString(reader["SeasonName"]);
      input.Daymarker = Utilities.ToString(reader["Daymarker"]);
      input.YieldLevelCode = Utilities.ToString(reader["YieldLevelCode"]);

      // Each code column is paired with an allocation column read with ToNInt: YieldLevelCode with
      // YLAllocation, RateGroupCode with RGAllocation, RateCode with RCAllocation and RoomTypeCode
      // with RTAllocation.
      input.YLAllocation = Utilities.ToNInt(reader["YLAllocation"]);
      input.RateGroupCode = Utilities.ToString(reader["RateGroupCode"]);
      input.RGAllocation = Utilities.ToNInt(reader["RGAllocation"]);
      input.RateCode = Utilities.ToString(reader["RateCode"]);
      input.RCAllocation = Utilities.ToNInt(reader["RCAllocation"]);
      input.RoomTypeCode = Utilities.ToString(reader["RoomTypeCode"]);
      input.RTAllocation = Utilities.ToNInt(reader["RTAllocation"]);
    }

    /// <summary>
    /// Clears the list, then appends templates in reader order until the single-row method returns
    /// null.
    /// </summary>
    public static void PopulateYieldAllocationTemplateList(List<YieldAllocationTemplate> list, IDataReader reader)
    {
      list.Clear();

      YieldAllocationTemplate item = PopulateYieldAllocationTemplate(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateYieldAllocationTemplate(reader);
      }
    }
    /// <summary>
    /// Single-row reader for YieldAllocation; null ends PopulateYieldAllocationList.
    /// </summary>
    public static YieldAllocation PopulateYieldAllocation(IDataReader reader)
    {
      YieldAllocation yieldAllocation = null;

      if (reader != null && reader.Read())
      {
        yieldAllocation = new YieldAllocation();
        PopulateYieldAllocation(yieldAllocation, reader);
      }

      return yieldAllocation;
    }

    /// <summary>
    /// Unlike the record-based mappers, this one does not call PopulateRecord and reads
    /// DateCreated, DateUpdated, CreatedBy and UpdatedBy itself, so those four columns are required
    /// in its queries.
    /// </summary>
    private static void PopulateYieldAllocation(YieldAllocation input, IDataReader reader)
    {
      input.DateCreated = Utilities.ToNDateTime(reader["DateCreated"]);
      input.DateUpdated = Utilities.ToNDateTime(reader["DateUpdated"]);
      input.CreatedBy = Utilities.ToString(reader["CreatedBy"]);
      input.UpdatedBy = Utilities.ToString(reader["UpdatedBy"]);

      // RecordId mirrors YieldAllocationId.
      input.RecordId = input.YieldAllocationId = Utilities.ToInt(reader["YieldAllocationID"]);
      input.SiteId = Utilities.ToInt(reader["SiteId"]);

      // Date is read with ToDateTime, while the audit dates above use ToNDateTime.
      input.Date = Utilities.ToDateTime(reader["Date"]);
      input.Availability = Utilities.ToInt(reader["Availability"]);
      input.YieldProfileDemandLevelId = Utilities.ToInt(reader["YieldProfileDemandLevelId"]);
      input.DemandLevelId = Utilities.ToInt(reader["DemandLevelId"]);
      input.SeasonName = Utilities.ToString(reader["SeasonName"]);
      input.Daymarker = Utilities.ToString(reader["Daymarker"]);
      input.YieldLevelCode = Utilities.ToString(reader["YieldLevelCode"]);

      // After Priority, each code comes with four ToNInt columns (Allocation, Template, Accum and
      // Available) for the YL, RG, RC and RT groups.
      input.Priority = Utilities.ToInt(reader["Priority"]);
      input.YLAllocation = Utilities.ToNInt(reader["YLAllocation"]);
      input.YLTemplate = Utilities.ToNInt(reader["YLTemplate"]);
      input.YLAccum = Utilities.ToNInt(reader["YLAccum"]);
      input.YLAvailable = Utilities.ToNInt(reader["YLAvailable"]);
      input.RateGroupCode = Utilities.ToString(reader["RateGroupCode"]);
      input.RGAllocation = Utilities.ToNInt(reader["RGAllocation"]);
      input.RGTemplate = Utilities.ToNInt(reader["RGTemplate"]);
      input.RGAccum = Utilities.ToNInt(reader["RGAccum"]);
      input.RGAvailable = Utilities.ToNInt(reader["RGAvailable"]);
      input.RateCode = Utilities.ToString(reader["RateCode"]);
      input.RCAllocation = Utilities.ToNInt(reader["RCAllocation"]);
      input.RCTemplate = Utilities.ToNInt(reader["RCTemplate"]);
      input.RCAccum = Utilities.ToNInt(reader["RCAccum"]);
      input.RCAvailable = Utilities.ToNInt(reader["RCAvailable"]);
      input.RoomTypeCode = Utilities.ToString(reader["RoomTypeCode"]);
      input.RTAllocation = Utilities.ToNInt(reader["RTAllocation"]);
      input.RTTemplate = Utilities.ToNInt(reader["RTTemplate"]);
      input.RTAccum = Utilities.ToNInt(reader["RTAccum"]);
      input.RTAvailable = Utilities.ToNInt(reader["RTAvailable"]);

    }

    /// <summary>
    /// Rebuilds the list from the reader; an empty result set leaves it empty.
    /// </summary>
    public static void PopulateYieldAllocationList(List<YieldAllocation> list, IDataReader reader)
    {
      list.Clear();

      YieldAllocation item = PopulateYieldAllocation(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateYieldAllocation(reader);
      }
    }
    /// <summary>
    /// Returns null for a null or exhausted reader, otherwise a Publisher filled from the current
    /// row.
    /// </summary>
    public static Publisher PopulatePublisher(IDataReader reader)
    {
      Publisher publisher = null;

      if (reader != null && reader.Read())
      {
        publisher = new Publisher();

        PopulatePublisher(publisher, reader);
      }

      return publisher;
    }

    /// <summary>
    /// No PopulateRecord call; all five columns are required, and both dates use ToDateTime rather
    /// than ToNDateTime.
    /// </summary>
    private static void PopulatePublisher(Publisher input, IDataReader reader)
    {
      input.PublisherId = Utilities.ToInt(reader["PublisherId"]);
      input.Name = Utilities.ToString(reader["Name"]);
      input.AssemblyName = Utilities.ToString(reader["AssemblyName"]);
      input.DateInstalled = Utilities.ToDateTime(reader["DateInstalled"]);
      input.DateUpdated = Utilities.ToDateTime(reader["DateUpdated"]);
    }

    /// <summary>
    /// Clears the list and appends one Publisher per row until the reader runs out.
    /// </summary>
    public static void PopulatePublisherList(List<Publisher> list, IDataReader reader)
    {
      list.Clear();

      Publisher item = PopulatePublisher(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulatePublisher(reader);
      }
    }

    /// <summary>
    /// Single-row reader for SitePublisher, paired with the mapping overload below.
    /// </summary>
    public static SitePublisher PopulateSitePublisher(IDataReader reader)
    {
      SitePublisher sitePublisher = null;

      if (reader != null && reader.Read())
      {
        sitePublisher = new SitePublisher();

        PopulateSitePublisher(sitePublisher, reader);
      }

      return sitePublisher;
    }

    /// <summary>
    /// OrganisationId and PublisherId use ToInt, while SiteId uses ToNInt.
    /// </summary>
    private static void PopulateSitePublisher(SitePublisher input, IDataReader reader)
    {
      input.SitePublisherId = Utilities.ToInt(reader["SitePublisherId"]);
      input.OrganisationId = Utilities.ToInt(reader["OrganisationId"]);
      input.SiteId = Utilities.ToNInt(reader["SiteId"]);
      input.PublisherId = Utilities.ToInt(reader["PublisherId"]);
    }

    /// <summary>
    /// Same clear-then-loop pattern, in reader order.
    /// </summary>
    public static void PopulateSitePublisherList(List<SitePublisher> list, IDataReader reader)
    {
      list.Clear();

      SitePublisher item = PopulateSitePublisher(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateSitePublisher(reader);
      }
    }

    /// <summary>
    /// Returns null when there is no reader or no further row.
    /// </summary>
    public static SitePublisherParameter PopulateSitePublisherParameter(IDataReader reader)
    {
      SitePublisherParameter sitePublisherParameter = null;

      if (reader != null && reader.Read())
      {
        sitePublisherParameter = new SitePublisherParameter();

        PopulateSitePublisherParameter(sitePublisherParameter, reader);
      }

      return sitePublisherParameter;
    }

    /// <summary>
    /// All three columns are required; the mapper reads no id of its own, only SitePublisherId,
    /// ParameterName and ParameterValue.
    /// </summary>
    private static void PopulateSitePublisherParameter(SitePublisherParameter input, IDataReader reader)
    {
      input.SitePublisherId = Utilities.ToInt(reader["SitePublisherId"]);
      input.ParameterName = Utilities.ToString(reader["ParameterName"]);
      input.ParameterValue = Utilities.ToString(reader["ParameterValue"]);
    }

    /// <summary>
    /// Clears the list and collects parameters until PopulateSitePublisherParameter returns null.
    /// </summary>
    public static void PopulateSitePublisherParameterList(List<SitePublisherParameter> list, IDataReader reader)
    {
      list.Clear();

      SitePublisherParameter item = PopulateSitePublisherParameter(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateSitePublisherParameter(reader);
      }
    }

    /// <summary>
    /// Single-row reader for WageOptHourly.
    /// </summary>
    public static WageOptHourly PopulateWageOptHourly(IDataReader reader)
    {
      WageOptHourly wageOptHourly = null;

      if (reader != null && reader.Read())
      {
        wageOptHourly = new WageOptHourly();

        PopulateWageOptHourly(wageOptHourly, reader);
      }

      return wageOptHourly;
    }

    /// <summary>
    /// The first four columns are optional and keep their existing values when absent; the
    /// remaining six are required in every query using this mapper.
    /// </summary>
    private static void PopulateWageOptHourly(WageOptHourly input, IDataReader reader)
    {
      if (reader.ColumnExists("DateEntry"))
        input.DateEntry = Utilities.ToDateTime(reader["DateEntry"]);

      if (reader.ColumnExists("Hrs"))
        input.Hrs = Utilities.ToInt(reader["Hrs"]);

      if (reader.ColumnExists("Checkins"))
        input.Checkins = Utilities.ToInt(reader["Checkins"]);

      if (reader.ColumnExists("Checkouts"))
        input.Checkouts = Utilities.ToInt(reader["Checkouts"]);

      input.GuestContacts = Utilities.ToInt(reader["GuestContacts"]);
      // TargetCost, BaseWage, Loading and TotalWages are read as decimals, the counts as ints.
      input.TargetCost = Utilities.ToDecimal(reader["TargetCost"]);
      input.Shifts = Utilities.ToInt(reader["Shifts"]);
      input.BaseWage = Utilities.ToDecimal(reader["BaseWage"]);
      input.Loading = Utilities.ToDecimal(reader["Loading"]);
      input.TotalWages = Utilities.ToDecimal(reader["TotalWages"]);
    }


    /// <summary>
    /// Clears the list, then adds one item per row until the reader is exhausted.
    /// </summary>
    public static void PopulateWageOptHourlyList(List<WageOptHourly> list, IDataReader reader)
    {
      list.Clear();

      WageOptHourly item = PopulateWageOptHourly(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateWageOptHourly(reader);
      }
    }

    /// <summary>
    /// Clears the list and appends recipients in reader order; a null reader leaves it empty.
    /// </summary>
    public static void PopulateRecipientList(List<Recipient> list, IDataReader reader)
    {
      list.Clear();

      Recipient item = PopulateRecipient(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateRecipient(reader);
      }
    }

    /// <summary>
    /// Returns a new Recipient for the next row, or null when there is none.
    /// </summary>
    public static Recipient PopulateRecipient(IDataReader reader)
    {
      Recipient recipient = null;

      if (reader != null && reader.Read())
      {
        recipient = new Recipient();

        PopulateRecipient(recipient, reader);
      }

      return recipient;
    }

    /// <summary>
    /// EmployeeID and DepartmentID use ToNInt; the name, mobile and email columns are required
    /// strings.
    /// </summary>
    private static void PopulateRecipient(Recipient input, IDataReader reader)
    {
      input.EmployeeId = Utilities.ToNInt(reader["EmployeeID"]);
      input.FirstName = Utilities.ToString(reader["FirstName"]);
      input.LastName = Utilities.ToString(reader["LastName"]);
      input.Mobile = Utilities.ToString(reader["Mobile"]);
      input.EmailAddress = Utilities.ToString(reader["EmailAddress"]);
      input.DepartmentId = Utilities.ToNInt(reader["DepartmentID"]);

      // UserId is optional and read with ToGuid.
      if (reader.ColumnExists("UserId"))
        input.UserId = Utilities.ToGuid(reader["UserId"]);
    }
    /// <summary>
    /// Single-row reader for SitePMS.
    /// </summary>
    public static SitePMS PopulateSitePMS(IDataReader reader)
    {
      SitePMS sitePMS = null;

      if (reader != null && reader.Read())
      {
        sitePMS = new SitePMS();
        PopulateSitePMS(sitePMS, reader);
      }

      return sitePMS;
    }

    /// <summary>
    /// PopulateRecord runs first, then RecordId is overwritten with SitePMSId.
    /// </summary>
    private static void PopulateSitePMS(SitePMS input, IDataReader reader)
    {
      PopulateRecord(input, reader);

      input.RecordId = input.SitePMSId = Utilities.ToInt(reader["SitePMSId"]);
      input.SiteId = Utilities.ToInt(reader["SiteId"]);
      input.PMSId = Utilities.ToInt(reader["PMSId"]);
      input.PMS = Utilities.ToString(reader["PMS"]);
      input.PropCode = Utilities.ToString(reader["PropCode"]);
      input.StartDate = Utilities.ToDateTime(reader["StartDate"]);
      // EndDate uses ToNDateTime while StartDate uses ToDateTime.
      input.EndDate = Utilities.ToNDateTime(reader["EndDate"]);
    }

    /// <summary>
    /// Same clear-then-loop pattern over the reader.
    /// </summary>
    public static void PopulateSitePMSList(List<SitePMS> list, IDataReader reader)
    {
      list.Clear();

      SitePMS item = PopulateSitePMS(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateSitePMS(reader);
      }
    }

    /// <summary>
    /// Returns null for a null or exhausted reader.
    /// </summary>
    public static PMS PopulatePMS(IDataReader reader)
    {
      PMS pMS = null;

      if (reader != null && reader.Read())
      {
        pMS = new PMS();
        PopulatePMS(pMS, reader);
      }

      return pMS;
    }

    /// <summary>
    /// Only two columns after PopulateRecord; RecordId and PMSId end with the same value.
    /// </summary>
    private static void PopulatePMS(PMS input, IDataReader reader)
    {
      PopulateRecord(input, reader);

      input.RecordId = input.PMSId = Utilities.ToInt(reader["PMSId"]);
      input.Name = Utilities.ToString(reader["Name"]);
    }

    /// <summary>
    /// Clears the list and adds one PMS per row.
    /// </summary>
    public static void PopulatePMSList(List<PMS> list, IDataReader reader)
    {
      list.Clear();

      PMS item = PopulatePMS(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulatePMS(reader);
      }
    }

    /// <summary>
    /// Single-row reader for DecisionBatch.
    /// </summary>
    public static DecisionBatch PopulateDecisionBatch(IDataReader reader)
    {
      DecisionBatch decisionBatch = null;

      if (reader != null && reader.Read())
      {
        decisionBatch = new DecisionBatch();

        PopulateDecisionBatch(decisionBatch, reader);
      }

      return decisionBatch;
    }

    /// <summary>
    /// PopulateRecord is called, but this mapper sets DecisionBatchId without also assigning
    /// RecordId.
    /// </summary>
    private static void PopulateDecisionBatch(DecisionBatch input, IDataReader reader)
    {
      PopulateRecord(input, reader);

      input.DecisionBatchId = Utilities.ToInt(reader["DecisionBatchId"]);
      input.SiteId = Utilities.ToInt(reader["SiteId"]);
      input.PropertyCode = Utilities.ToString(reader["PropertyCode"]);
      // IsPublished uses ToBool; DatePublished uses ToNDateTime.
      input.IsPublished = Utilities.ToBool(reader["IsPublished"]);
      input.DatePublished = Utilities.ToNDateTime(reader["DatePublished"]);
    }

    /// <summary>
    /// Clears the list and collects batches until the reader is exhausted.
    /// </summary>
    public static void PopulateDecisionBatchList(List<DecisionBatch> list, IDataReader reader)
    {
      list.Clear();

      DecisionBatch item = PopulateDecisionBatch(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateDecisionBatch(reader);
      }
    }

    /// <summary>
    /// Returns a new Decision for the next row, or null once rows run out.
    /// </summary>
    public static Decision PopulateDecision(IDataReader reader)
    {
      Decision decision = null;

      if (reader != null && reader.Read())
      {
        decision = new Decision();

        PopulateDecision(decision, reader);
      }

      return decision;
    }

    /// <summary>
    /// No PopulateRecord call. The allocation columns use ToNInt, Rate and OccupancyPercent use
    /// ToNDecimal, and IsOpened uses ToNBool.
    /// </summary>
    private static void PopulateDecision(Decision input, IDataReader reader)
    {
      input.DecisionBatchId = Utilities.ToInt(reader["DecisionBatchId"]);
      input.DecisionId = Utilities.ToInt(reader["DecisionId"]);
      input.YieldLevelCode = Utilities.ToString(reader["YieldLevelCode"]);
      input.YLAllocation = Utilities.ToNInt(reader["YLAllocation"]);
      input.RateGroupCode = Utilities.ToString(reader["RateGroupCode"]);
      input.RGAllocation = Utilities.ToNInt(reader["RGAllocation"]);
      input.RateCode = Utilities.ToString(reader["RateCode"]);
      input.RCAllocation = Utilities.ToNInt(reader["RCAllocation"]);
      input.RoomTypeCode = Utilities.ToString(reader["RoomTypeCode"]);
      input.RTAllocation = Utilities.ToNInt(reader["RTAllocation"]);
      input.Rate = Utilities.ToNDecimal(reader["Rate"]);
      input.OccupancyPercent = Utilities.ToNDecimal(reader["OccupancyPercent"]);
      input.IsOpened = Utilities.ToNBool(reader["IsOpened"]);
    }

    /// <summary>
    /// Clears the list and appends decisions in reader order.
    /// </summary>
    public static void PopulateDecisionList(List<Decision> list, IDataReader reader)
    {
      list.Clear();

      Decision item = PopulateDecision(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateDecision(reader);
      }
    }

    /// <summary>
    /// Single-row reader for DecisionDate.
    /// </summary>
    public static DecisionDate PopulateDecisionDate(IDataReader reader)
    {
      DecisionDate decisionDate = null;

      if (reader != null && reader.Read())
      {
        decisionDate = new DecisionDate();

        PopulateDecisionDate(decisionDate, reader);
      }

      return decisionDate;
    }

    /// <summary>
    /// All three columns are required; Date is read with ToDateTime.
    /// </summary>
    private static void PopulateDecisionDate(DecisionDate input, IDataReader reader)
    {
      input.DecisionBatchId = Utilities.ToInt(reader["DecisionBatchId"]);
      input.DecisionDateId = Utilities.ToInt(reader["DecisionDateId"]);
      input.Date = Utilities.ToDateTime(reader["Date"]);
    }

    /// <summary>
    /// Clears the list and adds one DecisionDate per row until the single-row method returns null.
    /// </summary>
    public static void PopulateDecisionDateList(List<DecisionDate> list, IDataReader reader)
    {
      list.Clear();

      DecisionDate item = PopulateDecisionDate(reader);
      while (item != null)
      {
        list.Add(item);
        item = PopulateDecisionDate(reader);
      }
    }

    /// <summary>
    /// Follows the same read-one-row contract: null for a null or exhausted reader, otherwise a
    /// RuleDecision filled by the two-argument PopulateRuleDecision overload.
    /// </summary>
    public static RuleDecision PopulateRuleDecision(IDataReader reader)
    {
      RuleDecision ruleDecision = null;

      if (reader != null && reader.Read())
      {
        ruleDecision = new RuleDecision();

        PopulateRuleDecision(ruleDecision, reader);
      }

      return ruleDecision;
    }


  }
}
