/*
 * Holds one forecast row for a centre-type group within a site, department and year, with optional
 * roster centre, centre and sub-centre levels and percentage-style Quantity and Spend figures.
 * Rows can be linked into a tree through Children, Parent and Structure, and carry view state such
 * as IsExpanded, DataList and DataIndex. Setters raise notifications only on a changed value, and
 * Quantity and Spend also announce Total, which is derived from them. SqlParameters turns the
 * stored fields into command parameters; the tree and view state are not among them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract]
  public class CentreTypeGroupForecast : Record
  {

    #region Methods

    /// <summary>
    /// Raises Quantity without changing any value, prompting listeners to reread it; unlike the
    /// Quantity setter, it does not announce Total.
    /// </summary>
    public void NotifyDataChanged()
    {
      RaisePropertyChanged(ColumnNames.Quantity);
    }

    public override SqlParameter[] SqlParameters()
    {
      // The key comes from NullableRecordId on the base record rather than the
      // CentreTypeGroupForecastId field, and is the only value passed through
      // MakeInputOutputParameter; nullable levels such as RosterCentreId go in as they stand.
      return new System.Data.SqlClient.SqlParameter[] {
        Utilities.MakeInputOutputParameter(ColumnNames.CentreTypeGroupForecastId, NullableRecordId),
        Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId),
        Utilities.MakeInputParameter(ColumnNames.CentreTypeGroupId, CentreTypeGroupId),
        Utilities.MakeInputParameter(ColumnNames.DepartmentId, DepartmentId),
        Utilities.MakeInputParameter(ColumnNames.RosterCentreId, RosterCentreId),
        Utilities.MakeInputParameter(ColumnNames.CentreId, CentreId),
        Utilities.MakeInputParameter(ColumnNames.SubCentreId, SubCentreId),
        Utilities.MakeInputParameter(ColumnNames.ForecastLevelId, ForecastLevelId),
        Utilities.MakeInputParameter(ColumnNames.Year, Year),
        Utilities.MakeInputParameter(ColumnNames.Quantity, Quantity),
        Utilities.MakeInputParameter(ColumnNames.Spend, Spend)
      };
    }

    #endregion

    #region Class Members

    private Int32 _centreTypeGroupForecastId;
    private Int32 _siteId;
    private Int32 _centreTypeGroupId;
    private Int32 _departmentId;
    /// <summary>
    /// Null when the row is not broken down to that level; CentreId and SubCentreId follow the same
    /// pattern.
    /// </summary>
    private Int32? _rosterCentreId = null;
    private Int32? _centreId = null;
    private Int32? _subCentreId = null;
    private Int32 _forecastLevelId;
    private Int32 _year;
    private Decimal? _quantity = null;
    private Decimal? _spend = null;
    private String _name;
    private List<CentreTypeGroupForecast> _children;
    private Boolean _isExpanded = false;
    private Boolean _isChanged = false;
    /// <summary>
    /// Starts as an empty list, while Children starts as null and must be assigned before it is
    /// walked.
    /// </summary>
    private List<CentreTypeGroupForecast> _dataList = new List<CentreTypeGroupForecast>();
    private Int32 _dataIndex;

    #endregion

    #region Constructor

    public CentreTypeGroupForecast()
    {

    }

    #endregion

    #region Column Names

    public static class ColumnNames
    {
      public const String CentreTypeGroupForecastId = "CentreTypeGroupForecastID";
      public const String SiteId = "SiteID";
      public const String CentreTypeGroupId = "CentreTypeGroupID";
      public const String DepartmentId = "DepartmentID";
      public const String RosterCentreId = "RosterCentreID";
      public const String CentreId = "CentreID";
      public const String SubCentreId = "SubCentreID";
      public const String ForecastLevelId = "ForecastLevelID";
      public const String Year = "Year";
      public const String Quantity = "Quantity";
      public const String Spend = "Spend";
      public const String Name = "Name";
      public const String QuantityStatus = "QuantityStatus";
      public const String SpendStatus = "SpendStatus";
    }

    #endregion

    #region Properties

    [DataMember]
    public Int32 CentreTypeGroupForecastId
    {
      get { return _centreTypeGroupForecastId; }
      set { if (!CentreTypeGroupForecastId.Equals(value)) { _centreTypeGroupForecastId = value; RaisePropertyChanged("CentreTypeGroupForecastId"); } }
    }
    [DataMember]
    public Int32 SiteId
    {
      get { return _siteId; }
      set { if (!SiteId.Equals(value)) { _siteId = value; RaisePropertyChanged("SiteId"); } }
    }
    [DataMember]
    public Int32 CentreTypeGroupId
    {
      get { return _centreTypeGroupId; }
      // Also raises IsReadOnly, although IsReadOnly always returns false in this class.
      set { if (!CentreTypeGroupId.Equals(value)) { _centreTypeGroupId = value; RaisePropertyChanged("CentreTypeGroupId"); RaisePropertyChanged("IsReadOnly"); } }
    }
    [DataMember]
    public Int32 DepartmentId
    {
      get { return _departmentId; }
      set { if (!DepartmentId.Equals(value)) { _departmentId = value; RaisePropertyChanged("DepartmentId"); } }
    }

    [DataMember]
    public Int32? RosterCentreId
    {
      get { return _rosterCentreId; }
      set { if (!RosterCentreId.Equals(value)) { _rosterCentreId = value; RaisePropertyChanged("RosterCentreId"); } }
    }
    [DataMember]
    public Int32? CentreId
    {
      get { return _centreId; }
      set { if (!CentreId.Equals(value)) { _centreId = value; RaisePropertyChanged("CentreId"); } }
    }
    [DataMember]
    public Int32? SubCentreId
    {
      get { return _subCentreId; }
      set { if (!SubCentreId.Equals(value)) { _subCentreId = value; RaisePropertyChanged("SubCentreId"); } }
    }
    [DataMember]
    public Int32 ForecastLevelId
    {
      get { return _forecastLevelId; }
      set { if (!ForecastLevelId.Equals(value)) { _forecastLevelId = value; RaisePropertyChanged("ForecastLevelId"); } }
    }
    [DataMember]
    public Int32 Year
    {
      get { return _year; }
      set { if (!Year.Equals(value)) { _year = value; RaisePropertyChanged(ColumnNames.Year); } }
    }
    [DataMember]
    public Decimal? Quantity
    {
      get { return _quantity; }
      // Raises Total as well, because Total has no field of its own and is computed from Quantity
      // and Spend on every read.
      set { if (!Quantity.Equals(value)) { _quantity = value; RaisePropertyChanged(ColumnNames.Quantity); RaisePropertyChanged("Total"); } }
    }
    [DataMember]
    public Decimal? Spend
    {
      get { return _spend; }
      set { if (!Spend.Equals(value)) { _spend = value; RaisePropertyChanged(ColumnNames.Spend); RaisePropertyChanged("Total"); } }
    }
    [DataMember]
    public Decimal? Total
    {
      get
      {
        // Either figure missing makes the whole result null.
        if (Quantity == null || Spend == null) return null;
        // Compounds the two as percentage changes: Quantity 10 and Spend 5 give (110 × 105) / 100
        // − 100 = 115.5 − 100 = 15.5; Quantity −10 and Spend 10 give (90 × 110) / 100 − 100 = −1.
        // Decimal arithmetic keeps the fraction.
        return ((100 + Quantity) * (100 + Spend)) / 100 - 100;
      }
      // Assignments, for example during deserialization, are accepted and discarded.
      set { }
    }
    [DataMember]
    public String Name
    {
      get { return _name; }
      set { if (!ReferenceEquals(Name, value)) { _name = value; RaisePropertyChanged(ColumnNames.Name); } }
    }
    [DataMember]
    public List<CentreTypeGroupForecast> Children
    {
      get { return _children; }
      set { if (!ReferenceEquals(Children, value)) { _children = value; RaisePropertyChanged("Children"); } }
    }
    [DataMember]
    public Boolean IsExpanded
    {
      get { return _isExpanded; }
      set { if (!IsExpanded.Equals(value)) { _isExpanded = value; RaisePropertyChanged("IsExpanded"); } }
    }

    [DataMember]
    public List<CentreTypeGroupForecast> DataList
    {
      get { return _dataList; }
      set { if (!ReferenceEquals(DataList, value)) { _dataList = value; RaisePropertyChanged("DataList"); } }
    }

    [DataMember]
    public Boolean IsChanged
    {
      get { return _isChanged; }
      set { if (!IsChanged.Equals(value)) { _isChanged = value; RaisePropertyChanged("IsChanged"); } }
    }
    [DataMember]
    public Boolean IsReadOnly
    {
      // Always false, and the setter ignores any input.
      get { return false; }
      set { }
    }
    [DataMember]
    public Int32 DataIndex
    {
      get { return _dataIndex; }
      set { if (!DataIndex.Equals(value)) { _dataIndex = value; RaisePropertyChanged("DataIndex"); } }
    }
    [DataMember]
    public Int32 InflationStatusQuantity
    {
      get { return _inflationStatusQuantity; }
      set { if (!InflationStatusQuantity.Equals(value)) { _inflationStatusQuantity = value; RaisePropertyChanged("InflationStatusQuantity"); } }
    }
    /// <summary>
    /// Both inflation status fields start at 1 rather than 0.
    /// </summary>
    private Int32 _inflationStatusQuantity = 1;
    [DataMember]
    public Int32 InflationStatusSpend
    {
      get { return _inflationStatusSpend; }
      set { if (!InflationStatusSpend.Equals(value)) { _inflationStatusSpend = value; RaisePropertyChanged("InflationStatusSpend"); } }
    }
    private Int32 _inflationStatusSpend = 1;
    [DataMember]
    public CentreTypeGroupForecast Structure
    {
      get { return _structure; }
      set { if (!ReferenceEquals(Structure, value)) { _structure = value; RaisePropertyChanged("Structure"); } }
    }
    [DataMember]
    public CentreTypeGroupForecast Parent
    {
      get { return _parent; }
      set { if (!ReferenceEquals(Parent, value)) { _parent = value; RaisePropertyChanged("Parent"); } }
    }
    /// <summary>
    /// Structure and Parent refer to other forecast rows; their setters compare by reference, so
    /// reassigning the same object raises nothing.
    /// </summary>
    private CentreTypeGroupForecast _structure;
    private CentreTypeGroupForecast _parent;
    #endregion

  }
}
