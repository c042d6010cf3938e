/*
 * Describes one row of an organisational hierarchy: a department, a roster centre, a centre with
 * its account code and type, and a sub-centre with its account code. The centre and sub-centre ids
 * are nullable, so a row can carry a department and roster centre without values at the lower
 * levels. Every setter stores and raises PropertyChanged only when its equality check sees a
 * difference. ColumnNames gives the column name for each property, spelled the same as the
 * property.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SubCentreHierarchy : INotifyPropertyChanged
    {
        private int _departmentId;
        [DataMember]
        public int DepartmentId
        {
            get { return _departmentId; }
            set
            {
                // int.Equals compares by value, so reassigning the same id stores nothing and
                // raises no event.
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        private string _departmentName;
        [DataMember]
        public string DepartmentName
        {
            get { return _departmentName; }
            set
            {
                // Strings are compared with ReferenceEquals, so the same text in a different
                // instance still counts as a change, while null over null does not.
                if (!ReferenceEquals(DepartmentName, value))
                {
                    _departmentName = value;
                    RaisePropertyChanged("DepartmentName");
                }
            }
        }

        private int _rosterCentreId;
        [DataMember]
        public int RosterCentreId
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

        private string _rosterCentreName;
        [DataMember]
        public string RosterCentreName
        {
            get { return _rosterCentreName; }
            set
            {
                if (!ReferenceEquals(RosterCentreName, value))
                {
                    _rosterCentreName = value;
                    RaisePropertyChanged("RosterCentreName");
                }
            }
        }

        private int? _centreId;
        [DataMember]
        public int? CentreId
        {
            get { return _centreId; }
            set
            {
                // Nullable int equality treats two nulls as equal and null against a number as
                // unequal. Clearing a set CentreId therefore raises "CentreId", and clearing one
                // that is already null raises nothing.
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }

        private string _centreName;
        [DataMember]
        public string CentreName
        {
            get { return _centreName; }
            set
            {
                if (!ReferenceEquals(CentreName, value))
                {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                }
            }
        }

        private string _centreAccountCode;
        [DataMember]
        public string CentreAccountCode
        {
            get { return _centreAccountCode; }
            set
            {
                if (!ReferenceEquals(CentreAccountCode, value))
                {
                    _centreAccountCode = value;
                    RaisePropertyChanged("CentreAccountCode");
                }
            }
        }

        private string _centreType;
        [DataMember]
        public string CentreType
        {
            get { return _centreType; }
            set
            {
                if (!ReferenceEquals(CentreType, value))
                {
                    _centreType = value;
                    RaisePropertyChanged("CentreType");
                }
            }
        }

        private int? _subCentreId;
        [DataMember]
        public int? SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                // SubCentreId follows the same nullable rule as CentreId, so null can be stored
                // and is reported only when it replaces a number.
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }

        private string _subCentreName;
        [DataMember]
        public string SubCentreName
        {
            get { return _subCentreName; }
            set
            {
                if (!ReferenceEquals(SubCentreName, value))
                {
                    _subCentreName = value;
                    RaisePropertyChanged("SubCentreName");
                }
            }
        }

        private string _subCentreAccountCode;
        [DataMember]
        public string SubCentreAccountCode
        {
            get { return _subCentreAccountCode; }
            set
            {
                if (!ReferenceEquals(SubCentreAccountCode, value))
                {
                    _subCentreAccountCode = value;
                    RaisePropertyChanged("SubCentreAccountCode");
                }
            }
        }


        /// <summary>
        /// Each constant matches its property name exactly, including the "Id" casing.
        /// </summary>
        public static class ColumnNames
        {
            public const string DepartmentId = "DepartmentId";
            public const string DepartmentName = "DepartmentName";
            public const string RosterCentreId = "RosterCentreId";
            public const string RosterCentreName = "RosterCentreName";
            public const string CentreId = "CentreId";
            public const string CentreName = "CentreName";
            public const string CentreAccountCode = "CentreAccountCode";
            public const string CentreType = "CentreType";
            public const string SubCentreId = "SubCentreId";
            public const string SubCentreName = "SubCentreName";
            public const string SubCentreAccountCode = "SubCentreAccountCode";
        }

        #region INotifyPropeprtyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes PropertyChanged only when a handler is attached, so setters can call it
        /// unconditionally.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
