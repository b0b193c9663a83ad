/*
 * Scales the requested size, lets a ZXing.Net BarcodeWriter render the bars into the space left
 * after the label strip, then draws that image and the data text onto a white canvas of the full
 * size and returns it as PNG. Every GDI+ object made on the way is disposed before the bytes are
 * returned.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace NORTENO.Helper
{
    /// <summary>
    /// Draws barcodes with ZXing.Net, with the data as a label above or below.
    /// </summary>
    public static class BarcodeHelper
    {
        /// <summary>
        /// The 1D and 2D formats ZXing.Net can write.
        /// </summary>
        public enum Symbology
        {
            /// <summary>
            /// Each name goes through Enum.Parse to ZXing's BarcodeFormat, so a member must spell a
            /// BarcodeFormat name exactly or CreateBarcode throws.
            /// </summary>
            AZTEC,
            CODABAR,
            CODE_39,
            CODE_93,
            CODE_128,
            DATA_MATRIX,
            EAN_8,
            EAN_13,
            ITF,
            MSI,
            PDF_417,
            PLESSEY,
            QR_CODE,
            UPC_A,
            UPC_E
        }

        /// <summary>
        /// PNG bytes of a width x height (times multiplier) picture. Data the symbology refuses
        /// throws.
        /// </summary>
        public static byte[] CreateBarcode(Symbology symbology, string data, int width, int height, float multiplier,
            Color colour, bool showLabel, BarcodeLabelPosition labelPosition)
        {
            // Sizes are truncated after scaling: width 101 with multiplier 1.5 gives 151.
            width = (int)(width * multiplier);
            height = (int)(height * multiplier);
            // The label font is a tenth of the scaled height in pixels, at least 8: height 60
            // gives 8px, height 200 gives 20px.
            using (var font = new Font("Arial", System.Math.Max(8, height / 10), GraphicsUnit.Pixel))
            {
                var labelHeight = showLabel ? font.Height + 4 : 0;
                // PureBarcode keeps ZXing from writing its own text, so the only label is the one
                // drawn below; the bars get the height minus the label strip.
                var writer = new BarcodeWriter
                {
                    Format = (BarcodeFormat)System.Enum.Parse(typeof(BarcodeFormat), symbology.ToString()),
                    Options = new EncodingOptions { Width = width, Height = height - labelHeight, PureBarcode = true, Margin = 2 },
                    Renderer = new BitmapRenderer { Foreground = colour, Background = Color.White },
                };
                using (var code = writer.Write(data))
                using (var picture = new Bitmap(width, height))
                using (var g = Graphics.FromImage(picture))
                using (var brush = new SolidBrush(colour))
                using (var centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                using (var ms = new MemoryStream())
                {
                    g.Clear(Color.White);
                    var labelOnTop = labelPosition == BarcodeLabelPosition.UP;
                    // The bars are centred across whatever width the writer produced, and sit
                    // under the label strip when it is on top.
                    g.DrawImage(code, (width - code.Width) / 2, showLabel && labelOnTop ? labelHeight : 0, code.Width, code.Height);
                    if (showLabel)
                        g.DrawString(data, font, brush, new RectangleF(0, labelOnTop ? 0 : height - labelHeight, width, labelHeight), centre);
                    picture.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }
    }
}
