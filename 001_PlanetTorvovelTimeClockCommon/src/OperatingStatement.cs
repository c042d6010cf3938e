/*
 * Carries one row of an operating statement as a serializable, change-notifying object. The row
 * holds a site and name, a StartDate to EndDate range, labels, ids and orderings for department
 * type, department, department centre, centre type, centre and sub centre, an account code, and
 * two banks of thirteen decimal amounts. Unlike the record types it has no SQL parameter mapping
 * and implements INotifyPropertyChanged itself. Each setter compares the incoming value with the
 * current one and raises PropertyChanged only on a real change, naming the property with the same
 * string as its ColumnNames constant.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Only the DataMember properties are serialized; the PropertyChanged event and its handlers
    /// are not, so a deserialized copy starts with no subscribers.
    /// </summary>
    [DataContract]
    public class OperatingStatement : INotifyPropertyChanged
    {
        /// <summary>
        /// One constant per property, spelled exactly as the property; the amount columns run
        /// Column1 to Column13 and Column1_2 to Column13_2.
        /// </summary>
        public static class ColumnNames
        {
            public const string SiteId = "SiteId";
            public const string Name = "Name";
            public const string StartDate = "StartDate";
            public const string EndDate = "EndDate";
            public const string DepartmentType = "DepartmentType";
            public const string DepartmentOrder = "DepartmentOrder";
            public const string DepartmentGroupId = "DepartmentGroupId";
            public const string DepartmentId = "DepartmentId";
            public const string Department = "Department";
            public const string DepartmentCentreOrder = "DepartmentCentreOrder";
            public const string DepartmentCentreId = "DepartmentCentreId";
            public const string DepartmentCentre = "DepartmentCentre";
            public const string CentreType = "CentreType";
            public const string CentreTypeGroupId = "CentreTypeGroupId";
            public const string CentreTypeOrder = "CentreTypeOrder";
            public const string CentreOrder= "CentreOrder";
            public const string CentreId = "CentreId";
            public const string Centre = "Centre";
            public const string SubCentreOrder = "SubCentreOrder";
            public const string SubCentreId = "SubCentreId";
            public const string SubCentre = "SubCentre";
            public const string AccountCode = "AccountCode";
            public const string Column1 = "Column1";
            public const string Column2 = "Column2";
            public const string Column3 = "Column3";
            public const string Column4 = "Column4";
            public const string Column5 = "Column5";
            public const string Column6 = "Column6";
            public const string Column7 = "Column7";
            public const string Column8 = "Column8";
            public const string Column9 = "Column9";
            public const string Column10 = "Column10";
            public const string Column11 = "Column11";
            public const string Column12 = "Column12";
            public const string Column13 = "Column13";
            public const string Column1_2 = "Column1_2";
            public const string Column2_2 = "Column2_2";
            public const string Column3_2 = "Column3_2";
            public const string Column4_2 = "Column4_2";
            public const string Column5_2 = "Column5_2";
            public const string Column6_2 = "Column6_2";
            public const string Column7_2 = "Column7_2";
            public const string Column8_2 = "Column8_2";
            public const string Column9_2 = "Column9_2";
            public const string Column10_2 = "Column10_2";
            public const string Column11_2 = "Column11_2";
            public const string Column12_2 = "Column12_2";
            public const string Column13_2 = "Column13_2";
        }

        /// <summary>
        /// Fields start at their type defaults: 0 for SiteId, DateTime.MinValue for both dates,
        /// null for every string and int?, and 0 for all twenty-six decimal columns.
        /// </summary>
        private int _siteId;
        private string _name;
        private DateTime _startDate;
        private DateTime _endDate;
        private string _departmentType;
        /// <summary>
        /// The hierarchy ids and orderings are int?, so a level can be absent as null, which stays
        /// distinct from a stored 0.
        /// </summary>
        private int? _departmentOrder;
        private int? _departmentGroupId;
        private int? _departmentId;
        private string _department;
        private int? _departmentCentreOrder;
        private int? _departmentCentreId;
        private string _departmentCentre;
        private int? _centreTypeOrder;
        private string _centreType;
        private int? _centreTypeGroupId;
        private int? _centreOrder;
        private int? _centreId;
        private string _centre;
        private int? _subCentreOrder;
        private int? _subCentreId;
        private string _subCentre;
        private string _accountCode;
        /// <summary>
        /// The amount columns are plain decimal, so an empty amount can only be 0, never null.
        /// </summary>
        private decimal _column1;
        private decimal _column2;
        private decimal _column3;
        private decimal _column4;
        private decimal _column5;
        private decimal _column6;
        private decimal _column7;
        private decimal _column8;
        private decimal _column9;
        private decimal _column10;
        private decimal _column11;
        private decimal _column12;
        private decimal _column13;
        private decimal _column1_2;
        private decimal _column2_2;
        private decimal _column3_2;
        private decimal _column4_2;
        private decimal _column5_2;
        private decimal _column6_2;
        private decimal _column7_2;
        private decimal _column8_2;
        private decimal _column9_2;
        private decimal _column10_2;
        private decimal _column11_2;
        private decimal _column12_2;
        private decimal _column13_2;

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // Value-type setters use Equals, so writing the value already held, such as 0 to
                // SiteId on a new instance, raises no event.
                if (!SiteId.Equals(value))
                {
                    _siteId = value;
                    RaisePropertyChanged("SiteId");
                }
            }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings are compared by reference: a different instance with the same text is
                // treated as a change and raised, and null to null is not.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Both dates default to DateTime.MinValue, so a statement that was never given dates
        /// reports year 1 rather than null.
        /// </summary>
        [DataMember]
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so replacing a Local value
                // with a Utc value of the same ticks counts as no change; the old Kind stays
                // stored and nothing is raised.
                if (!StartDate.Equals(value))
                {
                    _startDate = value;
                    RaisePropertyChanged("StartDate");
                }
            }
        }

        [DataMember]
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                // EndDate is set independently of StartDate, and nothing here checks that EndDate
                // falls on or after StartDate.
                if (!EndDate.Equals(value))
                {
                    _endDate = value;
                    RaisePropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// DepartmentType is a bare string with no id or ordering beside it, unlike the other
        /// hierarchy levels.
        /// </summary>
        [DataMember]
        public string DepartmentType
        {
            get { return _departmentType; }
            set
            {
                if (!ReferenceEquals(DepartmentType, value))
                {
                    _departmentType = value;
                    RaisePropertyChanged("DepartmentType");
                }
            }
        }

        [DataMember]
        public int? DepartmentOrder
        {
            get { return _departmentOrder; }
            set
            {
                // int? equality treats null and null as equal and null against any number as
                // different, so clearing 5 to null raises, as does setting null to 0.
                if (!DepartmentOrder.Equals(value))
                {
                    _departmentOrder = value;
                    RaisePropertyChanged("DepartmentOrder");
                }
            }
        }

        [DataMember]
        public int? DepartmentGroupId
        {
            get { return _departmentGroupId; }
            set
            {
                if (!DepartmentGroupId.Equals(value))
                {
                    _departmentGroupId = value;
                    RaisePropertyChanged("DepartmentGroupId");
                }
            }
        }

        /// <summary>
        /// DepartmentId sits alongside DepartmentGroupId as an independent setter, and nothing here
        /// checks that the id belongs to the group.
        /// </summary>
        [DataMember]
        public int? DepartmentId
        {
            get { return _departmentId; }
            set
            {
                if (!DepartmentId.Equals(value))
                {
                    _departmentId = value;
                    RaisePropertyChanged("DepartmentId");
                }
            }
        }

        [DataMember]
        public string Department
        {
            get { return _department; }
            set
            {
                if (!ReferenceEquals(Department, value))
                {
                    _department = value;
                    RaisePropertyChanged("Department");
                }
            }
        }

        [DataMember]
        public int? DepartmentCentreOrder
        {
            get { return _departmentCentreOrder; }
            set
            {
                if (!DepartmentCentreOrder.Equals(value))
                {
                    _departmentCentreOrder = value;
                    RaisePropertyChanged("DepartmentCentreOrder");
                }
            }
        }

        /// <summary>
        /// Each hierarchy level keeps its id, ordering and display string in separate setters, so
        /// changing a level means assigning each of them, and each raises its own event.
        /// </summary>
        [DataMember]
        public int? DepartmentCentreId
        {
            get { return _departmentCentreId; }
            set
            {
                if (!DepartmentCentreId.Equals(value))
                {
                    _departmentCentreId = value;
                    RaisePropertyChanged("DepartmentCentreId");
                }
            }
        }

        /// <summary>
        /// The display text and DepartmentCentreId are not linked, so updating one leaves the other
        /// as it was.
        /// </summary>
        [DataMember]
        public string DepartmentCentre
        {
            get { return _departmentCentre; }
            set
            {
                if (!ReferenceEquals(DepartmentCentre, value))
                {
                    _departmentCentre = value;
                    RaisePropertyChanged("DepartmentCentre");
                }
            }
        }

        [DataMember]
        public int? CentreTypeOrder
        {
            get { return _centreTypeOrder; }
            set
            {
                if (!CentreTypeOrder.Equals(value))
                {
                    _centreTypeOrder = value;
                    RaisePropertyChanged("CentreTypeOrder");
                }
            }
        }

        [DataMember]
        public string CentreType
        {
            get { return _centreType; }
            set
            {
                if (!ReferenceEquals(CentreType, value))
                {
                    _centreType = value;
                    RaisePropertyChanged("CentreType");
                }
            }
        }

        /// <summary>
        /// Centre type carries an ordering, a name and a group id but no id of its own, unlike
        /// department centre, centre and sub centre.
        /// </summary>
        [DataMember]
        public int? CentreTypeGroupId
        {
            get { return _centreTypeGroupId; }
            set
            {
                if (!CentreTypeGroupId.Equals(value))
                {
                    _centreTypeGroupId = value;
                    RaisePropertyChanged("CentreTypeGroupId");
                }
            }
        }

        /// <summary>
        /// Orderings are stored as given; nothing here sorts rows or checks that an ordering is
        /// unique across rows.
        /// </summary>
        [DataMember]
        public int? CentreOrder
        {
            get { return _centreOrder; }
            set
            {
                if (!CentreOrder.Equals(value))
                {
                    _centreOrder = value;
                    RaisePropertyChanged("CentreOrder");
                }
            }
        }

        /// <summary>
        /// CentreId is int? here while CentreKPIDoWTarget uses a plain int, so a null must be
        /// handled before copying this value into such a record.
        /// </summary>
        [DataMember]
        public int? CentreId
        {
            get { return _centreId; }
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
        public string Centre
        {
            get { return _centre; }
            set
            {
                if (!ReferenceEquals(Centre, value))
                {
                    _centre = value;
                    RaisePropertyChanged("Centre");
                }
            }
        }

        /// <summary>
        /// Sub centre is the innermost level; left unset, SubCentreOrder, SubCentreId and SubCentre
        /// stay at their null defaults.
        /// </summary>
        [DataMember]
        public int? SubCentreOrder
        {
            get { return _subCentreOrder; }
            set
            {
                if (!SubCentreOrder.Equals(value))
                {
                    _subCentreOrder = value;
                    RaisePropertyChanged("SubCentreOrder");
                }
            }
        }

        [DataMember]
        public int? SubCentreId
        {
            get { return _subCentreId; }
            set
            {
                if (!SubCentreId.Equals(value))
                {
                    _subCentreId = value;
                    RaisePropertyChanged("SubCentreId");
                }
            }
        }

        [DataMember]
        public string SubCentre
        {
            get { return _subCentre; }
            set
            {
                if (!ReferenceEquals(SubCentre, value))
                {
                    _subCentre = value;
                    RaisePropertyChanged("SubCentre");
                }
            }
        }

        [DataMember]
        public string AccountCode
        {
            get { return _accountCode; }
            set
            {
                // AccountCode is stored as given: the setter neither trims nor checks the code's
                // format, and null is accepted.
                if (!ReferenceEquals(AccountCode, value))
                {
                    _accountCode = value;
                    RaisePropertyChanged("AccountCode");
                }
            }
        }
        /// <summary>
        /// Column1 to Column13 form the first amount bank. Decimal equality is numeric, so setting
        /// 10.00 over a stored 10 counts as no change, raises nothing and keeps the scale already
        /// stored.
        /// </summary>
        [DataMember]
        public decimal Column1 
        {
            get { return _column1; }
            set
            {
                if (!Column1.Equals(value))
                {
                    _column1 = value;
                    // Event names are string literals rather than ColumnNames constants, so
                    // renaming a property needs this literal changed too or listeners bound to the
                    // old name stop hearing it.
                    RaisePropertyChanged("Column1");
                }
            }
        }

        [DataMember]
        public decimal Column2
        {
            get { return _column2; }
            set
            {
                if (!Column2.Equals(value))
                {
                    _column2 = value;
                    RaisePropertyChanged("Column2");
                }
            }
        }

        [DataMember]
        public decimal Column3
        {
            get { return _column3; }
            set
            {
                if (!Column3.Equals(value))
                {
                    _column3 = value;
                    RaisePropertyChanged("Column3");
                }
            }
        }

        [DataMember]
        public decimal Column4
        {
            get { return _column4; }
            set
            {
                if (!Column4.Equals(value))
                {
                    _column4 = value;
                    RaisePropertyChanged("Column4");
                }
            }
        }

        [DataMember]
        public decimal Column5
        {
            get { return _column5; }
            set
            {
                if (!Column5.Equals(value))
                {
                    _column5 = value;
                    RaisePropertyChanged("Column5");
                }
            }
        }

        [DataMember]
        public decimal Column6
        {
            get { return _column6; }
            set
            {
                if (!Column6.Equals(value))
                {
                    _column6 = value;
                    RaisePropertyChanged("Column6");
                }
            }
        }

        [DataMember]
        public decimal Column7
        {
            get { return _column7; }
            set
            {
                if (!Column7.Equals(value))
                {
                    _column7 = value;
                    RaisePropertyChanged("Column7");
                }
            }
        }

        [DataMember]
        public decimal Column8
        {
            get { return _column8; }
            set
            {
                if (!Column8.Equals(value))
                {
                    _column8 = value;
                    RaisePropertyChanged("Column8");
                }
            }
        }

        [DataMember]
        public decimal Column9
        {
            get { return _column9; }
            set
            {
                if (!Column9.Equals(value))
                {
                    _column9 = value;
                    RaisePropertyChanged("Column9");
                }
            }
        }

        /// <summary>
        /// The decimal setters neither reject nor limit values; any decimal, including a negative
        /// one, is stored as given.
        /// </summary>
        [DataMember]
        public decimal Column10
        {
            get { return _column10; }
            set
            {
                if (!Column10.Equals(value))
                {
                    _column10 = value;
                    RaisePropertyChanged("Column10");
                }
            }
        }

        [DataMember]
        public decimal Column11
        {
            get { return _column11; }
            set
            {
                if (!Column11.Equals(value))
                {
                    _column11 = value;
                    RaisePropertyChanged("Column11");
                }
            }
        }

        [DataMember]
        public decimal Column12
        {
            get { return _column12; }
            set
            {
                if (!Column12.Equals(value))
                {
                    _column12 = value;
                    RaisePropertyChanged("Column12");
                }
            }
        }

        [DataMember]
        public decimal Column13
        {
            get { return _column13; }
            set
            {
                if (!Column13.Equals(value))
                {
                    _column13 = value;
                    RaisePropertyChanged("Column13");
                }
            }
        }

        /// <summary>
        /// Column1_2 to Column13_2 form a second bank of thirteen amounts that matches the first in
        /// count and naming, with separate fields and separate events; nothing here keeps the two
        /// banks in step.
        /// </summary>
        [DataMember]
        public decimal Column1_2
        {
            get { return _column1_2; }
            set
            {
                if (!Column1_2.Equals(value))
                {
                    _column1_2 = value;
                    RaisePropertyChanged("Column1_2");
                }
            }
        }

        [DataMember]
        public decimal Column2_2
        {
            get { return _column2_2; }
            set
            {
                if (!Column2_2.Equals(value))
                {
                    _column2_2 = value;
                    RaisePropertyChanged("Column2_2");
                }
            }
        }

        [DataMember]
        public decimal Column3_2
        {
            get { return _column3_2; }
            set
            {
                if (!Column3_2.Equals(value))
                {
                    _column3_2 = value;
                    RaisePropertyChanged("Column3_2");
                }
            }
        }

        [DataMember]
        public decimal Column4_2
        {
            get { return _column4_2; }
            set
            {
                if (!Column4_2.Equals(value))
                {
                    _column4_2 = value;
                    RaisePropertyChanged("Column4_2");
                }
            }
        }

        [DataMember]
        public decimal Column5_2
        {
            get { return _column5_2; }
            set
            {
                if (!Column5_2.Equals(value))
                {
                    _column5_2 = value;
                    RaisePropertyChanged("Column5_2");
                }
            }
        }

        [DataMember]
        public decimal Column6_2
        {
            get { return _column6_2; }
            set
            {
                if (!Column6_2.Equals(value))
                {
                    _column6_2 = value;
                    RaisePropertyChanged("Column6_2");
                }
            }
        }

        [DataMember]
        public decimal Column7_2
        {
            get { return _column7_2; }
            set
            {
                if (!Column7_2.Equals(value))
                {
                    _column7_2 = value;
                    RaisePropertyChanged("Column7_2");
                }
            }
        }

        [DataMember]
        public decimal Column8_2
        {
            get { return _column8_2; }
            set
            {
                if (!Column8_2.Equals(value))
                {
                    _column8_2 = value;
                    RaisePropertyChanged("Column8_2");
                }
            }
        }

        [DataMember]
        public decimal Column9_2
        {
            get { return _column9_2; }
            set
            {
                if (!Column9_2.Equals(value))
                {
                    _column9_2 = value;
                    RaisePropertyChanged("Column9_2");
                }
            }
        }

        [DataMember]
        public decimal Column10_2
        {
            get { return _column10_2; }
            set
            {
                if (!Column10_2.Equals(value))
                {
                    _column10_2 = value;
                    RaisePropertyChanged("Column10_2");
                }
            }
        }

        [DataMember]
        public decimal Column11_2
        {
            get { return _column11_2; }
            set
            {
                if (!Column11_2.Equals(value))
                {
                    _column11_2 = value;
                    RaisePropertyChanged("Column11_2");
                }
            }
        }

        [DataMember]
        public decimal Column12_2
        {
            get { return _column12_2; }
            set
            {
                if (!Column12_2.Equals(value))
                {
                    _column12_2 = value;
                    RaisePropertyChanged("Column12_2");
                }
            }
        }

        /// <summary>
        /// Last of the second bank; a new amount column needs its own field, a property raising its
        /// own name, and a ColumnNames entry with matching spelling.
        /// </summary>
        [DataMember]
        public decimal Column13_2
        {
            get { return _column13_2; }
            set
            {
                if (!Column13_2.Equals(value))
                {
                    _column13_2 = value;
                    RaisePropertyChanged("Column13_2");
                }
            }
        }

        /// <summary>
        /// A field-like event, so handlers added with += are held on this instance and run in
        /// subscription order when RaisePropertyChanged fires.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter routes through this method with its property's name, and being protected
        /// and virtual it can be overridden by a subclass.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Reading the event into a local before testing it keeps the null check and the call
            // on the same delegate even if another thread unsubscribes in between; with no
            // handlers, as on a fresh or deserialized instance, the call is skipped.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                // The sender is this instance and the arguments carry only the name, so handlers
                // must read the new value back from the property.
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
