/*
 * Represents a pay level belonging to an organisation, with a name, pay rate, display position,
 * legacy flag and optional award, as a serializable record. Setters raise a change notification
 * only when the value differs, using the ColumnNames constant as the property name where one
 * exists. SqlParameters sends the id plus five fields for a database write, while AwardId,
 * IsDeleted and IsChanged stay on the object only.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class PayLevel : Record
    {
        /// <summary>
        /// Each constant is spelled exactly like the property it names, which lets the setters
        /// reuse them as event names; renaming one side without the other breaks listeners bound by
        /// name.
        /// </summary>
        public static class ColumnNames
        {
            public const string PayLevelID = "PayLevelID";
            public const string OrganisationId = "OrganisationId";
            public const string Name = "Name";
            public const string Payrate = "Payrate";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
            public const string AwardId = "AwardId";
        }

        private int _organisationId;
        private string _name;
        private decimal _payrate;
        private int _displayIndex;
        private bool _isLegacy;
        private int? _awardId;
        private bool _isDeleted;
        private bool _isChanged;

        /// <summary>
        /// Parameters go in a fixed order: the id first, from NullableRecordId as the one
        /// input-output parameter, then organisation, name, rate, display index and legacy flag.
        /// AwardId is not sent, so a changed award is not written through this mapping.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                       {
                           Utilities.MakeInputOutputParameter("PayLevelID", NullableRecordId), 
						   Utilities.MakeInputParameter("OrganisationId", OrganisationId), 
						   Utilities.MakeInputParameter("Name", Name),
						   Utilities.MakeInputParameter("Payrate", Payrate),
						   Utilities.MakeInputParameter("DisplayIndex", DisplayIndex), 
						   Utilities.MakeInputParameter("IsLegacy", IsLegacy)
                       };
        }

		[DataMember]
		public int PayLevelID
		{
			get { return RecordId.ToInt(); }
			set
			{
				// Assigns RecordId and raises on every set, with no equality check, unlike the
				// other setters.
				RecordId = value;
                RaisePropertyChanged(ColumnNames.PayLevelID);
			}
		}

        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged(ColumnNames.OrganisationId);
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Compared by reference, so an equal string from a different instance still
                // raises.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        [DataMember]
        public decimal Payrate
        {
            get { return _payrate; }
            set
            {
                // Decimal equality is numeric: changing Payrate from 25.5 to 25.50 raises nothing
                // and keeps 25.5 with its original scale.
                if (!Payrate.Equals(value))
                {
                    _payrate = value;
                    RaisePropertyChanged(ColumnNames.Payrate);
                }
            }
        }

        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged(ColumnNames.DisplayIndex);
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
        public int? AwardId
        {
            get { return _awardId; }
            set
            {
                if (!AwardId.Equals(value))
                {
                    _awardId = value;
                    RaisePropertyChanged(ColumnNames.AwardId);
                }
            }
        }

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // IsDeleted and IsChanged have no ColumnNames entry, so their event names are
                // literals, and neither flag reaches SqlParameters.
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
    }
}
