/*
 * Shows a single-date month calendar in a fixed, topmost dialog. Its OK button closes it with
 * DialogResult.OK, and SelectedDate reads the start of the calendar's selection without its time
 * part.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORTENO.Views
{
    /// <summary>
    /// A month calendar; SelectedDate is the day picked, today until another is picked.
    /// </summary>
    public class frmCalendar : Form
    {
        private readonly MonthCalendar _calendar = new MonthCalendar { MaxSelectionCount = 1, Location = new Point(10, 10) };

        public DateTime SelectedDate => _calendar.SelectionStart.Date;

        public frmCalendar()
        {
            Text = "Pick a date";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            TopMost = true;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 28) };
            Controls.Add(_calendar);
            // The client size is taken from the calendar's own size after it is added, leaving a
            // strip below for the OK button.
            ClientSize = new Size(_calendar.Width + 20, _calendar.Height + 56);
            ok.Location = new Point(ClientSize.Width - 90, _calendar.Bottom + 10);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
