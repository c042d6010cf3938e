namespace Planet.Torvovel.TimeClock.Common
{
    #region Using Directives

    using System;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// This class is used for handling the data which is held in the Invoice table/>
    /// </summary>
    [DataContract()]
    public class Invoice : Record
    {
        #region Declaration Section

        /// <summary>
        /// The integer keys default to 0 and are sent as 0 when unset, because these fields cannot
        /// hold null.
        /// </summary>
        private int _organisationId;
        private int _siteId;
        private int _customerId;
        private DateTime _dateOfInvoice;
        /// <summary>
        /// Null means the invoice has not been exported, and IsExported is derived from this.
        /// </summary>
        private DateTime? _dateOfExport;
        private bool _isCredited;
        private bool _isPrinted;
        #endregion

        #region Constructors

        /// <summary>
        /// This contructor is used for creating a new standard record to populate with controls/>
        /// </summary>
        public Invoice()
            : base()
        {
        }

        #endregion

        #region Details Methods

        /// <summary>
        /// This method returns an array of Sql Parameters which is used by the data access layer/>
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // Only the key is built with MakeInputOutputParameter, from NullableRecordId rather
            // than InvoiceId. Every other value is an input parameter. The names are the same
            // strings as in ColumnNames, so change both together.
            SqlParameter[] sqlParams = {
                Utilities.MakeInputOutputParameter("InvoiceID", NullableRecordId),
                Utilities.MakeInputParameter("OrganisationID", _organisationId),
                Utilities.MakeInputParameter("CustomerID", _customerId),
                Utilities.MakeInputParameter("SiteId", _siteId),
                Utilities.MakeInputParameter("DateOfInvoice", _dateOfInvoice),
                Utilities.MakeInputParameter("DateOfExport", _dateOfExport),
                Utilities.MakeInputParameter("IsCredited", _isCredited),
                Utilities.MakeInputParameter("IsPrinted", _isPrinted)
                                   
            };

            return sqlParams;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This value member holds the value of the database key InvoiceID/>
        /// </summary>
        [DataMember()]
        public int InvoiceId
        {
            // The key lives in the base RecordId. The setter always raises a notification, even
            // when the value has not changed.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("InvoiceId");
            }
        }
        
        /// <summary>
        /// This value member holds the value of the database key OrganisationID/>
        /// </summary>
        [DataMember()]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (this.OrganisationId.Equals(value) == false)
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key SiteId/>
        /// </summary>
        [DataMember()]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (this.SiteId.Equals(value) == false)
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key CustomerID/>
        /// </summary>
        [DataMember()]
        public int CustomerId
        {
            get { return _customerId; }
            set
            {
                if (this.CustomerId.Equals(value) == false)
                {
                    _customerId = value;
                    RaisePropertyChanged("CustomerId");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key DateOfInvoice/>
        /// </summary>
        [DataMember()]
        public DateTime DateOfInvoice
        {
            get { return _dateOfInvoice; }
            set
            {
                // DateTime.Equals compares ticks only, so changing only the Kind raises no
                // notification.
                if (this.DateOfInvoice.Equals(value) == false)
                {
                    _dateOfInvoice = value;
                    RaisePropertyChanged("DateOfInvoice");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key DateOfExport/>
        /// </summary>
        [DataMember()]
        public DateTime? DateOfExport
        {
            get { return _dateOfExport; }
            set
            {
                // Going from null to null raises nothing, but clearing a set date raises a change.
                if (this.DateOfExport.Equals(value) == false)
                {
                    _dateOfExport = value;
                    RaisePropertyChanged("DateOfExport");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key IsCredited/>
        /// </summary>
        [DataMember()]
        public bool IsCredited
        {
            get { return _isCredited; }
            set
            {
                if (this.IsCredited.Equals(value) == false)
                {
                    _isCredited = value;
                    RaisePropertyChanged("IsCredited");
                }
            }
        }

        /// <summary>
        /// This value member holds the value of the database key IsPrinted/>
        /// </summary>
        [DataMember()]
        public bool IsPrinted
        {
            get { return _isPrinted; }
            set
            {
                if (this.IsPrinted.Equals(value) == false)
                {
                    _isPrinted = value;
                    RaisePropertyChanged("IsPrinted");
                }
            }
        }

        /// <summary>
        /// This is derived from DateOfExport. The empty setter exists only because
        /// DataContractSerializer needs a settable data member, so any deserialized or assigned
        /// value is discarded. No notification is raised for this property when DateOfExport
        /// changes.
        /// </summary>
        [DataMember()]
        public bool IsExported
        {
            get {return _dateOfExport.HasValue;}
            set { }
        }

        #endregion

        #region Subclasses

        /// <summary>
        /// This class stores the database column names as constant strings/>
        /// </summary>
        public static class ColumnNames
        {
            ///<summary>
            ///This is a constant string variable which holds the value InvoiceID/>
            ///</summary>
            public const string InvoiceId = "InvoiceID";

            ///<summary>
            ///This is a constant string variable which holds the value OrganisationID/>
            ///</summary>
            public const string OrganisationId = "OrganisationID";

            ///<summary>
            ///This is a constant string variable which holds the value SiteId/>
            ///</summary>
            public const string SiteId = "SiteId";

            ///<summary>
            ///This is a constant string variable which holds the value CustomerID/>
            ///</summary>
            public const string CustomerId = "CustomerID";

            ///<summary>
            ///This is a constant string variable which holds the value DateOfInvoice/>
            ///</summary>
            public const string DateOfInvoice = "DateOfInvoice";

            ///<summary>
            ///This is a constant string variable which holds the value DateOfExport/>
            ///</summary>
            public const string DateOfExport = "DateOfExport";

            ///<summary>
            ///This is a constant string variable which holds the value IsCredited/>
            ///</summary>
            public const string IsCredited = "IsCredited";

            ///<summary>
            ///This is a constant string variable which holds the value IsPrinted/>
            ///</summary>
            public const string IsPrinted = "IsPrinted";
        }

        #endregion        
    }
}
