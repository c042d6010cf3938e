/*
 * Holds one link between an award and an overtime rule as a change-notifying, data-contract record
 * built on Record. The row key is the inherited RecordId, exposed as AwardOvertimeId, while
 * AwardId and OvertimeRuleId sit in their own fields. OvertimeRuleName is carried for display and
 * serialization but is never sent to the database. SqlParameters turns the key and the two ids
 * into SQL parameters, and ColumnNames gives the matching names for reading rows back.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class AwardOvertime : Record
    {
        private string _overtimeRuleName;
        private int _awardId;
        private int _overtimeRuleId;

        [DataMember]
        public string OvertimeRuleName
        {
            get { return _overtimeRuleName; }
            set
            {
                // String != compares text, so assigning an equal string raises no event.
                if (OvertimeRuleName != value)
                {
                    _overtimeRuleName = value;
                    RaisePropertyChanged("OvertimeRuleName");
                }
            }
        }

        /// <summary>
        /// The key goes in as an input-output parameter built from NullableRecordId, and the two
        /// ids go in as inputs; OvertimeRuleName has no parameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                     {
                        Utilities.MakeInputOutputParameter(
                            "AwardOvertimeID", NullableRecordId),
                        Utilities.MakeInputParameter("AwardID", AwardId),
                        Utilities.MakeInputParameter(
                            "OvertimeRuleID", OvertimeRuleId),
                    };
        }

        [DataMember]
        public int AwardOvertimeId
        {
            get { return RecordId.ToInt(); }
            // Unlike the other setters, this one writes RecordId and raises the notification even
            // when the id is unchanged.
            set
            {
                RecordId = value;
                RaisePropertyChanged("AwardOvertimeId");
            }
        }

        [DataMember]
        public int AwardId
        {
            get { return _awardId; }
            set
            {
                if (AwardId.Equals(value) == false)
                {
                    _awardId = value;
                    RaisePropertyChanged("AwardId");
                }
            }
        }

        [DataMember]
        public int OvertimeRuleId
        {
            get { return _overtimeRuleId; }
            set
            {
                if (OvertimeRuleId.Equals(value) == false)
                {
                    _overtimeRuleId = value;
                    RaisePropertyChanged("OvertimeRuleId");
                }
            }
        }


        #region Column names

        public static class ColumnNames
        {
            public const string AwardOvertimeId = "AwardOvertimeID";
            public const string AwardId = "AwardID"; 
            public const string OvertimeRuleId = "OvertimeRuleID";
        }

        #endregion Column names
    }
}
