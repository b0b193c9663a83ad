/*
 * Declares image, screenshot, clipboard, padding and colour-conversion helpers as one contract.
 * Optional parameter defaults declared here are compiled into each call site, so callers that go
 * through this interface get these defaults whatever an implementation declares.
 */
using System;
using System.Drawing;

namespace NORTENO.Repositories
{
    public interface IAppRepository
    {
        string ByteToImage(byte[] byteArrayIn, string saveLocation, bool useCache, int quality = 100, string newExtension = "");
        byte[] ImageToByte(Image image);
        byte[] ImageToByte(string imagePath);
        Bitmap ConvertTextToImage(string txt, Color bgcolor, Color fcolor, string fontname = "Arial", int fontsize = 11, int width = 50, int Height = 50);
        Bitmap ConvertTextToImage(Bitmap bitmap, string txt, Color bgcolor, Color fcolor, string fontname = "Arial", int fontsize = 11);
        Bitmap TakeScreenShotToBitmap(IntPtr hwnd);
        byte[] TakeScreenShot();
        string TakeScreenShot1(string SavePath);
        /// <summary>
        /// Returns object, so callers must cast the result; returnByteArray is false unless it is
        /// passed.
        /// </summary>
        object TakeScreenShotByPoints(Point point, string savePath, bool returnByteArray = false);
        byte[] TakeScreenShotFromHwnd(IntPtr hWND);
        byte[] PictureFromUrl(string url, bool showError = false, bool useCache = true, int quality = 100);
        string PictureFromUrlP(string url, bool showError = false, string saveLocation = "", bool useCache = true, int quality = 100);
        string StringFormat(string iString, params object[] iParams);
        string CursorPosition();
        string SaveClipboardToImage(string path, string FileName, string ImageType);
        string PadLeft(string Input, int Length, string PaddingChar);
        string PadRight(string Input, int Length, string PaddingChar);
        /// <summary>
        /// Returns int, while ColorAccessToHex takes long, so any result of this call can be passed
        /// back without loss.
        /// </summary>
        int ColorHexToAccess(string HTMLColor);
        string ColorAccessToHex(long AccessColor);
    }

}
