using System;
using System.Runtime.InteropServices;

namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>
    /// The COM IOleWindow an Outlook window implements (its native window handle). The GUID is the
    /// standard IID; the methods keep COM's vtable order.
    /// </summary>
    [ComImport, Guid("00000114-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IOleWindow
    {
        void GetWindow(out IntPtr phwnd);

        void ContextSensitiveHelp([In, MarshalAs(UnmanagedType.Bool)] bool fEnterMode);
    }
}
