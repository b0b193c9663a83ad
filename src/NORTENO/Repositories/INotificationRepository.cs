/*
 * Contract for toast notifications that keeps FrmToast forms in a collection and shows messages
 * built either from separate arguments or from one options string.
 */
namespace NORTENO.Repositories
{
    public interface INotificationRepository
    {
        void AddToCollection(FrmToast iForm);

        void RemoveFromCollection(FrmToast Form);

        void RemoveAllNotifications();

        /// <summary>
        /// iAUTO_CLOSE is true unless it is passed.
        /// </summary>
        void Show(string iMessage, int iDuration, string iBG_COLOR, long iANIME_DURATION, string iFONT_COLOR, int iX, int iY, int iANIM_DIRECTION, bool iAUTO_CLOSE = true);

        void Show(string options);

        void ShowError(string iMessage, int iDuration, int PosX = 0, int PosY = 0);
    }
}
