/*
 * Represents the loading that applies on one public holiday for one loading category as a
 * serialisable Record. It holds one percentage each for salaried, casual, part-time and full-time
 * staff. SqlParameters sends the record id as input-output and the other six fields as input. The
 * property setters notify only on change, except the id, which always notifies. ColumnNames
 * repeats the exact parameter names, including the upper-case "ID" suffix.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract()]
    public class PublicHolidayLoading
        : Record
    {
        /// <summary>
        /// The order is fixed: id, holiday, category, then the four percentages. The values are
        /// read straight from the fields with no range check.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[] { 
            // Standard Version Spec
            Utilities.MakeInputOutputParameter("PublicHolidayLoadingID", NullableRecordId),
            Utilities.MakeInputParameter("PublicHolidayID", this._publicHolidayId),
			Utilities.MakeInputParameter("LoadingCategoryID", this._loadingCategoryId),
            Utilities.MakeInputParameter("LoadingPercentageForSalaried", this._loadingPercentageForSalaried),
            Utilities.MakeInputParameter("LoadingPercentageForCasual", this._loadingPercentageForCasual),
            Utilities.MakeInputParameter("LoadingPercentageForPartTime", this._loadingPercentageForPartTime),
            Utilities.MakeInputParameter("LoadingPercentageForFulltime", this._loadingPercentageForFulltime)
            };
        }


        #region Fields

        private int _publicHolidayId;
        private int _loadingCategoryId;
        /// <summary>
        /// Stored as double with no validation, so any value, including negatives and NaN, is kept
        /// as set.
        /// </summary>
        private double _loadingPercentageForSalaried;
        private double _loadingPercentageForCasual;
        private double _loadingPercentageForPartTime;
        private double _loadingPercentageForFulltime;

        #endregion

        public PublicHolidayLoading()
        {
        }

        /// <summary>
        /// The strings end in "ID" to match the parameter names in SqlParameters, while the C#
        /// constant names end in "Id".
        /// </summary>
        public static class ColumnNames
        {
            public const string PublicHolidayLoadingId = "PublicHolidayLoadingID";
            public const string PublicHolidayId = "PublicHolidayID";
            public const string LoadingCategoryId = "LoadingCategoryID";
            public const string LoadingPercentageForSalaried = "LoadingPercentageForSalaried";
            public const string LoadingPercentageForCasual = "LoadingPercentageForCasual";
            public const string LoadingPercentageForPartTime = "LoadingPercentageForPartTime";
            public const string LoadingPercentageForFulltime = "LoadingPercentageForFulltime";
        }

        #region Properties
        [System.Runtime.Serialization.DataMember()]
        public int PublicHolidayLoadingId
        {
            // Narrows the inherited long RecordId to int with Utilities.ToInt.
            get { return Utilities.ToInt(this.RecordId); }

            // There is no equality check, so PublicHolidayLoadingId is raised on every assignment,
            // even one that repeats the current id.
            set
            {
                this.RecordId = (long)value;
                RaisePropertyChanged("PublicHolidayLoadingId");

            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int PublicHolidayId
        {
            get { return _publicHolidayId; }
            set
            {
                // Stores and notifies only when the holiday id changes.
                if ((PublicHolidayId.Equals(value) == false))
                {
                    _publicHolidayId = value;
                    RaisePropertyChanged("PublicHolidayId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int LoadingCategoryId
        {
            get { return _loadingCategoryId; }
            set
            {
                if ((LoadingCategoryId.Equals(value) == false))
                {
                    _loadingCategoryId = value;
                    RaisePropertyChanged("LoadingCategoryId");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public double LoadingPercentageForSalaried
        {
            get { return _loadingPercentageForSalaried; }
            set
            {
                // double.Equals treats NaN as equal to NaN and 0.0 as equal to -0.0. So assigning
                // NaN twice raises the event once, and switching between 0.0 and -0.0 keeps the
                // old value and raises nothing.
                if ((LoadingPercentageForSalaried.Equals(value) == false))
                {
                    _loadingPercentageForSalaried = value;
                    RaisePropertyChanged("LoadingPercentageForSalaried");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public double LoadingPercentageForCasual
        {
            get { return _loadingPercentageForCasual; }
            set
            {
                if ((LoadingPercentageForCasual.Equals(value) == false))
                {
                    _loadingPercentageForCasual = value;
                    RaisePropertyChanged("LoadingPercentageForCasual");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public double LoadingPercentageForPartTime
        {
            get { return _loadingPercentageForPartTime; }
            set
            {
                if ((LoadingPercentageForPartTime.Equals(value) == false))
                {
                    _loadingPercentageForPartTime = value;
                    RaisePropertyChanged("LoadingPercentageForPartTime");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public double LoadingPercentageForFulltime
        {
            get { return _loadingPercentageForFulltime; }
            set
            {
                // Follows the same rule as the other percentage setters: no change, no store and
                // no notification.
                if ((LoadingPercentageForFulltime.Equals(value) == false))
                {
                    _loadingPercentageForFulltime = value;
                    RaisePropertyChanged("LoadingPercentageForFulltime");
                }
            }
        }
        #endregion

    }
}
