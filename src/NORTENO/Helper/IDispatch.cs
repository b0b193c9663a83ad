/*
 * Declares the COM dispatch interface to managed code, so that callers can query type information
 * and resolve and invoke members of COM objects by name, with each call returning its raw HRESULT.
 */
using System;
using System.Runtime.InteropServices;

namespace NORTENO.Helper
{
    /// <summary>
    /// Declared as IUnknown-based, so these four methods map to vtable slots in declaration order,
    /// and reordering them would call the wrong slot.
    /// </summary>
    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IDispatch
    {
        /// <summary>
        /// PreserveSig keeps each HRESULT as the int return value, so a failure throws nothing and
        /// every caller must check that value.
        /// </summary>
        [PreserveSig]
        int GetTypeInfoCount(out Int32 Count);

        [PreserveSig]
        int GetTypeInfo(
            [In, MarshalAsAttribute(UnmanagedType.U4)] Int32 iTInfo,
            [In, MarshalAsAttribute(UnmanagedType.U4)] Int32 lcid,
            out System.Runtime.InteropServices.ComTypes.ITypeInfo typeInfo
        );

        [PreserveSig]
        int GetIDsOfNames(
            [In] ref Guid riid,
            [In, MarshalAsAttribute(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] 
            String[] rgsNames,
            int cNames, int lcid,
            [Out, MarshalAsAttribute(UnmanagedType.LPArray)] int[] rgDispId
        );

        [PreserveSig]
        int Invoke(
            int dispIdMember,
            ref Guid riid,
            uint lcid,
            ushort wFlags,
            [In, Out] ref System.Runtime.InteropServices.ComTypes.DISPPARAMS pDispParams,
            [Out]
            out object pVarResult,
            [In, Out] ref System.Runtime.InteropServices.ComTypes.EXCEPINFO pExcepInfo,
            IntPtr[] pArgErr
        );
    }
}
