/*
 * Maps rows of an IDataReader onto forecast, roster centre, centre, centre type, centre type
 * group, sub centre and PMS distribution channel objects, one object per row. Most entity kinds
 * come in pairs: a single-record method that copies columns from the row the reader is already on,
 * and a list method that clears the caller's list, calls Read until it returns false and hands
 * each row to the single-record method. The three forecast list methods instead map every column
 * inline. The PMS distribution channel pair reverses the usual split: its public single-record
 * method calls Read itself and returns null once no row is left. None of the methods open, close
 * or dispose the reader, so the caller owns it; after a list method returns, the reader has been
 * read to the end of its current result set.
 */
namespace Planet.Torvovel.TimeClock.Common {

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Object factory
    /// </summary>
    public static partial class Factory {
        #region SalesPersonForecast

        #region PopulateSalesPersonForecastList
        /// <summary>
        /// Populates SalesPersonForecast list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="siteId">Site Id</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateSalesPersonForecastList(List<SalesPersonForecast> list, int? siteId, IDataReader reader) {
            // Clearing first makes the list reflect only this result set: anything the caller
            // already had in it is dropped, and a reader with no rows leaves the list empty rather
            // than unchanged.
            list.Clear();
            // Each Read moves to the next row and the loop stops when it returns false, so a
            // reader with three rows yields exactly three objects, in row order.
            while (reader.Read()) {
                SalesPersonForecast obj = new SalesPersonForecast();
                // SiteId is not a column of the result set; it comes from the caller and is the
                // same for every row, with a null siteId becoming -1, so siteId 7 gives SiteId 7
                // on each object while null gives -1.
                obj.SiteId = siteId.HasValue ? siteId.Value : -1;
                // Columns are looked up by name, so their order in the query does not matter, but
                // each name must be present or the reader's name lookup fails with an exception,
                // leaving the list holding only the rows mapped before that point.
                obj.Name = Utilities.ToString(reader["Name"]);
                obj.EmployeeId = Utilities.ToInt(reader["EmployeeId"]);
                // Twelve numbered groups follow, each made of NbrRoom, Rate, UserTotal, StartDate
                // and EndDate columns; group n of the row goes to the properties ending in n, and
                // adding or dropping a group means changing these assignments to match the
                // columns.
                obj.NbrRoom1 = Utilities.ToDecimal(reader["NbrRoom1"]);
                obj.Rate1 = Utilities.ToDecimal(reader["Rate1"]);
                obj.UserTotal1 = Utilities.ToDecimal(reader["UserTotal1"]);
                // Dates go through Utilities.ToDateTime and amounts through Utilities.ToDecimal,
                // so how a database null or an odd value is turned into a property value is
                // decided in those helpers, not here.
                obj.StartDate1 = Utilities.ToDateTime(reader["StartDate1"]);
                obj.EndDate1 = Utilities.ToDateTime(reader["EndDate1"]);
                obj.NbrRoom2 = Utilities.ToDecimal(reader["NbrRoom2"]);
                obj.Rate2 = Utilities.ToDecimal(reader["Rate2"]);
                obj.UserTotal2 = Utilities.ToDecimal(reader["UserTotal2"]);
                obj.StartDate2 = Utilities.ToDateTime(reader["StartDate2"]);
                obj.EndDate2 = Utilities.ToDateTime(reader["EndDate2"]);
                obj.NbrRoom3 = Utilities.ToDecimal(reader["NbrRoom3"]);
                obj.Rate3 = Utilities.ToDecimal(reader["Rate3"]);
                obj.UserTotal3 = Utilities.ToDecimal(reader["UserTotal3"]);
                obj.StartDate3 = Utilities.ToDateTime(reader["StartDate3"]);
                obj.EndDate3 = Utilities.ToDateTime(reader["EndDate3"]);
                obj.NbrRoom4 = Utilities.ToDecimal(reader["NbrRoom4"]);
                obj.Rate4 = Utilities.ToDecimal(reader["Rate4"]);
                obj.UserTotal4 = Utilities.ToDecimal(reader["UserTotal4"]);
                obj.StartDate4 = Utilities.ToDateTime(reader["StartDate4"]);
                obj.EndDate4 = Utilities.ToDateTime(reader["EndDate4"]);
                obj.NbrRoom5 = Utilities.ToDecimal(reader["NbrRoom5"]);
                obj.Rate5 = Utilities.ToDecimal(reader["Rate5"]);
                obj.UserTotal5 = Utilities.ToDecimal(reader["UserTotal5"]);
                obj.StartDate5 = Utilities.ToDateTime(reader["StartDate5"]);
                obj.EndDate5 = Utilities.ToDateTime(reader["EndDate5"]);
                obj.NbrRoom6 = Utilities.ToDecimal(reader["NbrRoom6"]);
                obj.Rate6 = Utilities.ToDecimal(reader["Rate6"]);
                obj.UserTotal6 = Utilities.ToDecimal(reader["UserTotal6"]);
                obj.StartDate6 = Utilities.ToDateTime(reader["StartDate6"]);
                obj.EndDate6 = Utilities.ToDateTime(reader["EndDate6"]);
                obj.NbrRoom7 = Utilities.ToDecimal(reader["NbrRoom7"]);
                obj.Rate7 = Utilities.ToDecimal(reader["Rate7"]);
                obj.UserTotal7 = Utilities.ToDecimal(reader["UserTotal7"]);
                obj.StartDate7 = Utilities.ToDateTime(reader["StartDate7"]);
                obj.EndDate7 = Utilities.ToDateTime(reader["EndDate7"]);
                obj.NbrRoom8 = Utilities.ToDecimal(reader["NbrRoom8"]);
                obj.Rate8 = Utilities.ToDecimal(reader["Rate8"]);
                obj.UserTotal8 = Utilities.ToDecimal(reader["UserTotal8"]);
                obj.StartDate8 = Utilities.ToDateTime(reader["StartDate8"]);
                obj.EndDate8 = Utilities.ToDateTime(reader["EndDate8"]);
                obj.NbrRoom9 = Utilities.ToDecimal(reader["NbrRoom9"]);
                obj.Rate9 = Utilities.ToDecimal(reader["Rate9"]);
                obj.UserTotal9 = Utilities.ToDecimal(reader["UserTotal9"]);
                obj.StartDate9 = Utilities.ToDateTime(reader["StartDate9"]);
                obj.EndDate9 = Utilities.ToDateTime(reader["EndDate9"]);
                obj.NbrRoom10 = Utilities.ToDecimal(reader["NbrRoom10"]);
                obj.Rate10 = Utilities.ToDecimal(reader["Rate10"]);
                obj.UserTotal10 = Utilities.ToDecimal(reader["UserTotal10"]);
                obj.StartDate10 = Utilities.ToDateTime(reader["StartDate10"]);
                obj.EndDate10 = Utilities.ToDateTime(reader["EndDate10"]);
                obj.NbrRoom11 = Utilities.ToDecimal(reader["NbrRoom11"]);
                obj.Rate11 = Utilities.ToDecimal(reader["Rate11"]);
                obj.UserTotal11 = Utilities.ToDecimal(reader["UserTotal11"]);
                obj.StartDate11 = Utilities.ToDateTime(reader["StartDate11"]);
                obj.EndDate11 = Utilities.ToDateTime(reader["EndDate11"]);
                obj.NbrRoom12 = Utilities.ToDecimal(reader["NbrRoom12"]);
                obj.Rate12 = Utilities.ToDecimal(reader["Rate12"]);
                obj.UserTotal12 = Utilities.ToDecimal(reader["UserTotal12"]);
                obj.StartDate12 = Utilities.ToDateTime(reader["StartDate12"]);
                obj.EndDate12 = Utilities.ToDateTime(reader["EndDate12"]);
                // The object is appended only after all its columns are copied, so a failure part
                // way through a row leaves no half-filled object in the list.
                list.Add(obj);
            }
        }
        #endregion

        #endregion

        #region DCForecastSale

        #region PopulateDCForecastSaleList
        /// <summary>
        /// Populates DCForecastSale list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateDCForecastSaleList(List<DCForecastSale> list, IDataReader reader) {
            // Same clear-then-read pattern as the sales person list, but without a site parameter;
            // the result set must supply roster centre, centre and sub centre identity columns
            // under the short names RCID, RCName, SCID and so on, plus the twelve forecast groups.
            list.Clear();
            while (reader.Read()) {
                DCForecastSale obj = new DCForecastSale();
                // Each row carries its full three-level position, roster centre, centre and sub
                // centre, with a display index for each level, read from columns whose names
                // differ from the property names.
                obj.RosterCentreId = Utilities.ToInt(reader["RCID"]);
                obj.RosterCentreName = Utilities.ToString(reader["RCName"]);
                obj.RosterCentreDisplayIndex = Utilities.ToInt(reader["RCDisplayIndex"]);
                obj.CentreId = Utilities.ToInt(reader["CentreID"]);
                obj.CentreName = Utilities.ToString(reader["CentreName"]);
                obj.CentreDisplayIndex = Utilities.ToInt(reader["CentreDisplayIndex"]);
                obj.SubCentreId = Utilities.ToInt(reader["SCID"]);
                obj.SubCentreName = Utilities.ToString(reader["SCName"]);
                obj.SubCentreDisplayIndex = Utilities.ToInt(reader["SCDisplayIndex"]);
                // IsBalance is copied per row through Utilities.ToBool; this method only copies it
                // and gives it no further meaning.
                obj.IsBalance = Utilities.ToBool(reader["IsBalance"]);
                // The twelve forecast groups are mapped exactly as in
                // PopulateSalesPersonForecastList, group n going to NbrRoom n, Rate n, UserTotal
                // n, StartDate n and EndDate n.
                obj.NbrRoom1 = Utilities.ToDecimal(reader["NbrRoom1"]);
                obj.Rate1 = Utilities.ToDecimal(reader["Rate1"]);
                obj.UserTotal1 = Utilities.ToDecimal(reader["UserTotal1"]);
                obj.StartDate1 = Utilities.ToDateTime(reader["StartDate1"]);
                obj.EndDate1 = Utilities.ToDateTime(reader["EndDate1"]);
                obj.NbrRoom2 = Utilities.ToDecimal(reader["NbrRoom2"]);
                obj.Rate2 = Utilities.ToDecimal(reader["Rate2"]);
                obj.UserTotal2 = Utilities.ToDecimal(reader["UserTotal2"]);
                obj.StartDate2 = Utilities.ToDateTime(reader["StartDate2"]);
                obj.EndDate2 = Utilities.ToDateTime(reader["EndDate2"]);
                obj.NbrRoom3 = Utilities.ToDecimal(reader["NbrRoom3"]);
                obj.Rate3 = Utilities.ToDecimal(reader["Rate3"]);
                obj.UserTotal3 = Utilities.ToDecimal(reader["UserTotal3"]);
                obj.StartDate3 = Utilities.ToDateTime(reader["StartDate3"]);
                obj.EndDate3 = Utilities.ToDateTime(reader["EndDate3"]);
                obj.NbrRoom4 = Utilities.ToDecimal(reader["NbrRoom4"]);
                obj.Rate4 = Utilities.ToDecimal(reader["Rate4"]);
                obj.UserTotal4 = Utilities.ToDecimal(reader["UserTotal4"]);
                obj.StartDate4 = Utilities.ToDateTime(reader["StartDate4"]);
                obj.EndDate4 = Utilities.ToDateTime(reader["EndDate4"]);
                obj.NbrRoom5 = Utilities.ToDecimal(reader["NbrRoom5"]);
                obj.Rate5 = Utilities.ToDecimal(reader["Rate5"]);
                obj.UserTotal5 = Utilities.ToDecimal(reader["UserTotal5"]);
                obj.StartDate5 = Utilities.ToDateTime(reader["StartDate5"]);
                obj.EndDate5 = Utilities.ToDateTime(reader["EndDate5"]);
                obj.NbrRoom6 = Utilities.ToDecimal(reader["NbrRoom6"]);
                obj.Rate6 = Utilities.ToDecimal(reader["Rate6"]);
                obj.UserTotal6 = Utilities.ToDecimal(reader["UserTotal6"]);
                obj.StartDate6 = Utilities.ToDateTime(reader["StartDate6"]);
                obj.EndDate6 = Utilities.ToDateTime(reader["EndDate6"]);
                obj.NbrRoom7 = Utilities.ToDecimal(reader["NbrRoom7"]);
                obj.Rate7 = Utilities.ToDecimal(reader["Rate7"]);
                obj.UserTotal7 = Utilities.ToDecimal(reader["UserTotal7"]);
                obj.StartDate7 = Utilities.ToDateTime(reader["StartDate7"]);
                obj.EndDate7 = Utilities.ToDateTime(reader["EndDate7"]);
                obj.NbrRoom8 = Utilities.ToDecimal(reader["NbrRoom8"]);
                obj.Rate8 = Utilities.ToDecimal(reader["Rate8"]);
                obj.UserTotal8 = Utilities.ToDecimal(reader["UserTotal8"]);
                obj.StartDate8 = Utilities.ToDateTime(reader["StartDate8"]);
                obj.EndDate8 = Utilities.ToDateTime(reader["EndDate8"]);
                obj.NbrRoom9 = Utilities.ToDecimal(reader["NbrRoom9"]);
                obj.Rate9 = Utilities.ToDecimal(reader["Rate9"]);
                obj.UserTotal9 = Utilities.ToDecimal(reader["UserTotal9"]);
                obj.StartDate9 = Utilities.ToDateTime(reader["StartDate9"]);
                obj.EndDate9 = Utilities.ToDateTime(reader["EndDate9"]);
                obj.NbrRoom10 = Utilities.ToDecimal(reader["NbrRoom10"]);
                obj.Rate10 = Utilities.ToDecimal(reader["Rate10"]);
                obj.UserTotal10 = Utilities.ToDecimal(reader["UserTotal10"]);
                obj.StartDate10 = Utilities.ToDateTime(reader["StartDate10"]);
                obj.EndDate10 = Utilities.ToDateTime(reader["EndDate10"]);
                obj.NbrRoom11 = Utilities.ToDecimal(reader["NbrRoom11"]);
                obj.Rate11 = Utilities.ToDecimal(reader["Rate11"]);
                obj.UserTotal11 = Utilities.ToDecimal(reader["UserTotal11"]);
                obj.StartDate11 = Utilities.ToDateTime(reader["StartDate11"]);
                obj.EndDate11 = Utilities.ToDateTime(reader["EndDate11"]);
                obj.NbrRoom12 = Utilities.ToDecimal(reader["NbrRoom12"]);
                obj.Rate12 = Utilities.ToDecimal(reader["Rate12"]);
                obj.UserTotal12 = Utilities.ToDecimal(reader["UserTotal12"]);
                obj.StartDate12 = Utilities.ToDateTime(reader["StartDate12"]);
                obj.EndDate12 = Utilities.ToDateTime(reader["EndDate12"]);
                list.Add(obj);
            }
        }
        #endregion

        #region PopulateDCForecastRCList
        /// <summary>
        /// Populates Roster Centre list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateDCForecastRCList(List<DCForecastSale> list, IDataReader reader) {
            // Fills the same DCForecastSale type as PopulateDCForecastSaleList, but from a
            // roster-centre-level result set whose identity columns are named RosterCentreID, Name
            // and DisplayIndex instead of RCID, RCName and RCDisplayIndex.
            list.Clear();
            while (reader.Read()) {
                DCForecastSale obj = new DCForecastSale();
                obj.RosterCentreId = Utilities.ToInt(reader["RosterCentreID"]);
                obj.RosterCentreName = Utilities.ToString(reader["Name"]);
                obj.RosterCentreDisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
                obj.IsBalance = Utilities.ToBool(reader["IsBalance"]);
                // No centre or sub centre columns are read here: CentreId and SubCentreId are set
                // to -1 on every row, and the centre and sub centre names and display indexes keep
                // whatever a new DCForecastSale holds.
                obj.CentreId = -1;
                obj.SubCentreId = -1;
                // Forecast groups one to twelve use the same column names as the other two
                // forecast mappers, so all three depend on one column layout for those groups.
                obj.NbrRoom1 = Utilities.ToDecimal(reader["NbrRoom1"]);
                obj.Rate1 = Utilities.ToDecimal(reader["Rate1"]);
                obj.UserTotal1 = Utilities.ToDecimal(reader["UserTotal1"]);
                obj.StartDate1 = Utilities.ToDateTime(reader["StartDate1"]);
                obj.EndDate1 = Utilities.ToDateTime(reader["EndDate1"]);
                obj.NbrRoom2 = Utilities.ToDecimal(reader["NbrRoom2"]);
                obj.Rate2 = Utilities.ToDecimal(reader["Rate2"]);
                obj.UserTotal2 = Utilities.ToDecimal(reader["UserTotal2"]);
                obj.StartDate2 = Utilities.ToDateTime(reader["StartDate2"]);
                obj.EndDate2 = Utilities.ToDateTime(reader["EndDate2"]);
                obj.NbrRoom3 = Utilities.ToDecimal(reader["NbrRoom3"]);
                obj.Rate3 = Utilities.ToDecimal(reader["Rate3"]);
                obj.UserTotal3 = Utilities.ToDecimal(reader["UserTotal3"]);
                obj.StartDate3 = Utilities.ToDateTime(reader["StartDate3"]);
                obj.EndDate3 = Utilities.ToDateTime(reader["EndDate3"]);
                obj.NbrRoom4 = Utilities.ToDecimal(reader["NbrRoom4"]);
                obj.Rate4 = Utilities.ToDecimal(reader["Rate4"]);
                obj.UserTotal4 = Utilities.ToDecimal(reader["UserTotal4"]);
                obj.StartDate4 = Utilities.ToDateTime(reader["StartDate4"]);
                obj.EndDate4 = Utilities.ToDateTime(reader["EndDate4"]);
                obj.NbrRoom5 = Utilities.ToDecimal(reader["NbrRoom5"]);
                obj.Rate5 = Utilities.ToDecimal(reader["Rate5"]);
                obj.UserTotal5 = Utilities.ToDecimal(reader["UserTotal5"]);
                obj.StartDate5 = Utilities.ToDateTime(reader["StartDate5"]);
                obj.EndDate5 = Utilities.ToDateTime(reader["EndDate5"]);
                obj.NbrRoom6 = Utilities.ToDecimal(reader["NbrRoom6"]);
                obj.Rate6 = Utilities.ToDecimal(reader["Rate6"]);
                obj.UserTotal6 = Utilities.ToDecimal(reader["UserTotal6"]);
                obj.StartDate6 = Utilities.ToDateTime(reader["StartDate6"]);
                obj.EndDate6 = Utilities.ToDateTime(reader["EndDate6"]);
                obj.NbrRoom7 = Utilities.ToDecimal(reader["NbrRoom7"]);
                obj.Rate7 = Utilities.ToDecimal(reader["Rate7"]);
                obj.UserTotal7 = Utilities.ToDecimal(reader["UserTotal7"]);
                obj.StartDate7 = Utilities.ToDateTime(reader["StartDate7"]);
                obj.EndDate7 = Utilities.ToDateTime(reader["EndDate7"]);
                obj.NbrRoom8 = Utilities.ToDecimal(reader["NbrRoom8"]);
                obj.Rate8 = Utilities.ToDecimal(reader["Rate8"]);
                obj.UserTotal8 = Utilities.ToDecimal(reader["UserTotal8"]);
                obj.StartDate8 = Utilities.ToDateTime(reader["StartDate8"]);
                obj.EndDate8 = Utilities.ToDateTime(reader["EndDate8"]);
                obj.NbrRoom9 = Utilities.ToDecimal(reader["NbrRoom9"]);
                obj.Rate9 = Utilities.ToDecimal(reader["Rate9"]);
                obj.UserTotal9 = Utilities.ToDecimal(reader["UserTotal9"]);
                obj.StartDate9 = Utilities.ToDateTime(reader["StartDate9"]);
                obj.EndDate9 = Utilities.ToDateTime(reader["EndDate9"]);
                obj.NbrRoom10 = Utilities.ToDecimal(reader["NbrRoom10"]);
                obj.Rate10 = Utilities.ToDecimal(reader["Rate10"]);
                obj.UserTotal10 = Utilities.ToDecimal(reader["UserTotal10"]);
                obj.StartDate10 = Utilities.ToDateTime(reader["StartDate10"]);
                obj.EndDate10 = Utilities.ToDateTime(reader["EndDate10"]);
                obj.NbrRoom11 = Utilities.ToDecimal(reader["NbrRoom11"]);
                obj.Rate11 = Utilities.ToDecimal(reader["Rate11"]);
                obj.UserTotal11 = Utilities.ToDecimal(reader["UserTotal11"]);
                obj.StartDate11 = Utilities.ToDateTime(reader["StartDate11"]);
                obj.EndDate11 = Utilities.ToDateTime(reader["EndDate11"]);
                obj.NbrRoom12 = Utilities.ToDecimal(reader["NbrRoom12"]);
                obj.Rate12 = Utilities.ToDecimal(reader["Rate12"]);
                obj.UserTotal12 = Utilities.ToDecimal(reader["UserTotal12"]);
                obj.StartDate12 = Utilities.ToDateTime(reader["StartDate12"]);
                obj.EndDate12 = Utilities.ToDateTime(reader["EndDate12"]);
                list.Add(obj);
            }
        }
        #endregion

        #endregion

        #region RosterCentreServiceEntity

        #region PopulateRosterCentreServiceEntity
        /// <summary>
        /// Populates RosterCentreServiceEntity from reader
        /// </summary>
        /// <param name="input">Roster centre record</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateRosterCentreServiceEntity(RosterCentreServiceEntity input, IDataReader reader) {
            // Reads the row the reader is currently on and never calls Read, so the caller must
            // have advanced the reader first, as PopulateRosterCentreServiceEntityList does.
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
            // DepartmentId is optional: it is read only when ColumnExists reports the column, so
            // one mapper serves result sets with and without it, and when the column is absent the
            // property keeps the value the object already held.
            if (reader.ColumnExists("DepartmentId")) {
                input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            }
        }
        #endregion

        #region PopulateRosterCentreServiceEntityList
        /// <summary>
        /// Populates RosterCentreServiceEntity list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateRosterCentreServiceEntityList(List<RosterCentreServiceEntity> list, IDataReader reader) {
            // Clears the list, then builds one entity per row and delegates the column mapping to
            // PopulateRosterCentreServiceEntity, so a change to the columns is made in one place.
            list.Clear();
            while (reader.Read()) {
                RosterCentreServiceEntity obj = new RosterCentreServiceEntity();
                // Each row gets its own new entity, which is filled and then appended, so the list
                // order follows the reader's row order.
                PopulateRosterCentreServiceEntity(obj, reader);
                list.Add(obj);
            }
        }
        #endregion

        #region PopulateRosterCentreServiceEntityForReport
        /// <summary>
        /// Populates Roster Centre Service Entity for report
        /// </summary>
        /// <param name="input">Roster centre record</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateRosterCentreServiceEntityForReport(RosterCentreServiceEntity input, IDataReader reader) {
            // Report variant: copies RosterCentreId, Name and DepartmentId, and leaves
            // DisplayIndex unset.
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            input.Name = Utilities.ToString(reader["Name"]);
            // Unlike PopulateRosterCentreServiceEntity, DepartmentId is read without a
            // ColumnExists check, so a report result set lacking that column makes the lookup
            // throw here instead of skipping it.
            input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
        }
        #endregion

        #region PopulateRosterCentreServiceEntityListForReport
        /// <summary>
        /// Populates Roster Centre list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateRosterCentreServiceEntityListForReport(List<RosterCentreServiceEntity> list, IDataReader reader) {
            // Same loop as PopulateRosterCentreServiceEntityList, but each row goes through the
            // report mapper, so DisplayIndex stays at whatever a new RosterCentreServiceEntity
            // holds.
            list.Clear();
            while (reader.Read()) {
                RosterCentreServiceEntity obj = new RosterCentreServiceEntity();
                PopulateRosterCentreServiceEntityForReport(obj, reader);
                list.Add(obj);
            }
        }
        #endregion

        #endregion

        #region CentreServiceEntity

        #region PopulateCentreServiceEntity
        /// <summary>
        /// Populates CentreServiceEntity from reader
        /// </summary>
        /// <param name="input">Centre record</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateCentreServiceEntity(CentreServiceEntity input, IDataReader reader) {
            // Maps the current row without advancing the reader; CentreId, Name and DisplayIndex
            // are required columns, while RosterCentreId and DepartmentId are copied only when
            // present.
            input.CentreId = Utilities.ToInt(reader["CentreId"]);
            // When RosterCentreId is absent the property keeps its prior value, which for an
            // object fresh from PopulateCentreServiceEntityList is whatever its constructor left.
            if (reader.ColumnExists("RosterCentreId")) {
                input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            }
            if (reader.ColumnExists("DepartmentId")) {
                input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            }
            input.Name = Utilities.ToString(reader["Name"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
        }
        #endregion

        #region PopulateCentreServiceEntityList
        /// <summary>
        /// Populates CentreServiceEntity list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateCentreServiceEntityList(List<CentreServiceEntity> list, IDataReader reader) {
            // Clears the list, then appends one CentreServiceEntity per row via
            // PopulateCentreServiceEntity; a result set with zero rows gives an empty list.
            list.Clear();
            while (reader.Read()) {
                CentreServiceEntity obj = new CentreServiceEntity();
                PopulateCentreServiceEntity(obj, reader);
                list.Add(obj);
            }
        }
        #endregion        

        #endregion

        #region CentreTypeServiceEntity

        #region PopulateCentreTypeServiceEntity
        /// <summary>
        /// Populates CentreTypeServiceEntity from reader
        /// </summary>
        /// <param name="input">Centre type record</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateCentreTypeServiceEntity(CentreTypeServiceEntity input, IDataReader reader) {
            // Maps the current row; CentreTypeGroupId is read with ToNInt while the other ids use
            // ToInt.
            input.CentreTypeId = Utilities.ToInt(reader["CentreTypeId"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.CentreTypeGroupId = Utilities.ToNInt(reader["CentreTypeGroupId"]);
            // This copy must stay after the read above; placed earlier, CentreTypeGroupIdOld would
            // take the object's previous value instead of the one just loaded, and right after
            // this line the two properties are equal.
            input.CentreTypeGroupIdOld = input.CentreTypeGroupId;
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
        }
        #endregion

        #region PopulateCentreTypeServiceEntityList
        /// <summary>
        /// Populates CentreTypeServiceEntity list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateCentreTypeServiceEntityList(List<CentreTypeServiceEntity> list, IDataReader reader) {
            // Builds one CentreTypeServiceEntity per row through PopulateCentreTypeServiceEntity,
            // so every object in the list starts with CentreTypeGroupIdOld equal to
            // CentreTypeGroupId.
            list.Clear();
            while (reader.Read()) {
                CentreTypeServiceEntity obj = new CentreTypeServiceEntity();
                PopulateCentreTypeServiceEntity(obj, reader);
                list.Add(obj);
            }
        }
        #endregion

        #endregion

        #region CentreTypeGroup

        #region PopulateCentreTypeGroup
        /// <summary>
        /// Populates CentreTypeGroup from reader
        /// </summary>
        /// <param name="input">CentreTypeGroup record</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateCentreTypeGroup(CentreTypeGroup input, IDataReader reader) {
            // Copies the id and name of the current row; the reader is not advanced here.
            input.CentreTypeGroupId = Utilities.ToInt(reader["CentreTypeGroupId"]);
            input.Name = Utilities.ToString(reader["Name"]);
        }
        #endregion

        #region PopulateCentreTypeGroupList
        /// <summary>
        /// Populates CentreTypeGroup list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateCentreTypeGroupList(List<CentreTypeGroup> list, IDataReader reader) {
            // Clear-then-read loop that hands each row to PopulateCentreTypeGroup and appends the
            // result.
            list.Clear();
            while (reader.Read()) {
                CentreTypeGroup obj = new CentreTypeGroup();
                PopulateCentreTypeGroup(obj, reader);
                list.Add(obj);
            }
        }
        #endregion

        #endregion

        #region CentreServiceEntityForReport
        #region PopulateCentreServiceEntityForReport
        /// <summary>
        /// Populates Centre Service Entity for report
        /// </summary>
        /// <param name="input">Centre record</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateCentreServiceEntityForReport(CentreServiceEntity input, IDataReader reader) {
            // Report variant for centres: RosterCentreId is required, DepartmentId stays optional
            // and DisplayIndex is not read, whereas PopulateCentreServiceEntity treats
            // RosterCentreId as optional and DisplayIndex as required.
            input.CentreId = Utilities.ToInt(reader["CentreId"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            if (reader.ColumnExists("DepartmentId")) {
                input.DepartmentId = Utilities.ToInt(reader["DepartmentId"]);
            }
            input.Name = Utilities.ToString(reader["Name"]);
        }
        #endregion

        #region PopulateCentreServiceEntityListForReport
        /// <summary>
        /// Populates Centre service entity list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateCentreServiceEntityListForReport(List<CentreServiceEntity> list, IDataReader reader) {
            // Same loop as PopulateCentreServiceEntityList but through the report mapper, so
            // DisplayIndex keeps whatever a new CentreServiceEntity holds.
            list.Clear();
            while (reader.Read()) {
                CentreServiceEntity obj = new CentreServiceEntity();
                PopulateCentreServiceEntityForReport(obj, reader);
                list.Add(obj);
            }
        }
        #endregion
        #endregion

        #region SubCentreServiceEntity

        #region PopulateSubCentreServiceEntity
        /// <summary>
        /// Populates SubCentreServiceEntity from reader
        /// </summary>
        /// <param name="input">Sub centre record</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateSubCentreServiceEntity(SubCentreServiceEntity input, IDataReader reader) {
            // Maps the columns SubCentreID, Name and DisplayIndex from the current row without
            // advancing the reader.
            input.SubCentreId = Utilities.ToInt(reader["SubCentreID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
        }
        #endregion

        #region PopulateSubCentreServiceEntityList
        /// <summary>
        /// Populates SubCentreServiceEntity list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulateSubCentreServiceEntityList(List<SubCentreServiceEntity> list, IDataReader reader) {
            // Clears the list and appends one SubCentreServiceEntity per remaining row, in row
            // order.
            list.Clear();
            while (reader.Read()) {
                SubCentreServiceEntity obj = new SubCentreServiceEntity();
                PopulateSubCentreServiceEntity(obj, reader);
                list.Add(obj);
            }
        }
        #endregion
        #endregion

        #region PMSDistributionChannel

        #region PopulatePMSDistributionChannel
        /// <summary>
        /// Populates PMSDistributionChannel from reader
        /// </summary>
        /// <param name="reader">Date reader</param>
        public static PMSDistributionChannel PopulatePMSDistributionChannel(IDataReader reader) {
      // Unlike the other single-record mappers, this overload advances the reader itself: it
      // returns null when reader is null or Read finds no more rows, and otherwise a new object
      // filled from the row it just moved to.
      PMSDistributionChannel input = null;
            // The null check short-circuits, so a null reader gives null instead of an exception;
            // each call consumes one row, so two calls on a one-row reader return an object and
            // then null.
            if (reader != null && reader.Read()) {
        input = new PMSDistributionChannel();
                PopulatePMSDistributionChannel(input, reader);
            }
      return input;
        }

    /// <summary>
    /// Shared column mapping for the public overload; it assumes the reader is already positioned
    /// on a row and does not call Read.
    /// </summary>
    private static void PopulatePMSDistributionChannel(PMSDistributionChannel input, IDataReader reader)
      {
        // PopulateRecord runs first, so the assignments below take precedence over anything it
        // sets for the same properties.
        PopulateRecord(input, reader);
        // RecordId comes from the PMSDistributionChannelId column, and the centre, sub centre and
        // PMS ids are read with ToNInt rather than ToInt.
        input.RecordId = Utilities.ToInt(reader["PMSDistributionChannelId"]);
        input.CentreId = Utilities.ToNInt(reader["CentreId"]);
        input.SubCentreId = Utilities.ToNInt(reader["SubCentreId"]);
        input.PmsId = Utilities.ToNInt(reader["PmsId"]);
        // The profile type and key are copied as strings through Utilities.ToString.
        input.PmsProfileType = Utilities.ToString(reader["PmsProfileType"]);
        input.PmsProfileKey = Utilities.ToString(reader["PmsProfileKey"]);
      }
    #endregion

        #region PopulatePMSDistributionChannelList
        /// <summary>
        /// Populates PMSDistributionChannel list from reader
        /// </summary>
        /// <param name="list">List of records</param>
        /// <param name="reader">Date reader</param>
        public static void PopulatePMSDistributionChannelList(List<PMSDistributionChannel> list, IDataReader reader) {
            // Clearing first means a null reader and an empty result set both end with an empty
            // list, since the first call below returns null in either case.
            list.Clear();
            // Loops until the public single-record overload returns null: with two rows, the first
            // two calls return objects, the third finds Read false and returns null, and the list
            // ends with two entries.
            while (true) {
                PMSDistributionChannel input = PopulatePMSDistributionChannel(reader);
                // Null is the only exit, so the loop depends on that overload returning null once
                // the reader is exhausted.
                if (input == null) {
                    break;
                }
                list.Add(input);
            }
        }
        #endregion

        #endregion
        
    }

}
