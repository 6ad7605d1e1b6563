using System;
using System.Runtime.InteropServices;

/// <summary>
/// COM IOleWindow declaration. The GUID and the IUnknown layout must match the system interface for
/// the cast to work.
/// </summary>
[ComImport]
[Guid("00000114-0000-0000-C000-000000000046")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IOleWindow
{
    /// <summary>
    /// Gets the handle of the window
    /// </summary>
    /// <param name="phwnd">we receive window's handle</param>
    void GetWindow(out IntPtr phwnd);

    /// <summary>
    /// Put or remove window in context-sensitive help mode
    /// </summary>
    /// <param name="fEnterMode">TRUE to enter the mode, FALSE to exit the mode.</param>
    void ContextSensitiveHelp([In, MarshalAs(UnmanagedType.Bool)]bool fEnterMode);
}
