using System;
using MySql.Data.MySqlClient;
using Xunit;

namespace comet.Tests
{
    public class UserManagerTests
    {
        // comet's settings class is internal: its Default instance is reached by reflection.
        private static readonly System.Configuration.ApplicationSettingsBase Settings =
            (System.Configuration.ApplicationSettingsBase)typeof(UserManager).Assembly.GetType("comet.Properties.Settings")
                .GetProperty("Default").GetValue(null);

        static UserManagerTests()
        {
            Settings["CometConnectionString"] =
                Environment.GetEnvironmentVariable("COMET_TEST_DB") ?? "server=127.0.0.1;port=3306;database=comet_test;user id=comet_test;password=comet_test";
        }

        // A fresh user with a unique name; returns its id.
        private static int AddUser(string name, string password, int available, int used = 0, int? inviter = null)
        {
            using (var conn = new MySqlConnection((string)Settings["CometConnectionString"]))
            {
                conn.Open();
                var cmd = new MySqlCommand("INSERT INTO users (name, password, used_count, available_count, inviter_id) VALUES (@n, SHA2(@p, 256), @u, @a, @i); SELECT LAST_INSERT_ID();", conn);
                cmd.Parameters.AddWithValue("@n", name);
                cmd.Parameters.AddWithValue("@p", password);
                cmd.Parameters.AddWithValue("@u", used);
                cmd.Parameters.AddWithValue("@a", available);
                cmd.Parameters.AddWithValue("@i", (object)inviter ?? DBNull.Value);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        private static string Unique(string stem) => stem + Guid.NewGuid().ToString("N").Substring(0, 12);

        [Fact]
        public void KnownUserLogsInAndWrongPasswordIsRefused()
        {
            string name = Unique("login");
            AddUser(name, "s3cret", 5);
            Assert.True(UserManager.CheckUser(name, "s3cret"));
            Assert.False(UserManager.CheckUser(name, "S3cret"));
            Assert.False(UserManager.CheckUser(Unique("nobody"), "s3cret"));
        }

        [Fact]
        public void ProUseSpendsQuotaUntilRefused()
        {
            // The Pro modules' sequence: GetUserId, IDExists, UpdateBonusStatus, IsUserCan, then
            // UpdateUserCounts and FromUserIdIntoBonus after a successful result.
            string name = Unique("quota");
            AddUser(name, "pw", 2);
            for (int i = 0; i < 2; i++)
            {
                int id = UserManager.GetUserId(name);
                Assert.True(UserManager.IDExists(id));
                UserManager.UpdateBonusStatus(id);
                Assert.True(UserManager.IsUserCan(id));
                UserManager.UpdateUserCounts(name);
                UserManager.FromUserIdIntoBonus(id);
                Assert.Equal(1 - i, UserManager.GetAvailableCount(id));
            }
            int uid = UserManager.GetUserId(name);
            UserManager.UpdateBonusStatus(uid);
            Assert.False(UserManager.IsUserCan(uid));
            UserManager.UpdateUserCounts(name);
            Assert.Equal(0, UserManager.GetAvailableCount(uid));
        }

        [Fact]
        public void SignedOutOrUnknownUserDoesNotExist()
        {
            Assert.False(UserManager.IDExists(UserManager.GetUserId(null)));
            Assert.False(UserManager.IDExists(UserManager.GetUserId(Unique("ghost"))));
            Assert.Equal(0, UserManager.GetAvailableCount(-1));
        }

        [Fact]
        public void InvitedUsersUseEarnsInviterOneBonusOnce()
        {
            string inviter = Unique("inviter");
            int inviterId = AddUser(inviter, "pw", 0);
            string guest = Unique("guest");
            int guestId = AddUser(guest, "pw", 3, inviter: inviterId);

            Assert.False(UserManager.IsUserCan(inviterId));
            UserManager.UpdateUserCounts(guest);
            UserManager.FromUserIdIntoBonus(guestId);
            UserManager.UpdateUserCounts(guest);
            UserManager.FromUserIdIntoBonus(guestId);

            // Earned, but counted only once UpdateBonusStatus has run, and only once.
            Assert.False(UserManager.IsUserCan(inviterId));
            UserManager.UpdateBonusStatus(inviterId);
            Assert.Equal(10, UserManager.GetAvailableCount(inviterId));
            UserManager.UpdateBonusStatus(inviterId);
            Assert.Equal(10, UserManager.GetAvailableCount(inviterId));
            // The guest's own quota is not touched by the bonus.
            UserManager.UpdateBonusStatus(guestId);
            Assert.Equal(1, UserManager.GetAvailableCount(guestId));
        }
    }
}
