/*
 * Contract for a chat client that connects, logs in to a server URI, sends messages and logs out.
 */
using System.Threading.Tasks;

namespace NORTENO.Repositories
{
    public interface IChatRepository
    {
        Task<bool> ConnectAsync();
        Task<string> Login(string iUserName, string serverUri);
        void Logout();
        Task<string> SendMessage(string Message, bool AutoClose);
        /// <summary>
        /// Colours are hex strings; the duration defaults to 3000, and the position defaults to
        /// zero.
        /// </summary>
        Task<string> SendMessageExtended(string iTO, string iMessage, int iDURATION = 3000, string iBG_COLOR = "#45BF55", string iFONT_COLOR = "#FFFFFF", int iX = 0, int iY = 0, int iANIM_DIRECTION = 1, bool hideMyName = false);
    }
}
