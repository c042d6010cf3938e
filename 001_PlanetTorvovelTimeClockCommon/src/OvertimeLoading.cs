/*
 * Represents one overtime loading row: a percentage tied to an overtime rule and an employee type,
 * with its key kept in the base Record's RecordId. Value setters raise a change notification only
 * on an actual change. SqlParameters turns the current state into the parameter set for a SQL
 * command.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract()]
  public class OvertimeLoading : Record
  {
    #region Fields
    private int _overtimeRuleId;
    private int _employeeTypeId;
    private double _loadingPercentage;
    #endregion

    #region Constructors
    public OvertimeLoading()
      : base()
    { }
    #endregion

    #region Properties
    [DataMember()]
    public int OvertimeLoadingId
    {
      // The key lives in RecordId, and the getter converts it with Utilities.ToInt. The setter
      // writes it back and raises the notification on every assignment, even an unchanged one.
      get { return Utilities.ToInt(RecordId); }
      set { RecordId = value; RaisePropertyChanged("OvertimeLoadingId"); }
    }
    [DataMember()]
    public int OvertimeRuleId
    {
      get { return _overtimeRuleId; }
      set
      {
        if (!OvertimeRuleId.Equals(value))
        {
          _overtimeRuleId = value;
          RaisePropertyChanged("OvertimeRuleId");
        }
      }
    }
    [DataMember()]
    public int EmployeeTypeId
    {
      get { return _employeeTypeId; }
      set
      {
        if (!EmployeeTypeId.Equals(value))
        {
          _employeeTypeId = value;
          RaisePropertyChanged("EmployeeTypeId");
        }
      }
    }
    [DataMember()]
    public double LoadingPercentage
    {
      get { return _loadingPercentage; }
      set
      {
        if (!LoadingPercentage.Equals(value))
        {
          _loadingPercentage = value;
          RaisePropertyChanged("LoadingPercentage");
        }
      }
    }
    #endregion

    public override SqlParameter[] SqlParameters()
    {
      // The key goes in as input-output from NullableRecordId, so the command can write a value
      // back into it; the other three are plain inputs.
      return new SqlParameter[] {
        Utilities.MakeInputOutputParameter<long?>("OvertimeLoadingID", NullableRecordId),
        Utilities.MakeInputParameter<int>("OvertimeRuleID", OvertimeRuleId),
        Utilities.MakeInputParameter<int>("EmployeeTypeID", EmployeeTypeId),
        Utilities.MakeInputParameter<double>("LoadingPercentage", LoadingPercentage)
      };
    }

    /// <summary>
    /// Strings that need to be exactly the same as the column name in the table for binding and attribute dependancy
    /// </summary>
    public static class ColumnNames
    {
      public const string OvertimeLoadingId = "OvertimeLoadingID";
      public const string OvertimeRuleId = "OvertimeRuleID";
      public const string EmployeeTypeId = "EmployeeTypeID";
      public const string LoadingPercentage = "LoadingPercentage";
    }

  }
}
