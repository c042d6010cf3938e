/*
 * Business-layer facade over DataLayer for an organisation's setup data: awards, sites,
 * departments, roster centres, centres, sub-centres, loading categories, financial periods, public
 * holidays, shifts, organisations and a user report. Most methods create a fresh DataLayer and
 * pass their arguments through unchanged. The others reshape rows into service entities for
 * reading, or turn edited service entities back into records that General saves or deletes. Saves
 * that own children follow one order: save the parent so its RecordId is known, delete stored
 * children missing from the submitted list, then save the submitted children. Department saves can
 * cascade into roster centres, roster centre saves into centres, and centre saves into
 * sub-centres, and each of the first three also rewrites the parent's display index afterwards;
 * the class holds no fields, so nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;
using System.ComponentModel;
using System.Web;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Exchange.WebServices.Data;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Principal;
using System.Web.Security;
using System.Linq.Expressions;
using System.Configuration.Provider;
using System.Security.AccessControl;


namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// DataObject here and DataObjectMethod on the methods come from System.ComponentModel and only
    /// describe the class to design-time data source tooling; they do not change what any method
    /// does at run time.
    /// </summary>
    [DataObject]
    public static class OrganisationMethods
    {
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<AccountType> ListAccountType()
        {
            // Every pass-through method in this class builds its own DataLayer for the single call
            // and drops it afterwards; no instance is cached on the class.
            DataLayer dl = new DataLayer();
            return dl.ListAccountType();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Award> ListAward(int organisationId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListAward(organisationId);
        }

        /// <summary>
        /// Builds one service entity per award of the organisation, with the award's pay levels,
        /// shifts and overtime rules attached. With N awards this costs two list queries plus two
        /// more per award, so 10 awards means 22 DataLayer calls.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<AwardServiceEntity> ListAwardServiceEntity(int organisationId)
        {
            DataLayer dl = new DataLayer();

            List<Award> awardList = dl.ListAward(organisationId);
            // The pay level list is loaded once, outside the award loop, with null rather than an
            // award id; each award's share is then picked out in memory by AwardId instead of
            // querying again per award.
            List<AwardPayLevel> awardPayLevelList = dl.ListAwardPayLevel(null); 

            List<AwardServiceEntity> serviceList = new List<AwardServiceEntity>();

            foreach (Award award in awardList)
            {
                AwardServiceEntity newItem = new AwardServiceEntity();
                // NullableRecordId is copied as is, but the loops below read AwardId.Value, so
                // every award returned by ListAward must carry a record id or the Value access
                // throws.
                newItem.AwardId = award.NullableRecordId;
                newItem.OrganisationId = award.OrganisationId;
                newItem.Name = award.Name;
                newItem.FortnightStartWeek = award.FortnightStartWeek;
                newItem.IsLegacy = award.IsLegacy;

                // Keeps only pay levels whose AwardId equals this award's id; an award with none
                // gets an empty list, not null.
                newItem.PayLevelList = awardPayLevelList.Where(i => i.AwardId == newItem.AwardId).ToList();

                newItem.ShiftList = new List<AwardShiftServiceEntity>();

                // Shifts are queried per award and copied into service entities that also carry
                // the award id, so the entities can be sent back to SaveAwardServiceEntity
                // unchanged.
                List<AwardShift> shiftList = dl.ListAwardShift(Convert.ToInt32(newItem.AwardId.Value));
                foreach (AwardShift awardShift in shiftList)
                {
                    AwardShiftServiceEntity shift = new AwardShiftServiceEntity();
                    shift.AwardId = Convert.ToInt32(newItem.AwardId.Value);
                    shift.AwardShiftId = awardShift.NullableRecordId;
                    shift.ShiftId = awardShift.ShiftId;
                    shift.ShiftName = awardShift.ShiftName;
                    newItem.ShiftList.Add(shift);

                }

                newItem.OvertimeRuleList = new List<AwardOvertimeRuleServiceEntity>();
                // Overtime rules follow the same per-award pattern as shifts, keyed by
                // OvertimeRuleId.
                List<AwardOvertime> overtimeRuleList = dl.ListAwardOvertimeRule(Convert.ToInt32(newItem.AwardId.Value));
                foreach (AwardOvertime awardOvertime in overtimeRuleList)
                {
                    AwardOvertimeRuleServiceEntity overtimeRule = new AwardOvertimeRuleServiceEntity();
                    overtimeRule.AwardId = Convert.ToInt32(newItem.AwardId.Value);
                    overtimeRule.AwardOvertimeId = awardOvertime.NullableRecordId;
                    overtimeRule.OvertimeRuleId = awardOvertime.OvertimeRuleId;
                    overtimeRule.OvertimeRuleName = awardOvertime.OvertimeRuleName;
                    newItem.OvertimeRuleList.Add(overtimeRule);
                }

                serviceList.Add(newItem);
            }

            return serviceList;
        }

        /// <summary>
        /// Saves each submitted award and then reconciles its children. A new award gets all its
        /// shifts, overtime rules and pay levels inserted; an existing award has each child list
        /// compared with what is stored, adding missing entries and deleting stored entries no
        /// longer submitted.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveAwardServiceEntity(List<AwardServiceEntity> awardList, string currentUser)
        {
            foreach (AwardServiceEntity item in awardList)
            {
                // An AwardId that is null, zero or negative sends the award down the insert path;
                // only a positive id is treated as an update.
                bool isUpdate = item.AwardId != null && item.AwardId.Value > 0;

                // Save main record
                Award award = new Award();
                award.OrganisationId = item.OrganisationId;
                // RecordId is set only for a positive id, matching isUpdate, so a zero id is never
                // written onto the record.
                if (item.AwardId != null)
                {
                    if (item.AwardId.Value > 0)
                        award.RecordId = item.AwardId;
                }
                award.Name = item.Name;
                award.FortnightStartWeek = item.FortnightStartWeek;
                award.IsLegacy = item.IsLegacy;
                // Both CreatedBy and UpdatedBy are filled so the record carries the user whether
                // the save inserts or updates.
                award.CreatedBy = currentUser;
                award.UpdatedBy = currentUser;
                // The award is saved before any child, because new shifts, rules and pay levels
                // need the award's RecordId.
                Planet.Torvovel.TimeClock.Business.General.SaveRecord(award);

                //Save new Shifts
                if (!isUpdate)
                {
                    // RecordId is read after SaveRecord; on this path it was not set above, so the
                    // id used for the children comes from that save.
                    int awardId = Convert.ToInt32(award.RecordId);

                    foreach (AwardShiftServiceEntity item2 in item.ShiftList)
                    {
                        AwardShift s = new AwardShift();
                        s.ShiftId = item2.ShiftId;
                        s.AwardId = awardId;
                        s.CreatedBy = currentUser;
                        s.UpdatedBy = currentUser;

                        Planet.Torvovel.TimeClock.Business.General.SaveRecord(s);
                    }

                    foreach (AwardOvertimeRuleServiceEntity item2 in item.OvertimeRuleList)
                    {
                        AwardOvertime o = new AwardOvertime();
                        o.OvertimeRuleId = item2.OvertimeRuleId;
                        o.AwardId = awardId;
                        o.CreatedBy = currentUser;
                        o.UpdatedBy = currentUser;

                        Planet.Torvovel.TimeClock.Business.General.SaveRecord(o);
                    }
                

                    // Pay level records are saved exactly as they arrived in the entity, while
                    // shifts and overtime rules are rebuilt as new records with the award id
                    // copied in.
                    foreach (AwardPayLevel payLevel in item.PayLevelList)
                    {
                        Planet.Torvovel.TimeClock.Business.General.SaveRecord(payLevel);
                    }
                }
                
                //Update Shifts
                else
                {
                    // Existing shifts are loaded once before any change; the same snapshot drives
                    // both the add check and the delete check, so rows added in this call are
                    // never considered for deletion.
                    DataLayer dl = new DataLayer();
                    List<AwardShift> existingShifts = dl.ListAwardShift((int)item.AwardId.Value);
                    foreach (AwardShiftServiceEntity item2 in item.ShiftList)
                    {
                        // this item is not yet in the database so add it                        
                        if ((item2.AwardShiftId == null) || (!(item2.AwardShiftId.Value > 0)))
                        {
                            // itemFound starts true and is cleared when a stored row already has
                            // this ShiftId, so true here means the shift is not stored yet.
                            // Entries that already carry a positive AwardShiftId skip this check
                            // and are left as they are.
                            bool itemFound = true;
                            foreach (AwardShift existingshift in existingShifts)
                            {
                                if (existingshift.ShiftId == item2.ShiftId)
                                {
                                    itemFound = false;
                                    break;
                                }
                            }

                            // if the item is not found in database then add it
                            if (itemFound)
                            {
                                AwardShift s = new AwardShift();
                                s.ShiftId = item2.ShiftId;
                                // The new row takes its award id from the submitted shift entity,
                                // not from item.AwardId.
                                s.AwardId = item2.AwardId;
                                s.CreatedBy = currentUser;
                                s.UpdatedBy = currentUser;

                                Planet.Torvovel.TimeClock.Business.General.SaveRecord(s);
                            }

                        }
                    }

                    //Loop through database items to check if any need to be deleted.
                    foreach (AwardShift existingshift in existingShifts)
                    {
                        // Second pass over stored shifts: a stored row survives only if some
                        // submitted entry has the same ShiftId. Example: stored ShiftIds {3, 5},
                        // submitted {5 with AwardShiftId 12, 7 with no id}; the first loop inserts
                        // 7, this loop deletes 3, and 5 is untouched.
                        bool itemFound = true;
                        foreach (AwardShiftServiceEntity item2 in item.ShiftList)
                        {
                            if (existingshift.ShiftId == item2.ShiftId)
                            {
                                itemFound = false;
                                break;
                            }
                        }
                        
                        // if item was not found in the item shifts then delete it
                        if (itemFound)
                        {
                            // Deletion goes by ShiftId alone, so submitting an empty ShiftList
                            // deletes every stored shift of the award.
                            Planet.Torvovel.TimeClock.Business.General.DeleteRecord(existingshift);
                        }
                    }


                    //Save new rules

                    List<AwardOvertime> existingOvertimeRules = dl.ListAwardOvertimeRule((int)item.AwardId.Value);
                    // Overtime rules are reconciled with the same two passes as shifts, matching
                    // on OvertimeRuleId and loading the stored rows once before either pass.
                    foreach (AwardOvertimeRuleServiceEntity item2 in item.OvertimeRuleList)
                    {
                        // this item is not yet in the database so add it                        
                        if ((item2.AwardOvertimeId == null) || (!(item2.AwardOvertimeId.Value > 0)))
                        {
                            // As with shifts, true means no stored rule has this OvertimeRuleId;
                            // entries with a positive AwardOvertimeId are not inserted again.
                            bool itemFound = true;
                            foreach (AwardOvertime existingRule in existingOvertimeRules)
                            {
                                if (existingRule.OvertimeRuleId == item2.OvertimeRuleId)
                                {
                                    itemFound = false;
                                    break;
                                }
                            }

                            // if the item is not found in database then add it
                            if (itemFound)
                            {
                                AwardOvertime o = new AwardOvertime();
                                o.OvertimeRuleId = item2.OvertimeRuleId;
                                o.AwardId = item2.AwardId;
                                o.CreatedBy = currentUser;
                                o.UpdatedBy = currentUser;

                                Planet.Torvovel.TimeClock.Business.General.SaveRecord(o);
                            }

                        }
                    }


                    //Delete rules

                    //Loop through database items to check if any need to be deleted.
                    foreach (AwardOvertime existingOvertimeRule in existingOvertimeRules)
                    {
                        // Stored rules whose OvertimeRuleId appears nowhere in the submitted list
                        // are deleted; an empty list removes them all.
                        bool itemFound = true;
                        foreach (AwardOvertimeRuleServiceEntity item2 in item.OvertimeRuleList)
                        {
                            if (existingOvertimeRule.OvertimeRuleId == item2.OvertimeRuleId)
                            {
                                itemFound = false;
                                break;
                            }
                        }

                        // if item was not found in the item rules then delete it
                        if (itemFound)
                        {
                            Planet.Torvovel.TimeClock.Business.General.DeleteRecord(existingOvertimeRule);
                        }
                    }

                    //Save and Delete Award Pay Levels

                    List<AwardPayLevel> existingPayLevels = dl.ListAwardPayLevel((int)item.AwardId);
                    // Check if any pay levels need to be added
                    foreach (AwardPayLevel savePayLevel in item.PayLevelList)
                    {
                        // A submitted pay level is inserted only when no stored row has the same
                        // AwardId and PayLevelId. Example: stored pairs (4,1) and (4,2), submitted
                        // (4,2) and (4,3); (4,3) is inserted here and (4,1) is deleted in the next
                        // loop.
                        if (existingPayLevels.Count(i => i.AwardId == savePayLevel.AwardId && i.PayLevelId == savePayLevel.PayLevelId) == 0)
                        {
                            // A fresh AwardPayLevel is built so that any record id on the
                            // submitted item is not reused for the insert.
                            AwardPayLevel newAPL = new AwardPayLevel();
                            newAPL.PayLevelId = savePayLevel.PayLevelId;
                            newAPL.AwardId = savePayLevel.AwardId;
                            newAPL.CreatedBy = currentUser;
                            newAPL.UpdatedBy = currentUser;
                            Planet.Torvovel.TimeClock.Business.General.SaveRecord(newAPL);
                        }
                    }

                    // Check if any pay levels need to be deleted
                    foreach (AwardPayLevel oldAPL in existingPayLevels)
                    {
                        // A stored pay level is deleted when no submitted item has its AwardId and
                        // PayLevelId pair.
                        if (item.PayLevelList.Count(i => i.AwardId == oldAPL.AwardId && i.PayLevelId == oldAPL.PayLevelId) == 0)
                        {
                            Planet.Torvovel.TimeClock.Business.General.DeleteRecord(oldAPL);
                        }
                    }

                }
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<BudgetType> ListBudgetType()
        {
            DataLayer dl = new DataLayer();
            return dl.ListBudgetType();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<DepartmentBusinessArea> ListDepartmentBusinessArea()
        {
            DataLayer dl = new DataLayer();
            return dl.ListDepartmentBusinessArea();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<SiteServiceEntity> ListSite(int? organisationId, int? siteId, bool listSites)
        {
            DataLayer dl = new DataLayer();
            // The organisation, site id and listSites flag are forwarded, with two fixed false
            // arguments filling the remaining DataLayer parameters.
            return dl.ListSite(organisationId, false, siteId, listSites, false);
        }
        
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<DepartmentGroup> ListDepartmentGroup()
        {
            DataLayer dl = new DataLayer();
            return dl.ListDepartmentGroup();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Common.Centre GetCentre(int centreId)
        {
            DataLayer dl = new DataLayer();
            return dl.GetCentre(centreId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Common.Centre> ListCentre(int rosterCentreId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListCentre(rosterCentreId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<CentreType> ListCentreType()
        {
            DataLayer dl = new DataLayer();
            return dl.ListCentreType();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Common.Centre> ListCentre(int? rosterCentreId, int? siteId, bool? showLegacy, int? employeeId, int? departmentId, bool? showWithKpi, bool? showBudgeting, int? kpiDataTypeID, int? centreTypeGroupId, bool? hasWageOp)
        {
            DataLayer dl = new DataLayer();
            // Every filter is forwarded unchanged; null values are handed to DataLayer as they
            // are.
            return dl.ListCentre(rosterCentreId, siteId, showLegacy, employeeId, departmentId, showWithKpi, showBudgeting, kpiDataTypeID, centreTypeGroupId, hasWageOp);
        }

        /// <summary>
        /// Lists centres with only site, legacy and budgeting filters applied in the query, then
        /// narrows the result in memory to the given centre type ids.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Common.Centre> ListCentre(int? siteId, bool? showLegacy, bool? showBudgeting, List<int> includedCentreTypes)
        {
            // Null fills the roster centre, employee, department, KPI, centre type group and wage
            // filters of the ten-argument overload.
            List<Common.Centre> centres = ListCentre(null, siteId, showLegacy, null, null, null, showBudgeting, null, null, null);
            // A null includedCentreTypes returns the query result unfiltered; an empty list
            // removes every centre.
            return FilterCentres(centres, includedCentreTypes);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Common.Centre> ListCentreByRosterCentre(int rosterCentreId, bool? showLegacy)
        {
            DataLayer dl = new DataLayer();
            // This overload passes true as the third DataLayer argument, while
            // ListCentreServiceEntityByRosterCentre calls the two-argument DataLayer method that
            // returns service entities.
            return dl.ListCentreByRosterCentre(rosterCentreId, showLegacy, true);
        }

        public static List<Common.Centre> ListFeedbackCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, int? centreId, bool? showLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListFeedbackCentre(orgId, siteId, deptId, rosterCentreId, centreId, showLegacy);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<CentreServiceEntity> ListCentreServiceEntityByRosterCentre(int rosterCentreId, bool? showLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListCentreByRosterCentre(rosterCentreId, showLegacy);
        }

        /// <summary>
        /// Composes the roster centre listing with FilterCentresByCentreTypeGroup, so centres whose
        /// type is not in one of the given groups are dropped; null groups leave the list
        /// unchanged.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Common.Centre> ListCentreByRosterCentre(int rosterCentreId, bool? showLegacy, List<int> includedCentreTypeGroups)
        {
            return FilterCentresByCentreTypeGroup(ListCentreByRosterCentre(rosterCentreId, showLegacy), includedCentreTypeGroups);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<CentreServiceEntity> ListCentreServiceEntityPayrollByRoomAttendant(int organisationId, int? siteId)
        {
            DataLayer dl = new DataLayer();
            // The fixed 3 here is the same value passed by ListCentreServiceEntityPayroll and
            // ListRosterCentreHasPayroll.
            return dl.ListCentreByRoomAttendant(organisationId, siteId, null, null, null, 3, false, false);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<CentreTypeServiceEntity> ListCentreTypeSeviceEntity()
        {
            DataLayer dl = new DataLayer();
            return dl.ListCentreTypeSeviceEntity();
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<CentreTypeGroup> ListCentreTypeGroups()
        {
            DataLayer dl = new DataLayer();
            return dl.ListCentreTypeGroups();
        }

        /// <summary>
        /// Saves each centre type entity separately through one shared DataLayer; an empty list
        /// makes no calls.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static void SaveCentreType(List<CentreTypeServiceEntity> entityList, string currentUser)
        {
            DataLayer dl = new DataLayer();
            foreach (CentreTypeServiceEntity item in entityList)
            {
                dl.SaveCentreType(item, currentUser);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<CentreServiceEntity> ListCentreServiceEntityPayroll(int organisationId, int? siteId, int? departmentId, int? rosterCentreId, bool? hasWageOp)
        {
            DataLayer dl = new DataLayer();
            // Passes the fixed 3 and two false flags alongside the caller's filters; null fills
            // the remaining position.
            return dl.ListCentre(organisationId, siteId, departmentId, rosterCentreId, null, 3, false, false, hasWageOp);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<SubCentreServiceEntity> ListSubCentre(int? centreId, bool? showLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListSubCentre(centreId, showLegacy);
        }

        public static List<Common.SubCentre> ListFeedbackSubCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, int? centreId, int? subCentreId, bool? showLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListFeedbackSubCentre(orgId, siteId, deptId, rosterCentreId, centreId, subCentreId, showLegacy);
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<LoadingCategory> ListLoadingCategory(int organisationId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListLoadingCategory(organisationId);
        }

        /// <summary>
        /// Thin wrapper so data source tooling can bind an update method to LoadingCategory
        /// records.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveRecord(LoadingCategory loadingCategory)
        {
            General.SaveRecord(loadingCategory);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(LoadingCategory loadingCategory)
        {
            // A null argument is ignored. The cast to Record selects the General.DeleteRecord
            // overload that takes a Record.
            if (loadingCategory != null)
                General.DeleteRecord((Record)loadingCategory);
        }

        /// <summary>
        /// Converts each loading category into a service entity for the client. RecordId.Value is
        /// read directly, so every listed category must have a record id.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<LoadingCategoryServiceEntity> ListLoadingCategoryServiceEntity(int organisationId)
        {
            DataLayer dl = new DataLayer();
            List<LoadingCategory> list = dl.ListLoadingCategory(organisationId);
            List<LoadingCategoryServiceEntity> serviceList = new List<LoadingCategoryServiceEntity>();
            foreach (LoadingCategory item in list)
            {
                LoadingCategoryServiceEntity newItem = new LoadingCategoryServiceEntity();
                newItem.LoadingCategoryId = Convert.ToInt32(item.RecordId.Value);
                newItem.OrganisationId = item.OrganisationId;
                newItem.Name = item.Name;
                newItem.Description = item.Description;
                newItem.IsLegacy = item.IsLegacy;
                newItem.CanDelete = item.CanDelete;
                serviceList.Add(newItem);
            }

            return serviceList;
        }

        /// <summary>
        /// Applies a batch of edited loading categories: entries flagged IsDeleted are deleted by
        /// id, all others are saved. Entries are handled in list order.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveLoadingCategory(List<LoadingCategoryServiceEntity> loadingCategoryList, string currentUser)
        {
            foreach (LoadingCategoryServiceEntity lc in loadingCategoryList)
            {
                // For a delete only RecordId is filled; the other fields of the record are left at
                // their defaults.
                if (lc.IsDeleted)
                {
                    // Delete
                    LoadingCategory loadingCategory = new LoadingCategory();
                    // The id is copied only when positive, the same convention used for inserts
                    // below.
                    if (lc.LoadingCategoryId > 0)
                        loadingCategory.RecordId = lc.LoadingCategoryId;
                    General.DeleteRecord(loadingCategory);
                }
                else
                {
                    // Save
                    LoadingCategory loadingCategory = new LoadingCategory();
                    // A positive LoadingCategoryId marks an existing category; zero or less leaves
                    // RecordId unset for a new one.
                    if (lc.LoadingCategoryId > 0)
                        loadingCategory.RecordId = lc.LoadingCategoryId;
                    loadingCategory.OrganisationId = lc.OrganisationId;
                    loadingCategory.Name = lc.Name;
                    loadingCategory.Description = lc.Description;
                    loadingCategory.IsLegacy = lc.IsLegacy;
                    loadingCategory.CanDelete = lc.CanDelete;
                    loadingCategory.UpdatedBy = currentUser;
                    loadingCategory.CreatedBy = currentUser;
                    General.SaveRecord(loadingCategory);
                }
            }
        }

        /// <summary>
        /// Saves a centre and optionally reconciles its sub-centres, then rewrites its display
        /// index. Sub-centres are reconciled only when saveSubCentres is true and the SubCentres
        /// list is not null; a null list leaves stored sub-centres alone, while an empty list can
        /// delete all deletable ones.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveCentre(Common.Centre centre, bool saveSubCentres, bool showLegacy, string currentUser)
        {
            // The centre is saved first through the overload that takes the current user.
            General.SaveRecord(centre, currentUser);
            if (saveSubCentres && centre.SubCentres != null)
            {
                DataLayer dl = new DataLayer();
                // Stored sub-centres for this centre are loaded before any change, filtered by the
                // same legacy flag the caller used.
                List<SubCentre> subCentreList = dl.ListSubCentre(centre.CentreId, showLegacy, null, null, null);

                foreach (SubCentre deleteItem in subCentreList)
                {
                    // Counts submitted sub-centres with the same SubCentreId. Example: stored ids
                    // {8, 9}, submitted {9}; 8 gives 0 rows and is deleted if its CanDelete is
                    // true.
                    int rows = centre.SubCentres.Count(sc => sc.SubCentreId == deleteItem.SubCentreId);
                    // Stored sub-centres whose CanDelete is false are kept even when they are
                    // missing from the submitted list.
                    if (rows == 0 && deleteItem.CanDelete)
                    {
                        General.DeleteRecord(deleteItem);
                    }
                }
                foreach (SubCentre subCentre in centre.SubCentres)
                {
                    // Each submitted sub-centre is saved through RevenueMethods after the
                    // deletions have run.
                    RevenueMethods.SaveRecord(subCentre);
                }

            }

            // RecordId.Value is read after the save, so a new centre's id must have been set by
            // SaveRecord by now; the display index update then uses that id.
            UpdateCentreDisplayIndex((int)centre.RecordId.Value, centre.DisplayIndex);

        }


        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteCentre(Common.Centre centre)
        {
            // A null centre is ignored rather than passed to General.DeleteRecord.
            if (centre != null)
                General.DeleteRecord(centre);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Common.Department> ListDepartment(int organisationId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListDepartmentByOrganisationId(organisationId);
        }

        /// <summary>
        /// Lists the organisation's departments with their labels and, when loadAllChildren is
        /// true, the full tree of roster centres, centres and sub-centres beneath them.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Common.Department> ListDepartment(int organisationId, bool loadAllChildren, bool showLegacy)
        {

            DataLayer dl = new DataLayer();
            List<Common.Department> deptList = dl.ListDepartmentByOrganisationId(organisationId, showLegacy);

            // All department labels are loaded in one call with a null argument and matched to
            // departments in memory.
            List<DepartmentLabel> deptLabelList = dl.ListDepartmentLabel(null);


            foreach (Common.Department departmentItem in deptList)
            {
                // A null business area id is turned into 0 for the caller; the four-argument
                // SaveDepartment maps 0 back to null before saving.
                if (departmentItem.DepartmentBusinessAreaID == null) departmentItem.DepartmentBusinessAreaID = 0;
                // FirstOrDefault leaves DepartmentLabel null when no label matches the department.
                departmentItem.DepartmentLabel = deptLabelList.Where(d => d.DepartmentId == departmentItem.DepartmentId).FirstOrDefault();
            }

            // The tree is built from three list queries with null site and department filters,
            // then assembled in memory by parent id; rows whose parent is not in the returned
            // lists are never attached.
            if (loadAllChildren)
            {
                //load roster centres
                List<RosterCentre> rcList = dl.ListRosterCentre(null, null, showLegacy);

                //load centres
                List<Common.Centre> centreList = dl.ListCentre(null, null, showLegacy, null, null, null, null, null, null, null);

                List<Common.SubCentre> subCentreList = dl.ListSubCentre(null, showLegacy, null, null, null);


                foreach (Common.Department departmentItem in deptList)
                {
                    // Each department gets a new list of its roster centres, and each of those its
                    // centres and then sub-centres, by matching DepartmentId, RosterCentreId and
                    // CentreId.
                    departmentItem.RosterCentres = rcList.Where(rc => rc.DepartmentId == departmentItem.DepartmentId).ToList();
                    foreach (RosterCentre rosterCentreItem in departmentItem.RosterCentres)
                    {
                        rosterCentreItem.Centres = centreList.Where(c => c.RosterCentreId == rosterCentreItem.RosterCentreId).ToList();

                        foreach (Common.Centre centreItem in rosterCentreItem.Centres)
                        {
                            centreItem.SubCentres = subCentreList.Where(sc => sc.CentreId == centreItem.CentreId).ToList();
                        }
                    }
                }
            }

            return deptList;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Common.Department> ListDepartmentByRostering(int? siteId, bool? showLegacy, bool showRostering)
        {
            DataLayer dl = new DataLayer();
            return dl.ListDepartmentByRostering(siteId, showLegacy, showRostering);
        }

        public static bool CanDeleteCentre(int centreId)
        {
            DataLayer dl = new DataLayer();
            return dl.CanDeleteCentre(centreId);
        }

        public static bool CanDeleteSubCentre(int subCentreId)
        {
            DataLayer dl = new DataLayer();
            return dl.CanDeleteSubCentre(subCentreId);
        }

        /// <summary>
        /// Saves the department, then its label if one is attached, then its display index; the
        /// label is saved after the department.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveDepartment(Planet.Torvovel.TimeClock.Common.Department department)
        {
            General.SaveRecord(department);
            if (department.DepartmentLabel != null)
            {
                General.SaveRecord(department.DepartmentLabel);

            }
            UpdateDepartmentDisplayIndex((int)department.DepartmentId, department.DisplayIndex);
        }

        /// <summary>
        /// Saves the department and its label, optionally reconciles its roster centres, then
        /// rewrites the department's display index.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveDepartment(Planet.Torvovel.TimeClock.Common.Department department, bool saveRosterCentres, bool showLegacy, string currentUser)
        {
            // A business area id of 0 is stored as null, reversing the mapping done when
            // departments are listed.
            if (department.DepartmentBusinessAreaID == 0 || department.DepartmentBusinessAreaID == null)
                department.DepartmentBusinessAreaID = null;

            General.SaveRecord(department);
            if (department.DepartmentLabel != null)
            {
                General.SaveRecord(department.DepartmentLabel);

            }
            // Roster centres are reconciled only when saveRosterCentres is true and the list is
            // not null.
            if (saveRosterCentres && department.RosterCentres != null)
            {
                List<RosterCentre> rcList = ListRosterCentreByDepartment(department.DepartmentId, showLegacy);
                foreach (RosterCentre deleteItem in rcList)
                {
                    // A stored roster centre missing from the submitted list is deleted, but only
                    // if its CanDelete flag is true.
                    int rows = department.RosterCentres.Count(rc => rc.RosterCentreId == deleteItem.RosterCentreId);
                    if (rows == 0 && deleteItem.CanDelete)
                    {
                        DeleteRosterCentre(deleteItem);
                    }
                }
                foreach (RosterCentre rc in department.RosterCentres)
                {
                    // saveCentres is false here, so the cascade stops at roster centres and their
                    // centres are not reconciled.
                    SaveRosterCentre(rc, false, showLegacy, currentUser);
                }

            }

            // The display index is written last, after the department and its roster centres are
            // saved.
            UpdateDepartmentDisplayIndex(department.DepartmentId, department.DisplayIndex);

        }


        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteDepartment(Planet.Torvovel.TimeClock.Common.Department department)
        {
            // A null department is ignored. Deletion goes through DataLayer.DeleteDepartment with
            // the record id converted by Utilities.ToLong, not through General.DeleteRecord.
            if (department != null)
            {
                DataLayer dl = new DataLayer();
                dl.DeleteDepartment(Utilities.ToLong(department.RecordId));
            }
        }

        /// <summary>
        /// Lists every organisation. When roleId is given, each organisation also gets its contact
        /// information and the user-role rows for that role, costing two extra queries per
        /// organisation; with null the bare list is returned.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Organisation> ListOrganisation(Guid? roleId)
        {
            DataLayer dl = new DataLayer();
            List<Organisation> orgs = dl.ListOrganisation();
            if (roleId != null)
            {
                foreach (Organisation org in orgs)
                {
                    org.ContactInformation = dl.GetContactInformation(org.ContactInformationId);
                    org.OrgAdminUsers = dl.ListUserRoleAuth(org.OrganisationId, null, roleId);
                }
            }
            return orgs;
        }

        /// <summary>
        /// Collects the ASP users holding the given role in the organisation, one ListAspUser call
        /// per user-role row, and returns them newest activity first.
        /// </summary>
        public static List<AspUser> ListOrgAdminAspUser(int orgId, Guid roleId)
        {
            DataLayer dl = new DataLayer();
            List<AspUser> aspUserList = new List<AspUser>();
            List<UserRoleAuth> userRoleList = dl.ListUserRoleAuth(orgId, null, roleId);
            // A null result from ListUserRoleAuth yields an empty list rather than null.
            if (userRoleList != null)
            {
                foreach (UserRoleAuth userRole in userRoleList)
                    aspUserList.AddRange(dl.ListAspUser(orgId, userRole.UserId, null, true));

                // Sorting by LastActivityDate descending puts the most recently active users
                // first; users returned for more than one role row appear once per row.
                aspUserList = aspUserList.OrderByDescending(i => i.LastActivityDate).ToList();
            }

            return aspUserList;
        }

        /// <summary>
        /// Applies a batch of organisation edits; a null list does nothing.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveOrganisations(List<Organisation> saveList)
        {
            if (saveList != null)
            {
                foreach (Organisation item in saveList)
                {
                    // An organisation is deleted only when it is flagged IsDeleted and already has
                    // a record id.
                    if (item.IsDeleted && item.NullableRecordId != null)
                        General.DeleteRecord(item);
                    else if (item.IsChanged)
                    {
                        // Contact information is saved before the organisation so that a newly
                        // created contact record's id can be copied into ContactInformationId
                        // first.
                        if (item.ContactInformation != null)
                        {
                            General.SaveRecord(item.ContactInformation);
                            if (item.ContactInformation.NullableRecordId != null)
                            {
                                // The id is copied only when it differs from the stored link,
                                // after the contact record has an id.
                                if (item.ContactInformationId != Convert.ToInt32(item.ContactInformation.RecordId.Value))
                                    item.ContactInformationId = Convert.ToInt32(item.ContactInformation.RecordId.Value);
                            }
                        }
                        // Saved after the contact link is updated, so the organisation row points
                        // at the saved contact record.
                        General.SaveRecord(item);
                    }
                }
            }
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Organisation GetOrganisation(int organisationId)
        {
            DataLayer dl = new DataLayer();
            return dl.GetOrganisation(organisationId);
        }

        /// <summary>
        /// Looks the organisation up by its authorisation code rather than by id.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static Organisation GetOrganisation(string authorisationCode)
        {
            DataLayer dl = new DataLayer();
            return dl.GetOrganisation(authorisationCode);
        }

        /// <summary>
        /// May return null, as the nullable return type allows; the value comes straight from
        /// DataLayer.
        /// </summary>
        public static int? GetOrganisationIdForEmployee(Guid userId)
        {
            DataLayer dl = new DataLayer();
            return dl.GetOrganisationIdForEmployee(userId);
        }


        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveRecord(Organisation record)
        {
            General.SaveRecord(record);
        }

        /// <summary>
        /// Deletes the organisation row through DataLayer.DeleteRecord, passing a table name taken
        /// from the record's runtime type name.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(Organisation record)
        {
            DataLayer dl = new DataLayer();
            string tableName = ((Object) record).GetType().ToString();
            // The substring starts just after the last dot and runs to the end. Example: a type
            // named X.Y.Organisation has its last dot at index 3, so the substring starts at 4 and
            // yields Organisation.
            dl.DeleteRecord(Utilities.ToLong(record.RecordId), tableName.Substring(tableName.LastIndexOf(".") + 1, (tableName.Length - (tableName.LastIndexOf(".") + 1))));
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveRecord(FinancialPeriod record)
        {
            General.SaveRecord(record);
        }

        /// <summary>
        /// Same table-name derivation as the Organisation delete: the text after the last dot of
        /// the record's runtime type name is passed with the record id.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRecord(FinancialPeriod record)
        {
            string tableName = ((Object)record).GetType().ToString();
            DataLayer dl = new DataLayer();
            dl.DeleteRecord(Utilities.ToLong(record.RecordId), tableName.Substring(tableName.LastIndexOf(".") + 1, (tableName.Length - (tableName.LastIndexOf(".") + 1))));
        }

        public static FinancialPeriod GetFinancialPeriod(int? recordId, DateTime selectedDate, int? organisationId)
        {
            DataLayer dl = new DataLayer();
            return dl.GetFinancialPeriod(recordId, selectedDate, organisationId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<FinancialPeriod> ListFinancialPeriod(int? organisationId, int? financialPeriod)
        {
            DataLayer dl = new DataLayer();
            return dl.ListFinancialPeriod(organisationId, financialPeriod);
        }

        /// <summary>
        /// Replaces the stored financial periods of one organisation and period with the submitted
        /// list: stored periods not submitted are deleted, then every submitted period is saved.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static void SaveFinancialPeriods(List<FinancialPeriod> saveList, int organisationId, int financialPeriod)
        {
            // The stored periods are loaded before any change so the delete check compares against
            // what existed at the start.
            List<FinancialPeriod> currentList = ListFinancialPeriod(organisationId, financialPeriod);
            foreach (FinancialPeriod deleteItem in currentList)
            {
                // Matching is by RecordId. Example: stored ids {21, 22}, submitted ids {22, null};
                // 21 is deleted, then 22 is saved again and the null-id period is saved as well.
                int rows = saveList.Count(fp => fp.RecordId == deleteItem.RecordId);
                if (rows == 0)
                {
                    General.DeleteRecord(deleteItem);
                }
            }

            // Every submitted period is saved, including ones that did not change.
            foreach (FinancialPeriod item in saveList)
            {
                General.SaveRecord(item);
            }
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<int> ListFinancialYear(int organisationId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListFinancialYear(organisationId);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<FinancialMonth> ListFinancialMonth(int organisationId, int year)
        {
            DataLayer dl = new DataLayer();
            return dl.ListFinancialMonth(organisationId, year);
        }

        //  Public Holidays - START

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<PublicHoliday> ListPublicHoliday(int organisationId)
        {
            DataLayer dl = new DataLayer();
            // Null fills the second filter argument of DataLayer.ListPublicHoliday.
            return dl.ListPublicHoliday(organisationId, null);
        }

        /// <summary>
        /// Converts each public holiday into a service entity with its loadings attached, making
        /// one loading query per holiday.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<PublicHolidayServiceEntity> ListPublicHolidayServiceEntity(int organisationId)
        {
            DataLayer dl = new DataLayer();
            List<PublicHoliday> list = dl.ListPublicHoliday(organisationId, null);
            List<PublicHolidayServiceEntity> serviceList = new List<PublicHolidayServiceEntity>();

            foreach (PublicHoliday item in list)
            {
                PublicHolidayServiceEntity newItem = new PublicHolidayServiceEntity();
                // Convert.ToInt32 on a null RecordId gives 0, the same value the save path treats
                // as a new holiday.
                newItem.PublicHolidayId = Convert.ToInt32(item.RecordId);
                newItem.OrganisationId = item.OrganisationId;
                newItem.Name = item.Name;
                newItem.DateOfPublicHoliday = item.DateOfPublicHoliday;

                newItem.LoadingList = new List<LoadingServiceEntity>();
                newItem.StateId = item.StateId;
                newItem.CountryId = item.CountryId;
                newItem.StartTime = item.StartTime;
                newItem.EndTime = item.EndTime;

                // Loadings for the holiday are fetched in PublicHoliday mode with the DataLayer
                // already created for this method.
                List<Loading> loadingList = LoadingMethods.ListLoading(dl, newItem.OrganisationId, newItem.PublicHolidayId, Loading.Mode.PublicHoliday);
                foreach (Loading loading in loadingList)
                {
                    LoadingServiceEntity loadingServiceEntity = new LoadingServiceEntity();
                    loadingServiceEntity.LoadingId = loading.NullableRecordId;
                    loadingServiceEntity.ParentId = loading.ParentId;
                    loadingServiceEntity.LoadingCategoryId = loading.LoadingCategoryId; ;
                    loadingServiceEntity.LoadingCategory = loading.LoadingCategory;
                    // The mode is set explicitly on each service entity rather than copied from
                    // the loading row.
                    loadingServiceEntity.LoadingMode = LoadingServiceEntity.Mode.PublicHoliday;
                    loadingServiceEntity.LoadingPercentage = loading.LoadingPercentage;
                    loadingServiceEntity.LoadingPercentageForCasual = loading.LoadingPercentageForCasual;
                    loadingServiceEntity.LoadingPercentageForFulltime = loading.LoadingPercentageForFulltime;
                    loadingServiceEntity.LoadingPercentageForPartTime = loading.LoadingPercentageForPartTime;
                    loadingServiceEntity.LoadingPercentageForSalaried = loading.LoadingPercentageForSalaried;
                    loadingServiceEntity.LoadingPerHour = loading.LoadingPerHour;
                    loadingServiceEntity.LoadingPerTimecard = loading.LoadingPerTimecard;
                    newItem.LoadingList.Add(loadingServiceEntity);
                }

                serviceList.Add(newItem);
            }

            return serviceList;
        }

        /// <summary>
        /// Applies a batch of edited public holidays: deleted ones are removed through
        /// DataLayer.DeletePublicHoliday, the rest are saved together with their loadings.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SavePublicHoliday(List<PublicHolidayServiceEntity> publicHolidayList, string currentUser)
        {
            foreach (PublicHolidayServiceEntity item in publicHolidayList)
            {
                if (item.IsDeleted)
                {
                    // Deletion goes by PublicHolidayId through DataLayer, not
                    // General.DeleteRecord.
                    DataLayer dl = new DataLayer();
                    dl.DeletePublicHoliday(item.PublicHolidayId);
                }
                else
                {
                    // Save
                    PublicHoliday publicHoliday = new PublicHoliday();
                    // A positive id marks an existing holiday; zero or less leaves RecordId unset
                    // so the save creates one.
                    if (item.PublicHolidayId > 0)
                        publicHoliday.RecordId = item.PublicHolidayId;
                    publicHoliday.OrganisationId = item.OrganisationId;
                    publicHoliday.Name = item.Name; ;
                    publicHoliday.DateOfPublicHoliday = item.DateOfPublicHoliday;
                    publicHoliday.StartTime = item.StartTime;
                    publicHoliday.EndTime = item.EndTime;
                    publicHoliday.StateId = item.StateId;
                    publicHoliday.CountryId = item.CountryId;
                    publicHoliday.UpdatedBy = currentUser;
                    publicHoliday.CreatedBy = currentUser;

                    // The holiday is saved before its loadings because each loading needs the
                    // holiday's RecordId.
                    General.SaveRecord(publicHoliday);
                    // Loadings are only saved, never deleted, on this path; a loading missing from
                    // LoadingList is left as it is stored.
                    foreach (LoadingServiceEntity item2 in item.LoadingList)
                    {
                        PublicHolidayLoading publicHolidayLoading = new PublicHolidayLoading();
                        publicHolidayLoading.LoadingCategoryId = item2.LoadingCategoryId; ;
                        // For a new holiday RecordId was left unset above, so this line depends on
                        // the save having filled it in.
                        publicHolidayLoading.PublicHolidayId = (int)(publicHoliday.RecordId.Value);
                        // Only the four per-employee-type percentages are copied to a public
                        // holiday loading.
                        publicHolidayLoading.LoadingPercentageForSalaried = item2.LoadingPercentageForSalaried;
                        publicHolidayLoading.LoadingPercentageForCasual = item2.LoadingPercentageForCasual;
                        publicHolidayLoading.LoadingPercentageForFulltime = item2.LoadingPercentageForFulltime;
                        publicHolidayLoading.LoadingPercentageForPartTime = item2.LoadingPercentageForPartTime;

                        // A null, zero or negative LoadingId leaves RecordId unset, the same
                        // convention the holiday itself uses.
                        if (item2.LoadingId != null)
                        {
                            if (item2.LoadingId.Value > 0)
                                publicHolidayLoading.RecordId = item2.LoadingId;
                        }
                        publicHolidayLoading.UpdatedBy = currentUser;
                        publicHolidayLoading.CreatedBy = currentUser;

                        General.SaveRecord(publicHolidayLoading);

                    }
                }
            }
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SavePublicHoliday(PublicHoliday publicHoliday)
        {
            General.SaveRecord(publicHoliday);
        }

        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeletePublicHoliday(PublicHoliday publicHoliday)
        {
            // A null holiday is ignored; RecordId.Value is read directly, so a holiday without an
            // id throws here.
            if (publicHoliday != null)
            {
                DataLayer dl = new DataLayer();
                dl.DeletePublicHoliday((int)publicHoliday.RecordId.Value);
            }
        }

        // Public Holidays - END

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static RosterCentre GetRosterCentre(int rosterCentreId)
        {
            DataLayer dl = new DataLayer();
            return dl.GetRosterCentre(rosterCentreId);
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<RosterCentre> ListRosterCentreByDepartment(int departmentId, bool showLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListRosterCentre(null, departmentId, showLegacy);
        }

        /// <summary>
        /// Lists a department's roster centres and, when groups are given, keeps only those with at
        /// least one centre whose type belongs to one of the groups.
        /// </summary>
        public static List<RosterCentre> ListRosterCentreByDepartment(int departmentId, bool showLegacy, List<int> includedCentreTypeGroups)
        {
            List<RosterCentre> rosterCentres = ListRosterCentreByDepartment(departmentId, showLegacy);
            if (includedCentreTypeGroups != null)
            {
                // For each roster centre this lists its centres and filters them by group, so a
                // department with N roster centres costs N centre queries and N centre type
                // queries. A roster centre whose filtered centre list is empty is removed in
                // place.
                rosterCentres.RemoveAll((rc) => FilterCentresByCentreTypeGroup(ListCentreByRosterCentre(Utilities.ToInt(rc.RecordId), showLegacy), includedCentreTypeGroups).Count == 0);
            }
            return rosterCentres;

        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<RosterCentre> ListRosterCentre(int? siteId, int? departmentId, bool? showLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListRosterCentre(siteId, departmentId, showLegacy);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<RosterCentre> ListRosterCentre(int siteId, bool showLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListRosterCentre(siteId, null, showLegacy);
        }

        public static List<RosterCentre> ListFeedbackRosterCentre(int? orgId, int? siteId, int? deptId, int? rosterCentreId, bool? showLegacy)
        {
            DataLayer dl = new DataLayer();
            return dl.ListFeedbackRosterCentre(orgId, siteId, deptId, rosterCentreId, showLegacy);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<RosterCentreServiceEntity> ListRosterCentre(int? organisationId, int? siteId, int? departmentId)
        {
            DataLayer dl = new DataLayer();
            return dl.ListRosterCentre(organisationId, siteId, departmentId, false);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<RosterCentreServiceEntity> ListRosterCentreHasPayroll(int? organisationId, int? siteId, int? departmentId)
        {
            DataLayer dl = new DataLayer();
            // Passes the same fixed 3 used by the payroll centre listings.
            return dl.ListRosterCentreByCentreType(organisationId, siteId, departmentId, 3);
        }


        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<RosterCentreServiceEntity> ListDistributionChannel(int? orgId, int? siteId, bool showLegacy, bool showBalance)
        {
            DataLayer dl = new DataLayer();
            return dl.ListDistributionChannelBySite(orgId, siteId, showLegacy, showBalance);
        }


        /// <summary>
        /// Saves a roster centre, optionally reconciles its centres, then rewrites its display
        /// index.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveRosterCentre(Planet.Torvovel.TimeClock.Common.RosterCentre rosterCentre, bool saveCentres, bool showLegacy, string currentUser)
        {
            General.SaveRecord(rosterCentre);
            if (saveCentres && rosterCentre.Centres != null)
            {
                // Stored centres are loaded through the two-argument ListCentreByRosterCentre
                // before any change.
                List<Common.Centre> centreList = ListCentreByRosterCentre(rosterCentre.RosterCentreId, showLegacy);
                foreach (Common.Centre deleteItem in centreList)
                {
                    // A stored centre missing from the submitted list is deleted only if its
                    // CanDelete flag is true; a null Centres list skips reconciliation entirely.
                    int rows = rosterCentre.Centres.Count(c => c.CentreId == deleteItem.CentreId);
                    if (rows == 0 && deleteItem.CanDelete)
                    {
                        DeleteCentre(deleteItem);
                    }
                }
                foreach (Common.Centre c in rosterCentre.Centres)
                {
                    // saveSubCentres is false, so sub-centres are not reconciled when centres are
                    // saved from here.
                    SaveCentre(c, false, showLegacy, currentUser);
                }

            }

            // RecordId.Value is read after the save, so a new roster centre must have its id by
            // now.
            UpdateRosterCentreDisplayIndex((int)rosterCentre.RecordId.Value, rosterCentre.DisplayIndex);

        }


        [DataObjectMethod(DataObjectMethodType.Delete)]
        public static void DeleteRosterCentre(Planet.Torvovel.TimeClock.Common.RosterCentre rosterCentre)
        {
            if (rosterCentre != null)
                General.DeleteRecord(rosterCentre);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<Shift> ListShift(int organisationId, bool showLegacy)
        {
            DataLayer dl = new DataLayer();

            return dl.ListShift(organisationId, showLegacy);
        }

        /// <summary>
        /// Maps each shift to a service entity, unpacking the two bit masks into separate booleans
        /// and converting minute counts to times. Loadings are fetched per shift in Shift mode, so
        /// N shifts make N loading queries on one DataLayer.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<ShiftServiceEntity> ListShiftServiceEntity(int organisationId, bool showLegacy)
        {
            DataLayer dl = new DataLayer();
            // EmployeeTypes bits: 0x01 salaried, 0x02 full time, 0x04 part time, 0x08 casual.
            // WeekDays bits: 0x01 Sunday, 0x02 Monday up to 0x40 Saturday. Example: WeekDays 0x22
            // sets Monday and Friday only. IsTimeFilterDefined is false when start and end minutes
            // are equal, and IsEntireShift is always the inverse of IsIntersectOnly.
            List<ShiftServiceEntity> shiftList = dl.ListShift(organisationId, showLegacy).Select(s => new ShiftServiceEntity
                                                     {
                                                         ShiftId = Convert.ToInt32(s.RecordId),
                                                         OrganisationId = s.OrganisationId,
                                                         AwardId = s.AwardId,
                                                         Name = s.Name,
                                                         TimeShiftStartInMins = s.TimeShiftStartInMins,
                                                         TimeShiftEndInMins = s.TimeShiftEndInMins,
                                                         EmployeeTypes = s.EmployeeTypes,
                                                         IsSalaried = ((s.EmployeeTypes & 0x01) == 0x00) ? false : true,
                                                         IsFulltime = ((s.EmployeeTypes & 0x02) == 0x00) ? false : true,
                                                         IsPartTime = ((s.EmployeeTypes & 0x04) == 0x00) ? false : true,
                                                         IsCasual = ((s.EmployeeTypes & 0x08) == 0x00) ? false : true,
                                                         WeekDays = s.WeekDays,
                                                         MondayChecked = ((s.WeekDays & 0x02) == 0x00) ? false : true,
                                                         TuesdayChecked = ((s.WeekDays & 0x04) == 0x00) ? false : true,
                                                         WednesdayChecked = ((s.WeekDays & 0x08) == 0x00) ? false : true,
                                                         ThursdayChecked = ((s.WeekDays & 0x10) == 0x00) ? false : true,
                                                         FridayChecked = ((s.WeekDays & 0x20) == 0x00) ? false : true,
                                                         SaturdayChecked = ((s.WeekDays & 0x40) == 0x00) ? false : true,
                                                         SundayChecked = ((s.WeekDays & 0x01) == 0x00) ? false : true,
                                                         DisplayIndex = s.DisplayIndex,
                                                         IsIntersectOnly = s.IsIntersectOnly,
                                                         IsEntireShift = !s.IsIntersectOnly,
                                                         IsLegacy = s.IsLegacy,
                                                         StartOfShift = ShiftServiceEntity.ConvertFromMinutesToTime(s.TimeShiftStartInMins),
                                                         EndOfShift = ShiftServiceEntity.ConvertFromMinutesToTime(s.TimeShiftEndInMins),
                                                         IsTimeFilterDefined = !(s.TimeShiftEndInMins == s.TimeShiftStartInMins),
                                                         LoadingList = LoadingMethods.ListLoading(dl, s.OrganisationId, Convert.ToInt32(s.RecordId), Loading.Mode.Shift).Select(l => new LoadingServiceEntity
                                                                        {
                                                                            LoadingId = l.NullableRecordId,
                                                                            ParentId = l.ParentId,
                                                                            LoadingCategoryId = l.LoadingCategoryId,
                                                                            LoadingCategory = l.LoadingCategory,
                                                                            LoadingMode = LoadingServiceEntity.Mode.Shift,
                                                                            LoadingPercentage = l.LoadingPercentage,
                                                                            LoadingPercentageForCasual = l.LoadingPercentageForCasual,
                                                                            LoadingPercentageForFulltime = l.LoadingPercentageForFulltime,
                                                                            LoadingPercentageForPartTime = l.LoadingPercentageForPartTime,
                                                                            LoadingPercentageForSalaried = l.LoadingPercentageForSalaried,
                                                                            LoadingPerHour = l.LoadingPerHour,
                                                                            LoadingPerTimecard = l.LoadingPerTimecard
                                                                        }).ToList()
                                                     }).ToList();

            return shiftList;
        }

        /// <summary>
        /// Rebuilds the stored numeric fields from the editable ones: start and end times become
        /// minutes after midnight and the checkbox flags become the two bit masks. It is the
        /// reverse of the unpacking in ListShiftServiceEntity and uses the same bit values.
        /// </summary>
        private static void CalculateShiftFields(ShiftServiceEntity item)
        {
            // Only hour and minute count. Example: a start of 07:30 gives 7 * 60 + 30 = 450.
            item.TimeShiftStartInMins = (item.StartOfShift.Hour * 60) + item.StartOfShift.Minute;
            item.TimeShiftEndInMins = (item.EndOfShift.Hour * 60) + item.EndOfShift.Minute;
            // WeekDays is reset to 0 first so that flags from an earlier value cannot survive;
            // each bit is added at most once. Example: Monday and Friday checked give 0x02 + 0x20
            // = 34.
            item.WeekDays = 0;
            item.WeekDays += item.MondayChecked ? 0x02 : 0;
            item.WeekDays += item.TuesdayChecked ? 0x04 : 0;
            item.WeekDays += item.WednesdayChecked ? 0x08 : 0;
            item.WeekDays += item.ThursdayChecked ? 0x10 : 0;
            item.WeekDays += item.FridayChecked ? 0x20 : 0;
            item.WeekDays += item.SaturdayChecked ? 0x40 : 0;
            item.WeekDays += item.SundayChecked ? 0x01 : 0;

            // Employee types are rebuilt the same way. Example: full time and casual give 0x0002 +
            // 0x0008 = 10.
            item.EmployeeTypes = 0;
            item.EmployeeTypes += item.IsSalaried ? 0x0001 : (int)0;
            item.EmployeeTypes += item.IsFulltime ? 0x0002 : (int)0;
            item.EmployeeTypes += item.IsPartTime ? 0x0004 : (int)0;
            item.EmployeeTypes += item.IsCasual ? 0x0008 : (int)0;

        }

        /// <summary>
        /// Applies a batch of edited shifts: deleted ones are removed through
        /// DataLayer.DeleteShift, the rest are recalculated, saved, and have their loadings saved.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveShiftLoading(List<ShiftServiceEntity> shiftList, string currentUser)
        {
            foreach (ShiftServiceEntity item in shiftList)
            {
                if (item.IsDeleted)
                {
                    DataLayer dl = new DataLayer();
                    dl.DeleteShift(item.ShiftId);
                }
                else
                {
                    // Must run before the copy below, since it refreshes the minute and mask
                    // fields that are copied onto the Shift record.
                    CalculateShiftFields(item);

                    // Save
                    Shift shift = new Shift();
                    // A positive ShiftId marks an existing shift; zero or less leaves RecordId
                    // unset for a new one.
                    if (item.ShiftId > 0)
                        shift.RecordId = item.ShiftId;
                    shift.OrganisationId = item.OrganisationId;
                    shift.Name = item.Name;
                    shift.TimeShiftStartInMins = item.TimeShiftStartInMins;
                    shift.TimeShiftEndInMins = item.TimeShiftEndInMins;
                    shift.EmployeeTypes = item.EmployeeTypes;
                    shift.WeekDays = item.WeekDays;
                    shift.IsIntersectOnly = item.IsIntersectOnly;
                    shift.IsLegacy = item.IsLegacy;
                    shift.DisplayIndex = item.DisplayIndex;
                    shift.UpdatedBy = currentUser;
                    shift.CreatedBy = currentUser;

                    General.SaveRecord(shift);
                    // Loadings are saved after the shift because each needs the shift's RecordId;
                    // loadings missing from the list are not deleted here.
                    foreach (LoadingServiceEntity item2 in item.LoadingList)
                    {
                        ShiftLoading shiftLoading = new ShiftLoading();
                        shiftLoading.LoadingCategoryId = item2.LoadingCategoryId;
                        // For a new shift this reads the id that the save above gave the record.
                        shiftLoading.ShiftId = (int)(shift.RecordId.Value);
                        // Shift loadings carry the flat percentage, per-hour and per-timecard
                        // values, whereas public holiday loadings carry the four per-employee-type
                        // percentages.
                        shiftLoading.LoadingPercentage = item2.LoadingPercentage;
                        shiftLoading.LoadingPerHour = item2.LoadingPerHour;
                        shiftLoading.LoadingPerTimecard = item2.LoadingPerTimecard;

                        if (item2.LoadingId != null)
                        {
                            if (item2.LoadingId.Value > 0)
                                shiftLoading.RecordId = item2.LoadingId;
                        }
                        shiftLoading.UpdatedBy = currentUser;
                        shiftLoading.CreatedBy = currentUser;

                        General.SaveRecord(shiftLoading);
                    }
                }
            }
        }

        public static bool AuthorisationCodeExists(int? organisationId, string authorisationCode)
        {
            DataLayer dl = new DataLayer();
            return dl.AuthorisationCodeExists(organisationId, authorisationCode);
        }

        /// <summary>
        /// Keeps only centres whose type belongs to one of the given centre type groups, removing
        /// the rest from the passed list itself and returning that same list. A null group list
        /// returns the list untouched; an empty one removes everything.
        /// </summary>
        public static List<Common.Centre> FilterCentresByCentreTypeGroup(List<Common.Centre> centres, List<int> includedCentreTypeGroups)
        {
            if (includedCentreTypeGroups != null)
            {
                List<CentreType> centreTypeList = ListCentreType();
                // The join turns group ids into centre type ids. Example: types 1 and 2 in group 5
                // and type 3 in group 6, with groups [5], give [1, 2]; centres of type 3 are then
                // removed.
                List<int> includedCentreTypes = centreTypeList.Join(includedCentreTypeGroups, i => i.CentreTypeGroupId, j => j, (i, j) => i.CentreTypeId).ToList();
                centres.RemoveAll(c => !includedCentreTypes.Contains(c.CentreTypeId));
            }
            return centres;
        }

        /// <summary>
        /// Same in-place filtering as above, but by centre type ids directly, with no centre type
        /// lookup.
        /// </summary>
        public static List<Common.Centre> FilterCentres(List<Common.Centre> centres, List<int> includedCentreTypes)
        {
            if (includedCentreTypes != null)
            {
                centres.RemoveAll(c => !includedCentreTypes.Contains(c.CentreTypeId));
            }
            return centres;
        }

        public static void InsertSiteDepartments(int siteID, string currentUser)
        {
            DataLayer dl = new DataLayer();
            dl.InsertSiteDepartments(siteID, currentUser);
        }

        /// <summary>
        /// The four display index updates go straight to DataLayer; the save methods above call
        /// them after saving the record so the new order is written even when the record's own save
        /// does not carry it.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void UpdateDepartmentDisplayIndex(int departmentId, int displayIndex)
        {
            DataLayer dl = new DataLayer();
            dl.UpdateDepartmentDisplayIndex(departmentId, displayIndex);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void UpdateCentreDisplayIndex(int centreId, int displayIndex)
        {
            DataLayer dl = new DataLayer();
            dl.UpdateCentreDisplayIndex(centreId, displayIndex);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void UpdateRosterCentreDisplayIndex(int rosterCentreId, int displayIndex)
        {
            DataLayer dl = new DataLayer();
            dl.UpdateRosterCentreDisplayIndex(rosterCentreId, displayIndex);
        }

        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void UpdateSubCentreDisplayIndex(int subCentreId, int displayIndex)
        {
            DataLayer dl = new DataLayer();
            dl.UpdateSubCentreDisplayIndex(subCentreId, displayIndex);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<UserListReportItem> ListReportUserPasswords(int? organisationId, int? siteId)
        {
            DataLayer dl = new DataLayer();
            List<UserListReportItem> report = dl.ListReportUserPasswords(organisationId, siteId);
            return report;
        }

        /// <summary>
        /// Arranges the user report into a two-level tree: one node per organisation, each holding
        /// one node per role name, each holding that role's report rows. Returns null when the
        /// DataLayer returns null.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static List<UserListReportItem> ListReportUserPasswordsTreeByRole(int? organisationId, int? siteId)
        {
            DataLayer dl = new DataLayer();
            List<UserListReportItem> report = dl.ListReportUserPasswords(organisationId, siteId);
            if (report == null)
                return null;

            // Max picks a single value per group for the organisation name and display index.
            // Every role node gets RoleRank 1, so ordering roles by it keeps their grouping order,
            // while rows inside a role are ordered by their own RoleRank; organisations are
            // ordered by display index.
            List<UserListReportItem> tree = report
                                            .GroupBy(o => o.OrganisationId)
                                            .Select(org => new UserListReportItem
                                            {
                                                OrganisationId = org.Key,
                                                Organisation = org.Max(o1 => o1.Organisation),
                                                OrganisationDisplayIndex = org.Max(o1 => o1.OrganisationDisplayIndex),
                                                Children = org.GroupBy(r => r.RoleName)
                                                        .Select(role => new UserListReportItem
                                                        {
                                                            RoleRank = 1,
                                                            RoleName = role.Max(r1 => r1.RoleName),
                                                            Children = role.Select(u => u).OrderBy(f => f.RoleRank).ToList()
                                                        }
                                            ).OrderBy(i => i.RoleRank).ToList()
                                            })
                                            .OrderBy(o => o.OrganisationDisplayIndex).ToList();

            return tree;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public static DateTime? GetApplicationCurrentDateTime()
        {
            DataLayer dl = new DataLayer();
            return dl.GetApplicationCurrentDateTime();
        }

        /// <summary>
        /// This function is used to save the related cultures and layout level for an organisation.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public static void SaveOrganisationCultureSettings(int organisationId, int lcidGeneral, int lcidNumberFormat, int lcidDateFormat, string dateFormatMY, int layoutLevel, string currentUser)
        {
            // All culture and layout values are forwarded in one call with the current user.
            DataLayer dl = new DataLayer();
            dl.SaveOrganisationCultureSettings(organisationId, lcidGeneral, lcidNumberFormat, lcidDateFormat, dateFormatMY, layoutLevel, currentUser);
        }

    }


    
}
