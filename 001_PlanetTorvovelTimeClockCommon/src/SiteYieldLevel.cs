/*
 * Describes one yield level of a site as a Record: its code, name, colour, three yield-rate flags,
 * priority and legacy flag, plus the rate groups attached to it. Each setter except
 * SiteYieldLevelId stores and raises PropertyChanged only on a change. SqlParameters exposes the
 * persisted fields for saving, with the id as an input/output parameter. RateGroups, IsDeleted and
 * IsChanged travel in the data contract but are left out of that array and have no column name
 * either.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class SiteYieldLevel : Record
    {
        #region Column Names
        /// <summary>
        /// Column-name strings, each matching its property name and the parameter name used in
        /// SqlParameters.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteYieldLevelId = "SiteYieldLevelId";
            public const string SiteId = "SiteId";
            public const string Code = "Code";
            public const string Name = "Name";
            public const string Colour = "Colour";
            public const string IsLowYieldRate = "IsLowYieldRate";
            public const string IsMediumYieldRate = "IsMediumYieldRate";
            public const string IsHighYieldRate = "IsHighYieldRate";
            public const string Priority = "Priority";
            public const string IsLegacy = "IsLegacy";        
        }
        #endregion

        /// <summary>
        /// Backing fields are written only through the setters, which carry the change
        /// notification.
        /// </summary>
        private int _siteId;
        private string _code;
        private string _colour;
        private string _name;
        /// <summary>
        /// The three yield-rate flags are independent booleans; no setter here keeps them mutually
        /// exclusive, so any combination, including none, can be stored.
        /// </summary>
        private bool _isLowYieldRate;
        private bool _isMediumYieldRate;
        private bool _isHighYieldRate;
        private int _priority;
        private bool _isLegacy;  
        /// <summary>
        /// Starts null, and only replacing the list object raises RateGroups; changes inside the
        /// list raise nothing.
        /// </summary>
        private List<RateGroup> _rateGroups;
        /// <summary>
        /// IsDeleted and IsChanged are set from outside; no other member of this class reads or
        /// writes them.
        /// </summary>
        private bool _isDeleted;
        private bool _isChanged;


        [DataMember]
        public int SiteYieldLevelId
        {
            // The id has no field of its own: it is read from the inherited RecordId through
            // Utilities.ToInt.
            get { return Planet.Torvovel.TimeClock.Common.Utilities.ToInt(RecordId); }
            set
            {
                // No equality check here, so every assignment raises SiteYieldLevelId even when
                // the id is unchanged.
                RecordId = value;
                RaisePropertyChanged("SiteYieldLevelId");    
            }
        }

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

        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                // Reference comparison, so an equal string from a different instance still counts
                // as a change; the same holds for Colour and Name.
                if (!ReferenceEquals(Code, value))
                {
                    _code = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }

        [DataMember]
        public string Colour
        {
            get { return _colour; }
            set
            {
                if (!ReferenceEquals(Colour, value))
                {
                    _colour = value;
                    this.RaisePropertyChanged("Colour");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public bool IsLowYieldRate
        {
            get { return _isLowYieldRate; }
            set
            {
                if (!IsLowYieldRate.Equals(value))
                {
                    _isLowYieldRate = value;
                    RaisePropertyChanged("IsLowYieldRate");
                }
            }
        }

        [DataMember]
        public bool IsMediumYieldRate
        {
            get { return _isMediumYieldRate; }
            set
            {
                if (!IsMediumYieldRate.Equals(value))
                {
                    _isMediumYieldRate = value;
                    RaisePropertyChanged("IsMediumYieldRate");
                }
            }
        }

        [DataMember]
        public bool IsHighYieldRate
        {
            get { return _isHighYieldRate; }
            set
            {
                if (!IsHighYieldRate.Equals(value))
                {
                    _isHighYieldRate = value;
                    RaisePropertyChanged("IsHighYieldRate");
                }
            }
        }

        [DataMember]
        public int Priority
        {
            get { return _priority; }
            set
            {
                // Priority is stored as given; nothing here bounds it or checks it against other
                // levels of the same site.
                if (!Priority.Equals(value))
                {
                    _priority = value;
                    RaisePropertyChanged("Priority");
                }
            }
        }

        [DataMember]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    RaisePropertyChanged("IsLegacy");
                }
            }
        }

        [DataMember]
        public List<RateGroup> RateGroups
        {
            get { return _rateGroups; }
            set
            {
                if (!ReferenceEquals(RateGroups, value))
                {
                    _rateGroups = value;
                    RaisePropertyChanged("RateGroups");
                }
            }
        }

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        /// <summary>
        /// Returns a list of SQL parameters for the SiteYieldLevel object
        /// </summary>
        /// <returns>SQL parameters for the SiteYieldLevel object</returns>
        public override SqlParameter[] SqlParameters()
        {
            // Parameters follow the ColumnNames order; the id is passed as the nullable
            // NullableRecordId through MakeInputOutputParameter, while every other entry passes
            // its property value as an input.
            return new SqlParameter[] 
            {
                Utilities.MakeInputOutputParameter<long?>("SiteYieldLevelId", NullableRecordId), 
                Utilities.MakeInputParameter<int>("SiteId", SiteId), 
                Utilities.MakeInputParameter<string>("Code", Code),             
                Utilities.MakeInputParameter<string>("Name", Name), 
                Utilities.MakeInputParameter<string>("Colour", Colour),
                Utilities.MakeInputParameter<bool>("IsLowYieldRate", IsLowYieldRate),
                Utilities.MakeInputParameter<bool>("IsMediumYieldRate", IsMediumYieldRate),
                Utilities.MakeInputParameter<bool>("IsHighYieldRate", IsHighYieldRate),
                Utilities.MakeInputParameter<int>("Priority", Priority),       
                Utilities.MakeInputParameter<bool>("IsLegacy", IsLegacy),                     
            };
        }
    }
}
