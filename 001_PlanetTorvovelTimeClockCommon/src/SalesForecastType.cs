/*
 * Holds a sales forecast type's id, name and mode for serialization and data binding, raising
 * PropertyChanged with the property name whenever a setter changes its field.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
namespace Planet.Torvovel.TimeClock.Common
{
	[DataContract()]
	public class SalesForecastType : INotifyPropertyChanged
	{
		#region ColumnNames

		public static class ColumnNames
		{
			public const string TypeId = "TypeID";
			public const string TypeName = "TypeName";
			public const string Mode = "Mode";
		}
		#endregion

		public SalesForecastType()
		{
		}

		private int _typeId;
		private string _typeName;
		private int _mode;

		#region Properties

		[DataMember()]
		public int TypeId
		{
			get { return _typeId; }
			set
			{
				// Equals on int means reassigning the current id raises nothing.
				if (!(this.TypeId.Equals(value)))
				{
					_typeId = value;
					RaisePropertyChanged("TypeId");
				}
			}
		}

		[DataMember()]
		public string TypeName
		{
			get { return _typeName; }
			set
			{
				// Compared by reference, so an equal name held in another string instance is
				// stored and notified again.
				if (!ReferenceEquals(this.TypeName, value))
				{
					_typeName = value;
					RaisePropertyChanged("TypeName");
				}
			}
		}

		[DataMember()]
		public int Mode
		{
			get { return _mode; }
			set
			{
				if (!(this.Mode.Equals(value)))
				{
					_mode = value;
					RaisePropertyChanged("Mode");
				}
			}
		}

		#endregion

		#region Implement INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Runs after the field is written; with no handler attached nothing happens.
		/// </summary>
		protected virtual void RaisePropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
