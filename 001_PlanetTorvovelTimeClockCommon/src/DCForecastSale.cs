/*
 * Holds one row of a sales forecast as a serializable data contract that also raises change
 * notifications for data binding. A row sits at one of three levels (roster centre, centre or
 * sub-centre) and carries twelve numbered slots, each with a room count, rate, user total, start
 * date, end date and change flag. Name and DistributionChannelType are not stored: each read works
 * them out from which id is positive, with the deepest positive level winning, and from IsBalance.
 * Each stored property's setter compares the incoming value with the current one, and only on a
 * difference does it store the value and call RaisePropertyChanged. The nested ColumnNames class
 * supplies text keys for the data fields.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Serialized with DataContractSerializer rules, so only members marked DataMember travel. The
    /// PropertyChanged event is not marked, so subscribers are never part of the serialized form.
    /// On deserialization the setters run before any handler can be attached, so they store values
    /// without notifying anyone.
    /// </summary>
    [DataContract]
    public class DCForecastSale:INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for RosterCentreId. It is read by Name and DistributionChannelType only
        /// through that property, and only when CentreId and SubCentreId are not positive.
        /// </summary>
        private int _rosterCentreId;
        /// <summary>
        /// Display label chosen by level. Because it is a DataMember, the computed text is written
        /// out on serialization, but reading it back has no effect because the setter discards the
        /// value.
        /// </summary>
        [DataMember]
        public string Name
        {
            // Checks the levels from deepest to shallowest, and the first level whose id is
            // greater than zero decides. Zero and negative ids both count as absent.
            get
            {
                // The sub-centre wins even when CentreId and RosterCentreId are also set. For
                // example, SubCentreId 4 with CentreId 2 yields the sub-centre label.
                if (SubCentreId > 0)
                {
                    // The "-- " prefix marks the row as nested under its centre. With
                    // SubCentreName "North" this gives "-- North". A null name gives just "-- ",
                    // because string.Format renders null as empty.
                    return string.Format("-- {0}", SubCentreName);
                }
                else if (CentreId > 0)
                {
                    // Reached only when SubCentreId is zero or negative. This returns CentreName
                    // as is, which may be null.
                    return CentreName;
                }
                else
                {
                    // Fallback for every other case, including a fresh instance with all ids at
                    // zero. In that case the result is RosterCentreName, which is null until it is
                    // set.
                    return RosterCentreName;
                }
            }
            // Assignments are ignored. The value is always recomputed from the ids on the next
            // read, which is why a deserialized Name cannot override the ids.
            set
            {
                
            }
        }
        /// <summary>
        /// Classifies the row into one of seven enum members from the same level precedence as
        /// Name, with IsBalance selecting the balance variant at each level. Like Name, it is
        /// serialized but its setter discards incoming values.
        /// </summary>
        [DataMember]
        public Enums.DistributionChannelType DistributionChannelType
        {
            // A change to any id or to IsBalance changes this result. Those setters raise
            // notifications only under their own names, so a bound view of this property is not
            // refreshed by them.
            get
            {
                // Precedence is SubCentreId, then CentreId, then RosterCentreId. For example,
                // SubCentreId 0, CentreId 5 and IsBalance true give CompanyAgentBalance.
                if (SubCentreId > 0)
                {
                    // IsBalance only picks between the two members of the level already chosen. It
                    // never moves the row to another level.
                    if (IsBalance)
                    {
                        return Enums.DistributionChannelType.DivisionBalance;
                    }
                    return Enums.DistributionChannelType.Division;
                }
                else if (CentreId > 0)
                {
                    if (IsBalance)
                    {
                        return Enums.DistributionChannelType.CompanyAgentBalance;
                    }
                    return Enums.DistributionChannelType.CompanyAgent;
                }
                else if (RosterCentreId > 0)
                {
                    // The roster-centre level applies only when both deeper ids are zero or
                    // negative.
                    if (IsBalance)
                    {
                        return Enums.DistributionChannelType.DistributionChannelBalance;
                    }
                    return Enums.DistributionChannelType.DistributionChannel; 
                }
                // Returned when no id is positive, whatever IsBalance holds. A fresh instance
                // therefore classifies as PnL.
                return Enums.DistributionChannelType.PnL;

            }
            // Discards the value for the same reason as the Name setter.
            set
            {
                
            }
        }
        /// <summary>
        /// Top-level id, and the last one consulted by Name and DistributionChannelType. Zero and
        /// negatives make those getters fall through to their final branch.
        /// </summary>
        [DataMember]
        public int RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                // The setter compares against the current value so that assigning the same id
                // again raises no event.
                if (!(RosterCentreId.Equals(value)))
                {
                    _rosterCentreId = value;
                    // The property name is passed as a literal, so renaming the property means
                    // updating this string too, or listeners will watch a name that no longer
                    // exists.
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }
        /// <summary>
        /// Backing store for the top-level label, used by Name only when neither deeper id is
        /// positive.
        /// </summary>
        private string _rosterCentreName;
        [DataMember]
        public string RosterCentreName
        {
            get { return _rosterCentreName; }
            set
            {
                // Strings are compared by reference, not by content. A different string instance
                // with the same text is stored and raises an event, while reassigning the very
                // same instance raises nothing.
                if (!(ReferenceEquals(RosterCentreName, value)))
                {
                    _rosterCentreName = value;
                    RaisePropertyChanged("RosterCentreName");
                }
            }
        }
        private int _rosterCentreDisplayIndex;
        /// <summary>
        /// Stored and serialized like the other fields. No member of this class reads it, so any
        /// ordering based on it happens elsewhere.
        /// </summary>
        [DataMember]
        public int RosterCentreDisplayIndex
        {
            get { return _rosterCentreDisplayIndex; }
            set
            {
                // Same guard as the ids: an equal int is neither stored nor announced.
                if (!(RosterCentreDisplayIndex.Equals(value)))
                {
                    _rosterCentreDisplayIndex = value;
                    RaisePropertyChanged("RosterCentreDisplayIndex");
                }
            }
        }
        private int _centreId;
        /// <summary>
        /// Middle-level id. It makes Name return CentreName and puts DistributionChannelType on the
        /// CompanyAgent pair, but only while SubCentreId is not positive.
        /// </summary>
        [DataMember]
        public int CentreId
        {
            get { return _centreId; }
            set
            {
                if (!(CentreId.Equals(value)))
                {
                    _centreId = value;
                    // Only "CentreId" is announced. Name and DistributionChannelType, which read
                    // this id, get no notification of their own.
                    RaisePropertyChanged("CentreId");
                }
            }
        }
        /// <summary>
        /// Backing store for the middle-level label returned by Name.
        /// </summary>
        private string _centreName;
        [DataMember]
        public string CentreName
        {
            get { return _centreName; }
            set
            {
                // Uses the same reference comparison as RosterCentreName, so equal text held in a
                // different instance still counts as a change.
                if (!(ReferenceEquals(CentreName, value)))
                {
                    _centreName = value;
                    RaisePropertyChanged("CentreName");
                }
            }
        }
        /// <summary>
        /// Backing store for the middle-level display index. Like the other display indexes,
        /// nothing in this class reads it.
        /// </summary>
        private int _centreDisplayIndex;
        [DataMember]
        public int CentreDisplayIndex
        {
            get { return _centreDisplayIndex; }
            set
            {
                if (!(CentreDisplayIndex.Equals(value)))
                {
                    _centreDisplayIndex = value;
                    RaisePropertyChanged("CentreDisplayIndex");
                }
            }
        }
        private int _subCentreId;
        /// <summary>
        /// Deepest-level id. Any positive value makes Name and DistributionChannelType ignore
        /// CentreId and RosterCentreId entirely.
        /// </summary>
        [DataMember]
        public int SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!(SubCentreId.Equals(value)))
                {
                    _subCentreId = value;
                    // Only "SubCentreId" is raised, even though this is the setter most likely to
                    // change Name and DistributionChannelType.
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }
        /// <summary>
        /// Backing store for the text that Name prefixes with "-- " when SubCentreId is positive.
        /// </summary>
        private string _subCentreName;
        [DataMember]
        public string SubCentreName
        {
            get { return _subCentreName; }
            set
            {
                // Uses reference comparison like the other name setters.
                if (!(ReferenceEquals(SubCentreName, value)))
                {
                    _subCentreName = value;
                    RaisePropertyChanged("SubCentreName");
                }
            }
        }
        /// <summary>
        /// Backing store for the deepest-level display index, serialized but not read here.
        /// </summary>
        private int _subCentreDisplayIndex;
        [DataMember]
        public int SubCentreDisplayIndex
        {
            get { return _subCentreDisplayIndex; }
            set
            {
                if (!(SubCentreDisplayIndex.Equals(value)))
                {
                    _subCentreDisplayIndex = value;
                    RaisePropertyChanged("SubCentreDisplayIndex");
                }
            }
        }
        private bool _isBalance;
        /// <summary>
        /// Picks the balance member within whichever level DistributionChannelType selects. It has
        /// no effect on the result when no id is positive.
        /// </summary>
        [DataMember]
        public bool IsBalance
        {
            get { return _isBalance; }
            set
            {
                // Bool equality here means only a true/false flip stores the value and raises an
                // event.
                if (!(IsBalance.Equals(value)))
                {
                    _isBalance = value;
                    RaisePropertyChanged("IsBalance");
                }
            }
        }
        /// <summary>
        /// First of twelve numbered slots. Each slot has six members with the same
        /// get/compare/set/notify shape, and no slot reads or writes another.
        /// </summary>
        private decimal _nbrRoom1;
        [DataMember]
        public decimal NbrRoom1
        {
            get { return _nbrRoom1; }
            set
            {
                // decimal.Equals compares numeric value and ignores scale. For example, with the
                // field holding 1.0m, assigning 1.00m counts as no change, so 1.0m is kept and no
                // event fires.
                if (!(NbrRoom1.Equals(value)))
                {
                    _nbrRoom1 = value;
                    RaisePropertyChanged("NbrRoom1");
                }
            }
        }
        /// <summary>
        /// Stored independently of NbrRoom1 and UserTotal1. Nothing in this class multiplies or
        /// otherwise combines them.
        /// </summary>
        private decimal _rate1;
        [DataMember]
        public decimal Rate1
        {
            get { return _rate1; }
            set
            {
                if (!(Rate1.Equals(value)))
                {
                    _rate1 = value;
                    RaisePropertyChanged("Rate1");
                }
            }
        }
        /// <summary>
        /// Not derived from NbrRoom1 or Rate1. Whatever is assigned is kept as is, and negative
        /// values are accepted.
        /// </summary>
        private decimal _userTotal1;
        [DataMember]
        public decimal UserTotal1
        {
            get { return _userTotal1; }
            set
            {
                if (!(UserTotal1.Equals(value)))
                {
                    _userTotal1 = value;
                    RaisePropertyChanged("UserTotal1");
                }
            }
        }
        /// <summary>
        /// Defaults to DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _startDate1;
        [DataMember]
        public DateTime StartDate1
        {
            get { return _startDate1; }
            set
            {
                // DateTime.Equals compares only ticks. A value that differs from the current one
                // only in Kind (local, UTC or unspecified) is treated as unchanged and is not
                // stored.
                if (!(StartDate1.Equals(value)))
                {
                    _startDate1 = value;
                    RaisePropertyChanged("StartDate1");
                }
            }
        }
        /// <summary>
        /// Nothing checks EndDate1 against StartDate1, so an end before the start is accepted.
        /// </summary>
        private DateTime _endDate1;
        [DataMember]
        public DateTime EndDate1
        {
            get { return _endDate1; }
            set
            {
                if (!(EndDate1.Equals(value)))
                {
                    _endDate1 = value;
                    RaisePropertyChanged("EndDate1");
                }
            }
        }
        /// <summary>
        /// Set only by callers. Assigning NbrRoom1, Rate1, UserTotal1 or the dates does not turn it
        /// on, and it has no ColumnNames key, unlike the slot's other five fields.
        /// </summary>
        private bool _isChanged1;
        [DataMember]
        public bool IsChanged1
        {
            get { return _isChanged1; }
            set
            {
                if (!(IsChanged1.Equals(value)))
                {
                    _isChanged1 = value;
                    RaisePropertyChanged("IsChanged1");
                }
            }
        }
        /// <summary>
        /// Second slot. It repeats the slot 1 rules: value-based decimal comparison, tick-based
        /// date comparison and a caller-managed change flag.
        /// </summary>
        private decimal _nbrRoom2;
        [DataMember]
        public decimal NbrRoom2
        {
            get { return _nbrRoom2; }
            set
            {
                // As in slot 1, an equal value with a different scale (for example 2.50m replacing
                // 2.5m) is dropped without an event.
                if (!(NbrRoom2.Equals(value)))
                {
                    _nbrRoom2 = value;
                    RaisePropertyChanged("NbrRoom2");
                }
            }
        }
        private decimal _rate2;
        [DataMember]
        public decimal Rate2
        {
            get { return _rate2; }
            set
            {
                if (!(Rate2.Equals(value)))
                {
                    _rate2 = value;
                    RaisePropertyChanged("Rate2");
                }
            }
        }
        private decimal _userTotal2;
        [DataMember]
        public decimal UserTotal2
        {
            get { return _userTotal2; }
            set
            {
                if (!(UserTotal2.Equals(value)))
                {
                    _userTotal2 = value;
                    RaisePropertyChanged("UserTotal2");
                }
            }
        }
        private DateTime _startDate2;
        [DataMember]
        public DateTime StartDate2
        {
            get { return _startDate2; }
            set
            {
                if (!(StartDate2.Equals(value)))
                {
                    _startDate2 = value;
                    RaisePropertyChanged("StartDate2");
                }
            }
        }
        private DateTime _endDate2;
        [DataMember]
        public DateTime EndDate2
        {
            get { return _endDate2; }
            set
            {
                if (!(EndDate2.Equals(value)))
                {
                    _endDate2 = value;
                    RaisePropertyChanged("EndDate2");
                }
            }
        }
        /// <summary>
        /// Not touched by any of slot 2's other setters, so callers must raise it themselves when
        /// they want the slot marked as changed.
        /// </summary>
        private bool _isChanged2;
        [DataMember]
        public bool IsChanged2
        {
            get { return _isChanged2; }
            set
            {
                if (!(IsChanged2.Equals(value)))
                {
                    _isChanged2 = value;
                    RaisePropertyChanged("IsChanged2");
                }
            }
        }
        /// <summary>
        /// Third slot, with members and comparison rules identical to slot 1.
        /// </summary>
        private decimal _nbrRoom3;
        [DataMember]
        public decimal NbrRoom3
        {
            get { return _nbrRoom3; }
            set
            {
                if (!(NbrRoom3.Equals(value)))
                {
                    _nbrRoom3 = value;
                    RaisePropertyChanged("NbrRoom3");
                }
            }
        }
        private decimal _rate3;
        [DataMember]
        public decimal Rate3
        {
            get { return _rate3; }
            set
            {
                if (!(Rate3.Equals(value)))
                {
                    _rate3 = value;
                    RaisePropertyChanged("Rate3");
                }
            }
        }
        private decimal _userTotal3;
        [DataMember]
        public decimal UserTotal3
        {
            get { return _userTotal3; }
            set
            {
                if (!(UserTotal3.Equals(value)))
                {
                    _userTotal3 = value;
                    RaisePropertyChanged("UserTotal3");
                }
            }
        }
        private DateTime _startDate3;
        [DataMember]
        public DateTime StartDate3
        {
            get { return _startDate3; }
            set
            {
                if (!(StartDate3.Equals(value)))
                {
                    _startDate3 = value;
                    RaisePropertyChanged("StartDate3");
                }
            }
        }
        private DateTime _endDate3;
        [DataMember]
        public DateTime EndDate3
        {
            get { return _endDate3; }
            set
            {
                if (!(EndDate3.Equals(value)))
                {
                    _endDate3 = value;
                    RaisePropertyChanged("EndDate3");
                }
            }
        }
        private bool _isChanged3;
        [DataMember]
        public bool IsChanged3
        {
            get { return _isChanged3; }
            set
            {
                if (!(IsChanged3.Equals(value)))
                {
                    _isChanged3 = value;
                    RaisePropertyChanged("IsChanged3");
                }
            }
        }
        /// <summary>
        /// Fourth slot. Its change notifications carry names ending in 4, so a listener must match
        /// the exact numbered string.
        /// </summary>
        private decimal _nbrRoom4;
        [DataMember]
        public decimal NbrRoom4
        {
            get { return _nbrRoom4; }
            set
            {
                if (!(NbrRoom4.Equals(value)))
                {
                    _nbrRoom4 = value;
                    RaisePropertyChanged("NbrRoom4");
                }
            }
        }
        private decimal _rate4;
        [DataMember]
        public decimal Rate4
        {
            get { return _rate4; }
            set
            {
                if (!(Rate4.Equals(value)))
                {
                    _rate4 = value;
                    RaisePropertyChanged("Rate4");
                }
            }
        }
        private decimal _userTotal4;
        [DataMember]
        public decimal UserTotal4
        {
            get { return _userTotal4; }
            set
            {
                if (!(UserTotal4.Equals(value)))
                {
                    _userTotal4 = value;
                    RaisePropertyChanged("UserTotal4");
                }
            }
        }
        private DateTime _startDate4;
        [DataMember]
        public DateTime StartDate4
        {
            get { return _startDate4; }
            set
            {
                if (!(StartDate4.Equals(value)))
                {
                    _startDate4 = value;
                    RaisePropertyChanged("StartDate4");
                }
            }
        }
        private DateTime _endDate4;
        [DataMember]
        public DateTime EndDate4
        {
            get { return _endDate4; }
            set
            {
                if (!(EndDate4.Equals(value)))
                {
                    _endDate4 = value;
                    RaisePropertyChanged("EndDate4");
                }
            }
        }
        private bool _isChanged4;
        [DataMember]
        public bool IsChanged4
        {
            get { return _isChanged4; }
            set
            {
                if (!(IsChanged4.Equals(value)))
                {
                    _isChanged4 = value;
                    RaisePropertyChanged("IsChanged4");
                }
            }
        }
        /// <summary>
        /// Fifth slot. Its fields are independent of slots 4 and 6, and nothing requires the slots'
        /// date ranges to be contiguous or ordered.
        /// </summary>
        private decimal _nbrRoom5;
        [DataMember]
        public decimal NbrRoom5
        {
            get { return _nbrRoom5; }
            set
            {
                if (!(NbrRoom5.Equals(value)))
                {
                    _nbrRoom5 = value;
                    RaisePropertyChanged("NbrRoom5");
                }
            }
        }
        private decimal _rate5;
        [DataMember]
        public decimal Rate5
        {
            get { return _rate5; }
            set
            {
                if (!(Rate5.Equals(value)))
                {
                    _rate5 = value;
                    RaisePropertyChanged("Rate5");
                }
            }
        }
        private decimal _userTotal5;
        [DataMember]
        public decimal UserTotal5
        {
            get { return _userTotal5; }
            set
            {
                if (!(UserTotal5.Equals(value)))
                {
                    _userTotal5 = value;
                    RaisePropertyChanged("UserTotal5");
                }
            }
        }
        private DateTime _startDate5;
        [DataMember]
        public DateTime StartDate5
        {
            get { return _startDate5; }
            set
            {
                if (!(StartDate5.Equals(value)))
                {
                    _startDate5 = value;
                    RaisePropertyChanged("StartDate5");
                }
            }
        }
        private DateTime _endDate5;
        [DataMember]
        public DateTime EndDate5
        {
            get { return _endDate5; }
            set
            {
                if (!(EndDate5.Equals(value)))
                {
                    _endDate5 = value;
                    RaisePropertyChanged("EndDate5");
                }
            }
        }
        private bool _isChanged5;
        [DataMember]
        public bool IsChanged5
        {
            get { return _isChanged5; }
            set
            {
                if (!(IsChanged5.Equals(value)))
                {
                    _isChanged5 = value;
                    RaisePropertyChanged("IsChanged5");
                }
            }
        }
        /// <summary>
        /// Sixth slot. A fresh instance holds zero for the decimals, DateTime.MinValue for the
        /// dates and false for the flag.
        /// </summary>
        private decimal _nbrRoom6;
        [DataMember]
        public decimal NbrRoom6
        {
            get { return _nbrRoom6; }
            set
            {
                if (!(NbrRoom6.Equals(value)))
                {
                    _nbrRoom6 = value;
                    RaisePropertyChanged("NbrRoom6");
                }
            }
        }
        private decimal _rate6;
        [DataMember]
        public decimal Rate6
        {
            get { return _rate6; }
            set
            {
                if (!(Rate6.Equals(value)))
                {
                    _rate6 = value;
                    RaisePropertyChanged("Rate6");
                }
            }
        }
        private decimal _userTotal6;
        [DataMember]
        public decimal UserTotal6
        {
            get { return _userTotal6; }
            set
            {
                if (!(UserTotal6.Equals(value)))
                {
                    _userTotal6 = value;
                    RaisePropertyChanged("UserTotal6");
                }
            }
        }
        private DateTime _startDate6;
        [DataMember]
        public DateTime StartDate6
        {
            get { return _startDate6; }
            set
            {
                if (!(StartDate6.Equals(value)))
                {
                    _startDate6 = value;
                    RaisePropertyChanged("StartDate6");
                }
            }
        }
        private DateTime _endDate6;
        [DataMember]
        public DateTime EndDate6
        {
            get { return _endDate6; }
            set
            {
                if (!(EndDate6.Equals(value)))
                {
                    _endDate6 = value;
                    RaisePropertyChanged("EndDate6");
                }
            }
        }
        private bool _isChanged6;
        [DataMember]
        public bool IsChanged6
        {
            get { return _isChanged6; }
            set
            {
                if (!(IsChanged6.Equals(value)))
                {
                    _isChanged6 = value;
                    RaisePropertyChanged("IsChanged6");
                }
            }
        }
        /// <summary>
        /// Seventh slot, with the same six-member pattern as the others.
        /// </summary>
        private decimal _nbrRoom7;
        [DataMember]
        public decimal NbrRoom7
        {
            get { return _nbrRoom7; }
            set
            {
                if (!(NbrRoom7.Equals(value)))
                {
                    _nbrRoom7 = value;
                    RaisePropertyChanged("NbrRoom7");
                }
            }
        }
        private decimal _rate7;
        [DataMember]
        public decimal Rate7
        {
            get { return _rate7; }
            set
            {
                if (!(Rate7.Equals(value)))
                {
                    _rate7 = value;
                    RaisePropertyChanged("Rate7");
                }
            }
        }
        private decimal _userTotal7;
        [DataMember]
        public decimal UserTotal7
        {
            get { return _userTotal7; }
            set
            {
                if (!(UserTotal7.Equals(value)))
                {
                    _userTotal7 = value;
                    RaisePropertyChanged("UserTotal7");
                }
            }
        }
        private DateTime _startDate7;
        [DataMember]
        public DateTime StartDate7
        {
            get { return _startDate7; }
            set
            {
                if (!(StartDate7.Equals(value)))
                {
                    _startDate7 = value;
                    RaisePropertyChanged("StartDate7");
                }
            }
        }
        private DateTime _endDate7;
        [DataMember]
        public DateTime EndDate7
        {
            get { return _endDate7; }
            set
            {
                if (!(EndDate7.Equals(value)))
                {
                    _endDate7 = value;
                    RaisePropertyChanged("EndDate7");
                }
            }
        }
        private bool _isChanged7;
        [DataMember]
        public bool IsChanged7
        {
            get { return _isChanged7; }
            set
            {
                if (!(IsChanged7.Equals(value)))
                {
                    _isChanged7 = value;
                    RaisePropertyChanged("IsChanged7");
                }
            }
        }
        /// <summary>
        /// Eighth slot. Its setters raise names such as "NbrRoom8" and "IsChanged8" when a value
        /// differs.
        /// </summary>
        private decimal _nbrRoom8;
        [DataMember]
        public decimal NbrRoom8
        {
            get { return _nbrRoom8; }
            set
            {
                if (!(NbrRoom8.Equals(value)))
                {
                    _nbrRoom8 = value;
                    RaisePropertyChanged("NbrRoom8");
                }
            }
        }
        private decimal _rate8;
        [DataMember]
        public decimal Rate8
        {
            get { return _rate8; }
            set
            {
                if (!(Rate8.Equals(value)))
                {
                    _rate8 = value;
                    RaisePropertyChanged("Rate8");
                }
            }
        }
        private decimal _userTotal8;
        [DataMember]
        public decimal UserTotal8
        {
            get { return _userTotal8; }
            set
            {
                if (!(UserTotal8.Equals(value)))
                {
                    _userTotal8 = value;
                    RaisePropertyChanged("UserTotal8");
                }
            }
        }
        private DateTime _startDate8;
        [DataMember]
        public DateTime StartDate8
        {
            get { return _startDate8; }
            set
            {
                if (!(StartDate8.Equals(value)))
                {
                    _startDate8 = value;
                    RaisePropertyChanged("StartDate8");
                }
            }
        }
        private DateTime _endDate8;
        [DataMember]
        public DateTime EndDate8
        {
            get { return _endDate8; }
            set
            {
                if (!(EndDate8.Equals(value)))
                {
                    _endDate8 = value;
                    RaisePropertyChanged("EndDate8");
                }
            }
        }
        private bool _isChanged8;
        [DataMember]
        public bool IsChanged8
        {
            get { return _isChanged8; }
            set
            {
                if (!(IsChanged8.Equals(value)))
                {
                    _isChanged8 = value;
                    RaisePropertyChanged("IsChanged8");
                }
            }
        }
        /// <summary>
        /// Ninth slot. Like every slot, it relies on the caller to keep StartDate9 and EndDate9
        /// consistent.
        /// </summary>
        private decimal _nbrRoom9;
        [DataMember]
        public decimal NbrRoom9
        {
            get { return _nbrRoom9; }
            set
            {
                if (!(NbrRoom9.Equals(value)))
                {
                    _nbrRoom9 = value;
                    RaisePropertyChanged("NbrRoom9");
                }
            }
        }
        private decimal _rate9;
        [DataMember]
        public decimal Rate9
        {
            get { return _rate9; }
            set
            {
                if (!(Rate9.Equals(value)))
                {
                    _rate9 = value;
                    RaisePropertyChanged("Rate9");
                }
            }
        }
        private decimal _userTotal9;
        [DataMember]
        public decimal UserTotal9
        {
            get { return _userTotal9; }
            set
            {
                if (!(UserTotal9.Equals(value)))
                {
                    _userTotal9 = value;
                    RaisePropertyChanged("UserTotal9");
                }
            }
        }
        private DateTime _startDate9;
        [DataMember]
        public DateTime StartDate9
        {
            get { return _startDate9; }
            set
            {
                if (!(StartDate9.Equals(value)))
                {
                    _startDate9 = value;
                    RaisePropertyChanged("StartDate9");
                }
            }
        }
        private DateTime _endDate9;
        [DataMember]
        public DateTime EndDate9
        {
            get { return _endDate9; }
            set
            {
                if (!(EndDate9.Equals(value)))
                {
                    _endDate9 = value;
                    RaisePropertyChanged("EndDate9");
                }
            }
        }
        private bool _isChanged9;
        [DataMember]
        public bool IsChanged9
        {
            get { return _isChanged9; }
            set
            {
                if (!(IsChanged9.Equals(value)))
                {
                    _isChanged9 = value;
                    RaisePropertyChanged("IsChanged9");
                }
            }
        }
        /// <summary>
        /// Tenth slot. Two-digit suffixes are used from here on, both in property names and in
        /// ColumnNames keys.
        /// </summary>
        private decimal _nbrRoom10;
        [DataMember]
        public decimal NbrRoom10
        {
            get { return _nbrRoom10; }
            set
            {
                if (!(NbrRoom10.Equals(value)))
                {
                    _nbrRoom10 = value;
                    RaisePropertyChanged("NbrRoom10");
                }
            }
        }
        private decimal _rate10;
        [DataMember]
        public decimal Rate10
        {
            get { return _rate10; }
            set
            {
                if (!(Rate10.Equals(value)))
                {
                    _rate10 = value;
                    RaisePropertyChanged("Rate10");
                }
            }
        }
        private decimal _userTotal10;
        [DataMember]
        public decimal UserTotal10
        {
            get { return _userTotal10; }
            set
            {
                if (!(UserTotal10.Equals(value)))
                {
                    _userTotal10 = value;
                    RaisePropertyChanged("UserTotal10");
                }
            }
        }
        private DateTime _startDate10;
        [DataMember]
        public DateTime StartDate10
        {
            get { return _startDate10; }
            set
            {
                if (!(StartDate10.Equals(value)))
                {
                    _startDate10 = value;
                    RaisePropertyChanged("StartDate10");
                }
            }
        }
        private DateTime _endDate10;
        [DataMember]
        public DateTime EndDate10
        {
            get { return _endDate10; }
            set
            {
                if (!(EndDate10.Equals(value)))
                {
                    _endDate10 = value;
                    RaisePropertyChanged("EndDate10");
                }
            }
        }
        private bool _isChanged10;
        [DataMember]
        public bool IsChanged10
        {
            get { return _isChanged10; }
            set
            {
                if (!(IsChanged10.Equals(value)))
                {
                    _isChanged10 = value;
                    RaisePropertyChanged("IsChanged10");
                }
            }
        }
        /// <summary>
        /// Eleventh slot, with the same comparison and notification rules as slot 1.
        /// </summary>
        private decimal _nbrRoom11;
        [DataMember]
        public decimal NbrRoom11
        {
            get { return _nbrRoom11; }
            set
            {
                if (!(NbrRoom11.Equals(value)))
                {
                    _nbrRoom11 = value;
                    RaisePropertyChanged("NbrRoom11");
                }
            }
        }
        private decimal _rate11;
        [DataMember]
        public decimal Rate11
        {
            get { return _rate11; }
            set
            {
                if (!(Rate11.Equals(value)))
                {
                    _rate11 = value;
                    RaisePropertyChanged("Rate11");
                }
            }
        }
        private decimal _userTotal11;
        [DataMember]
        public decimal UserTotal11
        {
            get { return _userTotal11; }
            set
            {
                if (!(UserTotal11.Equals(value)))
                {
                    _userTotal11 = value;
                    RaisePropertyChanged("UserTotal11");
                }
            }
        }
        private DateTime _startDate11;
        [DataMember]
        public DateTime StartDate11
        {
            get { return _startDate11; }
            set
            {
                if (!(StartDate11.Equals(value)))
                {
                    _startDate11 = value;
                    RaisePropertyChanged("StartDate11");
                }
            }
        }
        private DateTime _endDate11;
        [DataMember]
        public DateTime EndDate11
        {
            get { return _endDate11; }
            set
            {
                if (!(EndDate11.Equals(value)))
                {
                    _endDate11 = value;
                    RaisePropertyChanged("EndDate11");
                }
            }
        }
        private bool _isChanged11;
        [DataMember]
        public bool IsChanged11
        {
            get { return _isChanged11; }
            set
            {
                if (!(IsChanged11.Equals(value)))
                {
                    _isChanged11 = value;
                    RaisePropertyChanged("IsChanged11");
                }
            }
        }
        /// <summary>
        /// Twelfth and last slot. Adding a thirteenth would need a new property set here, new
        /// ColumnNames keys and updated literal notification names.
        /// </summary>
        private decimal _nbrRoom12;
        [DataMember]
        public decimal NbrRoom12
        {
            get { return _nbrRoom12; }
            set
            {
                if (!(NbrRoom12.Equals(value)))
                {
                    _nbrRoom12 = value;
                    RaisePropertyChanged("NbrRoom12");
                }
            }
        }
        private decimal _rate12;
        [DataMember]
        public decimal Rate12
        {
            get { return _rate12; }
            set
            {
                if (!(Rate12.Equals(value)))
                {
                    _rate12 = value;
                    RaisePropertyChanged("Rate12");
                }
            }
        }
        private decimal _userTotal12;
        [DataMember]
        public decimal UserTotal12
        {
            get { return _userTotal12; }
            set
            {
                if (!(UserTotal12.Equals(value)))
                {
                    _userTotal12 = value;
                    RaisePropertyChanged("UserTotal12");
                }
            }
        }
        private DateTime _startDate12;
        [DataMember]
        public DateTime StartDate12
        {
            get { return _startDate12; }
            set
            {
                if (!(StartDate12.Equals(value)))
                {
                    _startDate12 = value;
                    RaisePropertyChanged("StartDate12");
                }
            }
        }
        private DateTime _endDate12;
        [DataMember]
        public DateTime EndDate12
        {
            get { return _endDate12; }
            set
            {
                if (!(EndDate12.Equals(value)))
                {
                    _endDate12 = value;
                    RaisePropertyChanged("EndDate12");
                }
            }
        }
        /// <summary>
        /// Last change flag. Like the other eleven, it is serialized but has no ColumnNames entry.
        /// </summary>
        private bool _isChanged12;
        [DataMember]
        public bool IsChanged12
        {
            get { return _isChanged12; }
            set
            {
                if (!(IsChanged12.Equals(value)))
                {
                    _isChanged12 = value;
                    RaisePropertyChanged("IsChanged12");
                }
            }
        }
        /// <summary>
        /// Text keys for the stored data fields, presumably matched against an external column set
        /// by code elsewhere. There are no keys for Name, DistributionChannelType or the twelve
        /// IsChanged flags.
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// Several keys differ from their property names (the roster-centre and sub-centre
            /// ones, for example). Code that looks up columns must use these constants, not the
            /// property names.
            /// </summary>
            public const string RosterCentreId = "RCID";
            public const string RosterCentreName = "RCName";
            public const string RosterCentreDisplayIndex = "RCDisplayIndex";
            /// <summary>
            /// Here the key differs from the property name only in letter case, so a case-sensitive
            /// lookup that used the property name would miss it.
            /// </summary>
            public const string CentreId = "CentreID";
            public const string CentreName = "CentreName";
            public const string CentreDisplayIndex = "CentreDisplayIndex";
            /// <summary>
            /// The sub-centre keys share a short prefix rather than the property name. Keep them in
            /// step with the column source if they change.
            /// </summary>
            public const string SubCentreId = "SCID";
            public const string SubCentreName = "SCName";
            public const string SubCentreDisplayIndex = "SCDisplayIndex";
            /// <summary>
            /// From here on each key matches its property name exactly.
            /// </summary>
            public const string IsBalance = "IsBalance";
            /// <summary>
            /// Five keys per slot (room count, rate, user total, start date, end date), repeated
            /// for slots 1 to 12.
            /// </summary>
            public const string NbrRoom1 = "NbrRoom1";
            public const string Rate1 = "Rate1";
            public const string UserTotal1 = "UserTotal1";
            public const string StartDate1 = "StartDate1";
            public const string EndDate1 = "EndDate1";
            public const string NbrRoom2 = "NbrRoom2";
            public const string Rate2 = "Rate2";
            public const string UserTotal2 = "UserTotal2";
            public const string StartDate2 = "StartDate2";
            public const string EndDate2 = "EndDate2";
            public const string NbrRoom3 = "NbrRoom3";
            public const string Rate3 = "Rate3";
            public const string UserTotal3 = "UserTotal3";
            public const string StartDate3 = "StartDate3";
            public const string EndDate3 = "EndDate3";
            public const string NbrRoom4 = "NbrRoom4";
            public const string Rate4 = "Rate4";
            public const string UserTotal4 = "UserTotal4";
            public const string StartDate4 = "StartDate4";
            public const string EndDate4 = "EndDate4";
            public const string NbrRoom5 = "NbrRoom5";
            public const string Rate5 = "Rate5";
            public const string UserTotal5 = "UserTotal5";
            public const string StartDate5 = "StartDate5";
            public const string EndDate5 = "EndDate5";
            public const string NbrRoom6 = "NbrRoom6";
            public const string Rate6 = "Rate6";
            public const string UserTotal6 = "UserTotal6";
            public const string StartDate6 = "StartDate6";
            public const string EndDate6 = "EndDate6";
            public const string NbrRoom7 = "NbrRoom7";
            public const string Rate7 = "Rate7";
            public const string UserTotal7 = "UserTotal7";
            public const string StartDate7 = "StartDate7";
            public const string EndDate7 = "EndDate7";
            public const string NbrRoom8 = "NbrRoom8";
            public const string Rate8 = "Rate8";
            public const string UserTotal8 = "UserTotal8";
            public const string StartDate8 = "StartDate8";
            public const string EndDate8 = "EndDate8";
            public const string NbrRoom9 = "NbrRoom9";
            public const string Rate9 = "Rate9";
            public const string UserTotal9 = "UserTotal9";
            public const string StartDate9 = "StartDate9";
            public const string EndDate9 = "EndDate9";
            public const string NbrRoom10 = "NbrRoom10";
            public const string Rate10 = "Rate10";
            public const string UserTotal10 = "UserTotal10";
            public const string StartDate10 = "StartDate10";
            public const string EndDate10 = "EndDate10";
            public const string NbrRoom11 = "NbrRoom11";
            public const string Rate11 = "Rate11";
            public const string UserTotal11 = "UserTotal11";
            public const string StartDate11 = "StartDate11";
            public const string EndDate11 = "EndDate11";
            public const string NbrRoom12 = "NbrRoom12";
            public const string Rate12 = "Rate12";
            public const string UserTotal12 = "UserTotal12";
            public const string StartDate12 = "StartDate12";
            public const string EndDate12 = "EndDate12";
        }
        
        /// <summary>
        /// Subscribers receive the property name of each stored field whose value actually changed.
        /// Derived properties never appear in these notifications.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Central notifier that every setter calls after storing its new value. It is protected
        /// and virtual, so a subclass can add behaviour such as marking the row dirty.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means the null check and the call see the same
            // handler list, even if another thread unsubscribes in between.
            var handler = PropertyChanged;
            // With no subscribers the event is null, for example right after construction or
            // during deserialization, and the change passes silently.
            if (handler != null)
            {
                // A new args object is built on each raise. Handlers run synchronously on the
                // setter's thread before the setter returns.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
