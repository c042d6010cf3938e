using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Planet.Torvovel.TimeClock.Tests
{
    /// <summary>
    /// Reads the test database directly, beside the code under test.
    /// </summary>
    static class Database
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["TimeClock"].ConnectionString; }
        }

        public static NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>Runs sql with @p0, @p1, … taken from values, and maps its reader with read.</summary>
        public static T Query<T>(Func<IDataReader, T> read, string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
                }
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    return read(reader);
                }
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            return Query(reader => reader.Read() ? reader.GetValue(0) : null, sql, values);
        }
    }
}
