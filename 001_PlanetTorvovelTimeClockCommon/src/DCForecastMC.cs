/*
 * Holds forecast data extended with an SC and an MC identity, name and display position, plus a
 * balance flag for the SC, as a serializable data contract. Each setter stores the new value and
 * raises a change notification only when it differs from the current one, so bound views are not
 * refreshed by redundant events. ColumnNames keeps the column name strings for these values,
 * spelled as the source columns rather than as the properties.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract()]
  public class DCForecastMC : DCForecast
  {
    #region Fields
    private int _scId;
    private string _scName;
    private int _scDisplayIndex;
    private bool _scIsBalance;
    private int _mcId;
    private string _mcName;
    private int _mcDisplayIndex;
    #endregion

    #region Constructors
    public DCForecastMC()
      : base()
    {
    }
    #endregion

    #region Properties
    [DataMember()]
    public int SCId
    {
      get { return _scId; }
      set { if (!SCId.Equals(value)) { _scId = value; RaisePropertyChanged("SCId"); } }
    }
    [DataMember()]
    public string SCName
    {
      get { return _scName; }
      // The string setters compare by reference, not by content. Assigning an equal string held in
      // a different instance therefore still replaces the field and raises SCName.
      set { if (!object.ReferenceEquals(SCName, value)) { _scName = value; RaisePropertyChanged("SCName"); } }
    }
    [DataMember()]
    public int SCDisplayIndex
    {
      get { return _scDisplayIndex; }
      set { if (!SCDisplayIndex.Equals(value)) { _scDisplayIndex = value; RaisePropertyChanged("SCDisplayIndex"); } }
    }
    [DataMember()]
    public bool SCIsBalance
    {
      get { return _scIsBalance; }
      set { if (!SCIsBalance.Equals(value)) { _scIsBalance = value; RaisePropertyChanged("SCIsBalance"); } }
    }
    [DataMember()]
    public int MCId
    {
      get { return _mcId; }
      set { if (!MCId.Equals(value)) { _mcId = value; RaisePropertyChanged("MCId"); } }
    }
    [DataMember()]
    public string MCName
    {
      get { return _mcName; }
      set { if (!object.ReferenceEquals(MCName, value)) { _mcName = value; RaisePropertyChanged("MCName"); } }
    }
    [DataMember()]
    public int MCDisplayIndex
    {
      get { return _mcDisplayIndex; }
      set { if (!MCDisplayIndex.Equals(value)) { _mcDisplayIndex = value; RaisePropertyChanged("MCDisplayIndex"); } }
    }
    #endregion
      /// <summary>
      /// The ID entries end in upper-case ID (SCID, MCID) while the matching properties use Id, so
      /// these names are matched against the data source and not derived from property names.
      /// </summary>
      public static class ColumnNames
      {
        public const string SCId = "SCID";
        public const string SCName = "SCName";
        public const string SCDisplayIndex = "SCDisplayIndex";
        public const string SCIsBalance = "SCIsBalance";
        public const string MCId = "MCID";
        public const string MCName = "MCName";
        public const string MCDisplayIndex = "MCDisplayIndex";
        public const string MCIsBalance = "MCIsBalance";
      }
    }
}
