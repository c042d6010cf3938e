/*
 * Holds one department row as a serialisable object that reports its own changes. Each property
 * setter stores a new value only when it differs from the current one, then raises a notification
 * through the inherited RaisePropertyChanged, so listeners get one event per real change.
 * SqlParameters turns the persisted properties into an array of SQL parameters named from
 * ColumnNames, with the id as the one input-output entry. The nested constant classes supply those
 * column names, two names for the CanDelete and HasTransactions flags, and one fixed id.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Only members marked DataMember take part in data-contract serialisation, so the private
    /// fields travel only through their properties.
    /// </summary>
    [DataContract]
    public class Department : Record, IRecordStatus
    {
        #region Fields

        /// <summary>
        /// Backing stores for the notifying properties. DepartmentId has no field of its own
        /// because it reads and writes the inherited RecordId.
        /// </summary>
        private int _organisationId;
        private int? _departmentGroupId;
        private string _name;
        private string _description;
        private bool _isBudgeting;
        private bool _isRostering;
        private int _budgetTypeId;
        private int _displayIndex;
        private bool _isLegacy;
        private bool _sMSActivated;
        private bool _isPrimary;
        private int? _departmentBusinessAreaID;
        private bool _canDelete;
        private bool _hasTransactions;
        private bool _isChecked;
        private bool _isEnabled;
        /// <summary>
        /// Both of these are held by reference. Their setters compare identity, so editing the same
        /// list or label in place raises no notification.
        /// </summary>
        private List<RosterCentre> _rosterCentres;
        private DepartmentLabel _departmentLabel;

        #endregion

        #region Public Methods

        /// <summary>
        /// The parameters follow ColumnNames except SMSActivated. SMSActivated, CanDelete,
        /// HasTransactions, IsChecked, IsEnabled, RosterCentres and DepartmentLabel are not passed,
        /// so they travel only through the data contract.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // The id is the only entry built as input-output, and it is taken from
            // NullableRecordId rather than from DepartmentId.
            return new[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.DepartmentId, NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.OrganisationId, OrganisationId),
                           Utilities.MakeInputParameter(ColumnNames.DepartmentGroupId, DepartmentGroupId),
                           Utilities.MakeInputParameter(ColumnNames.Name, Name),
                           Utilities.MakeInputParameter(ColumnNames.Description, Description),
                           Utilities.MakeInputParameter(ColumnNames.IsBudgeting, IsBudgeting),
                           Utilities.MakeInputParameter(ColumnNames.IsRostering, IsRostering),
                           Utilities.MakeInputParameter(ColumnNames.IsPrimary, IsPrimary),
                           Utilities.MakeInputParameter(ColumnNames.BudgetTypeId, BudgetTypeId),
                           Utilities.MakeInputParameter(ColumnNames.DisplayIndex, DisplayIndex),
                           Utilities.MakeInputParameter(ColumnNames.IsLegacy, IsLegacy),
                           Utilities.MakeInputParameter(ColumnNames.DepartmentBusinessAreaID, DepartmentBusinessAreaID)
                       };
        }

        #endregion

        #region Properties

        [DataMember]
        public int DepartmentId
        {
            // Converts the inherited RecordId with Utilities.ToInt on every read, so there is no
            // separate field to keep in step.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Unlike the other setters this one has no equality check, so assigning the
                // current id still raises a notification. It uses the literal property name
                // because ColumnNames.DepartmentId ends in "ID" and would not match.
                RecordId = value;
                RaisePropertyChanged("DepartmentId");
            }
        }

        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                // This is a value comparison. Setting 5 when OrganisationId is already 5 leaves
                // the field alone and raises nothing. Setting 6 stores it and raises one
                // OrganisationId notification.
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        [DataMember]
        public int? DepartmentGroupId
        {
            get { return _departmentGroupId; }
            set
            {
                // The nullable comparison treats null over null and 3 over 3 as equal, so neither
                // raises anything. Null over 3, or 3 over null, stores the new value and notifies.
                if (!DepartmentGroupId.Equals(value))
                {
                    _departmentGroupId = value;
                    RaisePropertyChanged("DepartmentGroupId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings are compared by reference, not by text. A different string instance
                // holding the same characters is still stored and still raises a notification. The
                // same instance, or null over null, does nothing.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    // The ColumnNames.Name text matches the property name, so listeners keyed on
                    // the property still see the event. The same holds for the other setters here
                    // that pass ColumnNames values.
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged(ColumnNames.Description);
                }
            }
        }

        [DataMember]
        public bool IsBudgeting
        {
            get { return _isBudgeting; }
            set
            {
                if (!IsBudgeting.Equals(value))
                {
                    _isBudgeting = value;
                    RaisePropertyChanged(ColumnNames.IsBudgeting);
                }
            }
        }

        [DataMember]
        public bool IsRostering
        {
            get { return _isRostering; }
            set
            {
                if (!IsRostering.Equals(value))
                {
                    _isRostering = value;
                    RaisePropertyChanged(ColumnNames.IsRostering);
                }
            }
        }

        [DataMember]
        public int BudgetTypeId
        {
            get { return _budgetTypeId; }
            set
            {
                if (!BudgetTypeId.Equals(value))
                {
                    _budgetTypeId = value;
                    // This uses the literal property name rather than ColumnNames.BudgetTypeId,
                    // whose text ends in "ID" and would not match the property name.
                    RaisePropertyChanged("BudgetTypeId");
                }
            }
        }

        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged(ColumnNames.DisplayIndex);
                }
            }
        }

        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                // The comparison and notification work the same way as for the other flags.
                // DisplayNameWithStatus reads this value on every access.
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged(ColumnNames.IsLegacy);
                }
            }
        }

        [DataMember]
        public bool SMSActivated
        {
            get { return _sMSActivated; }
            set
            {
                if (!SMSActivated.Equals(value))
                {
                    _sMSActivated = value;
                    RaisePropertyChanged(ColumnNames.SMSActivated);
                }
            }
        }

        [DataMember]
        public bool IsPrimary
        {
            get { return _isPrimary; }
            set
            {
                if (!IsPrimary.Equals(value))
                {
                    _isPrimary = value;
                    RaisePropertyChanged(ColumnNames.IsPrimary);
                }
            }
        }

        [DataMember]
        public int? DepartmentBusinessAreaID
        {
            get { return _departmentBusinessAreaID; }
            set
            {
                if (!DepartmentBusinessAreaID.Equals(value))
                {
                    _departmentBusinessAreaID = value;
                    RaisePropertyChanged(ColumnNames.DepartmentBusinessAreaID);
                }
            }
        }

        [DataMember]
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                // This flag and HasTransactions are carried for consumers of the contract. They
                // raise notifications with the same text as the ColumnNamesExtended entries.
                if (!CanDelete.Equals(value))
                {
                    _canDelete = value;
                    RaisePropertyChanged("CanDelete");
                }
            }
        }

        [DataMember]
        public bool HasTransactions
        {
            get { return _hasTransactions; }
            set
            {
                if (!HasTransactions.Equals(value))
                {
                    _hasTransactions = value;
                    RaisePropertyChanged("HasTransactions");
                }
            }
        }

        [DataMember]
        public string DisplayNameWithStatus
        {
            // The value is built on each read. With Name "Stores", IsLegacy true yields "Stores
            // (Inactive)" and IsLegacy false yields just "Stores". A null Name with IsLegacy true
            // gives " (Inactive)", because concatenation treats null as empty.
            get { return IsLegacy ? Name + " (Inactive)" : Name; }

            // Data-contract deserialisation needs a set accessor on a DataMember property. Any
            // incoming value is discarded, and the text always comes from Name and IsLegacy.
            set
            {
                // not settable
            }
        }

        [DataMember]
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // IsChecked and IsEnabled have no ColumnNames entry. They live only on the object
                // and in the data contract.
                if (!IsChecked.Equals(value))
                {
                    _isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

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

        [DataMember]
        public List<RosterCentre> RosterCentres
        {
            get { return _rosterCentres; }
            set
            {
                // This is an identity check. Adding to or removing from the current list raises
                // nothing; only assigning a different list object, or null over a list, notifies.
                if (!ReferenceEquals(RosterCentres, value))
                {
                    _rosterCentres = value;
                    RaisePropertyChanged("RosterCentres");
                }
            }
        }

        [DataMember]
        public DepartmentLabel DepartmentLabel
        {
            get { return _departmentLabel; }
            set
            {
                if (!ReferenceEquals(DepartmentLabel, value))
                {
                    _departmentLabel = value;
                    RaisePropertyChanged("DepartmentLabel");
                }
            }
        }


        #endregion

        #region ColumnNames

        /// <summary>
        /// These are the names passed to Utilities when building parameters, and several setters
        /// reuse them as notification names. Renaming one therefore changes both the parameter name
        /// and the property-changed name for that property.
        /// </summary>
        public static class ColumnNames
        {
            public const string DepartmentId = "DepartmentID";
            public const string OrganisationId = "OrganisationID";
            public const string DepartmentGroupId = "DepartmentGroupID";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string IsBudgeting = "IsBudgeting";
            public const string IsRostering = "IsRostering";
            public const string BudgetTypeId = "BudgetTypeID";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
            public const string SMSActivated = "SMSActivated";
            public const string IsPrimary = "IsPrimary";
            public const string DepartmentBusinessAreaID = "DepartmentBusinessAreaID";
        }

        /// <summary>
        /// These names match the notification text used by the CanDelete and HasTransactions
        /// setters. SqlParameters does not send either flag.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string CanDelete = "CanDelete";
            public const string HasTransactions = "HasTransactions";
        }

        #endregion

        #region EnergyIds

        /// <summary>
        /// A public fixed id kept with the department type. Its value is not derived from any
        /// property of this class.
        /// </summary>
        public static class EnergyIds
        {
            public const int EnergyExpense = 106;

        } 
        #endregion
    }
}
