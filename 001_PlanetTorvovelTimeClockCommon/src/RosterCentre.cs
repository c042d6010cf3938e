/*
 * Describes a roster centre record and builds the SQL parameters for saving it. Besides its stored
 * values, it holds client-side view flags (CanDelete, IsChecked, IsEnabled), a display name
 * computed from Name and IsLegacy, and a list of Centre objects. Each setter raises a change
 * notification only on a differing value, and the id lives in the base record's RecordId.
 * SqlParameters sends the id as input-output plus the stored columns; the view flags, the Centres
 * list and LoadingCategoryId are not among the parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RosterCentre : Record, IRecordStatus
    {
        public static class ColumnNames 
        {
            public const string DepartmentId = "DepartmentId";
            public const string RosterCentreId = "RosterCentreId";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string LoadingCategoryId = "LoadingCategoryId";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
            public const string IsGrouped = "IsGrouped";
        } 

        /// <summary>
        /// Fixed ids exposed as constants; nothing in this class reads them.
        /// </summary>
        public static class EnergyIds
        {
            public const int Electricity = 221;
            public const int Gas = 295;
        }
        private bool _canDelete;
        
        [DataMember]
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                if (!CanDelete.Equals(value))
                {
                    _canDelete = value;
                    RaisePropertyChanged("CanDelete");
                }
            }
        }

        [DataMember]
        public string DisplayNameWithStatus
        {
            get
            { 
                // The value is computed on every read. Name "Bar" with IsLegacy true gives "Bar
                // (Inactive)"; with a null Name the concatenation gives " (Inactive)". Changing
                // Name or IsLegacy raises no notification for this property, so a bound view sees
                // the new text only when it reads the property again.
                string name = IsLegacy ? Name + " (Inactive)" : Name;
                return name;
            }
            // The empty setter lets the data contract and bindings write this member without
            // error; whatever they write is dropped, because the getter always recomputes.
            set
            { }
        }

        private bool _isGrouped;
        [DataMember]
        public bool IsGrouped
        {
            get { return _isGrouped; }
            set
            {
                if (!IsGrouped.Equals(value))
                {
                    _isGrouped = value;
                    RaisePropertyChanged("IsGrouped");
                }
            }
        }

        private bool _isChecked;
        [DataMember]
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (!IsChecked.Equals(value))
                {
                    _isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        private bool _isEnabled;
        [DataMember]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (!IsEnabled.Equals(value))
                {
                    _isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }
        private List<Centre> _centres;
        [DataMember]
        public List<Centre> Centres
        {
            get { return _centres; }
            set
            {
                // String.ReferenceEquals takes objects, so here it compares list references.
                // Assigning a new list raises Centres, but adding or removing items in the current
                // list raises nothing.
                if (!String.ReferenceEquals(Centres, value))
                {
                    _centres = value;
                    RaisePropertyChanged("Centres");
                }
            }
        }
        [DataMember]
        public int RosterCentreId
        {
            // Backed by RecordId through Utilities.ToInt. The setter raises RosterCentreId on
            // every assignment, whether or not the value changed.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("RosterCentreId");
            }
        }

        private int _departmentId;
        [DataMember]
        public int DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }
        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (!String.ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        private string _description;
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!String.ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }
        private int? _loadingCategoryId;
        [DataMember]
        public int? LoadingCategoryId
        {
            get { return _loadingCategoryId; }
            set
            {
                // Null and a number compare unequal, so setting null over 5 raises
                // LoadingCategoryId. This value is listed in ColumnNames but not among the
                // parameters SqlParameters builds.
                if (!LoadingCategoryId.Equals(value))
                {
                    _loadingCategoryId = value;
                    RaisePropertyChanged("LoadingCategoryId");
                }
            }
        }
        private int _displayIndex;
        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }
        private bool _isLegacy;
        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        /// <summary>
        /// Parameters follow this order: the id as input-output from NullableRecordId, then
        /// DepartmentId, Name, Description, IsGrouped, DisplayIndex and IsLegacy as inputs. This is
        /// not the same order as ColumnNames.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            var parameters = new[]
            {
                Utilities.MakeInputOutputParameter("RosterCentreId", NullableRecordId),
                Utilities.MakeInputParameter("DepartmentId", DepartmentId),
                Utilities.MakeInputParameter("Name",  Name),
                Utilities.MakeInputParameter("Description", Description),
                Utilities.MakeInputParameter("IsGrouped",  IsGrouped),   
                Utilities.MakeInputParameter("DisplayIndex", DisplayIndex),
                Utilities.MakeInputParameter("IsLegacy",  IsLegacy)          
            };
            return parameters;
        }
    }
}
