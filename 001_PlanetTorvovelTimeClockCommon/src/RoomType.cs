/*
 * Holds one room type row as a serializable Record subclass. Its key lives in the base record's
 * RecordId, and the other columns live in fields declared beside their properties. Each setter
 * notifies through RaisePropertyChanged. The overridden SqlParameters builds the parameter set for
 * writing the row, with the key as an input-output parameter.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class RoomType : Record
    {
        /// <summary>
        /// Constants that match database table columns.
        /// </summary>
        public static class ColumnNames
        {
            public const string RoomTypeId = "RoomTypeId";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string IsLegacy = "IsLegacy";
            public const string ServiceId = "ServiceId";
            public const string HistoricalId = "HistoricalId";
            public const string OrganisationId = "OrganisationId";
            public const string SiteId = "SiteId";
        }

        #region Properties
        [DataMember]
        public Int32 RoomTypeId
        {
            // This property has no field of its own: the key is read from the base RecordId and
            // converted by Utilities.ToInt, so RoomTypeId always reflects the current RecordId.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // There is no equality check here, so, unlike the other setters, every assignment
                // raises RoomTypeId even when the value is unchanged.
                RecordId = value;
                RaisePropertyChanged("RoomTypeId");
            }
        }

        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (ReferenceEquals(Name, value)) return;

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        private string _description;
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (ReferenceEquals(Description, value)) return;

                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        private bool _isLegacy;
        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (IsLegacy.Equals(value)) return;

                _isLegacy = value;
                RaisePropertyChanged("IsLegacy");
            }
        }

        /// <summary>
        /// ServiceId has a column constant and is serialized, but it is not among the parameters
        /// SqlParameters builds.
        /// </summary>
        private int _serviceId;
        [DataMember]
        public int ServiceId
        {
            get { return _serviceId; }
            set
            {
                if (ServiceId.Equals(value)) return;

                _serviceId = value;
                RaisePropertyChanged("ServiceId");
            }
        }

        private int? _historicalId;
        [DataMember]
        public int? HistoricalId
        {
            get { return _historicalId; }
            set
            {
                if (HistoricalId.Equals(value)) return;

                _historicalId = value;
                RaisePropertyChanged("HistoricalId");
            }
        }

        private int? _organisationId;
        [DataMember]
        public int? OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (OrganisationId.Equals(value)) return;

                _organisationId = value;
                RaisePropertyChanged("OrganisationId");
            }
        }

        private int? _siteId;
        [DataMember]
        public int? SiteId
        {
            get { return _siteId; }
            set
            {
                if (SiteId.Equals(value)) return;

                _siteId = value;
                RaisePropertyChanged("SiteId");
            }
        }

        /// <summary>
        /// IsChanged is a serialized flag with no column constant; no other setter in this class
        /// touches it, so it changes only when assigned directly.
        /// </summary>
        private bool _isChanged;
        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (IsChanged.Equals(value)) return;

                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }
        #endregion

        public override SqlParameter[] SqlParameters()
        {
            // The key is passed through NullableRecordId as an input-output parameter, so a
            // command can write a value back into it; the remaining six columns are input only.
            return new []
            {
                Utilities.MakeInputOutputParameter(ColumnNames.RoomTypeId, NullableRecordId),
                Utilities.MakeInputParameter(ColumnNames.Name, Name),
                Utilities.MakeInputParameter(ColumnNames.Description, Description),
                Utilities.MakeInputParameter(ColumnNames.IsLegacy, IsLegacy),
                Utilities.MakeInputParameter(ColumnNames.HistoricalId, HistoricalId),
                Utilities.MakeInputParameter(ColumnNames.OrganisationId, OrganisationId),
                Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId)
            };
        }
    }
}
