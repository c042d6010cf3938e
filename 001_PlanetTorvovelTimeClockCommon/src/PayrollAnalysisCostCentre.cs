/*
 * Carries one payroll analysis row for an employee within a cost centre and sub-centre, holding
 * the rate, hours and wage parts as plain values that raise PropertyChanged only when they change.
 * No value is computed here: Total, BaseWage and the loadings are whatever the caller assigns, and
 * nothing checks that the parts add up to Total. The class has no SqlParameters, and ColumnNames
 * holds the column name string for each field.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Represents a PayrollAnalysisCostCentre (Client-Side Object Only)
    /// </summary>
    [DataContract]
    public class PayrollAnalysisCostCentre : INotifyPropertyChanged
    {
        #region Columns

        public static class ColumnNames // Ensure that these values match those found in the Stored Procedures!
        {
            public const string Centre = "Centre";
            public const string SubCentre = "SubCentre";
            public const string EmployeeId = "EmployeeId";
            public const string LastName = "LastName";
            public const string FirstName = "FirstName";
            public const string HourlyRate = "HourlyRate";
            /// <summary>
            /// Hours and HourlyRate are kept apart from BaseWage, which is not derived from their
            /// product here.
            /// </summary>
            public const string Hours = "Hours";
            public const string BaseWage = "BaseWage";
            public const string Loading = "Loading";
            public const string AdditionalLoading = "AdditionalLoading";
            public const string OvertimeLoading = "OvertimeLoading";
            public const string OthersWage = "OthersWage";
            public const string Total = "Total";
        };

        #endregion

        #region Members

        /// <summary>
        /// The constructor sets nothing, so the string fields start as null and the decimal ones as
        /// 0.
        /// </summary>
        private string _centre;
        private string _subCentre;
        private int _employeeId;
        private string _lastName;
        private string _firstName;
        /// <summary>
        /// The amounts are non-nullable decimals, so an absent value cannot be told apart from 0.
        /// </summary>
        private decimal _hourlyRate;
        private decimal _hours;
        private decimal _baseWage;
        private decimal _additionalLoading;
        private decimal _loading;
        private decimal _overtimeLoading;
        private decimal _othersWage;
        private decimal _total;

        #endregion

        #region Constructor

        public PayrollAnalysisCostCentre()
        { }

        #endregion

        #region Properties

        [DataMember]
        public string Centre
        {
            get { return _centre; }
            set
            {
                // Compared by reference, so a new string with the same text still raises the
                // event; the this qualifier makes no difference to the result.
                if (!Object.ReferenceEquals(this.Centre, value))
                {
                    _centre = value;
                    RaisePropertyChanged("Centre");
                }
            }
        }

        [DataMember]
        public string SubCentre
        {
            get { return _subCentre; }
            set
            {
                if (!Object.ReferenceEquals(this.SubCentre, value))
                {
                    _subCentre = value;
                    RaisePropertyChanged("SubCentre");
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
        public string LastName
        {
            get { return _lastName; }
            set
            {
                // First and last names are kept separately and no combined form is built here.
                if (!Object.ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (!Object.ReferenceEquals(FirstName, value))
                {
                    _firstName = value;
                    RaisePropertyChanged("FirstName");
                }
            }
        }

        [DataMember]
        public decimal HourlyRate
        {
            get { return _hourlyRate; }
            set
            {
                // decimal Equals compares numeric value, so 25.5 and 25.50 count as equal and the
                // stored scale stays as first set.
                if (!HourlyRate.Equals(value))
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        [DataMember]
        public decimal Hours
        {
            get { return _hours; }
            set
            {
                if (!Hours.Equals(value))
                {
                    _hours = value;
                    RaisePropertyChanged("Hours");
                }
            }
        }

        [DataMember]
        public decimal BaseWage
        {
            get { return _baseWage; }
            set
            {
                if (!BaseWage.Equals(value))
                {
                    _baseWage = value;
                    RaisePropertyChanged("BaseWage");
                }
            }
        }

        /// <summary>
        /// AdditionalLoading, Loading and OvertimeLoading are independent values, each with its own
        /// column name.
        /// </summary>
        [DataMember]
        public decimal AdditionalLoading
        {
            get { return _additionalLoading; }
            set
            {
                if (!AdditionalLoading.Equals(value))
                {
                    _additionalLoading = value;
                    RaisePropertyChanged("AdditionalLoading");
                }
            }
        }

        [DataMember]
        public decimal Loading
        {
            get { return _loading; }
            set
            {
                if (!this.Loading.Equals(value))
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }

        [DataMember]
        public decimal OvertimeLoading
        {
            get { return _overtimeLoading; }
            set
            {
                if (!this.OvertimeLoading.Equals(value))
                {
                    _overtimeLoading = value;
                    RaisePropertyChanged("OvertimeLoading");
                }
            }
        }

        [DataMember]
        public decimal OthersWage
        {
            get { return _othersWage; }
            set
            {
                if (!OthersWage.Equals(value))
                {
                    _othersWage = value;
                    RaisePropertyChanged("OthersWage");
                }
            }
        }

        /// <summary>
        /// Total is stored as given and is not recomputed when the wage or loading properties
        /// change.
        /// </summary>
        [DataMember]
        public decimal Total
        {
            get { return _total; }
            set
            {
                if (!Total.Equals(value))
                {
                    _total = value;
                    RaisePropertyChanged("Total");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Each setter raises this with its own property name after storing the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a derived class may override it; it does nothing when no handler is
        /// attached.
        /// </summary>
        protected virtual void RaisePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        
    }
}
