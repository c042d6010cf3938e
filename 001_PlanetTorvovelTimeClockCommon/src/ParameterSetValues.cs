/*
 * Holds one row of a parameter set as a change-notifying, data-contract-serializable record and
 * turns it into the SQL parameters used to save it. Besides its id, type id and site id, it has
 * ten nullable slots each for integers, decimals, dates, strings and Booleans, and each slot has a
 * matching display string. Each setter writes its field and then calls the base class's
 * RaisePropertyChanged with the property name, and skips both when the new value compares equal to
 * the stored one. SqlParameters reads the current property values in a fixed grouped order and
 * takes every parameter name from the ColumnNames constants, so the properties, the array and the
 * constants must change together.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// With DataContract on the class, DataContractSerializer writes only the members marked
    /// DataMember. A property added without that attribute is left out of serialized copies and
    /// stays at its default after deserializing. No DataMember here sets Name or Order, so each
    /// member is named after its property and, by the serializer's rules, comes after the base
    /// type's members in alphabetical order rather than in the order declared here.
    /// </summary>
    [DataContract]
    public class ParameterSetValues : Record
    {
        #region - Data Contract Properties -

        /// <summary>
        /// The serialized member name comes from the property name, so renaming this or any other
        /// DataMember property changes the serialized form, and whatever reads or writes that form
        /// has to change with it.
        /// </summary>
        [DataMember]
        public Int32 ParameterSetValuesId
        {
            // Stores nothing of its own. It reads the base class's RecordId and converts it with
            // Utilities.ToInt, so its range and null handling are whatever that conversion gives.
            // SqlParameters does not use this Int32 view and sends the id through NullableRecordId
            // as an Int64? instead.
            get { return Utilities.ToInt(RecordId); }
            set
            {
                // Unlike every other setter in this class, this one has no equality check. Every
                // assignment, even of the current value, is passed to RecordId and raises the
                // ParameterSetValuesId notification, using this property's name rather than
                // RecordId's.
                RecordId = value;
                RaisePropertyChanged("ParameterSetValuesId");
            }
        }
        
        /// <summary>
        /// Non-nullable Int32 like SiteId, so a new instance starts at 0, and 0 is what
        /// SqlParameters passes for it if nothing assigns a value.
        /// </summary>
        private Int32 _parameterSetTypeId;
        /// <summary>
        /// When a DataMember is on a property, DataContractSerializer sets it through the setter.
        /// During deserialization the equality check compares against the field's default, so a 0
        /// is skipped and any other number is stored and raises its notification.
        /// </summary>
        [DataMember]
        public Int32 ParameterSetTypeId
        {
            get { return _parameterSetTypeId; }
            set
            {
                // Equals is called on the getter's result, which is the field itself, so assigning
                // the stored value again changes nothing. With 7 stored, setting 7 is skipped,
                // while setting 8 stores 8 and raises one ParameterSetTypeId notification. The
                // field is written before the notification, so a listener that reads the property
                // sees the new value.
                if (!ParameterSetTypeId.Equals(value))
                {
                    _parameterSetTypeId = value;
                    // The name is a string literal that must match the property name exactly.
                    // Renaming the property does not update it, and listeners waiting for the new
                    // name would then miss the change.
                    RaisePropertyChanged("ParameterSetTypeId");
                }
            }
        }
        
        /// <summary>
        /// Non-nullable like ParameterSetTypeId, so SqlParameters always has a number to pass for
        /// it: 0 when it was never set, never null.
        /// </summary>
        private Int32 _siteId;
        [DataMember]
        public Int32 SiteId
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
        /// First of ten nullable integer slots, Int01 to Int10, which all follow this pattern. Null
        /// means no value and reaches SqlParameters as a null Int32?; turning that into a database
        /// null is up to Utilities.MakeInputParameter.
        /// </summary>
        private Int32? _int01;
        [DataMember]
        public Int32? Int01
        {
            get { return _int01; }
            set
            {
                // Nullable<Int32>.Equals counts two nulls as equal and a null against a number as
                // different. Setting null over null is skipped. Setting null over 5 clears the
                // slot and raises Int01, and setting 5 over null stores 5 and raises it once.
                if (!Int01.Equals(value))
                {
                    _int01 = value;
                    RaisePropertyChanged("Int01");
                }
            }
        }
        
        /// <summary>
        /// Each typed slot has a display string that is stored, serialized and passed to
        /// SqlParameters separately. Nothing in this class derives it from Int01 or keeps the two
        /// in agreement, so code that changes Int01 must also set Int01Display if the text is meant
        /// to match.
        /// </summary>
        private String _int01Display;
        [DataMember]
        public String Int01Display
        {
            get { return _int01Display; }
            set
            {
                // Strings are compared by reference, not by content. Setting null over null is
                // skipped, and so is assigning the same instance or the same interned literal. A
                // string with the same text in a different instance, such as one built at run
                // time, still replaces the field and raises Int01Display.
                if (!Object.ReferenceEquals(Int01Display, value))
                {
                    _int01Display = value;
                    RaisePropertyChanged("Int01Display");
                }
            }
        }
        
        private Int32? _int02;
        [DataMember]
        public Int32? Int02
        {
            get { return _int02; }
            set
            {
                if (!Int02.Equals(value))
                {
                    _int02 = value;
                    RaisePropertyChanged("Int02");
                }
            }
        }
        
        /// <summary>
        /// Because of the reference check, code that rewrites the same text into Int02Display as a
        /// newly built string raises a notification each time, even though nothing visible changed.
        /// </summary>
        private String _int02Display;
        [DataMember]
        public String Int02Display
        {
            get { return _int02Display; }
            set
            {
                if (!Object.ReferenceEquals(Int02Display, value))
                {
                    _int02Display = value;
                    RaisePropertyChanged("Int02Display");
                }
            }
        }
        
        /// <summary>
        /// Int03 to Int10 repeat the Int01 pair exactly. Adding or removing a slot means changing
        /// the field, the property, the notification string, the SqlParameters entry and the
        /// ColumnNames constant together; leaving one out breaks the match between them.
        /// </summary>
        private Int32? _int03;
        [DataMember]
        public Int32? Int03
        {
            get { return _int03; }
            set
            {
                if (!Int03.Equals(value))
                {
                    _int03 = value;
                    RaisePropertyChanged("Int03");
                }
            }
        }
        
        private String _int03Display;
        [DataMember]
        public String Int03Display
        {
            get { return _int03Display; }
            set
            {
                if (!Object.ReferenceEquals(Int03Display, value))
                {
                    _int03Display = value;
                    RaisePropertyChanged("Int03Display");
                }
            }
        }
        
        private Int32? _int04;
        [DataMember]
        public Int32? Int04
        {
            get { return _int04; }
            set
            {
                if (!Int04.Equals(value))
                {
                    _int04 = value;
                    RaisePropertyChanged("Int04");
                }
            }
        }
        
        private String _int04Display;
        [DataMember]
        public String Int04Display
        {
            get { return _int04Display; }
            set
            {
                if (!Object.ReferenceEquals(Int04Display, value))
                {
                    _int04Display = value;
                    RaisePropertyChanged("Int04Display");
                }
            }
        }
        
        private Int32? _int05;
        [DataMember]
        public Int32? Int05
        {
            get { return _int05; }
            set
            {
                if (!Int05.Equals(value))
                {
                    _int05 = value;
                    RaisePropertyChanged("Int05");
                }
            }
        }
        
        private String _int05Display;
        [DataMember]
        public String Int05Display
        {
            get { return _int05Display; }
            set
            {
                if (!Object.ReferenceEquals(Int05Display, value))
                {
                    _int05Display = value;
                    RaisePropertyChanged("Int05Display");
                }
            }
        }
        
        private Int32? _int06;
        [DataMember]
        public Int32? Int06
        {
            get { return _int06; }
            set
            {
                if (!Int06.Equals(value))
                {
                    _int06 = value;
                    RaisePropertyChanged("Int06");
                }
            }
        }
        
        private String _int06Display;
        [DataMember]
        public String Int06Display
        {
            get { return _int06Display; }
            set
            {
                if (!Object.ReferenceEquals(Int06Display, value))
                {
                    _int06Display = value;
                    RaisePropertyChanged("Int06Display");
                }
            }
        }
        
        private Int32? _int07;
        [DataMember]
        public Int32? Int07
        {
            get { return _int07; }
            set
            {
                if (!Int07.Equals(value))
                {
                    _int07 = value;
                    RaisePropertyChanged("Int07");
                }
            }
        }
        
        private String _int07Display;
        [DataMember]
        public String Int07Display
        {
            get { return _int07Display; }
            set
            {
                if (!Object.ReferenceEquals(Int07Display, value))
                {
                    _int07Display = value;
                    RaisePropertyChanged("Int07Display");
                }
            }
        }
        
        private Int32? _int08;
        [DataMember]
        public Int32? Int08
        {
            get { return _int08; }
            set
            {
                if (!Int08.Equals(value))
                {
                    _int08 = value;
                    RaisePropertyChanged("Int08");
                }
            }
        }
        
        private String _int08Display;
        [DataMember]
        public String Int08Display
        {
            get { return _int08Display; }
            set
            {
                if (!Object.ReferenceEquals(Int08Display, value))
                {
                    _int08Display = value;
                    RaisePropertyChanged("Int08Display");
                }
            }
        }
        
        private Int32? _int09;
        [DataMember]
        public Int32? Int09
        {
            get { return _int09; }
            set
            {
                if (!Int09.Equals(value))
                {
                    _int09 = value;
                    RaisePropertyChanged("Int09");
                }
            }
        }
        
        private String _int09Display;
        [DataMember]
        public String Int09Display
        {
            get { return _int09Display; }
            set
            {
                if (!Object.ReferenceEquals(Int09Display, value))
                {
                    _int09Display = value;
                    RaisePropertyChanged("Int09Display");
                }
            }
        }
        
        /// <summary>
        /// Last integer slot. SqlParameters lists the ten integer values together, followed by
        /// their ten display strings, rather than the value-and-display pairs declared here.
        /// </summary>
        private Int32? _int10;
        [DataMember]
        public Int32? Int10
        {
            get { return _int10; }
            set
            {
                if (!Int10.Equals(value))
                {
                    _int10 = value;
                    RaisePropertyChanged("Int10");
                }
            }
        }
        
        private String _int10Display;
        [DataMember]
        public String Int10Display
        {
            get { return _int10Display; }
            set
            {
                if (!Object.ReferenceEquals(Int10Display, value))
                {
                    _int10Display = value;
                    RaisePropertyChanged("Int10Display");
                }
            }
        }
        
        /// <summary>
        /// Decimal slots keep whatever decimal? they are given, with no rounding or scale applied
        /// in this class. How much precision and scale reaches the database depends on the
        /// parameter Utilities.MakeInputParameter builds and on the column.
        /// </summary>
        private Decimal? _dec01;
        [DataMember]
        public Decimal? Dec01
        {
            get { return _dec01; }
            set
            {
                // Decimal.Equals compares numeric value and ignores scale. With 1.5 stored,
                // assigning 1.50 counts as equal, so the field keeps 1.5 with one decimal place
                // and no Dec01 notification is raised. Assigning 1.51 or null does change the
                // field and raises it.
                if (!Dec01.Equals(value))
                {
                    _dec01 = value;
                    RaisePropertyChanged("Dec01");
                }
            }
        }
        
        /// <summary>
        /// Since Dec01 ignores a change of scale alone, code that wants the text for 1.50 instead
        /// of 1.5 has to assign that text here itself.
        /// </summary>
        private String _dec01Display;
        [DataMember]
        public String Dec01Display
        {
            get { return _dec01Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec01Display, value))
                {
                    _dec01Display = value;
                    RaisePropertyChanged("Dec01Display");
                }
            }
        }
        
        private Decimal? _dec02;
        [DataMember]
        public Decimal? Dec02
        {
            get { return _dec02; }
            set
            {
                if (!Dec02.Equals(value))
                {
                    _dec02 = value;
                    RaisePropertyChanged("Dec02");
                }
            }
        }
        
        private String _dec02Display;
        [DataMember]
        public String Dec02Display
        {
            get { return _dec02Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec02Display, value))
                {
                    _dec02Display = value;
                    RaisePropertyChanged("Dec02Display");
                }
            }
        }
        
        private Decimal? _dec03;
        [DataMember]
        public Decimal? Dec03
        {
            get { return _dec03; }
            set
            {
                if (!Dec03.Equals(value))
                {
                    _dec03 = value;
                    RaisePropertyChanged("Dec03");
                }
            }
        }
        
        private String _dec03Display;
        [DataMember]
        public String Dec03Display
        {
            get { return _dec03Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec03Display, value))
                {
                    _dec03Display = value;
                    RaisePropertyChanged("Dec03Display");
                }
            }
        }
        
        /// <summary>
        /// Zero is a stored value, not the empty case. The nullable comparison sees 0 and null as
        /// different, so clearing Dec04 from 0 to null raises Dec04, and setting 0 over null raises
        /// it as well.
        /// </summary>
        private Decimal? _dec04;
        [DataMember]
        public Decimal? Dec04
        {
            get { return _dec04; }
            set
            {
                if (!Dec04.Equals(value))
                {
                    _dec04 = value;
                    RaisePropertyChanged("Dec04");
                }
            }
        }
        
        private String _dec04Display;
        [DataMember]
        public String Dec04Display
        {
            get { return _dec04Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec04Display, value))
                {
                    _dec04Display = value;
                    RaisePropertyChanged("Dec04Display");
                }
            }
        }
        
        private Decimal? _dec05;
        [DataMember]
        public Decimal? Dec05
        {
            get { return _dec05; }
            set
            {
                if (!Dec05.Equals(value))
                {
                    _dec05 = value;
                    RaisePropertyChanged("Dec05");
                }
            }
        }
        
        private String _dec05Display;
        [DataMember]
        public String Dec05Display
        {
            get { return _dec05Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec05Display, value))
                {
                    _dec05Display = value;
                    RaisePropertyChanged("Dec05Display");
                }
            }
        }
        
        private Decimal? _dec06;
        [DataMember]
        public Decimal? Dec06
        {
            get { return _dec06; }
            set
            {
                if (!Dec06.Equals(value))
                {
                    _dec06 = value;
                    RaisePropertyChanged("Dec06");
                }
            }
        }
        
        private String _dec06Display;
        [DataMember]
        public String Dec06Display
        {
            get { return _dec06Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec06Display, value))
                {
                    _dec06Display = value;
                    RaisePropertyChanged("Dec06Display");
                }
            }
        }
        
        private Decimal? _dec07;
        [DataMember]
        public Decimal? Dec07
        {
            get { return _dec07; }
            set
            {
                if (!Dec07.Equals(value))
                {
                    _dec07 = value;
                    RaisePropertyChanged("Dec07");
                }
            }
        }
        
        private String _dec07Display;
        [DataMember]
        public String Dec07Display
        {
            get { return _dec07Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec07Display, value))
                {
                    _dec07Display = value;
                    RaisePropertyChanged("Dec07Display");
                }
            }
        }
        
        private Decimal? _dec08;
        [DataMember]
        public Decimal? Dec08
        {
            get { return _dec08; }
            set
            {
                if (!Dec08.Equals(value))
                {
                    _dec08 = value;
                    RaisePropertyChanged("Dec08");
                }
            }
        }
        
        private String _dec08Display;
        [DataMember]
        public String Dec08Display
        {
            get { return _dec08Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec08Display, value))
                {
                    _dec08Display = value;
                    RaisePropertyChanged("Dec08Display");
                }
            }
        }
        
        private Decimal? _dec09;
        [DataMember]
        public Decimal? Dec09
        {
            get { return _dec09; }
            set
            {
                if (!Dec09.Equals(value))
                {
                    _dec09 = value;
                    RaisePropertyChanged("Dec09");
                }
            }
        }
        
        private String _dec09Display;
        [DataMember]
        public String Dec09Display
        {
            get { return _dec09Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec09Display, value))
                {
                    _dec09Display = value;
                    RaisePropertyChanged("Dec09Display");
                }
            }
        }
        
        /// <summary>
        /// Last decimal slot. As with every slot, nothing here checks that a value was set before
        /// the record is saved, so an untouched slot reaches SqlParameters as null.
        /// </summary>
        private Decimal? _dec10;
        [DataMember]
        public Decimal? Dec10
        {
            get { return _dec10; }
            set
            {
                if (!Dec10.Equals(value))
                {
                    _dec10 = value;
                    RaisePropertyChanged("Dec10");
                }
            }
        }
        
        private String _dec10Display;
        [DataMember]
        public String Dec10Display
        {
            get { return _dec10Display; }
            set
            {
                if (!Object.ReferenceEquals(Dec10Display, value))
                {
                    _dec10Display = value;
                    RaisePropertyChanged("Dec10Display");
                }
            }
        }
        
        /// <summary>
        /// Date slots hold DateTime? values exactly as given. This class does no Kind, time zone or
        /// truncation conversion.
        /// </summary>
        private DateTime? _date01;
        [DataMember]
        public DateTime? Date01
        {
            get { return _date01; }
            set
            {
                // DateTime.Equals compares only ticks and ignores Kind. Assigning the same clock
                // time marked Utc over one marked Local counts as equal: the stored value keeps
                // its old Kind and no Date01 notification is raised.
                if (!Date01.Equals(value))
                {
                    _date01 = value;
                    RaisePropertyChanged("Date01");
                }
            }
        }
        
        private String _date01Display;
        [DataMember]
        public String Date01Display
        {
            get { return _date01Display; }
            set
            {
                if (!Object.ReferenceEquals(Date01Display, value))
                {
                    _date01Display = value;
                    RaisePropertyChanged("Date01Display");
                }
            }
        }
        
        private DateTime? _date02;
        [DataMember]
        public DateTime? Date02
        {
            get { return _date02; }
            set
            {
                if (!Date02.Equals(value))
                {
                    _date02 = value;
                    RaisePropertyChanged("Date02");
                }
            }
        }
        
        private String _date02Display;
        [DataMember]
        public String Date02Display
        {
            get { return _date02Display; }
            set
            {
                if (!Object.ReferenceEquals(Date02Display, value))
                {
                    _date02Display = value;
                    RaisePropertyChanged("Date02Display");
                }
            }
        }
        
        private DateTime? _date03;
        [DataMember]
        public DateTime? Date03
        {
            get { return _date03; }
            set
            {
                if (!Date03.Equals(value))
                {
                    _date03 = value;
                    RaisePropertyChanged("Date03");
                }
            }
        }
        
        private String _date03Display;
        [DataMember]
        public String Date03Display
        {
            get { return _date03Display; }
            set
            {
                if (!Object.ReferenceEquals(Date03Display, value))
                {
                    _date03Display = value;
                    RaisePropertyChanged("Date03Display");
                }
            }
        }
        
        private DateTime? _date04;
        [DataMember]
        public DateTime? Date04
        {
            get { return _date04; }
            set
            {
                if (!Date04.Equals(value))
                {
                    _date04 = value;
                    RaisePropertyChanged("Date04");
                }
            }
        }
        
        private String _date04Display;
        [DataMember]
        public String Date04Display
        {
            get { return _date04Display; }
            set
            {
                if (!Object.ReferenceEquals(Date04Display, value))
                {
                    _date04Display = value;
                    RaisePropertyChanged("Date04Display");
                }
            }
        }
        
        private DateTime? _date05;
        [DataMember]
        public DateTime? Date05
        {
            get { return _date05; }
            set
            {
                if (!Date05.Equals(value))
                {
                    _date05 = value;
                    RaisePropertyChanged("Date05");
                }
            }
        }
        
        private String _date05Display;
        [DataMember]
        public String Date05Display
        {
            get { return _date05Display; }
            set
            {
                if (!Object.ReferenceEquals(Date05Display, value))
                {
                    _date05Display = value;
                    RaisePropertyChanged("Date05Display");
                }
            }
        }
        
        /// <summary>
        /// DateTime.MinValue is an ordinary value here and is not turned into null. A
        /// default(DateTime) assigned to Date06 is stored and passed to SqlParameters as that date,
        /// not as an empty slot.
        /// </summary>
        private DateTime? _date06;
        [DataMember]
        public DateTime? Date06
        {
            get { return _date06; }
            set
            {
                if (!Date06.Equals(value))
                {
                    _date06 = value;
                    RaisePropertyChanged("Date06");
                }
            }
        }
        
        private String _date06Display;
        [DataMember]
        public String Date06Display
        {
            get { return _date06Display; }
            set
            {
                if (!Object.ReferenceEquals(Date06Display, value))
                {
                    _date06Display = value;
                    RaisePropertyChanged("Date06Display");
                }
            }
        }
        
        private DateTime? _date07;
        [DataMember]
        public DateTime? Date07
        {
            get { return _date07; }
            set
            {
                if (!Date07.Equals(value))
                {
                    _date07 = value;
                    RaisePropertyChanged("Date07");
                }
            }
        }
        
        private String _date07Display;
        [DataMember]
        public String Date07Display
        {
            get { return _date07Display; }
            set
            {
                if (!Object.ReferenceEquals(Date07Display, value))
                {
                    _date07Display = value;
                    RaisePropertyChanged("Date07Display");
                }
            }
        }
        
        private DateTime? _date08;
        [DataMember]
        public DateTime? Date08
        {
            get { return _date08; }
            set
            {
                if (!Date08.Equals(value))
                {
                    _date08 = value;
                    RaisePropertyChanged("Date08");
                }
            }
        }
        
        private String _date08Display;
        [DataMember]
        public String Date08Display
        {
            get { return _date08Display; }
            set
            {
                if (!Object.ReferenceEquals(Date08Display, value))
                {
                    _date08Display = value;
                    RaisePropertyChanged("Date08Display");
                }
            }
        }
        
        private DateTime? _date09;
        [DataMember]
        public DateTime? Date09
        {
            get { return _date09; }
            set
            {
                if (!Date09.Equals(value))
                {
                    _date09 = value;
                    RaisePropertyChanged("Date09");
                }
            }
        }
        
        private String _date09Display;
        [DataMember]
        public String Date09Display
        {
            get { return _date09Display; }
            set
            {
                if (!Object.ReferenceEquals(Date09Display, value))
                {
                    _date09Display = value;
                    RaisePropertyChanged("Date09Display");
                }
            }
        }
        
        /// <summary>
        /// Last date slot. In SqlParameters the date entries come after all twenty decimal entries
        /// and before the string entries.
        /// </summary>
        private DateTime? _date10;
        [DataMember]
        public DateTime? Date10
        {
            get { return _date10; }
            set
            {
                if (!Date10.Equals(value))
                {
                    _date10 = value;
                    RaisePropertyChanged("Date10");
                }
            }
        }
        
        private String _date10Display;
        [DataMember]
        public String Date10Display
        {
            get { return _date10Display; }
            set
            {
                if (!Object.ReferenceEquals(Date10Display, value))
                {
                    _date10Display = value;
                    RaisePropertyChanged("Date10Display");
                }
            }
        }
        
        /// <summary>
        /// String value slots use the same reference check as the display properties, so equal text
        /// in another instance counts as a change. There is no trimming, length check or
        /// empty-to-null conversion, so an empty string is stored and passed as an empty string,
        /// distinct from null.
        /// </summary>
        private String _str01;
        [DataMember]
        public String Str01
        {
            get { return _str01; }
            set
            {
                if (!Object.ReferenceEquals(Str01, value))
                {
                    _str01 = value;
                    RaisePropertyChanged("Str01");
                }
            }
        }
        
        private String _str01Display;
        [DataMember]
        public String Str01Display
        {
            get { return _str01Display; }
            set
            {
                if (!Object.ReferenceEquals(Str01Display, value))
                {
                    _str01Display = value;
                    RaisePropertyChanged("Str01Display");
                }
            }
        }
        
        private String _str02;
        [DataMember]
        public String Str02
        {
            get { return _str02; }
            set
            {
                if (!Object.ReferenceEquals(Str02, value))
                {
                    _str02 = value;
                    RaisePropertyChanged("Str02");
                }
            }
        }
        
        private String _str02Display;
        [DataMember]
        public String Str02Display
        {
            get { return _str02Display; }
            set
            {
                if (!Object.ReferenceEquals(Str02Display, value))
                {
                    _str02Display = value;
                    RaisePropertyChanged("Str02Display");
                }
            }
        }
        
        private String _str03;
        [DataMember]
        public String Str03
        {
            get { return _str03; }
            set
            {
                if (!Object.ReferenceEquals(Str03, value))
                {
                    _str03 = value;
                    RaisePropertyChanged("Str03");
                }
            }
        }
        
        private String _str03Display;
        [DataMember]
        public String Str03Display
        {
            get { return _str03Display; }
            set
            {
                if (!Object.ReferenceEquals(Str03Display, value))
                {
                    _str03Display = value;
                    RaisePropertyChanged("Str03Display");
                }
            }
        }
        
        private String _str04;
        [DataMember]
        public String Str04
        {
            get { return _str04; }
            set
            {
                if (!Object.ReferenceEquals(Str04, value))
                {
                    _str04 = value;
                    RaisePropertyChanged("Str04");
                }
            }
        }
        
        private String _str04Display;
        [DataMember]
        public String Str04Display
        {
            get { return _str04Display; }
            set
            {
                if (!Object.ReferenceEquals(Str04Display, value))
                {
                    _str04Display = value;
                    RaisePropertyChanged("Str04Display");
                }
            }
        }
        
        private String _str05;
        [DataMember]
        public String Str05
        {
            get { return _str05; }
            set
            {
                if (!Object.ReferenceEquals(Str05, value))
                {
                    _str05 = value;
                    RaisePropertyChanged("Str05");
                }
            }
        }
        
        private String _str05Display;
        [DataMember]
        public String Str05Display
        {
            get { return _str05Display; }
            set
            {
                if (!Object.ReferenceEquals(Str05Display, value))
                {
                    _str05Display = value;
                    RaisePropertyChanged("Str05Display");
                }
            }
        }
        
        /// <summary>
        /// Null and empty are different values here. With null stored, assigning an empty string is
        /// a change that raises Str06; assigning the same interned empty literal again is skipped.
        /// </summary>
        private String _str06;
        [DataMember]
        public String Str06
        {
            get { return _str06; }
            set
            {
                if (!Object.ReferenceEquals(Str06, value))
                {
                    _str06 = value;
                    RaisePropertyChanged("Str06");
                }
            }
        }
        
        private String _str06Display;
        [DataMember]
        public String Str06Display
        {
            get { return _str06Display; }
            set
            {
                if (!Object.ReferenceEquals(Str06Display, value))
                {
                    _str06Display = value;
                    RaisePropertyChanged("Str06Display");
                }
            }
        }
        
        private String _str07;
        [DataMember]
        public String Str07
        {
            get { return _str07; }
            set
            {
                if (!Object.ReferenceEquals(Str07, value))
                {
                    _str07 = value;
                    RaisePropertyChanged("Str07");
                }
            }
        }
        
        private String _str07Display;
        [DataMember]
        public String Str07Display
        {
            get { return _str07Display; }
            set
            {
                if (!Object.ReferenceEquals(Str07Display, value))
                {
                    _str07Display = value;
                    RaisePropertyChanged("Str07Display");
                }
            }
        }
        
        private String _str08;
        [DataMember]
        public String Str08
        {
            get { return _str08; }
            set
            {
                if (!Object.ReferenceEquals(Str08, value))
                {
                    _str08 = value;
                    RaisePropertyChanged("Str08");
                }
            }
        }
        
        private String _str08Display;
        [DataMember]
        public String Str08Display
        {
            get { return _str08Display; }
            set
            {
                if (!Object.ReferenceEquals(Str08Display, value))
                {
                    _str08Display = value;
                    RaisePropertyChanged("Str08Display");
                }
            }
        }
        
        private String _str09;
        [DataMember]
        public String Str09
        {
            get { return _str09; }
            set
            {
                if (!Object.ReferenceEquals(Str09, value))
                {
                    _str09 = value;
                    RaisePropertyChanged("Str09");
                }
            }
        }
        
        private String _str09Display;
        [DataMember]
        public String Str09Display
        {
            get { return _str09Display; }
            set
            {
                if (!Object.ReferenceEquals(Str09Display, value))
                {
                    _str09Display = value;
                    RaisePropertyChanged("Str09Display");
                }
            }
        }
        
        /// <summary>
        /// Last string slot. Value and display entries are both typed String in SqlParameters, so a
        /// mix-up between a Str value and its display would not be caught by the compiler, only by
        /// comparing the names.
        /// </summary>
        private String _str10;
        [DataMember]
        public String Str10
        {
            get { return _str10; }
            set
            {
                if (!Object.ReferenceEquals(Str10, value))
                {
                    _str10 = value;
                    RaisePropertyChanged("Str10");
                }
            }
        }
        
        private String _str10Display;
        [DataMember]
        public String Str10Display
        {
            get { return _str10Display; }
            set
            {
                if (!Object.ReferenceEquals(Str10Display, value))
                {
                    _str10Display = value;
                    RaisePropertyChanged("Str10Display");
                }
            }
        }
        
        /// <summary>
        /// Boolean slots have three states: true, false, or null for no value.
        /// Nullable&lt;Boolean&gt;.Equals tells all three apart, so changing false to null raises
        /// Bit01, while assigning false over false is skipped.
        /// </summary>
        private Boolean? _bit01;
        [DataMember]
        public Boolean? Bit01
        {
            get { return _bit01; }
            set
            {
                if (!Bit01.Equals(value))
                {
                    _bit01 = value;
                    RaisePropertyChanged("Bit01");
                }
            }
        }
        
        private String _bit01Display;
        [DataMember]
        public String Bit01Display
        {
            get { return _bit01Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit01Display, value))
                {
                    _bit01Display = value;
                    RaisePropertyChanged("Bit01Display");
                }
            }
        }
        
        private Boolean? _bit02;
        [DataMember]
        public Boolean? Bit02
        {
            get { return _bit02; }
            set
            {
                if (!Bit02.Equals(value))
                {
                    _bit02 = value;
                    RaisePropertyChanged("Bit02");
                }
            }
        }
        
        private String _bit02Display;
        [DataMember]
        public String Bit02Display
        {
            get { return _bit02Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit02Display, value))
                {
                    _bit02Display = value;
                    RaisePropertyChanged("Bit02Display");
                }
            }
        }
        
        private Boolean? _bit03;
        [DataMember]
        public Boolean? Bit03
        {
            get { return _bit03; }
            set
            {
                if (!Bit03.Equals(value))
                {
                    _bit03 = value;
                    RaisePropertyChanged("Bit03");
                }
            }
        }
        
        private String _bit03Display;
        [DataMember]
        public String Bit03Display
        {
            get { return _bit03Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit03Display, value))
                {
                    _bit03Display = value;
                    RaisePropertyChanged("Bit03Display");
                }
            }
        }
        
        private Boolean? _bit04;
        [DataMember]
        public Boolean? Bit04
        {
            get { return _bit04; }
            set
            {
                if (!Bit04.Equals(value))
                {
                    _bit04 = value;
                    RaisePropertyChanged("Bit04");
                }
            }
        }
        
        private String _bit04Display;
        [DataMember]
        public String Bit04Display
        {
            get { return _bit04Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit04Display, value))
                {
                    _bit04Display = value;
                    RaisePropertyChanged("Bit04Display");
                }
            }
        }
        
        private Boolean? _bit05;
        [DataMember]
        public Boolean? Bit05
        {
            get { return _bit05; }
            set
            {
                if (!Bit05.Equals(value))
                {
                    _bit05 = value;
                    RaisePropertyChanged("Bit05");
                }
            }
        }
        
        private String _bit05Display;
        [DataMember]
        public String Bit05Display
        {
            get { return _bit05Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit05Display, value))
                {
                    _bit05Display = value;
                    RaisePropertyChanged("Bit05Display");
                }
            }
        }
        
        /// <summary>
        /// false is a real value, not the empty case. A Bit06 set to false is passed to
        /// SqlParameters as false, and only null means no value.
        /// </summary>
        private Boolean? _bit06;
        [DataMember]
        public Boolean? Bit06
        {
            get { return _bit06; }
            set
            {
                if (!Bit06.Equals(value))
                {
                    _bit06 = value;
                    RaisePropertyChanged("Bit06");
                }
            }
        }
        
        private String _bit06Display;
        [DataMember]
        public String Bit06Display
        {
            get { return _bit06Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit06Display, value))
                {
                    _bit06Display = value;
                    RaisePropertyChanged("Bit06Display");
                }
            }
        }
        
        private Boolean? _bit07;
        [DataMember]
        public Boolean? Bit07
        {
            get { return _bit07; }
            set
            {
                if (!Bit07.Equals(value))
                {
                    _bit07 = value;
                    RaisePropertyChanged("Bit07");
                }
            }
        }
        
        private String _bit07Display;
        [DataMember]
        public String Bit07Display
        {
            get { return _bit07Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit07Display, value))
                {
                    _bit07Display = value;
                    RaisePropertyChanged("Bit07Display");
                }
            }
        }
        
        private Boolean? _bit08;
        [DataMember]
        public Boolean? Bit08
        {
            get { return _bit08; }
            set
            {
                if (!Bit08.Equals(value))
                {
                    _bit08 = value;
                    RaisePropertyChanged("Bit08");
                }
            }
        }
        
        private String _bit08Display;
        [DataMember]
        public String Bit08Display
        {
            get { return _bit08Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit08Display, value))
                {
                    _bit08Display = value;
                    RaisePropertyChanged("Bit08Display");
                }
            }
        }
        
        private Boolean? _bit09;
        [DataMember]
        public Boolean? Bit09
        {
            get { return _bit09; }
            set
            {
                if (!Bit09.Equals(value))
                {
                    _bit09 = value;
                    RaisePropertyChanged("Bit09");
                }
            }
        }
        
        private String _bit09Display;
        [DataMember]
        public String Bit09Display
        {
            get { return _bit09Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit09Display, value))
                {
                    _bit09Display = value;
                    RaisePropertyChanged("Bit09Display");
                }
            }
        }
        
        /// <summary>
        /// Last slot of any type. The class has fifty value slots and fifty display strings in all,
        /// ten of each per type.
        /// </summary>
        private Boolean? _bit10;
        [DataMember]
        public Boolean? Bit10
        {
            get { return _bit10; }
            set
            {
                if (!Bit10.Equals(value))
                {
                    _bit10 = value;
                    RaisePropertyChanged("Bit10");
                }
            }
        }
        
        private String _bit10Display;
        [DataMember]
        public String Bit10Display
        {
            get { return _bit10Display; }
            set
            {
                if (!Object.ReferenceEquals(Bit10Display, value))
                {
                    _bit10Display = value;
                    RaisePropertyChanged("Bit10Display");
                }
            }
        }
        
        /// <summary>
        /// Serialized flag with the same change check as the other properties. It is not among the
        /// parameters SqlParameters builds, so setting it has no effect on that array.
        /// </summary>
        private Boolean _isDeleted;
        [DataMember]
        public Boolean IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Boolean.Equals, so setting true twice raises IsDeleted only the first time.
                if (!IsDeleted.Equals(value))
                {
                    _isDeleted = value;
                    RaisePropertyChanged("IsDeleted");
                }
            }
        }
        
        /// <summary>
        /// Like IsDeleted, it is serialized but not in SqlParameters. None of the other setters in
        /// this class assign it directly.
        /// </summary>
        private Boolean _isChanged;
        [DataMember]
        public Boolean IsChanged
        {
            get { return _isChanged; }
            set
            {
                // The field starts false in a new instance, and also after deserializing data that
                // has no IsChanged member, because the setter is then never called.
                if (!IsChanged.Equals(value))
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Builds the whole parameter array from the property values at the moment of the call, so
        /// it should be called after every slot has been set. The array has 103 entries: the id,
        /// ParameterSetTypeId and SiteId, then, for integers, decimals, dates, strings and Booleans
        /// in that order, ten values followed by ten display strings. A slot left out of this array
        /// is still serialized but is never passed as a parameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // The id is the first entry and the only one built with MakeInputOutputParameter. It
            // reads NullableRecordId, typed Int64?, so a null id can be passed, whereas the
            // ParameterSetValuesId property is a plain Int32. Every other entry is built with
            // MakeInputParameter and typed by its property, with String for every display field.
            return new SqlParameter[] { 
				Utilities.MakeInputOutputParameter<Int64?>(ColumnNames.ParameterSetValuesId, NullableRecordId),
				Utilities.MakeInputParameter<Int32>(ColumnNames.ParameterSetTypeId, ParameterSetTypeId),
				Utilities.MakeInputParameter<Int32>(ColumnNames.SiteId, SiteId),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int01, Int01),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int02, Int02),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int03, Int03),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int04, Int04),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int05, Int05),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int06, Int06),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int07, Int07),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int08, Int08),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int09, Int09),
				Utilities.MakeInputParameter<Int32?>(ColumnNames.Int10, Int10),
				Utilities.MakeInputParameter<String>(ColumnNames.Int01Display, Int01Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int02Display, Int02Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int03Display, Int03Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int04Display, Int04Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int05Display, Int05Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int06Display, Int06Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int07Display, Int07Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int08Display, Int08Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int09Display, Int09Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Int10Display, Int10Display),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec01, Dec01),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec02, Dec02),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec03, Dec03),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec04, Dec04),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec05, Dec05),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec06, Dec06),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec07, Dec07),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec08, Dec08),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec09, Dec09),
				Utilities.MakeInputParameter<Decimal?>(ColumnNames.Dec10, Dec10),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec01Display, Dec01Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec02Display, Dec02Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec03Display, Dec03Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec04Display, Dec04Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec05Display, Dec05Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec06Display, Dec06Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec07Display, Dec07Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec08Display, Dec08Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec09Display, Dec09Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Dec10Display, Dec10Display),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date01, Date01),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date02, Date02),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date03, Date03),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date04, Date04),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date05, Date05),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date06, Date06),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date07, Date07),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date08, Date08),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date09, Date09),
				Utilities.MakeInputParameter<DateTime?>(ColumnNames.Date10, Date10),
				Utilities.MakeInputParameter<String>(ColumnNames.Date01Display, Date01Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date02Display, Date02Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date03Display, Date03Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date04Display, Date04Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date05Display, Date05Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date06Display, Date06Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date07Display, Date07Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date08Display, Date08Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date09Display, Date09Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Date10Display, Date10Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str01, Str01),
				Utilities.MakeInputParameter<String>(ColumnNames.Str02, Str02),
				Utilities.MakeInputParameter<String>(ColumnNames.Str03, Str03),
				Utilities.MakeInputParameter<String>(ColumnNames.Str04, Str04),
				Utilities.MakeInputParameter<String>(ColumnNames.Str05, Str05),
				Utilities.MakeInputParameter<String>(ColumnNames.Str06, Str06),
				Utilities.MakeInputParameter<String>(ColumnNames.Str07, Str07),
				Utilities.MakeInputParameter<String>(ColumnNames.Str08, Str08),
				Utilities.MakeInputParameter<String>(ColumnNames.Str09, Str09),
				Utilities.MakeInputParameter<String>(ColumnNames.Str10, Str10),
				Utilities.MakeInputParameter<String>(ColumnNames.Str01Display, Str01Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str02Display, Str02Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str03Display, Str03Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str04Display, Str04Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str05Display, Str05Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str06Display, Str06Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str07Display, Str07Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str08Display, Str08Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str09Display, Str09Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Str10Display, Str10Display),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit01, Bit01),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit02, Bit02),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit03, Bit03),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit04, Bit04),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit05, Bit05),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit06, Bit06),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit07, Bit07),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit08, Bit08),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit09, Bit09),
				Utilities.MakeInputParameter<Boolean?>(ColumnNames.Bit10, Bit10),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit01Display, Bit01Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit02Display, Bit02Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit03Display, Bit03Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit04Display, Bit04Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit05Display, Bit05Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit06Display, Bit06Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit07Display, Bit07Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit08Display, Bit08Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit09Display, Bit09Display),
				Utilities.MakeInputParameter<String>(ColumnNames.Bit10Display, Bit10Display)};
        }

        /// <summary>
        /// Holds the names SqlParameters gives its parameters. Each constant's text is the same as
        /// its identifier and as the matching property name, and each of the 103 is used exactly
        /// once in that array. As a public nested class, it can also be referenced elsewhere as
        /// ParameterSetValues.ColumnNames.
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// Const strings are copied into each assembly that uses them when that assembly is
            /// compiled. Changing a value here reaches another assembly only after that assembly is
            /// rebuilt.
            /// </summary>
            public const String ParameterSetValuesId = "ParameterSetValuesId";
            public const String ParameterSetTypeId = "ParameterSetTypeId";
            public const String SiteId = "SiteId";
            /// <summary>
            /// Within each type, value names come before display names, the same grouping as
            /// SqlParameters. The order of the constants has no effect on the parameters, which
            /// take their order from the array.
            /// </summary>
            public const String Int01 = "Int01";
            public const String Int02 = "Int02";
            public const String Int03 = "Int03";
            public const String Int04 = "Int04";
            public const String Int05 = "Int05";
            public const String Int06 = "Int06";
            public const String Int07 = "Int07";
            public const String Int08 = "Int08";
            public const String Int09 = "Int09";
            public const String Int10 = "Int10";
            /// <summary>
            /// Display names are full constants of their own, not a suffix added at run time.
            /// Renaming a display column means changing this text, and the property and its
            /// notification string if they are meant to stay matched.
            /// </summary>
            public const String Int01Display = "Int01Display";
            public const String Int02Display = "Int02Display";
            public const String Int03Display = "Int03Display";
            public const String Int04Display = "Int04Display";
            public const String Int05Display = "Int05Display";
            public const String Int06Display = "Int06Display";
            public const String Int07Display = "Int07Display";
            public const String Int08Display = "Int08Display";
            public const String Int09Display = "Int09Display";
            public const String Int10Display = "Int10Display";
            public const String Dec01 = "Dec01";
            public const String Dec02 = "Dec02";
            public const String Dec03 = "Dec03";
            public const String Dec04 = "Dec04";
            public const String Dec05 = "Dec05";
            public const String Dec06 = "Dec06";
            public const String Dec07 = "Dec07";
            public const String Dec08 = "Dec08";
            public const String Dec09 = "Dec09";
            public const String Dec10 = "Dec10";
            public const String Dec01Display = "Dec01Display";
            public const String Dec02Display = "Dec02Display";
            public const String Dec03Display = "Dec03Display";
            public const String Dec04Display = "Dec04Display";
            public const String Dec05Display = "Dec05Display";
            public const String Dec06Display = "Dec06Display";
            public const String Dec07Display = "Dec07Display";
            public const String Dec08Display = "Dec08Display";
            public const String Dec09Display = "Dec09Display";
            public const String Dec10Display = "Dec10Display";
            /// <summary>
            /// The names carry no type information. Each parameter's type comes from the generic
            /// argument in its SqlParameters entry, DateTime? for Date01 to Date10 and String for
            /// their displays.
            /// </summary>
            public const String Date01 = "Date01";
            public const String Date02 = "Date02";
            public const String Date03 = "Date03";
            public const String Date04 = "Date04";
            public const String Date05 = "Date05";
            public const String Date06 = "Date06";
            public const String Date07 = "Date07";
            public const String Date08 = "Date08";
            public const String Date09 = "Date09";
            public const String Date10 = "Date10";
            public const String Date01Display = "Date01Display";
            public const String Date02Display = "Date02Display";
            public const String Date03Display = "Date03Display";
            public const String Date04Display = "Date04Display";
            public const String Date05Display = "Date05Display";
            public const String Date06Display = "Date06Display";
            public const String Date07Display = "Date07Display";
            public const String Date08Display = "Date08Display";
            public const String Date09Display = "Date09Display";
            public const String Date10Display = "Date10Display";
            public const String Str01 = "Str01";
            public const String Str02 = "Str02";
            public const String Str03 = "Str03";
            public const String Str04 = "Str04";
            public const String Str05 = "Str05";
            public const String Str06 = "Str06";
            public const String Str07 = "Str07";
            public const String Str08 = "Str08";
            public const String Str09 = "Str09";
            public const String Str10 = "Str10";
            public const String Str01Display = "Str01Display";
            public const String Str02Display = "Str02Display";
            public const String Str03Display = "Str03Display";
            public const String Str04Display = "Str04Display";
            public const String Str05Display = "Str05Display";
            public const String Str06Display = "Str06Display";
            public const String Str07Display = "Str07Display";
            public const String Str08Display = "Str08Display";
            public const String Str09Display = "Str09Display";
            public const String Str10Display = "Str10Display";
            /// <summary>
            /// The Bit names pair with Boolean? parameters. The text itself says nothing about the
            /// type.
            /// </summary>
            public const String Bit01 = "Bit01";
            public const String Bit02 = "Bit02";
            public const String Bit03 = "Bit03";
            public const String Bit04 = "Bit04";
            public const String Bit05 = "Bit05";
            public const String Bit06 = "Bit06";
            public const String Bit07 = "Bit07";
            public const String Bit08 = "Bit08";
            public const String Bit09 = "Bit09";
            public const String Bit10 = "Bit10";
            public const String Bit01Display = "Bit01Display";
            public const String Bit02Display = "Bit02Display";
            public const String Bit03Display = "Bit03Display";
            public const String Bit04Display = "Bit04Display";
            public const String Bit05Display = "Bit05Display";
            public const String Bit06Display = "Bit06Display";
            public const String Bit07Display = "Bit07Display";
            public const String Bit08Display = "Bit08Display";
            public const String Bit09Display = "Bit09Display";
            /// <summary>
            /// Last of the 103 names, matching the final entry of the SqlParameters array.
            /// </summary>
            public const String Bit10Display = "Bit10Display";
        }
    }
}
