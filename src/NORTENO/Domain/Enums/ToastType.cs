/*
 * Supplies the colour code for a success toast as a hex string.
 */
namespace NORTENO.Domain.Enums
{
    public static class ToastType
    {

        public static string Success()
        {
            return "#00C851";
        }
    }
}
