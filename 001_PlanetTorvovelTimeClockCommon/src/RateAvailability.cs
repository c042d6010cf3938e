/*
 * Describes a rate's availability under a booking rule at a site: yield level, rate group and
 * code, a date range, status, parameters, the rate-code detail with its own date range, and
 * accommodation revenue, room-night and average-rate figures. Each setter writes its field and
 * raises PropertyChanged with a literal property name only when its comparison finds a change;
 * strings and the int? fields are compared by reference, the other value types with Equals.
 * IsChanged is a plain serialized flag that none of the other setters touch.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract()]
	public class RateAvailability : INotifyPropertyChanged
	{
		#region ColumnNames

		/// <summary>
		/// Constants match the property names, but the setters pass literal strings rather than
		/// these constants, so a rename must change the property, its literal and its constant
		/// together.
		/// </summary>
		public static class ColumnNames
		{
			public const string BookingRuleId = "BookingRuleId";
			public const string SiteId = "SiteId";
			public const string YieldLevel = "YieldLevel";
			public const string RateGroup = "RateGroup";
			public const string RateCode = "RateCode";
			public const string RT = "RT";
			public const string DateStart = "DateStart";
			public const string DateEnd = "DateEnd";
			public const string Status = "Status";
			public const string Description = "Description";
			public const string Param1 = "Param1";
			public const string Param2 = "Param2";
			public const string RateCodeDetailId = "RateCodeDetailId";
			public const string Rate = "Rate";
			public const string RCDateStart = "RCDateStart";
			public const string RCDateEnd = "RCDateEnd";
			public const string RateAvailTypeId = "RateAvailTypeId";
			public const string AccomRevenue = "AccomRevenue";
			public const string RoomNights = "RoomNights";
			public const string RoomNightsPercent = "RoomNightsPercent";
			public const string AverageRate = "AverageRate";
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Fields default to zero, null or DateTime.MinValue until assigned; RCDateEnd is nullable
		/// while DateEnd is not.
		/// </summary>
		private int _bookingRuleId;
		private int _siteId;
		private string _yieldLevel;
		private string _rateGroup;
		private string _rateCode;
		private string _rT;
		private DateTime _dateStart;
		private DateTime _dateEnd;
		private string _status;
		private int? _param1;
		private int? _param2;
		private int _rateCodeDetailId;
		private int? _rate;
		private DateTime _rcDateStart;
		private DateTime? _rcDateEnd;
		private int? _rateAvailTypeId;
		private string _description;
		private decimal _accomRevenue;
		private decimal _roomNights;
		private decimal _roomNightsPercent;
		private decimal _averageRate;
		private bool _isChanged;

		#endregion

		#region Properties

		[DataMember()]
		public int BookingRuleId
		{
			get { return this._bookingRuleId; }
			set
			{
				if (!(this.BookingRuleId.Equals(value)))
				{
					this._bookingRuleId = value;
					this.RaisePropertyChanged("BookingRuleId");
				}
			}
		}

		[DataMember()]
		public int SiteId
		{
			get { return this._siteId; }
			set
			{
				if (!(this.SiteId.Equals(value)))
				{
					this._siteId = value;
					RaisePropertyChanged("SiteId");
				}
			}
		}

		[DataMember()]
		public string YieldLevel
		{
			get { return this._yieldLevel; }
			set
			{
				// String comparison by reference: the same text in another instance is treated as
				// new, stored and notified.
				if (!ReferenceEquals(this.YieldLevel, value))
				{
					this._yieldLevel = value;
					this.RaisePropertyChanged("YieldLevel");
				}
			}
		}

		[DataMember()]
		public string RateGroup
		{
			get { return this._rateGroup; }
			set
			{
				if (!ReferenceEquals(this.RateGroup, value))
				{
					this._rateGroup = value;
					this.RaisePropertyChanged("RateGroup");
				}
			}
		}

		[DataMember()]
		public string RateCode
		{
			get { return this._rateCode; }
			set
			{
				if (!ReferenceEquals(this.RateCode, value))
				{
					this._rateCode = value;
					this.RaisePropertyChanged("RateCode");
				}
			}
		}

		[DataMember()]
		public string RT
		{
			get { return this._rT; }
			set
			{
				if (!ReferenceEquals(this.RT, value))
				{
					this._rT = value;
					this.RaisePropertyChanged("RT");
				}
			}
		}

		[DataMember()]
		public DateTime DateStart
		{
			get { return this._dateStart; }
			set
			{
				// DateTime Equals ignores Kind, so a Utc and a Local value with the same ticks
				// count as unchanged.
				if (!(this.DateStart.Equals(value)))
				{
					this._dateStart = value;
					this.RaisePropertyChanged("DateStart");
				}
			}
		}

		[DataMember()]
		public DateTime DateEnd
		{
			get { return this._dateEnd; }
			set
			{
				if (!(this.DateEnd.Equals(value)))
				{
					this._dateEnd = value;
					this.RaisePropertyChanged("DateEnd");
				}
			}
		}

		[DataMember()]
		public string Status
		{
			get { return this._status; }
			set
			{
				if (!ReferenceEquals(this.Status, value))
				{
					this._status = value;
					this.RaisePropertyChanged("Status");
				}
			}
		}

		[DataMember()]
		public int? Param1
		{
			get { return this._param1; }
			set
			{
				// Both int? operands are boxed for ReferenceEquals, so the test is true only when
				// both are null. Assigning 5 over 5 boxes two separate objects, so the value is
				// stored again and Param1 is raised; null over null raises nothing.
				if (!ReferenceEquals(this.Param1, value))
				{
					this._param1 = value;
					this.RaisePropertyChanged("Param1");
				}
			}
		}

		[DataMember()]
		public int? Param2
		{
			get { return this._param2; }
			set
			{
				// Same boxed comparison as Param1: every non-null assignment notifies.
				if (!ReferenceEquals(this.Param2, value))
				{
					this._param2 = value;
					this.RaisePropertyChanged("Param2");
				}
			}
		}

		[DataMember()]
		public int RateCodeDetailId
		{
			get { return this._rateCodeDetailId; }
			set
			{
				if (!(this.RateCodeDetailId.Equals(value)))
				{
					this._rateCodeDetailId = value;
					this.RaisePropertyChanged("RateCodeDetailId");
				}
			}
		}

		[DataMember()]
		public int? Rate
		{
			get { return this._rate; }
			set
			{
				// Boxed comparison again; Rate notifies on each non-null assignment, unlike
				// RateCodeDetailId, which compares with Equals.
				if (!ReferenceEquals(this.Rate, value))
				{
					this._rate = value;
					this.RaisePropertyChanged("Rate");
				}
			}
		}

		[DataMember()]
		public DateTime RCDateStart
		{
			get { return this._rcDateStart; }
			set
			{
				if (!(this.RCDateStart.Equals(value)))
				{
					this._rcDateStart = value;
					this.RaisePropertyChanged("RCDateStart");
				}
			}
		}

		[DataMember()]
		public DateTime? RCDateEnd
		{
			get { return this._rcDateEnd; }
			set
			{
				// Unlike the int? properties, this nullable uses Equals, so null over null and the
				// same date over itself both raise nothing.
				if (!(this.RCDateEnd.Equals(value)))
				{
					this._rcDateEnd = value;
					this.RaisePropertyChanged("RCDateEnd");
				}
			}
		}

		[DataMember()]
		public int? RateAvailTypeId
		{
			get { return this._rateAvailTypeId; }
			set
			{
				// Boxed comparison like Param1; only null to null is seen as unchanged.
				if (!ReferenceEquals(this.RateAvailTypeId, value))
				{
					this._rateAvailTypeId = value;
					this.RaisePropertyChanged("RateAvailTypeId");
				}
			}
		}

		[DataMember()]
		public string Description
		{
			get { return this._description; }
			set
			{
				if (!ReferenceEquals(this.Description, value))
				{
					this._description = value;
					this.RaisePropertyChanged("Description");
				}
			}
		}

		[DataMember()]
		public decimal AccomRevenue
		{
			get { return this._accomRevenue; }
			set
			{
				// Decimal Equals ignores trailing zeros, so 100.50m over 100.5m is no change and
				// the stored scale stays as it was.
				if (!(this.AccomRevenue.Equals(value)))
				{
					this._accomRevenue = value;
					this.RaisePropertyChanged("AccomRevenue");
				}
			}
		}

		[DataMember()]
		public decimal RoomNights
		{
			get { return this._roomNights; }
			set
			{
				if (!(this.RoomNights.Equals(value)))
				{
					this._roomNights = value;
					this.RaisePropertyChanged("RoomNights");
				}
			}
		}

		[DataMember()]
		public decimal RoomNightsPercent
		{
			get { return this._roomNightsPercent; }
			set
			{
				if (!(this.RoomNightsPercent.Equals(value)))
				{
					this._roomNightsPercent = value;
					this.RaisePropertyChanged("RoomNightsPercent");
				}
			}
		}

		[DataMember()]
		public decimal AverageRate
		{
			get { return this._averageRate; }
			set
			{
				if (!(this.AverageRate.Equals(value)))
				{
					this._averageRate = value;
					this.RaisePropertyChanged("AverageRate");
				}
			}
		}

		/// <summary>
		/// Flag carried through serialization; setting any other property leaves it as it is, and
		/// changing it raises IsChanged like the rest.
		/// </summary>
		[DataMember()]
		public bool IsChanged
		{
			get { return this._isChanged; }
			set
			{
				if (!(this.IsChanged.Equals(value)))
				{
					this._isChanged = value;
					this.RaisePropertyChanged("IsChanged");
				}
			}
		}
		#endregion

		#region Implement INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Invoked after each field write; does nothing when no handler is attached.
		/// </summary>
		protected virtual void RaisePropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
