/*
 * Carries a profile id, a customer name, a period and year pair, and a decimal sales amount as a
 * serializable object that raises PropertyChanged. Each setter compares the incoming value with
 * the stored one, and only on a difference stores it and notifies listeners. Period and Year are
 * plain integers with no range check, so any value, including 0 or a negative one, is accepted.
 */
#region NameSpaces...

using System;
using System.Runtime.Serialization;
using System.ComponentModel;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SalesCompanyAgentForecast : INotifyPropertyChanged
    {
        #region "Constants"

        /// <summary>
        /// Unlike the keys in RosterPayrollAnalysis, these match the property names exactly,
        /// ProfileId included.
        /// </summary>
        public static class ColumnNames
        {
            public const string ProfileId = "ProfileId";
            public const string CustomerName = "CustomerName"; 
            public const string Period = "Period";
            public const string Year = "Year";
            public const string Sales = "Sales";
        }

        #endregion 

        #region "Private fields"

        /// <summary>
        /// All fields stay at 0, null or 0m until a setter runs. Serialization goes through the
        /// [DataMember] properties.
        /// </summary>
        private int _profileId;
        private string _customerName;
        private int _period;
        private int _year;
        private decimal _sales;

        #endregion


        public SalesCompanyAgentForecast()
        { }

        #region "Properties"

        [DataMember]
        public int ProfileId
        {
            get
            {
                return this._profileId;
            }
            set
            {
                // Assigning the id already held does nothing.
                if (!this.ProfileId.Equals(value))
                {
                    this._profileId = value;
                    this.RaisePropertyChanged("ProfileId");
                }
            }
        }

        [DataMember]
        public string CustomerName
        {
            get
            {
                return this._customerName;
            }
            set
            {
                // The comparison is by reference, so an equal customer name in a different string
                // instance still raises the event, but null over null does not.
                if (!object.ReferenceEquals(this.CustomerName, value))
                {
                    this._customerName = value;
                    this.RaisePropertyChanged("CustomerName");
                }
            }
        }

        [DataMember]
        public int Period
        {
            get
            {
                return this._period;
            }
            set
            {
                if (!this.Period.Equals(value))
                {
                    this._period = value;
                    this.RaisePropertyChanged("Period");
                }
            }
        }

        [DataMember]
        public int Year
        {
            get
            {
                return this._year;
            }
            set
            {
                if (!this.Year.Equals(value))
                {
                    this._year = value;
                    this.RaisePropertyChanged("Year");
                }
            }
        }

        [DataMember]
        public decimal Sales
        {
            get
            {
                return this._sales;
            }
            set
            {
                // Numeric equality applies, so 100m and 100.00m count as the same value and no
                // event is raised.
                if (!this.Sales.Equals(value))
                {
                    this._sales = value;
                    this.RaisePropertyChanged("Sales");
                }
            }
        }

        #endregion

        #region "INotifyPropertyChanged implementation"

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // When no handler is attached the event is null and nothing happens.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
