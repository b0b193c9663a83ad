// Stand-in for the chat server's shared type ccms_chat.Domain.Toast (the server's assembly can't be had):
// the fields NORTENO's ChatRepository and NotificationRepository read and write, as carried in the hub's JSON.
namespace ccms_chat.Domain
{
    public class Toast
    {
        public string From { get; set; }
        public string To { get; set; }
        public string Message { get; set; }
        public string BackgroundColour { get; set; } = "#45BF55";
        public string FontColour { get; set; } = "#FFFFFF";
        public int Duration { get; set; } = 3000;
        public long AnimeDuration { get; set; } = 300;
        public int AnimDirection { get; set; } = 1;
        public int X { get; set; }
        public int Y { get; set; }
        public bool HideMyName { get; set; }
        public bool AutoClose { get; set; } = true;
    }
}
