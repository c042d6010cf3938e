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

        /// <summary>A new user holding, over the site, a role with a permission on a new component (componentId).</summary>
        public static Guid Viewer(int siteId, out int componentId)
        {
            string name = "viewer" + Guid.NewGuid().ToString("N");
            object applicationId = Scalar("insert into aspnet_Applications (ApplicationName, LoweredApplicationName) values (@p0, @p0) returning ApplicationId", name);
            Guid userId = (Guid)Scalar("insert into aspnet_Users (ApplicationId, UserName, LoweredUserName) values (@p0, @p1, @p1) returning UserId", applicationId, name);
            componentId = Grant(userId, siteId);
            return userId;
        }

        /// <summary>Gives the user, over the site, a role with a permission on a new component, and returns the component's id.</summary>
        public static int Grant(Guid userId, int siteId)
        {
            string name = "reports" + Guid.NewGuid().ToString("N");
            int componentId = (int)Scalar("insert into Component (Name) values (@p0) returning ComponentId", name);
            object roleId = Scalar("insert into aspnet_Roles (ApplicationId, RoleName, LoweredRoleName) select ApplicationId, @p1, @p1 from aspnet_Users where UserId = @p0 returning RoleId", userId, name);
            Scalar("insert into RoleComponentPermission (RoleId, ComponentId, WriteRight) values (@p0, @p1, true)", roleId, componentId);
            Scalar("insert into UserRoleAuth (UserId, RoleId, SiteId) values (@p0, @p1, @p2)", userId, roleId, siteId);
            return componentId;
        }
    }
}
