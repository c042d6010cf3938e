/*
 * Holds a centre type group as a serialisable object with its own change-notification event,
 * without deriving from Record. Its three properties store a new value and notify only when it
 * differs, and ColumnNames gives their column name strings. The nested Values enum names the group
 * numbers from 0 to 9.
 */
using System;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract()]
    public class CentreTypeGroup
        : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached. Otherwise it passes this instance and the
        /// property name to every subscriber.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public static class ColumnNames
        {
            public const string CentreTypeGroupId = "CentreTypeGroupId";
            public const string Name = "Name";
            public const string DisplayIndex = "DisplayIndex";
        }

        /// <summary>
        /// Numbered 0 through 9. None is 0, which is also the value an unassigned int id holds.
        /// </summary>
        public enum Values
        {
            None = 0,
            ufnProfit = 1,
            Sales = 2,
            Payroll = 3,
            Costs = 4,
            OnCosts = 5,
            Expenses = 6,
            Income = 7,
            PayrollContract = 8,
            RechargeIncome = 9
        }
        #region Fields

        private int _centreTypeGroupId;
        private string _name;
        private int _displayIndex;

        #endregion

        #region Constructors

        public CentreTypeGroup()
        {
        }

        #endregion

        #region Properties
        [System.Runtime.Serialization.DataMember()]
        public int CentreTypeGroupId
        {
            get { return _centreTypeGroupId; }
            set
            {
                // An id is stored and announced only when it differs from the current one.
                if ((CentreTypeGroupId.Equals(value) == false))
                {
                    _centreTypeGroupId = value;
                    RaisePropertyChanged("CentreTypeGroupId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Name
        {
            get { return _name; }
            set
            {
                // A reference comparison, so an equal string held in a different instance still
                // counts as a change.
                if ((object.ReferenceEquals(Name, value) == false))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if ((DisplayIndex.Equals(value) == false))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        #endregion

    }
}
