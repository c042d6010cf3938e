/*
 * Defines a serializable centre type record with a name, multiplier, display index and group id,
 * built on the shared Record base. The id is not held in a field of its own; it lives in the base
 * record id, and the int property converts to and from it. Every other property setter raises a
 * change notification only when the value differs. SqlParameters turns the record into command
 * parameters for a save.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract()]
    public class CentreType
         : Record
    {
        /// <summary>
        /// Only the id and the name become parameters; Multiplier, DisplayIndex and
        /// CentreTypeGroupId are not sent.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[] { 
            // Standard Version Spec
            Utilities.MakeInputOutputParameter("CentreTypeID", this.NullableRecordId),
            Utilities.MakeInputParameter("Name", this._name)
            };
        }


        #region Fields

        private string _name;
        private System.Nullable<short> _multiplier;
        private int? _displayIndex;
        private int? _centreTypeGroupId;

        #endregion

        public CentreType()
        {
        }

        /// <summary>
        /// Column name strings; CentreTypeId uses the same "CentreTypeID" spelling as the id
        /// parameter.
        /// </summary>
        public static class ColumnNames
        {
            public const string CentreTypeId = "CentreTypeID";
            public const string Name = "Name";
            public const string Multiplier = "Multiplier";
            public const string DisplayIndex = "DisplayIndex";
            public const string CentreTypeGroupId = "CentreTypeGroupId";
        }

        #region Properties
        [System.Runtime.Serialization.DataMember()]
        public int CentreTypeId
        {
            // The id is read from the base long RecordId and converted to int by Utilities.ToInt.
            get { return Utilities.ToInt(this.RecordId); }

            set
            {
                // The int widens to long without loss, and the notification fires even if the id
                // is unchanged.
                this.RecordId = (long)value;
                RaisePropertyChanged("CentreTypeId");
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public string Name
        {
            get { return _name; }
            set
            {
                // This compares references, so an equal string held in a different instance still
                // counts as a change and raises the event.
                if ((object.ReferenceEquals(Name, value) == false))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public System.Nullable<short> Multiplier
        {
            get { return _multiplier; }
            set
            {
                // Nullable Equals treats two nulls as equal, so setting null over null raises
                // nothing, while null to 2 does.
                if ((Multiplier.Equals(value) == false))
                {
                    _multiplier = value;
                    RaisePropertyChanged("Multiplier");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if ((DisplayIndex.Equals(value) == false))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int? CentreTypeGroupId
        {
            get { return _centreTypeGroupId; }
            set
            {
                if ((CentreTypeGroupId.Equals(value) == false))
                {
                    _centreTypeGroupId = value;
                    RaisePropertyChanged("CentreTypeGroupId");
                }
            }
        }
        #endregion


    }
}
