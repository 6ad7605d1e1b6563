/*
 * Wraps a raw window handle in an object that Windows Forms accepts wherever an IWin32Window owner
 * is required.
 */
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common
{
    public class HandleAsIWin32Window : System.Windows.Forms.IWin32Window
    {
        #region IWin32Window Members
        public IntPtr Handle { get; private set; }
        #endregion

        #region Constructor
        public HandleAsIWin32Window(IntPtr handle)
        {
            this.Handle = handle;
        }
        #endregion
    }
}
