/*
 * Turns IDataReader rows into forecast, profile and culture objects, and builds a three-level site
 * tree from flat site-structure rows. Most types follow one pattern. A public single-reader method
 * reads one row and returns a new object, or null when the reader is null or has no more rows. A
 * private overload copies columns into a given instance, and a list method clears the list and
 * keeps calling the single-reader method until it returns null. Each call moves the reader forward
 * one row, so the reader must sit before its first row and not be read elsewhere in between.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    public static partial class Factory
    {
        /// <summary>
        /// Fills an existing instance from the current row without reading. PopulateRecord runs
        /// first, so the RecordId assigned after it from SiteDemandLevelHistoryId is the one that
        /// stays.
        /// </summary>
        private static void PopulateSiteDemandLevelHistory(SiteDemandLevelHistory input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["SiteDemandLevelHistoryId"]);
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.Date = Utilities.ToDateTime(reader["Date"]);
            input.SiteDemandLevelId = Utilities.ToInt(reader["SiteDemandLevelId"]);
            input.Description = Utilities.ToString(reader["Description"]);
            // The old, new and recommended level ids go through ToNInt while their names go
            // through ToString, so each id and its name are read independently.
            input.OldDemandLevelId = Utilities.ToNInt(reader["OldDemandLevelId"]);
            input.OldDemandLevelName = Utilities.ToString(reader["OldDemandLevelName"]);
            input.NewDemandLevelId = Utilities.ToNInt(reader["NewDemandLevelId"]);
            input.NewDemandLevelName = Utilities.ToString(reader["NewDemandLevelName"]);
            input.UpdateStatus = Utilities.ToString(reader["UpdateStatus"]);
            input.RecommendedDemandLevelId = Utilities.ToNInt(reader["RecommendedDemandLevelId"]);
            input.RecommendedDemandLevelName = Utilities.ToString(reader["RecommendedDemandLevelName"]);
        }
        /// <summary>
        /// Loops on the one-reader overload until it returns null, so an empty result gives an
        /// empty list and any items the list held before are dropped.
        /// </summary>
        public static void PopulateSiteDemandLevelHistoryList(List<SiteDemandLevelHistory> list, IDataReader reader)
        {
            list.Clear();
            SiteDemandLevelHistory item;
            while ((item = PopulateSiteDemandLevelHistory(reader)) != null)
            {
                list.Add(item);
            }
        }
    
        /// <summary>
        /// Returns null both for a null reader and once Read finds no row, so callers looping on it
        /// stop at the end of the result set.
        /// </summary>
        public static Culture PopulateCulture(IDataReader reader)
        {
            Culture item = null;
            if ((reader != null) && reader.Read())
            {
                item = new Culture();
                PopulateCulture(item, reader);
            }
            return item;
        }
        /// <summary>
        /// The Culture id comes from LCID, and unlike the record types in this class no
        /// PopulateRecord call is made.
        /// </summary>
        private static void PopulateCulture(Culture input, IDataReader reader)
        {
            input.RecordId = Utilities.ToInt(reader["LCID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.EnglishName = Utilities.ToString(reader["EnglishName"]);
            input.NativeName = Utilities.ToString(reader["NativeName"]);
            input.LayoutLevel = Utilities.ToInt(reader["LayoutLevel"]);
        }
        /// <summary>
        /// A null reader leaves the list empty rather than throwing, since the first call returns
        /// null.
        /// </summary>
        public static void PopulateCultureList(List<Culture> list, IDataReader reader)
        {
            list.Clear();
            Culture item;
            while ((item = PopulateCulture(reader)) != null)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Same shape as PopulateCulture: one Read per call, and null at the end or for a null
        /// reader.
        /// </summary>
        public static CentreTypeGroupForecast PopulateCentreTypeGroupForecast(IDataReader reader)
        {
            CentreTypeGroupForecast item = null;
            if ((reader != null) && reader.Read())
            {
                item = new CentreTypeGroupForecast();
                PopulateCentreTypeGroupForecast(item, reader);
            }
            return item;
        }
        private static void PopulateCentreTypeGroupForecast(CentreTypeGroupForecast input, IDataReader reader)
        {
            // The chained assignment feeds the id column into both RecordId and
            // CentreTypeGroupForecastId, so the two start equal.
            input.RecordId = input.CentreTypeGroupForecastId = Utilities.ToInt(reader["CentreTypeGroupForecastID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.CentreTypeGroupId = Utilities.ToInt(reader["CentreTypeGroupID"]);
            input.DepartmentId = Utilities.ToInt(reader["DepartmentID"]);
            input.RosterCentreId = Utilities.ToNInt(reader["RosterCentreID"]);
            input.CentreId = Utilities.ToNInt(reader["CentreID"]);
            input.SubCentreId = Utilities.ToNInt(reader["SubCentreID"]);
            input.ForecastLevelId = Utilities.ToInt(reader["ForecastLevelID"]);
            input.Year = Utilities.ToInt(reader["Year"]);
            // Quantity and Spend use ToNDecimal here, whereas the DC room source below reads its
            // figures with ToDecimal.
            input.Quantity = Utilities.ToNDecimal(reader["Quantity"]);
            input.Spend = Utilities.ToNDecimal(reader["Spend"]);
            input.Name = Utilities.ToString(reader["Name"]);
            // The two status columns are read only when the result set has them. Readers from
            // queries that omit them still load, and the inflation status fields then keep
            // whatever value they already had.
            if (reader.ColumnExists("QuantityStatus")) {  input.InflationStatusQuantity = Utilities.ToInt(reader["QuantityStatus"]); }
            if (reader.ColumnExists("SpendStatus")) { input.InflationStatusSpend = Utilities.ToInt(reader["SpendStatus"]); }
        }
        public static void PopulateCentreTypeGroupForecastList(List<CentreTypeGroupForecast> list, IDataReader reader)
        {
            list.Clear();
            CentreTypeGroupForecast item;
            while ((item = PopulateCentreTypeGroupForecast(reader)) != null)
            {
                list.Add(item);
            }
        }
    
        public static SiteYearInflation PopulateSiteYearInflation(IDataReader reader)
        {
            SiteYearInflation item = null;
            if ((reader != null) && reader.Read())
            {
                item = new SiteYearInflation();
                PopulateSiteYearInflation(item, reader);
            }
            return item;
        }
        /// <summary>
        /// Takes RecordId from SiteYearInflationID after PopulateRecord, as the other record types
        /// here do.
        /// </summary>
        private static void PopulateSiteYearInflation(SiteYearInflation input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["SiteYearInflationID"]);
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.Year = Utilities.ToInt(reader["Year"]);
            input.UseInflation = Utilities.ToBool(reader["UseInflation"]);
        }
        public static void PopulateSiteYearInflationList(List<SiteYearInflation> list, IDataReader reader)
        {
            list.Clear();
            SiteYearInflation item;
            while ((item = PopulateSiteYearInflation(reader)) != null)
            {
                list.Add(item);
            }
        }

        public static RevenueStreamBrand PopulateRevenueStreamBrand(IDataReader reader)
        {
            RevenueStreamBrand item = null;
            if ((reader != null) && reader.Read())
            {
                item = new RevenueStreamBrand();
                PopulateRevenueStreamBrand(item, reader);
            }
            return item;
        }
        /// <summary>
        /// RosterCentre is read as text next to RosterCentreId, so the row needs both columns.
        /// </summary>
        private static void PopulateRevenueStreamBrand(RevenueStreamBrand input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["RevenueStreamBrandId"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationId"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            input.RosterCentre = Utilities.ToString(reader["RosterCentre"]);
            input.Brand = Utilities.ToString(reader["Brand"]);
        }
        public static void PopulateRevenueStreamBrandList(List<RevenueStreamBrand> list, IDataReader reader)
        {
            list.Clear();
            RevenueStreamBrand item;
            while ((item = PopulateRevenueStreamBrand(reader)) != null)
            {
                list.Add(item);
            }
        }

        
        public static RevenueStreamProfile PopulateRevenueStreamProfile(IDataReader reader)
        {
            RevenueStreamProfile item = null;
            if ((reader != null) && reader.Read())
            {
                item = new RevenueStreamProfile();
                PopulateRevenueStreamProfile(item, reader);
            }
            return item;
        }
        private static void PopulateRevenueStreamProfile(RevenueStreamProfile input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["RevenueStreamProfileId"]);
            input.OrganisationId = Utilities.ToInt(reader["OrganisationId"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreId"]);
            input.RosterCentre = Utilities.ToString(reader["RosterCentre"]);
            input.ProfileId = Utilities.ToInt(reader["ProfileId"]);
            input.ProfileName = Utilities.ToString(reader["ProfileName"]);
        }
        public static void PopulateRevenueStreamProfileList(List<RevenueStreamProfile> list, IDataReader reader)
        {
            list.Clear();
            RevenueStreamProfile item;
            while ((item = PopulateRevenueStreamProfile(reader)) != null)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Profile follows the same one-row pattern; its private overload runs PopulateRecord
        /// before overwriting RecordId from ProfileId.
        /// </summary>
        public static Profile PopulateProfile(IDataReader reader)
        {
            Profile item = null;
            if ((reader != null) && reader.Read())
            {
                item = new Profile();
                PopulateProfile(item, reader);
            }
            return item;
        }
        private static void PopulateProfile(Profile input, IDataReader reader)
        {
            PopulateRecord(input, reader);
            input.RecordId = Utilities.ToInt(reader["ProfileId"]);
            input.HistoricalId = Utilities.ToNInt(reader["HistoricalId"]);
            input.ParentProfileId = Utilities.ToNInt(reader["ParentProfileId"]);
            input.ProfileName = Utilities.ToString(reader["ProfileName"]);
            input.FirstName = Utilities.ToString(reader["FirstName"]);
            input.LastName = Utilities.ToString(reader["LastName"]);
        }
        public static void PopulateProfileList(List<Profile> list, IDataReader reader)
        {
            list.Clear();
            Profile item;
            while ((item = PopulateProfile(reader)) != null)
            {
                list.Add(item);
            }
        }
      
        /// <summary>
        /// Returns a DCRoomForecastInflation built from one row, or null at the end of the rows or
        /// for a null reader.
        /// </summary>
        public static DCRoomForecastInflation PopulateDCRoomForecastSource(IDataReader reader)
        {
            DCRoomForecastInflation item = null;
            if ((reader != null) && reader.Read())
            {
                item = new DCRoomForecastInflation();
                PopulateDCRoomForecastSource(item, reader);
            }
            return item;
        }
        /// <summary>
        /// No PopulateRecord call is made and no RecordId is set, so the object carries only these
        /// eight columns.
        /// </summary>
        private static void PopulateDCRoomForecastSource(DCRoomForecastInflation input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteID"]);
            input.RosterCentreId = Utilities.ToInt(reader["RosterCentreID"]);
            input.Name = Utilities.ToString(reader["Name"]);
            input.StartDate = Utilities.ToDateTime(reader["StartDate"]);
            input.EndDate = Utilities.ToDateTime(reader["EndDate"]);
            input.Quantity = Utilities.ToDecimal(reader["Quantity"]);
            input.CostPerItem = Utilities.ToDecimal(reader["CostPerItem"]);
            input.UserTotal = Utilities.ToDecimal(reader["UserTotal"]);
        }
        /// <summary>
        /// Clears the list first, so reusing one list for two result sets keeps only the second.
        /// </summary>
        public static void PopulateDCRoomForecastSourceList(List<DCRoomForecastInflation> list, IDataReader reader)
        {
            list.Clear();
            DCRoomForecastInflation item;
            while ((item = PopulateDCRoomForecastSource(reader)) != null)
            {
                list.Add(item);
            }
        }

        public static PersonNightsConfig PopulatePersonNightsConfig(IDataReader reader)
        {
            PersonNightsConfig item = null;
            if ((reader != null) && reader.Read())
            {
                item = new PersonNightsConfig();
                PopulatePersonNightsConfig(item, reader);
            }
            return item;
        }
        /// <summary>
        /// Each row carries a site, a month (number and name), a weekday (id and name) and two
        /// ratios; neither RecordId nor PopulateRecord is involved.
        /// </summary>
        private static void PopulatePersonNightsConfig(PersonNightsConfig input, IDataReader reader)
        {
            input.SiteId = Utilities.ToInt(reader["SiteId"]);
            input.MonthNumber = Utilities.ToInt(reader["MonthNumber"]);
            input.MonthName = Utilities.ToString(reader["MonthName"]);
            input.WeekdayId = Utilities.ToInt(reader["WeekdayId"]);
            input.Weekday = Utilities.ToString(reader["Weekday"]);
            input.Ratio = Utilities.ToNDecimal(reader["Ratio"]);
            input.RatioLast = Utilities.ToNDecimal(reader["RatioLast"]);
        }
        public static void PopulatePersonNightsConfigList(List<PersonNightsConfig> list, IDataReader reader)
        {
            list.Clear();
            PersonNightsConfig item;
            while ((item = PopulatePersonNightsConfig(reader)) != null)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Groups flat rows into roster centre, centre and sub-centre nodes at levels 3, 4 and 5,
        /// the values of SiteStructureLevel. Distinct on the anonymous types compares all their
        /// fields, so rows sharing a roster centre id and name give one node.
        /// </summary>
        public static List<SiteStructureItem> GetSiteStructureItemTreeList(List<SiteStructure> siteStructure)
        {
            // Rows (RC1,C10,S100), (RC1,C10,S101) and (RC1,C11,S102) give one roster centre
            // holding C10 with two sub-centres and C11 with one. Every row needs RosterCentreId,
            // CentreId and SubCentreId set, since .Value on a null one throws
            // InvalidOperationException. OrderBy is stable, so nodes with equal DisplayIndex keep
            // their first-appearance order.
            var list = siteStructure
                .Select(ssc => new { RosterCentreId = ssc.RosterCentreId.Value, RosterCentreName = ssc.RosterCentreName }).Distinct()
                .Select(rc => new SiteStructureItem
                    {
                        Id = rc.RosterCentreId,
                        DisplayName = rc.RosterCentreName,
                        SiteStructureLevelId = 3,
                        Children = siteStructure
                        .Select(ssc => new { RosterCentreId = ssc.RosterCentreId.Value, CentreId = ssc.CentreId.Value, CentreName = ssc.CentreName }).Distinct()
                        .Where(c => rc.RosterCentreId == c.RosterCentreId)
                        .Select(c => new SiteStructureItem
                            {
                                Id = c.CentreId,
                                DisplayName = c.CentreName,
                                SiteStructureLevelId = 4,
                                Children = siteStructure
                                .Where(sc => c.CentreId == sc.CentreId)
                                .Select(sc => new SiteStructureItem
                                    {
                                        Id = sc.SubCentreId.Value,
                                        DisplayName = sc.SubCentreName,
                                        SiteStructureLevelId = 5,
                                        Children = null
                                    })
                                .OrderBy(sc => sc.DisplayIndex).ToList()
                            })
                        .OrderBy(c => c.DisplayIndex).ToList()
                    }).OrderBy(c => c.DisplayIndex).ToList();

            return list;
        }
    }
}
