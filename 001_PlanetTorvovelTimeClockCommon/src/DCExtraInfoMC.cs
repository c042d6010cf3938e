/*
 * Carries one SC record and one MC record (the file's own comments call them staff types and
 * movement codes) as serializable data members on a DCExtraInfo subclass, along with a matching
 * set of column-name strings. Each property setter stores the new value and calls
 * RaisePropertyChanged with the property's name only when the value differs from the current one,
 * so reassigning an equal value produces no notification. Ints are compared with Equals and
 * strings by reference.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    [DataContract]
    public class DCExtraInfoMC : DCExtraInfo {
        #region Column Names
        /// <summary>
        /// The new modifier hides any ColumnNames nested in DCExtraInfo, so
        /// DCExtraInfoMC.ColumnNames resolves to these constants while code that names the base
        /// type still gets the base set.
        /// </summary>
        public new static class ColumnNames {
			// StaffTypes
            public const string SCId = "SCID";
            public const string SCName = "SCName";
            public const string SCDisplayIndex = "SCDisplayIndex";
            public const string SCIsBalance = "SCIsBalance";
			// MovementCodes
            public const string MCId = "MCID";
            public const string MCName = "MCName";
            public const string MCDisplayIndex = "MCDisplayIndex";
            public const string MCIsBalance = "MCIsBalance";
		}
        #endregion Column Names

        #region Fields
        // staff types
        private int _scId;
        private string _scName;
        private int _scDisplayIndex;
        private bool _scIsBalance;
        // movement codes
        private int _mcId;
        private string _mcName;
        private int _mcDisplayIndex;
        #endregion Fields

        #region Constructor
        public DCExtraInfoMC() { }
        #endregion Constructor

        #region Properties
        // staff types
        [DataMember]
        public int SCId {
            get {
                return _scId;
            }
            set {
                // Equals on int compares values, so setting SCId from 5 to 5 skips both the store
                // and the notification, while 5 to 6 does both.
                if (this.SCId.Equals(value) != true) {
                    _scId = value;
                    RaisePropertyChanged("SCId");
                }
            }
        }
        [DataMember]
        public string SCName {
            get {
                return _scName;
            }
            set {
                // The check is by reference, not content: if SCName holds "Day" and a separately
                // built string "Day" is assigned, the setter still stores it and raises SCName,
                // while assigning null when the field is already null raises nothing.
                if (!object.ReferenceEquals(this.SCName, value)) {
                    _scName = value;
                    RaisePropertyChanged("SCName");
                }
            }
        }

        [DataMember]
        public int SCDisplayIndex {
            get {
                return _scDisplayIndex;
            }
            set {
                if (this.SCDisplayIndex.Equals(value) != true) {
                    _scDisplayIndex = value;
                    RaisePropertyChanged("SCDisplayIndex");
                }
            }
        }
        [DataMember]
        public bool SCIsBalance {
            get {
                return _scIsBalance;
            }
            set {
                if (this.SCIsBalance.Equals(value) != true) {
                    _scIsBalance = value;
                    RaisePropertyChanged("SCIsBalance");
                }
            }
        }
        // movement codes
        [DataMember]
        public int MCId {
            get {
                return _mcId;
            }
            set {
                if (this.MCId.Equals(value) != true) {
                    _mcId = value;
                    RaisePropertyChanged("MCId");
                }
            }
        }
        [DataMember]
        public string MCName {
            get {
                return _mcName;
            }
            set {
                // This uses the same reference test as SCName, so MCName notifications depend on
                // which string instance is assigned, not on its text.
                if (!object.ReferenceEquals(this.MCName, value)) {
                    _mcName = value;
                    RaisePropertyChanged("MCName");
                }
            }
        }

        [DataMember]
        public int MCDisplayIndex {
            get {
                return _mcDisplayIndex;
            }
            set {
                if (this.MCDisplayIndex.Equals(value) != true) {
                    _mcDisplayIndex = value;
                    RaisePropertyChanged("MCDisplayIndex");
                }
            }
        }
        #endregion Properties
    }
}
