/*
 * Runs Repository.DBCalls and Repository.CCMS against a MySQL test database with seeded ccms_apps
 * rows and user accounts. The same calls are also run against DeadServer, so the failure paths are
 * covered. The tests depend on the seed: app-1 named Orders, accounts sharing one password, one
 * locked account and one without access to app-1. The password and lock tests end by putting their
 * account back, so a rerun starts from the same state.
 */
using System.Collections.Generic;
using NORTENO.Domain.Enums;
using NORTENO.Repositories;
using Xunit;

namespace NORTENO.Tests
{
    public class DatabaseTests : FormsTest
    {
        private static readonly string Db = Ui.Setting("NORTENO_MYSQL", "Server=127.0.0.1;Port=3306;Database=norteno_test;Uid=norteno;Pwd=norteno;SslMode=none");
        /// <summary>
        /// Port 1 is expected to be closed, and Connection Timeout=2 keeps each failed attempt to
        /// about two seconds.
        /// </summary>
        private const string DeadServer = "Server=127.0.0.1;Port=1;Database=norteno_test;Uid=norteno;Pwd=norteno;SslMode=none;Connection Timeout=2";
        private const string App = "app-1";

        [Fact]
        public void MySqlScalarsAndNonQueries()
        {
            var db = Repository.DBCalls;
            // Convert.ToInt64 makes the check independent of the integer type the driver returns.
            Assert.Equal(42L, System.Convert.ToInt64(db.ExecuteScalar(DatabaseType.MySQL, Db, "SELECT 40 + 2")));
            Assert.Equal("Orders", db.ExecuteScalarString(DatabaseType.MySQL, Db, "SELECT name FROM ccms_apps WHERE uuid = 'app-1'"));
            Assert.True(db.ExecuteNonQuery(DatabaseType.MySQL, Db, "UPDATE ccms_apps SET name = 'Sales' WHERE uuid = 'app-2'"));
            Assert.Equal("Sales", db.ExecuteScalarString(DatabaseType.MySQL, Db, "SELECT name FROM ccms_apps WHERE uuid = 'app-2'"));
            // A query that finds no row gives the empty string, not null.
            Assert.Equal("", db.ExecuteScalarString(DatabaseType.MySQL, Db, "SELECT name FROM ccms_apps WHERE uuid = 'missing'"));
            // ExecuteNonQuery gives false both for an update matching no row and for dropping a
            // table that does not exist.
            Assert.False(db.ExecuteNonQuery(DatabaseType.MySQL, Db, "UPDATE ccms_apps SET name = 'None' WHERE uuid = 'missing'"));
            Assert.False(db.ExecuteNonQuery(DatabaseType.MySQL, Db, "DROP TABLE IF EXISTS a_table_that_does_not_exist"));
            // Unsupported database types answer with text rather than throwing. ExecuteScalar
            // returns the message as its object result, and ExecuteNonQuery just returns false.
            Assert.Equal("MSSQL not supported", db.ExecuteScalar(DatabaseType.MSSQL, Db, "SELECT 1"));
            Assert.Equal("Db Type not supported", db.ExecuteScalarString(DatabaseType.None, Db, "SELECT 1"));
            Assert.False(db.ExecuteNonQuery(DatabaseType.MSSQL, Db, "SELECT 1"));
        }

        [Fact]
        public void MySqlGetAvailableServerReturnsTheFirstReachable()
        {
            // Candidates are tried in list order: the dead server fails, and the working string is
            // returned unchanged. With no reachable entry the result is empty.
            Assert.Equal(Db, Repository.DBCalls.MySqlGetAvailableServer(new List<string> { DeadServer, Db }));
            Assert.Equal("", Repository.DBCalls.MySqlGetAvailableServer(new List<string> { DeadServer }));
        }

        [Fact]
        public void LoginAndAccess()
        {
            var ccms = Repository.CCMS;
            // Both outcomes are strings, the account id on success and a reason text otherwise, so
            // callers compare against the expected id.
            Assert.Equal("u-anna", ccms.FN_CCMS_USER_LOGIN(Db, App, "anna", "secret"));
            Assert.True(ccms.FN_CCMS_USER_HAS_ACCESS_TO_APP(Db, App, "anna"));
            Assert.False(ccms.FN_CCMS_USER_HAS_ACCESS_TO_APP(Db, App, "dave"));
            Assert.Equal("No access to this application", ccms.FN_CCMS_USER_LOGIN(Db, App, "dave", "secret"));
            Assert.Equal("Account is locked", ccms.FN_CCMS_USER_LOGIN(Db, App, "carol", "secret"));
            Assert.False(ccms.FN_CCMS_LOGIN_VALIDATE_USER(Db, "u-carol", "secret"));
            // An unreachable server denies access instead of throwing, and the login returns
            // something other than the id.
            Assert.False(ccms.FN_CCMS_USER_HAS_ACCESS_TO_APP(DeadServer, App, "anna"));
            Assert.NotEqual("u-anna", ccms.FN_CCMS_USER_LOGIN(DeadServer, App, "anna", "secret"));
        }

        [Fact]
        public void WrongPasswordsLockUntilReset()
        {
            var ccms = Repository.CCMS;
            // The login call does not count the failure; FN_CCMS_LOGIN_UPDATE_FAILED_ATTEMPT does.
            // The account is locked only after the third recorded attempt, so attempts 1 and 2
            // still read unlocked.
            for (var attempt = 1; attempt <= 3; attempt++)
            {
                Assert.Equal("Wrong password", ccms.FN_CCMS_USER_LOGIN(Db, App, "bob", "guess"));
                Assert.True(ccms.FN_CCMS_LOGIN_UPDATE_FAILED_ATTEMPT(Db, "bob"));
                Assert.Equal(attempt == 3, ccms.FN_CCMS_USER_IS_LOCKED(Db, "bob"));
            }
            // Once locked, even the right password is refused. FN_CCMS_USER_RESET_PASSWORD clears
            // the lock, and the following login shows the old password still works.
            Assert.Equal("Account is locked", ccms.FN_CCMS_USER_LOGIN(Db, App, "bob", "secret"));
            Assert.True(ccms.FN_CCMS_USER_RESET_PASSWORD(Db, "bob"));
            Assert.False(ccms.FN_CCMS_USER_IS_LOCKED(Db, "bob"));
            Assert.Equal("u-bob", ccms.FN_CCMS_USER_LOGIN(Db, App, "bob", "secret"));
            Assert.True(ccms.FN_CCMS_USER_LOCK_ACCOUNT(Db, "bob"));
            Assert.True(ccms.FN_CCMS_USER_IS_LOCKED(Db, "bob"));
            // The lock set just above is cleared again, so the seeded account starts unlocked on
            // the next run.
            ccms.FN_CCMS_USER_RESET_PASSWORD(Db, "bob");
        }

        [Fact]
        public void ChangePasswordNeedsTheOldOne()
        {
            var ccms = Repository.CCMS;
            Assert.Equal("Old password does not match", ccms.FN_CCMS_LOGIN_CHANGE_PW(Db, "u-anna", "wrong", "new"));
            Assert.Equal("Password changed", ccms.FN_CCMS_LOGIN_CHANGE_PW(Db, "u-anna", "secret", "n3w"));
            Assert.True(ccms.FN_CCMS_LOGIN_VALIDATE_USER(Db, "u-anna", "n3w"));
            Assert.False(ccms.FN_CCMS_LOGIN_VALIDATE_USER(Db, "u-anna", "secret"));
            // Setting the password back keeps the seeded value for the other login tests.
            Assert.Equal("Password changed", ccms.FN_CCMS_LOGIN_CHANGE_PW(Db, "u-anna", "n3w", "secret"));
        }
    }
}
