/*
 * A time card adds a shift date to the employee, rate, type, loading and centre fields it inherits
 * from TimeEntry, and maps itself to SQL parameters for saving. SqlParameters sends only the id,
 * EmployeeId, Loading and DateOfShift; HourlyRate, EmployeeTypeId and CentreId are not passed.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class TimeCard : TimeEntry
    {
        #region Data members
        

        #region Column names

        public static class ColumnNames
        {
            public const string TimeCardId = "TimeCardID";
            public const string EmployeeId = "EmployeeID";
            public const string DateOfShift = "DateOfShift";
            public const string Loading = "Loading";
        }

        #endregion

        #region Accessors

        private DateTime _dateOfShift;

        [DataMember]
        public DateTime DateOfShift
        {
            get { return _dateOfShift; }

            set
            {
                // DateTime.Equals compares ticks alone, so the same instant with another Kind is
                // ignored and the old Kind stays.
                if (!DateOfShift.Equals(value))
                {
                    _dateOfShift = value;
                    RaisePropertyChanged(ColumnNames.DateOfShift);
                }
            }
        }
        #endregion

        #endregion

        public override SqlParameter[] SqlParameters()
        {
            return new[] {Utilities.MakeInputOutputParameter<long?>(ColumnNames.TimeCardId, NullableRecordId),
                          Utilities.MakeInputParameter(ColumnNames.EmployeeId, EmployeeId),
                          Utilities.MakeInputParameter(ColumnNames.Loading, Loading),      
                          Utilities.MakeInputParameter(ColumnNames.DateOfShift, _dateOfShift)
                          
                         };
        }
    }
}
