/*
 * Exercises the image, screen and text members of Repository.App against real files, the primary
 * screen and a local HTTP server. The byte-level image tests take their input from RedPng, which
 * encodes a solid red bitmap through App.ImageToByte. Their exact byte comparisons therefore also
 * rely on that encoder giving identical output for identical bitmaps. Load reopens returned bytes
 * or files as bitmaps, so the format is judged from the decoded RawFormat rather than from the
 * file extension.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORTENO.Repositories;
using Xunit;

namespace NORTENO.Tests
{
    public class AppTests : FormsTest
    {
        private static IAppRepository App => Repository.App;

        /// <summary>
        /// The default 40 by 30 is the size that PictureFromUrlDownloadsCachesAndFails expects of
        /// the saved picture.
        /// </summary>
        private static byte[] RedPng(int width = 40, int height = 30)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Red);
                return App.ImageToByte(bitmap);
            }
        }

        /// <summary>
        /// The stream stays open because GDI+ needs it for the whole life of the bitmap.
        /// </summary>
        private static Bitmap Load(byte[] bytes) => new Bitmap(new MemoryStream(bytes));

        private static Bitmap Load(string path) => Load(File.ReadAllBytes(path));

        [Fact]
        public void ByteToImageSavesCachesReencodesAndConverts()
        {
            var png = RedPng();
            var path = App.ByteToImage(png, "", false);
            Assert.EndsWith(".png", path);
            Assert.Equal(png, File.ReadAllBytes(path));
            // A second call with the existing path and true returns that same path. The file still
            // holds the first picture's bytes, although the new input is a 10 by 10 image.
            Assert.Equal(path, App.ByteToImage(RedPng(10, 10), path, true));
            Assert.Equal(png, File.ReadAllBytes(path));

            var jpeg = App.ByteToImage(png, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg"), false, 50);
            using (var image = Load(jpeg)) Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
            // Naming gif as the format gives a .gif path although the path passed ends in .png.
            // The next assertion shows the .png file still holds the original bytes, so the GIF
            // went to a separate file.
            var gif = App.ByteToImage(png, path, false, 100, "gif");
            Assert.EndsWith(".gif", gif);
            using (var image = Load(gif)) Assert.Equal(ImageFormat.Gif.Guid, image.RawFormat.Guid);
            Assert.Equal(png, App.ImageToByte(path));
            using (var image = Load(App.ByteToImage(png, path, false, 60, "png"))) Assert.Equal(ImageFormat.Png.Guid, image.RawFormat.Guid);
        }

        [Fact]
        public void ConvertTextToImageDrawsCentredText()
        {
            using (var image = App.ConvertTextToImage("Hi", Color.Blue, Color.White, "Arial", 14, 80, 40))
            {
                Assert.Equal(new Size(80, 40), image.Size);
                // Here the first colour, blue, is expected at the corner pixel (1, 1), and the
                // text is sought as near-white pixels in the block x 20 to 59, y 10 to 29. The
                // threshold above 200 tolerates anti-aliasing.
                Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(1, 1).ToArgb());
                Assert.Contains(Enumerable.Range(20, 40).SelectMany(x => Enumerable.Range(10, 20).Select(y => image.GetPixel(x, y))), p => p.R > 200 && p.G > 200);
            }
            using (var bitmap = App.ConvertTextToImage(new Bitmap(100, 100), "Hi", Color.Green, Color.White))
            {
                // A new Bitmap starts fully transparent and its corner stays at alpha 0. In this
                // overload the first colour, green, is the ink, expected along row 50 between x 30
                // and 69.
                Assert.Equal(0, bitmap.GetPixel(1, 1).A);
                Assert.Contains(Enumerable.Range(30, 40).Select(x => bitmap.GetPixel(x, 50)), p => p.ToArgb() == Color.Green.ToArgb());
            }
        }

        [Fact]
        public void ScreenShotsCoverTheScreenOrItsCorner()
        {
            var screen = Screen.PrimaryScreen.Bounds;
            using (var shot = Load(App.TakeScreenShot())) Assert.Equal(screen.Size, shot.Size);
            using (var saved = Load(App.TakeScreenShot1(""))) Assert.Equal(screen.Size, saved.Size);
            // The result is typed object: with true it is cast to bytes, without it to a path that
            // must exist. Cropping from (100, 200) to the far corner of a 1920 by 1080 screen
            // gives 1820 by 880.
            using (var corner = Load((byte[])App.TakeScreenShotByPoints(new Point(100, 200), "", true)))
                Assert.Equal(new Size(screen.Width - 100, screen.Height - 200), corner.Size);
            Assert.True(File.Exists((string)App.TakeScreenShotByPoints(new Point(10, 10), "")));
        }

        [Fact]
        public void PictureFromUrlDownloadsCachesAndFails()
        {
            var name = Guid.NewGuid() + ".png";
            var file = Path.Combine(Ui.Setting("NORTENO_WWW", "/tmp/norteno-test/www"), name);
            File.WriteAllBytes(file, RedPng());
            var url = $"http://127.0.0.1:{Ui.Setting("NORTENO_HTTP_PORT", "18081")}/{name}";

            Assert.Equal(RedPng(), App.PictureFromUrl(url));
            File.Delete(file);
            // The served file is gone by now, yet the same URL must still yield the same bytes.
            Assert.Equal(RedPng(), App.PictureFromUrl(url));
            // With false, true and 40 as the extra arguments, the bytes must decode as JPEG.
            using (var jpeg = Load(App.PictureFromUrl(url, false, true, 40))) Assert.Equal(ImageFormat.Jpeg.Guid, jpeg.RawFormat.Guid);
            Assert.Null(App.PictureFromUrl(url, false, false));
            using (var saved = Load(App.PictureFromUrlP(url))) Assert.Equal(new Size(40, 30), saved.Size);
            File.WriteAllText(file, "not an image");
            Assert.Equal("", App.PictureFromUrlP(url, false, "", false));
            // Nothing is expected to listen on port 1, so this download fails. With true as the
            // second argument, the empty answer must come with a FrmToast.
            Assert.Equal("", App.PictureFromUrlP("http://127.0.0.1:1/none.png", true, "", false));
            Assert.True(Ui.Pump(() => Application.OpenForms.OfType<FrmToast>().Any()));
            Ui.CloseToasts();
        }

        [Fact]
        public void TextHelpers()
        {
            Assert.Equal("a-2", App.StringFormat("{0}-{1}", "a", 2));
            // The two-character pad "0x" still gives exactly four characters, "0007", filled with
            // its first character only.
            Assert.Equal("0007", App.PadLeft("7", 4, "0x"));
            Assert.Equal("7...", App.PadRight("7", 4, "."));
            Cursor.Position = new Point(12, 34);
            Assert.Equal("12,34", App.CursorPosition());
        }

        [Fact]
        public void SaveClipboardToImageWithoutAnImageSavesNothing()
        {
            Clipboard.SetText("no image");
            Assert.Equal("", App.SaveClipboardToImage(Path.GetTempPath(), "none", "png"));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "none.png")));
        }

        [Fact]
        public void AccessColoursRoundTrip()
        {
            // Red sits in the low byte: #123456 packs to 0x12 + 256 × 0x34 + 65536 × 0x56 = 18 +
            // 13312 + 5636096 = 5649426.
            Assert.Equal(0x12 + 256 * 0x34 + 65536 * 0x56, App.ColorHexToAccess("#123456"));
            Assert.Equal("#123456", App.ColorAccessToHex(App.ColorHexToAccess("#123456")));
            // 255 sets only the low byte, which is red, so it reads back as #FF0000.
            Assert.Equal("#FF0000", App.ColorAccessToHex(255));
            Assert.Equal(0x80 + 256 * 0xD8 + 65536 * 0xFF, App.ColorHexToAccess(BootstrapColours.LIGHT_BLUE_ACCENT_1));
        }
    }
}
