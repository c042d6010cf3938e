/*
 * Holds, per site and year, whether inflation is used, with the record id in the base RecordId.
 * SqlParameters sends the id, site, year and flag. IsChanged is a separate flag that raises its
 * own notification but is not sent as a parameter and is not set by the other setters here.
 */
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteYearInflation : Record
    {
        #region Column names        
        public static class ColumnNames
        {
            public const string SiteYearInflationId = "SiteYearInflationID";
            public const string SiteId = "SiteID";
            public const string Year = "Year";
            public const string UseInflation = "UseInflation";
        }
        #endregion

        #region Fields
        private int _siteId;
        private int _year;
        private bool _useInflation;
        /// <summary>
        /// Written only through IsChanged; changing SiteId, Year or UseInflation leaves it as it
        /// was, so it holds only what callers assign.
        /// </summary>
        private bool _isChanged;
        #endregion

        #region Properties

        [DataMember]
        public int SiteYearInflationId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // The id setter raises SiteYearInflationId on every assignment, even an unchanged
                // one.
                RecordId = value;
                RaisePropertyChanged("SiteYearInflationId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get
            {
                return this._siteId;
            }

            set
            {
                if (SiteId != value)
                {
                    this._siteId = value;
                    this.RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int Year
        {
            get
            {
                return this._year;
            }

            set
            {
                // No range check: any int, including 0 or a negative number, is stored and
                // announced when it differs from the current year.
                if (Year != value)
                {
                    this._year = value;
                    this.RaisePropertyChanged("Year");
                }
            }
        }

        [DataMember]
        public bool UseInflation
        {
            get
            {
                return this._useInflation;
            }

            set
            {
                // Toggling true to false or back raises UseInflation; assigning the value already
                // held raises nothing.
                if (UseInflation != value)
                {
                    this._useInflation = value;
                    this.RaisePropertyChanged("UseInflation");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get
            {
                return this._isChanged;
            }

            set
            {
                if (IsChanged != value)
                {
                    this._isChanged = value;
                    this.RaisePropertyChanged("IsChanged");
                }
            }
        }
        #endregion

        public override SqlParameter[] SqlParameters()
        {
            // Only these four values are sent, with the id as the input-output parameter;
            // UseInflation goes as a bool.
            var sqlParameters = new[]
            {
                Utilities.MakeInputOutputParameter<long?>("SiteYearInflationID", RecordId),
                Utilities.MakeInputParameter("SiteID", SiteId),
                Utilities.MakeInputParameter("Year", Year),
                Utilities.MakeInputParameter("UseInflation", UseInflation)
            };

            return sqlParameters;
        }
    }
}
