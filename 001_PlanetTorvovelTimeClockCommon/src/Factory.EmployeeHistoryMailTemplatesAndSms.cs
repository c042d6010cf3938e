using System;
using System.Collections.Generic;
using System.Data;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Populator methods for the data object classes
    /// </summary>
    public static partial class Factory
    {
        /// <summary>
        /// Populate the list with all EmployeeBonus objects returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with EmployeeBonus records</param>
        public static void PopulateEmployeeBonusList(List<EmployeeBonus> list, IDataReader reader)
        {
            // The list is cleared first, so it ends up holding only this reader's rows and never
            // rows from an earlier call. An empty or null reader leaves it empty.
            list.Clear();

            EmployeeBonus input;

            // The loop ends when the single-row populator returns null. That happens when Read()
            // finds no more rows or the reader is null, so this call always drains the reader to
            // its end.
            while ((input = PopulateEmployeeBonus(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an EmployeeTraining input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>populated input, or null when no more rows</returns>
        public static EmployeeTraining PopulateEmployeeTraining(IDataReader reader)
        {
            EmployeeTraining employeeTraining = null;

            // Read() moves the reader on by one row, so each call uses up exactly one record.
            // Callers that want to inspect a row without consuming it must not call this.
            if (reader != null && reader.Read())
            {
                employeeTraining = new EmployeeTraining();
                PopulateEmployeeTraining(employeeTraining, reader);
            }
            return employeeTraining;
        }

        /// <summary>
        /// Populate an employeeTraining input from the reader
        /// </summary>
        /// <param name="input">current input to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateEmployeeTraining(EmployeeTraining input, IDataReader reader)
        {
            // PopulateRecord runs first so that the assignments below replace anything it set. In
            // particular, RecordId ends up holding the type-specific key.
            PopulateRecord(input, reader);

            // The same key goes into both the generic RecordId and the typed id, so code working
            // through either property sees the same value.
            input.RecordId = input.EmployeeTrainingId = reader["EmployeeTrainingID"].ToInt();
            input.EmployeeId = reader["EmployeeID"].ToInt();
            input.Course = Utilities.ToString(reader["Course"]);
            input.Cost = reader["Cost"].ToDecimal();
            input.DateAttended = reader["DateAttended"].ToDateTime();
        }

        /// <summary>
        /// Populate the list with all EmployeTraining inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with EmployeeTraining records</param>
        public static void PopulateEmployeeTrainingList(List<EmployeeTraining> list, IDataReader reader)
        {
            // The list is cleared first, so rows from an earlier call never mix with this reader's
            // rows. A null or empty reader leaves the list empty.
            list.Clear();

            EmployeeTraining input;

            // This reads until the reader is exhausted, so the reader is at its end when the
            // method returns.
            while ((input = PopulateEmployeeTraining(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an EmployeePerformanceReview input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>populated input, or null when no more rows</returns>
        public static EmployeePerformanceReview PopulateEmployeePerformanceReview(IDataReader reader)
        {
            EmployeePerformanceReview performanceReview = null;

            // Each call advances the reader by one row. When there is no row left, or the reader
            // is null, the method returns null rather than throwing.
            if (reader != null && reader.Read())
            {
                performanceReview = new EmployeePerformanceReview();
                PopulateEmployeePerformanceReview(performanceReview, reader);
            }
            return performanceReview;
        }

        /// <summary>
        /// Populate an employeePerformanceReview input from the reader
        /// </summary>
        /// <param name="input">current input to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateEmployeePerformanceReview(EmployeePerformanceReview input, IDataReader reader)
        {
            // The base record is filled first so that the typed key below wins over any RecordId
            // it set.
            PopulateRecord(input, reader);

            input.RecordId = input.EmployeePerformanceReviewId = reader["EmployeePerformanceReviewID"].ToInt();
            input.EmployeeId = reader["EmployeeID"].ToInt();
            input.ReviewDate = reader["ReviewDate"].ToDateTime();
            input.Outcome = reader["Outcome"].ToInt();
            input.Comments = Utilities.ToString(reader["Comments"]);
        }

        /// <summary>
        /// Populate the list with all EmployeePerformanceReview inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with EmployeePerformanceReview records</param>
        public static void PopulateEmployeePerformanceReviewList(List<EmployeePerformanceReview> list, IDataReader reader)
        {
            // The list is cleared first, so it only ever holds the rows from this reader.
            list.Clear();

            EmployeePerformanceReview input;

            while ((input = PopulateEmployeePerformanceReview(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an PerformanceReviewTrainingNeed input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>populated input, or null when no more rows</returns>
        public static PerformanceReviewTrainingNeed PopulatePerformanceReviewTrainingNeed(IDataReader reader)
        {
            PerformanceReviewTrainingNeed input = null;

            // Each call advances the reader by one row. A null reader or the end of the rows gives
            // null.
            if (reader != null && reader.Read())
            {
                input = new PerformanceReviewTrainingNeed();
                PopulatePerformanceReviewTrainingNeed(input, reader);
            }
            return input;
        }

        /// <summary>
        /// Populate a performanceReviewTrainingNeed input from the reader
        /// </summary>
        /// <param name="input">current input to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulatePerformanceReviewTrainingNeed(PerformanceReviewTrainingNeed input, IDataReader reader)
        {
            // The base record is filled first; RecordId is then set from the training-need key.
            PopulateRecord(input, reader);

            input.RecordId = input.PerformanceReviewTrainingNeedId = reader["PerformanceReviewTrainingNeedID"].ToInt();
            input.EmployeePerformanceReviewId = reader["EmployeePerformanceReviewID"].ToInt();
            input.IsCompleted = reader["IsCompleted"].ToBool();
            input.TrainingNeedTitle = Utilities.ToString(reader["TrainingNeedTitle"]);
            // This links the need to a training record by id only; no EmployeeTraining object is
            // loaded here.
            input.EmployeeTrainingId = reader["EmployeeTrainingID"].ToInt();
        }

        /// <summary>
        /// Populate the list with all PerformanceReviewTrainingNeed inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with PerformanceReviewTrainingNeed records</param>
        public static void PopulatePerformanceReviewTrainingNeedList(List<PerformanceReviewTrainingNeed> list, IDataReader reader)
        {
            // The list is cleared first, and the loop below drains the reader.
            list.Clear();

            PerformanceReviewTrainingNeed input;

            while ((input = PopulatePerformanceReviewTrainingNeed(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate the list with all EmployeeNote's returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with EmployeeNote records</param>
        public static void PopulateEmployeeNoteList(List<EmployeeNote> list, IDataReader reader)
        {
            // The list is cleared first, so only this reader's notes end up in it. A null or empty
            // reader leaves it empty.
            list.Clear();

            EmployeeNote input;

            while ((input = PopulateEmployeeNote(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an EmployeeNote from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>populated EmployeeNote, or null when no more rows</returns>
        public static EmployeeNote PopulateEmployeeNote(IDataReader reader)
        {
            EmployeeNote employeeNote = null;

            // Each call consumes one row. A null return marks the end of the rows or a null
            // reader.
            if (reader != null && reader.Read())
            {
                employeeNote = new EmployeeNote();
                PopulateEmployeeNote(employeeNote, reader);
            }
            return employeeNote;
        }

        /// <summary>
        /// Populate an EmployeeNote from the reader
        /// </summary>
        /// <param name="input">current EmployeeNote to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateEmployeeNote(EmployeeNote input, IDataReader reader)
        {
            // The base record is filled first; the note key then becomes RecordId.
            PopulateRecord(input, reader);

            input.RecordId = input.EmployeeNoteId = reader["EmployeeNoteID"].ToInt();
            input.EmployeeId = reader["EmployeeID"].ToInt();
            input.Note = Utilities.ToString(reader["Note"]);
            input.DateOfNote = reader["DateOfNote"].ToDateTime();
            input.IsPrivate = reader["IsPrivate"].ToBool();
        }

        /// <summary>
        /// Populate the list with all EmployeePositionApproval's returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with EmployeePositionApproval records</param>
        public static void PopulateEmployeePositionApprovalList(List<EmployeePositionApproval> list, IDataReader reader)
        {
            // The list is cleared first, and the loop below reads every remaining row.
            list.Clear();

            EmployeePositionApproval input;

            while ((input = PopulateEmployeePositionApproval(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an EmployeePositionApproval from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>populated EmployeePositionApproval, or null when no more rows</returns>
        public static EmployeePositionApproval PopulateEmployeePositionApproval(IDataReader reader)
        {
            EmployeePositionApproval employeePositionApproval = null;

            // Each call consumes one row. Null means no row was available.
            if (reader != null && reader.Read())
            {
                employeePositionApproval = new EmployeePositionApproval();
                PopulateEmployeePositionApproval(employeePositionApproval, reader);
            }
            return employeePositionApproval;
        }

        /// <summary>
        /// Populate an EmployeePositionApproval from the reader
        /// </summary>
        /// <param name="input">current EmployeePositionApproval to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateEmployeePositionApproval(EmployeePositionApproval input, IDataReader reader)
        {
            // The base record is filled first; the approval key then becomes RecordId.
            PopulateRecord(input, reader);

            input.RecordId = input.EmployeePositionApprovalId = reader["EmployeePositionApprovalID"].ToInt();
            input.EmployeeId = reader["EmployeeID"].ToInt();
            input.ApprovalByName = Utilities.ToString(reader["ApprovalByName"]);
            input.ApprovalByTitle = Utilities.ToString(reader["ApprovalByTitle"]);
            input.ApprovalDate = reader["ApprovalDate"].ToDateTime();

        }

        /// <summary>
        /// Populate with an MailTemplate input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>populated input, or null when no more rows</returns>
        public static MailTemplate PopulateMailTemplate(IDataReader reader)
        {
            MailTemplate input = null;

            // Each call consumes one row. Null means there are no more rows or the reader is null.
            if (reader != null && reader.Read())
            {
                input = new MailTemplate();
                PopulateMailTemplate(input, reader);
            }
            return input;
        }

        /// <summary>
        /// Populate a mailTemplate input from the reader
        /// </summary>
        /// <param name="input">current input to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateMailTemplate(MailTemplate input, IDataReader reader)
        {
            // The base record is filled first; the template key then becomes RecordId.
            PopulateRecord(input, reader);

            input.RecordId = input.MailTemplateId = reader["MailTemplateID"].ToInt();
            input.MailTemplateTypeId = reader["MailTemplateTypeID"].ToInt();
            input.SiteId = reader["SiteID"].ToInt();
            input.Subject = Utilities.ToString(reader["Subject"]);
            input.TemplateData = Utilities.ToString(reader["TemplateData"]);
            // The recipient fields are kept as the raw strings stored in the row. No splitting
            // into addresses happens here.
            input.To = Utilities.ToString(reader["To"]);
            input.CC = Utilities.ToString(reader["CC"]);
            input.BCC = Utilities.ToString(reader["BCC"]);
        }

        /// <summary>
        /// Populate the list with all MailTemplate inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with MailTemplate records</param>
        public static void PopulateMailTemplateList(List<MailTemplate> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            MailTemplate input;

            while ((input = PopulateMailTemplate(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an MailTemplateType input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>populated input, or null when no more rows</returns>
        public static MailTemplateType PopulateMailTemplateType(IDataReader reader)
        {
            MailTemplateType input = null;

            // Each call consumes one row. Null means there are no more rows.
            if (reader != null && reader.Read())
            {
                input = new MailTemplateType();
                PopulateMailTemplateType(input, reader);
            }
            return input;
        }

        /// <summary>
        /// Populate a mailTemplateType input from the reader
        /// </summary>
        /// <param name="input">current input to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateMailTemplateType(MailTemplateType input, IDataReader reader)
        {
            // The base record is filled first; the type key then becomes RecordId.
            PopulateRecord(input, reader);

            input.RecordId = input.MailTemplateTypeId = reader["MailTemplateTypeID"].ToInt();
            input.TemplateName = Utilities.ToString(reader["TemplateName"]);
            input.Params = Utilities.ToString(reader["Params"]);
            input.Description = Utilities.ToString(reader["Description"]);
        }

        /// <summary>
        /// Populate the list with all MailTemplateType inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with MailTemplateType records</param>
        public static void PopulateMailTemplateTypeList(List<MailTemplateType> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            MailTemplateType input;

            while ((input = PopulateMailTemplateType(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate an SMSRule object from a reader
        /// </summary>
        /// <param name="reader">Data reader</param>
        /// <returns></returns>
        public static SMSRule PopulateSMSRule(IDataReader reader)
        {
            SMSRule smsRule = null;

            // Each call consumes one row. A null reader or the end of the rows gives null.
            if (reader != null && reader.Read())
            {
                smsRule = new SMSRule();
                PopulateSMSRule(smsRule, reader);
            }

            return smsRule;
        }

        /// <summary>
        /// Populate an SMSRule object from a reader
        /// </summary>
        /// <param name="input">SMS Rule object</param>
        /// <param name="reader">Data reader</param>
        private static void PopulateSMSRule(SMSRule input, IDataReader reader)
        {
            // The base record is filled first; the rule key then becomes RecordId.
            PopulateRecord(input, reader);

            input.RecordId = input.SMSRuleId = reader["SMSRuleID"].ToInt();
            input.SMSRuleTypeId = reader["SMSRuleTypeID"].ToInt();
            input.SiteId = reader["SiteID"].ToInt();
            input.Roles = reader["Roles"].ToInt();
            input.TemplateData = Utilities.ToString(reader["TemplateData"]);
            input.SendDate = reader["SendDate"].ToInt();
            input.Activated = reader["Activated"].ToBool();
            input.NotificationMethod = reader["NotificationMethod"].ToInt();
            input.ChangeType = Utilities.ToString(reader["ChangeType"]);
            input.Variance = reader["Variance"].ToInt();
            input.Period = reader["Period"].ToInt();
            // The employee and department ids are kept as the stored strings. No parsing into id
            // lists happens here.
            input.EmployeeIds = Utilities.ToString(reader["EmployeeIds"]);
            input.DepartmentIds = Utilities.ToString(reader["DepartmentIds"]);
            input.NoSatisfiedRecordsToSend2ndMessages = reader["NoSatisfiedRecordsToSend2ndMessages"].ToInt();
        }

        /// <summary>
        /// Populate the list with SMSRule objects from a reader
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">Data reader</param>
        public static void PopulateSMSRuleList(List<SMSRule> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            SMSRule input;

            while ((input = PopulateSMSRule(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate an SMSRuleType object from a reader
        /// </summary>
        /// <param name="reader">Data reader</param>
        /// <returns></returns>
        public static SMSRuleType PopulateSMSRuleType(IDataReader reader)
        {
            SMSRuleType smsRuleType = null;

            // Each call consumes one row. Null means there are no more rows.
            if (reader != null && reader.Read())
            {
                smsRuleType = new SMSRuleType();
                PopulateSMSRuleType(smsRuleType, reader);
            }

            return smsRuleType;
        }

        /// <summary>
        /// Populate an SMSRuleType object from a reader
        /// </summary>
        /// <param name="input">SMS Rule Type object</param>
        /// <param name="reader">Data reader</param>
        private static void PopulateSMSRuleType(SMSRuleType input, IDataReader reader)
        {
            // The base record is filled first; the type key then becomes RecordId.
            PopulateRecord(input, reader);

            input.RecordId = input.SMSRuleTypeId = reader["SMSRuleTypeID"].ToInt();
            input.TypeName = Utilities.ToString(reader["TypeName"]);
            input.Params = Utilities.ToString(reader["Params"]);
            input.Description = Utilities.ToString(reader["Description"]);


        }

        /// <summary>
        /// Populate the list with SMSRuleType objects from a reader
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">Data reader</param>
        public static void PopulateSMSRuleTypeList(List<SMSRuleType> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            SMSRuleType input;

            while ((input = PopulateSMSRuleType(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate the list with all DCRoomForecast's returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with DCRoomForecast records</param>
        public static void PopulateDCRoomForecastList(List<DCRoomForecast> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            DCRoomForecast input;

            while ((input = PopulateDCRoomForecast(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with a DCRoomForecast from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>Room Forecasts by centre</returns>
        public static DCRoomForecast PopulateDCRoomForecast(IDataReader reader)
        {
            DCRoomForecast dcRoomForecast = null;

            // Each call consumes one row. Null means there are no more rows or the reader is null.
            if (reader != null && reader.Read())
            {
                dcRoomForecast = new DCRoomForecast();
                PopulateDCRoomForecast(dcRoomForecast, reader);
            }
            return dcRoomForecast;
        }

        /// <summary>
        /// Populate a DCRoomForecast from the reader
        /// </summary>
        /// <param name="input">current DCRoomForecast to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateDCRoomForecast(DCRoomForecast input, IDataReader reader)
        {
            // Unlike most populators here, this one does not call PopulateRecord and sets no
            // RecordId. The forecast row carries no record key of its own.
            input.SiteId = reader["SiteId"].ToInt();
            input.RosterCentreId = reader["RosterCentreID"].ToInt();

            input.Name = Utilities.ToString(reader["Name"]);
            input.DisplayIndex = reader["DisplayIndex"].ToInt();
            input.IsBalance = reader["IsBalance"].ToBool();

            input.DateEntry = reader["DateEntry"].ToDateTime();

            // The figures are read as nullable decimals, so a forecast can tell an absent figure
            // apart from zero.
            input.NbrRoomLast = reader["NbrRoomLast"].ToNDecimal();
            input.RateLast = reader["RateLast"].ToNDecimal();
            input.UserTotalLast = reader["UserTotalLast"].ToNDecimal();

            input.NbrRoomBudget = reader["NbrRoomBudget"].ToNDecimal();
            input.RateBudget = reader["RateBudget"].ToNDecimal();
            input.UserTotalBudget = reader["UserTotalBudget"].ToNDecimal();

            input.NbrRoomForecast = reader["NbrRoomForecast"].ToNDecimal();
            input.RateForecast = reader["RateForecast"].ToNDecimal();
            input.UserTotalForecast = reader["UserTotalForecast"].ToNDecimal();

            input.MatchesPLOnDate = reader["MatchesPLOnDate"].ToBool();

            // Optional
            if (reader.ColumnExists("NbrRoomDCLast"))
                input.NbrRoomDCLast = reader["NbrRoomDCLast"].ToNDecimal();

            // The optional columns are checked with ColumnExists because the name indexer fails on
            // an absent column. This lets the same populator serve queries that return fewer
            // columns. Any column left out keeps the property's default value.
            if (reader.ColumnExists("RateDCLast"))
                input.RateDCLast = reader["RateDCLast"].ToNDecimal();

            if (reader.ColumnExists("UserTotalDCLast"))
                input.UserTotalDCLast = reader["UserTotalDCLast"].ToNDecimal();

            if (reader.ColumnExists("NbrRoomPLLast"))
                input.NbrRoomPLLast = reader["NbrRoomPLLast"].ToNDecimal();

            if (reader.ColumnExists("UserTotalPLLast"))
                input.UserTotalPLLast = reader["UserTotalPLLast"].ToNDecimal();

            if (reader.ColumnExists("Holdings"))
                input.Holdings = reader["Holdings"].ToNDecimal();

            if (reader.ColumnExists("GroupHoldings"))
                input.GroupHoldings = reader["GroupHoldings"].ToNDecimal();
        }

        /// <summary>
        /// Populate the list with all DMForecast's returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with DMForecast records</param>
        public static void PopulateDMForecastList(List<DMForecast> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            DMForecast input;

            while ((input = PopulateDMForecast(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with a DMForecast from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>DMForecast's by Organisation and site</returns>
        public static DMForecast PopulateDMForecast(IDataReader reader)
        {
            DMForecast dmForecast = null;

            // Each call consumes one row. Null means there are no more rows.
            if (reader != null && reader.Read())
            {
                dmForecast = new DMForecast();
                PopulateDMForecast(dmForecast, reader);
            }
            return dmForecast;
        }

        /// <summary>
        /// Populate a DMForecast from the reader
        /// </summary>
        /// <param name="input">current DMForecast to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateDMForecast(DMForecast input, IDataReader reader)
        {
            // There is no PopulateRecord call and no RecordId here. Every column below is read
            // unconditionally, so every query feeding this populator must return all of them.
            input.OrganisationId = reader["OrganisationId"].ToInt();
            input.SiteId = reader["SiteId"].ToInt();
            input.CentreId = reader["CentreId"].ToInt();

            input.Name = Utilities.ToString(reader["Name"]);

            input.DateEntry = reader["DateEntry"].ToDateTime();
            input.DateWeekEnding = reader["DateWeekEnding"].ToDateTime();
            input.WeekDayId = reader["WeekDayId"].ToInt();

            input.NbrRoomLast = reader["NbrRoomLast"].ToNDecimal();
            input.RateLast = reader["RateLast"].ToNDecimal();
            input.UserTotalLast = reader["UserTotalLast"].ToNDecimal();

            input.NbrRoomBudget = reader["NbrRoomBudget"].ToNDecimal();
            input.RateBudget = reader["RateBudget"].ToNDecimal();
            input.UserTotalBudget = reader["UserTotalBudget"].ToNDecimal();

            input.NbrRoomForecast = reader["NbrRoomForecast"].ToNDecimal();
            input.RateForecast = reader["RateForecast"].ToNDecimal();
            input.UserTotalForecast = reader["UserTotalForecast"].ToNDecimal();

            input.NbrRoomForecastKPI = reader["NbrRoomForecastKPI"].ToNDecimal();
            input.RateForecastKPI = reader["RateForecastKPI"].ToNDecimal();
            input.UserTotalForecastKPI = reader["UserTotalForecastKPI"].ToNDecimal();
            input.IsOriginal = reader["IsOriginal"].ToBool();

            input.ShowCaptureRate = reader["ShowCaptureRate"].ToBool();
            // The guest and person-night counts are nullable ints, so a missing count stays
            // distinct from zero.
            input.GuestsInHouse = reader["GuestsInHouse"].ToNInt();
            input.CaptureRate = reader["CaptureRate"].ToNDecimal();
            input.ExternalWalkIns = reader["ExternalWalkIns"].ToNInt();
            input.ProjectedPersonNights = reader["ProjectedPersonNights"].ToNInt();

            input.RmntLast = reader["RmntLast"].ToNInt();
            input.PersonNightLast = reader["PersonNightLast"].ToNInt();

            input.KPITargetName = Utilities.ToString(reader["KPITargetName"]);

            input.RateEstimateLast = reader["RateEstimateLast"].ToNDecimal();
            input.EstimatedSpendWO = reader["EstimatedSpendWO"].ToNDecimal();
            input.EstimatedSpendF = reader["EstimatedSpendF"].ToNDecimal();
            input.EstimatedSpendB = reader["EstimatedSpendB"].ToNDecimal();
            input.EstimatedSpendE = reader["EstimatedSpendE"].ToNDecimal();
            input.EstimatedSpendWOName = Utilities.ToString(reader["EstimatedSpendWOName"]);
            input.EstimatedSpendFName = Utilities.ToString(reader["EstimatedSpendFName"]);
            input.EstimatedSpendBName = Utilities.ToString(reader["EstimatedSpendBName"]);
            input.EstimatedSpendEName = Utilities.ToString(reader["EstimatedSpendEName"]);
        }

        /// <summary>
        /// Populate a DCRoomForecast from the reader, for use in combined DC room forecasting
        /// </summary>
        /// <param name="reader">reader with data</param>
        /// <returns>populated DCRoomForecast, or null when no more rows</returns>
        public static DCRoomForecast PopulatePrimarySaleCentreTotal(IDataReader reader)
        {
            DCRoomForecast dcRoomForecast = null;
            // This reads the same type as PopulateDCRoomForecast but from a narrower row shape. Do
            // not mix the two populators on one reader.
            if (reader != null && reader.Read())
            {
                dcRoomForecast = new DCRoomForecast();
                PopulatePrimarySaleCentreTotal(dcRoomForecast, reader);
            }
            return dcRoomForecast;
        }

        /// <summary>
        /// Populate a DCRoomForecast from the reader, for use in combined DC room forecasting
        /// </summary>
        /// <param name="input">current DCRoomForecast to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulatePrimarySaleCentreTotal(DCRoomForecast input, IDataReader reader)
        {
            // Only the site, date, forecast totals and subcentre are set. All other DCRoomForecast
            // properties keep their defaults.
            input.SiteId = reader["SiteId"].ToInt();

            input.DateEntry = reader["DateEntry"].ToDateTime();

            input.NbrRoomForecast = reader["NbrRoomForecast"].ToNDecimal();
            input.UserTotalForecast = reader["UserTotalForecast"].ToNDecimal();

            input.MiscSubcentreId = reader["MiscSubcentreId"].ToInt();
        }

        /// <summary>
        /// Populate the list with all DCRoomForecast's returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with DCRoomForecast records</param>
        public static void PopulatePrimarySaleCentreTotalList(List<DCRoomForecast> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            DCRoomForecast input;

            while ((input = PopulatePrimarySaleCentreTotal(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an SampleMailTemplate input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>SampleMailTemplate</returns>
        public static SampleMailTemplate PopulateSampleMailTemplate(IDataReader reader)
        {
            SampleMailTemplate input = null;

            // Each call consumes one row. Null means there are no more rows.
            if (reader != null && reader.Read())
            {
                input = new SampleMailTemplate();
                PopulateSampleMailTemplate(input, reader);
            }
            return input;
        }

        /// <summary>
        /// Populate a sampleMailTemplate input from the reader
        /// </summary>
        /// <param name="input">current input to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateSampleMailTemplate(SampleMailTemplate input, IDataReader reader)
        {
            // The base record is filled first; the sample template key then becomes RecordId.
            PopulateRecord(input, reader);

            input.RecordId = input.SampleMailTemplateId = reader["SampleMailTemplateID"].ToInt();
            input.MailType = Utilities.ToString(reader["MailType"]);
            input.TemplateTitle = Utilities.ToString(reader["TemplateTitle"]);
            input.TemplateContent = Utilities.ToString(reader["TemplateContent"]);
        }

        /// <summary>
        /// Populate the list with all SampleMailTemplate inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with SampleMailTemplate records</param>
        public static void PopulateSampleMailTemplateList(List<SampleMailTemplate> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            SampleMailTemplate input;

            while ((input = PopulateSampleMailTemplate(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an CustomerOrdinate input from the cache database.
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>CustomerOrdinateCache</returns>
        public static CustomerOrdinateCache PopulateCustomerOrdinateCache(IDataReader reader)
        {
            CustomerOrdinateCache input = null;

            // Each call consumes one row. Null means there are no more rows or the reader is null.
            if (reader != null && reader.Read())
            {
                input = new CustomerOrdinateCache();
                PopulateCustomerOrdinateCache(input, reader);
            }
            return input;
        }

        /// <summary>
        /// Populate a CustomerOrdinateCache input from the reader
        /// </summary>
        /// <param name="input">current input to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateCustomerOrdinateCache(CustomerOrdinateCache input, IDataReader reader)
        {
            // RecordId holds the profile id. There is no PopulateRecord call, so the cache row
            // supplies only these columns.
            input.RecordId = reader["ProfileId"].ToInt();
            // Longitude and latitude are kept as strings, exactly as read. No numeric conversion
            // happens here.
            input.Longitude = Utilities.ToString(reader["longitude"]);
            input.Latitude = Utilities.ToString(reader["latitude"]);
            input.LastUpdatedDate = reader["LastUpdatedDate"].ToDateTime();

            // Address is optional because not every query returns it. When the column is absent,
            // Address keeps its default value.
            if (reader.ColumnExists("Address"))
                input.Address = Utilities.ToString(reader["Address"]);
        }

        /// <summary>
        /// Populate the list with all CustomerOrdinateCache inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with CustomerOrdinateCache records</param>
        public static void PopulateCustomerOrdinateCacheList(List<CustomerOrdinateCache> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            CustomerOrdinateCache input;

            while ((input = PopulateCustomerOrdinateCache(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an RoomStatus input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns></returns>
        public static RoomStatus PopulateRoomStatus(IDataReader reader)
        {
            RoomStatus input = null;

            // Each call consumes one row. Null means there are no more rows.
            if (reader != null && reader.Read())
            {
                input = new RoomStatus();
                PopulateRoomStatus(input, reader);
            }
            return input;
        }

        /// <summary>
        /// Populate a RoomStatus from the reader
        /// </summary>
        /// <param name="input">current RoomStatus to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateRoomStatus(RoomStatus input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // The status key is stored only in RecordId; there is no separate typed id property.
            // It is set after PopulateRecord, so it wins.
            input.RecordId = reader["RoomStatusId"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.IsLegacy = reader["IsLegacy"].ToBool();
            input.ServiceId = reader["ServiceId"].ToInt();
        }

        /// <summary>
        /// Populate the list with all RoomStatus inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with RoomStatus records</param>
        public static void PopulateRoomStatusList(List<RoomStatus> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            RoomStatus input;

            while ((input = PopulateRoomStatus(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an CleanStatus input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns></returns>
        public static CleanStatus PopulateCleanStatus(IDataReader reader)
        {
            CleanStatus input = null;

            // Each call consumes one row. Null means there are no more rows.
            if (reader != null && reader.Read())
            {
                input = new CleanStatus();
                PopulateCleanStatus(input, reader);
            }
            return input;
        }

        /// <summary>
        /// Populate a CleanStatus from the reader
        /// </summary>
        /// <param name="input">current CleanStatus to populate</param>
        /// <param name="reader">reader with data</param>
        private static void PopulateCleanStatus(CleanStatus input, IDataReader reader)
        {
            PopulateRecord(input, reader);

            // The status key is stored only in RecordId, overriding anything PopulateRecord set.
            input.RecordId = reader["CleanStatusId"].ToInt();
            input.Name = Utilities.ToString(reader["Name"]);
            input.IsLegacy = reader["IsLegacy"].ToBool();
        }

        /// <summary>
        /// Populate the list with all CleanStatus inputs returned in the reader.
        /// </summary>
        /// <param name="list">list to populate</param>
        /// <param name="reader">reader with CleanStatus records</param>
        public static void PopulateCleanStatusList(List<CleanStatus> list, IDataReader reader)
        {
            // The list is cleared first, and the loop drains the reader.
            list.Clear();

            CleanStatus input;

            while ((input = PopulateCleanStatus(reader)) != null)
            {
                list.Add(input);
            }
        }

        /// <summary>
        /// Populate with an SiteDemandLevelHistory input from the database
        /// </summary>
        /// <param name="reader">data reader</param>
        /// <returns>populated input, or null when no more rows</returns>
        public static SiteDemandLevelHistory PopulateSiteDemandLevelHistory(IDataReader reader)
        {
            SiteDemandLevelHistory input = null;

            // Each call consumes one row. A null reader or the end of the rows gives null.
            if (reader != null && reader.Read())
            {
                input = new SiteDemandLevelHistory();
                PopulateSiteDemandLevelHistory(input, reader);
            }
            return input;
        }
    }
}
