using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Npgsql;
using NpgsqlTypes;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// The data layer over the TimeClock database (PostgreSQL through Npgsql). This file holds the
    /// shared core: the connection, the translation of an entity's SqlParameters, the reads through
    /// the Factory, and the generic save and delete of a Record. The areas of the program each add
    /// their members in a DataLayer.&lt;Area&gt;.cs of their own.
    /// </summary>
    public partial class DataLayer
    {
        public const string ConnectionStringName = "TimeClock";

        /// <summary>The primary key column of each table that DeleteRecord has met.</summary>
        static readonly ConcurrentDictionary<string, string> keyColumns = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        #region Connection and commands

        protected static NpgsqlConnection OpenConnection()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("The connection string '" + ConnectionStringName + "' is not configured.");
            }
            NpgsqlConnection connection = new NpgsqlConnection(settings.ConnectionString);
            connection.Open();
            return connection;
        }

        static NpgsqlCommand Command(NpgsqlConnection connection, string sql, IEnumerable<NpgsqlParameter> parameters)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters.ToArray());
            }
            return command;
        }

        /// <summary>
        /// A parameter named as the SQL writes it (without @); a null value goes as a typed null.
        /// </summary>
        protected static NpgsqlParameter P<T>(string name, T value)
        {
            return ToNpgsql(Utilities.MakeInputParameter(name, value));
        }

        /// <summary>
        /// The Npgsql form of an entity's SqlParameter: its name without @, its value (an enum as
        /// its number) and its direction; a null keeps the type that Utilities gave it.
        /// </summary>
        protected static NpgsqlParameter ToNpgsql(SqlParameter parameter)
        {
            NpgsqlParameter result = new NpgsqlParameter();
            result.ParameterName = parameter.ParameterName.TrimStart('@');
            result.Direction = parameter.Direction;
            object value = parameter.Value;
            if (value == null || value == DBNull.Value)
            {
                result.DbType = parameter.DbType;
                result.Value = DBNull.Value;
            }
            else if (value is Enum)
            {
                result.Value = Convert.ToInt32(value);
            }
            else
            {
                result.Value = value;
            }
            return result;
        }

        protected static int Execute(string sql, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection connection = OpenConnection())
            using (NpgsqlCommand command = Command(connection, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        protected static object Scalar(string sql, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection connection = OpenConnection())
            using (NpgsqlCommand command = Command(connection, sql, parameters))
            {
                object result = command.ExecuteScalar();
                return result == DBNull.Value ? null : result;
            }
        }

        /// <summary>
        /// Runs a query and hands its reader to a Factory method, which reads the rows it wants.
        /// </summary>
        protected static T Read<T>(string sql, Func<IDataReader, T> read, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection connection = OpenConnection())
            using (NpgsqlCommand command = Command(connection, sql, parameters))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                return read(reader);
            }
        }

        /// <summary>
        /// Runs a query and fills a new list through a Factory FillXList method.
        /// </summary>
        protected static List<T> ReadList<T>(string sql, Action<List<T>, IDataReader> fill, params NpgsqlParameter[] parameters)
        {
            List<T> list = new List<T>();
            Read(sql, reader => { fill(list, reader); return list; }, parameters);
            return list;
        }

        /// <summary>
        /// Quotes a name the code gives (a class or parameter name) as PostgreSQL holds it.
        /// </summary>
        protected static string Name(string name)
        {
            return "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        #endregion

        #region Record

        /// <summary>
        /// Saves a record into the table named after its class, with its SqlParameters as the
        /// columns. The input-output parameter is the key: a new record (null key) is inserted and
        /// gets the new key back in RecordId; any other is updated. The audit columns take the
        /// time and the user.
        /// </summary>
        public void SaveRecord(Record record, string currentUser)
        {
            object newKey = Save(record.GetType().Name, record.SqlParameters(), null, currentUser);
            if (newKey != null)
            {
                record.RecordId = Convert.ToInt64(newKey);
            }
        }

        /// <summary>An employee's details are columns of its row.</summary>
        public void SaveRecord(EmployeeDetails record, string currentUser)
        {
            Save("Employee", record.SqlParameters(), EmployeeDetails.ColumnNames.EmployeeId, currentUser);
        }

        /// <summary>An employee's payment details are columns of its row.</summary>
        public void SaveRecord(EmployeePayment record, string currentUser)
        {
            Save("Employee", record.SqlParameters(), EmployeePayment.ColumnNames.EmployeeId, currentUser);
        }

        /// <summary>An employee's bonus sign-off is columns of its row.</summary>
        public void SaveRecord(EmployeeBonusServiceEntity record, string currentUser)
        {
            Save("Employee", record.SqlParameters(), EmployeeBonusServiceEntity.ColumnNames.EmployeeId, currentUser);
        }

        /// <summary>An employee's last performance review and training needs are columns of its row.</summary>
        public void SaveRecord(EmployeePerformanceReviewServiceEntity record, string currentUser)
        {
            Save("Employee", record.SqlParameters(), EmployeePerformanceReviewServiceEntity.ColumnNames.EmployeeId, currentUser);
        }

        /// <summary>A time card shift; one with id 0 is new and gets its id back.</summary>
        public void SaveRecord(TimeCardShiftServiceEntity record, string currentUser)
        {
            object newKey = Save("TimeCardShift", record.SqlParameters(), null, currentUser);
            if (newKey != null)
            {
                record.TimeCardShiftId = Convert.ToInt64(newKey);
            }
        }

        /// <summary>
        /// Writes SqlParameters as the columns of a row of the table. The key is the parameter
        /// named keyName, else the one that is not input only; a key that is null or not above 0
        /// makes a new row, whose key is returned, any other updates its row and returns null.
        /// </summary>
        static object Save(string table, SqlParameter[] sqlParameters, string keyName, string currentUser)
        {
            List<NpgsqlParameter> parameters = sqlParameters.Select(ToNpgsql).ToList();
            NpgsqlParameter key = parameters.FirstOrDefault(p => keyName == null ? p.Direction != ParameterDirection.Input : p.ParameterName == keyName);
            List<NpgsqlParameter> columns = parameters.Where(p => p != key).ToList();
            foreach (NpgsqlParameter parameter in parameters)
            {
                parameter.Direction = ParameterDirection.Input;
            }
            parameters.Add(new NpgsqlParameter("currentuser", NpgsqlDbType.Text) { Value = (object)currentUser ?? DBNull.Value });

            bool isNew = key == null || key.Value == DBNull.Value || Convert.ToInt64(key.Value) <= 0;
            string sql;
            if (isNew)
            {
                sql = string.Format("insert into {0} ({1}datecreated, createdby) values ({2}localtimestamp, @currentuser){3}",
                    Name(table),
                    string.Concat(columns.Select(p => Name(p.ParameterName) + ", ")),
                    string.Concat(columns.Select(p => "@" + p.ParameterName + ", ")),
                    key == null ? "" : " returning " + Name(key.ParameterName));
            }
            else
            {
                sql = string.Format("update {0} set {1}dateupdated = localtimestamp, updatedby = @currentuser where {2} = @{3} returning {2}",
                    Name(table),
                    string.Concat(columns.Select(p => Name(p.ParameterName) + " = @" + p.ParameterName + ", ")),
                    Name(key.ParameterName),
                    key.ParameterName);
            }

            object newKey = Run(() => Scalar(sql, parameters.ToArray()));
            return isNew ? newKey : null;
        }

        /// <summary>
        /// Saves a record through the database function of that name, which takes the record's
        /// SqlParameters by name and the user as CurrentUser, and returns the record's key.
        /// </summary>
        public void SaveRecord(Record record, string currentUser, string procedureName)
        {
            List<NpgsqlParameter> parameters = record.SqlParameters().Select(ToNpgsql).ToList();
            parameters.Add(new NpgsqlParameter("currentuser", NpgsqlDbType.Text) { Value = (object)currentUser ?? DBNull.Value });
            object newKey = CallFunction(procedureName, parameters);
            if (newKey != null)
            {
                record.RecordId = Convert.ToInt64(newKey);
            }
        }

        /// <summary>
        /// Saves a record that has no key of its own through the database function of that name.
        /// </summary>
        public void SaveRecordExtended(Record record, string procedureName)
        {
            CallFunction(procedureName, record.SqlParameters().Select(ToNpgsql).ToList());
        }

        static object CallFunction(string procedureName, List<NpgsqlParameter> parameters)
        {
            foreach (NpgsqlParameter parameter in parameters)
            {
                parameter.Direction = ParameterDirection.Input;
            }
            string sql = string.Format("select {0}({1})",
                Name(procedureName),
                string.Join(", ", parameters.Select(p => Name(p.ParameterName) + " => @" + p.ParameterName)));
            return Run(() => Scalar(sql, parameters.ToArray()));
        }

        /// <summary>
        /// Runs a save. PostgreSQL reports a broken unique key as 23505; the callers tell that
        /// case by the word "Duplicate" in the message, as SQL Server's own message has it.
        /// </summary>
        static object Run(Func<object> save)
        {
            try
            {
                return save();
            }
            catch (PostgresException ex) when (ex.SqlState == PostgresErrorCodes.UniqueViolation)
            {
                throw new DataException("Duplicate key: " + ex.MessageText + " " + ex.Detail, ex);
            }
        }

        /// <summary>
        /// Deletes the row with that key from the table named recordType.
        /// </summary>
        public void DeleteRecord(long recordId, string recordType)
        {
            string keyColumn = keyColumns.GetOrAdd(recordType, table => (string)Scalar(
                @"select a.attname from pg_index i
                  join pg_attribute a on a.attrelid = i.indrelid and a.attnum = any(i.indkey)
                  where i.indisprimary and i.indrelid = to_regclass(@table)",
                P("table", Name(table))));
            if (keyColumn == null)
            {
                throw new ArgumentException("No table with a key is named " + recordType + ".", "recordType");
            }
            Execute(string.Format("delete from {0} where {1} = @id", Name(recordType), Name(keyColumn)), P("id", recordId));
        }

        #endregion

        /// <summary>
        /// The database server's current date and time, which the whole application goes by.
        /// </summary>
        public DateTime? GetApplicationCurrentDateTime()
        {
            return (DateTime?)Scalar("select localtimestamp");
        }

        /// <summary>
        /// True while another session holds a lock on the table that blocks writing to it.
        /// </summary>
        public bool IsTableLocked(string tableName)
        {
            return (bool)Scalar(
                @"select exists (select 1 from pg_locks l join pg_class c on c.oid = l.relation
                  where c.relname = lower(@table) and l.granted and l.pid <> pg_backend_pid()
                  and l.mode in ('ShareLock', 'ShareRowExclusiveLock', 'ExclusiveLock', 'AccessExclusiveLock'))",
                P("table", tableName));
        }
    }
}
