/*
 * Describes a room status row with a name, a legacy flag, a service id, a change flag and a list
 * of room types, and enumerates the known status values. The id lives in the base Record's
 * RecordId. SqlParameters sends the id as an input-output parameter together with Name and
 * IsLegacy, while ServiceId, IsChanged and RoomTypes are not among the parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContractAttribute()]
    public class RoomStatus : Record
    {
        public static class ColumnNames
        {
            public const string RoomStatusId = "RoomStatusId";

            public const string Name = "Name";

            public const string IsLegacy = "IsLegacy";

            public const string ServiceId = "ServiceId";
        }

        /// <summary>
        /// Explicit numbers keep each member's value fixed if members are reordered. Mixed = 100
        /// sits outside the run from 1 to 5, and no member is 0, so default(Values) matches none of
        /// them.
        /// </summary>
        public enum Values
        {
            Vacant = 1,
            Stay = 2,
            MidStay = 3,
            Checkout = 4,
            Blocked = 5,
            Mixed = 100
        }

        public override SqlParameter[] SqlParameters()
        {
            return new SqlParameter[]{
			Utilities.MakeInputOutputParameter("RoomStatusId", this.NullableRecordId)
			,Utilities.MakeInputParameter("Name", this.Name)
			,Utilities.MakeInputParameter("IsLegacy", this.IsLegacy)
			
			};

        }

        #region Properties

        /// <summary>
        /// Assigning the id always raises RoomStatusId, even for the current value, because there
        /// is no equality check.
        /// </summary>
        [DataMemberAttribute()]
        public int RoomStatusId
        {
            get { return Utilities.ToInt(this.RecordId); }
            set
            {
                this.RecordId = value;
                this.RaisePropertyChanged("RoomStatusId");
            }
        }

        private string _name;
        [DataMemberAttribute()]
        public string Name
        {
            get { return _name; }
            set
            {
                if (!object.ReferenceEquals(Name, value))
                {
                    _name = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// A plain bool compared by value; it is sent as the IsLegacy input parameter.
        /// </summary>
        private bool _isLegacy;
        [DataMemberAttribute()]
        public bool IsLegacy
        {
            get { return _isLegacy; }
            set
            {
                if (!IsLegacy.Equals(value))
                {
                    _isLegacy = value;
                    this.RaisePropertyChanged("IsLegacy");
                }
            }
        }

        private int _serviceId;
        [DataMemberAttribute()]
        public int ServiceId
        {
            get { return _serviceId; }
            set
            {
                if (!ServiceId.Equals(value))
                {
                    _serviceId = value;
                    this.RaisePropertyChanged("ServiceId");
                }
            }
        }

        /// <summary>
        /// No other setter here changes this flag; it changes only when a caller assigns it, and it
        /// is not sent in SqlParameters.
        /// </summary>
        private bool _isChanged;
        [DataMemberAttribute()]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        /// <summary>
        /// An auto-property with no change event, so replacing or editing the list notifies no
        /// listener; it is also not sent in SqlParameters.
        /// </summary>
        [DataMemberAttribute()]
        public List<RoomType> RoomTypes { get; set; }

        #endregion
    }
}
