using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using NORTENO.Domain;

namespace NORTENO.Repositories.Class
{
    /// <summary>
    /// Shows toasts. Each toast runs its own message loop on its own thread, so Show returns at once
    /// and can be called from any thread. The collection of open toasts is shared by every instance.
    /// </summary>
    public class NotificationRepository : INotificationRepository
    {
        private static readonly List<FrmToast> OpenToasts = new List<FrmToast>();

        public void AddToCollection(FrmToast iForm)
        {
            lock (OpenToasts) OpenToasts.Add(iForm);
        }

        public void RemoveFromCollection(FrmToast Form)
        {
            lock (OpenToasts) OpenToasts.Remove(Form);
        }

        public void RemoveAllNotifications()
        {
            FrmToast[] toasts;
            lock (OpenToasts) toasts = OpenToasts.ToArray();
            foreach (var toast in toasts) toast.CloseToast();
        }

        public void Show(string iMessage, int iDuration, string iBG_COLOR, long iANIME_DURATION, string iFONT_COLOR, int iX, int iY, int iANIM_DIRECTION, bool iAUTO_CLOSE = true)
        {
            var thread = new Thread(() => Application.Run(new FrmToast(this, iMessage, iDuration, iBG_COLOR, iANIME_DURATION,
                iFONT_COLOR, iX, iY, (AnimDirection)iANIM_DIRECTION, iAUTO_CLOSE)))
            { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// options is the JSON of a ccms_chat Toast; fields it leaves out keep the Toast defaults.
        /// </summary>
        public void Show(string options)
        {
            var t = JsonConvert.DeserializeObject<ccms_chat.Domain.Toast>(options);
            Show(t.Message, t.Duration, t.BackgroundColour, t.AnimeDuration, t.FontColour, t.X, t.Y, t.AnimDirection, t.AutoClose);
        }

        public void ShowError(string iMessage, int iDuration, int PosX = 0, int PosY = 0) =>
            Show(iMessage, iDuration, BootstrapColours.danger, 300, BootstrapColours.WHITE, PosX, PosY, (int)AnimDirection.UP);
    }
}
