/*
 * Describes a centre level and an SC level side by side, each with an id, a name, a display index
 * and a balance flag, and carries the DCForecastMC items beneath them, so nested forecast data can
 * cross a data-contract boundary as one object. The setters guard against redundant writes: ints
 * and flags compare by value, while names and the child list compare by reference. Only a real
 * difference stores the value and calls RaisePropertyChanged, which is inherited from DCForecast,
 * with the property name. After the empty constructor runs, the ids are zero, the flags are false,
 * and the names and the list are null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DCForecastSC : DCForecast
    {
        
        #region ColumnNames
        /// <summary>
        /// Eight column name constants matching the scalar properties; DCForecastMCs has no
        /// constant, and no code in this class looks any of them up.
        /// </summary>
        public static class ColumnNames
        {
            public const string CentreId = "CentreID";
            public const string CentreName = "CentreName";
            public const string CentreDisplayIndex = "CentreDisplayIndex";
            public const string CentreIsBalance = "CentreIsBalance";
            public const string SCId = "SCID";
            public const string SCName = "SCName";
            public const string SCDisplayIndex = "SCDisplayIndex";
            public const string SCIsBalance = "SCIsBalance";
            
        }
        #endregion

        #region Member Variables
        int _centreId;
        string _centreName;
        int _centreDisplayIndex;
        bool _centreIsBalance;
        int _scId;
        string _scName;
        int _scDisplayIndex;
        bool _scIsBalance;
        /// <summary>
        /// The constructor leaves this null, so code that walks DCForecastMCs must handle null
        /// until a list has been assigned.
        /// </summary>
        List<DCForecastMC> _dcForecastMCs;
        
        #endregion

        #region Constructor
        /// <summary>
        /// Does no work; a deserialized instance is created without calling it, so its values come
        /// only from the serialized members.
        /// </summary>
        public DCForecastSC() { }
        #endregion 

        #region Properites

        
            [DataMember]
            public int CentreId
            {
                get
                {
                    return _centreId;
                    }
                set
                {
                
                    // CentreId is compared by value: setting 12 when it is already 12 neither
                    // writes the field nor raises the event.
                    if (!CentreId.Equals(value))
                    {
                    _centreId = value;
                    RaisePropertyChanged("CentreId");
                    }
                }
                
            }
        
            [DataMember]
            public string CentreName
            {
                get
                {
                    return _centreName;
                    }
                set
                {
                
                    // CentreName is compared by reference, so an equal but separate string
                    // instance is written and announced, while the same instance is not.
                    if (!Object.ReferenceEquals(CentreName, value))
                    {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                    }
                }
                
            }
        
            [DataMember]
            public int CentreDisplayIndex
            {
                get
                {
                    return _centreDisplayIndex;
                    }
                set
                {
                
                    if (!CentreDisplayIndex.Equals(value))
                    {
                    _centreDisplayIndex = value;
                    RaisePropertyChanged("CentreDisplayIndex");
                    }
                }
                
            }
        
            [DataMember]
            public bool CentreIsBalance
            {
                get
                {
                    return _centreIsBalance;
                    }
                set
                {
                
                    // A bool has only two states, so this setter fires only when the flag flips,
                    // for instance from false to true.
                    if (!CentreIsBalance.Equals(value))
                    {
                    _centreIsBalance = value;
                    RaisePropertyChanged("CentreIsBalance");
                    }
                }
                
            }
        
            [DataMember]
            public int SCId
            {
                get
                {
                    return _scId;
                    }
                set
                {
                
                    if (!SCId.Equals(value))
                    {
                    _scId = value;
                    RaisePropertyChanged("SCId");
                    }
                }
                
            }
        
            [DataMember]
            public string SCName
            {
                get
                {
                    return _scName;
                    }
                set
                {
                
                    if (!Object.ReferenceEquals(SCName, value))
                    {
                    _scName = value;
                    RaisePropertyChanged("SCName");
                    }
                }
                
            }
        
            [DataMember]
            public int SCDisplayIndex
            {
                get
                {
                    return _scDisplayIndex;
                    }
                set
                {
                
                    if (!SCDisplayIndex.Equals(value))
                    {
                    _scDisplayIndex = value;
                    RaisePropertyChanged("SCDisplayIndex");
                    }
                }
                
            }
        
            [DataMember]
            public bool SCIsBalance
            {
                get
                {
                    return _scIsBalance;
                    }
                set
                {
                
                    if (!SCIsBalance.Equals(value))
                    {
                    _scIsBalance = value;
                    RaisePropertyChanged("SCIsBalance");
                    }
                }
                
            }
        
            /// <summary>
            /// Only the list reference is watched; editing the items of the held list changes the
            /// data without any PropertyChanged event.
            /// </summary>
            [DataMember]
            public List<DCForecastMC> DCForecastMCs
            {
                get
                {
                    return _dcForecastMCs;
                    }
                set
                {
                
                    // A new list object is stored and raised even when it holds the same items as
                    // the old one; reassigning the same object does nothing.
                    if (!Object.ReferenceEquals(DCForecastMCs, value))
                    {
                    _dcForecastMCs = value;
                    RaisePropertyChanged("DCForecastMCs");
                    }
                }
                
            }
        #endregion

    }
}
