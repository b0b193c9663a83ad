/*
 * Contract for login, password and account-lock operations; each call takes the connection string
 * as an argument rather than relying on one stored in the repository.
 */
namespace NORTENO.Repositories
{
    public interface ICcmsRepository
    {
        bool FN_CCMS_USER_HAS_ACCESS_TO_APP(string ConnectionString, string AppUuid, string UserName);
        bool FN_CCMS_LOGIN_VALIDATE_USER(string ConnectionString, string UserUuid, string Password);
        string FN_CCMS_LOGIN_CHANGE_PW(string ConnectionString, string UserUuid, string OldPw, string NewPw);
        /// <summary>
        /// Returns a string rather than a bool, so callers inspect its content to learn the
        /// outcome.
        /// </summary>
        string FN_CCMS_USER_LOGIN(string ConnectionString, string AppUuid, string UserName, string Password);
        bool FN_CCMS_LOGIN_UPDATE_FAILED_ATTEMPT(string ConnectionString, string userName);
        bool FN_CCMS_USER_IS_LOCKED(string connectionString, string userName);
        bool FN_CCMS_USER_LOCK_ACCOUNT(string connectionString, string userName);
        bool FN_CCMS_USER_RESET_PASSWORD(string connectionString, string userName);
    }
}
