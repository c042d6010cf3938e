/*
 * Holds nine values (a shift status id and text, an employee id, last and first name, and four
 * decimal amounts) as a data-contract object that reports its own changes. Every setter first
 * compares the incoming value with the current one and, only when they differ, stores it and then
 * calls RaisePropertyChanged with the property's name. Nothing is computed or validated here, and
 * the decimal amounts are kept exactly as assigned. The ColumnNames constants give a text key for
 * each of the nine values.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RosterPayrollAnalysis: INotifyPropertyChanged
    {
        #region "Constants"

        /// <summary>
        /// The keys differ from the property names in the casing of the trailing ID
        /// (RosterShiftStatusID, EmployeeID), so anything matching columns must use these constants
        /// rather than the property names.
        /// </summary>
        public static class ColumnNames
        {
            public const string RosterShiftStatusId = "RosterShiftStatusID";
            public const string RosterShiftStatus = "RosterShiftStatus";
            public const string EmployeeId = "EmployeeID";
            public const string LastName = "LastName";
            public const string FirstName = "FirstName";
            public const string Hours = "Hours";
            public const string BaseWage = "BaseWage";
            public const string Loading = "Loading";
            public const string AdditionalLoading = "AdditionalLoading";
        }

        #endregion
   
        #region "Private fields"

        /// <summary>
        /// These fields start at their defaults of 0, null and 0m. Only the properties carry
        /// [DataMember], so serialization reads and writes through the getters and setters rather
        /// than through these fields directly.
        /// </summary>
        private int _rosterShiftStatusId;
        private string _rosterShiftStatus;
        private int _employeeId;
        private string _lastName;
        private string _firstName;
        private decimal _hours;
        private decimal _baseWage;
        private decimal _loading;
        private decimal _additionalLoading;

        #endregion

        /// <summary>
        /// Leaves every field at its default. DataContractSerializer does not run this constructor
        /// when it rebuilds an instance, so no required setup can live here.
        /// </summary>
        public RosterPayrollAnalysis()
        { }

        #region "Properties"

        [DataMember]
        public int RosterShiftStatusId
        {
            get
            {
                return this._rosterShiftStatusId;
            }
            set
            {
                // Integer value equality applies, so assigning the id it already holds stores
                // nothing and raises no event.
                if (!this.RosterShiftStatusId.Equals(value))
                {
                    this._rosterShiftStatusId = value;
                    this.RaisePropertyChanged("RosterShiftStatusId");
                }
            }
        }

        [DataMember]
        public string RosterShiftStatus
        {
            get
            {
                return this._rosterShiftStatus;
            }
            set
            {
                // Strings are compared by reference, not by content. An equal string held in a
                // different instance is still stored and announced, while assigning null over null
                // raises nothing.
                if (!object.ReferenceEquals(this.RosterShiftStatus, value))
                {
                    this._rosterShiftStatus = value;
                    this.RaisePropertyChanged("RosterShiftStatus");
                }
            }
        }
        
        [DataMember]
        public int EmployeeId
        {
            get
            {
                return this._employeeId;
            }
            set
            {
                if (!this.EmployeeId.Equals(value))
                {
                    this._employeeId = value;
                    this.RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember]
        public string LastName
        {
            get
            {
                return this._lastName;
            }
            set
            {
                if (!object.ReferenceEquals(this.LastName, value))
                {
                    this._lastName = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }

        [DataMember]
        public string FirstName
        {
            get
            {
                return this._firstName;
            }
            set
            {
                if (!object.ReferenceEquals(this.FirstName, value))
                {
                    this._firstName = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }

        [DataMember]
        public decimal Hours
        {
            get
            {
                return this._hours;
            }
            set
            {
                // decimal.Equals compares numeric value, so replacing 8.0m with 8.00m counts as no
                // change and the old scale is kept.
                if (!this.Hours.Equals(value))
                {
                    this._hours = value;
                    this.RaisePropertyChanged("Hours");
                }
            }
        }

        [DataMember]
        public decimal BaseWage
        {
            get
            {
                return this._baseWage;
            }
            set
            {
                if (!this.BaseWage.Equals(value))
                {
                    this._baseWage = value;
                    this.RaisePropertyChanged("BaseWage");
                }
            }
        }

        [DataMember]
        public decimal Loading
        {
            get
            {
                return this._loading;
            }
            set
            {
                if (!this.Loading.Equals(value))
                {
                    this._loading = value;
                    this.RaisePropertyChanged("Loading");
                }
            }
        }

        [DataMember]
        public decimal AdditionalLoading
        {
            get
            {
                return this._additionalLoading;
            }
            set
            {
                if (!this.AdditionalLoading.Equals(value))
                {
                    this._additionalLoading = value;
                    this.RaisePropertyChanged("AdditionalLoading");
                }
            }
        }

        #endregion

        #region "INotifyPropertyChanged implementation"

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so that a subclass can extend notification. Setters call it only after the field
        /// holds the new value, so a handler that reads the property sees the update.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no handler attached the event is null and the call is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
