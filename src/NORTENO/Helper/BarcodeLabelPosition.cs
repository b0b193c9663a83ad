/*
 * Values for the barcode calls' labelPosition argument; UP is 0, the default.
 */
namespace NORTENO.Helper
{
    public enum BarcodeLabelPosition
    {
        UP,
        Down
    }
}
