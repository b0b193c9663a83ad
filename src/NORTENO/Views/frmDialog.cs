/*
 * Builds a themed message box whose buttons come from the low four bits of dialogType. Each button
 * returns the matching vbMsgBoxResult number as its DialogResult. The first two buttons may take
 * custom texts; the others show the result's name. Enter presses defaultButton's button when it
 * exists, otherwise the first, and Escape presses a Cancel button when the set has one.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORTENO.Domain;
using NORTENO.Helper;

namespace NORTENO.Views
{
    /// <summary>
    /// A message box: the button part of dialogType (a vbMsgboxStyle) picks the buttons, whose
    /// DialogResults equal the vbMsgBoxResult numbers; defaultButton is the one Enter presses.
    /// </summary>
    public class frmDialog : Form
    {
        public frmDialog(string caption, string message, string buttonTextForYes, string buttonTextForNo, int dialogType,
            string ThemeBg, string ThemeForeColour, string bodyBg, vbMsgBoxResult defaultButton)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 180);
            BackColor = StringHelper.ToColor(bodyBg, BootstrapColours.WHITE);

            var header = new Label
            {
                Text = caption, Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(10, 0, 0, 0), Font = new Font("Arial", 11, FontStyle.Bold),
                BackColor = StringHelper.ToColor(ThemeBg, BootstrapColours.primary),
                ForeColor = StringHelper.ToColor(ThemeForeColour, BootstrapColours.WHITE),
            };
            var body = new Label { Text = message, Bounds = new Rectangle(12, 50, 396, 80), Font = new Font("Arial", 10) };
            Controls.Add(body);
            Controls.Add(header);

            vbMsgBoxResult[] results;
            // Higher bits of dialogType are masked off, and a value that matches no listed style
            // gives a single OK button.
            switch ((vbMsgboxStyle)(dialogType & 0xF))
            {
                case vbMsgboxStyle.vbOKCancel: results = new[] { vbMsgBoxResult.vbOK, vbMsgBoxResult.vbCancel }; break;
                case vbMsgboxStyle.vbAbortRetryIgnore: results = new[] { vbMsgBoxResult.vbAbort, vbMsgBoxResult.vbRetry, vbMsgBoxResult.vbIgnore }; break;
                case vbMsgboxStyle.vbYesNoCancel: results = new[] { vbMsgBoxResult.vbYes, vbMsgBoxResult.vbNo, vbMsgBoxResult.vbCancel }; break;
                case vbMsgboxStyle.vbYesNo: results = new[] { vbMsgBoxResult.vbYes, vbMsgBoxResult.vbNo }; break;
                case vbMsgboxStyle.vbRetryCancel: results = new[] { vbMsgBoxResult.vbRetry, vbMsgBoxResult.vbCancel }; break;
                default: results = new[] { vbMsgBoxResult.vbOK }; break;
            }

            // Custom texts apply only to the first and second buttons and only when non-empty;
            // otherwise the text is the enum name without its two-letter prefix, so vbRetry shows
            // Retry. Buttons are right-aligned in 105 px steps: with three buttons, the first sits
            // at 420-315=105.
            var buttons = results.Select((r, i) => new Button
            {
                Text = i == 0 && !string.IsNullOrEmpty(buttonTextForYes) ? buttonTextForYes
                    : i == 1 && !string.IsNullOrEmpty(buttonTextForNo) ? buttonTextForNo : r.ToString().Substring(2),
                DialogResult = (DialogResult)(int)r,
                Bounds = new Rectangle(ClientSize.Width - (results.Length - i) * 105, 140, 95, 30),
            }).ToArray();
            Controls.AddRange(buttons);
            // A defaultButton with no matching button in the set falls back to the first button.
            AcceptButton = buttons.FirstOrDefault(b => (int)b.DialogResult == (int)defaultButton) ?? buttons[0];
            // Without a Cancel button, CancelButton is null and Escape does not close the box.
            CancelButton = buttons.FirstOrDefault(b => b.DialogResult == DialogResult.Cancel);
        }
    }
}
