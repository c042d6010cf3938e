/*
 * Saves and archives an employee's weekly roster, maintains wage optimisation figures, and passes
 * report queries through to DataLayer. ProcessCompletedRosters drives roster entry: for each
 * weekday it parses the grid's shift strings with CompletedRosterShifts and CalculateDateTime,
 * then calls SaveCompleteRoster and, after it, ArchiveCompleteRoster. That order matters, because
 * SaveCompleteRoster writes the saved record ids back into the shift list that
 * ArchiveCompleteRoster then reads and consumes. Forecast and archive edits are gated by
 * IsForecastLocked, which compares the application clock, or the machine clock when that is null,
 * with the week ending date. Every method creates its own DataLayer, so the class holds no state
 * apart from the "00:00" default time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// DataObjectAttribute marks the class as a data source that design-time tools such as
    /// ObjectDataSource can list; it does not change runtime behaviour.
    /// </summary>
    [System.ComponentModel.DataObject]
    public static class RosterMethods
    {
        #region COMPOSITE METHODS

        /// <summary>
        /// Marks an empty time cell in the shift grid strings; IsDefaultValue compares with it
        /// exactly, so "0:00" or " 00:00" do not count as empty.
        /// </summary>
        private static string DefaultValue = "00:00";

        public static List<Roster> ListRoster(int employeeId, int centreId, DateTime dateWeekEnding)
        {
            DataLayer dataLayer = new DataLayer();
            // Only centre, employee and week ending are used as filters; the other filter
            // arguments are passed as null.
            return dataLayer.ListRoster(null, null, null, centreId, employeeId, dateWeekEnding, null, null);
        }

        public static List<RosterShift> ListRosterShift(long rosterId)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListRosterShift(rosterId);
        }

        public static List<RosterShiftStatus> ListRosterShiftStatus()
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListRosterShiftStatus();
        }

        /// <summary>
        /// Writes back only the statuses flagged IsChanged; a null list or a list with no changes
        /// saves nothing.
        /// </summary>
        public static void SaveRosterShiftStatus(List<RosterShiftStatus> saveList)
        {
            if (saveList != null)
            {
                foreach (RosterShiftStatus saveData in saveList)
                {
                    if (saveData.IsChanged)
                    {
                        General.SaveRecord(saveData);
                    }
                }
            }
        }

        #region CREATE ROSTER

        /// <summary>
        /// Makes the stored shifts for one roster day match newRosterShifts and returns true when
        /// the roster ends up with no shifts and is deleted. Each new shift is updated in place,
        /// inserted or deleted by matching on shift number and start date. The record ids of saved
        /// shifts are written back into newRosterShifts, which ArchiveCompleteRoster relies on to
        /// link archived shifts to them.
        /// </summary>
        public static bool SaveCompleteRoster(Roster roster, List<RosterShift> newRosterShifts, bool useLatestEmployeeRate)
        {
            DataLayer dataLayer = new DataLayer();
            List<RosterShiftStatus> activeRosterShiftStatusList = dataLayer.ListRosterShiftStatus();

            LoadingMethods loading = new LoadingMethods();

            #region UPDATE SHIFT LOADING
            List<TimeEntryShift> newTimeEntryShifts = new List<TimeEntryShift>();
            foreach (RosterShift newRosterShift in newRosterShifts)
            {
                // A shift counts toward loadings only if its status id is in the status list with
                // IsValidRosterShift set; an unknown status id counts as invalid.
                bool isValidShift = activeRosterShiftStatusList.Count(i => i.RosterShiftStatusId == newRosterShift.RosterShiftStatusId && i.IsValidRosterShift) > 0;
                if (isValidShift)
                {
                    newTimeEntryShifts.Add(newRosterShift);
                }
                else
                {
                    // Shifts with an invalid status are kept and saved, but with no loading.
                    newRosterShift.Loading = 0;
                }
            }

            #region REMOVE ALL RECORDS WITH NO SHIFTS
            bool forceDelete = false;
            // An existing roster with an empty shift list is not re-saved here; it is removed
            // further down once no stored shifts remain.
            if (roster.NullableRecordId != null && newRosterShifts.Count == 0)
            {
                forceDelete = true;
            }
            else if (roster.NullableRecordId != null && newRosterShifts.Count > 0)
            {
                // The caller's roster only carries the edit values, so they are captured here
                // before the roster is replaced by the stored record.
                string createdBy = roster.CreatedBy;
                int employeeTypeId = roster.EmployeeTypeId;
                double? hourlyRate = roster.HourlyRate;

                // The stored roster is reloaded so that fields the caller does not send, such as
                // Loading and DateCreated, keep their saved values. The caller's CreatedBy becomes
                // UpdatedBy.
                roster = dataLayer.GetRoster(roster.RecordId.Value);
                roster.UpdatedBy = createdBy;
                // Rate and employee type follow the caller's values only when
                // useLatestEmployeeRate is set; otherwise the stored values stay.
                roster.HourlyRate = useLatestEmployeeRate ? hourlyRate : roster.HourlyRate;
                roster.EmployeeTypeId = useLatestEmployeeRate ? employeeTypeId : roster.EmployeeTypeId;

                if (newTimeEntryShifts.Count > 0)
                {
                    // UpdateShiftLoadings receives only the valid-status shifts; when there are
                    // none, the roster loading is set to zero.
                    loading.UpdateShiftLoadings(roster, newTimeEntryShifts, useLatestEmployeeRate);
                }
                else
                {
                    roster.Loading = 0;
                }

                // In this branch the roster always has a record id, so the ternary passes
                // UpdatedBy.
                dataLayer.SaveRecord(roster, (roster.NullableRecordId == null) ? roster.CreatedBy : roster.UpdatedBy);
            }
            else if (roster.NullableRecordId == null && newRosterShifts.Count > 0)
            {
                if (newTimeEntryShifts.Count > 0)
                {
                    loading.UpdateShiftLoadings(roster, newTimeEntryShifts, useLatestEmployeeRate);
                }
                else
                {
                    // When no shift is valid and no loading calculation runs, the rate and
                    // employee type are taken from the employee's rate for the department of the
                    // centre's roster centre.
                    RosterCentre rosterCentre = dataLayer.GetRosterCentreByCentreId(roster.CentreId);
                    EmployeeRate employeeRate = dataLayer.GetEmployeeRate(roster.EmployeeId, rosterCentre.DepartmentId);
                    roster.EmployeeTypeId = employeeRate.EmployeeTypeId;
                    roster.HourlyRate = employeeRate.HourlyRate;
                }

                dataLayer.SaveRecord(roster, (roster.NullableRecordId == null) ? roster.CreatedBy : roster.UpdatedBy);
            }
            #endregion

            #endregion

            #region CREATE NEW SHIFTS
            // Copies are matched and consumed below, so removing them leaves the caller's list
            // whole. The caller's list still needs every shift for the id write-back and for
            // ArchiveCompleteRoster.
            List<RosterShift> tempRosterShifts = new List<RosterShift>();
            foreach (RosterShift newRosterShift in newRosterShifts)
            {
                tempRosterShifts.Add(new RosterShift(newRosterShift.RosterId, newRosterShift.RosterShiftStatusId, newRosterShift.ShiftNumber, newRosterShift.DateShiftStarts,
                newRosterShift.DateShiftEnds, newRosterShift.Loading, newRosterShift.CreatedBy, newRosterShift.UpdatedBy, newRosterShift.DateCreated, newRosterShift.DateUpdated));
            }

            // Stored shifts are read after the roster save, so a roster saved for the first time
            // above is queried by its own id here.
            List<RosterShift> oldRosterShifts = ListRosterShift(Utilities.ToInt(roster.RecordId));

            foreach (RosterShift oldRosterShift in oldRosterShifts)
            {
                // ToShortDateString drops the time of day, so a shift matches a stored shift with
                // the same number starting on the same calendar date even if its start time
                // changed.
                RosterShift rosterShift = tempRosterShifts.Find(rs => (rs.ShiftNumber == oldRosterShift.ShiftNumber &&
                     rs.DateShiftStarts.ToShortDateString() == oldRosterShift.DateShiftStarts.ToShortDateString()));
                if (rosterShift == null)
                {
                    // DeleteRecord takes the simple type name, which is the text after the last
                    // dot of the full name; for example "A.B.RosterShift" gives "RosterShift".
                    string type = oldRosterShift.GetType().ToString();
                    dataLayer.DeleteRecord(Utilities.ToLong(oldRosterShift.RecordId), type.Substring(type.LastIndexOf(".") + 1, type.Length - (type.LastIndexOf(".") + 1)));
                }
                else
                {
                    // A shift whose start equals its end has been cleared in the grid, since both
                    // cells were left at "00:00". It is deleted instead of updated.
                    if (rosterShift.DateShiftStarts == rosterShift.DateShiftEnds)
                    {
                        string type = oldRosterShift.GetType().ToString();
                        dataLayer.DeleteRecord(Utilities.ToLong(oldRosterShift.RecordId), type.Substring(type.LastIndexOf(".") + 1, type.Length - (type.LastIndexOf(".") + 1)));
                    }
                    else
                    {
                        oldRosterShift.DateShiftStarts = rosterShift.DateShiftStarts;
                        oldRosterShift.DateShiftEnds = rosterShift.DateShiftEnds;
                        oldRosterShift.RosterShiftStatusId = rosterShift.RosterShiftStatusId;
                        // The editor's CreatedBy is stored as the shift's UpdatedBy.
                        oldRosterShift.UpdatedBy = rosterShift.CreatedBy;
                        oldRosterShift.Loading = rosterShift.Loading;
                        dataLayer.SaveRecord(oldRosterShift, oldRosterShift.UpdatedBy);
                        // The matched copy has the same start and shift number, so this finds the
                        // caller's original and gives it the stored record id.
                        RosterShift updateRosterShift = newRosterShifts.Find(update => (update.DateShiftStarts == oldRosterShift.DateShiftStarts && update.ShiftNumber == oldRosterShift.ShiftNumber));
                        updateRosterShift.RecordId = oldRosterShift.NullableRecordId;
                    }
                    // Removing the matched copy leaves only the unmatched shifts in
                    // tempRosterShifts, and the next loop inserts those as new records.
                    tempRosterShifts.Remove(rosterShift);
                }
            }

            foreach (RosterShift newRosterShift in tempRosterShifts)
            {
                // New shifts are linked to the roster's record id, which may have been assigned by
                // the roster save above.
                newRosterShift.RosterId = Utilities.ToLong(roster.RecordId);
                dataLayer.SaveRecord(newRosterShift, newRosterShift.CreatedBy);
                // The inserted shift's new record id is copied back to the caller's shift with the
                // same start and shift number.
                RosterShift newUpdateRosterShift = newRosterShifts.Find(update => (update.DateShiftStarts == newRosterShift.DateShiftStarts && update.ShiftNumber == newRosterShift.ShiftNumber));
                newUpdateRosterShift.RecordId = newRosterShift.RecordId;
            }

            // The overtime pass reads the day's rosters as just saved and saves their shifts with
            // their overtime.
            if (newTimeEntryShifts.Count > 0)
            {
                // The same date is passed as both ends of the range, so the overtime pass covers
                // only this roster's day.
                DateTime shiftDate = Utilities.GetDate(roster.DateWeekEnding, roster.WeekdayId);
                loading.UpdateOvertime(loading.GetEmployee(roster.EmployeeId).SiteId.Value, roster.EmployeeId, shiftDate, shiftDate, true, false);
            }

            // Deletion is decided by reading the stored shifts again after all inserts, updates
            // and deletes, not by the earlier flag. A roster whose every shift was cleared is
            // removed too.
            forceDelete = ListRosterShift(Utilities.ToInt(roster.RecordId)).Count == 0;

            if (forceDelete)
            {
                string type = roster.GetType().ToString();
                dataLayer.DeleteRecord(Utilities.ToLong(roster.RecordId), type.Substring(type.LastIndexOf(".") + 1, type.Length - (type.LastIndexOf(".") + 1)));
                return true;
            }

            #endregion
            return false;
        }

        /// <summary>
        /// Makes the archived copy of each weekday's roster follow the live roster in
        /// employeeRoster, which is matched by weekday. The data layer's list can hold unsaved
        /// archive entries, those without a record id, for days that have no archive yet.
        /// </summary>
        public static void ArchiveEmployeeRoster(int employeeId, int centreId, DateTime dateWeekending, List<Roster> employeeRoster)
        {
            DataLayer dataLayer = new DataLayer();

            #region ARCHIVE EMPLOYEE ROSTER
            List<ArchivedRoster> archivedRosters = dataLayer.ListEmployeeArchivedRosterShift(employeeId, centreId, dateWeekending);
            DateTime? applicationTime = OrganisationMethods.GetApplicationCurrentDateTime();
            foreach (ArchivedRoster archivedRoster in archivedRosters)
            {
                Roster roster = employeeRoster.Find(r => (r.WeekdayId == archivedRoster.WeekDayId));

                // If the archive exists but the live roster for that day is missing or unsaved,
                // the archived shifts are deleted before their parent archive record.
                if (archivedRoster.NullableRecordId != null && (roster == null || roster.NullableRecordId == null))
                {
                    archivedRoster.ArchivedRosterShifts.ForEach(ars => { General.DeleteRecord(ars); });
                    General.DeleteRecord(archivedRoster);
                    continue;
                }
                else if (archivedRoster.NullableRecordId == null && roster != null && roster.NullableRecordId != null)
                {
                    SaveArchiveRosterFromR(archivedRoster, roster);

                    foreach (ArchivedRosterShift ars in archivedRoster.ArchivedRosterShifts)
                    {
                        RosterShift rs = roster.RosterShifts.Find(r => (r.ShiftNumber == ars.ShiftNumber && r.NullableRecordId != null));
                        if (rs != null)
                        {
                            SaveArchivedRosterShiftFromRS(ars, rs, archivedRoster.ArchivedRosterId);
                        }
                    }
                    continue;
                }

                // Existing archives are refreshed only while the week's forecast is unlocked; once
                // locked, they stay frozen.
                if (archivedRoster.NullableRecordId != null && roster != null && roster.NullableRecordId != null && !IsForecastLocked(dateWeekending))
                {
                    // The header is rewritten only when the roster id, rate, loading or employee
                    // type differs; when all four are equal, the empty branch does nothing.
                    if (!(archivedRoster.RosterId != roster.RecordId ||
                        archivedRoster.HourlyRate != roster.HourlyRate ||
                        archivedRoster.Loading != roster.Loading ||
                        archivedRoster.EmployeeTypeId != roster.EmployeeTypeId))
                    {

                    }
                    else
                    {
                        SaveArchiveRosterFromR(archivedRoster, roster);
                    }
                    #region ARCHIVE EMPLOYEE ROSTERSHIFT
                    // Shifts are paired by shift number only. The paths below reach the save only
                    // for an unsaved archive shift whose live shift is saved, or for a saved pair
                    // whose fields differ.
                    foreach (ArchivedRosterShift ars in archivedRoster.ArchivedRosterShifts)
                    {
                        RosterShift rs = roster.RosterShifts.Find(r => (r.ShiftNumber == ars.ShiftNumber));
                        // An archived shift whose live shift no longer exists is deleted.
                        if (ars.NullableRecordId != null && rs == null)
                        {
                            General.DeleteRecord(ars);
                            continue;
                        }
                        if (ars.NullableRecordId == null)
                        {
                            if (rs == null || rs.NullableRecordId == null)
                            {
                                continue;
                            }
                        }

                        if (ars.NullableRecordId != null && rs != null)
                        {
                            // A saved pair is skipped when the live shift is unsaved or when all
                            // five compared fields already agree.
                            if (rs.NullableRecordId == null ||
                               (ars.RosterId == rs.RosterId &&
                                ars.RosterShiftId == rs.RosterShiftId &&
                                ars.Loading == rs.Loading &&
                                ars.DateShiftStarts == rs.DateShiftStarts &&
                                ars.DateShiftEnds == rs.DateShiftEnds))
                            {
                                continue;
                            }
                        }

                        SaveArchivedRosterShiftFromRS(ars, rs, archivedRoster.ArchivedRosterId);
                    }
                    #endregion ARCHIVE EMPLOYEE ROSTERSHIFT
                }
            }

            #endregion

        }

        /// <summary>
        /// Copies the live roster's header fields into the archive and saves it under the roster's
        /// CreatedBy. Both callers invoke it only when the roster has a record id.
        /// </summary>
        private static void SaveArchiveRosterFromR(ArchivedRoster ar, Roster r)
        {
            ar.DateWeekEnding = r.DateWeekEnding;
            ar.EmployeeId = r.EmployeeId;
            ar.EmployeeTypeId = r.EmployeeTypeId;
            ar.HourlyRate = Utilities.ToDouble(r.HourlyRate);
            ar.Loading = r.Loading;
            ar.CentreId = r.CentreId;
            ar.RosterId = r.RecordId.Value;
            ar.WeekDayId = r.WeekdayId;

            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveRecord(ar, r.CreatedBy);
        }

        /// <summary>
        /// Copies one live shift into the archived shift, links it to archivedRosterId, and saves
        /// it under the shift's CreatedBy.
        /// </summary>
        private static void SaveArchivedRosterShiftFromRS(ArchivedRosterShift ars, RosterShift rs, long archivedRosterId)
        {
            ars.ArchivedRosterId = archivedRosterId;
            ars.DateShiftStarts = rs.DateShiftStarts;
            ars.DateShiftEnds = rs.DateShiftEnds;
            ars.Loading = rs.Loading;
            ars.RosterId = rs.RosterId;
            ars.RosterShiftId = Utilities.ToLong(rs.RecordId);
            ars.RosterShiftStatusId = rs.RosterShiftStatusId;

            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveRecord(ars, rs.CreatedBy);
        }

        #endregion

        #region ARCHIVE ROSTER

        /// <summary>
        /// Mirrors a just-saved roster day into the archive tables, or removes its archive when
        /// deleted is true. It must run after SaveCompleteRoster, because it uses the record ids
        /// written into newRosterShifts and removes matched entries from that same list.
        /// </summary>
        public static void ArchiveCompleteRoster(Roster roster, List<RosterShift> newRosterShifts, bool deleted)
        {
            DataLayer dataLayer = new DataLayer();
            if (!deleted)
            {
                // The roster is reloaded by id to get its stored DateCreated and its saved rate
                // and loading.
                roster = dataLayer.GetRoster(Utilities.ToLong(roster.RecordId));

                DateTime? applicationTime = OrganisationMethods.GetApplicationCurrentDateTime();
                // Only rosters created less than one day ago are archived here. For example, a
                // roster created at 09:00 is archived until 08:59 the next day, giving 0.999 days,
                // and skipped from 09:00, giving exactly 1.0. When the application time is null,
                // the machine clock is used.
                TimeSpan duration = (applicationTime.HasValue ? applicationTime.Value : DateTime.Now) - roster.DateCreated.Value;
                if (duration.TotalDays < 1)
                {
                    
                    // An existing archive for this roster id gets its rate, type and loading
                    // refreshed; otherwise a new archive is built from the roster's fields.
                    ArchivedRoster archivedRoster = dataLayer.GetExistingArchivedRoster(Utilities.ToLong(roster.RecordId));
                    if (archivedRoster != null)
                    {
                        archivedRoster.EmployeeTypeId = roster.EmployeeTypeId;
                        archivedRoster.HourlyRate = Utilities.ToDouble(roster.HourlyRate);
                        archivedRoster.Loading = roster.Loading;
                    }
                    else
                    {
                        archivedRoster = new ArchivedRoster(roster.DateWeekEnding, roster.EmployeeId, roster.EmployeeTypeId, Utilities.ToDouble(roster.HourlyRate), roster.Loading, roster.CentreId, roster.RecordId.Value, roster.WeekdayId);
                    }

                    dataLayer.SaveRecord(archivedRoster, (archivedRoster.NullableRecordId == null) ? archivedRoster.CreatedBy : archivedRoster.UpdatedBy);

                    List<ArchivedRosterShift> oldArchivedRosterShifts = dataLayer.ListExistingArchivedRosterShift(archivedRoster.RosterId);
                    foreach (ArchivedRosterShift oldArchivedRosterShift in oldArchivedRosterShifts)
                    {
                        // Archived shifts are matched to the new shifts the same way
                        // SaveCompleteRoster matches stored shifts: by shift number and calendar
                        // date of the start.
                        RosterShift rosterShift = newRosterShifts.Find(rs => (rs.ShiftNumber == oldArchivedRosterShift.ShiftNumber &&
                         rs.DateShiftStarts.ToShortDateString() == oldArchivedRosterShift.DateShiftStarts.ToShortDateString()));
                        if (rosterShift == null)
                        {
                            string type = oldArchivedRosterShift.GetType().ToString();
                            dataLayer.DeleteRecord(Utilities.ToLong(oldArchivedRosterShift.RecordId), type.Substring(type.LastIndexOf(".") + 1, type.Length - (type.LastIndexOf(".") + 1)));
                        }
                        else
                        {
                            // A cleared shift, where start equals end, also removes its archived
                            // copy.
                            if (rosterShift.DateShiftStarts == rosterShift.DateShiftEnds)
                            {
                                string type = oldArchivedRosterShift.GetType().ToString();
                                dataLayer.DeleteRecord(Utilities.ToLong(oldArchivedRosterShift.RecordId), type.Substring(type.LastIndexOf(".") + 1, type.Length - (type.LastIndexOf(".") + 1)));
                            }
                            else
                            {
                                // The archived shift is relinked to the live shift's record id,
                                // which SaveCompleteRoster wrote back.
                                oldArchivedRosterShift.RosterShiftId = Utilities.ToLong(rosterShift.RecordId);
                                oldArchivedRosterShift.DateShiftStarts = rosterShift.DateShiftStarts;
                                oldArchivedRosterShift.DateShiftEnds = rosterShift.DateShiftEnds;
                                oldArchivedRosterShift.RosterShiftStatusId = rosterShift.RosterShiftStatusId;
                                oldArchivedRosterShift.UpdatedBy = rosterShift.CreatedBy;
                                oldArchivedRosterShift.Loading = rosterShift.Loading;
                                dataLayer.SaveRecord(oldArchivedRosterShift, oldArchivedRosterShift.UpdatedBy);
                            }
                            // This removes from the caller's list, so the next loop sees only
                            // shifts that had no archived copy.
                            newRosterShifts.Remove(rosterShift);
                        }
                    }

                    foreach (RosterShift newRosterShift in newRosterShifts)
                    {
                        ArchivedRosterShift ars = new ArchivedRosterShift(archivedRoster.RecordId.Value, newRosterShift.DateShiftStarts,
                            newRosterShift.DateShiftEnds, newRosterShift.Loading,
                            archivedRoster.RosterId, Utilities.ToLong(newRosterShift.RecordId),
                            newRosterShift.RosterShiftStatusId, newRosterShift.ShiftNumber);
                        dataLayer.SaveRecord(ars, ars.CreatedBy);
                    }

                    // An archive left with no shifts is deleted.
                    if (dataLayer.ListExistingArchivedRosterShift(archivedRoster.RosterId).Count == 0)
                    {
                        string type = archivedRoster.GetType().ToString();
                        dataLayer.DeleteRecord(Utilities.ToLong(archivedRoster.RecordId), type.Substring(type.LastIndexOf(".") + 1, type.Length - (type.LastIndexOf(".") + 1)));
                    }
                }
            }
            else
            {
                
                // For a deleted roster, the archived shifts are removed first and then the archive
                // header.
                List<ArchivedRosterShift> rosterShifts = dataLayer.ListExistingArchivedRosterShift(Utilities.ToLong(roster.RecordId));
                foreach (ArchivedRosterShift rosterShift in rosterShifts)
                {
                    string type = rosterShift.GetType().ToString();
                    dataLayer.DeleteRecord(Utilities.ToLong(rosterShift.RecordId), type.Substring(type.LastIndexOf(".") + 1, type.Length - (type.LastIndexOf(".") + 1)));
                }

                ArchivedRoster archivedRoster = dataLayer.GetExistingArchivedRoster(Utilities.ToLong(roster.RecordId));

                if (archivedRoster != null)
                {
                    // Here the type name is given as a literal instead of being derived from
                    // GetType.
                    string type = "ArchivedRoster";
                    dataLayer.DeleteRecord(Utilities.ToLong(archivedRoster.RecordId), type);
                }
            }
        }

        #endregion

        #region WAGE OPTIMISATION

        public static List<WageOptimisation> ListWageOptimisation(int? centreId, int siteId, DateTime dateWeekEnding, bool IsActuals)
        {
            DataLayer DataLayer = new DataLayer();
            return DataLayer.ListWageOptimisation(centreId, siteId, dateWeekEnding, IsActuals);
        }

        public static List<RosterRoomData> ListRosterRoomData(int? rosterCentreId, int? employeeId, DateTime dateWeekEnding)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListRosterRoomData(rosterCentreId, employeeId, dateWeekEnding);
        }

        public static List<TotalRosterRoomData> ListTotalRosterRoomData(int? siteId, int? rosterCentreId, DateTime dateWeekEnding)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListTotalRosterRoomData(siteId, rosterCentreId, dateWeekEnding);
        }

        public static void CopyWageOptimisations(int? centreId, int? siteId, DateTime? dateWeekEnding, bool forecastToActuals)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.CopyWageOptimisations(centreId, siteId, dateWeekEnding, forecastToActuals);
        }

        /// <summary>
        /// A centre qualifies only if it appears among its roster centre's centres that have status
        /// 3 and HasWageOptimisation set. When that roster centre is grouped, only the first centre
        /// in the list qualifies. For example, a grouped list [12, 15] returns true for 12 and
        /// false for 15; an ungrouped list returns true for both.
        /// </summary>
        public static bool IsWageOptimisationApplicable(int centreId)
        {
            bool optimisation = false;
            Centre selectedCentre = OrganisationMethods.GetCentre(centreId);
            RosterCentre selectedRC = OrganisationMethods.GetRosterCentre(selectedCentre.RosterCentreId);
            List<int> statusList = new List<int>();
            statusList.Add(3);
            List<Centre> wageCentres = OrganisationMethods.ListCentreByRosterCentre(Utilities.ToInt(selectedRC.RecordId), false, statusList);
            wageCentres.RemoveAll(c => (c.HasWageOptimisation == false));
            Centre wageCentre = wageCentres.Find(c => (c.RecordId == centreId));

            if (wageCentre != null)
            {
                optimisation = selectedRC.IsGrouped ? wageCentres.IndexOf(wageCentre, 0) == 0 : true;
            }

            return optimisation;
        }

        /// <summary>
        /// Returns the variance rows with a "Total" row, using WeekDayId and DisplayIndex 8, after
        /// each run of rows sharing a DepartmentId. Rows are assumed to arrive grouped by
        /// department. For example, A:10, A:20, B:5 gives A:10, A:20, A Total:30, B:5, B Total:5. A
        /// null or empty result gives an empty list.
        /// </summary>
        public static List<BudgetVariance> ListBudgetVarianceRoster(Guid userID, int componentId, int siteId, string departmentIds, DateTime dateStart, DateTime dateEnd, decimal minValue)
        {
            List<BudgetVariance> budgetVariances = new DataLayer().ListBudgetVarianceRoster(userID, componentId, siteId, departmentIds, dateStart, dateEnd, minValue);

            List<BudgetVariance> newBudgetVariances = new List<BudgetVariance>();
            if (budgetVariances != null && budgetVariances.Count>0)
            {
                int currDepartmentId = budgetVariances[0].DepartmentId;
                string currDepartmentName = budgetVariances[0].DepartmentName;
                decimal currDRosterWage = 0;
                decimal currDTargetWage = 0;
                decimal currDVariance = 0;

                foreach (BudgetVariance bv in budgetVariances)
                { 
                    // A change of department closes the running totals for the previous department
                    // before the current row is added.
                    if(bv.DepartmentId != currDepartmentId)
                    {
                        BudgetVariance bv2 = new BudgetVariance();
                        bv2.DepartmentId = currDepartmentId;
                        bv2.DepartmentName = currDepartmentName;
                        bv2.WeekDay = "Total";
                        bv2.WeekDayId = 8;
                        bv2.DisplayIndex = 8;
                        bv2.RosterWage = currDRosterWage;
                        bv2.TargetWage = currDTargetWage;
                        bv2.Variance = currDVariance;
                        newBudgetVariances.Add(bv2);
                        currDepartmentId= bv.DepartmentId;
                        currDepartmentName= bv.DepartmentName;
                        currDRosterWage = 0;
                        currDTargetWage = 0;
                        currDVariance = 0;
                    }
                    currDRosterWage = currDRosterWage + bv.RosterWage;
                    currDTargetWage = currDTargetWage + bv.TargetWage;
                    currDVariance = currDVariance + bv.Variance;
                    newBudgetVariances.Add(bv);
                }
                //add total for last chunk
                BudgetVariance bvLast = new BudgetVariance();
                bvLast.DepartmentId = currDepartmentId;
                bvLast.DepartmentName = currDepartmentName;
                bvLast.WeekDay = "Total";
                bvLast.WeekDayId = 8;
                bvLast.DisplayIndex = 8;
                bvLast.RosterWage = currDRosterWage;
                bvLast.TargetWage = currDTargetWage;
                bvLast.Variance = currDVariance;
                newBudgetVariances.Add(bvLast);            
            }
            return newBudgetVariances;
        }

        public static List<ProductivityReport> ListProductivityReport(Guid userId, int componentId, int siteId, string centreIds, DateTime startDate, DateTime endDate)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListProductivityReport(userId, componentId, siteId, centreIds, startDate, endDate);
        }

        public static List<WageOptimisationReport> ListWageOptimisationReport(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateWeekStarting1, DateTime dateWeekEnding2, bool? isActuals, bool averageTotals, bool ungroupCentres, bool isTotal)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListWageOptimisation(userId, componentId, organisationId, siteId, departmentIds, rosterCentreIds, centreIds, dateWeekStarting1, dateWeekEnding2, isActuals, averageTotals, ungroupCentres, isTotal);
        }

        /// <summary>
        /// Adds two things to each report row: the non-normal roster rows for the same weekday,
        /// matched on weekday alone, and the justification for the same site, centre and weekday.
        /// </summary>
        public static List<WageOptimisationReport> ListWageOptimisationReport2(Guid userId, int componentId, int organisationId, int? siteId, string departmentIds, string rosterCentreIds, string centreIds, DateTime dateWeekStarting1, DateTime dateWeekEnding2, bool? isActuals, bool weeklyAverageTotals, int wageOpGroupType)
        {
            DataLayer dataLayer = new DataLayer();
            List<WageOptimisationReport> wageOptimisationItems = dataLayer.ListWageOptimisation2(userId, componentId, organisationId, siteId, departmentIds, rosterCentreIds, centreIds, dateWeekStarting1, dateWeekEnding2, isActuals, weeklyAverageTotals, wageOpGroupType);
            List<WageOptimisationReport> nonNormalRosterItems = dataLayer.ListNonNormalRosterDetails(userId, componentId, organisationId, siteId, departmentIds, rosterCentreIds, centreIds, dateWeekStarting1, dateWeekEnding2);
            List<WageOpJustification> wageOpJustificationItems = dataLayer.ListWageOpJustification(siteId, centreIds, dateWeekStarting1, dateWeekEnding2);
            foreach (WageOptimisationReport woItem in wageOptimisationItems)
            {
                //populate non normal roster summary info
                WageOptimisationReport wageOptimisationReport = woItem;
                wageOptimisationReport.NonNormalRosters = nonNormalRosterItems.Where(i=> i.WeekdayId == woItem.WeekdayId).ToList();
                //populate wage op justification
                WageOptimisationReport wageOptimisationReport2 = woItem;
                wageOptimisationReport2.WageOpJustificationItem = wageOpJustificationItems.Where(i => (i.SiteId == woItem.SiteId && i.CentreId == woItem.CentreId && i.WeekdayId == woItem.WeekdayId)).FirstOrDefault();
                if (woItem.WageOpJustificationItem == null) //means no items created yet; create a blank item so it can be saved
                {
                    // The blank justification is not saved here; it carries site, centre, weekday
                    // and dateWeekEnding2 so it can be saved later.
                    woItem.WageOpJustificationItem = new WageOpJustification();
                    woItem.WageOpJustificationItem.SiteId = woItem.SiteId;
                    woItem.WageOpJustificationItem.CentreId = woItem.CentreId;
                    woItem.WageOpJustificationItem.DateWeekEnding = dateWeekEnding2;
                    woItem.WageOpJustificationItem.WeekdayId = woItem.WeekdayId;
                }

            }
            return wageOptimisationItems;
        }

        /// <summary>
        /// Turns a weekday value and an "HH:mm" string into a date-time within the week that ends
        /// on dateWeekEnding. dayVal 1 stays on the week ending date, and 2 to 7 move back 6 to 1
        /// days. For example, dayVal 3 with "07:30" gives five days before the week ending, at
        /// 07:30. A string without a colon makes times[1] throw.
        /// </summary>
        private static DateTime CalculateDateTime(int dayVal, string shiftValue, DateTime dateWeekEnding)
        {

            int changeDays = dayVal - 8;
            DateTime dateTime = dateWeekEnding; //default date will be Saturday
            if (changeDays != -7)
            {
                dateTime = dateTime.AddDays(changeDays);
            }

            string[] times = shiftValue.Split(':');
            double hours = Utilities.ToDouble(times[0]);
            double minutes = Utilities.ToDouble(times[1]);
            dateTime = dateTime.AddHours(hours);
            dateTime = dateTime.AddMinutes(minutes);

            return dateTime;
        }

        private static bool IsDefaultValue(string shiftValue)
        {
            if (shiftValue.Equals(RosterMethods.DefaultValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds up to three shifts for one day from rosterShiftValues[dayVal]. Each entry is a
        /// "start,end,status" string, and its index plus one is the shift number. The time part of
        /// each entry is parsed before the check, so every entry needs at least three comma parts.
        /// </summary>
        private static List<RosterShift> CompletedRosterShifts(int dayVal, long? rosterId, object[][] rosterShiftValues, string createdBy, DateTime dateWeekEnding)
        {
            List<RosterShift> rosterShifts = new List<RosterShift>();
            string dayName = Enum.GetName(typeof(Weekday.Day), dayVal);
            bool endDay = false;
            for (int shift = 1; shift < 4; shift++)
            {
                //CALCULATE START DATE
                object[] shiftValues = rosterShiftValues[dayVal];
                string[] shiftValue = ((string)shiftValues[shift - 1]).Split(',');
                string shiftStart = shiftValue[0];
                string shiftEnd = shiftValue[1];
                string shiftStatus = shiftValue[2];

                DateTime startDate = CalculateDateTime(dayVal, shiftStart, dateWeekEnding);
                DateTime endDate = CalculateDateTime(dayVal, shiftEnd, dateWeekEnding);

                RosterShift oldRosterShift = null;
                if (rosterId != null)
                {
                    // An existing shift with this number and start date is looked up so that a
                    // slot reset to "00:00" still produces a shift. That shift has start equal to
                    // end, and SaveCompleteRoster then deletes it.
                    List<RosterShift> oldRosterShifts = ListRosterShift(Utilities.ToInt(rosterId));
                    oldRosterShift = oldRosterShifts.Find(rs => (rs.ShiftNumber == shift && rs.DateShiftStarts.ToShortDateString() == startDate.ToShortDateString()));
                }

                if (oldRosterShift != null || !(IsDefaultValue(shiftStart) && IsDefaultValue(shiftEnd)))
                {
                    // Once a shift crosses midnight, every later shift that day is moved wholly to
                    // the next day. For example, shift 1 from 22:00 to 02:00 ends at 02:00 the
                    // next day, and a shift 2 from 03:00 to 05:00 then moves to the next day too.
                    if (endDay)
                    {
                        startDate = startDate.AddDays(1);
                        endDate = endDate.AddDays(1);
                    }
                    else if (endDate < startDate)
                    {
                        endDay = true;
                        endDate = endDate.AddDays(1);
                    }
                    RosterShift rosterShift = new RosterShift();
                    // A null rosterId gives 0 here; SaveCompleteRoster sets the real roster id
                    // before inserting.
                    rosterShift.RosterId = Utilities.ToLong(rosterId);
                    rosterShift.RosterShiftStatusId = Utilities.ToInt(shiftStatus);
                    rosterShift.ShiftNumber = shift;
                    rosterShift.DateShiftStarts = startDate;
                    rosterShift.DateShiftEnds = endDate;
                    rosterShift.CreatedBy = createdBy;
                    rosterShifts.Add(rosterShift);
                }
            }
            return rosterShifts;
        }


        /// <summary>
        /// Saves one employee's grid for a whole week, one roster per weekday value other than 0.
        /// listRosterIds and rosterShiftValues are indexed by that weekday value. A day is
        /// processed only if it already has a roster id or produces at least one shift.
        /// </summary>
        public static void ProcessCompletedRosters(List<long?> listRosterIds, object[][] rosterShiftValues, int employeeId, int employeeTypeId, double employeeRate, int centreId, DateTime dateWeekEnding, bool isUseLatestEmployeeRate, string createdBy)
        {
            foreach (int dayVal in Enum.GetValues(typeof(Weekday.Day)))
            {
                if (dayVal == 0)
                    continue;
                long? rosterId = listRosterIds[dayVal];
                List<RosterShift> rosterShifts = CompletedRosterShifts(dayVal, rosterId, rosterShiftValues, createdBy, dateWeekEnding);
                if (rosterId != null || rosterShifts.Count > 0)
                {
                    Roster roster = new Roster();
                    roster.RecordId = rosterId;
                    roster.EmployeeId = employeeId;
                    roster.EmployeeTypeId = employeeTypeId;
                    roster.HourlyRate = employeeRate;
                    roster.CentreId = centreId;
                    roster.DateWeekEnding = dateWeekEnding;
                    roster.WeekdayId = dayVal;
                    roster.CreatedBy = createdBy;
                    // SaveCompleteRoster's result says whether the roster was deleted; the archive
                    // step uses it to remove or mirror the archive, and it consumes rosterShifts.
                    bool forceDelete = RosterMethods.SaveCompleteRoster(roster, rosterShifts, isUseLatestEmployeeRate);
                    RosterMethods.ArchiveCompleteRoster(roster, rosterShifts, forceDelete);
                }
            }
        }

        /// <summary>
        /// Saves wage optimisation rows for each weekday value from 1 up, parsing
        /// "quantity;costPerItem;forecast;sundry" from wageOptimasationRows[day]. The actuals,
        /// IsOriginal false, are written first. The forecast rows, IsOriginal true, are then either
        /// rewritten from the same input or, when the week is locked, only copied when none exist.
        /// Returns the RecordInformationText of the last saved row.
        /// </summary>
        public static string SaveAllWageOptimisation(int siteId, int centreId, DateTime dateWeekEnding, object[] wageOptimasationRows, string createdBy)
        {
            DateTime? applicationTime = OrganisationMethods.GetApplicationCurrentDateTime();
            string info = string.Empty;

            List<WageOptimisation> existingActualsWos = ListWageOptimisation(centreId, siteId, dateWeekEnding, true);
            for (int day = 1; day < Enum.GetValues(typeof(Weekday.Day)).Length; day++)
            {
                string dayName = Enum.GetName(typeof(Weekday.Day), day);

                string values = (string)wageOptimasationRows[day];
                string[] newWageOptimisation = values.Split(';');
                int quantity = Utilities.ToInt(newWageOptimisation[0]);
                double costPerItem = Utilities.ToDouble(newWageOptimisation[1]);
                double forecast = Utilities.ToDouble(newWageOptimisation[2]);
                double sundry = Utilities.ToDouble(newWageOptimisation[3]);

                WageOptimisation wageOptimisation = existingActualsWos.Find(wo => wo.WeekdayId.Equals(day));
                if (wageOptimisation == null)
                {
                    wageOptimisation = new WageOptimisation();
                    wageOptimisation.DateCreated = applicationTime.HasValue ? applicationTime.Value : DateTime.Now;
                    wageOptimisation.CreatedBy = createdBy;
                }

                //UPDATE WAGE OPTIMISATION
                wageOptimisation.IsOriginal = false;
                wageOptimisation.CentreId = centreId;
                wageOptimisation.SiteId = siteId;
                wageOptimisation.CostPerItem = costPerItem;
                wageOptimisation.Quantity = quantity;
                // The entered forecast is used only when cost or quantity is zero; otherwise it is
                // cost times quantity, for example 4 at 12.5 gives 50.
                wageOptimisation.Forecast = wageOptimisation.CostPerItem != 0 && wageOptimisation.Quantity != 0 ? costPerItem * quantity : forecast;
                wageOptimisation.Sundry = sundry;
                wageOptimisation.DateWeekEnding = dateWeekEnding;
                wageOptimisation.WeekdayId = day;
                wageOptimisation.DateUpdated = applicationTime.HasValue ? applicationTime.Value : DateTime.Now;
                wageOptimisation.UpdatedBy = createdBy;

                General.SaveRecord(wageOptimisation);
                info = wageOptimisation.RecordInformationText;
            }

            //START DETERMINE FOR FORECASTS
            //CHECK ACTUALS, IF NONE EXISTS MAKE ACTUALS
            existingActualsWos = ListWageOptimisation(centreId, siteId, dateWeekEnding, false);
            if (IsForecastLocked(dateWeekEnding))
            {
                if (existingActualsWos.Count == 0)
                {
                    
                    // Once the week is locked, typed forecast values are not written; forecast
                    // rows are created by copying only if none exist yet.
                    CopyWageOptimisations(centreId, siteId, dateWeekEnding, false);
                }
            }
            else
            {
                for (int day = 1; day < Enum.GetValues(typeof(Weekday.Day)).Length; day++)
                {
                    string dayName = Enum.GetName(typeof(Weekday.Day), day);

                    string newRow = (string)wageOptimasationRows[day];
                    string[] newWageOptimisation = newRow.Split(';');
                    int quantity = Utilities.ToInt(newWageOptimisation[0]);
                    double costPerItem = Utilities.ToDouble(newWageOptimisation[1]);
                    double forecast = Utilities.ToDouble(newWageOptimisation[2]);
                    double sundry = Utilities.ToDouble(newWageOptimisation[3]);

                    WageOptimisation wageOptimisationForecast = existingActualsWos.Find(wo => wo.WeekdayId.Equals(day));
                    if (wageOptimisationForecast == null)
                    {
                        wageOptimisationForecast = new WageOptimisation();
                        wageOptimisationForecast.DateCreated = applicationTime.HasValue ? applicationTime.Value : DateTime.Now;
                        wageOptimisationForecast.CreatedBy = createdBy;
                    }

                    //UPDATE WAGE OPTIMISATION FORECASTS
                    wageOptimisationForecast.IsOriginal = true;
                    wageOptimisationForecast.CentreId = centreId;
                    wageOptimisationForecast.SiteId = siteId;
                    wageOptimisationForecast.CostPerItem = costPerItem;
                    wageOptimisationForecast.Quantity = quantity;
                    wageOptimisationForecast.Forecast = wageOptimisationForecast.CostPerItem != 0 && wageOptimisationForecast.Quantity != 0 ? costPerItem * quantity : forecast;
                    wageOptimisationForecast.Sundry = sundry;
                    wageOptimisationForecast.DateWeekEnding = dateWeekEnding;
                    wageOptimisationForecast.WeekdayId = day;
                    wageOptimisationForecast.DateUpdated = applicationTime.HasValue ? applicationTime.Value : DateTime.Now;
                    wageOptimisationForecast.UpdatedBy = createdBy;
                    General.SaveRecord(wageOptimisationForecast);
                    info = wageOptimisationForecast.RecordInformationText;
                }
            }
            //END DETERMINE FORECAST

            return info;
        }

        /// <summary>
        /// Determines whether [is forecast locked] [the specified date week ending].
        /// </summary>
        /// <param name="dateWeekEnding">The date week ending.</param>
        /// <returns>
        /// 	<c>true</c> if [is forecast locked] [the specified date week ending]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsForecastLocked(DateTime dateWeekEnding)
        {
            // The lock starts six days before the week ending and never lifts afterwards. For a
            // week ending at midnight of day D, the forecast is locked from midnight of D−6
            // onward.
            DateTime? applicationTime = OrganisationMethods.GetApplicationCurrentDateTime();
            DateTime start = dateWeekEnding.AddDays(-6);

            return (applicationTime.HasValue ? applicationTime.Value : DateTime.Now) >= start;
        }
        #endregion

        #region REPORTS

        public static List<RosterShiftSummaryReport> ListRosterShiftSummaryReport(Guid userId, int componentId, int organisationId, int? siteId, string rosterCentreIds, string centreIds, DateTime dateWeekEnding, bool isOriginal)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListRosterShiftSummaryReport(userId, componentId, organisationId, siteId, rosterCentreIds, centreIds, dateWeekEnding, isOriginal);
        }

        public static List<RosterVarianceReportItem> ListReportRosterVariance(Guid userId, int componentId, int? siteId, string rosterCentreIds, DateTime? startDate, DateTime? endDate)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListReportRosterVariance(userId, componentId, siteId, rosterCentreIds, startDate, endDate);
        }

        /// <summary>
        /// Combines timecard shifts and roster shifts for one employee and date into a single page
        /// object.
        /// </summary>
        public static RosterVarianceDetailPageInfo ListReportRosterVarianceDetail(int? employeeId, DateTime? date)
        {
            DataLayer dataLayer = new DataLayer();
            return new RosterVarianceDetailPageInfo()
            {
                TimecardShifts = dataLayer.ListReportTimeCard(employeeId, date),
                RosterShifts = dataLayer.ListReportRoster(employeeId, date)
            };
        }

        public static List<WageOptHourly> ListWageOptHourly(int siteId, int centreId, int periodType, int source, System.DateTime dateStart, System.DateTime dateEnd)
        {
            DataLayer dataLayer = new DataLayer();
            return dataLayer.ListWageOptHourly(siteId, centreId, periodType, source, dateStart, dateEnd);
        }
        #endregion
    }
    #endregion
}
