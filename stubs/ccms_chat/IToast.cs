// Stand-in for the chat server's shared interface ccms_chat.Repository.IToast (the server's assembly can't be had).
namespace ccms_chat.Repository
{
    public interface IToast
    {
        void Show();
    }
}
