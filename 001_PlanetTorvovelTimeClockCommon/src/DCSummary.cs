/*
 * Holds one row of a summary report as a serializable data contract with seven values, each kept
 * in a private field behind a data-member property. Every setter compares the incoming value with
 * the current one. Only when they differ does it store the value and call RaisePropertyChanged
 * with the property's own name, so listeners hear about real changes only. The nested ColumnNames
 * class repeats the seven names as string constants for code that addresses the values by name.
 * Nothing is computed here: the percent and rate values are stored exactly as assigned.
 */
using System;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// DataContract for Revenue Overview report
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class DCSummary : INotifyPropertyChanged
    {
        #region ColumnNames

        /// <summary>
        /// Column Name
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// Each constant's text equals the property it stands for and the literal that
            /// property's setter passes to RaisePropertyChanged, so renaming a property without its
            /// constant breaks that match.
            /// </summary>
            public const string RosterCentreId = "RosterCentreId";
            public const string CentreId = "CentreId";
            public const string SubCentreId = "SubCentreId";
            public const string DisplayName = "DisplayName";
            public const string RoomNights = "RoomNights";
            public const string RoomNightsPercent = "RoomNightsPercent";
            public const string AverageRate = "AverageRate";
        }

        #endregion

        #region Fields

        /// <summary>
        /// With no constructor, a new instance holds 0 in every number and null in _displayName
        /// until a setter runs.
        /// </summary>
        private int _rosterCentreId;
        private int _centreId;
        private int _subCentreId;
        private string _displayName;
        private int _roomNights;
        private decimal _roomNightsPercent;
        private decimal _averageRate;
        #endregion

        #region Properties

        /// <summary>
        /// RosterCentreId property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int RosterCentreId
        {
            get
            {
                return this._rosterCentreId;
            }
            set
            {
                // The boxed Equals returns true for equal numbers and skips both the store and the
                // notification; setting RosterCentreId to 5 twice in a row raises the event once.
                if ((this.RosterCentreId.Equals(((int)(value))) != true))
                {
                    this._rosterCentreId = value;
                    this.RaisePropertyChanged("RosterCentreId");
                }
            }
        }

        /// <summary>
        /// CentreId property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int CentreId
        {
            get
            {
                return this._centreId;
            }
            set
            {
                if ((this.CentreId.Equals(((int)(value))) != true))
                {
                    this._centreId = value;
                    this.RaisePropertyChanged("CentreId");
                }
            }
        }


        /// <summary>
        /// SubCentreId property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int SubCentreId
        {
            get
            {
                return this._subCentreId;
            }
            set
            {
                if ((this.SubCentreId.Equals(((int)(value))) != true))
                {
                    this._subCentreId = value;
                    this.RaisePropertyChanged("SubCentreId");
                }
            }
        }

        /// <summary>
        /// DisplayName property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                // Strings are compared by reference, not by content: a different string object
                // with the same text is still stored and raises DisplayName, while null over null
                // raises nothing.
                if ((object.ReferenceEquals(this.DisplayName, value) != true))
                {
                    this._displayName = value;
                    this.RaisePropertyChanged("DisplayName");
                }
            }
        }


        /// <summary>
        /// RoomNights property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public int RoomNights
        {
            get
            {
                return this._roomNights;
            }
            set
            {
                if ((this.RoomNights.Equals(((int)(value))) != true))
                {
                    this._roomNights = value;
                    this.RaisePropertyChanged("RoomNights");
                }
            }
        }

        /// <summary>
        /// RoomNightsPercent property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal RoomNightsPercent
        {
            get
            {
                return this._roomNightsPercent;
            }
            set
            {
                // decimal.Equals compares numeric value and ignores scale. With 12.5 stored,
                // assigning 12.50 counts as no change, so the field keeps 12.5 and no event fires.
                if ((this.RoomNightsPercent.Equals(((decimal)(value))) != true))
                {
                    this._roomNightsPercent = value;
                    this.RaisePropertyChanged("RoomNightsPercent");
                }
            }
        }


        /// <summary>
        /// AverageRate property
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public decimal AverageRate
        {
            get
            {
                return this._averageRate;
            }
            set
            {
                if ((this.AverageRate.Equals(((decimal)(value))) != true))
                {
                    this._averageRate = value;
                    this.RaisePropertyChanged("AverageRate");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise PropertyChanged event
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no handlers attached the call does nothing, so setters run silently before
            // anyone subscribes. Because the method is virtual, a derived class can override it to
            // act on every change that the setters route through it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
