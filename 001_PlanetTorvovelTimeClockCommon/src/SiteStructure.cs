/*
 * Describes where one entry sits in a hierarchy. Organisation and site ids are non-nullable ints,
 * while the department, roster centre, centre and sub-centre ids are nullable. Each id is paired
 * with a name, and the centre and sub-centre also carry display indexes. Every setter stores the
 * new value and raises PropertyChanged with its own name only when the value differs from the
 * current one, comparing ids and indexes with Equals and names by reference. The class has no
 * logic beyond this, so it acts as a bindable, serializable carrier of one hierarchy row.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteStructure : INotifyPropertyChanged
    {
        #region Constants
        /// <summary>
        /// Lists column names for the six ids and the six names; the two display indexes have no
        /// entry here, and nothing in this class reads these constants.
        /// </summary>
        public static class ColumnNames
        {
	        public const string OrganisationId = "OrganisationId";
	        public const string SiteId = "SiteId";
	        public const string DepartmentId = "DepartmentId";
	        public const string RosterCentreId = "RosterCentreId";
	        public const string CentreId = "CentreId";
	        public const string SubCentreId = "SubCentreId";
            public const string OrganisationName = "OrganisationName";
            public const string SiteName = "SiteName";
            public const string DepartmentName = "DepartmentName";
            public const string RosterCentreName = "RosterCentreName";
            public const string CentreName = "CentreName";
            public const string SubCentreName = "SubCentreName";
        }
        #endregion

        #region Member Variables
        int _organisationId;
        int _siteId;
        /// <summary>
        /// Nullable, so null marks a level with no value, which is distinct from an id of zero.
        /// </summary>
        Nullable<int> _departmentId;
        Nullable<int> _rosterCentreId;
        Nullable<int> _centreId;
        Nullable<int> _subCentreId;
        string _organisationName;
        string _siteName;
        string _departmentName;
        string _rosterCentreName;
        string _centreName;
        string _subCentreName;
        /// <summary>
        /// The display indexes are plain ints that default to zero, so a level with a null id still
        /// reports an index of zero.
        /// </summary>
        int _centreDisplayIndex;
        int _subCentreDisplayIndex;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a row in which every id is zero or null and every name is null; values arrive
        /// only through the setters.
        /// </summary>
        public SiteStructure() { }
        #endregion

        #region Public Properties

        [DataMember]
        public int OrganisationId
        {
            get
            {
                return _organisationId;
            }
            set
            {

                // Equals on the int means setting the current organisation id again raises
                // nothing; for example, 3 followed by 3 gives one event.
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }

        }

        [DataMember]
        public int SiteId
        {
            get
            {
                return _siteId;
            }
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
        public Nullable<int> DepartmentId
        {
            get
            {
                return _departmentId;
            }
            set
            {

                // Nullable Equals: null to null raises nothing, null to 5 raises, and 5 to null
                // raises and clears the id.
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }

        }

        [DataMember]
        public Nullable<int> RosterCentreId
        {
            get
            {
                return _rosterCentreId;
            }
            set
            {

                // This follows the same nullable rule as DepartmentId: a value compared against
                // null counts as a change in either direction.
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged("RosterCentreId");
                }
            }

        }

        [DataMember]
        public Nullable<int> CentreId
        {
            get
            {
                return _centreId;
            }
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
        public Nullable<int> SubCentreId
        {
            get
            {
                return _subCentreId;
            }
            set
            {

                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }

        }

        [DataMember]
        public string OrganisationName
        {
            get
            {
                return _organisationName;
            }
            set
            {

                // Names compare by reference, so the same text arriving in a new string instance
                // is written and raised again.
                if (!Object.ReferenceEquals(OrganisationName, value))
                {
                    _organisationName = value;
                    RaisePropertyChanged("OrganisationName");
                }
            }

        }

        [DataMember]
        public string SiteName
        {
            get
            {
                return _siteName;
            }
            set
            {

                if (!Object.ReferenceEquals(SiteName, value))
                {
                    _siteName = value;
                    RaisePropertyChanged("SiteName");
                }
            }

        }

        [DataMember]
        public string DepartmentName
        {
            get
            {
                return _departmentName;
            }
            set
            {

                if (!Object.ReferenceEquals(DepartmentName, value))
                {
                    _departmentName = value;
                    RaisePropertyChanged("DepartmentName");
                }
            }

        }

        [DataMember]
        public string RosterCentreName
        {
            get
            {
                return _rosterCentreName;
            }
            set
            {

                if (!Object.ReferenceEquals(RosterCentreName, value))
                {
                    _rosterCentreName = value;
                    RaisePropertyChanged("RosterCentreName");
                }
            }

        }

        [DataMember]
        public string CentreName
        {
            get
            {
                return _centreName;
            }
            set
            {

                if (!Object.ReferenceEquals(CentreName, value))
                {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                }
            }

        }

        [DataMember]
        public string SubCentreName
        {
            get
            {
                return _subCentreName;
            }
            set
            {

                // Setting SubCentreName to null when it is already null matches by reference and
                // is skipped.
                if (!Object.ReferenceEquals(SubCentreName, value))
                {
                    _subCentreName = value;
                    RaisePropertyChanged("SubCentreName");
                }
            }

        }

        [DataMember]
        public int CentreDisplayIndex
        {
            get { return _centreDisplayIndex; }
            set
            {
                // This uses the same value check as the ids, so only a different index is stored
                // and announced.
                if (!CentreDisplayIndex.Equals(value))
                {
                    _centreDisplayIndex = value;
                    RaisePropertyChanged("CentreDisplayIndex");
                }
            }
        }

        [DataMember]
        public int SubCentreDisplayIndex
        {
            get { return _subCentreDisplayIndex; }
            set
            {
                if (!SubCentreDisplayIndex.Equals(value))
                {
                    _subCentreDisplayIndex = value;
                    RaisePropertyChanged("SubCentreDisplayIndex");
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        //Property Changed
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fires the event for the named property if anyone is listening; it is virtual, so a
        /// derived class can add work to every change or suppress it.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the call does nothing, so the setters above cost little when
            // nothing is bound.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
