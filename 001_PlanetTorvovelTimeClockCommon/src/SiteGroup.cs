/*
 * A named group of sites, holding its list of Site objects and flags for deletion, change and
 * whether it may be deleted. SqlParameters sends the Record base's NullableRecordId as SiteGroupId
 * through the input-output helper, plus GroupName. SiteGroupId itself is backed by a separate
 * field, so setting it does not change the id that SqlParameters sends.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteGroup : Record
    {
        public static class ColumnNames
        {
            public const string SiteGroupId = "SiteGroupId";
            public const string GroupName = "GroupName";
        }
        /// <summary>
        /// CanDelete is a column with no SQL parameter.
        /// </summary>
        public static class ColumnNamesExtended
        {
            public const string CanDelete = "CanDelete";
        }
        public override SqlParameter[] SqlParameters()
        {
            return new []
                       {
                              Utilities.MakeInputOutputParameter("SiteGroupId", NullableRecordId),
                              Utilities.MakeInputParameter("GroupName", GroupName)
                       };
        }

        #region Extended Properties
        bool _isDeleted = default(bool);
        bool _isChanged = default(bool);
        List<Site> _sites;
        bool _canDelete = default(bool);
        [DataMember()]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Uses != rather than Equals; for bool the effect is the same, so reassigning the
                // current value raises nothing.
                if (IsDeleted != value)
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }
        [DataMember()]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (IsChanged != value)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }
        [DataMember()]
        public List<Site> Sites
        {
            get { return _sites; }
            set
            {
                // Only a new list reference raises Sites; changing the contents of the list does
                // not.
                if (!ReferenceEquals(Sites, value))
                {
                    _sites = value;
                    RaisePropertyChanged("Sites");
                }
            }
        }
        [DataMember()]
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                if (CanDelete != value)
                {
                    _canDelete = value;
                    RaisePropertyChanged("CanDelete");
                }
            }
        }
        #endregion

        public SiteGroup()
            : base()
        {

        }
        [DataMember()]
        public int SiteGroupId
        {
            get { return _siteGroupId; }
            // Unlike GroupName, this setter has no equality check and raises on every assignment.
            set { _siteGroupId = value; RaisePropertyChanged("SiteGroupId"); }
        }
        [DataMember()]
        public string GroupName
        {
            get { return _groupName; }
            set
            {
                // Uses reference comparison, so an equal but distinct string still raises
                // GroupName.
                if (!ReferenceEquals(GroupName, value))
                {
                    _groupName = value;
                    RaisePropertyChanged("GroupName");
                }
            }
        }

        int _siteGroupId;
        string _groupName;
    }
}
