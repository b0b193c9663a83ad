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
        private readonly Timer _timer = new Timer { Interval = 100 };
        private Task<string> _upload;
        private double _fileProgress;

        public frm_progressbar()
        {
            Text = "Uploading";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(320, 60);
            Controls.Add(new Label { Text = "Upload in progress", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(_progress);
            _timer.Tick += ShowProgress;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _upload = Task.Run(() => Upload());
            _timer.Start();
        }

        /// <summary>
        /// Runs on the form's own thread: shows the transfer's progress, and closes the form once
        /// the upload has ended.
        /// </summary>
        private void ShowProgress(object sender, EventArgs e)
        {
            _progress.Value = Math.Min(100, (int)(_fileProgress * 100));
            if (!_upload.IsCompleted) return;
            _timer.Stop();
            mResult = _upload.Result;
            Close();
        }

        private string Upload()
        {
            try
            {
                using (var session = new Session())
                {
                    session.FileTransferProgress += (s, p) => _fileProgress = p.FileProgress;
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
