/*
 * Lists the Access form views as COM interop enum values; the numbers are not in declaration
 * order, and acNormal (0) is OpenForm's default View.
 */
namespace Microsoft.Office.Interop.Access
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    [Guid("1DA96211-F019-3ACD-BAA8-179A364477D6"), TypeIdentifier("4affc9a0-5f99-101b-af4e-00aa003f0f07", "Microsoft.Office.Interop.Access.AcFormView")]
    public enum AcFormView
    {
        acDesign = 1,
        acFormDS = 3,
        acFormPivotChart = 5,
        acFormPivotTable = 4,
        acLayout = 6,
        acNormal = 0,
        acPreview = 2
    }
}
