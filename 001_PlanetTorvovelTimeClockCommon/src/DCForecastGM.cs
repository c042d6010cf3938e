/*
 * Holds one forecast row as a serializable object that reports its own changes. It carries SiteId
 * and RosterCentreId, a Name from which Group is derived, three display and state flags, and
 * twelve numbered slots. Each slot has GrandTotalRoom, NbrRoom, Rate, UserTotal, StartDate,
 * EndDate and IsChanged values. Every property except Group compares the incoming value with the
 * current one and, only when they differ, stores it and calls RaisePropertyChanged with its own
 * name, which fires PropertyChanged to any subscribers such as data bindings. No property computes
 * or updates another except Group, which is recalculated from Name on each read. A nested class
 * holds string constants, mostly equal to the property names, that nothing in this class reads.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Only members tagged DataMember are serialized. Each is written under its property name, and
    /// with no Order given DataContractSerializer writes them alphabetically rather than in
    /// declaration order. Renaming a property therefore changes its serialized name, and exchange
    /// with peers that still expect the old name stops matching.
    /// </summary>
    [DataContract]
    public class DCForecastGM : INotifyPropertyChanged
    {
        /// <summary>
        /// Each backing field is private and is written only by its own property's setter, so every
        /// change made from outside goes through the equality check and the notification.
        /// </summary>
        private int _siteId;
        private int _rosterCentreId;
        /// <summary>
        /// Starts as null, so on a fresh instance Name is null and Group is an empty string until a
        /// name is assigned.
        /// </summary>
        private string _name;
        /// <summary>
        /// Slot fields come in blocks of seven for each number from 1 to 12. Because the
        /// constructor assigns nothing, decimals start at 0, bools at false and dates at
        /// DateTime.MinValue.
        /// </summary>
        private decimal _grandTotalRoom1;
        private int _displayIndex;
        private bool _isBalance;
        private bool _readOnly;
        private decimal _nbrRoom1;
        private decimal _rate1;
        private decimal _userTotal1;
        private DateTime _startDate1;
        private DateTime _endDate1;
        private bool _isChanged1;
        /// <summary>
        /// Slot 2 repeats slot 1's layout, and blocks 3 to 12 follow the same pattern. No property
        /// of one slot reads a field of another slot.
        /// </summary>
        private decimal _grandTotalRoom2;
        private decimal _nbrRoom2;
        private decimal _rate2;
        private decimal _userTotal2;
        private DateTime _startDate2;
        private DateTime _endDate2;
        private bool _isChanged2;
        private decimal _grandTotalRoom3;
        private decimal _nbrRoom3;
        private decimal _rate3;
        private decimal _userTotal3;
        private DateTime _startDate3;
        private DateTime _endDate3;
        private bool _isChanged3;
        private decimal _grandTotalRoom4;
        private decimal _nbrRoom4;
        private decimal _rate4;
        private decimal _userTotal4;
        private DateTime _startDate4;
        private DateTime _endDate4;
        private bool _isChanged4;
        private decimal _grandTotalRoom5;
        private decimal _nbrRoom5;
        private decimal _rate5;
        private decimal _userTotal5;
        private DateTime _startDate5;
        private DateTime _endDate5;
        private bool _isChanged5;
        private decimal _grandTotalRoom6;
        private decimal _nbrRoom6;
        private decimal _rate6;
        private decimal _userTotal6;
        private DateTime _startDate6;
        private DateTime _endDate6;
        private bool _isChanged6;
        private decimal _grandTotalRoom7;
        private decimal _nbrRoom7;
        private decimal _rate7;
        private decimal _userTotal7;
        private DateTime _startDate7;
        private DateTime _endDate7;
        private bool _isChanged7;
        private decimal _grandTotalRoom8;
        private decimal _nbrRoom8;
        private decimal _rate8;
        private decimal _userTotal8;
        private DateTime _startDate8;
        private DateTime _endDate8;
        private bool _isChanged8;
        private decimal _grandTotalRoom9;
        private decimal _nbrRoom9;
        private decimal _rate9;
        private decimal _userTotal9;
        private DateTime _startDate9;
        private DateTime _endDate9;
        private bool _isChanged9;
        private decimal _grandTotalRoom10;
        private decimal _nbrRoom10;
        private decimal _rate10;
        private decimal _userTotal10;
        private DateTime _startDate10;
        private DateTime _endDate10;
        private bool _isChanged10;
        private decimal _grandTotalRoom11;
        private decimal _nbrRoom11;
        private decimal _rate11;
        private decimal _userTotal11;
        private DateTime _startDate11;
        private DateTime _endDate11;
        private bool _isChanged11;
        private decimal _grandTotalRoom12;
        private decimal _nbrRoom12;
        private decimal _rate12;
        private decimal _userTotal12;
        private DateTime _startDate12;
        private DateTime _endDate12;
        private bool _isChanged12;

        /// <summary>
        /// The constructor leaves every field at its default. DataContractSerializer does not run
        /// constructors when it deserializes, so any initialisation added here would not apply to
        /// objects that are received.
        /// </summary>
        public DCForecastGM()
        {
        }

        /// <summary>
        /// SiteId is serialized but has no entry in ColumnNames, unlike RosterCentreId.
        /// </summary>
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // The guard makes re-assigning the current value a no-op: no store and no event.
                // For example, setting 0 on a fresh object raises nothing. This keeps a binding
                // that writes back the value it just read from firing a notification.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    // This literal must match the property name exactly. Listeners such as data
                    // bindings compare it with the names they watch, so renaming the property
                    // without updating the string silently stops its notifications.
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public int RosterCentreId
        {
            get { return _rosterCentreId; }
            set
            {
                if (!RosterCentreId.Equals(value))
                {
                    _rosterCentreId = value;
                    // The notification name is "RosterCentreId", while ColumnNames.RosterCentreId
                    // holds "RosterCentreID". The two differ in case, so wherever comparison is
                    // case-sensitive they cannot be used for each other.
                    RaisePropertyChanged("RosterCentreId");
                }
            }
        }

        /// <summary>
        /// Changing Name raises a notification for "Name" only. No event is raised for Group, so a
        /// listener showing Group has to refresh when it receives the Name notification.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // ReferenceEquals compares string instances, not text. Assigning a different
                // string object with the same characters, such as one built by concatenation,
                // stores it and raises PropertyChanged even though the text is unchanged. Null
                // compared with null is equal, so clearing an already-null Name raises nothing.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Group has no backing field and is rebuilt from Name on every read. It is still marked
        /// DataMember, so its current value is written when the object is serialized.
        /// </summary>
        [DataMember]
        public string Group
        {
            get
            {
                // A null Name gives an empty string rather than null, so callers can use Group
                // without a null check.
                if (Name == null)
                {
                    return string.Empty;
                }
                // Splitting is on the space character only; tabs and other whitespace are not
                // separators. For example, "North Wing" gives Group "North" and "Lobby" gives
                // "Lobby". " North", with a leading space, yields an empty first element, so its
                // Group is empty.
                var sArray = Name.Split(' ');
                if (sArray.Length > 0)
                {
                    // Only the first token is returned, so "A B C" yields "A" and everything after
                    // the first space is ignored.
                    return sArray[0];
                }
                return string.Empty;
            }
            // The setter discards whatever it is given, so Group never disagrees with Name. A
            // deserializer or binding that writes Group succeeds silently, and the next read comes
            // from Name again.
            set { }
        }
        /// <summary>
        /// Stored exactly as given. Nothing here computes GrandTotalRoom1 from NbrRoom1, Rate1 or
        /// UserTotal1, so any total must be set by the caller. No GrandTotalRoom value has a
        /// ColumnNames entry.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom1
        {
            get { return _grandTotalRoom1; }
            set
            {
                // decimal.Equals compares numeric value and ignores scale. With 2.5 stored,
                // assigning 2.50 counts as equal, so the field keeps 2.5 and no event fires.
                // Formatting that shows trailing zeros will still print 2.5.
                if (!GrandTotalRoom1.Equals(value))
                {
                    _grandTotalRoom1 = value;
                    RaisePropertyChanged("GrandTotalRoom1");
                }
            }
        }

        /// <summary>
        /// Stored without range checks, so negative values are accepted, as are rows that share the
        /// same index.
        /// </summary>
        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged("DisplayIndex");
                }
            }
        }

        /// <summary>
        /// A plain flag that no other property in this class reads.
        /// </summary>
        [DataMember]
        public bool IsBalance
        {
            get { return _isBalance; }
            set
            {
                if (!IsBalance.Equals(value))
                {
                    _isBalance = value;
                    RaisePropertyChanged("IsBalance");
                }
            }
        }

        /// <summary>
        /// Nothing in this class reads ReadOnly. Setters keep accepting changes while it is true,
        /// so any locking has to be done by callers or bindings. It is serialized but has no
        /// ColumnNames entry.
        /// </summary>
        [DataMember]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                if (!ReadOnly.Equals(value))
                {
                    _readOnly = value;
                    RaisePropertyChanged("ReadOnly");
                }
            }
        }

        /// <summary>
        /// Declared decimal rather than int, so fractional counts such as 2.5 are kept as given. No
        /// rounding and no non-negative check is applied.
        /// </summary>
        [DataMember]
        public decimal NbrRoom1
        {
            get { return _nbrRoom1; }
            set
            {
                if (!NbrRoom1.Equals(value))
                {
                    _nbrRoom1 = value;
                    RaisePropertyChanged("NbrRoom1");
                }
            }
        }

        /// <summary>
        /// Independent of NbrRoom1: setting either one raises only its own notification. A listener
        /// that shows a product such as NbrRoom1 times Rate1 must recompute on both names.
        /// </summary>
        [DataMember]
        public decimal Rate1
        {
            get { return _rate1; }
            set
            {
                if (!Rate1.Equals(value))
                {
                    _rate1 = value;
                    RaisePropertyChanged("Rate1");
                }
            }
        }

        /// <summary>
        /// Held separately from GrandTotalRoom1 and never reconciled with it here, so the two can
        /// differ.
        /// </summary>
        [DataMember]
        public decimal UserTotal1
        {
            get { return _userTotal1; }
            set
            {
                if (!UserTotal1.Equals(value))
                {
                    _userTotal1 = value;
                    RaisePropertyChanged("UserTotal1");
                }
            }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue. Nothing links it to EndDate1, so an end earlier than the
        /// start is accepted.
        /// </summary>
        [DataMember]
        public DateTime StartDate1
        {
            get { return _startDate1; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind. Replacing a Local value
                // with a Utc value that has the same ticks counts as no change, so the stored Kind
                // stays Local.
                if (!StartDate1.Equals(value))
                {
                    _startDate1 = value;
                    RaisePropertyChanged("StartDate1");
                }
            }
        }

        /// <summary>
        /// Kept with its time of day intact; nothing here truncates it to a date.
        /// </summary>
        [DataMember]
        public DateTime EndDate1
        {
            get { return _endDate1; }
            set
            {
                if (!EndDate1.Equals(value))
                {
                    _endDate1 = value;
                    RaisePropertyChanged("EndDate1");
                }
            }
        }

        /// <summary>
        /// No other setter touches IsChanged1, so editing NbrRoom1, Rate1 or any other slot 1 value
        /// leaves it as it was. Whoever edits the slot must set it, and must clear it when
        /// appropriate. It is serialized but has no ColumnNames entry.
        /// </summary>
        [DataMember]
        public bool IsChanged1
        {
            get { return _isChanged1; }
            set
            {
                if (!IsChanged1.Equals(value))
                {
                    _isChanged1 = value;
                    RaisePropertyChanged("IsChanged1");
                }
            }
        }

        /// <summary>
        /// Slot 2 starts here, with the same seven properties and rules as slot 1. Each setter's
        /// string carries the slot number, so when a block is copied every name such as
        /// "GrandTotalRoom2" must change along with the field and the property.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom2
        {
            get { return _grandTotalRoom2; }
            set
            {
                if (!GrandTotalRoom2.Equals(value))
                {
                    _grandTotalRoom2 = value;
                    RaisePropertyChanged("GrandTotalRoom2");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom2
        {
            get { return _nbrRoom2; }
            set
            {
                if (!NbrRoom2.Equals(value))
                {
                    _nbrRoom2 = value;
                    RaisePropertyChanged("NbrRoom2");
                }
            }
        }

        [DataMember]
        public decimal Rate2
        {
            get { return _rate2; }
            set
            {
                if (!Rate2.Equals(value))
                {
                    _rate2 = value;
                    RaisePropertyChanged("Rate2");
                }
            }
        }

        [DataMember]
        public decimal UserTotal2
        {
            get { return _userTotal2; }
            set
            {
                if (!UserTotal2.Equals(value))
                {
                    _userTotal2 = value;
                    RaisePropertyChanged("UserTotal2");
                }
            }
        }

        [DataMember]
        public DateTime StartDate2
        {
            get { return _startDate2; }
            set
            {
                if (!StartDate2.Equals(value))
                {
                    _startDate2 = value;
                    RaisePropertyChanged("StartDate2");
                }
            }
        }

        [DataMember]
        public DateTime EndDate2
        {
            get { return _endDate2; }
            set
            {
                if (!EndDate2.Equals(value))
                {
                    _endDate2 = value;
                    RaisePropertyChanged("EndDate2");
                }
            }
        }

        [DataMember]
        public bool IsChanged2
        {
            get { return _isChanged2; }
            set
            {
                if (!IsChanged2.Equals(value))
                {
                    _isChanged2 = value;
                    RaisePropertyChanged("IsChanged2");
                }
            }
        }

        /// <summary>
        /// Slots 3 to 12 repeat the pattern. Nothing relates one slot to the next, so EndDate3 need
        /// not precede StartDate4, and no totals roll up across slots.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom3
        {
            get { return _grandTotalRoom3; }
            set
            {
                if (!GrandTotalRoom3.Equals(value))
                {
                    _grandTotalRoom3 = value;
                    RaisePropertyChanged("GrandTotalRoom3");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom3
        {
            get { return _nbrRoom3; }
            set
            {
                if (!NbrRoom3.Equals(value))
                {
                    _nbrRoom3 = value;
                    RaisePropertyChanged("NbrRoom3");
                }
            }
        }

        [DataMember]
        public decimal Rate3
        {
            get { return _rate3; }
            set
            {
                if (!Rate3.Equals(value))
                {
                    _rate3 = value;
                    RaisePropertyChanged("Rate3");
                }
            }
        }

        [DataMember]
        public decimal UserTotal3
        {
            get { return _userTotal3; }
            set
            {
                if (!UserTotal3.Equals(value))
                {
                    _userTotal3 = value;
                    RaisePropertyChanged("UserTotal3");
                }
            }
        }

        [DataMember]
        public DateTime StartDate3
        {
            get { return _startDate3; }
            set
            {
                if (!StartDate3.Equals(value))
                {
                    _startDate3 = value;
                    RaisePropertyChanged("StartDate3");
                }
            }
        }

        [DataMember]
        public DateTime EndDate3
        {
            get { return _endDate3; }
            set
            {
                if (!EndDate3.Equals(value))
                {
                    _endDate3 = value;
                    RaisePropertyChanged("EndDate3");
                }
            }
        }

        [DataMember]
        public bool IsChanged3
        {
            get { return _isChanged3; }
            set
            {
                if (!IsChanged3.Equals(value))
                {
                    _isChanged3 = value;
                    RaisePropertyChanged("IsChanged3");
                }
            }
        }

        /// <summary>
        /// Slot 4 begins. Each slot's values live in separate fields, so updating one slot never
        /// raises events for another.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom4
        {
            get { return _grandTotalRoom4; }
            set
            {
                if (!GrandTotalRoom4.Equals(value))
                {
                    _grandTotalRoom4 = value;
                    RaisePropertyChanged("GrandTotalRoom4");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom4
        {
            get { return _nbrRoom4; }
            set
            {
                if (!NbrRoom4.Equals(value))
                {
                    _nbrRoom4 = value;
                    RaisePropertyChanged("NbrRoom4");
                }
            }
        }

        [DataMember]
        public decimal Rate4
        {
            get { return _rate4; }
            set
            {
                if (!Rate4.Equals(value))
                {
                    _rate4 = value;
                    RaisePropertyChanged("Rate4");
                }
            }
        }

        [DataMember]
        public decimal UserTotal4
        {
            get { return _userTotal4; }
            set
            {
                if (!UserTotal4.Equals(value))
                {
                    _userTotal4 = value;
                    RaisePropertyChanged("UserTotal4");
                }
            }
        }

        [DataMember]
        public DateTime StartDate4
        {
            get { return _startDate4; }
            set
            {
                if (!StartDate4.Equals(value))
                {
                    _startDate4 = value;
                    RaisePropertyChanged("StartDate4");
                }
            }
        }

        [DataMember]
        public DateTime EndDate4
        {
            get { return _endDate4; }
            set
            {
                if (!EndDate4.Equals(value))
                {
                    _endDate4 = value;
                    RaisePropertyChanged("EndDate4");
                }
            }
        }

        [DataMember]
        public bool IsChanged4
        {
            get { return _isChanged4; }
            set
            {
                if (!IsChanged4.Equals(value))
                {
                    _isChanged4 = value;
                    RaisePropertyChanged("IsChanged4");
                }
            }
        }

        /// <summary>
        /// Slot 5 begins. Like every GrandTotalRoom value, GrandTotalRoom5 is serialized but cannot
        /// be named through ColumnNames.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom5
        {
            get { return _grandTotalRoom5; }
            set
            {
                if (!GrandTotalRoom5.Equals(value))
                {
                    _grandTotalRoom5 = value;
                    RaisePropertyChanged("GrandTotalRoom5");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom5
        {
            get { return _nbrRoom5; }
            set
            {
                if (!NbrRoom5.Equals(value))
                {
                    _nbrRoom5 = value;
                    RaisePropertyChanged("NbrRoom5");
                }
            }
        }

        [DataMember]
        public decimal Rate5
        {
            get { return _rate5; }
            set
            {
                if (!Rate5.Equals(value))
                {
                    _rate5 = value;
                    RaisePropertyChanged("Rate5");
                }
            }
        }

        [DataMember]
        public decimal UserTotal5
        {
            get { return _userTotal5; }
            set
            {
                if (!UserTotal5.Equals(value))
                {
                    _userTotal5 = value;
                    RaisePropertyChanged("UserTotal5");
                }
            }
        }

        [DataMember]
        public DateTime StartDate5
        {
            get { return _startDate5; }
            set
            {
                if (!StartDate5.Equals(value))
                {
                    _startDate5 = value;
                    RaisePropertyChanged("StartDate5");
                }
            }
        }

        [DataMember]
        public DateTime EndDate5
        {
            get { return _endDate5; }
            set
            {
                if (!EndDate5.Equals(value))
                {
                    _endDate5 = value;
                    RaisePropertyChanged("EndDate5");
                }
            }
        }

        [DataMember]
        public bool IsChanged5
        {
            get { return _isChanged5; }
            set
            {
                if (!IsChanged5.Equals(value))
                {
                    _isChanged5 = value;
                    RaisePropertyChanged("IsChanged5");
                }
            }
        }

        /// <summary>
        /// Slot 6 begins. Every slot property is its own DataMember, and default values are emitted
        /// too, so a serialized object always carries all twelve slots. Unfilled slots are written
        /// as zeros, false and DateTime.MinValue.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom6
        {
            get { return _grandTotalRoom6; }
            set
            {
                if (!GrandTotalRoom6.Equals(value))
                {
                    _grandTotalRoom6 = value;
                    RaisePropertyChanged("GrandTotalRoom6");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom6
        {
            get { return _nbrRoom6; }
            set
            {
                if (!NbrRoom6.Equals(value))
                {
                    _nbrRoom6 = value;
                    RaisePropertyChanged("NbrRoom6");
                }
            }
        }

        [DataMember]
        public decimal Rate6
        {
            get { return _rate6; }
            set
            {
                if (!Rate6.Equals(value))
                {
                    _rate6 = value;
                    RaisePropertyChanged("Rate6");
                }
            }
        }

        [DataMember]
        public decimal UserTotal6
        {
            get { return _userTotal6; }
            set
            {
                if (!UserTotal6.Equals(value))
                {
                    _userTotal6 = value;
                    RaisePropertyChanged("UserTotal6");
                }
            }
        }

        [DataMember]
        public DateTime StartDate6
        {
            get { return _startDate6; }
            set
            {
                if (!StartDate6.Equals(value))
                {
                    _startDate6 = value;
                    RaisePropertyChanged("StartDate6");
                }
            }
        }

        [DataMember]
        public DateTime EndDate6
        {
            get { return _endDate6; }
            set
            {
                if (!EndDate6.Equals(value))
                {
                    _endDate6 = value;
                    RaisePropertyChanged("EndDate6");
                }
            }
        }

        [DataMember]
        public bool IsChanged6
        {
            get { return _isChanged6; }
            set
            {
                if (!IsChanged6.Equals(value))
                {
                    _isChanged6 = value;
                    RaisePropertyChanged("IsChanged6");
                }
            }
        }

        /// <summary>
        /// Slot 7 begins. Counts, rates and totals all accept negative values, since the only test
        /// applied is equality with the current value.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom7
        {
            get { return _grandTotalRoom7; }
            set
            {
                if (!GrandTotalRoom7.Equals(value))
                {
                    _grandTotalRoom7 = value;
                    RaisePropertyChanged("GrandTotalRoom7");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom7
        {
            get { return _nbrRoom7; }
            set
            {
                if (!NbrRoom7.Equals(value))
                {
                    _nbrRoom7 = value;
                    RaisePropertyChanged("NbrRoom7");
                }
            }
        }

        [DataMember]
        public decimal Rate7
        {
            get { return _rate7; }
            set
            {
                if (!Rate7.Equals(value))
                {
                    _rate7 = value;
                    RaisePropertyChanged("Rate7");
                }
            }
        }

        [DataMember]
        public decimal UserTotal7
        {
            get { return _userTotal7; }
            set
            {
                if (!UserTotal7.Equals(value))
                {
                    _userTotal7 = value;
                    RaisePropertyChanged("UserTotal7");
                }
            }
        }

        [DataMember]
        public DateTime StartDate7
        {
            get { return _startDate7; }
            set
            {
                if (!StartDate7.Equals(value))
                {
                    _startDate7 = value;
                    RaisePropertyChanged("StartDate7");
                }
            }
        }

        [DataMember]
        public DateTime EndDate7
        {
            get { return _endDate7; }
            set
            {
                if (!EndDate7.Equals(value))
                {
                    _endDate7 = value;
                    RaisePropertyChanged("EndDate7");
                }
            }
        }

        [DataMember]
        public bool IsChanged7
        {
            get { return _isChanged7; }
            set
            {
                if (!IsChanged7.Equals(value))
                {
                    _isChanged7 = value;
                    RaisePropertyChanged("IsChanged7");
                }
            }
        }

        /// <summary>
        /// Slot 8 begins. As decimals, these values hold base-10 amounts such as 0.1 exactly, which
        /// double could not.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom8
        {
            get { return _grandTotalRoom8; }
            set
            {
                if (!GrandTotalRoom8.Equals(value))
                {
                    _grandTotalRoom8 = value;
                    RaisePropertyChanged("GrandTotalRoom8");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom8
        {
            get { return _nbrRoom8; }
            set
            {
                if (!NbrRoom8.Equals(value))
                {
                    _nbrRoom8 = value;
                    RaisePropertyChanged("NbrRoom8");
                }
            }
        }

        [DataMember]
        public decimal Rate8
        {
            get { return _rate8; }
            set
            {
                if (!Rate8.Equals(value))
                {
                    _rate8 = value;
                    RaisePropertyChanged("Rate8");
                }
            }
        }

        [DataMember]
        public decimal UserTotal8
        {
            get { return _userTotal8; }
            set
            {
                if (!UserTotal8.Equals(value))
                {
                    _userTotal8 = value;
                    RaisePropertyChanged("UserTotal8");
                }
            }
        }

        [DataMember]
        public DateTime StartDate8
        {
            get { return _startDate8; }
            set
            {
                if (!StartDate8.Equals(value))
                {
                    _startDate8 = value;
                    RaisePropertyChanged("StartDate8");
                }
            }
        }

        [DataMember]
        public DateTime EndDate8
        {
            get { return _endDate8; }
            set
            {
                if (!EndDate8.Equals(value))
                {
                    _endDate8 = value;
                    RaisePropertyChanged("EndDate8");
                }
            }
        }

        [DataMember]
        public bool IsChanged8
        {
            get { return _isChanged8; }
            set
            {
                if (!IsChanged8.Equals(value))
                {
                    _isChanged8 = value;
                    RaisePropertyChanged("IsChanged8");
                }
            }
        }

        /// <summary>
        /// Slot 9 begins. Like every DateTime here, StartDate9 and EndDate9 keep the time of day
        /// and Kind they were last stored with, subject to the tick-only equality check.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom9
        {
            get { return _grandTotalRoom9; }
            set
            {
                if (!GrandTotalRoom9.Equals(value))
                {
                    _grandTotalRoom9 = value;
                    RaisePropertyChanged("GrandTotalRoom9");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom9
        {
            get { return _nbrRoom9; }
            set
            {
                if (!NbrRoom9.Equals(value))
                {
                    _nbrRoom9 = value;
                    RaisePropertyChanged("NbrRoom9");
                }
            }
        }

        [DataMember]
        public decimal Rate9
        {
            get { return _rate9; }
            set
            {
                if (!Rate9.Equals(value))
                {
                    _rate9 = value;
                    RaisePropertyChanged("Rate9");
                }
            }
        }

        [DataMember]
        public decimal UserTotal9
        {
            get { return _userTotal9; }
            set
            {
                if (!UserTotal9.Equals(value))
                {
                    _userTotal9 = value;
                    RaisePropertyChanged("UserTotal9");
                }
            }
        }

        [DataMember]
        public DateTime StartDate9
        {
            get { return _startDate9; }
            set
            {
                if (!StartDate9.Equals(value))
                {
                    _startDate9 = value;
                    RaisePropertyChanged("StartDate9");
                }
            }
        }

        [DataMember]
        public DateTime EndDate9
        {
            get { return _endDate9; }
            set
            {
                if (!EndDate9.Equals(value))
                {
                    _endDate9 = value;
                    RaisePropertyChanged("EndDate9");
                }
            }
        }

        [DataMember]
        public bool IsChanged9
        {
            get { return _isChanged9; }
            set
            {
                if (!IsChanged9.Equals(value))
                {
                    _isChanged9 = value;
                    RaisePropertyChanged("IsChanged9");
                }
            }
        }

        /// <summary>
        /// Slot 10 begins. A PropertyChanged handler receives only the name, for example "Rate10",
        /// and must read the property to get the new value.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom10
        {
            get { return _grandTotalRoom10; }
            set
            {
                if (!GrandTotalRoom10.Equals(value))
                {
                    _grandTotalRoom10 = value;
                    RaisePropertyChanged("GrandTotalRoom10");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom10
        {
            get { return _nbrRoom10; }
            set
            {
                if (!NbrRoom10.Equals(value))
                {
                    _nbrRoom10 = value;
                    RaisePropertyChanged("NbrRoom10");
                }
            }
        }

        [DataMember]
        public decimal Rate10
        {
            get { return _rate10; }
            set
            {
                if (!Rate10.Equals(value))
                {
                    _rate10 = value;
                    RaisePropertyChanged("Rate10");
                }
            }
        }

        [DataMember]
        public decimal UserTotal10
        {
            get { return _userTotal10; }
            set
            {
                if (!UserTotal10.Equals(value))
                {
                    _userTotal10 = value;
                    RaisePropertyChanged("UserTotal10");
                }
            }
        }

        [DataMember]
        public DateTime StartDate10
        {
            get { return _startDate10; }
            set
            {
                if (!StartDate10.Equals(value))
                {
                    _startDate10 = value;
                    RaisePropertyChanged("StartDate10");
                }
            }
        }

        [DataMember]
        public DateTime EndDate10
        {
            get { return _endDate10; }
            set
            {
                if (!EndDate10.Equals(value))
                {
                    _endDate10 = value;
                    RaisePropertyChanged("EndDate10");
                }
            }
        }

        [DataMember]
        public bool IsChanged10
        {
            get { return _isChanged10; }
            set
            {
                if (!IsChanged10.Equals(value))
                {
                    _isChanged10 = value;
                    RaisePropertyChanged("IsChanged10");
                }
            }
        }

        /// <summary>
        /// Slot 11 begins. Toggling IsChanged11 raises its own notification, so a view can react to
        /// the flag separately from the slot's values.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom11
        {
            get { return _grandTotalRoom11; }
            set
            {
                if (!GrandTotalRoom11.Equals(value))
                {
                    _grandTotalRoom11 = value;
                    RaisePropertyChanged("GrandTotalRoom11");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom11
        {
            get { return _nbrRoom11; }
            set
            {
                if (!NbrRoom11.Equals(value))
                {
                    _nbrRoom11 = value;
                    RaisePropertyChanged("NbrRoom11");
                }
            }
        }

        [DataMember]
        public decimal Rate11
        {
            get { return _rate11; }
            set
            {
                if (!Rate11.Equals(value))
                {
                    _rate11 = value;
                    RaisePropertyChanged("Rate11");
                }
            }
        }

        [DataMember]
        public decimal UserTotal11
        {
            get { return _userTotal11; }
            set
            {
                if (!UserTotal11.Equals(value))
                {
                    _userTotal11 = value;
                    RaisePropertyChanged("UserTotal11");
                }
            }
        }

        [DataMember]
        public DateTime StartDate11
        {
            get { return _startDate11; }
            set
            {
                if (!StartDate11.Equals(value))
                {
                    _startDate11 = value;
                    RaisePropertyChanged("StartDate11");
                }
            }
        }

        [DataMember]
        public DateTime EndDate11
        {
            get { return _endDate11; }
            set
            {
                if (!EndDate11.Equals(value))
                {
                    _endDate11 = value;
                    RaisePropertyChanged("EndDate11");
                }
            }
        }

        [DataMember]
        public bool IsChanged11
        {
            get { return _isChanged11; }
            set
            {
                if (!IsChanged11.Equals(value))
                {
                    _isChanged11 = value;
                    RaisePropertyChanged("IsChanged11");
                }
            }
        }

        /// <summary>
        /// Slot 12 is the last. Code that addresses slots by number, for example by building "Rate"
        /// plus a number, finds matching properties only for numbers 1 to 12.
        /// </summary>
        [DataMember]
        public decimal GrandTotalRoom12
        {
            get { return _grandTotalRoom12; }
            set
            {
                if (!GrandTotalRoom12.Equals(value))
                {
                    _grandTotalRoom12 = value;
                    RaisePropertyChanged("GrandTotalRoom12");
                }
            }
        }

        [DataMember]
        public decimal NbrRoom12
        {
            get { return _nbrRoom12; }
            set
            {
                if (!NbrRoom12.Equals(value))
                {
                    _nbrRoom12 = value;
                    RaisePropertyChanged("NbrRoom12");
                }
            }
        }

        [DataMember]
        public decimal Rate12
        {
            get { return _rate12; }
            set
            {
                if (!Rate12.Equals(value))
                {
                    _rate12 = value;
                    RaisePropertyChanged("Rate12");
                }
            }
        }

        [DataMember]
        public decimal UserTotal12
        {
            get { return _userTotal12; }
            set
            {
                if (!UserTotal12.Equals(value))
                {
                    _userTotal12 = value;
                    RaisePropertyChanged("UserTotal12");
                }
            }
        }

        [DataMember]
        public DateTime StartDate12
        {
            get { return _startDate12; }
            set
            {
                if (!StartDate12.Equals(value))
                {
                    _startDate12 = value;
                    RaisePropertyChanged("StartDate12");
                }
            }
        }

        [DataMember]
        public DateTime EndDate12
        {
            get { return _endDate12; }
            set
            {
                if (!EndDate12.Equals(value))
                {
                    _endDate12 = value;
                    RaisePropertyChanged("EndDate12");
                }
            }
        }

        [DataMember]
        public bool IsChanged12
        {
            get { return _isChanged12; }
            set
            {
                if (!IsChanged12.Equals(value))
                {
                    _isChanged12 = value;
                    RaisePropertyChanged("IsChanged12");
                }
            }
        }

        #region INotify implementation

        /// <summary>
        /// Subscribers attach here. The event is not a DataMember, so a deserialized copy starts
        /// with no listeners and must be rebound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected virtual, so a derived class can intercept or extend notifications. Every
        /// setter in this class calls it with its own property name, after storing the new value.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing happens, so setters behave the
            // same on objects that are never bound.
            if (PropertyChanged != null)
            {
                // The sender is this instance, and a new PropertyChangedEventArgs is created for
                // each raise.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Constants that specify the name of its associated field.
        /// </summary>
        /// <remarks> 
        /// This defines the column names of the DataObject when setting/getting values. 
        /// </remarks>
        public static class ColumnNames
        {
            /// <summary>
            /// Most values equal the matching property names; RosterCentreId is the exception and
            /// maps to "RosterCentreID". Entries cover RosterCentreId, Name, DisplayIndex,
            /// IsBalance, and the NbrRoom, Rate, UserTotal, StartDate and EndDate members of every
            /// slot. There are none for SiteId, ReadOnly, Group, GrandTotalRoom or IsChanged.
            /// </summary>
            public const string RosterCentreId = "RosterCentreID";
            public const string Name = "Name";
            public const string DisplayIndex = "DisplayIndex";
            public const string IsBalance = "IsBalance";
            /// <summary>
            /// Each slot contributes five names, listed from slot 1 to slot 12 in the same order as
            /// the properties.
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
            /// <summary>
            /// These are const, so their values are copied into any assembly that uses them when it
            /// is compiled. A value changed here reaches that assembly only after it is rebuilt.
            /// </summary>
            public const string EndDate12 = "EndDate12";
        }
    }
}
