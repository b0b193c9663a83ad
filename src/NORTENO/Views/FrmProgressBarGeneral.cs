using System;
using System.Drawing;
using System.Windows.Forms;
using NORTENO.Helper;

namespace NORTENO.Views
{
    /// <summary>
    /// A themed progress bar: a caption header, a message and the bar. Its handle is kept in
    /// PELLELIN_NORTENO.DialogBoxList while it is open, so CloseAllProgressBars finds it.
    /// </summary>
    public class FrmProgressBarGeneral : Form
    {
        public Label DialogCaption { get; } = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Arial", 10, FontStyle.Bold) };
        public Label DialogMessage { get; } = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 6, 0) };
        public ProgressBar DialogProgress { get; } = new ProgressBar { Dock = DockStyle.Top, Height = 22, Style = ProgressBarStyle.Continuous };
        public bool AutoClose { get; set; }

        private readonly Button _close = new Button { Text = "X", Dock = DockStyle.Right, Width = 30, FlatStyle = FlatStyle.Flat };
        private IntPtr _handle;

        /// <summary>
        /// False hides the close button, so the user can't close the bar.
        /// </summary>
        public bool CanClose
        {
            get => _close.Visible;
            set => _close.Visible = value;
        }

        public FrmProgressBarGeneral(string themeBg, string titleForeColour, string bodyBg, string pBarColour)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            Size = new Size(360, 96);
            _close.FlatAppearance.BorderSize = 0;
            _close.Click += (s, e) => Close();
            DialogCaption.Controls.Add(_close);
            Controls.Add(DialogProgress);
            Controls.Add(DialogMessage);
            Controls.Add(DialogCaption);
            BackColor = Color.White;
            RePaint(themeBg, titleForeColour, bodyBg, pBarColour);
        }

        protected override bool ShowWithoutActivation => true;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            _handle = Handle;
            lock (PELLELIN_NORTENO.DialogBoxList) PELLELIN_NORTENO.DialogBoxList.Add(_handle);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            lock (PELLELIN_NORTENO.DialogBoxList) PELLELIN_NORTENO.DialogBoxList.Remove(_handle);
            base.OnFormClosed(e);
        }

        public int GetMaximum() => DialogProgress.Maximum;

        /// <summary>
        /// newMax 0 keeps the maximum; a null message keeps the text. With AutoClose the bar closes
        /// at its maximum.
        /// </summary>
        public void ChangeProgress(int value, int newMax, string message)
        {
            if (newMax > 0) DialogProgress.Maximum = newMax;
            DialogProgress.Value = Math.Max(DialogProgress.Minimum, Math.Min(value, DialogProgress.Maximum));
            if (message != null) DialogMessage.Text = message;
            if (AutoClose && value >= DialogProgress.Maximum) Close();
        }

        /// <summary>
        /// An empty colour keeps the one in use.
        /// </summary>
        public void RePaint(string themeBg, string titleForeColour, string bodyBg, string pBarColour)
        {
            if (IsDisposed) return;
            if (!string.IsNullOrEmpty(themeBg)) DialogCaption.BackColor = _close.BackColor = StringHelper.ToColor(themeBg);
            if (!string.IsNullOrEmpty(titleForeColour)) DialogCaption.ForeColor = _close.ForeColor = StringHelper.ToColor(titleForeColour);
            if (!string.IsNullOrEmpty(bodyBg)) BackColor = StringHelper.ToColor(bodyBg);
            if (!string.IsNullOrEmpty(pBarColour)) DialogProgress.ForeColor = StringHelper.ToColor(pBarColour);
        }
    }
}
