/*
 * Holds one micro centre as a serializable record that notifies on change and can turn itself into
 * SQL parameters for saving. Its id is not a field of its own: MicroCentreId reads and writes the
 * RecordId kept by the Record base. The other values live in private fields whose setters call the
 * base's RaisePropertyChanged only when the value differs. SqlParameters packs the id and six
 * values into parameters named with the same strings as ColumnNames.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract]
	public class MicroCentre : Record
	{

	    private int _subCentreId;
	    private string _name;
	    private string _description;
	    private string _accountCode;
	    private int _displayIndex;
        private bool _isLegacy;

        public static class ColumnNames
        {
            public const string MicroCentreId = "MicroCentreId";
            public const string SubCentreId = "SubCentreId";
            public const string Name = "Name";
            public const string Description = "Description";
            public const string AccountCode = "AccountCode";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsLegacy = "IsLegacy";
        }

	    /// <summary>
	    /// Public parameterless constructor that sets nothing, so every field starts at its type
	    /// default (0, null or false) until assigned.
	    /// </summary>
	    public MicroCentre()
	    {
		    
	    }

	    [DataMember]
		public int MicroCentreId
		{
			// The id is stored in the base RecordId rather than in an int field here, so the
			// getter converts it through Utilities.ToInt.
			get { return Utilities.ToInt(RecordId); }
			// Unlike the other setters, this one has no equality check, so assigning the same id
			// again still raises MicroCentreId.
			set { RecordId = value; RaisePropertyChanged("MicroCentreId"); }
		}
		
        [DataMember]
        public int SubCentreId
        {
            get { return _subCentreId; }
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
        public string Name
        {
            get { return _name; }
            set
            {
                // The comparison is by reference, so an equal string in another instance still
                // counts as a change. The same holds for Description and AccountCode.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }
        
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!ReferenceEquals(Description, value))
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }
        
        [DataMember]
        public string AccountCode
        {
            get { return _accountCode; }
            set
            {
                if (!ReferenceEquals(AccountCode, value))
                {
                    _accountCode = value;
                    RaisePropertyChanged("AccountCode");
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
                    RaisePropertyChanged("DisplayIndex");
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

        /// <summary>
        /// The id is the only input-output entry. It is fed from the base's NullableRecordId as a
        /// nullable long, not from the int MicroCentreId, so the command can pass a value back
        /// through it. Every other entry is input only.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]
            {
                Utilities.MakeInputOutputParameter<Nullable<long>>("MicroCentreId", NullableRecordId),
            	Utilities.MakeInputParameter<int>("SubCentreId", SubCentreId),
                Utilities.MakeInputParameter<string>("Name", Name),
                Utilities.MakeInputParameter<string>("AccountCode", AccountCode),
                Utilities.MakeInputParameter<string>("Description", Description),
                Utilities.MakeInputParameter<int>("DisplayIndex", DisplayIndex),
                Utilities.MakeInputParameter<bool>("IsLegacy", IsLegacy)
            };
        }
    }
}
