/*
 * Represents one dated event tied to a site as a serialisable object. Its setters store a new
 * value only when it differs from the old one, then raise a notification through the inherited
 * RaisePropertyChanged. SqlParameters sends the id as its single input-output parameter, followed
 * by the site, weekday, date range, description and external key as inputs. EventDate and the
 * IsYieldEvent, IsDeleted and IsChanged flags are kept and notified, but they travel only through
 * the data contract.
 */
#region using directives

using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteEvent : Record
    {
        #region Fields

        private int _siteId;
        private int _weekdayId;
        private DateTime _eventDate;
        private DateTime _dateStart;
        private DateTime? _dateEnd;
        private string _description;
        private int _externalKeyId;
        private bool _isYieldEvent;
        private bool _isDeleted;
        /// <summary>
        /// These three flags are plain state. Nothing in this class sets them in response to other
        /// edits, so callers must set them.
        /// </summary>
        private bool _isChanged;

        #endregion

        #region Public Methods

        /// <summary>
        /// DateStart is a non-nullable DateTime, so an unset start goes in as DateTime.MinValue.
        /// DateEnd is nullable and is passed as is, null included.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                           Utilities.MakeInputOutputParameter(ColumnNames.SiteEventId, NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId),
                           Utilities.MakeInputParameter(ColumnNames.WeekdayId, WeekdayId),
                           Utilities.MakeInputParameter(ColumnNames.DateStart, DateStart),
                           Utilities.MakeInputParameter(ColumnNames.DateEnd, DateEnd),
                           Utilities.MakeInputParameter(ColumnNames.Description, Description),
                           Utilities.MakeInputParameter(ColumnNames.ExternalKeyId, ExternalKeyId)
                       };
        }

        #endregion

        #region Properties

        [DataMember]
        public long SiteEventId
        {
            // Each read converts the inherited RecordId through Utilities.ToInt rather than
            // keeping a separate field.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // There is no equality check here, so assigning the current id still notifies. The
                // long value is stored in the inherited RecordId.
                RecordId = value;
                RaisePropertyChanged("SiteEventId");
            }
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

        [DataMember]
        public int WeekdayId
        {
            get { return _weekdayId; }
            set
            {
                // The value is stored as given, with no range check against any weekday numbering.
                if (!WeekdayId.Equals(value))
                {
                    _weekdayId = value;
                    RaisePropertyChanged("WeekdayId");
                }
            }
        }

        [DataMember]
        public DateTime EventDate
        {
            get { return _eventDate; }
            set
            {
                // DateTime.Equals compares ticks only. The same instant with a different Kind
                // counts as unchanged and is neither stored nor announced.
                if (!EventDate.Equals(value))
                {
                    _eventDate = value;
                    RaisePropertyChanged("EventDate");
                }
            }
        }

        [DataMember]
        public DateTime DateStart
        {
            get { return _dateStart; }
            set
            {
                // The start is compared the same way as EventDate, and an unset start stays at
                // DateTime.MinValue.
                if (!DateStart.Equals(value))
                {
                    _dateStart = value;
                    RaisePropertyChanged("DateStart");
                }
            }
        }

        [DataMember]
        public DateTime? DateEnd
        {
            get { return _dateEnd; }
            set
            {
                // Null over null is no change. Null over a date clears it and notifies. A date
                // over null stores it and notifies.
                if (!DateEnd.Equals(value))
                {
                    _dateEnd = value;
                    RaisePropertyChanged("DateEnd");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                // Strings are compared by reference, so equal text in a different instance still
                // stores and notifies.
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public int ExternalKeyId
        {
            get { return _externalKeyId; }
            set
            {
                // This is a plain value comparison. The default of 0 is what SqlParameters sends
                // when no key has been assigned.
                if (!ExternalKeyId.Equals(value))
                {
                    _externalKeyId = value;
                    RaisePropertyChanged("ExternalKeyId");
                }
            }
        }

        [DataMember]
        public bool IsYieldEvent
        {
            get { return _isYieldEvent; }
            set
            {
                if (!IsYieldEvent.Equals(value))
                {
                    _isYieldEvent = value;
                    RaisePropertyChanged("IsYieldEvent");
                }
            }
        }

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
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

        #endregion

        #region ColumnNames

        /// <summary>
        /// These names match their property names exactly, but the setters pass literal strings
        /// rather than these constants. EventDate has an entry here even though SqlParameters does
        /// not send it.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteEventId = "SiteEventId";
            public const string SiteId = "SiteId";
            public const string WeekdayId = "WeekdayId";
            public const string EventDate = "EventDate";
            public const string DateStart = "DateStart";
            public const string DateEnd = "DateEnd";
            public const string Description = "Description";
            public const string ExternalKeyId = "ExternalKeyId";
        }

        #endregion
    }
}
