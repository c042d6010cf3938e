/*
 * Holds one employee's id, free-text training needs and a list of EmployeeTraining items as a
 * serializable entity that raises PropertyChanged itself when a property actually changes.
 * SqlParameters turns the id and the training needs into two input parameters named after the
 * ColumnNames constants, and the training list is not part of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common {
    [DataContract]
    public class EmployeeTrainingServiceEntity : INotifyPropertyChanged {
        #region Column Names
        public static class ColumnNames {
            public const string TrainingNeeds = "TrainingNeeds";
            public const string EmployeeId = "EmployeeID";
        }

        #endregion Column Names

        #region Fields
        public EmployeeTrainingServiceEntity() { }
        private int _employeeId;
        private string _trainingNeeds;
        /// <summary>
        /// This field is null until assigned, and nothing here creates the list.
        /// </summary>
        private List<EmployeeTraining> _trainingUndertaken;

        #endregion Fields

        #region Properties

        [DataMember]
        public int EmployeeId {
            get {
                return _employeeId;
            }
            set {
                if (this.EmployeeId.Equals(value) != true) {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }

        [DataMember]
        public string TrainingNeeds {
            get {
                return _trainingNeeds;
            }
            set {
                if (!object.ReferenceEquals(this.TrainingNeeds, value)) {
                    _trainingNeeds = value;
                    RaisePropertyChanged("TrainingNeeds");
                }
            }
        }

        [DataMember]
        public List<EmployeeTraining> TrainingUndertaken {
            get {
                return _trainingUndertaken;
            }
            set {
                // The setter compares list references, so assigning a different list with the same
                // items raises the event, while adding to or removing from the current list raises
                // nothing.
                if (this.TrainingUndertaken != value) {
                    _trainingUndertaken = value;
                    RaisePropertyChanged("TrainingUndertaken");
                }
            }
        }

        #endregion Properties

        #region Methods

         

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers the event is null and the call does nothing; otherwise handlers get
        /// this instance as sender and the setter's property name.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns EmployeeID then TrainingNeeds, in that order, each built by
        /// Utilities.MakeInputParameter from the current property value; TrainingUndertaken is not
        /// sent.
        /// </summary>
        public SqlParameter[] SqlParameters() {
            return new SqlParameter[]{
                                     Utilities.MakeInputParameter<int>("EmployeeID", this.EmployeeId),
                                     Utilities.MakeInputParameter<string>("TrainingNeeds", this.TrainingNeeds)
                                 };
        }

        #endregion Methods
    }
}
