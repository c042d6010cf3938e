/*
 * Stores counts of stays and check-outs for an employee at a roster centre on one weekday of a
 * week, on top of the Record base, which holds the row id. Properties notify on change, and
 * SqlParameters turns the current field values into an array of SQL parameters named by
 * ColumnNames for a database command.
 */
using System;
using System.Runtime.Serialization;
using System.Data.SqlClient;

namespace Planet.Torvovel.TimeClock.Common
{
	/// <summary>
	/// Rooms or check outs by Employee, Rostering Centre, Week Ending, Weekday
	/// </summary>
	[DataContract()]
	public class RosterRoomData : Record
	{
		#region ColumnNames
		/// <summary>
		/// Values are the database column and parameter names; the ID ones differ in case from the
		/// property names, and the id properties notify with literal names instead.
		/// </summary>
		public static class ColumnNames
		{
			public const string RosterRoomDataId = "RosterRoomDataID";
			public const string RosterCentreId = "RosterCentreID";
			public const string EmployeeId = "EmployeeID";
			public const string DateWeekEnding = "DateWeekEnding";
			public const string WeekdayId = "WeekdayID";
			public const string NumberOfStays = "NumberOfStays";
			public const string NumberOfCheckOuts = "NumberOfCheckOuts";
		}
		#endregion

		public RosterRoomData()
		{
		}

		private int _rosterCentreId;
		private int _employeeId;
		private DateTime _dateWeekEnding;
		private int _weekdayId;
		private int _numberOfStays;
		private int _numberOfCheckOuts;

		#region Properties

		/// <summary>
		/// No backing field: the id lives in base.RecordId and is read through Utilities.ToLong.
		/// The setter has no equality check, so every assignment raises RosterRoomDataId, even with
		/// the same value.
		/// </summary>
		[DataMember()]
		public long RosterRoomDataId
		{
			get { return Utilities.ToLong(base.RecordId); }
			set
			{
				base.RecordId = value;
				RaisePropertyChanged("RosterRoomDataId");
			}
		}

		[DataMember()]
		public int RosterCentreId
		{
			get { return _rosterCentreId; }
			set
			{
				if (!(this.RosterCentreId.Equals(value)))
				{
					_rosterCentreId = value;
					RaisePropertyChanged("RosterCentreId");
				}
			}
		}

		[DataMember()]
		public int EmployeeId
		{
			get { return _employeeId; }
			set
			{
				if (!(this.EmployeeId.Equals(value)))
				{
					_employeeId = value;
					RaisePropertyChanged("EmployeeId");
				}
			}
		}

		[DataMember()]
		public DateTime DateWeekEnding
		{
			get { return _dateWeekEnding; }
			set
			{
				// DateTime Equals ignores Kind; same-tick values with a different Kind raise
				// nothing.
				if (!(this.DateWeekEnding.Equals(value)))
				{
					_dateWeekEnding = value;
					RaisePropertyChanged(ColumnNames.DateWeekEnding);
				}
			}
		}

		[DataMember()]
		public int WeekdayId
		{
			get { return _weekdayId; }
			set
			{
				if (!(this.WeekdayId.Equals(value)))
				{
					_weekdayId = value;
					RaisePropertyChanged("WeekdayId");
				}
			}
		}

		[DataMember()]
		public int NumberOfStays
		{
			get { return _numberOfStays; }
			set
			{
				if (!(this.NumberOfStays.Equals(value)))
				{
					_numberOfStays = value;
					RaisePropertyChanged(ColumnNames.NumberOfStays);
				}
			}
		}

		[DataMember()]
		public int NumberOfCheckOuts
		{
			get { return _numberOfCheckOuts; }
			set
			{
				if (!(this.NumberOfCheckOuts.Equals(value)))
				{
					_numberOfCheckOuts = value;
					RaisePropertyChanged(ColumnNames.NumberOfCheckOuts);
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parameters are built from the backing fields, not the properties, in ColumnNames order;
		/// the id alone uses MakeInputOutputParameter and takes base.NullableRecordId instead of
		/// RosterRoomDataId.
		/// </summary>
		public override SqlParameter[] SqlParameters()
		{
			return new SqlParameter[] {
				Utilities.MakeInputOutputParameter(RosterRoomData.ColumnNames.RosterRoomDataId, base.NullableRecordId),
				Utilities.MakeInputParameter(RosterRoomData.ColumnNames.RosterCentreId, _rosterCentreId),
				Utilities.MakeInputParameter(RosterRoomData.ColumnNames.EmployeeId, _employeeId),
				Utilities.MakeInputParameter(RosterRoomData.ColumnNames.DateWeekEnding, _dateWeekEnding),
				Utilities.MakeInputParameter(RosterRoomData.ColumnNames.WeekdayId, _weekdayId),
				Utilities.MakeInputParameter(RosterRoomData.ColumnNames.NumberOfStays, _numberOfStays),
				Utilities.MakeInputParameter(RosterRoomData.ColumnNames.NumberOfCheckOuts, _numberOfCheckOuts)
			};
		}

		#endregion
	}
}
