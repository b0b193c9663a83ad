using System;
using System.Collections.Generic;

namespace NORTENO.Helper
{
    /// <summary>
    /// Process-wide lists: the windows kept painted by FormRepository and the handles of the open
    /// progress bars.
    /// </summary>
    public static class PELLELIN_NORTENO
    {
        public static List<WindowStructure> ListOfPaintableWindows { get; set; } = new List<WindowStructure>();
        public static List<IntPtr> DialogBoxList { get; } = new List<IntPtr>();
    }
}
