/*
 * Represents an award tied to an organisation, with a name, a legacy flag and a fortnight start
 * week, all serialized as data members. Each setter stores the value and raises a change
 * notification only when it differs from the current one, except AwardId, which writes the
 * inherited record id unconditionally. SqlParameters packs the id as an input-output parameter and
 * the four fields as inputs for the database call.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Award : Record
    {
        #region Data members
        
        private int _organisationId;

        private string _name;

        private bool _isLegacy;

        private int _fortnightStartWeek;

        #region Column names

        public static class ColumnNames
        {
            public const string AwardId = "AwardID";
            public const string OrganisationId = "OrganisationID";
            public const string Name = "Name";
            public const string IsLegacy = "IsLegacy";
            public const string FortnightStartWeek = "FortnightStartWeek";            
        }

        #endregion

        #region Accessors

        [DataMember]
        public int AwardId
        {
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // No comparison precedes this write, so assigning the same id still raises
                // "AwardId".
                RecordId = value;
                RaisePropertyChanged("AwardId");
            }
        }

        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }

            set
            {
                // int.Equals is a value comparison, so setting 0 on a fresh instance raises
                // nothing because the field already defaults to 0.
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }

            set
            {
                // Reference comparison: a new string with the same text counts as a change.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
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
                    RaisePropertyChanged(ColumnNames.IsLegacy);
                }
            }
        }


        [DataMember]
        public int FortnightStartWeek
        {
            get { return _fortnightStartWeek; }

            set
            {
                // No range is enforced here; any int, including zero or negatives, is stored as
                // given.
                if (!FortnightStartWeek.Equals(value))
                {
                    _fortnightStartWeek = value;
                    RaisePropertyChanged(ColumnNames.FortnightStartWeek);
                }
            }
        }

        #endregion

        #endregion

        public override SqlParameter[] SqlParameters()
        {
            // Each parameter is keyed by its ColumnNames constant and takes the private field, so
            // the values sent are the stored ones, independent of any getter.
            return new[] {Utilities.MakeInputOutputParameter<long?>(ColumnNames.AwardId, NullableRecordId),
                          Utilities.MakeInputParameter(ColumnNames.OrganisationId, _organisationId),
                          Utilities.MakeInputParameter(ColumnNames.Name, _name),                                    
                          Utilities.MakeInputParameter(ColumnNames.FortnightStartWeek, _fortnightStartWeek),
                          Utilities.MakeInputParameter(ColumnNames.IsLegacy, _isLegacy)                          
                          };
        }
    }
}
