/*
 * Serves as a static business layer for SMS and email notification rules, passing most calls
 * straight through to a fresh Data.DataLayer. Saving a rule writes the rule and then reconciles
 * its stored recipients against the incoming list by UserId. ListSMSRule fills each rule's
 * Recipients and feeds GetSMSRuleServiceEntity and GetSMSPolicy. GetSMSRuleServiceEntity folds a
 * site's rules for one type into one entity taken from the first rule. ListSMSRoomLimit uses that
 * entity per site to build room-limit messages from booking counts. SaveSMSRuleList applies
 * deletions before saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Business
{
    /// <summary>
    /// Holds no fields, so calls share no state apart from the database behind DataLayer.
    /// </summary>
    public class SMSMethods
    {
        /// <summary>
        /// Marks the method as an update method for designer-driven data sources such as
        /// ObjectDataSource.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update)]
        public static void SaveSMSRule(Planet.Torvovel.TimeClock.Common.SMSRule smsRule, string currentUser)
        {
            //Save SMSRule
            Data.DataLayer dl = new Data.DataLayer();
            // The rule row is saved before recipients are reconciled, so the recipient writes use
            // smsRule.SMSRuleId as it stands after this save.
            dl.SaveSMSRule(smsRule, currentUser);

            //Delete Recipients
            List<AspUser> oldRecipients = dl.ListSMSRuleRecipients(smsRule.SMSRuleId);
            // Removes stored recipients missing from the incoming list. With stored {1,2,3} and
            // incoming {2,4}, users 1 and 3 are deleted, 4 is added below, and 2 is left alone.
            foreach (AspUser deletedItem in oldRecipients)
            {
                // When Recipients is null the check is skipped, so every stored recipient is
                // deleted.
                if (smsRule.Recipients != null)
                {
                    if (smsRule.Recipients.Count(i => i.UserId == deletedItem.UserId) != 0)
                    {
                        continue;
                    }
                }
                
                dl.DeleteSMSRuleRecipients(smsRule.SMSRuleId, deletedItem.UserId);
            }

            //Add Recipients
            if (smsRule.Recipients != null)
            {
                foreach (AspUser newItem in smsRule.Recipients)
                {
                    // oldRecipients was read before the deletions, so new users are compared with
                    // the stored set from the start of the call, matched by UserId only.
                    if (oldRecipients.Count(i => i.UserId == newItem.UserId) == 0)
                    {
                        dl.SaveSMSRuleRecipients(smsRule.SMSRuleId, newItem.UserId, currentUser);
                    }
                }
            }
             
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update)]
        public static void SaveSMSRuleList(List<SMSRule> smsRules, List<int> deletedRuleIds, string currentUser)
        {
            // Listed rule ids are deleted first through General.DeleteRecord, then every rule in
            // smsRules is saved with its recipient reconciliation.
            foreach (int deletedRuleId in deletedRuleIds)
            {
                General.DeleteRecord(deletedRuleId, typeof (SMSRule));
            }
            foreach (SMSRule item in smsRules)
            {
                SaveSMSRule(item, currentUser);
            }
        }

        public static List<SMSRule> ListSMSRule(int siteId, int? smsRuleTypeId)
        {
            Data.DataLayer dl = new Data.DataLayer();
            List<SMSRule> smsRules = dl.ListSMSRule(siteId, smsRuleTypeId);
            foreach (SMSRule item in smsRules)
            {
                // Costs one extra data-layer query per rule to fill Recipients.
                item.Recipients = dl.ListSMSRuleRecipients(item.SMSRuleId);
            }
            return smsRules;
        }

        public static List<SMSRuleType> ListSMSRuleType(int? smsRuleTypeId)
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.GetSMSRuleType(smsRuleTypeId);
        }

        public static SMSRuleServiceEntity GetSMSRuleServiceEntity(int siteId, int smsRuleTypeId)
        {
            Data.DataLayer dl = new Data.DataLayer();
            List<SMSRuleType> smsRuleTypes = dl.GetSMSRuleType(smsRuleTypeId);
            // Returns null when the data layer finds no rule type, so callers must check for null
            // before using the entity.
            if (smsRuleTypes == null || smsRuleTypes.Count == 0)
            {
                return null;
            }
            SMSRuleServiceEntity entity = new SMSRuleServiceEntity();
            entity.SiteId = siteId;
            entity.SMSRuleTypeId = smsRuleTypeId;
            // Uses ListSMSRule, so the rules come back with their recipients already loaded.
            entity.SMSRules = ListSMSRule(siteId, smsRuleTypeId);
            entity.Params = smsRuleTypes[0].Params;
            entity.Description = smsRuleTypes[0].Description;

            // Rule-level settings come from the first rule only. With no rules, these fields keep
            // the entity's own defaults.
            if (entity.SMSRules != null && entity.SMSRules.Count > 0)
            {
                entity.Roles = entity.SMSRules[0].Roles;
                entity.TemplateData = entity.SMSRules[0].TemplateData;
                entity.Activated = entity.SMSRules[0].Activated;
                entity.ChangeType = entity.SMSRules[0].ChangeType;
                entity.Variance = entity.SMSRules[0].Variance;
                entity.Period = entity.SMSRules[0].Period;
                entity.EmployeeIds = entity.SMSRules[0].EmployeeIds;
                entity.DepartmentIds = entity.SMSRules[0].DepartmentIds;
                entity.NoSatisfiedRecordsToSend2ndMessages = entity.SMSRules[0].NoSatisfiedRecordsToSend2ndMessages;
            }
            return entity;
        }

        public static SMSPolicy GetSMSPolicy(int organisationId, int siteId)
        {
            SMSPolicy policy = new SMSPolicy();
            Data.DataLayer dl = new Data.DataLayer();
            policy.SiteId = siteId;
            policy.SMSActivated = dl.GetSiteSMSActivation(siteId);
            // Passes null as the rule-type filter to ListSMSRule and the data layer.
            policy.SMSRules = ListSMSRule(siteId, null);
            policy.RosteringDepartments = dl.ListDepartment(organisationId, siteId, null, false, null, true);
            return policy;
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update)]
        public static void SaveSiteSMSActivation(int siteId, bool smsActivated, string currentUser)
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.SaveSiteSMSActivation(siteId, smsActivated, currentUser);
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update)]
        public static void SaveSMSRuleActivation(int siteId, int smsRuleTypeId, bool activated, string currentUser)
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.SaveSMSRuleActivation(siteId, smsRuleTypeId, activated, currentUser);
        }

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update)]
        public static void SaveDepartmentSMSActivation(int departmentId, bool activated, string currentUser)
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.SaveDepartmentSMSActivation(departmentId, activated, currentUser);
        }

#region RateChange
        public static void SaveArchivedSMS(string content, string phoneNumber)
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.SaveArchivedSMS(content, phoneNumber);
        }

        public static bool CheckSMSSent(string content, string phoneNumber, DateTime? lastCheckedDate)
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.CheckSMSSent(content, phoneNumber, lastCheckedDate);
        }

        public static List<SMS> ListSMSNextReviewPriorTime()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListSMSNextReviewPriorTime();
        }

        public static List<SMS> ListSMSNextReviewPastTime()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListSMSNextReviewPastTime();
        }

        public static List<SMS> ListSMSLastReview()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListSMSLastReview();
        }

        public static List<SMS> ListSMSContractExpiry()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListSMSContractExpiry();
        }

        public static List<SMS> ListSMSRoster()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListSMSRoster();
        }

        public static List<SMS> ListSMSCompetitorRate()
        {
            Data.DataLayer dl = new Data.DataLayer();
            List<SMS> smss = dl.ListSMSCompetitorRate();
            // The rows are read before DeleteSMSCompetitorRate runs, so the returned list holds
            // what was stored before the delete. Swapping these two calls would change what
            // callers receive.
            DeleteSMSCompetitorRate();
            return smss;
        }

        public static List<SMS> ListSMSRoomLimit(int organisationId)
        {
            DateTime fromDate = DateTime.Today;
            // Sites are listed over a window from today to 365 days ahead.
            DateTime toDate = fromDate.AddDays(365);

            List<SMS> smsList = new List<SMS>();
            List<SiteBuch> sites = SiteMethods.ListSiteBuch(organisationId, fromDate, toDate);
            // These start at DateTime.Now but are overwritten for each qualifying site before they
            // are used.
            DateTime periodFromDate = DateTime.Now;
            DateTime periodToDate = DateTime.Now;
            DateTime lastPMSRateUpdateDate = DateTime.Now;
            foreach (SiteBuch site in sites)
            {
                SMSRuleServiceEntity entity = GetSMSRuleServiceEntity(site.SiteId,
                (int)SMSRuleTypes.RoomLimit);
                // A site is processed only if an entity exists, it is activated, and the first
                // rule's NotificationMethod has the SMS bit set. Because the check is bitwise, a
                // method value holding SMS together with other flags still passes.
                if (entity != null && entity.Activated && (entity.SMSRules[0].NotificationMethod & (int)NotificationTypes.SMS) == (int)NotificationTypes.SMS)
                {
                    // Get Limit
                    lastPMSRateUpdateDate = SiteMethods.GetSiteLastPMSRateUpdateDate(site.SiteId);
                    // The query window runs from the site's last PMS rate update forward by
                    // entity.Period days. For example, an update on the 10th with Period 7 gives
                    // the 17th.
                    periodFromDate = lastPMSRateUpdateDate.AddDays(entity.Period);
                    List<BookingRoomSold> roomSoldList = DataContractMethods.ListBookingRoomSoldByDate(site.PropCode,
                                                                                            lastPMSRateUpdateDate,
                                                                                            periodFromDate,
                                                                                            lastPMSRateUpdateDate,
                                                                                            entity.Variance,
                                                                                            true);
                    foreach (BookingRoomSold roomSold in roomSoldList)
                    {
                        // Variance serves as the room limit here. With Variance 50, every returned
                        // row with 50 or more rooms sold produces its own message.
                        if (roomSold.RoomSold >= entity.Variance)
                        {
                            // Create sms
                            SMS sms = new SMS();
                            string content = "";
                            // Takes the latest BookDate across all rows of the site, not of this
                            // row. Every message for one site therefore shows the same booking
                            // time.
                            periodToDate = roomSoldList.Max(i => i.BookDate);
                            // Fills the three template placeholders, then appends the arrival date
                            // and room count directly after the template text with no separator
                            // added.
                            content = entity.TemplateData.Replace("#BOOKING_DATETIME#", periodToDate.ToString("dd/MM/yyyy HH:mm:ss"))
                                                                                    .Replace("#LIMIT_NUMBER#", entity.Variance.ToString())
                                                                                    .Replace("#SITE_NAME#", site.Name);
                            content = content + "Arrival Date: " + roomSold.ArrDate.ToString("dd/MM/yyyy") +
                                            ". Room sold: " + roomSold.RoomSold;
                            // Each message is tied to the first rule and carries the site's SMS
                            // credentials, plus the roles and employee ids from the entity.
                            sms.SMSRuleId = entity.SMSRules[0].SMSRuleId;
                            sms.SMSRuleTypeId = (int)SMSRuleTypes.RoomLimit;
                            sms.SiteId = site.SiteId;
                            sms.SMSUsername = site.SMSUsername;
                            sms.SMSPassword = site.SMSPassword;
                            sms.Roles = entity.Roles;
                            sms.Content = content;
                            sms.EmployeeId = -1;
                            sms.EmployeeIds = entity.EmployeeIds;
                            smsList.Add(sms);
                        }
                    }
                }
            }
            return smsList;
        }
#endregion

#region Email Daily Reports
        public static List<Email> ListEmailNextReviewPriorTime()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListEmailNextReviewPriorTime();
        }

        public static List<Email> ListEmailNextReviewPastTime()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListEmailNextReviewPastTime();
        }

        public static List<Email> ListEmailContractExpiry()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListEmailContractExpiry();
        }

        public static List<Email> ListEmailRoster()
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListEmailRoster();
        }

        /// <summary>
        /// Records a sent email keyed by rule type, recurring type and site. GetNumberEmailSent
        /// counts by the same three keys.
        /// </summary>
        public static void SaveArchivedEmail(string content, string emailAddress, int smsRuleTypeId, int recurringType, int siteId)
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.SaveArchivedEmail(content, emailAddress, smsRuleTypeId, recurringType, siteId);
        }

        /// <summary>
        /// Passes content, address and the last rate update date straight to the data layer, which
        /// decides whether this email was already sent.
        /// </summary>
        public static bool CheckEmailSent(string content, string emailAddress, DateTime lastRateUpdateDate)
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.CheckEmailSent(content, emailAddress, lastRateUpdateDate);
        }

        public static int GetNumberEmailSent(int smsRuleTypeId, int recurringType, int siteId)
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.GetNumberEmailSent(smsRuleTypeId, recurringType, siteId);
        }

        public static List<Recipient> ListEmployeeCentreManager(int siteId, int employeeId)
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListEmployeeCentreManager(siteId, employeeId);
        }

        public static List<Recipient> ListSiteCentreManager(int siteId)
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListSiteCentreManager(siteId);
        }
#endregion
        
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Update)]
        public static void SaveRosterSMS(RosterSMS rosterSMS)
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.SaveRosterSMS(rosterSMS);
        }

        public static void DeleteOldRosterSMS()
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.DeleteOldRosterSMS();
        }
        /// <summary>
        /// Arguments are passed on in the same order they are received.
        /// </summary>
        public static void SaveSMSCompetitorRateChangeTmp(int SMSRuleId, int SMSRuleTypeId, int SiteId, string SMSUsername, string SMSPassword, int Roles, string Content, string departmentIds)
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.SaveSMSCompetitorRateChangeTmp(SMSRuleId, SMSRuleTypeId, SiteId, SMSUsername, SMSPassword, Roles,  Content, departmentIds);
        }

        public static void DeleteSMSCompetitorRate()
        {
            Data.DataLayer dl = new Data.DataLayer();
            dl.DeleteSMSCompetitorRate();
        }

        #region Room Attendants
        public static List<SMS> ListSMSRoomAttendant(int siteId, DateTime eventDate, int employeeId)
        {
            Data.DataLayer dl = new Data.DataLayer();
            return dl.ListSMSRoomAttendant(siteId, eventDate, employeeId);
        }

        /// <summary>
        /// Returns String.Empty when construction succeeds, otherwise a message that includes the
        /// exception text. Exceptions thrown while constructing RoomAttendantsSMS are caught here,
        /// so callers must check the returned string.
        /// </summary>
        public static string SendRoomAttendantsSMS(int siteId, DateTime eventDate, int employeeId)
        {
            string error = string.Empty;
            try
            {
                // Nothing is called on the instance afterward, so any work it does happens in its
                // constructor.
                RoomAttendantsSMS sms = new RoomAttendantsSMS(siteId, eventDate, employeeId);
            }
            catch (Exception ex)
            {
                error = string.Format("Can not send sms to room attendant. {0}", ex.Message);
            }

            return error;
        }
        #endregion
    }
}
