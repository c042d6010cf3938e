/*
 * Pairs a Shift with a day-loading percentage as a bindable object, raising PropertyChanged by
 * property name when either is replaced with a different value.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    public class ShiftModel : INotifyPropertyChanged
    {
        #region constructors
        /// <summary>
        /// The one-argument form leaves DayLoadingPercentage at 0.0; the two-argument form runs
        /// this first and then sets the percentage.
        /// </summary>
        public ShiftModel(Shift shift)
        {
            Shift = shift;
        }

        public ShiftModel(Shift shift, double dayLoadingPercentage) : this(shift)
        {
            DayLoadingPercentage = dayLoadingPercentage;
        }
        #endregion
        #region public properties

        private Shift _shift;
        [DataMember]
        public Shift Shift
        {
            get { return _shift; }
            set
            {
                // Compares by reference: swapping in a different Shift raises a notification, but
                // edits to properties of the same Shift are reported only by that Shift, not here.
                if (!ReferenceEquals(Shift, value))
                {
                    _shift = value;
                    RaisePropertyChanged("Shift");
                }
            }
        }

        private double _dayLoadingPercentage;
        [DataMember]
        public double DayLoadingPercentage
        {
            get { return _dayLoadingPercentage; }
            set
            {
                if (!DayLoadingPercentage.Equals(value))
                {
                    _dayLoadingPercentage = value;
                    RaisePropertyChanged("DayLoadingPercentage");
                }
            }
        }
        #endregion

        /// <summary>
        /// Propertychanged event we implement to ensure data binding updates work
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing happens while no handler is attached.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
