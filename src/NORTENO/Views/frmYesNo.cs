/*
 * Builds a fixed 300 by 110 confirmation form whose header and button colours come from the four
 * theme strings through StringHelper.ToColor, each with its own default colour. The Yes and No
 * buttons carry DialogResult.Yes and DialogResult.No, so a click ends ShowDialog with that answer,
 * and AcceptButton lets Enter answer Yes.
 */
using System.Drawing;
using System.Windows.Forms;
using NORTENO.Helper;

namespace NORTENO.Views
{
    /// <summary>
    /// "Are you sure?" with Yes and No; closing the window answers Cancel. Empty colours keep the
    /// defaults.
    /// </summary>
    public class frmYesNo : Form
    {
        public frmYesNo() : this(0, "", "", "", "")
        {
        }

        public frmYesNo(int HWND, string ThemeBg, string ThemeForeColour, string PositiveColour, string NegativeColour)
        {
            Text = "Confirm";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 110);
            BackColor = Color.White;

            var header = new Label
            {
                Text = "Are you sure?", Dock = DockStyle.Top, Height = 50, TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Arial", 12, FontStyle.Bold),
                BackColor = StringHelper.ToColor(ThemeBg, BootstrapColours.primary),
                ForeColor = StringHelper.ToColor(ThemeForeColour, BootstrapColours.WHITE),
            };
            var yes = new Button
            {
                Text = "Yes", DialogResult = DialogResult.Yes, Bounds = new Rectangle(40, 65, 100, 32), FlatStyle = FlatStyle.Flat,
                BackColor = StringHelper.ToColor(PositiveColour, BootstrapColours.success),
                ForeColor = Color.White,
            };
            var no = new Button
            {
                Text = "No", DialogResult = DialogResult.No, Bounds = new Rectangle(160, 65, 100, 32), FlatStyle = FlatStyle.Flat,
                BackColor = StringHelper.ToColor(NegativeColour, BootstrapColours.danger),
                ForeColor = Color.White,
            };
            // Yes spans x 40 to 140 and No spans 160 to 260, leaving 40 pixels at each side of the
            // 300-wide client area. Both buttons end at y 97, leaving 13 pixels below them.
            Controls.AddRange(new Control[] { header, yes, no });
            AcceptButton = yes;
        }
    }
}
