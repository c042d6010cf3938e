/*
 * Business-layer static classes that sit between callers and the data layer, mostly by creating a
 * new DataLayer per call and passing arguments straight through. Accommodation listings are
 * enriched afterwards with sub-centre names and account codes, which are fetched one record at a
 * time. The move methods on departments, centres and sub-centres relocate a record and then, only
 * for a positive index, update its display position as a separate second call. The debug class
 * turns collections into bracketed, CRLF-separated text blocks and forwards timeout checks. No
 * state is kept between calls; every method works only on its arguments and locally created
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Planet.Torvovel.TimeClock.Data;
using Planet.Torvovel.TimeClock.Common;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Web;

namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// Diagnostic helpers: each Print overload returns an empty string for a null collection,
    /// otherwise one labelled block per element.
    /// </summary>
    public static class DebugMethodsBusiness
    {
        /// <summary>
        /// Hands the delay and command timeout to a freshly created DebugMethodsData; nothing is
        /// returned here.
        /// </summary>
        public static void CheckTimeout(TimeSpan timeToDelay, int commandTimeout)
        {
            DebugMethodsData debugMethodsData = new DebugMethodsData();
            debugMethodsData.CheckTimeout(timeToDelay, commandTimeout);
        }

        /// <summary>
        /// Builds the text by string concatenation, two lines per model with no blank separator
        /// line; for example, a shift named Early with loading 10 gives "Name: [Early]" then
        /// "DayLoadingPercentage: [10]".
        /// </summary>
        public static string Print(IEnumerable<ShiftModel> shiftModels)
        {
            string output = string.Empty;
            if (shiftModels != null)
            {
                foreach (ShiftModel shiftModel in shiftModels)
                {
                    output +=string.Format("Name: [{0}]\r\nDayLoadingPercentage: [{1}]\r\n",
                        shiftModel.Shift.Name, shiftModel.DayLoadingPercentage);
                }
            }
            return output;
        }

        /// <summary>
        /// Each entry produces five labelled lines followed by an empty line, so entries are
        /// separated by a blank line.
        /// </summary>
        public static string Print(IEnumerable<TimeEntryShift> timeEntryShifts)
        {
            string output = string.Empty;
            if (timeEntryShifts != null)
            {
                foreach (TimeEntryShift t in timeEntryShifts)
                {
                    output+=string.Format("SubCentreID: [{0}]\r\nDateShiftStarts: [{1}]\r\nDateShiftEnds: [{2}]\r\nHourly rate: [{3}]\r\nLoading: [{4}]\r\n\r\n",
                        t.SubCentreId, t.DateShiftStarts, t.DateShiftEnds, t.HourlyRate, t.Loading);
                }
            }

            return output;
        }

        /// <summary>
        /// Labels RecordId as CentreId; each centre's block ends with a blank line.
        /// </summary>
        public static string Print(IEnumerable<Centre> centres)
        {
            StringBuilder output = new StringBuilder();
            if (centres != null)
            {
                foreach (Centre centre in centres)
                {
                    output.AppendFormat("CentreId: [{0}]\r\nName: [{1}]\r\nCentreTypeId: [{2}]\r\n\r\n",
                        centre.RecordId, centre.Name, centre.CentreTypeId);
                }
            }
            return output.ToString();
        }

        /// <summary>
        /// Each block carries the sub-centre's own id, its name and the parent CentreId.
        /// </summary>
        public static string Print(IEnumerable<SubCentre> subCentres)
        {
            StringBuilder output = new StringBuilder();
            if (subCentres != null)
            {
                foreach (SubCentre subCentre in subCentres)
                {
                    output.AppendFormat("SubCentreId: [{0}]\r\nName: [{1}]\r\nCentreId: [{2}]\r\n\r\n",
                        subCentre.RecordId, subCentre.Name, subCentre.CentreId);
                }

            }

            return output.ToString();
        }

        /// <summary>
        /// Each item is written as labelled Name, DisplayDate, Value1 and Value2 lines.
        /// </summary>
        public static string Print(IEnumerable<DateValueItem> dailyValues)
        {
            StringBuilder output = new StringBuilder();
            if (dailyValues != null)
            {
                foreach (DateValueItem dailyValue in dailyValues)
                {
                    output.AppendFormat("Name: [{0}]\r\nDisplayDate: [{1}]\r\nValue1: [{2}]\r\n\r\nValue2: [{3}]\r\n\r\n",
                        dailyValue.Name, dailyValue.DisplayDate, dailyValue.Value1, dailyValue.Value2);
                }
            }

            return output.ToString();
        }

        /// <summary>
        /// Writes one line per row, with the row's values joined by ", " in column order; column
        /// names are not printed.
        /// </summary>
        public static string Print(DataTable dataTable)
        {
            StringBuilder output = new StringBuilder();
            if (dataTable != null)
            {
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    output.AppendLine(string.Join(", ", dataTable.Rows[i].ItemArray));
                }
            }

            return output.ToString();
        }

        /// <summary>
        /// The value labelled Factor is taken from the KPI's Percentage property.
        /// </summary>
        public static string Print(IEnumerable<CentreKPI> centreKpis)
        {
            StringBuilder output =new StringBuilder();
            if (centreKpis != null)
            {
                foreach (CentreKPI centreKPi in centreKpis)
                {
                    output.AppendFormat("CentreId: [{0}]\r\nKPIDataTypeID: [{1}]\r\nName: [{2}]\r\nFactor: [{3}]\r\n\r\n",
                        centreKPi.CentreId, centreKPi.KPIDataTypeId, centreKPi.Name, centreKPi.Percentage);
                }
            }
            return output.ToString();
        }
    }

    /// <summary>
    /// DataObject marks the class so design-time data-source tools can list its methods.
    /// </summary>
    [DataObject()]
    public static class AccommodationMethods
    {
        public static List<AccommodationType> ListAccommodationType( int? accommodationTypeId, bool? includeLegacy)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListAccommodationType(accommodationTypeId, includeLegacy);
        }

        /// <summary>
        /// After loading the codes, each code's sub-centre is fetched separately, so N codes cost N
        /// extra data calls. Description is replaced by sub-centre name, a space and account code,
        /// e.g. "Bar" and "4100" give "Bar 4100". Codes whose sub-centre is not found keep the
        /// Description the data layer returned.
        /// </summary>
        public static  List<AccommodationCode> ListAccommodationCode(int? accommodationCodeId, int? siteId, bool? includeLegacy){
            DataLayer dataLayer = new DataLayer();
            List<AccommodationCode> result = dataLayer.ListAccommodationCode(accommodationCodeId, siteId, includeLegacy);
            foreach (AccommodationCode accommodation in result)
            {
                SubCentre subCentre = dataLayer.GetSubCentre(accommodation.SubCentreId);
                if (subCentre != null)
                    accommodation.Description = subCentre.Name + " " + subCentre.AccountCode;
            }
            return result;
        }

        public static List<AccommodationAvailability> ListAccommodationAvailability(int siteId, int? accommodationCodeId, bool? isLegacy, DateTime? priorDate)
        {
            DataLayer dataLayer = new DataLayer();
            List<AccommodationAvailability> result = dataLayer.ListAccommodationAvailability(siteId, accommodationCodeId, isLegacy, priorDate);
            // This initial instance is only a placeholder; it is replaced on every loop pass.
            AccommodationCode ac = new AccommodationCode();
                // Name and AccountCode are filled in only when no prior date is given; with a
                // prior date the entries come back exactly as the data layer returned them.
                if (!priorDate.HasValue)
                {
                foreach (AccommodationAvailability entry in result)
                {
                    // GetAccommodationCode itself lists codes and looks up their sub-centres, so
                    // each entry costs several data calls.
                    ac = GetAccommodationCode(entry.AccommodationCodeId);
                    // Find inside GetAccommodationCode yields null when no code matches, so the
                    // result must be checked before use.
                    if (ac != null)
                    {
                        SubCentre subCentre = dataLayer.GetSubCentre(ac.SubCentreId);
                        if (subCentre != null)
                        {
                            entry.Name = subCentre.Name;
                            entry.AccountCode = subCentre.AccountCode;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lists types filtered by id with the legacy filter left null, then picks the matching
        /// record. An empty or null list yields a new blank AccommodationType, while a non-empty
        /// list with no match yields null from Find.
        /// </summary>
        public static AccommodationType GetAccommodationType(int accommodationTypeId)
        {
            List<AccommodationType> accommodationTypes = AccommodationMethods.ListAccommodationType(accommodationTypeId, null);
            AccommodationType accommodationType = new AccommodationType();

            if (accommodationTypes != null && accommodationTypes.Count > 0)
            {
               accommodationType=accommodationTypes.Find(delegate(AccommodationType at){
                   // Compares against the id converted by Utilities.ToNLong so that it matches the
                   // nullable record id.
                   return at.NullableRecordId == Utilities.ToNLong(accommodationTypeId); 
                }); 
                
            }
            return accommodationType;
        }

        /// <summary>
        /// Passes no site filter and includes legacy codes, so a code is found whatever its site or
        /// legacy state. Returns a blank object when nothing is listed and null when the list has
        /// no matching id.
        /// </summary>
        public static AccommodationCode GetAccommodationCode(int accommodationCodeId)
        {
            List<AccommodationCode> accommodationCodes = AccommodationMethods.ListAccommodationCode(accommodationCodeId, null, true);
            AccommodationCode accommodationCode = new AccommodationCode();

            if (accommodationCodes != null && accommodationCodes.Count > 0)
            {
                    accommodationCode = accommodationCodes.Find(delegate(AccommodationCode ac)
                    {
                        return ac.NullableRecordId == Utilities.ToNLong(accommodationCodeId);
                    });

            }
            return accommodationCode;
        }

        public static void SaveAccommodationAvailability(AccommodationEntry entry){
            // Entries failing IsValid are skipped without an exception or any return value, so
            // callers cannot tell whether a save happened.
            if (entry.IsValid)
            {
                DataLayer dataLayer = new DataLayer();
                dataLayer.SaveAccommodationAvailability(entry);
            }
        }
    }

    [DataObject()]
    public static class DepartmentMethods
    {
        /// <summary>
        /// Select, Update and Delete attributes expose these methods to data-source controls.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(SiteDepartment record)
        {
            DataLayer dataLayer = new DataLayer();
            string recordTypeName = record.TypeName;
            // Passes only the last segment of TypeName, e.g. "A.B.SiteDepartment" becomes
            // "SiteDepartment"; with no dot, LastIndexOf gives -1, the start becomes 0 and the
            // whole name is used.
            dataLayer.DeleteRecord( Utilities.ToLong(record.RecordId), recordTypeName.Substring(recordTypeName.LastIndexOf(".") + 1, recordTypeName.Length - (recordTypeName.LastIndexOf(".") + 1 ) ) );
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Department GetDepartment(int departmentId)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.GetDepartment(departmentId);
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Department> ListDepartment(int? organisationId, int? siteId, int? employeeId,
            bool? showLegacy, bool? showBudgeting, bool? showRostering, int? budgetTypeId)
        {
            DataLayer layer = new DataLayer();

            return layer.ListDepartment(organisationId, siteId, employeeId, showLegacy, showBudgeting, showRostering, budgetTypeId);
        }

        /// <summary>
        /// Filters by site only; every other filter is passed as null.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Department> ListDepartment(int siteId)
        {
            return DepartmentMethods.ListDepartment(null, siteId, null, null, null, null, null);
        }

        /// <summary>
        /// The non-nullable showLegacy is widened to bool?, so this overload always sends a legacy
        /// filter value.
        /// </summary>
        public static List<Department> ListDepartment(int siteId, int? employeeId, bool showLegacy, bool? showBudgeting, bool? showRostering)
        {
            return DepartmentMethods.ListDepartment(null, siteId, employeeId, showLegacy, showBudgeting, showRostering, null);
        }
        /// <summary>
        /// Same data call as the seven-argument ListDepartment, except that showLegacy is required
        /// here.
        /// </summary>
        public static List<Department> ListDepartmentWithBudgetType(int? organisationId, int? siteId, int? employeeId, bool showLegacy, bool? showBudgeting, bool? showRostering, int? budgetTypeId)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListDepartment(organisationId, siteId, employeeId, showLegacy, showBudgeting, showRostering, budgetTypeId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<SiteDepartment> ListSiteDepartment(int? siteId)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListSiteDepartment(siteId);
        }

        public static List<int> ListEmployeeDepartmentId(Guid userId)
        {
            DataLayer dataLayer = new DataLayer();

            return dataLayer.ListEmployeeDepartmentId(userId);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static List<KPIRedundant> MergeCentres(int sourceCentreID, int destinationCentreID,
            int keepSaleData, int keepForecastData, bool useDestinationWageOptimisation)
        {
            DataLayer dataLayer = new DataLayer();

            // The merge returns a Guid that identifies the operation; the KPI listing below must
            // follow the merge because it filters on that Guid.
            Guid roll = dataLayer.MergeCentres(sourceCentreID, destinationCentreID, keepSaleData, keepForecastData, useDestinationWageOptimisation);

            // Only the Guid filter is set, so the result is the redundant KPI records tied to this
            // merge.
            List<KPIRedundant> kpis = dataLayer.ListKPIRedundant(null, null, null, null, roll);

            return kpis;
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void MoveCentre(int sourceCentreID, int destinationRosterCentreID, int displayIndex)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.MoveCentre(sourceCentreID, destinationRosterCentreID);

            // A displayIndex of zero or less leaves the centre wherever the move placed it; only
            // positive values trigger the second update.
            if (displayIndex > 0)
                dataLayer.UpdateCentreDisplayIndex(sourceCentreID, displayIndex);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void MergeRosterCentres(int sourceRosterCentreID, int destinationRosterCentreID, bool useDestinationWageOptimisation)
        {
            DataLayer dataLayer = new DataLayer();
            // Merges two roster centres in one data call; nothing is returned to the caller.
            dataLayer.MergeRosterCentres(sourceRosterCentreID, destinationRosterCentreID, useDestinationWageOptimisation);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void MoveRosterCentre(int sourceRosterCentreID, int destinationDepartmentID, int displayIndex)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.MoveRosterCentre(sourceRosterCentreID, destinationDepartmentID);

            // As with centres, the display position is changed only for a positive index, after
            // the move has finished.
            if (displayIndex > 0)
                dataLayer.UpdateRosterCentreDisplayIndex(sourceRosterCentreID, displayIndex);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void MoveSubCentre(int sourceSubCentreID, int destinationCentreID, int displayIndex)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.MoveSubCentre(sourceSubCentreID, destinationCentreID);

            // The sub-centre is moved under the destination centre first; a positive index then
            // sets its position there.
            if (displayIndex > 0)
                dataLayer.UpdateSubCentreDisplayIndex(sourceSubCentreID, displayIndex);
        }

    }
}
