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
        /// commandTimeout seconds, so that a delay longer than the timeout throws.
        /// </summary>
        public void CheckTimeout(TimeSpan timeToDelay, int commandTimeout)
        {
            using (NpgsqlConnection connection = OpenConnection())
            using (NpgsqlCommand command = new NpgsqlCommand("select pg_sleep(@seconds)", connection))
            {
                command.CommandTimeout = commandTimeout;
                command.Parameters.Add(P("seconds", timeToDelay.TotalSeconds));
                command.ExecuteNonQuery();
            }
        }
    }
}
