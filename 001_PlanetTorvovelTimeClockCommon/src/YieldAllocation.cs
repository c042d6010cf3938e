/*
 * Holds one day's yield allocation for a site as a serializable record. It carries an availability
 * count, demand level ids and four tiers: yield level, rate group, rate code and room type. Each
 * tier has a code, an allocated count and template, accumulated and available counts. Every setter
 * raises a change notification through RaisePropertyChanged. Each tier also has a percent property
 * that is computed on read from its allocation over Availability. SqlParameters writes only the
 * id, date, site, demand level profile id and the four code and allocation pairs; the other values
 * travel only in the data contract.
 */
using System;

using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class YieldAllocation : Record
    {
        /// <summary>
        /// The set lists columns that SqlParameters never writes, such as Availability, Priority,
        /// DemandLevelId, SeasonName and the template, accumulated and available counts.
        /// YLSuggestion, IsOpened and IsChanged have no entry at all.
        /// </summary>
        public static class ColumnNames
        {
            public const string YieldAllocationId = "YieldAllocationID";
            public const string Date = "Date";
            public const string SiteId = "SiteId";
            public const string Availability = "Availability";
            public const string YieldProfileDemandLevelId = "YieldProfileDemandLevelId";
            public const string YieldLevelCode = "YieldLevelCode";
            public const string YLAllocation = "YLAllocation";
            public const string RateGroupCode = "RateGroupCode";
            public const string RGAllocation = "RGAllocation";
            public const string RateCode = "RateCode";
            public const string RCAllocation = "RCAllocation";
            public const string RoomTypeCode = "RoomTypeCode";
            public const string RTAllocation = "RTAllocation";
            public const string DemandLevelId = "DemandLevelId";
            public const string SeasonName = "SeasonName";
            public const string Daymarker = "Daymarker";
            public const string YLTemplate = "YLTemplate";
            public const string YLAccum = "YLAccum";
            public const string YLAvailable = "YLAvailable";
            public const string RGTemplate = "RGTemplate";
            public const string RGAccum = "RGAccum";
            public const string RGAvailable = "RGAvailable";
            public const string RCTemplate = "RCTemplate";
            public const string RCAccum = "RCAccum";
            public const string RCAvailable = "RCAvailable";
            public const string RTTemplate = "RTTemplate";
            public const string RTAccum = "RTAccum";
            public const string RTAvailable = "RTAvailable";
            public const string Priority = "Priority";
        }

        [DataMember]
        public Int32 YieldAllocationId
        {
            // The id lives in the base RecordId and is read through Utilities.ToInt. The setter
            // raises the event on every assignment, even an unchanged one.
            get { return Utilities.ToInt(this.RecordId); }
            set { this.RecordId = value; RaisePropertyChanged("YieldAllocationId"); }
        }

        private DateTime _date;
        [DataMember]
        public DateTime Date
        {
            get { return this._date; }
            // DateTime.Equals compares ticks only, so a value at the same instant but with a
            // different Kind counts as unchanged, and no event is raised.
            set { if (!this.Date.Equals(value)) { this._date = value; this.RaisePropertyChanged("Date"); } }
        }

        private Int32 _siteId;
        [DataMember]
        public Int32 SiteId
        {
            get { return this._siteId; }
            set { if (!this.SiteId.Equals(value)) { this._siteId = value; this.RaisePropertyChanged("SiteId"); } }
        }

        private Int32 _availability;
        [DataMember]
        public Int32 Availability
        {
            get { return this._availability; }
            // Availability is the divisor for all four percent properties. Changing it raises only
            // Availability, not the percent properties' events, so bound percent values are not
            // told to refresh.
            set { if (!this.Availability.Equals(value)) { this._availability = value; this.RaisePropertyChanged("Availability"); } }
        }

        private Int32 _yieldProfileDemandLevelId;
        [DataMember]
        public Int32 YieldProfileDemandLevelId
        {
            get { return this._yieldProfileDemandLevelId; }
            set { if (!this.YieldProfileDemandLevelId.Equals(value)) { this._yieldProfileDemandLevelId = value; this.RaisePropertyChanged("YieldProfileDemandLevelId"); } }
        }

        private String _yieldLevelCode;
        [DataMember]
        public String YieldLevelCode
        {
            get { return this._yieldLevelCode; }
            // Strings are compared by reference, so an equal code held in a new string instance
            // still raises the event.
            set { if (!Object.ReferenceEquals(this.YieldLevelCode, value)) { this._yieldLevelCode = value; this.RaisePropertyChanged("YieldLevelCode"); } }
        }

        private Int32 _priority;
        [DataMember]
        public Int32 Priority
        {
            get { return this._priority; }
            set { if (!this.Priority.Equals(value)) { this._priority = value; this.RaisePropertyChanged("Priority"); } }
        }

        /// <summary>
        /// A nullable allocation. Null means no allocation for this tier; it is distinct from 0.
        /// </summary>
        private Int32? _ylAllocation;
        [DataMember]
        public Int32? YLAllocation
        {
            get { return this._ylAllocation; }
            // ReferenceEquals boxes both Int32? values. Two nulls compare equal, but each non-null
            // value boxes to a new object, so any non-null assignment raises the event even when
            // the number is the same. The same applies to every Int32? setter below.
            set { if (!Object.ReferenceEquals(this.YLAllocation, value)) { this._ylAllocation = value; this.RaisePropertyChanged("YLAllocation"); } }
        }

        [DataMember]
        public Decimal? YLAllocationPercent
        {
            // When Availability is 0 or negative the result is 0, which avoids dividing by zero.
            // Otherwise the nullable division returns null when YLAllocation is null. For example,
            // YLAllocation 30 over Availability 120 gives 0.25, a fraction rather than a value out
            // of 100.
            get { return this.Availability <= 0 ? 0 : (Decimal?)this.YLAllocation / (Decimal)this.Availability; }
            // Nothing is stored; the assigned value is discarded and only the change event for
            // this property is raised.
            set { this.RaisePropertyChanged("YLAllocationPercent"); }
        }

        private String _rateGroupCode;
        [DataMember]
        public String RateGroupCode
        {
            get { return this._rateGroupCode; }
            set { if (!Object.ReferenceEquals(this.RateGroupCode, value)) { this._rateGroupCode = value; this.RaisePropertyChanged("RateGroupCode"); } }
        }

        private Int32? _rgAllocation;
        [DataMember]
        public Int32? RGAllocation
        {
            get { return this._rgAllocation; }
            set { if (!Object.ReferenceEquals(this.RGAllocation, value)) { this._rgAllocation = value; this.RaisePropertyChanged("RGAllocation"); } }
        }

        [DataMember]
        public Decimal? RGAllocationPercent
        {
            // Same rule as YLAllocationPercent, using RGAllocation. For example, RGAllocation 45
            // over Availability 90 gives 0.5, and a null allocation with positive availability
            // gives null.
            get { return this.Availability <= 0 ? 0 : (Decimal?)this.RGAllocation / (Decimal)this.Availability; }
            // The assigned value is discarded; only the change event is raised.
            set { this.RaisePropertyChanged("RGAllocationPercent"); }
        }

        private String _rateCode;
        [DataMember]
        public String RateCode
        {
            get { return this._rateCode; }
            set { if (!Object.ReferenceEquals(this.RateCode, value)) { this._rateCode = value; this.RaisePropertyChanged("RateCode"); } }
        }

        private Int32? _rcAllocation;
        [DataMember]
        public Int32? RCAllocation
        {
            get { return this._rcAllocation; }
            set { if (!Object.ReferenceEquals(this.RCAllocation, value)) { this._rcAllocation = value; this.RaisePropertyChanged("RCAllocation"); } }
        }

        [DataMember]
        public Decimal? RCAllocationPercent
        {
            // Same rule as YLAllocationPercent, using RCAllocation. Availability of 0 gives 0
            // whatever the allocation is, even null.
            get { return this.Availability <= 0 ? 0 : (Decimal?)this.RCAllocation / (Decimal)this.Availability; }
            set { this.RaisePropertyChanged("RCAllocationPercent"); }
        }

        private String _roomTypeCode;
        [DataMember]
        public String RoomTypeCode
        {
            get { return this._roomTypeCode; }
            set { if (!Object.ReferenceEquals(this.RoomTypeCode, value)) { this._roomTypeCode = value; this.RaisePropertyChanged("RoomTypeCode"); } }
        }

        private Int32? _rtAllocation;
        [DataMember]
        public Int32? RTAllocation
        {
            get { return this._rtAllocation; }
            set { if (!Object.ReferenceEquals(this.RTAllocation, value)) { this._rtAllocation = value; this.RaisePropertyChanged("RTAllocation"); } }
        }

        [DataMember]
        public Decimal? RTAllocationPercent
        {
            // Same rule as YLAllocationPercent, using RTAllocation. For example, RTAllocation 10
            // over Availability 40 gives 0.25.
            get { return this.Availability <= 0 ? 0 : (Decimal?)this.RTAllocation / (Decimal)this.Availability; }
            set { this.RaisePropertyChanged("RTAllocationPercent"); }
        }

        private Int32 _demandLevelId;
        [DataMember]
        public Int32 DemandLevelId
        {
            get { return this._demandLevelId; }
            set { if (!this.DemandLevelId.Equals(value)) { this._demandLevelId = value; this.RaisePropertyChanged("DemandLevelId"); } }
        }

        private String _seasonName;
        [DataMember]
        public String SeasonName
        {
            get { return this._seasonName; }
            // Reference comparison on strings, as with the code properties.
            set { if (!Object.ReferenceEquals(this.SeasonName, value)) { this._seasonName = value; this.RaisePropertyChanged("SeasonName"); } }
        }

        private String _daymarker;
        [DataMember]
        public String Daymarker
        {
            get { return this._daymarker; }
            set { if (!Object.ReferenceEquals(this.Daymarker, value)) { this._daymarker = value; this.RaisePropertyChanged("Daymarker"); } }
        }

        /// <summary>
        /// Template, accumulated and available counts follow for each tier. None of them feeds the
        /// percent properties or SqlParameters, and all use the boxed reference check described for
        /// YLAllocation.
        /// </summary>
        private Int32? _ylTemplate;
        [DataMember]
        public Int32? YLTemplate
        {
            get { return this._ylTemplate; }
            set { if (!Object.ReferenceEquals(this.YLTemplate, value)) { this._ylTemplate = value; this.RaisePropertyChanged("YLTemplate"); } }
        }
        private Int32? _ylAccum;
        [DataMember]
        public Int32? YLAccum
        {
            get { return this._ylAccum; }
            set { if (!Object.ReferenceEquals(this.YLAccum, value)) { this._ylAccum = value; this.RaisePropertyChanged("YLAccum"); } }
        }
        private Int32? _ylAvailable;
        [DataMember]
        public Int32? YLAvailable
        {
            get { return this._ylAvailable; }
            set { if (!Object.ReferenceEquals(this.YLAvailable, value)) { this._ylAvailable = value; this.RaisePropertyChanged("YLAvailable"); } }
        }
        /// <summary>
        /// A suggestion value exists only for the yield level tier, not for the other three, and it
        /// has no ColumnNames entry.
        /// </summary>
        private Int32? _ylSuggestion;
        [DataMember]
        public Int32? YLSuggestion
        {
            get { return this._ylSuggestion; }
            set { if (!Object.ReferenceEquals(this.YLSuggestion, value)) { this._ylSuggestion = value; this.RaisePropertyChanged("YLSuggestion"); } }
        }

        private Int32? _rgTemplate;
        [DataMember]
        public Int32? RGTemplate
        {
            get { return this._rgTemplate; }
            set { if (!Object.ReferenceEquals(this.RGTemplate, value)) { this._rgTemplate = value; this.RaisePropertyChanged("RGTemplate"); } }
        }
        private Int32? _rgAccum;
        [DataMember]
        public Int32? RGAccum
        {
            get { return this._rgAccum; }
            set { if (!Object.ReferenceEquals(this.RGAccum, value)) { this._rgAccum = value; this.RaisePropertyChanged("RGAccum"); } }
        }
        private Int32? _rgAvailable;
        [DataMember]
        public Int32? RGAvailable
        {
            get { return this._rgAvailable; }
            set { if (!Object.ReferenceEquals(this.RGAvailable, value)) { this._rgAvailable = value; this.RaisePropertyChanged("RGAvailable"); } }
        }

        private Int32? _rcTemplate;
        [DataMember]
        public Int32? RCTemplate
        {
            get { return this._rcTemplate; }
            set { if (!Object.ReferenceEquals(this.RCTemplate, value)) { this._rcTemplate = value; this.RaisePropertyChanged("RCTemplate"); } }
        }
        private Int32? _rcAccum;
        [DataMember]
        public Int32? RCAccum
        {
            get { return this._rcAccum; }
            set { if (!Object.ReferenceEquals(this.RCAccum, value)) { this._rcAccum = value; this.RaisePropertyChanged("RCAccum"); } }
        }
        private Int32? _rcAvailable;
        [DataMember]
        public Int32? RCAvailable
        {
            get { return this._rcAvailable; }
            set { if (!Object.ReferenceEquals(this.RCAvailable, value)) { this._rcAvailable = value; this.RaisePropertyChanged("RCAvailable"); } }
        }

        private Int32? _rtTemplate;
        [DataMember]
        public Int32? RTTemplate
        {
            get { return this._rtTemplate; }
            set { if (!Object.ReferenceEquals(this.RTTemplate, value)) { this._rtTemplate = value; this.RaisePropertyChanged("RTTemplate"); } }
        }
        private Int32? _rtAccum;
        [DataMember]
        public Int32? RTAccum
        {
            get { return this._rtAccum; }
            set { if (!Object.ReferenceEquals(this.RTAccum, value)) { this._rtAccum = value; this.RaisePropertyChanged("RTAccum"); } }
        }
        private Int32? _rtAvailable;
        [DataMember]
        public Int32? RTAvailable
        {
            get { return this._rtAvailable; }
            set { if (!Object.ReferenceEquals(this.RTAvailable, value)) { this._rtAvailable = value; this.RaisePropertyChanged("RTAvailable"); } }
        }


        /// <summary>
        /// The two flags are compared by value. Neither has a column constant or an SQL parameter.
        /// </summary>
        private bool _isOpened;
        [DataMember]
        public bool IsOpened
        {
            get { return this._isOpened; }
            set { if (!this.IsOpened.Equals(value)) { this._isOpened = value; this.RaisePropertyChanged("IsOpened"); } }
        }

        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get { return this._isChanged; }
            // No other setter in this class sets IsChanged, so editing a property leaves it
            // unchanged unless the caller sets it.
            set { if (!this.IsChanged.Equals(value)) { this._isChanged = value; this.RaisePropertyChanged("IsChanged"); } }
        }

        public YieldAllocation()
        {
        }

        public override SqlParameter[] SqlParameters()
        {
            // The twelve parameters run in this order: the id as input-output from
            // NullableRecordId, then inputs for date, site, demand level profile and each tier's
            // code followed by its allocation. Null allocations are passed to MakeInputParameter
            // as they are.
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter("YieldAllocationID", this.NullableRecordId),
                Utilities.MakeInputParameter("Date", this.Date),
                Utilities.MakeInputParameter("SiteId", this.SiteId),
                Utilities.MakeInputParameter("YieldProfileDemandLevelId", this.YieldProfileDemandLevelId),
                Utilities.MakeInputParameter("YieldLevelCode", this.YieldLevelCode),
                Utilities.MakeInputParameter("YLAllocation", this.YLAllocation),
                Utilities.MakeInputParameter("RateGroupCode", this.RateGroupCode),
                Utilities.MakeInputParameter("RGAllocation", this.RGAllocation),
                Utilities.MakeInputParameter("RateCode", this.RateCode),
                Utilities.MakeInputParameter("RCAllocation", this.RCAllocation),
                Utilities.MakeInputParameter("RoomTypeCode", this.RoomTypeCode),
                Utilities.MakeInputParameter("RTAllocation", this.RTAllocation),
            };
        }
    }
}
