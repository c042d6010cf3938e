/*
 * Carries one banquet booking row as a serializable object that notifies listeners of changes. The
 * row holds its date and site, the optional sub-centre, who booked it and when, the source, a
 * status and a status string, the room and its area, the contact, and the revenue figures and
 * booking count. Every property follows one pattern: the setter compares the new value with the
 * stored one, and only when they differ does it write the field and pass the property name to
 * RaisePropertyChanged, which raises PropertyChanged for any subscribers. Only members marked
 * DataMember take part in DataContract serialization. ColumnNames gives the column name for each
 * property; in this file each one is spelled the same as its property.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class BanquetReservation : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// DateTime is a value type, so a new object holds DateTime.MinValue here until Date is
        /// set. _dateBooked below behaves the same way.
        /// </summary>
        private DateTime _date;
        private Int32 _siteId;
        /// <summary>
        /// Nullable, unlike SiteId, so a reservation can carry no sub-centre id at all.
        /// </summary>
        private Int32? _subCentreId;
        private String _subCentre;
        private String _company;
        private DateTime _dateBooked;
        private String _source;
        private String _status;
        private String _statusString;
        private String _room;
        /// <summary>
        /// Nullable decimal, so a missing area (null) stays distinct from an area of 0.
        /// </summary>
        private Decimal? _squareMetre;
        private String _contact;
        /// <summary>
        /// The three revenue figures are separate nullable decimals. TotalRevenue is stored as
        /// given, so setting BanquetRevenue or OtherRevenue leaves TotalRevenue unchanged.
        /// </summary>
        private Decimal? _banquetRevenue;
        private Decimal? _otherRevenue;
        private Decimal? _totalRevenue;
        /// <summary>
        /// Nullable count, so null (no figure) and 0 bookings are different states.
        /// </summary>
        private Int32? _bookings;
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the Date.
        /// </summary>
        /// <value>The Date.</value>
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime.Equals compares ticks only. Two values with the same ticks but a
                // different Kind count as equal, so the new Kind is not stored and no event is
                // raised.
                if (!Date.Equals(value))
                {
                    _date = value;
                    this.RaisePropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SiteId.
        /// </summary>
        /// <value>The SiteId.</value>
        [DataMember]
        public Int32 SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SubCentreId.
        /// </summary>
        /// <value>The SubCentreId.</value>
        [DataMember]
        public Int32? SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!object.ReferenceEquals(SubCentreId, value))
                {
                    _subCentreId = value;
                    this.RaisePropertyChanged("SubCentreId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SubCentre.
        /// </summary>
        /// <value>The SubCentre.</value>
        [DataMember]
        public String SubCentre
        {
            get { return _subCentre; }
            set
            {
                // Reference comparison, as in the other string setters here. Assigning an equal
                // string from a different instance still stores it and raises SubCentre.
                if (!object.ReferenceEquals(this.SubCentre, value))
                {
                    _subCentre = value;
                    this.RaisePropertyChanged("SubCentre");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Company.
        /// </summary>
        /// <value>The Company.</value>
        [DataMember]
        public String Company
        {
            get { return _company; }
            set
            {
                if (!object.ReferenceEquals(Company, value))
                {
                    _company = value;
                    this.RaisePropertyChanged("Company");
                }
            }
        }

        /// <summary>
        /// Gets or sets the DateBooked.
        /// </summary>
        /// <value>The DateBooked.</value>
        [DataMember]
        public DateTime DateBooked
        {
            get { return _dateBooked; }
            set
            {
                // Same tick-based comparison as Date, so changing only the Kind of DateBooked is
                // ignored.
                if (!DateBooked.Equals(value))
                {
                    _dateBooked = value;
                    this.RaisePropertyChanged("DateBooked");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Source.
        /// </summary>
        /// <value>The Source.</value>
        [DataMember]
        public String Source
        {
            get { return _source; }
            set
            {
                if (!object.ReferenceEquals(Source, value))
                {
                    _source = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>The Status.</value>
        [DataMember]
        public String Status
        {
            get { return _status; }
            set
            {
                // Status and StatusString are set independently. Changing one never updates or
                // notifies for the other.
                if (!object.ReferenceEquals(Status, value))
                {
                    _status = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// Gets or sets the StatusString.
        /// </summary>
        /// <value>The StatusString.</value>
        [DataMember]
        public String StatusString
        {
            get { return _statusString; }
            set
            {
                if (!object.ReferenceEquals(StatusString, value))
                {
                    _statusString = value;
                    this.RaisePropertyChanged("StatusString");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Room.
        /// </summary>
        /// <value>The Room.</value>
        [DataMember]
        public String Room
        {
            get { return _room; }
            set
            {
                if (!object.ReferenceEquals(this.Room, value))
                {
                    _room = value;
                    this.RaisePropertyChanged("Room");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SquareMetre.
        /// </summary>
        /// <value>The SquareMetre.</value>
        [DataMember]
        public Decimal? SquareMetre
        {
            get { return _squareMetre; }
            set
            {
                // Nullable decimal Equals compares by numeric value. For example, 12.5 replaced by
                // 12.50 counts as equal: the old scale is kept and nothing is raised. Null
                // replaced by 0 counts as a change.
                if (!SquareMetre.Equals(value))
                {
                    _squareMetre = value;
                    this.RaisePropertyChanged("SquareMetre");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Contact.
        /// </summary>
        /// <value>The Contact.</value>
        [DataMember]
        public String Contact
        {
            get { return _contact; }
            set
            {
                if (!object.ReferenceEquals(Contact, value))
                {
                    _contact = value;
                    this.RaisePropertyChanged("Contact");
                }
            }
        }

        /// <summary>
        /// Gets or sets the BanquetRevenue.
        /// </summary>
        /// <value>The BanquetRevenue.</value>
        [DataMember]
        public Decimal? BanquetRevenue
        {
            get { return _banquetRevenue; }
            set
            {
                // Same value comparison as SquareMetre. Replacing null with 0 raises
                // BanquetRevenue, while replacing 100 with 100.00 does not.
                if (!BanquetRevenue.Equals(value))
                {
                    _banquetRevenue = value;
                    this.RaisePropertyChanged("BanquetRevenue");
                }
            }
        }

        /// <summary>
        /// Gets or sets the OtherRevenue.
        /// </summary>
        /// <value>The OtherRevenue.</value>
        [DataMember]
        public Decimal? OtherRevenue
        {
            get { return _otherRevenue; }
            set
            {
                if (!OtherRevenue.Equals(value))
                {
                    _otherRevenue = value;
                    this.RaisePropertyChanged("OtherRevenue");
                }
            }
        }

        /// <summary>
        /// Gets or sets the TotalRevenue.
        /// </summary>
        /// <value>The TotalRevenue.</value>
        [DataMember]
        public Decimal? TotalRevenue
        {
            get { return _totalRevenue; }
            set
            {
                // TotalRevenue is raised only when its own value changes, never when
                // BanquetRevenue or OtherRevenue change.
                if (!TotalRevenue.Equals(value))
                {
                    _totalRevenue = value;
                    this.RaisePropertyChanged("TotalRevenue");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Bookings.
        /// </summary>
        /// <value>The Bookings.</value>
        [DataMember]
        public Int32? Bookings
        {
            get { return _bookings; }
            set
            {
                // Nullable int Equals: null to null is no change, and null to 0 raises Bookings.
                if (!Bookings.Equals(value))
                {
                    _bookings = value;
                    this.RaisePropertyChanged("Bookings");
                }
            }
        }
        #endregion

        protected virtual void RaisePropertyChanged(String propertyName)
        {
            // The event field is null until someone subscribes, so the check avoids a null
            // invocation.
            if (PropertyChanged != null)
            {
                // Sends the property name as given. Listeners that match on names depend on these
                // strings staying equal to the property names.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Not marked DataMember, so subscribers are not carried along when the object is
        /// serialized.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Construct
        /// <summary>
        /// Leaves every field at its default: both DateTime fields at MinValue, SiteId at 0, and
        /// strings and nullable values at null.
        /// </summary>
        public BanquetReservation()
        {
        }
        #endregion

        #region ColumnNames
        /// <summary>
        /// Constants name the column behind each property of the same name. Keep them in step if a
        /// property is renamed, since the strings are not checked against the properties.
        /// </summary>
        public static class ColumnNames
        {
            public const string Date = "Date";
            public const string SiteId = "SiteId";
            public const string SubCentreId = "SubCentreId";
            public const string SubCentre = "SubCentre";
            public const string Company = "Company";
            public const string DateBooked = "DateBooked";
            public const string Source = "Source";
            public const string Status = "Status";
            public const string StatusString = "StatusString";
            public const string Room = "Room";
            public const string SquareMetre = "SquareMetre";
            public const string Contact = "Contact";
            public const string BanquetRevenue = "BanquetRevenue";
            public const string OtherRevenue = "OtherRevenue";
            public const string TotalRevenue = "TotalRevenue";
            public const string Bookings = "Bookings";
        }
        #endregion
    }
}
