/*
 * Holds one forecast row keyed by RCId, with its name, display order, a balance flag and the
 * DCForecastCentre rows beneath it, on top of what DCForecast already carries. Each setter
 * compares the new value with the current one and calls the inherited RaisePropertyChanged only
 * when they differ, so bound views refresh once per real change. ColumnNames supplies the strings
 * used for most of those notifications.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DCForecastRC : DCForecast
    {
        private int _rcId;
        [DataMember]
        public int RCId
        {
            get { return _rcId; }
            set
            {
                // int Equals compares by value, so setting 5 when RCId is already 5 raises
                // nothing.
                if (!RCId.Equals(value))
                {
                    _rcId = value;
                    // Listeners receive "RCId" here, while ColumnNames.RCId holds "RCID"; string
                    // comparison is case-sensitive by default, so code matching notification names
                    // against ColumnNames sees these as different.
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
                if ((RCName != value))
                {
                    _rcName = value;
                    RaisePropertyChanged(ColumnNames.RCName);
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
                    RaisePropertyChanged(ColumnNames.RCDisplayIndex);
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
                    RaisePropertyChanged(ColumnNames.RCIsBalance);
                }
            }
        }

        private List<DCForecastCentre> _dcForecastCentres;
        [DataMember]
        public List<DCForecastCentre> DCForecastCentres
        {
            get { return _dcForecastCentres; }
            set
            {
                // List has no == overload, so this is a reference comparison: assigning a new list
                // with the same items notifies, while adding to the current list raises nothing.
                if ((DCForecastCentres != value))
                {
                    _dcForecastCentres = value;
                    RaisePropertyChanged("DCForecastCentres");
                }
            }
        }

        public static class ColumnNames
        {
            public const string RCId = "RCID";
            public const string RCName = "RCName";
            public const string RCDisplayIndex = "RCDisplayIndex";
            public const string RCIsBalance = "RCIsBalance";
        }
    }
}
