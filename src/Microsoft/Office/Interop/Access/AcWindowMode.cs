/*
 * Lists the window modes OpenForm accepts as interop enum values, keeping the type library's
 * numbering; acWindowNormal (0) is OpenForm's default.
 */
namespace Microsoft.Office.Interop.Access
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    [Guid("F42B9186-09C8-3B8F-85F5-7071A0ADD127"), TypeIdentifier("4affc9a0-5f99-101b-af4e-00aa003f0f07", "Microsoft.Office.Interop.Access.AcWindowMode")]
    public enum AcWindowMode
    {
        acDialog = 3,
        acHidden = 1,
        acIcon = 2,
        acWindowNormal = 0
    }
}
