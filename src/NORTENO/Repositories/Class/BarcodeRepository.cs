using NORTENO.Helper;

namespace NORTENO.Repositories.Class
{
    /// <summary>
    /// Barcodes as PNG bytes; the short overload draws black with the label at its default place.
    /// </summary>
    public class BarcodeRepository : IBarcodeRepository
    {
        public byte[] CreateBarcode(BarcodeHelper.Symbology symbology, string barcodeData, int width, int height, float multiplier) =>
            CreateBarcode(symbology, barcodeData, width, height, multiplier, "#000000", true, default(BarcodeLabelPosition));

        public byte[] CreateBarcode(BarcodeHelper.Symbology symbology, string barcodeData, int width, int height, float multiplier,
            string barcodeColour, bool showLabel, BarcodeLabelPosition labelPosition) =>
            BarcodeHelper.CreateBarcode(symbology, barcodeData, width, height, multiplier,
                StringHelper.ToColor(barcodeColour, "#000000"), showLabel, labelPosition);
    }
}
