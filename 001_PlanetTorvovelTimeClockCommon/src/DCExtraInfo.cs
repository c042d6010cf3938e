/*
 * Carries one row of extra info figures as a data contract, and tells listeners when a property's
 * stored value changes. Each property pairs a private field with a setter that compares the
 * incoming value to the current one. Only when they differ does the setter store the value and
 * raise PropertyChanged with the property's name. The figures come in two parallel groups, one
 * suffixed Last and one suffixed Budget, next to ids, a date range and a read-only flag.
 * ColumnNames holds string keys for some of these properties, for code that reads them from data
 * columns.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DCExtraInfo : INotifyPropertyChanged
    {
        #region ColumnNames

        /// <summary>
        /// A derived class that declares its own nested ColumnNames hides this one. From inside
        /// such a class, these keys must be reached as DCExtraInfo.ColumnNames.
        /// </summary>
        public static class ColumnNames
        {
            public const string Name = "Name";
            public const string StartDate = "StartDate";
            public const string EndDate = "EndDate";
            public const string NbrRoomLast = "NbrRoomLast";
            public const string RateLast = "RateLast";
            public const string UserTotalLast = "UserTotalLast";
            public const string NbrRoomBudget = "NbrRoomBudget";
            public const string RateBudget = "RateBudget";
            public const string UserTotalBudget = "UserTotalBudget";
        }

        #endregion

        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings are compared by reference, not content. Assigning an equal string held
                // in a different instance still stores it and raises the event; assigning the same
                // instance, or null over null, raises nothing.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        private int _organisationId;
        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                // The guard keeps repeated assignments of the current value silent, so bound
                // listeners hear only of real changes; every setter below follows the same
                // pattern.
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        private bool _readOnly;
        [DataMember]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                if (!ReadOnly.Equals(value))
                {
                    _readOnly = value;
                    RaisePropertyChanged("ReadOnly");
                }
            }
        }

        private DateTime _startDate;
        [DataMember]
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind. Assigning the same instant
                // with a different Kind counts as no change, and the old Kind is kept.
                if (!StartDate.Equals(value))
                {
                    _startDate = value;
                    RaisePropertyChanged("StartDate");
                }
            }
        }

        private DateTime _endDate;
        [DataMember]
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (!EndDate.Equals(value))
                {
                    _endDate = value;
                    RaisePropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// Stored exactly as assigned; nothing in this class derives it from NbrRoomLast, RateLast
        /// or UserTotalLast, and the same holds for GrandTotalRoomBudget.
        /// </summary>
        private decimal _grandTotalRoomLast;
        [DataMember]
        public decimal GrandTotalRoomLast
        {
            get { return _grandTotalRoomLast; }
            set
            {
                // Decimal equality is by value, so 5.0 and 5.00 are equal. Assigning 5.00 over 5.0
                // raises nothing, and the stored value keeps its one-digit scale.
                if (!GrandTotalRoomLast.Equals(value))
                {
                    _grandTotalRoomLast = value;
                    RaisePropertyChanged("GrandTotalRoomLast");
                }
            }
        }

        private decimal _nbrRoomLast;
        [DataMember]
        public decimal NbrRoomLast
        {
            get { return _nbrRoomLast; }
            set
            {
                if (!NbrRoomLast.Equals(value))
                {
                    _nbrRoomLast = value;
                    RaisePropertyChanged("NbrRoomLast");
                }
            }
        }

        private decimal _rateLast;
        [DataMember]
        public decimal RateLast
        {
            get { return _rateLast; }
            set
            {
                if (!RateLast.Equals(value))
                {
                    _rateLast = value;
                    RaisePropertyChanged("RateLast");
                }
            }
        }

        private decimal _userTotalLast;
        [DataMember]
        public decimal UserTotalLast
        {
            get { return _userTotalLast; }
            set
            {
                if (!UserTotalLast.Equals(value))
                {
                    _userTotalLast = value;
                    RaisePropertyChanged("UserTotalLast");
                }
            }
        }

        private decimal _grandTotalRoomBudget;
        [DataMember]
        public decimal GrandTotalRoomBudget
        {
            get { return _grandTotalRoomBudget; }
            set
            {
                if (!GrandTotalRoomBudget.Equals(value))
                {
                    _grandTotalRoomBudget = value;
                    RaisePropertyChanged("GrandTotalRoomBudget");
                }
            }
        }

        private decimal _nbrRoomBudget;
        [DataMember]
        public decimal NbrRoomBudget
        {
            get { return _nbrRoomBudget; }
            set
            {
                if (!NbrRoomBudget.Equals(value))
                {
                    _nbrRoomBudget = value;
                    RaisePropertyChanged("NbrRoomBudget");
                }
            }
        }

        private decimal _rateBudget;
        [DataMember]
        public decimal RateBudget
        {
            get { return _rateBudget; }
            set
            {
                if (!RateBudget.Equals(value))
                {
                    _rateBudget = value;
                    RaisePropertyChanged("RateBudget");
                }
            }
        }

        private decimal _userTotalBudget;
        [DataMember]
        public decimal UserTotalBudget
        {
            get { return _userTotalBudget; }
            set
            {
                if (!UserTotalBudget.Equals(value))
                {
                    _userTotalBudget = value;
                    RaisePropertyChanged("UserTotalBudget");
                }
            }
        }

        /// <summary>
        /// Raised synchronously from a setter after the new value is stored, so a handler that
        /// reads the property sees the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Protected and virtual so derived contracts such as DCExtraInfoRC raise through the same
        /// event, and can change how it is raised by overriding.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread, between the
            // null check and the call, cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
