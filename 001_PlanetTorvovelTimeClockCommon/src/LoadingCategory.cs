/*
 * Holds a loading category for an organisation, with a name, a description, a legacy flag and a
 * CanDelete flag. It is keyed by the base Record's RecordId and implements IRecordStatus. Setters
 * raise PropertyChanged only on real changes. SqlParameters sends the key and four of the values;
 * CanDelete is not sent.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class LoadingCategory : Record, IRecordStatus
    {
        public static class ColumnNames
        {
            public const string LoadingCategoryId = "LoadingCategoryID";
            public const string OrganisationId = "OrganisationID";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string IsLegacy = "IsLegacy";
        }

        //instance variables
        private int _organisationId;
        private string _name;
        private string _description;
        private bool _isLegacy;
        private bool _canDelete;

        public LoadingCategory()
        {
        }

        [DataMember]
        public int LoadingCategoryId
        {
            // Kept in RecordId and read through Utilities.ToInt. The setter raises on every
            // assignment because it has no equality check.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("LoadingCategoryId");
            }
        }

        [DataMember]
        public int OrganisationId  
        {
            get { return _organisationId; }
            set
            {
                // Raises the literal "OrganisationId", which differs in case from
                // ColumnNames.OrganisationId ("OrganisationID").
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
                // Strings are compared by reference, so equal text in a new instance still raises
                // the event, while assigning the same instance does not.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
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
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged(ColumnNames.IsLegacy);
                }
            }
        }

        /// <summary>
        /// CanDelete has no column constant and no parameter, so it exists only on the object and
        /// in its data contract.
        /// </summary>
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

        /// <summary>
        /// The key goes through MakeInputOutputParameter with NullableRecordId. The other four
        /// values are read from the backing fields and named by ColumnNames.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
		       {
                   Utilities.MakeInputOutputParameter(ColumnNames.LoadingCategoryId, NullableRecordId),
                   Utilities.MakeInputParameter(ColumnNames.OrganisationId, _organisationId),
                   Utilities.MakeInputParameter(ColumnNames.Name, _name),
                   Utilities.MakeInputParameter(ColumnNames.Description, _description),
                   Utilities.MakeInputParameter(ColumnNames.IsLegacy, _isLegacy)
		       };
        }

    }
}
