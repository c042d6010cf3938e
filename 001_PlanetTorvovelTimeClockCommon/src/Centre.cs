/*
 * Represents a centre as a serialisable record that can be sent to the database and bound to a UI.
 * SqlParameters turns the fifteen core fields into command parameters. Only the record id travels
 * as an input-output parameter, and every other field is passed as input. The extra fields from
 * _canDelete onward are carried on the object and serialised, but they are never put into that
 * parameter list. Property setters store a new value and call RaisePropertyChanged only when the
 * value differs, except CentreId, which always notifies. ColumnNames and ColumnNamesExtended hold
 * the column name strings for the core and extra fields.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract()]
    public class Centre
        : Record
        , IRecordStatus
    {
        /// <summary>
        /// Builds the parameter array in a fixed order, one entry per core field. CentreId comes
        /// from NullableRecordId and is input-output, so a value written back by the command can be
        /// read from that parameter afterwards. The other fourteen are input only and read the
        /// backing fields directly, not the properties. Fields such as CanDelete, DepartmentId,
        /// SubCentres and the KPI flags are not sent.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[] { 
            // Standard Version Spec
            Utilities.MakeInputOutputParameter("CentreId", this.NullableRecordId),

            // Extended Version Spec
            Utilities.MakeInputParameter("RosterCentreId", this._rosterCentreId),
            Utilities.MakeInputParameter("CentreTypeId", this._centreTypeId),
            Utilities.MakeInputParameter("Name", this._name),
            Utilities.MakeInputParameter("Description", this._description),
            Utilities.MakeInputParameter("AccountCode", this._accountCode),
            Utilities.MakeInputParameter("LoadingCategoryId", this._loadingCategoryId),
            Utilities.MakeInputParameter("HasWageOptimisation", this._hasWageOptimisation),
            Utilities.MakeInputParameter("AutomateWageOptimisationEntry", this._automateWageOptimisationEntry),
            Utilities.MakeInputParameter("OffsetWageOptimisationDate", this._offsetWageOptimisationDate),
            Utilities.MakeInputParameter("DontShowSales", this._dontShowSales),
            Utilities.MakeInputParameter("DontShowSalesOnWO", this._dontShowSalesOnWO),
            Utilities.MakeInputParameter("DisplayIndex", this._displayIndex),
            Utilities.MakeInputParameter("IsLegacy", this._isLegacy),
            Utilities.MakeInputParameter("ShowCaptureRate", this._showCaptureRate)
            };
        }


        #region Fields

        /// <summary>
        /// Backing fields for the properties below. _rosterCentreId also decides the derived
        /// UtilityType value.
        /// </summary>
        private int _rosterCentreId;
        private int _centreTypeId;
        private string _name;
        private string _description;
        private string _accountCode;
        private int _loadingCategoryId;
        private bool _hasWageOptimisation;
        private bool _automateWageOptimisationEntry;
        private bool _offsetWageOptimisationDate;
        private bool _dontShowSales;
        private bool _dontShowSalesOnWO;
        private int _displayIndex;
        private bool _isLegacy;
        private bool _showCaptureRate;
        /// <summary>
        /// From here down the fields have no entry in SqlParameters. They only reach the object
        /// through their setters or through data contract deserialisation.
        /// </summary>
        private bool _canDelete;
        private int _departmentId;
        private bool _isChecked;
        private bool _isEnabled;
        private bool _isManager;
        /// <summary>
        /// Stays null until a list is assigned, because the constructor creates no list.
        /// </summary>
        private List<SubCentre> _subCentres;
        private bool _hasCentreKpis;
        private bool _hasSubCentreKpis;
        private int _centreTypeGroupId;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default: ints are 0, bools are false, and strings and
        /// SubCentres are null.
        /// </summary>
        public Centre()
        {
        }

        #endregion

        #region Properties

        [System.Runtime.Serialization.DataMember()]
        public int CentreId

        {
            // Narrows the inherited long RecordId to int through Utilities.ToInt. The setter
            // widens it back with a cast.
            get { return Utilities.ToInt(this.RecordId); }

            // Unlike the other setters, this one has no equality check, so assigning the current
            // id still raises CentreId.
            set
            {
                this.RecordId = (long)value;
                RaisePropertyChanged("CentreId");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                // The pattern shared by the value-type setters: compare with Equals against the
                // current value, then store and notify only on a change. Setting 5 when it is
                // already 5 raises nothing.
                if ((RosterCentreId.Equals(value) == false))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int CentreTypeId
        {
            get { return _centreTypeId; }
            set
            {
                if ((CentreTypeId.Equals(value) == false))
                {
                    _centreTypeId = value;
                    RaisePropertyChanged("CentreTypeId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings are compared by reference, not by content. Assigning an equal string
                // held in a different instance still stores it and raises Name, while assigning
                // the same instance raises nothing. Description and AccountCode behave the same
                // way.
                if ((object.ReferenceEquals(Name, value) == false))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Description
        {
            get { return _description; }
            set
            {
                if ((object.ReferenceEquals(Description, value) == false))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string AccountCode
        {
            get { return _accountCode; }
            set
            {
                if ((object.ReferenceEquals(AccountCode, value) == false))
                {
                    _accountCode = value;
                    RaisePropertyChanged("AccountCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int LoadingCategoryId
        {
            get { return _loadingCategoryId; }
            set
            {
                if ((LoadingCategoryId.Equals(value) == false))
                {
                    _loadingCategoryId = value;
                    RaisePropertyChanged("LoadingCategoryId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool HasWageOptimisation
        {
            get { return _hasWageOptimisation; }
            set
            {
                if ((HasWageOptimisation.Equals(value) == false))
                {
                    _hasWageOptimisation = value;
                    RaisePropertyChanged("HasWageOptimisation");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool AutomateWageOptimisationEntry
        {
            get { return _automateWageOptimisationEntry; }
            set
            {
                if ((AutomateWageOptimisationEntry.Equals(value) == false))
                {
                    _automateWageOptimisationEntry = value;
                    RaisePropertyChanged("AutomateWageOptimisationEntry");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool OffsetWageOptimisationDate
        {
            get { return _offsetWageOptimisationDate; }
            set
            {
                if ((OffsetWageOptimisationDate.Equals(value) == false))
                {
                    _offsetWageOptimisationDate = value;
                    RaisePropertyChanged("OffsetWageOptimisationDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool DontShowSales
        {
            get { return _dontShowSales; }
            set
            {
                if ((DontShowSales.Equals(value) == false))
                {
                    _dontShowSales = value;
                    RaisePropertyChanged("DontShowSales");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool DontShowSalesOnWO
        {
            get { return _dontShowSalesOnWO; }
            set
            {
                if ((DontShowSalesOnWO.Equals(value) == false))
                {
                    _dontShowSalesOnWO = value;
                    RaisePropertyChanged("DontShowSalesOnWO");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if ((DisplayIndex.Equals(value) == false))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if ((IsLegacy.Equals(value) == false))
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool ShowCaptureRate
        {
            get { return _showCaptureRate; }
            set
            {
                if ((ShowCaptureRate.Equals(value) == false))
                {
                    _showCaptureRate = value;
                    RaisePropertyChanged("ShowCaptureRate");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                if ((CanDelete.Equals(value) == false))
                {
                    _canDelete = value;
                    RaisePropertyChanged("CanDelete");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string DisplayNameWithStatus
        {
            // Computed from Name and IsLegacy each time it is read. For example, Name "Bar" with
            // IsLegacy true gives "Bar (Inactive)", and with IsLegacy false gives "Bar". A null
            // Name on a legacy centre gives " (Inactive)". Changing Name or IsLegacy raises no
            // notification for this property.
            get
            {
                if (this.IsLegacy == false)
                    return this.Name;
                else
                    return this.Name + " (Inactive)";
            }
            // Assigned values are discarded, so the getter's computed text is the only value this
            // property ever has.
            set { }
        }

        [System.Runtime.Serialization.DataMember()]
        public int DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if ((DepartmentId.Equals(value) == false))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if ((IsChecked.Equals(value) == false))
                {
                    _isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if ((IsEnabled.Equals(value) == false))
                {
                    _isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool IsManager
        {
            get { return _isManager; }
            set
            {
                if ((IsManager.Equals(value) == false))
                {
                    _isManager = value;
                    RaisePropertyChanged("IsManager");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public List<SubCentre> SubCentres
        {
            get { return _subCentres; }
            set
            {
                // The comparison is by reference, so adding or removing items in the current list
                // raises no notification. Only replacing the list does.
                if ((object.ReferenceEquals(SubCentres, value) == false))
                {
                    _subCentres = value;
                    RaisePropertyChanged("SubCentres");
                }
            }
        }

        /// <summary>
        /// Derived from RosterCentreId and not marked as a data member, so it is not serialised.
        /// 221 gives Electricity, 295 gives Gas, and any other id, including the default 0, gives
        /// None. The setter ignores assignments.
        /// </summary>
        public Enums.UtilityType UtilityType
        {
            get
            {
                Enums.UtilityType reply = Enums.UtilityType.None;
                switch (this.RosterCentreId)
                {
                    case 221: reply = Enums.UtilityType.Electricity; break;
                    case 295: reply = Enums.UtilityType.Gas; break;
                }
                return reply;
            }

            set
            {
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool HasCentreKpis
        {
            get { return _hasCentreKpis; }
            set
            {
                if ((HasCentreKpis.Equals(value) == false))
                {
                    _hasCentreKpis = value;
                    RaisePropertyChanged("HasCentreKpis");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool HasSubCentreKpis
        {
            get { return _hasSubCentreKpis; }
            set
            {
                if ((HasSubCentreKpis.Equals(value) == false))
                {
                    _hasSubCentreKpis = value;
                    RaisePropertyChanged("HasSubCentreKpis");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int CentreTypeGroupId
        {
            get { return _centreTypeGroupId; }
            set
            {
                if ((CentreTypeGroupId.Equals(value) == false))
                {
                    _centreTypeGroupId = value;
                    RaisePropertyChanged("CentreTypeGroupId");
                }
            }
        }
        #endregion

        /// <summary>
        /// Each constant equals the parameter name SqlParameters uses for the same field, fifteen
        /// in all. A rename must change both sides to keep them matched.
        /// </summary>
        public static class ColumnNames
        {
            public const string CentreId = "CentreId";
            public const string RosterCentreId = "RosterCentreId";
            public const string CentreTypeId = "CentreTypeId";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string AccountCode = "AccountCode";
            public const string LoadingCategoryId = "LoadingCategoryId";
            public const string HasWageOptimisation = "HasWageOptimisation";
            public const string AutomateWageOptimisationEntry = "AutomateWageOptimisationEntry";
            public const string OffsetWageOptimisationDate = "OffsetWageOptimisationDate";
            public const string DontShowSales = "DontShowSales";
            public const string DontShowSalesOnWO = "DontShowSalesOnWO";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
            public const string ShowCaptureRate = "ShowCaptureRate";
        }

        /// <summary>
        /// Column names for the extra fields that SqlParameters does not send. IsChecked,
        /// IsEnabled, IsManager and SubCentres have no constant here.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string CanDelete = "CanDelete";
            public const string HasCentreKpis = "HasCentreKpis";
            public const string HasSubCentreKpis = "HasSubCentreKpis";
            public const string DepartmentId = "DepartmentId";
            public const string CentreTypeGroupId = "CentreTypeGroupId";
        }

    }
}
