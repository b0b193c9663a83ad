using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinSCP;

namespace NORTENO.Helper.Ftp
{
    /// <summary>
    /// Once shown, uploads mFTP_SETTINGS.LocalFileName to RemoteLocation through a WinSCP session in
    /// the background while it shows the progress, then closes with mResult "true" or
    /// "error:&lt;message&gt;".
    /// </summary>
    public class frm_progressbar : Form
    {
        public FtpSettings mFTP_SETTINGS;
        public SessionOptions mSessionOptions;
        public string mResult;

        private readonly ProgressBar _progress = new ProgressBar { Dock = DockStyle.Bottom, Height = 22 };

        public frm_progressbar()
        {
            Text = "Uploading";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(320, 60);
            Controls.Add(new Label { Text = "Upload in progress", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(_progress);
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            mResult = await Task.Run(() => Upload());
            Close();
        }

        private string Upload()
        {
            try
            {
                using (var session = new Session())
                {
                    session.FileTransferProgress += (s, p) =>
                        BeginInvoke(new Action(() => _progress.Value = (int)(p.FileProgress * 100)));
                    session.Open(mSessionOptions);
                    session.PutFiles(mFTP_SETTINGS.LocalFileName, mFTP_SETTINGS.RemoteLocation).Check();
                    return "true";
                }
            }
            catch (Exception ex)
            {
                return "error:" + ex.Message;
            }
        }
    }
}
