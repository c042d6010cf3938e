// Replacement of SQL Server's membership store (SqlMembershipProvider), which can't be had here:
// a MembershipProvider over the aspnet_Applications, aspnet_Users and aspnet_Membership tables in
// the PostgreSQL database that the connection string names, the same tables that the DataLayer's
// AspUser readers read. It holds the members that ASP.NET and this program call: create, get by
// name and by key, update, delete, validate with lockout after failed tries, unlock, change the
// password and the question and answer, and reset the password. Passwords are kept as salted
// SHA-256 hashes (PasswordFormat 1).
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Provider;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;
using Npgsql;

namespace Planet.Torvovel.TimeClock.Web.MembershipStore
{
    public class PostgresMembershipProvider : MembershipProvider
    {
        const int HashedFormat = 1;

        string connectionString;
        int maxInvalidPasswordAttempts;
        int passwordAttemptWindow;
        int minRequiredPasswordLength;
        int minRequiredNonAlphanumericCharacters;
        bool requiresQuestionAndAnswer;
        bool requiresUniqueEmail;
        bool enablePasswordReset;

        public override string ApplicationName { get; set; }

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            // Without a connectionStringName this stub falls back to the TimeClock connection
            // string, where SqlMembershipProvider throws for a missing name.
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[config["connectionStringName"] ?? "TimeClock"];
            if (settings == null)
            {
                throw new ProviderException("The membership provider's connection string is not configured.");
            }
            connectionString = settings.ConnectionString;
            ApplicationName = config["applicationName"] ?? "/";
            maxInvalidPasswordAttempts = Setting(config, "maxInvalidPasswordAttempts", 5);
            passwordAttemptWindow = Setting(config, "passwordAttemptWindow", 10);
            // When unset, these four settings default to 6, 0, false and false here, where
            // SqlMembershipProvider defaults them to 7, 1, true and true.
            minRequiredPasswordLength = Setting(config, "minRequiredPasswordLength", 6);
            minRequiredNonAlphanumericCharacters = Setting(config, "minRequiredNonalphanumericCharacters", 0);
            requiresQuestionAndAnswer = Setting(config, "requiresQuestionAndAnswer", false);
            requiresUniqueEmail = Setting(config, "requiresUniqueEmail", false);
            enablePasswordReset = Setting(config, "enablePasswordReset", true);
        }

        static T Setting<T>(NameValueCollection config, string name, T defaultValue)
        {
            string value = config[name];
            return string.IsNullOrEmpty(value) ? defaultValue : (T)Convert.ChangeType(value, typeof(T));
        }

        #region Settings

        public override bool EnablePasswordRetrieval { get { return false; } }
        public override bool EnablePasswordReset { get { return enablePasswordReset; } }
        public override bool RequiresQuestionAndAnswer { get { return requiresQuestionAndAnswer; } }
        public override int MaxInvalidPasswordAttempts { get { return maxInvalidPasswordAttempts; } }
        public override int PasswordAttemptWindow { get { return passwordAttemptWindow; } }
        public override bool RequiresUniqueEmail { get { return requiresUniqueEmail; } }
        /// <summary>
        /// The passwordFormat and passwordStrengthRegularExpression settings are ignored here: the
        /// format is always Hashed and the expression always empty, where SqlMembershipProvider
        /// reads both from the configuration.
        /// </summary>
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Hashed; } }
        public override int MinRequiredPasswordLength { get { return minRequiredPasswordLength; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return minRequiredNonAlphanumericCharacters; } }
        public override string PasswordStrengthRegularExpression { get { return string.Empty; } }

        #endregion

        #region Database

        NpgsqlConnection Open()
        {
            NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        int Execute(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(connection, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>The application's id, made on first use.</summary>
        Guid ApplicationId(NpgsqlConnection connection)
        {
            using (NpgsqlCommand command = Command(connection,
                @"insert into aspnet_Applications (ApplicationName, LoweredApplicationName) values (@p0, lower(@p0))
                  on conflict (LoweredApplicationName) do update set ApplicationName = aspnet_Applications.ApplicationName
                  returning ApplicationId", ApplicationName))
            {
                return (Guid)command.ExecuteScalar();
            }
        }

        const string UserColumns =
            @"select u.UserId, u.UserName, m.Email, m.PasswordQuestion, m.Comment, m.IsApproved, m.IsLockedOut, m.CreateDate,
                     m.LastLoginDate, u.LastActivityDate, m.LastPasswordChangedDate, m.LastLockoutDate,
                     m.Password, m.PasswordSalt, m.FailedPasswordAttemptCount, m.FailedPasswordAttemptWindowStart, m.PasswordAnswer
              from aspnet_Users u join aspnet_Membership m on m.UserId = u.UserId
              join aspnet_Applications a on a.ApplicationId = u.ApplicationId and a.LoweredApplicationName = lower(@p0) ";

        /// <summary>One user's row, or null.</summary>
        StoredUser Find(string where, object value)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(connection, UserColumns + where, ApplicationName, value))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                if (!reader.Read())
                {
                    return null;
                }
                return new StoredUser
                {
                    User = new MembershipUser(Name, reader.GetString(1), reader.GetGuid(0), reader[2] as string, reader[3] as string,
                        reader[4] as string, reader.GetBoolean(5), reader.GetBoolean(6), reader.GetDateTime(7), reader.GetDateTime(8),
                        reader.GetDateTime(9), reader.GetDateTime(10), reader.GetDateTime(11)),
                    Password = reader.GetString(12),
                    Salt = reader.GetString(13),
                    FailedAttempts = reader.GetInt32(14),
                    FailedWindowStart = reader.GetDateTime(15),
                    Answer = reader[16] as string
                };
            }
        }

        StoredUser FindByName(string username)
        {
            return Find("where u.LoweredUserName = lower(@p1)", username);
        }

        class StoredUser
        {
            public MembershipUser User;
            public string Password;
            public string Salt;
            public int FailedAttempts;
            public DateTime FailedWindowStart;
            public string Answer;
        }

        #endregion

        #region Passwords

        static string NewSalt()
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            return Convert.ToBase64String(salt);
        }

        static string Hash(string text, string salt)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // The hash covers the UTF-8 bytes of the salt's Base64 text followed by the
                // password, where SqlMembershipProvider hashes the decoded salt bytes followed by
                // the UTF-16 password, so hashes made by the two do not match.
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + text)));
            }
        }

        bool IsValidPassword(string password)
        {
            int nonAlphanumeric = 0;
            foreach (char c in password ?? string.Empty)
            {
                if (!char.IsLetterOrDigit(c)) nonAlphanumeric++;
            }
            return password != null && password.Length >= minRequiredPasswordLength && nonAlphanumeric >= minRequiredNonAlphanumericCharacters;
        }

        /// <summary>
        /// Checks a password; a wrong one counts towards the lockout, a right one clears the count.
        /// </summary>
        bool CheckPassword(StoredUser stored, string password)
        {
            if (stored.User.IsLockedOut)
            {
                return false;
            }
            if (Hash(password ?? string.Empty, stored.Salt) == stored.Password)
            {
                Execute("update aspnet_Membership set FailedPasswordAttemptCount = 0 where UserId = @p0", stored.User.ProviderUserKey);
                return true;
            }
            // Times are kept as local time here, through DateTime.Now and localtimestamp, where
            // SqlMembershipProvider stores UTC.
            DateTime now = DateTime.Now;
            bool inWindow = stored.FailedWindowStart.AddMinutes(passwordAttemptWindow) > now;
            int failures = inWindow ? stored.FailedAttempts + 1 : 1;
            Execute(@"update aspnet_Membership set FailedPasswordAttemptCount = @p1, FailedPasswordAttemptWindowStart = @p2,
                      IsLockedOut = @p3, LastLockoutDate = case when @p3 then @p4 else LastLockoutDate end where UserId = @p0",
                stored.User.ProviderUserKey, failures, inWindow ? stored.FailedWindowStart : now, failures >= maxInvalidPasswordAttempts, now);
            return false;
        }

        void SetPassword(Guid userId, string password)
        {
            string salt = NewSalt();
            Execute("update aspnet_Membership set Password = @p1, PasswordSalt = @p2, PasswordFormat = @p3, LastPasswordChangedDate = localtimestamp where UserId = @p0",
                userId, Hash(password, salt), salt, HashedFormat);
        }

        #endregion

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            if (string.IsNullOrWhiteSpace(username))
            {
                status = MembershipCreateStatus.InvalidUserName;
                return null;
            }
            // No ValidatingPassword event is raised here or in ChangePassword, unlike
            // SqlMembershipProvider, which raises it while checking a new password.
            if (!IsValidPassword(password))
            {
                status = MembershipCreateStatus.InvalidPassword;
                return null;
            }
            if (requiresQuestionAndAnswer && (string.IsNullOrEmpty(passwordQuestion) || string.IsNullOrEmpty(passwordAnswer)))
            {
                status = string.IsNullOrEmpty(passwordQuestion) ? MembershipCreateStatus.InvalidQuestion : MembershipCreateStatus.InvalidAnswer;
                return null;
            }
            if (FindByName(username) != null)
            {
                status = MembershipCreateStatus.DuplicateUserName;
                return null;
            }
            if (requiresUniqueEmail && !string.IsNullOrEmpty(GetUserNameByEmail(email)))
            {
                status = MembershipCreateStatus.DuplicateEmail;
                return null;
            }

            // A providerUserKey that is not a Guid is replaced by a new one, where
            // SqlMembershipProvider answers InvalidProviderUserKey.
            Guid userId = providerUserKey is Guid ? (Guid)providerUserKey : Guid.NewGuid();
            string salt = NewSalt();
            using (NpgsqlConnection connection = Open())
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                Guid applicationId = ApplicationId(connection);
                Command(connection, "insert into aspnet_Users (ApplicationId, UserId, UserName, LoweredUserName) values (@p0, @p1, @p2, lower(@p2))",
                    applicationId, userId, username).ExecuteNonQuery();
                Command(connection,
                    @"insert into aspnet_Membership (ApplicationId, UserId, Password, PasswordFormat, PasswordSalt, Email, LoweredEmail,
                      PasswordQuestion, PasswordAnswer, IsApproved) values (@p0, @p1, @p2, @p3, @p4, @p5, lower(@p5), @p6, @p7, @p8)",
                    applicationId, userId, Hash(password, salt), HashedFormat, salt, email, passwordQuestion,
                    string.IsNullOrEmpty(passwordAnswer) ? null : Hash(passwordAnswer.ToLowerInvariant(), salt), isApproved).ExecuteNonQuery();
                transaction.Commit();
            }
            status = MembershipCreateStatus.Success;
            return GetUser(userId, false);
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            StoredUser stored = FindByName(username);
            if (stored != null && userIsOnline)
            {
                Execute("update aspnet_Users set LastActivityDate = localtimestamp where UserId = @p0", stored.User.ProviderUserKey);
            }
            return stored == null ? null : stored.User;
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            StoredUser stored = Find("where u.UserId = @p1", (Guid)providerUserKey);
            return stored == null ? null : GetUser(stored.User.UserName, userIsOnline);
        }

        public override string GetUserNameByEmail(string email)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlCommand command = Command(connection, UserColumns + "where m.LoweredEmail = lower(@p1)", ApplicationName, email))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                return reader.Read() ? reader.GetString(1) : null;
            }
        }

        public override void UpdateUser(MembershipUser user)
        {
            // No duplicate email check is made even when requiresUniqueEmail is set, unlike
            // SqlMembershipProvider, which refuses a duplicate email on update.
            Execute("update aspnet_Membership set Email = @p1, LoweredEmail = lower(@p1), Comment = @p2, IsApproved = @p3 where UserId = @p0",
                user.ProviderUserKey, user.Email, user.Comment, user.IsApproved);
        }

        public override bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            StoredUser stored = FindByName(username);
            // deleteAllRelatedData is ignored; SqlMembershipProvider, when it is true, also
            // removes the user's roles, profile and personalization data.
            return stored != null && Execute("delete from aspnet_Users where UserId = @p0", stored.User.ProviderUserKey) > 0;
        }

        public override bool ValidateUser(string username, string password)
        {
            StoredUser stored = FindByName(username);
            if (stored == null || !stored.User.IsApproved || !CheckPassword(stored, password))
            {
                return false;
            }
            Execute("update aspnet_Membership set LastLoginDate = localtimestamp where UserId = @p0", stored.User.ProviderUserKey);
            Execute("update aspnet_Users set LastActivityDate = localtimestamp where UserId = @p0", stored.User.ProviderUserKey);
            return true;
        }

        public override bool UnlockUser(string userName)
        {
            StoredUser stored = FindByName(userName);
            return stored != null && Execute("update aspnet_Membership set IsLockedOut = false, FailedPasswordAttemptCount = 0 where UserId = @p0", stored.User.ProviderUserKey) > 0;
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            StoredUser stored = FindByName(username);
            if (stored == null || !CheckPassword(stored, oldPassword))
            {
                return false;
            }
            if (!IsValidPassword(newPassword))
            {
                throw new ArgumentException("The new password is too short or too simple.", "newPassword");
            }
            SetPassword((Guid)stored.User.ProviderUserKey, newPassword);
            return true;
        }

        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
        {
            StoredUser stored = FindByName(username);
            if (stored == null || !CheckPassword(stored, password))
            {
                return false;
            }
            Execute("update aspnet_Membership set PasswordQuestion = @p1, PasswordAnswer = @p2 where UserId = @p0",
                stored.User.ProviderUserKey, newPasswordQuestion, Hash((newPasswordAnswer ?? string.Empty).ToLowerInvariant(), stored.Salt));
            return true;
        }

        /// <summary>
        /// Gives the user a new random password and returns it; the answer is checked only where
        /// the provider requires a question and answer.
        /// </summary>
        public override string ResetPassword(string username, string answer)
        {
            if (!enablePasswordReset)
            {
                throw new NotSupportedException("Password reset is not enabled.");
            }
            StoredUser stored = FindByName(username);
            if (stored == null)
            {
                throw new ProviderException("The user was not found.");
            }
            // A wrong answer here is not counted towards the lockout, and a locked out user gets a
            // new password all the same; SqlMembershipProvider counts failed answers and refuses
            // locked out users.
            if (requiresQuestionAndAnswer && Hash((answer ?? string.Empty).ToLowerInvariant(), stored.Salt) != stored.Answer)
            {
                throw new MembershipPasswordException("The password answer is wrong.");
            }
            string newPassword = System.Web.Security.Membership.GeneratePassword(Math.Max(minRequiredPasswordLength, 8), minRequiredNonAlphanumericCharacters);
            SetPassword((Guid)stored.User.ProviderUserKey, newPassword);
            return newPassword;
        }

        #region Not used by this program

        public override string GetPassword(string username, string answer)
        {
            throw new NotSupportedException("Passwords are hashed and cannot be retrieved.");
        }

        /// <summary>
        /// These searches throw NotSupportedException, where SqlMembershipProvider finds, pages and
        /// counts users.
        /// </summary>
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotSupportedException();
        }

        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotSupportedException();
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            throw new NotSupportedException();
        }

        public override int GetNumberOfUsersOnline()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
