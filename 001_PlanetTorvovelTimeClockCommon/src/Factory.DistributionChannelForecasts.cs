/*
 * Turns rows from an open IDataReader into forecast and extra-info objects at five levels: a GM
 * level plus roster centre, centre, sub-centre and micro-centre levels. Each public method clears
 * the caller's list and reads rows until Read returns false. For each row it stamps the item with
 * the given site id, copies the row's own and parent identifying columns, then hands the item to
 * one of two private helpers that map the shared figures. PopulateDCForecastItem maps twelve
 * numbered periods of room count, rate, user total and date range, and PopulateDCExtraInfoItem
 * maps one date range plus Last and Budget figures. The GM method maps its twelve periods inline
 * rather than through the helper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        #region Populate Centre lists with their complete hierarchial information
        /// <summary>Populates Roster Centre List from database reader</summary>
        public static void PopulateDCForecastGMList(List<DCForecastGM> list, int siteID, IDataReader reader)
        {
            // The list is emptied in place rather than replaced, so the caller's own reference
            // ends up holding only this reader's rows. For example, a list holding 5 old items and
            // a reader with 3 rows ends with exactly 3 items, and a reader with no rows leaves it
            // empty.
            list.Clear();

            // Now, iterate through the data in the data reader to populate the list of roster centres
            while (reader.Read())
            {
                // A fresh object is built for each row and appended at the end of the loop, so
                // list order follows the order in which the reader returns rows.
                DCForecastGM DCForecastGM = new DCForecastGM();
                // The site id comes from the argument, not from a column, so every item produced
                // by one call carries the same site.
                DCForecastGM.SiteId = siteID;
                // The GM row uses the column names RosterCentreID, Name, DisplayIndex and
                // IsBalance rather than the RC-prefixed names the other methods read. Indexing a
                // reader by a name the result set lacks throws IndexOutOfRangeException, so the
                // query must return every name read here.
                DCForecastGM.RosterCentreId = Utilities.ToInt(reader["RosterCentreID"]);
                DCForecastGM.Name = Utilities.ToString(reader["Name"]);
                DCForecastGM.DisplayIndex = Utilities.ToInt(reader["DisplayIndex"]);
                DCForecastGM.IsBalance = Utilities.ToBool(reader["IsBalance"]);

                // Each period is five columns sharing a suffix from 1 to 12. Room counts are
                // passed 0 as the second argument to ToRoundNDecimal, while rates and user totals
                // are passed 3; the shared helper uses the same split.
                DCForecastGM.NbrRoom1 = Utilities.ToRoundNDecimal(reader["NbrRoom1"], 0);
                DCForecastGM.Rate1 = Utilities.ToRoundNDecimal(reader["Rate1"], 3);
                DCForecastGM.UserTotal1 = Utilities.ToRoundNDecimal(reader["UserTotal1"], 3);
                // Dates for each period go through Utilities.ToDateTime, as in the shared helper.
                DCForecastGM.StartDate1 = Utilities.ToDateTime(reader["StartDate1"]);
                DCForecastGM.EndDate1 = Utilities.ToDateTime(reader["EndDate1"]);

                // Periods 2 to 12 repeat the period 1 mapping with only the suffix changing. This
                // block matches PopulateDCForecastItem field for field, so adding or renaming a
                // period column means editing both places.
                DCForecastGM.NbrRoom2 = Utilities.ToRoundNDecimal(reader["NbrRoom2"], 0);
                DCForecastGM.Rate2 = Utilities.ToRoundNDecimal(reader["Rate2"], 3);
                DCForecastGM.UserTotal2 = Utilities.ToRoundNDecimal(reader["UserTotal2"], 3);
                DCForecastGM.StartDate2 = Utilities.ToDateTime(reader["StartDate2"]);
                DCForecastGM.EndDate2 = Utilities.ToDateTime(reader["EndDate2"]);

                DCForecastGM.NbrRoom3 = Utilities.ToRoundNDecimal(reader["NbrRoom3"], 0);
                DCForecastGM.Rate3 = Utilities.ToRoundNDecimal(reader["Rate3"], 3);
                DCForecastGM.UserTotal3 = Utilities.ToRoundNDecimal(reader["UserTotal3"], 3);
                DCForecastGM.StartDate3 = Utilities.ToDateTime(reader["StartDate3"]);
                DCForecastGM.EndDate3 = Utilities.ToDateTime(reader["EndDate3"]);

                DCForecastGM.NbrRoom4 = Utilities.ToRoundNDecimal(reader["NbrRoom4"], 0);
                DCForecastGM.Rate4 = Utilities.ToRoundNDecimal(reader["Rate4"], 3);
                DCForecastGM.UserTotal4 = Utilities.ToRoundNDecimal(reader["UserTotal4"], 3);
                DCForecastGM.StartDate4 = Utilities.ToDateTime(reader["StartDate4"]);
                DCForecastGM.EndDate4 = Utilities.ToDateTime(reader["EndDate4"]);

                DCForecastGM.NbrRoom5 = Utilities.ToRoundNDecimal(reader["NbrRoom5"], 0);
                DCForecastGM.Rate5 = Utilities.ToRoundNDecimal(reader["Rate5"], 3);
                DCForecastGM.UserTotal5 = Utilities.ToRoundNDecimal(reader["UserTotal5"], 3);
                DCForecastGM.StartDate5 = Utilities.ToDateTime(reader["StartDate5"]);
                DCForecastGM.EndDate5 = Utilities.ToDateTime(reader["EndDate5"]);

                DCForecastGM.NbrRoom6 = Utilities.ToRoundNDecimal(reader["NbrRoom6"], 0);
                DCForecastGM.Rate6 = Utilities.ToRoundNDecimal(reader["Rate6"], 3);
                DCForecastGM.UserTotal6 = Utilities.ToRoundNDecimal(reader["UserTotal6"], 3);
                DCForecastGM.StartDate6 = Utilities.ToDateTime(reader["StartDate6"]);
                DCForecastGM.EndDate6 = Utilities.ToDateTime(reader["EndDate6"]);

                DCForecastGM.NbrRoom7 = Utilities.ToRoundNDecimal(reader["NbrRoom7"], 0);
                DCForecastGM.Rate7 = Utilities.ToRoundNDecimal(reader["Rate7"], 3);
                DCForecastGM.UserTotal7 = Utilities.ToRoundNDecimal(reader["UserTotal7"], 3);
                DCForecastGM.StartDate7 = Utilities.ToDateTime(reader["StartDate7"]);
                DCForecastGM.EndDate7 = Utilities.ToDateTime(reader["EndDate7"]);

                DCForecastGM.NbrRoom8 = Utilities.ToRoundNDecimal(reader["NbrRoom8"], 0);
                DCForecastGM.Rate8 = Utilities.ToRoundNDecimal(reader["Rate8"], 3);
                DCForecastGM.UserTotal8 = Utilities.ToRoundNDecimal(reader["UserTotal8"], 3);
                DCForecastGM.StartDate8 = Utilities.ToDateTime(reader["StartDate8"]);
                DCForecastGM.EndDate8 = Utilities.ToDateTime(reader["EndDate8"]);

                DCForecastGM.NbrRoom9 = Utilities.ToRoundNDecimal(reader["NbrRoom9"], 0);
                DCForecastGM.Rate9 = Utilities.ToRoundNDecimal(reader["Rate9"], 3);
                DCForecastGM.UserTotal9 = Utilities.ToRoundNDecimal(reader["UserTotal9"], 3);
                DCForecastGM.StartDate9 = Utilities.ToDateTime(reader["StartDate9"]);
                DCForecastGM.EndDate9 = Utilities.ToDateTime(reader["EndDate9"]);

                DCForecastGM.NbrRoom10 = Utilities.ToRoundNDecimal(reader["NbrRoom10"], 0);
                DCForecastGM.Rate10 = Utilities.ToRoundNDecimal(reader["Rate10"], 3);
                DCForecastGM.UserTotal10 = Utilities.ToRoundNDecimal(reader["UserTotal10"], 3);
                DCForecastGM.StartDate10 = Utilities.ToDateTime(reader["StartDate10"]);
                DCForecastGM.EndDate10 = Utilities.ToDateTime(reader["EndDate10"]);

                DCForecastGM.NbrRoom11 = Utilities.ToRoundNDecimal(reader["NbrRoom11"], 0);
                DCForecastGM.Rate11 = Utilities.ToRoundNDecimal(reader["Rate11"], 3);
                DCForecastGM.UserTotal11 = Utilities.ToRoundNDecimal(reader["UserTotal11"], 3);
                DCForecastGM.StartDate11 = Utilities.ToDateTime(reader["StartDate11"]);
                DCForecastGM.EndDate11 = Utilities.ToDateTime(reader["EndDate11"]);

                DCForecastGM.NbrRoom12 = Utilities.ToRoundNDecimal(reader["NbrRoom12"], 0);
                DCForecastGM.Rate12 = Utilities.ToRoundNDecimal(reader["Rate12"], 3);
                DCForecastGM.UserTotal12 = Utilities.ToRoundNDecimal(reader["UserTotal12"], 3);
                DCForecastGM.StartDate12 = Utilities.ToDateTime(reader["StartDate12"]);
                DCForecastGM.EndDate12 = Utilities.ToDateTime(reader["EndDate12"]);
                // The item is added only after all sixty period fields are set. If a column read
                // throws midway, the half-filled item is never added, though items from earlier
                // rows stay in the list.
                list.Add(DCForecastGM);
            }
        }

        /// <summary>Populates Roster Centre List from database reader</summary>
        public static void PopulateDCForecastRosterCentreList(List<DCForecastRC> list, int siteID, IDataReader reader)
        {
            // Same clear-then-fill contract as the GM method: the caller's list is reused, never
            // reallocated, and ends with one item per row read.
            list.Clear();

            // Now, iterate through the data in the data reader to populate the list of roster centres
            while (reader.Read())
            {
                DCForecastRC c = new DCForecastRC();
                c.SiteId = siteID;
                // Roster centre rows carry only their own identifying columns: RCID, RCName,
                // RCDisplayIndex and RCIsBalance. The centre level reuses these RC-prefixed names
                // for its parent.
                c.RCId = Utilities.ToInt(reader["RCID"]);
                c.RCName = Utilities.ToString(reader["RCName"]);
                c.RCDisplayIndex = Utilities.ToInt(reader["RCDisplayIndex"]);
                c.RCIsBalance = Utilities.ToBool(reader["RCIsBalance"]);
                // The helper fills the twelve periods from the current row, so it must run before
                // the next Read advances the reader. Passing c compiles only because DCForecastRC
                // converts to DCForecast.
                PopulateDCForecastItem(c, reader);
                list.Add(c);
            }
        }
        
        /// <summary>Populates Roster Centre List from database reader</summary>
        public static void PopulateDCExtraInfoRosterCentreList(List<DCExtraInfoRC> list, int siteID, IDataReader reader)
        {
            // Extra-info counterpart of the roster centre list: it reads the same identifying
            // columns, but its figures come from PopulateDCExtraInfoItem.
            list.Clear();

            // Now, iterate through the data in the data reader to populate the list of roster centres
            while (reader.Read())
            {
                DCExtraInfoRC c = new DCExtraInfoRC();
                c.SiteId = siteID;
                c.RCId = Utilities.ToInt(reader["RCID"]);
                c.RCName = Utilities.ToString(reader["RCName"]);
                c.RCDisplayIndex = Utilities.ToInt(reader["RCDisplayIndex"]);
                c.RCIsBalance = Utilities.ToBool(reader["RCIsBalance"]);
                // Fills the single date range and the Last and Budget figures from this row. The
                // twelve numbered period columns are not read, so the extra-info query need not
                // return them.
                PopulateDCExtraInfoItem(c, reader);
                list.Add(c);
            }
        }
        
        /// <summary>Populates Rosecentre with subordinates from database reader</summary>
        public static void PopulateDCForecastCentreList(List<DCForecastCentre> list, int siteID, IDataReader reader)
        {
            // Centre rows hold two levels, the parent roster centre columns followed by the
            // centre's own. This lets one flat result set describe both levels without a separate
            // lookup.
            list.Clear();

            // Now, iterate through the data in the data reader to populate the list of centres
            while (reader.Read())
            {
                DCForecastCentre c = new DCForecastCentre();
                c.SiteId = siteID;
                c.RCId = Utilities.ToInt(reader["RCID"]);
                c.RCName = Utilities.ToString(reader["RCName"]);
                c.RCDisplayIndex = Utilities.ToInt(reader["RCDisplayIndex"]);
                c.RCIsBalance = Utilities.ToBool(reader["RCIsBalance"]);

                // The centre's own id, name, display index and balance flag use the Centre prefix.
                // Rows for different centres under one roster centre repeat the same RC values.
                c.CentreId = Utilities.ToInt(reader["CentreID"]);
                c.CentreName = Utilities.ToString(reader["CentreName"]);
                c.CentreDisplayIndex = Utilities.ToInt(reader["CentreDisplayIndex"]);
                c.CentreIsBalance = Utilities.ToBool(reader["CentreIsBalance"]);
                // The period mapping runs after both identity levels are set. Order among these
                // assignments does not matter, since they all read columns of the same current
                // row.
                PopulateDCForecastItem(c, reader);
                list.Add(c);
            }
        }

        /// <summary>Populates Rosecentre with subordinates from database reader</summary>
        public static void PopulateDCExtraInfoCentreList(List<DCExtraInfoCentre> list, int siteID, IDataReader reader)
        {
            // Mirror of PopulateDCForecastCentreList with the same two identity levels, differing
            // only in the item type and the figures helper.
            list.Clear();

            // Now, iterate through the data in the data reader to populate the list of centres
            while (reader.Read())
            {
                DCExtraInfoCentre c = new DCExtraInfoCentre();
                c.SiteId = siteID;
                c.RCId = Utilities.ToInt(reader["RCID"]);
                c.RCName = Utilities.ToString(reader["RCName"]);
                c.RCDisplayIndex = Utilities.ToInt(reader["RCDisplayIndex"]);
                c.RCIsBalance = Utilities.ToBool(reader["RCIsBalance"]);

                c.CentreId = Utilities.ToInt(reader["CentreID"]);
                c.CentreName = Utilities.ToString(reader["CentreName"]);
                c.CentreDisplayIndex = Utilities.ToInt(reader["CentreDisplayIndex"]);
                c.CentreIsBalance = Utilities.ToBool(reader["CentreIsBalance"]);
                // Extra-info figures replace the twelve periods here; the item must convert to
                // DCExtraInfo for this call to compile.
                PopulateDCExtraInfoItem(c, reader);
                list.Add(c);
            }
        }

        /// <summary>
        /// Maps the twelve numbered periods for the RC, centre, SC and MC levels; the GM level
        /// repeats this mapping inline. It reads only the current row and never calls Read, so the
        /// caller controls row movement. Each period N reads NbrRoomN, RateN, UserTotalN,
        /// StartDateN and EndDateN, sixty columns in all.
        /// </summary>
        private static void PopulateDCForecastItem(DCForecast item, IDataReader reader)
        {
            // Room counts are passed 0 as the digits argument, while rate and user total are
            // passed 3. Keep this split in line with the inline GM mapping.
            item.NbrRoom1 = Utilities.ToRoundNDecimal(reader["NbrRoom1"], 0);
            item.Rate1 = Utilities.ToRoundNDecimal(reader["Rate1"], 3);
            item.UserTotal1 = Utilities.ToRoundNDecimal(reader["UserTotal1"], 3);
            // Start and end dates are converted independently; nothing here checks that a period's
            // start comes before its end.
            item.StartDate1 = Utilities.ToDateTime(reader["StartDate1"]);
            item.EndDate1 = Utilities.ToDateTime(reader["EndDate1"]);

            // Periods 2 through 11 follow the same five-column pattern with only the suffix
            // changing.
            item.NbrRoom2 = Utilities.ToRoundNDecimal(reader["NbrRoom2"], 0);
            item.Rate2 = Utilities.ToRoundNDecimal(reader["Rate2"], 3);
            item.UserTotal2 = Utilities.ToRoundNDecimal(reader["UserTotal2"], 3);
            item.StartDate2 = Utilities.ToDateTime(reader["StartDate2"]);
            item.EndDate2 = Utilities.ToDateTime(reader["EndDate2"]);

            item.NbrRoom3 = Utilities.ToRoundNDecimal(reader["NbrRoom3"], 0);
            item.Rate3 = Utilities.ToRoundNDecimal(reader["Rate3"], 3);
            item.UserTotal3 = Utilities.ToRoundNDecimal(reader["UserTotal3"], 3);
            item.StartDate3 = Utilities.ToDateTime(reader["StartDate3"]);
            item.EndDate3 = Utilities.ToDateTime(reader["EndDate3"]);

            item.NbrRoom4 = Utilities.ToRoundNDecimal(reader["NbrRoom4"], 0);
            item.Rate4 = Utilities.ToRoundNDecimal(reader["Rate4"], 3);
            item.UserTotal4 = Utilities.ToRoundNDecimal(reader["UserTotal4"], 3);
            item.StartDate4 = Utilities.ToDateTime(reader["StartDate4"]);
            item.EndDate4 = Utilities.ToDateTime(reader["EndDate4"]);

            item.NbrRoom5 = Utilities.ToRoundNDecimal(reader["NbrRoom5"], 0);
            item.Rate5 = Utilities.ToRoundNDecimal(reader["Rate5"], 3);
            item.UserTotal5 = Utilities.ToRoundNDecimal(reader["UserTotal5"], 3);
            item.StartDate5 = Utilities.ToDateTime(reader["StartDate5"]);
            item.EndDate5 = Utilities.ToDateTime(reader["EndDate5"]);

            item.NbrRoom6 = Utilities.ToRoundNDecimal(reader["NbrRoom6"], 0);
            item.Rate6 = Utilities.ToRoundNDecimal(reader["Rate6"], 3);
            item.UserTotal6 = Utilities.ToRoundNDecimal(reader["UserTotal6"], 3);
            item.StartDate6 = Utilities.ToDateTime(reader["StartDate6"]);
            item.EndDate6 = Utilities.ToDateTime(reader["EndDate6"]);

            item.NbrRoom7 = Utilities.ToRoundNDecimal(reader["NbrRoom7"], 0);
            item.Rate7 = Utilities.ToRoundNDecimal(reader["Rate7"], 3);
            item.UserTotal7 = Utilities.ToRoundNDecimal(reader["UserTotal7"], 3);
            item.StartDate7 = Utilities.ToDateTime(reader["StartDate7"]);
            item.EndDate7 = Utilities.ToDateTime(reader["EndDate7"]);

            item.NbrRoom8 = Utilities.ToRoundNDecimal(reader["NbrRoom8"], 0);
            item.Rate8 = Utilities.ToRoundNDecimal(reader["Rate8"], 3);
            item.UserTotal8 = Utilities.ToRoundNDecimal(reader["UserTotal8"], 3);
            item.StartDate8 = Utilities.ToDateTime(reader["StartDate8"]);
            item.EndDate8 = Utilities.ToDateTime(reader["EndDate8"]);

            item.NbrRoom9 = Utilities.ToRoundNDecimal(reader["NbrRoom9"], 0);
            item.Rate9 = Utilities.ToRoundNDecimal(reader["Rate9"], 3);
            item.UserTotal9 = Utilities.ToRoundNDecimal(reader["UserTotal9"], 3);
            item.StartDate9 = Utilities.ToDateTime(reader["StartDate9"]);
            item.EndDate9 = Utilities.ToDateTime(reader["EndDate9"]);

            item.NbrRoom10 = Utilities.ToRoundNDecimal(reader["NbrRoom10"], 0);
            item.Rate10 = Utilities.ToRoundNDecimal(reader["Rate10"], 3);
            item.UserTotal10 = Utilities.ToRoundNDecimal(reader["UserTotal10"], 3);
            item.StartDate10 = Utilities.ToDateTime(reader["StartDate10"]);
            item.EndDate10 = Utilities.ToDateTime(reader["EndDate10"]);

            item.NbrRoom11 = Utilities.ToRoundNDecimal(reader["NbrRoom11"], 0);
            item.Rate11 = Utilities.ToRoundNDecimal(reader["Rate11"], 3);
            item.UserTotal11 = Utilities.ToRoundNDecimal(reader["UserTotal11"], 3);
            item.StartDate11 = Utilities.ToDateTime(reader["StartDate11"]);
            item.EndDate11 = Utilities.ToDateTime(reader["EndDate11"]);

            // Period 12 is the last one read, so a thirteenth period would need lines both here
            // and in the GM method.
            item.NbrRoom12 = Utilities.ToRoundNDecimal(reader["NbrRoom12"], 0);
            item.Rate12 = Utilities.ToRoundNDecimal(reader["Rate12"], 3);
            item.UserTotal12 = Utilities.ToRoundNDecimal(reader["UserTotal12"], 3);
            item.StartDate12 = Utilities.ToDateTime(reader["StartDate12"]);
            item.EndDate12 = Utilities.ToDateTime(reader["EndDate12"]);
        }

        /// <summary>
        /// Maps the figures shared by every extra-info level: one date range and two sets of room
        /// count, rate and user total, suffixed Last and Budget. Like the forecast helper, it reads
        /// only the current row and leaves row movement to the caller.
        /// </summary>
        private static void PopulateDCExtraInfoItem(DCExtraInfo item, IDataReader reader)
        {
            // Unlike the forecast items, extra info reads a single unnumbered StartDate and
            // EndDate pair rather than one pair per period.
            item.StartDate = Utilities.ToDateTime(reader["StartDate"]);
            item.EndDate = Utilities.ToDateTime(reader["EndDate"]);

            // Last figures use the same digit arguments as the forecast periods: 0 for the room
            // count and 3 for rate and user total.
            item.NbrRoomLast = Utilities.ToRoundNDecimal(reader["NbrRoomLast"], 0);
            item.RateLast = Utilities.ToRoundNDecimal(reader["RateLast"], 3);
            item.UserTotalLast = Utilities.ToRoundNDecimal(reader["UserTotalLast"], 3);

            // Budget figures repeat the same pattern and digit arguments with the Budget suffix.
            item.NbrRoomBudget = Utilities.ToRoundNDecimal(reader["NbrRoomBudget"], 0);
            item.RateBudget = Utilities.ToRoundNDecimal(reader["RateBudget"], 3);
            item.UserTotalBudget = Utilities.ToRoundNDecimal(reader["UserTotalBudget"], 3);
        }

        /// <summary>Populates sub-centre list with subordinates from database reader</summary>
        public static void PopulateDCForecastSubCentreList(List<DCForecastSC> list, int siteID, IDataReader reader)
        {
            // Sub-centre rows carry the parent centre columns and their own SC columns. Roster
            // centre columns are not read at this level, so this query need not return them.
            list.Clear();
            
            // Now, iterate through the data in the data reader to populate the list of centres
            while (reader.Read())
            {
                DCForecastSC c = new DCForecastSC();
                c.SiteId = siteID;

                // The parent centre identity is read with the same column names the centre-level
                // methods use for a row's own centre.
                c.CentreId = Utilities.ToInt(reader["CentreID"]);
                c.CentreName = Utilities.ToString(reader["CentreName"]);
                c.CentreDisplayIndex = Utilities.ToInt(reader["CentreDisplayIndex"]);
                c.CentreIsBalance = Utilities.ToBool(reader["CentreIsBalance"]);

                // The sub-centre's own identity uses the SC prefix. The micro-centre methods read
                // these same SC names as the parent columns of their rows.
                c.SCId = Utilities.ToInt(reader["SCID"]);
                c.SCName = Utilities.ToString(reader["SCName"]);
                c.SCDisplayIndex = Utilities.ToInt(reader["SCDisplayIndex"]);
                c.SCIsBalance = Utilities.ToBool(reader["SCIsBalance"]);
                // Same twelve-period mapping as the roster centre and centre levels, read from
                // this row before the loop advances.
                PopulateDCForecastItem(c, reader);
                list.Add(c);
            }
        }

        /// <summary>Populates subcentre with subordinates from database reader</summary>
        public static void PopulateDCExtraInfoSubCentreList(List<DCExtraInfoSC> list, int siteID, IDataReader reader)
        {
            // Extra-info mirror of the sub-centre list, with the same clear-then-fill contract and
            // the same Centre and SC columns.
            list.Clear();

            // Now, iterate through the data in the data reader to populate the list of centres
            while (reader.Read())
            {
                DCExtraInfoSC c = new DCExtraInfoSC();
                c.SiteId = siteID;

                c.CentreId = Utilities.ToInt(reader["CentreID"]);
                c.CentreName = Utilities.ToString(reader["CentreName"]);
                c.CentreDisplayIndex = Utilities.ToInt(reader["CentreDisplayIndex"]);
                c.CentreIsBalance = Utilities.ToBool(reader["CentreIsBalance"]);

                c.SCId = Utilities.ToInt(reader["SCID"]);
                c.SCName = Utilities.ToString(reader["SCName"]);
                c.SCDisplayIndex = Utilities.ToInt(reader["SCDisplayIndex"]);
                c.SCIsBalance = Utilities.ToBool(reader["SCIsBalance"]);
                // Only the date range and the Last and Budget figures are read for the sub-centre
                // here.
                PopulateDCExtraInfoItem(c, reader);
                list.Add(c);
            }
        }

        /// <summary>Populates sub-centre list with microcentres from database reader</summary>
        public static void PopulateDCForecastMicroCentreList(List<DCForecastMC> list, int siteID, IDataReader reader)
        {
            // Micro-centre rows carry the parent sub-centre columns and the micro-centre's own
            // columns. Centre and roster centre columns are not read at this level.
            list.Clear();

            // Now, iterate through the data in the data reader to populate the list of centres
            while (reader.Read())
            {
                DCForecastMC c = new DCForecastMC();
                c.SiteId = siteID;

                c.SCId = Utilities.ToInt(reader["SCID"]);
                c.SCName = Utilities.ToString(reader["SCName"]);
                c.SCDisplayIndex = Utilities.ToInt(reader["SCDisplayIndex"]);
                c.SCIsBalance = Utilities.ToBool(reader["SCIsBalance"]);

                // The micro-centre level reads id, name and display index but no balance flag;
                // here IsBalance is read only for the parent sub-centre.
                c.MCId = Utilities.ToInt(reader["MCID"]);
                c.MCName = Utilities.ToString(reader["MCName"]);
                c.MCDisplayIndex = Utilities.ToInt(reader["MCDisplayIndex"]);
                // Same twelve-period mapping as every other forecast level apart from GM.
                PopulateDCForecastItem(c, reader);
                list.Add(c);
            }
        }

        /// <summary>Populates sub-centre list with microcentres from database reader</summary>
        public static void PopulateDCExtraInfoMicroCentreList(List<DCExtraInfoMC> list, int siteID, IDataReader reader)
        {
            // Extra-info mirror of the micro-centre list, reading the same SC and MC identifying
            // columns.
            list.Clear();

            // Now, iterate through the data in the data reader to populate the list of centres
            while (reader.Read())
            {
                DCExtraInfoMC c = new DCExtraInfoMC();
                c.SiteId = siteID;

                c.SCId = Utilities.ToInt(reader["SCID"]);
                c.SCName = Utilities.ToString(reader["SCName"]);
                c.SCDisplayIndex = Utilities.ToInt(reader["SCDisplayIndex"]);
                c.SCIsBalance = Utilities.ToBool(reader["SCIsBalance"]);

                // As in the forecast version, the micro-centre's own columns include no balance
                // flag.
                c.MCId = Utilities.ToInt(reader["MCID"]);
                c.MCName = Utilities.ToString(reader["MCName"]);
                c.MCDisplayIndex = Utilities.ToInt(reader["MCDisplayIndex"]);
                // The extra-info helper completes the item from the current row before it is
                // appended and the loop calls Read again.
                PopulateDCExtraInfoItem(c, reader);
                list.Add(c);
            }
        }
        #endregion
    }
}
