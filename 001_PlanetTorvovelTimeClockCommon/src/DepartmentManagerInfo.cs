/*
 * Carries one department manager's profile for data-contract transfer and binding: a photo,
 * department labels, manager-role flags, a checked state, and lists of centres, revenue-payroll
 * rows, role authorisations, competitor summaries and pickups. Each setter raises PropertyChanged
 * through RaisePropertyChanged only when the value actually changes, comparing value types with
 * Equals and lists by reference. Only UserPhoto is given an instance by the constructor; every
 * list starts null until assigned. Three flags notify under ColumnNames constants, the other
 * properties under literal property names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DepartmentManagerInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Gives UserPhoto a fresh instance so a newly constructed object never starts with a null
        /// photo; DataContractSerializer does not run constructors, so a deserialized instance
        /// holds whatever the payload supplied.
        /// </summary>
        public DepartmentManagerInfo()
        {
            _userPhoto = new UserPhoto();
        }
        private UserPhoto _userPhoto;
        [DataMember]
        public UserPhoto UserPhoto
        {
            get { return _userPhoto; }

            set
            {
                if ((UserPhoto != value))
                {
                    _userPhoto = value;
                    RaisePropertyChanged("UserPhoto");
                }
            }
        }

        /// <summary>
        /// Starts null; readers must handle null before the first assignment or a deserialized
        /// payload fills it.
        /// </summary>
        private List<DepartmentLabel> _departmentLabelList;
        [DataMember]
        public List<DepartmentLabel> DepartmentLabelList
        {
            get { return _departmentLabelList; }

            set
            {
                // Reference comparison: replacing the list notifies, but adding or removing labels
                // in the existing list raises nothing, so binders see item changes only when the
                // list is swapped.
                if ((DepartmentLabelList != value))
                {
                    _departmentLabelList = value;
                    RaisePropertyChanged("DepartmentLabelList");
                }
            }
        }

        private bool _isGeneralManager;
        [DataMember]
        public bool IsGeneralManager
        {
            get { return _isGeneralManager; }
            set
            {
                // bool Equals makes a repeated assignment of the same flag silent; only a
                // true/false switch notifies.
                if (!IsGeneralManager.Equals(value))
                {
                    _isGeneralManager = value;
                    RaisePropertyChanged(ColumnNames.IsGeneralManager);
                }
            }
        }

        private bool _hasPhoto;
        [DataMember]
        public bool HasPhoto
        {
            get { return _hasPhoto; }
            set
            {
                if (!HasPhoto.Equals(value))
                {
                    _hasPhoto = value;
                    RaisePropertyChanged(ColumnNames.HasPhoto);
                }
            }
        }
        private bool _isChecked;
        [DataMember]
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // IsChecked has no ColumnNames entry, so it notifies under its literal name.
                if (!IsChecked.Equals(value))
                {
                    _isChecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }
        }

        private bool _isAssistantGeneralManager;
        [DataMember]
        public bool IsAssistantGeneralManager
        {
            get { return _isAssistantGeneralManager; }
            set
            {
                if (!IsAssistantGeneralManager.Equals(value))
                {
                    _isAssistantGeneralManager = value;
                    RaisePropertyChanged(ColumnNames.IsAssistantGeneralManager);
                }
            }
        }
       
        private List<Centre> _centres { get; set; }

        [DataMember]
        public List<Centre> Centres
        {
            get { return _centres; }
            set
            {
                // Same reference rule as the other lists: assigning the identical Centres instance
                // again raises nothing.
                if ((Centres != value) )
                {
                    _centres = value;
                    RaisePropertyChanged("Centres");
                }
            }
        }
        private List<CentreRevenuePayroll> _centreRevenuePayrolls;
        [DataMember]
        public List<CentreRevenuePayroll> CentreRevenuePayrolls
        {
            get { return _centreRevenuePayrolls; }
            set
            {
                if ((CentreRevenuePayrolls != value))
                {
                    _centreRevenuePayrolls = value;
                    RaisePropertyChanged("CentreRevenuePayrolls");
                }
            }
        }

        private List<UserRoleAuth> _userRoleAuths;
        [DataMember]
        public List<UserRoleAuth> UserRoleAuths
        {
            get { return _userRoleAuths; }
            set
            {
                if ((UserRoleAuths != value))
                {
                    _userRoleAuths = value;
                    RaisePropertyChanged("UserRoleAuths");
                }
            }
        }

        private List<CompetitorSummary> _competitorSummaries;
        [DataMember]
        public List<CompetitorSummary> CompetitorSummaries
        {
            get { return _competitorSummaries; }
            set
            {
                if ((CompetitorSummaries != value))
                {
                    _competitorSummaries = value;
                    RaisePropertyChanged("CompetitorSummaries");
                }
            }
        }

        private List<Pickup> _pickups;
        [DataMember]
        public List<Pickup> Pickups
        {
            get { return _pickups; }
            set
            {
                if ((Pickups != value))
                {
                    _pickups = value;
                    RaisePropertyChanged("Pickups");
                }
            }
        }
		/// <summary>
		/// These constants double as notification names for the three flags above, so renaming a
		/// constant changes what listeners receive.
		/// </summary>
		public static class ColumnNames
        {
            public const string JobTitle = "JobTitle";
            public const string HasPhoto = "HasPhoto";
            public const string IsGeneralManager = "IsGeneralManager";
            public const string IsAssistantGeneralManager = "IsAssistantGeneralManager";
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed; otherwise calls each subscribed handler
        /// synchronously with this instance as sender. Being virtual, subclasses can intercept or
        /// extend notification.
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
