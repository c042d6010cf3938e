/*
 * Extends the employee rate record with members for display and data-contract transfer: a
 * department name, a read-only text form of the hourly rate, a nullable view of the employee type
 * key, and an edit flag. None of these adds a SQL parameter, so saving still sends only the base
 * record's columns.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CompleteEmployeeRate : EmployeeRate
    {
        #region Properties
        #region Storage
        private string _departmentName;
        private bool _isChanged;
        #endregion

        [DataMember]
        public string DepartmentName
        {
            get { return _departmentName; }
            set
            {
                // Compares references, so assigning equal text held in a different string instance
                // still stores it and notifies.
                if (!Object.ReferenceEquals(DepartmentName, value))
                {
                    _departmentName = value;
                    RaisePropertyChanged("DepartmentName");
                }
            }
        }

        [DataMember]
        public string HourlyRateText
        {
            get
            {
                // Four fixed decimals in the current culture, e.g. 12.5 becomes "12.5000" where
                // the culture's separator is a period.
                return HourlyRate.ToString("F4", System.Globalization.CultureInfo.CurrentCulture);
            }
            // Incoming values are discarded, so the text always follows HourlyRate.
            set
            {
                //Do nothing
            }
        }

        [DataMember]
        public new int? EmployeeTypeId
        {
            get
            {
                // Hides the base int so that a base value of 0 surfaces as null.
                if (base.EmployeeTypeId == 0)
                    return null;
                return base.EmployeeTypeId;
            }
            set
            {
                // A null value is ignored, so this property cannot set the base key back to 0.
                if (!base.EmployeeTypeId.Equals(value) && value.HasValue)
                {
                    base.EmployeeTypeId = value.Value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        #endregion
    }
}
