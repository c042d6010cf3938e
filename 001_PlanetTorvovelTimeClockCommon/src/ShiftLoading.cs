/*
 * Describes a loading applied to a shift under a loading category, stored as a Record whose id
 * lives in the base class. The loading is held as a percentage, an amount per hour and an amount
 * per time card. The percentage is stored once, in whole percent, and exposed two ways:
 * LoadingPercentage as stored and ShiftLoadingPercentage as a fraction. SqlParameters reads the
 * backing fields directly and sends the whole-percent value.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class ShiftLoading : Record
    {
        private int _shiftId;
        private int _loadingCategoryId;
        /// <summary>
        /// Whole percent, for example 25 for a 25% loading. Both percentage properties read and
        /// write this one field.
        /// </summary>
        private double _loadingPercentage;
        private double _loadingPerHour;
        private double _loadingPerTimecard;
    
        /// <summary>
        /// Reads the backing fields rather than the properties, so the percentage goes out as
        /// stored (25, not 0.25). The id is the only input-output parameter.
        /// </summary>
        public override SqlParameter[] SqlParameters()
        {
            return new[]
            {
                Utilities.MakeInputOutputParameter(ColumnNames.ShiftLoadingId, NullableRecordId),
                Utilities.MakeInputParameter(ColumnNames.ShiftId, _shiftId),   
                Utilities.MakeInputParameter(ColumnNames.LoadingCategoryId, _loadingCategoryId),
                Utilities.MakeInputParameter(ColumnNames.LoadingPercentage, _loadingPercentage),   
                Utilities.MakeInputParameter(ColumnNames.LoadingPerHour, _loadingPerHour),
                Utilities.MakeInputParameter(ColumnNames.LoadingPerTimecard, _loadingPerTimecard)   
            };
        }

        /// <summary>
        /// Scales by 100 both ways: a stored 25 reads as 0.25, and setting 0.5 stores 50. The
        /// change check compares the scaled value with the stored one. Only the
        /// ShiftLoadingPercentage event is raised, not the LoadingPercentage event.
        /// </summary>
        [DataMember]
        public double ShiftLoadingPercentage
        {
            get
            {
                return (_loadingPercentage / 100);
            }
            set
            {
                var pct = (Double)(value * 100);
                if (!LoadingPercentage.Equals(pct))
                {
                    _loadingPercentage = pct;
                    RaisePropertyChanged("ShiftLoadingPercentage");
                }
            }
        }

        public ShiftLoading()
        {
        }
        
        [DataMember]
        public int ShiftId 
        {
            get 
            { 
                return _shiftId; 
            }
            set
            {
                // ShiftId and LoadingCategoryId raise literal property names. Their ColumnNames
                // entries end in ID instead.
                if (!ShiftId.Equals(value))
                {
                    _shiftId = value;
                    RaisePropertyChanged("ShiftId");
                }
            }
        }

        [DataMember]
        public int LoadingCategoryId
        {
            get
            {
                return _loadingCategoryId;
            }
            set 
            {
                if (!LoadingCategoryId.Equals(value))
                {
                    _loadingCategoryId = value;
                    RaisePropertyChanged("LoadingCategoryId");
                }
            }
        }

        [DataMember]
        public double LoadingPercentage
        {
            get
            {
                return _loadingPercentage;
            }
            set
            {
                // Doubles are compared with Equals, so only an exact match skips the update and
                // the event.
                if (!LoadingPercentage.Equals(value))
                {
                    _loadingPercentage = value;
                    RaisePropertyChanged(ColumnNames.LoadingPercentage);
                }
            }
        }

        [DataMember]
        public double LoadingPerHour
        {
            get
            {
                return _loadingPerHour;
            }
            set
            {
                if (!LoadingPerHour.Equals(value))
                {
                    _loadingPerHour = value;
                    RaisePropertyChanged(ColumnNames.LoadingPerHour);
                }
            }
        }

        [DataMember]
        public double LoadingPerTimecard
        {
            get
            {
                return _loadingPerTimecard;
            }
            set
            {
                if (!LoadingPerTimecard.Equals(value))
                {
                    _loadingPerTimecard = value;
                    RaisePropertyChanged(ColumnNames.LoadingPerTimecard);
                }
            }
        }

        public static class ColumnNames
        {
            public const string ShiftLoadingId = "ShiftLoadingID";
            public const string ShiftId = "ShiftID";
            public const string LoadingCategoryId = "LoadingCategoryID";
            public const string LoadingPercentage = "LoadingPercentage";
            public const string LoadingPerHour = "LoadingPerHour";
            public const string LoadingPerTimecard = "LoadingPerTimecard";            
        }
    }
}
