/*
 * Declares an embedded COM interface for Access's DoCmd object that exposes only OpenForm,
 * preceded by a placeholder that keeps its vtable position.
 */
namespace Microsoft.Office.Interop.Access
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("C547E760-9658-101B-81EE-00AA004750E2"), TypeIdentifier]
    public interface DoCmd
    {
        /// <summary>
        /// Stands in for the 17 earlier vtable slots so OpenForm binds to the correct COM slot;
        /// removing it would shift the call.
        /// </summary>
        [SpecialName]
        void _VtblGap1_17();

        /// <summary>
        /// Omitted optional arguments take the defaults shown, and object parameters are marshalled
        /// as VARIANTs.
        /// </summary>
        [DispId(0x3fb), MethodImpl(MethodImplOptions.InternalCall)]
        void OpenForm([In, MarshalAs(UnmanagedType.Struct)] object FormName, [Optional, DefaultParameterValue(AcFormView.acNormal), In] AcFormView View, [Optional, In, MarshalAs(UnmanagedType.Struct)] object FilterName, [Optional, In, MarshalAs(UnmanagedType.Struct)] object WhereCondition, [Optional, DefaultParameterValue(AcFormOpenDataMode.acFormPropertySettings), In] AcFormOpenDataMode DataMode, [Optional, DefaultParameterValue(AcWindowMode.acWindowNormal), In] AcWindowMode WindowMode, [Optional, In, MarshalAs(UnmanagedType.Struct)] object OpenArgs);
    }
}
