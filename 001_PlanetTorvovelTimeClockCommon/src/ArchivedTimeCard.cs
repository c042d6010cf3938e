/*
 * Holds one archived time card row as a serializable data contract whose id is stored in the base
 * Record and whose edits are reported as property-change events. The id property reads and writes
 * the base RecordId. The other values live in private fields, and their setters raise an event
 * only when the new value differs. SqlParameters sends the id as an input-output parameter and the
 * remaining fields as input parameters, named like the ColumnNames constants.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContractAttribute()]
	public class ArchivedTimeCard : Record
	{
		#region Constructors

		public ArchivedTimeCard() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// Unlike the field-backed setters below, this setter has no equality check, so assigning
		/// the current id still raises ArchivedTimeCardId.
		/// </summary>
		[DataMemberAttribute()]
		public long ArchivedTimeCardId
		{
			get { return Utilities.ToInt(this.RecordId); }
			set 
			{ 
				this.RecordId = value;
				this.RaisePropertyChanged("ArchivedTimeCardId");
			}
		}

		private long _timeCardId;
		[DataMemberAttribute()]
		public long TimeCardId
		{
			get { return _timeCardId; }
			set 
			{ 
				if(!TimeCardId.Equals(value))
				{ 
					_timeCardId = value;
					this.RaisePropertyChanged("TimeCardId");
				}
			}
		}

		private int _employeeId;
		[DataMemberAttribute()]
		public int EmployeeId
		{
			get { return _employeeId; }
			set 
			{ 
				if(!EmployeeId.Equals(value))
				{ 
					_employeeId = value;
					this.RaisePropertyChanged("EmployeeId");
				}
			}
		}

		/// <summary>
		/// Nullable equality: setting null over null raises nothing, while null to a date or a date
		/// to null counts as a change.
		/// </summary>
		private Nullable<DateTime> _dateOfShift;
		[DataMemberAttribute()]
		public Nullable<DateTime> DateOfShift
		{
			get { return _dateOfShift; }
			set 
			{ 
				if(!DateOfShift.Equals(value))
				{ 
					_dateOfShift = value;
					this.RaisePropertyChanged("DateOfShift");
				}
			}
		}

		/// <summary>
		/// Double.Equals treats NaN as equal to NaN, so assigning NaN twice raises Loading only
		/// once.
		/// </summary>
		private double _loading;
		[DataMemberAttribute()]
		public double Loading
		{
			get { return _loading; }
			set 
			{ 
				if(!this.Loading.Equals(value))
				{ 
					_loading = value;
					this.RaisePropertyChanged("Loading");
				}
			}
		}

	
		#endregion

		#region Column Names
		public static class ColumnNames
		{
			public const string ArchivedTimeCardId = "ArchivedTimeCardID";

			public const string TimeCardId = "TimeCardID";

			public const string EmployeeId = "EmployeeID";

			public const string DateOfShift = "DateOfShift";

			public const string Loading = "Loading";

		}

		#endregion


		#region Methods

		/// <summary>
		/// Reads the backing fields directly, in this order: id, TimeCardID, EmployeeID, Loading,
		/// DateOfShift.
		/// </summary>
		public override SqlParameter[] SqlParameters()
		{
			return new SqlParameter[]{
			Utilities.MakeInputOutputParameter("ArchivedTimeCardID", this.NullableRecordId),
			Utilities.MakeInputParameter("TimeCardID",this._timeCardId),
			Utilities.MakeInputParameter("EmployeeID",this._employeeId),
			Utilities.MakeInputParameter("Loading",this._loading),
			Utilities.MakeInputParameter("DateOfShift", this._dateOfShift)
			};

		}
		#endregion
	}
}
