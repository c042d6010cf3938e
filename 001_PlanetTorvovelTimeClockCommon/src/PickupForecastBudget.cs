/*
 * Carries one site's forecast and budget figures for a single date as plain auto-properties, with
 * no change notification or persistence code of its own. Nullable fields keep a missing forecast
 * or budget apart from zero, and ColumnNames gives the matching column names.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract]
  public class PickupForecastBudget
  {
    public int SiteId { get; set; }
    public DateTime Date { get; set; }
    public int? RoomsSoldForecast { get; set; }
    public decimal? AccomRevenueForecast { get; set; }
    public int? RoomsSoldBudget { get; set; }
    public decimal? AccomRevenueBudget { get; set; }

    public static class ColumnNames
    {
      public const string SiteId = "SiteId";
      public const string Date = "Date";
      public const string RoomsSoldForecast = "RoomsSoldForecast";
      public const string AccomRevenueForecast = "AccomRevenueForecast";
      public const string RoomsSoldBudget = "RoomsSoldBudget";
      public const string AccomRevenueBudget = "AccomRevenueBudget";
    }
  }
}
