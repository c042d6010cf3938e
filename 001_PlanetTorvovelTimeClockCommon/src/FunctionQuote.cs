/*
 * Holds one function quote row as a serializable record and turns its values into SQL parameters
 * for a command. Each setter raises a change notification only when the new value differs from the
 * held one. The id has no field of its own: it is kept in the base record's RecordId and goes out
 * as an input-output parameter, so the command can return a value through it. IsDeleted and
 * IsChanged are serialized with the data contract but appear neither in ColumnNames nor in
 * SqlParameters.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
	public class FunctionQuote : Record
	{
        /// <summary>
        /// Client-side flag only: it travels with the serialized object, but no parameter built
        /// here carries it.
        /// </summary>
        private bool _isDeleted;
        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // The value is compared before it is assigned, so setting false over false raises
                // no IsDeleted notification.
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }

        private bool _isChanged;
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

        [DataMember]
		public int FunctionQuoteId
		{
            // Reads through Utilities.ToInt on the base record's RecordId, so the number seen here
            // is whatever that conversion yields for the stored value.
            get { return Utilities.ToInt(RecordId); }
			// Unlike the other setters, this one has no equality check, so every assignment raises
			// FunctionQuoteId, even when the same number is written again.
			set { RecordId = value; RaisePropertyChanged("FunctionQuoteId"); }
		}

        private int _siteId;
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

        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
				// String.ReferenceEquals compares instances, not text. Assigning a "Lobby" built
				// at runtime over a stored "Lobby" from another instance still counts as a change
				// and raises Name, while null over null does not.
				if (!String.ReferenceEquals(Name, value))
				{
					_name = value;
					RaisePropertyChanged("Name");
				}
            }
        }

        private DateTime _date;
        [DataMember]
        public DateTime Date
        {
            get { return _date; }
            set
            {
				if (!Date.Equals(value))
				{
					_date = value;
					RaisePropertyChanged("Date");
				}
            }
        }

        private string _region;
        [DataMember]
        public string Region
        {
            get { return _region; }
            set
            {
				if (!String.ReferenceEquals(Region, value))
				{
					_region = value;
					RaisePropertyChanged("Region");
				}
            }
        }

        private DateTime? _requestDateStart;
        [DataMember]
        public DateTime? RequestDateStart
        {
            get { return _requestDateStart; }
            set
            {
				// Nullable Equals treats null as equal to null and compares the dates otherwise,
				// so clearing an already empty start date raises nothing.
				if (!RequestDateStart.Equals(value))
				{
					_requestDateStart = value;
					RaisePropertyChanged("RequestDateStart");
				}
            }
        }

        private DateTime? _requestDateEnd;
        [DataMember]
        public DateTime? RequestDateEnd
        {
            get { return _requestDateEnd; }
            set
            {
				if (!RequestDateEnd.Equals(value))
				{
					_requestDateEnd = value;
					RaisePropertyChanged("RequestDateEnd");
				}
            }
        }

        /// <summary>
        /// The head count is kept as text, so no number or range is checked here; any string
        /// assigned is passed on unchanged by SqlParameters.
        /// </summary>
        private string _nbrPax;
        [DataMember]
        public string NbrPax
        {
            get { return _nbrPax; }
            set
            {
				if (!String.ReferenceEquals(NbrPax, value))
				{
					_nbrPax = value;
					RaisePropertyChanged("NbrPax");
				}
            }
        }

        private string _sameDayAction;
        [DataMember]
        public string SameDayAction
        {
            get { return _sameDayAction; }
            set
            {
				if (!String.ReferenceEquals(SameDayAction, value))
				{
					_sameDayAction = value;
					RaisePropertyChanged("SameDayAction");
				}
            }
        }

        /// <summary>
        /// A nullable bool has three states, and each differs from the others: true, false and
        /// null. Switching null to false therefore raises EnteredResSystem.
        /// </summary>
        private bool? _enteredResSystem;
        [DataMember]
        public bool? EnteredResSystem
        {
            get { return _enteredResSystem; }
            set
            {
				if (!EnteredResSystem.Equals(value))
				{
					_enteredResSystem = value;
					RaisePropertyChanged("EnteredResSystem");
				}
            }
        }

        private string _conferenceStatus;
        [DataMember]
        public string ConferenceStatus
        {
            get { return _conferenceStatus; }
            set
            {
				if (!String.ReferenceEquals(ConferenceStatus, value))
				{
					_conferenceStatus = value;
					RaisePropertyChanged("ConferenceStatus");
				}
            }
        }

        private DateTime? _quoteExpires;
        [DataMember]
        public DateTime? QuoteExpires
        {
            get { return _quoteExpires; }
            set
            {
				if (!QuoteExpires.Equals(value))
				{
					_quoteExpires = value;
					RaisePropertyChanged("QuoteExpires");
				}
            }
        }

        private decimal? _expectedRevenue;
        [DataMember]
        public decimal? ExpectedRevenue
        {
            get { return _expectedRevenue; }
            set
            {
				// Decimal equality compares numeric value, so assigning 10.0 when 10 is held
				// counts as equal and raises nothing.
				if (!ExpectedRevenue.Equals(value))
				{
					_expectedRevenue = value;
					RaisePropertyChanged("ExpectedRevenue");
				}
            }
        }

        private string _lostBusinessReason;
        [DataMember]
        public string LostBusinessReason
        {
            get { return _lostBusinessReason; }
            set
            {
				if (!String.ReferenceEquals(LostBusinessReason, value))
				{
					_lostBusinessReason = value;
					RaisePropertyChanged("LostBusinessReason");
				}
            }
        }


        /// <summary>
        /// These constants match the parameter names used below, but SqlParameters repeats the
        /// literal strings rather than using them, so renaming a column means changing both places.
        /// </summary>
        public static class ColumnNames 
        {
	        public const string FunctionQuoteId = "FunctionQuoteId";
	        public const string SiteId = "SiteId";
	        public const string Name = "Name";
	        public const string Date = "Date";
	        public const string Region = "Region";
	        public const string RequestDateStart = "RequestDateStart";
	        public const string RequestDateEnd = "RequestDateEnd";
	        public const string NbrPax = "NbrPax";
	        public const string SameDayAction = "SameDayAction";
	        public const string EnteredResSystem = "EnteredResSystem";
	        public const string ConferenceStatus = "ConferenceStatus";
	        public const string QuoteExpires = "QuoteExpires";
	        public const string ExpectedRevenue = "ExpectedRevenue";
	        public const string LostBusinessReason = "LostBusinessReason";
		}

		/// <summary>
		/// Builds a fresh array on each call. The id comes first, as input-output from
		/// NullableRecordId, followed by every persisted property as an input. Nullable values such
		/// as RequestDateStart or ExpectedRevenue are handed over as they are, so how null is sent
		/// depends on MakeInputParameter.
		/// </summary>
		public override SqlParameter[] SqlParameters()
		{
			var parameters = new[]
			{
				Utilities.MakeInputOutputParameter("FunctionQuoteId", NullableRecordId),
				Utilities.MakeInputParameter("SiteId", SiteId),
				Utilities.MakeInputParameter("Name", Name),
				Utilities.MakeInputParameter("Date", Date),
				Utilities.MakeInputParameter("Region", Region),
				Utilities.MakeInputParameter("RequestDateStart", RequestDateStart),
				Utilities.MakeInputParameter("RequestDateEnd", RequestDateEnd),
				Utilities.MakeInputParameter("NbrPax", NbrPax),
				Utilities.MakeInputParameter("SameDayAction", SameDayAction),
				Utilities.MakeInputParameter("EnteredResSystem", EnteredResSystem),
				Utilities.MakeInputParameter("ConferenceStatus", ConferenceStatus),
				Utilities.MakeInputParameter("QuoteExpires", QuoteExpires),
				Utilities.MakeInputParameter("ExpectedRevenue", ExpectedRevenue),
				Utilities.MakeInputParameter("LostBusinessReason", LostBusinessReason),
			};
			return parameters;
		}
	}
}
