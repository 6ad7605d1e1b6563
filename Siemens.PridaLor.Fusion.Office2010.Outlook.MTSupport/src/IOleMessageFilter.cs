/*
 * Declares the COM message-filter interface under the GUID in its attribute, so that managed code
 * can implement it and register it with CoRegisterMessageFilter. PreserveSig makes COM read each
 * method's int return as the raw result.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000016-0000-0000-C000-000000000046")]
    internal interface IOleMessageFilter
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
    }
}
