/*
 * Holds one forecast record, keyed by OrganisationId and SiteId, as a serializable data contract
 * that reports every value change through INotifyPropertyChanged. It has twelve numbered periods,
 * each with four decimal amounts, a start and end date and a change flag, plus three year totals.
 * Separate groups hold the same four decimals and three year totals under a "Last" and a "Budget"
 * suffix, without dates or flags. Every setter compares the incoming value with the current one,
 * stores it only if different, then calls RaisePropertyChanged with the property's name. The
 * nested ColumnNames class repeats many of those names as string constants.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Under DataContractSerializer only the [DataMember] properties travel. The PropertyChanged
    /// event has no attribute, so a deserialized copy arrives with no subscribers. The serializer
    /// creates the object without running a constructor and then calls each property's setter. The
    /// change checks therefore run during deserialization but notify nobody. With no Name or Order
    /// given, wire names equal the property names, and members are written in ordinal alphabetical
    /// order rather than the order shown here.
    /// </summary>
    [DataContract]
    public class DCForecast : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// _name starts as null and is the only member whose default is a null reference. The
        /// decimals and ints default to 0, the flags to false and the dates to DateTime.MinValue.
        /// </summary>
        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // ReferenceEquals compares object identity, not text. Assigning the very instance
                // already held raises nothing. Assigning a string built at run time with the same
                // letters is a different object, so the field is replaced and "Name" is raised
                // anyway. Setting null when the field is already null raises nothing, while
                // setting null over any string, or any string over null, raises.
                if (!ReferenceEquals(Name, value))
                {
                    // The field is written before the event goes out, so a handler that reads Name
                    // inside PropertyChanged already sees the new value.
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// A plain int with no range check: 0, negatives and any other value are stored as given.
        /// Setting 0 on a fresh instance matches the default and raises nothing.
        /// </summary>
        private int _organisationId;
        [DataMember]
        public int OrganisationId
        {
            get { return _organisationId; }
            set
            {
                // int.Equals compares values, so re-assigning the same number, for example 42 over
                // 42, leaves the field alone and sends no event.
                if (!OrganisationId.Equals(value))
                {
                    _organisationId = value;
                    RaisePropertyChanged("OrganisationId");
                }
            }
        }

        /// <summary>
        /// Nothing ties SiteId to OrganisationId. Each is stored and announced on its own, so a
        /// listener that needs both sees two separate events, in whatever order the caller sets
        /// them.
        /// </summary>
        private int _siteId;
        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        /// <summary>
        /// ReadOnly is only stored and announced. No setter in this class reads it, so every
        /// property stays writable whatever its value, and any locking must happen in the caller or
        /// the UI.
        /// </summary>
        private bool _readOnly;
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

        #region Period 1
        /// <summary>
        /// Period 1 holds seven members: four decimals, a start and end DateTime, and a change
        /// flag. No setter reads or writes any property other than its own, so none of these
        /// decimals is derived from the others here. Whoever fills the object must keep them
        /// consistent.
        /// </summary>
        private decimal _grandTotalRoom1;
        [DataMember]
        public decimal GrandTotalRoom1
        {
            get { return _grandTotalRoom1; }
            set
            {
                // decimal.Equals compares numeric value and ignores scale. With GrandTotalRoom1
                // holding 75.50m, assigning 75.5m counts as equal. The field keeps 75.50m, so
                // ToString still gives "75.50", and no event is raised.
                if (!GrandTotalRoom1.Equals(value))
                {
                    _grandTotalRoom1 = value;
                    RaisePropertyChanged("GrandTotalRoom1");
                }
            }
        }

        /// <summary>
        /// NbrRoom1 is a decimal, not an integer. Fractional or negative values such as 2.5m or -1m
        /// are kept exactly as given, and nothing checks a range.
        /// </summary>
        private decimal _nbrRoom1;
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
        /// Rate1 is stored without validation. A zero or negative rate is accepted, and the setter
        /// does no arithmetic, so it cannot throw for any decimal input.
        /// </summary>
        private decimal _rate1;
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
        /// Setting NbrRoom1 to 10 and Rate1 to 50 leaves UserTotal1 at its earlier value. Only an
        /// assignment to this property changes it and raises "UserTotal1".
        /// </summary>
        private decimal _userTotal1;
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
        /// A new instance holds default(DateTime), which is DateTime.MinValue, until a caller
        /// assigns a date. After deserialization it holds whatever value was sent.
        /// </summary>
        private DateTime _startDate1;
        [DataMember]
        public DateTime StartDate1
        {
            get { return _startDate1; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind. A date with Kind Utc
                // assigned over the same tick count with Kind Local is treated as unchanged. The
                // field keeps the old Kind, and no event is raised.
                if (!StartDate1.Equals(value))
                {
                    _startDate1 = value;
                    RaisePropertyChanged("StartDate1");
                }
            }
        }

        /// <summary>
        /// No check keeps EndDate1 on or after StartDate1. An end earlier than the start is stored
        /// and raised like any other value, and the two dates notify separately.
        /// </summary>
        private DateTime _endDate1;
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
        /// IsChanged1 is a plain stored flag. Changing Rate1, NbrRoom1 or any other period 1 value
        /// does not touch it, so it only turns true when a caller assigns it.
        /// </summary>
        private bool _isChanged1;
        [DataMember]
        public bool IsChanged1
        {
            get { return _isChanged1; }
            set
            {
                // Going from true back to false is also a change and raises "IsChanged1".
                // Assigning the value already held does nothing.
                if (!IsChanged1.Equals(value))
                {
                    _isChanged1 = value;
                    RaisePropertyChanged("IsChanged1");
                }
            }
        }
        #endregion

        #region Period 2
        /// <summary>
        /// Period 2 repeats the period 1 layout member for member. Adding a member means writing a
        /// backing field, a [DataMember] property and a RaisePropertyChanged literal that matches
        /// the property name. Because no Name is set on the attribute, renaming a property also
        /// renames its serialized member.
        /// </summary>
        private decimal _grandTotalRoom2;
        [DataMember]
        public decimal GrandTotalRoom2
        {
            get { return _grandTotalRoom2; }
            set
            {
                if (!GrandTotalRoom2.Equals(value))
                {
                    _grandTotalRoom2 = value;
                    // The string literal is what listeners see in
                    // PropertyChangedEventArgs.PropertyName. If it named a different period's
                    // property, bindings to GrandTotalRoom2 would not refresh, while those for the
                    // named property would refresh needlessly.
                    RaisePropertyChanged("GrandTotalRoom2");
                }
            }
        }

        private decimal _nbrRoom2;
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

        private decimal _rate2;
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

        private decimal _userTotal2;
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

        private DateTime _startDate2;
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

        private DateTime _endDate2;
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

        private bool _isChanged2;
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
        #endregion

        #region Period 3
        /// <summary>
        /// PropertyChanged handlers run synchronously inside the setter. If a handler throws, the
        /// exception leaves the setter after the field has already been written. The caller then
        /// sees an error even though GrandTotalRoom3 holds the new value.
        /// </summary>
        private decimal _grandTotalRoom3;
        [DataMember]
        public decimal GrandTotalRoom3
        {
            get { return _grandTotalRoom3; }
            set
            {
                // Because the comparison reads the current value first, a second assignment of an
                // equal amount is silent. Setting 100m twice raises "GrandTotalRoom3" once.
                if (!GrandTotalRoom3.Equals(value))
                {
                    _grandTotalRoom3 = value;
                    RaisePropertyChanged("GrandTotalRoom3");
                }
            }
        }

        private decimal _nbrRoom3;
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

        private decimal _rate3;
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

        private decimal _userTotal3;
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

        private DateTime _startDate3;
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

        private DateTime _endDate3;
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

        private bool _isChanged3;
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
        #endregion

        #region Period 4
        /// <summary>
        /// A handler may set properties on this same object. If a handler for "GrandTotalRoom4"
        /// assigns NbrRoom4, that nested setter runs and raises "NbrRoom4" before the outer setter
        /// returns, so event order follows the nesting.
        /// </summary>
        private decimal _grandTotalRoom4;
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

        private decimal _nbrRoom4;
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

        private decimal _rate4;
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

        private decimal _userTotal4;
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

        private DateTime _startDate4;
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

        private DateTime _endDate4;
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

        private bool _isChanged4;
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
        #endregion

        #region Period 5
        /// <summary>
        /// The setter stores the decimal exactly as passed and never rounds. Assigning 10m / 3m
        /// keeps 3.3333333333333333333333333333m, and assigning that same result again raises
        /// nothing.
        /// </summary>
        private decimal _grandTotalRoom5;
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

        private decimal _nbrRoom5;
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

        private decimal _rate5;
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

        private decimal _userTotal5;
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

        private DateTime _startDate5;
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

        private DateTime _endDate5;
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

        private bool _isChanged5;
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
        #endregion

        #region Period 6
        /// <summary>
        /// The time-of-day part of a DateTime counts. Midnight and noon on the same day differ in
        /// ticks, so moving StartDate6 from one to the other raises "StartDate6", even if a display
        /// shows only the date.
        /// </summary>
        private decimal _grandTotalRoom6;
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

        private decimal _nbrRoom6;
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

        private decimal _rate6;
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

        private decimal _userTotal6;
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

        private DateTime _startDate6;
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

        private DateTime _endDate6;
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

        private bool _isChanged6;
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
        #endregion

        #region Period 7
        /// <summary>
        /// The IsChanged flags are [DataMember]s like the values. A copy sent and received keeps
        /// whatever flag state the sender had, alongside the period 7 amounts.
        /// </summary>
        private decimal _grandTotalRoom7;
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

        private decimal _nbrRoom7;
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

        private decimal _rate7;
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

        private decimal _userTotal7;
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

        private DateTime _startDate7;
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

        private DateTime _endDate7;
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

        private bool _isChanged7;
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
        #endregion

        #region Period 8
        /// <summary>
        /// On a fresh instance the period 8 decimals are 0, the dates are DateTime.MinValue and
        /// IsChanged8 is false. Assigning those defaults raises nothing, so a form that loads zeros
        /// gets no change events for them.
        /// </summary>
        private decimal _grandTotalRoom8;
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

        private decimal _nbrRoom8;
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

        private decimal _rate8;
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

        private decimal _userTotal8;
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

        private DateTime _startDate8;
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

        private DateTime _endDate8;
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

        private bool _isChanged8;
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
        #endregion

        #region Period 9
        /// <summary>
        /// With no Order on the attributes, the serializer writes members in ordinal name order, so
        /// numbered names interleave. For example: EndDate1, EndDate10, EndDate11, EndDate12,
        /// EndDate2, and so on through EndDate9. Readers that expect the order shown here would not
        /// match.
        /// </summary>
        private decimal _grandTotalRoom9;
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

        private decimal _nbrRoom9;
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

        private decimal _rate9;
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

        private decimal _userTotal9;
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

        private DateTime _startDate9;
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

        private DateTime _endDate9;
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

        private bool _isChanged9;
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
        #endregion

        #region Period 10
        /// <summary>
        /// A PropertyChangedEventArgs is allocated only when a value really changes and at least
        /// one handler is attached. Equal assignments and objects with no subscribers create
        /// nothing.
        /// </summary>
        private decimal _grandTotalRoom10;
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

        private decimal _nbrRoom10;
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

        private decimal _rate10;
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

        private decimal _userTotal10;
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

        private DateTime _startDate10;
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

        private DateTime _endDate10;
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

        private bool _isChanged10;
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
        #endregion

        #region Period 11
        /// <summary>
        /// The setters do no arithmetic, so they cannot overflow the decimal range. Any
        /// OverflowException from totals or products happens in the code that computes the value,
        /// before it reaches these properties.
        /// </summary>
        private decimal _grandTotalRoom11;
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

        private decimal _nbrRoom11;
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

        private decimal _rate11;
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

        private decimal _userTotal11;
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

        private DateTime _startDate11;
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

        private DateTime _endDate11;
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

        private bool _isChanged11;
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
        #endregion

        #region Period 12
        /// <summary>
        /// Period 12 is the last numbered period. The class has fixed members rather than a
        /// collection, so a thirteenth period would need its own seven properties here and matching
        /// constants in ColumnNames.
        /// </summary>
        private decimal _grandTotalRoom12;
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

        private decimal _nbrRoom12;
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

        private decimal _rate12;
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

        private decimal _userTotal12;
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

        private DateTime _startDate12;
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

        private DateTime _endDate12;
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

        private bool _isChanged12;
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
        #endregion

        /// <summary>
        /// YearTotalRoom is stored, not computed. Setting all twelve GrandTotalRoom values leaves
        /// it at 0 until a caller assigns it, and it raises only "YearTotalRoom".
        /// </summary>
        private decimal _yearTotalRoom;
        [DataMember]
        public decimal YearTotalRoom
        {
            get { return _yearTotalRoom; }
            set
            {
                if (!YearTotalRoom.Equals(value))
                {
                    _yearTotalRoom = value;
                    RaisePropertyChanged("YearTotalRoom");
                }
            }
        }

        /// <summary>
        /// YearTotalRate is likewise independent. Changing any periodic Rate does not change it or
        /// raise its name.
        /// </summary>
        private decimal _yearTotalRate;
        [DataMember]
        public decimal YearTotalRate
        {
            get { return _yearTotalRate; }
            set
            {
                if (!YearTotalRate.Equals(value))
                {
                    _yearTotalRate = value;
                    RaisePropertyChanged("YearTotalRate");
                }
            }
        }

        /// <summary>
        /// YearTotalUserTotal follows the same pattern and holds whatever the caller last assigned,
        /// regardless of the twelve UserTotal values.
        /// </summary>
        private decimal _yearTotalUserTotal;
        [DataMember]
        public decimal YearTotalUserTotal
        {
            get { return _yearTotalUserTotal; }
            set
            {
                if (!YearTotalUserTotal.Equals(value))
                {
                    _yearTotalUserTotal = value;
                    RaisePropertyChanged("YearTotalUserTotal");
                }
            }
        }

        #region réel precedent
        #region Period 1
        /// <summary>
        /// Each "Last" period carries only four decimals, with no dates and no change flag.
        /// Equality and notification work as in the current periods, so 12.0m over 12m is silent.
        /// </summary>
        private decimal _grandTotalRoom1Last;
        [DataMember]
        public decimal GrandTotalRoom1Last
        {
            get { return _grandTotalRoom1Last; }
            set
            {
                if (!GrandTotalRoom1Last.Equals(value))
                {
                    _grandTotalRoom1Last = value;
                    RaisePropertyChanged("GrandTotalRoom1Last");
                }
            }
        }

        private decimal _nbrRoom1Last;
        [DataMember]
        public decimal NbrRoom1Last
        {
            get { return _nbrRoom1Last; }
            set
            {
                if (!NbrRoom1Last.Equals(value))
                {
                    _nbrRoom1Last = value;
                    RaisePropertyChanged("NbrRoom1Last");
                }
            }
        }

        private decimal _rate1Last;
        [DataMember]
        public decimal Rate1Last
        {
            get { return _rate1Last; }
            set
            {
                if (!Rate1Last.Equals(value))
                {
                    _rate1Last = value;
                    RaisePropertyChanged("Rate1Last");
                }
            }
        }

        private decimal _userTotal1Last;
        [DataMember]
        public decimal UserTotal1Last
        {
            get { return _userTotal1Last; }
            set
            {
                if (!UserTotal1Last.Equals(value))
                {
                    _userTotal1Last = value;
                    RaisePropertyChanged("UserTotal1Last");
                }
            }
        }
        #endregion

        #region Period 2
        /// <summary>
        /// The Last values are separate fields from the current ones. Assigning GrandTotalRoom2
        /// never updates GrandTotalRoom2Last or the reverse, and each raises only its own name.
        /// </summary>
        private decimal _grandTotalRoom2Last;
        [DataMember]
        public decimal GrandTotalRoom2Last
        {
            get { return _grandTotalRoom2Last; }
            set
            {
                if (!GrandTotalRoom2Last.Equals(value))
                {
                    _grandTotalRoom2Last = value;
                    RaisePropertyChanged("GrandTotalRoom2Last");
                }
            }
        }

        private decimal _nbrRoom2Last;
        [DataMember]
        public decimal NbrRoom2Last
        {
            get { return _nbrRoom2Last; }
            set
            {
                if (!NbrRoom2Last.Equals(value))
                {
                    _nbrRoom2Last = value;
                    RaisePropertyChanged("NbrRoom2Last");
                }
            }
        }

        private decimal _rate2Last;
        [DataMember]
        public decimal Rate2Last
        {
            get { return _rate2Last; }
            set
            {
                if (!Rate2Last.Equals(value))
                {
                    _rate2Last = value;
                    RaisePropertyChanged("Rate2Last");
                }
            }
        }

        private decimal _userTotal2Last;
        [DataMember]
        public decimal UserTotal2Last
        {
            get { return _userTotal2Last; }
            set
            {
                if (!UserTotal2Last.Equals(value))
                {
                    _userTotal2Last = value;
                    RaisePropertyChanged("UserTotal2Last");
                }
            }
        }
        #endregion

        #region Period 3
        /// <summary>
        /// A Last value of 0m cannot be told apart from one never assigned, since 0 is the default
        /// and setting 0 raises nothing. Nothing here records whether a value was supplied.
        /// </summary>
        private decimal _grandTotalRoom3Last;
        [DataMember]
        public decimal GrandTotalRoom3Last
        {
            get { return _grandTotalRoom3Last; }
            set
            {
                if (!GrandTotalRoom3Last.Equals(value))
                {
                    _grandTotalRoom3Last = value;
                    RaisePropertyChanged("GrandTotalRoom3Last");
                }
            }
        }

        private decimal _nbrRoom3Last;
        [DataMember]
        public decimal NbrRoom3Last
        {
            get { return _nbrRoom3Last; }
            set
            {
                if (!NbrRoom3Last.Equals(value))
                {
                    _nbrRoom3Last = value;
                    RaisePropertyChanged("NbrRoom3Last");
                }
            }
        }

        private decimal _rate3Last;
        [DataMember]
        public decimal Rate3Last
        {
            get { return _rate3Last; }
            set
            {
                if (!Rate3Last.Equals(value))
                {
                    _rate3Last = value;
                    RaisePropertyChanged("Rate3Last");
                }
            }
        }

        private decimal _userTotal3Last;
        [DataMember]
        public decimal UserTotal3Last
        {
            get { return _userTotal3Last; }
            set
            {
                if (!UserTotal3Last.Equals(value))
                {
                    _userTotal3Last = value;
                    RaisePropertyChanged("UserTotal3Last");
                }
            }
        }
        #endregion

        #region Period 4
        /// <summary>
        /// The event name carries the suffix, as in "Rate4Last". A handler watching for "Rate4"
        /// does not react to this property.
        /// </summary>
        private decimal _grandTotalRoom4Last;
        [DataMember]
        public decimal GrandTotalRoom4Last
        {
            get { return _grandTotalRoom4Last; }
            set
            {
                if (!GrandTotalRoom4Last.Equals(value))
                {
                    _grandTotalRoom4Last = value;
                    RaisePropertyChanged("GrandTotalRoom4Last");
                }
            }
        }

        private decimal _nbrRoom4Last;
        [DataMember]
        public decimal NbrRoom4Last
        {
            get { return _nbrRoom4Last; }
            set
            {
                if (!NbrRoom4Last.Equals(value))
                {
                    _nbrRoom4Last = value;
                    RaisePropertyChanged("NbrRoom4Last");
                }
            }
        }

        private decimal _rate4Last;
        [DataMember]
        public decimal Rate4Last
        {
            get { return _rate4Last; }
            set
            {
                if (!Rate4Last.Equals(value))
                {
                    _rate4Last = value;
                    RaisePropertyChanged("Rate4Last");
                }
            }
        }

        private decimal _userTotal4Last;
        [DataMember]
        public decimal UserTotal4Last
        {
            get { return _userTotal4Last; }
            set
            {
                if (!UserTotal4Last.Equals(value))
                {
                    _userTotal4Last = value;
                    RaisePropertyChanged("UserTotal4Last");
                }
            }
        }
        #endregion

        #region Period 5
        /// <summary>
        /// As with the current periods, NbrRoom5Last accepts fractional and negative decimals and
        /// performs no range check.
        /// </summary>
        private decimal _grandTotalRoom5Last;
        [DataMember]
        public decimal GrandTotalRoom5Last
        {
            get { return _grandTotalRoom5Last; }
            set
            {
                if (!GrandTotalRoom5Last.Equals(value))
                {
                    _grandTotalRoom5Last = value;
                    RaisePropertyChanged("GrandTotalRoom5Last");
                }
            }
        }

        private decimal _nbrRoom5Last;
        [DataMember]
        public decimal NbrRoom5Last
        {
            get { return _nbrRoom5Last; }
            set
            {
                if (!NbrRoom5Last.Equals(value))
                {
                    _nbrRoom5Last = value;
                    RaisePropertyChanged("NbrRoom5Last");
                }
            }
        }

        private decimal _rate5Last;
        [DataMember]
        public decimal Rate5Last
        {
            get { return _rate5Last; }
            set
            {
                if (!Rate5Last.Equals(value))
                {
                    _rate5Last = value;
                    RaisePropertyChanged("Rate5Last");
                }
            }
        }

        private decimal _userTotal5Last;
        [DataMember]
        public decimal UserTotal5Last
        {
            get { return _userTotal5Last; }
            set
            {
                if (!UserTotal5Last.Equals(value))
                {
                    _userTotal5Last = value;
                    RaisePropertyChanged("UserTotal5Last");
                }
            }
        }
        #endregion

        #region Period 6
        private decimal _grandTotalRoom6Last;
        [DataMember]
        public decimal GrandTotalRoom6Last
        {
            get { return _grandTotalRoom6Last; }
            set
            {
                if (!GrandTotalRoom6Last.Equals(value))
                {
                    _grandTotalRoom6Last = value;
                    RaisePropertyChanged("GrandTotalRoom6Last");
                }
            }
        }

        private decimal _nbrRoom6Last;
        [DataMember]
        public decimal NbrRoom6Last
        {
            get { return _nbrRoom6Last; }
            set
            {
                if (!NbrRoom6Last.Equals(value))
                {
                    _nbrRoom6Last = value;
                    RaisePropertyChanged("NbrRoom6Last");
                }
            }
        }

        private decimal _rate6Last;
        [DataMember]
        public decimal Rate6Last
        {
            get { return _rate6Last; }
            set
            {
                if (!Rate6Last.Equals(value))
                {
                    _rate6Last = value;
                    RaisePropertyChanged("Rate6Last");
                }
            }
        }

        private decimal _userTotal6Last;
        [DataMember]
        public decimal UserTotal6Last
        {
            get { return _userTotal6Last; }
            set
            {
                if (!UserTotal6Last.Equals(value))
                {
                    _userTotal6Last = value;
                    RaisePropertyChanged("UserTotal6Last");
                }
            }
        }
        #endregion

        #region Period 7
        /// <summary>
        /// In ordinal serialization order, suffixed names sort right after their base name. For
        /// example: NbrRoom7, then NbrRoom7Budget, then NbrRoom7Last.
        /// </summary>
        private decimal _grandTotalRoom7Last;
        [DataMember]
        public decimal GrandTotalRoom7Last
        {
            get { return _grandTotalRoom7Last; }
            set
            {
                if (!GrandTotalRoom7Last.Equals(value))
                {
                    _grandTotalRoom7Last = value;
                    RaisePropertyChanged("GrandTotalRoom7Last");
                }
            }
        }

        private decimal _nbrRoom7Last;
        [DataMember]
        public decimal NbrRoom7Last
        {
            get { return _nbrRoom7Last; }
            set
            {
                if (!NbrRoom7Last.Equals(value))
                {
                    _nbrRoom7Last = value;
                    RaisePropertyChanged("NbrRoom7Last");
                }
            }
        }

        private decimal _rate7Last;
        [DataMember]
        public decimal Rate7Last
        {
            get { return _rate7Last; }
            set
            {
                if (!Rate7Last.Equals(value))
                {
                    _rate7Last = value;
                    RaisePropertyChanged("Rate7Last");
                }
            }
        }

        private decimal _userTotal7Last;
        [DataMember]
        public decimal UserTotal7Last
        {
            get { return _userTotal7Last; }
            set
            {
                if (!UserTotal7Last.Equals(value))
                {
                    _userTotal7Last = value;
                    RaisePropertyChanged("UserTotal7Last");
                }
            }
        }
        #endregion

        #region Period 8
        private decimal _grandTotalRoom8Last;
        [DataMember]
        public decimal GrandTotalRoom8Last
        {
            get { return _grandTotalRoom8Last; }
            set
            {
                if (!GrandTotalRoom8Last.Equals(value))
                {
                    _grandTotalRoom8Last = value;
                    RaisePropertyChanged("GrandTotalRoom8Last");
                }
            }
        }

        private decimal _nbrRoom8Last;
        [DataMember]
        public decimal NbrRoom8Last
        {
            get { return _nbrRoom8Last; }
            set
            {
                if (!NbrRoom8Last.Equals(value))
                {
                    _nbrRoom8Last = value;
                    RaisePropertyChanged("NbrRoom8Last");
                }
            }
        }

        private decimal _rate8Last;
        [DataMember]
        public decimal Rate8Last
        {
            get { return _rate8Last; }
            set
            {
                if (!Rate8Last.Equals(value))
                {
                    _rate8Last = value;
                    RaisePropertyChanged("Rate8Last");
                }
            }
        }

        private decimal _userTotal8Last;
        [DataMember]
        public decimal UserTotal8Last
        {
            get { return _userTotal8Last; }
            set
            {
                if (!UserTotal8Last.Equals(value))
                {
                    _userTotal8Last = value;
                    RaisePropertyChanged("UserTotal8Last");
                }
            }
        }
        #endregion

        #region Period 9
        private decimal _grandTotalRoom9Last;
        [DataMember]
        public decimal GrandTotalRoom9Last
        {
            get { return _grandTotalRoom9Last; }
            set
            {
                if (!GrandTotalRoom9Last.Equals(value))
                {
                    _grandTotalRoom9Last = value;
                    RaisePropertyChanged("GrandTotalRoom9Last");
                }
            }
        }

        private decimal _nbrRoom9Last;
        [DataMember]
        public decimal NbrRoom9Last
        {
            get { return _nbrRoom9Last; }
            set
            {
                if (!NbrRoom9Last.Equals(value))
                {
                    _nbrRoom9Last = value;
                    RaisePropertyChanged("NbrRoom9Last");
                }
            }
        }

        private decimal _rate9Last;
        [DataMember]
        public decimal Rate9Last
        {
            get { return _rate9Last; }
            set
            {
                if (!Rate9Last.Equals(value))
                {
                    _rate9Last = value;
                    RaisePropertyChanged("Rate9Last");
                }
            }
        }

        private decimal _userTotal9Last;
        [DataMember]
        public decimal UserTotal9Last
        {
            get { return _userTotal9Last; }
            set
            {
                if (!UserTotal9Last.Equals(value))
                {
                    _userTotal9Last = value;
                    RaisePropertyChanged("UserTotal9Last");
                }
            }
        }
        #endregion

        #region Period 10
        /// <summary>
        /// UserTotal10Last is not computed from NbrRoom10Last or Rate10Last. Each of the four
        /// period 10 Last values changes only when assigned directly.
        /// </summary>
        private decimal _grandTotalRoom10Last;
        [DataMember]
        public decimal GrandTotalRoom10Last
        {
            get { return _grandTotalRoom10Last; }
            set
            {
                if (!GrandTotalRoom10Last.Equals(value))
                {
                    _grandTotalRoom10Last = value;
                    RaisePropertyChanged("GrandTotalRoom10Last");
                }
            }
        }

        private decimal _nbrRoom10Last;
        [DataMember]
        public decimal NbrRoom10Last
        {
            get { return _nbrRoom10Last; }
            set
            {
                if (!NbrRoom10Last.Equals(value))
                {
                    _nbrRoom10Last = value;
                    RaisePropertyChanged("NbrRoom10Last");
                }
            }
        }

        private decimal _rate10Last;
        [DataMember]
        public decimal Rate10Last
        {
            get { return _rate10Last; }
            set
            {
                if (!Rate10Last.Equals(value))
                {
                    _rate10Last = value;
                    RaisePropertyChanged("Rate10Last");
                }
            }
        }

        private decimal _userTotal10Last;
        [DataMember]
        public decimal UserTotal10Last
        {
            get { return _userTotal10Last; }
            set
            {
                if (!UserTotal10Last.Equals(value))
                {
                    _userTotal10Last = value;
                    RaisePropertyChanged("UserTotal10Last");
                }
            }
        }
        #endregion

        #region Period 11
        private decimal _grandTotalRoom11Last;
        [DataMember]
        public decimal GrandTotalRoom11Last
        {
            get { return _grandTotalRoom11Last; }
            set
            {
                if (!GrandTotalRoom11Last.Equals(value))
                {
                    _grandTotalRoom11Last = value;
                    RaisePropertyChanged("GrandTotalRoom11Last");
                }
            }
        }

        private decimal _nbrRoom11Last;
        [DataMember]
        public decimal NbrRoom11Last
        {
            get { return _nbrRoom11Last; }
            set
            {
                if (!NbrRoom11Last.Equals(value))
                {
                    _nbrRoom11Last = value;
                    RaisePropertyChanged("NbrRoom11Last");
                }
            }
        }

        private decimal _rate11Last;
        [DataMember]
        public decimal Rate11Last
        {
            get { return _rate11Last; }
            set
            {
                if (!Rate11Last.Equals(value))
                {
                    _rate11Last = value;
                    RaisePropertyChanged("Rate11Last");
                }
            }
        }

        private decimal _userTotal11Last;
        [DataMember]
        public decimal UserTotal11Last
        {
            get { return _userTotal11Last; }
            set
            {
                if (!UserTotal11Last.Equals(value))
                {
                    _userTotal11Last = value;
                    RaisePropertyChanged("UserTotal11Last");
                }
            }
        }
        #endregion

        #region Period 12
        /// <summary>
        /// Period 12 closes the Last group. The year totals that follow are likewise stored values,
        /// not sums of these twelve periods.
        /// </summary>
        private decimal _grandTotalRoom12Last;
        [DataMember]
        public decimal GrandTotalRoom12Last
        {
            get { return _grandTotalRoom12Last; }
            set
            {
                if (!GrandTotalRoom12Last.Equals(value))
                {
                    _grandTotalRoom12Last = value;
                    RaisePropertyChanged("GrandTotalRoom12Last");
                }
            }
        }

        private decimal _nbrRoom12Last;
        [DataMember]
        public decimal NbrRoom12Last
        {
            get { return _nbrRoom12Last; }
            set
            {
                if (!NbrRoom12Last.Equals(value))
                {
                    _nbrRoom12Last = value;
                    RaisePropertyChanged("NbrRoom12Last");
                }
            }
        }

        private decimal _rate12Last;
        [DataMember]
        public decimal Rate12Last
        {
            get { return _rate12Last; }
            set
            {
                if (!Rate12Last.Equals(value))
                {
                    _rate12Last = value;
                    RaisePropertyChanged("Rate12Last");
                }
            }
        }

        private decimal _userTotal12Last;
        [DataMember]
        public decimal UserTotal12Last
        {
            get { return _userTotal12Last; }
            set
            {
                if (!UserTotal12Last.Equals(value))
                {
                    _userTotal12Last = value;
                    RaisePropertyChanged("UserTotal12Last");
                }
            }
        }
        #endregion

        /// <summary>
        /// YearTotalRoomLast stays at whatever was last assigned. Filling every GrandTotalRoomLast
        /// leaves it unchanged.
        /// </summary>
        private decimal _yearTotalRoomLast;
        [DataMember]
        public decimal YearTotalRoomLast
        {
            get { return _yearTotalRoomLast; }
            set
            {
                if (!YearTotalRoomLast.Equals(value))
                {
                    _yearTotalRoomLast = value;
                    RaisePropertyChanged("YearTotalRoomLast");
                }
            }
        }

        private decimal _yearTotalRateLast;
        [DataMember]
        public decimal YearTotalRateLast
        {
            get { return _yearTotalRateLast; }
            set
            {
                if (!YearTotalRateLast.Equals(value))
                {
                    _yearTotalRateLast = value;
                    RaisePropertyChanged("YearTotalRateLast");
                }
            }
        }

        private decimal _yearTotalUserTotalLast;
        [DataMember]
        public decimal YearTotalUserTotalLast
        {
            get { return _yearTotalUserTotalLast; }
            set
            {
                if (!YearTotalUserTotalLast.Equals(value))
                {
                    _yearTotalUserTotalLast = value;
                    RaisePropertyChanged("YearTotalUserTotalLast");
                }
            }
        }
        #endregion

        #region budgétisé
        #region Period 1
        /// <summary>
        /// The Budget group mirrors the Last group: four decimals per period, no dates, no flags,
        /// and three stored year totals. The same value comparison means 500.00m over 500m raises
        /// nothing.
        /// </summary>
        private decimal _grandTotalRoom1Budget;
        [DataMember]
        public decimal GrandTotalRoom1Budget
        {
            get { return _grandTotalRoom1Budget; }
            set
            {
                if (!GrandTotalRoom1Budget.Equals(value))
                {
                    _grandTotalRoom1Budget = value;
                    RaisePropertyChanged("GrandTotalRoom1Budget");
                }
            }
        }

        private decimal _nbrRoom1Budget;
        [DataMember]
        public decimal NbrRoom1Budget
        {
            get { return _nbrRoom1Budget; }
            set
            {
                if (!NbrRoom1Budget.Equals(value))
                {
                    _nbrRoom1Budget = value;
                    RaisePropertyChanged("NbrRoom1Budget");
                }
            }
        }

        private decimal _rate1Budget;
        [DataMember]
        public decimal Rate1Budget
        {
            get { return _rate1Budget; }
            set
            {
                if (!Rate1Budget.Equals(value))
                {
                    _rate1Budget = value;
                    RaisePropertyChanged("Rate1Budget");
                }
            }
        }

        private decimal _userTotal1Budget;
        [DataMember]
        public decimal UserTotal1Budget
        {
            get { return _userTotal1Budget; }
            set
            {
                if (!UserTotal1Budget.Equals(value))
                {
                    _userTotal1Budget = value;
                    RaisePropertyChanged("UserTotal1Budget");
                }
            }
        }
        #endregion

        #region Period 2
        /// <summary>
        /// A handler comparing current and budget figures, such as NbrRoom2 against NbrRoom2Budget,
        /// must listen for both names, because changing one raises only its own.
        /// </summary>
        private decimal _grandTotalRoom2Budget;
        [DataMember]
        public decimal GrandTotalRoom2Budget
        {
            get { return _grandTotalRoom2Budget; }
            set
            {
                if (!GrandTotalRoom2Budget.Equals(value))
                {
                    _grandTotalRoom2Budget = value;
                    RaisePropertyChanged("GrandTotalRoom2Budget");
                }
            }
        }

        private decimal _nbrRoom2Budget;
        [DataMember]
        public decimal NbrRoom2Budget
        {
            get { return _nbrRoom2Budget; }
            set
            {
                if (!NbrRoom2Budget.Equals(value))
                {
                    _nbrRoom2Budget = value;
                    RaisePropertyChanged("NbrRoom2Budget");
                }
            }
        }

        private decimal _rate2Budget;
        [DataMember]
        public decimal Rate2Budget
        {
            get { return _rate2Budget; }
            set
            {
                if (!Rate2Budget.Equals(value))
                {
                    _rate2Budget = value;
                    RaisePropertyChanged("Rate2Budget");
                }
            }
        }

        private decimal _userTotal2Budget;
        [DataMember]
        public decimal UserTotal2Budget
        {
            get { return _userTotal2Budget; }
            set
            {
                if (!UserTotal2Budget.Equals(value))
                {
                    _userTotal2Budget = value;
                    RaisePropertyChanged("UserTotal2Budget");
                }
            }
        }
        #endregion

        #region Period 3
        private decimal _grandTotalRoom3Budget;
        [DataMember]
        public decimal GrandTotalRoom3Budget
        {
            get { return _grandTotalRoom3Budget; }
            set
            {
                if (!GrandTotalRoom3Budget.Equals(value))
                {
                    _grandTotalRoom3Budget = value;
                    RaisePropertyChanged("GrandTotalRoom3Budget");
                }
            }
        }

        private decimal _nbrRoom3Budget;
        [DataMember]
        public decimal NbrRoom3Budget
        {
            get { return _nbrRoom3Budget; }
            set
            {
                if (!NbrRoom3Budget.Equals(value))
                {
                    _nbrRoom3Budget = value;
                    RaisePropertyChanged("NbrRoom3Budget");
                }
            }
        }

        private decimal _rate3Budget;
        [DataMember]
        public decimal Rate3Budget
        {
            get { return _rate3Budget; }
            set
            {
                if (!Rate3Budget.Equals(value))
                {
                    _rate3Budget = value;
                    RaisePropertyChanged("Rate3Budget");
                }
            }
        }

        private decimal _userTotal3Budget;
        [DataMember]
        public decimal UserTotal3Budget
        {
            get { return _userTotal3Budget; }
            set
            {
                if (!UserTotal3Budget.Equals(value))
                {
                    _userTotal3Budget = value;
                    RaisePropertyChanged("UserTotal3Budget");
                }
            }
        }
        #endregion

        #region Period 4
        private decimal _grandTotalRoom4Budget;
        [DataMember]
        public decimal GrandTotalRoom4Budget
        {
            get { return _grandTotalRoom4Budget; }
            set
            {
                if (!GrandTotalRoom4Budget.Equals(value))
                {
                    _grandTotalRoom4Budget = value;
                    RaisePropertyChanged("GrandTotalRoom4Budget");
                }
            }
        }

        private decimal _nbrRoom4Budget;
        [DataMember]
        public decimal NbrRoom4Budget
        {
            get { return _nbrRoom4Budget; }
            set
            {
                if (!NbrRoom4Budget.Equals(value))
                {
                    _nbrRoom4Budget = value;
                    RaisePropertyChanged("NbrRoom4Budget");
                }
            }
        }

        private decimal _rate4Budget;
        [DataMember]
        public decimal Rate4Budget
        {
            get { return _rate4Budget; }
            set
            {
                if (!Rate4Budget.Equals(value))
                {
                    _rate4Budget = value;
                    RaisePropertyChanged("Rate4Budget");
                }
            }
        }

        private decimal _userTotal4Budget;
        [DataMember]
        public decimal UserTotal4Budget
        {
            get { return _userTotal4Budget; }
            set
            {
                if (!UserTotal4Budget.Equals(value))
                {
                    _userTotal4Budget = value;
                    RaisePropertyChanged("UserTotal4Budget");
                }
            }
        }
        #endregion

        #region Period 5
        /// <summary>
        /// Budget amounts are not validated. Negative or zero values are stored and announced like
        /// any other change.
        /// </summary>
        private decimal _grandTotalRoom5Budget;
        [DataMember]
        public decimal GrandTotalRoom5Budget
        {
            get { return _grandTotalRoom5Budget; }
            set
            {
                if (!GrandTotalRoom5Budget.Equals(value))
                {
                    _grandTotalRoom5Budget = value;
                    RaisePropertyChanged("GrandTotalRoom5Budget");
                }
            }
        }

        private decimal _nbrRoom5Budget;
        [DataMember]
        public decimal NbrRoom5Budget
        {
            get { return _nbrRoom5Budget; }
            set
            {
                if (!NbrRoom5Budget.Equals(value))
                {
                    _nbrRoom5Budget = value;
                    RaisePropertyChanged("NbrRoom5Budget");
                }
            }
        }

        private decimal _rate5Budget;
        [DataMember]
        public decimal Rate5Budget
        {
            get { return _rate5Budget; }
            set
            {
                if (!Rate5Budget.Equals(value))
                {
                    _rate5Budget = value;
                    RaisePropertyChanged("Rate5Budget");
                }
            }
        }

        private decimal _userTotal5Budget;
        [DataMember]
        public decimal UserTotal5Budget
        {
            get { return _userTotal5Budget; }
            set
            {
                if (!UserTotal5Budget.Equals(value))
                {
                    _userTotal5Budget = value;
                    RaisePropertyChanged("UserTotal5Budget");
                }
            }
        }
        #endregion

        #region Period 6
        private decimal _grandTotalRoom6Budget;
        [DataMember]
        public decimal GrandTotalRoom6Budget
        {
            get { return _grandTotalRoom6Budget; }
            set
            {
                if (!GrandTotalRoom6Budget.Equals(value))
                {
                    _grandTotalRoom6Budget = value;
                    RaisePropertyChanged("GrandTotalRoom6Budget");
                }
            }
        }

        private decimal _nbrRoom6Budget;
        [DataMember]
        public decimal NbrRoom6Budget
        {
            get { return _nbrRoom6Budget; }
            set
            {
                if (!NbrRoom6Budget.Equals(value))
                {
                    _nbrRoom6Budget = value;
                    RaisePropertyChanged("NbrRoom6Budget");
                }
            }
        }

        private decimal _rate6Budget;
        [DataMember]
        public decimal Rate6Budget
        {
            get { return _rate6Budget; }
            set
            {
                if (!Rate6Budget.Equals(value))
                {
                    _rate6Budget = value;
                    RaisePropertyChanged("Rate6Budget");
                }
            }
        }

        private decimal _userTotal6Budget;
        [DataMember]
        public decimal UserTotal6Budget
        {
            get { return _userTotal6Budget; }
            set
            {
                if (!UserTotal6Budget.Equals(value))
                {
                    _userTotal6Budget = value;
                    RaisePropertyChanged("UserTotal6Budget");
                }
            }
        }
        #endregion

        #region Period 7
        private decimal _grandTotalRoom7Budget;
        [DataMember]
        public decimal GrandTotalRoom7Budget
        {
            get { return _grandTotalRoom7Budget; }
            set
            {
                if (!GrandTotalRoom7Budget.Equals(value))
                {
                    _grandTotalRoom7Budget = value;
                    RaisePropertyChanged("GrandTotalRoom7Budget");
                }
            }
        }

        private decimal _nbrRoom7Budget;
        [DataMember]
        public decimal NbrRoom7Budget
        {
            get { return _nbrRoom7Budget; }
            set
            {
                if (!NbrRoom7Budget.Equals(value))
                {
                    _nbrRoom7Budget = value;
                    RaisePropertyChanged("NbrRoom7Budget");
                }
            }
        }

        private decimal _rate7Budget;
        [DataMember]
        public decimal Rate7Budget
        {
            get { return _rate7Budget; }
            set
            {
                if (!Rate7Budget.Equals(value))
                {
                    _rate7Budget = value;
                    RaisePropertyChanged("Rate7Budget");
                }
            }
        }

        private decimal _userTotal7Budget;
        [DataMember]
        public decimal UserTotal7Budget
        {
            get { return _userTotal7Budget; }
            set
            {
                if (!UserTotal7Budget.Equals(value))
                {
                    _userTotal7Budget = value;
                    RaisePropertyChanged("UserTotal7Budget");
                }
            }
        }
        #endregion

        #region Period 8
        private decimal _grandTotalRoom8Budget;
        [DataMember]
        public decimal GrandTotalRoom8Budget
        {
            get { return _grandTotalRoom8Budget; }
            set
            {
                if (!GrandTotalRoom8Budget.Equals(value))
                {
                    _grandTotalRoom8Budget = value;
                    RaisePropertyChanged("GrandTotalRoom8Budget");
                }
            }
        }

        private decimal _nbrRoom8Budget;
        [DataMember]
        public decimal NbrRoom8Budget
        {
            get { return _nbrRoom8Budget; }
            set
            {
                if (!NbrRoom8Budget.Equals(value))
                {
                    _nbrRoom8Budget = value;
                    RaisePropertyChanged("NbrRoom8Budget");
                }
            }
        }

        private decimal _rate8Budget;
        [DataMember]
        public decimal Rate8Budget
        {
            get { return _rate8Budget; }
            set
            {
                if (!Rate8Budget.Equals(value))
                {
                    _rate8Budget = value;
                    RaisePropertyChanged("Rate8Budget");
                }
            }
        }

        private decimal _userTotal8Budget;
        [DataMember]
        public decimal UserTotal8Budget
        {
            get { return _userTotal8Budget; }
            set
            {
                if (!UserTotal8Budget.Equals(value))
                {
                    _userTotal8Budget = value;
                    RaisePropertyChanged("UserTotal8Budget");
                }
            }
        }
        #endregion

        #region Period 9
        private decimal _grandTotalRoom9Budget;
        [DataMember]
        public decimal GrandTotalRoom9Budget
        {
            get { return _grandTotalRoom9Budget; }
            set
            {
                if (!GrandTotalRoom9Budget.Equals(value))
                {
                    _grandTotalRoom9Budget = value;
                    RaisePropertyChanged("GrandTotalRoom9Budget");
                }
            }
        }

        private decimal _nbrRoom9Budget;
        [DataMember]
        public decimal NbrRoom9Budget
        {
            get { return _nbrRoom9Budget; }
            set
            {
                if (!NbrRoom9Budget.Equals(value))
                {
                    _nbrRoom9Budget = value;
                    RaisePropertyChanged("NbrRoom9Budget");
                }
            }
        }

        private decimal _rate9Budget;
        [DataMember]
        public decimal Rate9Budget
        {
            get { return _rate9Budget; }
            set
            {
                if (!Rate9Budget.Equals(value))
                {
                    _rate9Budget = value;
                    RaisePropertyChanged("Rate9Budget");
                }
            }
        }

        private decimal _userTotal9Budget;
        [DataMember]
        public decimal UserTotal9Budget
        {
            get { return _userTotal9Budget; }
            set
            {
                if (!UserTotal9Budget.Equals(value))
                {
                    _userTotal9Budget = value;
                    RaisePropertyChanged("UserTotal9Budget");
                }
            }
        }
        #endregion

        #region Period 10
        private decimal _grandTotalRoom10Budget;
        [DataMember]
        public decimal GrandTotalRoom10Budget
        {
            get { return _grandTotalRoom10Budget; }
            set
            {
                if (!GrandTotalRoom10Budget.Equals(value))
                {
                    _grandTotalRoom10Budget = value;
                    RaisePropertyChanged("GrandTotalRoom10Budget");
                }
            }
        }

        private decimal _nbrRoom10Budget;
        [DataMember]
        public decimal NbrRoom10Budget
        {
            get { return _nbrRoom10Budget; }
            set
            {
                if (!NbrRoom10Budget.Equals(value))
                {
                    _nbrRoom10Budget = value;
                    RaisePropertyChanged("NbrRoom10Budget");
                }
            }
        }

        private decimal _rate10Budget;
        [DataMember]
        public decimal Rate10Budget
        {
            get { return _rate10Budget; }
            set
            {
                if (!Rate10Budget.Equals(value))
                {
                    _rate10Budget = value;
                    RaisePropertyChanged("Rate10Budget");
                }
            }
        }

        private decimal _userTotal10Budget;
        [DataMember]
        public decimal UserTotal10Budget
        {
            get { return _userTotal10Budget; }
            set
            {
                if (!UserTotal10Budget.Equals(value))
                {
                    _userTotal10Budget = value;
                    RaisePropertyChanged("UserTotal10Budget");
                }
            }
        }
        #endregion

        #region Period 11
        private decimal _grandTotalRoom11Budget;
        [DataMember]
        public decimal GrandTotalRoom11Budget
        {
            get { return _grandTotalRoom11Budget; }
            set
            {
                if (!GrandTotalRoom11Budget.Equals(value))
                {
                    _grandTotalRoom11Budget = value;
                    RaisePropertyChanged("GrandTotalRoom11Budget");
                }
            }
        }

        private decimal _nbrRoom11Budget;
        [DataMember]
        public decimal NbrRoom11Budget
        {
            get { return _nbrRoom11Budget; }
            set
            {
                if (!NbrRoom11Budget.Equals(value))
                {
                    _nbrRoom11Budget = value;
                    RaisePropertyChanged("NbrRoom11Budget");
                }
            }
        }

        private decimal _rate11Budget;
        [DataMember]
        public decimal Rate11Budget
        {
            get { return _rate11Budget; }
            set
            {
                if (!Rate11Budget.Equals(value))
                {
                    _rate11Budget = value;
                    RaisePropertyChanged("Rate11Budget");
                }
            }
        }

        private decimal _userTotal11Budget;
        [DataMember]
        public decimal UserTotal11Budget
        {
            get { return _userTotal11Budget; }
            set
            {
                if (!UserTotal11Budget.Equals(value))
                {
                    _userTotal11Budget = value;
                    RaisePropertyChanged("UserTotal11Budget");
                }
            }
        }
        #endregion

        #region Period 12
        /// <summary>
        /// Period 12 closes the Budget group. Nothing links its values to period 12 of the current
        /// or Last groups.
        /// </summary>
        private decimal _grandTotalRoom12Budget;
        [DataMember]
        public decimal GrandTotalRoom12Budget
        {
            get { return _grandTotalRoom12Budget; }
            set
            {
                if (!GrandTotalRoom12Budget.Equals(value))
                {
                    _grandTotalRoom12Budget = value;
                    RaisePropertyChanged("GrandTotalRoom12Budget");
                }
            }
        }

        private decimal _nbrRoom12Budget;
        [DataMember]
        public decimal NbrRoom12Budget
        {
            get { return _nbrRoom12Budget; }
            set
            {
                if (!NbrRoom12Budget.Equals(value))
                {
                    _nbrRoom12Budget = value;
                    RaisePropertyChanged("NbrRoom12Budget");
                }
            }
        }

        private decimal _rate12Budget;
        [DataMember]
        public decimal Rate12Budget
        {
            get { return _rate12Budget; }
            set
            {
                if (!Rate12Budget.Equals(value))
                {
                    _rate12Budget = value;
                    RaisePropertyChanged("Rate12Budget");
                }
            }
        }

        private decimal _userTotal12Budget;
        [DataMember]
        public decimal UserTotal12Budget
        {
            get { return _userTotal12Budget; }
            set
            {
                if (!UserTotal12Budget.Equals(value))
                {
                    _userTotal12Budget = value;
                    RaisePropertyChanged("UserTotal12Budget");
                }
            }
        }
        #endregion

        /// <summary>
        /// YearTotalRoomBudget is stored independently of the twelve budget periods and changes
        /// only on direct assignment.
        /// </summary>
        private decimal _yearTotalRoomBudget;
        [DataMember]
        public decimal YearTotalRoomBudget
        {
            get { return _yearTotalRoomBudget; }
            set
            {
                if (!YearTotalRoomBudget.Equals(value))
                {
                    _yearTotalRoomBudget = value;
                    RaisePropertyChanged("YearTotalRoomBudget");
                }
            }
        }

        private decimal _yearTotalRateBudget;
        [DataMember]
        public decimal YearTotalRateBudget
        {
            get { return _yearTotalRateBudget; }
            set
            {
                if (!YearTotalRateBudget.Equals(value))
                {
                    _yearTotalRateBudget = value;
                    RaisePropertyChanged("YearTotalRateBudget");
                }
            }
        }

        private decimal _yearTotalUserTotalBudget;
        [DataMember]
        public decimal YearTotalUserTotalBudget
        {
            get { return _yearTotalUserTotalBudget; }
            set
            {
                if (!YearTotalUserTotalBudget.Equals(value))
                {
                    _yearTotalUserTotalBudget = value;
                    RaisePropertyChanged("YearTotalUserTotalBudget");
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// The event is not a [DataMember], so subscribers are never serialized. A deserialized
        /// instance starts with PropertyChanged null until something subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter in the class routes its notification through here. An override in a derived
        /// class therefore sees all changes, and if it does not call the base method, no
        /// PropertyChanged event reaches subscribers.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // With no subscribers the method returns without allocating anything. With several,
            // the multicast delegate calls them in subscription order, and an exception in one
            // stops the later ones from running.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The constants hold the same strings as the property names, so handlers can compare
        /// e.PropertyName against them. They cover Name and, for each of the twelve periods,
        /// NbrRoom, Rate and UserTotal in the current, Last and Budget groups, plus StartDate and
        /// EndDate for the current group. OrganisationId, SiteId, ReadOnly, the GrandTotalRoom and
        /// IsChanged members and the year totals have no constant here.
        /// </summary>
        public static class ColumnNames
        {
            public const string Name = "Name";
            /// <summary>
            /// Each constant's text equals its own identifier, so a renamed property needs its
            /// constant renamed too, or comparisons against it stop matching.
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
            /// <summary>
            /// The Last constants list only NbrRoom, Rate and UserTotal per period, because that
            /// group has no date properties.
            /// </summary>
            public const string NbrRoom1Last = "NbrRoom1Last";
            public const string Rate1Last = "Rate1Last";
            public const string UserTotal1Last = "UserTotal1Last";
            public const string NbrRoom2Last = "NbrRoom2Last";
            public const string Rate2Last = "Rate2Last";
            public const string UserTotal2Last = "UserTotal2Last";
            public const string NbrRoom3Last = "NbrRoom3Last";
            public const string Rate3Last = "Rate3Last";
            public const string UserTotal3Last = "UserTotal3Last";
            public const string NbrRoom4Last = "NbrRoom4Last";
            public const string Rate4Last = "Rate4Last";
            public const string UserTotal4Last = "UserTotal4Last";
            public const string NbrRoom5Last = "NbrRoom5Last";
            public const string Rate5Last = "Rate5Last";
            public const string UserTotal5Last = "UserTotal5Last";
            public const string NbrRoom6Last = "NbrRoom6Last";
            public const string Rate6Last = "Rate6Last";
            public const string UserTotal6Last = "UserTotal6Last";
            public const string NbrRoom7Last = "NbrRoom7Last";
            public const string Rate7Last = "Rate7Last";
            public const string UserTotal7Last = "UserTotal7Last";
            public const string NbrRoom8Last = "NbrRoom8Last";
            public const string Rate8Last = "Rate8Last";
            public const string UserTotal8Last = "UserTotal8Last";
            public const string NbrRoom9Last = "NbrRoom9Last";
            public const string Rate9Last = "Rate9Last";
            public const string UserTotal9Last = "UserTotal9Last";
            public const string NbrRoom10Last = "NbrRoom10Last";
            public const string Rate10Last = "Rate10Last";
            public const string UserTotal10Last = "UserTotal10Last";
            public const string NbrRoom11Last = "NbrRoom11Last";
            public const string Rate11Last = "Rate11Last";
            public const string UserTotal11Last = "UserTotal11Last";
            public const string NbrRoom12Last = "NbrRoom12Last";
            public const string Rate12Last = "Rate12Last";
            public const string UserTotal12Last = "UserTotal12Last";
            /// <summary>
            /// The Budget constants follow the same three-per-period pattern as the Last ones, for
            /// periods 1 through 12.
            /// </summary>
            public const string NbrRoom1Budget = "NbrRoom1Budget";
            public const string Rate1Budget = "Rate1Budget";
            public const string UserTotal1Budget = "UserTotal1Budget";
            public const string NbrRoom2Budget = "NbrRoom2Budget";
            public const string Rate2Budget = "Rate2Budget";
            public const string UserTotal2Budget = "UserTotal2Budget";
            public const string NbrRoom3Budget = "NbrRoom3Budget";
            public const string Rate3Budget = "Rate3Budget";
            public const string UserTotal3Budget = "UserTotal3Budget";
            public const string NbrRoom4Budget = "NbrRoom4Budget";
            public const string Rate4Budget = "Rate4Budget";
            public const string UserTotal4Budget = "UserTotal4Budget";
            public const string NbrRoom5Budget = "NbrRoom5Budget";
            public const string Rate5Budget = "Rate5Budget";
            public const string UserTotal5Budget = "UserTotal5Budget";
            public const string NbrRoom6Budget = "NbrRoom6Budget";
            public const string Rate6Budget = "Rate6Budget";
            public const string UserTotal6Budget = "UserTotal6Budget";
            public const string NbrRoom7Budget = "NbrRoom7Budget";
            public const string Rate7Budget = "Rate7Budget";
            public const string UserTotal7Budget = "UserTotal7Budget";
            public const string NbrRoom8Budget = "NbrRoom8Budget";
            public const string Rate8Budget = "Rate8Budget";
            public const string UserTotal8Budget = "UserTotal8Budget";
            public const string NbrRoom9Budget = "NbrRoom9Budget";
            public const string Rate9Budget = "Rate9Budget";
            public const string UserTotal9Budget = "UserTotal9Budget";
            public const string NbrRoom10Budget = "NbrRoom10Budget";
            public const string Rate10Budget = "Rate10Budget";
            public const string UserTotal10Budget = "UserTotal10Budget";
            public const string NbrRoom11Budget = "NbrRoom11Budget";
            public const string Rate11Budget = "Rate11Budget";
            public const string UserTotal11Budget = "UserTotal11Budget";
            public const string NbrRoom12Budget = "NbrRoom12Budget";
            public const string Rate12Budget = "Rate12Budget";
            public const string UserTotal12Budget = "UserTotal12Budget";
        }
    }
}
