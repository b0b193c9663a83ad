/*
 * Drives the dialog repository's progress bars, a download that shows a bar, and toast
 * notifications, all on real forms. Handles come back as long values and are turned back into
 * forms with Control.FromHandle. Open bars are also tracked in PELLELIN_NORTENO.DialogBoxList.
 * Forms opened or closed from other threads are awaited with Ui.Pump, which keeps this thread's
 * messages flowing meanwhile.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NORTENO.Helper;
using NORTENO.Repositories;
using NORTENO.Views;
using Xunit;

namespace NORTENO.Tests
{
    public class ProgressAndToastTests : FormsTest
    {
        private static IDialogRepository Dialog => Repository.Dialog;

        /// <summary>
        /// Control.FromHandle gives null for an unknown handle, so Bar returns null rather than
        /// throwing.
        /// </summary>
        private static FrmProgressBarGeneral Bar(long handle) => (FrmProgressBarGeneral)Control.FromHandle(new IntPtr(handle));

        [Fact]
        public void ProgressBarOpensMovesAndClosesAtItsMaximum()
        {
            var handle = Dialog.OpenProgressBar("Import", "Starting", 10, false, "", "", "", "", false);
            var bar = Bar(handle);
            Assert.True(bar.Visible && bar.TopMost);
            Assert.Contains(new IntPtr(handle), PELLELIN_NORTENO.DialogBoxList);
            // While the bar stays open, SetProgressBar returns its handle; themeBg recolours the
            // caption.
            Assert.Equal(handle, Dialog.SetProgressBar(handle, 4, "Row 4", 0, themeBg: "#000000"));
            Assert.Equal(4, bar.DialogProgress.Value);
            Assert.Equal(10, bar.GetMaximum());
            Assert.Equal("Row 4", bar.DialogMessage.Text);
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), bar.DialogCaption.BackColor.ToArgb());
            Dialog.SetProgressBar(handle, 5, "Row 5", 20);
            Assert.Equal(20, bar.GetMaximum());
            // With autoClose, reaching the maximum returns 0, disposes the form and removes its
            // handle from the list.
            Assert.Equal(0, Dialog.SetProgressBar(handle, 20, "Done", 0, autoClose: true));
            Assert.True(bar.IsDisposed);
            Assert.DoesNotContain(new IntPtr(handle), PELLELIN_NORTENO.DialogBoxList);
            // The closed bar's handle is expected back unchanged, while handle 0 gives 0.
            Assert.Equal(handle, Dialog.SetProgressBar(handle, 3, "", 0));
            Assert.Equal(0, Dialog.SetProgressBar(0, 3, "", 0));
            // A bar opened with auto-close set closes as soon as its value reaches the maximum of
            // 2.
            var selfClosing = Dialog.OpenProgressBar("Auto", "", 2, true, "", "", "", "");
            Assert.Equal(0, Dialog.SetProgressBar(selfClosing, 2, "", 0));
        }

        [Fact]
        public void CloseAllProgressBarsClosesEveryOpenBar()
        {
            var first = Bar(Dialog.OpenProgressBarWarning("One", "", 5, false, "", "", "", ""));
            var second = Bar(Dialog.OpenProgressBarDanger("Two", "", 5, false, "", "", "", ""));
            // Closes bars of different variants (warning and danger) in one call.
            Dialog.CloseAllProgressBars();
            Assert.True(first.IsDisposed && second.IsDisposed);
        }

        [Fact]
        public void DownloadAFileFollowsWithABar()
        {
            var www = Ui.Setting("NORTENO_WWW", "/tmp/norteno-test/www");
            var bytes = new byte[300000];
            new Random(2).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(www, "download.bin"), bytes);
            var destination = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            var url = $"http://127.0.0.1:{Ui.Setting("NORTENO_HTTP_PORT", "18081")}/download.bin";

            // On success the destination path is returned, and the bar closes itself; its closing
            // is posted to this thread, so it only happens while Pump runs.
            Assert.Equal(destination, Dialog.DownloadAFile(url, destination, true, true));
            Assert.Equal(bytes, File.ReadAllBytes(destination));
            Assert.True(Ui.Pump(() => !Application.OpenForms.OfType<FrmProgressBarGeneral>().Any()));
            // A missing URL returns an empty string and still closes its bar.
            Assert.Equal("", Dialog.DownloadAFile(url.Replace("download", "missing"), destination + ".missing", true, true));
            Assert.True(Ui.Pump(() => !Application.OpenForms.OfType<FrmProgressBarGeneral>().Any()));
        }

        /// <summary>
        /// Matching on label text keeps other open toasts from being counted.
        /// </summary>
        private static FrmToast[] Toasts(string text) =>
            Application.OpenForms.OfType<FrmToast>().Where(t => t.MessageLabel.Text == text).ToArray();

        [Fact]
        public void ToastFromAnotherThreadClosesItselfAfterItsDuration()
        {
            // Show is called from a separate thread; the toast must appear at (40, 50) and be gone
            // within 5 s.
            var thread = new Thread(() => Repository.Notification.Show("Saved", 500, "#123456", 100, "#FFFFFF", 40, 50, 2, true));
            thread.Start();
            Assert.True(Ui.Pump(() => Toasts("Saved").Any(t => t.Location == new System.Drawing.Point(40, 50))));
            Assert.True(Ui.Pump(() => !Toasts("Saved").Any(), 5000));
        }

        [Fact]
        public void ToastFromToastJsonAndRemoveAll()
        {
            Repository.Notification.Show("{\"Message\":\"From json\",\"AutoClose\":false,\"Duration\":100}");
            Repository.Notification.ShowError("Broken", 100000);
            Assert.True(Ui.Pump(() => Toasts("From json").Any() && Toasts("Broken").Any()));
            var area = Screen.PrimaryScreen.WorkingArea;
            // The error toast's right edge must land within 30 px inside the working area's right
            // edge.
            Assert.True(Ui.Pump(() => Toasts("Broken")[0].Bounds.Right < area.Right && Toasts("Broken")[0].Bounds.Right > area.Right - 30));
            Thread.Sleep(500);
            // With AutoClose false, the toast is still open 500 ms later despite a Duration of
            // 100.
            Assert.NotEmpty(Toasts("From json"));
            Repository.Notification.RemoveAllNotifications();
            Assert.True(Ui.Pump(() => !Toasts("From json").Any() && !Toasts("Broken").Any()));
        }
    }
}
