/*
 * A level with a code, name, colour and priority that is saved through SqlParameters and made
 * bindable through its own PropertyChanged event. The id lives in the Record base as RecordId, and
 * the other values use private fields. IsChanged and IsDeleted are extra flags carried with the
 * object; SqlParameters does not write them, and nothing in this class sets them when other
 * properties change.
 */
namespace Planet.Torvovel.TimeClock.Common
{
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    
    [DataContract]
    public class YieldLevel : Record
    {
        /// <summary>
        /// Column name in data model class
        /// </summary>
        public static class ColumnNames
        {
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string YieldLevelId = "YieldLevelId";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string Code = "Code";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string Name = "Name";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string Colour = "Colour";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string Priority = "Priority";
            
            /// <summary>
            /// as per the database model
            /// </summary>
            public const string CanDelete = "CanDelete";
        }
        
        #region - Private members
        string _name;
        string _code;
        string _colour;
        int _priority;
        bool _canDelete;
        /// <summary>
        /// Both flags start as false.
        /// </summary>
        bool _isChanged;
        bool _isDeleted;
        #endregion

        #region - Constructor -
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public YieldLevel()
        {
        }
        #endregion
        
        #region - Table Mapping properties -
        [DataMember]
        public int YieldLevelId
        {
            // No equality check: every assignment writes RecordId and raises "YieldLevelId", even
            // when the id is unchanged.
            get { return RecordId.ToInt(); }
            set
            {
                RecordId = value;
                RaisePropertyChanged(ColumnNames.YieldLevelId);
            }
        }
        
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings compare by text, so an equal name raises nothing, while setting null
                // over a name raises the event.
                if (Name != value)
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }
        
        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                if (Code != value)
                {
                    _code = value;
                    RaisePropertyChanged(ColumnNames.Code);
                }
            }
        }
        
        [DataMember]
        public string Colour
        {
            get { return _colour; }
            set
            {
                if (Colour != value)
                {
                    _colour = value;
                    RaisePropertyChanged(ColumnNames.Colour);
                }
            }
        }
        
        /// <summary>
        /// A plain int with no range check. Example: changing 3 to 1 raises "Priority", while
        /// setting 3 over 3 raises nothing.
        /// </summary>
        [DataMember]
        public int Priority
        {
            get { return _priority; }
            set
            {
                if (Priority != value)
                {
                    _priority = value;
                    RaisePropertyChanged(ColumnNames.Priority);
                }
            }
        }
        
        /// <summary>
        /// Carried and serialized, but SqlParameters does not send it.
        /// </summary>
        [DataMember]
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                if (CanDelete != value)
                {
                    _canDelete = value;
                    RaisePropertyChanged(ColumnNames.CanDelete);
                }
            }
        }

        [DataMember]
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (IsChanged != value)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }

        [DataMember]
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // A change here stores the flag without raising any notification, unlike every
                // other property in this class.
                if (IsDeleted != value)
                {
                    _isDeleted = value;
                }
            }
        }
        
        #endregion
        #region - Methods -

        /// <summary>
        /// Stays null until a handler subscribes; the setters here raise it through the
        /// RaisePropertyChanged just below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run synchronously after the field is stored, so they read the new value.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Returns the Sql database parameters to be used when saving and deleting data
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            // Builds five parameters: the id through MakeInputOutputParameter with
            // NullableRecordId, then Code, Name, Colour and Priority as inputs. CanDelete,
            // IsChanged and IsDeleted are not included, so this method does not pass their values.
            return new[]
                {
                    Utilities.MakeInputOutputParameter("YieldLevelId", NullableRecordId),
                    Utilities.MakeInputParameter("Code", Code),
                    Utilities.MakeInputParameter("Name", Name),
                    Utilities.MakeInputParameter("Colour", Colour),
                    Utilities.MakeInputParameter("Priority", Priority)
                };
        }
        #endregion
    }
}
