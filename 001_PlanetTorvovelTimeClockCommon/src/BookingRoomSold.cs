/*
 * Holds one booking row (booking number, arrival, booking and departure dates, room counts, last
 * name, rates and season) as a data-contract object that serializes and tells bound listeners
 * about edits. Each property setter compares the new value with the current one. Only when they
 * differ does it store the value and call RaisePropertyChanged with the property's own name, which
 * passes a PropertyChangedEventArgs to whoever subscribed. The nested ColumnNames constants give
 * the SQL column strings, which do not always match the property names.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class BookingRoomSold : INotifyPropertyChanged
    {
        /// <summary>
        /// Several column strings differ from the property names: BuchNr reads "buchnr", RoomSold
        /// reads "RmNt" and GrpRoomSold reads "GrpRmNt". Code that reads a data row must use these
        /// constants, not the property names.
        /// </summary>
        public static class ColumnNames
        {
            public const string BuchNr = "buchnr";
            public const string ArrDate = "ArrDate";
            public const string BookDate = "BookDate";
            public const string RoomSold = "RmNt";
            public const string LastName = "LastName";
            public const string GrpRoomSold = "GrpRmNt";
            public const string DepDate = "DepDate";
            public const string RoomRate = "RoomRate";
            public const string Season = "Season";
            public const string DayMarkerRate = "DayMarkerRate";
        }

        private int _buchNr;
        [DataMember]
        public int BuchNr
        {
            get { return this._buchNr; }
            set {
                // Equality guard: assigning the value already held raises no event, so listeners
                // see only real changes. Every setter in this class follows the same pattern.
                if (!this.BuchNr.Equals(value))
                {
                    this._buchNr = value;
                    this.RaisePropertyChanged("BuchNr");
                }
            }
        }

        private DateTime _arrDate;
        [DataMember]
        public DateTime ArrDate
        {
            get { return this._arrDate; }
            set {
                // DateTime.Equals compares ticks only. A value with the same ticks but a different
                // Kind counts as equal, so the new Kind is not stored and no event fires.
                if (!this.ArrDate.Equals(value))
                {
                    this._arrDate = value;
                    this.RaisePropertyChanged("ArrDate");
                }
            }
        }

        private DateTime _bookDate;
        [DataMember]
        public DateTime BookDate
        {
            get { return this._bookDate; }
            set {
                if (!this.BookDate.Equals(value))
                {
                    this._bookDate = value;
                    this.RaisePropertyChanged("BookDate");
                }
            }
        }

        private int _roomSold;
        [DataMember]
        public int RoomSold
        {
            get { return this._roomSold; }
            set {
                if (!this.RoomSold.Equals(value))
                {
                    this._roomSold = value;
                    this.RaisePropertyChanged("RoomSold");
                }
            }
        }

        private string _lastName;
        [DataMember]
        public string LastName
        {
            get { return this._lastName; }
            set {
                // Strings are compared by reference, not by content. A different string instance
                // with the same text still counts as a change, is stored and raises the event.
                if (!ReferenceEquals(this.LastName, value))
                {
                    this._lastName = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }

        private int _grpRoomSold;
        [DataMember]
        public int GrpRoomSold
        {
            get { return this._grpRoomSold; }
            set {
                if (!this.GrpRoomSold.Equals(value))
                {
                    this._grpRoomSold = value;
                    this.RaisePropertyChanged("GrpRoomSold");
                }
            }
        }

        private DateTime _depDate;
        [DataMember]
        public DateTime DepDate
        {
            get { return this._depDate; }
            set {
                if (!this.DepDate.Equals(value))
                {
                    this._depDate = value;
                    this.RaisePropertyChanged("DepDate");
                }
            }
        }

        private decimal _roomRate;
        [DataMember]
        public decimal RoomRate
        {
            get { return this._roomRate; }
            set {
                // Decimal equality ignores scale. With 1.0 stored, assigning 1.00 compares equal,
                // so the stored value keeps one decimal place and no event fires.
                if (!this.RoomRate.Equals(value))
                {
                    this._roomRate = value;
                    this.RaisePropertyChanged("RoomRate");
                }
            }
        }

        private string _season;
        [DataMember]
        public string Season
        {
            get { return this._season; }
            set {
                if (!ReferenceEquals(this.Season, value))
                {
                    this._season = value;
                    this.RaisePropertyChanged("Season");
                }
            }
        }

        private decimal _dayMarkerRate;
        [DataMember]
        public decimal DayMarkerRate
        {
            get { return this._dayMarkerRate; }
            set {
                if (!this.DayMarkerRate.Equals(value))
                {
                    this._dayMarkerRate = value;
                    this.RaisePropertyChanged("DayMarkerRate");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local before the null check, so a subscriber removed
            // between the check and the call cannot leave a null delegate to invoke. With no
            // subscribers, nothing is raised.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
