/*
 * Holds two levels, RC and centre, each with an id, a name, a display index and a balance flag,
 * plus a list of DCExtraInfoSC children, so a tree of these objects can travel as one data
 * contract. Every setter stores the value and calls the inherited RaisePropertyChanged with its
 * own property name only when the value differs from the current one. Ints and flags compare with
 * Equals, while the strings and the list compare by reference. The parameterless constructor sets
 * nothing, so the ids start at zero, the flags at false, and the names and child list at null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class DCExtraInfoCentre : DCExtraInfo
    {
        
        #region ColumnNames
        /// <summary>
        /// Column name strings for the eight scalar properties; the child list has no entry, and
        /// this class never reads these constants.
        /// </summary>
        public static class ColumnNames
        {
            public const string RCId = "RCID";
            public const string RCName = "RCName";
            public const string RCDisplayIndex = "RCDisplayIndex";
            public const string RCIsBalance = "RCIsBalance";
            public const string CentreId = "CentreID";
            public const string CentreName = "CentreName";
            public const string CentreDisplayIndex = "CentreDisplayIndex";
            public const string CentreIsBalance = "CentreIsBalance";
            
        }
        #endregion

        #region Member Variables
        int _rcId;
        string _rcName;
        int _rcDisplayIndex;
        bool _rcIsBalance;
        int _centreId;
        string _centreName;
        int _centreDisplayIndex;
        bool _centreIsBalance;
        /// <summary>
        /// Stays null until DCExtraInfoSCs is assigned, because neither the field initialiser nor
        /// the constructor creates a list.
        /// </summary>
        List<DCExtraInfoSC> _dcExtraInfoSCs;
        
        #endregion

        #region Constructor
        /// <summary>
        /// Builds an empty instance; DataContractSerializer does not run constructors when it
        /// deserializes, so nothing placed here would apply to received objects.
        /// </summary>
        public DCExtraInfoCentre() { }
        #endregion 

        #region Properites

        
            [DataMember]
            public int RCId
            {
                get
                {
                    return _rcId;
                    }
                set
                {
                
                    // Equals on the int skips both the store and the event when the same id is set
                    // again; for example, assigning 7 twice raises RCId once.
                    if (!RCId.Equals(value))
                    {
                    _rcId = value;
                    RaisePropertyChanged("RCId");
                    }
                }
                
            }
        
            [DataMember]
            public string RCName
            {
                get
                {
                    return _rcName;
                    }
                set
                {
                
                    // This is a reference comparison, so a new string with the same text as RCName
                    // still counts as a change and raises the event.
                    if (!Object.ReferenceEquals(RCName, value))
                    {
                    _rcName = value;
                    RaisePropertyChanged("RCName");
                    }
                }
                
            }
        
            [DataMember]
            public int RCDisplayIndex
            {
                get
                {
                    return _rcDisplayIndex;
                    }
                set
                {
                
                    if (!RCDisplayIndex.Equals(value))
                    {
                    _rcDisplayIndex = value;
                    RaisePropertyChanged("RCDisplayIndex");
                    }
                }
                
            }
        
            [DataMember]
            public bool RCIsBalance
            {
                get
                {
                    return _rcIsBalance;
                    }
                set
                {
                
                    if (!RCIsBalance.Equals(value))
                    {
                    _rcIsBalance = value;
                    RaisePropertyChanged("RCIsBalance");
                    }
                }
                
            }
        
            [DataMember]
            public int CentreId
            {
                get
                {
                    return _centreId;
                    }
                set
                {
                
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
                
                    if (!CentreIsBalance.Equals(value))
                    {
                    _centreIsBalance = value;
                    RaisePropertyChanged("CentreIsBalance");
                    }
                }
                
            }
        
            /// <summary>
            /// Replacing the list raises DCExtraInfoSCs, but adding items to or removing them from
            /// the list already held raises nothing, because only the reference is watched.
            /// </summary>
            [DataMember]
            public List<DCExtraInfoSC> DCExtraInfoSCs
            {
                get
                {
                    return _dcExtraInfoSCs;
                    }
                set
                {
                
                    // Because references are compared, assigning the same list object again is
                    // ignored, while a different list with identical contents is stored and
                    // announced.
                    if (!Object.ReferenceEquals(DCExtraInfoSCs, value))
                    {
                    _dcExtraInfoSCs = value;
                    RaisePropertyChanged("DCExtraInfoSCs");
                    }
                }
                
            }
        #endregion

    }
}
