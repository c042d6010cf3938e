/*
 * Carries one roster message entry: an employee, a centre, a week-ending date and the roster text
 * as a single string. The class builds the SQL parameters for these values. Its id is kept in the
 * base record's RecordId, but SqlParameters leaves the id out and sends only the four data values,
 * all as inputs.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RosterSMS : Record
    {

        public static class ColumnNames 
        {
            /// <summary>
            /// The ID spelling differs from the RosterSMSId property; the parameters below use the
            /// same upper-case forms.
            /// </summary>
            public const string RosterSMSId = "RosterSMSID";
            public const string EmployeeId = "EmployeeID";
            public const string CentreId = "CentreID";
            public const string WeekEnding = "WeekEnding";
            public const string RosterInfo = "RosterInfo";
        } 

        [DataMember]
        public int RosterSMSId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("RosterSMSId");
            }
        }

        private int _employeeId;
        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }
        private int _centreId;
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
        /// <summary>
        /// A DateTime that was never set holds DateTime.MinValue, and SqlParameters passes that
        /// value on as it is.
        /// </summary>
        private DateTime _weekEnding;
        [DataMember]
        public DateTime WeekEnding
        {
            get { return _weekEnding; }
            set
            {
                if (!WeekEnding.Equals(value))
                {
                    _weekEnding = value;
                    RaisePropertyChanged("WeekEnding");
                }
            }
        }
        private string _rosterInfo;
        [DataMember]
        public string RosterInfo
        {
            get { return _rosterInfo; }
            set
            {
                if (!String.ReferenceEquals(RosterInfo, value))
                {
                    _rosterInfo = value;
                    RaisePropertyChanged("RosterInfo");
                }
            }
        }
        /// <summary>
        /// No id parameter is built here, unlike the records that use MakeInputOutputParameter, so
        /// nothing the command returns can reach RecordId through this array.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            var parameters = new[]
            {
                Utilities.MakeInputParameter("EmployeeID",  EmployeeId),
                Utilities.MakeInputParameter("CentreID", CentreId),
                Utilities.MakeInputParameter("WeekEnding", WeekEnding),           
                Utilities.MakeInputParameter("RosterInfo", RosterInfo)
                
            };
            return parameters;
        }
    }
}
