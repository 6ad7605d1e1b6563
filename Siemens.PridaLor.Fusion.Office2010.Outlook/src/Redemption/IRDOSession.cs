/*
 * Declares a COM session interface whose accessors are bound by dispatch ID. It exposes the
 * underlying MAPI object, the address book, a nicknames lookup and a parent window.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Redemption
{
  /// <summary>
  /// TypeIdentifier together with ComImport lets this local declaration stand in type-equivalence
  /// for the COM interface with the same GUID, so binding goes by GUID rather than by assembly.
  /// </summary>
  [CompilerGenerated]
  [TypeIdentifier]
  [ComImport]
  [Guid("E54C5168-AA8C-405F-9C14-A4037302BD9D")]
  public interface IRDOSession
  {
    [DispId(3)]
    object MAPIOBJECT
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(3)]
      [return: MarshalAs(UnmanagedType.IUnknown)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(3)]
      [param: In]
      [param: MarshalAs(UnmanagedType.IUnknown)]
      set;
    }

    [DispId(8)]
    RDOAddressBook AddressBook
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(8)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(1610743844)]
    RDONicknames GetNicknames([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object ProfileOrFileName);

    [DispId(1610743851)]
    object ParentWindow
    {
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(1610743851)]
      [return: MarshalAs(UnmanagedType.Struct)]
      get;
      [MethodImpl(MethodImplOptions.InternalCall)]
      [DispId(1610743851)]
      [param: In]
      [param: MarshalAs(UnmanagedType.Struct)]
      set;
    }
  }
}
