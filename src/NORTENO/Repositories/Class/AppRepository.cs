/*
 * Moves pictures between bytes, Bitmap objects and files, captures the screen, reads the
 * clipboard, downloads images and converts colours and padding. Encode picks the GDI+ encoder by
 * format GUID, and FormatOf and ExtensionOf map extensions to formats and back. Captures come from
 * Capture and become bytes through ImageToByte, which makes them PNG. The URL methods turn
 * failures into null or "" and, when asked, an error toast.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using NORTENO.Helper;

namespace NORTENO.Repositories.Class
{
    /// <summary>
    /// Images, screenshots, the clipboard, padding and colours.
    /// </summary>
    public class AppRepository : IAppRepository
    {
        /// <summary>
        /// Each AppRepository makes its own NotificationRepository, but the list of open toasts
        /// behind it is static and shared.
        /// </summary>
        private readonly INotificationRepository _notification = new NotificationRepository();

        /// <summary>
        /// Writes the bytes to saveLocation (a temp file when empty) and returns the path. useCache
        /// returns an existing file untouched; newExtension converts to that format and extension,
        /// at that quality where the format takes one; else quality below 100 re-encodes as JPEG.
        /// </summary>
        public string ByteToImage(byte[] byteArrayIn, string saveLocation, bool useCache, int quality = 100, string newExtension = "")
        {
            // Bytes GDI+ cannot read as an image make Image.FromStream throw here, before any file
            // is touched.
            using (var ms = new MemoryStream(byteArrayIn))
            using (var image = Image.FromStream(ms))
            {
                if (string.IsNullOrEmpty(saveLocation))
                    saveLocation = FileHelper.GetTemporaryFileName(true, ExtensionOf(image.RawFormat));
                // The extension is swapped before the cache test, so the cache looks for the final
                // path: an empty saveLocation for JPEG bytes becomes a temp .jpg name, and
                // newExtension ".png" turns it into a .png name.
                if (!string.IsNullOrEmpty(newExtension))
                    saveLocation = Path.ChangeExtension(saveLocation, newExtension.TrimStart('.'));
                if (useCache && File.Exists(saveLocation)) return saveLocation;

                // With neither a new extension nor a quality below 100, the input bytes are
                // written unchanged, so TIFF bytes saved to a temp file end up under the .png name
                // ExtensionOf chose.
                if (!string.IsNullOrEmpty(newExtension))
                    File.WriteAllBytes(saveLocation, Encode(image, FormatOf(newExtension), quality));
                else if (quality < 100)
                    File.WriteAllBytes(saveLocation, Encode(image, ImageFormat.Jpeg, quality));
                else
                    File.WriteAllBytes(saveLocation, byteArrayIn);
            }
            return saveLocation;
        }

        /// <summary>
        /// A bitmap made in memory, as Capture makes, reports the MemoryBmp format and is saved as
        /// PNG; any other image keeps its own format.
        /// </summary>
        public byte[] ImageToByte(Image image) =>
            Encode(image, image.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : image.RawFormat, 100);

        public byte[] ImageToByte(string imagePath) => File.ReadAllBytes(imagePath);

        /// <summary>
        /// Returns a new bitmap the caller must dispose; fontsize is in points, and the text is
        /// centred and wraps inside the width x Height box.
        /// </summary>
        public Bitmap ConvertTextToImage(string txt, Color bgcolor, Color fcolor, string fontname = "Arial", int fontsize = 11, int width = 50, int Height = 50)
        {
            var bitmap = new Bitmap(width, Height);
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(fontname, fontsize))
            using (var brush = new SolidBrush(fcolor))
            using (var centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.Clear(bgcolor);
                g.DrawString(txt, font, brush, new RectangleF(0, 0, width, Height), centre);
            }
            return bitmap;
        }

        /// <summary>
        /// Draws txt centred on the bitmap over a box of bgcolor that fits the text.
        /// </summary>
        public Bitmap ConvertTextToImage(Bitmap bitmap, string txt, Color bgcolor, Color fcolor, string fontname = "Arial", int fontsize = 11)
        {
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(fontname, fontsize))
            using (var brush = new SolidBrush(fcolor))
            using (var box = new SolidBrush(bgcolor))
            using (var centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                var size = g.MeasureString(txt, font);
                // The box is centred from the measured text size: a 100 x 50 bitmap with text
                // measuring 40 x 18 gets a box at (30, 16). The bitmap passed in is drawn on and
                // returned, not copied.
                var area = new RectangleF((bitmap.Width - size.Width) / 2, (bitmap.Height - size.Height) / 2, size.Width, size.Height);
                g.FillRectangle(box, area);
                g.DrawString(txt, font, brush, area, centre);
            }
            return bitmap;
        }

        /// <summary>
        /// The window's rectangle from the screen (GetWindowRect: Windows only).
        /// </summary>
        public Bitmap TakeScreenShotToBitmap(IntPtr hwnd)
        {
            NativeMethods.GetWindowRect(hwnd, out var r);
            // The RECT holds edges, not a size, so width is Right minus Left.
            return Capture(new Rectangle(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top));
        }

        public byte[] TakeScreenShot()
        {
            using (var bitmap = Capture(Screen.PrimaryScreen.Bounds)) return ImageToByte(bitmap);
        }

        public string TakeScreenShot1(string SavePath)
        {
            if (string.IsNullOrEmpty(SavePath)) SavePath = FileHelper.GetTemporaryFileName(true, "png");
            File.WriteAllBytes(SavePath, TakeScreenShot());
            return SavePath;
        }

        /// <summary>
        /// The area from point to the screen's bottom-right: PNG bytes, or the path it is saved at.
        /// </summary>
        public object TakeScreenShotByPoints(Point point, string savePath, bool returnByteArray = false)
        {
            var screen = Screen.PrimaryScreen.Bounds;
            byte[] bytes;
            // With a 1920 x 1080 primary screen at the origin, point (100, 200) captures 1820 x
            // 880; a point at or past the bottom-right edge gives a zero or negative size and
            // Capture throws.
            using (var bitmap = Capture(new Rectangle(point.X, point.Y, screen.Right - point.X, screen.Bottom - point.Y)))
                bytes = ImageToByte(bitmap);
            // The result is either a byte array or a path string, so the caller must check its
            // type.
            if (returnByteArray) return bytes;
            if (string.IsNullOrEmpty(savePath)) savePath = FileHelper.GetTemporaryFileName(true, "png");
            File.WriteAllBytes(savePath, bytes);
            return savePath;
        }

        public byte[] TakeScreenShotFromHwnd(IntPtr hWND)
        {
            using (var bitmap = TakeScreenShotToBitmap(hWND)) return ImageToByte(bitmap);
        }

        /// <summary>
        /// Downloads the image, kept in the temp folder per URL when useCache. On failure gives null
        /// and, with showError, an error toast.
        /// </summary>
        public byte[] PictureFromUrl(string url, bool showError = false, bool useCache = true, int quality = 100)
        {
            try
            {
                string cache;
                using (var md5 = MD5.Create())
                    cache = Path.Combine(Path.GetTempPath(), "NORTENO_" + BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(url))).Replace("-", ""));
                byte[] bytes;
                if (useCache && File.Exists(cache)) bytes = File.ReadAllBytes(cache);
                else
                {
                    using (var client = new WebClient()) bytes = client.DownloadData(url);
                    // The cache keeps the bytes as downloaded, before any re-encoding, so calls
                    // with different qualities share one cache file.
                    if (useCache) File.WriteAllBytes(cache, bytes);
                }
                if (quality < 100)
                    using (var ms = new MemoryStream(bytes))
                    using (var image = Image.FromStream(ms))
                        bytes = Encode(image, ImageFormat.Jpeg, quality);
                return bytes;
            }
            catch (Exception ex)
            {
                if (showError) _notification.ShowError(ex.Message, 3000);
                return null;
            }
        }

        public string PictureFromUrlP(string url, bool showError = false, string saveLocation = "", bool useCache = true, int quality = 100)
        {
            var bytes = PictureFromUrl(url, showError, useCache, quality);
            // ByteToImage runs without its cache and at quality 100, so the bytes PictureFromUrl
            // already re-encoded are written as they are.
            try { return bytes == null ? "" : ByteToImage(bytes, saveLocation, false); }
            catch (Exception ex)
            {
                if (showError) _notification.ShowError(ex.Message, 3000);
                return "";
            }
        }

        public string StringFormat(string iString, params object[] iParams) => string.Format(iString, iParams);

        public string CursorPosition() => $"{Cursor.Position.X},{Cursor.Position.Y}";

        /// <summary>
        /// Saves the clipboard's image as path/FileName.ImageType; "" when it holds none.
        /// </summary>
        public string SaveClipboardToImage(string path, string FileName, string ImageType)
        {
            // The clipboard can only be read from an STA thread.
            using (var image = Clipboard.ContainsImage() ? Clipboard.GetImage() : null)
            {
                if (image == null) return "";
                var fullPath = Path.Combine(path, $"{FileName}.{ImageType.TrimStart('.')}");
                // An ImageType that FormatOf does not know is encoded as PNG while the file keeps
                // that extension.
                File.WriteAllBytes(fullPath, Encode(image, FormatOf(ImageType), 100));
                return fullPath;
            }
        }

        /// <summary>
        /// Only the first character of PaddingChar is used, a space when it is empty; a Length at
        /// or below the input's length returns it unchanged.
        /// </summary>
        public string PadLeft(string Input, int Length, string PaddingChar) =>
            (Input ?? "").PadLeft(Length, string.IsNullOrEmpty(PaddingChar) ? ' ' : PaddingChar[0]);

        public string PadRight(string Input, int Length, string PaddingChar) =>
            (Input ?? "").PadRight(Length, string.IsNullOrEmpty(PaddingChar) ? ' ' : PaddingChar[0]);

        /// <summary>
        /// "#RRGGBB" to R + 256 * G + 65536 * B, the number Access uses for a colour.
        /// </summary>
        public int ColorHexToAccess(string HTMLColor) => ColorTranslator.ToOle(StringHelper.ToColor(HTMLColor));

        /// <summary>
        /// The inverse of ColorHexToAccess: the low byte is red, the next green, the next blue, and
        /// higher bits are dropped; 5359616 (0x51C800) gives "#00C851".
        /// </summary>
        public string ColorAccessToHex(long AccessColor) =>
            $"#{AccessColor & 0xFF:X2}{(AccessColor >> 8) & 0xFF:X2}{(AccessColor >> 16) & 0xFF:X2}";

        private static Bitmap Capture(Rectangle area)
        {
            // The caller owns and must dispose the bitmap; a zero or negative size makes the
            // Bitmap constructor throw.
            var bitmap = new Bitmap(area.Width, area.Height);
            using (var g = Graphics.FromImage(bitmap))
                g.CopyFromScreen(area.Location, Point.Empty, area.Size);
            return bitmap;
        }

        private static byte[] Encode(Image image, ImageFormat format, int quality)
        {
            using (var ms = new MemoryStream())
            {
                // A format without a matching encoder falls back to Save without the quality
                // setting.
                var encoder = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.FormatID == format.Guid);
                if (encoder == null) image.Save(ms, format);
                else
                    using (var parameters = new EncoderParameters(1))
                    {
                        parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                        image.Save(ms, encoder, parameters);
                    }
                return ms.ToArray();
            }
        }

        private static ImageFormat FormatOf(string extension)
        {
            // Case and a leading dot are ignored, so ".JPG" gives JPEG; any other extension, "tif"
            // included, gives PNG.
            switch (extension.TrimStart('.').ToLower())
            {
                case "jpg":
                case "jpeg": return ImageFormat.Jpeg;
                case "bmp": return ImageFormat.Bmp;
                case "gif": return ImageFormat.Gif;
                default: return ImageFormat.Png;
            }
        }

        /// <summary>
        /// Chooses the temp file extension in ByteToImage; formats other than JPEG, BMP and GIF all
        /// get "png".
        /// </summary>
        private static string ExtensionOf(ImageFormat format) =>
            format.Guid == ImageFormat.Jpeg.Guid ? "jpg" : format.Guid == ImageFormat.Bmp.Guid ? "bmp" : format.Guid == ImageFormat.Gif.Guid ? "gif" : "png";
    }
}
