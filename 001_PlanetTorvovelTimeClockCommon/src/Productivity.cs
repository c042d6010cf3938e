/*
 * Represents one productivity entry as a serializable Record: a dated rate and quantity for a
 * site, centre, employee and service, with optional invoice and export details. The id is kept in
 * the inherited RecordId and exposed as ProductivityId; the other stored properties raise a change
 * notification only when their value differs. IsInvoiced is derived from InvoiceId, while
 * IsExported is stored apart from DateExported. SqlParameters sends the id as an input-output
 * parameter and the stored values as inputs, leaving out both flags.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Productivity : Record
    {
        #region Fields

        private int _siteId;
        private int _centreId;
        private int _employeeId;
        private int _serviceId;
        private DateTime _date;
        private decimal _rate;
        private int _quantity;
        /// <summary>
        /// Null while the entry has no invoice; IsInvoiced turns on this.
        /// </summary>
        private int? _invoiceId;
        private DateTime? _dateExported;
        /// <summary>
        /// IsExported has its own field and is not worked out from DateExported, so the two can
        /// disagree unless callers set both.
        /// </summary>
        private bool _isExported;

        #endregion

        #region Contructors

        /// <summary>
        /// Fields start at type defaults: ids, Quantity and Rate at 0, Date at DateTime.MinValue,
        /// and InvoiceId and DateExported at null.
        /// </summary>
        public Productivity()
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public int ProductivityId
        {
            // Reads the inherited RecordId through Utilities.ToInt. The setter writes RecordId
            // straight back and raises ProductivityId on every assignment, with no equality check.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("ProductivityId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int CentreId
        {
            get { return _centreId; }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember]
        public int ServiceId
        {
            get { return _serviceId; }
            set
            {
                if (!ServiceId.Equals(value))
                {
                    _serviceId = value;
                    RaisePropertyChanged("ServiceId");
                }
            }
        }

        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }
        }

        [DataMember]
        public decimal Rate
        {
            get { return _rate; }
            set
            {
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }

        [DataMember]
        public int Quantity
        {
            get { return _quantity; }
            set
            {
                // Quantity is a whole-number count here while Rate is decimal; nothing in this
                // class multiplies them.
                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    RaisePropertyChanged("Quantity");
                }
            }
        }

        [DataMember]
        public int? InvoiceId
        {
            get { return _invoiceId; }
            set
            {
                // Nullable<int>.Equals works on an empty value too: null against null counts as
                // equal and null against 5 as different, so clearing an already cleared invoice
                // raises nothing.
                if (!InvoiceId.Equals(value))
                {
                    _invoiceId = value;
                    RaisePropertyChanged("InvoiceId");
                }
            }
        }

        [DataMember]
        public bool IsInvoiced
        {
            // True exactly when InvoiceId holds a value; the setter is empty, so deserializing an
            // incoming IsInvoiced changes nothing.
            get { return InvoiceId.HasValue; }
            set
            {
            }
        }

        [DataMember]
        public DateTime? DateExported
        {
            get { return _dateExported; }
            set
            {
                if (!DateExported.Equals(value))
                {
                    _dateExported = value;
                    RaisePropertyChanged("DateExported");
                }
            }
        }

        [DataMember]
        public bool IsExported
        {
            get { return _isExported; }
            set
            {
                if (!IsExported.Equals(value))
                {
                    _isExported = value;
                    RaisePropertyChanged("IsExported");
                }
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Values are read through the properties, so the parameters reflect the current state.
        /// IsInvoiced and IsExported have no parameter, and InvoiceId and DateExported are passed
        /// as nullable values.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[] {
                                Utilities.MakeInputOutputParameter("ProductivityID", NullableRecordId),
                                Utilities.MakeInputParameter("SiteId", SiteId),
                                Utilities.MakeInputParameter("CentreId", CentreId),
                                Utilities.MakeInputParameter("EmployeeId", EmployeeId),
                                Utilities.MakeInputParameter("ServiceId", ServiceId),
                                Utilities.MakeInputParameter("Date", Date),
                                Utilities.MakeInputParameter("Rate", Rate),
                                Utilities.MakeInputParameter("Quantity", Quantity),
                                Utilities.MakeInputParameter("InvoiceId", InvoiceId),
                                Utilities.MakeInputParameter("DateExported", DateExported)
                               };
        }

        #endregion

        #region ColumnNames

        /// <summary>
        /// Column names for reading productivity rows. ProductivityId keeps the ID spelling of its
        /// parameter, and DisplayIndex, IsInvoiced and IsExported have no parameter in
        /// SqlParameters.
        /// </summary>
        public static class ColumnNames
        {
            public const string ProductivityId = "ProductivityID";
            public const string SiteId = "SiteId";
            public const string CentreId = "CentreId";
            public const string EmployeeId = "EmployeeId";
            public const string ServiceId = "ServiceId";
            public const string Date = "Date";
            public const string Rate = "Rate";
            public const string Quantity = "Quantity";
            public const string DisplayIndex = "DisplayIndex";
            public const string InvoiceId = "InvoiceId";
            public const string IsInvoiced = "IsInvoiced";
            public const string DateExported = "DateExported";
            public const string IsExported = "IsExported";
        }

        #endregion
    }
}
