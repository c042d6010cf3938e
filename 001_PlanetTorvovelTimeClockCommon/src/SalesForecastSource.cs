/*
 * Pairs a sales forecast source ID with its name in a serializable object that raises
 * PropertyChanged when either value changes. The ID is compared by value and the name by
 * reference, so an equal but separate name string still triggers a notification.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract]
  public class SalesForecastSource : INotifyPropertyChanged
  {
    private int _salesForecastSourceId;
    private string _sourceName;

    [DataMember]
    public int SalesForecastSourceId
    {
      get { return _salesForecastSourceId; }
      set
      {
        if (!SalesForecastSourceId.Equals(value))
        {
          _salesForecastSourceId = value;
          RaisePropertyChanged("SalesForecastSourceId");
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

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void RaisePropertyChanged(string propertyName)
    {
      // Copying the delegate first keeps the null check and the call on the same handler.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        var e = new PropertyChangedEventArgs(propertyName);
        handler(this, e);
      }
    }

    public static class ColumnNames
    {
      /// <summary>
      /// The ID property maps to the column "SourceID", not "SalesForecastSourceId", so readers
      /// must use this constant.
      /// </summary>
      public const string SalesForecastSourceId = "SourceID";
      public const string SourceName = "SourceName";
    }
  }
}
