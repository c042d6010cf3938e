/*
 * Holds one node of a tree of distribution-channel items that can be serialized as a data contract
 * and watched through PropertyChanged. Each setter stores a new value and raises the event only
 * when its equality check sees a change. The static GetCollection overloads turn lists of
 * RosterCentre, Centre, SubCentre and MicroCentre records into flat lists of nodes. Each node
 * keeps its parent's id in ParentId, so a caller can link one level to the one above by matching
 * ParentId to Id and then fill Children itself.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DistributionChannelDataItem : INotifyPropertyChanged
    {
        public DistributionChannelDataItem()
        {
        }

        private int _id;
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // int.Equals compares by value, so assigning the current id again stores nothing
                // and raises no event.
                if (!Id.Equals(value))
                {
                    _id = value;
                    RaisePropertyChanged("Id");
                }
            }
        }

        private int _parentId;
        [DataMember]
        public int ParentId
        {
            get { return _parentId; }
            set
            {
                // The check reads through the ParentId getter, which returns the backing field, so
                // it always compares against the stored value.
                if (!ParentId.Equals(value))
                {
                    _parentId = value;
                    RaisePropertyChanged("ParentId");
                }
            }
        }

        private string _displayName;
        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                // ReferenceEquals compares references, not text. A different string instance with
                // the same characters still counts as a change and raises DisplayName, while
                // assigning the same instance, or null over null, raises nothing.
                if (!ReferenceEquals(DisplayName, value))
                {
                    _displayName = value;
                    RaisePropertyChanged("DisplayName");
                }
            }
        }

        private DataItemType _nodeType;
        [DataMember]
        public DataItemType NodeType
        {
            get { return _nodeType; }
            set
            {
                if (!ReferenceEquals(NodeType, value))
                {
                    _nodeType = value;
                    RaisePropertyChanged("NodeType");
                }
            }
        }

        private MicroCentrePmsProfile _mappingNodeInfo;
        [DataMember]
        public MicroCentrePmsProfile MappingNodeInfo
        {
            get { return _mappingNodeInfo; }
            set
            {
                if (!ReferenceEquals(MappingNodeInfo, value))
                {
                    _mappingNodeInfo = value;
                    RaisePropertyChanged("MappingNodeInfo");
                }
            }
        }

        private List<DistributionChannelDataItem> _children;
        [DataMember]
        public List<DistributionChannelDataItem> Children
        {
            get 
            {
                // The list is created on first read, so callers can Add to Children without a null
                // check. A deserialized item whose children are absent also gets an empty list
                // here.
                if (_children == null)
                {
                    _children = new List<DistributionChannelDataItem>();
                }

                return _children;
            }
            // The setter stores its value; a null value is replaced by a new list on the next read
            // of the getter.
            set { _children = value; }
        }

        #region Static Methods

        /// <summary>
        /// Maps each roster centre to a RosterCentre node whose ParentId is the roster centre's
        /// DepartmentId. The result keeps input order and is empty for an empty list, and foreach
        /// throws NullReferenceException if list is null. Children is left empty and
        /// MappingNodeInfo stays null.
        /// </summary>
        public static List<DistributionChannelDataItem> GetCollection(List<RosterCentre> list)
        {
            List<DistributionChannelDataItem> childrenList = new List<DistributionChannelDataItem>();

            foreach (RosterCentre rosterCentre in list)
            {
                // The initializer runs each setter, but no handler can be attached yet, so no
                // PropertyChanged is raised while the node is built.
                DistributionChannelDataItem dcdi = new DistributionChannelDataItem()
                {
                    Id = (int)rosterCentre.RecordId.Value,
                    ParentId = rosterCentre.DepartmentId,
                    DisplayName = rosterCentre.Name,
                    NodeType = DataItemType.RosterCentre,
                    MappingNodeInfo = null
                };

                childrenList.Add(dcdi);
            }

            return childrenList;
        }

        /// <summary>
        /// Centres take RosterCentreId as ParentId, so they attach under the roster-centre nodes
        /// whose Id matches.
        /// </summary>
        public static List<DistributionChannelDataItem> GetCollection(List<Centre> list)
        {
            List<DistributionChannelDataItem> childrenList = new List<DistributionChannelDataItem>();

            foreach (Centre centre in list)
            {
                DistributionChannelDataItem dcdi = new DistributionChannelDataItem()
                {
                    Id = (int)centre.RecordId.Value,
                    ParentId = centre.RosterCentreId,
                    DisplayName = centre.Name,
                    NodeType = DataItemType.Centre,
                    MappingNodeInfo = null
                };

                childrenList.Add(dcdi);
            }

            return childrenList;
        }

        /// <summary>
        /// Sub-centres point at their centre through CentreId.
        /// </summary>
        public static List<DistributionChannelDataItem> GetCollection(List<SubCentre> list)
        {
            List<DistributionChannelDataItem> childrenList = new List<DistributionChannelDataItem>();

            foreach (SubCentre subCentre in list)
            {
                DistributionChannelDataItem dcdi = new DistributionChannelDataItem()
                {
                    Id = (int)subCentre.RecordId.Value,
                    ParentId = subCentre.CentreId,
                    DisplayName = subCentre.Name,
                    NodeType = DataItemType.SubCentre,
                    MappingNodeInfo = null
                };

                childrenList.Add(dcdi);
            }

            return childrenList;
        }

        /// <summary>
        /// Micro-centres point at their sub-centre through SubCentreId, the deepest level these
        /// overloads build.
        /// </summary>
        public static List<DistributionChannelDataItem> GetCollection(List<MicroCentre> list)
        {
            List<DistributionChannelDataItem> childrenList = new List<DistributionChannelDataItem>();

            foreach (MicroCentre microCentrc in list)
            {
                DistributionChannelDataItem dcdi = new DistributionChannelDataItem()
                {
                    Id = (int)microCentrc.RecordId.Value,
                    ParentId = microCentrc.SubCentreId,
                    DisplayName = microCentrc.Name,
                    NodeType = DataItemType.MicroCentre,
                    MappingNodeInfo = null
                };

                childrenList.Add(dcdi);
            }

            return childrenList;
        }

        #endregion

        #region INotifyPropeprtyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tests PropertyChanged for null before invoking it, so a change with no subscribers does
        /// nothing. Because it is virtual, a subclass can change how notifications are sent.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
