using System;
using Npgsql;

namespace Planet.Torvovel.TimeClock.Data
{
    /// <summary>
    /// Checks against the database that the program is set up as it should be.
    /// </summary>
    public class DebugMethodsData : DataLayer
    {
        /// <summary>
        /// Runs a command that takes timeToDelay in the database under a command timeout of
        /// commandTimeout seconds, so that a delay longer than the timeout throws. The database
        /// holds the same timeout for the statement, as the client's own one may not fire.
        /// </summary>
        public void CheckTimeout(TimeSpan timeToDelay, int commandTimeout)
        {
            using (NpgsqlConnection connection = OpenConnection())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            using (NpgsqlCommand command = new NpgsqlCommand(
                "select set_config('statement_timeout', @timeout, true); select pg_sleep(@seconds)", connection, transaction))
            {
                command.CommandTimeout = commandTimeout;
                command.Parameters.Add(P("timeout", (commandTimeout * 1000).ToString()));
                command.Parameters.Add(P("seconds", timeToDelay.TotalSeconds));
                command.ExecuteNonQuery();
            }
        }
    }
}
