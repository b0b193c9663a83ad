/*
 * Contract for window-handle operations, such as finding child windows, repainting with a colour
 * string and setting transparency; handles are passed as long.
 */
namespace NORTENO.Repositories
{
    public interface IFormRepository
    {
        bool RepaintAccessMDIClient(long accessHwnd, string color);
        bool RepaintAccessFooter(long accessHwnd, string color);
        long GetAccessMdiHandle(long accessHwnd);
        long FindSubFormByClassName(long parentHandle, string className);
        bool RepaintAFormWithEvents(long handle, string color);
        bool MakeWindowTransparent(long hWnd, string colourKey, byte alphaValue);
    }
}
