using System;
using System.Data;
using System.Data.SqlClient;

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
