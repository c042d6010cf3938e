/*
 * Static business-layer methods for the sales planner's distribution-channel data. Each method
 * creates its own DataLayer and passes its arguments through, so calls share no state. Centres,
 * sub-centres and micro-centres read from the data layer are wrapped as
 * DistributionChannelDataItem tree nodes, and sub-centres carry their micro-centres as children.
 * Sales-variance rows come back with a "Total" row after each run of one department. Gross-margin
 * forecast rows are marked read-only where they must not be edited, can be merged with sales-entry
 * rows, and are sorted by display index.
 */
namespace Planet.Torvovel.TimeClock.Business
{
	#region using statements

	using System;
	using System.Collections.Generic;
    using System.ComponentModel;
	using System.Linq;
	
	using  Planet.Torvovel.TimeClock.Data;
	using Common= Planet.Torvovel.TimeClock.Common;

	#endregion

	/// <summary>
	/// The methods of BudgetMethods (SalesPlanner) class.
	/// </summary>
	public partial class BudgetMethods
	{	
        #region PMSDistributionChannel

        /// <summary>
        /// Passes every filter straight to the data layer. Each argument is nullable, and the data
        /// layer decides how a null filter is treated.
        /// </summary>
        public static List<Common.PMSDistributionChannel> ListPMSDistributionChannel(int? pmsDistributionChannelId, int? siteId, int? centreId, int? subCentreId, int? pmsId)
        {
            DataLayer dataLayer = new DataLayer();
            List<Common.PMSDistributionChannel> recordCollection = dataLayer.ListPMSDistributionChannel(pmsDistributionChannelId, siteId, centreId, subCentreId, pmsId);
            
            return recordCollection;
        }

        /// <summary>
        /// Looks up the channel mapped to a site and an optional centre or sub-centre, with the
        /// channel id and PMS id filters left null. It returns the first record the data layer
        /// yields, or null when none match, so further matches are silently ignored.
        /// </summary>
        public static Common.PMSDistributionChannel GetPMSDistributionChannelByMapObject(int siteId, int? centreId, int? subCentreId)
        {
            DataLayer dataLayer = new DataLayer();
            List<Common.PMSDistributionChannel> recordCollection = dataLayer.ListPMSDistributionChannel(null, siteId, centreId, subCentreId, null);
            if (recordCollection.Count > 0 )
                return recordCollection[0];
            return null;
        }       

        /// <summary>
        /// Save a record in the PMSDistributionChannel table.
        /// </summary>
        /// <param name="record">The record in the PMSDistributionChannel table to save.</param>
        /// <param name="currentUser">The login name of the current application user.</param>
        /// <returns>Return PMSDistributionChannelId</returns>
        public static int? SavePMSDistributionChannel(Common.PMSDistributionChannel record, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.SaveRecord(record, currentUser);

            // SaveRecord is expected to fill NullableRecordId on the record passed in. If it is
            // still null afterwards, the method returns null instead of an id.
            if (record.NullableRecordId == null)
                return null;

            return (int)record.NullableRecordId;
        }

        /// <summary>
        /// Saves each record in list order, each with its own DataLayer instance. An empty list
        /// saves nothing, and a null list throws NullReferenceException at the foreach.
        /// </summary>
        public static void SavePMSDistributionChannels(List<Common.PMSDistributionChannel> records, string currentUser)
        {
            foreach (Common.PMSDistributionChannel record in records)
            {
                DataLayer dataLayer = new DataLayer();
                dataLayer.SaveRecord(record, currentUser);
            }
        }

        /// <summary>
        /// Delete a record in the PMSDistributionChannel table.
        /// </summary>
        /// <param name="record">The record in the PMSDistributionChannel table to delete.</param>
        public static void DeletePMSDistributionChannel(Common.PMSDistributionChannel record)
        {
            // Deletion goes through General.DeleteRecord rather than the DataLayer used by the
            // save methods, and no current user is passed.
            General.DeleteRecord(record);
        }

        /// <summary>
        /// Deletes each record in list order by the same path as the single-record overload. An
        /// empty list does nothing.
        /// </summary>
        public static void DeletePMSDistributionChannel(List<Common.PMSDistributionChannel> records)
        {
            foreach (Common.PMSDistributionChannel record in records)
            {
                General.DeleteRecord(record);
            }
        }

        /// <summary>
        /// Hands the id and user name to the data layer, which decides what else is removed along
        /// with the sub-centre.
        /// </summary>
        public static void DeleteSubCentre(int subCentreId, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.DeleteSubCentre(subCentreId, currentUser);
        }

        /// <summary>
        /// Same pattern as DeleteSubCentre, one level up the hierarchy.
        /// </summary>
        public static void DeleteCentre(int centreId, string currentUser)
        {
            DataLayer dataLayer = new DataLayer();
            dataLayer.DeleteCentre(centreId, currentUser);
        }

        /// <summary>
        /// Returns the company divisions exactly as the data layer lists them, with no filtering or
        /// sorting here.
        /// </summary>
        public static List<Common.CompanyDivisionItem> ListCompanyDivision()
        {
            DataLayer dataLayer = new DataLayer();
            List<Common.CompanyDivisionItem> recordCollection = dataLayer.ListCompanyDivision();
                       
            return recordCollection;
        }
              
        /// <summary>
        /// Only nodes whose NodeType is MicroCentre get MappingNodeInfo, looked up by the node's Id
        /// through a new DataLayer per node. Other nodes are left untouched, and Children lists are
        /// not walked.
        /// </summary>
        private static void PopulateMappingNodeInfo(List<Common.DistributionChannelDataItem> list)
        {
            foreach (Common.DistributionChannelDataItem item in list)
            {
                if (item.NodeType == Common.DataItemType.MicroCentre)
                {
                    item.MappingNodeInfo = new DataLayer().GetMicroCentrePmsProfile(null, item.Id, null);
                }
            }
        }

        /// <summary>
        /// Centres whose parent is the given roster centre are wrapped as tree items. No children
        /// or mapping info are added here.
        /// </summary>
        public static List<Common.DistributionChannelDataItem> ListDCCentreByRosterCentreId(int rosterCentreId)
        {
            //get Centres in DC mode (ParentId = RosterCentreId).
            List<Common.Centre> centreCollection = new DataLayer().ListCentre(rosterCentreId);

            List<Common.DistributionChannelDataItem> retCollection = Common.DistributionChannelDataItem.GetCollection(centreCollection);

            return retCollection;
        }

        public static List<Common.DistributionChannelDataItem> ListDCSubCentreByCentreId(int centreId)
        {
            //get SubCentre(in DC mode)(ParentId = CentreId).
            List<Common.SubCentre> subCentreCollection = new DataLayer().ListDCSubCentreByCentreId(centreId);

            List<Common.DistributionChannelDataItem> collection = Common.DistributionChannelDataItem.GetCollection(subCentreCollection);
            // This runs before the micro-centres are attached below, so it examines only the
            // sub-centre items at the top level of this list.
            PopulateMappingNodeInfo(collection);
            //For each dcItem(SubCentre in DC mode), get MicroCentres (ParentId=SubCentreId) 
            foreach (Common.DistributionChannelDataItem dcItem in collection)
            {
                // Issues one ListMicroCentre query per sub-centre, so a centre with 5 sub-centres
                // costs 1 + 5 data-layer reads. The micro-centre items are appended to each
                // sub-centre's existing Children list, which must not be null.
                List<Common.MicroCentre> mCCollection = new DataLayer().ListMicroCentre(null, dcItem.Id, null);
                var dcMCItems = Common.DistributionChannelDataItem.GetCollection(mCCollection);
                dcItem.Children.AddRange(dcMCItems);
            }
            
            return collection;
        }
            
        
        /// <summary>
        /// Initiates a new instance of SubCentre class by DCTree item.
        /// </summary>
        private static Common.SubCentre NewSubCentre(Common.DistributionChannelDataItem node)
        {
            // Builds an unsaved sub-centre from a tree node. The node's ParentId becomes CentreId,
            // its DisplayName fills both Name and Description, and both account codes start empty.
            Common.SubCentre subCentre = new Common.SubCentre()
            {                                       
                CentreId = node.ParentId,
                Name = node.DisplayName,
                Description = node.DisplayName,
                AccountCode = string.Empty,
                AccountCode2 = string.Empty,
     
                //All NEW Added SubCentres from DC are DEFAULT to MCs
                DisplayIndex = 1,
                IsLegacy = false,
            };
            
            return subCentre;
        }
       
        
        /// <summary>
        /// Initiates a new instance of MicroCentre class.
        /// </summary>
        private static Common.MicroCentre NewMicroCentre(Common.DistributionChannelDataItem node)
        {
            // Uses the same mapping as NewSubCentre one level down. The node's ParentId becomes
            // SubCentreId, and the single account code starts empty.
            Common.MicroCentre microCentre = new Common.MicroCentre()
            {                               
                SubCentreId = node.ParentId,
                Name = node.DisplayName,
                Description = node.DisplayName,
                AccountCode = string.Empty,
                
                DisplayIndex = 1,
                IsLegacy = false,
            };
            
            return microCentre;
        }
      
        
        /// <summary>
        /// Initiates a new instance of Centre class.
        /// </summary>
        private static Common.Centre NewCentre(Common.DistributionChannelDataItem node)
        {
            // The node's ParentId becomes RosterCentreId. CentreTypeId 1 and LoadingCategoryId 4
            // are fixed values, and every wage-optimisation and sales-display flag starts false.
            Common.Centre centre = new Common.Centre()
            {
                RosterCentreId = node.ParentId,
                CentreTypeId = 1, 
                Name = node.DisplayName,
                Description = node.DisplayName,
                AccountCode = string.Empty,
                LoadingCategoryId = 4,
                HasWageOptimisation = false,
                AutomateWageOptimisationEntry = false,
                OffsetWageOptimisationDate = false,
                DontShowSales = false,
                
                DisplayIndex = 1,
                IsLegacy = false,
            };
            
            return centre;
           
        }
       
        /// <summary>
        /// Retrieves corresponding CentreId or SubCentreId for PMSDistributionChannel from the given item.
        /// </summary>
        /// <param name="item">The distribution channel item.</param>
        /// <param name="centreId">Receives the item's Id when the item is a Centre.</param>
        /// <param name="subCentreId">Receives the item's Id when the item is a SubCentre.</param>
        private static void GetCentreIdORSubCentreId(Common.DistributionChannelDataItem item, ref int centreId, ref int subCentreId)
        {
            // Writes at most one of the two ref arguments, chosen by NodeType. For any other node
            // type, both keep the values the caller passed in, so callers should set them to a
            // known value first.
            if (item.NodeType == Common.DataItemType.Centre)
            {
                centreId = item.Id;
            }
            else if (item.NodeType == Common.DataItemType.SubCentre)
            {
                subCentreId = item.Id;
            }
        }

        /// <summary>
        /// Delete PMSDistributionChannel Item by CentreId or SubCentreId.
        /// </summary>
        /// <param name="centreId">The CentreId.</param>
        /// <param name="subCentreId">The SubCentreId.</param>
        private static void DeletePMSDistributionChannel(int? centreId, int? subCentreId)
        {
            // Either id may be null; the data layer decides which channel rows match the pair.
            DataLayer dataLayer = new DataLayer();
            dataLayer.DeletePMSDistributionChannel(centreId, subCentreId);
        }


        #endregion PMSDistributionChannel

        #region SalesVariance
        /// <summary>
        /// Copies the data-layer rows into a new list and inserts a "Total" row after each run of
        /// rows sharing a DepartmentId, holding that run's sums. Rows must arrive grouped by
        /// department: for departments A, A, B the result is A, A, Total A, B, Total B. The output
        /// therefore has one extra row per run. A null or empty result gives an empty list.
        /// </summary>
        public static List<Common.SalesVariance> ListSalesVarianceRoster(Guid userId, int componentId, int siteId, string departmentIds, DateTime dateStart, DateTime dateEnd, decimal minValue)
        {
            DataLayer dataLayer = new DataLayer();
            List<Common.SalesVariance> recordCollection = dataLayer.ListSalesVarianceRoster(userId,componentId, siteId, departmentIds, dateStart, dateEnd, minValue);
              
         
            List<Common.SalesVariance> retCollecton = new List<Common.SalesVariance>();
            if ( recordCollection != null && recordCollection.Count > 0 )
            {
                // The first row seeds the current department, so the loop does not emit a total
                // before any data has been summed.
                int departmentId = recordCollection[0].DepartmentId;
                string departmentName = recordCollection[0].DepartmentName;
                
                decimal totalEstimateQuantity = 0;
                decimal totalActualQuantity = 0;
                decimal totalQtyVariance = 0;
                decimal totalEstimateSales = 0;
                decimal totalActualSales = 0;
                decimal totalVarianceInSales = 0;

                foreach (Common.SalesVariance variance in recordCollection)
                {
                    // A change of DepartmentId closes the previous run. Its total row is added
                    // before the current row, then the sums restart at zero for the new
                    // department.
                    if (variance.DepartmentId != departmentId)
                    {
                        Common.SalesVariance variance2 = new Common.SalesVariance();
                        variance2.DepartmentId = departmentId;
                        variance2.DepartmentName = departmentName;
                        variance2.WeekDay = "Total";
                        // Total rows always use 8 for both WeekDayId and DisplayIndex, together
                        // with the label "Total".
                        variance2.WeekDayId = 8;
                        variance2.DisplayIndex = 8;
                        variance2.EstimateQuantity = totalEstimateQuantity;
                        variance2.ActualQuantity = totalActualQuantity;
                        variance2.QuantityVariance = totalQtyVariance;
                        variance2.EstimateSales = totalEstimateSales;
                        variance2.ActualSales = totalActualSales;
                        variance2.VarianceInSales = totalVarianceInSales;

                        retCollecton.Add(variance2);

                        departmentId = variance.DepartmentId;
                        departmentName = variance.DepartmentName;
                        totalEstimateQuantity = 0;
                        totalActualQuantity = 0;
                        totalQtyVariance = 0;
                        totalEstimateSales = 0;
                        totalActualSales = 0;
                        totalVarianceInSales = 0;
                    }

                    // Sums are added for every row, including the first row of a new department
                    // right after the reset above. Original rows are added to the result after
                    // their values are summed.
                    totalEstimateQuantity += variance.EstimateQuantity;
                    totalActualQuantity += variance.ActualQuantity;
                    totalQtyVariance += variance.QuantityVariance;
                    totalEstimateSales += variance.EstimateSales;
                    totalActualSales += variance.ActualSales;
                    totalVarianceInSales += variance.VarianceInSales;

                    retCollecton.Add(variance);
                }
                              
                // The last department never sees a change of DepartmentId inside the loop, so its
                // total is added here after all rows.
                Common.SalesVariance variance1 = new Common.SalesVariance();
                variance1.DepartmentId = departmentId;
                variance1.DepartmentName = departmentName;
                variance1.WeekDay = "Total";
                variance1.WeekDayId = 8;
                variance1.DisplayIndex = 8;
                variance1.EstimateQuantity = totalEstimateQuantity;
                variance1.ActualQuantity = totalActualQuantity;
                variance1.QuantityVariance = totalQtyVariance;
                variance1.EstimateSales = totalEstimateSales;
                variance1.ActualSales = totalActualSales;
                variance1.VarianceInSales = totalVarianceInSales;

                retCollecton.Add(variance1);
            }
            
            return retCollecton;
            
        }
        #endregion


        /// <summary>
        /// This is for new forecast for gross margin.
        /// </summary>
        public static List<Common.DCForecastGM> ListDCForecastForGM(int siteId, int? rosterCentreId, DateTime dateStart, string periodType, bool loadSaleEntry)
        {
            // Rows for the site, optional roster centre, start date and period type come from the
            // estimates query. The period type string is passed through unchanged.
            List<Common.DCForecastGM> collection = new DataLayer().ListDCForecastForGM(siteId, rosterCentreId, dateStart, periodType);
          
            //first item is balance item which should be only read-only
            collection.First(row => row.RosterCentreId == -1).ReadOnly = true;

            // The balance row is the one with RosterCentreId -1. First above throws
            // InvalidOperationException if no such row is returned; otherwise the row is marked
            // read-only before ResetBalanceRow runs on the collection.
            ResetBalanceRow(collection);

            //merge the collection from Sales Entry and Estimates
            if (loadSaleEntry)
            {
                // Sales-entry rows are read with the same filters. Balance rows among them are
                // dropped, and the rest are marked read-only and renamed with five leading spaces
                // and a " (SE)" suffix, so "Bar" becomes "     Bar (SE)", before being appended.
                List<Common.DCForecastGM> collectionSaleEntry = new DataLayer().ListDCForecastForGMSaleEntry(siteId, rosterCentreId, dateStart, periodType);
                foreach (Common.DCForecastGM row in collectionSaleEntry)
                {
                    if (!row.IsBalance)
                    {
                        row.ReadOnly = true;
                        row.Name = string.Format("     {0} (SE)", row.Name);
                        collection.Add(row);
                    }
                }
            }

            //sorting by:
            //1. DisplayIndex
            //2. Name
            collection.Sort(delegate(Common.DCForecastGM p1, Common.DCForecastGM p2) {
                // Orders rows by DisplayIndex ascending and breaks ties only on ReadOnly.
                // List.Sort is not stable, so rows equal in both keys may end up in any order
                // relative to each other.
                if (p1.DisplayIndex.CompareTo(p2.DisplayIndex) != 0)
                {
                    return p1.DisplayIndex.CompareTo(p2.DisplayIndex);
                }
                else
                {
                    // When DisplayIndex is equal, rows that are not read-only come before
                    // read-only rows; rows alike in this are equal.
                    if (p1.ReadOnly == p2.ReadOnly)
                        return 0;
                    if (p2.ReadOnly) //Budget Item
                        return -1;
                    else
                        return 1;
                }
            });
      
       
            return collection;        
        }
    }//end of class
}
