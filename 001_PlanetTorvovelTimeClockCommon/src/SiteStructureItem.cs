/*
 * Models a node in a site tree whose tri-state check box cascades: checking or unchecking a node
 * pushes that state down to each child and so on through the subtree, and each changed node then
 * has its parent recompute its state from its own children. Parent is a plain field set through
 * the constructor and is not part of the data contract, while Children is serialised. A per-node
 * reentrancy flag stops the parent update from re-entering a node that is still mid-change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Automation;
using System.Linq;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteStructureItem : INotifyPropertyChanged
    {
        private int _id;
        private string _displayName;
        private int _typeId;
        private List<SiteStructureItem> _children;
        private int _siteStructureLevelId;
        private int _displayIndex;
        /// <summary>
        /// True while this node's CheckState setter is running; any differing assignment to the
        /// same node made during that time is dropped.
        /// </summary>
        private bool reentrancyCheck = false;
        public SiteStructureItem Parent = null;

        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (Equals(Id, value))
                    return;

                _id = value;
                RaisePropertyChanged("Id");
            }
        }

        [DataMember]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (ReferenceEquals(DisplayName, value))
                    return;

                _displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        [DataMember]
        public int TypeId
        {
            get { return _typeId; }
            set
            {
                if (Equals(TypeId, value))
                    return;

                _typeId = value;
                RaisePropertyChanged("TypeId");
            }
        }

        [DataMember]
        public List<SiteStructureItem> Children
        {
            get { return _children; }
            set
            {
                if (Children == value)
                    return;

                _children = value;
                RaisePropertyChanged("Children");
            }
        }

        [DataMember]
        public int SiteStructureLevelId
        {
            get { return _siteStructureLevelId; }
            set
            {
                if (Equals(SiteStructureLevelId, value))
                    return;

                _siteStructureLevelId = value;
                RaisePropertyChanged("SiteStructureLevelId");
            }
        }

        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (Equals(DisplayIndex, value))
                    return;

                _displayIndex = value;
                RaisePropertyChanged("DisplayIndex");
            }
        }

        /// <summary>
        /// New nodes start checked.
        /// </summary>
        ToggleState _checkState = ToggleState.On;

        /// <summary> Indicates whether this tree node has been checked </summary>
        [DataMember]
        public ToggleState CheckState
        {
            get { return _checkState; }
            set
            {
                if (_checkState != value)
                {
                    // When a child, set by this node's own cascade, asks this node to take a
                    // recomputed state, the flag makes that request a no-op, so this node keeps
                    // the state it was given and only updates its own parent once its loop
                    // finishes.
                    if (reentrancyCheck)
                        return;

                    reentrancyCheck = true;

                    _checkState = value;
                    // The field is written before the cascade so children and the parent read the
                    // new value.
                    UpdateCheckState();
                    RaisePropertyChanged("CheckState");

                    reentrancyCheck = false;
                }
            }
        }

        public SiteStructureItem() : this(null)
        {
        }

        public SiteStructureItem(SiteStructureItem parent)
        {
            this.Parent = parent;
        }

        #region INotifyPropertyChanged methods/members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        
        private void UpdateCheckState()
        {
            // Children go first so the parent sees the updated subtree; a null Children list skips
            // the downward step.
            if (Children != null)
                UpdateChildrenCheckState();
            if (Parent != null)
            {
                ToggleState determineCheckState = Parent.DetermineCheckState();
                // A parent whose children are mixed becomes Indeterminate.
                Parent.CheckState = determineCheckState;
            }
        }
        private void UpdateChildrenCheckState()
        {
            foreach (SiteStructureItem child in Children)
            {
                // Indeterminate is never pushed down, so a node that becomes mixed leaves its
                // children as they are.
                if (_checkState != ToggleState.Indeterminate)
                    child.CheckState = _checkState;
            }
        }

        /// <summary>
        /// Returns On if every child is On, Off if every child is Off, otherwise Indeterminate; an
        /// empty list counts as all On. For example children On, Off, On give counts 2 and 1
        /// against 3, so the result is Indeterminate.
        /// </summary>
        private ToggleState DetermineCheckState()
        {
            ToggleState state = ToggleState.Indeterminate;
            if (Children.Count(x => (x.CheckState == ToggleState.On)) == Children.Count)
            {
                state = ToggleState.On;
                return state;
            }
            if (Children.Count(x => x.CheckState == ToggleState.Off) == Children.Count)
            {
                state = ToggleState.Off;
                return state;
            }
            return state;
        }
    }
}
