/*
 * Holds an employee's position description: title, classification, term, reporting line,
 * objectives, duties, essential and desirable requirements, and a list of approvals. Unlike the
 * Record-based classes, it has no base record id and implements INotifyPropertyChanged itself, so
 * EmployeeId is the only id among its values. Each setter raises PropertyChanged only when its
 * check sees a change: value types are compared through Equals, while strings and the list are
 * compared by reference. SqlParameters turns the twenty scalar properties into input parameters
 * named like the ColumnNames constants. The approval list is serialized with the contract but is
 * not sent as a parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// DataContractSerializer fills data members through the public properties, so deserialization
    /// runs these setters and their change checks.
    /// </summary>
    [DataContractAttribute]
    public class EmployeePositionDescription : INotifyPropertyChanged
    {
        /// <summary>
        /// Twenty column names, one per scalar property; PositionApproval has no entry.
        /// </summary>
        public static class ColumnNames
        {
            public const string EmployeeId = "EmployeeID";
            public const string PositionTitle = "PositionTitle";
            public const string PositionClassification = "PositionClassification";
            public const string PositionAppointmentType = "PositionAppointmentType";
            public const string PositionTerm = "PositionTerm";
            public const string PositionGroup = "PositionGroup";
            public const string PositionUnit = "PositionUnit";
            public const string PositionCreatedDate = "PositionCreatedDate";
            public const string PositionOccupant = "PositionOccupant";
            public const string PositionReportTo = "PositionReportTo";
            public const string PositionKeyObjective = "PositionKeyObjective";
            public const string PositionKeyDuties = "PositionKeyDuties";
            public const string PositionEssentialQualifications = "PositionEssentialQualifications";
            public const string PositionEssentialAbilities = "PositionEssentialAbilities";
            public const string PositionEssentialExperience = "PositionEssentialExperience";
            public const string PositionEssentialKnowledge = "PositionEssentialKnowledge";
            public const string PositionDesirableQualifications = "PositionDesirableQualifications";
            public const string PositionDesirableAbilities = "PositionDesirableAbilities";
            public const string PositionDesirableExperience = "PositionDesirableExperience";
            public const string PositionDesirableKnowledge = "PositionDesirableKnowledge";
        }

        /// <summary>
        /// Every field starts at its default, so the strings, the nullable values and the approval
        /// list are null, and EmployeeId is 0, until set.
        /// </summary>
        public EmployeePositionDescription() { }

        #region Properties
        /// <summary>
        /// The class has no record id of its own, so this is the only identifier among its values;
        /// it goes out as the EmployeeID input parameter.
        /// </summary>
        private int _employeeId;
        [DataMemberAttribute()]
        public int EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // Value comparison: reassigning the same id raises no event.
                if (!EmployeeId.Equals(value))
                {
                    _employeeId = value;
                    this.RaisePropertyChanged("EmployeeId");
                }
            }
        }

        private string _positionTitle;
        [DataMemberAttribute()]
        public string PositionTitle
        {
            get { return _positionTitle; }
            set
            {
                // ReferenceEquals compares instances, not text: assigning a run-time-built "Clerk"
                // over a separate but equal "Clerk" raises PositionTitle, while assigning the very
                // same instance does not.
                if (!object.ReferenceEquals(PositionTitle, value))
                {
                    _positionTitle = value;
                    this.RaisePropertyChanged("PositionTitle");
                }
            }
        }

        /// <summary>
        /// Free text compared by reference like PositionTitle, and sent as the
        /// PositionClassification input parameter.
        /// </summary>
        private string _positionClassification;
        [DataMemberAttribute()]
        public string PositionClassification
        {
            get { return _positionClassification; }
            set
            {
                if (!object.ReferenceEquals(PositionClassification, value))
                {
                    _positionClassification = value;
                    this.RaisePropertyChanged("PositionClassification");
                }
            }
        }

        /// <summary>
        /// Nullable int: null over null raises nothing, while null to 2 or 2 to null raises
        /// PositionAppointmentType.
        /// </summary>
        private Nullable<int> _positionAppointmentType;
        [DataMemberAttribute()]
        public Nullable<int> PositionAppointmentType
        {
            get { return _positionAppointmentType; }
            set
            {
                if (!PositionAppointmentType.Equals(value))
                {
                    _positionAppointmentType = value;
                    this.RaisePropertyChanged("PositionAppointmentType");
                }
            }
        }

        /// <summary>
        /// Stored as text, unlike PositionAppointmentType, which is a nullable int; both are sent
        /// as plain inputs.
        /// </summary>
        private string _positionTerm;
        [DataMemberAttribute()]
        public string PositionTerm
        {
            get { return _positionTerm; }
            set
            {
                if (!object.ReferenceEquals(PositionTerm, value))
                {
                    _positionTerm = value;
                    this.RaisePropertyChanged("PositionTerm");
                }
            }
        }

        private string _positionGroup;
        [DataMemberAttribute()]
        public string PositionGroup
        {
            get { return _positionGroup; }
            set
            {
                if (!object.ReferenceEquals(PositionGroup, value))
                {
                    _positionGroup = value;
                    this.RaisePropertyChanged("PositionGroup");
                }
            }
        }

        /// <summary>
        /// Group and unit are independent strings; setting one does not touch the other.
        /// </summary>
        private string _positionUnit;
        [DataMemberAttribute()]
        public string PositionUnit
        {
            get { return _positionUnit; }
            set
            {
                if (!object.ReferenceEquals(PositionUnit, value))
                {
                    _positionUnit = value;
                    this.RaisePropertyChanged("PositionUnit");
                }
            }
        }

        /// <summary>
        /// Nullable DateTime equality compares ticks only and ignores Kind, so the same instant
        /// marked Utc instead of Local raises nothing.
        /// </summary>
        private Nullable<DateTime> _positionCreatedDate;
        [DataMemberAttribute()]
        public Nullable<DateTime> PositionCreatedDate
        {
            get { return _positionCreatedDate; }
            set
            {
                if (!PositionCreatedDate.Equals(value))
                {
                    _positionCreatedDate = value;
                    this.RaisePropertyChanged("PositionCreatedDate");
                }
            }
        }

        /// <summary>
        /// Held as text separately from EmployeeId; changing one does not update the other.
        /// </summary>
        private string _positionOccupant;
        [DataMemberAttribute()]
        public string PositionOccupant
        {
            get { return _positionOccupant; }
            set
            {
                if (!object.ReferenceEquals(PositionOccupant, value))
                {
                    _positionOccupant = value;
                    this.RaisePropertyChanged("PositionOccupant");
                }
            }
        }

        /// <summary>
        /// A free-text reporting line with no link to any id held by this class.
        /// </summary>
        private string _positionReportTo;
        [DataMemberAttribute()]
        public string PositionReportTo
        {
            get { return _positionReportTo; }
            set
            {
                if (!object.ReferenceEquals(PositionReportTo, value))
                {
                    _positionReportTo = value;
                    this.RaisePropertyChanged("PositionReportTo");
                }
            }
        }

        /// <summary>
        /// Objective and duties are separate nullable strings, each sent under its own parameter
        /// name.
        /// </summary>
        private string _positionKeyObjective;
        [DataMemberAttribute()]
        public string PositionKeyObjective
        {
            get { return _positionKeyObjective; }
            set
            {
                if (!object.ReferenceEquals(PositionKeyObjective, value))
                {
                    _positionKeyObjective = value;
                    this.RaisePropertyChanged("PositionKeyObjective");
                }
            }
        }

        private string _positionKeyDuties;
        [DataMemberAttribute()]
        public string PositionKeyDuties
        {
            get { return _positionKeyDuties; }
            set
            {
                if (!object.ReferenceEquals(PositionKeyDuties, value))
                {
                    _positionKeyDuties = value;
                    this.RaisePropertyChanged("PositionKeyDuties");
                }
            }
        }

        /// <summary>
        /// The four Essential properties from here and the four Desirable properties after them
        /// share one pattern and are sent in the same order: qualifications, abilities, experience,
        /// knowledge.
        /// </summary>
        private string _positionEssentialQualifications;
        [DataMemberAttribute()]
        public string PositionEssentialQualifications
        {
            get { return _positionEssentialQualifications; }
            set
            {
                if (!object.ReferenceEquals(PositionEssentialQualifications, value))
                {
                    _positionEssentialQualifications = value;
                    this.RaisePropertyChanged("PositionEssentialQualifications");
                }
            }
        }

        private string _positionEssentialAbilities;
        [DataMemberAttribute()]
        public string PositionEssentialAbilities
        {
            get { return _positionEssentialAbilities; }
            set
            {
                if (!object.ReferenceEquals(PositionEssentialAbilities, value))
                {
                    _positionEssentialAbilities = value;
                    this.RaisePropertyChanged("PositionEssentialAbilities");
                }
            }
        }

        private string _positionEssentialExperience;
        [DataMemberAttribute()]
        public string PositionEssentialExperience
        {
            get { return _positionEssentialExperience; }
            set
            {
                if (!object.ReferenceEquals(PositionEssentialExperience, value))
                {
                    _positionEssentialExperience = value;
                    this.RaisePropertyChanged("PositionEssentialExperience");
                }
            }
        }

        private string _positionEssentialKnowledge;
        [DataMemberAttribute()]
        public string PositionEssentialKnowledge
        {
            get { return _positionEssentialKnowledge; }
            set
            {
                if (!object.ReferenceEquals(PositionEssentialKnowledge, value))
                {
                    _positionEssentialKnowledge = value;
                    this.RaisePropertyChanged("PositionEssentialKnowledge");
                }
            }
        }

        /// <summary>
        /// Mirrors the Essential set; each value is a nullable string, and no code here requires
        /// any of them to be set.
        /// </summary>
        private string _positionDesirableQualifications;
        [DataMemberAttribute()]
        public string PositionDesirableQualifications
        {
            get { return _positionDesirableQualifications; }
            set
            {
                if (!object.ReferenceEquals(PositionDesirableQualifications, value))
                {
                    _positionDesirableQualifications = value;
                    this.RaisePropertyChanged("PositionDesirableQualifications");
                }
            }
        }

        private string _positionDesirableAbilities;
        [DataMemberAttribute()]
        public string PositionDesirableAbilities
        {
            get { return _positionDesirableAbilities; }
            set
            {
                if (!object.ReferenceEquals(PositionDesirableAbilities, value))
                {
                    _positionDesirableAbilities = value;
                    this.RaisePropertyChanged("PositionDesirableAbilities");
                }
            }
        }

        private string _positionDesirableExperience;
        [DataMemberAttribute()]
        public string PositionDesirableExperience
        {
            get { return _positionDesirableExperience; }
            set
            {
                if (!object.ReferenceEquals(PositionDesirableExperience, value))
                {
                    _positionDesirableExperience = value;
                    this.RaisePropertyChanged("PositionDesirableExperience");
                }
            }
        }

        private string _positionDesirableKnowledge;
        [DataMemberAttribute()]
        public string PositionDesirableKnowledge
        {
            get { return _positionDesirableKnowledge; }
            set
            {
                if (!object.ReferenceEquals(PositionDesirableKnowledge, value))
                {
                    _positionDesirableKnowledge = value;
                    this.RaisePropertyChanged("PositionDesirableKnowledge");
                }
            }
        }

        /// <summary>
        /// Reference check: adding items to or removing items from the current list raises nothing;
        /// only assigning a different list instance raises PositionApproval.
        /// </summary>
        private List<EmployeePositionApproval> _positionApproval;
        [DataMemberAttribute()]
        public List<EmployeePositionApproval> PositionApproval
        {
            get { return _positionApproval; }
            set
            {
                if (!object.ReferenceEquals(PositionApproval, value))
                {
                    _positionApproval = value;
                    this.RaisePropertyChanged("PositionApproval");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised synchronously inside the setter, on whatever thread made the assignment.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed by another thread between the
            // null test and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // Listeners match on this name string, so each setter passes the name of its own
                // property.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion

        
        /// <summary>
        /// Not an override, because the class does not derive from Record. The twenty values come
        /// back as inputs in the same order as ColumnNames, and null strings and nullable values
        /// are handed to MakeInputParameter unchanged.
        /// </summary>
        public SqlParameter[] SqlParameters()
        {
            // The trailing comma after the last element is allowed in a C# array initializer and
            // adds no element.
            return new SqlParameter[] {
                Utilities.MakeInputParameter("EmployeeID", this.EmployeeId),
                Utilities.MakeInputParameter("PositionTitle", this.PositionTitle),
                Utilities.MakeInputParameter("PositionClassification", this.PositionClassification),
                Utilities.MakeInputParameter("PositionAppointmentType", this.PositionAppointmentType),
                Utilities.MakeInputParameter("PositionTerm", this.PositionTerm),
                Utilities.MakeInputParameter("PositionGroup", this.PositionGroup),
                Utilities.MakeInputParameter("PositionUnit", this.PositionUnit),
                Utilities.MakeInputParameter("PositionCreatedDate", this.PositionCreatedDate),
                Utilities.MakeInputParameter("PositionOccupant", this.PositionOccupant),
                Utilities.MakeInputParameter("PositionReportTo", this.PositionReportTo),
                Utilities.MakeInputParameter("PositionKeyObjective", this.PositionKeyObjective),
                Utilities.MakeInputParameter("PositionKeyDuties", this.PositionKeyDuties),
                Utilities.MakeInputParameter("PositionEssentialQualifications", this.PositionEssentialQualifications),
                Utilities.MakeInputParameter("PositionEssentialAbilities", this.PositionEssentialAbilities),
                Utilities.MakeInputParameter("PositionEssentialExperience", this.PositionEssentialExperience),
                Utilities.MakeInputParameter("PositionEssentialKnowledge", this.PositionEssentialKnowledge),
                Utilities.MakeInputParameter("PositionDesirableQualifications", this.PositionDesirableQualifications),
                Utilities.MakeInputParameter("PositionDesirableAbilities", this.PositionDesirableAbilities),
                Utilities.MakeInputParameter("PositionDesirableExperience", this.PositionDesirableExperience),
                Utilities.MakeInputParameter("PositionDesirableKnowledge", this.PositionDesirableKnowledge),
            };
        }
    }
}
