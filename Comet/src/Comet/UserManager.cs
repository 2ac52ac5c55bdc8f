using System;
using MySql.Data.MySqlClient;

namespace comet
{
    /// <summary>
    /// The Pro users, their quota of uses and their bonuses, kept in MySQL (tables in
    /// Sql/comet.sql). The connection string is the CometConnectionString setting.
    /// </summary>
    public static class UserManager
    {
        private static MySqlConnection Open()
        {
            var conn = new MySqlConnection(Properties.Settings.Default.CometConnectionString);
            conn.Open();
            return conn;
        }

        private static object Scalar(string sql, string name, object value)
        {
            using (var conn = Open())
            using (var cmd = new MySqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue(name, value);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// True when a user of that name has that password (the LoginWindow check).
        /// </summary>
        public static bool CheckUser(string name, string password)
        {
            using (var conn = Open())
            using (var cmd = new MySqlCommand("SELECT COUNT(*) FROM users WHERE name = @name AND password = SHA2(@password, 256)", conn))
            {
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@password", password);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// The id of the user of that name, -1 when there is none.
        /// </summary>
        public static int GetUserId(string name)
        {
            object id = Scalar("SELECT id FROM users WHERE name = @name", "@name", name);
            return id == null || id == DBNull.Value ? -1 : Convert.ToInt32(id);
        }

        public static bool IDExists(int id)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM users WHERE id = @id", "@id", id)) > 0;
        }

        /// <summary>
        /// The uses the user has left, 0 for an unknown user.
        /// </summary>
        public static int GetAvailableCount(int id)
        {
            object left = Scalar("SELECT available_count - used_count FROM users WHERE id = @id", "@id", id);
            return left == null || left == DBNull.Value ? 0 : Convert.ToInt32(left);
        }

        /// <summary>
        /// True while the user has a use left.
        /// </summary>
        public static bool IsUserCan(int id)
        {
            return GetAvailableCount(id) > 0;
        }

        /// <summary>
        /// Spends one use of the named user; a user with no use left is not charged beyond the quota.
        /// </summary>
        public static void UpdateUserCounts(string name)
        {
            Scalar("UPDATE users SET used_count = used_count + 1 WHERE name = @name AND used_count < available_count", "@name", name);
        }

        /// <summary>
        /// The user's use earns its inviter a bonus, once per invited user.
        /// </summary>
        public static void FromUserIdIntoBonus(int id)
        {
            Scalar("INSERT IGNORE INTO bonus (user_id, from_user_id) SELECT inviter_id, id FROM users WHERE id = @id AND inviter_id IS NOT NULL", "@id", id);
        }

        /// <summary>
        /// Adds the bonuses the user has earned and not yet received to the user's available count.
        /// </summary>
        public static void UpdateBonusStatus(int id)
        {
            using (var conn = Open())
            using (var tx = conn.BeginTransaction())
            {
                var cmd = new MySqlCommand("SELECT COALESCE(SUM(count), 0) FROM bonus WHERE user_id = @id AND status = 0 FOR UPDATE", conn, tx);
                cmd.Parameters.AddWithValue("@id", id);
                int earned = Convert.ToInt32(cmd.ExecuteScalar());
                if (earned > 0)
                {
                    cmd.CommandText = "UPDATE users SET available_count = available_count + @earned WHERE id = @id";
                    cmd.Parameters.AddWithValue("@earned", earned);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "UPDATE bonus SET status = 1 WHERE user_id = @id AND status = 0";
                    cmd.ExecuteNonQuery();
                }
                tx.Commit();
            }
        }
    }
}
