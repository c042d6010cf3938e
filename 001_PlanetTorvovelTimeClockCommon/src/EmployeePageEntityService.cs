/*
 * Bundles everything an employee page needs into one serializable, change-notifying object. This
 * covers the lookup lists of departments, roster centres, centres and role authorisations, plus
 * the employee, the employee's details, the login user and the site's standard weekly hours. Each
 * setter raises PropertyChanged with the property's name only when the new value differs from the
 * current one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    [DataContract]
    public class EmployeePageEntityService : INotifyPropertyChanged {
        /// <summary>
        /// The list properties hold whatever list instance is assigned; this class neither creates
        /// nor copies them, so they stay null until set.
        /// </summary>
        private List<Department> _departments;

        [DataMember]
        public List<Department> Departments {
            get {
                return _departments;
            }
            set {
                // Lists are compared by reference: replacing the list with a new instance raises
                // "Departments", but adding or removing items in the current list raises nothing
                // here.
                if (!Object.ReferenceEquals(Departments, value)) {
                    _departments = value;
                    RaisePropertyChanged("Departments");
                }
            }
        }

        private List<RosterCentre> _rosterCentres;

        [DataMember]
        public List<RosterCentre> RosterCentres {
            get {
                return _rosterCentres;
            }
            set {
                if (!Object.ReferenceEquals(RosterCentres, value)) {
                    _rosterCentres = value;
                    RaisePropertyChanged("RosterCentres");
                }
            }
        }

        private List<Centre> _centres;

        [DataMember]
        public List<Centre> Centres {
            get {
                return _centres;
            }
            set {
                if (!Object.ReferenceEquals(Centres, value)) {
                    _centres = value;
                    RaisePropertyChanged("Centres");
                }
            }
        }

        private List<UserRoleAuth> _userRolesAuth;

        [DataMember]
        public List<UserRoleAuth> UserRolesAuth {
            get {
                return _userRolesAuth;
            }
            set {
                if (!Object.ReferenceEquals(UserRolesAuth, value)) {
                    _userRolesAuth = value;
                    RaisePropertyChanged("UserRolesAuth");
                }
            }
        }
        private Employee _employee;
        [DataMember]
        public Employee Employee {
            get {
                return _employee;
            }
            set {
                // Reference comparison on the employee object means changing fields inside the
                // same Employee instance does not raise "Employee"; only assigning another
                // instance does.
                if (!Object.ReferenceEquals(this.Employee, value)) {
                    _employee = value;
                    RaisePropertyChanged("Employee");
                }
            }
        }

        private EmployeeDetails _employeeDetails;
        [DataMember]
        public EmployeeDetails EmployeeDetails {
            get {
                return _employeeDetails;
            }
            set {
                if (!Object.ReferenceEquals(this.EmployeeDetails, value)) {
                    _employeeDetails = value;
                    RaisePropertyChanged("EmployeeDetails");
                }
            }
        }

        private AspUser _aspUser;
        [DataMember]
        public AspUser AspUser {
            get {
                return _aspUser;
            }
            set {
                if (!Object.ReferenceEquals(this.AspUser, value)) {
                    _aspUser = value;
                    RaisePropertyChanged("AspUser");
                }
            }
        }

        private decimal _siteStandardHoursPerWeek;
        [DataMember]
        public decimal SiteStandardHoursPerWeek {
            get {
                return _siteStandardHoursPerWeek;
            }
            set {
                // decimal.Equals compares numeric value and ignores scale, so setting 40.00 over
                // 40.0 raises nothing and the stored value keeps its old scale.
                if (!SiteStandardHoursPerWeek.Equals(value)) {
                    _siteStandardHoursPerWeek = value;
                    RaisePropertyChanged("SiteStandardHoursPerWeek");
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires only when a handler is attached; the event name passed is the literal string each
        /// setter supplies.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
