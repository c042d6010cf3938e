/*
 * Holds one employee satisfaction rating as a serializable, change-notifying object built on the
 * Record base class. The ID is kept in the inherited RecordId and read back through
 * Utilities.ToInt. Every other value has its own backing field, and its setter raises
 * RaisePropertyChanged only when the new value differs from the current one. SqlParameters turns
 * the object into SQL parameters for the ID and four rating columns only, so the site, department,
 * centre, employee-name and percentage values live on the object without being sent as parameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class EmployeeSatisfaction: Record
    {
        #region ColumnNames
        /// <summary>
        /// String constants for the column names. The parameter names in SqlParameters are written
        /// as separate literals that match these, so renaming one does not rename the other.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeSatisfactionId = "EmployeeSatisfactionID";
            public const string EmployeeId = "EmployeeID";
            public const string RatingDate = "RatingDate";
            public const string Rating = "Rating";
            public const string Complaint = "Complaint";
            public const string SiteId = "SiteId";
            public const string DepartmentId = "DepartmentId";
            public const string RosterCentreId = "RosterCentreId";
            public const string CentreId = "CentreId";
            public const string CentreName = "CentreName";
            public const string EmployeeName = "EmployeeName";
            public const string HaveRatingPercent = "HaveRatingPercent";
        }
        #endregion

        public EmployeeSatisfaction()
        {
        }

        #region EmployeeSatisfactionId
        [DataMember]
        public int EmployeeSatisfactionId
        {
            // The ID has no field in this class: it sits in the inherited RecordId and is
            // converted with Utilities.ToInt on every read.
            get { return Utilities.ToInt(RecordId); }
            // Unlike the other setters, this one has no equality check, so assigning the same ID
            // still raises PropertyChanged.
            set
            {
                RecordId = value;
                RaisePropertyChanged("EmployeeSatisfactionId");
            }
        }
        #endregion

        #region EmployeeId
        private int _employeeId;
        [DataMember]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // The setter compares through the getter before assigning, so re-assigning the
                // current value raises no event. The same pattern repeats in each setter below.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    RaisePropertyChanged("EmployeeId");
                }
            }
        }
        #endregion

        #region RatingDate
        private DateTime _ratingDate;
        [DataMember]
        public DateTime RatingDate
        {
            get { return _ratingDate; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so assigning the same tick
                // count with a different Kind keeps the old value and raises nothing.
                if (!RatingDate.Equals(value))
                {
                    _ratingDate = value;
                    RaisePropertyChanged("RatingDate");
                }
            }
        }
        #endregion

        #region Rating
        private int _rating;
        [DataMember]
        public int Rating
        {
            get { return _rating; }
            set
            {
                if (!Rating.Equals(value))
                {
                    _rating = value;
                    RaisePropertyChanged("Rating");
                }
            }
        }
        #endregion

        #region Complaint
        private string _complaint;
        [DataMember]
        public string Complaint
        {
            get { return _complaint; }
            set
            {
                // String != is an ordinal value comparison, so null and an empty string count as
                // different and raise the event.
                if (Complaint != value)
                {
                    _complaint = value;
                    RaisePropertyChanged("Complaint");
                }
            }
        }
        #endregion

        #region SiteId
        private int _siteId;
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
        #endregion

        #region DepartmentId
        private int? _departmentId;
        [DataMember]
        public int? DepartmentId
        {
            get { return _departmentId; }
            set
            {
                // Nullable Equals treats two nulls as equal, so clearing an already-null
                // DepartmentId does nothing, while null to 3 or 3 to null raises the event.
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }
        #endregion

        #region RosterCentreId
        private int? _rosterCentreId;
        [DataMember]
        public int? RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }
        #endregion

        #region CentreId
        private int? _centreId;
        [DataMember]
        public int? CentreId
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
        #endregion

        #region CentreName
        private string _centreName;
        [DataMember]
        public string CentreName
        {
            get { return _centreName; }
            set
            {
                if (CentreName != value)
                {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                }
            }
        }
        #endregion

        #region EmployeeName
        private string _employeeName;
        [DataMember]
        public string EmployeeName
        {
            get { return _employeeName; }
            set
            {
                if (EmployeeName != value)
                {
                    _employeeName = value;
                    RaisePropertyChanged("EmployeeName");
                }
            }
        }
        #endregion

        #region HaveRatingPercent
        private decimal _haveRatingPercent;
        [DataMember]
        public decimal HaveRatingPercent
        {
            get { return _haveRatingPercent; }
            set
            {
                // Decimal comparison ignores scale: after 12.5m is stored, assigning 12.50m counts
                // as equal, keeps 12.5m and raises nothing.
                if (HaveRatingPercent != value)
                {
                    _haveRatingPercent = value;
                    RaisePropertyChanged("HaveRatingPercent");
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the save parameters. The ID goes through MakeInputOutputParameter with
        /// NullableRecordId, and EmployeeID, RatingDate, Rating and Complaint go through
        /// MakeInputParameter. SiteId, DepartmentId, RosterCentreId, CentreId, CentreName,
        /// EmployeeName and HaveRatingPercent are not included.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
                       {
                           Utilities.MakeInputOutputParameter("EmployeeSatisfactionID", NullableRecordId),
                           Utilities.MakeInputParameter("EmployeeID", EmployeeId),
                           Utilities.MakeInputParameter("RatingDate", RatingDate),
                           Utilities.MakeInputParameter("Rating", Rating),
                           Utilities.MakeInputParameter("Complaint", Complaint)
                       };
        }
    }
}
