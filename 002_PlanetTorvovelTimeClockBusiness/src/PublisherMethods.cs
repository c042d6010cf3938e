/*
 * Wraps the data layer for publishers, their per-site parameters and the publishing of decision
 * batches. Every method creates its own DataLayer and forwards to it; the class holds no fields,
 * so no state carries between calls. Only the batch-saving and decision-listing methods add logic
 * of their own. Decision batches are read with their decisions and dates attached, then marked
 * published batch by batch under the given user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Torvovel.TimeClock.Common;
using Planet.Torvovel.TimeClock.Data;

namespace Planet.Torvovel.TimeClock.Business
{
    public class PublisherMethods
    {
        #region Publisher methods
        public static void SavePublisher(Publisher publisher)
        {
            new DataLayer().SavePublisher(publisher);
        }

        public static void SavePublisherParameter(int publisherId, string parameterName)
        {
            new DataLayer().SavePublisherParameter(publisherId, parameterName);
        }

        public static List<Publisher> ListPublisher()
        {
            return new DataLayer().ListPublisher();
        }

        public static List<Publisher> ListActivePublisher()
        {
            return new DataLayer().ListActivePublisher();
        }

        /// <summary>
        /// The nullable organisation id is passed to the data layer unchanged, so any handling of
        /// null happens there.
        /// </summary>
        public static List<SitePublisher> ListSitePublisher(int? organisationId)
        {
            return new DataLayer().ListSitePublisher(organisationId);
        }

        public static List<SitePublisher> ListSitePublisherByPublisherId(int publisherId)
        {
            return new DataLayer().ListSitePublisherByPublisherId(publisherId);
        }

        public static void SaveSitePublisherParameter(SitePublisherParameter record)
        {
            new DataLayer().SaveSitePublisherParameter(record);
        }

        /// <summary>
        /// Works through the list in order. A record flagged IsDeleted is deleted by its
        /// SitePublisherId, and its parameters are skipped. Any other record is saved first and its
        /// parameters after it.
        /// </summary>
        public static void SaveSitePublisherAndParameterList(List<SitePublisher> records)
        {
            DataLayer method = new DataLayer();
            foreach (SitePublisher record in records)
            {
                if (record.IsDeleted)
                { 
                    method.DeleteSitePublisher(record.SitePublisherId);
                }
                else
                {
                    method.SaveSitePublisher(record);
                    // A null parameter list is allowed, and then only the site publisher itself is
                    // saved.
                    if (record.SitePublisherParameters != null)
                    {
                        foreach (SitePublisherParameter parameter in record.SitePublisherParameters)
                        {
                            // This runs after SaveSitePublisher returns, so each parameter takes
                            // whatever id the record holds at that point, including any id that
                            // save gave it.
                            parameter.SitePublisherId = record.SitePublisherId;
                            method.SaveSitePublisherParameter(parameter);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// siteId may be null and is forwarded as is.
        /// </summary>
        public static List<SitePublisherParameter> ListSitePublisherParameter(int publisherId, int organisationId, int? siteId)
        {
            return new DataLayer().ListSitePublisherParameter(publisherId, organisationId, siteId);
        }
        #endregion

        #region Decision publishing methods
        /// <summary>
        /// Makes three reads, all filtered by the same decisionTypeId, then groups the results in
        /// memory. For example, batch 7 receives every decision and every date whose
        /// DecisionBatchId is 7. A batch with no matches gets empty lists rather than null, and a
        /// decision whose batch id matches no loaded batch is not returned.
        /// </summary>
        public static List<DecisionBatch> ListDecisionForPublisher(int? decisionTypeId)
        {
            DataLayer method = new DataLayer();
            List<DecisionBatch> decisionBatchList = method.ListDecisionBatchForPublisher(decisionTypeId);
            // The second argument is null for both the decision read and the date read.
            List<Decision> decisionList = method.ListDecisionForPublisher(decisionTypeId, null);
            List<DecisionDate> decisionDateList = method.ListDecisionDateForPublisher(decisionTypeId, null);
            foreach (DecisionBatch batch in decisionBatchList)
            {
                // Each batch scans the whole list, so the work grows with the number of batches
                // times the number of decisions.
                batch.DecisionList = decisionList.Where(i => i.DecisionBatchId == batch.DecisionBatchId).ToList();
                batch.DecisionDateList = decisionDateList.Where(i => i.DecisionBatchId == batch.DecisionBatchId).ToList();
            }
            return decisionBatchList;
        }

        public static void SaveDecisionIsPublished(int decisionBatchId, string currentUser)
        {
            new DataLayer().SaveDecisionIsPublished(decisionBatchId, currentUser);
        }

        /// <summary>
        /// Makes one SaveDecisionIsPublished call per batch, in list order, all under the same
        /// user. An empty list makes no calls.
        /// </summary>
        public static void SavePublishedDecisionList(List<DecisionBatch> decisionBatchList, string currentUser)
        {
            DataLayer method = new DataLayer();
            foreach (DecisionBatch batch in decisionBatchList)
            {
                method.SaveDecisionIsPublished(batch.DecisionBatchId, currentUser);
            }
        }
        #endregion

        #region Legacy
        public static void SaveDayMarker(string propCode, DateTime date, decimal rate)
        {
            new DataLayer().SaveDayMarker(propCode, date, rate);
        }

        public static Publisher GetPublisherByName(string publisherName)
        {
            return new DataLayer().GetPublisherByName(publisherName);
        }

        public static List<RuleDecision> ListRuleDecisionForPublisher(int? decisionTypeId)
        {
            return new DataLayer().ListRuleDecisionForPublisher(decisionTypeId);
        }

        /// <summary>
        /// Every argument is forwarded unchanged and in the same order.
        /// </summary>
        public static void SaveProtelRestrictions(string propCode, string yieldLevelCode, string rateCodeDetail, string roomTypeCode, DateTime startDate, DateTime endDate, int rateAvailTypeId, int? param1, int? param2, string data, int? del)
        { 
            new DataLayer().SaveProtelRestrictions(propCode, yieldLevelCode, rateCodeDetail, roomTypeCode, startDate, endDate, rateAvailTypeId, param1, param2, data, del);
        }

        /// <summary>
        /// All eighteen arguments go through unchanged. Nullable values such as ruleDecisionId and
        /// dateEnd reach the data layer as null if they are null here.
        /// </summary>
        public static void SaveRuleDecision(int? ruleDecisionId, int? siteId, string propertyCode, int decisionTypeId, string yieldLevelCode, string rateGroupCode, string rateCode, string roomTypeCode, int rateAvailTypeId, DateTime dateStart, DateTime? dateEnd, string ruleName, int? param1, int? param2, decimal? rate, bool isPublished, DateTime? datePublished, string currentUser)
        {
            new DataLayer().SaveRuleDecision(ruleDecisionId, siteId, propertyCode, decisionTypeId, yieldLevelCode, rateGroupCode, rateCode, roomTypeCode, rateAvailTypeId, dateStart, dateEnd, ruleName, param1, param2, rate, isPublished, datePublished, currentUser);
        }
        #endregion
    }
}
