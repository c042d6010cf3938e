/*
 * Describes one employee's bonus state, namely the sign-off bonus date and amount, the last
 * payment date and amount, a list of EmployeeBonus payments and a reason text, for data-contract
 * transfer and binding. Setters notify through RaisePropertyChanged only on an actual change,
 * except BonusReason, which is a plain auto-property and raises nothing. SqlParameters turns four
 * of these values into SqlClient input parameters for a database call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeBonusServiceEntity : INotifyPropertyChanged
    {
        private int _employeeId;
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

        private DateTime? _signOffBonusDate;
        [DataMember]
        public DateTime? SignOffBonusDate
        {
            get { return _signOffBonusDate; }
            set
            {
                // Nullable Equals treats two nulls as equal and a null against a date as
                // different, so clearing an already-empty date is silent while clearing a set date
                // notifies.
                if (!SignOffBonusDate.Equals(value))
                {
                    _signOffBonusDate = value;
                    RaisePropertyChanged(ColumnNames.SignOffBonusDate);
                }
            }
        }

        private decimal _bonusAmount;
        [DataMember]
        public decimal BonusAmount
        {
            get { return _bonusAmount; }
            set
            {
                // decimal Equals ignores scale, so changing 100.0 to 100.00 counts as no change
                // and raises nothing.
                if (!BonusAmount.Equals(value))
                {
                    _bonusAmount = value;
                    RaisePropertyChanged(ColumnNames.BonusAmount);
                }
            }
        }

        private DateTime? _lastPaidDate;
        [DataMember]
        public DateTime? LastPaidDate
        {
            get { return _lastPaidDate; }
            set
            {
                if (!LastPaidDate.Equals(value))
                {
                    _lastPaidDate = value;
                    RaisePropertyChanged(ColumnNames.LastPaidDate);
                }
            }
        }

        private decimal _lastPaidAmount;
        [DataMember]
        public decimal LastPaidAmount
        {
            get { return _lastPaidAmount; }
            set
            {
                if (!LastPaidAmount.Equals(value))
                {
                    _lastPaidAmount = value;
                    RaisePropertyChanged(ColumnNames.LastPaidAmount);
                }
            }
        }

        /// <summary>
        /// Starts null; the setter compares by reference, so edits inside the current list raise no
        /// notification.
        /// </summary>
        private List<EmployeeBonus> _bonusPayments;

        [DataMember]
        public List<EmployeeBonus> BonusPayments
        {
            get { return _bonusPayments; }
            set
            {
                if ((BonusPayments != value))
                {
                    _bonusPayments = value;
                    RaisePropertyChanged("BonusPayments");
                }
            }
        }

        [DataMember]
        public string BonusReason { get; set; }

        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeID";
            public const string SignOffBonusDate = "SignOffBonusDate";
            public const string BonusAmount = "BonusAmount";
            public const string LastPaidDate = "LastPaidDate";
            public const string LastPaidAmount = "LastPaidAmount";
            public const string BonusReason = "BonusReason";
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Builds the parameter set from EmployeeID, SignOffBonusDate, BonusAmount and BonusReason;
        /// the last-paid fields and BonusPayments are not sent. Parameter names are written out
        /// here rather than taken from ColumnNames, so renaming a constant does not rename a
        /// parameter. Each call returns a new array.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]{
                 Utilities.MakeInputParameter<int>("EmployeeID", EmployeeId),
                 Utilities.MakeInputParameter<DateTime?>("SignOffBonusDate", SignOffBonusDate),
                 Utilities.MakeInputParameter<decimal>("BonusAmount", BonusAmount),
                 Utilities.MakeInputParameter<string>("BonusReason", BonusReason),
                   };
        }
    }
}
