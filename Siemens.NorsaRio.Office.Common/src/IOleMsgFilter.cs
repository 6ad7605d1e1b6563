/*
 * Declares a COM message filter interface whose three callbacks decide how incoming calls,
 * rejected outgoing calls and pending messages are handled.
 */
using System;
using System.Runtime.InteropServices;

namespace Siemens.NorsaRio.Office.Common
{
    [ComImport, Guid("00000016-0000-0000-C000-000000000046"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleMsgFilter
    {
        /// <summary>
        /// PreserveSig makes each method return its raw int status code instead of turning failures
        /// into exceptions.
        /// </summary>
        [PreserveSig]
        int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount,
          IntPtr lpInterfaceInfo);

        [PreserveSig]
        int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);

        [PreserveSig]
        int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);

    }
}
