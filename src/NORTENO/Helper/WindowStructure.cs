using System;
using System.Drawing;

namespace NORTENO.Helper
{
    /// <summary>
    /// A subclassed window, its paint colour and both window procedures.
    /// </summary>
    public class WindowStructure
    {
        public IntPtr WindowHandle { get; set; }
        public Color Color { get; set; }
        public IntPtr OldWindowProcedure { get; set; }
        public NativeMethods.Win32WndProc NewWindowProcedure { get; set; }
    }
}
