/*
 * Holds one centre's KPI targets for a single weekday (guest ratio, external walk-ins and capture
 * rate) as a serializable record whose setters raise PropertyChanged only when the stored value
 * really differs. SqlParameters turns the current property values into the parameter array for a
 * database write, with the record id as the one input-output parameter and every other persisted
 * field as input. WeekDay and IsChanged travel in the data contract but are never sent to the
 * database.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class CentreKPIDoWTarget : Record
    {
        /// <summary>
        /// The Weekday constant is spelled with a lower-case d, unlike the WeekDay property, and no
        /// constant exists for IsChanged.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteID = "SiteID";
            public const string CentreKPIDoWTargetId = "CentreKPIDoWTargetID";
            public const string CentreID = "CentreID";
            public const string KPIDataTypeID = "KPIDataTypeID";
            public const string WeekDayId = "WeekDayId";
            public const string Weekday = "Weekday";
            public const string GuestRatio = "GuestRatio";
            public const string ExternalWalkins = "ExternalWalkins";
            public const string CaptureRate = "CaptureRate";
        }

        private int _siteId;
        private int _centreId;
        private byte _kpiDataTypeId;
        /// <summary>
        /// Writing _weekDayId or _weekDay directly changes the value without raising
        /// PropertyChanged, so go through WeekDayId and WeekDay when listeners must hear the
        /// change.
        /// </summary>
        public int _weekDayId;
        public string _weekDay;
        private decimal? _guestRatio;
        private int? _externalWalkins;
        private decimal? _captureRate;
        private bool _isChanged;

        /// <summary>
        /// Builds the parameters in a fixed order: the id first, taken from NullableRecordId, then
        /// site, centre, KPI type, weekday id and the three target figures; WeekDay and IsChanged
        /// are left out.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
            {
                Utilities.MakeInputOutputParameter("CentreKPIDoWTargetID", NullableRecordId),
                Utilities.MakeInputParameter("SiteID", SiteId),                
                Utilities.MakeInputParameter("CentreID", CentreId),
                Utilities.MakeInputParameter("KPIDataTypeID", KpiDataTypeId),              
                Utilities.MakeInputParameter("WeekDayId", WeekDayId),
                Utilities.MakeInputParameter("GuestRatio", GuestRatio),
                Utilities.MakeInputParameter("CaptureRate", CaptureRate),
                Utilities.MakeInputParameter("ExternalWalkins", ExternalWalkins)
            };
        }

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

		/// <summary>
		/// Unlike the other setters, this one assigns RecordId and raises the event on every set,
		/// even when the id is unchanged.
		/// </summary>
		[DataMember]
		public int CentreKPIDoWTargetId
		{
			get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("CentreKPIDoWTargetId");
            }
		}		

        [DataMember]
        public int CentreId
        {
            get { return _centreId; }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        [DataMember]
        public byte KpiDataTypeId
        {
            get { return _kpiDataTypeId; }
            set
            {
                if (!KpiDataTypeId.Equals(value))
                {
                    _kpiDataTypeId = value;
                    RaisePropertyChanged("KpiDataTypeId");
                }
            }
        }

        [DataMember]
        public int WeekDayId
        {
            get { return _weekDayId; }
            set
            {
                if (!WeekDayId.Equals(value))
                {
                    _weekDayId = value;
                    RaisePropertyChanged("WeekDayId");
                }
            }
        }

        [DataMember]
        public string WeekDay
        {
            get { return _weekDay; }
            set
            {
                // Strings compare by reference, so a new instance with the same text still raises
                // the event, while null to null raises nothing.
                if (!ReferenceEquals(WeekDay, value))
                {
                    _weekDay = value;
                    RaisePropertyChanged("WeekDay");
                }
            }
        }

        [DataMember]
        public decimal? GuestRatio
        {
            get { return _guestRatio; }
            set
            {
                // decimal? equality is numeric and treats two nulls as equal: going from 1.5 to
                // 1.50 counts as no change, so nothing is raised and the stored 1.5 keeps its
                // scale, while going from null to 0 does raise.
                if (!GuestRatio.Equals(value))
                {
                    _guestRatio = value;
                    RaisePropertyChanged("GuestRatio");
                }
            }
        }

        [DataMember]
        public int? ExternalWalkins
        {
            get { return _externalWalkins; }
            set
            {
                if (!ExternalWalkins.Equals(value))
                {
                    _externalWalkins = value;
                    RaisePropertyChanged("ExternalWalkins");
                }
            }
        }

        [DataMember]
        public decimal? CaptureRate
        {
            get { return _captureRate; }
            set
            {
                if (!CaptureRate.Equals(value))
                {
                    _captureRate = value;
                    RaisePropertyChanged("CaptureRate");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first keeps the null check and the call on the same
            // delegate if a handler is removed on another thread in between; with no subscribers
            // nothing is invoked.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
