/*
 * Carries one record made of a nullable long id, two int ids and a name as a data contract, and
 * reports edits to bound listeners through INotifyPropertyChanged. Each setter compares the
 * incoming value with the current one. It stores the value and calls RaisePropertyChanged only
 * when the two differ, so assigning the same value again raises nothing.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class AwardShiftServiceEntity : INotifyPropertyChanged
    {
         #region ColumnNames
        /// <summary>
        /// String constants kept beside the properties; nothing in this class reads them, so
        /// changing one alters no behaviour of the class itself.
        /// </summary>
        public static class ColumnNames
        {
            public const string AwardShiftId = "AwardShiftID";
            public const string AwardId = "AwardID";
            public const string ShiftId = "ShiftId";
            public const string ShiftName = "ShiftName";

        }
        #endregion

        #region Member Variables
        long? _awardShiftId;
        int _awardId;
        int _shiftId;
        string _shiftName;

        #endregion

        #region Properites

        [DataMember]
        public long? AwardShiftId
        {
            get
            {
                return _awardShiftId;
            }
            set
            {

                // Nullable Equals treats two nulls as equal and treats null against a value as
                // different, so clearing an id that is already null raises no event.
                if (!AwardShiftId.Equals(value))
                {
                    _awardShiftId = value;
                    RaisePropertyChanged("AwardShiftId");
                }
            }

        }

        [DataMember]
        public int AwardId
        {
            get
            {
                return _awardId;
            }
            set
            {

                if (!AwardId.Equals(value))
                {
                    _awardId = value;
                    RaisePropertyChanged("AwardId");
                }
            }

        }

        [DataMember]
        public int ShiftId
        {
            get
            {
                return _shiftId;
            }
            set
            {

                if (!ShiftId.Equals(value))
                {
                    _shiftId = value;
                    RaisePropertyChanged("ShiftId");
                }
            }

        }

        [DataMember]
        public string ShiftName
        {
            get
            {
                return _shiftName;
            }
            set
            {

                // Strings are compared by reference here, so an equal string held in a different
                // instance is still stored and still raises ShiftName.
                if (!object.ReferenceEquals(ShiftName, value))
                {
                    _shiftName = value;
                    RaisePropertyChanged("ShiftName");
                }
            }

        }
        #endregion


        #region INotifyPropertyChanged Members

        //Property Changed
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event for the given name only when at least one handler is attached; it is
        /// virtual so a subclass can hook every change.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
