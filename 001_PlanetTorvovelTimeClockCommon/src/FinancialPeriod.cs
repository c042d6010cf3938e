/*
 * Represents one numbered period of an organisation's financial year with its start and end dates,
 * as a serialisable record whose setters notify only on real changes. SqlParameters reads the
 * current values into database parameters named from ColumnNames, with the key taken from the base
 * record. Nothing here ties the dates to each other or to the year and period number; each value
 * is stored as given.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class FinancialPeriod : Record
    {
        public static class ColumnNames
        {
            /// <summary>
            /// The key name ends in "ID" while the others use "Id". SqlParameters repeats this
            /// spelling as a literal, so the two must be kept in step.
            /// </summary>
            public const string FinancialPeriodId = "FinancialPeriodID";
            public const string OrganisationId = "OrganisationId";
            public const string FinancialYear = "FinancialYear";
            public const string PeriodNumber = "PeriodNumber";
            public const string DateOfPeriodStart = "DateOfPeriodStart";
            public const string DateOfPeriodEnd = "DateOfPeriodEnd";
        }

        #region Properties
        #region Storage
        private int _organisationId;
        private int _financialYear;
        private int _periodNumber;
        private DateTime _dateOfPeriodStart;
        private DateTime _dateOfPeriodEnd;
        #endregion

        [DataMember]
        public int FinancialPeriodId
        {
            // ToInt converts the base key. The setter writes RecordId and always notifies.
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("FinancialPeriodId");
            }
        }

        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        [DataMember]
        public int FinancialYear
        {
            get { return _financialYear; }
            set
            {
                if (!FinancialYear.Equals(value))
                {
                    _financialYear = value;
                    RaisePropertyChanged("FinancialYear");
                }
            }
        }

        [DataMember]
        public int PeriodNumber
        {
            get { return _periodNumber; }
            set
            {
                if (!PeriodNumber.Equals(value))
                {
                    _periodNumber = value;
                    RaisePropertyChanged("PeriodNumber");
                }
            }
        }

        [DataMember]
        public DateTime DateOfPeriodStart
        {
            get { return _dateOfPeriodStart; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so assigning the same
                // ticks with a different Kind raises no notification.
                if (!DateOfPeriodStart.Equals(value))
                {
                    _dateOfPeriodStart = value;
                    RaisePropertyChanged("DateOfPeriodStart");
                }
            }
        }

        [DataMember]
        public DateTime DateOfPeriodEnd
        {
            get { return _dateOfPeriodEnd; }
            set
            {
                // An end date that is never set stays at DateTime.MinValue, the DateTime default,
                // and is sent as that value.
                if (!DateOfPeriodEnd.Equals(value))
                {
                    _dateOfPeriodEnd = value;
                    RaisePropertyChanged("DateOfPeriodEnd");
                }
            }
        }
        #endregion

        public FinancialPeriod() { }

        /// <summary>
        /// Reads properties rather than fields; the getters return the fields unchanged, so the
        /// values are the same. The key is the only input-output parameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[] {
                Utilities.MakeInputOutputParameter<Int64?>("FinancialPeriodID", NullableRecordId),
                Utilities.MakeInputParameter<Int32>(FinancialPeriod.ColumnNames.OrganisationId, OrganisationId),
                Utilities.MakeInputParameter<Int32>(FinancialPeriod.ColumnNames.FinancialYear, FinancialYear),
                Utilities.MakeInputParameter<Int32>(FinancialPeriod.ColumnNames.PeriodNumber, PeriodNumber),
                Utilities.MakeInputParameter<DateTime>(FinancialPeriod.ColumnNames.DateOfPeriodStart, DateOfPeriodStart),
                Utilities.MakeInputParameter<DateTime>(FinancialPeriod.ColumnNames.DateOfPeriodEnd, DateOfPeriodEnd)
            };
        }
    }
}
