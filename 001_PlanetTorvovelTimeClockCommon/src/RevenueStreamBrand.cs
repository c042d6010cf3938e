/*
 * Pairs a brand name with an organisation and a roster centre as a serializable record whose
 * SqlParameters sends the key, organisation, roster centre id and brand. RevenueStreamBrandId is
 * stored in the base RecordId. The class declares its own PropertyChanged event and
 * RaisePropertyChanged, and calls from its setters resolve to that declaration. IsChanged,
 * IsDeleted and RosterCentre are carried and serialized but are not among the parameters.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract]
  public class RevenueStreamBrand : Record
  {

    #region Column Names

    public static class ColumnNames
    {
      public const String RevenueStreamBrandId = "RevenueStreamBrandId";
      public const String OrganisationId = "OrganisationId";
      public const String RosterCentreId = "RosterCentreId";
      public const String Brand = "Brand";
      public const String RosterCentre = "RosterCentre";
    }

    #endregion

    #region Class Members

    private Int32 _organisationId;
    private Int32 _rosterCentreId;
    private String _rosterCentre;
    private String _brand;
    #endregion

    #region Methods

    public override SqlParameter[] SqlParameters()
    {
      return new System.Data.SqlClient.SqlParameter[] {
        Utilities.MakeInputOutputParameter(ColumnNames.RevenueStreamBrandId, NullableRecordId),
        Utilities.MakeInputParameter(ColumnNames.OrganisationId, OrganisationId),
        Utilities.MakeInputParameter(ColumnNames.RosterCentreId, RosterCentreId),
        Utilities.MakeInputParameter(ColumnNames.Brand, Brand)
      };
    }

    #endregion

    #region Properties

    [DataMember]
    public Int32 RevenueStreamBrandId
    {
      // Reads the base RecordId through Utilities.ToInt; the setter writes RecordId and raises on
      // every assignment, even when the value is unchanged.
      get { return Utilities.ToInt(RecordId); }
      set
      {
        RecordId = value;
        RaisePropertyChanged(ColumnNames.RevenueStreamBrandId);
      }
    }
    [DataMember]
    public Int32 OrganisationId
    {
      get { return _organisationId; }
      set { if (!OrganisationId.Equals(value)) { _organisationId = value; RaisePropertyChanged(ColumnNames.OrganisationId); } }
    }
    [DataMember]
    public Int32 RosterCentreId
    {
      get { return _rosterCentreId; }
      set { if (!RosterCentreId.Equals(value)) { _rosterCentreId = value; RaisePropertyChanged(ColumnNames.RosterCentreId); } }
    }
    [DataMember]
    public String RosterCentre
    {
      get { return _rosterCentre; }
      set { if (!ReferenceEquals(RosterCentre, value)) { _rosterCentre = value; RaisePropertyChanged(ColumnNames.RosterCentre); } }
    }
    [DataMember]
    public String Brand
    {
      get { return _brand; }
      set { if (!ReferenceEquals(Brand, value)) { _brand = value; RaisePropertyChanged(ColumnNames.Brand); } }
    }
    [DataMember]
    public Boolean IsChanged
    {
      get { return _isChanged; }
      // Raises through this class's own PropertyChanged, like the other setters here.
      set { if (!IsChanged.Equals(value)) { _isChanged = value; RaisePropertyChanged("IsChanged"); } }
    }
    private Boolean _isChanged;
    [DataMember]
    public Boolean IsDeleted
    {
      get { return _isDeleted; }
      // Unlike the other setters, IsDeleted updates the field without raising any notification, so
      // listeners are not told when it changes.
      set { if (!IsDeleted.Equals(value)) { _isDeleted = value; } }
    }
    private Boolean _isDeleted;


    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void RaisePropertyChanged(string propertyName)
    {
      // Copying the handler to a local keeps the null check and the call on the same delegate even
      // if subscribers change on another thread.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion
  }
}
