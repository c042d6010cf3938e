/*
 * Holds one booking as a set of settable properties that tell subscribers through PropertyChanged
 * whenever a stored value actually changes. Every setter follows the same path: it compares the
 * incoming value with the current one read through the getter, and only on a difference writes its
 * private field and calls RaisePropertyChanged with the property's own name. Nothing is computed
 * or validated here, so counts, totals, dates and revenues keep exactly what callers assign. The
 * nested ColumnNames class gives one string constant per stored value, for code that refers to
 * this data by column name.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	/// <summary>
	/// The instance itself is the sender of every notification. No event fires at construction, so
	/// the field defaults (0, DateTime.MinValue, null, or no value for the nullable ones) hold
	/// until a setter is called with something different.
	/// </summary>
	public class Booking : INotifyPropertyChanged
	{
		[DataMember]
		public int SiteId 
		{
			get { return _siteId; }
			set
			{
				// The getter just returns _siteId, so this compares against the stored value.
				// Assigning the same number again, for example 5 over 5, stores nothing and raises
				// no event.
				if (!SiteId.Equals(value))
				{
					_siteId = value;
					RaisePropertyChanged("SiteId");
				}
			}
		}
		[DataMember]
		public int BuchNr 
		{
			get { return _buchNr; }
			set
			{
				if (!BuchNr.Equals(value))
				{
					_buchNr = value;
					RaisePropertyChanged("BuchNr");
				}
			}
		}
		[DataMember]
		public string PropCode 
		{
			get { return _propCode; }
			set
			{
				// Strings are compared with ReferenceEquals, not by text. A string built at
				// runtime with the same characters as the stored one is a different instance, so
				// it is stored and still raises PropertyChanged. Null over null counts as no
				// change.
				if (!ReferenceEquals(PropCode, value))
				{
					_propCode = value;
					RaisePropertyChanged("PropCode");
				}
			}
		}
		[DataMember]
		public DateTime BookDate 
		{
			get { return _bookDate; }
			set
			{
				// DateTime.Equals compares ticks only and ignores Kind. A Utc value and a Local
				// value with the same ticks therefore count as equal, and the new Kind is not
				// stored.
				if (!BookDate.Equals(value))
				{
					_bookDate = value;
					RaisePropertyChanged("BookDate");
				}
			}
		}
		[DataMember]
		public DateTime EventDate 
		{
			get { return _eventDate; }
			set
			{
				if (!EventDate.Equals(value))
				{
					_eventDate = value;
					RaisePropertyChanged("EventDate");
				}
			}
		}
		[DataMember]
		public DateTime ArrDate 
		{
			get { return _arrDate; }
			set
			{
				if (!ArrDate.Equals(value))
				{
					_arrDate = value;
					RaisePropertyChanged("ArrDate");
				}
			}
		}
		[DataMember]
		public DateTime DepDate 
		{
			get { return _depDate; }
			set
			{
				if (!DepDate.Equals(value))
				{
					_depDate = value;
					RaisePropertyChanged("DepDate");
				}
			}
		}
		/// <summary>
		/// Kept as a string rather than a time value, so it is stored as given with no parsing or
		/// format check.
		/// </summary>
		[DataMember]
		public string DepartureTime 
		{
			get { return _departureTime; }
			set
			{
				// Same reference check as the other string setters: equal text from a different
				// instance still raises the event.
				if (!ReferenceEquals(DepartureTime, value))
				{
					_departureTime = value;
					RaisePropertyChanged("DepartureTime");
				}
			}
		}
		/// <summary>
		/// Stored independently of ArrDate and DepDate. Arriving on the 1st and leaving on the 4th
		/// does not put 3 here; a caller has to assign it.
		/// </summary>
		[DataMember]
		public int Nights 
		{
			get { return _nights; }
			set
			{
				if (!Nights.Equals(value))
				{
					_nights = value;
					RaisePropertyChanged("Nights");
				}
			}
		}
		[DataMember]
		public int RmNtCurrent 
		{
			get { return _rmNtCurrent; }
			set
			{
				if (!RmNtCurrent.Equals(value))
				{
					_rmNtCurrent = value;
					RaisePropertyChanged("RmNtCurrent");
				}
			}
		}
		[DataMember]
		public int RmNt
		{
			get { return _rmNt; }
			set
			{
				// Integer equality: assigning the current count again raises nothing. Negative
				// values are accepted as they are.
				if (!RmNt.Equals(value))
				{
					_rmNt = value;
					RaisePropertyChanged("RmNt");
				}
			}
		}
		/// <summary>
		/// None of the daily or weekly totals, with or without groups, is summed from RmNt,
		/// RmNtCurrent or any other property. Each changes only when a caller sets it.
		/// </summary>
		[DataMember]
		public int RmNtCurrentDailyTotalExGroups 
		{
			get { return _rmNtCurrentDailyTotalExGroups; }
			set
			{
				if (!RmNtCurrentDailyTotalExGroups.Equals(value))
				{
					_rmNtCurrentDailyTotalExGroups = value;
					RaisePropertyChanged("RmNtCurrentDailyTotalExGroups");
				}
			}
		}
		[DataMember]
		public int RmNtCurrentWeeklyTotal 
		{
			get { return _rmNtCurrentWeeklyTotal; }
			set
			{
				if (!RmNtCurrentWeeklyTotal.Equals(value))
				{
					_rmNtCurrentWeeklyTotal = value;
					RaisePropertyChanged("RmNtCurrentWeeklyTotal");
				}
			}
		}
		[DataMember]
		public int RmNtCurrentWeeklyTotalExGroups 
		{
			get { return _rmNtCurrentWeeklyTotalExGroups; }
			set
			{
				if (!RmNtCurrentWeeklyTotalExGroups.Equals(value))
				{
					_rmNtCurrentWeeklyTotalExGroups = value;
					RaisePropertyChanged("RmNtCurrentWeeklyTotalExGroups");
				}
			}
		}
		/// <summary>
		/// The last-year figures have the same shape as the current ones, but they are separate
		/// fields with no link between them.
		/// </summary>
		[DataMember]
		public int RmNtLastYear 
		{
			get { return _rmNtLastYear; }
			set
			{
				if (!RmNtLastYear.Equals(value))
				{
					_rmNtLastYear = value;
					RaisePropertyChanged("RmNtLastYear");
				}
			}
		}
		[DataMember]
		public int RmNtLastYearDailyTotal 
		{
			get { return _rmNtLastYearDailyTotal; }
			set
			{
				if (!RmNtLastYearDailyTotal.Equals(value))
				{
					_rmNtLastYearDailyTotal = value;
					RaisePropertyChanged("RmNtLastYearDailyTotal");
				}
			}
		}
		[DataMember]
		public int RmNtLastYearDailyTotalExGroups 
		{
			get { return _rmNtLastYearDailyTotalExGroups; }
			set
			{
				if (!RmNtLastYearDailyTotalExGroups.Equals(value))
				{
					_rmNtLastYearDailyTotalExGroups = value;
					RaisePropertyChanged("RmNtLastYearDailyTotalExGroups");
				}
			}
		}
		[DataMember]
		public int RmNtLastYearWeeklyTotal 
		{
			get { return _rmNtLastYearWeeklyTotal; }
			set
			{
				if (!RmNtLastYearWeeklyTotal.Equals(value))
				{
					_rmNtLastYearWeeklyTotal = value;
					RaisePropertyChanged("RmNtLastYearWeeklyTotal");
				}
			}
		}
		[DataMember]
		public int RmNtLastYearWeeklyTotalExGroups 
		{
			get { return _rmNtLastYearWeeklyTotalExGroups; }
			set
			{
				if (!RmNtLastYearWeeklyTotalExGroups.Equals(value))
				{
					_rmNtLastYearWeeklyTotalExGroups = value;
					RaisePropertyChanged("RmNtLastYearWeeklyTotalExGroups");
				}
			}
		}
		/// <summary>
		/// The recent figures follow the same pattern as the current and last-year groups: stored
		/// values only, each notifying under its own name.
		/// </summary>
		[DataMember]
		public int RmNtRecent 
		{
			get { return _rmNtRecent; }
			set
			{
				if (!RmNtRecent.Equals(value))
				{
					_rmNtRecent = value;
					RaisePropertyChanged("RmNtRecent");
				}
			}
		}
		[DataMember]
		public int RmNtRecentDailyTotal 
		{
			get { return _rmNtRecentDailyTotal; }
			set
			{
				if (!RmNtRecentDailyTotal.Equals(value))
				{
					_rmNtRecentDailyTotal = value;
					RaisePropertyChanged("RmNtRecentDailyTotal");
				}
			}
		}
		[DataMember]
		public int RmNtRecentDailyTotalExGroups 
		{
			get { return _rmNtRecentDailyTotalExGroups; }
			set
			{
				if (!RmNtRecentDailyTotalExGroups.Equals(value))
				{
					_rmNtRecentDailyTotalExGroups = value;
					RaisePropertyChanged("RmNtRecentDailyTotalExGroups");
				}
			}
		}
		[DataMember]
		public int RmNtRecentWeeklyTotal 
		{
			get { return _rmNtRecentWeeklyTotal; }
			set
			{
				if (!RmNtRecentWeeklyTotal.Equals(value))
				{
					_rmNtRecentWeeklyTotal = value;
					RaisePropertyChanged("RmNtRecentWeeklyTotal");
				}
			}
		}
		[DataMember]
		public int RmNtRecentWeeklyTotalExGroups 
		{
			get { return _rmNtRecentWeeklyTotalExGroups; }
			set
			{
				if (!RmNtRecentWeeklyTotalExGroups.Equals(value))
				{
					_rmNtRecentWeeklyTotalExGroups = value;
					RaisePropertyChanged("RmNtRecentWeeklyTotalExGroups");
				}
			}
		}
		/// <summary>
		/// decimal.Equals compares numeric value, so 1.0m and 1.00m are equal. Assigning one over
		/// the other raises nothing and keeps the old scale.
		/// </summary>
		[DataMember]
		public decimal Price 
		{
			get { return _price; }
			set
			{
				if (!Price.Equals(value))
				{
					_price = value;
					RaisePropertyChanged("Price");
				}
			}
		}
		/// <summary>
		/// No range check is made, so 150 or -5 are stored as given.
		/// </summary>
		[DataMember]
		public decimal RmNtPercent 
		{
			get { return _rmNtPercent; }
			set
			{
				if (!RmNtPercent.Equals(value))
				{
					_rmNtPercent = value;
					RaisePropertyChanged("RmNtPercent");
				}
			}
		}
		[DataMember]
		public string RoomType 
		{
			get { return _roomType; }
			set
			{
				if (!ReferenceEquals(RoomType, value))
				{
					_roomType = value;
					RaisePropertyChanged("RoomType");
				}
			}
		}
		[DataMember]
		public string RateCode 
		{
			get { return _rateCode; }
			set
			{
				if (!ReferenceEquals(RateCode, value))
				{
					_rateCode = value;
					RaisePropertyChanged("RateCode");
				}
			}
		}
		/// <summary>
		/// Plain integer with the same change-only notification; nothing checks it against SiteId.
		/// </summary>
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
		[DataMember]
		public string Name 
		{
			get { return _name; }
			set
			{
				if (!ReferenceEquals(Name, value))
				{
					_name = value;
					RaisePropertyChanged("Name");
				}
			}
		}
		[DataMember]
		public int AverageLeadTime 
		{
			// The backing field is _averageLeadTimer, but the notification and the ColumnNames
			// constant both use the name AverageLeadTime.
			get { return _averageLeadTimer; }
			set
			{
				if (!AverageLeadTime.Equals(value))
				{
					_averageLeadTimer = value;
					RaisePropertyChanged("AverageLeadTime");
				}
			}
		}
		[DataMember]
		public string RateGroup 
		{
			get { return _rateGroup; }
			set
			{
				if (!ReferenceEquals(RateGroup, value))
				{
					_rateGroup = value;
					RaisePropertyChanged("RateGroup");
				}
			}
		}
		[DataMember]
		public string YieldLevel 
		{
			get { return _yieldLevel; }
			set
			{
				if (!ReferenceEquals(YieldLevel, value))
				{
					_yieldLevel = value;
					RaisePropertyChanged("YieldLevel");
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
					RaisePropertyChanged("Colour");
				}
			}
		}
		[DataMember]
		public string FirstName 
		{
			get { return _firstName; }
			set
			{
				if (!ReferenceEquals(FirstName, value))
				{
					_firstName = value;
					RaisePropertyChanged("FirstName");
				}
			}
		}
		[DataMember]
		public string LastName 
		{
			get { return _lastName; }
			set
			{
				if (!ReferenceEquals(LastName, value))
				{
					_lastName = value;
					RaisePropertyChanged("LastName");
				}
			}
		}
		[DataMember]
		public string Company 
		{
			get { return _company; }
			set
			{
				if (!ReferenceEquals(Company, value))
				{
					_company = value;
					RaisePropertyChanged("Company");
				}
			}
		}
		[DataMember]
		public string Agent 
		{
			get { return _agent; }
			set
			{
				if (!ReferenceEquals(Agent, value))
				{
					_agent = value;
					RaisePropertyChanged("Agent");
				}
			}
		}
		/// <summary>
		/// Nullable.Equals treats two nulls as equal, so clearing an already empty date raises
		/// nothing. Going from a date to null, or from null to a date, does raise the event.
		/// </summary>
		[DataMember]
		public DateTime? CancellationDate 
		{
			get { return _cancellationDate; }
			set
			{
				if (!CancellationDate.Equals(value))
				{
					_cancellationDate = value;
					RaisePropertyChanged("CancellationDate");
				}
			}
		}
		[DataMember]
		public string Reservationist 
		{
			get { return _reservationist; }
			set
			{
				if (!ReferenceEquals(Reservationist, value))
				{
					_reservationist = value;
					RaisePropertyChanged("Reservationist");
				}
			}
		}
		[DataMember]
		public string DistributionChannelCode 
		{
			get { return _distributionChannelCode; }
			set
			{
				if (!ReferenceEquals(DistributionChannelCode, value))
				{
					_distributionChannelCode = value;
					RaisePropertyChanged("DistributionChannelCode");
				}
			}
		}
		[DataMember]
		public string Market 
		{
			get { return _market; }
			set
			{
				if (!ReferenceEquals(Market, value))
				{
					_market = value;
					RaisePropertyChanged("Market");
				}
			}
		}
		[DataMember]
		public string SourceName 
		{
			get { return _sourceName; }
			set
			{
				if (!ReferenceEquals(SourceName, value))
				{
					_sourceName = value;
					RaisePropertyChanged("SourceName");
				}
			}
		}
		/// <summary>
		/// The revenue properties are independent. Setting AccomRevenue to 100 leaves TotalRevenue
		/// unchanged, because no property is derived from the others.
		/// </summary>
		[DataMember]
		public decimal AccomRevenue 
		{
			get { return _accomRevenue; }
			set
			{
				if (!AccomRevenue.Equals(value))
				{
					_accomRevenue = value;
					RaisePropertyChanged("AccomRevenue");
				}
			}
		}
		[DataMember]
		public decimal TotalRevenue 
		{
			get { return _totalRevenue; }
			set
			{
				if (!TotalRevenue.Equals(value))
				{
					_totalRevenue = value;
					RaisePropertyChanged("TotalRevenue");
				}
			}
		}
		[DataMember]
		public decimal FBRevenue 
		{
			get { return _fbRevenue; }
			set
			{
				if (!FBRevenue.Equals(value))
				{
					_fbRevenue = value;
					RaisePropertyChanged("FBRevenue");
				}
			}
		}
		[DataMember]
		public decimal OtherRevenue 
		{
			get { return _otherRevenue; }
			set
			{
				if (!OtherRevenue.Equals(value))
				{
					_otherRevenue = value;
					RaisePropertyChanged("OtherRevenue");
				}
			}
		}
		/// <summary>
		/// 0 and null are different values here. Assigning 0 over null is a change and raises
		/// PropertyChanged.
		/// </summary>
		[DataMember]
		public int? GroupNumber 
		{
			get { return _groupNumber; }
			set
			{
				if (!GroupNumber.Equals(value))
				{
					_groupNumber = value;
					RaisePropertyChanged("GroupNumber");
				}
			}
		}
		[DataMember]
		public int? GroupRmNt 
		{
			get { return _groupRmNt; }
			set
			{
				if (!GroupRmNt.Equals(value))
				{
					_groupRmNt = value;
					RaisePropertyChanged("GroupRmNt");
				}
			}
		}

		/// <summary>
		/// Backing fields read and written only by their matching properties. Changing a field
		/// directly would skip the notification.
		/// </summary>
		private int _siteId;
		private int _buchNr;
		private string _propCode;
		private DateTime _bookDate;
		private DateTime _eventDate;
		private DateTime _arrDate;
		private DateTime _depDate;
		private string _departureTime;
		private int _nights;
		private int _rmNtCurrent;
		private int _rmNt;
		private int _rmNtCurrentDailyTotalExGroups;
		private int _rmNtCurrentWeeklyTotal;
		private int _rmNtCurrentWeeklyTotalExGroups;
		private int _rmNtLastYear;
		private int _rmNtLastYearDailyTotal;
		private int _rmNtLastYearDailyTotalExGroups;
		private int _rmNtLastYearWeeklyTotal;
		private int _rmNtLastYearWeeklyTotalExGroups;
		private int _rmNtRecent;
		private int _rmNtRecentDailyTotal;
		private int _rmNtRecentDailyTotalExGroups;
		private int _rmNtRecentWeeklyTotal;
		private int _rmNtRecentWeeklyTotalExGroups;
		private decimal _price;
		private decimal _rmNtPercent;
		private string _roomType;
		private string _rateCode;
		private int _rosterCentreId;
		private string _name;
		private int _averageLeadTimer;
		private string _rateGroup;
		private string _yieldLevel;
		private string _colour;
		private string _firstName;
		private string _lastName;
		private string _company;
		private string _agent;
		private DateTime? _cancellationDate;
		private string _reservationist;
		private string _distributionChannelCode;
		private string _market;
		private string _sourceName;
		private decimal _accomRevenue;
		private decimal _totalRevenue;
		private decimal _fbRevenue;
		private decimal _otherRevenue;
		private int? _groupNumber;
		private int? _groupRmNt;

		#region INotifyPropertyChanged Members
		/// <summary>
		/// Raised once per actual change, with the property name as the argument; null while
		/// nothing is subscribed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
		#region RaisePropertyChanged Method
		/// <summary>
		/// Copying the delegate to a local keeps the null check and the call on the same value, so
		/// a handler removed on another thread in between cannot cause a null dereference. Every
		/// setter routes through this virtual method, so an override changes notification for all
		/// properties at once. The name passed in is not checked against any real property.
		/// </summary>
		protected virtual void RaisePropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion    
		#region Column Names
		
		/// <summary>
		/// Each constant has the same text as its property, except BuchNr, whose value "buchnr" is
		/// all lower case. Any case-sensitive lookup must use that exact spelling.
		/// </summary>
		public static class ColumnNames
		{
			public const string SiteId = "SiteId";
			public const string BuchNr = "buchnr";
			public const string PropCode = "PropCode";
			public const string EventDate = "EventDate";
			public const string BookDate = "BookDate";
			public const string ArrDate = "ArrDate";
			public const string DepDate = "DepDate";
			public const string DepartureTime = "DepartureTime";
			public const string Nights = "Nights";
			public const string RmNtCurrent = "RmNtCurrent";
			public const string RmNt = "RmNt";
			public const string RmNtCurrentDailyTotalExGroups = "RmNtCurrentDailyTotalExGroups";
			public const string RmNtCurrentWeeklyTotal = "RmNtCurrentWeeklyTotal";
			public const string RmNtCurrentWeeklyTotalExGroups = "RmNtCurrentWeeklyTotalExGroups";
			public const string RmNtLastYear = "RmNtLastYear";
			public const string RmNtLastYearDailyTotal = "RmNtLastYearDailyTotal";
			public const string RmNtLastYearDailyTotalExGroups = "RmNtLastYearDailyTotalExGroups";
			public const string RmNtLastYearWeeklyTotal = "RmNtLastYearWeeklyTotal";
			public const string RmNtLastYearWeeklyTotalExGroups = "RmNtLastYearWeeklyTotalExGroups";
			public const string RmNtRecent = "RmNtRecent";
			public const string RmNtRecentDailyTotal = "RmNtRecentDailyTotal";
			public const string RmNtRecentDailyTotalExGroups = "RmNtRecentDailyTotalExGroups";
			public const string RmNtRecentWeeklyTotal = "RmNtRecentWeeklyTotal";
			public const string RmNtRecentWeeklyTotalExGroups = "RmNtRecentWeeklyTotalExGroups";
			public const string Price = "Price";
			public const string RmNtPercent = "RmNtPercent";
			public const string RoomType = "RoomType";
			public const string RateCode = "RateCode";
			public const string RosterCentreId = "RosterCentreId";
			public const string Name = "Name";
			public const string AverageLeadTime = "AverageLeadTime";
			public const string YieldLevel = "YieldLevel";
			public const string Colour = "Colour";
			public const string RateGroup = "RateGroup";
			public const string FirstName = "FirstName";
			public const string LastName = "LastName";
			public const string Company = "Company";
			public const string Agent = "Agent";
			public const string CancellationDate = "CancellationDate";
            /// <summary>
            /// The order of these constants carries no meaning; each is a separate compile-time
            /// string that is read by name.
            /// </summary>
            public const string AccomRevenue = "AccomRevenue";
            public const string TotalRevenue = "TotalRevenue";
            public const string Market = "Market";
            public const string SourceName = "SourceName";
            public const string FBRevenue = "FBRevenue";
            public const string OtherRevenue = "OtherRevenue";
            public const string GroupNumber = "GroupNumber";
            public const string GroupRmNt = "GroupRmNt";
		}
		#endregion
	}
}
