using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Represents an overtime loading entry.
    /// </summary>
    [DataContract]
    public class OvertimeLoadingServiceEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// Represents defined fields within a Data Reader.
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>The overtime loading id column.</summary>
            public const string OvertimeLoadingId = "OvertimeLoadingID";

            /// <summary>The overtime rule id column.</summary>
            public const string OvertimeRuleId = "OvertimeRuleID";

            /// <summary>The employee type id column.</summary>
            public const string EmployeeTypeId = "EmployeeTypeID";

            /// <summary>The loading category column.</summary>
            public const string LoadingCategory = "LoadingCategory";

            /// <summary>The loading percentage column.</summary>
            public const string LoadingPercentage = "LoadingPercentage";
        }

        /// <summary>Employee type values that can be combined as a query mask.</summary>
        public enum EmployeeTypeValues
        {
            /// <summary>
            /// Values are powers of two so they can be combined as a mask. For example,
            /// AllEmployees 15 = 1 | 2 | 4 | 8, and NonSalaried 14 = 2 | 4 | 8, which is every type
            /// except Salary. The enum has no Flags attribute, so ToString on a combination that is
            /// not named here returns the number.
            /// </summary>
            None = 0,
            Salary = 1,
            Fulltime = 2,
            PartTime = 4,
            Casual = 8,
            AllEmployees = 15,
            NonSalaried = 14
        }

        private long? _overtimeLoadingId;

        /// <summary>Gets or sets the overtime loading id.</summary>
        /// <value>The overtime loading id.</value>
        [DataMember]
        public long? OvertimeLoadingId
        {
            get
            {
                return _overtimeLoadingId;
            }
            set
            {
                // Nullable Equals treats two nulls as equal, so setting null over null raises
                // nothing. Setting null over a value, or a value over null, does raise a
                // notification.
                if (!OvertimeLoadingId.Equals(value))
                {
                    _overtimeLoadingId = value;
                    RaisePropertyChanged("OvertimeLoadingId");
                }
            }
        }

        private int? _overtimeRuleId;

        /// <summary>Gets or sets the overtime rule id.</summary>
        /// <value>The overtime rule id.</value>
        [DataMember]
        public int? OvertimeRuleId
        {
            get
            {
                return _overtimeRuleId;
            }
            set
            {
                // Same rule as the loading id: a change to or from null raises a notification,
                // while null over null does not.
                if (!OvertimeRuleId.Equals(value))
                {
                    _overtimeRuleId = value;
                    RaisePropertyChanged("OvertimeRuleId");
                }
            }
        }

        private int _employeeTypeId;

        /// <summary>Gets or sets the type of the employee.</summary>
        /// <value>The type of the employee.</value>
        [DataMember]
        public int EmployeeTypeId
        {
            get
            {
                return _employeeTypeId;
            }
            set
            {
                if (!EmployeeTypeId.Equals(value))
                {
                    _employeeTypeId = value;
                    RaisePropertyChanged("EmployeeTypeId");
                }
            }
        }

        private string _employeeType;

        /// <summary>Gets or sets the type of the employee.</summary>
        /// <value>The type of the employee.</value>
        [DataMember]
        public string EmployeeType
        {
            get
            {
                return _employeeType;
            }
            set
            {
                // Compares by reference, so an equal string held in a different instance still
                // raises a notification.
                if (!ReferenceEquals(EmployeeType, value))
                {
                    _employeeType = value;
                    RaisePropertyChanged("EmployeeType");
                }
            }
        }

        private bool _isDeleted;

        /// <summary>Gets or sets a value indicating whether the entry is deleted.</summary>
        /// <value>Whether the entry is deleted.</value>
        [DataMember]
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        private double _loadingPercentage;

        /// <summary>Gets or sets the loading percentage.</summary>
        /// <value>The loading percentage.</value>
        [DataMember]
        public double LoadingPercentage
        {
            get
            {
                return _loadingPercentage;
            }
            set
            {
                // Double.Equals treats NaN as equal to NaN, so assigning NaN twice raises only one
                // notification. It also treats 0.0 and -0.0 as equal.
                if (!LoadingPercentage.Equals(value))
                {
                    _loadingPercentage = value;
                    RaisePropertyChanged("LoadingPercentage");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler to a local so that unsubscribing concurrently between the check and
        /// the call cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
