/*
 * Pairs an employee id with a productivity figure and implements INotifyPropertyChanged itself
 * instead of deriving from Record. It therefore has no record id and no SqlParameters.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeProductivity : INotifyPropertyChanged
    {

        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeId";
            public const string Productivity = "Productivity";
        }

        private int _employeeId;
        [DataMember()]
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
        private double _productivity;
        [DataMember()]
        public double Productivity
        {
            get { return _productivity; }
            set
            {
                // double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0, so neither a
                // repeated NaN nor a sign change of zero raises Productivity.
                if (!this.Productivity.Equals(value))
                {
                    _productivity = value;
                    RaisePropertyChanged("Productivity");
                }
            }
        }


        #region Event Code
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
