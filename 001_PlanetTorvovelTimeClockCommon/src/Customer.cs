using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Represents a record of details for a customer of the record.
    /// </summary>
    [DataContract]
    public partial class Customer : Record
    {
        #region Column constants

        /// <summary>
        /// Names of the database columns this record maps to. SqlParameters repeats the same text
        /// as literals, so a rename has to change both places.
        /// </summary>
        public static class ColumnNames
        {
            public const string CustomerId = "CustomerID";
            public const string OrganisationId = "OrganisationID";
            public const string Name = "Name";
            public const string BusinessName = "BusinessName";
            public const string ContactInformationId = "ContactInformationId";
            public const string ShippingContactInformationId = "ShippingContactInformationId";
            public const string IsLegacy = "IsLegacy";
        }

        /// <summary>
        /// These values travel with the record but are not among the SqlParameters below, so they
        /// are never written back through them.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string AssociatedCentreIds = "AssociatedCentreIds";
            public const string CanDelete = "CanDelete";
        }

        #endregion

        #region Private data members

        /// <summary>
        /// Starts null, because nothing in this class creates the list. Readers must allow for it
        /// being missing.
        /// </summary>
        List<int?> _associatedCentreIds;
        bool _canDelete;
        int _organisationId;
        string _name;
        string _businessName;
        int? _contactInformationId;
        int? _shippingContactInformationId;
        bool _isLegacy;

        #endregion

        #region Public Properties

        /// <summary>
        /// The ids of the centres that this customer record is associated with
        /// </summary>
        [DataMember]
        public List<int?> AssociatedCentreIds
        {
            get { return _associatedCentreIds; }
            set
            {
                // Compared by reference. Handing over a new list raises the event even if it holds
                // the same ids, while adding to or removing from the current list raises nothing.
                if (!ReferenceEquals(AssociatedCentreIds, value))
                {
                    _associatedCentreIds = value;

                    RaisePropertyChanged("AssociatedCentreIds");
                }
            }
        }


        /// <summary>
        /// Says whether this customer record can be deleted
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
        /// Built only from Name and IsLegacy. For example, Name "North" with IsLegacy true gives
        /// "North (Legacy)".
        /// </summary>
        [DataMember]
        public string NameWithStatus
        {
            get { return Name + (IsLegacy ? " (Legacy)" : string.Empty); }
            // The data contract serializer needs a setter on a data member. Any value received is
            // dropped, and the text is rebuilt on each read.
            set { }
        }

        #endregion
    }

    /// <summary>
    /// Represents a record of details for a customer of the record.
    /// </summary>
    public partial class Customer
    {
        public Customer()
            : base()
        {
        }

        #region Public properties

        /// <summary>
        /// The current record id of this entity.
        /// </summary>
        [DataMember]
        public int CustomerId
        {
            get { return Utilities.ToInt(this.RecordId); }
            // Unlike the other setters, this one always raises the event, even when the id is
            // unchanged. The value is stored as RecordId.
            set
            {
                this.RecordId = value;
                RaisePropertyChanged("CustomerId");
            }
        }

        /// <summary>
        /// Corresponds to the OrganisationId column in the database.
        /// The organisation that the customer is a customer of.
        /// </summary>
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

        /// <summary>
        /// Corresponds to the Name column in the database.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings are compared by reference, so a different instance holding the same text
                // still counts as a change.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Corresponds to the BusinessName column in the database.
        /// </summary>
        [DataMember]
        public string BusinessName
        {
            get { return _businessName; }
            set
            {
                if (!ReferenceEquals(BusinessName, value))
                {
                    _businessName = value;
                    RaisePropertyChanged("BusinessName");
                }
            }
        }


        /// <summary>
        /// Corresponds to the ContactInformationId column in the database.
        /// </summary>
        [DataMember]
        public int? ContactInformationId
        {
            get { return _contactInformationId; }
            set
            {
                // Equals on an empty int? does not throw. Setting null over null raises nothing.
                if (!ContactInformationId.Equals(value))
                {
                    _contactInformationId = value;
                    RaisePropertyChanged("ContactInformationId");
                }
            }
        }

        /// <summary>
        /// Corresponds to the ShippingContactInformationId column in the database.
        /// </summary>
        [DataMember]
        public int? ShippingContactInformationId
        {
            get { return _shippingContactInformationId; }
            set
            {
                if (!ShippingContactInformationId.Equals(value))
                {
                    _shippingContactInformationId = value;
                    RaisePropertyChanged("ShippingContactInformationId");
                }
            }
        }


        #region Is Legacy

        /// <summary>
        /// Corresponds to the IsLegacy column in the database.
        /// </summary>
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

        #endregion


        #endregion

        /// <summary>
        /// Returns a parameter array containing all of the InputParameters the object has. 
        /// </summary>		
        public override SqlParameter[] SqlParameters()
        {
            // The id is sent as input-output so the stored procedure can write a value, such as a
            // new id, back into it. It is taken from NullableRecordId rather than CustomerId.
            return new SqlParameter[] 
        {     
            Utilities.MakeInputOutputParameter("CustomerID", NullableRecordId),
            Utilities.MakeInputParameter("OrganisationID", OrganisationId),
            Utilities.MakeInputParameter("Name", Name),
            Utilities.MakeInputParameter("BusinessName", BusinessName),
            Utilities.MakeInputParameter("ContactInformationId", ContactInformationId),
            Utilities.MakeInputParameter("ShippingContactInformationId", ShippingContactInformationId),
            Utilities.MakeInputParameter("IsLegacy", IsLegacy)
        };
        }
    }
}
