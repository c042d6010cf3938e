/*
 * Holds one employee's payroll summary row as a data contract whose properties raise
 * PropertyChanged when set to a new value. Every figure, Total included, is stored exactly as
 * given. Nothing here derives Total from the other amounts, so keeping it consistent is up to
 * whoever fills the object. Unlike the record types, it has no id base class and builds no SQL
 * parameters; it only carries and announces values.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract]
	public class PayrollAnalysis : INotifyPropertyChanged
	{
		private int _employeeId;
		private string _lastName;
		private string _firstName;
        /// <summary>
        /// Money and hour figures use decimal, so base-ten amounts such as 0.1 hours are held
        /// exactly rather than approximated as a double would be.
        /// </summary>
        private decimal _hours;
        private decimal _baseWage;
        private decimal _loading;
        private decimal _overtimeLoading;
        private decimal _othersWage;
        private decimal _total;
        
        /// <summary>
        /// There is one constant per data member, each spelled exactly like its property.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeId";
            public const string LastName = "LastName";
            public const string FirstName = "FirstName";
            public const string Hours = "Hours";
            public const string BaseWage = "BaseWage";
            public const string Loading = "Loading";
            public const string OvertimeLoading = "OvertimeLoading";
            public const string OthersWage = "OthersWage";
            public const string Total = "Total";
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
				// Names are compared by reference, so a new string equal to the old one is still
				// stored and announced.
				if (!ReferenceEquals(LastName, value))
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
				if (!ReferenceEquals(FirstName, value))
				{
					_firstName = value;
					RaisePropertyChanged("FirstName");
				}
			}
		}
		
        [DataMember]
        public decimal Hours
        {
            get { return _hours; }
            set
            {
                // decimal.Equals compares numeric value and ignores scale. Changing Hours from
                // 7.5m to 7.50m counts as equal, so the field keeps 7.5m and no event is raised.
                // The other decimal setters behave the same way.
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
        
        [DataMember]
        public decimal Loading
        {
            get { return _loading; }
            set
            {
                if (!Loading.Equals(value))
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
                if (!OvertimeLoading.Equals(value))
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
        /// Total is stored on its own. Setting Hours or any wage figure neither updates it nor
        /// raises Total.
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(String propertyName)
		{
		    // Reading the event into a local before testing it keeps the null check and the call
		    // on the same delegate, even if handlers are detached concurrently.
		    var propertyChanged = PropertyChanged;
		    if (propertyChanged != null)
		    {
		        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		    }
		}
	}
}
