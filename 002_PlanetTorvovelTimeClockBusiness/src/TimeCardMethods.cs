/*
 * Handles employee time cards: clocking a shift on and off, reporting whether a shift is open, and
 * editing stored shifts with an archive copy kept of each edit. StartShift and EndShift both take
 * the site clock, then go through SaveTimeCard, which finds or creates the day's card and may move
 * the clock time onto that card's date. EndShift then rounds the end time, splits shifts that are
 * too long, and recalculates loadings. The edit path archives each stored shift before overwriting
 * it, then recalculates loadings and reruns the day's sales financials. All methods are static and
 * share no state but the database, and each lookup opens its own DataLayer.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web;
using System.Linq;

using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// Stateless facade; every member is static and each data call constructs a fresh DataLayer.
    /// </summary>
    public class TimeCardMethods
    {
        #region General Time Card Methods

        /// <summary>
        /// Looked up by the live time card's id; ArchiveTimeCardShift takes a null result to mean
        /// the card has not been archived yet.
        /// </summary>
        public static ArchivedTimeCard GetArchivedTimeCard(long timeCardId)
        {
            return new DataLayer().GetExistingArchivedTimeCard(timeCardId);
        }

        public static RosterCentre GetRosterCentre(int centreId)
        {
            return new DataLayer().GetRosterCentreByCentreId(centreId);
        }

        public static SubCentre GetSubCentre(int subCentreId)
        {
            return new DataLayer().GetSubCentre(subCentreId);
        }

        public static TimeCard GetTimeCard(int employeeId)
        {
            return new DataLayer().GetTimeCard(employeeId);
        }

        /// <summary>
        /// SaveTimeCard creates a card when this returns null, so a null here means the employee
        /// has no card for that day.
        /// </summary>
        public static TimeCard GetTimeCard(int employeeId, DateTime createdDate)
        {
            return new DataLayer().GetTimeCard(employeeId, createdDate);
        }

        public static TimeCardShift GetTimeCardShift(long timeCardId)
        {
            return new DataLayer().GetTimeCardShift(timeCardId);
        }

        /// <summary>
        /// CheckTimeCardShift treats a non-null result as a shift still open, and EndShift closes
        /// whatever this returns.
        /// </summary>
        public static TimeCardShift GetTimeCardShiftNotEnded(long timeCardId)
        {
            return new DataLayer().GetTimeCardShiftNotEnded(timeCardId);
        }

        /// <summary>
        /// The flag is handed to the data layer unchanged; StartShift passes false and
        /// UpdateTimeCardLoadings passes true.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<TimeCardShift> ListTimeCardShift(long timeCardId, bool ended)
        {
            return new DataLayer().ListTimeCardShift(timeCardId, ended);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<SubCentre> ListEmployeeSubCentre(int employeeId, int? centreID, bool? isLegacy)
        {
            return new DataLayer().ListEmployeeSubCentre(employeeId, centreID, isLegacy);
        }

        /// <summary>
        /// The table name is the last segment of the record's runtime type name, e.g.
        /// "A.B.TimeCardShift" gives "TimeCardShift"; with no dot, LastIndexOf gives -1, so the
        /// whole name is used.
        /// </summary>
        public static void DeleteRecord(TimeCardShift record)
        {
            string tableName = record.GetType().ToString();
            new DataLayer().DeleteRecord(record.RecordId.ToLong(), tableName.Substring(tableName.LastIndexOf(".") + 1, tableName.Length - (tableName.LastIndexOf(".") + 1)));
        }

        /// <summary>
        /// Each SaveRecord overload credits a record with no id yet to CreatedBy and a stored one
        /// to UpdatedBy, so callers must set the matching field before saving.
        /// </summary>
        public static void SaveRecord(ArchivedTimeCard record)
        {
            new DataLayer().SaveRecord(record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy);
        }

        public static void SaveRecord(ArchivedTimeCardShift record)
        {
            new DataLayer().SaveRecord(record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy);
        }

        public static void SaveRecord(TimeCard record)
        {
            new DataLayer().SaveRecord(record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy);
        }

        public static void SaveRecord(TimeCardShift record)
        {
            new DataLayer().SaveRecord(record, record.NullableRecordId == null ? record.CreatedBy : record.UpdatedBy);
        }

        /// <summary>
        /// Reports the employee's clock state for the given day, checking the previous day's card
        /// first so an overnight shift still open takes priority over anything on today's card.
        /// </summary>
        public static TimeCardStatus CheckTimeCardShift(int employeeId, DateTime shiftDate)
        {
            // Dropping the time makes both lookups whole-day keys; for a day D at 08:15 the first
            // lookup uses D-1 at midnight and the second uses D at midnight.
            shiftDate = shiftDate.Date;

            TimeCardStatus status = new TimeCardStatus();
            // Stays null on the HasYesterdayShift return, because that path exits before today's
            // card is read.
            status.CurrentTimeCard = null;

            //Check if the employee has a shift ongoing from the night before
            TimeCard nightBeforeTimeCard = GetTimeCard(employeeId, shiftDate.Subtract(new TimeSpan(1, 0, 0, 0)));

            //If shift from night before has not ended
            if (nightBeforeTimeCard != null)
            {
                TimeCardShift lastShift = GetTimeCardShiftNotEnded(nightBeforeTimeCard.RecordId.ToLong());

                if (lastShift != null)
                {
                    status.DateShiftStarted = lastShift.DateShiftStarted;
                    // Returns early, so an open shift on today's card is not reported while
                    // yesterday's shift is open.
                    status.Status = TimeCardStatusTypes.HasYesterdayShift;
                    return status;
                }
            }

            //otherwise check if like normal for the current date
            TimeCard currentTimeCard = GetTimeCard(employeeId, shiftDate);
            // Set before the open-shift test, so it comes back with both TodayShiftStarted and
            // NoShift, and is null when no card exists.
            status.CurrentTimeCard = currentTimeCard; //so that the passed in custom shiftDate can be saved in the client

            if (currentTimeCard != null)
            {
                TimeCardShift lastShift = GetTimeCardShiftNotEnded(currentTimeCard.RecordId.ToLong());

                if (lastShift != null)
                {
                    status.DateShiftStarted = lastShift.DateShiftStarted;
                    status.Status = TimeCardStatusTypes.TodayShiftStarted;
                    return status;
                }
            }

            // Also reached when today's card exists but has no open shift.
            status.Status = TimeCardStatusTypes.NoShift;
            return status;
        }

        /// <summary>
        /// Opens a shift on the day's card at site time, rounded to the organisation's start
        /// interval, with the rate for the target centre's department. It is saved only while fewer
        /// than three shifts on the card share that roster centre. The status always comes back;
        /// its NewDateTime is the unrounded time.
        /// </summary>
        public static TimeCartActionStatus StartShift(int employeeId, DateTime shiftDate, double siteOffset, string createdBy, int subCentreId, int userOrganisationId)
        {
            TimeCartActionStatus status = new TimeCartActionStatus();

            //get current time for the site
            DateTime? currentDateTime = OrganisationMethods.GetApplicationCurrentDateTime();
            // Falls back to the server's local clock when the application clock returns no value.
            DateTime siteTime = currentDateTime.HasValue ? currentDateTime.Value : DateTime.Now;
            // The offset is in hours and may be fractional; 9.5 adds 9h30m.
            siteTime = siteTime.AddHours(siteOffset);

            //Save the time card today according to the suppied userDateTime
            DateTime newDateTime = siteTime; //set to siteTime by default in case it does not change conditionally when getting passed into the Save time card method
            // The card is created here if missing, and newDateTime may be moved onto that card's
            // date.
            TimeCard timeCard = SaveTimeCard(employeeId, shiftDate, siteTime, out newDateTime);

            //go through the list of timeCardShifts today and check for sub centres that are the same
            List<TimeCardShift> timeCardShiftList = TimeCardMethods.ListTimeCardShift(timeCard.RecordId.ToLong(), false);

            //add a time card shift
            TimeCardShift timeCardShift = new TimeCardShift();
            timeCardShift.TimeCardId = timeCard.RecordId.ToLong();
            timeCardShift.CreatedBy = createdBy;
            timeCardShift.DateShiftStarted = newDateTime;

            //Round Shift Start if necessary
            int actualMin = timeCardShift.DateShiftStarted.Minute;
            int actualSec = timeCardShift.DateShiftStarted.Second;
            int actualMili = timeCardShift.DateShiftStarted.Millisecond;

            Organisation org = OrganisationMethods.GetOrganisation(userOrganisationId);
            // The rounding value is an interval in minutes; zero or a missing organisation leaves
            // the start time exact.
            if (org != null && org.TimeCardStartRounding != 0)
            {
                int round = org.TimeCardStartRounding;

                int timeCardShiftDateMinutes = actualMin;
                // The remainder of the minute past the hour. With round 15 and minute 37: 37 -
                // 2*15 = 7.
                int roundedMinutes = timeCardShiftDateMinutes - (timeCardShiftDateMinutes / round) * round;

                // Ties round down. With round 15, remainder 7 (minute :37) goes down to :30:00 and
                // remainder 8 (:38) goes up to :45:00; with round 10, remainder 5 goes down.
                if (roundedMinutes <= (round / 2))
                {
                    // Removes the remainder minutes plus seconds and milliseconds, landing exactly
                    // on the interval boundary.
                    timeCardShift.DateShiftStarted -= new TimeSpan(0, 0, roundedMinutes % round, actualSec, actualMili);
                }
                else
                {
                    // Rounding up can cross the hour or midnight: with round 15, 23:58 becomes
                    // 00:00 on the next day, even though the card keeps its own date.
                    timeCardShift.DateShiftStarted += new TimeSpan(0, round - (roundedMinutes % round), 0);
                    timeCardShift.DateShiftStarted -= new TimeSpan(0, 0, 0, actualSec, actualMili);
                }
            }

            timeCardShift.SubCentreId = subCentreId;
            int subCentreIdValue = timeCardShift.SubCentreId.Value;
            // Sub centre leads to centre, which leads to the roster centre; its department picks
            // the rate, and its id is used for the count below.
            RosterCentre newShiftRosterCentre = GetRosterCentre(GetSubCentre(subCentreIdValue).CentreId);

            //employee rates calculated for each timecardshift on save
            EmployeeRate employeeRate = EmployeeMethods.GetEmployeeRate(employeeId, newShiftRosterCentre.DepartmentId);

            // With no rate for that department, the shift is saved without HourlyRate or
            // EmployeeTypeId being set here.
            if (employeeRate != null)
            {
                timeCardShift.HourlyRate = employeeRate.HourlyRate;
                timeCardShift.EmployeeTypeId = employeeRate.EmployeeTypeId;
            }

            int shiftCount = 0;

            // Counts the card's listed shifts whose sub centre belongs to the same roster centre
            // as the new one; each row costs two lookups.
            foreach (TimeCardShift row in timeCardShiftList)
            {
                int SubCentreIdValue = row.SubCentreId.Value;

                if (GetRosterCentre(GetSubCentre(SubCentreIdValue).CentreId).RecordId == newShiftRosterCentre.RecordId)
                {
                    shiftCount++;
                }
            }

            // The count excludes the new shift, so a fourth shift on the same roster centre is not
            // saved. Callers can detect this from ShiftCounts being 3 or more, since the status is
            // returned either way.
            if (shiftCount < 3) //arbitrarily set here
            {
                //save the record
                SaveRecord(timeCardShift);
            }

            status.ShiftCounts = shiftCount;
            status.NewDateTime = newDateTime;
            status.NewShiftRosterCentre = newShiftRosterCentre;

            return status;
        }

        /// <summary>
        /// Closes the open shift on the card for shiftDate's day at rounded site time. A shift that
        /// reaches the site maximum is saved as pieces separated by breaks, and the card's loadings
        /// and overtime are then recalculated.
        /// </summary>
        public static void EndShift(int employeeId, DateTime shiftDate, double siteOffset, string updatedBy, int userOrganisationId, int siteId)
        {
            //get current time for the site
            DateTime? currentDateTime = OrganisationMethods.GetApplicationCurrentDateTime();
            DateTime siteTime = currentDateTime.HasValue ? currentDateTime.Value : DateTime.Now;
            siteTime = siteTime.AddHours(siteOffset);

            //Save the time card today according to the suppied userDateTime
            DateTime newDateTime = siteTime; //set to siteTime by default in case it does not change conditionally when getting passed into the Save time card method
            TimeCard timeCard = SaveTimeCard(employeeId, shiftDate, siteTime, out newDateTime);

            //Get the est shift
            TimeCardShift latestShift = TimeCardMethods.GetTimeCardShiftNotEnded(timeCard.RecordId.ToLong());
            latestShift.UpdatedBy = updatedBy;
            latestShift.DateShiftEnded = newDateTime;

            //Round Shift End if necessary
            int actualMin = latestShift.DateShiftEnded.ToDateTime().Minute;
            int actualSec = latestShift.DateShiftEnded.ToDateTime().Second;
            int actualMili = latestShift.DateShiftEnded.ToDateTime().Millisecond;

            Organisation org = OrganisationMethods.GetOrganisation(userOrganisationId);
            if (org != null && org.TimeCardEndRounding != 0)
            {
                int round = org.TimeCardEndRounding;

                int timeCardShiftDateMinutes = actualMin;
                int roundedMinutes = timeCardShiftDateMinutes - (timeCardShiftDateMinutes / round) * round;

                if (roundedMinutes <= (round / 2))
                {
                    latestShift.DateShiftEnded -= new TimeSpan(0, 0, roundedMinutes % round, actualSec, actualMili);
                }
                else
                {
                    latestShift.DateShiftEnded += new TimeSpan(0, round - (roundedMinutes % round), 0);
                    latestShift.DateShiftEnded -= new TimeSpan(0, 0, 0, actualSec, actualMili);
                }
            }

            //End the shift: Calculate hours and save the shift end time
            TimeSpan timeSpan = (TimeSpan)(latestShift.DateShiftEnded - latestShift.DateShiftStarted);

            //Check if shift has exceeded the maximum hours of a shift
            Employee employee = EmployeeMethods.GetEmployee(employeeId);
            // The limit and break length come from the employee's own site record.
            Site site = SiteMethods.GetSite(Utilities.ToInt(employee.SiteId));

            // A shift exactly at the maximum is also split.
            if (timeSpan.TotalHours >= site.MaximumShiftHours)
            {
                //Split the shift up into max hr parts and a break, if hr of work is a multiple of max shift hr no break at the end
                TimeSpan maxHr = new TimeSpan(site.MaximumShiftHours, 0, 0);
                // MaximumShiftHours is read as hours and LengthOfBreak as minutes.
                TimeSpan breakHr = new TimeSpan(0, site.LengthOfBreak, 0);

                TimeSpan totalTime = latestShift.DateShiftEnds - latestShift.DateShiftStarts;

                DateTime shiftStart = latestShift.DateShiftStarted;

                // Each pass saves up to one maximum-length piece, then skips a break. With a
                // maximum of 8h, a 30-minute break and 18h total, the pieces are S to S+8, S+8.5
                // to S+16.5 and S+17 to S+18; totalTime goes 18, 9.5, 1, -7.5.
                while (totalTime.TotalHours > 0)
                {
                    TimeCardShift newShift = new TimeCardShift();

                    TimeSpan shiftDuration = TimeSpan.FromHours(totalTime.TotalHours > maxHr.TotalHours ? maxHr.TotalHours : totalTime.TotalHours);

                    newShift.DateShiftStarted = shiftStart;
                    newShift.DateShiftEnded = shiftStart + shiftDuration;

                    newShift.SubCentreId = latestShift.SubCentreId;
                    newShift.EmployeeTypeId = latestShift.EmployeeTypeId;
                    newShift.HourlyRate = latestShift.HourlyRate;
                    newShift.Loading = latestShift.Loading;
                    newShift.TimeCardId = latestShift.TimeCardId;

                    // The first piece takes the open shift's record id, so saving it updates that
                    // stored row. The open shift's RecordId is then cleared before the next pass
                    // tests it again.
                    if (latestShift.NullableRecordId != null)
                    {
                        newShift.RecordId = latestShift.NullableRecordId;
                        latestShift.RecordId = null;
                    }
                    SaveRecord(newShift);

                    shiftStart += breakHr;

                    // Both the piece and the break are subtracted; the last piece may be shorter
                    // than the maximum.
                    totalTime -= breakHr + maxHr;
                    shiftStart += maxHr;
                }
            }
            else
            {
                // Under the limit, the open shift is saved with its rounded end time.
                SaveRecord(latestShift);
            }

            //recalculate the loadings for the time card based on the new shift
            UpdateTimeCardLoadings(employeeId, shiftDate.Date, updatedBy);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Finds or creates the card for shiftDate's day. It returns the current time unchanged
        /// when that day is the card's date or the next day. For a new card, or one more than a day
        /// away, it returns the card's date combined with the current clock time.
        /// </summary>
        private static TimeCard SaveTimeCard(int employeeId, DateTime shiftDate, DateTime currentDateTime, out DateTime newDateTime)
        {
            TimeCard currentTimeCard = GetTimeCard(employeeId, shiftDate.Date);
            bool isNewTimeCard = false;

            if (currentTimeCard == null)
            {
                Employee employee = EmployeeMethods.GetEmployee(employeeId);
                currentTimeCard = new TimeCard();
                currentTimeCard.EmployeeId = employeeId;
                currentTimeCard.DateOfShift = shiftDate.Date;

                // The new card is stored before it is returned, so shifts created afterwards
                // attach to a saved card.
                SaveRecord(currentTimeCard);
                isNewTimeCard = true;
            }

            // Both operands are midnights, so TotalDays is a whole number.
            TimeSpan howManyDays = currentDateTime.Date - currentTimeCard.DateOfShift.Date;

            //if there's no timecard for the employee in the current shift date or the chosen shift date is more than one day away from the current datetime
            newDateTime = currentDateTime;
            // With a card for day D, a time of D+1 23:10 keeps its date (overnight shift). A time
            // of D+3 23:10 becomes D 23:10, as does D-1 23:10.
            if (isNewTimeCard || howManyDays.TotalDays < 0 || howManyDays.TotalDays > 1)
            {
                DateTime tempTime = currentDateTime;
                newDateTime = new DateTime(currentTimeCard.DateOfShift.Date.Year, currentTimeCard.DateOfShift.Date.Month, currentTimeCard.DateOfShift.Date.Day, tempTime.Hour, tempTime.Minute, tempTime.Second, tempTime.Millisecond);
            }

            return currentTimeCard;
        }

        /// <summary>
        /// Reruns the financials for one day at one site, with only the sales update switched on.
        /// </summary>
        private static void RunCompleteFinancials(int siteId, DateTime shiftDate, string userName)
        {
            RevenueMethods.CompleteFinancials(new CompleteFinancialsParams()
            {
                BudgetId = 0,
                CommandTimeout = 0,
                CurrentUser = userName,
                DateEnd = shiftDate,
                DateStart = shiftDate,
                SiteId = siteId,
                UpdateActuals = false,
                UpdateBudget = false,
                UpdateForecast = false,
                UpdateSales = true,
                RunImport = false
            });
        }

        #endregion

        #region TimeCardShift Save Methods - For editing time card shifts in the TimeCard Controller in the client

        /// <summary>
        /// Each edited shift is archived before it is saved: the archive reads the stored version,
        /// and it also sets rate and UpdatedBy on the edited one. Loadings and financials run once,
        /// after all shifts are saved.
        /// </summary>
        public static void SaveTimeCardShiftList(int employeeId, DateTime shiftDate, string updatedBy, int siteId, List<TimeCardShift> updatedShifts)
        {
            foreach (TimeCardShift shift in updatedShifts)
            {
                ArchiveTimeCardShift(employeeId, shiftDate, shift, updatedBy);
                SaveRecord(shift);
            }

            UpdateTimeCardLoadings(employeeId, shiftDate, updatedBy);
            RunCompleteFinancials(siteId, shiftDate, updatedBy);
        }

        /// <summary>
        /// Copies the stored, pre-edit shift into the archive under the card's single archived
        /// card, creating that card on the first edit. When the edit moves the shift to another
        /// department, it switches the shift to the employee's rate there. Every edit of a shift
        /// adds another archive row.
        /// </summary>
        private static void ArchiveTimeCardShift(int employeeId, DateTime shiftDate, TimeCardShift newShift, string updatedBy)
        {
            TimeCard currentTimeCard = GetTimeCard(employeeId, shiftDate);
            // The stored row is read by the edited shift's id, so the copy below holds the values
            // as they were before this edit.
            TimeCardShift currentTimeCardShift = GetTimeCardShift(newShift.RecordId.ToLong());

            //Update Employee Rates for timecardshift - It will default to current employee rates if roster centres are different
            RosterCentre newRoster = GetRosterCentre(GetSubCentre(newShift.SubCentreId.Value).CentreId);
            RosterCentre oldRoster = GetRosterCentre(GetSubCentre(currentTimeCardShift.SubCentreId.Value).CentreId);

            // The rate is only replaced when the department changes and a rate exists for the new
            // one; otherwise the edited shift keeps the rate it arrived with.
            if (newRoster.DepartmentId != oldRoster.DepartmentId)
            {
                EmployeeRate employeeRate = EmployeeMethods.GetEmployeeRate(employeeId, newRoster.DepartmentId);
                if (employeeRate != null)
                {
                    newShift.HourlyRate = employeeRate.HourlyRate;
                    newShift.EmployeeTypeId = employeeRate.EmployeeTypeId;
                }
            }

            //Archive the timecard Record if it doesn't already exist
            ArchivedTimeCard archivedTimeCard = GetArchivedTimeCard(currentTimeCard.RecordId.ToLong());
            // Created once per live card; later edits attach their shift copies to the same
            // archived card.
            if (archivedTimeCard == null)
            {
                archivedTimeCard = new ArchivedTimeCard();

                archivedTimeCard.CreatedBy = currentTimeCard.CreatedBy;
                archivedTimeCard.DateCreated = currentTimeCard.DateCreated;
                archivedTimeCard.DateOfShift = currentTimeCard.DateOfShift;
                archivedTimeCard.DateUpdated = currentTimeCard.DateUpdated;
                archivedTimeCard.EmployeeId = currentTimeCard.EmployeeId;
                archivedTimeCard.Loading = currentTimeCard.Loading;
                archivedTimeCard.TimeCardId = currentTimeCard.RecordId.ToLong();
                archivedTimeCard.UpdatedBy = currentTimeCard.UpdatedBy;

                SaveRecord(archivedTimeCard);
            }

            //Save to archive shift record 
            ArchivedTimeCardShift archiveToSave = new ArchivedTimeCardShift();

            archiveToSave.ArchivedTimeCardId = archivedTimeCard.RecordId.ToLong(); ;
            archiveToSave.SubCentreId = currentTimeCardShift.SubCentreId.Value;
            archiveToSave.Loading = currentTimeCardShift.Loading;
            archiveToSave.HourlyRate = currentTimeCardShift.HourlyRate;
            archiveToSave.EmployeeTypeId = currentTimeCardShift.EmployeeTypeId;

            archiveToSave.CreatedBy = currentTimeCardShift.CreatedBy;
            archiveToSave.UpdatedBy = currentTimeCardShift.UpdatedBy;
            archiveToSave.DateCreated = currentTimeCardShift.DateCreated;
            archiveToSave.DateShiftEnded = currentTimeCardShift.DateShiftEnded;
            archiveToSave.DateShiftStarted = currentTimeCardShift.DateShiftStarted;
            archiveToSave.DateUpdated = currentTimeCardShift.DateUpdated;

            SaveRecord(archiveToSave);

            // Set last so SaveRecord, which credits stored records to UpdatedBy, records the
            // editor.
            newShift.UpdatedBy = updatedBy;
        }

        /// <summary>
        /// Recalculates loadings from the card's shifts listed with the true flag, then saves the
        /// card and each of those shifts before running the overtime pass for that single day.
        /// </summary>
        private static void UpdateTimeCardLoadings(int employeeId, DateTime shiftDate, string updatedBy)
        {
            //Update the loading on the timeCard
            TimeCard timeCard = GetTimeCard(employeeId, shiftDate);
            List<TimeCardShift> timeCardShiftList = ListTimeCardShift(timeCard.RecordId.ToLong(), true);

            // LoadingMethods takes TimeEntryShift items, so the list is converted to that type.
            List<TimeEntryShift> shiftList = timeCardShiftList.ConvertAll<TimeEntryShift>(delegate(TimeCardShift shift) { return shift; });
            LoadingMethods methods = new LoadingMethods();
            methods.UpdateShiftLoadings(timeCard, shiftList, false);
            timeCard.UpdatedBy = updatedBy;
            SaveRecord(timeCard);

            //save the shifts
            foreach (TimeCardShift shift in timeCardShiftList)
            {
                shift.UpdatedBy = updatedBy;
                // These shift saves go through General.SaveRecord rather than this class's
                // overloads.
                General.SaveRecord(shift);
            }

            // The overtime pass reads the day's shifts as just saved and saves them with their
            // overtime.
            methods.UpdateOvertime(methods.GetEmployee(employeeId).SiteId.Value, employeeId, timeCard.DateOfShift, timeCard.DateOfShift, false, true);
        }
        #endregion

        #region TimeCardShiftServiceEntity Save Methods - For editing time card shifts in the TimeCard Controller in the client

        /// <summary>
        /// Same flow as SaveTimeCardShiftList, but for service entities keyed by TimeCardShiftId
        /// with a non-nullable SubCentreId.
        /// </summary>
        public static void SaveTimeCardShiftServiceEntityList(int employeeId, DateTime shiftDate, string updatedBy, int siteId, List<TimeCardShiftServiceEntity> updatedShifts)
        {
            foreach (TimeCardShiftServiceEntity shift in updatedShifts)
            {
                ArchiveTimeCardShift(employeeId, shiftDate, shift, updatedBy);
                SaveRecord(shift);
            }

            UpdateTimeCardLoadings(employeeId, shiftDate, updatedBy);
            RunCompleteFinancials(siteId, shiftDate, updatedBy);
        }

        /// <summary>
        /// Same archiving and rate rule as the TimeCardShift overload; the stored shift is found by
        /// TimeCardShiftId.
        /// </summary>
        private static void ArchiveTimeCardShift(int employeeId, DateTime shiftDate, TimeCardShiftServiceEntity newShift, string updatedBy)
        {
            TimeCard currentTimeCard = GetTimeCard(employeeId, shiftDate);
            TimeCardShift currentTimeCardShift = GetTimeCardShift(newShift.TimeCardShiftId.ToLong());

            //Update Employee Rates for timecardshift - It will default to current employee rates if roster centres are different
            RosterCentre newRoster = GetRosterCentre(GetSubCentre(newShift.SubCentreId).CentreId);
            RosterCentre oldRoster = GetRosterCentre(GetSubCentre(currentTimeCardShift.SubCentreId.Value).CentreId);
            if (newRoster.DepartmentId != oldRoster.DepartmentId)
            {
                EmployeeRate employeeRate = EmployeeMethods.GetEmployeeRate(employeeId, newRoster.DepartmentId);
                if (employeeRate != null)
                {
                    newShift.HourlyRate = employeeRate.HourlyRate;
                    newShift.EmployeeTypeId = employeeRate.EmployeeTypeId;
                }
            }

            //Archive the timecard Record if it doesn't already exist
            ArchivedTimeCard archivedTimeCard = GetArchivedTimeCard(currentTimeCard.RecordId.ToLong());
            if (archivedTimeCard == null)
            {
                archivedTimeCard = new ArchivedTimeCard();

                archivedTimeCard.CreatedBy = currentTimeCard.CreatedBy;
                archivedTimeCard.DateCreated = currentTimeCard.DateCreated;
                archivedTimeCard.DateOfShift = currentTimeCard.DateOfShift;
                archivedTimeCard.DateUpdated = currentTimeCard.DateUpdated;
                archivedTimeCard.EmployeeId = currentTimeCard.EmployeeId;
                archivedTimeCard.Loading = currentTimeCard.Loading;
                archivedTimeCard.TimeCardId = currentTimeCard.RecordId.ToLong();
                archivedTimeCard.UpdatedBy = currentTimeCard.UpdatedBy;

                SaveRecord(archivedTimeCard);
            }

            //Save to archive shift record 
            ArchivedTimeCardShift archiveToSave = new ArchivedTimeCardShift();

            archiveToSave.ArchivedTimeCardId = archivedTimeCard.RecordId.ToLong();
            archiveToSave.SubCentreId = currentTimeCardShift.SubCentreId.Value;
            archiveToSave.Loading = currentTimeCardShift.Loading;
            archiveToSave.HourlyRate = currentTimeCardShift.HourlyRate;
            archiveToSave.EmployeeTypeId = currentTimeCardShift.EmployeeTypeId;

            archiveToSave.CreatedBy = currentTimeCardShift.CreatedBy;
            archiveToSave.UpdatedBy = currentTimeCardShift.UpdatedBy;
            archiveToSave.DateCreated = currentTimeCardShift.DateCreated;
            archiveToSave.DateShiftEnded = currentTimeCardShift.DateShiftEnded;
            archiveToSave.DateShiftStarted = currentTimeCardShift.DateShiftStarted;
            archiveToSave.DateUpdated = currentTimeCardShift.DateUpdated;

            SaveRecord(archiveToSave);

            newShift.UpdatedBy = updatedBy;
        }

        /// <summary>
        /// A TimeCardShiftId of 0 marks an unsaved entity, credited to CreatedBy; any other id is
        /// credited to UpdatedBy.
        /// </summary>
        public static void SaveRecord(TimeCardShiftServiceEntity record)
        {
            new DataLayer().SaveRecord(record, record.TimeCardShiftId == 0 ? record.CreatedBy : record.UpdatedBy);
        }

        /// <summary>
        /// Deletes from the fixed "TimeCardShift" table by the entity's TimeCardShiftId.
        /// </summary>
        public static void DeleteRecord(TimeCardShiftServiceEntity record)
        {
            string tableName = record.GetType().ToString();
            new DataLayer().DeleteRecord(record.TimeCardShiftId.ToLong(), "TimeCardShift");
        }

        #endregion
    }
}
