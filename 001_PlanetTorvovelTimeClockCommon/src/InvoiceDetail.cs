/*
 * Holds one invoice line as a serializable record built on Record: the ids of an invoice, a
 * service and a centre, plus a date, a whole-number quantity and a decimal rate. The line's own id
 * lives in the inherited RecordId and is exposed through InvoiceDetailId. The other setters store
 * and announce a value only when it changes. SqlParameters turns the fields into SQL parameters
 * with the id as input-output, and ColumnNames lists matching column names.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class InvoiceDetail : Record
    {
        #region Constructors

        public InvoiceDetail()
        {
        }
        #endregion

        #region Private Members

        private int _invoiceId;
        private int _serviceId;
        private int _centreId;
        private DateTime _date;
        private int _quantity;
        /// <summary>
        /// None of these fields is nullable, so an unset id, quantity or rate goes out as 0 and an
        /// unset date as DateTime.MinValue.
        /// </summary>
        private decimal _rate;                

        #endregion

        #region Properties

        /// <summary>
        /// Being a DataMember, this property carries RecordId through serialization, and setting it
        /// during deserialization writes RecordId.
        /// </summary>
        [DataMember]
        public Int32 InvoiceDetailId
        {
            // The getter converts the inherited RecordId with Utilities.ToInt. The setter writes
            // RecordId and raises a change on every assignment, even when the value is the same,
            // unlike the other setters here.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("InvoiceDetailId");
            }
        }

        [DataMember]
        public Int32 InvoiceId
        {
            get { return _invoiceId; }
            set
            {
                if (!InvoiceId.Equals(value))
                {
                    _invoiceId = value;
                    RaisePropertyChanged("InvoiceId");
                }
            }
        }

        [DataMember]
        public Int32 ServiceId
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
        public Int32 CentreId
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
        public Int32 Quantity
        {
            get { return _quantity; }
            set
            {
                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    RaisePropertyChanged("Quantity");
                }
            }
        }

        [DataMember]
        public decimal Rate
        {
            get { return _rate; }
            set
            {
                // decimal.Equals compares numerically, so 2.5m and 2.50m are equal; changing only
                // the scale keeps the old value and its scale, and no notification is raised.
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
                }
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The id parameter is built from NullableRecordId rather than from the int
        /// InvoiceDetailId, so the ToInt conversion in that getter plays no part here.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
			{
				Utilities.MakeInputOutputParameter("InvoiceDetailId", NullableRecordId),
                Utilities.MakeInputParameter("InvoiceId", _invoiceId),
                Utilities.MakeInputParameter("ServiceId", _serviceId),
                Utilities.MakeInputParameter("CentreId", _centreId),
                Utilities.MakeInputParameter("Date", _date),
                Utilities.MakeInputParameter("Quantity", _quantity),
                Utilities.MakeInputParameter("Rate", _rate)
			};
        }

        #endregion

        #region Column Names

        /// <summary>
        /// These strings match the SqlParameters names exactly, all spelled with "Id".
        /// </summary>
        public static class ColumnNames
        {
            public const string InvoiceDetailId = "InvoiceDetailId";
            public const string InvoiceId = "InvoiceId";
            public const string ServiceId = "ServiceId";
            public const string CentreId = "CentreId";
            public const string Date = "Date";
            public const string Quantity = "Quantity";
            public const string Rate = "Rate";
        }

        #endregion
    }
}
