/*
 * Represents a budget for a site, with a name and start and end dates. Its key is kept in the base
 * Record's RecordId. It also carries extra values that callers fill in: version numbers, counts of
 * linked forecasts and KPIs, and a current flag. Setters raise PropertyChanged only on a real
 * change, and most of them use the ColumnNames or ColumnNamesExtended constants as event names.
 * SqlParameters turns the editable fields into SqlParameter objects; the extended values and the
 * derived picture and tooltip are not among them.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Budget : Record
    {
        /// <summary>
        /// Database column names. The same strings name the parameters in SqlParameters and, for
        /// Name, DateStart and DateEnd, the property-change events, so renaming one changes both.
        /// </summary>
        public static class ColumnNames
        {
            public const string BudgetId = "BudgetID";
            public const string SiteId = "SiteID";
            public const string Name = "Name";
            public const string DateStart = "DateStart";
            public const string DateEnd = "DateEnd";
            public const string Concurrency = "Concurrency";
            public const string DateCreated = "DateCreated";
            public const string DateUpdated = "DateUpdated";
            public const string CreatedBy = "CreatedBy";
            public const string UpdatedBy = "UpdatedBy";
        }
         /// <summary>
         /// Names for values that are not among the parameters in SqlParameters. Here they serve
         /// only as property-change event names.
         /// </summary>
         public static class ColumnNamesExtended
         {
             public const string BudgetVersion = "BudgetVersion";
             public const string MaxBudgetVersion = "MaxBudgetVersion";
             public const string CountOfBudgetForecasts = "CountOfBudgetForecasts";
             public const string CountOfBudgetKpis = "CountOfBudgetKpis";
             public const string IsCurrent = "IsCurrent";             
         }

        //instance variables
        private byte? _budgetVersion;
        /// <summary>
        /// Nullable, so a budget with no known version holds null rather than 0. The setter's
        /// Equals treats null over null as no change.
        /// </summary>
        private byte? _maxBudgetVersion;
        private int _countOfBudgetForecasts;
        private int _countOfBudgetKpis;
        private bool _isCurrent;

        private int _siteId;
        private string _name;
        private System.DateTime _dateStart;
        private System.DateTime _dateEnd;

        [DataMember]
        public byte? BudgetVersion
        {
            get { return _budgetVersion; }
	        set 
	        { 
		        if(!BudgetVersion.Equals(value))
		        {
                    _budgetVersion = value; 
			        RaisePropertyChanged(ColumnNamesExtended.BudgetVersion);
		        }
	        }
        }

        [DataMember]
        public byte? MaxBudgetVersion
        {
            get { return _maxBudgetVersion; }
	        set 
	        { 
		        if(!MaxBudgetVersion.Equals(value))
		        {
                    _maxBudgetVersion = value; 
			        RaisePropertyChanged(ColumnNamesExtended.MaxBudgetVersion);
		        }
	        }
        }

        [DataMember]
        public int CountOfBudgetForecasts
        {
            get { return _countOfBudgetForecasts; }
	        set 
	        { 
		        if(!CountOfBudgetForecasts.Equals(value))
		        {
                    _countOfBudgetForecasts = value; 
			        RaisePropertyChanged(ColumnNamesExtended.CountOfBudgetForecasts);
		        }
	        }
        }

        [DataMember]
        public int CountOfBudgetKpis
        {
            get { return _countOfBudgetKpis; }
	        set 
	        { 
		        if(!CountOfBudgetKpis.Equals(value))
		        {
                    _countOfBudgetKpis = value; 
			        RaisePropertyChanged(ColumnNamesExtended.CountOfBudgetKpis);
		        }
	        }
        }

        [DataMember]
        public bool IsCurrent
        {
            get { return _isCurrent; }
	        set 
	        { 
		        if(!IsCurrent.Equals(value))
		        {
                    _isCurrent = value; 
			        RaisePropertyChanged(ColumnNamesExtended.IsCurrent);
		        }
	        }
        }

        /// <summary>
        /// Worked out from IsCurrent on every read: a current budget gets the first image path and
        /// any other budget gets the second.
        /// </summary>
        [DataMember]
        public string CommandPicture
        {
            get
            {
                if (IsCurrent)
                {
                    return "/Torvovel.TimeClock.Silverlight.UI;component/ImagesEmbedded/restore.png";
                }
                else
                {
                    return "/Torvovel.TimeClock.Silverlight.UI;component/ImagesEmbedded/restore2.png";
                }
            }

            // Empty setter: assigned values are dropped, so the path always follows IsCurrent.
            set{}
        }

        /// <summary>
        /// Chosen by IsCurrent in the same way as CommandPicture, so the image and the tooltip
        /// always match.
        /// </summary>
        [DataMember]
        public string CommandTooltip
        {
            get
            {
                if (IsCurrent)
                {
                    return "Click to run Complete Financials for this budget";
                }
                else
                {
                    return "Click to restore these budget KPIs as current";
                }
            }

            set{}
        }

        public Budget()
        {
        }

        [DataMember]
        public int BudgetId
        {
            // There is no backing field. The id is kept in the base class's RecordId and converted
            // with Utilities.ToInt on each read.
            get
            {
                return Utilities.ToInt(RecordId);
            }
            set
            {
                // Unlike the other setters, there is no equality check, so the event fires even
                // when the same id is assigned again.
                RecordId = value;
                RaisePropertyChanged("BudgetId");
            }
        }

        [DataMember]
        public int SiteId
        {
            get { return _siteId; }
            set
            {
                // Raises the literal "SiteId", which differs in case from ColumnNames.SiteId
                // ("SiteID"). Switching to the constant would change the event name that listeners
                // receive.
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
                // Compared by reference, so an equal string held in a different instance still
                // raises the event.
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        [DataMember]
        public System.DateTime DateStart
        {
            get { return _dateStart; }
            set
            {
                if (!DateStart.Equals(value))
                {
                    _dateStart = value;
                    RaisePropertyChanged(ColumnNames.DateStart);
                }
            }
        }

        [DataMember]
        public System.DateTime DateEnd
        {
            get { return _dateEnd; }
            set
            {
                if (!DateEnd.Equals(value))
                {
                    _dateEnd = value;
                    RaisePropertyChanged(ColumnNames.DateEnd);
                }
            }
        }

        /// <summary>
        /// Builds five parameters in a fixed order. The key goes through MakeInputOutputParameter
        /// with NullableRecordId, and the rest go through MakeInputParameter using the current
        /// property values.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
		       {
                   Utilities.MakeInputOutputParameter(ColumnNames.BudgetId, NullableRecordId),
			       Utilities.MakeInputParameter(ColumnNames.SiteId, SiteId),
			       Utilities.MakeInputParameter(ColumnNames.Name, Name),
			       Utilities.MakeInputParameter(ColumnNames.DateStart, DateStart),
			       Utilities.MakeInputParameter(ColumnNames.DateEnd, DateEnd)
                   
		       };
        }
    }
}
