/*
 * COM interop declaration of the Redemption address-book interface, exposing only ResolveName at
 * dispatch ID 7. It takes the name as a BSTR, its two object parameters are optional, and it
 * returns an RDOAddressEntry.
 */
namespace Redemption
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("3F5393D1-F833-4224-822E-68B3674F30C1"), TypeIdentifier]
    [ComImport]
    public interface IRDOAddressBook : _MAPIProp
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        RDOAddressEntry ResolveName([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ShowDialog, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ParentWnd);
    }
}
