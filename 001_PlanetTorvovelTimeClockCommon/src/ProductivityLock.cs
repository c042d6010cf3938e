/*
 * Holds an IsLocked flag for one combination of site, centre, customer and date. It is keyed by
 * the base Record's RecordId, exposed as ProductivityLockId. Each setter raises PropertyChanged,
 * named by a ColumnNames constant, only when the value changes, and SqlParameters sends the key
 * plus all five values.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ProductivityLock : Record
    {
        /// <summary>
        /// These column names also name the property-change events for the five value properties,
        /// so renaming one here changes what listeners receive.
        /// </summary>
        public static class ColumnNames
        {
            public const string ProductivityLockId = "ProductivityLockID";
            public const string SiteId = "SiteId";
            public const string CentreId = "CentreId";
            public const string CustomerId = "CustomerId";
            public const string Date = "Date";
            public const string IsLocked = "IsLocked";
        }

        //instance variables
        private int _siteId;
        private int _centreId;
        private int _customerId;
        private System.DateTime _date;
        private bool _isLocked;
        
        public ProductivityLock()
        { 
        }

        [DataMember]
        public int ProductivityLockId
        {
            // Kept in RecordId and read through Utilities.ToInt. The setter raises on every
            // assignment, even when the same id is assigned again.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                RecordId = value;
                RaisePropertyChanged("ProductivityLockId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged(ColumnNames.SiteId);
                }
            }
        }

        [DataMember]
        public int CentreId
        {
            get { return _centreId; }
            set
            {
                if (!CentreId.Equals(value))
                {
                    _centreId = value;
                    RaisePropertyChanged(ColumnNames.CentreId);
                }
            }
        }

        [DataMember]
        public int CustomerId
        {
            get { return _customerId; }
            set
            {
                if (!CustomerId.Equals(value))
                {
                    _customerId = value;
                    RaisePropertyChanged(ColumnNames.CustomerId);
                }
            }
        }

        [DataMember]
        public System.DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime.Equals compares ticks only, so the same instant with a different Kind
                // counts as equal and raises nothing.
                if (!Date.Equals(value))
                {
                    _date = value;
                    RaisePropertyChanged(ColumnNames.Date);
                }
            }
        }

        [DataMember]
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                // Setting true twice raises once, while each toggle raises.
                if (!IsLocked.Equals(value))
                {
                    _isLocked = value;
                    RaisePropertyChanged(ColumnNames.IsLocked);
                }
            }
        }


        /// <summary>
        /// Builds six parameters in a fixed order, read through the properties. The key goes
        /// through MakeInputOutputParameter with NullableRecordId and the rest through
        /// MakeInputParameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
		       {
                   Utilities.MakeInputOutputParameter(ColumnNames.ProductivityLockId, NullableRecordId),   
                   Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId),         
                   Utilities.MakeInputParameter(ColumnNames.CentreId, CentreId),  
                   Utilities.MakeInputParameter(ColumnNames.CustomerId, CustomerId),  
                   Utilities.MakeInputParameter(ColumnNames.Date, Date),  
                   Utilities.MakeInputParameter(ColumnNames.IsLocked, IsLocked)                   
		       };
        }
    }
}
