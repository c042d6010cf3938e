/*
 * Carries one loading category row as a serializable data contract that also tells bound views
 * when a value changes. Each property setter compares the incoming value with the current one, and
 * only when they differ does it store the value and call RaisePropertyChanged with the property's
 * own name, so subscribers get one notification per real change. The nested ColumnNames constants
 * hold column name strings for these fields. IsDeleted has a property but no column constant.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class LoadingCategoryServiceEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// Each public property reads and writes one of these fields. Members without [DataMember],
        /// such as the PropertyChanged event, are left out of the serialized contract.
        /// </summary>
        private int _loadingCategoryId;
        private int _organisationId;
        private string _name;
        private string _description;
        private bool _canDelete;
        private bool _isLegacy;
        private bool _isDeleted;

        /// <summary>
        /// Some values differ in case from the property names, for example "LoadingCategoryID" and
        /// "OrganisationID" against LoadingCategoryId and OrganisationId. The exact column spelling
        /// is these strings, not the property names.
        /// </summary>
        public static class ColumnNames
        {
            public const string LoadingCategoryId = "LoadingCategoryID";
            public const string OrganisationId = "OrganisationID";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string IsLegacy = "IsLegacy";
            public const string CanDelete = "CanDelete";
        }

        [DataMember]
        public int LoadingCategoryId
        {
            get { return _loadingCategoryId; }
            set
            {
                if (!LoadingCategoryId.Equals(value))
                {
                    _loadingCategoryId = value;
                    RaisePropertyChanged("LoadingCategoryId");
                }
            }
        }

        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }
        
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings are compared by reference. Assigning an equal string held in a different
                // instance still replaces the field and raises Name.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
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
                    RaisePropertyChanged("Description");
                }
            }
        }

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
        
        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }
        
        /// <summary>
        /// Every setter raises this only after updating the backing field, so a handler that reads
        /// the property sees the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(String propertyName)
        {
            // The delegate is copied to a local first. A handler removed by another thread between
            // the null check and the call then cannot leave the invocation running on null.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
