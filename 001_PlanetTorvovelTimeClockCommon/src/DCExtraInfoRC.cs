/*
 * Extends the extra info contract with an RC's id, name, display position and balance flag, plus a
 * list of per-centre entries. Every change is reported through the base class's
 * RaisePropertyChanged.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;


namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DCExtraInfoRC : DCExtraInfo
    {
        /// <summary>
        /// Hides the inherited ColumnNames, so inside this class ColumnNames yields only these four
        /// keys and the base keys need DCExtraInfo.ColumnNames. RCId maps to the key spelled RCID;
        /// ColumnExists ignores case, so either spelling matches there.
        /// </summary>
        public static class ColumnNames
        {
            public const string RCId = "RCID";
            public const string RCName = "RCName";
            public const string RCDisplayIndex = "RCDisplayIndex";
            public const string RCIsBalance = "RCIsBalance";
        }

        private int _rcId;
        [DataMember]
        public int RCId
        {
            get { return _rcId; }
            set
            {
                if (!RCId.Equals(value))
                {
                    _rcId = value;
                    RaisePropertyChanged("RCId");
                }
            }
        }

        private string _rcName;
        [DataMember]
        public string RCName
        {
            get { return _rcName; }
            set
            {
                // Compared by reference like the base class's Name, so an equal string in a new
                // instance still raises the event.
                if (!ReferenceEquals(RCName, value))
                {
                    _rcName = value;
                    RaisePropertyChanged("RCName");
                }
            }
        }

        private int _rcDisplayIndex;
        [DataMember]
        public int RCDisplayIndex
        {
            get { return _rcDisplayIndex; }
            set
            {
                if (!RCDisplayIndex.Equals(value))
                {
                    _rcDisplayIndex = value;
                    RaisePropertyChanged("RCDisplayIndex");
                }
            }
        }

        private bool _rcIsBalance;
        [DataMember]
        public bool RCIsBalance
        {
            get { return _rcIsBalance; }
            set
            {
                if (!RCIsBalance.Equals(value))
                {
                    _rcIsBalance = value;
                    RaisePropertyChanged("RCIsBalance");
                }
            }
        }

        private List<DCExtraInfoCentre> _dcExtraInfoCentres;
        [DataMember]
        public List<DCExtraInfoCentre> DCExtraInfoCentres
        {
            get { return _dcExtraInfoCentres; }
            set
            {
                // Only replacing the list with another instance raises the event; adding, removing
                // or editing items in the current list raises nothing. The field stays null until
                // a list is assigned or deserialized.
                if (!ReferenceEquals(DCExtraInfoCentres, value))
                {
                    _dcExtraInfoCentres = value;
                    RaisePropertyChanged("DCExtraInfoCentres");
                }
            }
        }
    }
}
