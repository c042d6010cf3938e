/*
 * Carries one row of a productivity report for an employee's shift at a site and centre: hours,
 * hourly rate, loading, oncost, totals, revenue, quantity, minutes per room and targets. Stored
 * fields change through setters that store and raise PropertyChanged only when the value differs.
 * OncostDisplay, ProductRating, TargetMinutes and VariancePercent are computed from those fields
 * on each read and have empty setters, so they go out as data members but ignore incoming values.
 * Changing a source field raises only its own name, not the names of the computed properties that
 * depend on it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ProductivityReport : INotifyPropertyChanged
    {
        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // int.Equals compares by value, and the decimal and DateTime setters below work
                // the same way, so reassigning an equal value raises nothing.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        private string _siteName;
        [DataMember]
        public string SiteName
        {
            get { return _siteName; }
            set
            {
                // Strings here are compared with ReferenceEquals, so equal text held in a
                // different instance still counts as a change and raises the event.
                if (!ReferenceEquals(SiteName, value))
                {
                    _siteName = value;
                    RaisePropertyChanged("SiteName");
                }
            }
        }

        private int _centreId;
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

        private string _centreName;
        [DataMember]
        public string CentreName
        {
            get { return _centreName; }
            set
            {
                if (!ReferenceEquals(CentreName, value))
                {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                }
            }
        }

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

        private string _lastName;
        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (!ReferenceEquals(LastName, value))
                {
                    _lastName = value;
                    RaisePropertyChanged("LastName");
                }
            }
        }

        private string _firstName;
        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (!ReferenceEquals(FirstName, value))
                {
                    _firstName = value;
                    RaisePropertyChanged("FirstName");
                }
            }
        }

        private decimal _hours;
        [DataMember]
        public decimal Hours
        {
            get { return _hours; }
            set
            {
                // Decimal equality ignores trailing zeros, so assigning 8.00 over 8.0 is treated
                // as unchanged, and the stored value keeps its original scale.
                if (!Hours.Equals(value))
                {
                    _hours = value;
                    RaisePropertyChanged("Hours");
                }
            }
        }

        private decimal _hourlyRate;
        [DataMember]
        public decimal HourlyRate
        {
            get { return _hourlyRate; }
            set
            {
                if (!HourlyRate.Equals(value))
                {
                    _hourlyRate = value;
                    RaisePropertyChanged("HourlyRate");
                }
            }
        }

        private decimal _loading;
        [DataMember]
        public decimal Loading
        {
            get { return this._loading; }
            set
            {
                if (!this.Loading.Equals(value))
                {
                    _loading = value;
                    RaisePropertyChanged("Loading");
                }
            }
        }

        private decimal _oncost;
        [DataMember]
        public decimal Oncost
        {
            get { return _oncost; }
            set
            {
                if (!Oncost.Equals(value))
                {
                    _oncost = value;
                    RaisePropertyChanged("Oncost");
                }
            }
        }

        private decimal _total;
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

        private decimal _employeeRevenue;
        [DataMember]
        public decimal EmployeeRevenue
        {
            get { return _employeeRevenue; }
            set
            {
                if (!EmployeeRevenue.Equals(value))
                {
                    _employeeRevenue = value;
                    RaisePropertyChanged("EmployeeRevenue");
                }
            }
        }

        private int _quantity;
        [DataMember]
        public int Quantity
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

        private decimal _minPerRoom;
        [DataMember]
        public decimal MinPerRoom
        {
            get { return _minPerRoom; }
            set
            {
                if (!MinPerRoom.Equals(value))
                {
                    _minPerRoom = value;
                    RaisePropertyChanged("MinPerRoom");
                }
            }
        }

        private DateTime _dateOfShift;
        [DataMember]
        public DateTime DateOfShift
        {
            get { return _dateOfShift; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs just in Kind is
                // treated as unchanged and is not stored.
                if (!DateOfShift.Equals(value))
                {
                    _dateOfShift = value;
                    RaisePropertyChanged("DateOfShift");
                }
            }
        }

        [DataMember]
        public decimal OncostDisplay
        {
            // Oncost divided by 100, so an Oncost of 12.5 reads as 0.125. The empty setter lets
            // serialization write the member without touching Oncost.
            get { return Oncost / 100; }
            set { }
        }

        [DataMember]
        public decimal ProductRating
        {
            // Total divided by EmployeeRevenue, so Total 300 with EmployeeRevenue 600 gives 0.5.
            // When revenue is exactly zero the division is skipped and 10 is returned, so no
            // DivideByZeroException is thrown; negative revenue still goes through the division.
            get { return (EmployeeRevenue == 0) ? 10 : Total / EmployeeRevenue; }
            set { }
        }

        /// <summary>
        /// Holds the column name for each stored field. Several differ from the property name:
        /// SiteName reads "Site", TargetHrs reads "Target_Hrs", VarianceMin reads "Variance_Min",
        /// and the ids end in "ID". The computed properties have no entry.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteID";
            public const string SiteName = "Site";
            public const string CentreId = "CentreID";
            public const string CentreName = "CentreName";
            public const string EmployeeId = "EmployeeID";
            public const string LastName = "LastName";
            public const string FirstName = "FirstName";
            public const string Hours = "Hours";
            public const string HourlyRate = "HourlyRate";
            public const string Loading = "Loading";
            public const string Oncost = "Oncost";
            public const string Total = "Total";
            public const string EmployeeRevenue = "EmployeeRevenue";
            public const string Quantity = "Quantity";
            public const string MinPerRoom = "MinPerRoom";
            public const string DateOfShift = "DateOfShift";
            public const string TargetHrs = "Target_Hrs";
            public const string VarianceMin = "Variance_Min";
        }

        private decimal _targetHrs;
        [DataMember]
        public decimal TargetHrs
        {
            get { return _targetHrs; }
            set
            {
                // TargetHrs feeds both TargetMinutes and VariancePercent, but changing it raises
                // only "TargetHrs".
                if (!TargetHrs.Equals(value))
                {
                    _targetHrs = value;
                    RaisePropertyChanged("TargetHrs");
                }
            }
        }

        private decimal _varianceMin;
        [DataMember]
        public decimal VarianceMin
        {
            get { return _varianceMin; }
            set
            {
                if (!VarianceMin.Equals(value))
                {
                    _varianceMin = value;
                    RaisePropertyChanged("VarianceMin");
                }
            }
        }

        [DataMember]
        public int TargetMinutes
        {
            // Multiplies hours by 60 and casts to int, which drops the fraction: 1.255 hours is
            // 75.3 minutes and reads as 75. A result outside the int range makes the decimal cast
            // throw OverflowException.
            get { return (int)(TargetHrs * 60); }
            set { }
        }

        [DataMember]
        public decimal VariancePercent
        {
            // Gives target minus actual hours as a fraction of actual hours, not multiplied by
            // 100. TargetHrs 8 with Hours 10 gives -0.2, and TargetHrs 10 with Hours 8 gives 0.25.
            // Zero or negative Hours returns 0, so no division by zero occurs.
            get { return Hours > 0 ? (TargetHrs - Hours) / Hours : 0; }
            set { }
        }

        #region INotifyPropeprtyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes PropertyChanged only when a handler is attached. It is virtual, so a subclass
        /// can change how notifications go out.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
