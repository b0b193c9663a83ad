/*
 * Enumerates the data modes for opening an Access form as interop values; acFormPropertySettings
 * is -1 and is OpenForm's default DataMode.
 */
namespace Microsoft.Office.Interop.Access
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    [Guid("BDFAF52B-81F5-398B-8405-23598D87C882"), TypeIdentifier("4affc9a0-5f99-101b-af4e-00aa003f0f07", "Microsoft.Office.Interop.Access.AcFormOpenDataMode")]
    public enum AcFormOpenDataMode
    {
        acFormAdd = 0,
        acFormEdit = 1,
        acFormPropertySettings = -1,
        acFormReadOnly = 2
    }
}
