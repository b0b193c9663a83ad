/*
 * Contract for rendering barcode data into image bytes; the second overload adds colour, label
 * visibility and label placement.
 */
using NORTENO.Helper;

namespace NORTENO.Repositories
{
    public interface IBarcodeRepository
    {
        byte[] CreateBarcode(BarcodeHelper.Symbology symbology, string barcodeData, int width, int height, float multiplier);
        byte[] CreateBarcode(BarcodeHelper.Symbology symbology, string barcodeData, int width, int height, float multiplier, string barcodeColour, bool showLabel, BarcodeLabelPosition labelPosition);
    }
}
