/*
 * Asks for one value in a themed box, choosing the input control from the InputBoxType and
 * checking the entry when Done is pressed. Number and Email values are validated, and a refused
 * value writes the reason in the red label under the input while the box stays open. Date types
 * are rebuilt from the picker's value, and other types return the control's text. Only an accepted
 * value sets ReturnMessage and closes with OK, so closing the window any other way leaves it
 * empty.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net.Mail;
using System.Windows.Forms;
using NORTENO.Domain;

namespace NORTENO.Views
{
    /// <summary>
    /// Asks for one value of the given type. ReturnMessage is the value when Done accepted it, ""
    /// otherwise; a value the type refuses keeps the box open and says why.
    /// </summary>
    public class FrmInputBox : Form
    {
        public string ReturnMessage { get; private set; } = "";

        private readonly InputBoxType _type;
        private readonly Control _input;
        private readonly Label _error = new Label { ForeColor = Color.FromArgb(0xCC, 0, 0), AutoSize = false };

        public FrmInputBox(InputBoxType Type, string Title, string Message, int PosX, int PosY, string ThemeBg,
            string ThemeForeColour, string doneButtonCaption)
        {
            _type = Type;
            Text = Title;
            ThemedBox.Prepare(this, PosX, PosY);
            var header = ThemedBox.Header(Title, ThemeBg, BootstrapColours.primary, ThemeForeColour);
            // For DropDown, the Message argument holds the choices, so it is not shown as text.
            var message = new Label { Text = Type == InputBoxType.DropDown ? "" : Message, Bounds = new Rectangle(10, 44, 340, 36) };

            switch (Type)
            {
                case InputBoxType.Password:
                    // UseSystemPasswordChar takes precedence, so the system's mask character is
                    // shown rather than *.
                    _input = new TextBox { UseSystemPasswordChar = true, PasswordChar = '*' };
                    break;
                case InputBoxType.MultilineText:
                    _input = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Height = 80 };
                    break;
                case InputBoxType.ShortDate:
                    _input = new DateTimePicker { Format = DateTimePickerFormat.Short };
                    break;
                case InputBoxType.LongDate:
                    _input = new DateTimePicker { Format = DateTimePickerFormat.Long };
                    break;
                case InputBoxType.DateTime:
                    // The custom format joins the current culture's short date and long time
                    // patterns. Done formats the value with the same string.
                    _input = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern };
                    break;
                case InputBoxType.DropDown:
                    var options = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                    // Choices are separated by semicolons and empty entries are dropped; for
                    // example, "Red;;Blue;" gives Red and Blue, and the first is preselected. A
                    // DropDownList combo means the returned text is one of the choices, or empty
                    // when there are none.
                    options.Items.AddRange((Message ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                    if (options.Items.Count > 0) options.SelectedIndex = 0;
                    _input = options;
                    break;
                default:
                    _input = new TextBox();
                    break;
            }
            // The error label and Done button are placed below the input's bottom edge, so a
            // taller multiline box pushes them down and the client height follows.
            _input.Location = new Point(10, 84);
            _input.Width = 340;
            _error.Bounds = new Rectangle(10, _input.Bottom + 4, 340, 20);

            var done = new Button { Text = doneButtonCaption, Size = new Size(90, 30), Location = new Point(260, _error.Bottom + 6) };
            done.Click += Done;
            // A multiline box needs Enter for new lines, so it gets no accept button.
            if (Type != InputBoxType.MultilineText) AcceptButton = done;
            Controls.AddRange(new Control[] { message, _input, _error, done, header });
            ClientSize = new Size(360, done.Bottom + 10);
        }

        /// <summary>
        /// Checks the value against the type; an accepted value closes the box.
        /// </summary>
        private void Done(object sender, EventArgs e)
        {
            var value = _input.Text;
            var picker = _input as DateTimePicker;
            switch (_type)
            {
                case InputBoxType.Number:
                    // The number is parsed with the current culture's separators, so 1,5 is
                    // accepted under a culture that uses a decimal comma. The returned text is the
                    // entry as typed, not the parsed number.
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out _))
                    {
                        _error.Text = "Please enter a number.";
                        return;
                    }
                    break;
                case InputBoxType.Email:
                    if (!IsEmail(value))
                    {
                        _error.Text = "Please enter a valid email address.";
                        return;
                    }
                    break;
                case InputBoxType.ShortDate:
                    // Date types ignore the picker's Text and rebuild the value from Value, so the
                    // result uses the current culture's date formatting.
                    value = picker.Value.ToShortDateString();
                    break;
                case InputBoxType.LongDate:
                    value = picker.Value.ToLongDateString();
                    break;
                case InputBoxType.DateTime:
                    value = picker.Value.ToString(picker.CustomFormat);
                    break;
            }
            ReturnMessage = value;
            DialogResult = DialogResult.OK;
            Close();
        }

        private static bool IsEmail(string value)
        {
            try
            {
                // MailAddress also accepts forms such as a display name followed by an address in
                // angle brackets. Requiring its Address to equal the trimmed input rejects those,
                // and requiring a dot anywhere rejects entries like user@localhost.
                return new MailAddress(value).Address == value.Trim() && value.Contains(".");
            }
            catch (Exception)
            {
                // Null or malformed input makes MailAddress throw, and that counts as not an
                // email.
                return false;
            }
        }
    }
}
