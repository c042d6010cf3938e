/*
 * Represents a weekday row with a name and display position, and supplies a Day enumeration and a
 * helper that maps a day to a non-positive offset. Only the inherited record id and Name go into
 * SqlParameters; DisplayIndex is serialized but not sent.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace Planet.Torvovel.TimeClock.Common
{
    [DataContract]
    public class Weekday : Record
    {
        #region Data members

        #region ColumnNames

        public static class ColumnNames
        {
            public const string WeekdayId = "WeekdayID";
            public const string Name = "Name";
            public const string DisplayIndex = "DisplayIndex";
        }

        #endregion

        private string _name;

        [DataMember]
        public string Name
        {
            get { return _name; }

            set
            {
                if (!ReferenceEquals(Name, value))
                {
                    _name = value;
                    RaisePropertyChanged(ColumnNames.Name);
                }
            }
        }

        private int _displayIndex;

        [DataMember]
        public int DisplayIndex
        {
            get { return _displayIndex; }

            set
            {
                if (!DisplayIndex.Equals(value))
                {
                    _displayIndex = value;
                    RaisePropertyChanged(ColumnNames.DisplayIndex);
                }
            }
        }
        /// <summary>
        /// Numbered from Sunday = 1, unlike System.DayOfWeek which starts Sunday at 0, so casting a
        /// DayOfWeek straight to Day lands one day early (DayOfWeek.Monday becomes Day.Sunday).
        /// </summary>
        public enum Day
        {
            // ReSharper disable InconsistentNaming
            None = 0,
            Sunday = 1,
            Monday = 2,
            Tuesday = 3,
            Wednesday = 4,
            Thursday = 5,
            Friday = 6,
            Saturday = 7
            // ReSharper restore InconsistentNaming
        }

        public static int DayOffset(Day day)
        {
            // Offsets, but (always) non-positive

            var offset = 0;

            // Monday through Saturday map to -6 through -1, each one higher than the day before;
            // for example Day.Wednesday (4) gives -4 and Day.Saturday (7) gives -1.
            switch (day)
            {
                case Day.Monday:
                    offset = -6;
                    break;
                case Day.Tuesday:
                    offset = -5;
                    break;
                case Day.Wednesday:
                    offset = -4;
                    break;
                case Day.Thursday:
                    offset = -3;
                    break;
                case Day.Friday:
                    offset = -2;
                    break;
                case Day.Saturday:
                    offset = -1;
                    break;
                // Sunday, None and any out-of-range value cast to Day fall through here and keep
                // the initial 0.
                default:
                    break;
            }

            return offset;
        }
        #endregion

        public override SqlParameter[] SqlParameters()
        {
            return new[] {Utilities.MakeInputOutputParameter<long?>(ColumnNames.WeekdayId, NullableRecordId),
                          Utilities.MakeInputParameter(ColumnNames.Name, Name)
                         };
        }
    }
}
