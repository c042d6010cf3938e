/*
 * Describes one license as a change-notifying, data-contract record on top of Record. It holds the
 * license key, code, domains, dates, site count, the enabled module and competitor-source lists,
 * and UI state flags. Every setter except LicenseId raises PropertyChanged only when the new value
 * differs, while LicenseId writes the inherited RecordId and notifies every time. ModulesString
 * and CompetitorSourcesString are comma-joined views of the two lists and are rebuilt on every
 * read. SqlParameters carries only the key, LicenseKey and Code, so the other values are not part
 * of the save parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class License : Record
    {
        #region Fields

        private Guid _licenseKey;
        private string _code;
        private string _domainName;
        private string _secondDomainName;
        private DateTime _activatedDate;
        /// <summary>
        /// Nullable dates: null is its own value, so setting null over null raises nothing.
        /// </summary>
        private DateTime? _expiredDate;
        private DateTime? _realEndDate;
        private int _nbrSites;
        /// <summary>
        /// Both lists are held by reference. Their setters compare references, so changing a list
        /// in place raises no PropertyChanged, while assigning a new list with the same items does.
        /// </summary>
        private List<ModuleTypes> _modules;
        private List<CompetitorSourceTypes> _competitorSources;
        private bool _isDeleted;
        private bool _isChanged;
        private bool _canDelete;

        #endregion

        #region Properties

        [DataMember]
        public int LicenseId
        {
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("LicenseId");
            }
        }

        [DataMember]
        public Guid LicenseKey
        {
            get { return _licenseKey; }
            set
            {
                // Guid.Equals compares by value, so assigning the same key again raises nothing.
                if (LicenseKey.Equals(value) == false)
                {
                    _licenseKey = value;
                    RaisePropertyChanged("LicenseKey");
                }
            }
        }

        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                if (Code != value)
                {
                    _code = value;
                    RaisePropertyChanged("Code");
                }
            }
        }

        [DataMember]
        public string DomainName
        {
            get { return _domainName; }
            set
            {
                if (DomainName != value)
                {
                    _domainName = value;
                    RaisePropertyChanged("DomainName");
                }
            }
        }

        [DataMember]
        public string SecondDomainName
        {
            get { return _secondDomainName; }
            set
            {
                if (SecondDomainName != value)
                {
                    _secondDomainName = value;
                    RaisePropertyChanged("SecondDomainName");
                }
            }
        }

        [DataMember]
        public DateTime ActivatedDate
        {
            get { return _activatedDate; }
            set
            {
                if (ActivatedDate.Equals(value) == false)
                {
                    _activatedDate = value;
                    RaisePropertyChanged("ActivatedDate");
                }
            }
        }

        [DataMember]
        public DateTime? ExpiredDate
        {
            get { return _expiredDate; }
            set
            {
                // Lifted != on DateTime?: null equals null and a date never equals null, so
                // switching between null and a date always raises.
                if (ExpiredDate != value)
                {
                    _expiredDate = value;
                    RaisePropertyChanged("ExpiredDate");
                }
            }
        }

        [DataMember]
        public DateTime? RealEndDate
        {
            get { return _realEndDate; }
            set
            {
                if (RealEndDate != value)
                {
                    _realEndDate = value;
                    RaisePropertyChanged("RealEndDate");
                }
            }
        }

        [DataMember]
        public int NbrSites
        {
            get { return _nbrSites; }
            set
            {
                if (NbrSites.Equals(value) == false)
                {
                    _nbrSites = value;
                    RaisePropertyChanged("NbrSites");
                }
            }
        }

        [DataMember]
        public List<ModuleTypes> Modules
        {
            get { return _modules; }
            set
            {
                if (Modules != value)
                {
                    _modules = value;
                    RaisePropertyChanged("Modules");
                }
            }
        }

        [DataMember]
        public string ModulesString
        {
            // Appends each element's ToString() plus ", " and then cuts the last two characters.
            // For two modules printing A and B, the loop builds "A, B, " and the trim leaves "A,
            // B". A null or empty list yields an empty string.
            get
            {
                string result = string.Empty;

                if (_modules != null)
                {
                    foreach (ModuleTypes m in _modules)
                    {
                        result = result + m.ToString() + ", ";
                    }

                    // Guards the trim: with an empty list result is empty, and Substring(0, -2)
                    // would throw.
                    if (string.IsNullOrEmpty(result) == false)
                    {
                        result = result.Substring(0, result.Length - 2);
                    }
                }
                return result;
            }
            // Any value written here, including one arriving through deserialization, is
            // discarded; reads always rebuild the text from _modules.
            set { } // To bind in DataGrid
        }

        [DataMember]
        public List<CompetitorSourceTypes> CompetitorSources
        {
            get { return _competitorSources; }
            set
            {
                if (CompetitorSources != value)
                {
                    _competitorSources = value;
                    RaisePropertyChanged("CompetitorSources");
                }
            }
        }

        [DataMember]
        public string CompetitorSourcesString
        {
            // Same join and trim as ModulesString, run over _competitorSources.
            get
            {
                string result = string.Empty;

                if (_competitorSources != null)
                {
                    foreach (CompetitorSourceTypes m in _competitorSources)
                    {
                        result = result + m.ToString() + ", ";
                    }

                    if (string.IsNullOrEmpty(result) == false)
                    {
                        result = result.Substring(0, result.Length - 2);
                    }
                }
                return result;
            }
            set { } // To bind in DataGrid
        }

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (IsDeleted.Equals(value) == false)
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (IsChanged.Equals(value) == false)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        [DataMember]
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                if (CanDelete.Equals(value) == false)
                {
                    _canDelete = value;
                    RaisePropertyChanged("CanDelete");
                }
            }
        }

        #endregion

        /// <summary>
        /// Only three parameters: the key as an input-output parameter from NullableRecordId, plus
        /// LicenseKey and Code. Domains, dates, NbrSites, the lists and the flags are not passed
        /// here.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                            Utilities.MakeInputOutputParameter("LicenseId", NullableRecordId),
                            Utilities.MakeInputParameter("LicenseKey", LicenseKey),
                            Utilities.MakeInputParameter("Code", Code)
                       };
        }

        #region Column names

        /// <summary>
        /// Column name constants for reading license rows.
        /// </summary>
        public static class ColumnNames
        {
            public const string LicenseId = "LicenseId";
            public const string LicenseKey = "LicenseKey";
            public const string Code = "Code";
            public const string IsActive = "IsActive";
        }

        #endregion
    }
}
