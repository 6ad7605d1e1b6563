using Microsoft.Office.Interop.Outlook;
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Explorer.Wrapper
{
    /// <summary>
    /// Carries the Guid that identifies the closed explorer wrapper.
    /// </summary>
    public delegate void ExplorerWrapperEventDelegate(Guid id);
    /// <summary>
    /// Implementers are told which explorer wrapper closed, by its id.
    /// </summary>
    public interface ICloseEventListener
    {
        /// <summary>
        /// This method is called when a ExplorerWrapper has been closed 
        /// </summary>
        void onExplorerClosed(Guid id);
    }
}
