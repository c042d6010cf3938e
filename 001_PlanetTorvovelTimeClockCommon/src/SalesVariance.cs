/*
 * Carries one row of a sales variance report per department and weekday: estimated and actual
 * quantities and sales and their variances, plus a display index. It implements
 * INotifyPropertyChanged directly; each setter stores a new value and raises PropertyChanged only
 * when it differs from the current one. The variance figures are plain stored values: changing an
 * estimate or actual never recalculates QuantityVariance or VarianceInSales, so they stay whatever
 * was last assigned. Nothing here talks to the database; the ColumnNames constants are used as
 * notification names.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SalesVariance : INotifyPropertyChanged
    {
        /// <summary>
        /// All constants but WeekDayId equal their property names, so notifications for those
        /// properties carry the property name.
        /// </summary>
        public static class ColumnNames
        {
            public const string DepartmentId = "DepartmentId";
            public const string DepartmentName = "DepartmentName";
            public const string WeekDayId = "WeekDayID";
            public const string WeekDay = "WeekDay";
            public const string DisplayIndex = "DisplayIndex";
            public const string EstimateQuantity = "EstimateQuantity";
            public const string ActualQuantity = "ActualQuantity";
            public const string QuantityVariance = "QuantityVariance";
            public const string EstimateSales = "EstimateSales";
            public const string ActualSales = "ActualSales";
            public const string VarianceInSales = "VarianceInSales";
        }
        #region Data members

        private int _departmentId;

        private string _departmentName;

        private int _weekDayId;

        private string _weekDay;

        private int _displayIndex;

        private decimal _estimateQuantity;

        private decimal _actualQuantity;

        private decimal _quantityVariance;

        private decimal _estimateSales;

        private decimal _actualSales;

        private decimal _varianceInSales;

        /// <summary>
        /// Gets or sets Department Id
        /// </summary>
        [DataMember]
        public int DepartmentId
        {
            get { return _departmentId; }

            set
            {
                // int.Equals: assigning the current id, including 0 on a new row, raises nothing.
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged(ColumnNames.DepartmentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Department name
        /// </summary>
        [DataMember]
        public string DepartmentName
        {
            get { return _departmentName; }

            set
            {
                // ReferenceEquals compares instances, so a new string with the same text is stored
                // and notifies again.
                if (!ReferenceEquals(DepartmentName, value))
                {
                    _departmentName = value;
                    RaisePropertyChanged(ColumnNames.DepartmentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets Week day ID
        /// </summary>
        [DataMember]
        public int WeekDayId
        {
            get { return _weekDayId; }

            set
            {
                if (!WeekDayId.Equals(value))
                {
                    _weekDayId = value;
                    // Raised with the literal "WeekDayId" rather than ColumnNames.WeekDayId, whose
                    // value ends in "ID"; the literal matches the property name.
                    RaisePropertyChanged("WeekDayId");
                }
            }
        }

        /// <summary>
        /// Gets or sets week day name
        /// </summary>
        [DataMember]
        public string WeekDay
        {
            get { return _weekDay; }

            set
            {
                // Same reference test as DepartmentName; a null-to-null assignment is a no-op
                // since both references are null.
                if (!ReferenceEquals(WeekDay, value))
                {
                    _weekDay = value;
                    RaisePropertyChanged(ColumnNames.WeekDay);
                }
            }
        }

        /// <summary>
        /// Gets or sets Display index
        /// </summary>
        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }

            set
            {
                // No range check: any int, including negatives, is stored.
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged(ColumnNames.DisplayIndex);
                }
            }
        }

        /// <summary>
        /// Gets or sets estimate quantity
        /// </summary>
        [DataMember]
        public decimal EstimateQuantity
        {
            get { return _estimateQuantity; }

            set
            {
                // decimal.Equals compares numeric value, so 1.0 and 1.00 are equal and assigning
                // one over the other raises nothing, keeping the old scale.
                if (!EstimateQuantity.Equals(value))
                {
                    _estimateQuantity = value;
                    RaisePropertyChanged(ColumnNames.EstimateQuantity);
                }
            }
        }

        /// <summary>
        /// Gets or sets actual quantity
        /// </summary>
        [DataMember]
        public decimal ActualQuantity
        {
            get { return _actualQuantity; }

            set
            {
                if (!ActualQuantity.Equals(value))
                {
                    _actualQuantity = value;
                    RaisePropertyChanged(ColumnNames.ActualQuantity);
                }
            }
        }

        /// <summary>
        /// Gets or sets quantity variance
        /// </summary>
        [DataMember]
        public decimal QuantityVariance
        {
            get { return _quantityVariance; }

            set
            {
                // Stored as assigned, with no tie to EstimateQuantity or ActualQuantity; for
                // example, estimate 10 and actual 12 leave this at whatever it held before until
                // it is set.
                if (!QuantityVariance.Equals(value))
                {
                    _quantityVariance = value;
                    RaisePropertyChanged(ColumnNames.QuantityVariance);
                }
            }
        }

        /// <summary>
        /// Gets or sets estimate sales
        /// </summary>
        [DataMember]
        public decimal EstimateSales
        {
            get { return _estimateSales; }

            set
            {
                // A value with more trailing zeros, such as 50.00 after 50, is treated as
                // unchanged and not stored.
                if (!EstimateSales.Equals(value))
                {
                    _estimateSales = value;
                    RaisePropertyChanged(ColumnNames.EstimateSales);
                }
            }
        }

        /// <summary>
        /// Gets or sets actual sales
        /// </summary>
        [DataMember]
        public decimal ActualSales
        {
            get { return _actualSales; }

            set
            {
                if (!ActualSales.Equals(value))
                {
                    _actualSales = value;
                    RaisePropertyChanged(ColumnNames.ActualSales);
                }
            }
        }

        /// <summary>
        /// Gets or sets variance in sales
        /// </summary>
        [DataMember]
        public decimal VarianceInSales
        {
            get { return _varianceInSales; }

            set
            {
                // Like QuantityVariance, it is not derived from EstimateSales and ActualSales;
                // setting those two never changes it.
                if (!VarianceInSales.Equals(value))
                {
                    _varianceInSales = value;
                    RaisePropertyChanged(ColumnNames.VarianceInSales);
                }
            }
        }

        /// <summary>
        /// Occurs when a property changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged event
        /// </summary>
        /// <param name="propertyName">Name of property that changed</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Skips the call when there are no subscribers; invoking a null delegate would throw
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
