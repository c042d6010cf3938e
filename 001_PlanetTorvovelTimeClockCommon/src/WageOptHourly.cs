/*
 * Holds one dated entry of wage figures. It has a timestamp; integer counts for Hrs, check-ins,
 * check-outs, guest contacts and shifts; and decimal amounts for target cost, base wage, loading
 * and total wages. It is a serializable, change-notifying holder with no SQL parameters and no
 * calculation. TotalWages is never derived from BaseWage or Loading, so each value is whatever was
 * last assigned. Setters raise PropertyChanged with their ColumnNames entry only when the value
 * changes.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class WageOptHourly : INotifyPropertyChanged
    {
        private DateTime _dateEntry;
        /// <summary>
        /// Hrs is an int, so only whole values fit.
        /// </summary>
        private int _hrs;
        private int _checkins;
        private int _checkouts;
        private int _guestContacts;
        private decimal _targetCost;
        private int _shifts;
        private decimal _baseWage;
        private decimal _loading;
        /// <summary>
        /// Set independently; no setter recomputes it when BaseWage or Loading change.
        /// </summary>
        private decimal _totalWages;

        [DataMember]
        public DateTime DateEntry
        {
            get { return _dateEntry; }
            set
            {
                // DateTime.Equals compares ticks only. Two values with the same ticks but a
                // different Kind count as equal and raise no event.
                if (!DateEntry.Equals(value))
                {
                    _dateEntry = value;
                    RaisePropertyChanged(ColumnNames.DateEntry);
                }
            }
        }

        [DataMember]
        public int Hrs
        {
            get { return _hrs; }
            set
            {
                if (!Hrs.Equals(value))
                {
                    _hrs = value;
                    RaisePropertyChanged(ColumnNames.Hrs);
                }
            }
        }

        [DataMember]
        public int Checkins
        {
            get { return _checkins; }
            set
            {
                if (!Checkins.Equals(value))
                {
                    _checkins = value;
                    RaisePropertyChanged(ColumnNames.Checkins);
                }
            }
        }

        [DataMember]
        public int Checkouts
        {
            get { return _checkouts; }
            set
            {
                if (!Checkouts.Equals(value))
                {
                    _checkouts = value;
                    RaisePropertyChanged(ColumnNames.Checkouts);
                }
            }
        }

        [DataMember]
        public int GuestContacts
        {
            get { return _guestContacts; }
            set
            {
                if (!GuestContacts.Equals(value))
                {
                    _guestContacts = value;
                    RaisePropertyChanged(ColumnNames.GuestContacts);
                }
            }
        }

        [DataMember]
        public decimal TargetCost
        {
            get { return _targetCost; }
            set
            {
                if (!TargetCost.Equals(value))
                {
                    _targetCost = value;
                    RaisePropertyChanged(ColumnNames.TargetCost);
                }
            }
        }

        [DataMember]
        public int Shifts
        {
            get { return _shifts; }
            set
            {
                if (!Shifts.Equals(value))
                {
                    _shifts = value;
                    RaisePropertyChanged(ColumnNames.Shifts);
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
                    RaisePropertyChanged(ColumnNames.BaseWage);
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
                    // Decimal Equals compares numeric value, so setting 1.00 over 1.0 counts as no
                    // change and raises no event.
                    _loading = value;
                    RaisePropertyChanged(ColumnNames.Loading);
                }
            }
        }

        [DataMember]
        public decimal TotalWages
        {
            get { return _totalWages; }
            set
            {
                if (!TotalWages.Equals(value))
                {
                    _totalWages = value;
                    RaisePropertyChanged(ColumnNames.TotalWages);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy keeps a listener removed on another thread from leaving a null delegate
        /// between the check and the call.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Every constant equals its property's name, so the change events in this type carry plain
        /// property names.
        /// </summary>
        public static class ColumnNames
        {
            public const string DateEntry = "DateEntry";
            public const string Hrs = "Hrs";
            public const string Checkins = "Checkins";
            public const string Checkouts = "Checkouts";
            public const string GuestContacts = "GuestContacts";
            public const string TargetCost = "TargetCost";
            public const string Shifts = "Shifts";
            public const string BaseWage = "BaseWage";
            public const string Loading = "Loading";
            public const string TotalWages = "TotalWages";
        }
    }
}
