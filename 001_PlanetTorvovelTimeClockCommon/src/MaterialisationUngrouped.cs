/*
 * Holds one flat row that pairs a distribution channel, an agent and a salesperson, each as an id
 * plus a display name, with a decimal rate. Every property is a data member whose setter writes
 * the backing field and raises PropertyChanged only when the incoming value differs. Ids and the
 * rate are compared by value, and display names by reference. ColumnNames supplies the matching
 * string constants for all seven properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class MaterialisationUngrouped
        : INotifyPropertyChanged
    {
        /// <summary>
        /// The id and display name for each party are separate properties. Setting one never
        /// updates the other, so callers must keep each pair consistent themselves.
        /// </summary>
        private int _distributionChannelId;
        [DataMember]
        public int DistributionChannelId
        {
            get { return _distributionChannelId; }
            set
            {
                if (!DistributionChannelId.Equals(value))
                {
                    _distributionChannelId = value;
                    RaisePropertyChanged("DistributionChannelId");
                }
            }
        }

        private string _distributionChannelDisplayName;
        [DataMember]
        public string DistributionChannelDisplayName
        {
            get { return _distributionChannelDisplayName; }
            set
            {
                // Reference equality means an equal but separately built string still triggers a
                // notification, while reassigning the same instance does not.
                if (!Object.ReferenceEquals(DistributionChannelDisplayName, value))
                {
                    _distributionChannelDisplayName = value;
                    RaisePropertyChanged("DistributionChannelDisplayName");
                }
            }
        }

        private int _agentId;
        [DataMember]
        public int AgentId
        {
            get { return _agentId; }
            set
            {
                // int.Equals on an unchanged id returns true, so no event is raised.
                if (!AgentId.Equals(value))
                {
                    _agentId = value;
                    RaisePropertyChanged("AgentId");
                }
            }
        }

        private string _agentDisplayName;
        [DataMember]
        public string AgentDisplayName
        {
            get { return _agentDisplayName; }
            set
            {
                if (!Object.ReferenceEquals(AgentDisplayName, value))
                {
                    _agentDisplayName = value;
                    RaisePropertyChanged("AgentDisplayName");
                }
            }
        }

        private int _salesPersonId;
        [DataMember]
        public int SalesPersonId
        {
            get { return _salesPersonId; }
            set
            {
                if (!SalesPersonId.Equals(value))
                {
                    _salesPersonId = value;
                    RaisePropertyChanged("SalesPersonId");
                }
            }
        }

        private string _salesPersonDisplayName;
        [DataMember]
        public string SalesPersonDisplayName
        {
            get { return _salesPersonDisplayName; }
            set
            {
                if (!Object.ReferenceEquals(SalesPersonDisplayName, value))
                {
                    _salesPersonDisplayName = value;
                    RaisePropertyChanged("SalesPersonDisplayName");
                }
            }
        }

        private decimal _rate;
        [DataMember]
        public decimal Rate
        {
            get { return _rate; }
            set
            {
                // decimal.Equals compares numeric value and ignores scale. Changing 1.0m to 1.00m
                // therefore counts as no change, and the stored scale stays 1.0m.
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Taking a local copy of the handler guards against the event being emptied between
            // the null check and the invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The constant values equal the property names character for character.
        /// </summary>
        public static class ColumnNames
        {
            public const string DistributionChannelId = "DistributionChannelId";
            public const string DistributionChannelDisplayName = "DistributionChannelDisplayName";
            public const string AgentId = "AgentId";
            public const string AgentDisplayName = "AgentDisplayName";
            public const string SalesPersonId = "SalesPersonId";
            public const string SalesPersonDisplayName = "SalesPersonDisplayName";
            public const string Rate = "Rate";
        }
    }
}
