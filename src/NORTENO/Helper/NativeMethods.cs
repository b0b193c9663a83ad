/*
 * Declares the user32 entry points, constants and structures needed to replace a window's
 * procedure, paint its frame and make it layered, plus one Windows Forms helper. The calls come in
 * pairs that must stay matched: the procedure SetWindowLong returns is the one CallWindowProc
 * forwards to, GetWindowDC goes with ReleaseDC, BeginPaint with EndPaint.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NORTENO.Helper
{
    /// <summary>
    /// user32 declarations used to subclass, paint and layer windows by handle (Windows only), and
    /// ShowInactiveTopmost, which uses Windows Forms calls alone.
    /// </summary>
    public static class NativeMethods
    {
        public const int WM_PAINT = 0x000F;
        /// <summary>
        /// Index values for GetWindowLong and SetWindowLong: the window procedure and the extended
        /// style bits.
        /// </summary>
        public const int GWL_WNDPROC = -4;
        public const int GWL_EXSTYLE = -20;
        /// <summary>
        /// This extended style bit must be set on a window before SetLayeredWindowAttributes has
        /// any effect on it.
        /// </summary>
        public const int WS_EX_LAYERED = 0x80000;

        /// <summary>
        /// A delegate handed to SetWindowLong must stay referenced while the window uses it, or the
        /// garbage collector can free it while Windows still calls it;
        /// WindowStructure.NewWindowProcedure can hold it.
        /// </summary>
        public delegate int Win32WndProc(IntPtr hWnd, int Msg, int wParam, int lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PAINTSTRUCT
        {
            public IntPtr hdc;
            public bool fErase;
            public RECT rcPaint;
            public bool fRestore;
            public bool fIncUpdate;
            /// <summary>
            /// Fixed at 32 bytes so the marshalled struct has the size user32 expects.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] rgbReserved;
        }

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, Win32WndProc newProc);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern IntPtr SetWindowLong32(IntPtr hWnd, int nIndex, Win32WndProc newProc);

        /// <summary>
        /// Takes a plain int so the style read by GetWindowLong can be written back with
        /// WS_EX_LAYERED ORed in.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, uint Msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// Gives a device context for the whole window, frame included; each one must go back
        /// through ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern IntPtr BeginPaint(IntPtr hWnd, out PAINTSTRUCT lpPaint);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT lpPaint);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetLayeredWindowAttributes(IntPtr hwnd, uint crKey, byte bAlpha, uint dwFlags);

        /// <summary>
        /// Shows the form topmost; a form whose ShowWithoutActivation is true leaves the caller's
        /// window active.
        /// </summary>
        public static void ShowInactiveTopmost(Form frm)
        {
            frm.TopMost = true;
            frm.Show();
        }
    }
}
