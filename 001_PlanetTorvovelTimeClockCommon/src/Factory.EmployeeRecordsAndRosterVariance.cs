/*
 * Converts rows from IDataReader result sets into objects: centre revenue and payroll figures,
 * several kinds of employee record, sales forecast sources, roster variance rows, company profiles
 * and banquet reservations. Most types have a public single-row method. It advances the reader
 * once with Read and returns null when the reader is null or has no more rows. A private overload
 * then copies the named columns into the new instance through the Utilities converters. The list
 * methods clear the target list and call the single-row method until it returns null, so each list
 * call uses up the rest of the current result set. Callers must supply result sets that contain
 * every column name read, because the IDataRecord name indexer throws for a name it does not have.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        /// <summary>
        /// Maps at most one row. Read is called exactly once, so each call consumes one row and a
        /// second call maps the next one, which is what PopulateCentreRevenueAndPayrollList relies
        /// on. The method returns null in two cases: the reader itself is null, or Read reports no
        /// more rows. Callers cannot tell these two cases apart from the result.
        /// </summary>
        public static CentreRevenuePayroll PopulateCentreRevenueAndPayroll(IDataReader reader)
        {
            CentreRevenuePayroll result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new CentreRevenuePayroll();
                    PopulateCentreRevenueAndPayroll(result, reader);
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the row the reader is already on into the given instance and never calls Read
        /// itself, so the caller must have moved to a valid row first. Every column named below is
        /// read unconditionally, so the query behind this type must return all of them, even
        /// figures a given screen ignores. Nothing loops over the columns: adding a figure means
        /// adding both the query column and its own assignment line here.
        /// </summary>
        private static void PopulateCentreRevenueAndPayroll(CentreRevenuePayroll input, IDataReader reader)
        {
            // Identity and date-range columns come first. DontShowSales is only carried across
            // here; nothing in this method acts on it.
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.UserId = Utilities.ToGuid(reader["UserId"]);
            input.CentreId = Utilities.ToInt(reader["CentreId"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.DontShowSales = Utilities.ToBool(reader["DontShowSales"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.DateStart = Utilities.ToDateTime(reader["DateStart"]);
            input.DateEnd = Utilities.ToDateTime(reader["DateEnd"]);
            // Revenue, payroll, profit and the GFB, Employee, Energy, Competitor and Holdings
            // groups each repeat a set of Actual, Estimate, Forecast, Budget and Last variants.
            // Not every group has every variant; for example, only GFB and Employee also have an
            // ActualLastMonth column.
            input.ActualRevenue = Utilities.ToDecimal(reader["ActualRevenue"]);
            input.EstimateRevenue = Utilities.ToDecimal(reader["EstimateRevenue"]);
            input.DMForecastRevenue = Utilities.ToDecimal(reader["DMForecastRevenue"]);
            input.GMForecastRevenue = Utilities.ToDecimal(reader["GMForecastRevenue"]);
            input.BudgetRevenue = Utilities.ToDecimal(reader["BudgetRevenue"]);
            input.ActualLastRevenue = Utilities.ToDecimal(reader["ActualLastRevenue"]);
            input.EstimateLastRevenue = Utilities.ToDecimal(reader["EstimateLastRevenue"]);
            input.TimecardRevenue = Utilities.ToDecimal(reader["TimecardRevenue"]);
            input.RosterRevenue = Utilities.ToDecimal(reader["RosterRevenue"]);
            input.GMForecastPayroll = Utilities.ToDecimal(reader["GMForecastPayroll"]);
            input.BudgetPayroll = Utilities.ToDecimal(reader["BudgetPayroll"]);
            input.ActualPayroll = Utilities.ToDecimal(reader["ActualPayroll"]);
            input.ActualLastPayroll = Utilities.ToDecimal(reader["ActualLastPayroll"]);
            input.TimecardLastRevenue = Utilities.ToDecimal(reader["TimecardLastRevenue"]);
            input.GFBActual = Utilities.ToDecimal(reader["GFBActual"]);
            input.GFBForecast = Utilities.ToDecimal(reader["GFBForecast"]);
            input.GFBBudget = Utilities.ToDecimal(reader["GFBBudget"]);
            input.GFBActualLast = Utilities.ToDecimal(reader["GFBActualLast"]);
            input.GFBActualLastMonth = Utilities.ToDecimal(reader["GFBActualLastMonth"]);
            // There are two parallel divisor sets, suffixed 1 and 2, each with Actual, Estimate,
            // Forecast, Budget and ActualLast values. DivisorKpiName is a single text column read
            // alongside both sets.
            input.DivisorActual1 = Utilities.ToDecimal(reader["DivisorActual1"]);
            input.DivisorEstimate1 = Utilities.ToDecimal(reader["DivisorEstimate1"]);
            input.DivisorForecast1 = Utilities.ToDecimal(reader["DivisorForecast1"]);
            input.DivisorBudget1 = Utilities.ToDecimal(reader["DivisorBudget1"]);
            input.DivisorActualLast1 = Utilities.ToDecimal(reader["DivisorActualLast1"]);
            input.DivisorActual2 = Utilities.ToDecimal(reader["DivisorActual2"]);
            input.DivisorEstimate2 = Utilities.ToDecimal(reader["DivisorEstimate2"]);
            input.DivisorForecast2 = Utilities.ToDecimal(reader["DivisorForecast2"]);
            input.DivisorBudget2 = Utilities.ToDecimal(reader["DivisorBudget2"]);
            input.DivisorActualLast2 = Utilities.ToDecimal(reader["DivisorActualLast2"]);
            input.DivisorKpiName = Utilities.ToString(reader["DivisorKpiName"]);
            input.IsCustomKPIPL = Utilities.ToBool(reader["IsCustomKPIPL"]);
            input.EstimateProfit = Utilities.ToDecimal(reader["EstimateProfit"]);
            input.ActualProfit = Utilities.ToDecimal(reader["ActualProfit"]);
            input.ForecastProfit = Utilities.ToDecimal(reader["ForecastProfit"]);
            input.BudgetProfit = Utilities.ToDecimal(reader["BudgetProfit"]);
            input.ActualLastProfit = Utilities.ToDecimal(reader["ActualLastProfit"]);
            input.EstimateLastProfit = Utilities.ToDecimal(reader["EstimateLastProfit"]);
            input.EmployeeActual = Utilities.ToDecimal(reader["EmployeeActual"]);
            input.EmployeeForecast = Utilities.ToDecimal(reader["EmployeeForecast"]);
            input.EmployeeBudget = Utilities.ToDecimal(reader["EmployeeBudget"]);
            input.EmployeeActualLast = Utilities.ToDecimal(reader["EmployeeActualLast"]);
            input.EmployeeActualLastMonth = Utilities.ToDecimal(reader["EmployeeActualLastMonth"]);
            input.EnergyActual = Utilities.ToDecimal(reader["EnergyActual"]);
            input.EnergyForecast = Utilities.ToDecimal(reader["EnergyForecast"]);
            input.EnergyBudget = Utilities.ToDecimal(reader["EnergyBudget"]);
            input.EnergyActualLast = Utilities.ToDecimal(reader["EnergyActualLast"]);
            input.CompetitorActual = Utilities.ToDecimal(reader["CompetitorActual"]);
            input.CompetitorForecast = Utilities.ToDecimal(reader["CompetitorForecast"]);
            input.CompetitorBudget = Utilities.ToDecimal(reader["CompetitorBudget"]);
            input.CompetitorActualLast = Utilities.ToDecimal(reader["CompetitorActualLast"]);
            input.HoldingsActual = Utilities.ToDecimal(reader["HoldingsActual"]);
            input.HoldingsForecast = Utilities.ToDecimal(reader["HoldingsForecast"]);
            input.HoldingsBudget = Utilities.ToDecimal(reader["HoldingsBudget"]);
            input.HoldingsActualLast = Utilities.ToDecimal(reader["HoldingsActualLast"]);
            // The closing integer columns are the KPI identifiers carried with this row. They go
            // through ToInt like SiteId and CentreId above, so the same converter decides what a
            // database null becomes.
            input.CentreKpiId = Utilities.ToInt(reader["CentreKpiId"]);
            input.KpiDataTypeId = Utilities.ToInt(reader["KpiDataTypeId"]);
            input.KpiLevel = Utilities.ToInt(reader["KpiLevel"]);
            input.KpiLevelId = Utilities.ToInt(reader["KpiLevelId"]);
            input.KpiSiteId = Utilities.ToInt(reader["KpiSiteId"]);
        }

        /// <summary>
        /// Clears the list before reading, so an existing list passed in is replaced, not appended
        /// to, and a null list throws before any row is touched. The loop stops at the first null
        /// from the single-row method, which covers both end of data and a null reader; a null
        /// reader leaves an empty list. For example, a reader with three rows gives three
        /// successful Read calls, then a false one, and ends with three items. If a conversion
        /// throws partway through, the rows already added stay in the list.
        /// </summary>
        public static void PopulateCentreRevenueAndPayrollList(List<CentreRevenuePayroll> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                CentreRevenuePayroll item = PopulateCentreRevenueAndPayroll(reader);
                if (item == null) break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Follows the same one-row pattern: one Read per call, and null for a null or exhausted
        /// reader.
        /// </summary>
        public static EmployeePayment PopulateEmployeePayment(IDataReader reader)
        {
            EmployeePayment result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new EmployeePayment();
                    PopulateEmployeePayment(result, reader);
                }
            }
            return result;
        }

        private static void PopulateEmployeePayment(EmployeePayment input, IDataReader reader)
        {
            // The column is spelled EmployeeID while the property is EmployeeId. The five payment
            // detail fields are all read as strings, with no formatting or checking done here.
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.SuperannuationFund = Utilities.ToString(reader["SuperannuationFund"]);
            input.SuperannuationFundNumber = Utilities.ToString(reader["SuperannuationFundNumber"]);
            input.BankAccountNumber = Utilities.ToString(reader["BankAccountNumber"]);
            input.BSB = Utilities.ToString(reader["BSB"]);
            input.TaxFileNumber = Utilities.ToString(reader["TaxFileNumber"]);
        }

        /// <summary>
        /// Returns one bonus row per call, or null when the reader is null or exhausted.
        /// </summary>
        public static EmployeeBonusServiceEntity PopulateEmployeeBonusServiceEntity(IDataReader reader)
        {
            EmployeeBonusServiceEntity result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new EmployeeBonusServiceEntity();
                    PopulateEmployeeBonusServiceEntity(result, reader);
                }
            }
            return result;
        }

        private static void PopulateEmployeeBonusServiceEntity(EmployeeBonusServiceEntity input, IDataReader reader)
        {
            // The two dates go through ToNDateTime, while BonusAmount and LastPaidAmount go
            // through ToDecimal, so the dates and the amounts can convert database nulls
            // differently.
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.SignOffBonusDate = Utilities.ToNDateTime(reader["SignOffBonusDate"]);
            input.BonusAmount = Utilities.ToDecimal(reader["BonusAmount"]);
            input.LastPaidDate = Utilities.ToNDateTime(reader["LastPaidDate"]);
            input.LastPaidAmount = Utilities.ToDecimal(reader["LastPaidAmount"]);
            input.BonusReason = Utilities.ToString(reader["BonusReason"]);

        }

        /// <summary>
        /// Returns one training-needs row per call, or null when the reader is null or exhausted.
        /// </summary>
        public static EmployeeTrainingServiceEntity PopulateEmployeeTrainingServiceEntity(IDataReader reader)
        {
            EmployeeTrainingServiceEntity result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new EmployeeTrainingServiceEntity();
                    PopulateEmployeeTrainingServiceEntity(result, reader);
                }
            }
            return result;
        }

        private static void PopulateEmployeeTrainingServiceEntity(EmployeeTrainingServiceEntity input, IDataReader reader)
        {
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.TrainingNeeds = Utilities.ToString(reader["TrainingNeeds"]);
        }

        /// <summary>
        /// Maps one satisfaction row per call. The public list method further down calls it in a
        /// loop until it returns null.
        /// </summary>
        public static EmployeeSatisfaction PopulateEmployeeSatisfaction(IDataReader reader)
        {
            EmployeeSatisfaction result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new EmployeeSatisfaction();
                    PopulateEmployeeSatisfaction(result, reader);
                }
            }
            return result;
        }

        private static void PopulateEmployeeSatisfaction(EmployeeSatisfaction input, IDataReader reader)
        {
            // These four columns are read for every result set. The fields further down depend on
            // which query produced the reader.
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.RatingDate = Utilities.ToDateTime(reader["RatingDate"]);
            input.Rating = Utilities.ToInt(reader["Rating"]);
            input.Complaint = Utilities.ToString(reader["Complaint"]);
            // The same mapper serves two result-set shapes. Only the presence of CentreName is
            // tested, but when it is present the other six columns must also exist, or the indexer
            // throws. When CentreName is absent, all seven properties in this block keep whatever
            // value a new EmployeeSatisfaction starts with.
            if (reader.ColumnExists("CentreName"))
            {
                input.SiteId = Utilities.ToInt(reader["SiteId"]);
                input.DepartmentId = Utilities.ToNInt(reader["DepartmentId"]);
                input.RosterCentreId = Utilities.ToNInt(reader["RosterCentreId"]);
                input.CentreId = Utilities.ToNInt(reader["CentreId"]);
                input.CentreName = Utilities.ToString(reader["CentreName"]);
                input.EmployeeName = Utilities.ToString(reader["EmployeeName"]);
                input.HaveRatingPercent = Utilities.ToDecimal(reader["HaveRatingPercent"]);
            }
        }

        /// <summary>
        /// Clears the list and then consumes the rest of the reader one row at a time. It stops at
        /// the first null, so a null reader leaves the list empty.
        /// </summary>
        public static void PopulateEmployeeSatisfactionList(List<EmployeeSatisfaction> result, IDataReader reader)
        {
            result.Clear();
            while (true)
            {
                EmployeeSatisfaction satification = PopulateEmployeeSatisfaction(reader);
                if (satification == null) break;
                result.Add(satification);
            }
        }

        /// <summary>
        /// Returns one employee review summary row per call, or null when the reader is null or
        /// exhausted.
        /// </summary>
        public static EmployeePerformanceReviewServiceEntity PopulateEmployeePerformanceReviewServiceEntity(IDataReader reader)
        {
            EmployeePerformanceReviewServiceEntity result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new EmployeePerformanceReviewServiceEntity();
                    PopulateEmployeePerformanceReviewServiceEntity(result, reader);
                }
            }
            return result;
        }

        private static void PopulateEmployeePerformanceReviewServiceEntity(EmployeePerformanceReviewServiceEntity input, IDataReader reader)
        {
            // One row holds both the scheduling dates (LastReviewDate, NextReviewDate) and a
            // single review's date, outcome and comments. Here the outcome is read with ToNInt,
            // whereas PopulatePerformanceReviewServiceEntity reads its Outcome column with ToInt.
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.LastReviewDate = Utilities.ToNDateTime(reader["LastReviewDate"]);
            input.NextReviewDate = Utilities.ToNDateTime(reader["NextReviewDate"]);
            input.TrainingNeeds = Utilities.ToString(reader["TrainingNeeds"]);
            input.PerformanceReviewDate = Utilities.ToNDateTime(reader["PerformanceReviewDate"]);
            input.PerformanceReviewOutcome = Utilities.ToNInt(reader["PerformanceReviewOutcome"]);
            input.PerformanceReviewComments = Utilities.ToString(reader["PerformanceReviewComments"]);
        }

        /// <summary>
        /// Maps one individual review record, which carries its own EmployeePerformanceReviewID in
        /// addition to EmployeeID.
        /// </summary>
        public static PerformanceReviewServiceEntity PopulatePerformanceReviewServiceEntity(IDataReader reader)
        {
            PerformanceReviewServiceEntity result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new PerformanceReviewServiceEntity();
                    PopulatePerformanceReviewServiceEntity(result, reader);
                }
            }
            return result;
        }

        private static void PopulatePerformanceReviewServiceEntity(PerformanceReviewServiceEntity input, IDataReader reader)
        {
            // ReviewDate uses ToDateTime and Outcome uses ToInt, unlike the nullable-style
            // converters used for the matching fields in the employee summary above.
            input.EmployeePerformanceReviewId = Utilities.ToInt(reader["EmployeePerformanceReviewID"]);
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.ReviewDate = Utilities.ToDateTime(reader["ReviewDate"]);
            input.Outcome = Utilities.ToInt(reader["Outcome"]);
            input.Comments = Utilities.ToString(reader["Comments"]);
        }

        /// <summary>
        /// Returns one position description per call, or null when the reader is null or exhausted.
        /// </summary>
        public static EmployeePositionDescription PopulateEmployeePositionDescription(IDataReader reader)
        {
            EmployeePositionDescription result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new EmployeePositionDescription();
                    PopulateEmployeePositionDescription(result, reader);
                }
            }
            return result;
        }

        private static void PopulateEmployeePositionDescription(EmployeePositionDescription input, IDataReader reader)
        {
            // Most fields are free text read with ToString. The exceptions are
            // PositionAppointmentType, converted to an int, and PositionCreatedDate, which goes
            // through ToNDateTime.
            input.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
            input.PositionTitle = Utilities.ToString(reader["PositionTitle"]);
            input.PositionClassification = Utilities.ToString(reader["PositionClassification"]);
            input.PositionAppointmentType = Utilities.ToInt(reader["PositionAppointmentType"]);
            input.PositionTerm = Utilities.ToString(reader["PositionTerm"]);
            input.PositionGroup = Utilities.ToString(reader["PositionGroup"]);
            input.PositionUnit = Utilities.ToString(reader["PositionUnit"]);
            input.PositionCreatedDate = Utilities.ToNDateTime(reader["PositionCreatedDate"]);
            input.PositionOccupant = Utilities.ToString(reader["PositionOccupant"]);
            input.PositionReportTo = Utilities.ToString(reader["PositionReportTo"]);
            input.PositionKeyObjective = Utilities.ToString(reader["PositionKeyObjective"]);
            input.PositionKeyDuties = Utilities.ToString(reader["PositionKeyDuties"]);
            input.PositionEssentialQualifications = Utilities.ToString(reader["PositionEssentialQualifications"]);
            input.PositionEssentialAbilities = Utilities.ToString(reader["PositionEssentialAbilities"]);
            input.PositionEssentialExperience = Utilities.ToString(reader["PositionEssentialExperience"]);
            input.PositionEssentialKnowledge = Utilities.ToString(reader["PositionEssentialKnowledge"]);
            input.PositionDesirableQualifications = Utilities.ToString(reader["PositionDesirableQualifications"]);
            input.PositionDesirableAbilities = Utilities.ToString(reader["PositionDesirableAbilities"]);
            input.PositionDesirableExperience = Utilities.ToString(reader["PositionDesirableExperience"]);
            input.PositionDesirableKnowledge = Utilities.ToString(reader["PositionDesirableKnowledge"]);
        }

        /// <summary>
        /// Calls reader.Read directly instead of going through a single-row helper, so the reader
        /// must not be null here. A reader with no rows still produces an empty list, because Clear
        /// runs before the loop.
        /// </summary>
        public static void PopulateSalesForecastSourceList(List<SalesForecastSource> result, IDataReader reader)
        {
            result.Clear();
            while (reader.Read())
            {
                SalesForecastSource item = new SalesForecastSource();
                PopulateSalesForecastSource(item, reader);
                result.Add(item);
            }
        }
        private static void PopulateSalesForecastSource(SalesForecastSource item, IDataReader reader)
        {
            // The column name SourceID differs from the property name SalesForecastSourceId. A
            // change to the query's column alias has to be matched here.
            item.SalesForecastSourceId = Utilities.ToInt(reader["SourceID"]);
            item.SourceName = Utilities.ToString(reader["SourceName"]);
        }


        /// <summary>
        /// Maps the row inline, with no private helper, and reads both hour totals as decimals.
        /// This differs from the detailed roster variance methods below, which read ShiftDuration
        /// as a double.
        /// </summary>
        public static RosterVarianceReportItem PopulateRosterVarianceReportItem(IDataReader reader)
        {
            RosterVarianceReportItem result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new RosterVarianceReportItem();
                    result.Date = Utilities.ToDateTime(reader["Date"]);
                    result.RosterCentre = Utilities.ToString(reader["RosterCentre"]);
                    result.EmployeeId = Utilities.ToInt(reader["EmployeeID"]);
                    result.LastName = Utilities.ToString(reader["LastName"]);
                    result.FirstName = Utilities.ToString(reader["FirstName"]);

                    result.RosterHours = Utilities.ToDecimal(reader["RosterHours"]);
                    result.TimeCardHours = Utilities.ToDecimal(reader["TimeCardHours"]);
                }
            }
            return result;
        }

        public static void PopulateRosterVarianceReportItemList(List<RosterVarianceReportItem> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                RosterVarianceReportItem item = PopulateRosterVarianceReportItem(reader);
                if (item == null) break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Fills only the time-card half of a RosterVarianceDetailed: Date from DateOfShift, plus
        /// the time-card start, end and hours. The Roster* properties are not set here.
        /// </summary>
        public static RosterVarianceDetailed PopulateRosterVarianceDetailedForTimeCard(IDataReader reader)
        {
            RosterVarianceDetailed result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new RosterVarianceDetailed();
                    result.EmployeeId = Utilities.ToInt(reader["EmployeeId"]);
                    result.LastName = Utilities.ToString(reader["LastName"]);
                    result.FirstName = Utilities.ToString(reader["FirstName"]);
                    result.RosterCentre = Utilities.ToString(reader["RosterCentre"]);
                    result.Date = Utilities.ToDateTime(reader["DateOfShift"]);
                    result.TimeCardShiftStart = Utilities.ToDateTime(reader["DateShiftStarted"]);
                    result.TimeCardShiftEnd = Utilities.ToDateTime(reader["DateShiftEnded"]);
                    // The ShiftDuration column goes into TimeCardHours here. The roster variant
                    // reads a column with the same name into RosterHours instead.
                    result.TimeCardHours = Utilities.ToDouble(reader["ShiftDuration"]);
                }
            }
            return result;
        }

        /// <summary>
        /// Fills only the roster half of a RosterVarianceDetailed. Its start and end columns are
        /// DateShiftStarts and DateShiftEnds, not the DateShiftStarted and DateShiftEnded read by
        /// the time-card variant. Date is not assigned, and the TimeCard* properties are left
        /// untouched.
        /// </summary>
        public static RosterVarianceDetailed PopulateRosterVarianceDetailedForRoster(IDataReader reader)
        {
            RosterVarianceDetailed result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new RosterVarianceDetailed();
                    result.EmployeeId = Utilities.ToInt(reader["EmployeeId"]);
                    result.LastName = Utilities.ToString(reader["LastName"]);
                    result.FirstName = Utilities.ToString(reader["FirstName"]);
                    result.RosterCentre = Utilities.ToString(reader["RosterCentre"]);
                    result.RosterShiftStart = Utilities.ToDateTime(reader["DateShiftStarts"]);
                    result.RosterShiftEnd = Utilities.ToDateTime(reader["DateShiftEnds"]);
                    result.RosterHours = Utilities.ToDouble(reader["ShiftDuration"]);
                }
            }
            return result;
        }


        /// <summary>
        /// Builds a list from time-card rows only. Each roster variance list is filled from its own
        /// reader. Nothing here pairs time-card items with roster items, even though both use the
        /// same type.
        /// </summary>
        public static void PopulateRosterVarianceDetailedForTimeCardList(List<RosterVarianceDetailed> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                RosterVarianceDetailed item = PopulateRosterVarianceDetailedForTimeCard(reader);
                if (item == null) break;
                list.Add(item);
            }
        }
        /// <summary>
        /// Builds the roster-side list in the same way, consuming the reader until the single-row
        /// method returns null.
        /// </summary>
        public static void PopulateRosterVarianceDetailedForRosterList(List<RosterVarianceDetailed> list, IDataReader reader)
        {
            list.Clear();
            while (true)
            {
                RosterVarianceDetailed item = PopulateRosterVarianceDetailedForRoster(reader);
                if (item == null) break;
                list.Add(item);
            }
        }

        /// <summary>
        /// Follows the same clear-then-loop pattern as the Populate...List methods, even though its
        /// name lacks the Populate prefix.
        /// </summary>
        public static void CompanyProfileList(List<CompanyProfile> result, IDataReader reader)
        {
            result.Clear();
            while (true)
            {
                CompanyProfile profile = PopulateCompanyProfile(reader);
                if (profile == null) break;
                result.Add(profile);
            }
        }

        /// <summary>
        /// Returns one company profile per call, or null when the reader is null or exhausted.
        /// </summary>
        public static CompanyProfile PopulateCompanyProfile(IDataReader reader)
        {
            CompanyProfile result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new CompanyProfile();
                    PopulateCompanyProfile(result, reader);
                }
            }
            return result;
        }
        /// <summary>
        /// This overload is public, so a caller can refill an existing CompanyProfile from a reader
        /// it has already positioned. Like the private mappers, it never calls Read.
        /// </summary>
        public static void PopulateCompanyProfile(CompanyProfile result, IDataReader reader)
        {
            result.CompanyId = Utilities.ToInt(reader["CompanyId"]);
            result.CompanyName = Utilities.ToString(reader["CompanyName"]);
            result.ParentProfileId = Utilities.ToInt(reader["ParentProfileId"]);
            result.ParentProfileName = Utilities.ToString(reader["ParentProfileName"]);
            result.Address1 = Utilities.ToString(reader["Address1"]);
            result.Address2 = Utilities.ToString(reader["Address2"]);
            result.City = Utilities.ToString(reader["City"]);
            result.Region = Utilities.ToString(reader["Region"]);
            result.Country = Utilities.ToString(reader["Country"]);

            // Builds CompanyAddress by joining the non-empty parts with commas and no spaces. For
            // example, "1 High St", "", "Springfield", null, "AU" gives "1 High
            // St,Springfield,AU". Every part after Address1 is prefixed with a comma, so an empty
            // Address1 with a City of "Springfield" gives ",Springfield". All parts empty gives an
            // empty string.
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(result.Address1)) sb.Append(result.Address1);
            if (!string.IsNullOrEmpty(result.Address2)) sb.AppendFormat(",{0}", result.Address2);
            if (!string.IsNullOrEmpty(result.City)) sb.AppendFormat(",{0}", result.City);
            if (!string.IsNullOrEmpty(result.Region)) sb.AppendFormat(",{0}", result.Region);
            if (!string.IsNullOrEmpty(result.Country)) sb.AppendFormat(",{0}", result.Country);

            result.CompanyAddress = sb.ToString();

            result.Telephone = Utilities.ToString(reader["Telephone"]);
            result.Fax = Utilities.ToString(reader["Fax"]);
            result.ProfileType = Utilities.ToString(reader["ProfileType"]);
            result.Classification = Utilities.ToString(reader["Classification"]);
            result.NumberOfActivity = Utilities.ToInt(reader["NumberOfActivity"]);
            result.Latitude = Utilities.ToString(reader["Latitude"]);
            result.Longitude = Utilities.ToString(reader["Longitude"]);
            result.SalesPersonId = Utilities.ToInt(reader["SalesPersonId"]);
            // The column SalesPersonName fills the property SalesPerson.
            result.SalesPerson = Utilities.ToString(reader["SalesPersonName"]);
            result.RmNtLast = Utilities.ToInt(reader["RmNtLast"]);
            result.TotalRevenueLast = Utilities.ToDouble(reader["TotalRevenueLast"]);
            result.RmNtYTD = Utilities.ToInt(reader["RmNtYTD"]);
            result.TotalRevenueYTD = Utilities.ToDouble(reader["TotalRevenueYTD"]);
            result.LastActivityDate = Utilities.ToDateTime(reader["LastActivityDate"]);
            result.ClearedDate = Utilities.ToDateTime(reader["ClearedDate"]);
            result.NextActivityDate = Utilities.ToDateTime(reader["NextActivityDate"]);

            // A date equal to DateTime.MinValue is replaced with null on each of the three
            // activity dates. Callers therefore see null instead of the minimum date.
            if (result.LastActivityDate != null && result.LastActivityDate == DateTime.MinValue)
                result.LastActivityDate = null;
            if (result.ClearedDate != null && result.ClearedDate == DateTime.MinValue)
                result.ClearedDate = null;
            if (result.NextActivityDate != null && result.NextActivityDate == DateTime.MinValue)
                result.NextActivityDate = null;
        }
        
        /// <summary>
        /// Returns one banquet reservation per call, or null when the reader is null or exhausted.
        /// </summary>
        public static BanquetReservation PopulateBanquetReservation(IDataReader reader)
        {
            BanquetReservation result = null;

            if (reader != null)
            {
                if (reader.Read())
                {
                    result = new BanquetReservation();
                    PopulateBanquetReservation(result, reader);
                }
            }
            return result;
        }

        private static void PopulateBanquetReservation(BanquetReservation input, IDataReader reader)
        {
            // Sub-centre, square metres, revenue figures and bookings go through the ToN...
            // converters. Date and DateBooked use ToDateTime. Both Status and StatusString are
            // carried across as separate text columns.
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreId"]);
            input.SubCentre = Utilities.ToString(reader["SubCentre"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.Company = Utilities.ToString(reader["Company"]);
            input.Room = Utilities.ToString(reader["Room"]);
            input.SquareMetre = Utilities.ToNDecimal(reader["SquareMetre"]);
            input.Source = Utilities.ToString(reader["Source"]);
            input.Contact = Utilities.ToString(reader["Contact"]);
            input.Status = Utilities.ToString(reader["Status"]);
            input.StatusString = Utilities.ToString(reader["StatusString"]);
            input.BanquetRevenue = Utilities.ToNDecimal(reader["BanquetRevenue"]);
            input.OtherRevenue = Utilities.ToNDecimal(reader["OtherRevenue"]);
            input.TotalRevenue = Utilities.ToNDecimal(reader["TotalRevenue"]);
            input.DateBooked = Utilities.ToDateTime(reader["DateBooked"]);
            input.Bookings = Utilities.ToNInt(reader["Bookings"]);
        }

    }
}
