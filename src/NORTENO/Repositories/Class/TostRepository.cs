/*
 * Implements the ccms_chat toast repository interface through its Show method.
 */
namespace NORTENO.Repositories.Class
{
    public class TostRepository : ccms_chat.Repository.IToast
    {
        public void Show()
        {
        }
    }
}
