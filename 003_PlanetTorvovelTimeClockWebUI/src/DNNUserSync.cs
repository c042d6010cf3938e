/*
 * Creates a user account in a separate database, reached through the DNNConnectionString setting,
 * and then gives that user a role. Both steps are stored procedure calls over one open connection.
 * AddUser returns the new user id, and AddUserRole needs that id, so the two calls must stay in
 * this order. The calls are not wrapped in a transaction, so if the second call fails, the user
 * exists without the role.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Planet.Torvovel.TimeClock.Common;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    /// <summary>
    /// instead of importing the users into local managet, managed by DNN
    /// </summary>
    public class DNNUserSync
    {
        /// <summary>
        /// Both procedure calls use the portal id from the DNNPortalID setting. From e, only the
        /// first and last name are used, and administratorId matters only through whether it has a
        /// value.
        /// </summary>
        public static void CreateDNNUser(Employee e, string userName, long? administratorId)
        {
            using (SqlConnection con = new SqlConnection(TimeClockSettings.GetValue<string>(TimeClockSettings.Setting.DNNConnectionString)))
            {
            con.Open();

            SqlCommand command = new SqlCommand("AddUser", con);

            command.CommandType = System.Data.CommandType.StoredProcedure;

            command.Parameters.Add(new SqlParameter("@PortalID", System.Data.SqlDbType.Int));
            command.Parameters["@PortalID"].Value = TimeClockSettings.GetValue<int>(TimeClockSettings.Setting.DNNPortalID);

            command.Parameters.Add(new SqlParameter("@Username", System.Data.SqlDbType.NVarChar, 100));
            command.Parameters["@Username"].Value = userName;

            command.Parameters.Add(new SqlParameter("@FirstName", System.Data.SqlDbType.NVarChar, 50));
            command.Parameters["@FirstName"].Value = e.FirstName;

            command.Parameters.Add(new SqlParameter("@LastName", System.Data.SqlDbType.NVarChar, 50));
            command.Parameters["@LastName"].Value = e.LastName;

            command.Parameters.Add(new SqlParameter("@AffiliateId", System.Data.SqlDbType.Int));
            command.Parameters["@AffiliateId"].Value = 0;

            command.Parameters.Add(new SqlParameter("@IsSuperUser", System.Data.SqlDbType.Bit));
            command.Parameters["@IsSuperUser"].Value = false;

            command.Parameters.Add(new SqlParameter("@Email", System.Data.SqlDbType.NVarChar, 256));
            command.Parameters["@Email"].Value = string.Empty;

            // The scalar result is cast straight to int, so a null or non-integer result throws
            // here, before any role is added.
            int userId = (int)command.ExecuteScalar();

            // The command variable is reused for the second call, and its parameters are built
            // again from scratch on the new command.
            command = new SqlCommand("AddUserRole", con);


            command.CommandType = System.Data.CommandType.StoredProcedure;

            command.Parameters.Add(new SqlParameter("@PortalID", System.Data.SqlDbType.Int));
            command.Parameters["@PortalID"].Value = TimeClockSettings.GetValue<int>(TimeClockSettings.Setting.DNNPortalID);

            command.Parameters.Add(new SqlParameter("@UserId", System.Data.SqlDbType.Int));
            command.Parameters["@UserId"].Value = userId;

            command.Parameters.Add(new SqlParameter("@RoleId", System.Data.SqlDbType.Int));
            // Any non-null administratorId, whatever its value, selects role id 2, and null
            // selects 1. For example, administratorId = 0 still gives 2.
            command.Parameters["@RoleId"].Value = (administratorId.HasValue) ? 2 : 1;

            command.Parameters.Add(new SqlParameter("@ExpiryDate", System.Data.SqlDbType.DateTime));
            command.Parameters["@ExpiryDate"].Value = DateTime.MaxValue;

            command.ExecuteNonQuery();


            con.Close();
            }
        }
    }
}
