using System;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;

namespace NORTENO.Repositories.Class
{
    /// <summary>
    /// A simple repository for sending/receiving messages
    /// </summary>
    public class ChatRepository : IChatRepository
    {
        /// <summary>
        /// Every toast, error and disconnect notice from this repository goes through this one
        /// instance.
        /// </summary>
        private readonly INotificationRepository _notification = new NotificationRepository();
        // Shared connection state
        private static HubConnection mConnection;
        private static string UserName;
        private static IHubProxy HubProxy;
        private static string ServerURI;

        // Property to use for checking connection state
        private HubConnection Connection => mConnection;

       

        // This will *ONLY* bind if it is not added before
        public async Task<bool> ConnectAsync()
        {
            bool result = true;
            try
            {
                // A new connection is created on every call, and the one held before is replaced
                // without being stopped here.
                mConnection = new HubConnection(ServerURI);
                // Closed only raises a notice. Reconnecting is left to the next SendMessage or
                // SendMessageExtended call.
                mConnection.Closed += Connection_Closed;
                HubProxy = mConnection.CreateHubProxy("ChatHub");

                // The handler must be registered before Start so that no broadcast arriving right
                // after connecting is lost.
                HubProxy.On<string>("SendJSON", MessageReceivedInJSON);
                await mConnection.Start();

                // Registering needs the ConnectionId, which exists only after Start has finished.
                await HubProxy.Invoke("FN_REGISTER_ME", UserName, mConnection.ConnectionId);
            }
            catch (Exception ex)
            {
                // Failures are shown and reported as false, never thrown, so callers cannot tell
                // which step failed.
                _notification.ShowError(ex.Message, 1000, 0, 0);
                result = false;
            }
            return result;
        }

       

        /// <summary>
        /// The hub broadcasts to everyone, so this handler runs for every message and filters by
        /// recipient itself.
        /// </summary>
        public void MessageReceivedInJSON(string receivedMessage)
        {
            // the server broadcasts a JSON object containing the keys from, to, message.
            // we will deserialize it and check whether message belongs to this instance
            try
            {
                var rawMessage = JsonConvert.DeserializeObject<ccms_chat.Domain.Toast>(receivedMessage);
                // A sender prefix is added unless HideMyName is true, for example "anna: hello".
                string senderPrefix = rawMessage.HideMyName ? "" : rawMessage.From + ": ";

                // This exact text sent to this user is a control message that stops the connection
                // instead of showing a toast.
                if (rawMessage.To.ToLower().Equals(UserName.ToLower()) && rawMessage.Message.Equals("<BYE>!!<BYE>."))
                {
                    mConnection.Stop();
                    return;
                }

                // Names are compared without case, and the recipient "all" reaches every connected
                // user.
                if (rawMessage.To.ToLower().Equals(UserName.ToLower()) || rawMessage.To.ToLower().Equals("all"))
                {
                    _notification.Show(senderPrefix + rawMessage.Message,
                        rawMessage.Duration,
                        rawMessage.BackgroundColour,
                        rawMessage.AnimeDuration,
                        rawMessage.FontColour,
                        rawMessage.X, 
                        rawMessage.Y, 
                        rawMessage.AnimDirection,
                        rawMessage.AutoClose);
                }
                }
            catch (Exception ex)
            {
                // A null To or Message, an unset UserName or malformed JSON all end up here as an
                // error toast.
                _notification.ShowError("this is an error message:  " + ex.Message, 3000, 0, 0);
            }

        }

        // Called when the connection to the hub is closed
        protected void Connection_Closed()
        {
            _notification.ShowError("You've been disconnected..", 3000, 0, 0);
        }

        /// <summary>
        /// The name and server are stored before any connection attempt, so later sends use them
        /// even if connecting fails.
        /// </summary>
        public async Task<string> Login(string iUserName, string serverUri)
        {
            UserName = iUserName;
            ServerURI = serverUri;

            try
            {
                // An earlier session is logged out and stopped first, so the hub does not keep the
                // old ConnectionId for this user.
                if (mConnection != null)
                {
                    await HubProxy.Invoke("Logout", UserName, mConnection.ConnectionId);
                    mConnection.Stop();
                }
                    
            }
            catch (Exception ex)
            {
                _notification.ShowError(ex.Message, 2000, 0, 0);
            }

            try
            {
                // ConnectAsync catches its own errors, so this always returns the "requested" text
                // whether or not connecting worked.
                await ConnectAsync();
                return "requested to connect..";
            }
            catch (Exception ex) {
                _notification.ShowError(ex.Message, 2000, 0, 0);
                return ex.Message; 
            }
        }

        /// <summary>
        /// Without a connection this does nothing. The Invoke is not awaited, so hub errors are not
        /// seen here.
        /// </summary>
        public async void Logout()
        {
            if (mConnection != null)
                HubProxy.Invoke("Logout", UserName, mConnection.ConnectionId);
        }

        public async Task<string> SendMessage(string iMessage, bool iAutoClose = true)
        {
            // This guard means Login has been called at least once. It does not mean a connection
            // exists.
            if (string.IsNullOrEmpty(ServerURI)) return "Server link is empty. do ccms_fn_chat_login username, serverLink";
            //can't break, but message might be not send, if somehow connection fails in between. we'll catch that..
            try
            {
                // Before the first successful Login, mConnection is null. The exception that
                // follows is swallowed, and the send below then reports the error.
                if (mConnection.State != ConnectionState.Connected)
                    await ConnectAsync();
            }
            catch (Exception) { }


            try
            {
                // The server-side "Send" receives only the sender and the text. Recipient and
                // styling exist only in SendMessageExtended.
                await HubProxy.Invoke("Send", UserName, iMessage);
            }
            catch (Exception ex)
            {
                return "still error: " + ex.Message;
            }

            return "request sent..";
        }


        /// <summary>
        /// The toast is serialized to JSON and broadcast. Each receiver filters on To in
        /// MessageReceivedInJSON.
        /// </summary>
        public async Task<string> SendMessageExtended(
            string iTO, 
            string iMessage, 
            int iDURATION = 3000, 
            string iBG_COLOR = "#45BF55", 
            string iFONT_COLOR = "#FFFFFF",
            int iX = 0,
            int iY = 0,
            int iANIM_DIRECTION = 1,
            bool hideMyName = false
            )
        {
            if (string.IsNullOrEmpty(ServerURI)) return "Server link is empty. do ccms_fn_chat_login username, serverLink";
            //can't break, but message might be not send, if somehow connection fails in between. we'll catch that..
            try
            {
                if (mConnection.State != ConnectionState.Connected)
                    await ConnectAsync();
            }
            catch (Exception) { }

            try
            {
                ccms_chat.Domain.Toast toast = new ccms_chat.Domain.Toast
                {
                    From = UserName,
                    To = iTO,
                    Message = iMessage,
                    BackgroundColour = iBG_COLOR,
                    FontColour = iFONT_COLOR,
                    Duration = iDURATION,
                    AnimDirection = iANIM_DIRECTION,
                    X = iX,
                    Y = iY,
                    HideMyName = hideMyName
                };

                // AnimeDuration and AutoClose are not set here, so receivers get the Toast
                // defaults for them.
                // Awaited, so a hub failure is caught below instead of being reported as sent.
                await HubProxy.Invoke("SendJSON", JsonConvert.SerializeObject(toast));
            }
            catch (Exception ex)
            {
                return "still error: " + ex.Message;
            }

            return "request sent..";
        }



    }
}
