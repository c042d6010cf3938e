/*
 * Holds one salesperson's room and revenue figures as a data contract whose setters raise
 * PropertyChanged only when a value actually changes. The salesperson id is nullable, so a row can
 * carry figures with no id.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract]
	public class SalesPersonStatistics : INotifyPropertyChanged
	{
	    private int? _salesPersonId;
	    private string _salesPersonDisplayName;
		/// <summary>
		/// Counts and revenue are both double, so RoomSold can hold fractional values.
		/// </summary>
		private double _roomSold;
		private double _accomRevenue;
		private double _totalRevenue;

		public class ColumnNames
		{
	        public const string SalesPersonId = "SalesPersonId";
	        public const string SalesPersonDisplayName = "SalesPersonDisplayName";
	        public const string RoomSold = "RoomSold";
			public const string AccomRevenue = "AccomRevenue";
			public const string TotalRevenue = "TotalRevenue";
		}
	
        [DataMember]
        public int? SalesPersonId
        {
            get { return _salesPersonId; }
            set
            {
                // Nullable equality treats two nulls as equal. Clearing an id that is already null
                // raises nothing, while changing null to 5 or 5 to null does raise the event.
                if (!SalesPersonId.Equals(value))
                {
                    _salesPersonId = value;
                    RaisePropertyChanged("SalesPersonId");
                }
            }
        }
        
        [DataMember]
        public string SalesPersonDisplayName
        {
            get { return _salesPersonDisplayName; }
            set
            {
                if (!ReferenceEquals(SalesPersonDisplayName, value))
                {
                    _salesPersonDisplayName = value;
                    RaisePropertyChanged("SalesPersonDisplayName");
                }
            }
        }
        
		[DataMember]
		public double RoomSold
		{
			get { return _roomSold; }
			set
			{
				// double.Equals treats NaN as equal to NaN, unlike ==, so assigning NaN twice in a
				// row notifies only once.
				if (!RoomSold.Equals(value))
				{
					_roomSold = value;
					RaisePropertyChanged("RoomSold");
				}
			}
		}
		
		[DataMember]
		public double AccomRevenue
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
		public double TotalRevenue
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

	
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(String propertyName)
	    {
	        // The local copy means the delegate tested for null is the same one invoked.
	        var propertyChanged = PropertyChanged;
	        if (propertyChanged != null)
	        {
	            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
	        }
	    }
	}
}
