/*
 * Holds one link between an award and an overtime rule, with the rule's name carried alongside, as
 * a serializable object that tells listeners about changes. Each setter compares the incoming
 * value with the current one, and only when they differ does it store the value and call
 * RaisePropertyChanged, which passes the property's name to any PropertyChanged subscribers.
 * ColumnNames keeps the column spelling for each property.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class AwardOvertimeRuleServiceEntity : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Nullable, unlike the other ids, so null ("no id yet") stays a separate state from 0.
        /// </summary>
        private Int64? _awardOvertimeId;
        private Int32 _awardId;
        private Int32 _overtimeRuleId;
        private String _overtimeRuleName;
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the AwardOvertimeId.
        /// </summary>
        /// <value>The AwardOvertimeId.</value>
        [DataMember]
        public Int64? AwardOvertimeId
        {
            get { return _awardOvertimeId; }
            set
            {
                // Nullable Equals treats two nulls as equal, so setting null over null raises
                // nothing. Setting null over 0, or 0 over null, counts as a change.
                if (!AwardOvertimeId.Equals(value))
                {
                    _awardOvertimeId = value;
                    this.RaisePropertyChanged("AwardOvertimeId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the AwardId.
        /// </summary>
        /// <value>The AwardId.</value>
        [DataMember]
        public Int32 AwardId
        {
            get { return _awardId; }
            set
            {
                if (!AwardId.Equals(value))
                {
                    _awardId = value;
                    this.RaisePropertyChanged("AwardId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the OvertimeRuleId.
        /// </summary>
        /// <value>The OvertimeRuleId.</value>
        [DataMember]
        public Int32 OvertimeRuleId
        {
            get { return _overtimeRuleId; }
            set
            {
                if (!OvertimeRuleId.Equals(value))
                {
                    _overtimeRuleId = value;
                    this.RaisePropertyChanged("OvertimeRuleId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the OvertimeRuleName.
        /// </summary>
        /// <value>The OvertimeRuleName.</value>
        [DataMember]
        public String OvertimeRuleName
        {
            get { return _overtimeRuleName; }
            set
            {
                // Compares references, not text. Setting the same instance again raises nothing,
                // but an equal string held in a different instance is stored and raises the event.
                if (!object.ReferenceEquals(OvertimeRuleName, value))
                {
                    _overtimeRuleName = value;
                    this.RaisePropertyChanged("OvertimeRuleName");
                }
            }
        }
        #endregion

        protected virtual void RaisePropertyChanged(String propertyName)
        {
            // With no subscribers the event field is null, so this check skips the call instead of
            // throwing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        #region Construct
        public AwardOvertimeRuleServiceEntity()
        {
        }
        #endregion

        #region ColumnNames
        public static class ColumnNames
        {
            /// <summary>
            /// Column names can differ from property names in casing, for example AwardOvertimeId
            /// maps to AwardOvertimeID. Use these constants rather than the property names.
            /// </summary>
            public const string AwardOvertimeId = "AwardOvertimeID";
            public const string AwardId = "AwardID";
            public const string OvertimeRuleId = "OvertimeRuleId";
            public const string OvertimeRuleName = "OvertimeRuleName";
        }
        #endregion
    }
}
