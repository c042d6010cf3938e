/*
 * Links an organisation's roster centre to a profile as a data-contract record, and builds the SQL
 * parameters for saving that link. SqlParameters sends only the id, organisation, roster centre
 * and profile ids. The centre and profile names and the IsChanged and IsDeleted flags travel with
 * the object but are not put into parameters. The class declares its own PropertyChanged event and
 * RaisePropertyChanged, and its setters call that version, so their notifications go out through
 * the event declared here.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Data.SqlClient;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RevenueStreamProfile : Record
    {

        public static class ColumnNames
        {
            public const string RevenueStreamProfileId = "RevenueStreamProfileId";
            public const string OrganisationId = "OrganisationId";
            public const string RosterCentreId = "RosterCentreId";
            public const string ProfileId = "ProfileId";
            public const string RosterCentre = "RosterCentre";
            public const string ProfileName = "ProfileName";
        }

        /// <summary>
        /// The ids are read through their properties rather than their fields, in the order id,
        /// organisation, roster centre, profile.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
                       {
                           Utilities.MakeInputOutputParameter(
                               ColumnNames.RevenueStreamProfileId.ToString(),
                               NullableRecordId),
                           Utilities.MakeInputParameter(ColumnNames.OrganisationId.ToString(),
                                                        OrganisationId),
                                    Utilities.MakeInputParameter(
                                        ColumnNames.RosterCentreId.ToString(),
                                        RosterCentreId),
                                    Utilities.MakeInputParameter(ColumnNames.ProfileId.ToString(),
                                                                 ProfileId)

                       };
        }

        private int _organisationId;
        private int _rosterCentreId;
        private string _rosterCentre;
        private int _profileId;
        private string _profileName;
        /// <summary>
        /// Both flags start false and are serialised as data members.
        /// </summary>
        private bool _isChanged = false;
        private bool _isDeleted = false;

        [DataMember()]
        public int RevenueStreamProfileId
        {
            get
            {
                return Utilities.ToInt(RecordId);
            }
            set
            {
                // No equality guard, so reassigning the same id still notifies.
                RecordId = value;
                RaisePropertyChanged("RevenueStreamProfileId");
            }
        }

        [DataMember()]
        public int OrganisationId
        {
            get
            {
                return _organisationId;
            }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        [DataMember()]
        public int RosterCentreId
        {
            get
            {
                return _rosterCentreId;
            }
            set
            {
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }

        [DataMember()]
        public string RosterCentre
        {
            get
            {
                return _rosterCentre;
            }
            set
            {
                // Strings are compared by reference, so an equal name in a fresh instance still
                // counts as a change. ProfileName behaves the same way.
                if (!ReferenceEquals(RosterCentre, value))
                {
                    _rosterCentre = value;
                    RaisePropertyChanged("RosterCentre");
                }
            }
        }

        [DataMember()]
        public int ProfileId
        {
            get
            {
                return _profileId;
            }
            set
            {
                if (!ProfileId.Equals(value))
                {
                    _profileId = value;
                    RaisePropertyChanged("ProfileId");
                }
            }
        }

        [DataMember()]
        public string ProfileName
        {
            get
            {
                return _profileName;
            }
            set
            {
                if (!ReferenceEquals(ProfileName, value))
                {
                    _profileName = value;
                    RaisePropertyChanged("ProfileName");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { 
                return this._isChanged;
            }
            set {
                // Only a real flip of the flag stores it and raises IsChanged.
                if (!this.IsChanged.Equals(value))
                {
                    this._isChanged = value;
                    this.RaisePropertyChanged("IsChanged");
                }            
            }
        }
        [DataMember]
        public bool IsDeleted
        {
            get
            {
                return this._isDeleted;
            }
            set
            {
                // Stores a real change but, unlike IsChanged, raises no notification, so listeners
                // are not told when the flag flips.
                if (!this.IsDeleted.Equals(value))
                {
                    this._isDeleted = value;
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fires the PropertyChanged declared in this class. The setters here resolve to this
        /// method, and with no subscribers nothing happens.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Leaves the ids at zero, the names null and both flags false.
        /// </summary>
        public RevenueStreamProfile() { }
    }
}
