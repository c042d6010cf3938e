/*
 * Holds one point of a site's demand curve, pairing a DaysOut count with a demand percent for a
 * site and demand level. Its id lives in the base RecordId, setters notify only on changed values,
 * and SqlParameters sends the key, site, level, days out and DemandPercent. DemandPercentage and
 * the IsNew, IsChanged and IsDeleted flags are carried and serialized but are not sent.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract]
  public class SiteDemandCurve : Record
  {

    #region Column Names

    public static class ColumnNames
    {
      public const String SiteDemandCurveId = "SiteDemandCurveId";
      public const String SiteId = "SiteId";
      public const String DemandLevelId = "DemandLevelId";
      public const String DaysOut = "DaysOut";
      public const String DemandPercent = "DemandPercent";
      /// <summary>
      /// DemandPercentage is a separate value from DemandPercent, with its own field and
      /// notification; nothing in this class keeps the two in step.
      /// </summary>
      public const String DemandPercentage = "DemandPercentage";
    }

    #endregion

    #region Class Members

    private Int32 _siteId;
    private Int32 _demandLevelId;
    private Int32 _daysOut;
    private Decimal _demandPercent;
    private Decimal _demandPercentage;
    private bool _isDeleted;
    /// <summary>
    /// IsNew, IsChanged and IsDeleted are plain flags set by callers; no other setter in this class
    /// changes them.
    /// </summary>
    private bool _isNew;
    private bool _isChanged;
    [DataMember]
    public Int32 SiteDemandCurveId
    {
      // Converts the base RecordId with Utilities.ToInt; the setter writes RecordId and raises
      // SiteDemandCurveId every time, without comparing.
      get { return Utilities.ToInt(RecordId); }
      set
      {
        RecordId = value;
        RaisePropertyChanged(ColumnNames.SiteDemandCurveId);
      }
    }
    [DataMember]
    public Int32 SiteId
    {
      get { return _siteId; }
      set { if (!SiteId.Equals(value)) { _siteId = value; RaisePropertyChanged(ColumnNames.SiteId); } }
    }
    [DataMember]
    public Int32 DemandLevelId
    {
      get { return _demandLevelId; }
      set { if (!DemandLevelId.Equals(value)) { _demandLevelId = value; RaisePropertyChanged(ColumnNames.DemandLevelId); } }
    }
    [DataMember]
    public Int32 DaysOut
    {
      get { return _daysOut; }
      set { if (!DaysOut.Equals(value)) { _daysOut = value; RaisePropertyChanged(ColumnNames.DaysOut); } }
    }
    [DataMember]
    public Decimal DemandPercent
    {
      get { return _demandPercent; }
      // Decimal.Equals compares numeric value, so changing 5.0 to 5.00 counts as equal and raises
      // nothing.
      set { if (!DemandPercent.Equals(value)) { _demandPercent = value; RaisePropertyChanged(ColumnNames.DemandPercent); } }
    }
    [DataMember]
    public Decimal DemandPercentage
    {
      get { return _demandPercentage; }
      set { if (!DemandPercentage.Equals(value)) { _demandPercentage = value; RaisePropertyChanged(ColumnNames.DemandPercentage); } }
    }
    [DataMember]
    public Boolean IsDeleted
    {
      get { return _isDeleted; }
      set { if (!IsDeleted.Equals(value)) { _isDeleted = value; RaisePropertyChanged("IsDeleted"); } }
    }
    [DataMember]
    public Boolean IsNew
    {
      get { return _isNew; }
      set { if (!IsNew.Equals(value)) { _isNew = value; RaisePropertyChanged("IsNew"); } }
    }
    [DataMember]
    public Boolean IsChanged
    {
      get { return _isChanged; }
      set { if (!IsChanged.Equals(value)) { _isChanged = value; RaisePropertyChanged("IsChanged"); } }
    }
    #endregion

    #region Methods

    public override SqlParameter[] SqlParameters()
    {
      // The key comes from NullableRecordId through MakeInputOutputParameter; DemandPercentage is
      // not among the parameters, so only DemandPercent is sent by this method.
      return new System.Data.SqlClient.SqlParameter[] {
        Utilities.MakeInputOutputParameter(ColumnNames.SiteDemandCurveId, NullableRecordId),
        Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId),
        Utilities.MakeInputParameter(ColumnNames.DemandLevelId, DemandLevelId),
        Utilities.MakeInputParameter(ColumnNames.DaysOut, DaysOut),
        Utilities.MakeInputParameter(ColumnNames.DemandPercent, DemandPercent)
      };
    }
    #endregion

  }
}
