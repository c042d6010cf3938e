/*
 * Stores a written justification for a centre and site on one weekday of the week that ends on a
 * given date. The id lives in the Record base's RecordId and goes to SQL through the input-output
 * helper. Centre, site, week-ending date, weekday id and text follow as plain inputs. Every setter
 * except the id's raises PropertyChanged only when its value changes.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class WageOpJustification : Record
    {
        public static class ColumnNames
        {
            public const string WageOpJustificationId = "WageOpJustificationID";
            public const string CentreId = "CentreID";
            public const string SiteId = "SiteID";
            public const string DateWeekEnding = "DateWeekEnding";
            public const string WeekdayId = "WeekdayID";
            public const string Justification = "Justification";
        }
        /// <summary>
        /// Parameter names repeat the ColumnNames strings; six are sent, and only the id is
        /// input-output.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                              Utilities.MakeInputOutputParameter("WageOpJustificationID", NullableRecordId),
                              Utilities.MakeInputParameter("CentreID", CentreId),
                              Utilities.MakeInputParameter("SiteID", SiteId),
                              Utilities.MakeInputParameter("DateWeekEnding", DateWeekEnding),
                              Utilities.MakeInputParameter("WeekdayID", WeekdayId),
                              Utilities.MakeInputParameter("Justification", Justification)
                       };
        }

        [DataMember()]
        public long WageOpJustificationId
        {
            // The property is long, while the getter passes RecordId through Utilities.ToInt. The
            // setter writes the long into RecordId and raises every time.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("WageOpJustificationId");
            }
        }

        private int _centreId;
        [DataMember()]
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

        private int _siteId;
        [DataMember()]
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

        private DateTime _dateWeekEnding;
        [DataMember()]
        public DateTime DateWeekEnding
        {
            get { return _dateWeekEnding; }
            set
            {
                // DateTime.Equals compares ticks only, so a different time of day counts as a
                // change but the Kind alone does not; nothing here strips the time from the date.
                if (!DateWeekEnding.Equals(value))
                {
                    _dateWeekEnding = value;
                    RaisePropertyChanged("DateWeekEnding");
                }
            }
        }

        private int _weekdayId;
        [DataMember()]
        public int WeekdayId
        {
            get { return _weekdayId; }
            set
            {
                // Accepts any int; no range check is made on the weekday id.
                if (!WeekdayId.Equals(value))
                {
                    _weekdayId = value;
                    RaisePropertyChanged("WeekdayId");
                }
            }
        }

        private string _justification;
        [DataMember()]
        public string Justification
        {
            get { return _justification; }
            set
            {
                // Uses reference comparison, so a separate string with equal text still raises
                // Justification.
                if (!ReferenceEquals(Justification, value))
                {
                    _justification = value;
                    RaisePropertyChanged("Justification");
                }
            }
        }

        /// <summary>
        /// Leaves the date at DateTime.MinValue, the ids at 0 and the text null.
        /// </summary>
        public WageOpJustification()
        {
        }
    }
}
