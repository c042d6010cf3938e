using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace Planet.Torvovel.TimeClock.Common
{
    /// <summary>
    /// Conversions of database and boxed values, callable as Utilities.ToX(value) and as
    /// value.ToX(). A null or DBNull value gives the type's default, or null for the nullable
    /// forms; anything else goes through Convert. Also the builders of the SqlParameters that
    /// every Record hands to the data layer.
    /// </summary>
    public static class Utilities
    {
        #region Conversions

        static bool IsNull(object value)
        {
            return value == null || value == DBNull.Value;
        }

        public static int ToInt(this object value)
        {
            return IsNull(value) ? 0 : Convert.ToInt32(value);
        }

        public static int? ToNInt(this object value)
        {
            return IsNull(value) ? (int?)null : Convert.ToInt32(value);
        }

        public static long ToLong(this object value)
        {
            return IsNull(value) ? 0 : Convert.ToInt64(value);
        }

        public static long? ToNLong(this object value)
        {
            return IsNull(value) ? (long?)null : Convert.ToInt64(value);
        }

        public static byte ToByte(this object value)
        {
            return IsNull(value) ? (byte)0 : Convert.ToByte(value);
        }

        public static byte? ToNByte(this object value)
        {
            return IsNull(value) ? (byte?)null : Convert.ToByte(value);
        }

        /// <summary>
        /// Null for a database null; value.ToString() stays object's own method.
        /// </summary>
        public static string ToString(object value)
        {
            return IsNull(value) ? null : Convert.ToString(value);
        }

        public static decimal ToDecimal(this object value)
        {
            return IsNull(value) ? 0m : Convert.ToDecimal(value);
        }

        public static decimal? ToNDecimal(this object value)
        {
            return IsNull(value) ? (decimal?)null : Convert.ToDecimal(value);
        }

        /// <summary>
        /// The value rounded to the given number of decimals; a database null gives 0.
        /// </summary>
        public static decimal ToRoundNDecimal(this object value, int decimals)
        {
            return Math.Round(ToDecimal(value), decimals);
        }

        public static double ToDouble(this object value)
        {
            return IsNull(value) ? 0d : Convert.ToDouble(value);
        }

        public static double? ToNDouble(this object value)
        {
            return IsNull(value) ? (double?)null : Convert.ToDouble(value);
        }

        public static bool ToBool(this object value)
        {
            return !IsNull(value) && Convert.ToBoolean(value);
        }

        public static bool? ToNBool(this object value)
        {
            return IsNull(value) ? (bool?)null : Convert.ToBoolean(value);
        }

        public static DateTime ToDateTime(this object value)
        {
            return IsNull(value) ? DateTime.MinValue : Convert.ToDateTime(value);
        }

        public static DateTime? ToNDateTime(this object value)
        {
            return IsNull(value) ? (DateTime?)null : Convert.ToDateTime(value);
        }

        public static Guid ToGuid(this object value)
        {
            return ToNGuid(value) ?? Guid.Empty;
        }

        public static Guid? ToNGuid(this object value)
        {
            if (IsNull(value))
            {
                return null;
            }
            return value is Guid ? (Guid)value : new Guid(Convert.ToString(value));
        }

        public static byte[] ToByteArray(this object value)
        {
            return IsNull(value) ? null : (byte[])value;
        }

        #endregion

        #region Dates

        /// <summary>The Monday that starts the week (Monday to Sunday) of the date.</summary>
        public static DateTime GetWeekStartingDate(this DateTime date)
        {
            return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
        }

        /// <summary>The Sunday that ends the week (Monday to Sunday) of the date.</summary>
        public static DateTime GetWeekEndingDate(this DateTime date)
        {
            return GetWeekStartingDate(date).AddDays(6);
        }

        /// <summary>The ISO week of the year, whose weeks start on Monday.</summary>
        public static int GetWeekNumber(DateTime date)
        {
            return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        }

        /// <summary>The whole weeks from one date to another.</summary>
        public static int GetWeeksDiff(DateTime dateFrom, DateTime dateTo)
        {
            return (dateTo.Date - dateFrom.Date).Days / 7;
        }

        /// <summary>
        /// The date of a weekday (1 Sunday to 7 Saturday) in the week that ends on weekEnding.
        /// </summary>
        public static DateTime GetDate(DateTime weekEnding, int weekdayId)
        {
            int dayOfWeek = (weekdayId - 1) % 7;
            return weekEnding.Date.AddDays(dayOfWeek == 0 ? 0 : dayOfWeek - 7);
        }

        /// <summary>True when the range runs from the first day of a month to the last of one.</summary>
        public static bool IsFullMonths(DateTime dateStart, DateTime dateEnd)
        {
            return dateStart.Day == 1 && dateEnd.AddDays(1).Day == 1 && dateStart <= dateEnd;
        }

        /// <summary>
        /// True when the two ranges share time; the shared part is handed back in overlapStart and
        /// overlapEnd.
        /// </summary>
        public static bool IsDateRangeOverlap(DateTime start1, DateTime end1, DateTime start2, DateTime end2, ref DateTime? overlapStart, ref DateTime? overlapEnd)
        {
            if (start1 >= end2 || start2 >= end1)
            {
                return false;
            }
            overlapStart = start1 > start2 ? start1 : start2;
            overlapEnd = end1 < end2 ? end1 : end2;
            return true;
        }

        /// <summary>
        /// The hours of a shift that fall inside a rule's daily time window and outside its daily
        /// exception window; times are minutes from midnight, and a window whose end comes before
        /// its start runs past midnight. A window that starts where it ends covers the whole day,
        /// an exception window that does so covers nothing.
        /// </summary>
        public static double GetOTHours(DateTime shiftStart, DateTime shiftEnd, int timeStartInMins, int timeEndInMins, int exceptTimeStartInMins, int exceptTimeEndInMins)
        {
            double minutes = 0;
            for (DateTime time = shiftStart; time < shiftEnd; time = time.AddMinutes(1))
            {
                int minute = (int)time.TimeOfDay.TotalMinutes;
                if (IsInDailyWindow(minute, timeStartInMins, timeEndInMins, true) && !IsInDailyWindow(minute, exceptTimeStartInMins, exceptTimeEndInMins, false))
                {
                    minutes += Math.Min(1, (shiftEnd - time).TotalMinutes);
                }
            }
            return minutes / 60;
        }

        static bool IsInDailyWindow(int minute, int start, int end, bool wholeDayWhenEmpty)
        {
            if (start == end)
            {
                return wholeDayWhenEmpty;
            }
            return start < end ? minute >= start && minute < end : minute >= start || minute < end;
        }

        #endregion

        #region SqlParameters

        public static SqlParameter MakeInputParameter<T>(string name, T value)
        {
            return MakeParameter(name, value, ParameterDirection.Input);
        }

        public static SqlParameter MakeInputOutputParameter<T>(string name, T value)
        {
            return MakeParameter(name, value, ParameterDirection.InputOutput);
        }

        public static SqlParameter MakeOutputParameter<T>(string name, T value)
        {
            return MakeParameter(name, value, ParameterDirection.Output);
        }

        /// <summary>
        /// A null value goes as DBNull, typed after T so that the database knows the column's type.
        /// </summary>
        static SqlParameter MakeParameter<T>(string name, T value, ParameterDirection direction)
        {
            SqlParameter parameter = new SqlParameter(name, (object)value ?? DBNull.Value);
            parameter.Direction = direction;
            if (value == null)
            {
                parameter.DbType = DbTypeOf(typeof(T));
            }
            return parameter;
        }

        static DbType DbTypeOf(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) return DbType.Int32;
            if (type == typeof(int)) return DbType.Int32;
            if (type == typeof(long)) return DbType.Int64;
            if (type == typeof(short)) return DbType.Int16;
            if (type == typeof(byte)) return DbType.Byte;
            if (type == typeof(bool)) return DbType.Boolean;
            if (type == typeof(decimal)) return DbType.Decimal;
            if (type == typeof(double)) return DbType.Double;
            if (type == typeof(float)) return DbType.Single;
            if (type == typeof(DateTime)) return DbType.DateTime;
            if (type == typeof(Guid)) return DbType.Guid;
            if (type == typeof(byte[])) return DbType.Binary;
            return DbType.String;
        }

        #endregion
    }
}
