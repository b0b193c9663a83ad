/*
 * Reads a COM object's type name through its IDispatch type information. It returns an empty
 * string when the object is null, is not a COM object, lacks IDispatch, or when either type-info
 * call throws. Once fetched, the type-info reference is released in the finally block on every
 * exit path.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace NORTENO.Helper
{
    public class ComHelper
    {
        public static string GetTypeName(object comObj)
        {
            if (comObj == null)
            {
                return string.Empty;
            }
            else
            {
                if (!Marshal.IsComObject(comObj))
                {
                    return string.Empty;
                }
                else
                {
                    var dispatch = comObj as IDispatch;

                    if (dispatch == null)
                        return string.Empty;

                    ITypeInfo ppTInfo = null;

                    try
                    {
                        try
                        {
                            // Index 0 and locale 0 request the object's own type information.
                            dispatch.GetTypeInfo(0, 0, out ppTInfo);
                        }
                        catch (Exception)
                        {
                            return string.Empty;
                        }

                        string typeName = "";
                        string methodName;
                        int methodDataMemId = -1; //If the MEMBERID is -1, this is the documentation for the type.
                        string memberDocString;

                        try
                        {
                            // Member ID -1 asks for the type's own documentation, so typeName
                            // receives the type's name; the other out values are discarded.
                            ppTInfo.GetDocumentation(methodDataMemId, out typeName, out methodName, out methodDataMemId, out memberDocString);
                        }
                        catch (Exception)
                        {
                            return string.Empty;
                        }

                        return typeName;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                    finally
                    {
                        // The release runs only for a non-null reference, because GetTypeInfo may
                        // have thrown before setting it.
                        if (ppTInfo != null)
                            Marshal.ReleaseComObject(ppTInfo);
                    }
                }
            }
        }
    }
}
