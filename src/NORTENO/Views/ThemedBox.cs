using System.Drawing;
using System.Windows.Forms;
using NORTENO.Helper;

namespace NORTENO.Views
{
    /// <summary>
    /// What the input, drop-down and file boxes share: a fixed white topmost dialog placed at x,y
    /// (centred on the screen when both are 0) under a header in the theme's colours.
    /// </summary>
    internal static class ThemedBox
    {
        public static void Prepare(Form form, int x, int y)
        {
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.TopMost = true;
            form.BackColor = Color.White;
            if (x != 0 || y != 0)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(x, y);
            }
            else form.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// An empty theme colour keeps defaultBg, an empty fore colour keeps white.
        /// </summary>
        public static Label Header(string text, string themeBg, string defaultBg, string themeForeColour) => new Label
        {
            Text = text, Dock = DockStyle.Top, Height = 36, TextAlign = ContentAlignment.MiddleLeft,
            Padding = new Padding(8, 0, 0, 0), Font = new Font("Arial", 11, FontStyle.Bold),
            BackColor = StringHelper.ToColor(themeBg, defaultBg),
            ForeColor = StringHelper.ToColor(themeForeColour, BootstrapColours.WHITE),
        };
    }
}
