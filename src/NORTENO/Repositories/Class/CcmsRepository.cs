/*
 * Each public method forwards to CallBool or CallText with its own name as the function to run, so
 * renaming a method changes the SQL function it calls. Call opens a new MySQL connection per call,
 * builds a SELECT with one numbered parameter per value and returns the single scalar.
 */
using System;
using System.Linq;
using MySql.Data.MySqlClient;

namespace NORTENO.Repositories.Class
{
    /// <summary>
    /// Each call runs the CCMS stored function of its name on the given connection string, the
    /// values passed as parameters. An error gives false, or its text where the answer is text.
    /// </summary>
    public class CcmsRepository : ICcmsRepository
    {
        public bool FN_CCMS_USER_HAS_ACCESS_TO_APP(string ConnectionString, string AppUuid, string UserName) =>
            CallBool(ConnectionString, nameof(FN_CCMS_USER_HAS_ACCESS_TO_APP), AppUuid, UserName);

        public bool FN_CCMS_LOGIN_VALIDATE_USER(string ConnectionString, string UserUuid, string Password) =>
            CallBool(ConnectionString, nameof(FN_CCMS_LOGIN_VALIDATE_USER), UserUuid, Password);

        public string FN_CCMS_LOGIN_CHANGE_PW(string ConnectionString, string UserUuid, string OldPw, string NewPw) =>
            CallText(ConnectionString, nameof(FN_CCMS_LOGIN_CHANGE_PW), UserUuid, OldPw, NewPw);

        public string FN_CCMS_USER_LOGIN(string ConnectionString, string AppUuid, string UserName, string Password) =>
            CallText(ConnectionString, nameof(FN_CCMS_USER_LOGIN), AppUuid, UserName, Password);

        public bool FN_CCMS_LOGIN_UPDATE_FAILED_ATTEMPT(string ConnectionString, string userName) =>
            CallBool(ConnectionString, nameof(FN_CCMS_LOGIN_UPDATE_FAILED_ATTEMPT), userName);

        public bool FN_CCMS_USER_IS_LOCKED(string connectionString, string userName) =>
            CallBool(connectionString, nameof(FN_CCMS_USER_IS_LOCKED), userName);

        public bool FN_CCMS_USER_LOCK_ACCOUNT(string connectionString, string userName) =>
            CallBool(connectionString, nameof(FN_CCMS_USER_LOCK_ACCOUNT), userName);

        public bool FN_CCMS_USER_RESET_PASSWORD(string connectionString, string userName) =>
            CallBool(connectionString, nameof(FN_CCMS_USER_RESET_PASSWORD), userName);

        private static object Call(string connectionString, string function, params string[] values)
        {
            using (var connection = new MySqlConnection(connectionString))
            using (var command = new MySqlCommand($"SELECT {function}({string.Join(", ", values.Select((v, i) => "@p" + i))})", connection))
            {
                for (var i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                // The connection opens after the parameters are set, and the using blocks close it
                // once the scalar has been read.
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        private static bool CallBool(string connectionString, string function, params string[] values)
        {
            try
            {
                // Only a result that converts to 1 counts as true: 0, 2, or the null of an empty
                // result all give false.
                return Convert.ToInt32(Call(connectionString, function, values)) == 1;
            }
            catch (Exception)
            {
                // A failed connection, an SQL error or an answer that cannot become an int, such
                // as DBNull, all come back as false, the same as a no.
                return false;
            }
        }

        private static string CallText(string connectionString, string function, params string[] values)
        {
            try
            {
                return Convert.ToString(Call(connectionString, function, values));
            }
            catch (Exception ex)
            {
                // The exception's message comes back in place of the function's answer, so the
                // caller gets text either way; a null or DBNull answer becomes "".
                return ex.Message;
            }
        }
    }
}
