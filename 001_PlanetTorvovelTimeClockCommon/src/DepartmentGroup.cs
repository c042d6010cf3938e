/*
 * Describes a department group, with its type, name, display order and legacy flag, as a
 * serializable record that SqlParameters can write out. Its key lives in the base record's
 * RecordId, and DepartmentGroupId reads and writes through that. The nested Values enum names
 * fixed group numbers.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract]
  public class DepartmentGroup : Record
  {

    #region Column Names

    public static class ColumnNames
    {
      public const String DepartmentGroupId = "DepartmentGroupID";
      /// <summary>
      /// Spelled with "Id" where the other key constants here use "ID"; the DepartmentTypeId setter
      /// raises this constant, which matches the property name exactly.
      /// </summary>
      public const String DepartmentTypeId = "DepartmentTypeId";
      public const String Name = "Name";
      public const String DisplayIndex = "DisplayIndex";
      public const String IsLegacy = "IsLegacy";
    }

    #endregion

    #region Enum

    /// <summary>
    /// Members carry explicit, non-contiguous numbers, so adding or reordering members does not
    /// shift the values of existing ones.
    /// </summary>
    public enum Values
    {
      RevenueCentre = 3,
      CostCentre = 4,
      BrandOwnerExpenses = 5,
      PropertyExpenses = 6,
      BusinessExpenses = 7,
      OtherIncomeExpenses = 9,
      LeaveAccrued = 10
    }

    #endregion

    #region Class Members

    private Int32 _departmentTypeId;
    private String _name;
    private Int32 _displayIndex;
    private Boolean _isLegacy;

    #endregion

    #region Methods

    public override SqlParameter[] SqlParameters()
    {
      // The key is taken from NullableRecordId rather than DepartmentGroupId and goes through
      // MakeInputOutputParameter; type, name, display index and legacy flag are plain input
      // parameters.
      return new System.Data.SqlClient.SqlParameter[] {
        Utilities.MakeInputOutputParameter(ColumnNames.DepartmentGroupId, NullableRecordId),
        Utilities.MakeInputParameter(ColumnNames.DepartmentTypeId, DepartmentTypeId),
        Utilities.MakeInputParameter(ColumnNames.Name, Name),
        Utilities.MakeInputParameter(ColumnNames.DisplayIndex, DisplayIndex),
        Utilities.MakeInputParameter(ColumnNames.IsLegacy, IsLegacy)
      };
    }

    #endregion

    #region Properties

    [DataMember]
    public Int32 DepartmentGroupId
    {
      // Converts the base RecordId with Utilities.ToInt; the setter writes RecordId and raises
      // DepartmentGroupId on every assignment, without comparing to the current value.
      get { return Utilities.ToInt(RecordId); }
      set
      {
        RecordId = value;
        RaisePropertyChanged("DepartmentGroupId");
      }
    }
    [DataMember]
    public Int32 DepartmentTypeId
    {
      get { return _departmentTypeId; }
      set { if (!DepartmentTypeId.Equals(value)) { _departmentTypeId = value; RaisePropertyChanged(ColumnNames.DepartmentTypeId); } }
    }
    [DataMember]
    public String Name
    {
      get { return _name; }
      set { if (!ReferenceEquals(Name, value)) { _name = value; RaisePropertyChanged(ColumnNames.Name); } }
    }
    [DataMember]
    public Int32 DisplayIndex
    {
      get { return _displayIndex; }
      set { if (!DisplayIndex.Equals(value)) { _displayIndex = value; RaisePropertyChanged(ColumnNames.DisplayIndex); } }
    }
    [DataMember]
    public Boolean IsLegacy
    {
      get { return _isLegacy; }
      set { if (!IsLegacy.Equals(value)) { _isLegacy = value; RaisePropertyChanged(ColumnNames.IsLegacy); } }
    }

    #endregion


  }
}
