/*
 * Summarises one day's figures, an int quantity and a decimal total, and derives their average
 * rate once, when the object is built. Setters raise PropertyChanged only on a real change. After
 * construction AverageRate is plain stored data, so later edits to Quantity or Total leave it
 * unchanged.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DailyProductivitySummary : INotifyPropertyChanged
    {
        #region Member Variables

        DateTime _date;
        int _quantity;
        decimal _total;
        decimal _averageRate;
        #endregion

        #region Properties

        [DataMember]
        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {

                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged("Date");
                }
            }

        }

        [DataMember]
        public int Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {

                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    RaisePropertyChanged("Quantity");
                }
            }

        }

        [DataMember]
        public decimal Total
        {
            get
            {
                return _total;
            }
            set
            {

                if (!Total.Equals(value))
                {
                    _total = value;
                    RaisePropertyChanged("Total");
                }
            }

        }

        /// <summary>
        /// Deserialization does not call the constructor, so a received object keeps the
        /// AverageRate that was sent rather than recomputing it.
        /// </summary>
        [DataMember]
        public decimal AverageRate
        {
            get
            {
                return _averageRate;
            }
            set
            {

                if (!AverageRate.Equals(value))
                {
                    _averageRate = value;
                    RaisePropertyChanged("AverageRate");
                }
            }

        }

        #endregion

        #region Constructors
        /// <summary>
        /// For example, a total of 150 over a quantity of 4 gives an AverageRate of 37.5; a quantity
        /// of zero gives an AverageRate of zero.
        /// </summary>
        public DailyProductivitySummary(DateTime date, int quantity, decimal total)
        {
            // No handler can be attached before the constructor finishes, so these assignments
            // raise no events.
            Date = date;
            Quantity = quantity;
            Total = total;
            // Checking quantity before dividing avoids a DivideByZeroException from decimal
            // division; the sign is kept as given, so a negative quantity yields a negative rate.
            AverageRate = quantity != 0 ? total / quantity : 0;

        }

        #endregion

        #region INotifyPropertyChanged Members

        //Property Changed
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes handlers only when the event has subscribers; a subclass may override it to
        /// observe each change.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
