#region Using Directives

using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Globalization;

#endregion

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Only members marked DataMember cross serialization, so a receiver rebuilds every Text
    /// property from its double.
    /// </summary>
    [DataContract()]
    public class Loading : Record
    {
        #region CONST

        /// <summary>
        /// The explicit values keep the numbers fixed if the members are reordered. A new instance
        /// starts at PublicHoliday because that value is 0.
        /// </summary>
        public enum Mode
        {
            PublicHoliday = 0,
            Shift = 1
        }

        #endregion

        #region Details Methods

        public override SqlParameter[] SqlParameters()
        {
            return null;
        }

        #endregion
        #region Declaration Section

        /// <summary>
        /// Null means there is no parent. Nullable Equals treats setting null over null as
        /// unchanged, so no event is raised.
        /// </summary>
        private int? _parentId;
        private Mode _loadingMode;
        private int _loadingCategoryId;
        /// <summary>
        /// Held apart from _loadingCategoryId, and no code here keeps the two in step.
        /// </summary>
        private string _loadingCategory;
        private double _loadingPercentage;
        private double _loadingPercentageForSalaried;
        private double _loadingPercentageForCasual;
        private double _loadingPercentageForPartTime;
        private double _loadingPercentageForFulltime;

        private double _loadingPerHour;
        private double _loadingPerTimecard;
        #endregion

        #region Constructors

        /// <summary>
        /// Sets nothing itself: ParentId starts null, LoadingMode starts at PublicHoliday and every
        /// number starts at 0.
        /// </summary>
        public Loading()
            : base()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// This value member holds the value of the database key ParentID/>
        /// </summary>
        [DataMember()]
        public int? ParentId
        {
            get { return _parentId; }
            set
            {
                if (this.ParentId.Equals(value) == false)
                {
                    _parentId = value;
                    RaisePropertyChanged("ParentId");
                }
            }
        }
        [DataMember()]
        public Mode LoadingMode
        {
            get { return _loadingMode; }
            set
            {
                // Enum Equals compares values, so assigning the current mode again raises nothing.
                if (this.LoadingMode.Equals(value) == false)
                {
                    _loadingMode = value;
                    RaisePropertyChanged("LoadingMode");
                }
            }
        }

        [DataMember()]
        public int LoadingCategoryId
        {
            get { return _loadingCategoryId; }
            set
            {
                if (this.LoadingCategoryId.Equals(value) == false)
                {
                    _loadingCategoryId = value;
                    RaisePropertyChanged("LoadingCategoryId");
                }
            }
        }       

        /// <summary>
        /// This value member holds the value of the loading category/>
        /// </summary>
        [DataMember()]
        public string LoadingCategory
        {
            get { return _loadingCategory; }
            set
            {
                // ReferenceEquals compares instances, not text, so assigning an equal string built
                // elsewhere still replaces the field and raises the event.
                if (object.ReferenceEquals(this.LoadingCategory, value) == false)
                {
                    _loadingCategory = value;
                    RaisePropertyChanged("LoadingCategory");
                }
            }
        }

        [DataMember()]
        public double LoadingPercentage
        {
            get { return _loadingPercentage; }
            set
            {
                // double.Equals treats NaN as equal to NaN, unlike ==, so setting NaN twice raises
                // one notification. Because 0.0 and -0.0 compare equal, switching between them
                // raises none.
                if (LoadingPercentage.Equals(value) == false)
                {
                    _loadingPercentage = value;
                    RaisePropertyChanged("LoadingPercentage");
                }
            }
        }

        [DataMember()]
        public double LoadingPercentageForSalaried
        {
            get { return _loadingPercentageForSalaried; }
            set
            {
                if (LoadingPercentageForSalaried.Equals(value) == false)
                {
                    _loadingPercentageForSalaried = value;
                    RaisePropertyChanged("LoadingPercentageForSalaried");
                }
            }
        }

        [DataMember()]
        public double LoadingPercentageForCasual
        {
            get { return _loadingPercentageForCasual; }
            set
            {
                if (LoadingPercentageForCasual.Equals(value) == false)
                {
                    _loadingPercentageForCasual = value;
                    RaisePropertyChanged("LoadingPercentageForCasual");
                }
            }
        }

        [DataMember()]
        public double LoadingPercentageForPartTime
        {
            get { return _loadingPercentageForPartTime; }
            set
            {
                if (LoadingPercentageForPartTime.Equals(value) == false)
                {
                    _loadingPercentageForPartTime = value;
                    RaisePropertyChanged("LoadingPercentageForPartTime");
                }
            }
        }

        [DataMember()]
        public double LoadingPercentageForFulltime
        {
            get { return _loadingPercentageForFulltime; }
            set
            {
                if (LoadingPercentageForFulltime.Equals(value) == false)
                {
                    _loadingPercentageForFulltime = value;
                    RaisePropertyChanged("LoadingPercentageForFulltime");
                }
            }
        }

        /// <summary>
        /// Not a DataMember, so this value travels only as LoadingPercentage.
        /// </summary>
        public string LoadingPercentageText
        {
            // Format F uses the culture's default number of decimal places. With two places and a
            // point separator, 12.5 reads as "12.50" and 3 reads as "3.00".
            get { return _loadingPercentage.ToString("F", CultureInfo.CurrentCulture); }
            // The text is stored as shown, so the field holds the percentage: "12.5" stores
            // 12.5. This writes the field directly and raises no change notification.
            set { _loadingPercentage = Utilities.ToDouble(value); }
        }

        public string LoadingPercentageForSalariedText
        {
            get { return _loadingPercentageForSalaried.ToString("F", CultureInfo.CurrentCulture); }
            set { _loadingPercentageForSalaried = Utilities.ToDouble(value); }
        }

        /// <summary>
        /// Formatting follows CultureInfo.CurrentCulture, so the separator shown changes with the
        /// thread's culture; for example, 12.5 reads as "12,50" where a comma is the decimal
        /// separator.
        /// </summary>
        public string LoadingPercentageForCasualText
        {
            get { return _loadingPercentageForCasual.ToString("F", CultureInfo.CurrentCulture); }
            set { _loadingPercentageForCasual = Utilities.ToDouble(value); }
        }

        public string LoadingPercentageForPartTimeText
        {
            get { return _loadingPercentageForPartTime.ToString("F", CultureInfo.CurrentCulture); }
            set { _loadingPercentageForPartTime = Utilities.ToDouble(value); }
        }

        public string LoadingPercentageForFulltimeText
        {
            get { return _loadingPercentageForFulltime.ToString("F", CultureInfo.CurrentCulture); }
            set { _loadingPercentageForFulltime = Utilities.ToDouble(value); }
        }

         /// <summary>
         /// Shares _loadingPerHour with LoadingPerHourText, so a text edit changes this value
         /// without raising LoadingPerHour.
         /// </summary>
         [DataMember()]
        public double LoadingPerHour
        {
            get { return _loadingPerHour; }
            set
            {
                if (LoadingPerHour.Equals(value) == false)
                {
                    _loadingPerHour = value;
                    RaisePropertyChanged("LoadingPerHour");
                }
            }
        }

        public string LoadingPerHourText
        {
            get { return _loadingPerHour.ToString("F", CultureInfo.CurrentCulture); }
            // This stores the text as shown, like the percentage setters do: "1.5" stores 1.5. No
            // notification is raised.
            set { _loadingPerHour = Utilities.ToDouble(value); }
        }

        [DataMember()]
        public double LoadingPerTimecard
        {
            get { return _loadingPerTimecard; }
            set
            {
                if (LoadingPerTimecard.Equals(value) == false)
                {
                    _loadingPerTimecard = value;
                    RaisePropertyChanged("LoadingPerTimecard");
                }
            }
        }

        public string LoadingPerTimecardText
        {
            get { return _loadingPerTimecard.ToString("F", CultureInfo.CurrentCulture); }
            // Writes the field directly; a caller that needs listeners told should set
            // LoadingPerTimecard instead.
            set { _loadingPerTimecard = Utilities.ToDouble(value); }
        }
        #endregion
    }
}
