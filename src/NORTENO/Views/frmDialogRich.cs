/*
 * Builds a fixed-size dialog in one of two ways. The parameterless constructor lays out a blue
 * caption bar, a read-only rich text box and a right-to-left button strip with Yes and No. Those
 * two buttons carry DialogResult values, so a click ends ShowDialog with that answer. The JSON
 * constructor runs that layout first, then replaces the strip's buttons with one per entry of
 * Buttons. A failure while reading the JSON only clears _valid, so ShowMe decides whether a form
 * appears at all.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace NORTENO.Views
{
    /// <summary>
    /// A Yes/No question with its message in a rich text box; or, built from JSON {"Caption",
    /// "Message", "Buttons": [...]}, one button a text, CustomDialogResult being the text clicked.
    /// </summary>
    public class frmDialogRich : Form
    {
        public Label DialogCaption { get; } = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleLeft, Font = new Font("Arial", 11, FontStyle.Bold), BackColor = Color.FromArgb(0x42, 0x85, 0xF4), ForeColor = Color.White };
        public RichTextBox DialogMessage { get; } = new RichTextBox { Bounds = new Rectangle(10, 50, 400, 120), ReadOnly = true, BorderStyle = BorderStyle.None };
        public Button ButtonYes { get; } = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
        public Button ButtonNo { get; } = new Button { Text = "No", DialogResult = DialogResult.No };
        public string CustomDialogResult { get; private set; } = "";

        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
        private readonly bool _valid = true;

        public frmDialogRich()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 220);
            BackColor = Color.White;
            Controls.Add(DialogMessage);
            Controls.Add(DialogCaption);
            Controls.Add(_buttons);
            // The strip flows right to left, so No, added first, takes the right edge and Yes sits
            // to its left.
            _buttons.Controls.Add(ButtonNo);
            _buttons.Controls.Add(ButtonYes);
            AcceptButton = ButtonYes;
        }

        public frmDialogRich(string JsonConfig) : this()
        {
            // The strip is emptied before parsing, so a failed parse also leaves no buttons,
            // though ShowMe then shows nothing anyway.
            _buttons.Controls.Clear();
            try
            {
                var config = JObject.Parse(JsonConfig);
                // A missing key gives null, which ?? turns into an empty string. A key holding an
                // object or array fails the string cast and reaches the catch.
                Text = DialogCaption.Text = (string)config["Caption"] ?? "";
                DialogMessage.Text = (string)config["Message"] ?? "";
                // Reversing undoes the right-to-left flow. For Red, Blue, Green, Green is added
                // first at the right edge, so the row reads Red, Blue, Green. A Buttons value that
                // is absent or not an array gives an empty strip.
                foreach (var text in (config["Buttons"] as JArray ?? new JArray()).Select(b => (string)b).Reverse())
                {
                    var button = new Button { Text = text, AutoSize = true };
                    // Each loop pass captures its own text, so every button reports its own
                    // caption. Closing the window without a click leaves CustomDialogResult empty.
                    button.Click += (s, e) => { CustomDialogResult = text; Close(); };
                    _buttons.Controls.Add(button);
                }
            }
            catch (Exception)
            {
                _valid = false;
            }
        }

        /// <summary>
        /// Shows the dialog and waits for the answer; invalid JSON shows nothing.
        /// </summary>
        public void ShowMe()
        {
            if (_valid) ShowDialog();
        }
    }
}
