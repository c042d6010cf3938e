/*
 * Holds an employee's superannuation, bank and tax file details as a serializable data contract
 * that raises change notifications and can turn itself into database parameters. Each property
 * setter compares the incoming value with the stored one and calls RaisePropertyChanged only when
 * they differ. SqlParameters reads the property values at the moment it is called, so fields must
 * be set before the array is built. Its parameter names match the ColumnNames constants one for
 * one.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeePayment: INotifyPropertyChanged
    {
        private int _employeeId;

        /// <summary>
        /// Builds six input parameters in a fixed order from the current values. Here the employee
        /// key is an ordinary input, not the input-output kind that the Record-based classes in
        /// this document use for their keys.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            SqlParameter[] parameters = {
                Utilities.MakeInputParameter("EmployeeID", EmployeeId),
                Utilities.MakeInputParameter("SuperannuationFund", SuperannuationFund),
                Utilities.MakeInputParameter("SuperannuationFundNumber", SuperannuationFundNumber),
                Utilities.MakeInputParameter("BankAccountNumber", BankAccountNumber),
                Utilities.MakeInputParameter("BSB", BSB),
                Utilities.MakeInputParameter("TaxFileNumber", TaxFileNumber)
			};
            return parameters;
        }

        public EmployeePayment()
        {
            
        }
        #region Payment Information
        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // Integer Equals compares by value, so assigning the same ID again raises no
                // event.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        private string _superannuationFund;
        [DataMember]
        public string SuperannuationFund
        {
            get { return _superannuationFund; }
            set
            {
                // ReferenceEquals compares string instances, not text, here and in the other
                // string setters. A different string object with the same characters still counts
                // as a change and raises the event, while assigning null over null does not.
                if (!ReferenceEquals(SuperannuationFund, value))
                {
                    _superannuationFund = value;
                    RaisePropertyChanged("SuperannuationFund");
                }
            }
        }

        private string _superannuationFundNumber;
        [DataMember]
        public string SuperannuationFundNumber
        {
            get { return _superannuationFundNumber; }
            set
            {
                if (!ReferenceEquals(SuperannuationFundNumber, value))
                {
                    _superannuationFundNumber = value;
                    RaisePropertyChanged("SuperannuationFundNumber");
                }
            }
        }

        private string _bankAccountNumber;
        [DataMember]
        public string BankAccountNumber
        {
            get { return _bankAccountNumber; }
            set
            {
                if (!ReferenceEquals(BankAccountNumber, value))
                {
                    _bankAccountNumber = value;
                    RaisePropertyChanged("BankAccountNumber");
                }
            }
        }

        private string _bSB;
        [DataMember]
        public string BSB
        {
            get { return _bSB; }
            set
            {
                if (!ReferenceEquals(BSB, value))
                {
                    _bSB = value;
                    RaisePropertyChanged("BSB");
                }
            }
        }

        private string _taxFileNumber;
        [DataMember]
        public string TaxFileNumber
        {
            get { return _taxFileNumber; }
            set
            {
                if (!ReferenceEquals(TaxFileNumber, value))
                {
                    _taxFileNumber = value;
                    RaisePropertyChanged("TaxFileNumber");
                }
            }
        }
        #endregion


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate into a local first means that a handler removed on another
            // thread between the null check and the call cannot cause a null reference during the
            // invocation.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Column name strings matching the parameter names in SqlParameters, including the
        /// upper-case ID in EmployeeID.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeID";
            public const string SuperannuationFund = "SuperannuationFund";
            public const string SuperannuationFundNumber = "SuperannuationFundNumber";
            public const string BankAccountNumber = "BankAccountNumber";
            public const string BSB = "BSB";
            public const string TaxFileNumber = "TaxFileNumber";
        }
    }
}
