/*
 * Holds one wage-optimisation entry for a centre, site, week-ending date and weekday, with a cost
 * per item, a quantity, a forecast, a sundry amount and an IsOriginal flag. Setters store a value
 * and notify only when it differs from the current one. SqlParameters converts the fields into
 * database parameters named from ColumnNames, with the base record's key as an input-output value.
 * RecordInformationText builds a one-line summary from the base record's creation and update
 * details.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class WageOptimisation : Record
    {
        /// <summary>
        /// The id, centre, site and weekday names end in "ID", and these exact spellings are what
        /// the database receives.
        /// </summary>
        public static class ColumnNames
        {
            public const string WageOptimisationId = "WageOptimisationID";
            public const string CentreId = "CentreID";
            public const string SiteId = "SiteID";
            public const string DateWeekEnding = "DateWeekEnding";
            public const string WeekdayId = "WeekdayID";
            public const string CostPerItem = "CostPerItem";
            public const string Quantity = "Quantity";
            public const string Forecast = "Forecast";
            public const string Sundry = "Sundry";
            public const string IsOriginal = "IsOriginal";
        }

        #region Properties
        #region Storage
        /// <summary>
        /// No property here exposes the key under its own name; it is reached only through the base
        /// RecordId.
        /// </summary>
        private int _centreId;
        private int _siteId;
        private DateTime _dateWeekEnding;
        private int _weekdayId;
        private double _costPerItem;
        private int _quantity;
        private double _forecast;
        private double _sundry;
        private bool _isOriginal;
        #endregion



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
        /// DateTime.Equals ignores Kind, so changing only the Kind while the ticks stay equal
        /// raises no notification.
        /// </summary>
        [DataMember]
        public DateTime DateWeekEnding
        {
            get { return _dateWeekEnding; }
            set
            {
                if (!DateWeekEnding.Equals(value))
                {
                    _dateWeekEnding = value;
                    RaisePropertyChanged("DateWeekEnding");
                }
            }
        }

        [DataMember]
        public int WeekdayId
        {
            get { return _weekdayId; }
            set
            {
                if (!WeekdayId.Equals(value))
                {
                    _weekdayId = value;
                    RaisePropertyChanged("WeekdayId");
                }
            }
        }

        /// <summary>
        /// Amounts are doubles and Equals is exact, so any difference, however small, notifies.
        /// </summary>
        [DataMember]
        public double CostPerItem
        {
            get { return _costPerItem; }
            set
            {
                if (!CostPerItem.Equals(value))
                {
                    _costPerItem = value;
                    RaisePropertyChanged("CostPerItem");
                }
            }
        }

        [DataMember]
        public int Quantity
        {
            get { return _quantity; }
            set
            {
                if (!Quantity.Equals(value))
                {
                    _quantity = value;
                    RaisePropertyChanged("Quantity");
                }
            }
        }

        [DataMember]
        public double Forecast
        {
            get { return _forecast; }
            set
            {
                if (!Forecast.Equals(value))
                {
                    _forecast = value;
                    RaisePropertyChanged("Forecast");
                }
            }
        }

        [DataMember]
        public double Sundry
        {
            get { return _sundry; }
            set
            {
                if (!Sundry.Equals(value))
                {
                    _sundry = value;
                    RaisePropertyChanged("Sundry");
                }
            }
        }

        [DataMember]
        public bool IsOriginal
        {
            get { return _isOriginal; }
            set
            {
                if (!IsOriginal.Equals(value))
                {
                    _isOriginal = value;
                    RaisePropertyChanged("IsOriginal");
                }
            }
        }

        #endregion Properties

        public WageOptimisation() { }

        /// <summary>
        /// Reads straight from the backing fields. The key's literal name matches
        /// ColumnNames.WageOptimisationId.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter<Int64?>("WageOptimisationID", NullableRecordId),
                Utilities.MakeInputParameter<Int32>(WageOptimisation.ColumnNames.CentreId, _centreId),
                Utilities.MakeInputParameter<Int32>(WageOptimisation.ColumnNames.SiteId, _siteId),
                Utilities.MakeInputParameter<DateTime>(WageOptimisation.ColumnNames.DateWeekEnding, _dateWeekEnding),
                Utilities.MakeInputParameter<Int32>(WageOptimisation.ColumnNames.WeekdayId, _weekdayId),
                Utilities.MakeInputParameter<Double>(WageOptimisation.ColumnNames.CostPerItem, _costPerItem),
                Utilities.MakeInputParameter<Int32>(WageOptimisation.ColumnNames.Quantity, _quantity),
                Utilities.MakeInputParameter<Double>(WageOptimisation.ColumnNames.Forecast, _forecast),
                Utilities.MakeInputParameter<Double>(WageOptimisation.ColumnNames.Sundry, _sundry),
                Utilities.MakeInputParameter<bool>(WageOptimisation.ColumnNames.IsOriginal, _isOriginal)
            };
        }

        /// <summary>
        /// Tells the user which record was last saved, by whom and when.
        /// </summary>
        public string RecordInformationText
        {
            // This property has no DataMember attribute, so it is not serialised; it is rebuilt on
            // each read from the base record's audit fields.
            get
            {
                // When DateUpdated has a value, the text shows the updater and the update time;
                // otherwise it shows the creator and the creation time. For example, key 42
                // updated at 14:07 gives "Wage optimisation 42 saved by" followed by that user,
                // then the day, month and year, and "14:07". String.Format uses the current
                // culture, so "/" becomes that culture's date separator.
                return string.Format("Wage optimisation {0} saved by {1} on {2:dd/MM/yyyy HH:mm}",
                    RecordId, DateUpdated.HasValue ? UpdatedBy : CreatedBy, DateUpdated ?? DateCreated);
            }
        }
    }
}
