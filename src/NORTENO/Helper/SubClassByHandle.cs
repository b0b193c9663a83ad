/*
 * Swaps a window's procedure for a managed callback, returning the previous procedure.
 */
using System;

namespace NORTENO.Helper
{
    public class SubClassByHandle
    {
        /// <summary>
        /// Kept as a field so the delegate stays alive while native code calls it.
        /// </summary>
        NativeMethods.Win32WndProc newWndProc;

        public IntPtr GetOldWndProc(IntPtr handle, Func<IntPtr, int, int, int, int> wndProc)
        {
            newWndProc = new NativeMethods.Win32WndProc(wndProc);

            return NativeMethods.SetWindowLong32(handle, NativeMethods.GWL_WNDPROC, newWndProc);
        }

    }
}
