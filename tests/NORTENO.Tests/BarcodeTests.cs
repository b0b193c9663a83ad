/*
 * Checks the images from Repository.Barcode in two ways. Each PNG is decoded back with a ZXing
 * reader limited to the one expected format. The placement of ink is also measured. A pixel counts
 * as inked when R + G + B is below 600, so white (765) is blank and a pure blue bar (255) counts.
 * InkedRows covers ink anywhere in a row, while BarRows covers only one column through the bars,
 * which lets the label's side be told apart.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using NORTENO.Helper;
using NORTENO.Repositories;
using Xunit;
using ZXing;

namespace NORTENO.Tests
{
    public class BarcodeTests : FormsTest
    {
        private static Bitmap Load(byte[] png) => new Bitmap(new MemoryStream(png));

        private static string Decode(Bitmap bitmap, BarcodeFormat format) =>
            new BarcodeReader { Options = { TryHarder = true, PossibleFormats = new[] { format } } }.Decode(bitmap)?.Text;

        private static bool Inked(Color p) => p.R + p.G + p.B < 600;

        /// <summary>The rows holding an inked pixel.</summary>
        private static int[] InkedRows(Bitmap bitmap) =>
            Enumerable.Range(0, bitmap.Height).Where(y => Enumerable.Range(0, bitmap.Width).Any(x => Inked(bitmap.GetPixel(x, y)))).ToArray();

        /// <summary>The rows whose pixels at x are inked: the bars' rows.</summary>
        private static int[] BarRows(Bitmap bitmap, int x) =>
            Enumerable.Range(0, bitmap.Height).Where(y => Inked(bitmap.GetPixel(x, y))).ToArray();

        [Fact]
        public void QrCodeAndCode128DecodeBackToTheirData()
        {
            using (var qr = Load(Repository.Barcode.CreateBarcode(BarcodeHelper.Symbology.QR_CODE, "NORTENO-42", 100, 120, 2)))
            {
                // Width 100 and height 120 with 2 as the last argument give a 200 by 240 image, so
                // that argument scales both sides.
                Assert.Equal(new Size(200, 240), qr.Size);
                Assert.Equal("NORTENO-42", Decode(qr, BarcodeFormat.QR_CODE));
            }
            using (var code = Load(Repository.Barcode.CreateBarcode(BarcodeHelper.Symbology.CODE_128, "ABC-123", 300, 100, 1, "#0000FF", false, BarcodeLabelPosition.Down)))
            {
                Assert.Equal("ABC-123", Decode(code, BarcodeFormat.CODE_128));
                // The first inked pixel along row 50 must be exactly the #0000FF passed as the bar
                // colour.
                Assert.Equal(Color.Blue.ToArgb(), Enumerable.Range(0, code.Width).Select(x => code.GetPixel(x, 50)).First(Inked).ToArgb());
                // With false as the label flag, ink reaches row 99, the bottom row of the 100-high
                // image.
                Assert.Equal(99, InkedRows(code).Last());
            }
        }

        [Fact]
        public void LabelSitsAboveOrBelowTheBars()
        {
            using (var up = Load(Repository.Barcode.CreateBarcode(BarcodeHelper.Symbology.CODE_128, "LABEL", 300, 120, 1, "", true, BarcodeLabelPosition.UP)))
            using (var down = Load(Repository.Barcode.CreateBarcode(BarcodeHelper.Symbology.CODE_128, "LABEL", 300, 120, 1, "", true, BarcodeLabelPosition.Down)))
            {
                // This is the column of the first inked pixel on the middle row, 60; its inked
                // rows mark the bars' top and bottom.
                var bar = Enumerable.Range(0, up.Width).First(x => Inked(up.GetPixel(x, 60)));
                // Above the bars only the label is inked, or below them with Down.
                Assert.True(InkedRows(up).First() < BarRows(up, bar).First());
                Assert.Equal(InkedRows(up).Last(), BarRows(up, bar).Last());
                Assert.Equal(InkedRows(down).First(), BarRows(down, bar).First());
                Assert.True(InkedRows(down).Last() > BarRows(down, bar).Last());
                Assert.Equal("LABEL", Decode(up, BarcodeFormat.CODE_128));
                Assert.Equal("LABEL", Decode(down, BarcodeFormat.CODE_128));
            }
        }

        [Fact]
        public void DataTheSymbologyRefusesIsAnError()
        {
            // Thirteen letters are not the digits EAN-13 encodes, and any ArgumentException
            // subtype satisfies ThrowsAny.
            Assert.ThrowsAny<ArgumentException>(() => Repository.Barcode.CreateBarcode(BarcodeHelper.Symbology.EAN_13, "ABCDEFGHIJKLM", 200, 100, 1));
        }
    }
}
