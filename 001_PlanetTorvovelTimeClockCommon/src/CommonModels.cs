/*
 * Holds the shared contracts for the time clock: an internal interface that marks whether a record
 * may be deleted, a set of enums with explicit numeric values, and a value-type parameter block
 * for a financials run. Each enum member carries a fixed number, so reordering members keeps their
 * values, but changing a number changes what any stored or transmitted value maps to.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Internal, so only types inside this assembly can implement it or see CanDelete.
    /// </summary>
    internal interface IRecordStatus
    {
        bool CanDelete { get; set; }
    }
}



namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public enum CentreTypeGroups
    {
        UfnProfit = 1,
        Sales = 2,
        Payroll = 3,
        Costs = 4,
        OnCosts = 5,
        Expenses = 6,
        Income = 7,
        PayrollContract = 8,
    }

    /// <summary>
    /// The numbers do not follow period length (Hourly is 6, after Annually), so compare members by
    /// identity, not with less-than or greater-than.
    /// </summary>
    public enum PeriodType
    {
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Quarterly = 4,
        Annually = 5,
        Hourly = 6,
        DoW = 7,
        Current = 8,
    }

    [DataContract]
    public enum InflationStatus
    {
        Inherited = 1,
        FixedValue = 2,
        InheritedAndDifferenceAtChildrenValue = 5,
        FixedAndDifferenceAtChildrenValue = 6
    }

    [DataContract]
    public enum ForecastLevel
    {
        CentreTypeGroup = 1,
        Department = 2,
        RosterCentre = 3,
        Centre = 4,
        SubCentre = 5
    }

    /// <summary>
    /// Values are powers of two, so they can be OR-ed together, e.g. New | Modified gives 5, even
    /// though the enum has no Flags attribute.
    /// </summary>
    public enum ObjectStatus
    {
        New = 1,
        Deleted = 2,
        Modified = 4,
        Original = 8,
    }

    public enum RecurringType
    {
        Minutely = 1,
        Hourly = 2,
        Daily = 3
    }

    public enum DepartmentTypes
    {
        RoomsDept = 59,
        FBDept = 60
    }

    /// <summary>
    /// None is 0, so an unassigned field of this type reads as None.
    /// </summary>
    public enum NotificationTypes
    {
        None = 0,
        SMS = 1,
        Email = 2
    }

    public enum TrainingOutcome
    {
        Successful = 1,
        Unsusccessful = 2,
        ReviewAgain = 3
    }

    public enum SMSRuleTypes
    {
        LastReview = 1,
        NextReviewPast = 2,
        ContractExpiry = 3,
        Roster = 4,
        RosterStart = 5,
        NextReviewPrior = 6,
        CompetitorRate = 7,
        RoomLimit = 8,
        RoomAttendants = 9,
        ZeroRateYieldAlarm = 10
    }

    /// <summary>
    /// Each value is a length in days, so casting to int gives the interval directly; months are
    /// counted as multiples of 30 days, so OneMonth is 30 and SixMonth is 180.
    /// </summary>
    public enum NextActivitySetupType
    {
        OneDay = 1,
        OneWeeks = 7,
        TwoWeeks = 14,
        OneMonth = 30,
        TwoMonth = 60,
        ThreeMonth = 90,
        SixMonth = 180,
        OneYear = 365
    }

    public enum TimeCardStatusTypes
    {
        NoShift = 0,
        HasYesterdayShift = 1,
        TodayShiftStarted = 2
    }

    public enum CompetitorSourceTypes
    {
        Wotif = 1,
        Expedia = 2,
        Agoda = 3,
        BookingDotCom = 4,
        Travelocity = 5
    }

    public enum SMSRecipientsTypes
    {
        None = 0,
        DepartmentManager = 1,
        User = 2
    }

    public enum ModuleTypes
    {
        Administration = 1,
        Sales = 2,
        Yield = 3,
        Energy = 4,
        Employees = 5,
        Operations = 6,
        Guests = 7,
        IBudget = 8
    }

    public enum RoomAttendantSortTypes
    {
        RoomNumber = 1,
        DirtyRoomType = 2
    }

    public enum PriorityType
    {
        PrioritiseByAgent = 1,
        PrioritiseByCompany = 2,
        AllPrioritisedByAgent = 3,
        AllPrioritisedByCompany = 4
    }

    public enum CalendarView
    {
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Quarterly = 4,
        Yearly = 5
    }

    /// <summary>
    /// Stored as a byte; the leading zeros are plain decimal literals, so 04 is simply 4.
    /// </summary>
    public enum DashboardType : byte
    {
        All = 00,
        Budget = 01,
        Sales = 02,
        Employee = 03,
        HomeDashboard = 04
    }

    /// <summary>
    /// Hexadecimal powers of two, so items can be combined as bit masks, e.g. Centre | SubCentre
    /// gives 0x06.
    /// </summary>
    public enum DataItemType
    {
        RosterCentre = 0x01,
        Centre = 0x02,
        SubCentre = 0x04,
        AddCompany = 0x08,
        AddDivision = 0x10,
        Unknown = 0x20,
        MicroCentre = 0x40
    }

    public enum KPIDataTypes
    {
        WageOptimisation = 04
    }

    public enum BatchJobStatus
    {
        Processing = 1,
        Error = 2,
        Cancelled = 3,
        Completed = 4
    }

    /// <summary>
    /// A struct, so assigning or passing it copies all fields and changes made to a copy do not
    /// reach the caller's value; the default value has every flag false, every number zero and
    /// CurrentUser null.
    /// </summary>
    public struct CompleteFinancialsParams
    {
        public int CommandTimeout;
        public string CurrentUser;
        public int SiteId;
        public DateTime DateStart;
        public DateTime DateEnd;
        public bool UpdateActuals;
        public bool UpdateSales;
        public bool UpdateForecast;
        public bool UpdateBudget;
        public int BudgetId;
        /// <summary>
        /// Held as a byte, so versions are limited to 0 to 255.
        /// </summary>
        public byte BudgetVersion;
        public bool RunImport;
    }

    public enum ValueTypes
    {
        RoomSold = 1,
        AccomRevenue = 2,
        TotalRevenue = 3,
    }

    public enum DecisionTypes
    {
        Daymarker = 1,
        RateCodeStatus = 2,
        Rule = 3,
        RateCodeRate = 4,
    }

    public enum DCSourceTypes
    {
        DC = 1,
        RateCode = 2,
    }

    public enum SalesGroupType : byte
    {
        NormalSalesPerson = 1,
        UnAssignedSalesPerson = 2,
        DoubleUpsSalesPerson = 3,
        All = 4
    }
}
