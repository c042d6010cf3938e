/*
 * Holds one award as a serializable data contract with change notification: organisation, name,
 * legacy flag, fortnight start week, lists of shifts, overtime rules and pay levels, and deleted
 * and changed flags. Each setter compares the incoming value with the current one and raises
 * PropertyChanged only when they differ, so assigning an identical value stays silent. Unlike the
 * Record-based entities, this class implements INotifyPropertyChanged itself and builds no SQL
 * parameters.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract]
  public class AwardServiceEntity : INotifyPropertyChanged
  {
    #region Class Members

    /// <summary>
    /// Starts null; Nullable&lt;Int64&gt;.Equals handles null on both sides, so assigning null to a
    /// null id raises nothing.
    /// </summary>
    private Int64? _awardId = null;
    private Int32 _organisationId;
    private String _name;
    private Boolean _isLegacy;
    private Int32 _fortnightStartWeek;
    private List<AwardShiftServiceEntity> _shiftList;
    private List<AwardOvertimeRuleServiceEntity> _overtimeRuleList;
    private List<AwardPayLevel> _payLevelList;
    private Boolean _isDeleted;
    private Boolean _isChanged;

    #endregion

    #region Column Names

    /// <summary>
    /// ColumnNames.AwardId is "AwardID", which differs in case from the property name, and the
    /// AwardId setter raises the literal "AwardId" rather than this constant.
    /// </summary>
    public static class ColumnNames
    {
      public const String AwardId = "AwardID";
      public const String OrganisationId = "OrganisationID";
      public const String Name = "Name";
      public const String FortnightStartWeek = "FortnightStartWeek";
      public const String IsLegacy = "IsLegacy";
    }

    #endregion

    #region Properties

    [DataMember]
    public Int64? AwardId
    {
      get { return _awardId; }
      set { if (!AwardId.Equals(value)) { _awardId = value; RaisePropertyChanged("AwardId"); } }
    }
    [DataMember]
    public Int32 OrganisationId
    {
      get { return _organisationId; }
      set { if (!OrganisationId.Equals(value)) { _organisationId = value; RaisePropertyChanged("OrganisationId"); } }
    }
    [DataMember]
    public String Name
    {
      get { return _name; }
      // Strings are compared by reference, so an equal string held in a different instance still
      // replaces the field and raises Name.
      set { if (!ReferenceEquals(Name, value)) { _name = value; RaisePropertyChanged(ColumnNames.Name); } }
    }
    [DataMember]
    public Boolean IsLegacy
    {
      get { return _isLegacy; }
      set { if (!IsLegacy.Equals(value)) { _isLegacy = value; RaisePropertyChanged(ColumnNames.IsLegacy); } }
    }
    [DataMember]
    public Int32 FortnightStartWeek
    {
      get { return _fortnightStartWeek; }
      set { if (!FortnightStartWeek.Equals(value)) { _fortnightStartWeek = value; RaisePropertyChanged(ColumnNames.FortnightStartWeek); } }
    }
    /// <summary>
    /// Null until assigned, with no default list; replacing the list raises ShiftList, but adding
    /// or removing items in the existing list raises nothing.
    /// </summary>
    [DataMember]
    public List<AwardShiftServiceEntity> ShiftList
    {
      get { return _shiftList; }
      set { if (!ReferenceEquals(ShiftList, value)) { _shiftList = value; RaisePropertyChanged("ShiftList"); } }
    }
    [DataMember]
    public List<AwardOvertimeRuleServiceEntity> OvertimeRuleList
    {
      get { return _overtimeRuleList; }
      set { if (!ReferenceEquals(OvertimeRuleList, value)) { _overtimeRuleList = value; RaisePropertyChanged("OvertimeRuleList"); } }
    }
    [DataMember]
    public List<AwardPayLevel> PayLevelList
    {
      get { return _payLevelList; }
      set { if (!ReferenceEquals(PayLevelList, value)) { _payLevelList = value; RaisePropertyChanged("PayLevelList"); } }
    }
    [DataMember]
    public Boolean IsDeleted
    {
      get { return _isDeleted; }
      set { if (!IsDeleted.Equals(value)) { _isDeleted = value; RaisePropertyChanged("IsDeleted"); } }
    }
    [DataMember]
    public Boolean IsChanged
    {
      get { return _isChanged; }
      set { if (!IsChanged.Equals(value)) { _isChanged = value; RaisePropertyChanged("IsChanged"); } }
    }
    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void RaisePropertyChanged(string propertyName)
    {
      // Copying the handler to a local keeps the null check and the call on the same delegate even
      // if the last subscriber is removed on another thread in between.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion
  }
}
