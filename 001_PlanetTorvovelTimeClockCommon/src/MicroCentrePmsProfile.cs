/*
 * Links a micro centre to a Pms entry by profile type and key, as a serializable record with
 * change-notifying properties and a SqlParameters method for writing it out. Setters raise only
 * when the value changes, comparing numbers by value and strings by reference.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;


namespace Planet.Torvovel.TimeClock.Common
{
  [DataContract]
  public class MicroCentrePmsProfile : Record
  {
    #region Constructor

    public MicroCentrePmsProfile()
    {

    }

    #endregion

    #region Column Names

    public static class ColumnNames
    {
      public const String MicroCentrePmsProfileId = "MicroCentrePmsProfileId";
      public const String MicroCentreId = "MicroCentreId";
      public const String PmsId = "PmsId";
      public const String PmsProfileType = "PmsProfileType";
      public const String PmsProfileKey = "PmsProfileKey";
    }

    #endregion

    #region Properties

    /// <summary>
    /// Keeps its own field, separate from the base RecordId, and SqlParameters does not read it.
    /// </summary>
    [DataMember]
    public Int32 MicroCentrePmsProfileId
    {
      get { return _microCentrePmsProfileId; }
      set { if (!MicroCentrePmsProfileId.Equals(value)) { _microCentrePmsProfileId = value; RaisePropertyChanged("MicroCentrePmsProfileId"); } }
    }

    [DataMember]
    public Int32 MicroCentreId
    {
      get { return _microCentreId; }
      set { if (!MicroCentreId.Equals(value)) { _microCentreId = value; RaisePropertyChanged("MicroCentreId"); } }
    }

    [DataMember]
    public Int32 PmsId
    {
      get { return _pmsId; }
      set { if (!PmsId.Equals(value)) { _pmsId = value; RaisePropertyChanged("PmsId"); } }
    }

    [DataMember]
    public String PmsProfileType
    {
      get { return _pmsProfileType; }
      // Reference comparison: an equal string from another instance still replaces the field and
      // raises PmsProfileType; PmsProfileKey behaves the same way.
      set { if (!ReferenceEquals(PmsProfileType, value)) { _pmsProfileType = value; RaisePropertyChanged("PmsProfileType"); } }
    }

    [DataMember]
    public String PmsProfileKey
    {
      get { return _pmsProfileKey; }
      set { if (!ReferenceEquals(PmsProfileKey, value)) { _pmsProfileKey = value; RaisePropertyChanged("PmsProfileKey"); } }
    }

    #endregion

    #region Methods

    public override SqlParameter[] SqlParameters()
    {
      // The key parameter is filled from NullableRecordId under the MicroCentrePmsProfileId column
      // name, so setting the MicroCentrePmsProfileId property alone does not change the key that
      // is sent.
      return new System.Data.SqlClient.SqlParameter[] {
        Utilities.MakeInputOutputParameter(ColumnNames.MicroCentrePmsProfileId, NullableRecordId),
        Utilities.MakeInputParameter(ColumnNames.MicroCentreId, MicroCentreId),
        Utilities.MakeInputParameter(ColumnNames.PmsId, PmsId),
        Utilities.MakeInputParameter(ColumnNames.PmsProfileType, PmsProfileType),
        Utilities.MakeInputParameter(ColumnNames.PmsProfileKey, PmsProfileKey)
      };
    }

    #endregion

    #region ClassMembers
    int _microCentrePmsProfileId;
    int _microCentreId;
    int _pmsId;
    String _pmsProfileType;
    String _pmsProfileKey; 
    #endregion Class
  }
}
