/*
 * Maps one PMS distribution channel row on top of the Record key: a PMS id, centre and sub-centre
 * ids, and a profile type and key. All three ids are nullable, so a row can leave any of them
 * unset. Every setter, the key's included, raises PropertyChanged only when the value actually
 * changes. SqlParameters sends the key as an input-output parameter from NullableRecordId and the
 * five other values as inputs, in the order PmsId, CentreId, SubCentreId, PmsProfileType,
 * PmsProfileKey. ColumnNames carries the same six names for reading rows.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    ///TH-44040-45107
    ///
    /// pMSDistributionChannel
    /// </summary>
    [DataContract]
    public class PMSDistributionChannel : Record
    {
        /// <summary>
        /// Null ids and profile strings are handed to MakeInputParameter unchanged; each parameter
        /// name here equals the matching ColumnNames constant.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
                        {
                            Utilities.MakeInputOutputParameter("PMSDistributionChannelId", NullableRecordId),
                            Utilities.MakeInputParameter("PmsId", PmsId),
                            Utilities.MakeInputParameter("CentreId", CentreId),
                            Utilities.MakeInputParameter("SubCentreId", SubCentreId),
                            Utilities.MakeInputParameter("PmsProfileType", PmsProfileType),
                            Utilities.MakeInputParameter("PmsProfileKey", PmsProfileKey)
                            
                       };
        }

        [DataMember]
        public int PMSDistributionChannelId
        {
            // Reads the key through Utilities.ToInt(RecordId) instead of the RecordId.ToInt() form
            // used by the other records. The setter compares the new id against this converted
            // value before it writes RecordId.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                if (PMSDistributionChannelId.Equals(value) == false)
                {
                    RecordId = value;
                    RaisePropertyChanged("PMSDistributionChannelId");
                }
            }
        }
        
        private int? _centreId;
        [DataMember]
        public int? CentreId
        {
            get { return _centreId; }
            set
            {
                // int?.Equals(value): null equals null and never equals a number, so setting 0
                // over null still stores 0 and raises.
                if (CentreId.Equals(value) == false)
                {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                }
            }
        }
        
        private int? _subCentreId;
        [DataMember]
        public int? SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (SubCentreId.Equals(value) == false)
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }
        
        
        private int? _pmsId;
        [DataMember]
        public int? PmsId
        {
            get { return _pmsId; }
            set
            {
                if (PmsId.Equals(value) == false)
                {
                    _pmsId = value;
                    RaisePropertyChanged("PmsId");
                }
            }
        }
        
        private string _pmsProfileType;
        [DataMember]
        public string PmsProfileType
        {
            get { return _pmsProfileType; }
            set
            {
                // String != compares text, so an equal string raises nothing.
                if (PmsProfileType != value)
                {
                    _pmsProfileType = value;
                    RaisePropertyChanged("PmsProfileType");
                }
            }
        }
        
        private string _pmsProfileKey;
        [DataMember]
        public string PmsProfileKey
        {
            get { return _pmsProfileKey; }
            set
            {
                if (PmsProfileKey != value)
                {
                    _pmsProfileKey = value;
                    RaisePropertyChanged("PmsProfileKey");
                }
            }
        }
        public static class ColumnNames
        {
            public const string PMSDistributionChannelId = "PMSDistributionChannelId";
            public const string CentreId = "CentreId";
            public const string SubCentreId = "SubCentreId";
            public const string PmsId = "PmsId";
            public const string PmsProfileType = "PmsProfileType";
            public const string PmsProfileKey = "PmsProfileKey";
        }
    }
}
