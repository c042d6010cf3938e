/*
 * Represents one line of a service report as a serializable data contract, grouping site, service,
 * centre and customer details with a quantity, a rate and money totals. Every property is a stored
 * field whose setter raises PropertyChanged under the property's name only when the value changes,
 * comparing numbers by Equals and strings by reference. No property is derived from another:
 * Total, GST and TotalIncGST hold exactly what was assigned, and nothing here checks that they
 * agree. The nested ColumnNames class holds one constant per property.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Planet.Torvovel.TimeClock.Common
{
    #region ServiceReportItem

    [DataContract]    
    public class ServiceReportItem : INotifyPropertyChanged
    {
        #region Member Variables

        /// <summary>
        /// Sixteen constants, one per property; the id values end in uppercase "ID" where the
        /// constant names use "Id".
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteID";
            public const string Site = "Site";
            public const string Quantity = "Quantity";
            public const string Total = "Total";
            public const string GST = "GST";
            public const string TotalIncGST = "TotalIncGST";
            public const string ServiceId = "ServiceID";
            public const string Service = "Service";
            public const string Rate = "Rate";
            public const string DisplayIndex = "DisplayIndex";
            public const string CentreId = "CentreID";
            public const string CentreName = "CentreName";
            public const string CustomerId = "CustomerID";
            public const string Customer = "Customer";
            public const string BusinessName = "BusinessName";
            public const string Address = "Address";
        }

        private int _siteId;
        private string _site;
        private int _quantity;
        private decimal _total;
        /// <summary>
        /// Held apart from _total and _totalIncGST; no code in this class adds it to either.
        /// </summary>
        private decimal _gST;
        private decimal _totalIncGST;

        private int _serviceId;
        private string _service;
        private decimal _rate;
        /// <summary>
        /// Only stored and reported; nothing in this class sorts or compares items by it.
        /// </summary>
        private int _displayIndex;

        private int _centreId;
        private string _centreName;

	    private int _customerId;
	    private string _customer;

	    private string _businessName;
	    private string _address;

        #endregion

        #region Constructor
        /// <summary>
        /// Leaves the ints and decimals at zero and every string at null until a caller fills them.
        /// </summary>
        public ServiceReportItem()
        {
        }
        #endregion

        #region Properties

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
        public string Site
        {
            get { return _site; }
            set
            {
                // Strings are compared by reference, so the same text in a new instance still
                // raises the event.
                if (!Object.ReferenceEquals(Site, value))
                {
                    _site = value;
                    RaisePropertyChanged("Site");
                }
            }
        }

        [DataMember]                
        public int Quantity
        {
            get { return _quantity; }
            set
            {
                // An int compared with Equals, so reassigning the current quantity raises no
                // event.
                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    RaisePropertyChanged("Quantity");
                }
            }
        }

        [DataMember]                
        public decimal Total
        {
            get { return _total; }
            set
            {
                // decimal Equals is numeric, so changing 10.5m to 10.50m counts as no change and
                // raises nothing.
                if (!Total.Equals(value))
                {
                    _total = value;
                    RaisePropertyChanged("Total");
                }
            }
        }

        [DataMember]                
        public decimal GST
        {
            get { return _gST; }
            set
            {
                if (!GST.Equals(value))
                {
                    _gST = value;
                    RaisePropertyChanged("GST");
                }
            }
        }

        [DataMember]                
        public decimal TotalIncGST
        {
            get { return _totalIncGST; }
            set
            {
                // Setting Total or GST does not update this value, and setting this does not
                // update them; each setter raises only its own name.
                if (!TotalIncGST.Equals(value))
                {
                    _totalIncGST = value;
                    RaisePropertyChanged("TotalIncGST");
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
        public string Service
        {
            get { return _service; }
            set
            {
                if (!Object.ReferenceEquals(Service, value))
                {
                    _service = value;
                    RaisePropertyChanged("Service");
                }
            }
        }

        [DataMember]                
        public decimal Rate
        {
            get { return _rate; }
            set
            {
                // Rate is not multiplied into Total: with Quantity 3 and Rate 2.50, Total stays
                // whatever was assigned rather than becoming 7.50.
                if (!Rate.Equals(value))
                {
                    _rate = value;
                    RaisePropertyChanged("Rate");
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
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        [DataMember]                
        public int CentreId
        {
            get { return _centreId; }
            set
            {
                // Same value-compare rule as the other int ids, so listeners see CentreId only
                // when the number actually changes.
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        [DataMember]                
        public string CentreName
        {
            get { return _centreName; }
            set
            {
                if (!Object.ReferenceEquals(CentreName, value))
                {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                }
            }
        }

        [DataMember]                
        public int CustomerId
        {
            get { return _customerId; }
            set
            {
                if (!CustomerId.Equals(value))
                {
                    _customerId = value;
                    RaisePropertyChanged("CustomerId");
                }
            }
        }

        [DataMember]                
        public string Customer
        {
            get { return _customer; }
            set
            {
                if (!Object.ReferenceEquals(Customer, value))
                {
                    _customer = value;
                    RaisePropertyChanged("Customer");
                }
            }
        }

        [DataMember]                
        public string BusinessName
        {
            get { return _businessName; }
            set
            {
                if (!Object.ReferenceEquals(BusinessName, value))
                {
                    _businessName = value;
                    RaisePropertyChanged("BusinessName");
                }
            }
        }

        [DataMember]                
        public string Address
        {
            get { return _address; }
            set
            {
                if (!Object.ReferenceEquals(Address, value))
                {
                    _address = value;
                    RaisePropertyChanged("Address");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
	        // The local copy keeps the delegate from turning null between the check and the call
	        // if a handler is removed concurrently.
	        PropertyChangedEventHandler ed = PropertyChanged;
            if (ed != null)
            {
                ed(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

    #endregion
}
