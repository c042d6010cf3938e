/*
 * Represents a batch of decisions for one site and property code, with its publication state and
 * two child lists of decisions and decision dates. It derives from Record and implements
 * IPublisherData. It declares its own PropertyChanged event and RaisePropertyChanged method, which
 * each setter here calls after an equality check. SqlParameters sends only the six scalar columns,
 * so the two lists travel only through serialization. The identifier parameter is taken from the
 * inherited NullableRecordId, while the DecisionBatchId property is a separate int field.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DecisionBatch : Record, INotifyPropertyChanged, IPublisherData
    {
         public static class ColumnNames
        { 
            public const string DecisionBatchId = "DecisionBatchId";
            public const string SiteId = "SiteId";
            public const string PropertyCode = "PropertyCode";
            public const string DecisionTypeId = "DecisionTypeId";
            public const string IsPublished = "IsPublished";
            public const string DatePublished = "DatePublished";
        }

        public override SqlParameter[] SqlParameters()
        {
            // The DecisionBatchId parameter comes from NullableRecordId, not from the
            // DecisionBatchId property, so setting that property alone does not change what is
            // sent. DatePublished goes out as DateTime?, so a null date is passed through as a
            // nullable value.
            return new SqlParameter[] 
            { 
                Utilities.MakeInputOutputParameter<Nullable<Int64>>("DecisionBatchId", this.NullableRecordId),
                Utilities.MakeInputParameter<int>("SiteId", this.SiteId),
                Utilities.MakeInputParameter<string>("PropertyCode", this.PropertyCode),
                Utilities.MakeInputParameter<int>("DecisionTypeId", this.DecisionTypeId),
                Utilities.MakeInputParameter<bool>("IsPublished", this.IsPublished),
                Utilities.MakeInputParameter<DateTime?>("DatePublished", this.DatePublished)
            };
        }

        private int _decisionBatchId;
        [DataMember]
        public int DecisionBatchId
        {
            get { return this._decisionBatchId; }
            set
            {
                // Equality guard: assigning the current value raises no event.
                if (!this.DecisionBatchId.Equals(value))
                {
                    this._decisionBatchId = value;
                    this.RaisePropertyChanged("DecisionBatchId");
                }
            }
        }

        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return this._siteId; }
            set
            {
                if (!this.SiteId.Equals(value))
                {
                    this._siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        private string _propertyCode;
        [DataMember]
        public string PropertyCode
        {
            get { return this._propertyCode; }
            set
            {
                // Strings are compared by reference: the same text in a new instance still counts
                // as a change.
                if (!ReferenceEquals(this.PropertyCode, value))
                {
                    this._propertyCode = value;
                    this.RaisePropertyChanged("PropertyCode");
                }
            }
        }

        private int _decisionTypeId;
        [DataMember]
        public int DecisionTypeId
        {
            get { return this._decisionTypeId; }
            set
            {
                if (!this.DecisionTypeId.Equals(value))
                {
                    this._decisionTypeId = value;
                    this.RaisePropertyChanged("DecisionTypeId");
                }
            }
        }

        private bool _isPublished;
        /// <summary>
        /// Whether this batch has been published.
        /// </summary>
        [DataMember]
        public bool IsPublished
        {
            get { return this._isPublished; }
            set
            {
                if (!this.IsPublished.Equals(value))
                {
                    this._isPublished = value;
                    this.RaisePropertyChanged("IsPublished");
                }
            }
        }

        private DateTime? _datePublished;
        /// <summary>
        /// This is the date on which the batch was published.
        ///</summary>
        [DataMember]
        public DateTime? DatePublished
        {
            get { return this._datePublished; }
            set
            {
                // Nullable equality: null equals null, but null against any date differs. Moving
                // from no date to a date, or back to null, therefore stores the value and raises
                // the event.
                if (!this.DatePublished.Equals(value))
                {
                    this._datePublished = value;
                    this.RaisePropertyChanged("DatePublished");
                }
            }
        }

        private List<Decision> _decisionList;
        [DataMember]
        public List<Decision> DecisionList
        {
            get { return this._decisionList; }
            set
            {
                // Only replacing the list instance raises the event. Adding to or removing from
                // the current list goes through no setter and raises no notification.
                if (!ReferenceEquals(this.DecisionList, value))
                {
                    this._decisionList = value;
                    this.RaisePropertyChanged("DecisionList");
                }
            }
        }

        private List<DecisionDate> _decisionDateList;
        [DataMember]
        public List<DecisionDate> DecisionDateList
        {
            get { return this._decisionDateList; }
            set
            {
                if (!ReferenceEquals(this.DecisionDateList, value))
                {
                    this._decisionDateList = value;
                    this.RaisePropertyChanged("DecisionDateList");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps it from becoming null between the check and the
            // call.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
