/*
 * Holds one forecast row for a centre within its RC, adding to the DCForecast base the RC and
 * centre ids, names, display positions and balance flags, plus a list of DCForecastSC children, in
 * a form DataContract serialization can carry. Each setter stores the value and calls the
 * inherited RaisePropertyChanged only when the value differs from the current one.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract()]
	public class DCForecastCentre : DCForecast
	{
		#region ColumnNames
		/// <summary>
		/// Column name constants. RCId and CentreId are "RCID" and "CentreID", which differ in case
		/// from the property names, so only the other six also match the names passed to
		/// RaisePropertyChanged.
		/// </summary>
		public static class ColumnNames
		{
			public const string RCId = "RCID";
			public const string RCName = "RCName";
			public const string RCDisplayIndex = "RCDisplayIndex";
			public const string RCIsBalance = "RCIsBalance";
			public const string CentreId = "CentreID";
			public const string CentreName = "CentreName";
			public const string CentreDisplayIndex = "CentreDisplayIndex";
			public const string CentreIsBalance = "CentreIsBalance";
		}
		#endregion

		public DCForecastCentre()
		{
		}

		private int _rcId;
		private string _rcName;
		private int _rcDisplayIndex;
		private bool _rcIsBalance;
		private int _centreId;
		private string _centreName;
		private int _centreDisplayIndex;
		private bool _centreIsBalance;
		private List<DCForecastSC> _dcExtraInfoSCs;

		#region Properties

		[DataMember()]
		public int RCId
		{
			get { return _rcId; }
			set
			{
				// Value-type setters compare with Equals, so assigning the current value raises
				// nothing.
				if (!(this.RCId.Equals(value)))
				{
					_rcId = value;
					RaisePropertyChanged("RCId");
				}
			}
		}

		[DataMember()]
		public string RCName
		{
			get { return _rcName; }
			set
			{
				// Strings compare by reference: an equal string held in a different instance still
				// counts as a change, is stored and raises the notification.
				if (!ReferenceEquals(this.RCName, value))
				{
					_rcName = value;
					RaisePropertyChanged(ColumnNames.RCName);
				}
			}
		}

		[DataMember()]
		public int RCDisplayIndex
		{
			get { return _rcDisplayIndex; }
			set
			{
				if (!(this.RCDisplayIndex.Equals(value)))
				{
					_rcDisplayIndex = value;
					RaisePropertyChanged(ColumnNames.RCDisplayIndex);
				}
			}
		}

		[DataMember()]
		public bool RCIsBalance
		{
			get { return _rcIsBalance; }
			set
			{
				if (!(this.RCIsBalance.Equals(value)))
				{
					_rcIsBalance = value;
					RaisePropertyChanged(ColumnNames.RCIsBalance);
				}
			}
		}

		[DataMember()]
		public int CentreId
		{
			get { return _centreId; }
			set
			{
				if (!(this.CentreId.Equals(value)))
				{
					_centreId = value;
					RaisePropertyChanged("CentreId");
				}
			}
		}

		[DataMember()]
		public string CentreName
		{
			get { return _centreName; }
			set
			{
				if (!ReferenceEquals(this.CentreName, value))
				{
					_centreName = value;
					RaisePropertyChanged(ColumnNames.CentreName);
				}
			}
		}

		[DataMember()]
		public int CentreDisplayIndex
		{
			get { return _centreDisplayIndex; }
			set
			{
				if (!(this.CentreDisplayIndex.Equals(value)))
				{
					_centreDisplayIndex = value;
					RaisePropertyChanged(ColumnNames.CentreDisplayIndex);
				}
			}
		}

		[DataMember()]
		public bool CentreIsBalance
		{
			get { return _centreIsBalance; }
			set
			{
				if (!(this.CentreIsBalance.Equals(value)))
				{
					_centreIsBalance = value;
					RaisePropertyChanged(ColumnNames.CentreIsBalance);
				}
			}
		}

		/// <summary>
		/// Only replacing the list with a different instance notifies; adding or removing items in
		/// the existing list raises nothing here.
		/// </summary>
		[DataMember()]
		public List<DCForecastSC> DCForecastSCs
		{
			get { return _dcExtraInfoSCs; }
			set
			{
				if (!ReferenceEquals(this.DCForecastSCs, value))
				{
					_dcExtraInfoSCs = value;
					RaisePropertyChanged("DCForecastSCs");
				}
			}
		}

		#endregion
	}
}
