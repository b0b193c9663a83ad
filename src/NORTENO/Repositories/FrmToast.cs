/*
 * Shows a borderless, topmost toast that does not take focus, slides from a point beside its
 * target to the target and, with autoClose, closes itself. The constructor works out the target
 * and start once. OnShown registers the form with the notification repository, records the show
 * time and starts a 15 ms timer. On each tick, Step moves the form by the fraction of the
 * animation time that has passed. OnFormClosed stops the timer and unregisters the form, so a
 * label click, the timeout and CloseToast all clean up the same way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORTENO.Domain;
using NORTENO.Helper;

namespace NORTENO.Repositories
{
    /// <summary>
    /// A small topmost toast that slides in from its direction to x,y (bottom-right of the working
    /// area when both are 0) and, with autoClose, closes itself after duration ms.
    /// </summary>
    public class FrmToast : Form
    {
        private readonly INotificationRepository _notifications;
        private readonly Timer _timer = new Timer { Interval = 15 };
        private readonly Point _target;
        private readonly Point _start;
        private readonly long _animation;
        private readonly int _duration;
        private readonly bool _autoClose;
        private DateTime _shownAt;

        public Label MessageLabel { get; } = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Padding = new Padding(8) };

        public FrmToast(INotificationRepository notifications, string message, int duration, string bgColour, long animation,
            string fontColour, int x, int y, AnimDirection direction, bool autoClose)
        {
            _notifications = notifications;
            _duration = duration;
            // A negative animation length counts as 0. The toast then appears at its target at
            // once, and Step treats the slide as finished on its first tick.
            _animation = Math.Max(0, animation);
            _autoClose = autoClose;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(300, 80);
            BackColor = StringHelper.ToColor(bgColour, BootstrapColours.success);
            MessageLabel.ForeColor = StringHelper.ToColor(fontColour, BootstrapColours.WHITE);
            MessageLabel.Font = new Font("Arial", 11);
            MessageLabel.Text = message;
            MessageLabel.Click += (s, e) => Close();
            Controls.Add(MessageLabel);

            var area = Screen.PrimaryScreen.WorkingArea;
            // When x and y are both 0, the toast goes to the bottom-right of the primary screen's
            // working area with a 10 px margin. For example, a 1920x1040 working area at the
            // origin gives (1610, 950) for the 300x80 toast.
            _target = x == 0 && y == 0 ? new Point(area.Right - Width - 10, area.Bottom - Height - 10) : new Point(x, y);
            // The start point is offset from the target by one toast width or height. Any
            // direction other than DOWN, UP or LEFT starts the toast to the right.
            switch (direction)
            {
                case AnimDirection.DOWN: _start = new Point(_target.X, _target.Y + Height); break;
                case AnimDirection.UP: _start = new Point(_target.X, _target.Y - Height); break;
                case AnimDirection.LEFT: _start = new Point(_target.X - Width, _target.Y); break;
                default: _start = new Point(_target.X + Width, _target.Y); break;
            }
            // The toast is placed at its start point before it is shown, so the first tick moves
            // it from there rather than from the target.
            Location = _animation == 0 ? _target : _start;
            _timer.Tick += Step;
        }

        protected override bool ShowWithoutActivation => true;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The toast is registered here rather than in the constructor, so only toasts that
            // were actually shown are in the collection. OnFormClosed removes it again.
            _notifications.AddToCollection(this);
            // Step measures all progress from this moment, so both the slide and the display
            // duration begin when the form appears.
            _shownAt = DateTime.Now;
            _timer.Start();
        }

        /// <summary>
        /// Moves the toast towards its place during the animation, then waits out the duration.
        /// </summary>
        private void Step(object sender, EventArgs e)
        {
            var elapsed = (DateTime.Now - _shownAt).TotalMilliseconds;
            // done is the fraction of the slide completed, capped at 1. For example, animation 300
            // with 150 ms elapsed gives 0.5, which puts the toast halfway between start and
            // target.
            var done = _animation == 0 ? 1 : Math.Min(1, elapsed / _animation);
            Location = new Point(_start.X + (int)((_target.X - _start.X) * done), _start.Y + (int)((_target.Y - _start.Y) * done));
            if (done < 1) return;
            // Without autoClose the timer stops once the toast is in place, and the toast stays
            // until it is clicked or CloseToast runs.
            if (!_autoClose) { _timer.Stop(); return; }
            // The duration counts from the end of the slide. Animation 300 and duration 3000 close
            // the toast 3300 ms after it is shown.
            if (elapsed >= _animation + _duration) Close();
        }

        /// <summary>
        /// Closes the toast from any thread.
        /// </summary>
        public void CloseToast()
        {
            if (IsDisposed) return;
            // Close must run on the thread that owns the form, so calls from other threads are
            // queued with BeginInvoke, and this method returns without waiting for them.
            if (InvokeRequired) BeginInvoke(new Action(Close));
            else Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _timer.Stop();
            _notifications.RemoveFromCollection(this);
            base.OnFormClosed(e);
        }
    }
}
