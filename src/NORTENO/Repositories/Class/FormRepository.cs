/*
 * Recolours child windows found by class name under a given parent handle and keeps them
 * recoloured. RepaintAFormWithEvents clears the window's device context to the colour, then
 * AddHandleAndColor records the handle in the shared PELLELIN_NORTENO.ListOfPaintableWindows and,
 * the first time, swaps its window procedure for WMReceiver. WMReceiver looks the handle up in
 * that list on each message, paints WM_PAINT itself with the stored colour and passes everything
 * else to the saved procedure. MakeWindowTransparent works apart from this and sets layered-window
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using NORTENO.Domain;
using NORTENO.Helper;
using static NORTENO.Helper.NativeMethods;

namespace NORTENO.Repositories.Class
{
    public class FormRepository : IFormRepository
    {
        /// <summary>
        /// Looks for the child of class "MDIClient" under the given handle; returns false when the
        /// handle is 0 or no such child exists, and an empty colour defaults to white.
        /// </summary>
        public bool RepaintAccessMDIClient(long accessHwnd, string color)
        {
            var iHandle = FindAccessMDIWindowFromAccessHandle(accessHwnd);
            if (iHandle == IntPtr.Zero) { return false; }
            if (string.IsNullOrEmpty(color)) { color = "#FFFFFF"; }
            Color clr = StringHelper.ToColor(color);

            RepaintAFormWithEvents(iHandle, clr);

            return true;
        }

        /// <summary>
        /// Works as RepaintAccessMDIClient does, but for the child of class "MsoCommandBarDock".
        /// </summary>
        public bool RepaintAccessFooter(long accessHwnd, string color)
        {
            var iHandle = FindAccessFooterFromAccessHandle(accessHwnd);

            if (iHandle == IntPtr.Zero) { return false; }
            if (string.IsNullOrEmpty(color)) { color = "#FFFFFF"; }
            Color clr = StringHelper.ToColor(color);

            RepaintAFormWithEvents(iHandle, clr);

            return true;
        }

        /// <summary>
        /// Entry point for any handle: the long becomes an IntPtr, and a handle of 0 makes the
        /// private overload return false.
        /// </summary>
        public bool RepaintAFormWithEvents(long handle, string color)
        {
            if (string.IsNullOrEmpty(color)) { color = "#FFFFFF"; }
            Color clr = StringHelper.ToColor(color);

            return RepaintAFormWithEvents(new IntPtr(handle), clr);
        }

        /// <summary>
        /// A non-empty hexColour needs at least six hex digits once '#' is removed. Its RR, GG and
        /// BB pairs are reversed into BB GG RR and prefixed with the alpha in hex, e.g. "#FF8000"
        /// with alpha 200 gives "C80080FF".
        /// </summary>
        public bool MakeWindowTransparent(long hWnd, string hexColour, byte alphaValue)
        {
            IntPtr iHandle = new IntPtr(hWnd);


            if (iHandle == IntPtr.Zero) { return false; }
            uint colorValue = 0;
            if (!string.IsNullOrEmpty(hexColour))
            {
                hexColour = hexColour.Replace("#", "");
                hexColour = $"{hexColour.Substring(4, 2)}{hexColour.Substring(2, 2)}{hexColour.Substring(0, 2)}";
                colorValue = Convert.ToUInt32($"{alphaValue.ToString("X")}{hexColour}", 16);
            }
            // OR sets the layered style, so a second call on the same window keeps it layered.
            SetWindowLong32(iHandle, GWL_EXSTYLE, GetWindowLong(iHandle, GWL_EXSTYLE) | WS_EX_LAYERED);
            // Flag 2 is LWA_ALPHA and 1 is LWA_COLORKEY: with no colour the alpha applies to the
            // whole window, otherwise colorValue is passed as the colour key.
            return SetLayeredWindowAttributes(iHandle, colorValue, alphaValue, colorValue == 0 ? 2u : 1u);
        }

        /// <summary>
        /// Returns 0 when the handle is 0 or no "MDIClient" child is found.
        /// </summary>
        public long GetAccessMdiHandle(long accessHwnd) => FindAccessMDIWindowFromAccessHandle(accessHwnd).ToInt64();

        public long FindSubFormByClassName(long parentHandle, string className)
        {
            // A null title matches the class name whatever the child's caption.
            var iHandle = NativeMethods.FindWindowEx(new IntPtr(parentHandle), IntPtr.Zero, className, null);
            return iHandle.ToInt64();
        }

        /// <summary>
        /// Window procedure installed by AddHandleAndColor; because the list lookup runs on each
        /// message, a new colour for a registered window shows at its next paint.
        /// </summary>
        private int WMReceiver(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            var oldWndProc = IntPtr.Zero;
            var window = PELLELIN_NORTENO.ListOfPaintableWindows.FirstOrDefault(f => f.WindowHandle == hWnd);
            if (window != null) oldWndProc = window.OldWindowProcedure;

            switch (Msg)
            {
                //ON_Paint
                case WM_PAINT:
                    //use this event to repaint
                    if (window != null)
                    {
                        //Get the window color from the object in the List
                        try
                        {
                            PAINTSTRUCT ps = default(PAINTSTRUCT);
                            var hdc = NativeMethods.BeginPaint(hWnd, out ps);
                            using (var g = Graphics.FromHdc(hdc))
                            {
                                Color clr = window.Color;
                                if (clr.IsEmpty) clr = StringHelper.ToColor("#ff5252");
                                g.Clear(clr);
                            }
                            // EndPaint releases the device context that BeginPaint gave.
                            NativeMethods.EndPaint(hWnd, ref ps);
                            // Returning 0 without calling the saved procedure replaces the
                            // window's own WM_PAINT handling.
                            return 0;
                        }
                        catch (Exception) { throw; }
                    }
                    break;
            }
            // Every other message goes on to the procedure saved when the window was subclassed.
            return NativeMethods.CallWindowProc(oldWndProc, hWnd, (uint)Msg, wParam, lParam);
        }

        #region Helper Methods

        private IntPtr FindSubFormByClassName(IntPtr parentHandle, string className)
        {
            var iHandle = NativeMethods.FindWindowEx(parentHandle, IntPtr.Zero, className, null);
            return iHandle;
        }

        private IntPtr FindAccessMDIWindowFromAccessHandle(long accessHwnd)
        {
            IntPtr iHandle = new IntPtr(accessHwnd);
            if (iHandle == IntPtr.Zero) { return iHandle; }
            return FindSubFormByClassName(iHandle, "MDIClient");
        }
        private IntPtr FindAccessFooterFromAccessHandle(long accessHwnd)
        {
            IntPtr iHandle = new IntPtr(accessHwnd);
            if (iHandle == IntPtr.Zero) { return iHandle; }
            return FindSubFormByClassName(iHandle, "MsoCommandBarDock");
        }
        #endregion

        /// <summary>
        /// Paints once straight away through GetWindowDC, which covers the whole window including
        /// its frame, then registers the window so WMReceiver repaints its client area on later
        /// WM_PAINT messages. Exceptions reach the caller.
        /// </summary>
        private bool RepaintAFormWithEvents(IntPtr handle, Color color)
        {

            //Check the handle
            if (handle == IntPtr.Zero) { return false; }
            //get the size
            RECT r;
            GetWindowRect(handle, out r);
            try
            {
                var hdc = NativeMethods.GetWindowDC(handle);
                using (var g = Graphics.FromHdc(hdc))
                {
                    //background
                    g.Clear(color);
                }
                // A DC from GetWindowDC has to be released once drawing is done.
                NativeMethods.ReleaseDC(handle, hdc);
            }
            catch (Exception) { throw; }
            AddHandleAndColor(handle, color);

            return true;
        }
        /// <summary>
        /// Creates the shared list on first use, so callers need not set it up.
        /// </summary>
        private void AddHandleAndColor(IntPtr handle, Color color)
        {
            if (PELLELIN_NORTENO.ListOfPaintableWindows == null) { PELLELIN_NORTENO.ListOfPaintableWindows = new List<WindowStructure>(); }
            if (handle == IntPtr.Zero) { return; }

            if (color.IsEmpty) { color = StringHelper.ToColor("#ff8a80"); }//light red.

            try
            {
                //either add and set a new
                IntPtr oldWndProc = IntPtr.Zero;
                NativeMethods.Win32WndProc newWndProc = null;

                var window = PELLELIN_NORTENO.ListOfPaintableWindows.FirstOrDefault(f => f.WindowHandle == handle);

                // Subclasses a window only once: a repeat call just updates the colour, so
                // WMReceiver is never chained to itself.
                if (window == null)
                {
                    window = new WindowStructure();
                    newWndProc = WMReceiver;
                    oldWndProc = NativeMethods.SetWindowLong(handle, GWL_WNDPROC, newWndProc);
                    window.WindowHandle = handle;
                    window.Color = color;
                    window.OldWindowProcedure = oldWndProc;
                    // Keeping the delegate in the list keeps it referenced for as long as native
                    // code may call it, which the garbage collector cannot see on its own.
                    window.NewWindowProcedure = newWndProc;

                    PELLELIN_NORTENO.ListOfPaintableWindows.Add(window);
                }
                else
                {
                    window.Color = color;
                }
            }
            catch (Exception) { throw; }
        }
    }
}
