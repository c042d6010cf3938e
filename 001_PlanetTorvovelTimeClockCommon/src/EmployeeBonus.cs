/*
 * Holds one bonus payment made to an employee as a serializable record. It reports each property
 * change and turns its values into SQL parameters. The setters for the four data fields update
 * their backing field and raise PropertyChanged only when the value differs. The id lives in the
 * Record base as RecordId. SqlParameters reads the current property values, so it reflects
 * whatever was set last.
 */
using System;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeBonus : Record
    {
        private int _employeeId;
        private DateTime _datePaid;
        private decimal _bonusAmount;
        private string _bonusReason;
        
        public EmployeeBonus()
        {
        }
        
        /// <summary>
        /// Maps the int id onto the base RecordId, widening to long on set. Unlike the other
        /// setters, this one raises its event on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        [DataMember]
        public int EmployeeBonusId 
        {
            get { return Utilities.ToInt(RecordId); }
            set 
            {
                RecordId = (long)value;
                RaisePropertyChanged("EmployeeBonusId");
            }
        }
    
        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // The event name here is the literal EmployeeId. ColumnNames.EmployeeId is spelled
                // EmployeeID and differs in case, so it is not the name raised.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember]
        public DateTime DatePaid
        {
            get { return _datePaid; }
            set
            {
                if (!DatePaid.Equals(value))
                {
                    _datePaid = value;
                    RaisePropertyChanged(ColumnNames.DatePaid);
                }
            }
        }

        [DataMember]
        public decimal BonusAmount
        {
            get { return _bonusAmount; }
            set
            {
                if (!BonusAmount.Equals(value))
                {
                    _bonusAmount = value;
                    RaisePropertyChanged(ColumnNames.BonusAmount);
                }
            }
        }

        [DataMember]
        public string BonusReason
        {
            get { return _bonusReason; }
            set
            {
                // Strings are compared by reference, so assigning an equal string held in a
                // different instance still replaces the field and raises the event.
                if (!ReferenceEquals(BonusReason, value))
                {
                    _bonusReason = value;
                    RaisePropertyChanged(ColumnNames.BonusReason);
                }
            }
        }
                
        /// <summary>
        /// Builds the parameters in a fixed order. The id comes first, as the only input-output
        /// parameter, built from NullableRecordId. The four data values follow as input parameters
        /// named from ColumnNames.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
            {
                Utilities.MakeInputOutputParameter(ColumnNames.EmployeeBonusId, NullableRecordId),
                Utilities.MakeInputParameter(ColumnNames.EmployeeId, EmployeeId),   
                Utilities.MakeInputParameter(ColumnNames.DatePaid, DatePaid),
                Utilities.MakeInputParameter(ColumnNames.BonusAmount, BonusAmount),
                Utilities.MakeInputParameter(ColumnNames.BonusReason, BonusReason)
            };
        }
        
        public static class ColumnNames
        {
            public const string EmployeeBonusId = "EmployeeBonusID";
            public const string EmployeeId = "EmployeeID";
            public const string DatePaid = "DatePaid";
            public const string BonusAmount = "BonusAmount";
            public const string BonusReason = "BonusReason";
        }
    }
}
